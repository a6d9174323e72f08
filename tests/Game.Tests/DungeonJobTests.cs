// The jobs that need the whole dungeon scene (B1, D5 in JOBS.md), driven through the project's own classes.
using System.Collections.Generic;
using Core;
using UnityEngine;
using Xunit;

public class DungeonJobTests : System.IDisposable
{
    public void Dispose()
    {
        DungeonScene.Restore();
    }

    static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Tick(TestScene.Frame);
    }

    [Fact]
    public void D5_BackKeyInBattleGoesToTheTopBarThenTheOverlayThenTheResult()
    {
        DFOverlay overlay = DungeonScene.Build();
        DFDungeonMaster master = DungeonScene.Master;
        JObject top = master.FindChild(SecondaryResourceLoader.bxs(102571));
        JObject confirm = overlay.FindChild(SecondaryResourceLoader.bxs(190462));
        // in battle the back key is the top bar's button: the prompt to leave
        top.SetVisible(true);
        Back();
        Assert.True(confirm.IsActiveAndVisible());
        // the top bar gone, the back key cancels the overlay's prompt
        top.SetVisible(false);
        Back();
        TestScene.Run(0.5f);
        Assert.False(confirm.IsVisible());
        // on the result panel it continues
        DFDungeonResultPanel result = (DFDungeonResultPanel)master.FindChild(SecondaryResourceLoader.bxs(102610));
        Calls next = new Calls();
        result.SetContinueCallback(next);
        result.SetVisible(true);
        result.GetContinueButton().SetVisible(true);
        Back();
        Assert.Equal(1, next.Count);
    }

    [Fact]
    public void B1_EnteringAStageAsksTheServerToStartItThenSetsUpTheBoard()
    {
        DungeonScene.Build();
        DFDungeonMaster master = DungeonScene.Master;
        using (RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "avoidBattle", "{}"))
        {
            string field = SecondaryResourceLoader.bxs(6708);
            string code = "forest0123456789abcdef0123456789"; // the stage run's id (its 32 bytes are the stats' key)
            StepRecord step = new StepRecord(new ChapterData("forest", 0, new Dictionary<string, object>(), new Dictionary<string, SpriteSlot[]>()),
                "dungeon", 3, code, new Dictionary<string, object> { { "field", field } });
            DataManager.fej().__ne77b9a9ae9e30b0dbdb6f510("[{\"key\":\"ev1\",\"packets\":[10,20,30]}]"); // the shipped event script's time line
            master.StartCoroutine(master.EnterDungeon(step, "k1"));
            Dictionary<string, object> start = server.Await("avoidBattle");
            Assert.Equal(code, start["challengeeId"]);
            Assert.Equal(3, start["did"]);
            Assert.True(start.ContainsKey("codekey"));
            // the answer applied: the stage's quest panel shows, then gives way to the board's setup
            JObject quest = DungeonScene.Game.GetDungeonQuestPanel();
            Assert.True(quest.IsActiveAndVisible());
            Assert.True(PlayerLoop.RunUntil(() => !quest.IsVisible(), 100, TestScene.Frame));
            TestScene.Run(2f);
        }
    }

    internal static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
    }

    // the party (five heroes of five kinds in the heroes table, with their skill table) and a stage of one wave of one
    // monster (a level of 100 HP), as the game's tables hold them
    internal static StepRecord Stage()
    {
        string[] kinds = new string[5];
        for (int i = 0; i < 5; i++)
        {
            Dictionary<string, object> row = new Dictionary<string, object> { { "id", i + 1 }, { "key", "hero" + i } };
            foreach (int n in new[] { 97543, 19281, 97552, 97565, 97580, 97597, 97612, 97627, 97644, 97663, 97680, 97230, 97306 }) row[SecondaryResourceLoader.bxs(n)] = 1;
            foreach (int t in new[] { 96997, 97042, 97065, 97088, 97269 }) row[SecondaryResourceLoader.bxs(t)] = "hero" + i;
            kinds[i] = JsonFx.Json.JsonWriter.Serialize(row);
        }
        DataManager.fej().__n9652595f37edd08c51dfa265("[]", "[" + string.Join(",", kinds) + "]",
            "[{\"id\":1,\"key\":\"slime\",\"name\":\"slime\",\"stage\":1,\"difficulty\":0,\"isBoss\":0,\"" + SecondaryResourceLoader.bxs(97745) + "\":100}]", "[]", "[]", "[]", "[]");
        DataManager.fej().__ne77b9a9ae9e30b0dbdb6f510("[{\"key\":\"slash\",\"limit\":100,\"packets\":[10],\"survival\":[1]},{\"key\":\"ev1\",\"packets\":[10,20,30]}]");
        for (int i = 0; i < 5; i++) PlayerProgress.mbt().GetTeam().Add(new TutorialStep(new Dictionary<string, object> { { "qs", i + 1 }, { "skill", "slash" }, { "skillType", "0" } }));
        var monster = new Dictionary<string, object> { { "level", "slime" }, { "count", 1 } };
        var wave = new Dictionary<string, object> { { "monsters", new[] { monster } } };
        return new StepRecord(new ChapterData("forest", 0, new Dictionary<string, object>(), new Dictionary<string, SpriteSlot[]>()), "dungeon", 3,
            "forest0123456789abcdef0123456789", new Dictionary<string, object> { { "field", SecondaryResourceLoader.bxs(6708) }, { "waves", new[] { wave } } });
    }

    [Fact]
    public void B2_DraggingFromAHeroAcrossTheBoardDrawsItsPathAndLettingGoWalksTheHeroAlongIt()
    {
        try
        {
            // the board set up: the wave's monster on it, the five heroes at their start cells, the player's turn
            DFBoardMaster board = EnterStage();
            DFMonster monster = board.GetMonsters()[0];
            Assert.True(monster.IsActive2());
            Assert.Equal(100, monster.GetMonsterData().GetHp());
            Assert.Equal(5, board.GetAliveCharacters().Length);
            // press on the first hero's cell (0,0), drag along the row to its end cell (4,0): the board draws its path
            DFBoard cells = board.GetBoard();
            Field<Boo.Lang.ICallable>(cells, "enterCallback").Call(new object[] { new Vector2(0f, 0f) });
            for (int x = 1; x < 5; x++) Field<Boo.Lang.ICallable>(cells, "moveCallback").Call(new object[] { new Vector2(x, 0f) });
            Vector2[] path = Field<List<Vector2[]>>(board, "PathSetsA")[0];
            Assert.Equal(new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(2f, 0f), new Vector2(3f, 0f), new Vector2(4f, 0f) }, path);
            // let go: the linked path is played, the board takes no input meanwhile
            Field<Boo.Lang.ICallable>(cells, "exitCallback").Call(new object[] { new Vector2(4f, 0f) });
            Assert.False(board.__nc3c2c3dcff3b4badbcd94162(false));
            // and the hero walks it to its end cell
            DFBoardCharacter hero = board.GetAliveCharacters()[0];
            float from = hero.GetPosition().z;
            TestScene.Run(3f);
            Assert.Equal(from + cells.GetTilePosition(new Vector2(4f, 0f)).x - cells.GetTilePosition(new Vector2(0f, 0f)).x, hero.GetPosition().z, 1);
        }
        finally
        {
            ClearStage();
        }
    }

    // the dungeon scene with the party and the stage of Stage() entered, up to the player's first turn on the board
    internal static DFBoardMaster EnterStage()
    {
        DungeonScene.Build();
        // the path segment prefab the board lays its paths with (a head and a body)
        SpriteCache.pub().Reset();
        GameObject segment = (GameObject)Resources.Load(SecondaryResourceLoader.bxs(7116), typeof(GameObject));
        new GameObject(SecondaryResourceLoader.bxs(7171)).transform.parent = segment.transform;
        new GameObject("body").transform.parent = segment.transform;
        using (RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "avoidBattle", "{}"))
        {
            DungeonScene.Master.StartCoroutine(DungeonScene.Master.EnterDungeon(Stage(), "k1"));
            server.Await("avoidBattle");
            DFBoardMaster board = (DFBoardMaster)DungeonScene.Master.FindChild(SecondaryResourceLoader.bxs(9311));
            Assert.True(PlayerLoop.RunUntil(() => board.__nc3c2c3dcff3b4badbcd94162(false), 400, TestScene.Frame));
            return board;
        }
    }

    internal static void ClearStage()
    {
        PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        DataManager.fej().__ne77b9a9ae9e30b0dbdb6f510("[]");
        DataManager.fej().__nc555eab45d08845ae9f10d45();
    }

    [Fact]
    public void B3_TappingAHerosPlateUsesItsSkillOnceItIsCharged()
    {
        try
        {
            DFBoardMaster board = EnterStage();
            TutorialTrack party = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb();
            DFMonster monster = board.GetMonsters()[0];
            JObject plate = DungeonScene.Master.FindByPath(SecondaryResourceLoader.bxs(102558) + "/" + SecondaryResourceLoader.bxs(13700));
            Assert.True(plate.IsActiveAndVisible());
            // a tap on the first hero's plate on the bottom bar (its callback asks the board, TryMoveCharacter): not charged, nothing happens
            plate.InvokeFrameCallback();
            TestScene.Run(1f);
            Assert.Equal(100, monster.GetMonsterData().GetHp());
            // charged: the hero's skill (10 a hit) strikes the monster, then the board is the player's again
            party.AddSp(0, 100f);
            plate.InvokeFrameCallback();
            Assert.Equal(90, monster.GetMonsterData().GetHp());
            Assert.True(PlayerLoop.RunUntil(() => board.__nc3c2c3dcff3b4badbcd94162(false), 200, TestScene.Frame));
        }
        finally
        {
            ClearStage();
        }
    }

    [Fact]
    public void L8_TheBottomBarsPlatesShowThePartyAndRingAHeroOnceItsSkillIsCharged()
    {
        try
        {
            // entered: the dungeon master showed the bars and filled the bottom one from the party; the first hero's plate
            // shows its circle, its hit-point meter full, its skill gauge empty and no ring
            EnterStage();
            DFDungeonMaster master = DungeonScene.Master;
            TutorialTrack party = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb();
            JObject plate = master.GetBottom().FindChild(SecondaryResourceLoader.bxs(13700));
            JObject circle = plate.FindChild(SecondaryResourceLoader.bxs(13755));
            JObject ring = circle.FindChild(SecondaryResourceLoader.bxs(13766));
            JMeter hp = (JMeter)plate.FindChild(SecondaryResourceLoader.bxs(13826));
            JMeter gauge = (JMeter)plate.FindChild(SecondaryResourceLoader.bxs(13789));
            Assert.True(master.GetTop().IsActiveAndVisible());
            Assert.True(circle.IsActiveAndVisible());
            Assert.Equal(party.__ne422890f83df8359158dde7b(0), hp.GetMaxValue());
            Assert.Equal(party.__n843c31b0edd6b40adaecd13c(0), hp.GetCurrentValue());
            Assert.Equal(0f, gauge.GetCurrentValue());
            Assert.False(ring.IsVisible());
            // the hero's skill charged: after a move the board has the master update the bar (AnimateBottom): the gauge
            // fills and the ring shows
            party.AddSp(0, 100f);
            master.AnimateBottom();
            TestScene.Run(1f);
            Assert.Equal(100f, gauge.GetCurrentValue());
            Assert.True(ring.IsActiveAndVisible());
        }
        finally
        {
            ClearStage();
        }
    }
}
