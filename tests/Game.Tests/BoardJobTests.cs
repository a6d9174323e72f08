// One test a board job (B1-B10 in JOBS.md), driven through the project's own classes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;
using static BoardBattleScene;

public class BoardJobTests
{
    static string S(int offset) => StartHost.S(offset);

    // The seed player with the lobby's UI tutorials done (else the lobby starts the first one), more keys set.
    internal static string Seed(params string[] keyValues)
    {
        var all = new List<string> { "tutorials", "[\"intro\",\"party\",\"magiclab\",\"fusion\",\"userelease\",\"fusion_board\",\"pvp\",\"spec_tow\",\"sandbox\"]" };
        all.AddRange(keyValues);
        return StartHost.Seed(all.ToArray());
    }

    // a reward item's count as it shows
    static string Count(JObject item) => item.FindChild(S(212286)).GetComponent<tk2dTextMesh>().text;

    // B9: the lobby's first NPC, once its time has come, asks the server for its reward: the answer's wheel goes on the
    // roulette, which spins to the won reward and shows it; the reward is the player's; closing it puts the roulette
    // away. Tapped again before its next time, the server refuses and the lobby says so.
    [Fact]
    public void B9_FirstNpcSpinsTheRouletteToTheWonRewardAndGivesIt()
    {
        using (StartHost host = new StartHost(seedJson: Seed("npcTime1", "0")))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject npc = lobby.FindByPath(S(159871) + "/" + S(9300) + "/" + S(159921) + "/" + S(15582) + "/" + S(117597));
            DFRoulette roulette = (DFRoulette)lobby.FindChild(S(161972));
            Assert.True(host.Run(() => npc.IsActiveAndVisible() && npc.GetPosition().w > 0f, 10)); // the lobby laid it out at its place
            host.Tap(npc);
            Assert.True(host.Run(() => roulette.IsActiveAndVisible(), 10));
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("event_reward")));
            JObject wheel = roulette.FindChild(S(161972));
            string[] shown = Enumerable.Range(0, 8).Select(i => Count(wheel.FindChild(S(9237) + i))).ToArray();
            Assert.Equal(new[] { "100", "2", "300" }, shown.Where(c => c != "").OrderBy(c => c).ToArray());
            JObject popup = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => popup.IsActiveAndVisible(), 15));
            Assert.Equal("100", Count(popup.FindChild(S(190632))));
            Assert.Equal(5100, PlayerProgress.GetInstance().GetGold());
            host.Tap(popup.FindChild(S(16525)));
            Assert.True(host.Run(() => !roulette.IsVisible() && !popup.IsVisible(), 5));
            host.Tap(npc);
            Assert.True(host.Run(() => host.Requests("event_reward").Length == 2 && popup.IsActiveAndVisible(), 10));
            Assert.Contains(" -> 400 ", host.Requests("event_reward")[1]);
            Assert.False(roulette.IsVisible());
            Assert.Equal(5100, PlayerProgress.GetInstance().GetGold());
        }
    }

    [Fact]
    public void B5_LootFliesFromTheBoardToTheTopBarAndCountsThere()
    {
        DFBoardItemManager items = null;
        DFTop top = null;
        Build(map =>
        {
            top = Panel<DFTop>(map, SecondaryResourceLoader.bxs(102571), "JText 242220", "JDynamicText 9248/113238",
                "JDynamicText 99716/113257", "JDynamicText 134042/242243", "JDynamicText 242262", "JDynamicText 242283",
                "DFButton2 242306", "JSprite 242306/242329", "DFButton2 121847", "DFChattingMiniPanel 18182",
                "DFButton2 18182/18155/18182", "JDynamicText 18182/18155/18182/9791", "DFButton2 18182/18155/18207").GetComponent<DFTop>();
            GameObject m = Panel<DFBoardItemManager>(map, SecondaryResourceLoader.bxs(9371), "DFMonsterSeal m0", "DFMonsterSeal m1", "DFMonsterSeal m2");
            for (int i = 0; i < 6; i++) Tree(m, Reward("li" + i));
            for (int i = 0; i < 6; i++) Tree(m, "JSprite linl" + i);
            items = m.GetComponent<DFBoardItemManager>();
        });
        items.SetSource(top);
        items.ResetItems();
        // a monster drops 7 coins: the item shows at the monster, flies up and the top bar's count goes up by 7
        items.__n6d7b54f0ec7443b5090dc85a(new Vector2(10f, 20f), new Dictionary<string, object> { { "0", new Dictionary<string, object> { { "l", 7 } } } });
        JObject coin = items.FindChild("li0");
        TestScene.Run(0.3f);
        Assert.True(coin.IsActiveAndVisible());
        JDynamicText count = (JDynamicText)top.FindByPath(SecondaryResourceLoader.bxs(99716) + "/" + SecondaryResourceLoader.bxs(113257));
        Assert.NotEqual("7", count.GetText());
        TestScene.Run(2f);
        Assert.Equal("7", count.GetText());
        Assert.False(coin.IsVisible());
    }

    // B8: while an event runs (the events table, a downloaded copy here), the lobby's banner shows its dates and the
    // event NPC stands in the lobby with its reward due (the table's ended event before it is passed over).
    [Fact]
    public void B8_TheRunningEventsBannerAndNpcShowInTheLobby()
    {
        using (StartHost host = new StartHost(seedJson: Seed()))
        {
            File.WriteAllText(Application.persistentDataPath + S(132089), "[{\"key\":\"old\",\"type\":\"boost\",\"start\":\"2020-02-02T08:00:00\"," +
                "\"end\":\"2020-02-03T08:00:00\",\"boost\":2.0,\"members\":[1]},{\"key\":\"autumn\",\"type\":\"boost\",\"start\":\"2020-03-05T10:30:00\"," +
                "\"end\":\"2100-12-24T18:00:00\",\"boost\":1.5,\"members\":[1,2]}]");
            DFLobbyMaster lobby = host.Lobby();
            JObject banner = lobby.FindChild(S(161908));
            JDynamicText dates = (JDynamicText)banner.FindChild("LABEL_EVENT_NAME");
            Assert.True(host.Run(() => dates.GetText() == "03/05 10:30-12/24 18:00", 10));
            Assert.True(banner.FindChild("IMG_BG").IsActiveAndVisible());
            DFEventNPC npc = (DFEventNPC)lobby.FindByPath(S(159871) + "/" + S(9300) + "/" + S(159921) + "/" + S(160092));
            Assert.True(npc.IsActiveAndVisible());
            Assert.True(npc.FindChild("ROOT").IsActiveAndVisible());
        }
    }

    [Fact]
    public void B7_EventMapNodeIsClaimedForEventPointsAndTheMapRebuilt()
    {
        DFEventMap map = null;
        CountingLobby lobby = null;
        DFOverlay overlay = Build(scene =>
        {
            GameObject m = Panel<DFEventMap>(scene, "EventMap", "JDynamicText 121772", "JSprite 121795", "JDynamicText 121818", "DFButton2 121847",
                "DFCanvasPool 121753", "JUIScrollableArea 121753/mask", "JObject 121753/mask/content/template",
                "JObject 121753/121921", "JSprite 121753/121921/121988", "JSimpleSprite 121753/121921/122011",
                "JDynamicText 121753/121921/122044", "DFButton2 121753/121921/14414", "JObject 121753/122065");
            for (int i = 0; i < EmbeddedResourceLoader.bxn(96145); i++) Tree(m, "JObject 121753/121870+" + i);
            for (int i = 0; i < 3; i++)
            {
                string node = "121753/mask/content/node_item" + i;
                Tree(m, "JObject " + node, "DFButton2 " + node + "/14414", "JSprite " + node + "/122332", "JSprite " + node + "/122341",
                    "JSprite " + node + "/122362", "JDynamicText " + node + "/122044", "JSprite " + node + "/122373");
                Tree(m, Reward(node + "/122317"));
            }
            m.GetComponentInChildren<DFCanvasPool>().item_prefix_ = "node";
            map = m.GetComponent<DFEventMap>();
            lobby = TestScene.Add<CountingLobby>(scene, "Lobby");
        });
        DFCanvasPool pool = (DFCanvasPool)map.FindChild(SecondaryResourceLoader.bxs(121753));
        pool.SetSize(new Vector4(0f, 0f, 2000f, 2000f));
        pool.FindByPath("mask/content").SetPosition(Vector4.zero); // the scroll content at the pool's origin, as the scene holds it
        string id = SecondaryResourceLoader.bxs(122122), cost = SecondaryResourceLoader.bxs(100407), children = SecondaryResourceLoader.bxs(122308);
        DataManager.fej().__ne52d9c508c502347344d8c07("{\"first\":0,\"available\":0,\"0\":{\"nodes\":[{\"" + id + "\":1,\"" + cost + "\":10,\"" + children
            + "\":[2,3]},{\"" + id + "\":2,\"" + cost + "\":5},{\"" + id + "\":3,\"" + cost + "\":5}]}}");
        PlayerProgress.mbt().ApplyResponse(new Dictionary<string, object> { { "items", new Dictionary<string, object> { { "event_0", 20 } } } });
        using (RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "persist_favorite",
            "{\"items\":{\"event_0\":10},\"eventClaims\":[\"0:1\"]}"))
        {
            map.SetLobbyMaster(lobby);
            map.RebuildMap();
            JObject root = map.FindByPath(SecondaryResourceLoader.bxs(121753) + "/mask/content/node_item0");
            Assert.True(root.IsActiveAndVisible());
            Assert.Equal("20", ((JDynamicText)map.FindChild(SecondaryResourceLoader.bxs(121772))).GetText());
            PanelScene.Tap((DFButton2)root.FindChild(SecondaryResourceLoader.bxs(14414)));
            PanelScene.Tap((DFButton2)overlay.FindByPath(SecondaryResourceLoader.bxs(190462) + "/" + SecondaryResourceLoader.bxs(190485)));
            Assert.Equal(1, server.Await("persist_favorite")["devildom"]);
            Assert.Equal("10", ((JDynamicText)map.FindChild(SecondaryResourceLoader.bxs(121772))).GetText());
            Assert.True(root.FindChild(SecondaryResourceLoader.bxs(122373)).IsVisible());
            Assert.Equal(1, lobby.Refreshes);
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }
}
