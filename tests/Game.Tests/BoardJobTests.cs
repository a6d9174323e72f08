// One test a board job (B1-B10 in JOBS.md), driven through the project's own classes.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Core;
using UnityEngine;
using Xunit;

public class BoardJobTests
{
    /// <summary>
    /// Every node name these tests look up comes from StartHost.S by its number. The numbers are
    /// passed through as they stand and are never built or checked here.
    /// </summary>
    static string S(int offset) => StartHost.S(offset);

    // a reward item's count as it shows
    static string Count(JObject item) => item.FindChild(S(212286)).GetComponent<tk2dTextMesh>().text;

    // B9: the lobby's first NPC, once its time has come, asks the server for its reward: the answer's wheel goes on the
    // roulette, which spins to the won reward (the third spin: the energy) and shows it; the reward is the player's;
    // closing it puts the roulette away. Tapped again before its next time, the server refuses and the lobby says so.
    [Fact]
    public void B9_FirstNpcSpinsTheRouletteToTheWonRewardAndGivesIt()
    {
        // npcTime1 of 0 makes the first NPC's reward due at once. rouletteSpins 2 places the next
        // spin third, which the heading names as the energy one. Energy starts at 20, so the won
        // energy can be checked as a plain sum.
        using (StartHost host = new StartHost(seedJson: StartHost.Seed("npcTime1", "0", "rouletteSpins", "2", "energy", "20")))
        {
            DFLobbyMaster lobby = host.Lobby();
            // The NPC is reached by a fixed five-part path from the lobby. Its first four parts
            // are the same ones the lobby tests use to tap an NPC.
            JObject npc = lobby.FindByPath(S(159871) + "/" + S(9300) + "/" + S(159921) + "/" + S(15582) + "/" + S(117597));
            DFRoulette roulette = (DFRoulette)lobby.FindChild(S(161972));
            // The tap that follows needs the NPC placed with a size. The wait gives the lobby up
            // to 10 seconds of play to lay it out.
            Assert.True(host.Run(() => npc.IsActiveAndVisible() && npc.GetPosition().w > 0f, 10)); // the lobby laid it out at its place
            host.Tap(npc);
            // The roulette appears only once the server's answer has come back, so the request
            // check comes after this wait.
            Assert.True(host.Run(() => roulette.IsActiveAndVisible(), 10));
            // Each logged request line carries " -> " and the answer's status. Assert.Single also
            // proves that the tap sent exactly one reward request.
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("event_reward")));
            JObject wheel = roulette.FindChild(S(161972));
            // The wheel has eight slots, named by one base name plus an index from 0 to 7. The
            // count text of each slot is collected, blanks included.
            string[] shown = Enumerable.Range(0, 8).Select(i => Count(wheel.FindChild(S(9237) + i))).ToArray();
            // The non-blank counts are sorted as text, so "100" comes before "2" and "5" before
            // "50". The four filled slots must hold exactly these values, whatever their places on
            // the wheel.
            Assert.Equal(new[] { "100", "2", "5", "50" }, shown.Where(c => c != "").OrderBy(c => c).ToArray());
            JObject popup = DFOverlay.GetInstance().FindChild(S(190538));
            // The spin plays out before its result shows, so this wait allows 15 seconds.
            Assert.True(host.Run(() => popup.IsActiveAndVisible(), 15));
            Assert.Equal("5", Count(popup.FindChild(S(190632))));
            Assert.Equal("You received Energy x5!", ((JDynamicText)popup.FindByPath(S(190555))).GetText());
            // The seed's 20 energy plus the 5 won gives 25. This shows the reward reached the
            // player's progress, not only the popup.
            Assert.Equal(25, PlayerProgress.GetInstance().GetEnergy());
            host.Tap(popup.FindChild(S(16525)));
            // Closing the popup hides the roulette as well. Both must be gone before the NPC is
            // tapped again.
            Assert.True(host.Run(() => !roulette.IsVisible() && !popup.IsVisible(), 5));
            host.Tap(npc);
            // The refusal shows in the same popup node as the reward. The wait therefore also
            // needs the second request logged, so the popup it sees belongs to the new answer.
            Assert.True(host.Run(() => host.Requests("event_reward").Length == 2 && popup.IsActiveAndVisible(), 10));
            // The second tap is answered with 400, the refusal whose message is checked next.
            Assert.Contains(" -> 400 ", host.Requests("event_reward")[1]);
            Assert.Equal("It isn't time yet. Come back later.", ((JDynamicText)popup.FindByPath(S(190555))).GetText());
            Assert.False(roulette.IsVisible());
            // Energy stays at 25: the refusal gives nothing and the roulette stays hidden.
            Assert.Equal(25, PlayerProgress.GetInstance().GetEnergy());
        }
    }

    // B5: stage 1's slime (data00: drops {"u":12}) beaten by the first path drops its coins, which fly to the top bar's
    // count, which ticks up to 12. B8: the bottom bar's plates show the running event's boost badge (data10's ev1: 1.5)
    // on its members' plates (heroes 1 and 2), none on hero 3's.
    [Fact]
    public void B5_ABeatenMonstersLootFliesToTheTopBarsCount()
    {
        using (StartHost host = new StartHost(seedJson: BattleJobTests.Seed(10, 1)))
        {
            DFBoardMaster board = BattleJobTests.EnterStage(host);
            // Gets the badge of each of the first three plates, using the same path under the
            // bottom bar for each.
            JObject[] badges = new[] { 13700, 13711, 13722 }.Select(n => BattleJobTests.Master().FindByPath(S(102558) + "/" + S(n) + "/" + S(13859))).ToArray();
            // Only heroes 1 and 2 are members of the running event, so only the first two badges
            // show.
            Assert.Equal(new[] { true, true, false }, badges.Select(b => b.IsActiveAndVisible()).ToArray());
            Assert.Equal("x1.5", ((JDynamicText)badges[1].FindChild(S(114324))).GetText());
            JDynamicText count = (JDynamicText)BattleJobTests.Master().GetTop().FindByPath(S(99716) + "/" + S(113257));
            Assert.True(count.IsActiveAndVisible());
            // The count must not already read 12. Otherwise the wait after the drag would pass
            // without any loot arriving.
            Assert.NotEqual("12", count.GetText());
            // Dragging along row 0 sends the first hero down its row into the slime. Once beaten,
            // the slime drops its coins.
            BattleJobTests.Drag(board, BattleJobTests.Row(0));
            // The count rises over several frames while the coins fly, so the test waits for the
            // final 12 instead of reading it once.
            Assert.True(host.Run(() => count.GetText() == "12", 15));
        }
    }

    // B8: while an event runs (the events table, the server's, downloaded), the lobby's banner shows its dates and the
    // event NPC stands in the lobby with its reward due (the table's ended event before it is passed over); tapped, it
    // asks the server for its reward, which shows and is the player's.
    [Fact]
    public void B8_TheRunningEventsBannerAndNpcShowInTheLobby()
    {
        // The default seed is parsed so that only its events table is replaced. Everything else
        // stays as StartHost.Seed builds it.
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed());
        // There are two boost events. The first ended long before any test run. The second ends
        // far in the future and so is running, with boost 1.5 for members 1 and 2.
        seed["tables"] = new JsonObject { [S(132089)] = JsonNode.Parse("[{\"key\":\"old\",\"type\":\"boost\",\"start\":\"2020-02-02T08:00:00\"," +
                "\"end\":\"2020-02-03T08:00:00\",\"boost\":2.0,\"members\":[1]},{\"key\":\"autumn\",\"type\":\"boost\",\"start\":\"2020-03-05T10:30:00\"," +
                "\"end\":\"2100-12-24T18:00:00\",\"boost\":1.5,\"members\":[1,2]}]") };
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject banner = lobby.FindChild(S(161908));
            JDynamicText dates = (JDynamicText)banner.FindChild("LABEL_EVENT_NAME");
            // The label reads the running event's start and end as month/day hour:minute, joined
            // by a dash. A match also shows that the ended event was passed over.
            Assert.True(host.Run(() => dates.GetText() == "03/05 10:30-12/24 18:00", 10));
            Assert.True(banner.FindChild("IMG_BG").IsActiveAndVisible());
            DFEventNPC npc = (DFEventNPC)lobby.FindByPath(S(159871) + "/" + S(9300) + "/" + S(159921) + "/" + S(160092));
            Assert.True(npc.IsActiveAndVisible());
            Assert.True(npc.GetPosition().z > 0f && npc.GetPosition().w > 0f); // its place in the lobby, beside the other NPCs
            Assert.True(npc.FindChild("ROOT").IsActiveAndVisible());
            host.Tap(npc);
            JObject popup = DFOverlay.GetInstance().FindChild(S(190538));
            // The popup is waited for first. By then the reward request must have been sent
            // exactly once and answered with 200.
            Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("event_reward")));
            Assert.Equal("Event reward", ((JDynamicText)popup.FindByPath(S(190555))).GetText());
            Assert.Equal("2", Count(popup.FindChild(S(190632))));
            // The gem total after the reward. It includes the 2 that the popup shows on top of
            // what the seed gave.
            Assert.Equal(122, PlayerProgress.GetInstance().GetGems());
        }
    }

    // the event map from the special battle hub's guild button (the hub from the lobby's closeButton), its root node shown
    static DFEventMap EventMap(StartHost host)
    {
        DFLobbyMaster lobby = host.Lobby();
        // The hub is looked up before the tap, so the wait can poll its Scroll child.
        JObject hub = lobby.FindChild(S(160314));
        host.Tap(lobby.FindByPath(S(161818)));
        // The guild button lives inside the hub's Scroll, so it is tapped only after the scroll
        // shows.
        Assert.True(host.Run(() => hub.FindChild("Scroll").IsActiveAndVisible(), 5));
        host.Tap(hub.FindByPath("Scroll/GuildButton"));
        DFEventMap map = (DFEventMap)lobby.FindChild(S(161727));
        // The wait also covers the first node, _item0, because callers tap into it straight away.
        Assert.True(host.Run(() => map.IsActiveAndVisible() && map.FindByPath(S(121753) + "/mask/content/_item0").IsActiveAndVisible(), 10));
        return map;
    }

    // B7: with 5 event points, the root node (10) tapped is refused with its message; nothing is sent.
    [Fact]
    public void B7_ANodeCostingMoreThanThePlayersPointsIsRefused()
    {
        // The seed's items give event_0 a count of 5, fewer than the root node's cost of 10.
        using (StartHost host = new StartHost(seedJson: StartHost.Seed("items", "{\"event_0\":5}")))
        {
            // Taps the root node's own button inside the map's first item.
            host.Tap(EventMap(host).FindByPath(S(121753) + "/mask/content/_item0/" + S(14414)));
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
            Assert.Equal("You don't have enough event points.", ((JDynamicText)message.FindByPath(S(190555))).GetText());
            // The refusal comes before any claim is sent, so no persist_favorite request is
            // logged.
            Assert.Empty(host.Requests("persist_favorite"));
        }
    }

    // B7: the special battle hub's guild button (the hub from the lobby's closeButton) opens the event map: the
    // player's event points (100) and the map's root node (data17: 10 points), not claimed; the node tapped and the
    // overlay's confirm claim it through the server (persist_favorite, the node's id): the points shown drop by its
    // cost, the map rebuilt shows the node's claimed mark and its reward (data17: gold 100) shows.
    [Fact]
    public void B7_TheEventMapFromTheHubClaimsANodeForItsPoints()
    {
        using (StartHost host = new StartHost(seedJson: StartHost.Seed()))
        {
            DFEventMap map = EventMap(host);
            JDynamicText points = (JDynamicText)map.FindChild(S(121772));
            JObject root = map.FindByPath(S(121753) + "/mask/content/_item0");
            // The default seed gives the player 100 event points.
            Assert.Equal("100", points.GetText());
            // The claimed mark starts hidden, so its showing later proves the map was rebuilt
            // after the claim.
            Assert.False(root.FindChild(S(122373)).IsVisible());
            host.Tap(root.FindChild(S(14414)));
            JObject confirm = DFOverlay.GetInstance().FindByPath(S(190462) + "/" + S(190485));
            Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
            // The confirm text names the node's cost of 10 points.
            Assert.Equal("Spend 10 event points?", ((JDynamicText)DFOverlay.GetInstance().FindByPath(S(190462) + "/" + S(190515) + "/" + S(15582))).GetText());
            host.Tap(confirm);
            // 100 points minus the node's 10 gives 90.
            Assert.True(host.Run(() => points.GetText() == "90", 10));
            // Of the persist_favorite requests logged, exactly one was answered 200, and its body
            // carries "devildom":1.
            Assert.Contains("\"devildom\":1", Assert.Single(host.Requests("persist_favorite"), l => l.Contains(" -> 200 ")));
            JObject popup = DFOverlay.GetInstance().FindChild(S(190538));
            // Both the reward popup and the claimed mark must show. Waiting on only one of them
            // could read the other too early.
            Assert.True(host.Run(() => popup.IsActiveAndVisible() && root.FindChild(S(122373)).IsVisible(), 10));
            // The popup's count is the node's gold reward of 100.
            Assert.Equal("100", Count(popup.FindChild(S(190632))));
        }
    }
}
