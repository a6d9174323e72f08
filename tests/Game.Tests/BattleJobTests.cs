// One test a battle job (D1-D5 in JOBS.md), the program's way: the start into the lobby (StartHost), a stage entered
// from the lobby's battle button, the board played by touches, the stand-in game server answering from its seed.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Core;
using UnityEngine;
using Xunit;

public class BattleJobTests
{
    static string S(int offset)
    {
        return StartHost.S(offset);
    }

    // the seed player with its party presets (its three heroes in the first), and keys of its own
    internal static string Seed(params string[] keyValues)
    {
        return StartHost.Seed(new[] { "parties", "[[1,2,3],[1],[1]]" }.Concat(keyValues).ToArray());
    }

    // the seed with its monsters' table (data02, which the device downloads from the server), every monster with these
    // hit points and attack
    internal static string Seed(int hp, int attack, params string[] keyValues)
    {
        JsonArray rows = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(Resources.Root, "data02.json")));
        foreach (JsonNode row in rows)
        {
            row["baseMax"] = hp;
            row["attack"] = attack;
        }
        JsonObject seed = (JsonObject)JsonNode.Parse(Seed(keyValues));
        seed["tables"] = new JsonObject { ["data02"] = rows };
        return seed.ToJsonString();
    }

    internal static DFDungeonMaster Master()
    {
        return (DFDungeonMaster)PlayerScenes.Game.FindChild(S(93928));
    }

    internal static TutorialTrack Party()
    {
        return PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb();
    }

    // From the lobby into the first stage of the world map's first chapter: the battle button, the chapter's NPC, the
    // stage's start button and the helper list closed (no helper): calculateBattle and avoidBattle answered, the
    // board's first turn.
    // The world map's first chapter's stage list (the lobby's, shown again back from a run).
    internal static JObject Stages(StartHost host)
    {
        DFLobbyMaster lobby = PlayerHost.InLobby() ? PlayerScenes.Lobby : host.Lobby();
        JObject rows = lobby.FindChild(S(109677)).FindByPath("panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel");
        if (!host.Run(() => rows.FindChild("Item_0").IsActiveAndVisible(), 1))
        {
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160285)));
            JObject npc = PlayerScenes.Game.GetWorldMap().FindByPath(S(15561) + "/" + S(251360) + "/" + S(251403) + "0");
            Assert.True(host.Run(() => npc.IsActiveAndVisible(), 10));
            host.Tap(npc);
            Assert.True(host.Run(() => rows.FindChild("Item_0").IsActiveAndVisible(), 10));
        }
        return rows;
    }

    // The stage of a row of the list started (the helper list closed: no helper).
    internal static void StartStage(StartHost host, int row)
    {
        host.Tap(Stages(host).FindByPath("Item_" + row + "/boton_superpower"));
        JObject helpers = PlayerScenes.Lobby.FindChild(S(109677)).FindChild("panel_minipartylist");
        Assert.True(host.Run(() => helpers.IsActiveAndVisible(), 10));
        host.Tap(helpers.FindChild("boton_close"));
    }

    internal static DFBoardMaster EnterStage(StartHost host)
    {
        StartStage(host, 0);
        DFBoardMaster board = (DFBoardMaster)Master().FindChild(S(9311));
        Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 30));
        return board;
    }

    // A hero's path as the player draws it on the board: pressed on the first cell (the hero's), dragged through the
    // others, let go on the last (the board maps the pointer to its cells from its own position and cell size).
    internal static void Drag(DFBoardMaster board, params Vector2[] cells)
    {
        Vector2 step = DFBoard.GetCellSpacing();
        Vector3 origin = board.GetBoard().cachedTransform.position;
        Vector3 at = origin;
        foreach (Vector2 cell in cells)
        {
            at = new Vector3(origin.x + (cell.x + 0.5f) * step.x, origin.y + (cell.y + 0.5f) * step.y, 0f);
            Input.SetMouse(at, true);
            PlayerLoop.Tick(PlayerHost.FrameTime);
        }
        Input.SetMouse(at, false);
        PlayerLoop.Tick(PlayerHost.FrameTime);
    }

    // the row of cells from a hero's start cell (column 0) to its end cell (column 4)
    internal static Vector2[] Row(int y)
    {
        return Enumerable.Range(0, 5).Select(x => new Vector2(x, y)).ToArray();
    }

    // the damage numbers the hit manager shows now, each as the count of its digits shown
    static int[] Numbers(DFBoardMaster board)
    {
        JObject hits = board.FindByPath(S(9287) + "/" + S(9322) + "/" + S(9348));
        return Enumerable.Range(0, 8).Select(n => hits.FindChild(S(152834) + n)).Where(n => n.IsActiveAndVisible())
            .Select(n => Enumerable.Range(0, 6).Count(d => n.FindChild(S(96105) + d).IsVisible())).ToArray();
    }

    // D1: the active preset's heroes (two of the three) take the board; each hero's path strikes the wave's monster
    // (its HP drops by the hero's hit, a damage number with the hit's digits shows); once every hero acted the monster
    // strikes back (the first hero's HP drops by the monster's attack, its plate's meter follows) and the board is the
    // player's again.
    [Fact]
    public void D1_EachHerosPathStrikesTheMonsterWithADamageNumberThenTheMonstersHitLandsOnTheParty()
    {
        using (StartHost host = new StartHost(seedJson: Seed(1000, 30, "parties", "[[3,1],[1],[1]]")))
        {
            DFBoardMaster board = EnterStage(host);
            DFMonster monster = board.GetMonsters().First(m => m.IsActive2());
            int heroes = board.GetAliveCharacters().Length;
            Assert.Equal(new[] { 3, 1 }, Party().__n3dae53a9e8006ebb10e79532().Select(h => h.getId()).ToArray());
            Assert.Equal(2, heroes);
            int full = (int)Party().__n843c31b0edd6b40adaecd13c(0);
            int attacks = 0;
            for (int row = 0; row < heroes && !monster.IsReady(); row++)
            {
                int before = monster.GetMonsterData().GetHp();
                Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
                Drag(board, Row(row));
                Assert.True(host.Run(() => monster.GetMonsterData().GetHp() < before, 10));
                int hit = before - monster.GetMonsterData().GetHp();
                attacks += hit / Row(row).Length;
                Assert.Contains(hit.ToString().Length, Numbers(board));
                Assert.DoesNotContain(1, Numbers(board)); // one hit shows no combo count (the hits here have more digits)
            }
            Assert.True(host.Run(() => Party().__n843c31b0edd6b40adaecd13c(0) < full, 20));
            host.Run(() => false, 0.2);
            Assert.All(board.GetAliveCharacters(), c => Assert.Equal(Vector2.zero, c.GetBodySprite().offset3)); // the hit's shake over
            int attack = Mathf.Max(1, monster.GetMonsterData().GetConfig().GetAttack());
            Assert.Equal(full - attack, (int)Party().__n843c31b0edd6b40adaecd13c(0));
            DFPartyHPMeter plate = (DFPartyHPMeter)Master().FindByPath(S(102558) + "/" + S(13700) + "/" + S(13826));
            Assert.True(host.Run(() => System.Math.Abs(plate.GetCurrentValue() - (full - attack)) < 0.01f, 5));
            Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
            // the perfect round: a path from the first hero through the second's cell links every living hero, their hits land
            // as one (every hero's attack, by its skill, for each damage kind) and the monster's turn follows
            int hp = monster.GetMonsterData().GetHp();
            Drag(board, Row(0).Concat(Row(1).Reverse()).ToArray());
            Assert.True(host.Run(() => monster.GetMonsterData().GetHp() < hp, 20));
            Assert.True(hp - monster.GetMonsterData().GetHp() >= attacks);
            Assert.Contains((hp - monster.GetMonsterData().GetHp()).ToString().Length, Numbers(board));
            Assert.True(host.Run(() => Party().__n843c31b0edd6b40adaecd13c(0) < full - attack, 20));
        }
    }

    // the body sent and the answer of the server's n-th request of an action ("action body -> status answer")
    static JsonObject Sent(StartHost host, string action, int n)
    {
        string line = host.Requests(action)[n];
        return (JsonObject)JsonNode.Parse(line.Substring(action.Length + 1, line.IndexOf(" -> ") - action.Length - 1));
    }

    static JsonObject Answer(StartHost host, string action, int n)
    {
        string line = host.Requests(action)[n];
        return (JsonObject)JsonNode.Parse(line.Substring(line.IndexOf(" -> ") + 8));
    }

    static bool Shown(JObject o)
    {
        return o != null && o.IsActiveAndVisible();
    }

    // D2: the stage's one monster beaten by the first path clears the stage: the result panel shows its title, the
    // run's score, time and experience (the server's answer to the stage's start), the party's heroes with their
    // experience and levels (the knight's reaching Lv.4), no reward item (the energy left is none) and the next button;
    // next reports the clear (its reward comes, its exp the heroes') and asks the server for the chapter's next stage (its
    // id, not its energy); that stage cleared too (the knight stays Lv.4), the back key on its result leaves with its
    // reward, and the team panel's knight is Lv.4.
    [Fact]
    public void D2_AClearedStageShowsItsResultAndNextAsksForTheNextStage()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(Seed(10, 1));
        JsonNode chapters = JsonNode.Parse(File.ReadAllText(Path.Combine(Resources.Root, "data00.json")));
        ((JsonArray)chapters[0]["stages"]["dg1"][0]["rewards"]).Add(JsonNode.Parse("{\"gems\":2,\"exp\":30}")); // the first stage gives gems and exp too
        ((JsonArray)chapters[0]["stages"]["dg1"][1]["rewards"]).Add(JsonNode.Parse("{\"exp\":30}"));
        seed["tables"]["data00"] = chapters;
        seed["players"][0]["heroes"][0]["ec"] = 585; // the knight (Lv.3) 15 short of Lv.4
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFBoardMaster board = EnterStage(host);
            Drag(board, Row(0));
            DFDungeonResultPanel result = (DFDungeonResultPanel)Master().FindChild(S(102610));
            JObject content = result.FindChild(S(109677));
            Assert.True(host.Run(() => Shown(result) && Shown(content.FindChild(S(113424))), 20));
            JsonObject run = Answer(host, "calculateBattle", 0);
            // the score is the run's gold (the player's own gold stays: checked at the end)
            Assert.Equal(run[S(9248)].ToString(), ((JDynamicText)content.FindByPath(S(9248) + "/" + S(113238))).GetText());
            Assert.Equal("2", ((JDynamicText)content.FindByPath(S(99716) + "/" + S(113257))).GetText()); // the run's gems
            Assert.Equal("Stage Clear!", ((JDynamicText)result.FindByPath(S(2077) + "/" + S(9791))).GetText());
            Assert.Equal("EXP +" + run[S(101950)], ((JDynamicText)content.FindByPath(S(101950) + "/" + S(113221))).GetText());
            JObject heroes = content.FindChild(S(113178));
            Assert.Equal(Party().__n3dae53a9e8006ebb10e79532().Length, Enumerable.Range(0, 5).Count(i => Shown(heroes.FindChild(S(3186) + i))));
            Assert.Equal("EXP +8%", ((JDynamicText)heroes.FindChild(S(101950) + 0)).GetText()); // the knight's 585 + 30: Lv.3's last 5% and 15 of Lv.4's 400
            TutorialStep[] party = Party().__n3dae53a9e8006ebb10e79532();
            Assert.Equal(new[] { "Level up! Lv.4", "Lv.2", "Lv.2" }, party.Select((h, i) => ((JDynamicText)heroes.FindChild(S(2143) + i)).GetText())); // the knight's 615 reach Lv.4
            // no reward item: the gold and gems have their labels, and the energy left is no reward
            Assert.Equal(0, Enumerable.Range(0, 5).Count(i => Shown(content.FindByPath(S(113159) + "/" + S(9237) + i))));
            int gold = PlayerProgress.mbt().GetGold();
            host.Tap(content.FindChild(S(113424)));
            Assert.True(host.Run(() => host.Requests("calculateBattle").Length == 2, 20));
            // the next row of the chapter's normal stages (the world map's first chapter, data00)
            JsonArray stages = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(Resources.Root, "data00.json")))[0]["stages"]["dg1"];
            int played = (int)Sent(host, "calculateBattle", 0)["did"];
            int index = stages.ToList().FindIndex(r => (int)r["id"] == played);
            Assert.Equal((int)stages[index + 1]["id"], (int)Sent(host, "calculateBattle", 1)["did"]);
            // the clear that next took was reported first: its reward came
            Assert.Equal(gold + (int)stages[index]["rewards"][0]["gold"], PlayerProgress.mbt().GetGold());
            // the next stage (its story told tap by tap) has two waves: the first's two monsters beaten, the second's come
            for (int i = 0; i < 8 && !host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 3); i++)
                if (Shown(Master().GetStoryConversation())) host.Tap(Master().GetStoryConversation());
            StepTrigger[] first = board.GetMonsters().Where(m => m.IsActive2()).Select(m => m.GetMonsterData()).ToArray();
            Assert.Equal(2, first.Length);
            for (int row = 0; row < 4; row++)
            {
                if (row == 2) // the first wave beaten, the second's come; then it too: the next stage's result
                {
                    Assert.True(host.Run(() => board.GetMonsters().Count(m => m.IsActive2() && !first.Contains(m.GetMonsterData()) && m.GetMonsterData().GetHp() > 0) == 2, 20));
                    Assert.False(Shown(result));
                }
                Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
                Drag(board, Row(row % 2));
            }
            Assert.True(host.Run(() => Shown(result.GetContinueButton()), 20));
            Assert.Equal("Lv.4", ((JDynamicText)heroes.FindChild(S(2143) + 0)).GetText()); // the first clear's exp was the knight's: 645, no second level-up
            gold = PlayerProgress.mbt().GetGold();
            Back();
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30));
            Assert.Equal(gold + (int)stages[index + 1]["rewards"][0]["gold"], PlayerProgress.mbt().GetGold());
            // the team panel shows the knight at Lv.4
            DFLobbyMaster lobby = PlayerScenes.Lobby;
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160355)));
            JObject team = lobby.FindByPath(S(160388) + "/" + S(2090) + "/" + S(136250));
            Assert.True(host.Run(() => Shown(team), 5));
            host.Tap(team.FindByPath("mainContainer/" + S(193755) + "/packsContainer/portrait0"));
            JObject main = lobby.FindChild(S(160711)).FindByPath("party/party_main");
            Assert.True(host.Run(() => Shown(main), 5));
            Assert.Equal("Lv.4", ((JDynamicText)main.FindChild("Level")).GetText());
        }
    }

    // D2 (a full soul box): the souls at the player's soulLimit (the config's soulLimitCheck on), next on a cleared
    // stage's result asks for no stage: its message, closed by its OK, then the lobby with the first hero's status; one
    // back closes it.
    [Fact]
    public void D2_NextWithAFullSoulBoxShowsItsMessageThenTheHerosStatus()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(Seed(10, 1, "soulLimit", "2")); // the seed player's two souls
        seed["tables"]["config_extra"] = JsonNode.Parse("{\"soulLimitCheck\":true}");
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            Drag(EnterStage(host), Row(0));
            JObject next = Master().FindByPath(S(102610) + "/" + S(109677) + "/" + S(113424)), message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => Shown(next), 20));
            host.Tap(next);
            Assert.True(host.Run(() => Shown(message), 10));
            Assert.Equal("Your soul box is full. Make room for new souls before you go on.", ((JDynamicText)message.FindChild(S(190555))).GetText());
            host.Tap(message.FindChild(S(16525)));
            JObject status = PlayerScenes.Lobby.FindChild(S(160711));
            Assert.True(host.Run(() => PlayerHost.InLobby() && Shown(status), 30));
            Assert.False(Shown(message));
            Assert.Single(host.Requests("calculateBattle"));
            host.Tap(PlayerScenes.Lobby.FindChild(S(135928)));
            Assert.True(host.Run(() => !Shown(status), 5));
        }
    }

    // D3: the party of five beaten (every hero felled by the monster's hits, each row's path dragged) shows the game over
    // with its paid continue; the continue (the player has the gems) asks the server, and the party stands again at full
    // health, the board the player's. Beaten again with the gems short, the continue offers a gem pack (real money: the billing stand-in
    // answers unpaid); exit leaves the run unrewarded, and offers the weak party (Swap open) a hero to strengthen:
    // taken, the lobby shows that hero's status, the loading cover gone, and one back closes it.
    [Fact]
    public void D3_ThePartyBeatenShowsTheGameOverAndAPaidContinueRevivesItOnTheBoard()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(Seed(100000, 100000, "gems", "41", "unlocks", "[\"useaswap\"]", "parties", "[[1,2,3,4,5],[1],[1]]"));
        foreach (int oc in new[] { 4, 5 }) ((JsonArray)seed["players"][0]["heroes"]).Add(JsonNode.Parse("{\"oc\":" + oc + ",\"qs\":" + (oc - 3) + ",\"rc\":1,\"pc\":1,\"ec\":0}"));
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFBoardMaster board = EnterStage(host);
            Assert.Equal(5, board.GetAliveCharacters().Length);
            DFGameOver gameOver = (DFGameOver)Master().FindChild(S(13112));
            DFButton2 retry = (DFButton2)gameOver.FindChild(S(133935));
            Beaten(host, board, gameOver);
            int gems = PlayerProgress.mbt().GetGems();
            host.Tap(retry);
            Assert.True(host.Run(() => host.Requests("continue_battle").Length == 1 && !Shown(gameOver), 20));
            Assert.Contains(" -> 200 ", host.Requests("continue_battle")[0]);
            Assert.True(PlayerProgress.mbt().GetGems() < gems);
            Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 20));
            Assert.Equal(Party().__n3dae53a9e8006ebb10e79532().Length, board.GetAliveCharacters().Length);
            for (int i = 0; i < board.GetAliveCharacters().Length; i++)
                Assert.Equal(Party().__ne422890f83df8359158dde7b(i), (int)Party().__n843c31b0edd6b40adaecd13c(i));
            Beaten(host, board, gameOver);
            host.Tap(retry);
            JObject prompt = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(host.Run(() => Shown(prompt), 5));
            Assert.Equal("Not enough gems to continue. Buy 100 gems?", ((JDynamicText)prompt.FindByPath(S(190515) + "/" + S(15582))).GetText());
            host.Tap(prompt.FindChild(S(190485)));
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => Shown(message), 5));
            Assert.Equal("The purchase could not be completed.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
            host.Tap(message.FindChild(S(16525)));
            int gold = PlayerProgress.mbt().GetGold();
            host.Tap(gameOver.FindChild(S(133994)));
            Assert.True(host.Run(() => Shown(prompt), 5));
            Assert.Equal("Your party is still weak. See a hero's status to make it stronger?", ((JDynamicText)prompt.FindByPath(S(190515) + "/" + S(15582))).GetText());
            host.Tap(prompt.FindChild(S(190485)));
            DFLobbyMaster lobby = PlayerScenes.Lobby;
            DFStatusPanel status = (DFStatusPanel)lobby.FindChild(S(160711));
            Assert.True(host.Run(() => host.Requests("avoidBattle").Length == 2 && PlayerHost.InLobby() && Shown(status), 30));
            Assert.Equal(gold, PlayerProgress.mbt().GetGold());
            Assert.Single(host.Requests("continue_battle"));
            Assert.StartsWith(Party().GetSteps()[0].GetName() + " & ", ((JDynamicText)status.FindByPath("party/party_main/Exp")).GetText());
            Assert.False(host.Run(() => !Shown(status) || Shown(DFOverlay.GetInstance().FindChild(S(199))), 1)); // it stays, uncovered
            Assert.False(((DFButton2)lobby.FindByPath(S(160262) + "/" + S(160285))).button_enabled_);
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !Shown(status) && ((DFButton2)lobby.FindByPath(S(160262) + "/" + S(160285))).button_enabled_, 5));
        }
    }

    // every living hero's path strikes the monster, until the monster's hits fell the party: the game over shows
    static void Beaten(StartHost host, DFBoardMaster board, DFGameOver gameOver)
    {
        DFMonster monster = board.GetMonsters().First(m => m.IsActive2());
        while (!Shown(gameOver))
        {
            int alive = board.GetAliveCharacters().Length;
            for (int hero = 0; hero < Party().__n3dae53a9e8006ebb10e79532().Length; hero++)
            {
                if (Party().__n02f4d0509942c6181f37f081(hero)) continue; // a fallen hero has no path
                Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
                int before = monster.GetMonsterData().GetHp();
                Drag(board, Row(hero));
                Assert.True(host.Run(() => monster.GetMonsterData().GetHp() < before, 10));
            }
            Assert.True(host.Run(() => board.GetAliveCharacters().Length < alive, 20));
            Assert.True(host.Run(() => Shown(gameOver) || board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 20));
        }
        Assert.Empty(board.GetAliveCharacters());
        Assert.True(host.Run(() => Shown(gameOver.FindChild(S(133935))), 10));
    }

    // D4: a hero's portrait in the team panel opens its status (a tap on it where the next portrait lies behind reaches
    // not that portrait): its name, level and experience, its buttons' labels
    // (Release, not yet open, says so), its soul slots (as many as the hero has, the rest hidden) with its soul's portrait in the first; the soul tapped
    // opens its detail with its stats' names; back closes the detail. Details (usedanger open) slides in the soul view,
    // its page and swap button named, its pages stepped through by name; back slides it away, back again closes the status.
    [Fact]
    public void D4_APartyPortraitOpensTheHerosStatusWithItsSoulsAndATappedSoulOpensItsDetail()
    {
        using (StartHost host = new StartHost(seedJson: Seed("unlocks", "[\"usedanger\"]")))
        {
            DFLobbyMaster lobby = host.Lobby();
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160355)));
            JObject team = lobby.FindByPath(S(160388) + "/" + S(2090) + "/" + S(136250));
            Assert.True(host.Run(() => Shown(team), 5));
            host.Tap(team.FindByPath("mainContainer/" + S(193755) + "/packsContainer/portrait0"));
            DFStatusPanel status = (DFStatusPanel)lobby.FindChild(S(160711));
            Assert.True(host.Run(() => Shown(status), 5));
            TutorialStep hero = Party().__n3dae53a9e8006ebb10e79532()[0];
            JObject main = status.FindByPath("party/party_main");
            host.Tap(team.FindByPath("mainContainer/" + S(193755) + "/packsContainer/portrait1")); // on the status, the next portrait behind it: the status keeps its hero
            Assert.StartsWith(hero.GetName() + " & ", ((JDynamicText)main.FindChild("Exp")).GetText());
            Assert.Equal("Lv.3", ((JDynamicText)main.FindChild("Level")).GetText()); // the seed hero's level (pc 3)
            Assert.Equal("Add Soul", ((JDynamicText)main.FindByPath("Dungeon/Cost")).GetText());
            host.Tap(main.FindChild("ShowHistory")); // Release, not open to this player yet: its message
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => Shown(message), 5));
            Assert.Equal("Release is not open yet.", ((JDynamicText)message.FindChild(S(190555))).GetText());
            host.Tap(message.FindChild(S(16525)));
            Assert.Equal((int)(hero.__n843c31b0edd6b40adaecd13c() * 100 + 0.01f) + "%", ((JDynamicText)main.FindByPath("hp_meter/Text")).GetText());
            JObject[] slots = Enumerable.Range(0, 5).Select(i => main.FindByPath("monster_main/monster_" + i)).ToArray();
            Assert.Equal(hero.__n4d0ee73ed74e8041e76e8998(), slots.Count(Shown));
            Assert.Single(hero.__nb78167cb0250ed250cfae441());
            Assert.True(((JObject)slots[0].FindChild(S(171906))).IsVisible());
            host.Tap(slots[0]);
            Assert.True(host.Run(() => Shown(lobby.FindChild(S(160572))), 5));
            // the soul's stats by name
            Assert.Equal("Attack", ((JDynamicText)lobby.FindChild(S(160572)).FindByPath(S(224667) + "/" + S(224688) + "/" + S(183837) + "/" + S(183837) + "/text_mernsoulstat1")).GetText());
            host.Tap(lobby.FindByPath(S(135928))); // back closes the detail, back again the status: the team panel under it
            Assert.True(host.Run(() => !Shown(lobby.FindChild(S(160572))), 5));
            // Details (open with usedanger): the soul view, its page and swap button named; back slides it away
            JObject souls = status.FindByPath("party/monster_expanded");
            host.Tap(main.FindByPath("monster_main/Heal"));
            Assert.True(host.Run(() => souls.GetPosition().x < 0f, 5));
            Assert.Equal("Attack", ((JDynamicText)souls.FindByPath("Status/Text")).GetText());
            string[] pages = new string[7];
            for (int i = 0; i < pages.Length; i++) // the page button steps through the soul pages, each named, back to the first
            {
                host.Tap(souls.FindChild("ToggleAll"));
                pages[i] = ((JDynamicText)souls.FindByPath("Status/Text")).GetText();
            }
            Assert.Equal(new[] { "Recovery", "Defense", "HP", "Speed", "Level", "Attack", "Recovery" }, pages);
            Assert.Equal("Cancel", ((JDynamicText)souls.FindByPath("btn_collapse/Text")).GetText());
            // the loose souls' rings: none until one is tapped; the second tapped, then the first: the pick moves to it
            JObject[] pool = { souls.FindByPath("MonsterList/UIScrollView/Panel/Item_0"), souls.FindByPath("MonsterList/UIScrollView/Panel/Item_1") };
            Assert.False(pool[1].FindChild(S(17506)).IsVisible());
            host.Tap(pool[1]);
            Assert.True(pool[1].FindChild(S(17506)).IsVisible());
            host.Tap(pool[0]);
            Assert.Equal(new[] { true, false }, pool.Select(p => p.FindChild(S(17506)).IsVisible()).ToArray());
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => souls.GetPosition().x > 0f && Shown(status), 5));
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !Shown(status) && Shown(team), 5));
        }
    }

    // D5: in battle the back key is the top bar's button: the leave prompt; pressed again it closes that prompt
    // (no second prompt, nothing sent); the prompt confirmed leaves the run unbeaten (no reward). The party is free
    // for the next start; on a cleared stage's result whose next is refused for energy, back closes the message and
    // then is the continue: the run is left with its reward.
    [Fact]
    public void D5_BackInBattleOpensTheLeavePromptBackAgainClosesItAndOnTheResultLeavesTheRun()
    {
        using (StartHost host = new StartHost(seedJson: Seed(10, 1, "energy", "7")))
        {
            DFBoardMaster board = EnterStage(host);
            DFOverlay overlay = DFOverlay.GetInstance();
            JObject prompt = overlay.FindChild(S(190462));
            Back();
            Assert.True(Shown(prompt));
            Assert.Equal("OK", ((JDynamicText)prompt.FindByPath(S(190485) + "/" + S(9791))).GetText());
            Assert.False(prompt.FindByPath(S(190485) + "/" + S(190492)).IsVisible()); // no cost box: leaving costs nothing
            Assert.False(prompt.FindByPath(S(190515) + "/" + S(112606)).IsVisible()); // nor a reward item: it gives none
            Back();
            Assert.True(host.Run(() => !Shown(prompt), 5));
            Assert.False(overlay.HasSteps());
            Assert.Single(host.Requests("avoidBattle"));
            Back();
            Assert.StartsWith("Leave the battle?", ((JDynamicText)prompt.FindByPath(S(190515) + "/" + S(15582))).GetText());
            int gold = PlayerProgress.mbt().GetGold();
            host.Tap(prompt.FindChild(S(190485)));
            Assert.True(host.Run(() => host.Requests("avoidBattle").Length == 2 && PlayerHost.InLobby(), 30));
            Assert.Equal(gold, PlayerProgress.mbt().GetGold());
            // the lobby as it was: its account bar, and a panel opened closes with one back, the footer free again
            DFLobbyMaster lobby = PlayerScenes.Lobby;
            Assert.True(host.Run(() => Shown(lobby.FindChild(S(135911))), 5));
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160355)));
            Assert.True(host.Run(() => Shown(lobby.FindChild(S(160388))), 5));
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !Shown(lobby.FindChild(S(160388))) && ((DFButton2)lobby.FindByPath(S(160262) + "/" + S(160285))).button_enabled_, 5));
            board = EnterStage(host);
            Drag(board, Row(0));
            DFDungeonResultPanel result = (DFDungeonResultPanel)Master().FindChild(S(102610));
            Assert.True(host.Run(() => Shown(result.GetContinueButton()), 20));
            host.Tap(result.FindByPath(S(109677) + "/" + S(113424))); // next, with 1 energy left: refused
            JObject message = overlay.FindChild(S(190538));
            Assert.True(host.Run(() => Shown(message), 5));
            Assert.Equal("Not enough energy.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
            Back();
            Assert.False(Shown(message));
            Back();
            Assert.True(host.Run(() => host.Requests("avoidBattle").Length == 4 && PlayerHost.InLobby(), 30));
            Assert.True(PlayerProgress.mbt().GetGold() > gold);
        }
    }

    static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Tick(PlayerHost.FrameTime);
        PlayerLoop.Tick(PlayerHost.FrameTime);
    }
}
