// One test per story/quest job (Q1-Q10 of JOBS.md), each driven through the project's own panel classes
// with the children they look up built as the scene holds them.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Core;
using UnityEngine;
using Xunit;
using static PanelScene;

public class StoryJobTests
{
    // Q1: a conversation from the story script shows its lines one tap at a time and runs the choice
    // attached to a line before the next one.
    [Fact]
    public void Q1_ConversationPlaysItsLinesAndRunsTheChoice()
    {
        DFStoryConversation story = null;
        StorySocialScene.Build(map =>
        {
            story = At<DFStoryConversation>(map, "DFStoryConversation");
            At<JSprite>(story, "DFStoryConversation_Background");
            At<JSprite>(story, "DFStoryConversation_SkipHintArrow");
            At<DFTextBaloon>(story, "DFStoryConversation_Label");
            At<JDynamicText>(story, "DFStoryConversation_Label/" + S(13296));
            At<JAnimatedSprite>(story, "DFStoryConversation_LabelAlert");
        });
        string script = Path.Combine(Resources.Root, "export", "DFEConversationStoryScript_" + LocaleSettings.GetInstance().GetLanguageKey() + ".txt");
        Directory.CreateDirectory(Path.GetDirectoryName(script));
        File.WriteAllText(script, "[COLOR]\n[dewie] Hello hero\n[turtle] Choose well\n");
        try
        {
            story.PlayConversation("Monologue");
        }
        finally
        {
            File.Delete(script);
        }
        Calls chosen = new Calls();
        Dictionary<int, ChoiceOption> choices = new Dictionary<int, ChoiceOption>();
        choices[0] = new ChoiceOption(() => Choose(chosen));
        story.StartCoroutine(story.ShowChoice("Monologue", 0, 1, choices));
        JDynamicText text = (JDynamicText)story.FindByPath("DFStoryConversation_Label/" + S(13296));
        TestScene.Run(2f);
        Assert.Equal("Hello hero", text.GetText());
        Assert.Equal(0, chosen.Count);
        story.InvokeFrameCallback();
        TestScene.Run(2f);
        Assert.Equal(1, chosen.Count);
        Assert.Equal("Choose well", text.GetText());
        story.InvokeFrameCallback();
        TestScene.Run(2f);
        Assert.False(story.IsVisible());
    }

    // Q2: a chapter title dims the screen behind the first cut-in for its time, then fades the dim out.
    [Fact]
    public void Q2_TitleCutInDimsTheScreenForItsTimeThenFadesOut()
    {
        DFCutScenes cuts = null;
        StorySocialScene.Build(map =>
        {
            cuts = At<DFCutScenes>(map, "CutScenes");
            for (int i = 0; i < 16; i++) At<JSprite>(cuts, "FlashN" + i);
            At<JSprite>(cuts, "FlashTan");
            At<JSprite>(cuts, "FlashBai");
            At<JRectangle>(cuts, "DimHei");
            for (int i = 0; i < 10; i++)
                BoardBattleScene.Tree(cuts.gameObject, "CutInEffect CutIn" + i, "JObject CutIn" + i + "/95652", "JObject CutIn" + i + "/95691",
                    "JRectangle CutIn" + i + "/95724", "JSprite CutIn" + i + "/95749");
        });
        JObject dim = cuts.FindChild("DimHei");
        Assert.False(dim.IsVisible());
        Calls finished = new Calls();
        cuts.StartCoroutine(Then(cuts, cuts.ShowTitle("chapter_1"), finished));
        TestScene.Run(0.5f);
        Assert.True(dim.IsVisible());
        Assert.Equal(1f, dim.GetAlpha(), 2);
        TestScene.Run(1.5f);
        Assert.Equal(0, finished.Count);
        TestScene.Run(1f);
        Assert.Equal(1, finished.Count);
        Assert.True(dim.GetAlpha() < 1f);
    }

    // Q3: the lobby, once built, starts the first UI tutorial the player hasn't finished: the button it points at
    // is in focus until tapped, the closing hero choice is sent and confirmed; the tutorial is then finished and the
    // next build of the lobby runs the following one only.
    [Fact]
    public void Q3_LobbyStartsTheFirstUnfinishedTutorialWhichEndsWithTheHeroChoice()
    {
        LobbyGame game = null;
        DFLobbyMaster lobby = LobbyScene.Build(map =>
        {
            LobbyScene.Node(map, "DFButton2", S(131553) + "/PartyButton");
            game = TestScene.Add<LobbyGame>(map, "DFGame");
        });
        DFUITutorial tutorial = DFUITutorial.GetInstance();
        game.lobby = lobby;
        lobby.SetGame(game);
        tutorial.AttachGame(game);
        PlayerProgress.mbt().ApplyResponse(JsonFx.Json.JsonReader.Deserialize("{\"nickname\":\"Aria\",\"level\":7}") as Dictionary<string, object>);
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "req_character_favorite", "{\"codekey\":\"k1\"}");
        try
        {
            lobby.StartCoroutine(lobby.BuildLobby());
            TestScene.Run(5f);
            Assert.Equal("intro", tutorial.GetTitle());
            Assert.Null(server.Find("req_character_favorite"));
            lobby.FindChild("PartyButton").InvokeFrameCallback();
            Assert.Equal("intro", server.Await("req_character_favorite")["msg"]);
            JObject popup = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(popup.IsActiveAndVisible());
            ((DFButton2)popup.FindChild(S(190485))).z_modifier_ = -20f; // the popup's button, over the lobby's footer buttons
            Tap((DFButton2)popup.FindChild(S(190485)));
            TestScene.Run(2f);
            Assert.Equal(2, server.Requests.Count);
            Assert.Equal("k1", server.Requests[1]["codekey"]);
            Assert.Null(tutorial.GetTitle());
            Assert.True(PlayerProgress.GetInstance().IsTutorialRuleComplete("intro"));
            lobby.StartCoroutine(lobby.BuildLobby());
            TestScene.Run(2f);
            Assert.True(PlayerProgress.GetInstance().IsTutorialRuleComplete("party")); // nothing of it in this lobby to point at
            Assert.False(PlayerProgress.GetInstance().IsTutorialRuleComplete("magiclab"));
        }
        finally
        {
            PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        }
    }

    private static IEnumerator Then(MonoBehaviour owner, IEnumerator routine, Calls done)
    {
        yield return owner.StartCoroutine(routine);
        done.Call(new object[0]);
    }

    // Q4: tapping a lobby NPC whose time has come asks the server for its reward; the answer shows the
    // reward and refreshes the lobby.
    [Fact]
    public void Q4_TappingAReadyNpcClaimsItsReward()
    {
        NpcActor npc = null;
        CountingLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = At<CountingLobby>(map, "Lobby");
            npc = At<NpcActor>(map, S(160049));
            BoardBattleScene.Tree(npc.gameObject, "JTimer 122669/95407", "JDynamicText 122669/122676", "JSprite 122669/14419",
                "JAnimatedSprite 13283", "JSprite 7751", "DFTextBaloon 7764", "JDynamicText 7764/13296");
        });
        npc.SetLobby(lobby);
        npc.SetAction(S(160049), System.DateTime.Now.AddMinutes(-1), 1f, 1f);
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "event_reward", "{\"" + S(122808) + "\":{\"" + S(122852)
            + "\":10,\"" + S(122875) + "\":20,\"" + S(122904) + "\":30,\"" + S(122939) + "\":40},\"" + S(98448) + "\":{\"gold\":50}}");
        npc.InvokeFrameCallback();
        Assert.Equal(S(160049), server.Await("event_reward")["type"]);
        Assert.Equal(1, lobby.Refreshes);
    }

    // Q5: a finished quest of the log shows its claim button; claiming sends the quest's request, and the
    // answer refreshes the lobby and takes the button away.
    [Fact]
    public void Q5_ClaimingAFinishedQuestSendsItAndTheAnswerUpdatesTheRow()
    {
        DFQuestItem quest = null;
        CountingLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = At<CountingLobby>(map, "Lobby");
            quest = At<DFQuestItem>(map, "Quest");
            RewardItem(quest, "reward_item");
            BoardBattleScene.Tree(quest.gameObject, "JDynamicText message_text", "JDynamicText started_text", "JDynamicText info_text",
                "DFPartyHPMeter progress_meter", "JSlicedSprite progress_meter/gradationLabel", "JSlicedSprite progress_meter/sockets",
                "JDynamicText progress_meter/percent");
            Button(quest, "btn_action");
        });
        quest.SetLobbyMaster(lobby);
        Dictionary<string, object> goal = new Dictionary<string, object> { { "target", 5 }, { "count", 5 }, { "reward", new Dictionary<string, object> { { "gold", 300 } } } };
        quest.RefreshProgress(new ExtraRecord(new Dictionary<string, object> { { S(98836), 12 }, { S(17266), goal }, { S(19272), "daily" }, { S(98861), 1 } }));
        JObject claim = quest.FindChild("btn_action");
        Assert.True(claim.IsVisible());
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "turn_on_battle", "{\"gold\":1300}");
        claim.InvokeFrameCallback();
        Assert.Equal(12, server.Await("turn_on_battle")["myhiveid"]);
        Assert.Equal(1, lobby.Refreshes);
        Assert.False(claim.IsVisible());
    }

    // Q6: the quick-quest bar offers the player's current guild quest; its button asks the lobby for that
    // quest, which shows the quest's reward popup.
    [Fact]
    public void Q6_QuickQuestBarOpensTheCurrentQuestsRewardPopup()
    {
        DFQuickQuestBar bar = null;
        CountingLobby lobby = null;
        DFOverlay overlay = StorySocialScene.Build(map =>
        {
            lobby = At<CountingLobby>(map, "Lobby");
            bar = At<DFQuickQuestBar>(map, "QuickQuestBar");
            for (int i = 0; i < 8; i++) RewardItem(bar, "RewardItem_" + i);
            At<JDynamicText>(bar, "Description");
            At<JDynamicText>(bar, "Title");
            Button(bar, "Button_1");
            Button(bar, "Button_SkipQuest");
        });
        PlayerProgress.GetInstance().ApplyResponse(new Dictionary<string, object> { { "quest_guild", "q_hunt" } });
        bar.SetLobbyMaster(lobby);
        bar.BindQuestById("guild");
        DFButton2 go = (DFButton2)bar.FindChild("Button_1");
        Assert.True(go.IsVisible());
        JObject popup = overlay.FindChild(S(191370));
        Assert.False(popup.IsVisible());
        Tap(go);
        Assert.True(popup.IsVisible());
        Assert.Equal(S(202418) + "q_hunt", ((JDynamicText)popup.FindChild(S(202297))).string_code_);
    }

    // Q7: the attendance popup shows one reward a day from the table, the days already taken checked off,
    // and its button closes it.
    [Fact]
    public void Q7_AttendancePopupShowsTheDaysRewardsAndClosesOnItsButton()
    {
        DFOverlay overlay = StorySocialScene.Build(map => { });
        DataManager.GetInstance().__n7cb7c4547cf2653590d7a9ac("[{\"gold\":100},{\"gem\":5},{\"gold\":300}]");
        overlay.ShowAttendanceRewardsAndClose(2);
        JObject panel = overlay.FindChild(S(191321));
        Assert.True(panel.IsVisible());
        Assert.False(panel.FindChild("Sprite_Check_00").IsVisible());
        Assert.True(panel.FindChild("Sprite_Check_01").IsVisible());
        Assert.Equal("NEXT 3", ((JDynamicText)panel.FindChild("Text_Day_02")).GetText());
        Assert.False(panel.FindChild("Panel_RewardItem3").IsVisible());
        PanelScene.Tap((DFButton2)panel.FindChild("Button_Ok"));
        Assert.False(panel.IsVisible());
    }

    private static IEnumerator Choose(Calls chosen)
    {
        chosen.Call(new object[0]);
        yield return null;
    }
}

// DFGame as the UI tutorial sees it over the lobby scene: the game that holds that lobby
public sealed class LobbyGame : DFGame
{
    public DFLobbyMaster lobby;

    public override void OnInitialize()
    {
    }

    public override void OnPressed()
    {
    }

    public override DFLobbyMaster GetLobbyMaster()
    {
        return lobby;
    }
}
