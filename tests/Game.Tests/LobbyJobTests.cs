// One test a lobby job (L1-L8 in JOBS.md), each through the project's own classes.
using System.Collections.Generic;
using Core;
using UnityEngine;
using Xunit;
using static PanelScene;

public class LobbyJobTests
{
    private static Dictionary<string, object> Json(string text)
    {
        return JsonFx.Json.JsonReader.Deserialize(text) as Dictionary<string, object>;
    }

    // the game scene's lobby (LobbyScene) with the player's state as the login's answer gives it
    private static DFLobbyMaster Lobby()
    {
        DFLobbyMaster lobby = LobbyScene.Build();
        PlayerProgress.mbt().ApplyResponse(Json("{\"nickname\":\"Aria\",\"level\":7,\"energy\":3,\"maxEnergy\":5}"));
        return lobby;
    }

    private static string Text(JObject parent, string path)
    {
        return ((JDynamicText)parent.FindByPath(StorySocialScene.Named(path))).GetText();
    }

    // L1: the lobby shows the player's name, level and energy; the first panel pushed locks the lobby's footer, the
    // back button pops the panels one a tap, the last one brings the footer back.
    [Fact]
    public void L1_LobbyShowsThePlayersStateAndTheBackButtonPopsThePanelsPushed()
    {
        DFLobbyMaster lobby = Lobby();
        try
        {
            lobby.RefreshLobby();
            Assert.Equal("Aria", Text(lobby, "135911/160911/160934/160955"));
            Assert.Equal("7", Text(lobby, "135911/160968/160991/160955"));
            Assert.Equal("3" + S(930) + "5", Text(lobby, "135911/161012/161037/160955"));
            DFButton2 battle = (DFButton2)lobby.FindByPath(S(160262) + "/" + S(160285));
            Calls first = new Calls(), second = new Calls();
            lobby.PushCallback(first, null);
            lobby.PushCallback(second, null);
            Assert.False(battle.button_enabled_);
            DFButton2 back = (DFButton2)lobby.FindChild(S(135928));
            back.z_modifier_ = -20f; // the header's back button, over the lobby's other controls
            Tap(back);
            Assert.Equal(1, second.Count);
            Assert.Equal(0, first.Count);
            Assert.False(battle.button_enabled_);
            Tap(back);
            Assert.Equal(1, first.Count);
            Assert.True(battle.button_enabled_);
            Assert.True(lobby.FindChild(S(160262)).IsActiveAndVisible());
        }
        finally
        {
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // L2: the daily claim button sends the claim; the answer becomes the player's state and opens the packages
    // panel over the lobby.
    [Fact]
    public void L2_DailyClaimIsSentAndTheAnswerBecomesThePlayersStateAndOpensThePackages()
    {
        DFLobbyMaster lobby = Lobby();
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "fquest_demand_event", "{\"energy\":5}");
        try
        {
            DFButton2 claim = (DFButton2)lobby.FindByPath(S(161306) + "/" + S(161543));
            claim.z_modifier_ = -20f; // the header's claim button, over the lobby's other controls
            Assert.False(lobby.GetPackagesPanel().IsActiveAndVisible());
            Tap(claim);
            Assert.NotNull(server.Await("fquest_demand_event"));
            Assert.Equal(5, PlayerProgress.mbt().GetEnergy());
            Assert.True(lobby.GetPackagesPanel().IsActiveAndVisible());
            Assert.True(lobby.FindChild(S(135928)).IsActiveAndVisible());
        }
        finally
        {
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // L2: the footer's reward button asks for the timed reward; the answer's rewards become the player's and the
    // lobby shows them at once.
    [Fact]
    public void L2_TimedRewardIsAskedForAndTheLobbyShowsTheRewardedState()
    {
        DFLobbyMaster lobby = Lobby();
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "get_world_channel_highlight", "{\"level\":8}");
        try
        {
            lobby.RefreshLobby();
            DFButton2 reward = (DFButton2)lobby.FindByPath(S(160262) + "/" + S(160531));
            reward.z_modifier_ = -20f; // the footer's button, over the lobby's other controls
            Tap(reward);
            Assert.NotNull(server.Await("get_world_channel_highlight"));
            Assert.Equal(8, PlayerProgress.mbt().GetLevel());
            Assert.Equal("8", Text(lobby, "135911/160968/160991/160955"));
        }
        finally
        {
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // L5: the team button opens the team heroes panel with the party panel (the presets page), over the lobby.
    [Fact]
    public void L5_TeamButtonOpensTheTeamHeroesPanelWithThePartyPanel()
    {
        DFLobbyMaster lobby = Lobby();
        try
        {
            DFButton2 team = (DFButton2)lobby.FindByPath(S(160262) + "/" + S(160355));
            team.z_modifier_ = -20f; // the footer's team button, over the lobby's other controls
            JObject heroes = lobby.FindChild(S(160388));
            Assert.False(heroes.IsActiveAndVisible());
            Tap(team);
            Assert.True(heroes.IsActiveAndVisible());
            Assert.True(heroes.FindByPath(S(2090) + "/" + S(136250)).IsActiveAndVisible());
            Assert.True(lobby.FindChild(S(135928)).IsActiveAndVisible());
        }
        finally
        {
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // L6: before a run the party picker opens on the heroes offered that the player owns (others are dropped).
    [Fact]
    public void L6_PartyPickerOpensOnTheOfferedHeroesThePlayerOwns()
    {
        DFLobbyMaster lobby = Lobby();
        PlayerProgress.mbt().ApplyResponse(Json("{\"heroes\":[{\"oc\":11,\"qs\":3},{\"oc\":12,\"qs\":4}]}"));
        try
        {
            DFPartySelectionPanel picker = lobby.GetPartySelectionPanel();
            Assert.False(picker.IsActiveAndVisible());
            picker.SetPartyData(new List<int> { 11, 12, 99 }, null, 3);
            Assert.True(picker.IsActiveAndVisible());
            Assert.Equal(new[] { 11, 12 }, picker.getPartyMembers().ToArray());
        }
        finally
        {
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // L3: the account stats panel spends a free stat point on an item and sends the allocation; the answer's
    // points become the player's allocations.
    [Fact]
    public void L3_StatPointSpentOnAnItemIsSentAndTheAnswerBecomesThePlayersAllocation()
    {
        GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"buyableItems\":[\"gold\",\"gem\"],\"apMaxCount\":{\"gold\":5,\"gem\":5},\"apValuePerPoint\":{\"gold\":10,\"gem\":1},\"apPerLevel\":[3,4],\"apResetCost\":10}");
        PlayerProgress.mbt().ApplyResponse(Json("{\"level\":1}"));
        DFAccountStatsPanel stats = null;
        DFOverlay overlay = BoardBattleScene.Build(map =>
        {
            stats = At<DFAccountStatsPanel>(map, "AccountStatsPanel");
            At<JObject>(stats, "TopPanel");
            foreach (string item in new[] { "gold", "gem" })
            {
                foreach (string text in new[] { "Count", "Left", "Cost" }) At<JDynamicText>(stats, "BottomPanel/ItemIcon" + item + "/" + text);
                At<DFButton2>(stats, "BottomPanel/ItemIcon" + item + "/PlusButton").pos_ = new Vector4(0f, 0f, 40f, 0f);
                At<DFButton2>(stats, "BottomPanel/ItemIcon" + item + "/MinusButton").pos_ = new Vector4(0f, 0f, -40f, 0f);
            }
            At<JDynamicText>(stats, "BottomPanel/AccumAPText");
            At<JDynamicText>(stats, "BottomPanel/Cost");
            At<DFButton2>(stats, "ButtonReset").pos_ = new Vector4(0f, 0f, 100f, 900f);
            At<JDynamicText>(At<DFButton2>(stats, "ButtonBuy"), "Text");
            At<DFButton2>(stats, "ButtonBuy").pos_ = new Vector4(0f, 0f, 500f, 900f);
        });
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "sendCharacterViewLog", "{\"ActionPoints\":{\"gold\":1}}");
        try
        {
            stats.Refresh();
            Tap((DFButton2)stats.FindByPath("BottomPanel/ItemIcongold/PlusButton"));
            Tap((DFButton2)stats.FindChild("ButtonReset"));
            Tap((DFButton2)overlay.FindByPath(S(190462) + "/" + S(190485)));
            Dictionary<string, object> sent = server.Await("sendCharacterViewLog");
            Assert.Equal(1, ((Dictionary<string, object>)sent["partnerToUserIdMap"])["gold"]);
            Assert.Equal(1, PlayerProgress.mbt().GetAccount().GetAllocations()["gold"]);
            Assert.True(overlay.FindChild(S(190538)).IsActiveAndVisible());
        }
        finally
        {
            GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"buyableItems\":[],\"apMaxCount\":{},\"apValuePerPoint\":{},\"apPerLevel\":[],\"apResetCost\":0}");
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    // L4: the VIP panel opens on the player's mastery level and its arrows page through the levels, to the last.
    [Fact]
    public void L4_VipPanelOpensOnThePlayersMasteryLevelAndPagesThroughTheLevels()
    {
        DFVipPanel vip = null;
        BoardBattleScene.Build(map =>
        {
            vip = At<DFVipPanel>(map, "VipPanel");
            foreach (string item in new[] { "REWARDITEM", "REWARDITEM0", "REWARDITEM1", "REWARDITEM2" }) RewardItem(vip, item);
            foreach (string text in new[] { "REWARD_PERCENT_TEXT", "LEVELINFO_TEXT", "NEXTLEVEL_CONDITION_TEXT", "NEXTLEVEL_ANYTIME" }) At<JDynamicText>(vip, text);
            At<DFPartyHPMeter>(vip, "BAR");
            At<JUIScrollableArea>(vip, "SCROLLAREA_NEEDDD_SCROLL");
            At<DFButton2>(vip, "LEFTARROW").pos_ = new Vector4(0f, 0f, 100f, 500f);
            At<DFButton2>(vip, "RIGHTARROW").pos_ = new Vector4(0f, 0f, 540f, 500f);
            At<JTimer>(vip, "TIMER");
        });
        GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"masteryLevels\":[\"bronze\",\"silver\",\"gold\"],\"masteryExp\":[100,300,600]}");
        PlayerProgress.mbt().ApplyResponse(Json("{\"level\":1,\"masteryExp\":150}"));
        try
        {
            vip.RefreshPanel(string.Empty);
            DFButton2 left = (DFButton2)vip.FindChild("LEFTARROW"), right = (DFButton2)vip.FindChild("RIGHTARROW");
            Assert.True(vip.IsActiveAndVisible());
            Assert.True(left.IsActiveAndVisible());
            Assert.True(right.IsActiveAndVisible());
            Tap(right);
            Assert.False(right.IsActiveAndVisible());
            Tap(left);
            Tap(left);
            Assert.False(left.IsActiveAndVisible());
            Assert.True(right.IsActiveAndVisible());
        }
        finally
        {
            GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"masteryLevels\":[],\"masteryExp\":[]}");
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    [Fact]
    public void L7_OverlayConfirmPopupCallsBackTheButtonTapped()
    {
        DFOverlay overlay = BoardBattleScene.Build(map => { });
        Calls ok = new Calls(), cancel = new Calls();
        DFOverlay.GetInstance().__nbfadf68eb6772162cf1b0bac(S(190048), new string[0], ok, cancel);
        JObject popup = overlay.FindChild(S(190462));
        Assert.True(popup.IsActiveAndVisible());
        Tap((DFButton2)popup.FindChild(S(190485)));
        Assert.Equal(1, ok.Count);
        Assert.Equal(0, cancel.Count);
        overlay.__n74345ca5bce4d2dcc37c1922();
        Assert.False(popup.IsActiveAndVisible());
    }
}
