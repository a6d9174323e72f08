// One test per social job (S1-S9 of JOBS.md): the program started the player's way (StartHost: title, start,
// game scene, lobby), the job's opener tapped, the stand-in game server answering from its seed, and what the
// player then sees (texts, rows) and the state that changed.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Core;
using UnityEngine;
using Xunit;

public class SocialJobTests
{
    static string S(int offset)
    {
        return StartHost.S(offset);
    }

    static StartHost Start(params string[] keyValues)
    {
        return new StartHost(seedJson: StartHost.Seed(keyValues));
    }

    static JDynamicText Text(JObject parent, string path)
    {
        return (JDynamicText)parent.FindByPath(path);
    }

    static string Arg(JObject parent, string path, int index)
    {
        return Text(parent, path).string_args_[index];
    }

    static string Row(int i)
    {
        return "UIScrollView/Panel/Item_" + i;
    }

    static void Type(StartHost host, string text)
    {
        TouchScreenKeyboard.Current.text = text;
        host.Run(() => false, 0.1);
        TouchScreenKeyboard.Current.Submit(text);
        host.Run(() => false, 0.1);
    }

    // the overlay's message or confirm popup, once shown: its text; its button tapped
    static string Answer(StartHost host, int dialog, string text, int button)
    {
        JObject shown = DFOverlay.GetInstance().FindChild(S(dialog));
        Assert.True(host.Run(() => shown.IsActiveAndVisible(), 10));
        string said = Text(shown, text).GetText();
        host.Tap(shown.FindChild(S(button)));
        return said;
    }

    static string Message(StartHost host)
    {
        return Answer(host, 190538, S(190555), 16525);
    }

    // the seed with its first player a master of the guild "Dawn Blades", which Seeker asks to join
    static StartHost GuildMember()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed("guildId", "\"101\"",
            "gold", "500"));
        JsonObject guild = (JsonObject)((JsonArray)seed["guilds"])[0];
        ((JsonArray)guild["members"]).Add(JsonNode.Parse("{\"uid\":1,\"rank\":\"master\",\"contribution\":0}"));
        ((JsonArray)seed["players"]).Add(JsonNode.Parse("{\"uid\":5,\"userkey\":\"wren\",\"nickname\":\"Wren\",\"level\":3}"));
        guild["requests"] = JsonNode.Parse("[4,5]");
        return new StartHost(seedJson: seed.ToJsonString());
    }

    // the special battle hub, opened by the lobby's closeButton (161818); its modes are the player's unlocks (the seed
    // player has them, as the guild and arena buttons)

    static JObject OpenHub(StartHost host, DFLobbyMaster lobby)
    {
        JObject hub = lobby.FindChild(S(160314));
        host.Tap(lobby.FindByPath(S(161818)));
        Assert.True(host.Run(() => hub.FindChild("Scroll").IsActiveAndVisible(), 5));
        return hub;
    }

    // the battle that a mode's answer starts: the lobby gone, the board's first turn
    static DFBoardMaster Board(StartHost host, DFLobbyMaster lobby)
    {
        DFBoardMaster board = (DFBoardMaster)BattleJobTests.Master().FindChild(S(9311));
        Assert.True(host.Run(() => board.__nc3c2c3dcff3b4badbcd94162(false), 30));
        Assert.False(lobby.IsVisible());
        return board;
    }

    // the other side's heroes (the board's targets, of these templates) shown; the battle played to its end, each
    // hero's path drawn in turn (the other side strikes back between the turns) until done shows
    static void Play(StartHost host, DFBoardMaster board, Func<bool> done, params int[] templates)
    {
        Assert.Equal(templates, board.GetTargets().Select(t => ((TutorialStep)t.GetState()).GetProfileId()));
        Assert.All(board.GetTargets(), t => Assert.True(t.IsVisible()));
        for (int i = 0; i < 30 && !done(); i++)
            if (host.Run(() => done() || board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 10) && !done())
                BattleJobTests.Drag(board, BattleJobTests.Row(i % BattleJobTests.Party().__n3dae53a9e8006ebb10e79532().Length));
        Assert.True(host.Run(done, 15));
        Assert.All(board.GetTargets(), t => Assert.True(t.IsReady()));
    }

    static JDynamicText Title()
    {
        return (JDynamicText)BattleJobTests.Master().FindChild(S(102610)).FindByPath(S(2077) + "/" + S(9791));
    }

    // S1: a player without a guild founds one (a name asked for first, the price confirmed); the lobby's guild
    // button opens the guild home with its members; the join requests list Seeker, who is accepted; the level tab (a
    // tab no one could tap before) shows the guild's level; a donation (the donate button behind it taking no tap) typed on
    // the keyboard (0 refused, the donation shown again) and confirmed
    // is sent and paid; the daily bonus is claimed; one back closes the guild. A request to a guild that approves shows its
    // pending page.
    [Fact]
    public void S1_GuildHomeListsTheMembersAndTheLevelTabTakesADonation()
    {
        using (StartHost host = Start())
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject guild = lobby.FindChild(S(161628)), create = guild.FindChild(S(147975));
            host.Tap(lobby.FindByPath(S(161306) + "/" + S(161603)));
            Assert.True(host.Run(() => guild.IsActiveAndVisible(), 20));
            host.Tap(guild.FindByPath(S(146612) + "/" + S(146653) + "/" + S(146670)));
            host.Tap(create.FindChild(S(148047)));
            Assert.Equal("Please enter a valid value.", Message(host));
            host.Tap(create.FindChild(S(148012)));
            Type(host, "Night Owls");
            Assert.Equal("Found the guild Night Owls for 100 gold?", Answer(host, 190462, "confirmText/scrollBackground", 190485));
            Assert.Equal("The guild Night Owls is founded!", Message(host));
            Assert.Contains(host.Requests("guild_create"), l => l.Contains("Night Owls") && l.Contains("-> 200"));
            JObject notice = guild.FindChild(S(148999)); // the new guild's notice, then the guild, close with one back each
            Assert.True(host.Run(() => notice.IsActiveAndVisible(), 15));
            host.Tap(lobby.FindChild(S(135928)));
            Assert.True(host.Run(() => !notice.IsVisible() && guild.IsActiveAndVisible(), 5));
            host.Tap(lobby.FindChild(S(135928)));
            Assert.True(host.Run(() => !guild.IsVisible(), 5));
        }
        using (StartHost host = GuildMember())
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject guild = lobby.FindChild(S(161628));
            host.Tap(lobby.FindByPath(S(161306) + "/" + S(161603)));
            JObject members = guild.FindByPath(S(146612) + "/" + S(147086) + "/" + S(147196) + "/" + S(136764));
            Assert.True(host.Run(() => members.FindByPath(Row(2)).IsActiveAndVisible(), 20));
            JObject notice = guild.FindChild(S(148999)); // the guild's notice, shown on the first visit until closed
            Assert.True(notice.IsActiveAndVisible());
            host.Tap(notice.FindByPath(S(149082) + "/" + S(149187)));
            Assert.True(host.Run(() => !notice.IsActiveAndVisible(), 5));
            Assert.Equal("Dawn Blades", Arg(guild, S(146612) + "/" + S(146762), 1));
            Assert.Equal(new[] { "Finder", "Helper", "Rival" }, Enumerable.Range(0, 3).Select(i => Arg(members, Row(i) + "/" + S(124068), 1)).OrderBy(n => n));
            Assert.Contains("Lv.5 Rival", Enumerable.Range(0, 3).Select(i => Text(members, Row(i) + "/" + S(124068)).GetText()));
            Assert.Equal(new[] { "wood", "water", "fire" }, Enumerable.Range(0, 3).Select(i => members.FindByPath(Row(i) + "/" + S(124039) + "/" + S(97042)).GetComponent<tk2dSprite>().CurrentSprite.name)); // each member's hero: Rival's archer, Helper's mage, Finder's knight
            host.Tap(members.FindChild(S(147349))); // the join requests
            Assert.Equal("Lv.2 Seeker", Text(members, Row(0) + "/" + S(124068)).GetText());
            host.Tap(members.FindByPath(Row(1) + "/" + S(145514))); // Wren's request turned down
            Assert.Equal("Turn down the request of Wren?", Answer(host, 190462, "confirmText/scrollBackground", 190485));
            Assert.Equal("You turned down Wren's request.", Message(host));
            Assert.Contains(host.Requests("guild_reject_member"), l => l.Contains("\"targetClientUID\":\"5\""));
            host.Tap(members.FindByPath(Row(0) + "/" + S(145475)));
            Assert.True(host.Run(() => DFOverlay.GetInstance().FindChild(S(190462)).IsActiveAndVisible(), 5));
            host.Tap(DFOverlay.GetInstance().FindByPath(S(190462) + "/" + S(190485)));
            Assert.True(host.Run(() => members.FindByPath(Row(3)).IsActiveAndVisible(), 15)); // Seeker a member
            Assert.Contains(host.Requests("guild_accept_member"), l => l.Contains("\"targetClientUID\":\"4\"") && l.Contains("-> 200"));
            JObject joined = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => joined.IsActiveAndVisible(), 5));
            Assert.Equal("Seeker joined the guild.", Text(joined, S(190555)).GetText());
            host.Tap(joined.FindChild(S(16525)));
            JObject area = guild.FindByPath(S(146612) + "/" + S(147086));
            host.Tap(area.FindChild(S(147165)));
            JObject level = area.FindChild(S(147422));
            Assert.True(level.IsActiveAndVisible());
            Assert.False(((DFButton2)area.FindChild(S(147165))).button_enabled_);
            Assert.Equal("1500", Arg(level, S(146753), 2));
            host.Tap(level.FindChild(S(147514)));
            host.Tap(level.FindChild(S(147514))); // behind the donation: its tap taken by the donation
            host.Tap(guild.FindByPath(S(149212) + "/" + S(148012)));
            Type(host, "0");
            Assert.Equal("Please enter a valid value.", Message(host));
            Assert.True(host.Run(() => guild.FindChild(S(149212)).IsActiveAndVisible(), 5)); // the donation shown again
            host.Tap(guild.FindByPath(S(149212) + "/" + S(148012)));
            Type(host, "100");
            JObject confirm = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
            host.Tap(confirm.FindChild(S(190485)));
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGold() == 400, 15));
            Assert.Contains(host.Requests("guild_donate"), l => l.Contains("\"amount\":100") && l.Contains("-> 200"));
            Message(host); // the donation's thanks
            host.Tap(guild.FindByPath(S(146612) + "/" + S(102571) + "/" + S(146966)));
            Assert.Equal("You received Gold x200!", Message(host));
            Assert.Equal("You claimed today's guild bonus.", Message(host));
            Assert.Equal(600, PlayerProgress.mbt().GetGold());
            host.Tap(lobby.FindChild(S(135928))); // one back closes the guild
            Assert.True(host.Run(() => !guild.IsActiveAndVisible(), 5));
        }
        using (StartHost host = Start()) // a request to Iron Wolves, which approves its members: the pending page, again from the lobby
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject guild = lobby.FindChild(S(161628)), rows = guild.FindByPath(S(147722) + "/" + S(147794));
            JDynamicText status = Text(guild, S(146612) + "/" + S(146653) + "/" + S(146753));
            host.Tap(lobby.FindByPath(S(161306) + "/" + S(161603)));
            Assert.True(host.Run(() => guild.IsActiveAndVisible(), 20));
            host.Tap(guild.FindByPath(S(146612) + "/" + S(146653) + "/" + S(146697)));
            Assert.True(host.Run(() => rows.FindByPath(Row(1)).IsActiveAndVisible(), 10));
            host.Tap(rows.FindByPath(Row(1) + "/Plate"));
            Assert.Equal("Join the guild Iron Wolves?", Answer(host, 190462, "confirmText/scrollBackground", 190485));
            Assert.Equal("Your request to join was sent. Wait for the guild's answer.", Message(host));
            for (int i = 0; i < 2; i++) // after the request's OK, then from the guild button again: no message; back to the lobby
            {
                Assert.True(host.Run(() => status.IsActiveAndVisible(), 15));
                Assert.Equal("Your request to join Iron Wolves is waiting for the guild's answer.", status.GetText());
                Assert.False(DFOverlay.GetInstance().FindChild(S(190538)).IsActiveAndVisible());
                for (int k = 0; k < 2 && guild.IsActiveAndVisible(); k++) host.Tap(lobby.FindChild(S(135928))); // the notice (once), the guild
                Assert.True(host.Run(() => !guild.IsActiveAndVisible(), 5));
                if (i == 0) host.Tap(lobby.FindByPath(S(161306) + "/" + S(161603)));
            }
        }
    }

    // S2: the hub's guild hunt mode lists the guilds of the answer and the hunt's counts; its leaderboard (opened
    // twice, no gems taken) shows the hunts each guild's members won, and its back shows the hunt again; joining shows the
    // contractor's defenders (back slides the party picker off), and one chosen and confirmed is sent; the hunt's battle starts from its answer
    // with the saved party (2, 3 of the three heroes) against the defenders at their level; won, its
    // card's plate tells the hunts left and, its OK tapped, goes back to the lobby without it, the roster whole again.
    [Fact]
    public void S2_GuildHuntListsTheGuildsAndAChosenDefenderIsJoined()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed("parties", "[[2,3],[1],[1]]")); // the party 2, 3 of the heroes 1-3
        seed["players"][1]["hunt"] = JsonNode.Parse("{\"wins\":2}"); // Rival's hunts won (Dawn Blades)
        seed["players"][3]["hunt"] = JsonNode.Parse("{\"wins\":4}"); // Seeker's (Iron Wolves)
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject hub = OpenHub(host, lobby);
            JObject hunt = hub.FindChild(S(162188));
            host.Tap(hub.FindByPath("Scroll/RaidButton"));
            Assert.True(host.Run(() => hunt.IsActiveAndVisible(), 20));
            JObject select = hunt.FindChild(S(143637));
            JObject guilds = select.FindByPath(S(143823) + "/UIScrollView/Panel");
            Assert.Equal(new[] { "Lv.2 Dawn Blades", "Lv.1 Iron Wolves" }, Enumerable.Range(0, 2).Select(i => Text(guilds, "Item_" + i + "/" + S(124068)).GetText()));
            Assert.False(guilds.FindByPath("Item_2").IsActiveAndVisible());
            Assert.Equal(new[] { "wood", "fire" }, Enumerable.Range(0, 2).Select(i => guilds.FindByPath("Item_" + i + "/" + S(124039) + "/" + S(97042)).GetComponent<tk2dSprite>().CurrentSprite.name)); // the masters' heroes: Rival's archer, Seeker's knight
            Assert.Equal("3", Arg(select, S(143689), 1)); // attempts left
            JObject board = lobby.FindChild(S(157710)), rows = board.FindByPath(S(158282) + "/UIScrollView/Panel");
            for (int k = 0; k < 2; k++)
            {
                host.Tap(select.FindByPath(S(143894)));
                Assert.True(host.Run(() => rows.FindByPath("Item_1").IsActiveAndVisible(), 15));
                Assert.Equal(new[] { "Wins: 2  hello", "Wins: 4  " }, Enumerable.Range(0, 2).Select(i => Text(rows, "Item_" + i + "/Text_Update").GetText()));
                host.Tap(lobby.FindChild(S(135928)));
                Assert.True(host.Run(() => !board.IsActiveAndVisible() && select.FindChild(S(135999)).IsActiveAndVisible(), 5));
            }
            Assert.All(host.Requests("getExceptionForceResetCount"), l => Assert.Contains("-> 200 {\"gems\":120,", l));
            host.Tap(select.FindChild(S(135999)));
            JObject progress = hunt.FindChild(S(144090));
            Assert.True(progress.IsActiveAndVisible());
            DFMiniPartyPanel picker = lobby.GetMiniPartyPanel();
            host.Tap(lobby.FindChild(S(135928))); // back slides the party picker off below the lobby; joined again
            Assert.True(host.Run(() => picker.transform.position.y + picker.GetScaledSize().y / 2 <= lobby.transform.position.y - lobby.GetScaledSize().y / 2, 5));
            host.Tap(select.FindChild(S(135999)));
            JObject slots = progress.FindByPath(S(110171) + "/UIScrollView/Panel");
            Assert.Equal("2", Text(slots, "Item_0/" + S(111108)).GetText()); // Rival, Dawn Blades' master
            Assert.False(slots.FindByPath("Item_1").IsActiveAndVisible());
            host.Tap(slots.FindByPath("Item_0/" + S(111216)));
            JObject confirm = DFOverlay.GetInstance().FindChild(S(190462));
            Assert.True(host.Run(() => confirm.IsActiveAndVisible(), 5));
            host.Tap(confirm.FindChild(S(190485)));
            Assert.True(host.Run(() => host.Requests("getMyArea").Any(), 15));
            Assert.Contains(host.Requests("getMyArea"), l => l.Contains("\"keyword\":5") && l.Contains("-> 200") && l.Contains("\"used\":1"));
            JObject card = BattleJobTests.Master().FindChild(S(102651));
            DFBoardMaster fight = Board(host, lobby);
            Assert.Equal(new[] { 2, 3 }, BattleJobTests.Party().__n3dae53a9e8006ebb10e79532().Select(h => h.getId()));
            Assert.Equal(2, fight.GetAliveCharacters().Length); // the party seated, against Rival's heroes at their level 5
            Assert.All(fight.GetTargets(), t => Assert.Equal(5, ((TutorialStep)t.GetState()).GetLevel()));
            Play(host, fight, () => StartHost.Shown(card), 2, 3);
            Assert.Equal("Hunts won: 1", Text(card, "Text_Hunter").GetText());
            Assert.Equal("Level 5 hunted. Win rate 100%, points +10. Wait 120% (+5%)", Text(card, "Text_Quest").GetText()); // the seed's wait
            Assert.Contains(host.Requests("set_explorer_order"), l => l.Contains("\"isWin\":5") && l.Contains("\"attempts\":2"));
            host.Tap(card.FindChild("Plate"));
            Assert.Equal("Hunts left today: 2", Message(host));
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30));
            Assert.False(DFOverlay.GetInstance().FindChild(S(190538)).IsActiveAndVisible());
            Assert.Equal(3, BattleJobTests.Party().__n3dae53a9e8006ebb10e79532().Length); // the roster whole again
        }
    }

    // S3: the guild panel's third tab opens the guild battle: both guilds of the guild table and the members of
    // the side shown; switching sides lists the other guild's; the back step closes it over the guild, the next the
    // guild's notice (shown on a first visit), the next the guild.
    [Fact]
    public void S3_GuildTabOpensTheGuildBattleWithTheMembersOfTheSideShown()
    {
        using (StartHost host = GuildMember())
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject guild = lobby.FindChild(S(161628));
            host.Tap(lobby.FindByPath(S(161306) + "/" + S(161603)));
            Assert.True(host.Run(() => guild.IsActiveAndVisible(), 20));
            JObject battle = lobby.FindChild(S(161651));
            host.Tap(guild.FindChild(S(147942)));
            Assert.True(battle.IsActiveAndVisible());
            Assert.Equal("Dawn Blades", Arg(battle, "GuildItemLeft/" + S(124068), 1));
            JObject rows = battle.FindByPath("MemberPool/UIScrollView/Panel");
            Assert.Equal("Rival", Arg(rows, "Item_0/Txt_Lv", 1));
            host.Tap(battle.FindChild("Btn_SwitchTeam"));
            Assert.Equal("Seeker", Arg(rows, "Item_0/Txt_Lv", 1));
            host.Tap(rows.FindByPath("Item_0/Btn_Unknown")); // an opponent's row tapped: that member's card, OK closes it
            Assert.Equal("Seeker: level 3, defense 200", Message(host));
            host.Tap(lobby.FindChild(S(135928))); // the lobby's back button
            Assert.True(host.Run(() => !battle.IsActiveAndVisible(), 5));
            Assert.True(guild.IsActiveAndVisible());
            host.Tap(lobby.FindChild(S(135928)));
            Assert.True(host.Run(() => !guild.FindChild(S(148999)).IsActiveAndVisible() && guild.IsActiveAndVisible(), 5));
            host.Tap(lobby.FindChild(S(135928)));
            Assert.True(host.Run(() => !guild.IsActiveAndVisible(), 5));
        }
    }

    // S4: the friends button lists the friends (level and name) and the friend requests of the server's answer; a gift
    // sent to a friend is told; the friend's party viewed is fought (by the friend's id) and won, back to the lobby; the
    // second request accepted makes its player a friend; the first declined leaves the list and the server's state.
    [Fact]
    public void S4_FriendsListTheFriendsAndADeclinedRequestLeaves()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed("requestIds", "[4,2]", "friendIds", "[3,5]"));
        ((JsonArray)seed["players"]).Add(JsonNode.Parse("{\"uid\":5,\"userkey\":\"wren\",\"nickname\":\"Wren\",\"level\":3}")); // a friend who owns no hero
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject friends = lobby.FindChild(S(124202));
            host.Tap(lobby.FindByPath(S(161323)));
            Assert.True(host.Run(() => friends.FindByPath("_RequestPool/" + Row(1)).IsActiveAndVisible(), 20));
            Assert.Equal("Lv.4.Helper", Text(friends, "_FriendPool/" + Row(0) + "/Caring").GetText()); // level 4
            Assert.Equal("Lv.3.Wren", Text(friends, "_FriendPool/" + Row(1) + "/Caring").GetText()); // no hero: listed all the same
            host.Tap(friends.FindByPath("_RequestButton")); // the requests tab, then the friends tab again: the friends' page shown
            host.Tap(friends.FindByPath("_FriendButton"));
            Assert.True(host.Run(() => !friends.FindByPath("_ScrollRect/_RequestList").IsActiveAndVisible(), 5) && friends.FindByPath("_ScrollRect/_FriendList").IsActiveAndVisible());
            Assert.Equal("Knight", Text(friends, "_RequestPool/" + Row(0) + "/Name").GetText()); // Seeker's leading hero
            Assert.Equal("Lv.2.Seeker", Text(friends, "_RequestPool/" + Row(0) + "/Caring").GetText());
            host.Tap(friends.FindByPath("_FriendPool/" + Row(0) + "/FrdLstAidOK"));
            Assert.Equal("You sent Helper a gift!", Message(host));
            host.Tap(friends.FindByPath("_FriendPool/" + Row(0) + "/FrdLstAidReq")); // Helper's party viewed: a battle against it
            DFBoardMaster board = Board(host, lobby);
            Assert.Contains("\"user_id\":3,", Assert.Single(host.Requests("upFortress")));
            Assert.Equal(4, ((TutorialStep)board.GetTargets()[0].GetState()).GetLevel());
            Play(host, board, () => StartHost.Shown(Title()), 3);
            JObject next = ((DFDungeonResultPanel)BattleJobTests.Master().FindChild(S(102610))).GetContinueButton();
            Assert.True(host.Run(() => StartHost.Shown(next), 20));
            host.Tap(next);
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30));
            host.Tap(lobby.FindByPath(S(161323)));
            Assert.True(host.Run(() => friends.FindByPath("_RequestPool/" + Row(1)).IsActiveAndVisible(), 20));
            host.Tap(friends.FindByPath("_RequestPool/" + Row(1) + "/FrdReqAllow"));
            Assert.True(host.Run(() => friends.FindByPath("_FriendPool/" + Row(2)).IsActiveAndVisible(), 15));
            Assert.Equal("Done!", Message(host));
            Assert.Contains(host.Requests("clientLoginNews"), l => l.Contains("\"membershipstate\":2") && l.Contains("-> 200"));
            Assert.Contains("Lv.5.Rival", new[] { 0, 1, 2 }.Select(i => Text(friends, "_FriendPool/" + Row(i) + "/Caring").GetText()));
            host.Tap(friends.FindByPath("_RequestPool/" + Row(0) + "/FrdReqDeny"));
            Assert.True(host.Run(() => !friends.FindByPath("_RequestPool/" + Row(0)).IsActiveAndVisible(), 15));
            Assert.Contains(host.Requests("clientLoginFirst"), l => l.Contains("\"membershipstate\":4") && l.Contains("-> 200"));
            Assert.Empty(PlayerProgress.mbt().__nca358758f6d27e6cf4527293());
            Assert.Equal("Done!", Message(host));
            host.Tap(lobby.FindChild(S(135928))); // one back closes it
            Assert.True(host.Run(() => !friends.IsActiveAndVisible(), 5));
        }
    }

    // S5: the lobby's chat bar opens the chat; what is typed goes out on the chat socket, and the chat server hands
    // each line back to the context ("conmsg"), the sender included: listed as "sender : text", and the bar shows it;
    // so too after a return to the title and a new start.
    [Fact]
    public void S5_ChatSendsWhatIsTypedAndListsTheLinesThatComeIn()
    {
        using (StartHost host = Start())
        {
            DFLobbyMaster lobby = host.Lobby();
            DFChattingPanel chat = DFChattingPanel.GetInstance();
            host.Tap(lobby.FindByPath(S(18182) + "/" + S(18155) + "/" + S(18207)));
            Assert.True(chat.IsOpen());
            Type(host, "hello guild");
            JObject lines = chat.FindByPath(S(18386) + "/UIScrollView/Panel");
            Assert.Equal("Finder : hello guild", ((JDynamicText)lines.FindChild("Item_0")).GetText());
            Assert.Equal("Finder : hello guild", ((JDynamicText)lobby.FindByPath(S(18182) + "/" + S(18155) + "/" + S(18182) + "/" + S(9791))).GetText());
            // back to the title (the settings' logout) and started again: the socket, still open, hands lines to the new chat
            host.Tap(lobby.FindChild(S(135928)));
            host.Tap(lobby.FindByPath(S(161399)));
            host.Tap(lobby.FindChild(S(161370)).FindByPath(S(217413) + "/" + S(217610)));
            Answer(host, 190462, S(190515) + "/" + S(15582), 190485);
            Message(host);
            Assert.True(host.Run(() => PlayerScenes.Game == null, 10) && host.Run(PlayerHost.InLobby, 40, true));
            lobby = PlayerScenes.Lobby;
            chat = DFChattingPanel.GetInstance();
            host.Tap(lobby.FindByPath(S(18182) + "/" + S(18155) + "/" + S(18207)));
            Type(host, "hello again");
            Assert.EndsWith(" : hello again", ((JDynamicText)chat.FindByPath(S(18386) + "/UIScrollView/Panel/Item_0")).GetText());
            Assert.EndsWith(" : hello again", ((JDynamicText)lobby.FindByPath(S(18182) + "/" + S(18155) + "/" + S(18182) + "/" + S(9791))).GetText());
        }
    }

    // S6: the mail button lists the mails of the answer; taking one pays its reward and leaves it taken; taking
    // the rest pays theirs, after which there is nothing left to take (its message).
    [Fact]
    public void S6_MailListsTheMailsAndTakingThemPaysTheirRewards()
    {
        using (StartHost host = Start())
        {
            DFLobbyMaster lobby = host.Lobby();
            DFMailPanel mail = (DFMailPanel)lobby.FindChild(S(161448));
            host.Tap(lobby.FindByPath(S(161469)));
            JObject rows = mail.FindByPath(S(169185) + "/UIScrollView/Panel");
            Assert.True(host.Run(() => rows.FindByPath("Item_1").IsActiveAndVisible(), 20));
            Assert.Equal("Welcome gift", Text(rows, "Item_0/" + S(168624)).GetText());
            Assert.True(rows.FindByPath("Item_0/" + S(111596)).IsActiveAndVisible());
            host.Tap(rows.FindByPath("Item_0/" + S(111596)));
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGems() == 130, 15));
            Assert.False(rows.FindByPath("Item_0/" + S(111596)).IsActiveAndVisible());
            JObject gained = DFOverlay.GetInstance().FindChild(S(190538));
            Assert.True(host.Run(() => gained.IsActiveAndVisible(), 5)); // what the mail gave, until its OK
            host.Tap(gained.FindChild(S(16525)));
            host.Tap(mail.FindChild(S(169102)));
            Assert.True(host.Run(() => PlayerProgress.mbt().GetGold() == 5300, 15));
            Assert.False(rows.FindByPath("Item_1/" + S(111596)).IsActiveAndVisible());
            Assert.Equal("You received Gold x300!", Message(host));
            host.Tap(mail.FindChild(S(169102)));
            Assert.Equal("There is nothing left to take.", Message(host));
        }
    }

    // S7: the lobby's ranking button lists the players by points with their rank and score, and the player's own
    // place; a row's view fights that player's party (the player's of five, though it owns a sixth hero).
    [Fact]
    public void S7_LeaderboardListsThePlayersByPointsAndTheOwnPlace()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed("parties", "[[4,2,3,5,1],[1],[1]]"));
        foreach (int oc in new[] { 4, 5, 6 }) ((JsonArray)seed["players"][0]["heroes"]).Add(JsonNode.Parse("{\"oc\":" + oc + ",\"qs\":" + (oc - 3) + ",\"rc\":1,\"pc\":1,\"ec\":0}"));
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject board = lobby.FindChild(S(157710));
            host.Tap(lobby.FindByPath(S(161060)));
            JObject rows = board.FindByPath(S(157855) + "/UIScrollView/Panel");
            Assert.True(host.Run(() => rows.FindByPath("Item_2").IsActiveAndVisible(), 20));
            Assert.Equal(new[] { "Rival", "Helper", "Finder" }, Enumerable.Range(0, 3).Select(i => Text(rows, "Item_" + i + "/" + S(158734)).GetText()));
            Assert.Equal("120", Text(rows, "Item_0/" + S(158834)).GetText());
            Assert.Equal("2", Text(rows, "Item_1/" + S(158795)).GetText());
            Assert.Equal("3", Text(rows, "Item_2/" + S(158795)).GetText()); // Finder's row drawn (its party in its five portraits)
            Assert.True(rows.FindByPath("Item_2/" + S(158877) + "4").IsActiveAndVisible());
            Assert.Equal("40", Text(board, S(158177) + "/" + S(158248)).GetText());
            Assert.Equal("3", Arg(board, S(158177) + "/" + S(158267), 0));
            Assert.Contains(host.Requests("saveParty"), l => l.Contains("\"type\":\"world\""));
            host.Tap(rows.FindByPath("Item_2/" + S(111596))); // Finder's view: a battle against Finder's party (no raid row has Finder's id)
            Assert.Equal(new[] { 1, 2, 3, 2, 1 }, Board(host, lobby).GetTargets().Select(t => ((TutorialStep)t.GetState()).GetProfileId()));
        }
    }

    // S8: the lobby's arena button shows the player's score, record and rank, its entries (stamina) and the opponents
    // of the answer, each with its score; a row with no opponent is left empty and can't be challenged. The first
    // challenged, its items listed (back slides them off the arena; challenged again), the attack item taken (its
    // icon, its gold off the gold shown) and confirmed, the battle starts with the item paid and applied (against
    // heroes of level 14: the board is laid out by the parties' size), the preset seated (a fourth hero left out); the
    // strikes go to the hero that the turn marked; its leave prompt tells a loss, cancelled; won, its result's continue
    // tells the win and goes back to the lobby, where the arena shows an entry spent.
    [Fact]
    public void S8_ArenaShowsTheRecordAndTheOpponents()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed("pvp", "{\"winCount\":4,\"lossCount\":2}", "parties", "[[1,2,3],[1],[1]]"));
        seed["players"][1]["heroes"][0]["pc"] = 14; // Rival's heroes of level 14
        seed["players"][1]["heroes"][1]["pc"] = 14;
        for (int oc = 2; oc <= 5; oc++) ((JsonArray)seed["players"][2]["heroes"]).Add(JsonNode.Parse("{\"oc\":" + oc + ",\"qs\":1,\"rc\":1,\"pc\":1,\"ec\":0}"));
        seed["players"][2]["parties"][0] = JsonNode.Parse("[1,2,3,4,5]"); // Helper's party of five
        ((JsonArray)seed["players"][0]["heroes"]).Add(JsonNode.Parse("{\"oc\":4,\"qs\":1,\"rc\":1,\"pc\":9,\"ec\":0}")); // a hero outside the preset
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject pvp = lobby.FindChild(S(160657));
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160636)));
            Assert.True(host.Run(() => pvp.IsActiveAndVisible() && host.Requests("setPartyToOriginal").Length > 0, 20));
            JObject info = pvp.FindChild(S(200622));
            Assert.Equal("40", Text(info, S(200674)).GetText());
            Assert.Equal(new[] { "4", "2" }, Text(info, S(200727)).string_args_);
            Assert.Equal("3", Arg(info, S(200782), 0));
            Assert.Equal("Rival", Text(pvp, S(200975) + "0/" + S(201012)).GetText());
            Assert.Equal("120", Text(pvp, S(200975) + "0/" + S(201027)).GetText());
            Assert.Equal("Helper", Text(pvp, S(200975) + "1/" + S(201012)).GetText());
            Assert.True(pvp.FindByPath(S(200975) + "1/" + S(193834) + "4").IsActiveAndVisible());
            Assert.True(((DFButton2)pvp.FindByPath(S(200975) + "2/" + S(16446))).button_enabled_); // Seeker
            Assert.Equal("5/5", Text(pvp, S(137663)).GetText()); // the entries: the stamina left of its most
            host.Tap(pvp.FindByPath(S(200975) + "0/" + S(16446)));
            JObject items = pvp.FindChild(S(201145));
            Assert.True(host.Run(() => items.IsActiveAndVisible(), 5));
            host.Tap(lobby.FindByPath(S(135928))); // back: the items slide down off the screen (the lobby's box), the arena stays
            Assert.True(host.Run(() => items.transform.position.y + items.GetScaledSize().y / 2 <= lobby.transform.position.y - lobby.GetScaledSize().y / 2, 5));
            Assert.True(pvp.IsActiveAndVisible());
            host.Tap(pvp.FindByPath(S(200975) + "0/" + S(16446)));
            Assert.Equal("Attack +10%", Text(items, S(201193) + "0/" + S(188653)).GetText());
            host.Tap(items.FindChild(S(201193) + "0"));
            Assert.Equal("4900", Text(items, S(201166)).GetText());
            Assert.Equal("icon_attack", items.FindByPath(S(201193) + "0/" + S(201231)).GetComponent<tk2dSprite>().CurrentSprite.name);
            host.Tap(items.FindChild(S(16446)));
            Assert.True(host.Run(() => host.Requests("setParty").Any(l => l.Contains("-> 200")), 15));
            Assert.Contains("\"characters\":[\"attack\"]", host.Requests("setParty")[0]);
            DFBoardMaster board = Board(host, lobby);
            Assert.Equal(new[] { 1, 2, 3 }, BattleJobTests.Party().__n3dae53a9e8006ebb10e79532().Select(h => h.getId()));
            Assert.Equal(3, board.GetAliveCharacters().Length); // the preset seated
            Assert.Equal(4900, PlayerProgress.mbt().GetGold());
            Assert.Same(board.GetTargets().OrderBy(t => t.GetCount()).First(), board.FindNearestTarget()); // the strikes go to the weaker hero, the one the turn marked
            host.Tap(BattleJobTests.Master().GetTop().GetMainButton());
            Assert.Equal("Leave the battle? It counts as a loss.", Answer(host, 190462, S(190515) + "/" + S(15582), 16373));
            Play(host, board, () => StartHost.Shown(Title()), 2, 3);
            Assert.False(host.Logged("Error: attack")); // the item's bonus applied
            Assert.Equal("Victory!", Title().GetText());
            TutorialTrack party = BattleJobTests.Party(); // the other side struck back
            Assert.Contains(Enumerable.Range(0, 3), i => party.__n843c31b0edd6b40adaecd13c(i) < party.__ne422890f83df8359158dde7b(i));
            string token = (string)JsonNode.Parse(host.Requests("setParty")[0].Split(" -> 200 ")[1])[S(18136)];
            Assert.Contains("\"winCount\":5", Assert.Single(host.Requests("modify"), l => l.Contains("\"challengeeId\":\"" + token)));
            DFDungeonResultPanel result = (DFDungeonResultPanel)BattleJobTests.Master().FindChild(S(102610));
            Assert.Equal("50 (+10)", Text(result, S(109677) + "/" + S(113208) + "/" + S(113301)).GetText());
            Assert.Equal("Tier 3 (top 100%)", Text(result, S(109677) + "/" + S(113159) + "/" + S(1927)).GetText()); // rank 3 of 4
            Assert.True(host.Run(() => StartHost.Shown(result.GetContinueButton()), 20));
            host.Tap(result.GetContinueButton());
            Assert.Equal("You won the battle! Arena wins x1", Message(host)); // the continue: what the win counted, then the lobby
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30));
            host.Tap(lobby.FindByPath(S(160262) + "/" + S(160636))); // an entry spent
            Assert.True(host.Run(() => pvp.IsActiveAndVisible() && Text(pvp, S(137663)).GetText() == "4/5", 20));
            Assert.Equal(4, BattleJobTests.Party().__n3dae53a9e8006ebb10e79532().Length); // the roster whole again
        }
    }

    // S9: the hub's raid mode lists the raid's participants by level with their damage; selecting a row before any raid
    // start sends its battle (its id is no player's), which starts on the row's deck; left, its prompt goes with it. The
    // party button opens the party picker, whose start begins the raid's own battle: the raid's monsters stand shown,
    // a path damages them, and the battle played to its end leads back to the lobby. With the raid started, the other
    // row's battle is the other deck, won: its result has no ranking to show a tier for; the panel reopened shows none of
    // the day's one raid left, and the start again is refused for it, twice (the party free again); one back closes the
    // raid panel.
    [Fact]
    public void S9_RaidListsItsParticipantsAndSelectingOneSendsItsBattle()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed("energy", "8"));
        seed["catalog"]["specialDungeon"]["floors"] = JsonNode.Parse("[{\"endless\":\"unit_tiger\",\"btl\":[21,1],\"btl_lpl\":6,\"btl_mpl\":500}," +
            "{\"endless\":\"unit_tower\",\"btl\":[22,2],\"btl_lpl\":7,\"btl_mpl\":900}]"); // the rows' ids 21, 22; their decks' heroes 1, 2
        using (StartHost host = new StartHost(seedJson: seed.ToJsonString()))
        {
            DFLobbyMaster lobby = host.Lobby();
            JObject hub = OpenHub(host, lobby);
            JObject raid = hub.FindChild("DFRaidPanel");
            host.Tap(hub.FindByPath("Scroll/SuicideBombButton"));
            Assert.True(host.Run(() => raid.IsActiveAndVisible(), 20));
            JObject rows = raid.FindByPath("PanelLighter/MapListWindow/ScrollableArea/Contents");
            Assert.Equal("7", Arg(rows, "MapListButton0/NameText", 0));
            Assert.Equal("900", Text(rows, "MapListButton0/AchieveText").GetText());
            Assert.Equal("500", Text(rows, "MapListButton1/AchieveText").GetText());
            Assert.Equal("Raids left today: 1", Text(rows, "Separator/Possible").GetText());
            Assert.False(rows.FindByPath("MapListButton2").IsActiveAndVisible());
            host.Tap(rows.FindByPath("MapListButton1/SelectButton"));
            Assert.True(host.Run(() => host.Requests("upFortress").Any(), 15));
            Assert.Contains("\"user_id\":21,", host.Requests("upFortress")[0]);
            DFBoardMaster board = Board(host, lobby);
            Assert.Equal(6, ((TutorialStep)board.GetTargets()[0].GetState()).GetLevel()); // the row's deck: hero 1 at the row's level
            Assert.Equal(1, ((TutorialStep)board.GetTargets()[0].GetState()).GetProfileId());
            host.Tap(BattleJobTests.Master().GetTop().GetMainButton());
            Assert.Equal("Leave the battle? This fight is not recorded.", Answer(host, 190462, S(190515) + "/" + S(15582), 190485));
            Assert.True(host.Run(() => PlayerHost.InLobby() && !StartHost.Shown(DFOverlay.GetInstance().FindChild(S(190462))), 30));
            OpenHub(host, lobby);
            host.Tap(hub.FindByPath("Scroll/SuicideBombButton"));
            Assert.True(host.Run(() => raid.IsActiveAndVisible(), 20));
            DFMiniPartyPanel picker = lobby.GetMiniPartyPanel();
            host.Tap(raid.FindByPath("PanelLighter/Close"));
            Assert.True(host.Run(() => picker.IsActiveAndVisible(), 5));
            host.Tap(picker.FindChild(S(169735)));
            board = Board(host, lobby);
            DFMonster[] monsters = board.GetMonsters().Where(m => m.IsActive2()).ToArray(); // the raid's monsters, one of each row
            Assert.Equal(new[] { "unit_tower", "unit_tiger" }, monsters.Select(m => m.GetMonsterData().GetSpriteName()));
            Assert.All(monsters, m => Assert.True(m.IsActiveAndVisible()));
            int hp = monsters.Sum(m => m.GetMonsterData().GetHp());
            for (int i = 0; i < 40 && !PlayerHost.InLobby(); i++)
                if (host.Run(() => PlayerHost.InLobby() || board.__nc3c2c3dcff3b4badbcd94162(false) && board.HasPlaceableTile(), 10) && !PlayerHost.InLobby())
                {
                    BattleJobTests.Drag(board, BattleJobTests.Row(i % 3));
                    Assert.True(i > 0 || host.Run(() => monsters.Sum(m => m.GetMonsterData().GetHp()) < hp, 5)); // the first path's damage
                }
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30)); // the raid's battle over, back in the lobby
            Assert.All(monsters, m => Assert.Equal(0, m.GetMonsterData().GetHp()));
            OpenHub(host, lobby);
            host.Tap(hub.FindByPath("Scroll/SuicideBombButton"));
            Assert.True(host.Run(() => raid.IsActiveAndVisible(), 20));
            Assert.Equal("No raids left today.", Text(rows, "Separator/Possible").GetText()); // the day's one raid started
            host.Tap(rows.FindByPath("MapListButton0/SelectButton"));
            board = Board(host, lobby);
            Assert.Contains("\"user_id\":22,", host.Requests("upFortress")[1]);
            Assert.Equal(7, ((TutorialStep)board.GetTargets()[0].GetState()).GetLevel()); // the other row's deck: hero 2 at level 7
            Play(host, board, () => StartHost.Shown(Title()), 2);
            Assert.Equal("Victory!", Title().GetText());
            Assert.Equal("The season's rewards could not be shown.", Text(BattleJobTests.Master().FindChild(S(102610)), S(109677) + "/" + S(113159) + "/" + S(1927)).GetText()); // no ranking: no tier
            DFDungeonResultPanel result = (DFDungeonResultPanel)BattleJobTests.Master().FindChild(S(102610));
            Assert.True(host.Run(() => StartHost.Shown(result.GetContinueButton()), 20));
            host.Tap(result.GetContinueButton());
            Assert.True(host.Run(() => PlayerHost.InLobby(), 30));
            OpenHub(host, lobby);
            host.Tap(hub.FindByPath("Scroll/SuicideBombButton"));
            Assert.True(host.Run(() => raid.IsActiveAndVisible(), 20));
            host.Tap(raid.FindByPath("PanelLighter/Close"));
            Assert.True(host.Run(() => picker.IsActiveAndVisible(), 5));
            for (int i = 0; i < 2; i++) // the refused party free again: asked again, refused again
            {
                host.Tap(picker.FindChild(S(169735)));
                Assert.Equal("You have used all of today's raids. Come back tomorrow.", Message(host));
            }
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !picker.IsActiveAndVisible(), 5));
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !raid.IsActiveAndVisible(), 5));
            Assert.True(hub.FindChild("Scroll").IsActiveAndVisible()); // the hub's modes under it
            host.Tap(lobby.FindByPath(S(135928)));
            Assert.True(host.Run(() => !hub.FindChild("Scroll").IsActiveAndVisible(), 5));
        }
    }
}
