// The Core rules that the jobs rest on: the data tables
// that DFGame.LoadGameData hands over, the text lookup, the purchase manager's refusal of an unknown item.
using System;
using System.Collections.Generic;
using System.IO;
using Boo.Lang;
using Core;
using UnityEngine;
using Xunit;

public class CoreTests
{
    // The callback's (error, status, data), as the request callers get them.
    sealed class Answer : ICallable
    {
        /// <summary>
        /// Holds the arguments of the last call; each call overwrites them.
        /// </summary>
        public object[] Args;
        /// <summary>
        /// Counts the calls, so a callback run twice or never shows up here.
        /// </summary>
        public int Count;

        public object Call(object[] args)
        {
            Args = args;
            Count++;
            return null;
        }
    }

    [Fact]
    public void LoadedTablesFillGameConfigAndDataManager()
    {
        // BuyableItems is static and shared with other tests, so it is saved here and put back in
        // finally.
        string[] buyable = GameConfig.BuyableItems;
        try
        {
            // the second config table wins over the first
            GameConfig.rkb().__nc555eab45d08845ae9f10d45("{\"maxHeroLevel\":60}", "{\"maxHeroLevel\":70,\"buyableItems\":[\"gold\",\"gem\"]}");
            // Reading the value back gives 70 from the second table, not 60 from the first.
            Assert.Equal(70, GameConfig.rkb().__nffe679bb831c95b67dc17819());
            Assert.Equal(new[] { "gold", "gem" }, GameConfig.BuyableItems);
            // A string that does not parse leaves the loaded value as it was: still 70.
            GameConfig.rkb().__n9652595f37edd08c51dfa265("not json");
            Assert.Equal(70, GameConfig.rkb().__nffe679bb831c95b67dc17819());

            // Two shop rows are loaded, one with an amount and product id, the other with a price
            // only. Both load as shop items, in table order.
            DataManager.fej().__nffe679bb831c95b67dc17819("[{\"id\":7,\"key\":\"gems_100\",\"amount\":100,\"productId\":\"df.gems100\"},{\"id\":8,\"key\":\"gold_50\",\"price\":5}]");
            MissionData[] shop = DataManager.fej().GetShopItems();
            Assert.Equal(new[] { 7, 8 }, Array.ConvertAll(shop, m => m.GetId()));
            // The same rows can be found by id through ProgressTracker. Id 9 is in neither row and
            // gives null.
            Assert.Equal("gems_100", ProgressTracker.jpv().GetMission(7).GetKey());
            Assert.Null(ProgressTracker.jpv().GetMission(9));
            // Malformed JSON leaves the shop empty instead of keeping the two earlier rows.
            DataManager.fej().__nffe679bb831c95b67dc17819("{broken");
            Assert.Empty(DataManager.fej().GetShopItems());
        }
        finally
        {
            // the next test's game scene makes the stats panel's rows before its config is read
            GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"maxHeroLevel\":0}");
            GameConfig.BuyableItems = buyable;
        }
    }

    [Fact]
    public void TextLookupFallsBackToTheDefaultLanguageThenToTheKey()
    {
        // The resource root and the data path are both global, so they are saved here and restored
        // in finally.
        string root = Resources.Root, saved = Application.persistentDataPath;
        // A fresh GUID in "N" form keeps the folder unique for each run.
        string dir = Path.Combine(Path.GetTempPath(), "tserv-locale-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "strings_en.json"), "{\"hello\":\"Hello\",\"only_en\":\"English only\"}");
        // The Korean table leaves out only_en, which forces the fallback to the English table.
        File.WriteAllText(Path.Combine(dir, "strings_ko.json"), "{\"hello\":\"안녕\"}");
        Resources.Root = dir;
        Application.persistentDataPath = dir;
        try
        {
            PlayerLoop.Reset();
            LocaleSettings locale = LocaleSettings.ens();
            locale.__ne52d9c508c502347344d8c07("ko");
            // With ko selected, hello is read from the Korean table.
            Assert.Equal("안녕", locale.GetString("hello"));
            // only_en is missing from the ko table, so it is read from the English one.
            Assert.Equal("English only", locale.__n2b4c342f5433ebe591a1da77("only_en"));
            // A key found in neither table comes back as the bare key, without its $( ) wrapper.
            Assert.Equal("missing.key", locale.Translate("$(missing.key)"));
            // Interpret replaces the $(hello) inside a longer text and keeps the brackets around
            // it.
            Assert.Equal("[안녕]", locale.Interpret("[$(hello)]"));
            locale.__ne52d9c508c502347344d8c07("en");
            Assert.Equal("Hello", locale.GetString("hello"));
        }
        finally
        {
            Resources.Root = root;
            Application.persistentDataPath = saved;
            PlayerLoop.Reset();
            LocaleSettings.ens().ene = null; // the languages list read again from the shipped resources
            LocaleSettings.ens().LoadSettings();
            // The temporary folder is deleted last, after the locale has reloaded from the
            // restored root.
            Directory.Delete(dir, true);
        }
    }

    // a purchase of an item that the shop doesn't hold fails as invalid, before the store is asked
    [Fact]
    public void PurchaseOfAnItemTheShopDoesNotHoldIsInvalid()
    {
        Answer unknown = new Answer();
        // Item 99 is not among the shop's rows.
        ProgressTracker.jpv().RequestPurchase(99, unknown);
        Assert.Equal("invalid_item", unknown.Args[0]);
        // The callback has run exactly once by the time RequestPurchase returns, since the asserts
        // follow without any wait.
        Assert.Equal(1, unknown.Count);
    }
}
