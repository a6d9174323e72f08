// One test per social job (S1-S9 of JOBS.md), each driven through the project's own panel classes with
// the children they look up built as the scene holds them (names from the pool: BoardBattleScene.Tree).
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static BoardBattleScene;
using static StorySocialScene;
using static PanelScene;

public class SocialJobTests
{
    // S5: the chat opens on the overlay keyboard; the text typed and sent goes out on the chat socket.
    [Fact]
    public void S5_TypedChatTextIsSentOnTheSocket()
    {
        DFChattingPanel chat = null;
        StorySocialScene.Build(map =>
        {
            PanelScene.At<DFNetwork>(map, "DFNetwork");
            chat = PanelScene.At<DFChattingPanel>(map, "Chatting");
            StorySocialScene.Pool(chat.gameObject, "18386");
            Tree(chat.gameObject, "JDynamicText 18386/18748", "JObject 18386/19049", "JObject 18386/19088",
                "JObject 18357/18443", "DFButton2 18357/18470", "JDynamicText 18357/18515", "DFButton2 18357/18566",
                "JDynamicText 18357/18611", "DFButton2 18357/18662", "JObject 18357/18662/17489", "DFButton2 18357/18705",
                "JObject 18357/18705/17489", "DFButton2 18357/18805", "JDynamicText 18357/18805/18816",
                "DFButton2 18357/18805/18837", "JDynamicText 18357/18805/18837/9791", "JObject 18357/19133");
        });
        DFNetwork.GetInstance().RequestWithMessage(10, "lobby", null);
        TestScene.Run(0.2f);
        SocketIOConnection socket = GameObject.Find("SocketIOConnection").GetComponent<SocketIOConnection>();
        chat.Open("lobby", null, null);
        Assert.True(chat.IsOpen());
        TouchScreenKeyboard.Current.text = "hello guild";
        PlayerLoop.Tick(TestScene.Frame);
        TouchScreenKeyboard.Current.Submit("hello guild");
        PlayerLoop.Tick(TestScene.Frame);
        SocketIOMessage sent = socket.Sent.Find(m => m.eventName == "_conmsg");
        Assert.NotNull(sent);
        Assert.Contains("hello guild", JsonFx.Json.JsonWriter.Serialize(sent.args));
    }

    // S6: opening the mail asks the server for the mail list and shows the mails of the answer.
    [Fact]
    public void S6_MailPanelListsTheMailsOfTheAnswer()
    {
        DFMailPanel mail = null;
        StorySocialScene.Build(map =>
        {
            mail = PanelScene.At<DFMailPanel>(map, "MailPanel");
            Tree(mail.gameObject, "JObject 161448", "JObject 168982", "DFButton2 169027", "JDynamicText 169027/9791", "DFButton2 169102");
            StorySocialScene.Pool(mail.gameObject, "169185");
        });
        string entry = "{\"" + PanelScene.S(169256) + "\":true,\"" + PanelScene.S(95463) + "\":\"2026-12-01 10:00:00\",\"" + PanelScene.S(169315)
            + "\":\"Welcome back\",\"" + PanelScene.S(98448) + "\":{\"gold\":100},\"" + PanelScene.S(169324) + "\":7}";
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject, "clientCheckNotice", "{\"" + PanelScene.S(169461) + "\":[" + entry + "]}");
        mail.RefreshAndRequest();
        Assert.NotNull(server.Await("clientCheckNotice"));
        Assert.True(mail.IsActiveAndVisible());
        Assert.Single(mail.list_of_messages_);
        Assert.Equal("Welcome back", mail.list_of_messages_[0].__n8f11b05da785e43e713d0377());
        Assert.Equal("12/1", mail.list_of_messages_[0].__nc555eab45d08845ae9f10d45());
    }

    // S4: the friends panel lists the friend requests of the server's answer; accepting one sends the
    // request for that player and the answer refreshes the lobby.
    [Fact]
    public void S4_AcceptingAFriendRequestSendsItForThatPlayer()
    {
        DFFriendsPanel friends = null;
        CountingLobby lobby = null;
        StorySocialScene.Build(map =>
        {
            lobby = PanelScene.At<CountingLobby>(map, "Lobby");
            friends = PanelScene.At<DFFriendsPanel>(map, "FriendsPanel");
            GameObject f = friends.gameObject;
            Tree(f, "JObject _ScrollRect/_FriendList", "JObject _ScrollRect/_RequestList", "JObject _ScrollRect/_SearchList",
                "JObject _ScrollRect/_FamilyList", "JObject _Areas", "JDynamicText _FriendCountText", "JObject _SubHeader",
                "DFButton2 _SearchInfo2", "DFButton2 _SearchButton2", "JObject _CreateFamilyGroup/_RewardList", "DFButton2 _PopUpGroup/_JoinButton",
                "DFButton2 _CreateFamilyButton", "DFButton2 _JoinFamilyButton", "JDynamicText _ButtonInstruction", "DFButton2 _ClaimButton",
                "DFButton2 _ShareButton", "JDynamicText _ShareText", "DFIdInterfaceController _SearchField", "JDynamicText _SearchField/Label1",
                "JDynamicText _SearchField/Label2", "JDynamicText _SearchField/Label3");
            foreach (string tab in new[] { "_FriendButton", "_RequestButton", "_SearchButton", "_FamilyButton" })
                Tree(f, "DFButton2 " + tab, "JDynamicText " + tab + "/_ButtonText");
            string[] friendRow = { "JDynamicText Name", "DFButton2 FrdLstBattle", "DFButton2 FrdLstAidReq", "DFButton2 FrdLstAidOK", "DFButton2 MyBtlBtn", "JDynamicText Caring" };
            Tree(f, "DFFriendListItem _SearchResult");
            foreach (string spec in friendRow) Tree(f, spec.Replace(" ", " _SearchResult/"));
            Tree(f, Portrait("_SearchResult/HeroPort"));
            StorySocialScene.Pool(f, "_FriendPool");
            StorySocialScene.Pool(f, "_RewardPool");
            System.Collections.Generic.List<string> requestRow = new System.Collections.Generic.List<string> { "JDynamicText Name",
                "DFButton2 FrdReqAllow", "DFButton2 FrdReqDeny", "DFButton2 FrdLstAidReq", "JDynamicText Caring", "JObject InfoFriendReq",
                "DFButton2 _OkButton", "DFButton2 _CancelButton" };
            requestRow.AddRange(Portrait("HeroPort"));
            StorySocialScene.Pool(f, "_RequestPool", "DFFriendRequestItem", 2, requestRow.ToArray());
        });
        friends.SetLobbyMaster(lobby);
        using RecordingServer server = new RecordingServer(TestScene.Map.gameObject,
            "clientLoginEvent", "{\"friends\":[],\"friendRequests\":[{\"id\":\"4521\",\"level\":12}]}",
            "clientLoginNews", "{\"friendRequests\":[]}");
        friends.OnPanelOpen();
        Assert.NotNull(server.Await("clientLoginEvent"));
        DFFriendRequestItem row = (DFFriendRequestItem)friends.FindByPath("_RequestPool/UIScrollView/Panel/Item_0");
        Assert.True(row.IsVisible());
        Assert.False(((JObject)friends.FindByPath("_RequestPool/UIScrollView/Panel/Item_1")).IsVisible());
        int refreshes = lobby.Refreshes;
        row.FindChild("FrdReqAllow").InvokeFrameCallback();
        Assert.Equal(4521, server.Await("clientLoginNews")["membershipstate"]);
        Assert.Equal(refreshes + 1, lobby.Refreshes);
    }

    // S7: the rankings the lobby fetched fill the leaderboard: one row a player, in rank order, with name and score.
    [Fact]
    public void S7_LeaderboardListsTheRankedPlayersOfTheAnswer()
    {
        DFLeaderboardPanel board = null;
        StorySocialScene.Build(map =>
        {
            board = PanelScene.At<DFLeaderboardPanel>(map, "Leaderboard");
            Tree(board.gameObject, "JObject 157710", "JSlicedSprite 157745", "JDynamicText 157800", "DFButton2 157930", "JObject 158025",
                "JDynamicText 158098", "JDynamicText 158177/158248", "JDynamicText 158177/158267");
            System.Collections.Generic.List<string> row = new System.Collections.Generic.List<string> { "JDynamicText 158734",
                "DFButton2 111596", "JObject 134347", "JDynamicText 158795", "JDynamicText 158834" };
            for (int i = 0; i < 3; i++) row.AddRange(Portrait("158877+" + i));
            Pool(board.gameObject, "157855", "JObject", 3, row.ToArray());
            Pool(board.gameObject, "158282");
        });
        string player = "{{\"" + PanelScene.S(1837) + "\":\"{0}\",\"" + PanelScene.S(158721) + "\":{1},\"" + PanelScene.S(140296) + "\":{2},\"" + PanelScene.S(128637) + "\":[[101,102]]}}";
        board.SetSize(new Vector4(0f, 0f, 400f, 400f));
        board.__n4194a5dedabc2c8d12aefadf((Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize("{\"" + PanelScene.S(97543) + "\":["
            + string.Format(player, "Ann", 1, 900) + "," + string.Format(player, "Bob", 2, 700) + "]}"));
        Assert.True(board.IsActiveAndVisible());
        JObject first = board.FindByPath(Named("157855/UIScrollView/Panel/Item_0")), second = board.FindByPath(Named("157855/UIScrollView/Panel/Item_1"));
        Assert.Equal("Ann", ((JDynamicText)first.FindChild(PanelScene.S(158734))).GetText());
        Assert.Equal("900", ((JDynamicText)first.FindChild(PanelScene.S(158834))).GetText());
        Assert.Equal("2", ((JDynamicText)second.FindChild(PanelScene.S(158795))).GetText());
        Assert.False(board.FindByPath(Named("157855/UIScrollView/Panel/Item_2")).IsVisible());
    }

    // S3: the guild battle shows both guilds and the members of the side picked; switching sides lists the other guild's.
    [Fact]
    public void S3_GuildBattleListsTheMembersOfTheSidePicked()
    {
        DFGuildBattlePanel battle = null;
        StorySocialScene.Build(map =>
        {
            battle = PanelScene.At<DFGuildBattlePanel>(map, "GuildBattle");
            foreach (string side in new[] { "GuildItemLeft", "GuildItemRight" })
                Tree(battle.gameObject, "DFGuildBattleGuildItem " + side, "JDynamicText " + side + "/123856", "JDynamicText " + side + "/124068",
                    "JDynamicText " + side + "/134254", "JSprite " + side + "/134285", "JDynamicText " + side + "/134316",
                    "JSlicedSprite " + side + "/134347", "JDynamicText " + side + "/134376");
            Tree(battle.gameObject, "DFButton2 Btn_SwitchTeam", "DFButton2 Btn_Close");
            System.Collections.Generic.List<string> member = new System.Collections.Generic.List<string> { "JDynamicText Txt_Lv",
                "JDynamicText Txt_GuildName", "JDynamicText Txt_BattleState", "JDynamicText Txt_CombatPower", "JObject Img_BattleState",
                "DFButton2 Btn_ViewMemberProfile", "DFButton2 Btn_Unknown", "JDynamicText Txt_LadderPoints", "JSprite Img_Star1",
                "JSprite Img_Star2", "JSprite Img_Star3" };
            member.AddRange(Portrait("Img_HeroFace"));
            Pool(battle.gameObject, "MemberPool", "DFGuildBattleMemberItem", 2, member.ToArray());
            System.Collections.Generic.List<string> history = new System.Collections.Generic.List<string> { "JDynamicText 134812",
                "JDynamicText 134851", "JDynamicText 134896", "JDynamicText 134921", "JSprite 134950", "JObject 134973" };
            history.AddRange(Portrait("134712"));
            history.AddRange(Portrait("134759"));
            Pool(battle.gameObject, "HistoryPool", "DFGuildBattleHistoryItem", 2, history.ToArray());
        });
        string name = PanelScene.S(1837);
        Core.DataManager.GetInstance().__n4d7b3ef7300acf70c892d832("{\"DFGuildBattleMemberItem\":[{\"Name\":\"Lions\",\"" + name + "\":\"Lions\"},"
            + "{\"Name\":\"Wolves\",\"" + name + "\":\"Wolves\"}],\"Members\":[{\"Name\":\"Ann\",\"GuildID\":0,\"UserUID\":\"u1\",\"Level\":5},"
            + "{\"Name\":\"Cid\",\"GuildID\":0,\"UserUID\":\"u3\",\"Level\":4},{\"Name\":\"Bob\",\"GuildID\":1,\"UserUID\":\"u2\",\"Level\":7}],"
            + "\"Records\":[{\"Attacker\":\"u1\",\"Defender\":\"u2\",\"" + PanelScene.S(134994) + "\":\"2026-12-01 10:00:00\"}]}");
        battle.__n91db6b7e7991c45589b9600d();
        JObject rows = battle.FindByPath("MemberPool/UIScrollView/Panel");
        Assert.True(battle.FindChild("GuildItemRight").IsVisible());
        Assert.Equal("Ann", ((JDynamicText)rows.FindByPath("Item_0/Txt_Lv")).string_args_[1]);
        Assert.True(rows.FindChild("Item_1").IsVisible());
        Tap((DFButton2)battle.FindChild("Btn_SwitchTeam"));
        Assert.Equal("Bob", ((JDynamicText)rows.FindByPath("Item_0/Txt_Lv")).string_args_[1]);
        Assert.False(rows.FindChild("Item_1").IsVisible());
    }

    // S2: the guild hunt shows the hunting guilds of the answer, one row a guild, with the attempts left.
    [Fact]
    public void S2_GuildHuntListsTheHuntingGuilds()
    {
        DFGuildHuntPanel hunt = null;
        StorySocialScene.Build(map =>
        {
            hunt = PanelScene.At<DFGuildHuntPanel>(map, "GuildHunt");
            Pool(hunt.gameObject, "144090/110171");
            Tree(hunt.gameObject, "JTimer 143637/143658", "DFButton2 143637/135999", "JDynamicText 143637/143689", "DFButton2 143637/143894",
                "DFButton2 143637/143953", "JSprite 143637/144002", "JSimpleSprite 143637/144041", "JDynamicText 144090/110171/144121",
                "JTimer 144090/110171/144182");
            System.Collections.Generic.List<string> row = new System.Collections.Generic.List<string> { "JDynamicText 124068", "JDynamicText 123856",
                "JDynamicText 145255", "DFButton2 145412", "DFButton2 145475", "DFButton2 145514", "DFButton2 123926" };
            row.AddRange(Portrait("124039"));
            foreach (int reward in new[] { 145553, 145578, 145603 }) row.AddRange(Reward(reward.ToString()));
            Pool(hunt.gameObject, "143637/143823", "DFGuildMemberItem", 3, row.ToArray());
        });
        string guild = "{{\"" + S(100558) + "\":\"{0}\",\"" + S(1837) + "\":\"{0}\",\"" + S(109353) + "\":{1}}}";
        hunt.Show(S(110686), (Dictionary<string, object>)JsonFx.Json.JsonReader.Deserialize("{\"" + S(109353) + "\":3,\"" + S(19452) + "\":["
            + string.Format(guild, "Lions", 5) + "," + string.Format(guild, "Wolves", 9) + "]}"));
        Assert.True(hunt.IsVisible());
        JObject rows = hunt.FindByPath(Named("143637/143823/UIScrollView/Panel"));
        Assert.Equal("Wolves", ((JDynamicText)rows.FindByPath("Item_0/" + S(124068))).string_args_[1]);
        Assert.Equal("Lions", ((JDynamicText)rows.FindByPath("Item_1/" + S(124068))).string_args_[1]);
        Assert.False(rows.FindChild("Item_2").IsVisible());
        Assert.Equal("3", ((JDynamicText)hunt.FindByPath(Named("143637/143689"))).string_args_[1]);
    }
}
