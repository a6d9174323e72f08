// One test a shop and growth job (P1-P8 in JOBS.md): the program started the player's way (StartHost: title,
// game scene, lobby), the job's opener tapped, the stand-in server answering from its seed.
using System.Linq;
using Core;
using Xunit;

public class ShopJobTests
{
    static string S(int offset)
    {
        return StartHost.S(offset);
    }

    static string Text(JObject parent, string path)
    {
        return ((JDynamicText)parent.FindByPath(path)).GetText();
    }

    // the seed player with the UI tutorials done (else the first one holds the lobby's focus), and its keys set
    static StartHost Start(params string[] keyValues)
    {
        string[] seed = new[] { "tutorials", "[\"intro\",\"party\",\"magiclab\",\"fusion\",\"userelease\",\"fusion_board\",\"pvp\",\"spec_tow\"]" };
        return new StartHost(seedJson: StartHost.Seed(seed.Concat(keyValues).ToArray()));
    }

    // a lobby button tapped; lifted over the lobby's other buttons, which the scene puts at the same place
    static void Press(StartHost host, JObject button)
    {
        ((DFButton2)button).z_modifier_ = -20f;
        host.Tap(button);
    }

    // the overlay's confirm popup, once shown: its OK tapped
    static void Confirm(StartHost host)
    {
        JObject popup = DFOverlay.GetInstance().FindChild(S(190462));
        Assert.True(host.Run(() => popup.IsActiveAndVisible(), 10));
        host.Tap(popup.FindChild(S(190485)));
    }

    // P1: the header's first button opens the store on its first tab, a row an item with its price; an item sold for
    // gold is confirmed and bought from the server, whose answer becomes the player's gems and gold; a real-money item
    // stops at the billing stand-in, which answers unpaid: its message, no request, nothing given.
    [Fact]
    public void P1_StoreSellsAGoldItemThroughTheServerAndStopsARealMoneyItemUnpaid()
    {
        using (StartHost host = Start())
        {
            DFLobbyMaster lobby = host.Lobby();
            Press(host, lobby.FindByPath(S(135911) + "/" + S(160911)));
            JObject store = lobby.FindChild(S(160448));
            Assert.True(host.Run(() => store.IsActiveAndVisible(), 10));
            JObject rows = store.FindByPath("MainPanel/ItemList/UIScrollView/Panel");
            Assert.True(rows.FindChild("Item_1").IsVisible());
            Assert.False(rows.FindChild("Item_2").IsVisible()); // the first tab's two rows
            Assert.Equal("50", Text(rows, "Item_1/" + S(220589)));
            host.Tap(rows.FindChild("Item_1"));
            Confirm(host);
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGems() == 130, 15));
            Assert.Equal(4950, PlayerProgress.mbt().GetGold());
            Assert.Contains(host.Requests("hiveShowMsg"), l => l.Contains("\"id\":2") && l.Contains("-> 200"));
            JObject message = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 5));
            host.Tap(message.FindChild(S(16525)));
            host.Tap(rows.FindChild("Item_0"));
            Confirm(host);
            Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
            Assert.Equal("purchase_failed", Text(message, S(190555)));
            Assert.Equal(130, PlayerProgress.mbt().GetGems());
            Assert.Empty(host.Requests("item_purchase"));
            Assert.Empty(host.Requests("pc_item_purchase"));
        }
    }
}
