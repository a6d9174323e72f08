// One test per job for the dungeon and special battle (Q9, Q10) panels of JOBS.md (the raid, S9, is
// SocialJobTests'), each driven through the panel's own entry with the children it looks up built as the
// scene holds them (compact "Type path" specs: BoardBattleScene.Tree).
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;
using static BoardBattleScene;
using static StorySocialScene;

public class QuestSocialPanelTests
{
    // a spec list with "{i}" in it, once for each i below count
    static string[] Each(int count, params string[] specs)
    {
        List<string> all = new List<string>();
        for (int i = 0; i < count; i++)
            foreach (string spec in specs) all.Add(spec.Replace("{i}", i.ToString()));
        return all.ToArray();
    }

    static Dictionary<string, object> Json(string json)
    {
        return (Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize(json);
    }

    // the lobby that owns the panels, with the mini party panel it finds in the scene (only its OnInitialize lookups)
    static PanelLobby Lobby(GameObject map) { return PanelJobTests.LobbyWithParty(map); }

    // Q9: a chapter opened from the lobby lists its stages (the chapter read from its table row, as the game data
    // loads it); a stage's start button asks the server for the friends to bring along.
    [Fact]
    public void Q9_DungeonPanelListsTheChaptersStagesAndStartingOneAsksForFriends()
    {
        DFDungeonPanel dungeon = null;
        PanelLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = Lobby(map);
            GameObject d = TestScene.Add<DFDungeonPanel>(map, "Dungeon").gameObject;
            string bottom = "panel_included_top/panel_cutter_bot";
            foreach (string mode in new[] { "boton_amazonas", "boton_normal", "boton_dificil", "boton_solomedio" })
                Tree(d, "DFButton2 " + bottom + "/" + mode, "JSlicedSprite " + bottom + "/" + mode + "/onOff", "JDynamicText " + bottom + "/" + mode + "/text");
            Tree(d, "JDynamicText " + bottom + "/text_name", "JDynamicText " + bottom + "/text_level", "JSprite " + bottom + "/img_boss",
                "DFButton2 " + bottom + "/btn_experto", "DFPartyHPMeter " + bottom + "/party_hp", "JSlicedSprite " + bottom + "/party_hp/gradationLabel",
                "JSlicedSprite " + bottom + "/party_hp/sockets", "JDynamicText " + bottom + "/party_hp/percent", "DFButton2 panel_minipartylist/boton_close",
                "JDynamicText text_error");
            Tree(d, Each(6, "JSprite " + bottom + "/onfo_{i}"));
            List<string> row = new List<string> { "JDynamicText txt_dungeon", "JDynamicText number", "DFButton2 boton_superpower",
                "JDynamicText boton_superpower/text", "DFButton2 boton_megahit", "JDynamicText boton_megahit/text", "JSprite boton_megahit/icon_superpower",
                "JObject btn_start", "JObject txt_tutorial", "JObject text_level", "JDynamicText txt_start", "DFButton2 boton_help", "JDynamicText boton_help/text" };
            row.AddRange(new[] { "JSprite restriction_1", "JSprite restriction_2", "JSprite restriction_3" });
            for (int i = 0; i < 4; i++) row.AddRange(Reward("anillo_" + i));
            Pool(d, bottom + "/panel_dungeon", "DFButton2", 2, row.ToArray());
            Tree(d, "JDynamicText " + bottom + "/panel_dungeon/text_empty");
            Pool(d, "panel_partylist");
            dungeon = d.GetComponent<DFDungeonPanel>();
        });
        DataManager.GetInstance().__n9652595f37edd08c51dfa265("[{\"key\":\"dg1\",\"index\":0,\"boss\":\"orc\",\"stages\":{\"dg1\":[{\"id\":101,\"energy\":5},"
            + "{\"id\":102,\"energy\":6}]}}]", "[]", "[]", "[]", "[]", "[]", "[]");
        PlayerProgress.GetInstance().ApplyResponse(new Dictionary<string, object> { { "energy", 30 } });
        dungeon.SetLobbyMaster(lobby);
        dungeon.ApplySource(DataManager.GetInstance().GetChapter("dg1"), PanelScene.S(7116), 0, null); // the mode ShowChapterDungeon passes
        JObject rows = dungeon.FindByPath("panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel");
        Assert.True(dungeon.IsVisible());
        Assert.Equal("1-1", ((JDynamicText)rows.FindByPath("Item_0/number")).GetText());
        Assert.False(rows.FindChild("Item_1").IsVisible());
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "hiveListEvent", "{}");
        rows.FindByPath("Item_0/boton_superpower").InvokeFrameCallback();
        Assert.NotNull(server.Await("hiveListEvent"));
        Assert.True(dungeon.FindChild("panel_minipartylist").IsVisible());
    }

    // Q10: the special dungeon of the day, opened as the special battle hub opens it with the server's day index and
    // time (Open, ApplySelection), shows that weekday chapter's reward; fighting it with a party sends the chapter's
    // first stage, and the answer starts the run.
    [Fact]
    public void Q10_SpecialDungeonOfTheDayShowsItsRewardAndFightingSendsItsStage()
    {
        DFSpecialDungeonPanel special = null;
        PanelLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = Lobby(map);
            GameObject p = TestScene.Add<DFSpecialDungeonPanel>(map, "DFSpecialDungeonPanel").gameObject;
            foreach (string mode in new[] { "2090/109731", "2090/109766", "2090/109807" })
                Tree(p, "DFButton2 " + mode, "JSlicedSprite " + mode + "/14414", "JDynamicText " + mode + "/9791");
            Tree(p, "JSprite 2090/227027", "JDynamicText 2090/227087", "DFButton2 2090/227112", "JDynamicText 2090/227143", "JDynamicText 2090/227156",
                "JDynamicText 2090/227185", "JDynamicText 2090/227216", "JDynamicText 2090/227245", "JDynamicText 2090/227272", "JTimer 2090/227307");
            Tree(p, Reward("2090/227058"));
            for (int i = 0; i < 7; i++) Tree(p, Reward("2090/227002+" + i));
            special = p.GetComponent<DFSpecialDungeonPanel>();
        });
        List<string> chapters = new List<string>();
        foreach (int key in new[] { 227332, 227345, 227360, 227379, 227396, 227409, 227426 })
            chapters.Add("{\"key\":\"" + PanelScene.S(key) + "\",\"stages\":[{\"id\":" + (key % 1000) + ",\"rewards\":[{\"gold\":" + key % 1000 + "}]}]}");
        DataManager.GetInstance().__n9652595f37edd08c51dfa265("[" + string.Join(",", chapters) + "]", "[]", "[]", "[]", "[]", "[]", "[]");
        special.SetLobbyMaster(lobby);
        special.Open(3, 3600f); // the server's day 3: the third chapter until the hour is over
        special.ApplySelection(null);
        Assert.True(special.IsVisible());
        JObject clipper = special.FindChild(PanelScene.S(2090));
        Assert.Equal(clipper.FindChild(PanelScene.S(227002) + "2").GetPosition(), clipper.FindChild(PanelScene.S(227027)).GetPosition());
        Assert.Contains("360", ((JDynamicText)clipper.FindChild(PanelScene.S(227087))).string_args_[0]);
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "calculateBattle", "{\"" + PanelScene.S(18136) + "\":\"g42\"}");
        clipper.FindChild(PanelScene.S(227112)).InvokeFrameCallback();
        lobby.GetMiniPartyPanel().FindByPath(PanelScene.S(169849)).InvokeFrameCallback();
        Assert.Equal(360, server.Await("calculateBattle")["did"]);
        Assert.Equal("g42", lobby.Started.__n2f0fd1e89b8de1d57292742e());
        Assert.Equal(1, lobby.Refreshes);
    }
}

// The lobby that owns the panels (its own scene is the lobby job's, the game it hands a run to the board job's):
// its refresh counted, its back stack kept (the panels push what the back key does), the run it starts kept.
public sealed class PanelLobby : DFLobbyMaster
{
    public int Refreshes;
    public readonly Stack<Boo.Lang.ICallable> Back = new Stack<Boo.Lang.ICallable>();
    public StepRecord Started;

    public override void OnInitialize()
    {
    }

    public override void RefreshLobby()
    {
        Refreshes++;
    }

    public override void StartGameAction(StepRecord step, string name)
    {
        Started = step;
    }

    public override void PushCallback(Boo.Lang.ICallable onShow, Boo.Lang.ICallable onHide)
    {
        Back.Push(onShow);
    }

    public override Boo.Lang.ICallable PopCallback()
    {
        return Back.Count > 0 ? Back.Pop() : null;
    }
}
