// One test a panel job (B6 tower, B10 world map, L4 VIP panel of JOBS.md), the program's way: the start into the
// lobby (StartHost), the panel opened by the lobby's own button, the stand-in game server answering from its seed.
using System.Linq;
using Core;
using Xunit;

public class PanelJobTests
{
    static string S(int offset)
    {
        return StartHost.S(offset);
    }

    // B6: the special battle hub (the lobby's closeButton) opens the tower with its tower button ("geo_4") on the floor
    // after the one reached; its challenge, confirmed in the mini party panel, asks the server for that floor's battle
    // and the board starts.
    [Fact]
    public void B6_TowerChallengeAsksForTheBattleOfTheNextFloor()
    {
        // The items entry for geo_4 is what the tower reads as the floor reached; with this seed
        // the assertions below expect the challenge to offer floor "2" and the battle request to
        // carry did 952.
        using (StartHost host = new StartHost(seedJson: BattleJobTests.Seed("items", "{\"geo_4\":0}")))
        {
            // host.Lobby() drives the start until the lobby is up and returns its master; every
            // lookup below is relative to it, so it must come first.
            DFLobbyMaster lobby = host.Lobby();
            // The hub and the tower are resolved once, before they are shown, so the waits below
            // can keep polling the same objects.
            JObject hub = lobby.FindChild(S(160314));
            DFTower tower = (DFTower)hub.FindChild("DFTemporalTower");
            // Each Run polls its condition until it holds or its limit runs out and returns
            // whether it held, so the Assert.True fails only if the panel never appears.
            host.Tap(lobby.FindByPath(S(161818)));
            Assert.True(host.Run(() => hub.FindChild("Scroll").IsActiveAndVisible(), 5));
            host.Tap(hub.FindByPath("Scroll/ScuderyButton"));
            Assert.True(host.Run(() => tower.IsActiveAndVisible(), 10));
            // string_args_ holds the arguments the dynamic text formats; its single argument is
            // the floor the challenge targets, one past the floor reached.
            Assert.Equal(new[] { "2" }, ((JDynamicText)tower.FindChild("Challenge Text")).string_args_); // floor 1 reached
            host.Tap(tower.FindChild("Challenge Button"));
            // The challenge does not ask for the battle by itself; the request goes out only after
            // the party is confirmed in the lobby's mini party panel.
            DFMiniPartyPanel picker = lobby.GetMiniPartyPanel();
            Assert.True(host.Run(() => picker.IsActiveAndVisible(), 5));
            host.Tap(picker.FindChild(S(169735)));
            // The battle is requested asynchronously, so the test polls the logged calculateBattle
            // requests rather than reading them right after the tap.
            Assert.True(host.Run(() => host.Requests("calculateBattle").Any(), 15));
            Assert.Contains("\"did\":952", host.Requests("calculateBattle")[0]); // geo_4's second floor
            // The board belongs to the battle master, not the lobby; the test waits for its
            // __nc3c2c3dcff3b4badbcd94162(false) to return true.
            DFBoardMaster board = (DFBoardMaster)BattleJobTests.Master().FindChild(S(9311));
            Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 30));
        }
    }

    // B10: the lobby's battle button shows the world map with the NPCs open to the player (the first ten shown, the first always enabled and captioned with its chapter, the next once the one before is
    // cleared: here chapter 1's last stage, won first by a player with 1-1 and 1-2 cleared); a tapped NPC hands its
    // chapter over: the dungeon panel opens on its first stage, and one back closes it. Its mode buttons read their modes; chapter 1's second mode (B1) is
    // refused with its text until its first is cleared, then opens on its first stage, which starts (stage 4). That run
    // left, chapter 2's Solo (its Boss stage cleared) lists its Boss stage with its solo hero (data25: the mage) at twice
    // its energy; its sweep with a ticket takes the day's last clear (one a day here), whose message OK closes, leaving the row's
    // reset, which (the player's free reset, for gems) brings its start back, charged that. The shipped seed's player, its saved party presets, its monsters of 1 hit point.
    [Fact]
    public void B10_WorldMapShowsTheOpenNpcsAndATappedOneOpensItsChapter()
    {
        // Each key/value pair sets one field of the seed: chapter 1's cleared index, field102226
        // among the bs entries, stage 10 already cleared, one daily clear and one purchase. The
        // dailyClears of 1 is why a single sweep below uses up the day.
        using (StartHost host = new StartHost(seedJson: BattleJobTests.Seed(1, 1, "clearedIndex", "{\"field6708:dg1\":2}", "bs", "[\"field102226\"]", "clearedStages", "[\"10\"]", "dailyClears", "1", "purchases", "[\"" + S(111273) + "\"]")))
        {
            DFLobbyMaster lobby = host.Lobby();
            // The message is the overlay's shared message box, resolved once and reused for every
            // notice in this test.
            JObject modes = lobby.FindChild(S(109677)).FindByPath("panel_included_top/panel_cutter_bot"), message = DFOverlay.GetInstance().FindChild(S(190538));
            BattleJobTests.Stages(host);
            // The button names do not follow their modes: boton_amazonas reads Normal,
            // boton_normal reads Hard and boton_solomedio reads Solo. So every later tap on
            // boton_normal presses Hard.
            Assert.Equal(new[] { "Normal", "Hard", "Boss", "Solo" }, new[] { "boton_amazonas", "boton_normal", "boton_dificil", "boton_solomedio" }.Select(b => ((JDynamicText)modes.FindByPath(b + "/text")).GetText()));
            // boton_normal is Hard, per the mapping above; chapter 1's Normal stages are not all
            // cleared yet, so the refusal text is expected.
            host.Tap(modes.FindChild("boton_normal")); // the second mode before the first is cleared
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
            Assert.Equal("Clear this chapter's Normal stages first.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
            // The refusal is dismissed before the stage starts, so the following taps reach the
            // stage list.
            host.Tap(message.FindChild(S(16525)));
            BattleJobTests.StartStage(host, 0); // chapter 1's last stage, 1-3: its story tapped on, a hit a monster (1 hit point)
            DFBoardMaster board = (DFBoardMaster)BattleJobTests.Master().FindChild(S(9311));
            // At most 8 tries of up to 3 seconds each; after each failed try a shown story
            // conversation is tapped on, so dialogue before the board cannot stall the wait. The
            // loop ends as soon as the board is ready and has a placeable tile.
            for (int i = 0; i < 8 && !host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 3); i++)
                if (BattleJobTests.Master().GetStoryConversation().IsActiveAndVisible()) host.Tap(BattleJobTests.Master().GetStoryConversation());
            // The result screen's close button is resolved before the fight, so the loop and the
            // wait below can poll it.
            JObject close = BattleJobTests.Master().FindByPath(S(102610) + "/" + S(109677) + "/" + S(113343));
            // Every monster has 1 hit point, so one drag per monster wins: two in the first wave
            // and one in the second, three rows in all.
            for (int row = 0; row < 3; row++) // the first wave's two, the second's one; then the result
            {
                Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
                BattleJobTests.Drag(board, BattleJobTests.Row(row));
                // The result is ignored on purpose; this is only a pause of up to 3 seconds for
                // each hit to resolve, because close shows only after the last hit.
                host.Run(() => close.IsActiveAndVisible(), 3); // its hit landed
            }
            Assert.True(host.Run(() => close.IsActiveAndVisible(), 20));
            host.Tap(close);
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30));
            // The lobby's battle button opens the world map; its NPC buttons are read below.
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160285)));
            JObject npcs = PlayerScenes.Game.GetWorldMap().FindByPath(S(15561) + "/" + S(251360));
            // npc(i) appends the index to the shared name prefix, so npc(10) is the eleventh
            // button.
            System.Func<int, DFButton2> npc = i => (DFButton2)npcs.FindChild(S(251403) + i);
            Assert.True(host.Run(() => npc(0).IsActiveAndVisible(), 10));
            // Exactly ten NPCs are shown: index 9 is visible and index 10 is not.
            Assert.True(npc(9).IsActiveAndVisible() && !npc(10).IsActiveAndVisible());
            Assert.True(npc(1).button_enabled_ && !npc(2).button_enabled_); // the second chapter open, the third not yet
            Assert.Equal(new[] { "Chapter 1", "Chapter 2" }, new[] { 0, 1 }.Select(i => ((JDynamicText)npc(i).FindChild(S(9791))).GetText()));
            host.Tap(npc(1));
            // The stage rows are the scroll view's children, named Item_0, Item_1 and so on in
            // list order.
            JObject rows = lobby.FindChild(S(109677)).FindByPath("panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel");
            Assert.True(host.Run(() => rows.FindChild("Item_0").IsActiveAndVisible(), 10));
            Assert.Equal("2-1", ((JDynamicText)rows.FindByPath("Item_0/number")).GetText()); // field102226's first stage
            // Once the chapter's rows show, the world map is no longer visible.
            Assert.False(PlayerScenes.Game.GetWorldMap().IsVisible());
            host.Tap(lobby.FindChild(S(135928))); // one back: the lobby, its battle button free
            // Both must hold before the next tap: the rows are gone and the battle button is
            // enabled again, otherwise that tap could be dropped.
            Assert.True(host.Run(() => !rows.FindChild("Item_0").IsActiveAndVisible() && ((DFButton2)lobby.FindByPath(S(160262) + "/" + S(160285))).button_enabled_, 5));
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160285))); // chapter 1 again: in its first mode (1-3 first) while its second has no clear
            Assert.True(host.Run(() => npc(0).IsActiveAndVisible(), 10));
            host.Tap(npc(0));
            // Item_2 visible means chapter 1's first mode lists at least three stages.
            Assert.True(host.Run(() => rows.FindChild("Item_2").IsActiveAndVisible(), 10));
            host.Tap(modes.FindChild("boton_normal")); // its second mode: its first stage alone, started
            // Hard lists only its first stage here, so Item_1 disappears while Item_0 becomes 1-1.
            Assert.True(host.Run(() => !rows.FindChild("Item_1").IsActiveAndVisible(), 5));
            Assert.Equal("1-1", ((JDynamicText)rows.FindByPath("Item_0/number")).GetText());
            BattleJobTests.StartStage(host, 0);
            // This is the second calculateBattle of the test; the trailing comma in "\"did\":4,"
            // keeps a did of 40 or 41 from matching.
            Assert.True(host.Run(() => host.Requests("calculateBattle").Length == 2, 15));
            Assert.Contains("\"did\":4,", host.Requests("calculateBattle")[1]);
            Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 30));
            // The main button leaves the battle; the overlay's leave dialog must then be confirmed
            // before the lobby returns.
            host.Tap(BattleJobTests.Master().GetTop().GetMainButton()); // left: the lobby, 21 energy of 30 (1-3 4, 1-1 of Hard 5)
            JObject leave = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(host.Run(() => leave.IsActiveAndVisible(), 5));
            host.Tap(leave.FindChild(S(190485)));
            Assert.True(host.Run(() => PlayerHost.InLobby() && !leave.IsActiveAndVisible(), 30));
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160285)));
            Assert.True(host.Run(() => npc(1).IsActiveAndVisible(), 10));
            host.Tap(npc(1));
            Assert.True(host.Run(() => rows.FindChild("Item_0").IsActiveAndVisible(), 10));
            // The Solo row shows stage 10 costing its 5 energy twice, 10, in boton_superpower's
            // text, and one hero icon.
            host.Tap(modes.FindChild("boton_solomedio")); // 2-1 of Boss (stage 10) at 5 x 2, one hero's icon
            Assert.True(host.Run(() => ((JDynamicText)rows.FindByPath("Item_0/boton_superpower/text")).GetText() == "10", 5));
            // One hero icon: anillo_0 is shown and anillo_1 is not.
            Assert.True(rows.FindByPath("Item_0/anillo_0").IsActiveAndVisible() && !rows.FindByPath("Item_0/anillo_1").IsActiveAndVisible());
            JObject picker = lobby.GetMiniPartyPanel(), confirm = DFOverlay.GetInstance().FindChild(S(190462));
            // boton_megahit opens the sweep choice in the mini party panel; the child tapped next
            // is the ticket option.
            host.Tap(rows.FindByPath("Item_0/boton_megahit"));
            Assert.True(host.Run(() => picker.FindChild(S(169987)).IsActiveAndVisible(), 10));
            host.Tap(picker.FindChild(S(169987))); // once with a ticket: its reward, then the last clear's message
            // The two messages come in this order; each is dismissed before the next is awaited.
            foreach (string text in new[] { "You received Gold x110.", "No Solo clears left today for this stage." })
            {
                Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
                Assert.Equal(text, ((JDynamicText)message.FindByPath(S(190555))).GetText());
                host.Tap(message.FindChild(S(16525)));
            }
            // With the day's clears used up, the row swaps its start button (boton_superpower) for
            // the reset button (boton_help).
            Assert.True(host.Run(() => !message.IsVisible() && rows.FindByPath("Item_0/boton_help").IsActiveAndVisible() && !rows.FindByPath("Item_0/boton_superpower").IsVisible(), 5));
            // The gem count is captured before the reset, so the charge is checked as a
            // difference: gems - 10.
            int gems = PlayerProgress.GetInstance().GetGems();
            host.Tap(rows.FindByPath("Item_0/boton_help"));
            Assert.True(host.Run(() => confirm.IsActiveAndVisible() && ((JDynamicText)confirm.FindByPath(S(190515) + "/" + S(15582))).GetText() == "Reset this stage's clears for 10 gems?", 5));
            host.Tap(confirm.FindChild(S(190485)));
            Assert.True(host.Run(() => message.IsActiveAndVisible() && ((JDynamicText)message.FindByPath(S(190555))).GetText() == "The stage's clears are reset.", 10));
            host.Tap(message.FindChild(S(16525)));
            // After the reset the start button is back and exactly 10 gems are gone.
            Assert.True(host.Run(() => !message.IsVisible() && rows.FindByPath("Item_0/boton_superpower").IsActiveAndVisible() && PlayerProgress.GetInstance().GetGems() == gems - 10, 5));
            BattleJobTests.StartStage(host, 0);
            // This third battle is Solo stage 10; the lobby's energy label must read "1/30" after
            // it starts.
            Assert.True(host.Run(() => host.Requests("calculateBattle").Length == 3 && PlayerHost.LobbyLabel(161012, 161037) == "1/30", 15));
            // did 10 is the Boss stage listed under Solo; the comma again rules out longer
            // numbers.
            Assert.Contains("\"did\":10,", host.Requests("calculateBattle")[2]);
        }
    }

    // L4: the store's last tab opens the VIP panel on the player's level, its condition and the points the next one needs; an
    // achieved level's reward slot (dark, its count shown), confirmed, is asked of the server (loginAppEvent) and its reward shows. The
    // VIP panel covers the store's tabs; back closes it, then the store.
    [Fact]
    public void L4_VipPanelShowsTheLevelAndUnlocksAnAchievedReward()
    {
        // masteryExp 150 leaves the 150 points shown below (300 - 150), and the reward map keys
        // the silver slot by the mastery prefix plus "silver" with a count of 1.
        string seed = BattleJobTests.Seed("level", "1", "masteryExp", "150", "masteryRewards", "{\"" + S(174309) + "silver\":1}");
        using (StartHost host = new StartHost(seedJson: seed))
        {
            DFLobbyMaster lobby = host.Lobby();
            // The store and the VIP panel are resolved up front; the VIP panel comes from the
            // lobby, not from the store.
            JObject store = lobby.FindChild(S(160448)), vip = lobby.GetVipPanel();
            JObject confirm = DFOverlay.GetInstance().FindChild(S(190462)), message = DFOverlay.GetInstance().FindChild(S(190538));
            host.Tap(lobby.FindByPath(S(135911) + "/" + S(160911)));
            Assert.True(host.Run(() => store.IsActiveAndVisible(), 10));
            // SubMenu3_btn is the store's last tab, the one that opens the VIP panel.
            host.Tap(store.FindByPath("MainPanel/SubMenu3_btn"));
            Assert.True(host.Run(() => vip.IsActiveAndVisible(), 5));
            Assert.Equal(new[] { "2" }, ((JDynamicText)vip.FindChild("LEVELINFO_TEXT")).string_args_);
            JDynamicText condition = (JDynamicText)vip.FindChild("NEXTLEVEL_CONDITION_TEXT"); // the level's unlock (data23)
            Assert.Equal("1. Gold x100, ", condition.GetText());
            // The right arrow moves the condition text to the next level; on the last level the
            // arrow hides.
            host.Tap(vip.FindChild("RIGHTARROW")); // the last level's, with no arrow further
            Assert.Equal("1. Gems x5, ", condition.GetText());
            Assert.False(vip.FindChild("RIGHTARROW").IsActiveAndVisible());
            Assert.Equal(new[] { "2", "150" }, ((JDynamicText)vip.FindChild("REWARD_PERCENT_TEXT")).string_args_); // 300 - 150
            // A black main sprite is how an achieved slot is drawn dark.
            Assert.Equal(UnityEngine.Color.black, ((JSprite)vip.FindByPath("REWARDITEM1/mainSprite")).GetColor());
            JObject count = vip.FindByPath("REWARDITEM1/" + S(212286)); // the slot's reward (its key the mastery prefix and level) counted
            Assert.True(count.IsActiveAndVisible() && count.GetComponent<tk2dTextMesh>().text == "1");
            // The bronze slot shows no count; it is not achieved.
            Assert.False(vip.FindByPath("REWARDITEM0/" + S(212286)).IsActiveAndVisible());
            Assert.True(vip.FindChild("NEXTLEVEL_ANYTIME").IsActiveAndVisible()); // no VIP time runs: its label, no timer
            Assert.Equal("No time limit: reach the next level any time.", ((JDynamicText)vip.FindChild("NEXTLEVEL_ANYTIME")).GetText());
            host.Tap(vip.FindChild("REWARDITEM1")); // silver: achieved once
            Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
            Assert.Equal("Claim the Silver reward?", ((JDynamicText)confirm.FindByPath(S(190515) + "/" + S(15582))).GetText());
            host.Tap(confirm.FindChild(S(190485)));
            // Both must hold: the loginAppEvent request has been logged and the result message is
            // up.
            Assert.True(host.Run(() => host.Requests("loginAppEvent").Any() && message.IsActiveAndVisible(), 15));
            // Single also proves that confirming sent exactly one request.
            Assert.Contains("\"userkey\":\"silver\"", host.Requests("loginAppEvent").Single());
            Assert.Equal("You received the Silver reward.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
            // The claim takes the silver count in the player's mastery list from 1 to 0.
            Assert.Equal(0, PlayerProgress.GetInstance().GetMasteryLevelAchivementList()[S(174309) + "silver"]);
            Assert.Equal(125, PlayerProgress.GetInstance().GetGems()); // the level's reward: 5 gems
            host.Tap(message.FindChild(S(16525)));
            // Bronze is refused on the client: the message shows at once and no second request
            // goes out, as the next assert checks.
            host.Tap(vip.FindChild("REWARDITEM0")); // bronze: not achieved, refused
            Assert.Equal("There is no reward of this level left to claim.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
            Assert.Single(host.Requests("loginAppEvent"));
            host.Tap(message.FindChild(S(16525)));
            // This tap lands on the tab under the VIP panel; the panel takes it, so nothing opens
            // a second time.
            host.Tap(store.FindByPath("MainPanel/SubMenu3_btn")); // under the VIP panel: taken by it, nothing opened again
            // Back twice: the first closes only the VIP panel, the second closes the store.
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !vip.IsActiveAndVisible() && store.IsActiveAndVisible(), 5));
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !store.IsActiveAndVisible(), 5));
        }
    }
}
