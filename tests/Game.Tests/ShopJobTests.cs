// One test a shop and growth job (P1-P8 in JOBS.md): the program started the player's way (StartHost: title,
// game scene, lobby), the job's opener tapped, the stand-in server answering from its seed.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Core;
using Xunit;

public class ShopJobTests
{
    static string S(int offset)
    {
        return StartHost.S(offset);
    }

    static string Text(JObject parent, string path)
    {
        return ((JDynamicText)parent.FindByPath(path)).GetText();
    }

    // the seed player with its keys set
    static StartHost Start(params string[] keyValues)
    {
        return new StartHost(seedJson: StartHost.Seed(keyValues));
    }

    // the overlay's confirm popup, once shown: its OK tapped; its text
    static string Confirm(StartHost host)
    {
        JObject popup = DFOverlay.GetInstance().FindChild(S(190462));
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        string text = Text(popup, "confirmText/scrollBackground");
        host.Tap(popup.FindChild(S(190485)));
        return text;
    }

    // P1: the header's first button opens the store on its first tab, a row an item with its amount and price (a
    // real-money one the store's price); an item priced in gold (10 gems for 50) is confirmed and bought from the
    // server, whose answer becomes the player's gems and gold; a real-money item stops at the billing stand-in, which
    // answers unpaid: its message, no request, nothing given (a row's count shows only with its shield). The second
    // tab's promotion, its hero named, asks its own confirm.
    [Fact]
    public void P1_StoreSellsAGoldItemThroughTheServerAndStopsARealMoneyItemUnpaid()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed());
        JsonArray shop = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(UnityEngine.Resources.Root, "data09.json")));
        // the catalog holds an item of the fourth category, SC, too (no tab of the three opens it)
        shop.Add(JsonNode.Parse("{\"id\":6,\"key\":\"GOLD_1000\",\"name\":\"1000 gold\",\"type\":\"gold\",\"amount\":1000,\"price\":10,\"currency\":\"gems\",\"category\":\"SC\"}"));
        seed["tables"] = new JsonObject { [S(132048)] = shop };
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFLobbyMaster lobby = host.Lobby();
            host.Tap(lobby.FindByPath(S(135911) + "/" + S(160911)));
            JObject store = lobby.FindChild(S(160448));
            Assert.True(host.Run(() => store.IsActiveAndVisible(), 10));
            Assert.Equal(new[] { "Gems", "Promotion", "VIP" }, new[] { 1, 2, 3 }.Select(i => Text(store, "MainPanel/SubMenu" + i + "_btn/BTN_TEXT_LABEL")));
            JObject rows = store.FindByPath("MainPanel/ItemList/UIScrollView/Panel");
            Assert.True(rows.FindChild("Item_1").IsVisible());
            Assert.False(rows.FindChild("Item_3").IsVisible()); // the first tab's three rows (the last the stage sweep, Q9)
            Assert.Equal("50", Text(rows, "Item_1/" + S(220589)));
            Assert.Equal("10 gems", Text(rows, "Item_1/" + S(220543)));
            Assert.Equal("100 gems", Text(rows, "Item_0/" + S(220543)));
            Assert.Equal("$4.99", Text(rows, "Item_0/" + S(220589)));
            Assert.False(rows.FindByPath("Item_1/" + S(220489)).IsVisible()); // no count without its shield
            host.Tap(rows.FindChild("Item_1"));
            JObject popup = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
            Assert.Equal("Buy 10 gems?", Text(popup, "confirmText/scrollBackground"));
            Confirm(host);
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGems() == 130, 15));
            Assert.Equal(4950, PlayerProgress.mbt().GetGold());
            Assert.Contains(host.Requests("hiveShowMsg"), l => l.Contains("\"id\":2") && l.Contains("-> 200"));
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
            host.Tap(message.FindChild(S(16525)));
            host.Tap(rows.FindChild("Item_0"));
            Confirm(host);
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
            Assert.Equal("The purchase could not be completed.", Text(message, S(190555)));
            Assert.Equal(130, PlayerProgress.mbt().GetGems());
            Assert.Empty(host.Requests("item_purchase"));
            Assert.Empty(host.Requests("pc_item_purchase"));
            host.Tap(message.FindChild(S(16525)));
            host.Tap(store.FindByPath("MainPanel/SubMenu2_btn"));
            Assert.Equal("Archer", Text(rows, "Item_0/" + S(220543)));
            host.Tap(rows.FindChild("Item_0"));
            Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
            Assert.Equal("Buy the promotion hero No.2?", Text(popup, "confirmText/scrollBackground"));
        }
    }

    // an image as the image cache holds it (the persistent data folder): a PNG header, 640 x 320
    static void CachedImage(string name)
    {
        byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 2, 128, 0, 0, 1, 64, 8, 6, 0, 0, 0 };
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, name), png);
    }

    // a package of the player's package table: its banner, its price in gems (num) or its store product, what it gives
    static string Package(string uuid, string image, int no, int x, string price, string gives)
    {
        return "{\"" + S(99771) + "\":{\"en\":\"" + image + "\",\"" + S(99896) + "\":{\"" + S(95456) + "\":{\"" + S(95472) + "\":" + x + ",\""
            + S(95475) + "\":160,\"" + S(3374) + "\":200,\"" + S(95478) + "\":60},\"" + S(95367) + "\":{\"" + S(95472) + "\":300,\"" + S(95475)
            + "\":150},\"" + S(95378) + "\":{\"" + S(95472) + "\":300,\"" + S(95475) + "\":100}}},\"" + S(182953) + "\":\"" + uuid + "\",\"" + S(99784) + "\":" + no + "," + price + ",\"" + S(17266) + "\":" + gives + "}";
    }

    // P2: the header's claim button asks for the package table and opens the package shop, a row a package with its
    // banner, price and buy text (on a comma-decimal device too); a package priced in gems is confirmed and bought from the server (its gems taken, its gold
    // given and shown, the table asked for again once that is closed); a real-money package (the store's price) stops at
    // the billing stand-in, unpaid: its message, no request. (The two layouts differ: a row's buttons are hit at their place in
    // the row.)
    [Fact]
    public void P2_PackageShopSellsAGemPackageThroughTheServerAndStopsARealMoneyOneUnpaid()
    {
        string packages = "{\"gems\":" + Package("uuid-gems", "pack1.png", 1, 320, "\"" + S(193159) + "\":20", "{\"gold\":500}")
            + ",\"money\":" + Package("uuid-money", "pack2.png", 2, 100, "\"" + S(96990) + "\":\"" + HiveBinder.android_products[11] + "\"", "{\"gems\":100}") + "}";
        using (StartHost host = Start("packages", packages, "packageLimits", "{\"gems\":{},\"money\":{}}", "nextClaim", "2100000000"))
        {
            CachedImage("pack1.png");
            CachedImage("pack2.png");
            DFLobbyMaster lobby = host.Lobby();
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a device with a comma decimal separator
            host.Tap(lobby.FindByPath(S(161306) + "/" + S(161543)));
            JObject shop = lobby.GetPackagesPanel();
            JObject rows = shop.FindByPath(S(95308) + "/UIScrollView/Panel");
            Assert.True(host.Run(() => shop.IsActiveAndVisible() && rows.FindChild("Item_1").IsVisible(), 15));
            string buy = Text(rows, "Item_1/" + S(192767) + "/" + S(95378));
            CultureInfo.CurrentCulture = culture;
            Assert.Equal("$5", buy); // the store's $4.99 read as 4.99
            Assert.Contains(host.Requests("fquest_demand_event"), l => l.Contains("-> 200"));
            JObject gemRow = rows.FindByPath("Item_0/" + S(192767));
            Assert.NotNull(((JSimpleSprite)gemRow.FindChild(S(95360))).GetSpriteRenderer().sprite); // its banner
            Assert.Equal("20", Text(gemRow, S(95367)));
            host.Tap(gemRow.FindChild(S(95435)));
            Confirm(host);
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGems() == 100, 15));
            Assert.Equal(5500, PlayerProgress.mbt().GetGold());
            Assert.Contains(host.Requests("pc_item_purchase"), l => l.Contains("uuid-gems") && l.Contains("-> 200"));
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
            Assert.Equal("500", message.FindByPath(S(190632) + "/" + S(212286)).GetComponent<tk2dTextMesh>().text); // what it gave
            host.Tap(message.FindChild(S(16525)));
            Assert.True(host.Run(() => host.Requests("fquest_demand_event").Length == 2, 15)); // closed: the shop refreshed
            Assert.Equal("$4.99", Text(rows, "Item_1/" + S(192767) + "/" + S(95367)));
            host.Tap(rows.FindByPath("Item_1/" + S(192767) + "/" + S(95435)));
            Assert.Equal("Buy this package for $4.99?", Confirm(host));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
            Assert.Equal("The purchase could not be completed.", Text(message, S(190555)));
            Assert.Equal(100, PlayerProgress.mbt().GetGems());
            Assert.Single(host.Requests("pc_item_purchase"));
        }
    }

    // P3: the footer's costume button opens the costume banners, a row a banner with its image from the CDN and its
    // price; a banner opens the preview of its costume (name, costume button); the costume button lists the costumes of
    // its kind (the hero's own look first); the gem-priced one (its gems price shown and confirmed) is bought from the
    // server (its gems taken, owned), then worn by the player's knights (confirmed, sent); the real-money one (the
    // store's price) stops at the billing stand-in, unpaid: its message, no request. Back closes the preview; its equip button closes it for the hero's status: back closes that, then the banners.
    [Fact]
    public void P3_CostumeBannerOpensItsPreviewWhereAGemCostumeIsBoughtAndARealMoneyOneStopsUnpaid()
    {
        using (StartHost host = Start())
        {
            DFLobbyMaster lobby = host.Lobby();
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160607)));
            JObject banners = lobby.FindChild(S(162147));
            JObject rows = banners.FindByPath("Content List/UIScrollView/Panel");
            Assert.True(host.Run(() => banners.IsActiveAndVisible() && rows.FindChild("Item_1").IsVisible(), 15));
            Assert.True(host.Run(() => ((JSimpleSprite)rows.FindByPath("Item_0/Sprite")).GetSpriteRenderer().sprite != null, 5));
            Assert.Equal(1f, ((JSimpleSprite)rows.FindByPath("Item_0/Sprite")).GetSpriteRenderer().sprite.rect.width); // the CDN's placeholder
            Assert.Single(host.Requests("/cdn/banner101.png"));
            Assert.Equal("30 gems", Text(rows, "Item_0/Profile Panel/Value Text")); // each banner's price
            Assert.Equal("$1.99", Text(rows, "Item_1/Profile Panel/Value Text"));
            host.Tap(rows.FindByPath("Item_0/Banner Btn"));
            JObject preview = lobby.FindChild(S(160884));
            JObject frame = preview.FindChild(S(160884)), side = preview.FindChild(S(199321));
            Assert.True(host.Run(() => preview.IsActiveAndVisible(), 5));
            Assert.Equal("Red Knight", Text(frame, S(16207)));
            host.Tap(side.FindChild(S(95331)));
            JObject costumes = frame.FindByPath(S(199399) + "/UIScrollView/Panel");
            Assert.True(host.Run(() => preview.IsActiveAndVisible() && costumes.FindChild("Item_1").IsVisible(), 5));
            Assert.False(costumes.FindChild("Item_3").IsVisible()); // its hero's own look and the kind's two costumes
            DFButton2 buy = (DFButton2)side.FindChild(S(199474));
            Assert.Equal("Buy", Text(buy, S(1927)));
            Assert.Equal("30 gems", Text(buy, S(2380)));
            host.Tap(buy);
            Assert.Equal("Buy Red Knight? 30 gems", Confirm(host));
            Assert.True(host.Run(() => PlayerProgress.mbt().__n27c24fcb8474773e2af799d0(101), 15));
            Assert.Contains(host.Requests("pc_item_purchase"), l => l.Contains("\"partner\":\"101\"") && l.Contains("-> 200"));
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
            Assert.Equal("You bought Red Knight!", Text(message, S(190555)));
            host.Tap(message.FindChild(S(16525)));
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGems() == 90, 5)); // then the answer's state
            Assert.Equal("Wear", Text(buy, S(1927))); // owned: worn by the player's knights
            host.Tap(buy);
            Confirm(host);
            Assert.True(host.Run(() => Roster().Find(h => h.getId() == 1).__n77adfc95029e73b173f60e55() == 101, 15));
            Assert.Contains(host.Requests("resignReference"), l => l.Contains("\"param\":[1],\"state\":101") && l.Contains("-> 200"));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
            host.Tap(message.FindChild(S(16525)));
            host.Tap(costumes.FindChild("Item_2"));
            Assert.True(host.Run(() => buy.button_enabled_, 5));
            Assert.Equal("$1.99", Text(buy, S(2380)));
            host.Tap(buy);
            Assert.Equal("Buy Golden Knight? $1.99", Confirm(host));
            Assert.True(host.Run(() => message.IsActiveAndVisible() && Text(message, S(190555)) == "The purchase could not be completed.", 10));
            Assert.False(PlayerProgress.mbt().__n27c24fcb8474773e2af799d0(102));
            Assert.Single(host.Requests("pc_item_purchase"));
            host.Tap(message.FindChild(S(16525)));
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !preview.IsActiveAndVisible() && banners.IsActiveAndVisible(), 5));
            host.Tap(rows.FindByPath("Item_0/Banner Btn")); // again: its equip button closes it for the hero's status, which back closes
            Assert.True(host.Run(() => preview.IsActiveAndVisible(), 5));
            host.Tap(side.FindChild(S(199439)));
            JObject status = lobby.FindChild(S(160711));
            Assert.True(host.Run(() => status.IsActiveAndVisible() && !preview.IsActiveAndVisible(), 5));
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !status.IsActiveAndVisible() && banners.IsActiveAndVisible(), 5));
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !banners.IsActiveAndVisible(), 5));
        }
    }

    // P4: the footer's magic lab button opens the lab, its gem count the player's; an exchange the gems can't pay is
    // refused with a message, no request; a pack is confirmed and bought from the server: the gems it costs go, the
    // hero it gives joins the roster; the lab's count follows each pack. A convert is confirmed and takes gold.
    [Fact]
    public void P4_MagicLabPackIsConfirmedBoughtAndItsHeroJoins()
    {
        using (StartHost host = Start())
        {
            DFLobbyMaster lobby = host.Lobby();
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160471)));
            JObject lab = lobby.FindChild(S(160502));
            JObject content = lab.FindByPath(S(160502) + "/" + S(165108));
            Assert.True(host.Run(() => lab.IsActiveAndVisible() && Text(content, S(165284)) == "120", 10));
            Assert.Equal("10", Text(content, S(165478) + "/" + S(166753))); // the first pack's price
            int heroes = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne52d9c508c502347344d8c07().Count;
            host.Tap(content.FindByPath(S(165541) + "/" + S(166240))); // ten of the 50-gem exchange: too dear
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
            Assert.Equal("Not enough gems.", Text(message, S(190555)));
            host.Tap(message.FindChild(S(16525)));
            host.Tap(content.FindByPath(S(165478) + "/" + S(166177)));
            JObject popup = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
            Assert.Equal("Buy 1 for 10 gems?", Text(popup, "confirmText/scrollBackground"));
            Confirm(host);
            Assert.True(host.Run(() => host.Requests("pc_item_purchase").Any(l => l.Contains("-> 200")), 15));
            Assert.True(host.Run(() => PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne52d9c508c502347344d8c07().Count == heroes + 1, 5));
            Assert.Equal(110, PlayerProgress.mbt().GetGems());
            Assert.Single(host.Requests("pc_item_purchase"));
            Assert.Equal("110", Text(content, S(165284)));
            JObject status = lobby.FindChild(S(160711));
            Assert.True(host.Run(() => status.IsActiveAndVisible(), 10));
            host.Tap(lobby.FindByPath(S(135928))); // the new hero's status closed, a second pack
            host.Tap(content.FindByPath(S(165478) + "/" + S(166177)));
            Confirm(host);
            Assert.True(host.Run(() => Text(content, S(165284)) == "100" && status.IsActiveAndVisible(), 15));
            host.Tap(lobby.FindByPath(S(135928))); // a convert takes gold, not gems
            host.Tap(content.FindByPath(S(165618) + "/" + S(166177)));
            Assert.Equal("Convert 1 gold?", Confirm(host));
            Assert.True(host.Run(() => Text(content, S(165247)) == "4999" && Text(content, S(165284)) == "100", 15));
        }
    }

    static System.Collections.Generic.List<TutorialStep> Roster()
    {
        return PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne52d9c508c502347344d8c07();
    }

    // a hero's status panel as the player opens it: the team button, then the hero's portrait in the party view
    static JObject Status(StartHost host, DFLobbyMaster lobby)
    {
        host.Tap(lobby.FindByPath(S(160262) + "/" + S(160355)));
        JObject party = lobby.FindByPath(S(160388) + "/" + S(2090) + "/" + S(136250));
        Assert.True(host.Run(() => party.IsActiveAndVisible(), 15));
        host.Tap(party.FindByPath("mainContainer/" + S(193755) + "/packsContainer/portrait0"));
        JObject status = lobby.FindChild(S(160711));
        Assert.True(host.Run(() => status.IsActiveAndVisible(), 15));
        return status;
    }

    // P5: the status panel's fuse button opens fusion in fuse mode for a hero below its highest level: its preview
    // shows the gain of one level (the rows, the result's portrait), a tap at the status's Release behind it not reaching it; its sort toggled to "By level" orders the rows by
    // level, toggled round to "By order obtained" by uid; another hero picked, the fuse asks to confirm with
    // both names (cancelled once: nothing sent), and the server raises the hero a level and takes the other: the
    // fusion closes, the status shows the new level (the account bar keeps the player's), and one back closes it. At its highest level the status panel's
    // merge button opens fusion in merge mode, a row a hero:
    // only a hero of the same kind and grade can be picked (a tap on another reaches nothing behind the panel), the
    // merge button on once one is; the pick confirmed, the server merges the two: both leave the roster, the new hero
    // (of the material's kind, a grade up, a new uid) stays and its status shows it at its level; fused for gold (its
    // pay button's price confirmed): the server takes the price and the other, whose exp in the hundreds fills the base's
    // fraction of a level ("after" 1), and the fusion closes within its second; back closes the status, the next the team panel.
    [Fact]
    public void P5_FusionRaisesTheHeroALevelThenMergesThePickedHeroOfTheSameKindAndShowsTheNewOne()
    {
        string heroes = "[{\"oc\":1,\"qs\":1,\"rc\":1,\"pc\":29,\"ec\":0,\"evolveTo\":\"knight\"},{\"oc\":2,\"qs\":2,\"rc\":1,\"pc\":2,\"ec\":0},"
            + "{\"oc\":3,\"qs\":3,\"rc\":1,\"pc\":12,\"ec\":300},{\"oc\":4,\"qs\":1,\"rc\":1,\"pc\":2,\"ec\":0},{\"oc\":5,\"qs\":2,\"rc\":1,\"pc\":6,\"ec\":0}]";
        string unlocks = "[\"@6495\",\"@13241\",\"@162836\",\"@1970\",\"@176224\",\"@176247\",\"@176268\",\"@170633\",\"usemerge\",\"useaswap\"]";
        using (StartHost host = Start("heroes", heroes, "parties", "[[1,2,3],[1],[1]]", "unlocks", unlocks))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject status = Status(host, lobby);
            Assert.Equal("Knight & 29", Text(status, "party/party_main/Exp"));
            host.Tap(status.FindByPath("party/party_main/Storyline"));
            JObject menu = lobby.FindByPath(S(128727) + "/" + S(128727) + "/" + S(128752));
            JObject rows = menu.FindByPath(S(128794) + "/UIScrollView/Panel");
            Assert.True(host.Run(() => menu.IsActiveAndVisible() && rows.FindChild("Item_3").IsVisible(), 15));
            Assert.Equal("29 (+1)", Text(menu, S(129401) + "/scrollArea/scrollBackground/statText1"));
            host.Tap(status.FindByPath("party/party_main/ShowHistory")); // the status's Release, behind the fusion: not reached (no message)
            Assert.False(DFOverlay.GetInstance().FindChild(S(190538)).IsActiveAndVisible());
            Assert.Equal("30", menu.FindByPath(S(129358) + "/" + S(154728)).GetComponent<tk2dSprite>().CurrentSprite.name);
            System.Func<string> levels = () => string.Join(",", Enumerable.Range(0, 4).Select(i => rows.FindByPath("Item_" + i + "/" + S(154728)).GetComponent<tk2dSprite>().CurrentSprite.name));
            Assert.Equal("By order obtained", Text(menu, S(128856)));
            Assert.Equal("2,12,2,6", levels());
            for (int i = 0; i < 4; i++) host.Tap(menu.FindChild(S(128817))); // the sort toggled to its last, by level
            Assert.Equal("By level", Text(menu, S(128856)));
            Assert.Equal("12,6,2,2", levels());
            host.Tap(menu.FindChild(S(128817))); // and round to the first
            Assert.Equal("By order obtained", Text(menu, S(128856)));
            Assert.Equal("2,12,2,6", levels());
            host.Tap(rows.FindChild("Item_0"));
            host.Tap(menu.FindChild(S(129570)));
            JObject popup = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
            Assert.Equal("Fuse Archer into Knight? Knight goes up a level and Archer is used up.", Text(popup, "confirmText/scrollBackground"));
            host.Tap(popup.FindChild(S(16373))); // cancelled: nothing sent, the fusion stays
            Assert.False(host.Run(() => host.Requests("loadMenuStoreData").Length > 0, 1));
            host.Tap(menu.FindChild(S(129570)));
            Confirm(host);
            Assert.True(host.Run(() => host.Requests("loadMenuStoreData").Any(l => l.Contains("\"country\":1") && l.Contains("-> 200")), 15));
            Assert.True(host.Run(() => Text(status, "party/party_main/Exp") == "Knight & 30", 15)); // the status shows the new level
            Assert.Equal("3", PlayerHost.LobbyLabel(160968, 160991)); // the account bar keeps the player's level
            Assert.False(menu.IsActiveAndVisible());
            host.Tap(lobby.FindByPath(S(135928))); // one back: the status closes, the team panel stays
            Assert.True(host.Run(() => !status.IsActiveAndVisible(), 5));
            JObject party = lobby.FindByPath(S(160388) + "/" + S(2090) + "/" + S(136250));
            Assert.True(party.IsActiveAndVisible());
            host.Tap(party.FindByPath("mainContainer/" + S(193755) + "/packsContainer/portrait0"));
            Assert.True(host.Run(() => status.IsActiveAndVisible(), 15));
            host.Tap(status.FindByPath("party/party_main/Dungeon"));
            Assert.True(host.Run(() => menu.IsActiveAndVisible() && rows.FindChild("Item_3").IsVisible(), 15));
            DFButton2 merge = (DFButton2)menu.FindChild(S(129117));
            Assert.False(merge.button_enabled_); // nothing picked yet
            Assert.False(menu.FindChild(S(129172)).IsVisible()); // at its highest level: no "must reach it first"
            Assert.True(((DFButton2)rows.FindChild("Item_0")).button_enabled_); // hero 4, a knight of grade 1
            Assert.False(((DFButton2)rows.FindChild("Item_1")).button_enabled_); // an archer
            Assert.False(((DFButton2)rows.FindChild("Item_2")).button_enabled_); // a mage
            host.Tap(rows.FindChild("Item_1")); // greyed out: the open panel takes the tap, not the lobby's event NPC behind it
            Assert.False(host.Run(() => host.Requests("event_reward").Length > 0, 2));
            host.Tap(rows.FindChild("Item_0"));
            Assert.True(merge.button_enabled_);
            System.Collections.Generic.List<int> before = Roster().ConvertAll(h => h.getId());
            host.Tap(merge);
            Confirm(host);
            Assert.True(host.Run(() => host.Requests("merge_character").Any(l => l.Contains("\"base\":1,\"material\":4") && l.Contains("-> 200")), 15));
            Assert.True(host.Run(() => Roster().Count == 3, 15));
            TutorialStep merged = Roster().Find(h => !before.Contains(h.getId())); // a hero that wasn't in the roster
            Assert.Equal(2, merged.__n4d7b3ef7300acf70c892d832());
            Assert.DoesNotContain(Roster(), h => h.getId() == 1 || h.getId() == 4);
            Assert.True(host.Run(() => Text(status, "party/party_main/Exp") == "Knight & 1", 15)); // the new hero's status
            Assert.Equal("Lv.1", Text(status, "party/party_main/Level"));
            host.Tap(status.FindByPath("party/party_main/Storyline")); // fused for gold: grade 2's 150 times level 1
            Assert.True(host.Run(() => menu.IsActiveAndVisible() && rows.FindChild("Item_1").IsVisible(), 15));
            host.Tap(rows.FindChild("Item_0"));
            Assert.Equal("150", Text(menu, S(129456) + "/" + S(2380)));
            host.Tap(menu.FindChild(S(129456)));
            Assert.Equal("Fuse Mage into Knight for gold? Mage is used up.", Confirm(host));
            Assert.True(host.Run(() => host.Requests("loadStoreData").Any(l => l.Contains("\"gold\":4850,\"instant\":false,\"after\":1}")), 15)); // the mage's 12 + 300 exp: a whole level of the knight's
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGold() == 4850 && Roster().Count == 2 && !menu.IsActiveAndVisible() && status.IsActiveAndVisible(), 3)); // the fusion plays after - before: 1 s
            host.Tap(lobby.FindByPath(S(135928))); // back: the status closes, the menu went with the merge and the fuse
            Assert.True(host.Run(() => !status.IsActiveAndVisible(), 5));
            Assert.False(menu.IsActiveAndVisible());
            host.Tap(lobby.FindByPath(S(135928))); // the next the team panel: the merged hero's status went with it
            Assert.True(host.Run(() => !lobby.FindChild(S(160388)).IsActiveAndVisible(), 5));
        }
    }

    // P5: the status panel's Release opens fusion in release mode; only another hero of the same grade at its highest
    // level can be picked (not one below it). At the reward grade, 4, the pair released (its confirm naming the reward)
    // brings the reward in gold, whose message closes with its button; below it, the pair makes a new hero of the
    // base's kind a grade up, which the status shows; each time the fusion closes, and one back closes the status.
    [Fact]
    public void P5_ReleaseMakesANewHeroBelowTheRewardGradeAndPaysTheRewardAtIt()
    {
        string heroes = "[{\"oc\":1,\"qs\":1,\"rc\":1,\"pc\":30,\"ec\":0},{\"oc\":2,\"qs\":2,\"rc\":1,\"pc\":30,\"ec\":0},"
            + "{\"oc\":3,\"qs\":1,\"rc\":4,\"pc\":30,\"ec\":0},{\"oc\":4,\"qs\":2,\"rc\":4,\"pc\":30,\"ec\":0},{\"oc\":5,\"qs\":3,\"rc\":1,\"pc\":22,\"ec\":0}]";
        string unlocks = "[\"@6495\",\"@13241\",\"@162836\",\"@1970\",\"@176224\",\"@176247\",\"@176268\",\"@170633\",\"userelease\"]";
        using (StartHost host = Start("heroes", heroes, "parties", "[[3,1],[1],[1]]", "unlocks", unlocks, "gold", "385"))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject status = Status(host, lobby), message = DFOverlay.GetInstance().FindChild(S(190538));
            JObject menu = lobby.FindByPath(S(128727) + "/" + S(128727) + "/" + S(128752));
            JObject rows = menu.FindByPath(S(128794) + "/UIScrollView/Panel");
            DFButton2 release = (DFButton2)menu.FindChild(S(129117));
            host.Tap(status.FindByPath("party/party_main/ShowHistory"));
            Assert.True(host.Run(() => menu.IsActiveAndVisible() && rows.FindChild("Item_3").IsVisible(), 15));
            host.Tap(rows.FindChild("Item_1")); // hero 1, of another grade: greyed out
            Assert.False(release.button_enabled_);
            host.Tap(rows.FindChild("Item_0")); // hero 4, the rows that can be picked first
            Assert.True(release.button_enabled_);
            Assert.Equal("200", menu.FindByPath(S(129066) + "/" + S(212286)).GetComponent<tk2dTextMesh>().text); // the reward's preview
            host.Tap(release);
            Assert.Equal("Release Knight and Archer for 200 gold? Both are used up.", Confirm(host));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 15));
            Assert.Equal("You received Gold x200!", Text(message, S(190555)));
            Assert.Equal("200", message.FindByPath(S(190632) + "/" + S(212286)).GetComponent<tk2dTextMesh>().text);
            host.Tap(message.FindChild(S(16525)));
            Assert.False(message.IsActiveAndVisible());
            Assert.Equal(585, PlayerProgress.mbt().GetGold());
            Assert.False(menu.IsActiveAndVisible());
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !status.IsActiveAndVisible(), 5));
            JObject party = lobby.FindByPath(S(160388) + "/" + S(2090) + "/" + S(136250));
            host.Tap(party.FindByPath("mainContainer/" + S(193755) + "/packsContainer/portrait0"));
            Assert.True(host.Run(() => Text(status, "party/party_main/Exp") == "Knight & 30", 15));
            host.Tap(status.FindByPath("party/party_main/ShowHistory"));
            Assert.True(host.Run(() => menu.IsActiveAndVisible() && rows.FindChild("Item_0").IsVisible(), 15));
            Assert.False(((DFButton2)rows.FindChild("Item_2")).button_enabled_); // hero 5, of grade 1 below its highest level
            host.Tap(rows.FindChild("Item_0")); // hero 2
            host.Tap(release);
            Assert.Equal("Release Knight and Archer? Both are used up, and their souls make a new Knight one grade higher.", Confirm(host));
            Assert.True(host.Run(() => Text(status, "party/party_main/Exp") == "Knight & 1", 15));
            Assert.Equal(2, Roster().Single(h => h.getId() != 5).__n4d7b3ef7300acf70c892d832()); // and the new hero of grade 2, with hero 5
            Assert.False(menu.IsActiveAndVisible());
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !status.IsActiveAndVisible() && party.IsActiveAndVisible(), 5));
        }
    }

    // P6: the status panel's skills button (a hero of grade 8 with its costumes) opens the hero's skill tree, a node a
    // skill: the first open, its child locked; the first picked and learned (confirmed) is sent for that hero; the
    // answer takes its gold, marks it learned and opens its child, which costs more gold than is left: refused. The tree
    // opened again on the next visit (from the team panel) shows the first learned, its child open.
    [Fact]
    public void P6_SkillTreeLearnsThePickedSkillForTheHeroAndOpensItsChild()
    {
        string heroes = "[{\"oc\":1,\"qs\":1,\"rc\":8,\"pc\":3,\"ec\":0,\"costumes\":[101,102,103,104,105]},"
            + "{\"oc\":2,\"qs\":2,\"rc\":1,\"pc\":2,\"ec\":0},{\"oc\":3,\"qs\":3,\"rc\":1,\"pc\":2,\"ec\":0}]";
        using (StartHost host = Start("heroes", heroes, "parties", "[[1,2,3],[1],[1]]", "gold", "250"))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject status = Status(host, lobby);
            host.Tap(status.FindByPath("party/party_main/monster_main/Skills"));
            JObject tree = lobby.FindChild(S(161746));
            JObject nodes = tree.FindByPath(S(221416) + "/mask/content");
            Assert.True(host.Run(() => tree.IsActiveAndVisible() && nodes.FindChild("_item1").IsVisible(), 15));
            Assert.Equal("100", Text(nodes, "_item0/" + S(223132))); // the gold each costs
            Assert.Equal("200", Text(nodes, "_item1/" + S(223132)));
            DFButton2 first = (DFButton2)nodes.FindByPath("_item0/" + S(14414)), child = (DFButton2)nodes.FindByPath("_item1/" + S(14414));
            Assert.True(first.button_enabled_);
            Assert.False(child.button_enabled_);
            host.Tap(first);
            JObject detail = tree.FindChild(S(222101));
            Assert.True(host.Run(() => detail.IsActiveAndVisible(), 15));
            Assert.Equal("Gold +5", Text(detail, S(222161)));
            host.Tap(detail.FindChild(S(222610)));
            Confirm(host);
            Assert.True(host.Run(() => host.Requests("partner_summon").Any(l => l.Contains("\"content\":1,\"min_level\":41") && l.Contains("-> 200")), 15));
            Assert.True(host.Run(() => child.button_enabled_, 15));
            Assert.False(first.button_enabled_);
            Assert.Equal(150, PlayerProgress.mbt().GetGold());
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.Equal("You learned it! Gold +5", Text(message, S(190555)));
            host.Tap(message.FindChild(S(16525)));
            host.Tap(child); // 200 gold: the tree itself refuses it
            Assert.True(host.Run(() => Text(detail, S(222161)) == "Gold +10\nNot enough gold.", 15));
            Assert.False(((DFButton2)detail.FindChild(S(222610))).button_enabled_);
            for (int i = 0; i < 4; i++) host.Tap(lobby.FindByPath(S(135928))); // back: the detail, the tree, the status, the team
            Assert.True(host.Run(() => !lobby.FindChild(S(160388)).IsActiveAndVisible(), 5));
            host.Tap(Status(host, lobby).FindByPath("party/party_main/monster_main/Skills")); // the next visit: the first learned
            Assert.True(host.Run(() => tree.IsActiveAndVisible() && Text(nodes, "_item0/" + S(223192)) == "Learned", 15));
            Assert.True(!first.button_enabled_ && child.button_enabled_);
        }
    }

    // P7: a soul worn by the hero, tapped on its status panel, opens the soul detail: its name, its stats and its
    // upgrade button; move and delete stay hidden (they are for the player's loose souls). The upgrade's side panel
    // shows the config's bonus and cost for the soul's level; confirmed, the upgrade is sent for that soul (its uid of
    // the hero's "bpt"): the gold goes down by the cost and the detail shows the next level, the type's top (itemMax):
    // its side panel now offers the evolution to the next type for the type's soulPrice. Backed out and tapped again
    // on the status panel, the detail shows the soul as it is now; evolved, it is the next type's soul at its level,
    // the top type's top: the side panel says so, its button off. One back closes each panel.
    [Fact]
    public void P7_SoulDetailUpgradesTheWornSoul()
    {
        using (StartHost host = Start("parties", "[[1,2,3],[1],[1]]", "gold", "925", "heroes", "[{\"oc\":1,\"qs\":1,\"rc\":1,\"pc\":3,\"ec\":0,\"bpt\":[{\"PC\":3,\"q\":2,\"pc\":9}]},{\"oc\":2,\"qs\":2,\"rc\":1,\"pc\":2,\"ec\":0},{\"oc\":3,\"qs\":3,\"rc\":1,\"pc\":2,\"ec\":0}]"))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject status = Status(host, lobby), worn = status.FindByPath("party/party_main/monster_main/monster_0");
            host.Tap(worn);
            JObject detail = lobby.FindChild(S(160572));
            JObject main = detail.FindByPath(S(224667) + "/" + S(224688)), side = detail.FindChild(S(136945)), content = side.FindChild(S(224771));
            string stats = S(183837) + "/" + S(183837) + "/text_mernsoulstat";
            Assert.True(host.Run(() => detail.IsActiveAndVisible(), 15));
            Assert.Equal("Bat Soul", Text(main, S(1837)));
            Assert.Equal("+27", Text(main, stats + "1_Text")); // level 9
            Assert.False(main.FindChild(S(153596)).IsVisible());
            Assert.False(main.FindChild(S(224742)).IsVisible());
            Assert.Equal("Upgrade", Text(main, S(224713) + "/" + S(9791)));
            host.Tap(main.FindChild(S(224713)));
            Assert.True(host.Run(() => side.IsActiveAndVisible(), 5));
            Assert.Equal("Stats +11%", Text(content, S(224874)));
            Assert.Equal("900", Text(content, S(224713) + "/" + S(133977)));
            host.Tap(content.FindChild(S(224713)));
            Assert.Equal("Upgrade Bat Soul for 900 gold?", Confirm(host));
            Assert.True(host.Run(() => host.Requests("getUserFeedbackContent").Any(l => l.Contains("\"userlang\":3") && l.Contains("-> 200")), 15));
            Assert.True(host.Run(() => Text(main, stats + "1_Text") == "+30", 15)); // level 10, the top
            Assert.Equal(25, PlayerProgress.mbt().GetGold());
            Assert.Equal("Evolve", Text(content, S(224713) + "/" + S(9791)));
            Assert.Equal("Stats +100%", Text(content, S(224874)));
            Assert.Equal("20", Text(content, S(224713) + "/" + S(133977)));
            host.Tap(lobby.FindChild(S(135928))); // back: the side panel slides off, the detail stays
            Assert.True(host.Run(() => side.GetPosition().x > 0f, 5));
            Assert.True(detail.IsActiveAndVisible());
            host.Tap(worn); // the soul behind the detail: its tap taken by the detail
            host.Tap(lobby.FindChild(S(135928)));
            Assert.True(host.Run(() => !detail.IsVisible(), 5));
            host.Tap(worn); // opened again from the status panel: the soul as it is now
            Assert.True(host.Run(() => detail.IsActiveAndVisible(), 15));
            Assert.Equal("+30", Text(main, stats + "1_Text"));
            host.Tap(main.FindChild(S(224713)));
            host.Tap(content.FindChild(S(224713)));
            Assert.Equal("Evolve Bat Soul for 20 gold?", Confirm(host));
            Assert.True(host.Run(() => Text(main, S(1837)) == "King Soul", 15));
            Assert.Equal("+60", Text(main, stats + "1_Text")); // the king at level 10, its type's top and the top type
            Assert.Equal(5, PlayerProgress.mbt().GetGold());
            Assert.Equal("This soul is at its highest level.", Text(content, S(146753)));
            Assert.False(((DFButton2)content.FindChild(S(224713))).button_enabled_);
            JObject[] shown = { side, detail, status, lobby.FindChild(S(160388)) }; // one back each
            for (int i = 0; i < shown.Length; i++)
            {
                host.Tap(lobby.FindChild(S(135928)));
                Assert.True(host.Run(() => (i == 0 ? side.GetPosition().x > 0f : !shown[i].IsVisible()) && (i + 1 == shown.Length || shown[i + 1].IsVisible()), 5));
            }
            Assert.Equal(2, host.Requests("getUserFeedbackContent").Length);
        }
    }

    // P8: the ID field (the friends panel's search): tapped, it opens the overlay's keyboard and the typed id is looked
    // up on the server; an unknown id gets the server's message and no result; a known one shows in the field and its
    // player (level and name) as the search result.
    [Fact]
    public void P8_IdFieldTakesTheTypedIdAndItsPlayerIsFound()
    {
        using (StartHost host = Start())
        {
            DFLobbyMaster lobby = host.Lobby();
            host.Tap(lobby.FindChild(S(161323)));
            JObject friends = lobby.FindChild(S(124202));
            Assert.True(host.Run(() => friends.IsActiveAndVisible(), 15));
            host.Tap(friends.FindChild("_SearchButton"));
            JObject field = friends.FindChild("_SearchField"), found = friends.FindChild("_SearchResult");
            Assert.True(host.Run(() => field.IsActiveAndVisible(), 15));
            host.Tap(field);
            Assert.True(host.Run(() => UnityEngine.TouchScreenKeyboard.Current != null, 15));
            UnityEngine.TouchScreenKeyboard.Current.Submit("99");
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 15));
            Assert.Equal("No player has that ID.", Text(message, S(190555)));
            Assert.False(found.IsActiveAndVisible());
            host.Tap(message.FindChild(S(16525)));
            host.Tap(field);
            Assert.True(host.Run(() => UnityEngine.TouchScreenKeyboard.Current != null, 15));
            UnityEngine.TouchScreenKeyboard.Current.Submit("4");
            Assert.True(host.Run(() => host.Requests("loginClearPop").Any(l => l.Contains("\"codekey\":\"4\"") && l.Contains("-> 200")), 15));
            Assert.Equal("4", Text(field, "Label1"));
            Assert.True(host.Run(() => found.IsActiveAndVisible(), 15));
            Assert.Equal("Lv.2.Seeker", Text(found, "Caring")); // level 2
        }
    }
}
