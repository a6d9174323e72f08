// One test per story/quest job (Q1-Q10 of JOBS.md), each started as the player starts it: the program's start
// (StartHost: title, game scene, lobby), the job's opener tapped, the stand-in game server answering from its seed.
using System.Text.Json.Nodes;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a StartHost from a seed (StartHost.Seed, or BattleJobTests.Seed for the battle
/// jobs) so the server answers with known numbers, then reaches the lobby and taps through the
/// job's screens. It checks both the texts and counts on screen and the request lines the server
/// logged. The helpers here turn pool offsets into node paths (S, Lobby, Path), read reward items
/// (Count, Icon) and the overlay's confirm popup (Confirm, Shows), and Guided replays a tutorial's
/// balloon steps before a test goes on. Waits go through host.Run with a condition and a timeout,
/// taps through host.Tap, and tests declared with "using StartHost host =" dispose their host when
/// the method ends.
/// </summary>
public class StoryJobTests
{
    /// <summary>
    /// Shorthand so the paths below stay short; every name lookup in this class goes through
    /// StartHost.S.
    /// </summary>
    static string S(int offset)
    {
        return StartHost.S(offset);
    }

    // a node of the lobby by its path of pool offsets
    static JObject Lobby(params int[] path)
    {
        // Lobby(160262, 160355) looks up S(160262) + "/" + S(160355) under PlayerScenes.Lobby. The
        // lookup happens at call time, so the lobby must already be built.
        return PlayerScenes.Lobby.FindByPath(string.Join("/", path.Select(S)));
    }

    // the count a DFRewardItem shows (null when it shows none), and whether it shows its icon
    static string Count(JObject reward)
    {
        // A hidden count gives null instead of the mesh text, which lets the tests below skip or
        // compare reward items that show no number.
        JObject count = reward.FindChild(S(212286));
        return count.IsActiveAndVisible() ? count.GetComponent<tk2dTextMesh>().text : null;
    }

    static bool Icon(JObject reward)
    {
        // True only while the icon child is both active and visible.
        return reward.FindChild(S(127765)).IsActiveAndVisible();
    }

    // Q3: a player who hasn't seen the intro: the built lobby runs it, its balloon points at the party, battle and quest
    // buttons in turn, its page is asked for (a codekey comes back),
    // its confirm sends the codekey and the page's reward shows, counted at once; then the intro is done, and a second
    // start doesn't run it.
    [Fact]
    public void Q3_TheLobbyRunsTheIntroTutorialWhosePageGivesItsReward()
    {
        using StartHost host = new StartHost();
        // No seed is passed, so the tutorials list that StartHost.Seed writes is absent and the
        // lobby can still run the intro.
        host.Lobby();
        // Both popups are looked up once and reused across the whole test and across the Restart
        // below.
        JObject confirm = DFOverlay.GetInstance().FindChild(S(190462)), popup = DFOverlay.GetInstance().FindChild(S(190538));
        JDynamicText line = (JDynamicText)DFOverlay.GetInstance().FindByPath(S(191286) + "/" + S(13296));
        // The steps' balloon texts that end in "." are collected once each, in the order first
        // seen; the three expected lines must match exactly, so a missing, extra or reordered line
        // fails.
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>(); // the guided steps' balloon, at the lobby's buttons
        // Read before the reward so the +100 below is measured against this value.
        int gold = PlayerProgress.GetInstance().GetGold();
        // The lambda records the balloon on every frame and ends the wait once the confirm popup
        // shows.
        Assert.True(host.Run(() => { if (line.IsActiveAndVisible() && line.GetText().EndsWith(".") && !lines.Contains(line.GetText())) lines.Add(line.GetText()); return confirm.IsActiveAndVisible(); }, 30));
        Assert.Equal(new[] { "Your party: choose the heroes who fight with you here.", "Battle: pick a dungeon on the world map and fight.", "Quests: finish goals and claim their rewards here." }, lines);
        Assert.Equal("intro", DFUITutorial.GetInstance().GetTitle());
        Assert.StartsWith("Welcome to Dungeon Finder!", ((JDynamicText)confirm.FindByPath(S(190515) + "/" + S(15582))).GetText());
        host.Tap(confirm.FindChild(S(190485)));
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        // The request body must hold the intro message followed by the pool string at 116646.
        Assert.Contains(host.Requests("req_character_favorite"), l => l.Contains("\"msg\":\"intro\",\"" + S(116646) + "\"") && l.Contains("-> 200"));
        Assert.Equal("100", Count(popup.FindChild(S(190632))));
        // Already added while the reward popup is still open.
        Assert.Equal(gold + 100, PlayerProgress.GetInstance().GetGold()); // counted at once
        host.Tap(popup.FindChild(S(16525)));
        // The title is null once the tutorial has ended.
        Assert.True(host.Run(() => DFUITutorial.GetInstance().GetTitle() == null, 10));
        Assert.False(confirm.IsActiveAndVisible() || popup.IsActiveAndVisible()); // the gift's popup and its reward message closed
        Assert.True(PlayerProgress.GetInstance().IsTutorialRuleComplete("intro"));
        // Restart keeps the same server process, so the intro request from the first start stays
        // in its log for the Single check below.
        host.Restart(); // a second start: the login brings it back
        Assert.True(PlayerProgress.GetInstance().IsTutorialRuleComplete("intro"));
        // The wait is expected to time out: in 3 seconds of the second start the intro never
        // becomes the running tutorial.
        Assert.False(host.Run(() => DFUITutorial.GetInstance().GetTitle() == "intro", 3));
        // Exactly one intro request across both starts, so the second start sent none.
        Assert.Single(host.Requests("req_character_favorite"), l => l.Contains("\"msg\":\"intro\",\"" + S(116646) + "\""));
    }

    // Q3: a player past the intro is due for the next tutorial ("party"): the built lobby runs it, its balloon and arrow
    // at the footer's magic lab button; tapping the button opens the lab and moves the guide on to the lab's first pack,
    // whose own confirm comes first, then the guide's gift: declined, it closes and the next start runs the next guide.
    // One past the magic lab's guides (Swap open to it) is guided through fusion: the footer's fusion button, the party's
    // first hero, its status's swap button (which opens fusion), and the fusion tutorial's gift; without Swap open it
    // waits. The release guide's steps and gift; the arena guide's gift taken shows its reward and closes.
    [Fact]
    public void Q3_APlayerPastTheIntroIsGuidedToTheMagicLabAndTappingItMovesOn()
    {
        // Tutorials "intro" only and no extra unlock; two steps, each a balloon line and the path
        // of the target to tap.
        using (StartHost host = Guided("[\"intro\"]", null, "Magic Lab: trade your gems and points for energy here.", Path(160262, 160471),
            "Tap a pack to get it.", Path(160502, 160502, 165108, 165478, 166177)))
        {
            // The lab opened on the first target's tap, before the guide reached the pack.
            Assert.True(Lobby(160502).IsActiveAndVisible()); // the lab opened
            Assert.True(host.Run(() => Shows("Buy 1 for 10 gems?"), 10));
            // The pack's own buy prompt is declined with 16373, the popup's no.
            host.Tap(Confirm().FindChild(S(16373)));
            Assert.True(host.Run(() => Shows("The Magic Lab is open!"), 10));
            // The guide's gift is declined the same way; closing it ends the party tutorial.
            host.Tap(Confirm().FindChild(S(16373)));
            Assert.True(host.Run(() => !Confirm().IsActiveAndVisible(), 5));
            host.Restart();
            // After the second start the next tutorial in line, "magiclab", is the one running.
            Assert.True(host.Run(() => DFUITutorial.GetInstance().GetTitle() == "magiclab", 10));
        }
        // A mix of pool offsets and plain child names; portrait0 is the first hero of the party.
        string hero = Path(160388, 2090, 136250) + "/mainContainer/" + S(193755) + "/packsContainer/portrait0";
        // "useaswap" is appended to the seed's unlocks, and three steps lead from the footer's
        // button to the swap.
        using (StartHost host = Guided("[\"intro\",\"party\",\"magiclab\"]", "useaswap", "Fusion: fuse two heroes into a stronger one here.", Path(160262, 160423),
            "Tap a hero of your party.", hero, "Swap: tap here to fuse this hero with another.", S(160711) + "/party/party_main/Storyline"))
        {
            Assert.True(host.Run(() => Shows("Fusion is open!"), 10));
            // The swap, the last target tapped, left the fusion screen open.
            Assert.True(Lobby(128727).IsActiveAndVisible()); // the swap opened fusion
        }
        // The same tutorials with no unlock and no steps: the wait is expected to time out with no
        // tutorial title set.
        using (StartHost host = Guided("[\"intro\",\"party\",\"magiclab\"]", null)) // Swap not open: no guide runs
            Assert.False(host.Run(() => DFUITutorial.GetInstance().GetTitle() != null, 5));
        // Fusion done and "userelease" unlocked: three steps from the team button to the hero's
        // release button.
        using (StartHost host = Guided("[\"intro\",\"party\",\"magiclab\",\"fusion\"]", "userelease", "Your team: tap here to see your heroes and their souls.", Path(160262, 160355),
            "Tap a hero to see its status.", hero, "Release: tap here to release this hero's souls into another hero.", S(160711) + "/party/party_main/ShowHistory"))
            Assert.True(host.Run(() => Shows("Now you know how to release souls."), 10));
        // Six tutorials done and one step, the arena button; the gift that follows is taken rather
        // than declined.
        using (StartHost host = Guided("[\"intro\",\"party\",\"magiclab\",\"fusion\",\"userelease\",\"fusion_board\"]", null, "Arena: fight other players' parties here.", Path(160262, 160636)))
        {
            Assert.True(host.Run(() => Shows("The Arena is open!"), 10));
            // 190485 is the yes, unlike the lab's declined gifts above.
            host.Tap(Confirm().FindChild(S(190485)));
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            // Waits for the reward message with its exact text.
            Assert.True(host.Run(() => message.IsActiveAndVisible() && ((JDynamicText)message.FindChild(S(190555))).GetText() == "You received Gold x100!", 10));
            host.Tap(message.FindChild(S(16525)));
            Assert.True(host.Run(() => !message.IsActiveAndVisible() && !Confirm().IsActiveAndVisible(), 5));
        }
    }

    // the lobby started with these tutorials done and this use open beside the seed's: each guided step's balloon line
    // shows with the arrow at its target, which is tapped after a tap elsewhere (the quest button: the overlay's dim takes it)
    static StartHost Guided(string tutorials, string unlock, params string[] linesAndTargets)
    {
        // The tutorials pair replaces the nine names that StartHost.Seed writes first, so only the
        // tutorials passed in count as done.
        JsonNode seed = JsonNode.Parse(StartHost.Seed("tutorials", tutorials));
        // The seed's first player must already have an "unlocks" array; the new name is added to
        // the names already in it.
        if (unlock != null) ((JsonArray)seed["players"][0]["unlocks"]).Add(unlock);
        // Returned without disposing; the caller's using block ends it.
        StartHost host = new StartHost(seedJson: seed.ToJsonString());
        DFLobbyMaster lobby = host.Lobby();
        JDynamicText line = (JDynamicText)DFOverlay.GetInstance().FindByPath(S(191286) + "/" + S(13296));
        JObject arrow = DFOverlay.GetInstance().FindChild(S(106662));
        // Even entries are balloon texts and odd entries are target paths under the lobby; an
        // odd-length list throws at i + 1.
        for (int i = 0; i < linesAndTargets.Length; i += 2)
        {
            string text = linesAndTargets[i];
            // Resolved on the lobby master, so each path is relative to the lobby root.
            JObject target = lobby.FindByPath(linesAndTargets[i + 1]);
            // The text is passed as the assertion message, so a failure names the step that never
            // showed; the wait allows 20 seconds for both the text and the arrow.
            Assert.True(host.Run(() => line.GetText() == text && At(arrow, target), 20), text);
            // A tap away from the target, on the quest button, before the target itself is tapped.
            host.Tap(Lobby(161192));
            host.Tap(target);
        }
        return host;
    }

    static JObject Confirm()
    {
        // Looked up fresh on every call, so it always follows the overlay's current instance.
        return DFOverlay.GetInstance().FindChild(S(190462));
    }

    // the overlay's confirm popup shows, its text starting so
    static bool Shows(string text)
    {
        // Only the start of the text is compared, so a longer message with the same opening also
        // matches.
        return Confirm().IsActiveAndVisible() && ((JDynamicText)Confirm().FindByPath(S(190515) + "/" + S(15582))).GetText().StartsWith(text);
    }

    static string Path(params int[] path)
    {
        // The same joining as Lobby, but the string is returned for Guided targets and other
        // FindByPath calls.
        return string.Join("/", path.Select(S));
    }

    static bool At(JObject arrow, JObject target)
    {
        // Both positions are cast to Vector2, dropping z; a squared distance under 1 means the
        // arrow is within one world unit of the target.
        return arrow.IsActiveAndVisible() && ((Vector2)arrow.transform.position - (Vector2)target.transform.position).sqrMagnitude < 1f;
    }

    // Q4: the lobby's NPCs, laid out by the lobby's build with their times: the one whose time has come shows its
    // call, the waiting one its timer; tapping the waiting one only makes it talk (its balloon line), nothing is sent;
    // tapping the one whose time has come asks for its reward, which shows, and its timer counts to its next time.
    // (The first NPC's claim, a roulette spin, is B9's.)
    [Fact]
    public void Q4_TheLobbyNpcsShowTheirTimesAndAWaitingOneOnlyTalks()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed("npcTime1", "\"2099-01-01 00:00:00\"", "npcTime2", "\"2001-01-01 00:00:00\""));
        // npcTime1 is set far in the future and npcTime2 long in the past, so the first NPC waits
        // and the second is ready.
        host.Lobby();
        // Both paths are the same down to the last offset: 117597 for the waiting NPC and 160049
        // for the ready one.
        JObject waiting = Lobby(159871, 9300, 159921, 15582, 117597), ready = Lobby(159871, 9300, 159921, 15582, 160049);
        JObject readyTimer = ready.FindByPath(S(122669) + "/" + S(95407)), balloon = waiting.FindChild(S(7764));
        // The ready NPC's timer being hidden shows the build has applied the times; up to 20
        // seconds are allowed.
        Assert.True(host.Run(() => !readyTimer.IsVisible(), 20)); // laid out by the lobby's build
        Assert.True(ready.FindByPath(S(122669) + "/" + S(122676)).IsActiveAndVisible());
        Assert.Equal("Tap me! A gift is ready.", ((JDynamicText)ready.FindByPath(S(122669) + "/" + S(122676))).GetText());
        Assert.True(waiting.FindByPath(S(122669) + "/" + S(95407)).IsActiveAndVisible());
        Assert.False(waiting.FindByPath(S(122669) + "/" + S(122676)).IsActiveAndVisible());
        Assert.False(balloon.IsActiveAndVisible());
        // The waiting NPC's tap should only start its balloon.
        host.Tap(waiting);
        Assert.True(host.Run(() => balloon.IsActiveAndVisible(), 5));
        // Four locale keys, each the prefix S(177492) plus one suffix; spaces are removed so the
        // comparison below ignores spacing.
        string[] lines = new[] { 12194, 15790, 177464, 177477 }.Select(o => LocaleSettings.GetInstance().GetString(S(177492) + S(o)).Replace(" ", "")).ToArray();
        Assert.DoesNotContain(lines, l => l.StartsWith(S(177492))); // the friend's lines have their texts
        // Spaces and line breaks are stripped from the balloon too, since wrapping adds breaks,
        // and the text must match one of the four lines.
        Assert.True(host.Run(() => lines.Contains(((JDynamicText)balloon.FindChild(S(13296))).GetText().Replace(" ", "").Replace("\n", "")), 5));
        // Nothing was asked of the server for the waiting NPC.
        Assert.Empty(host.Requests("event_reward"));
        JObject message = DFOverlay.GetInstance().FindChild(S(190538));
        host.Tap(ready); // the second NPC, its time come: its reward asked
        Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
        // The request's "type" is the pool string at 160049, the same offset that names the ready
        // NPC's node.
        Assert.Contains(host.Requests("event_reward"), l => l.Contains("\"type\":\"" + S(160049) + "\"") && l.Contains("-> 200"));
        Assert.Equal("You received Gold x100!", ((JDynamicText)message.FindChild(S(190555))).GetText());
        JDynamicText timer = (JDynamicText)readyTimer; // its next time: the timer shown and counting down
        // Eight characters is the length of an hh:mm:ss text such as "23:59:59"; the wait ends
        // once the timer shows one.
        Assert.True(host.Run(() => readyTimer.IsActiveAndVisible() && timer.GetText().Length == 8, 5));
        string shown = timer.GetText();
        // The text changes within 3 seconds, so the timer is running and not just shown.
        Assert.True(host.Run(() => timer.GetText() != shown, 3));
    }

    // Q5: the quest log from the lobby's quest button, its reset timer running: its goals from the shipped messages table (data05), the finished one with its
    // claim button; claiming sends its type, the reward shows and is paid, the button goes; the message closes, back the log.
    [Fact]
    public void Q5_TheQuestLogListsTheGoalsAndClaimingAFinishedOnePaysIt()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed());
        host.Lobby();
        // 161192 is the quest button, the same node Guided taps off-target.
        host.Tap(Lobby(161192));
        // The log sits under 160861 twice over; rows is its scroll panel.
        JObject log = Lobby(160861, 160861, 202043), rows = log.FindByPath(S(202095) + "/UIScrollView/Panel");
        Assert.True(host.Run(() => log.IsActiveAndVisible(), 10));
        // The sibling at 202062 stays hidden while the log shows.
        Assert.False(Lobby(160861, 160861, 202062).IsActiveAndVisible());
        // The log's total reward item shows 300.
        Assert.Equal("300", Count(log.FindChild(S(112615))));
        Assert.Equal("Clear dungeon stages", ((JDynamicText)rows.FindByPath("Item_0/message_text")).GetText());
        Assert.Equal("100", Count(rows.FindByPath("Item_0/reward_item")));
        // The unfinished goal shows its reward count of 2 but has no claim button.
        Assert.Equal("2", Count(rows.FindByPath("Item_1/reward_item")));
        Assert.False(rows.FindByPath("Item_1/btn_action").IsActiveAndVisible());
        // Item_2 is hidden, so the table yields two goals.
        Assert.False(rows.FindChild("Item_2").IsActiveAndVisible());
        JObject claim = rows.FindByPath("Item_0/btn_action"), popup = DFOverlay.GetInstance().FindChild(S(190538));
        host.Tap(claim);
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        // The claim is sent as "turn_on_battle" with "myhiveid":1 for this goal.
        Assert.Contains(host.Requests("turn_on_battle"), l => l.Contains("\"myhiveid\":1") && l.Contains("-> 200"));
        Assert.Equal("100", Count(popup.FindChild(S(190632))));
        Assert.Equal("Quest complete! You received Gold x100.", ((JDynamicText)popup.FindChild(S(190555))).GetText());
        // Paid at once: 5000 + 100 = 5100 while the popup is still open.
        Assert.Equal(5100, PlayerProgress.GetInstance().GetGold());
        // The claim button hides as soon as the claim is paid.
        Assert.False(claim.IsActiveAndVisible());
        host.Tap(popup.FindChild(S(16525)));
        Assert.True(host.Run(() => !popup.IsVisible(), 5));
        // Cast to JTimer to read its text; "00:00:00" would mean the countdown had not been set.
        Assert.NotEqual("00:00:00", ((JTimer)log.FindByPath(S(202190))).GetText()); // counting down to the goals' reset
        host.Tap(Lobby(135928));
        // Back closes the whole container at 160861, not only the log.
        Assert.True(host.Run(() => !Lobby(160861).IsActiveAndVisible(), 5));
    }

    // Q8: the champion button: the road's state is asked for and the road opens on its mode menu, every mode open (two
    // of three entries used), the season's time left counting down; the first mode, confirmed, starts a road of that type: its stages are laid out, the one
    // reached shows its monsters and reward, its time left counting down. Back on the menu the harder modes are shut,
    // and the first, chosen again, is refused with its message (the entries used up); back closes the road.
    [Fact]
    public void Q8_TheChampionRoadOpensAndAModeChosenLaysOutItsStages()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed("road", "{\"entries\":2}"));
        // Seed: the road's state with two entries used.
        host.Lobby();
        // RankUI shows only once a mode has been chosen and confirmed.
        JObject road = Lobby(161779), rank = road.FindChild("RankUI"), confirm = DFOverlay.GetInstance().FindChild(S(190462));
        JObject message = DFOverlay.GetInstance().FindChild(S(190538));
        host.Tap(Lobby(161859));
        Assert.True(host.Run(() => road.IsActiveAndVisible(), 10));
        // Opening the road asks for its state with "memoryGold".
        Assert.Contains(host.Requests("memoryGold"), l => l.Contains("-> 200"));
        Assert.True(road.FindChild("RewardUI").IsActiveAndVisible());
        // All three mode buttons start enabled.
        Assert.True(new[] { "BaseButton", "ProperButton", "VictoryButton" }.All(b => ((DFButton2)road.FindByPath("RewardUI/" + b)).button_enabled_));
        JDynamicText life = (JDynamicText)road.FindByPath("RewardUI/LifeTimer"); // the season's time left, counting down
        string left = life.GetText();
        // Only the "23:59:" prefix is checked, since the seconds tick between lookups.
        Assert.StartsWith("23:59:", left);
        Assert.True(host.Run(() => life.GetText() != left, 3));
        Assert.Equal("Monsters appear! Time left:", ((JDynamicText)road.FindByPath("RewardUI/MonsterAppear")).GetText()); // the timer's label
        // No stage view before a mode is chosen.
        Assert.False(rank.IsActiveAndVisible());
        host.Tap(road.FindByPath("RewardUI/BaseButton"));
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
        Assert.Equal("Set out on the Easy Road? It takes one of your entries.", ((JDynamicText)confirm.FindByPath(S(190515) + "/" + S(15582))).GetText());
        host.Tap(confirm.FindChild(S(190485)));
        Assert.True(host.Run(() => rank.IsActiveAndVisible(), 10));
        // Starting the first mode (BaseButton) sends "value":0.
        Assert.Contains(host.Requests("setMemoryGold"), l => l.Contains("\"value\":0") && l.Contains("-> 200"));
        // The road's name is shown once the mode has started.
        Assert.Equal("Easy Road", ((JDynamicText)road.FindChild("RoadNameText")).GetText());
        left = life.GetText(); // the road's time left, counting down
        Assert.StartsWith("23:59:", left);
        Assert.True(host.Run(() => life.GetText() != left, 3));
        // One rank row and one reward: 100 with its icon; the second row and second reward stay
        // hidden.
        Assert.True(rank.FindChild("Ranking1").IsActiveAndVisible());
        Assert.False(rank.FindChild("Ranking2").IsActiveAndVisible());
        Assert.True(Icon(rank.FindChild("Reward1")));
        Assert.Equal("100", Count(rank.FindChild("Reward1")));
        Assert.False(rank.FindChild("Reward2").IsActiveAndVisible());
        JObject slots = road.FindByPath("InfinityPool/mask/content");
        // Exactly one of the three stage slots shows the marker at 17506: the stage reached.
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => slots.FindByPath("_item" + i + "/" + S(17476) + "/" + S(17506)).IsVisible()));
        // UpButton goes back to the mode menu, where the start has disabled the harder modes.
        host.Tap(road.FindChild("UpButton"));
        // Waits until ProperButton, the second mode, is disabled.
        Assert.True(host.Run(() => !((DFButton2)road.FindByPath("RewardUI/ProperButton")).button_enabled_, 5));
        host.Tap(road.FindByPath("RewardUI/BaseButton"));
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
        // The refusal comes only after the confirm is accepted, as the reply's message.
        host.Tap(confirm.FindChild(S(190485)));
        Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
        Assert.Equal("You have used all your champion road entries.", ((JDynamicText)message.FindChild(S(190555))).GetText());
        host.Tap(message.FindChild(S(16525)));
        // Back from the mode menu closes the road.
        host.Tap(Lobby(135928));
        Assert.True(host.Run(() => !road.IsActiveAndVisible(), 5));
    }

    // B1 (the champion road's start): a road begun (its party effects a pick per stage) lays out its stage slots, each
    // labelled with its stage; the stage's party picker lists the player's four heroes (a new road: no party yet), the
    // knight, archers and mage each pickable (their classes warrior, rogue, mage: data01's "class"), in the order
    // obtained until its sort is toggled to "By level"; start with none picked is refused, nothing sent; back hides the
    // picker and shows the road's party button again, back again closes the road; the road begun again, each slot and
    // then its hero tapped (slots 2-4 open: the player has each class), back and the party button again: the picker
    // shows the kept party in its slots; start with three (a road of two) is refused and the run keeps the presets; with
    // two the board holds only the picked heroes, in the road's stage, whose leave prompt tells it stays uncleared; the
    // stage cleared, its result shows its listed 100 gold, the road's run is reported under the road's session and pays
    // it; the road entered again has stage 2 current, with its 2 gems.
    [Fact]
    public void B1_AChampionRoadStagesPickerListsTheHeroesAndAStartWithNonePickedIsRefused()
    {
        // Four heroes with ids (oc) 1 to 4 and levels (pc) 8, 3, 12 and 6, in that order; this
        // order is the "By order obtained" list checked below.
        string heroes = "[{\"oc\":1,\"qs\":1,\"rc\":1,\"pc\":8,\"ec\":0},{\"oc\":2,\"qs\":2,\"rc\":1,\"pc\":3,\"ec\":0},"
            + "{\"oc\":3,\"qs\":3,\"rc\":1,\"pc\":12,\"ec\":0},{\"oc\":4,\"qs\":2,\"rc\":1,\"pc\":6,\"ec\":0}]";
        JsonObject seed = (JsonObject)JsonNode.Parse(BattleJobTests.Seed(10, 1, "heroes", heroes));
        // data22 is read from Resources.Root with "rewardMaxTime":60 changed to 2; if the file's
        // text differs, Replace changes nothing and the table stays as read.
        seed["tables"]["data22"] = JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.Root, "data22.json")).Replace("\"rewardMaxTime\":60", "\"rewardMaxTime\":2"));
        using StartHost host = new StartHost(seedJson: seed.ToJsonString());
        DFLobbyMaster lobbyMaster = host.Lobby();
        JObject road = Lobby(161779), rank = road.FindChild("RankUI"), confirm = DFOverlay.GetInstance().FindChild(S(190462));
        // Opens the road, picks the first mode and confirms it; used again after the road is
        // closed.
        System.Action begin = () =>
        {
            host.Tap(Lobby(161859));
            Assert.True(host.Run(() => road.IsActiveAndVisible(), 10));
            host.Tap(road.FindByPath("RewardUI/BaseButton"));
            Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
            host.Tap(confirm.FindChild(S(190485)));
            Assert.True(host.Run(() => rank.IsActiveAndVisible(), 10));
        };
        begin();
        JObject slots = road.FindByPath("InfinityPool/mask/content");
        // An int array printed with its default ToString logs "System.Int32[]", so its absence
        // means no such array was logged.
        Assert.False(host.Logged("System.Int32[]"));
        // Sorted before comparing, so only the labels count and not the slots' order.
        Assert.Equal(new[] { "Stage 1", "Stage 2", "Stage 3" }, Enumerable.Range(0, 3).Select(i => ((JDynamicText)slots.FindByPath("_item" + i + "/" + S(17476) + "/" + S(9791))).GetText()).OrderBy(t => t));
        host.Tap(rank.FindChild("LoginButton"));
        JObject picker = lobbyMaster.GetPartySelectionPanel();
        Assert.True(host.Run(() => picker.IsActiveAndVisible(), 5));
        JObject portraits = picker.FindByPath("PartySelectionPanel/PortraitScrollView/UIScrollView/Panel");
        // Five portrait slots with four shown, one per seeded hero.
        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => portraits.FindChild("Item_" + i).IsActiveAndVisible()));
        Assert.True(Enumerable.Range(0, 4).All(i => ((DFButton2)portraits.FindChild("Item_" + i)).button_enabled_));
        JDynamicText sort = (JDynamicText)picker.FindByPath("PartySelectionPanel/IdBox/Text");
        // The level text is read from the child at 154745, or "" when that child is hidden.
        string Level(JObject portrait) => portrait.FindChild(S(154745)).IsVisible() ? portrait.FindChild(S(154745)).GetComponent<tk2dTextMesh>().text : "";
        Assert.Equal("By order obtained", sort.GetText());
        // The obtained order gives the seed's levels as they stand: 8, 3, 12, 6.
        Assert.Equal(new[] { "8", "3", "12", "6" }, Enumerable.Range(0, 4).Select(i => Level(portraits.FindChild("Item_" + i))));
        // Four taps on ResetOverlay move the sort from "By order obtained" to "By level".
        for (int i = 0; i < 4; i++) host.Tap(picker.FindByPath("PartySelectionPanel/ResetOverlay"));
        Assert.Equal("By level", sort.GetText());
        // Highest first: 12, 8, 6, 3.
        Assert.Equal(new[] { "12", "8", "6", "3" }, Enumerable.Range(0, 4).Select(i => Level(portraits.FindChild("Item_" + i))));
        // DownButton is the road's start; with no hero picked it must be refused.
        host.Tap(road.FindChild("DownButton"));
        JObject message = DFOverlay.GetInstance().FindChild(S(190538));
        Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
        Assert.Equal("Choose the heroes for the road first.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
        // Refused on the device: no reqBackgroundInfo was sent.
        Assert.Empty(host.Requests("reqBackgroundInfo"));
        host.Tap(message.FindChild(S(16525)));
        host.Tap(Lobby(135928)); // back: the picker hides, the road and its party button stay; back again: the lobby, and the road begun again
        Assert.True(host.Run(() => !picker.IsActiveAndVisible() && road.IsActiveAndVisible() && rank.IsActiveAndVisible(), 5));
        host.Tap(Lobby(135928));
        Assert.True(host.Run(() => !road.IsActiveAndVisible() && !picker.IsActiveAndVisible(), 5));
        begin();
        host.Tap(rank.FindChild("LoginButton"));
        Assert.True(host.Run(() => picker.IsActiveAndVisible(), 5));
        // Each slot is tapped, then a portrait: Item_3, Item_0 and Item_1 in by-level order.
        string[] slot = { "HomeSlot", "HeroSlot", "Companion1Slot" };
        for (int i = 0; i < 3; i++)
        {
            host.Tap(picker.FindByPath("PartySelectionPanel/" + slot[i]));
            host.Tap(portraits.FindChild("Item_" + new[] { 3, 0, 1 }[i])); // by level: the archer L3, the mage L12, the knight L8
        }
        // The party holds hero ids 2, 3 and 1: level 3 is oc 2, level 12 is oc 3 and level 8 is oc
        // 1.
        Assert.Equal(new[] { 2, 3, 1 }, ((DFPartySelectionPanel)picker).getPartyMembers());
        host.Tap(Lobby(135928)); // back, and the party picked again: the kept party in its slots
        Assert.True(host.Run(() => !picker.IsActiveAndVisible() && rank.IsActiveAndVisible(), 5));
        host.Tap(rank.FindChild("LoginButton"));
        Assert.True(host.Run(() => picker.IsActiveAndVisible(), 5));
        // The three kept heroes' levels, and "" for the empty fourth slot.
        Assert.Equal(new[] { "3", "12", "8", "" }, slot.Append("Companion2Slot").Select(n => Level(picker.FindByPath("PartySelectionPanel/" + n))));
        // The sort chosen earlier is kept when the picker reopens.
        Assert.Equal("By level", sort.GetText());
        host.Tap(road.FindChild("DownButton")); // three for a road of two: refused, the presets kept for the arena
        Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
        Assert.Equal("Too many heroes for this road.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
        // The refused start left slot order 1, 2, 3 of the party presets untouched.
        Assert.Equal(new[] { 1, 2, 3 }, BattleJobTests.Party().GetSlotOrder(0));
        host.Tap(message.FindChild(S(16525)));
        host.Tap(picker.FindByPath("PartySelectionPanel/Companion1Slot"));
        // Companion1Slot is cleared, leaving two heroes for the road of two.
        host.Tap(picker.FindByPath("PartySelectionPanel/ClearButton"));
        host.Tap(road.FindChild("DownButton"));
        // Exactly one start request is sent.
        Assert.True(host.Run(() => host.Requests("reqBackgroundInfo").Length == 1, 10));
        // The request's "param" object has the key "2".
        Assert.Contains("\"param\":{\"2\":", host.Requests("reqBackgroundInfo")[0]);
        Assert.Contains(" -> 200 ", host.Requests("reqBackgroundInfo")[0]);
        DFBoardMaster board = (DFBoardMaster)BattleJobTests.Master().FindChild(S(9311));
        // Waits up to 30 seconds for the board method called with false to return true.
        Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 30));
        // Only the picked heroes 2 and 3 are in the battle party.
        Assert.Equal(new[] { 2, 3 }, BattleJobTests.Party().__n3dae53a9e8006ebb10e79532().Select(h => h.getId()));
        Assert.Equal(2, board.GetAliveCharacters().Length);
        Assert.Single(board.GetMonsters(), m => m.IsActive2() && m.IsActiveAndVisible()); // the road's stage 401: one slime
        Assert.Equal("Easy Road", ((JDynamicText)BattleJobTests.Master().GetTop().FindChild(S(242262))).GetText());
        host.Tap(BattleJobTests.Master().GetTop().GetMainButton()); // the leave prompt, cancelled
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
        Assert.Equal("Leave this road stage? It stays uncleared.", ((JDynamicText)confirm.FindByPath(S(190515) + "/" + S(15582))).GetText());
        host.Tap(confirm.FindChild(S(16373)));
        // Dragging along row 0 of the board plays the stage until it is cleared.
        BattleJobTests.Drag(board, BattleJobTests.Row(0));
        JObject result = BattleJobTests.Master().FindChild(S(102610)), close = result.FindByPath(S(109677) + "/" + S(113343));
        Assert.True(host.Run(() => close.IsActiveAndVisible(), 20));
        // The result screen shows the stage's listed 100 gold.
        Assert.Equal("100", ((JDynamicText)result.FindByPath(S(109677) + "/" + S(9248) + "/" + S(113238))).GetText());
        host.Tap(close);
        // Closing the result reports the run with a single "login" request.
        Assert.True(host.Run(() => host.Requests("login").Length == 1, 20));
        // The session is the "time" field of the start request's reply: the line is split at " ->
        // 200 " and the part after it is parsed as JSON.
        string session = (string)JsonNode.Parse(host.Requests("reqBackgroundInfo")[0].Split(" -> 200 ")[1])["time"];
        // The report carries that session as "challengeeId" and the cleared stage as "road:0".
        Assert.Contains("\"challengeeId\":\"" + session + "\"", host.Requests("login")[0]);
        Assert.Contains("\"clearedStages\":[\"road:0\"]", host.Requests("login")[0]);
        // Back in the lobby with the 100 gold paid: 5000 + 100.
        Assert.True(host.Run(() => PlayerHost.InLobby() && PlayerProgress.mbt().GetGold() == 5100, 20));
        host.Tap(Lobby(161859));
        Assert.True(host.Run(() => road.IsActiveAndVisible(), 10));
        // Single throws unless exactly one visible slot shows the marker.
        JObject current = Enumerable.Range(0, 3).Select(i => slots.FindByPath("_item" + i + "/" + S(17476))).Single(b => b.IsActiveAndVisible() && b.FindChild(S(17506)).IsVisible());
        Assert.Equal("Stage 2", ((JDynamicText)current.FindChild(S(9791))).GetText());
        host.Tap(current);
        Assert.True(host.Run(() => rank.IsActiveAndVisible(), 5));
        // Stage 2's reward shows 2.
        Assert.Equal("2", Count(rank.FindChild("Reward1")));
    }

    // Q6 (and Q7's quest reward popup): the guild quick-quest bar, shown by the lobby for the player's current guild
    // quest (the login's quest_guild), lists the mode's rewards; its button opens that quest's reward popup, named by
    // the quest, whose accept shows the reward, each in its message; the last closed, the quest is claimed and paid.
    [Fact]
    public void Q6_TheQuickQuestBarShowsItsRewardsAndOpensTheQuestsRewardPopup()
    {
        // The player's current guild quest is "2".
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed("quest_guild", "\"2\""));
        // The seed's "tables" node is replaced by an object holding only this one table, keyed by
        // the pool string at 131785.
        seed["tables"] = new JsonObject { [S(131785)] = JsonNode.Parse("{\"partySize\":5,\"questBarRewards\":{\"guild\":{\"gold\":200,\"gems\":3,\"ids\":[3]}},"
            + "\"questRewards\":{\"2\":{\"gold\":500,\"gems\":2}}}") };
        using StartHost host = new StartHost(seedJson: seed.ToJsonString());
        host.Lobby();
        DFQuickQuestBar bar = (DFQuickQuestBar)Lobby(161929);
        Assert.True(host.Run(() => bar.IsActiveAndVisible(), 5));
        Assert.Equal("Guild Quests", ((JDynamicText)bar.FindChild("Title")).GetText());
        // Up to eight reward items are checked; only the visible ones are kept, in slot order.
        string[] shown = Enumerable.Range(0, 8).Select(i => bar.FindChild("RewardItem_" + i)).Where(r => r.IsActiveAndVisible()).Select(Count).ToArray();
        Assert.Equal(new[] { "1", "3", "200" }, shown); // the hero (pool 94140) once, then the gems (9257) before the gold (9248), in the code's order
        JObject popup = DFOverlay.GetInstance().FindChild(S(191370)), message = DFOverlay.GetInstance().FindChild(S(190538));
        // Button_1 opens the quest's reward popup.
        host.Tap(bar.FindChild("Button_1"));
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 5));
        // Reward slots 0 and 1 show the quest's 2 gems and 500 gold from "questRewards" under "2";
        // slot 2 is hidden below.
        Assert.Equal("2", Count(popup.FindChild(S(191531) + "0")));
        Assert.Equal("500", Count(popup.FindChild(S(191531) + "1")));
        Assert.Equal("Win arena battles", ((JDynamicText)popup.FindChild(S(202297))).GetText()); // the quest's name
        Assert.Equal("Guild quests: Win arena battles", ((JDynamicText)popup.FindChild(S(202328))).GetText());
        // The bar's description shows the count 0.
        Assert.Equal("Guild quests: 0", ((JDynamicText)bar.FindChild("Description")).GetText());
        Assert.False(popup.FindChild(S(191531) + "2").IsActiveAndVisible());
        // 191590 is the popup's accept.
        host.Tap(popup.FindChild(S(191590)));
        Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
        Assert.False(popup.IsActiveAndVisible());
        // The gold comes first in its own message, with the popup already closed.
        Assert.Equal("500", Count(message.FindChild(S(190632))));
        host.Tap(message.FindChild(S(16525)));
        // After OK the same message node shows the gems' count of 2.
        Assert.True(host.Run(() => Count(message.FindChild(S(190632))) == "2", 5));
        host.Tap(message.FindChild(S(16525)));
        // Waits until the message is hidden and the gems are paid; 122 is the 2 gems added.
        Assert.True(host.Run(() => !message.IsVisible() && PlayerProgress.GetInstance().GetGems() == 122, 10));
        // The claim is sent as "turn_on_battle" with "myhiveid":2, the quest's id.
        Assert.Contains(host.Requests("turn_on_battle"), l => l.Contains("\"myhiveid\":2") && l.Contains("-> 200"));
        // 5000 + 500 = 5500.
        Assert.Equal(5500, PlayerProgress.GetInstance().GetGold());
    }

    // Q9: the world map's first chapter's stages (BattleJobTests.Stages: the dungeon panel in the mode the lobby
    // passes): a player who cleared its first stage sees them, the newest first, each with its number and energy; the
    // cleared stage's sweep, unpaid, opens the store on its product (billing unpaid); the second row's start sends that
    // stage to the server. Its purchase set (the test's seed), the sweep opens its picker of counts with their energy, no other button;
    // ten with tickets is refused (2 tickets), one with a ticket sweeps, twice: its reward shown until OK, the gold and
    // energy the player's; back hides the picker over the stages, the next shows the lobby.
    [Fact]
    public void Q9_AChapterTappedListsItsStagesAndStartingOneSendsIt()
    {
        // Key and value pairs for BattleJobTests.Seed that mark the chapter's first stage as
        // cleared.
        string[] cleared = { "clearedIndex", "{\"field6708:dg1\":1}", "clearedStages", "[\"1\"]" };
        using StartHost host = new StartHost(seedJson: BattleJobTests.Seed(cleared));
        // BattleJobTests.Stages opens the chapter from the lobby and returns the stage list's
        // rows.
        JObject rows = BattleJobTests.Stages(host);
        Assert.True(host.Run(() => rows.FindChild("Item_2").IsActiveAndVisible(), 10));
        // Newest first: Item_0 is 1-3 and Item_2 is 1-1.
        Assert.Equal(new[] { "1-3", "1-2", "1-1" }, Enumerable.Range(0, 3).Select(i => ((JDynamicText)rows.FindByPath("Item_" + i + "/number")).GetText()));
        Assert.Equal("Stage", ((JDynamicText)rows.FindByPath("Item_2/txt_dungeon")).GetText()); // the row's title over its number
        // The energy each row costs: 4 for 1-3, 3 for 1-2 and 1-1.
        Assert.Equal(new[] { "4", "3", "3" }, Enumerable.Range(0, 3).Select(i => ((JDynamicText)rows.FindByPath("Item_" + i + "/boton_superpower/text")).GetText()));
        // Three stages only; Item_3 stays hidden.
        Assert.False(rows.FindChild("Item_3").IsActiveAndVisible());
        JObject store = Lobby(160448), sweep = store.FindByPath("MainPanel/ItemList/UIScrollView/Panel/Item_2"), message = DFOverlay.GetInstance().FindChild(S(190538));
        // message is captured by reference, so after it is reassigned below this local function
        // reads the new host's popup.
        bool Message(StartHost h, string text) => h.Run(() => message.IsActiveAndVisible() && ((JDynamicText)message.FindByPath(S(190555))).GetText() == text, 10);
        // Item_2 is 1-1; with nothing bought, its sweep opens the store.
        host.Tap(rows.FindByPath("Item_2/boton_megahit")); // 1-1's sweep, unpaid
        Assert.True(host.Run(() => sweep.IsActiveAndVisible(), 10));
        // The store item at Item_2 shows its name and price.
        Assert.Equal(new[] { "Stage Sweep", "$1.99" }, new[] { 220543, 220589 }.Select(o => ((JDynamicText)sweep.FindChild(S(o))).GetText()));
        host.Tap(Lobby(135928));
        Assert.True(host.Run(() => !store.IsActiveAndVisible() && rows.FindChild("Item_1").IsActiveAndVisible(), 5));
        // Row 1 is 1-2, so the battle request carries "did":2.
        BattleJobTests.StartStage(host, 1);
        Assert.True(host.Run(() => host.Requests("calculateBattle").Any(l => l.Contains("\"did\":2") && l.Contains("-> 200")), 10));
        host.Dispose();
        using StartHost paid = new StartHost(seedJson: BattleJobTests.Seed(cleared.Concat(new[] { "purchases", "[\"" + S(111273) + "\"]" }).ToArray()));
        // rows is reassigned because the earlier nodes belong to the first host's scene.
        rows = BattleJobTests.Stages(paid);
        DFMiniPartyPanel picker = PlayerScenes.Lobby.GetMiniPartyPanel();
        message = DFOverlay.GetInstance().FindChild(S(190538));
        paid.Tap(rows.FindByPath("Item_2/boton_megahit"));
        // Waits for the ten-sweep button at 170024, which shows once the picker is open.
        Assert.True(paid.Run(() => picker.FindChild(S(170024)).IsActiveAndVisible(), 10));
        Assert.False(picker.FindByPath(S(169849)).IsActiveAndVisible()); // no other button
        Assert.Equal(new[] { "x9", "Choose how many times to sweep the stage.", "Sweep 10 times" }, new[] { Path(169787), Path(169814), Path(169957, 1927) }.Select(p => ((JDynamicText)picker.FindByPath(p)).GetText()));
        // The three options' labels, each read at child 169984 under its option.
        Assert.Equal(new[] { "x90", "x3", "x30" }, new[] { 169957, 169987, 170024 }.Select(o => ((JDynamicText)picker.FindByPath(Path(o, 169984))).GetText()));
        paid.Tap(picker.FindChild(S(170024))); // ten with tickets: the player has 2
        Assert.True(Message(paid, "Not enough tickets to sweep."));
        paid.Tap(message.FindChild(S(16525)));
        // Two rounds; avoidBattle index i - 1 checks the request sent in round i.
        for (int i = 1; i <= 2; i++) // one with a ticket, and again from the picker reopened after it
        {
            paid.Tap(picker.FindChild(S(169987)));
            Assert.True(Message(paid, "You received Gold x50."));
            // Each sweep sends "attackerDeckIdx":1 and "isRevenge":true.
            Assert.Contains("\"attackerDeckIdx\":1,\"isRevenge\":true,", paid.Requests("avoidBattle")[i - 1]);
            paid.Tap(message.FindChild(S(16525)));
            Assert.True(paid.Run(() => !message.IsVisible(), 5));
        }
        // Two sweeps of 50 gold each: 5000 + 2 × 50 = 5100.
        Assert.Equal(5100, PlayerProgress.GetInstance().GetGold());
        // Two sweeps of 1-1 at 3 energy each take a full 30 to 24.
        Assert.Equal("24/30", PlayerHost.LobbyLabel(161012, 161037)); // the account bar's energy
        paid.Tap(Lobby(135928));
        // The first back hides the picker and keeps the stages shown.
        Assert.True(paid.Run(() => rows.FindChild("Item_2").IsActiveAndVisible() && !picker.IsVisible(), 5));
        paid.Tap(Lobby(135928));
        // The second back closes the stages; the world map button is enabled again.
        Assert.True(paid.Run(() => !rows.FindChild("Item_0").IsActiveAndVisible() && ((DFButton2)Lobby(160262, 160285)).button_enabled_, 5));
        paid.Tap(picker.FindChild(S(169987))); // the hidden picker takes no tap
        // The wait is expected to time out with no third avoidBattle request.
        Assert.False(paid.Run(() => paid.Requests("avoidBattle").Length > 2, 2));
    }

    // Q10: the hub (the lobby's closeButton) and its special dungeon button: the server's day (unUpFortress) picks the
    // weekday's chapter, whose reward shows (the logo on that day's reward slot); fighting with the party sends the
    // chapter's stage; without the energy it is refused, and a second try is sent again (the party freed); back slides the picker off.
    // Back hides the dungeon, the next back the hub.
    [Fact]
    public void Q10_TheSpecialDungeonOfTheDayShowsItsRewardAndFightingSendsItsStage()
    {
        using StartHost host = new StartHost(seedJson: BattleJobTests.Seed("energy", "3", "nextClaim", "0"));
        DFLobbyMaster lobby = host.Lobby();
        // The hub, its special dungeon panel, and the clipper under it that holds the day's slots
        // and texts.
        JObject hub = lobby.FindChild(S(160314)), special = hub.FindChild("DFSpecialDungeonPanel"), clipper = special.FindChild(S(2090));
        host.Tap(Lobby(161818));
        // 161818 opens the hub; the wait ends when its Scroll shows.
        Assert.True(host.Run(() => hub.FindChild("Scroll").IsActiveAndVisible(), 10));
        Assert.Equal("Special Dungeon", ((JDynamicText)hub.FindByPath("Scroll/SpecialDungeonButton/ServiceButton/title")).GetText());
        host.Tap(hub.FindByPath("Scroll/SpecialDungeonButton"));
        Assert.True(host.Run(() => special.IsActiveAndVisible(), 10));
        host.Tap(Lobby(135928)); // back hides the dungeon, the next the hub; both opened again
        Assert.True(host.Run(() => !special.IsVisible() && hub.FindChild("Scroll").IsActiveAndVisible(), 5));
        host.Tap(Lobby(135928));
        Assert.True(host.Run(() => !hub.IsVisible(), 5));
        host.Tap(Lobby(161818));
        host.Tap(hub.FindByPath("Scroll/SpecialDungeonButton"));
        Assert.True(host.Run(() => special.IsActiveAndVisible(), 10));
        // DayOfWeek runs from 0 (Sunday) to 6 (Saturday), taken in UTC.
        int day = (int)System.DateTime.UtcNow.DayOfWeek;
        // The unUpFortress request carries "grade" as day + 1, from 1 to 7.
        Assert.Contains(host.Requests("unUpFortress"), l => l.Contains("\"grade\":" + (day + 1)));
        // The logo (227027) sits on that day's slot, the child named S(227002) plus the day
        // number: on a Wednesday, day 3, that is S(227002) + "3".
        Assert.Equal(clipper.FindChild(S(227002) + day).GetPosition(), clipper.FindChild(S(227027)).GetPosition());
        JDynamicText reward = (JDynamicText)clipper.FindChild(S(227087));
        JObject chosen = clipper.FindChild(S(227058));
        Assert.True(Icon(chosen) && chosen.FindChild(S(127677)).IsActiveAndVisible()); // the chapter's hero reward (id 2), its portrait
        // string_args_ holds the arguments filled into the reward text: the hero's name and the
        // gold.
        Assert.Equal(new[] { "Archer", "Gold x100" }, reward.string_args_); // the hero and the gold, to the reward text
        Assert.Equal("Today's reward: Archer", reward.GetText());
        // Five labels of the day's chapter, each read at its own offset.
        Assert.Equal(new[] { "1200", "150", "80", "10", "20" }, new[] { 227156, 227185, 227216, 227245, 227272 }.Select(o => ((JDynamicText)clipper.FindByPath(S(o))).GetText()));
        JObject start = lobby.GetMiniPartyPanel().FindByPath(S(169849)), message = DFOverlay.GetInstance().FindChild(S(190538)), packages = Lobby(161574);
        // Each round must send exactly one more calculateBattle request, so the refused try leaves
        // the party free for the next.
        for (int i = 1; i <= 2; i++) // 3 energy: refused, and the party free again for the next try
        {
            host.Tap(clipper.FindChild(S(227112)));
            Assert.True(host.Run(() => start.IsActiveAndVisible(), 10));
            host.Tap(start);
            // The length equals i, so each tap has sent its own battle request.
            Assert.True(host.Run(() => message.IsActiveAndVisible() && host.Requests("calculateBattle").Length == i, 10));
            Assert.Equal("Not enough energy to enter.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
            host.Tap(message.FindChild(S(16525)));
        }
        // The same panel that holds the start button looked up above.
        DFMiniPartyPanel picker = lobby.GetMiniPartyPanel(); // back slides the picker off below the lobby; the fight shows it again
        host.Tap(Lobby(135928));
        // The picker's top edge (centre y plus half its height) is at or below the lobby's bottom
        // edge, so the picker is fully below the lobby.
        Assert.True(host.Run(() => picker.transform.position.y + picker.GetScaledSize().y / 2 <= lobby.transform.position.y - lobby.GetScaledSize().y / 2, 5));
        host.Tap(clipper.FindChild(S(227112)));
        // The daily claim at 161306/161543 opens the package shop.
        host.Tap(Lobby(161306, 161543)); // the daily claim refills the energy; its package shop closed with back
        Assert.True(host.Run(() => packages.IsActiveAndVisible(), 10));
        host.Tap(Lobby(135928));
        Assert.True(host.Run(() => !packages.IsActiveAndVisible(), 5));
        host.Tap(start);
        // The stage id is 301 + day: on a Monday, day 1, "did":302.
        Assert.True(host.Run(() => host.Requests("calculateBattle").Any(l => l.Contains("\"did\":" + (301 + day)) && l.Contains("-> 200")), 10));
        // B1: the stage's board is set up with its wave's two monsters (data00) shown
        DFBoardMaster board = (DFBoardMaster)BattleJobTests.Master().FindChild(S(9311));
        Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 30));
        // Two active, visible monsters on the board.
        Assert.Equal(2, board.GetMonsters().Count(m => m.IsActive2() && m.IsActiveAndVisible()));
    }

    // Q7: the arena's reward button (the lobby's preview button opens the arena) shows the reward tiers popup: a row
    // per tier of the config's cash rewards (two), each tier's gems with their icon and count (and no other item), its price.
    [Fact]
    public void Q7_TheArenasRewardTiersShowEachTiersRewardsWithIconAndCount()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed());
        DFLobbyMaster lobby = host.Lobby();
        // The arena view and its tiers popup, with the popup's scroll panel as rows.
        JObject pvp = Lobby(160657), tiers = Lobby(160676), rows = tiers.FindByPath("item_pool/UIScrollView/Panel");
        host.Tap(Lobby(160262, 160636));
        Assert.True(host.Run(() => pvp.IsActiveAndVisible(), 10));
        host.Tap(pvp.FindByPath(S(136636) + "/" + S(201092)));
        Assert.True(host.Run(() => tiers.IsActiveAndVisible(), 10));
        // A row's visible reward items among slots 0 to 3.
        System.Func<int, JObject[]> counted = r => Enumerable.Range(0, 4).Select(i => rows.FindByPath("Item_" + r + "/reward_item_" + i))
            .Where(it => it.IsActiveAndVisible()).ToArray();
        // Each row's counts joined by commas: a single 60 for tier 0 and a single 200 for tier 1,
        // so each tier shows one item.
        Assert.Equal(new[] { "60", "200" }, new[] { 0, 1 }.Select(r => string.Join(",", counted(r).Select(Count))));
        // Every visible item in both rows shows its icon.
        Assert.True(counted(0).Concat(counted(1)).All(Icon));
        Assert.Equal("$4.99", ((JDynamicText)rows.FindByPath("Item_1/cost")).GetText());
        // Only two tiers; Item_2 is hidden.
        Assert.False(rows.FindChild("Item_2").IsActiveAndVisible());
    }

    // Q7's attendance popup: the trust NPC (shown once unlocked) called; its tap claims the day's attendance: the popup
    // lists the attendance table's days with their rewards, the day reached unmarked, and the day's reward is paid; its
    // OK closes it. Its call fits a claimed day too: tapped again the same day, it shows that day's popup again, nothing paid.
    [Fact]
    public void Q7_TheTrustNpcOpensTheAttendanceRewards()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed("unlocks", "[\"" + S(11724) + "\"]"));
        host.Lobby();
        // The NPC's path under the lobby, and the attendance popup on the overlay.
        JObject npc = Lobby(159871, 9300, 159921, 160211), popup = DFOverlay.GetInstance().FindChild(S(191321));
        Assert.True(host.Run(() => npc.IsActiveAndVisible(), 10));
        JDynamicText call = (JDynamicText)npc.FindByPath(S(122669) + "/" + S(122676));
        // Waits for the NPC's call text to be set.
        Assert.True(host.Run(() => call.GetText() == "Trust rewards: tap to see your days of attendance.", 5));
        host.Tap(npc);
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        // Tapping the NPC sends get_world_channel_highlight, answered 200.
        Assert.Contains(host.Requests("get_world_channel_highlight"), l => l.Contains("-> 200"));
        // Three days with rewards of 100, 5 and 300; the fourth slot is hidden.
        Assert.Equal(new[] { "100", "5", "300" }, Enumerable.Range(0, 3).Select(i => Count(popup.FindChild("Panel_RewardItem" + i))));
        Assert.False(popup.FindChild("Panel_RewardItem3").IsActiveAndVisible());
        Assert.True(popup.FindChild("Sprite_Check_01").IsActiveAndVisible());
        // The day's 100 gold is already paid: 5000 + 100.
        Assert.Equal(5100, PlayerProgress.GetInstance().GetGold());
        Assert.Equal("OK", ((JDynamicText)popup.FindByPath("Button_Ok/OldLabel_Dynamic")).GetText());
        host.Tap(popup.FindChild("Button_Ok"));
        // The popup is closed as soon as OK's tap returns.
        Assert.False(popup.IsActiveAndVisible());
        host.Tap(npc);
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        // The second request's reply ends with the key at 163793 set to 1.
        Assert.EndsWith("-> 200 {\"" + S(163793) + "\":1}", host.Requests("get_world_channel_highlight")[1]);
        // Gold unchanged, so nothing was paid the second time.
        Assert.Equal(5100, PlayerProgress.GetInstance().GetGold());
        host.Tap(popup.FindChild("Button_Ok"));
        Assert.False(popup.IsActiveAndVisible());
    }

    // Q2: entering the chapter's boss stage (1-3) plays its cut-scene (the scripts table's "cutscene3") before the board:
    // the title's word shows in the first cut-in, the unused word slots stay hidden, and the cut-in is gone when the
    // title is over.
    [Fact]
    public void Q2_EnteringTheBossStageShowsItsTitleCutIn()
    {
        using StartHost host = new StartHost(seedJson: BattleJobTests.Seed("clearedIndex", "{\"field6708:dg1\":1}"));
        // Row 0 is the newest stage, 1-3.
        BattleJobTests.StartStage(host, 0);
        DFDungeonMaster master = BattleJobTests.Master();
        JObject cutIn = master.GetCutScenes().FindChild("CutIn0");
        // The first word slot (95623 + "0") shows within 15 seconds.
        Assert.True(host.Run(() => cutIn.FindChild(S(95623) + "0").IsActiveAndVisible(), 15));
        Assert.False(cutIn.FindChild(S(95623) + "1").IsActiveAndVisible());
        // The board has not started while the cut-in is playing.
        Assert.False(((DFBoardMaster)master.FindChild(S(9311))).__nc3c2c3dcff3b4badbcd94162(false));
        // The word slot hides again within 10 seconds.
        Assert.True(host.Run(() => !cutIn.FindChild(S(95623) + "0").IsActiveAndVisible(), 10));
    }

    // Q1: entering stage 1-2 plays its story before the board (the scripts table's "cutscene2": the story script's lines
    // 0 and 1): each line shows in the dialogue's balloon, a tap goes on to the next, the dialogue closes after the last
    // and the board starts.
    [Fact]
    public void Q1_EnteringAStageWithAStoryShowsItsLinesTapByTap()
    {
        using StartHost host = new StartHost(seedJson: BattleJobTests.Seed("clearedIndex", "{\"field6708:dg1\":1}"));
        // Row 1 is stage 1-2.
        BattleJobTests.StartStage(host, 1);
        DFDungeonMaster master = BattleJobTests.Master();
        DFStoryConversation story = master.GetStoryConversation();
        JDynamicText line = (JDynamicText)story.FindByPath("DFStoryConversation_Label/" + S(13296));
        DFTextBaloon balloon = (DFTextBaloon)story.FindChild("DFStoryConversation_Label");
        DFBoardMaster board = (DFBoardMaster)master.FindChild(S(9311));
        // Waits until the first line is shown and the balloon has stopped playing it.
        Assert.True(host.Run(() => line.GetText() == "So this is the Slime Cave." && !balloon.IsPlaying(), 20));
        host.Tap(story);
        // After the tap the balloon shows the second line and stops playing it.
        Assert.True(host.Run(() => line.GetText() == "Slimes ahead! Draw a path." && !balloon.IsPlaying(), 10));
        // The board has not started while the story is still showing.
        Assert.False(board.__nc3c2c3dcff3b4badbcd94162(false));
        host.Tap(story);
        // The tap after the last line closes the dialogue.
        Assert.True(host.Run(() => !story.IsActiveAndVisible(), 10));
        // The board then starts, within 30 seconds.
        Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 30));
    }
}
