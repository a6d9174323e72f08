// One test per job for the champion road, dungeon, special battle (Q8-Q10), guild, PvP and raid (S1, S8, S9)
// panels of JOBS.md, each driven through the panel's own entry with the children it looks up built as the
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

    // the tk2d scroll parts that a JUIScrollableArea at path carries in the scene
    static void Scrollable(GameObject panel, string path)
    {
        GameObject area = panel.transform.Find(Named(path)).gameObject;
        area.AddComponent<tk2dUIItem>();
        area.AddComponent<tk2dUIScrollableArea>();
        area.AddComponent<BoxCollider>();
    }

    static Dictionary<string, object> Json(string json)
    {
        return (Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize(json);
    }

    // the lobby that owns the panels, with the mini party panel it finds in the scene (only its OnInitialize lookups)
    static PanelLobby Lobby(GameObject map)
    {
        PanelLobby lobby = TestScene.Add<PanelLobby>(map, "Lobby");
        GameObject party = Panel<DFMiniPartyPanel>(lobby.gameObject, "MiniParty", "JObject 2090", "DFButton2 169602", "DFButton2 169643",
            "JDynamicText 169686", "DFButton2 169735", "JSprite 169758", "JDynamicText 169787", "JDynamicText 169814", "DFButton2 169849",
            "JDynamicText 169882", "DFButton2 169957", "JDynamicText 169957/1927", "JDynamicText 169957/169984", "DFButton2 169987",
            "JDynamicText 169987/169984", "DFButton2 170024", "JDynamicText 170024/169984", "JDynamicText 170024/1927", "JObject 170067",
            "JDynamicText 170067/9791", "JObject 170146", "JObject 170163");
        for (int i = 0; i < 5; i++) BoardBattleScene.Tree(party, StorySocialScene.Portrait("169537+" + i)); // its portraits
        typeof(DFLobbyMaster).GetField("miniPartyPanel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(lobby, party.GetComponent<DFMiniPartyPanel>()); // as its OnInitialize finds it
        return lobby;
    }

    // S9: the raid panel lists the raid's participants by level; a participant's select button asks the
    // server for the battle it names.
    [Fact]
    public void S9_RaidListsItsParticipantsAndSelectingOneRequestsItsBattle()
    {
        DFRaidPanel raid = null;
        StorySocialScene.Build(map =>
        {
            GameObject r = TestScene.Add<DFRaidPanel>(map, "Raid").gameObject;
            string list = "PanelLighter/MapListWindow/ScrollableArea", row = list + "/Contents/MapListButton{i}";
            Tree(r, "JUIScrollableArea " + list, "JObject " + list + "/Contents/Separator", "JDynamicText " + list + "/Contents/Separator/AreaNew",
                "JDynamicText " + list + "/Contents/Separator/Possible", "DFPartyHPMeter PanelLighter/PartyHPMeter",
                "JSlicedSprite PanelLighter/PartyHPMeter/gradationLabel", "JSlicedSprite PanelLighter/PartyHPMeter/sockets",
                "JDynamicText PanelLighter/PartyHPMeter/percent", "JSprite PanelLighter/SelectWindow", "DFButton2 PanelLighter/SelectWindow/HeroTearBonusButton",
                "JTimer PanelLighter/SelectTimer/DateTime", "JDynamicText PanelLighter/GageWindow/Name",
                "DFButton2 PanelLighter/Close");
            Tree(r, Each(5, "JObject " + row, "DFButton2 " + row + "/SelectButton", "JDynamicText " + row + "/NameText", "JDynamicText " + row + "/MenberText",
                "JDynamicText " + row + "/AchieveText", "JSlicedSprite " + row + "/LevelSprite", "JDynamicText " + row + "/LevelSprite/LevelText"));
            for (int b = 1; b <= 5; b++) Tree(r, Each(5, "JSprite " + row + "/Bonus" + b + "IconSmall"));
            Tree(r, Each(3, "JObject " + list + "/Contents/RankButton{i}", "JDynamicText " + list + "/Contents/RankButton{i}/AreaText"));
            for (int k = 0; k < 3; k++) for (int i = 0; i < 4; i++) Tree(r, Reward(list + "/Contents/RankButton" + k + "/RewardItem" + i));
            GameObject area = new GameObject("Gage/area"); // one node of that name, as the code finds it (FindChild)
            area.transform.parent = r.transform.Find("PanelLighter/SelectWindow");
            area.AddComponent<MeshRenderer>();
            area.AddComponent<TextMesh>();
            area.AddComponent<JDynamicText>();
            Scrollable(r, list);
            raid = r.GetComponent<DFRaidPanel>();
        });
        Dictionary<string, object> Entry(string unit, int battle, int level, int damage)
        {
            return new Dictionary<string, object> { { "endless", unit }, { "btl", new[] { battle } }, { "btl_lpl", level }, { "btl_mpl", damage } };
        }
        raid.Open("raid", new SessionRecord(null, 2, new[] { Entry("unit_tiger", 11, 3, 500), Entry("unit_tower", 12, 7, 900) }, 600));
        JObject first = raid.FindByPath("PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton0");
        Assert.Equal("7", ((JDynamicText)first.FindChild("NameText")).string_args_[0]);
        Assert.Equal("900", ((JDynamicText)first.FindChild("AchieveText")).GetText());
        Assert.False(raid.FindByPath("PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton2").IsVisible());
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "upFortress", "{}");
        first.FindChild("SelectButton").InvokeFrameCallback();
        Assert.Equal(12, server.Await("upFortress")["user_id"]);
    }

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

    // S8: the arena shows the player's score and record and the opponents of the answer, one row each with its
    // fight button; rows without an opponent have theirs disabled.
    [Fact]
    public void S8_ArenaShowsTheOpponentsOfTheAnswer()
    {
        DFPvpPanel pvp = null;
        StorySocialScene.Build(map =>
        {
            PanelLobby lobby = Lobby(map);
            GameObject p = TestScene.Add<DFPvpPanel>(map, "Pvp").gameObject;
            Tree(p, "JObject 135911", "JTimer 200540", "JDynamicText 137663", "JTimer 200579", "JDynamicText 200622/200651", "JDynamicText 200622/200674",
                "JDynamicText 200622/200727", "JDynamicText 200622/200782", "JDynamicText 200622/200827", "JDynamicText 200622/200884",
                "DFButton2 200622/200909", "JDynamicText 136636/201046", "DFButton2 136636/201092", "DFButton2 201115", "JObject 201140",
                "DFButton2 201145/16446", "JDynamicText 201145/201166");
            for (int i = 0; i < 4; i++)
            {
                Tree(p, Portrait("200622/200940+" + i));
                Tree(p, Reward("136636/201069+" + (i + 1)));
                Tree(p, "DFButton2 201145/201193+" + i);
            }
            for (int row = 0; row < 3; row++)
            {
                Tree(p, "JObject 200975+" + row, "JDynamicText 200975+" + row + "/201012", "JDynamicText 200975+" + row + "/201027", "DFButton2 200975+" + row + "/16446");
                for (int i = 0; i < 4; i++) Tree(p, Portrait("200975+" + row + "/193834+" + i));
            }
            pvp = p.GetComponent<DFPvpPanel>();
            pvp.SetLobby(lobby);
        });
        string opponent = "{{\"" + PanelScene.S(1837) + "\":\"{0}\",\"" + PanelScene.S(113782) + "\":{1},\"" + PanelScene.S(100558) + "\":5,\""
            + PanelScene.S(128637) + "\":[[101,102]]}}";
        pvp.ApplyData(Json("{\"" + PanelScene.S(113782) + "\":1450,\"" + PanelScene.S(201257) + "\":7,\"" + PanelScene.S(201272) + "\":2,\""
            + PanelScene.S(201289) + "\":[" + string.Format(opponent, "Ann", 1500) + "," + string.Format(opponent, "Bob", 1400) + "]}"));
        Assert.True(pvp.IsVisible());
        Assert.Equal("1450", ((JDynamicText)pvp.FindByPath(Named("200622/200674"))).GetText());
        Assert.Equal(new[] { "7", "2" }, ((JDynamicText)pvp.FindByPath(Named("200622/200727"))).string_args_);
        JObject second = pvp.FindChild(PanelScene.S(200975) + "1"), third = pvp.FindChild(PanelScene.S(200975) + "2");
        Assert.Equal("Bob", ((JDynamicText)second.FindChild(PanelScene.S(201012))).GetText());
        Assert.Equal("1400", ((JDynamicText)second.FindChild(PanelScene.S(201027))).GetText());
        Assert.True(second.FindChild(PanelScene.S(193834) + "1").IsVisible());
        Assert.False(second.FindChild(PanelScene.S(193834) + "2").IsVisible());
        Assert.True(((DFButton2)second.FindChild(PanelScene.S(16446))).button_enabled_);
        Assert.False(((DFButton2)third.FindChild(PanelScene.S(16446))).button_enabled_);
    }

    // S1: the guild home lists the guild's members from the guild data; claiming the guild bonus sends its request,
    // and the answer pays the player and marks the bonus claimed.
    [Fact]
    public void S1_GuildHomeListsTheMembersAndClaimingTheBonusPaysThePlayer()
    {
        DFGuildPanel guild = null;
        StorySocialScene.Build(map =>
        {
            PanelScene.At<DFNetwork>(map, "DFNetwork");
            PanelLobby lobby = Lobby(map);
            GameObject g = TestScene.Add<DFGuildPanel>(map, "Guild").gameObject;
            string info = "146612", members = info + "/147086", list = members + "/147196", level = members + "/147422", me = members + "/147547";
            string bonus = info + "/102571", status = info + "/146653", notice = "148999/149024", view = "148999/149082";
            Tree(g, "JObject 135911", "DFButton2 146442", "JDynamicText 137663", "JDynamicText 146483", "JDynamicText 146516", "JObject 6502", "JObject 2090",
                "JSprite 146549", "DFButton2 " + status + "/146670", "DFButton2 " + status + "/146697", "DFButton2 " + status + "/146728",
                "JDynamicText " + status + "/146753", "JDynamicText " + info + "/146762", "JDynamicText " + info + "/146801", "JDynamicText " + bonus + "/146842",
                "DFButton2 " + bonus + "/146855", "JDynamicText " + bonus + "/146882", "JTimer " + bonus + "/146921", "DFButton2 " + bonus + "/146966",
                "DFButton2 " + bonus + "/147027", "JDynamicText " + list + "/147251", "DFButton2 " + list + "/128817", "JDynamicText " + list + "/128856",
                "DFPartyHPMeter " + level + "/112525", "JSlicedSprite " + level + "/112525/gradationLabel", "JSlicedSprite " + level + "/112525/sockets",
                "JDynamicText " + level + "/112525/percent", "DFButton2 " + level + "/147479", "DFButton2 " + level + "/147514", "JDynamicText " + level + "/146753",
                "JDynamicText " + me + "/147596", "DFButton2 " + me + "/147621", "DFButton2 " + me + "/147658", "DFButton2 " + me + "/147691",
                "JDynamicText 147722/128856", "DFButton2 147722/128817", "DFButton2 147722/147767",
                "DFButton2 147975/148012", "JDynamicText 147975/148012/18816", "DFButton2 147975/148047", "JDynamicText 147975/148076",
                "DFButton2 147975/148129", "JObject 147975/148129/1938", "DFButton2 147975/148202", "JObject 147975/148202/1938",
                "DFButton2 148277/113343", "DFButton2 148277/148312", "DFButton2 148277/148343", "DFButton2 148277/148368/148444", "JDynamicText 148277/148415",
                "DFButton2 148467/5044", "DFButton2 148467/148506", "DFButton2 148467/148533", "DFButton2 148467/148588", "DFButton2 148467/148653",
                "DFButton2 148467/148706", "DFButton2 148761/148129", "DFButton2 148761/148202", "DFButton2 148761/148802", "DFButton2 148761/148871",
                "DFButton2 148761/148936", "DFButton2 148761/148047", "DFButton2 " + notice + "/148012", "JUIScrollableArea " + notice + "/148012/15561",
                "JDynamicText " + notice + "/148012/15561/149045", "DFButton2 " + notice + "/148047", "DFButton2 " + notice + "/2173",
                "JUIScrollableArea " + view + "/149103", "JDynamicText " + view + "/149103/149148", "DFButton2 " + view + "/149187",
                "DFButton2 149212/148012", "JDynamicText 149212/148012/18816", "DFButton2 149212/149249", "DFButton2 149212/148506");
            foreach (string tab in new[] { members + "/147113", members + "/147142", members + "/147165", "147882", "147913", "147942" })
                Tree(g, "DFButton2 " + tab, "JDynamicText " + tab + "/9791");
            List<string> row = new List<string> { "JDynamicText 124068", "JDynamicText 123856", "JDynamicText 145255", "DFButton2 145412",
                "DFButton2 145475", "DFButton2 145514", "DFButton2 123926" };
            row.AddRange(Portrait("124039"));
            foreach (int reward in new[] { 145553, 145578, 145603 }) row.AddRange(Reward(reward.ToString()));
            Pool(g, list + "/136764", "DFGuildMemberItem", 3, row.ToArray());
            foreach (string sort in new[] { list + "/136764/147282", list + "/136764/147349" })
                Tree(g, "DFButton2 " + sort, "JSlicedSprite " + sort + "/14414", "JDynamicText " + sort + "/9791", "JObject " + sort + "/150203");
            Pool(g, "147722/147794");
            Tree(g, "JDynamicText 147722/147794/147825");
            Scrollable(g, notice + "/148012/15561");
            Scrollable(g, view + "/149103");
            guild = g.GetComponent<DFGuildPanel>();
            guild.SetLobby(lobby);
        });
        string S(int offset) => PanelScene.S(offset);
        string member = "{{\"" + S(1837) + "\":\"{0}\",\"" + S(100520) + "\":{1}}}";
        guild.ApplyGuildData(Json("{\"" + S(1837) + "\":\"Lions\",\"" + S(149301) + "\":\"" + S(140867) + "\",\"" + S(134411) + "\":2,\"" + S(149755)
            + "\":{\"" + S(149786) + "\":3,\"" + S(149870) + "\":false},\"" + S(19452) + "\":[" + string.Format(member, "Ann", 20) + ","
            + string.Format(member, "Bob", 30) + "]}"));
        JObject rows = guild.FindByPath(Named("146612/147086/147196/136764/UIScrollView/Panel"));
        Assert.True(rows.FindChild("Item_1").IsVisible());
        Assert.False(rows.FindChild("Item_2").IsVisible());
        string Name(int row) => ((JDynamicText)rows.FindByPath("Item_" + row + "/" + S(124068))).string_args_[1];
        Assert.Equal(new[] { "Ann", "Bob" }, new[] { Name(0), Name(1) }.OrderBy(n => n));
        DFButton2 claim = (DFButton2)guild.FindByPath(Named("146612/102571/146966"));
        Assert.True(claim.IsVisible() && claim.button_enabled_);
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "guild_bonus", "{\"gold\":5000,\"" + S(149786) + "\":4}");
        claim.InvokeFrameCallback();
        Assert.NotNull(server.Await("guild_bonus"));
        Assert.Equal(5000, PlayerProgress.Instance().GetGold());
        Assert.False(claim.button_enabled_);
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
