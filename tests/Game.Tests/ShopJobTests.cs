// One test a shop job (P1-P8 in JOBS.md), each through the project's own classes.
using System.Collections.Generic;
using Core;
using UnityEngine;
using Xunit;
using static PanelScene;

public class ShopJobTests
{
    private static Dictionary<string, object> Json(string text)
    {
        return JsonFx.Json.JsonReader.Deserialize(text) as Dictionary<string, object>;
    }

    // DFStorePanel with the children its OnInitialize looks up; the item list as the scene sets it up
    private static DFStorePanel Store(GameObject map)
    {
        GameObject analytics = new GameObject("ScreenTracker"); // the scene's analytics the shop reports to
        analytics.AddComponent<ScreenTracker>().googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3>();
        DFStorePanel store = At<DFStorePanel>(map, "StorePanel");
        At<JObject>(store, "FOP");
        JObject main = At<JObject>(store, "MainPanel");
        main.size_ = Vector4.zero; // a plain holder: the store sizes its list in screen units
        At<DFButton2>(main, "btnBarBack");
        DFObjectPool list = At<DFObjectPool>(main, "ItemList");
        list.item_prefix_ = "ShopItem";
        list.item_size_ = new Vector2(300f, 300f);
        list.margin_ = new Vector2(10f, 10f);
        At<JObject>(At<JUIScrollableArea>(list, "UIScrollView"), "Panel/Item");
        At<JObject>(list, "UIScrollView/Panel").pos_ = Vector4.zero; // the scrolled content, unscrolled
        for (int i = 0; i < 3; i++)
        {
            DFShopItem item = At<DFShopItem>(list, "UIScrollView/Panel/ShopItem_" + i);
            item.size_ = new Vector4(0f, 0f, 280f, 280f);
            foreach (int text in new[] { 220489, 220589 }) At<JDynamicText>(item, S(text));
            foreach (int sprite in new[] { 220524, 220624 }) At<JSprite>(item, S(sprite));
            foreach (int node in new[] { 220460, 220560 }) At<JObject>(item, S(node));
            At<JTimer>(item, S(220661) + "/" + S(9791));
        }
        foreach (string text in new[] { "creditPerValue", "anniversaryPerValue", "sfbReplenishSeconds", "creditSaleValue", "sfbOfflineText", "sfbPerDayValue", "rlClaimableSeconds" })
            At<JDynamicText>(main, "SCPanel/" + text);
        foreach (string text in new[] { "sfbOfflineText", "sfbPerDayValue" }) At<JDynamicText>(main, "BFPanel/" + text);
        for (int tab = 1; tab <= 3; tab++)
        {
            DFButton2 button = At<DFButton2>(main, "SubMenu" + tab + "_btn");
            At<JObject>(button, "Selected");
            At<JDynamicText>(button, "BTN_TEXT_LABEL");
        }
        return store;
    }

    // P1: in the store, a real-money item goes through the purchase manager to the billing stand-in, which
    // answers unpaid: a message, no request, nothing granted; a gem item sends its purchase request.
    [Fact]
    public void P1_StoreSendsRealMoneyToTheUnpaidStoreAndGemItemsToTheServer()
    {
        DFStorePanel store = null;
        DFOverlay overlay = BoardBattleScene.Build(map => store = Store(map));
        HiveBinder.instance(); // the title's start joins the billing SDK's answers to HiveBinder
        // the gem purchase is answered with no object: its success path refreshes the lobby, not in this scene
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "hiveShowMsg", "[]");
        PlayerProgress.mbt().ApplyResponse(Json("{\"gems\":5}"));
        DataManager.fej().__nffe679bb831c95b67dc17819("[{\"id\":1,\"key\":\"GEMS_100\",\"amount\":100,\"productId\":\"df.gems100\",\"category\":\"CREDIT\",\"service\":true},"
            + "{\"id\":2,\"key\":\"GEMS_10\",\"amount\":10,\"price\":50,\"currency\":\"gold\",\"category\":\"CREDIT\"}]");
        try
        {
            store.Show();
            DFButton2 ok = (DFButton2)overlay.FindByPath(S(190462) + "/" + S(190485));
            Tap((DFShopItem)store.FindByPath("MainPanel/ItemList/UIScrollView/Panel/ShopItem_0"));
            Tap(ok);
            TestScene.Run(0.2f);
            Assert.True(overlay.FindChild(S(190538)).IsActiveAndVisible());
            Assert.Empty(server.Requests);
            Assert.Equal(5, PlayerProgress.mbt().GetGems());
            overlay.CloseMessage();
            Tap((DFShopItem)store.FindByPath("MainPanel/ItemList/UIScrollView/Panel/ShopItem_1"));
            Tap(ok);
            Assert.Equal(2, server.Await("hiveShowMsg")["id"]);
        }
        finally
        {
            DataManager.fej().__nffe679bb831c95b67dc17819("[]");
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // P4: in the magic lab a pack bought for gems is confirmed, sent to the server, and the answer's gems
    // become the player's.
    [Fact]
    public void P4_MagicLabPackIsConfirmedSentAndItsAnswerChangesTheGems()
    {
        DFMagiclabPanel lab = null;
        DFOverlay overlay = BoardBattleScene.Build(map =>
        {
            lab = At<DFMagiclabPanel>(map, "MagiclabPanel");
            JObject zone = At<JObject>(lab, S(160502));
            At<DFButton2>(zone, S(128769));
            At<JAnimatedSprite>(At<DFButton2>(zone, S(165135)), S(161297));
            JObject content = At<JObject>(zone, S(165108));
            At<JUIScrollableArea>(content, S(15561));
            foreach (int node in new[] { 165188, 94435, 94527, 165319, 165367 }) At<JObject>(content, S(node));
            foreach (int text in new[] { 165247, 165284, 165340, 165394 }) At<JDynamicText>(content, S(text));
            At<DFButton2>(content, S(165427));
            foreach (int row in new[] { 165478, 165541, 165618, 165701, 165786, 165867, 166005, 166092 }) At<DFButton2>(content, S(row) + "/" + S(166177));
            foreach (int row in new[] { 165478, 165541, 165618, 165701, 165786, 165867 }) At<DFButton2>(content, S(row) + "/" + S(166240));
            foreach (int button in new[] { 166303, 166362 }) At<DFButton2>(content, S(165942) + "/" + S(button));
            At<DFButton2>(content, S(165478) + "/" + S(166177)).pos_ = new Vector4(0f, 0f, 600f, 50f);
        });
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "pc_item_purchase", "{\"gems\":7}");
        PlayerProgress.mbt().ApplyResponse(Json("{\"gems\":20}"));
        try
        {
            Tap((DFButton2)lab.FindByPath(S(160502) + "/" + S(165108) + "/" + S(165478) + "/" + S(166177)));
            Tap((DFButton2)overlay.FindByPath(S(190462) + "/" + S(190485)));
            Dictionary<string, object> sent = server.Await("pc_item_purchase");
            Assert.Equal(S(7129), sent["partner"]);
            Assert.Equal(1, sent["choice"]);
            Assert.Equal(7, PlayerProgress.mbt().GetGems());
            Assert.True(overlay.FindChild(S(190538)).IsActiveAndVisible());
        }
        finally
        {
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // P7: the soul detail panel shows a monster soul: its name, and move and delete (with the soul's price)
    // only for a soul the player owns.
    [Fact]
    public void P7_SoulDetailShowsTheSoulAndItsActionsOnlyForAnOwnedSoul()
    {
        DFSoulDetailPanel detail = null;
        BoardBattleScene.Build(map =>
        {
            detail = At<DFSoulDetailPanel>(map, "SoulDetailPanel");
            foreach (string content in new[] { S(224667) + "/" + S(224688), S(136945) + "/" + S(224771) })
            {
                DFMonsterSoul soul = At<DFMonsterSoul>(detail, content + "/" + S(183837) + "/" + S(134042));
                foreach (int sprite in new[] { 171897, 171906, 171911, 97543, 154717, 17506 }) At<JSprite>(soul, S(sprite));
                DFMonsterSoulStat stat = At<DFMonsterSoulStat>(detail, content + "/" + S(183837) + "/" + S(183837));
                for (int i = 1; i <= 21; i++)
                {
                    At<JSprite>(stat, "iconSoulStat" + i);
                    if (i > 19) continue;
                    At<JDynamicText>(stat, "text_mernsoulstat" + i);
                    At<JDynamicText>(stat, "text_mernsoulstat" + i + "_Text");
                }
                At<JDynamicText>(detail, content + "/" + S(1837));
                At<JDynamicText>(At<DFButton2>(detail, content + "/" + S(224713)), S(9791));
                At<JDynamicText>(detail, content + "/" + S(224713) + "/" + S(133977));
            }
            JObject main = At<JObject>(detail, S(224667) + "/" + S(224688));
            At<JDynamicText>(At<DFButton2>(main, S(153596)), S(133977));
            At<DFButton2>(main, S(224742));
            JObject side = At<JObject>(detail, S(136945) + "/" + S(224771));
            foreach (int text in new[] { 224796, 224874, 146753 }) At<JDynamicText>(side, S(text));
            At<DFPartyHPMeter>(side, S(224831));
        });
        GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"soulPrice\":[10,20,30]}");
        Dictionary<string, object> item = new Dictionary<string, object>();
        item[S(98252)] = 7;
        item[S(1837)] = "Ghost";
        item[S(19272)] = "soul";
        item[S(97543)] = 2;
        StepTarget target = new StepTarget(new ItemStats(item), 3, null);
        try
        {
            JObject main = detail.FindByPath(S(224667) + "/" + S(224688));
            detail.Show(target);
            Assert.Equal("Ghost", ((JDynamicText)main.FindChild(S(1837))).GetText());
            Assert.False(main.FindChild(S(153596)).IsVisible());
            Assert.False(main.FindChild(S(224742)).IsVisible());
            PlayerProgress.mbt().__n3258a6de702f3dbe157c162c(target);
            detail.Show(target);
            Assert.True(main.FindChild(S(153596)).IsVisible());
            Assert.True(main.FindChild(S(224742)).IsVisible());
            Assert.Equal("90", ((JDynamicText)main.FindByPath(S(153596) + "/" + S(133977))).GetText());
        }
        finally
        {
            GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"soulPrice\":[]}");
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    [Fact]
    public void P8_IdFieldTakesTheTypedIdThroughTheOverlayKeyboard()
    {
        DFIdInterfaceController field = null;
        BoardBattleScene.Build(map =>
        {
            field = At<DFIdInterfaceController>(map, "IdField");
            foreach (string label in new[] { "Label1", "Label2", "Label3" }) At<JDynamicText>(field, label);
        });
        Calls entered = new Calls();
        field.__n8a7581186cce91bfcb258c81(entered);
        Tap(field);
        string id = new string('a', 22) + new string('b', 22) + "cc";
        TouchScreenKeyboard.Current.Submit(id);
        PlayerLoop.Tick(TestScene.Frame);
        Assert.Equal(id, field.__n5e24b50a31417174455a31c1());
        Assert.Equal(new string('b', 22), ((JDynamicText)field.FindChild("Label2")).GetText());
        Assert.Equal("cc", ((JDynamicText)field.FindChild("Label3")).GetText());
        Assert.Equal(1, entered.Count);
    }
}
