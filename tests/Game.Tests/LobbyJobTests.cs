// One test a lobby job (L1-L7 in JOBS.md), each started as the player starts it: the program's start into the lobby
// (StartHost), the job's opener tapped, the project's stand-in server answering from the seed.
using System.Linq;
using Core;
using Xunit;
using static StartHost;

public class LobbyJobTests
{
    private static JObject At(JObject parent, params int[] path)
    {
        // Maps each number through S and joins the names with "/". For example, At(p, 1, 2) finds
        // S(1)/S(2) under p.
        return parent.FindByPath(string.Join("/", path.Select(S)));
    }

    private static string Text(JObject parent, string path)
    {
        // Reads the text of the label at path. The node found must be a JDynamicText, or the cast
        // throws.
        return ((JDynamicText)parent.FindByPath(path)).GetText();
    }

    // L1: the lobby shows the player's name, level and energy, below the maximum with the refill countdown; the team
    // button opens its panel over the lobby with the footer locked, the back button closes it and gives the footer back;
    // so for the fusion button, which opens the same panel. The magic lab, not unlocked, shows its notice.
    [Fact]
    public void L1_LobbyShowsThePlayersStateAndBackClosesThePanelOpened()
    {
        using StartHost host = new StartHost(seedJson: Seed("nickname", "\"Aria\"", "energy", "12", "unlocks", "[]"));
        DFLobbyMaster lobby = host.Lobby();
        // The nickname is seeded as a JSON string, hence the escaped quotes in the seed.
        Assert.Equal("Aria", PlayerHost.LobbyLabel(160911, 160934));
        Assert.Equal("3", PlayerHost.LobbyLabel(160968, 160991));
        // The seed's 12 energy against a maximum of 30.
        Assert.Equal("12/30", PlayerHost.LobbyLabel(161012, 161037));
        // The refill countdown shows because energy is below its maximum.
        Assert.True(At(lobby, 135911, 161012, 161037, 95407).IsActiveAndVisible());
        // battle stands for the footer: its enabled flag is what shows the footer locked or given
        // back.
        DFButton2 battle = (DFButton2)At(lobby, 160262, 160285), team = (DFButton2)At(lobby, 160262, 160355);
        JObject heroes = At(lobby, 160388);
        host.Tap(team);
        Assert.True(host.Run(() => heroes.IsActiveAndVisible(), 5));
        // While the team panel is open, the footer's battle button is disabled.
        Assert.False(battle.button_enabled_);
        host.Tap(At(lobby, 135928));
        Assert.True(host.Run(() => !heroes.IsActiveAndVisible(), 5));
        // Back re-enables the footer, and the team button shows again.
        Assert.True(battle.button_enabled_ && team.IsActiveAndVisible());
        // The fusion button opens the same heroes panel as the team button.
        host.Tap(At(lobby, 160262, 160423));
        Assert.True(host.Run(() => heroes.IsActiveAndVisible(), 5));
        host.Tap(At(lobby, 135928));
        Assert.True(host.Run(() => !heroes.IsActiveAndVisible() && battle.button_enabled_, 5));
        // The seed's empty unlocks list leaves the magic lab locked, so its button brings up the
        // overlay notice.
        host.Tap(At(lobby, 160262, 160471));
        JObject message = DFOverlay.GetInstance().FindChild(S(190538));
        Assert.True(host.Run(() => message.IsActiveAndVisible() && Text(message, S(190555)) == "The Magic Lab is not open to you yet.", 5));
    }

    // L2: the header's claim button (the daily reward, due: its badge on, "Claim") sends the claim; the answer refills
    // the energy and opens the package shop over the lobby (a tap on it where an NPC stands behind reaches no NPC); back
    // to the lobby, the header shows the energy refilled and the claim button the time to the next claim, its badge off.
    [Fact]
    public void L2_DailyClaimRefillsTheEnergyAndOpensThePackages()
    {
        using StartHost host = new StartHost(seedJson: Seed("energy", "12", "nextClaim", "0", "npcTime2", "\"2001-01-01 00:00:00\""));
        DFLobbyMaster lobby = host.Lobby();
        JObject packages = At(lobby, 161574), claim = At(lobby, 161306, 161543);
        // A nextClaim of 0 makes the daily reward due, so its badge shows.
        Assert.True(claim.FindChild(S(150203)).IsActiveAndVisible());
        Assert.Equal("Claim", Text(claim, S(162286)));
        host.Tap(claim);
        Assert.True(host.Run(() => packages.IsActiveAndVisible(), 10));
        // The claim request was answered 200; the lines are matched on "-> 200".
        Assert.Contains(host.Requests("fquest_demand_event"), l => l.Contains("-> 200"));
        // The claim's answer fills energy from 12 to the maximum of 30.
        Assert.Equal(30, PlayerProgress.GetInstance().GetEnergy());
        // The package shop now covers the lobby, and this tap lands where an NPC stands behind it.
        host.Tap(At(lobby, 159871, 9300, 159921, 15582, 160049));
        // No reward request is sent within two seconds, so Run gives up and returns false.
        Assert.False(host.Run(() => host.Requests("event_reward").Length > 0, 2));
        host.Tap(At(lobby, 135928));
        Assert.True(host.Run(() => !packages.IsActiveAndVisible(), 5));
        // Back in the lobby, the header shows 30 of 30.
        Assert.Equal("30/30", PlayerHost.LobbyLabel(161012, 161037));
        Assert.True(host.Run(() => !claim.FindChild(S(150203)).IsActiveAndVisible(), 5));
        // The next claim is about a day away, so the countdown reads 23:59 and some seconds.
        Assert.StartsWith("23:59:", Text(claim, S(162286)));
    }

    // L3: the account bar's button opens the stats panel on the player's points; two points planned on gold, one on
    // gems taken back (and a "-" where nothing is planned), the plan is submitted through the confirm popup; the
    // answer's points become the player's and the panel shows them. Their paid reset (L7), with fewer action points than
    // it costs, is refused, naming them, and nothing is sent.
    [Fact]
    public void L3_StatPointsPlannedAndSubmittedBecomeThePlayersAllocation()
    {
        using StartHost host = new StartHost(seedJson: Seed("actionPoints", "5"));
        DFLobbyMaster lobby = host.Lobby();
        JObject stats = At(lobby, 161688), gold = stats.FindByPath("BottomPanel/ItemIcongold"), gems = stats.FindByPath("BottomPanel/ItemIcongems");
        Assert.True(At(lobby, 159848, 1820).IsActiveAndVisible());
        Assert.False(At(lobby, 159848, 1820, 154745).IsActiveAndVisible()); // the leader's look: no level of its own beside the bar's
        // The account bar's button opens the stats panel.
        host.Tap(At(lobby, 159848, 1788));
        Assert.True(host.Run(() => stats.IsActiveAndVisible(), 5));
        // Nothing is planned yet: 0 of the 5 points on gold.
        Assert.Equal("0/5", Text(gold, "Left"));
        host.Tap(gold.FindChild("PlusButton"));
        host.Tap(gold.FindChild("PlusButton"));
        host.Tap(gems.FindChild("PlusButton"));
        host.Tap(gems.FindChild("MinusButton"));
        // Gems go up once and down twice but stay at 0, so a minus at zero plans nothing.
        host.Tap(gems.FindChild("MinusButton"));
        Assert.Equal("2/5", Text(gold, "Left"));
        Assert.Equal("0/5", Text(gems, "Left"));
        // ButtonReset opens the confirm popup that submits the plan.
        host.Tap(stats.FindChild("ButtonReset"));
        JObject confirm = DFOverlay.GetInstance().FindChild(S(190462));
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
        host.Tap(confirm.FindChild(S(190485)));
        // The wait needs both the request sent and the answer's message showing.
        Assert.True(host.Run(() => host.Requests("sendCharacterViewLog").Length > 0 && DFOverlay.GetInstance().FindChild(S(190538)).IsActiveAndVisible(), 10));
        // The plan sent lists only gold with 2; gems, with nothing planned, are left out.
        Assert.Contains("\"partnerToUserIdMap\":{\"gold\":2}", host.Requests("sendCharacterViewLog")[0]);
        Assert.Equal(2, PlayerProgress.GetInstance().GetAccount().GetAllocations()["gold"]);
        Assert.Equal("2/5", Text(gold, "Left"));
        // Closes the message so the next popup can be read on its own.
        host.Tap(DFOverlay.GetInstance().FindByPath(S(190538) + "/" + S(16525)));
        host.Tap(stats.FindChild("ButtonBuy"));
        // The paid reset costs more than the 5 action points, so it is refused with this message.
        Assert.Equal("Not enough action points.", Text(DFOverlay.GetInstance().FindChild(S(190538)), S(190555)));
        // The refusal comes before any reset request is sent.
        Assert.Empty(host.Requests("hello_push"));
    }

    // L5: the team panel shows the first party preset; in its edit page a hero of the roster is put in the first
    // slot; a second hero of the same kind is refused for the second slot with its message, another kind taken; its
    // sort button reorders the page's list; back sends the three presets and the panel shows the heroes in the preset,
    // with their levels. Its hero list shows the roster's levels and sorts them by level; a hero's status opens; a
    // swipe brings the last rows; in its multi-edit a party's hero is refused, two others are picked (the value label
    // sums their worth, an unpick drops it) and sold:
    // the gold rises by that worth, the popup lists it, the list and the count redraw; slots bought, then refused for
    // too few gems; two backs lead to the lobby.
    [Fact]
    public void L5_APartyPresetEditedIsSavedAndShown()
    {
        // Six heroes with ids (oc) 1 to 6. Their pc values, 3, 2, 2, 2, 9 and 11, are the levels
        // the lists show.
        string heroes = "[{\"oc\":1,\"qs\":1,\"rc\":1,\"pc\":3,\"ec\":0},{\"oc\":2,\"qs\":2,\"rc\":1,\"pc\":2,\"ec\":0},"
            + "{\"oc\":3,\"qs\":3,\"rc\":1,\"pc\":2,\"ec\":0},{\"oc\":4,\"qs\":1,\"rc\":1,\"pc\":2,\"ec\":0},"
            + "{\"oc\":5,\"qs\":2,\"rc\":1,\"pc\":9,\"ec\":0},{\"oc\":6,\"qs\":3,\"rc\":1,\"pc\":11,\"ec\":0}]";
        using StartHost host = new StartHost(seedJson: Seed("heroes", heroes, "parties", "[[],[3],[]]", "gems", "8"));
        DFLobbyMaster lobby = host.Lobby();
        host.Tap(At(lobby, 160262, 160355));
        JObject party = At(lobby, 160388, 2090, 136250), main = party.FindByPath("mainContainer/" + S(193755));
        JObject edit = main.FindChild(S(193973)), slot = main.FindByPath("packsContainer/portrait1");
        JObject message = DFOverlay.GetInstance().FindChild(S(190538));
        // item(i) is row i of the edit page's hero list.
        System.Func<int, JObject> item = i => edit.FindByPath("partyPool/UIScrollView/Panel/Item_" + i);
        Assert.True(host.Run(() => party.IsActiveAndVisible(), 5));
        Assert.Equal("Party 1", Text(main, S(193778) + "/textLabel"));
        host.Tap(main.FindByPath("packsContainer/editPartyButton"));
        Assert.True(host.Run(() => edit.IsActiveAndVisible(), 5));
        // A slot is picked first, then the hero to put in it.
        host.Tap(edit.FindChild("premadePortrait"));
        host.Tap(item(0));
        host.Tap(edit.FindChild("defaultPortrait"));
        host.Tap(item(3)); // a second knight: refused
        Assert.True(message.IsActiveAndVisible());
        Assert.Equal("Knight is of the same kind and is in the party already.", Text(message, S(190555)));
        host.Tap(message.FindChild(S(16525)));
        host.Tap(edit.FindChild("defaultPortrait"));
        host.Tap(item(1));
        JObject frame = edit.FindByPath("randomPortrait/" + S(17506));
        host.Tap(edit.FindChild("randomPortrait")); // an empty slot picked up, then a filled one tapped: nothing to swap, the pick kept
        host.Tap(edit.FindChild("premadePortrait"));
        Assert.True(frame.IsActiveAndVisible());
        host.Tap(edit.FindChild("randomPortrait")); // and put down
        Assert.False(frame.IsActiveAndVisible());
        // These taps go through the Tap helper because the same button pressed again within its
        // click lock would be ignored.
        for (int i = 0; i < 4; i++) Tap(host, edit.FindChild("castButton")); // attack, healRatio, hpRatio, level
        Assert.Equal("11", item(0).FindChild(S(154745)).GetComponent<tk2dTextMesh>().text); // the list sorted: the mage of level 11 first
        Tap(host, edit.FindChild("castButton")); // round to the order obtained, the sort that the hero list then opens on
        host.Tap(At(lobby, 135928));
        Assert.True(host.Run(() => host.Requests("updateNetMasterMetricScale").Any(l => l.Contains("-> 200")), 10));
        // The first preset now holds heroes 1 and 2; the other two are sent unchanged.
        Assert.Contains("\"param\":[[1,2],[3],[]]", host.Requests("updateNetMasterMetricScale")[0]);
        Assert.True(host.Run(() => !edit.IsActiveAndVisible() && main.FindChild("packsContainer").IsActiveAndVisible(), 5));
        Assert.Equal(new[] { 1, 2 }, PlayerProgress.GetInstance().GetTrack().GetSlotOrder(0));
        Assert.True(slot.FindChild(S(154745)).IsActiveAndVisible());
        // The slot's level label shows its hero's level.
        Assert.Equal("2", slot.FindChild(S(154745)).GetComponent<tk2dTextMesh>().text); // its hero's level (pc 2), as its status shows it
        JObject list = At(lobby, 160388, 2090, 153415).FindByPath("TopBar/LeftControls"), confirm = DFOverlay.GetInstance().FindChild(S(190462));
        System.Func<int, JObject> hero = i => list.FindByPath("Pool/UIScrollView/Panel/Item_" + i);
        // Lists the level labels of the visible rows among the first four, with "-" where a row's
        // level is hidden.
        System.Func<string> levels = () => string.Join(" ", Enumerable.Range(0, 4).Select(hero).Where(h => h.IsActiveAndVisible()).Select(h => h.FindChild(S(154745))).Select(l => l.IsActiveAndVisible() ? l.GetComponent<tk2dTextMesh>().text : "-"));
        host.Tap(At(lobby, 160388, 2090, 239587));
        Assert.True(host.Run(() => list.IsActiveAndVisible(), 5));
        // The rows' starting order gives levels 3, 2, 2, 2.
        Assert.Equal("3 2 2 2", levels());
        // Six heroes held out of 20 slots.
        Assert.Equal("Hero Count: 6/20", Text(list, "MultiEdit/Label"));
        for (int i = 0; i < 2; i++) Tap(host, list.FindChild("SortButton")); // value_text, attack, healRatio
        Assert.Equal("Sort: by Recovery", Text(list, "SortButton/Label"));
        Assert.Equal("9 2 11 3", levels()); // the recovery that each one's status shows, highest first: 21 16 14 12
        for (int i = 0; i < 2; i++) Tap(host, list.FindChild("SortButton")); // hpRatio, level
        // By level, highest first: 11, 9, 3, 2.
        Assert.Equal("11 9 3 2", levels());
        host.Tap(hero(1));
        Assert.True(host.Run(() => lobby.FindChild(S(160711)).IsActiveAndVisible(), 5));
        Assert.Equal("Archer & 9", Text(lobby.FindChild(S(160711)), "party/party_main/Exp"));
        host.Tap(At(lobby, 135928));
        // The tap puts the list into picking mode, as the worth label that follows shows.
        host.Tap(list.FindChild("MultiExitButton"));
        System.Func<string> worth = () => Text(list, "SortMenu/Panel/NumHeroesLabel"); // the picked heroes' worth: data01's gold 10 a level
        host.Tap(hero(0));
        // Worth is 10 gold a level: the level-11 mage gives 110.
        Assert.Equal("110", worth()); // the mage of level 11
        // Swipes 250 units up over five moves.
        Swipe(hero(1), 250f);
        Assert.Equal("3 2 2 2", levels());
        host.Tap(hero(0)); // in a party: refused
        host.Tap(hero(3));
        // Adding the level-2 knight gives 110 + 20 = 130.
        Assert.Equal("130", worth()); // and the knight of level 2
        // The same row tapped twice in a row goes through the Tap helper so that the click lock
        // does not swallow it.
        Tap(host, hero(3));
        Assert.Equal("110", worth()); // unpicked
        Tap(host, hero(3));
        Assert.Equal("2", Text(list, "SortMenu/Panel/NumSelectedLabel"));
        Assert.Equal("130", worth());
        int gold = PlayerProgress.GetInstance().GetGold();
        host.Tap(list.FindByPath("SortMenu/Panel/ApplyButton"));
        // Selling needs two confirms: this one, then one for heroes of a rank.
        Assert.Equal("Would you like to remove 2 Heroes from the Raid party?", Text(confirm, S(190515) + "/" + S(15582)));
        Tap(host, confirm.FindChild(S(190485)));
        Tap(host, confirm.FindChild(S(190485))); // and the confirm of heroes of a rank
        Assert.True(host.Run(() => Text(list, "MultiEdit/Label") == "Hero Count: 4/20", 5));
        // The sold heroes are sent by id: 6, the level-11 mage, and 4, the level-2 knight.
        Assert.Contains("\"param\":[6,4]", host.Requests("sell_characters")[0]);
        Assert.Equal("9 3 2 2", levels());
        // Gold rises by exactly the 130 the label showed.
        Assert.Equal(gold + 130, PlayerProgress.GetInstance().GetGold()); // paid the worth the label showed
        Assert.True(message.IsActiveAndVisible());
        Assert.Equal("You received Gold x130!", Text(message, S(190555)));
        host.Tap(message.FindChild(S(16525)));
        // Buying slots raises the capacity from 20 to 24.
        Tap(host, list.FindChild("MultiButton"));
        Tap(host, confirm.FindChild(S(190485)));
        Assert.True(host.Run(() => Text(list, "MultiEdit/Label") == "Hero Count: 4/24", 5));
        host.Tap(message.FindChild(S(16525)));
        Tap(host, list.FindChild("MultiButton"));
        Tap(host, confirm.FindChild(S(190485)));
        // The second purchase is refused for too few gems.
        Assert.Equal("Not enough gems.", Text(message, S(190555)));
        // Only the first purchase sent a request; the refusal came first.
        Assert.Single(host.Requests("store_check"));
        host.Tap(message.FindChild(S(16525)));
        JObject team = At(lobby, 160388), heroPanel = At(lobby, 160388, 2090, 153415);
        host.Tap(At(lobby, 135928)); // back: the list slides down off the screen (the lobby's box), the party page comes back to its place
        // The list counts as off the screen once its top edge is below the lobby's bottom edge,
        // using the team panel's height for the list.
        Assert.True(host.Run(() => heroPanel.transform.position.y + team.GetScaledSize().y / 2 <= lobby.transform.position.y - lobby.GetScaledSize().y / 2, 5));
        // The party page is back exactly at the team panel's position: the squared distance is 0.
        Assert.True(party.IsActiveAndVisible() && (party.transform.position - team.transform.position).sqrMagnitude == 0f);
        host.Tap(At(lobby, 135928));
        // The second back leaves both the team panel and the list hidden, with the lobby showing.
        Assert.True(host.Run(() => PlayerHost.InLobby() && !team.IsActiveAndVisible() && !list.IsActiveAndVisible(), 5));
    }

    // a tap after the button's click lock of a quarter second (DFButton2.SetClickHandler) since its last
    private static void Tap(StartHost host, JObject button)
    {
        // Waits 0.3 seconds, longer than the quarter-second lock, so the tap that follows is
        // accepted.
        host.Run(() => false, 0.3);
        host.Tap(button);
    }

    // a swipe on a list: the pointer pressed on it, moved up, let go
    private static void Swipe(JObject on, float up)
    {
        // Six steps from 0 to 5, each moving a fifth of the way up: 50 units per step for 250. The
        // pointer is held through step 4 and let go at step 5.
        for (int step = 0; step <= 5; step++)
        {
            UnityEngine.Input.SetMouse(on.transform.position + new UnityEngine.Vector3(0f, up * step / 5f, 0f), step < 5);
            UnityEngine.PlayerLoop.Tick(PlayerHost.FrameTime);
        }
    }

    // L6: the party picker before a PvP fight (the preview button's arena, its party button) opens on the first preset
    // the server keeps: its heroes in the portraits, the other slots empty; the arrow turns to the next preset, which
    // the picker remembers for the arena: back in the arena, its label and portraits show that preset. Opened again,
    // back slides the picker down off the screen.
    [Fact]
    public void L6_PartyPickerShowsThePresetsAndRemembersTheOneChosen()
    {
        using StartHost host = new StartHost(seedJson: Seed("parties", "[[1,2],[3],[]]"));
        DFLobbyMaster lobby = host.Lobby();
        JObject pvp = At(lobby, 160657);
        DFMiniPartyPanel picker = lobby.GetMiniPartyPanel();
        // shown(i) tells whether portrait i of the picker shows a level, which is how filled slots
        // are told from empty ones.
        System.Func<int, bool> shown = i => picker.FindChild(S(169537) + i).FindChild(S(154745)).IsActiveAndVisible();
        host.Tap(At(lobby, 160262, 160636));
        Assert.True(host.Run(() => pvp.IsActiveAndVisible(), 10));
        // The arena opens on the first preset kept by the server.
        Assert.Equal("Party 1", Text(pvp, S(200622) + "/" + S(200884)));
        System.Func<int, bool> level = i => At(pvp, 200622).FindByPath(S(200940) + i + "/" + S(154745)).IsActiveAndVisible();
        Assert.True(At(pvp, 200622).FindChild(S(200940) + 1).IsActiveAndVisible());
        // The arena's own portraits show heroes by their looks alone, so neither has a level
        // label.
        Assert.False(level(0) || level(1)); // its heroes by their looks: no level
        JObject opponent = pvp.FindByPath(S(200975) + "0/" + S(193834) + "0");
        Assert.True(host.Run(() => opponent.IsActiveAndVisible(), 10));
        Assert.False(opponent.FindChild(S(154745)).IsActiveAndVisible()); // an opponent's hero by its kind only: no level
        host.Tap(At(pvp, 200622, 200909));
        Assert.True(host.Run(() => picker.IsActiveAndVisible(), 5));
        Assert.Equal("Party 1", Text(picker, S(169686)));
        Assert.Equal("Choose the party to fight with.", Text(picker, S(169814)));
        // Preset 1 holds heroes 1 and 2, so the first two portraits are filled and the third is
        // empty.
        Assert.True(shown(0) && shown(1) && !shown(2));
        // The arrow turns to preset 2, which holds only hero 3.
        host.Tap(picker.FindChild(S(169643)));
        Assert.Equal("Party 2", Text(picker, S(169686)));
        Assert.True(shown(0) && !shown(1));
        // The picker saves the zero-based index of the preset chosen: 1 for Party 2.
        Assert.Equal(1, picker.GetSavedValue(S(6495)));
        host.Tap(picker.FindChild(S(169735)));
        JObject info = At(pvp, 200622);
        // Back in the arena, the first portrait shows once the chosen preset has been applied.
        Assert.True(host.Run(() => info.FindChild(S(200940) + 0).IsActiveAndVisible(), 5));
        Assert.Equal("Party 2", Text(info, S(200884)));
        Assert.False(info.FindChild(S(200940) + 1).IsActiveAndVisible());
        host.Tap(At(pvp, 200622, 200909));
        // A positive w shows the picker has been laid out again before back is tapped.
        Assert.True(host.Run(() => picker.GetPosition().w > 0f, 5));
        host.Tap(At(lobby, 135928));
        // The picker is gone once its top edge is at or below the lobby's bottom edge.
        Assert.True(host.Run(() => picker.transform.position.y + picker.GetScaledSize().y / 2 <= lobby.transform.position.y - lobby.GetScaledSize().y / 2, 5));
    }

    // L7: the overlay's confirm popup on the stats panel's paid reset: Cancel closes it without a request, OK sends
    // the reset, whose answer's message shows.
    [Fact]
    public void L7_ConfirmPopupCancelSendsNothingAndOkShowsTheAnswersMessage()
    {
        using StartHost host = new StartHost(seedJson: Seed("ActionPoints", "{\"gold\":1}"));
        DFLobbyMaster lobby = host.Lobby();
        JObject stats = At(lobby, 161688), confirm = DFOverlay.GetInstance().FindChild(S(190462)), message = DFOverlay.GetInstance().FindChild(S(190538));
        host.Tap(At(lobby, 159848, 1788));
        Assert.True(host.Run(() => stats.IsActiveAndVisible(), 5));
        host.Tap(stats.FindChild("ButtonBuy"));
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
        Assert.Equal("Cancel", Text(confirm, S(16373) + "/" + S(9791)));
        host.Tap(confirm.FindChild(S(16373)));
        // Cancel closes the popup at once, with no wait, and sends nothing.
        Assert.False(confirm.IsActiveAndVisible());
        host.Tap(stats.FindChild("ButtonBuy"));
        Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
        host.Tap(confirm.FindChild(S(190485)));
        Assert.True(host.Run(() => message.IsActiveAndVisible(), 10));
        // Only the confirmed reset sent a request.
        Assert.Single(host.Requests("hello_push"));
        Assert.Equal("Your stat points are back to spend again.", Text(message, S(190555)));
        // After the reset the player has no allocations left.
        Assert.Empty(PlayerProgress.GetInstance().GetAccount().GetAllocations());
    }
}
