// One test a panel job (B6 tower, B10 world map, D4 hero status, P2 packages, P3 costume banners, P5 fusion, P6 skill
// tree of JOBS.md), each through the panel's
// own entry with the children it looks up built as the scene holds them (names from the pool: BoardBattleScene.Tree).
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;
using Xunit;
using static BoardBattleScene;
using static StorySocialScene;
using static PanelScene;

public class PanelJobTests
{
    // ---- helpers ----
    static Dictionary<string, object> Json(string text)
    {
        return JsonFx.Json.JsonReader.Deserialize(text) as Dictionary<string, object>;
    }

    // the hero kinds of the game's tables (as LoadGameData hands them over) and the player's heroes as the server sends them
    static void Heroes(string kinds, string heroes)
    {
        DataManager.fej().__n9652595f37edd08c51dfa265("[]", kinds, "[]", "[]", "[]", "[]", "[]");
        PlayerProgress.mbt().ApplyResponse(Json("{\"heroes\":" + heroes + "}"));
    }

    // a hero kind's row of the heroes table, with the fields PlayerProfile reads (names from the pool)
    static string Kind(int id, string key)
    {
        Dictionary<string, object> row = new Dictionary<string, object> { { "id", id }, { "key", key } };
        foreach (int n in new[] { 97543, 19281, 97552, 97565, 97580, 97597, 97612, 97627, 97644, 97663, 97680, 97230, 97306 }) row[S(n)] = 1;
        foreach (int t in new[] { 96997, 97042, 97065, 97088, 97269 }) row[S(t)] = key;
        return JsonFx.Json.JsonWriter.Serialize(row);
    }

    static void Clear()
    {
        DataManager.fej().__nc555eab45d08845ae9f10d45();
        PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
    }

    // a DFObjectPool of hero portraits (rows Item_i, each with the portrait's children)
    static void PortraitPool(GameObject parent, string path, int rows)
    {
        Pool(parent, path, "DFHeroPortrait", rows);
        for (int i = 0; i < rows; i++) Tree(parent, Portrait(path + "/UIScrollView/Panel/Item_" + i));
    }

    // the lobby that owns the panels (its own scene is the lobby job's): its refresh counted, and what it is asked to
    // show (a new hero's reveal, a costume's preview, a soul's detail) kept
    public sealed class RevealLobby : DFLobbyMaster
    {
        public int Refreshes;
        public TutorialStep Revealed;
        public TutorialStep Previewed;
        public StepTarget Soul;

        public override void OnInitialize()
        {
        }

        public override void RefreshLobby()
        {
            Refreshes++;
        }

        public override IEnumerator __n6273ce2923ece709dc889c21(TutorialStep hero)
        {
            Revealed = hero;
            yield break;
        }

        public override void __n0bd232eeba591149df623af4(TutorialStep hero)
        {
            Previewed = hero;
        }

        public override void __ne943419b8fb3d5804468fa99(StepTarget soul)
        {
            Soul = soul;
        }
    }

    // the children a DFMonsterSoul looks up (its sprites), and those the status panel sets on each soul slot
    static string[] Soul(string path)
    {
        List<string> specs = new List<string> { "DFMonsterSoul " + path };
        foreach (string sprite in new[] { "171897", "171906", "171911", "97543", "154717", "17506" }) specs.Add("JSprite " + path + "/" + sprite);
        foreach (string node in new[] { "monster_selected", "monster_party", "CommonCover", "Active_Animation" }) specs.Add("JObject " + path + "/" + node);
        return specs.ToArray();
    }

    // D4: the hero status panel shows the hero and its souls in the soul slots (empty slots hidden); tapping a soul
    // opens that soul's detail through the lobby.
    [Fact]
    public void D4_StatusPanelShowsTheHerosSoulsAndATappedSoulOpensItsDetail()
    {
        DFStatusPanel status = null;
        RevealLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = At<RevealLobby>(map, "Lobby");
            status = At<DFStatusPanel>(map, "StatusPanel");
            GameObject s = status.gameObject;
            string main = "party/party_main/", monster = main + "monster_main/", expanded = "party/monster_expanded/";
            Tree(s, "JDynamicText " + main + "Level", "JDynamicText " + main + "Exp", "DFPartyHPMeter " + main + "hp_meter", "JDynamicText " + main + "hp_meter/Text",
                "JDynamicText " + main + "summons", "DFPartyStat " + main + "stat_meter/DFPartyStat", "DFEventBoost " + main + "boost_meter",
                "JDynamicText " + main + "boost_meter/114313", "JDynamicText " + main + "boost_meter/114324", "JSprite " + main + "boost_meter/1938",
                "JSprite " + monster + "Image", "JSprite " + monster + "Name", "JSprite " + monster + "SoulLevel", "DFButton2 " + monster + "ShowStats",
                "JDynamicText " + monster + "Personality", "DFButton2 " + monster + "Skills", "DFButton2 " + monster + "Heal",
                "JDynamicText " + monster + "Heal/Text", "JObject " + monster + "Heal/vartouch");
            foreach (string button in new[] { "Dungeon", "Storyline", "ShowHistory" })
                Tree(s, "DFButton2 " + main + button, "JDynamicText " + main + button + "/Cost", "JSprite " + main + button + "/vartouch");
            Tree(s, "DFButton2 " + expanded + "ToggleAll", "JDynamicText " + expanded + "Status/Text", "JDynamicText " + expanded + "Limit/Text",
                "DFButton2 " + expanded + "btn_collapse", "JDynamicText " + expanded + "btn_collapse/Text", "DFButton2 " + expanded + "History",
                "DFPartyStat " + expanded + "stat_meter/DFPartyStat", "DFButton2 " + expanded + "Fuse", "DFButton2 " + expanded + "fuse_select/Cancel",
                "DFButton2 " + expanded + "fuse_select/Release", "JDynamicText " + expanded + "fuse_select/Detail/Text", "JDynamicText " + expanded + "fuse_select/Total/Text");
            for (int i = 0; i < 6; i++) Tree(s, "DFButton2 " + expanded + "stat_meter/baby_releasable/Baby_" + i, "JObject " + expanded + "stat_meter/baby_releasable/Baby_" + i + "/Toggle");
            for (int i = 0; i < 5; i++)
            {
                Tree(s, Soul(monster + "monster_" + i));
                Tree(s, Soul(expanded + "monster_selection/monster_" + i));
            }
            Pool(s, expanded + "MonsterList");
        });
        status.SetLobbyMaster(lobby);
        GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"soulSlots\":5}");
        string soul = "{\"id\":7,\"" + S(98252) + "\":7,\"" + S(1837) + "\":\"Ghost\",\"" + S(19272) + "\":\"soul\",\"" + S(97543) + "\":2}";
        DataManager.fej().__n9652595f37edd08c51dfa265("[]", "[" + Kind(5, "knight") + "]", "[]", "[" + soul + "]", "[]", "[]", "[]");
        try
        {
            TutorialStep hero = new TutorialStep(Json("{\"oc\":11,\"qs\":5,\"rc\":3,\"bpt\":[{\"q\":7,\"pc\":3},{\"q\":7,\"pc\":1}]}"));
            status.SetParty(hero);
            status.ShowPartyView(null);
            Assert.True(status.IsActiveAndVisible());
            string slots = "party/party_main/monster_main/monster_";
            Assert.True(((JObject)status.FindByPath(slots + 1 + "/" + S(171906))).IsVisible());
            Assert.False(((JObject)status.FindByPath(slots + 2)).IsVisible());
            ((DFButton2)status.FindByPath(slots + 1)).InvokeFrameCallback();
            Assert.Same(hero.__nb78167cb0250ed250cfae441()[1], lobby.Soul);
        }
        finally
        {
            GameConfig.rkb().__n9652595f37edd08c51dfa265("{}");
            Clear();
        }
    }

    // the lobby with the mini party panel it finds in the scene (only its OnInitialize lookups), as QuestSocialPanelTests builds it
    static PanelLobby LobbyWithParty(GameObject map)
    {
        PanelLobby lobby = TestScene.Add<PanelLobby>(map, "Lobby");
        GameObject party = Panel<DFMiniPartyPanel>(lobby.gameObject, "MiniParty", "JObject 2090", "DFButton2 169602", "DFButton2 169643",
            "JDynamicText 169686", "DFButton2 169735", "JSprite 169758", "JDynamicText 169787", "JDynamicText 169814", "DFButton2 169849",
            "JDynamicText 169882", "DFButton2 169957", "JDynamicText 169957/1927", "JDynamicText 169957/169984", "DFButton2 169987",
            "JDynamicText 169987/169984", "DFButton2 170024", "JDynamicText 170024/169984", "JDynamicText 170024/1927", "JObject 170067",
            "JDynamicText 170067/9791", "JObject 170146", "JObject 170163");
        for (int i = 0; i < 5; i++) BoardBattleScene.Tree(party, StorySocialScene.Portrait("169537+" + i)); // its portraits
        typeof(DFLobbyMaster).GetField("miniPartyPanel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(lobby, party.GetComponent<DFMiniPartyPanel>());
        return lobby;
    }

    // B6: the tower opens on the floor after the one reached; its challenge, confirmed with the party in the mini
    // party panel, asks the server for that floor's battle, and the answer's battle is entered through the lobby.
    [Fact]
    public void B6_TowerChallengeAsksForTheBattleOfTheNextFloor()
    {
        DFTower tower = null;
        PanelLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = LobbyWithParty(map);
            tower = At<DFTower>(map, "Tower");
            GameObject carousel = At<DFObjectPool>(tower, "Floor Carousel").gameObject;
            Tree(carousel, "JUIScrollableArea UIScrollView", "JObject UIScrollView/Panel/Item");
            for (int i = 0; i < 3; i++)
            {
                string row = "UIScrollView/Panel/Item_" + i + "/";
                Tree(carousel, "DFButton2 " + row.TrimEnd('/'), "JDynamicText " + row + "Text", "JSprite " + row + "Background", "JSprite " + row + "Main_Reward", "JSprite " + row + "Reset");
                Tree(carousel, Reward(row + "Pip"));
            }
            carousel.transform.Find("UIScrollView").gameObject.AddComponent<tk2dUIItem>();
            carousel.transform.Find("UIScrollView").gameObject.AddComponent<tk2dUIScrollableArea>();
            carousel.transform.Find("UIScrollView").gameObject.AddComponent<BoxCollider>();
            carousel.GetComponent<DFObjectPool>().item_prefix_ = "Item";
            carousel.GetComponent<DFObjectPool>().item_size_ = new Vector2(400f, 100f);
            for (int g = 1; g <= 3; g++) At<JSprite>(At<JSprite>(carousel, "Group " + g), "Shiso");
            At<JDynamicText>(carousel, "Notifications (For Reference)/Label");
            At<JTimer>(tower, "Carousel Timer");
            At<JDynamicText>(tower, "Floor Text");
            for (int b = 1; b <= 3; b++) At<JSprite>(tower, "Floor Background " + b);
            for (int r = 0; r < 6; r++) RewardItem(tower, "Floor Reward " + r);
            At<JObject>(tower, "Floor Template (For Reference)");
            At<DFButton2>(tower, "Challenge Button");
            At<JDynamicText>(tower, "Challenge Text");
            At<JDynamicText>(tower, "Floor Label/Label");
            GameObject bar = At<DFAccountBar>(tower, "Account Bar").gameObject;
            Tree(bar, Portrait("1820"));
            Tree(bar, "DFButton2 1788", "JDynamicText 1788/1927", "JObject 1788/1938", "JObject 1813", "JDynamicText 1837", "DFPartyHPMeter 1846", "JSprite 1820/1861");
        });
        DFObjectPool pool = (DFObjectPool)tower.FindChild("Floor Carousel");
        pool.FindByPath("UIScrollView/Panel").SetPosition(Vector4.zero);
        pool.SetSize(new Vector4(0f, 0f, 400f, 400f));
        tower.SetLobby(lobby);
        Heroes("[" + Kind(5, "knight") + "]", "[{\"oc\":11,\"qs\":5,\"rc\":1}]");
        for (int slot = 0; slot < 10; slot++) PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().SetSlotOrder(slot, new[] { 11 }); // whichever preset the picker shows
        string floor = "{\"stages\":[{\"id\":1,\"energy\":{0},\"rewards\":[{\"gold\":10}]}]}";
        DataManager.fej().__n4bf5122f344554c53bde2ebb("{\"T\":[" + floor.Replace("{0}", "501") + "," + floor.Replace("{0}", "502") + "," + floor.Replace("{0}", "503") + "]}", "[]", "[]");
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "calculateBattle", "{\"BattleKey\":\"bk1\"}");
        try
        {
            tower.OpenTower("Tab1", "T");
            Assert.True(tower.IsActiveAndVisible());
            ((DFButton2)tower.FindChild("Challenge Button")).InvokeFrameCallback();
            lobby.GetMiniPartyPanel().FindByPath(S(169735)).InvokeFrameCallback();
            Dictionary<string, object> sent = server.Await("calculateBattle");
            Assert.Equal(502, sent["did"]);
            Assert.Equal(1, lobby.Refreshes);
            Assert.NotNull(lobby.Started); // the answer's battle handed to the lobby to enter
        }
        finally
        {
            DataManager.fej().__n4bf5122f344554c53bde2ebb("{}", "[]", "[]");
            Clear();
        }
    }

    // a banner image as the image cache holds it: a PNG (its header: 640 x 320) in the persistent data folder
    static string CachedImage(string name)
    {
        byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 2, 128, 0, 0, 1, 64, 8, 6, 0, 0, 0 };
        string path = System.IO.Path.Combine(Application.persistentDataPath, name);
        System.IO.File.WriteAllBytes(path, png);
        return path;
    }

    // P2: the package shop lists a package once its banner image is loaded; buying it (real money) goes through the
    // purchase manager to the billing stand-in, which answers unpaid: a message, no request, nothing granted.
    [Fact]
    public void P2_PackageIsListedWithItsBannerAndBuyingItStopsAtTheUnpaidStore()
    {
        DFPackagesPanel packages = null;
        DFOverlay overlay = StorySocialScene.Build(map =>
        {
            packages = At<DFPackagesPanel>(map, "PackagesPanel");
            GameObject p = packages.gameObject;
            Tree(p, "JRectangle 14414", "JObject 135911", "JDynamicText 135911/192316", "DFButton2 146442", "JDynamicText 137663", "JDynamicText 146483",
                "JDynamicText 146516", "JSprite 192347", "JAnimatedSprite 199", "JDynamicText 192420", "JAnimatedSprite 192441");
            Pool(p, "95308", "JObject", 1, "JObject 192767", "JSimpleSprite 192767/95360", "JDynamicText 192767/95367", "JDynamicText 192767/95378",
                "DFButton2 192767/95435", "DFButton2 192767/192835", "JDynamicText 192767/95418", "JDynamicText 192767/16207", "JObject 192767/192862", "JObject 192800");
            At<JTimer>(p, Named("95308/UIScrollView/Panel/Item_0/192767/95407"));
        });
        HiveBinder.instance(); // the title's start joins the billing SDK's answers to HiveBinder
        string image = CachedImage("pack1.png");
        Dictionary<string, object> data = Json("{\"" + S(175036) + "\":{\"pk1\":{\"" + S(99771) + "\":{\"en\":\"pack1.png\",\"" + S(99896) + "\":{\""
            + S(95456) + "\":{\"X\":320,\"Y\":160,\"W\":200,\"H\":60}}},\"" + S(182953) + "\":\"uuid-pk1\",\"" + S(96990) + "\":\"df.pack1\"}},\"" + S(175007) + "\":{\"pk1\":{}}}");
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject);
        try
        {
            packages.ShowPanel(data, false);
            JObject row = packages.FindByPath(S(95308) + "/UIScrollView/Panel/Item_0");
            PlayerLoop.RunUntil(() => row.IsVisible(), 300, TestScene.Frame);
            Assert.NotNull(((JSimpleSprite)row.FindByPath(S(192767) + "/" + S(95360))).GetSpriteRenderer().sprite); // the loaded banner
            Assert.False(overlay.FindChild(S(190538)).IsActiveAndVisible());
            row.FindByPath(S(192767) + "/" + S(95435)).InvokeFrameCallback();
            Tap((DFButton2)overlay.FindByPath(S(190462) + "/" + S(190485)));
            TestScene.Run(0.5f);
            Assert.True(overlay.FindChild(S(190538)).IsActiveAndVisible());
            Assert.Empty(server.Requests);
        }
        finally
        {
            System.IO.File.Delete(image);
        }
    }

    // P3: the costume banners load their images (the cached copy, as a PNG), list one row a banner with its image, and
    // the banner's button hands its costume to the lobby's hero preview.
    [Fact]
    public void P3_CostumeBannersShowTheirImagesAndTheBannerOpensItsCostumesPreview()
    {
        DFCostumeBannerPanel banners = null;
        RevealLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = At<RevealLobby>(map, "Lobby");
            TestScene.Add<OnlineImageManager>(map, "OnlineImageManager");
            banners = At<DFCostumeBannerPanel>(map, "CostumeBanners");
            At<DFButton2>(banners, "Cancel Btn");
            GameObject list = At<DFObjectPool>(banners, "Content List").gameObject;
            Tree(list, "JUIScrollableArea UIScrollView", "JObject UIScrollView/Panel/Item", "JObject UIScrollView/Panel/Item_0", "JSimpleSprite UIScrollView/Panel/Item_0/Sprite");
            JObject row = list.transform.Find("UIScrollView/Panel/Item_0").GetComponent<JObject>();
            foreach (string text in new[] { "Profile Panel/Value Text", "Title Panel/Value Text", "Desc Panel/Value Text", "Value Text", "Detail Panel/Detail Text" })
            {
                GameObject label = new GameObject(text); // one node of that name, as the code finds it (FindChild)
                label.transform.parent = row.transform;
                label.AddComponent<MeshRenderer>();
                label.AddComponent<TextMesh>();
                label.AddComponent<JDynamicText>();
            }
            At<DFButton2>(row, "Banner Btn");
            foreach (System.Type part in new[] { typeof(tk2dUIItem), typeof(tk2dUIScrollableArea), typeof(BoxCollider) }) list.transform.Find("UIScrollView").gameObject.AddComponent(part);
            list.GetComponent<DFObjectPool>().item_prefix_ = "Item";
            list.GetComponent<DFObjectPool>().item_size_ = new Vector2(400f, 100f);
        });
        DFObjectPool pool = (DFObjectPool)banners.FindChild("Content List");
        pool.FindByPath("UIScrollView/Panel").SetPosition(Vector4.zero);
        pool.SetSize(new Vector4(0f, 0f, 400f, 400f));
        banners.Attach(lobby);
        // the banner image as the cache holds it: a PNG (its header: 640 x 320)
        byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 2, 128, 0, 0, 1, 64, 8, 6, 0, 0, 0 };
        string image = System.IO.Path.Combine(Application.persistentDataPath, "banner301.png");
        System.IO.File.WriteAllBytes(image, png);
        DataManager.fej().__n084fed08b978af4d7d196a74("{\"301\":{\"no\":1,\"obj\":{\"en\":\"banner301.png\",\"layout\":{\"Info\":{\"X\":320,\"Y\":160,\"W\":200,\"H\":80}}}}}");
        try
        {
            banners.LoadBanners();
            PlayerLoop.RunUntil(() => banners.IsReady(), 300, TestScene.Frame);
            JSimpleSprite sprite = (JSimpleSprite)pool.FindByPath("UIScrollView/Panel/Item_0/Sprite");
            Assert.Equal(640f, sprite.GetSpriteRenderer().sprite.rect.width);
            DFButton2 button = (DFButton2)pool.FindByPath("UIScrollView/Panel/Item_0").FindChild("Banner Btn");
            Assert.True(button.IsVisible());
            button.InvokeFrameCallback();
            Assert.Equal(301, lobby.Previewed.GetHeroId());
        }
        finally
        {
            DataManager.fej().__n084fed08b978af4d7d196a74("{}");
            OnlineImageManager.GetInstance().ClearCache();
            System.IO.File.Delete(image);
        }
    }

    // a callback as the code passes them (an ICallable) that keeps the arguments of its last call
    sealed class Args : Boo.Lang.ICallable
    {
        public object[] Last;

        public object Call(object[] args)
        {
            Last = args;
            return null;
        }
    }

    // a DFPartyHPMeter at path with the parts it looks up
    static string[] Meter(string path)
    {
        return new[] { "DFPartyHPMeter " + path, "JSlicedSprite " + path + "/gradationLabel", "JSlicedSprite " + path + "/sockets", "JDynamicText " + path + "/percent" };
    }

    // B10: the world map shows the NPCs open to the player (the first always, the next once the one before is cleared);
    // picking an NPC hands its chapter to the caller (the lobby's chapter picker).
    [Fact]
    public void B10_WorldMapShowsTheOpenNpcsAndPickingOneHandsOverItsChapter()
    {
        DFWorldMap worldMap = null;
        StorySocialScene.Build(map =>
        {
            Tree(map, "DFUITutorial 131675");
            worldMap = At<DFWorldMap>(map, "WorldMap");
            GameObject w = worldMap.gameObject;
            string sprite = "15561/251360/";
            Tree(w, "JUIScrollableArea 15561", "JObject 15561/251325", "JSprite 15561/251360", "JObject 6502", "DFButton2 251429", "JDynamicText 251429/1927");
            Tree(w, DungeonScene.Character(sprite + "3186"));
            for (int i = 0; i < 14; i++)
            {
                string npc = sprite + "251403+" + i;
                Tree(w, "DFButton2 " + npc, "JSprite " + npc + "/251560", "JDynamicText " + npc + "/9791", "JObject " + npc + "/14414");
                Tree(w, Meter(npc + "/112525"));
                for (int m = 0; m < 3; m++) Tree(w, "JSprite " + npc + "/7955+" + m);
            }
            Tree(w, "DFButton2 " + sprite + "123447", "JSprite " + sprite + "123447/13283", "JDynamicText " + sprite + "123447/9791", "JObject " + sprite + "123447/14414");
            Tree(w, Meter(sprite + "123447/112525"));
            for (int m = 0; m < 3; m++) Tree(w, "JSprite " + sprite + "123447/7955+" + m);
            Tree(w, "DFButton2 " + sprite + "251416", "JSprite " + sprite + "251416/13283", "JSprite " + sprite + "251416/251638");
            for (int r = 0; r < 8; r++) Tree(w, "JSprite " + sprite + "251416/251688+" + r);
            ScrollParts(PanelScene.At<JUIScrollableArea>(w, Named("15561")));
        });
        DataManager.fej().__n9652595f37edd08c51dfa265("[{\"key\":\"" + S(6708) + "\"},{\"key\":\"" + S(102226) + "\"}]", "[" + Kind(5, "knight") + "]", "[]", "[]", "[]", "[]", "[]");
        PlayerProgress.mbt().ApplyResponse(Json("{\"heroes\":[{\"oc\":11,\"qs\":5,\"rc\":1}]}"));
        for (int slot = 0; slot < 10; slot++) PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().SetSlotOrder(slot, new[] { 11 });
        Args picked = new Args();
        try
        {
            worldMap.__nc04b5bb1a5b2eb3e9cd48054(picked, 0);
            string npcs = S(15561) + "/" + S(251360) + "/" + S(251403);
            Assert.True(worldMap.FindByPath(npcs + 0).IsVisible());
            Assert.True(worldMap.FindByPath(npcs + 9).IsVisible());
            Assert.False(worldMap.FindByPath(npcs + 10).IsVisible()); // after the tenth: not before its clear
            worldMap.FindByPath(npcs + 0).InvokeFrameCallback();
            Assert.Same(DataManager.fej().__n83891d7fe85c33e52c8b4e58(S(6708)), picked.Last[0]);
            Assert.Equal(0, picked.Last[1]);
        }
        finally
        {
            Clear();
        }
    }

    // a scroll view's tk2d parts, as the scene's scroll views carry them
    static void ScrollParts(Component view)
    {
        foreach (System.Type part in new[] { typeof(tk2dUIItem), typeof(tk2dUIScrollableArea), typeof(BoxCollider) }) view.gameObject.AddComponent(part);
    }

    // P6: the skill tree shows the hero's tree (a node a skill); picking a node opens its detail, and learning it,
    // confirmed, asks the server for that skill of that hero.
    [Fact]
    public void P6_SkillTreeNodeIsPickedAndLearningItSendsTheSkillForTheHero()
    {
        DFSkillTreePanel tree = null;
        PanelLobby lobby = null;
        DFOverlay overlay = StorySocialScene.Build(map =>
        {
            lobby = TestScene.Add<PanelLobby>(map, "Lobby");
            tree = At<DFSkillTreePanel>(map, "SkillTree");
            GameObject t = tree.gameObject;
            string node = "221416/mask/content/node_item0/";
            Tree(t, "DFCanvasPool 221416", "JUIScrollableArea 221416/mask", "JObject 221416/mask/content/template", "JObject " + node.TrimEnd('/'),
                "DFButton2 " + node + "14414", "JSprite " + node + "122332", "JSprite " + node + "122341", "JSprite " + node + "122362",
                "JDynamicText " + node + "223132", "JDynamicText " + node + "223192");
            foreach (string reward in new[] { "122317", "223338", "223365", "223392" }) Tree(t, Reward(node + reward));
            Tree(t, Portrait("221437"));
            Tree(t, "DFPartyHPMeter 221538", "JDynamicText 221637", "JObject 221730", "DFButton2 221813", "DFButton2 222011/222078", "JObject 6502",
                "JUIScrollableArea 222101/222128", "JDynamicText 222101/222161", "JObject 222101/222226", "DFButton2 222101/222610",
                "JDynamicText 222101/222635", "JSprite 222101/223685/223774", "JUIScrollableArea 222702/222128", "JDynamicText 222702/222161");
            Tree(t, Portrait("222101/223685/203432"));
            Tree(t, Portrait("222101/223685/203453"));
            Tree(t, Reward("222702/222731"));
            for (int i = 0; i < 5; i++)
            {
                string detail = "222101/detail_nodes" + i + "/";
                Tree(t, "JDynamicText " + detail + "188653", "DFButton2 " + detail + "223603");
                Tree(t, Reward(detail + "112554"));
            }
            ScrollParts(PanelScene.At<JUIScrollableArea>(t, Named("221416/mask")));
            ScrollParts(PanelScene.At<JUIScrollableArea>(t, Named("222101/222128")));
            ScrollParts(PanelScene.At<JUIScrollableArea>(t, Named("222702/222128")));
            t.transform.Find(Named("221416")).GetComponent<DFCanvasPool>().item_prefix_ = "node";
        });
        ((DFCanvasPool)tree.FindChild(S(221416))).SetSize(new Vector4(0f, 0f, 600f, 800f));
        tree.SetLobbyMaster(lobby);
        DataManager.fej().__n68aa2e2ee5dff96e3355e6c7("{\"tree1\":[[{\"" + S(100276) + "\":41,\"" + S(100407) + "\":1,\"" + S(114324) + "\":{\"gold\":5},\""
            + S(223215) + "\":0,\"" + S(100978) + "\":{},\"" + S(100962) + "\":0}]]}");
        PlayerProgress.mbt().ApplyResponse(Json("{\"gold\":10}"));
        TutorialStep hero = new TutorialStep(Json("{\"oc\":11,\"qs\":5,\"rc\":1,\"skillTree\":\"tree1\"}"));
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "partner_summon", "{\"" + S(156383) + "\":{\"41\":1}}");
        try
        {
            tree.ShowTree(hero, false, false, 0f);
            JObject item = tree.FindByPath(S(221416) + "/mask/content/node_item0");
            Assert.True(item.IsVisible());
            Assert.Equal("1", ((JDynamicText)item.FindChild(S(223132))).GetText());
            item.FindChild(S(14414)).InvokeFrameCallback();
            Assert.True(tree.FindChild(S(222101)).IsVisible());
            tree.FindByPath(S(222101) + "/" + S(222610)).InvokeFrameCallback();
            Tap((DFButton2)overlay.FindByPath(S(190462) + "/" + S(190485)));
            Dictionary<string, object> sent = server.Await("partner_summon");
            Assert.Equal(11, sent["content"]);
            Assert.Equal(41, sent["min_level"]);
            Assert.True(hero.__ne6fd3b06d787225ef75293ac(41));
            Assert.Equal(1, lobby.Refreshes);
        }
        finally
        {
            DataManager.fej().__n68aa2e2ee5dff96e3355e6c7("{}");
            Clear();
        }
    }

    // P5: fusion in merge mode lists the player's heroes, only a hero of the same kind and grade can be picked;
    // confirming sends the merge of the two, and the answer takes both out of the roster and reveals the new hero.
    [Fact]
    public void P5_FusionMergesThePickedHeroAndTheAnswerRevealsTheNewOne()
    {
        DFFusionPanel fusion = null;
        RevealLobby lobby = null;
        DFOverlay overlay = StorySocialScene.Build(map =>
        {
            lobby = At<RevealLobby>(map, "Lobby");
            fusion = At<DFFusionPanel>(map, "FusionPanel");
            GameObject f = fusion.gameObject;
            string menu = "128727/128752/";
            Tree(f, "JObject 128727/128769", "DFButton2 " + menu + "121847", "JDynamicText " + menu + "16207", "DFButton2 " + menu + "128817",
                "JDynamicText " + menu + "128856", "JObject " + menu + "128879", "JObject " + menu + "128896", "JObject " + menu + "129223",
                "JDynamicText " + menu + "129172", "DFPartyStat " + menu + "129401", "JDynamicText " + menu + "129515");
            Tree(f, Reward(menu + "129066"));
            foreach (string portrait in new[] { "128923", "128974", "129025", "129252", "129305", "129358" }) Tree(f, Portrait(menu + portrait));
            foreach (string button in new[] { "129117", "129456", "129570" }) Tree(f, "DFButton2 " + menu + button, "JDynamicText " + menu + button + "/1927", "JDynamicText " + menu + button + "/2380");
            PortraitPool(f, menu + "128794", 3);
        });
        fusion.SetLobby(lobby);
        Heroes("[" + Kind(5, "knight") + "," + Kind(6, "mage") + "]",
            "[{\"oc\":11,\"qs\":5,\"rc\":1},{\"oc\":12,\"qs\":5,\"rc\":1},{\"oc\":13,\"qs\":5,\"rc\":2}]");
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "merge_character", "{\"" + S(131003) + "\":[{\"" + S(19281) + "\":6}]}");
        try
        {
            List<TutorialStep> roster = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne52d9c508c502347344d8c07();
            fusion.Open(S(6658), roster.Find(h => h.getId() == 11), null);
            string rows = S(128727) + "/" + S(128752) + "/" + S(128794) + "/UIScrollView/Panel/Item_";
            Assert.Equal(12, roster[0].getId()); // the pickable hero listed first
            Assert.True(((DFButton2)fusion.FindByPath(rows + 0)).button_enabled_);
            Assert.False(((DFButton2)fusion.FindByPath(rows + 1)).button_enabled_);
            Assert.False(((DFButton2)fusion.FindByPath(rows + 2)).button_enabled_);
            ((DFButton2)fusion.FindByPath(rows + 0)).InvokeFrameCallback();
            ((DFButton2)fusion.FindByPath(S(128727) + "/" + S(128752) + "/" + S(129117))).InvokeFrameCallback();
            Tap((DFButton2)overlay.FindByPath(S(190462) + "/" + S(190485)));
            Dictionary<string, object> sent = server.Await("merge_character");
            Assert.Equal(11, sent["base"]);
            Assert.Equal(12, sent["material"]);
            Assert.Equal(new[] { 13 }, roster.ConvertAll(h => h.getId()).ToArray());
            Assert.Equal(1, lobby.Refreshes);
            Assert.Equal(6, lobby.Revealed.GetHeroId());
        }
        finally
        {
            Clear();
        }
    }
}
