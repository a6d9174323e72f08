// One test a board job (B1-B10 in JOBS.md), driven through the project's own classes.
using System.Collections.Generic;
using System.IO;
using Core;
using UnityEngine;
using Xunit;
using static BoardBattleScene;

public class BoardJobTests
{
    [Fact]
    public void B9_RouletteSpinLandsOnTheWonRewardAndShowsIt()
    {
        DFRoulette roulette = null;
        DFOverlay overlay = Build(map =>
        {
            GameObject r = Panel<DFRoulette>(map, "Roulette", "JSprite 161972", "JSprite 216856", "DFButton2 113343");
            for (int i = 0; i < EmbeddedResourceLoader.bxn(186109); i++) Tree(r, Reward("161972/9237+" + i));
            roulette = r.GetComponent<DFRoulette>();
        });
        var rewards = new Dictionary<string, object>[8];
        for (int i = 0; i < rewards.Length; i++) rewards[i] = new Dictionary<string, object> { { SecondaryResourceLoader.bxs(9248), 100 * (i + 1) } };
        Dictionary<string, object> won = rewards[1];
        roulette.StartSpin(rewards, 1, new Dictionary<string, object>());
        JObject wheel = roulette.FindChild(SecondaryResourceLoader.bxs(161972));
        TestScene.Run(0.5f);
        Assert.NotEqual(Quaternion.identity, wheel.cachedTransform.localRotation);
        JObject popup = overlay.FindChild(SecondaryResourceLoader.bxs(190538));
        Assert.False(popup.IsVisible());
        Assert.True(PlayerLoop.RunUntil(() => popup.IsVisible(), 3000, TestScene.Frame));
        // the wheel stopped with the won reward's slot under the hand (at 0 degrees), and the overlay shows it
        float angle = wheel.cachedTransform.localRotation.eulerAngles.z;
        int slot = ((int)Mathf.Floor((360f - angle + 22.5f) / 45f)) % 8;
        Assert.Same(won, rewards[slot]);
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

    [Fact]
    public void B8_EventBoostBadgeShowsTheRunningEventsBoostAndItsDetails()
    {
        DFEventBoost badge = null;
        DFOverlay overlay = Build(map => badge = Panel<DFEventBoost>(map, "EventBoost", "JDynamicText 114313", "JDynamicText 114324", "JSprite 1938").GetComponent<DFEventBoost>());
        DataManager.fej().__ndbc1b4c900ffe48d575b5da5("[{\"key\":\"ev1\",\"start\":\"2000-01-01\",\"end\":\"2100-01-01\",\"boost\":1.5,\"members\":[0]}]", "[]");
        try
        {
            var hero = new TutorialStep(new Dictionary<string, object> { { "qs", 0 }, { "boost", SecondaryResourceLoader.bxs(11021) } });
            badge.ApplyBoostState(hero, true);
            Assert.True(badge.IsActiveAndVisible());
            JDynamicText value = (JDynamicText)badge.FindChild(SecondaryResourceLoader.bxs(114324));
            Assert.Equal(SecondaryResourceLoader.bxs(114335), value.string_code_);
            Assert.Equal("1.5", value.string_args_[0]);
            PanelScene.Tap(badge);
            Assert.True(overlay.FindChild(SecondaryResourceLoader.bxs(190538)).IsActiveAndVisible());
            // no event running: no badge
            DataManager.fej().__ndbc1b4c900ffe48d575b5da5("[]", "[]");
            badge.ApplyBoostState(hero, true);
            Assert.False(badge.IsVisible());
        }
        finally
        {
            DataManager.fej().__ndbc1b4c900ffe48d575b5da5("[]", "[]");
        }
    }

    [Fact]
    public void B8_EventNpcRewardIsClaimedFromTheServerAndShown()
    {
        DFEventNPC npc = null;
        CountingLobby lobby = null;
        DFOverlay overlay = Build(map =>
        {
            npc = Panel<DFEventNPC>(map, "EventNPC", "JTimer ROOT/LABEL_DAY", "JDynamicText ROOT/LABEL_TIME", "JSprite ROOT/IMG_NPC",
                "JSimpleSprite IMG_THUMB", "JSprite NO_PARTICIPATION_RESULT", "JSprite IMG_BALOON_LIGHT", "DFTextBaloon TEXT_BALLOON",
                "JDynamicText TEXT_BALLOON/13296").GetComponent<DFEventNPC>();
            lobby = TestScene.Add<CountingLobby>(map, "Lobby");
        });
        using (RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "event_reward",
            "{\"event\":{\"start\":0,\"end\":100,\"count\":3,\"goal\":10},\"reward\":{\"" + SecondaryResourceLoader.bxs(9248) + "\":50}}"))
        {
            npc.SetLobbyMaster(lobby);
            npc.LoadEvent("HALLOWEEN", "");
            Assert.True(npc.FindChild("ROOT").IsVisible());
            // the reward is due: a tap on the NPC claims it, the answer is shown and the lobby refreshed
            npc.SetSize(new Vector4(0f, 0f, 80f, 80f));
            Vector2 at = npc.GetScreenPosition();
            Input.SetMouse(new Vector3(at.x, at.y, 0f), true);
            PlayerLoop.Tick(TestScene.Frame);
            Input.SetMouse(new Vector3(at.x, at.y, 0f), false);
            Assert.Equal("EVENT_REWARD", server.Await("event_reward")["type"]);
            Assert.True(overlay.FindChild(SecondaryResourceLoader.bxs(190538)).IsActiveAndVisible());
            Assert.Equal(1, lobby.Refreshes);
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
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

    [Fact]
    public void B4_EnteringAStageRunsItsScriptedEventScript()
    {
        DungeonScene.Build();
        // the event script (the shipped resource the actions read) and the event table its "@EVO" header names:
        // event "ev" at time 20 is the stage at index 1 of its steps
        string script = Path.Combine(Resources.Root, "z-datas", "StoryMode3", "huabiao01-.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(script));
        File.WriteAllText(script, "@EVO( ev 20 0 board[0] enter )\n@DELAYTIME( 1.5 )\nchoicemusic|ev_sprites\nSOUND|ev_sound\n");
        DataManager.fej().__ne77b9a9ae9e30b0dbdb6f510("[{\"key\":\"ev\",\"packets\":[10,20,30]}]");
        try
        {
            using (RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "avoidBattle", "{}"))
            {
                StepRecord step = new StepRecord(new ChapterData("forest", 0, new Dictionary<string, object>(), new Dictionary<string, SpriteSlot[]>()),
                    "dungeon", 1, "forest0123456789abcdef0123456789", new Dictionary<string, object> { { "field", SecondaryResourceLoader.bxs(6708) }, { "stageId", 1 } });
                DungeonScene.Master.StartCoroutine(DungeonScene.Master.EnterDungeon(step, "k1"));
                server.Await("avoidBattle");
            }
            // entering the stage began its event on the board: the script's lines for the stage ran
            DFEventController events = ((DFBoardMaster)DungeonScene.Master.FindChild(SecondaryResourceLoader.bxs(9311))).GetEventController();
            Assert.Equal(1.5f, events.GetEventDelay());
            Assert.Contains(events.TakeSpriteCollections(), c => c.name == "ev_sprites");
            Assert.Contains(events.TakePendingAudioClips(), c => c.name == "ev_sound");
        }
        finally
        {
            File.Delete(script);
            DataManager.fej().__ne77b9a9ae9e30b0dbdb6f510("[]");
            DungeonScene.Restore();
        }
    }
}
