// One test per story/quest job (Q1-Q10 of JOBS.md), each started as the player starts it: the program's start
// (StartHost: title, game scene, lobby), the job's opener tapped, the stand-in game server answering from its seed.
using System.IO;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

public class StoryJobTests
{
    static string S(int offset)
    {
        return StartHost.S(offset);
    }

    // the seed's player with the UI tutorials seen (else the lobby's build starts the first one over the job)
    static string Seed(params string[] keyValues)
    {
        string seen = "[\"intro\",\"party\",\"magiclab\",\"fusion\",\"userelease\",\"fusion_board\",\"pvp\",\"spec_tow\"]";
        return StartHost.Seed(new[] { "tutorials", seen }.Concat(keyValues).ToArray());
    }

    // a node of the lobby by its path of pool offsets
    static JObject Lobby(params int[] path)
    {
        return PlayerScenes.Lobby.FindByPath(string.Join("/", path.Select(S)));
    }

    // the count a DFRewardItem shows (null when it shows none), and whether it shows its icon
    static string Count(JObject reward)
    {
        JObject count = reward.FindChild(S(212286));
        return count.IsActiveAndVisible() ? count.GetComponent<tk2dTextMesh>().text : null;
    }

    static bool Icon(JObject reward)
    {
        return reward.FindChild(S(127765)).IsActiveAndVisible();
    }

    // Q3: a player who hasn't seen the intro: the built lobby runs it, its page is asked for (a codekey comes back),
    // its confirm sends the codekey and the page's reward shows; then the intro is done.
    [Fact]
    public void Q3_TheLobbyRunsTheIntroTutorialWhosePageGivesItsReward()
    {
        using StartHost host = new StartHost();
        host.Lobby();
        JObject confirm = DFOverlay.GetInstance().FindChild(S(190462)), popup = DFOverlay.GetInstance().FindChild(S(190538));
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 15));
        Assert.Equal("intro", DFUITutorial.GetInstance().GetTitle());
        host.Tap(confirm.FindChild(S(190485)));
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        Assert.Contains(host.Requests("req_character_favorite"), l => l.Contains("\"msg\":\"intro\",\"" + S(116646) + "\"") && l.Contains("-> 200"));
        Assert.Equal("100", Count(popup.FindChild(S(190632))));
        host.Tap(popup.FindChild(S(16525)));
        Assert.True(host.Run(() => DFUITutorial.GetInstance().GetTitle() == null, 10));
        Assert.True(PlayerProgress.GetInstance().IsTutorialRuleComplete("intro"));
    }

    // Q4: the lobby's NPCs, laid out by the lobby's build with their times: the one whose time has come shows its
    // call, the waiting one its timer; tapping the waiting one only makes it talk (its balloon line), nothing is sent.
    // (The first NPC's claim, a roulette spin, is B9's.)
    [Fact]
    public void Q4_TheLobbyNpcsShowTheirTimesAndAWaitingOneOnlyTalks()
    {
        using StartHost host = new StartHost(seedJson: Seed("npcTime1", "\"2099-01-01 00:00:00\"", "npcTime2", "\"2001-01-01 00:00:00\""));
        host.Lobby();
        JObject waiting = Lobby(159871, 9300, 159921, 15582, 117597), ready = Lobby(159871, 9300, 159921, 15582, 160049);
        JObject readyTimer = ready.FindByPath(S(122669) + "/" + S(95407)), balloon = waiting.FindChild(S(7764));
        Assert.True(host.Run(() => !readyTimer.IsVisible(), 20)); // laid out by the lobby's build
        Assert.True(ready.FindByPath(S(122669) + "/" + S(122676)).IsActiveAndVisible());
        Assert.True(waiting.FindByPath(S(122669) + "/" + S(95407)).IsActiveAndVisible());
        Assert.False(waiting.FindByPath(S(122669) + "/" + S(122676)).IsActiveAndVisible());
        Assert.False(balloon.IsActiveAndVisible());
        host.Tap(waiting);
        Assert.True(host.Run(() => balloon.IsActiveAndVisible(), 5));
        Assert.True(host.Run(() => ((JDynamicText)balloon.FindChild(S(13296))).GetText().StartsWith(S(177492)), 5));
        Assert.Empty(host.Requests("event_reward"));
    }

    // Q5: the quest log from the lobby's quest button: its goals from the messages table, the finished one with its
    // claim button; claiming sends its type, the reward shows and is paid, the button goes.
    [Fact]
    public void Q5_TheQuestLogListsTheGoalsAndClaimingAFinishedOnePaysIt()
    {
        using StartHost host = new StartHost(seedJson: Seed());
        File.WriteAllText(Application.persistentDataPath + S(131952), "[{\"cid\":1,\"groupData\":{\"target\":3,\"count\":3,\"reward\":{\"gold\":100}},"
            + "\"resultParam4\":\"daily\",\"order\":1},{\"cid\":2,\"groupData\":{\"target\":5,\"count\":1,\"reward\":{\"gems\":2}},\"resultParam4\":\"daily\","
            + "\"order\":2},{\"cid\":3,\"groupData\":{\"gold\":300},\"resultParam4\":\"xp\",\"order\":0}]");
        host.Lobby();
        host.Tap(Lobby(161192));
        JObject log = Lobby(160861, 160861, 202043), rows = log.FindByPath(S(202095) + "/UIScrollView/Panel");
        Assert.True(host.Run(() => log.IsActiveAndVisible(), 10));
        Assert.False(Lobby(160861, 160861, 202062).IsActiveAndVisible());
        Assert.Equal("300", Count(log.FindChild(S(112615))));
        Assert.Equal("quests.v2.start.1", ((JDynamicText)rows.FindByPath("Item_0/message_text")).GetText());
        Assert.Equal("100", Count(rows.FindByPath("Item_0/reward_item")));
        Assert.Equal("2", Count(rows.FindByPath("Item_1/reward_item")));
        Assert.False(rows.FindByPath("Item_1/btn_action").IsActiveAndVisible());
        Assert.False(rows.FindChild("Item_2").IsActiveAndVisible());
        JObject claim = rows.FindByPath("Item_0/btn_action"), popup = DFOverlay.GetInstance().FindChild(S(190538));
        host.Tap(claim);
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        Assert.Contains(host.Requests("turn_on_battle"), l => l.Contains("\"myhiveid\":1") && l.Contains("-> 200"));
        Assert.Equal("50", Count(popup.FindChild(S(190632))));
        Assert.Equal(5050, PlayerProgress.GetInstance().GetGold());
        Assert.False(claim.IsActiveAndVisible());
    }

    // Q8: the champion button: the road's state is asked for and the road opens on its mode menu; the first mode,
    // confirmed, starts a road of that type: its stages are laid out, the one reached shows its monsters and reward.
    [Fact]
    public void Q8_TheChampionRoadOpensAndAModeChosenLaysOutItsStages()
    {
        using StartHost host = new StartHost(seedJson: Seed());
        host.Lobby();
        JObject road = Lobby(161779), rank = road.FindChild("RankUI"), confirm = DFOverlay.GetInstance().FindChild(S(190462));
        host.Tap(Lobby(161859));
        Assert.True(host.Run(() => road.IsActiveAndVisible(), 10));
        Assert.Contains(host.Requests("memoryGold"), l => l.Contains("-> 200"));
        Assert.True(road.FindChild("RewardUI").IsActiveAndVisible());
        Assert.False(rank.IsActiveAndVisible());
        host.Tap(road.FindByPath("RewardUI/BaseButton"));
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
        host.Tap(confirm.FindChild(S(190485)));
        Assert.True(host.Run(() => rank.IsActiveAndVisible(), 10));
        Assert.Contains(host.Requests("setMemoryGold"), l => l.Contains("\"value\":0") && l.Contains("-> 200"));
        Assert.Equal(S(7116), ((JDynamicText)road.FindChild("RoadNameText")).GetText());
        Assert.True(rank.FindChild("Ranking1").IsActiveAndVisible());
        Assert.False(rank.FindChild("Ranking2").IsActiveAndVisible());
        Assert.True(Icon(rank.FindChild("Reward1")));
        Assert.Equal("100", Count(rank.FindChild("Reward1")));
        Assert.False(rank.FindChild("Reward2").IsActiveAndVisible());
        JObject slots = road.FindByPath("InfinityPool/mask/content");
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => slots.FindByPath("_item" + i + "/" + S(17476) + "/" + S(17506)).IsVisible()));
    }

    // Q6 (and Q7's quest reward popup): the guild quick-quest bar, bound to the player's current guild quest (its own
    // entry: no first-commit line binds it), lists the mode's rewards; its button opens that quest's reward popup, whose
    // accept shows the reward.
    [Fact]
    public void Q6_TheQuickQuestBarShowsItsRewardsAndOpensTheQuestsRewardPopup()
    {
        using StartHost host = new StartHost(seedJson: Seed("quest_guild", "\"q_hunt\""));
        File.WriteAllText(Application.persistentDataPath + S(131785), "{\"partySize\":5,\"questBarRewards\":{\"guild\":{\"gold\":200,\"gems\":3}},"
            + "\"questRewards\":{\"q_hunt\":{\"gold\":500}}}");
        host.Lobby();
        DFQuickQuestBar bar = (DFQuickQuestBar)Lobby(161929);
        bar.BindQuestById("guild");
        Assert.True(bar.IsActiveAndVisible());
        string[] shown = Enumerable.Range(0, 8).Select(i => bar.FindChild("RewardItem_" + i)).Where(r => r.IsActiveAndVisible()).Select(Count).ToArray();
        Assert.Equal(new[] { "200", "3" }, shown);
        JObject popup = DFOverlay.GetInstance().FindChild(S(191370)), message = DFOverlay.GetInstance().FindChild(S(190538));
        host.Tap(bar.FindChild("Button_1"));
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 5));
        Assert.Equal("500", Count(popup.FindChild(S(191531) + "0")));
        Assert.False(popup.FindChild(S(191531) + "1").IsActiveAndVisible());
        host.Tap(popup.FindChild(S(191590)));
        Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
        Assert.False(popup.IsActiveAndVisible());
        Assert.Equal("500", Count(message.FindChild(S(190632))));
    }
}
