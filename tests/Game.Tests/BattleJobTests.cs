// One test a battle job (D1-D6 in JOBS.md), driven through the project's own classes.
using System.Collections.Generic;
using Core;
using JsonFx.Json;
using UnityEngine;
using Xunit;
using static BoardBattleScene;

public class BattleJobTests
{
    static Dictionary<string, object> Json(string text)
    {
        return (Dictionary<string, object>)JsonReader.Deserialize(text);
    }

    [Fact]
    public void D3_DefeatShowsGameOverAndThePaidContinueStopsAtTheUnpaidPurchase()
    {
        DFGameOver gameOver = null;
        DFOverlay overlay = Build(map =>
        {
            gameOver = Panel<DFGameOver>(map, SecondaryResourceLoader.bxs(13112), "JSprite 13112", "DFButton2 133935",
                "JDynamicText 133935/133960/133977", "DFButton2 133994", "JDynamicText 134023").GetComponent<DFGameOver>();
        });
        using (RecordingServer server = new RecordingServer(TestScene.Map.gameObject))
        {
            HiveBinder.instance();
            GameConfig.rkb().__nc555eab45d08845ae9f10d45("{\"retryCost\":30}", "{}");
            PlayerProgress.mbt().ApplyResponse(Json("{\"gems\":5}"));
            DataManager.fej().__nffe679bb831c95b67dc17819("[{\"id\":" + EmbeddedResourceLoader.GetInt(108526) + ",\"key\":\"continue\",\"productId\":\"df.continue\"}]");
            try
            {
                // the dungeon master's defeat: the panel shows, the banner falls, then continue (30 gems) and exit
                gameOver.ResetState();
                gameOver.SetVisible(true);
                gameOver.ResetDisplay();
                gameOver.StartCoroutine(gameOver.ShowResult("token-1", false, false));
                TestScene.Run(2f);
                DFButton2 retry = (DFButton2)gameOver.FindChild(SecondaryResourceLoader.bxs(133935));
                Assert.True(retry.IsActiveAndVisible());
                Assert.True(gameOver.FindChild(SecondaryResourceLoader.bxs(133994)).IsActiveAndVisible());
                Assert.Equal("30", ((JDynamicText)retry.FindByPath(SecondaryResourceLoader.bxs(133960) + "/" + SecondaryResourceLoader.bxs(133977))).GetText());
                // 5 gems < 30: continuing asks to buy it; the store answers unpaid, so nothing goes to the server
                PanelScene.Tap(retry);
                JObject confirm = overlay.FindChild(SecondaryResourceLoader.bxs(190462));
                Assert.True(confirm.IsActiveAndVisible());
                PanelScene.Tap((DFButton2)confirm.FindChild(SecondaryResourceLoader.bxs(190485)));
                TestScene.Run(0.5f);
                Assert.True(overlay.FindChild(SecondaryResourceLoader.bxs(190538)).IsActiveAndVisible());
                Assert.Empty(server.Requests);
                Assert.Equal(5, PlayerProgress.mbt().GetGems());
            }
            finally
            {
                GameConfig.rkb().__n9652595f37edd08c51dfa265("{}");
                DataManager.fej().__nffe679bb831c95b67dc17819("[]");
                PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
            }
        }
    }

    [Fact]
    public void D2_StageClearAnswerShowsTheResultAndContinueLeavesIt()
    {
        DFDungeonResultPanel panel = null;
        Build(map =>
        {
            GameObject p = Panel<DFDungeonResultPanel>(map, SecondaryResourceLoader.bxs(102610), "JDynamicText 2077/9791",
                "JDynamicText 109677/113159/1927", "JObject 109677/113178",
                "JDynamicText 109677/101950/113221", "JDynamicText 109677/9248/113238", "JDynamicText 109677/99716/113257",
                "JDynamicText 109677/113191/113274", "JDynamicText 109677/113208/113301", "JDynamicText 109677/97543/113324",
                "DFButton2 109677/113343", "DFButton2 109677/113362", "DFButton2 109677/113393", "DFButton2 109677/113424");
            for (int i = 0; i < EmbeddedResourceLoader.bxn(69974); i++) Tree(p, Reward("109677/113159/9237+" + i));
            for (int i = 0; i < 5; i++) Tree(p, "DFBoardCharacter 109677/113178/3186+" + i, "JDynamicText 109677/113178/101950+" + i, "JDynamicText 109677/113178/2143+" + i);
            panel = p.GetComponent<DFDungeonResultPanel>();
        });
        // what the dungeon master's result handler does with the server's answer to the stage-clear request
        Calls next = new Calls();
        panel.ShowFinalResult(true, Json("{\"score\":120,\"details\":{\"levelChange\":2,\"bonusPool\":50,\"rankChange\":-3,\"totalPlayers\":10}}"));
        panel.SetContinueCallback(next);
        panel.StartCoroutine(panel.RunCoroutine());
        JObject content = panel.FindChild(SecondaryResourceLoader.bxs(109677));
        DFButton2 continueButton = (DFButton2)content.FindChild(SecondaryResourceLoader.bxs(113343));
        Assert.False(continueButton.IsVisible());
        TestScene.Run(1f);
        Assert.True(panel.IsActiveAndVisible());
        Assert.Equal("120 (+2)", ((JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(113208) + "/" + SecondaryResourceLoader.bxs(113301))).GetText());
        Assert.EndsWith(" (+3)", ((JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(97543) + "/" + SecondaryResourceLoader.bxs(113324))).GetText());
        Assert.False(content.FindChild(SecondaryResourceLoader.bxs(101950)).IsVisible());
        Assert.True(continueButton.IsActiveAndVisible());
        PanelScene.Tap(continueButton);
        Assert.Equal(1, next.Count);
    }

    // a hero's path drawn on the board as the player drags it: pressed on its start cell (0,row), along its row to its end cell (4,row), released
    static void Drag(DFBoard cells, int row)
    {
        for (int x = 0; x < 5; x++) DungeonJobTests.Field<Boo.Lang.ICallable>(cells, x == 0 ? "enterCallback" : "moveCallback").Call(new object[] { new Vector2(x, row) });
        DungeonJobTests.Field<Boo.Lang.ICallable>(cells, "exitCallback").Call(new object[] { new Vector2(4f, row) });
    }

    [Fact]
    public void D1_EachHerosPathStrikesTheWavesMonsterThenTheMonstersTurnGivesTheBoardBack()
    {
        try
        {
            DFBoardMaster board = DungeonJobTests.EnterStage();
            DFMonster monster = board.GetMonsters()[0];
            // each hero walks its path and strikes the monster: its attack (1) for each of its 5 cells
            for (int row = 0; row < 5; row++)
            {
                Assert.True(PlayerLoop.RunUntil(() => board.__nc3c2c3dcff3b4badbcd94162(false), 300, TestScene.Frame));
                Drag(board.GetBoard(), row);
                int hp = 95 - 5 * row;
                Assert.True(PlayerLoop.RunUntil(() => monster.GetMonsterData().GetHp() == hp, 300, TestScene.Frame));
            }
            // all five acted: the monster's turn, then the board is the player's again, every hero free to act, and the first strikes anew
            Assert.False(board.HasPlaceableTile());
            Assert.True(PlayerLoop.RunUntil(() => board.HasPlaceableTile() && board.__nc3c2c3dcff3b4badbcd94162(false), 300, TestScene.Frame));
            Assert.True(monster.IsActive2());
            Drag(board.GetBoard(), 1); // the monster's hit felled the first hero (1 HP)
            Assert.True(PlayerLoop.RunUntil(() => monster.GetMonsterData().GetHp() == 70, 300, TestScene.Frame));
        }
        finally
        {
            DungeonJobTests.ClearStage();
            DungeonScene.Restore();
        }
    }
}
