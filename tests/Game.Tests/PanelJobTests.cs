// One test a panel job (B6 tower of JOBS.md), each through the panel's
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
        string floor = "{\"stages\":[{\"id\":{0},\"energy\":1,\"rewards\":[{\"gold\":10}]}]}";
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
}
