// The board jobs of a stage (B1-B3, L8 in JOBS.md), the program's way: the start into the lobby (StartHost), the world
// map's first stage entered (BattleJobTests.EnterStage), the board played by touches, the stand-in server answering.
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

public class DungeonJobTests
{
    static string S(int offset)
    {
        // Forwards to the same numbered name lookup that the other job tests use.
        return StartHost.S(offset);
    }

    // B1, B2: the chapter's list offers its first stage alone; a stage's start lists the player's friend as a helper (its
    // level and name, its last login); back closes the list and slides the party picker off below the lobby. The stage's
    // start asks the server for the run of the stage tapped (its id); the board is set up: the wave's monster shown with
    // its table's hit points, the party's three heroes on their start cells (column 0). A path dragged from the first hero
    // along its row and let go walks the hero to its end cell, and its hit lands on the monster. A path linking two heroes
    // shows the link badge while it is drawn, and both strike: the stage is won, and back in the lobby the chapter's list
    // offers the stages after it.
    [Fact]
    public void B1_B2_AStageEnteredSetsUpTheBoardAndAPathDraggedFromAHeroWalksItAndHits()
    {
        // In these seeds the first argument shows up as the monster's hit points: 300 here,
        // asserted below.
        using (StartHost host = new StartHost(seedJson: BattleJobTests.Seed(300, 1)))
        {
            JObject rows = BattleJobTests.Stages(host);
            // With nothing cleared, only the first row of the chapter's list exists.
            Assert.False(rows.FindChild("Item_1").IsActiveAndVisible()); // nothing cleared yet: 1-1 alone
            host.Tap(rows.FindByPath("Item_0/boton_superpower"));
            DFLobbyMaster lobby = PlayerScenes.Lobby;
            // helper is the level-and-name label of the first row in the helper list.
            JObject helpers = lobby.FindChild(S(109677)), helper = helpers.FindByPath("panel_partylist/UIScrollView/Panel/Item_0/" + S(872548));
            Assert.True(host.Run(() => helper.IsActiveAndVisible(), 10));
            Assert.Equal("Lv.4 Helper", ((JDynamicText)helper).GetText()); // the seed's friend and its level
            Assert.Equal("Last login", ((JDynamicText)helpers.FindByPath("panel_partylist/UIScrollView/Panel/Item_0/" + S(872650))).GetText());
            // The back button closes the helper list and moves the party picker away.
            host.Tap(lobby.FindChild(S(135928)));
            DFMiniPartyPanel picker = lobby.GetMiniPartyPanel();
            // The picker counts as gone once its top edge is at or below the lobby's bottom edge.
            // Positions are centres, so half of each scaled height is added or subtracted.
            Assert.True(host.Run(() => !helpers.FindChild("panel_minipartylist").IsActiveAndVisible() && picker.transform.position.y + picker.GetScaledSize().y / 2 <= lobby.transform.position.y - lobby.GetScaledSize().y / 2, 5));
            DFBoardMaster board = BattleJobTests.EnterStage(host);
            // Entering the stage sent exactly one calculateBattle request. Its body and status are
            // checked next.
            string start = Assert.Single(host.Requests("calculateBattle"));
            Assert.Contains("\"did\":1,", start);
            Assert.Contains(" -> 200 ", start);
            // Of the board's monsters, only one is active: the wave's monster.
            DFMonster monster = Assert.Single(board.GetMonsters(), m => m.IsActive2());
            Assert.True(monster.IsActiveAndVisible());
            Assert.Equal(300, monster.GetMonsterData().GetHp());
            DFBoardCharacter[] heroes = board.GetAliveCharacters();
            Assert.Equal(3, heroes.Length);
            DFBoard cells = board.GetBoard();
            // Hero i stands on column 0, row i, in the order GetAliveCharacters returns them.
            for (int i = 0; i < 3; i++) Assert.Equal(cells.GetTilePosition(new Vector2(0f, i)), Place(heroes[i]));
            BattleJobTests.Drag(board, BattleJobTests.Row(0));
            // The hit can land before the walk ends, so the drop in hit points is awaited first.
            Assert.True(host.Run(() => monster.GetMonsterData().GetHp() < 300, 10));
            // Row 0's end cell is column 4. The walking hero counts as arrived once it is within
            // one unit of it.
            Vector2 end = cells.GetTilePosition(new Vector2(4f, 0f));
            Assert.True(host.Run(() => Vector2.Distance(end, Place(heroes[0])) < 1f, 5));
            // The second hero has not moved: only the dragged hero walks.
            Assert.Equal(cells.GetTilePosition(new Vector2(0f, 1f)), Place(heroes[1]));
            // B2: the second hero's path carried on through the third's end cell links them: while held, the link badge shows;
            // let go, they strike
            Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
            host.Run(() => false, 4); // the stage's scripted event played out (it resets the turn it interrupts: B4)
            int before = monster.GetMonsterData().GetHp();
            // Cell centres are worked out as origin plus (cell + 0.5) times spacing. For example,
            // cell (2, 1) lies at origin.x + 2.5 × step.x, origin.y + 1.5 × step.y.
            Vector2 step = DFBoard.GetCellSpacing();
            Vector3 origin = cells.cachedTransform.position;
            // The path runs out along row 1 and back along row 2, with the pointer held down and
            // one frame ticked per cell.
            foreach (Vector2 cell in BattleJobTests.Row(1).Concat(BattleJobTests.Row(2).Reverse()))
            {
                Input.SetMouse(new Vector3(origin.x + (cell.x + 0.5f) * step.x, origin.y + (cell.y + 0.5f) * step.y, 0f), true);
                PlayerLoop.Tick(PlayerHost.FrameTime);
            }
            // While the pointer is still held, the board's link2 badge must be active.
            Assert.True(cells.cachedTransform.Find("link2").gameObject.activeInHierarchy);
            // Letting go at the centre of cell (0, 2), the third hero's start cell, ends the path
            // on that hero and links the two.
            Input.SetMouse(new Vector3(origin.x + 0.5f * step.x, origin.y + 2.5f * step.y, 0f), false);
            PlayerLoop.Tick(PlayerHost.FrameTime);
            Assert.True(host.Run(() => monster.GetMonsterData().GetHp() < before, 10)); // the linked heroes strike
            // B1: their strike beat the stage's one monster: its result closed, back in the lobby the chapter's list offers
            // the stages after it (the first cleared: 1-3, 1-2, 1-1, the newest first)
            JObject close = BattleJobTests.Master().FindByPath(S(102610) + "/" + S(109677) + "/" + S(113343));
            Assert.True(host.Run(() => close.IsActiveAndVisible(), 20));
            host.Tap(close);
            // Closing the result leads back to the lobby; up to 30 seconds are allowed.
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30));
            rows = BattleJobTests.Stages(host);
            Assert.True(host.Run(() => rows.FindChild("Item_2").IsActiveAndVisible(), 10));
            // The stage numbers of the first three rows, newest first.
            Assert.Equal(new[] { "1-3", "1-2", "1-1" }, Enumerable.Range(0, 3).Select(i => ((JDynamicText)rows.FindByPath("Item_" + i + "/number")).GetText()));
        }
    }

    // where a hero stands on the board
    static Vector2 Place(DFBoardCharacter hero)
    {
        // GetPosition's z and w hold the hero's place on the board, in the same units that
        // GetTilePosition returns.
        Vector4 p = hero.GetPosition();
        return new Vector2(p.z, p.w);
    }

    // B3, L8: the top bar shows the stage's title, its info and its counters at 0; the bottom bar's plates show the
    // party (the circles of three of five, its hit points full, no ring); a plate tapped
    // before its hero is charged does nothing. The monster's hits charge the first hero: its plate rings. Tapped then,
    // its skill hits the monster and spends the charge (the ring goes); tapped again, nothing hits.
    [Fact]
    public void B3_L8_TheBottomBarShowsThePartyAndAChargedHerosPlateTappedUsesItsSkillOnce()
    {
        // 100000 hit points keep the monster alive through the many rounds that charging the hero
        // can take.
        using (StartHost host = new StartHost(seedJson: BattleJobTests.Seed(100000, 1)))
        {
            DFBoardMaster board = BattleJobTests.EnterStage(host);
            TutorialTrack party = BattleJobTests.Party();
            DFMonster monster = Assert.Single(board.GetMonsters(), m => m.IsActive2());
            JObject bottom = BattleJobTests.Master().FindChild(S(102558));
            DFTop top = BattleJobTests.Master().GetTop();
            JDynamicText header = (JDynamicText)top.FindChild(S(242262));
            Assert.True(header.IsActiveAndVisible());
            Assert.Equal("Stage 1", header.GetText());
            Assert.Equal("Defeat every wave to clear the stage.", ((JDynamicText)top.FindChild(S(242283))).GetText());
            // The counter under the top bar starts at 0.
            Assert.Equal("0", ((JDynamicText)top.FindByPath(S(9248) + "/" + S(113238))).GetText());
            JObject[] plates = new[] { 13700, 13711, 13722, 13733, 13744 }.Select(n => bottom.FindChild(S(n))).ToArray();
            // Of the five plates, only the first three show their circle, one for each hero in the
            // party.
            Assert.Equal(new[] { true, true, true, false, false }, plates.Select(p => p.FindChild(S(13755)).IsActiveAndVisible()).ToArray());
            JObject plate = plates[0];
            JObject ring = plate.FindByPath(S(13755) + "/" + S(13766));
            JMeter hp = (JMeter)plate.FindChild(S(13826));
            // The meter starts at the value the party reports for its first hero.
            Assert.Equal(party.__ne422890f83df8359158dde7b(0), hp.GetCurrentValue());
            Assert.False(ring.IsVisible());
            host.Tap(plate);
            host.Run(() => false, 1);
            // The tap before charging did nothing: the monster's hit points are untouched after a
            // second of play.
            Assert.Equal(100000, monster.GetMonsterData().GetHp());
            // Runs at most 30 rounds, each with one drag per hero along its own row, and stops
            // once the ring shows. The monster's hits in reply are what charge the first hero.
            for (int round = 0; round < 30 && !ring.IsVisible(); round++)
            {
                for (int hero = 0; hero < 3; hero++)
                {
                    // Each drag waits first until the board is ready for input with a placeable
                    // tile.
                    Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
                    BattleJobTests.Drag(board, BattleJobTests.Row(hero));
                }
                // A round ends once the hero is charged or the board is ready again.
                Assert.True(host.Run(() => ring.IsVisible() || board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
            }
            // The skill tap needs both the ring showing and the board ready for input.
            Assert.True(host.Run(() => ring.IsActiveAndVisible() && board.__nc3c2c3dcff3b4badbcd94162(false), 20));
            int before = monster.GetMonsterData().GetHp();
            host.Tap(plate);
            Assert.True(host.Run(() => monster.GetMonsterData().GetHp() < before, 10));
            Assert.False(host.Logged("Error: knight")); // the knight's own skill, not the fallback for an unknown skill type
            // Using the skill spends the charge: the ring goes, and the board becomes ready again.
            Assert.True(host.Run(() => !ring.IsVisible() && board.__nc3c2c3dcff3b4badbcd94162(false), 20));
            int after = monster.GetMonsterData().GetHp();
            host.Tap(plate);
            host.Run(() => false, 2);
            // A tap without a charge leaves the hit points where the skill left them.
            Assert.Equal(after, monster.GetMonsterData().GetHp());
        }
    }

    // B4: stage 1's scripted event (z-datas/StoryMode3/huabiao01-.txt: ev1's time 20 is stage 1) plays on the board the
    // player was given: after its delay the heroes vanish (setCharacterVisible|false) and a second later show again.
    [Fact]
    public void B4_AStagesScriptedEventPlaysOnTheBoard()
    {
        using (StartHost host = new StartHost(seedJson: BattleJobTests.Seed()))
        {
            DFBoardCharacter hero = BattleJobTests.EnterStage(host).GetAliveCharacters()[0];
            // The heroes vanish within five seconds of entering the stage, then show again within
            // five more.
            Assert.True(host.Run(() => !hero.IsVisible(), 5));
            Assert.True(host.Run(() => hero.IsVisible(), 5));
        }
    }
}
