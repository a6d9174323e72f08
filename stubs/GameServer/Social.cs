// Stand-in for the game's server: the social answers (jobs S1-S9: friends, mail, rankings, PvP, raid, guild hunt,
// guild). Other players are the seed's other players (their "uid" is the id rows carry); guilds are the seed's
// "guilds", each {id, name, level, exp, notice, joinType, members [{uid, rank, contribution}], requests [uid]}.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // ---- friends ----
    static JsonObject FriendLists(JsonObject player)
    {
        return new JsonObject
        {
            ["friends"] = state.FriendRows(player, "friendIds"),
            ["friendRequests"] = state.FriendRows(player, "requestIds"),
        };
    }

    static bool RemoveId(JsonObject player, string key, int uid)
    {
        JsonArray list = PlayerState.List(player, key);
        JsonNode n = Node(list, uid);
        return n != null && list.Remove(n);
    }

    static JsonNode Node(JsonArray list, int value)
    {
        foreach (JsonNode n in list) if (PlayerState.Int(n) == value) return n;
        return null;
    }

    // the friend lists (DFDungeonPanel's helpers "hiveListEvent"; the friends panel's open, the special battle
    // hub's seed and the recommendations "clientLoginEvent": ApplyFriends / ApplyResponse, "claimable", "hasshare")
    [Action("hiveListEvent", "clientLoginEvent")]
    static (int, JsonObject) Friends(Request r)
    {
        JsonObject answer = FriendLists(r.Player);
        answer["claimable"] = false;
        answer["hasshare"] = PlayerState.Bool(r.Player, "shared");
        return Ok(answer);
    }

    // a friend request accepted ("clientLoginNews", membershipstate the requester): both are friends
    [Action("clientLoginNews")]
    static (int, JsonObject) AcceptFriend(Request r)
    {
        int uid = PlayerState.Int(r.Body, "membershipstate");
        JsonObject other = state.ByUid(uid);
        if (other == null || !RemoveId(r.Player, "requestIds", uid)) return Fail(400, "no_such_request");
        PlayerState.List(r.Player, "friendIds").Add(uid);
        PlayerState.List(other, "friendIds").Add(PlayerState.Int(r.Player, "uid"));
        return Ok(FriendLists(r.Player));
    }

    // a friend request declined ("clientLoginFirst") or a friend removed ("login_page"), membershipstate the other
    [Action("clientLoginFirst", "login_page")]
    static (int, JsonObject) DropFriend(Request r)
    {
        int uid = PlayerState.Int(r.Body, "membershipstate");
        bool removed = RemoveId(r.Player, "requestIds", uid) | RemoveId(r.Player, "friendIds", uid);
        if (!removed) return Fail(400, "no_such_friend");
        JsonObject other = state.ByUid(uid);
        if (other != null) RemoveId(other, "friendIds", PlayerState.Int(r.Player, "uid"));
        return Ok(FriendLists(r.Player));
    }

    // a gift to a friend (DFFriendsPanel.RequestFriendInfo, "clientCheckUser": ApplyResponse): the friend points
    // that it gives (catalog "friendGift"), once a day per friend
    [Action("clientCheckUser")]
    static (int, JsonObject) FriendGift(Request r)
    {
        string uid = PlayerState.Int(r.Body, "membershipstate").ToString();
        JsonObject sent = PlayerState.Map(r.Player, "giftsSent");
        long now = PlayerState.Now();
        if (PlayerState.Int(sent, uid) > now - 86400) return Fail(400, "already_sent");
        sent[uid] = now;
        PlayerState.Grant(r.Player, "points", state.CatalogInt("friendGift", 10));
        JsonObject answer = PlayerState.Pick(r.Player, "points");
        foreach (KeyValuePair<string, JsonNode> pair in FriendLists(r.Player)) answer[pair.Key] = pair.Value?.DeepClone();
        return Ok(answer);
    }

    // a friend request sent (DFFriendsPanel.JoinFamily, "friend_invite", targetClientUID the other's id)
    [Action("friend_invite")]
    static (int, JsonObject) InviteFriend(Request r)
    {
        JsonObject other = state.ByUid(PlayerState.Int(r.Body, "targetClientUID"));
        if (other == null || other == r.Player) return Fail(404, "no_such_user");
        int me = PlayerState.Int(r.Player, "uid");
        if (Node(PlayerState.List(other, "requestIds"), me) == null) PlayerState.List(other, "requestIds").Add(me);
        return Ok(new JsonObject());
    }

    // a player looked up by id (DFFriendsPanel.SearchFriend, "loginClearPop", codekey the id: reads "Data" {teams,
    // banner, since, title})
    [Action("loginClearPop")]
    static (int, JsonObject) FindUser(Request r)
    {
        JsonObject other = state.ByUid(PlayerState.Int(r.Body, "codekey"));
        if (other == null) return Fail(404, "no_such_user");
        return Ok(new JsonObject
        {
            ["Data"] = new JsonObject
            {
                ["teams"] = new JsonArray(Team(other)),
                ["banner"] = state.LevelExp(other),
                ["since"] = (double)(other.ContainsKey("joined") ? PlayerState.Now() - PlayerState.Int(other, "joined") : 0),
                ["title"] = PlayerState.Str(other, "nickname") ?? "",
            },
        });
    }

    // a player's party, as a row shows it (the leaderboard's and the search's first team with heroes): the heroes of
    // its first preset that has heroes, in its order; without one, the heroes it owns (as the roster's empty order
    // stands for them all)
    static IEnumerable<JsonObject> Party(JsonObject player)
    {
        JsonArray heroes = player?["heroes"] as JsonArray ?? new JsonArray();
        JsonArray party = (player?["parties"] as JsonArray ?? new JsonArray()).OfType<JsonArray>().FirstOrDefault(p => p.Count > 0);
        return party == null ? heroes.OfType<JsonObject>() : party.Select(uid => PlayerState.Find(heroes, "oc", PlayerState.Int(uid))).Where(h => h != null);
    }

    // the template ids of a player's party; its first is the player's hero on a guild member's row
    static JsonArray Team(JsonObject player)
    {
        JsonArray team = new JsonArray();
        foreach (JsonObject h in Party(player)) team.Add(PlayerState.Int(h, "qs"));
        return team;
    }

    // the SNS invitation message sent (DFFriendsPanel, "get_pc_contents": reads "hasshare")
    [Action("get_pc_contents")]
    static (int, JsonObject) ShareInvite(Request r)
    {
        r.Player["shared"] = true;
        return Ok(new JsonObject { ["hasshare"] = true });
    }

    // a player's (or a guild's master's) party, as DataManager reads a party ({heroes}): the leaderboard's and the
    // guild war's inspect, the chat's and the friends panel's views, the guild hunt's join, the guild panel's view
    // of a guild ("upFortress", user_id the id). The raid panel sends a raid row's deck (the first of its "btl") here
    // and tests 400 for its success (DFRaidPanel.OnRaidResult), with a body like the views' (nothing tells them apart:
    // the rows' ids are none of the players' or guilds'): a raid row's id (the catalog's specialDungeon floors), raid
    // started or not, is answered 400 with the row's deck, a hero of each "btl" template after the row's id at the row's
    // level "btl_lpl" (the party the raid is fought against); else a player's or guild's id, its party; any other, 404.
    [Action("upFortress")]
    static (int, JsonObject) ViewParty(Request r)
    {
        int id = PlayerState.Int(r.Body, "user_id");
        JsonObject row = (state.Catalog["specialDungeon"]?["floors"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()
            .FirstOrDefault(f => f["btl"] is JsonArray b && b.Count > 0 && PlayerState.Int(b[0]) == id);
        if (row != null)
        {
            JsonArray deck = new JsonArray();
            foreach (JsonNode t in ((JsonArray)row["btl"]).Skip(1))
                deck.Add(new JsonObject { ["oc"] = deck.Count + 1, ["qs"] = PlayerState.Int(t), ["rc"] = 1, ["pc"] = PlayerState.Int(row, "btl_lpl"), ["ec"] = 0 });
            return (400, new JsonObject { ["heroes"] = deck, ["name"] = PlayerState.Str(row, "endless") ?? "" });
        }
        JsonObject guild = Guild(id.ToString());
        JsonObject other = state.ByUid(id) ?? (guild == null ? null : state.ByUid(PlayerState.Int(guild, "master")));
        if (other == null) return Fail(404, "no_such_user");
        return Ok(new JsonObject { ["heroes"] = new JsonArray(Party(other).Select(h => h.DeepClone()).ToArray()), ["name"] = PlayerState.Str(other, "nickname") ?? "" });
    }

    // ---- mail ----
    // the mailbox (DFMailPanel.OnMailListResponse: "entries" bxs 169461, each {coroutine the id, isNew, body,
    // rewardsValue, eventTitleText, scrollBackground, bxs 168959} by the pool's keys)
    [Action("clientCheckNotice")]
    static (int, JsonObject) Mailbox(Request r)
    {
        JsonArray entries = new JsonArray();
        foreach (JsonNode n in PlayerState.List(r.Player, "mails"))
        {
            JsonObject m = n as JsonObject;
            entries.Add(new JsonObject
            {
                [bxs(169324)] = PlayerState.Int(m, "id"),
                [bxs(169256)] = PlayerState.Bool(m, "isNew"),
                [bxs(169315)] = PlayerState.Str(m, "body") ?? "",
                [bxs(95463)] = PlayerState.Str(m, "sent") ?? System.DateTime.Now.ToString("s"), // the sent time: DFMailPanel.ParseMessages parses a date
                [bxs(98448)] = (m["reward"] ?? new JsonObject()).DeepClone(),
                [bxs(15582)] = PlayerState.Str(m, "background") ?? "",
                [bxs(168959)] = (double)System.Math.Max(0, PlayerState.Int(m, "expires") - PlayerState.Now()),
            });
        }
        return Ok(new JsonObject { [bxs(169461)] = entries, ["unreadMail"] = PlayerState.UnreadMail(r.Player) });
    }

    // a mail's reward taken (DFMailPanel, "memberNoticeIndex", page the mail's id: ApplyResponse, the reward shown)
    // or all of them (page "hot": "claimedIds" bxs 169514 holds the ids of the mails still to take, the client marks
    // the others taken); a taken mail leaves the mailbox
    [Action("memberNoticeIndex")]
    static (int, JsonObject) TakeMail(Request r)
    {
        bool all = PlayerState.Str(r.Body, "page") == "hot";
        int id = PlayerState.Int(r.Body, "page");
        JsonObject given = new JsonObject();
        JsonArray claimed = new JsonArray();
        PlayerState.Remove(PlayerState.List(r.Player, "mails"), m =>
        {
            if (!all && PlayerState.Int(m, "id") != id) return false;
            JsonObject reward = m["reward"] as JsonObject;
            PlayerState.Grant(r.Player, reward);
            if (reward != null) foreach (KeyValuePair<string, JsonNode> pair in reward) PlayerState.Grant(given, pair.Key, PlayerState.Int(pair.Value));
            claimed.Add(PlayerState.Int(m, "id"));
            return true;
        });
        if (claimed.Count == 0 && !all) return Fail(404, "no_such_mail");
        JsonObject answer = Changed(r.Player, given);
        answer["rewards"] = given;
        JsonArray left = new JsonArray();
        foreach (JsonNode m in PlayerState.List(r.Player, "mails")) left.Add(PlayerState.Int(m as JsonObject, "id"));
        answer[bxs(169514)] = left;
        answer["unreadMail"] = PlayerState.UnreadMail(r.Player);
        return Ok(answer);
    }

    // ---- rankings ----
    // the leaderboard (DFLeaderboardPanel.LoadPlayerRows: "value_text" bxs 97543 the rows {infoText, rank (the
    // player's id, which the row's view sends to upFortress; the place shown is the row's own count), score,
    // teams, banner} and "rank" bxs 158706 {value_text, score} the player's place; the lobby's and the PvP panel's
    // ranking view read "rankingEntries" bxs 158555 {userScore, infoText, userPortraits}): all players by points
    [Action("saveParty", "savePartyTeamInfo")]
    static (int, JsonObject) Rankings(Request r)
    {
        List<JsonObject> ranked = state.Ranked(null);
        JsonArray rows = new JsonArray();
        JsonArray entries = new JsonArray();
        for (int i = 0; i < ranked.Count; i++)
        {
            JsonObject p = ranked[i];
            rows.Add(new JsonObject
            {
                [bxs(1837)] = PlayerState.Str(p, "nickname") ?? "", [bxs(158721)] = PlayerState.Int(p, "uid"), [bxs(140296)] = PlayerState.Int(p, "points"),
                [bxs(128637)] = new JsonArray(Team(p)), [bxs(100520)] = state.LevelExp(p), ["id"] = PlayerState.Int(p, "uid"),
            });
            entries.Add(new JsonObject
            {
                [bxs(158578)] = PlayerState.Int(p, "points"), [bxs(1837)] = PlayerState.Str(p, "nickname") ?? "",
                [bxs(158599)] = Team(p), [bxs(6468)] = PlayerState.Str(p, "faction") ?? "",
            });
        }
        return Ok(new JsonObject
        {
            [bxs(97543)] = rows,
            [bxs(158706)] = new JsonObject { [bxs(97543)] = ranked.IndexOf(r.Player) + 1, [bxs(140296)] = PlayerState.Int(r.Player, "points") },
            [bxs(158555)] = entries,
        });
    }

    // ---- PvP ----
    // a PvP battle begun (DFPvpPanel's JoinResponseHandler: "track" bxs 143451 the opponent's party {heroes},
    // "token" bxs 18136 the session; ApplyResponse): index the opponent's row, cnt the player's preset, characters the
    // items taken into the battle (the config's pvpItems bxs 205304 by their text_name bxs 146753), paid in their gold
    [Action("setParty")]
    static (int, JsonObject) PvpStart(Request r)
    {
        List<JsonObject> opponents = state.Ranked(r.Player);
        int index = PlayerState.Int(r.Body, "index");
        if (index < 0 || index >= opponents.Count) return Fail(404, "no_such_opponent");
        int gold = 0;
        foreach (JsonNode name in r.Body["characters"] as JsonArray ?? new JsonArray())
            gold += PlayerState.Int((state.Config[bxs(205304)] as JsonArray ?? new JsonArray()).OfType<JsonObject>().FirstOrDefault(i => PlayerState.Str(i, bxs(146753)) == name?.ToString()), bxs(9248));
        if (PlayerState.Int(r.Player, "gold") < gold) return Fail(400, "not_enough_gold");
        if (!PlayerState.Spend(r.Player, "stamina", state.CatalogInt("pvpCost", 1))) return Fail(400, "not_enough_stamina");
        PlayerState.Spend(r.Player, "gold", gold);
        JsonObject answer = PlayerState.Pick(r.Player, "stamina", "gold");
        answer[bxs(143451)] = new JsonObject { ["heroes"] = new JsonArray(Party(opponents[index]).Select(h => h.DeepClone()).ToArray()) };
        answer[bxs(18136)] = NewSession(r.Player, "pvp:" + PlayerState.Int(opponents[index], "uid"));
        return Ok(answer);
    }

    // ---- raid ----
    // the raid's start (DFRaidPanel.OnRaidResponse tests the status 400 for its success: "hbb" the session, then
    // ApplyResponse and the raid's routine): the raid's energy (catalog "raidEnergy"), one of the day's raids (the
    // special dungeon's "w_id"; none left: the refusal that the panel shows without arguments, btl0004_msg0033)
    [Action("tutorialBattleClear")]
    static (int, JsonObject) RaidStart(Request r)
    {
        if (RaidsToday(r.Player) >= PlayerState.Int(state.Catalog["specialDungeon"] as JsonObject, "w_id")) return Fail(403, "btl0004_msg0033");
        if (!PlayerState.Spend(r.Player, "energy", state.CatalogInt("raidEnergy", 5))) return Fail(403, "not_enough_energy");
        PlayerState.Grant(PlayerState.Map(r.Player, "raids"), System.DateTime.UtcNow.ToString("yyyy-MM-dd"), 1);
        JsonObject answer = PlayerState.Pick(r.Player, "energy");
        answer["hbb"] = NewSession(r.Player, "raid");
        return (400, answer);
    }

    // ---- guild hunt ----
    // the hunt's status (DFSpecialBattlePanel's raid button → DFGuildHuntPanel.Show: attempts left, the guilds'
    // rows bxs(19452) [{id, name, attempts, banner the level as its exp, attackerHero its master's hero}], the
    // contractor (the first other guild's master) with its defenders [{Level, HeroIds, id, level, Losses}: :304 makes
    // each hero's grade its template's rarity (data01) + level, its level Losses: the master's top grade over its
    // rarity and top hero level], the timers,
    // rank and refresh cost, by the pool's keys; the dungeon master's fallbacks ApplyStartData and hand it to the road
    // panel)
    [Action("visitReward")]
    static (int, JsonObject) HuntStatus(Request r)
    {
        JsonObject hunt = PlayerState.Map(r.Player, "hunt");
        int left = state.CatalogInt("huntAttempts", 3) - PlayerState.Int(hunt, "used");
        JsonArray rows = new JsonArray();
        JsonArray defenders = new JsonArray();
        foreach (JsonNode n in state.Guilds)
        {
            JsonObject g = n as JsonObject;
            JsonObject master = state.ByUid(PlayerState.Int(g, "master"));
            rows.Add(new JsonObject
            {
                [bxs(100558)] = PlayerState.Str(g, "id"), [bxs(1837)] = PlayerState.Str(g, "name") ?? "",
                [bxs(109353)] = PlayerState.Int(g, "huntAttempts"), [bxs(100520)] = state.LevelExp(g),
                [bxs(135003)] = PlayerState.Int(Team(master).FirstOrDefault()), // the master's hero
            });
            if (master == null || master == r.Player || defenders.Count > 0) continue;
            JsonArray ids = new JsonArray();
            foreach (int template in Team(master).Select(t => PlayerState.Int(t))) ids.Add(template.ToString());
            defenders.Add(new JsonObject
            {
                [bxs(144699)] = PlayerState.Int(master, "level"), [bxs(119765)] = ids, [bxs(144724)] = PlayerState.Int(master, "uid"),
                [bxs(13903)] = Party(master).Select(h => PlayerState.Int(h, "rc") - PlayerState.Int(state.Row(PlayerState.Str(h, "qs"), "id", bxs(97230), "data01"), bxs(97230))).DefaultIfEmpty().Max(),
                [bxs(144737)] = Party(master).Select(h => PlayerState.Int(h, "pc")).DefaultIfEmpty().Max(),
            });
        }
        JsonObject answer = RoadView(r.Player);
        answer[bxs(144229)] = 3600.0;
        answer[bxs(144274)] = PlayerState.Int(hunt, "rank");
        answer[bxs(144301)] = (double)(86400 - PlayerState.Now() % 86400);
        answer[bxs(109353)] = left;
        answer[bxs(19452)] = rows;
        answer[bxs(144356)] = state.Guilds.Count;
        answer[bxs(144381)] = (double)state.CatalogInt("huntRefreshCost", 10);
        answer[bxs(144463)] = new JsonObject
        {
            [bxs(100674)] = "", [bxs(144562)] = defenders, [bxs(144577)] = left,
            [bxs(144657)] = NewSession(r.Player, "hunt"), [bxs(17266)] = (state.Catalog["huntTiers"] ?? new JsonArray()).DeepClone(),
        };
        return Ok(answer);
    }

    // a hunt joined (DFGuildHuntPanel.OnJoinResponse reads "huntKey" bxs 144811; keyword the level): one attempt
    [Action("getMyArea")]
    static (int, JsonObject) HuntJoin(Request r)
    {
        JsonObject hunt = PlayerState.Map(r.Player, "hunt");
        if (PlayerState.Int(hunt, "used") >= state.CatalogInt("huntAttempts", 3)) return Fail(400, "no_attempts");
        PlayerState.Grant(hunt, "used", 1);
        JsonObject answer = PlayerState.Pick(r.Player, "hunt");
        answer[bxs(144811)] = NewSession(r.Player, "hunt:" + PlayerState.Int(r.Body, "keyword"));
        return Ok(answer);
    }

    // a hunt's end (DFDungeonMaster.RunRetryRoutine: explorer_id the hunt's session, isWin the level beaten, 0 a
    // loss; SaveResponseHandler → DFGuildHuntResultPanel.ApplyResultData): the card's win (the hunts won), id (the
    // level hunted), rate (won of joined), wait/wait_add (catalog "huntWait", "huntWaitAdd", in %), point (catalog
    // "huntPoints" for a win); attempts the hunts left
    [Action("set_explorer_order")]
    static (int, JsonObject) HuntResult(Request r)
    {
        string key = PlayerState.Str(r.Body, "explorer_id") ?? "";
        string session = PlayerState.Str(PlayerState.Map(r.Player, "sessions"), key);
        if (session == null || !session.StartsWith("hunt:")) return Fail(404, "no_such_hunt");
        PlayerState.Map(r.Player, "sessions").Remove(key);
        JsonObject hunt = PlayerState.Map(r.Player, "hunt");
        int point = PlayerState.Int(r.Body, "isWin") > 0 ? state.CatalogInt("huntPoints", 10) : 0;
        if (point > 0) PlayerState.Grant(hunt, "wins", 1);
        PlayerState.Grant(hunt, "points", point);
        JsonObject answer = PlayerState.Pick(r.Player, "hunt");
        answer["win"] = PlayerState.Int(hunt, "wins");
        answer["id"] = int.Parse(session.Substring(5));
        answer["rate"] = (double)PlayerState.Int(hunt, "wins") / System.Math.Max(1, PlayerState.Int(hunt, "used"));
        answer["wait"] = state.CatalogInt("huntWait", 0);
        answer["wait_add"] = state.CatalogInt("huntWaitAdd", 0) / 100.0;
        answer["point"] = point;
        answer[bxs(109353)] = state.CatalogInt("huntAttempts", 3) - PlayerState.Int(hunt, "used");
        return Ok(answer);
    }

    // the hunt's guild list refreshed (DFGuildHuntPanel.OnRefreshResult → DFLeaderboardPanel.ApplyGuildData:
    // "guilds" rows, "playerRank", "donation", "score" by the pool's keys); nothing charged: the client applies no gems here
    [Action("getExceptionForceResetCount")]
    static (int, JsonObject) HuntRefresh(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        JsonObject answer = PlayerState.Pick(r.Player, "gems");
        answer[bxs(151806)] = GuildRows(null);
        answer[bxs(158962)] = guild == null ? 0 : state.Guilds.IndexOf(guild) + 1;
        answer[bxs(158989)] = (double)(guild == null ? 0 : Contribution(guild, r.Player));
        answer[bxs(159028)] = guild == null ? 0 : PlayerState.Int(guild, "exp");
        return Ok(answer);
    }

    // ---- guild ----
    static JsonObject Guild(string id)
    {
        return id == null ? null : PlayerState.Find(state.Guilds, "id", id);
    }

    static JsonObject Member(JsonObject guild, JsonObject player)
    {
        return PlayerState.Find(PlayerState.List(guild, "members"), "uid", PlayerState.Int(player, "uid"));
    }

    static int Contribution(JsonObject guild, JsonObject player)
    {
        return PlayerState.Int(Member(guild, player), "contribution");
    }

    // a rank as the guild panel compares it: master bxs(140867), officer bxs(145676), member bxs(151399)
    static string Rank(string rank)
    {
        return rank == "master" ? bxs(140867) : rank == "officer" ? bxs(145676) : bxs(151399);
    }

    // a join type as the guild panel compares it (bxs 150086: by request, bxs 150073: open), and back
    static string JoinType(JsonObject guild)
    {
        return PlayerState.Str(guild, "joinType") == "approval" ? bxs(150086) : bxs(150073);
    }

    static string StoredJoinType(string joinType)
    {
        return joinType == bxs(150086) ? "approval" : "open";
    }

    // the guilds as the search list shows them (DFGuildItem: uid the name, id, rate the level, mode the id that its tap
    // hands DFGuildPanel.ShowNotice to join by, win the hunts its members won)
    static JsonArray GuildRows(string keyword)
    {
        JsonArray rows = new JsonArray();
        foreach (JsonNode n in state.Guilds)
        {
            JsonObject g = n as JsonObject;
            string name = PlayerState.Str(g, "name") ?? "";
            if (!string.IsNullOrEmpty(keyword) && !name.Contains(keyword)) continue;
            rows.Add(new JsonObject
            {
                ["uid"] = name, ["id"] = PlayerState.Int(g, "id"), ["rate"] = PlayerState.Int(g, "level"),
                ["comp"] = PlayerState.List(g, "members").Count.ToString(), ["update"] = PlayerState.Str(g, "notice") ?? "",
                ["mode"] = PlayerState.Str(g, "id"), [bxs(13903)] = PlayerState.Int(g, "level"),
                ["win"] = PlayerState.List(g, "members").Sum(m => PlayerState.Int(state.ByUid(PlayerState.Int(m as JsonObject, "uid"))?["hunt"] as JsonObject, "wins")),
            });
        }
        return rows;
    }

    // a guild member (or requester) as the member list shows it (DFGuildMemberItem: infoText, myRank, contribution,
    // userRank the id (a string, as DFGuildPanel reads it), banner the level as its exp, attackerHero its hero)
    static JsonObject MemberRow(JsonObject member, string rank)
    {
        JsonObject p = state.ByUid(PlayerState.Int(member, "uid"));
        return new JsonObject
        {
            [bxs(1837)] = PlayerState.Str(p, "nickname") ?? "", [bxs(145628)] = rank,
            [bxs(145645)] = PlayerState.Int(member, "contribution"), [bxs(100558)] = PlayerState.Int(member, "uid").ToString(),
            [bxs(100520)] = state.LevelExp(p), [bxs(145864)] = System.DateTime.Now.ToString("s"), // last seen: DFGuildMemberItem reads a date
            [bxs(135003)] = PlayerState.Int(Team(p).FirstOrDefault()), // the member's hero (a template id, as the portrait takes)
        };
    }

    // the player's guild as DFGuildPanel.ApplyGuildData reads it (no guild: no "isMaster"), with the player's
    // guild keys for PlayerProgress
    static JsonObject GuildView(JsonObject player)
    {
        JsonObject guild = Guild(PlayerState.Str(player, "guildId"));
        JsonObject member = guild == null ? null : Member(guild, player);
        if (member == null) return new JsonObject { ["guildId"] = null, ["guildName"] = null };
        JsonArray members = new JsonArray();
        foreach (JsonNode n in PlayerState.List(guild, "members")) members.Add(MemberRow(n as JsonObject, Rank(PlayerState.Str(n as JsonObject, "rank"))));
        JsonArray requests = new JsonArray();
        foreach (JsonNode n in PlayerState.List(guild, "requests")) requests.Add(MemberRow(new JsonObject { ["uid"] = PlayerState.Int(n) }, bxs(145845)));
        JsonObject master = state.ByUid(PlayerState.Int(guild, "master"));
        JsonObject bonus = PlayerState.Map(player, "guildBonus");
        bool claimed = PlayerState.Int(bonus, "day") == PlayerState.Now() / 86400;
        return new JsonObject
        {
            [bxs(134449)] = PlayerState.Str(guild, "id"), [bxs(1837)] = PlayerState.Str(guild, "name") ?? "",
            [bxs(149301)] = Rank(PlayerState.Str(member, "rank")), [bxs(13903)] = PlayerState.Int(guild, "level"),
            [bxs(150288)] = PlayerState.Int(guild, "exp"), [bxs(134411)] = members.Count,
            [bxs(146842)] = PlayerState.Str(guild, "notice") ?? "", [bxs(134434)] = PlayerState.Str(master, "nickname") ?? "",
            [bxs(19272)] = JoinType(guild), [bxs(150466)] = (guild["permissions"] ?? new JsonObject()).DeepClone(),
            [bxs(19452)] = members, [bxs(149276)] = requests,
            [bxs(149755)] = new JsonObject
            {
                [bxs(149786)] = members.Count, [bxs(149870)] = claimed,
                [bxs(149954)] = (double)(86400 - PlayerState.Now() % 86400),
            },
            ["guildId"] = PlayerState.Str(guild, "id"), ["guildName"] = PlayerState.Str(guild, "name"),
        };
    }

    // the guild home (the lobby's guild button and the guild panel's refresh and broadcast, "fquest_pay_event";
    // DFGuildPanel.ApplyGuildData); a player without a guild gets the error bxs(163747), on which the lobby
    // (OnPurchaseRequested) opens the panel's no-guild page; a player whose request waits (GuildJoin) gets the asked
    // guild's pending page: its id, name and notice (ShowHistory) and the pending rank bxs(145845)
    [Action("fquest_pay_event")]
    static (int, JsonObject) GuildHome(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        if (guild == null || Member(guild, r.Player) == null)
        {
            JsonObject asked = state.Guilds.OfType<JsonObject>().FirstOrDefault(g => Node(PlayerState.List(g, "requests"), PlayerState.Int(r.Player, "uid")) != null);
            if (asked == null) return Fail(404, bxs(163747));
            return Ok(new JsonObject
            {
                [bxs(134449)] = PlayerState.Str(asked, "id"), [bxs(1837)] = PlayerState.Str(asked, "name") ?? "",
                [bxs(146842)] = PlayerState.Str(asked, "notice") ?? "", [bxs(149301)] = bxs(145845),
            });
        }
        return Ok(GuildView(r.Player));
    }

    // the guild search (DFGuildPanel, "deleteFriendChar", targetClientUID the keyword or none: reads "guilds")
    [Action("deleteFriendChar")]
    static (int, JsonObject) GuildSearch(Request r)
    {
        return Ok(new JsonObject { [bxs(151806)] = GuildRows(PlayerState.Str(r.Body, "targetClientUID")) });
    }

    // a guild created (DFGuildPanel, "guild_create", name and join_type: reads "emblem" bxs 134449, the guild's id;
    // ApplyResponse): its price (the config's "guildCreateCost" gold, else the catalog's), the player its master
    [Action("guild_create")]
    static (int, JsonObject) GuildCreate(Request r)
    {
        string name = PlayerState.Str(r.Body, "name") ?? "";
        if (name.Length == 0 || PlayerState.Find(state.Guilds, "name", name) != null) return Fail(400, "guild_name_taken");
        if (Guild(PlayerState.Str(r.Player, "guildId")) != null) return Fail(400, "already_in_guild");
        if (!PlayerState.Spend(r.Player, "gold", state.ConfigInt("guildCreateCost", state.CatalogInt("guildCost", 1000)))) return Fail(400, "not_enough_gold");
        string id = PlayerState.NextId(state.Guilds, "id").ToString();
        state.Guilds.Add(new JsonObject
        {
            ["id"] = id, ["name"] = name, ["level"] = 1, ["exp"] = 0, ["notice"] = "", ["joinType"] = StoredJoinType(PlayerState.Str(r.Body, "join_type")),
            ["master"] = PlayerState.Int(r.Player, "uid"),
            ["members"] = new JsonArray(new JsonObject { ["uid"] = PlayerState.Int(r.Player, "uid"), ["rank"] = "master", ["contribution"] = 0 }),
            ["requests"] = new JsonArray(),
        });
        r.Player["guildId"] = id;
        JsonObject answer = GuildView(r.Player);
        answer["gold"] = PlayerState.Int(r.Player, "gold");
        return Ok(answer);
    }

    // a guild joined or asked to join (DFGuildPanel, "item_shot_calldown", validOpt the guild's id or name: reads
    // "joinStatus" bxs 151819, bxs(151883) when joined at once): an open guild takes the player, else the request
    // waits for the master
    [Action("item_shot_calldown")]
    static (int, JsonObject) GuildJoin(Request r)
    {
        string key = PlayerState.Str(r.Body, "validOpt");
        JsonObject guild = Guild(key) ?? PlayerState.Find(state.Guilds, "name", key);
        if (guild == null) return Fail(404, "no_such_guild");
        if (Guild(PlayerState.Str(r.Player, "guildId")) != null) return Fail(400, "already_in_guild");
        int uid = PlayerState.Int(r.Player, "uid");
        bool open = JoinType(guild) != bxs(150086);
        if (open)
        {
            PlayerState.List(guild, "members").Add(new JsonObject { ["uid"] = uid, ["rank"] = "member", ["contribution"] = 0 });
            r.Player["guildId"] = PlayerState.Str(guild, "id");
        }
        else if (Node(PlayerState.List(guild, "requests"), uid) == null) PlayerState.List(guild, "requests").Add(uid);
        return Ok(new JsonObject { [bxs(151819)] = open ? bxs(151883) : "requested", ["guildId"] = PlayerState.Str(r.Player, "guildId") });
    }

    // a request to the player's guild accepted or rejected (DFGuildPanel, targetClientUID the requester's id)
    [Action("guild_accept_member", "guild_reject_member")]
    static (int, JsonObject) GuildRequest(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        if (guild == null) return Fail(400, "no_guild");
        if (Member(guild, r.Player)?["rank"]?.ToString() == "member") return Fail(403, "not_allowed");
        int uid = PlayerState.Int(r.Body, "targetClientUID");
        JsonObject other = state.ByUid(uid);
        if (other == null || !PlayerState.List(guild, "requests").Remove(Node(PlayerState.List(guild, "requests"), uid))) return Fail(404, "no_such_request");
        if (r.Action == "guild_accept_member")
        {
            PlayerState.List(guild, "members").Add(new JsonObject { ["uid"] = uid, ["rank"] = "member", ["contribution"] = 0 });
            other["guildId"] = PlayerState.Str(guild, "id");
        }
        return Ok(GuildView(r.Player));
    }

    // gold given to the guild (DFGuildPanel's donation, amount: reads "contribution", the player's total): the
    // guild's exp grows by it
    [Action("guild_donate")]
    static (int, JsonObject) GuildDonate(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        int amount = PlayerState.Int(r.Body, "amount");
        if (guild == null) return Fail(400, "no_guild");
        if (amount <= 0 || !PlayerState.Spend(r.Player, "gold", amount)) return Fail(400, "not_enough_gold");
        PlayerState.Grant(guild, "exp", amount);
        PlayerState.Grant(Member(guild, r.Player), "contribution", amount);
        JsonObject answer = PlayerState.Pick(r.Player, "gold");
        answer[bxs(145645)] = Contribution(guild, r.Player);
        answer[bxs(150288)] = PlayerState.Int(guild, "exp");
        return Ok(answer);
    }

    // the guild's level up (DFGuildPanel, "exception": reads "level" and "exp"): the level's exp (the config's
    // "guildExp"[level - 1], else the catalog's "guildLevelExp" times the level) is taken from the guild's exp
    [Action("exception")]
    static (int, JsonObject) GuildLevelUp(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        if (guild == null) return Fail(400, "no_guild");
        int level = PlayerState.Int(guild, "level");
        int need = state.ConfigAt("guildExp", level - 1, state.CatalogInt("guildLevelExp", 1000) * level);
        if (PlayerState.Int(guild, "exp") < need) return Fail(400, "not_enough_exp");
        PlayerState.Grant(guild, "exp", -need);
        PlayerState.Grant(guild, "level", 1);
        return Ok(new JsonObject { [bxs(13903)] = PlayerState.Int(guild, "level"), [bxs(150288)] = PlayerState.Int(guild, "exp") });
    }

    // the guild's daily bonus (DFGuildPanel.HandleMemberResponse: ApplyResponse, "rewardsValue", "bonusCount"):
    // the catalog's "guildBonus", once a day
    [Action("guild_bonus")]
    static (int, JsonObject) GuildBonus(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        if (guild == null) return Fail(400, "no_guild");
        JsonObject bonus = PlayerState.Map(r.Player, "guildBonus");
        long day = PlayerState.Now() / 86400;
        if (PlayerState.Int(bonus, "day") == day) return Fail(400, "already_claimed");
        bonus["day"] = day;
        JsonObject reward = state.Catalog["guildBonus"] as JsonObject ?? new JsonObject();
        PlayerState.Grant(r.Player, reward);
        JsonObject answer = Changed(r.Player, reward);
        answer[bxs(98448)] = reward.DeepClone();
        answer[bxs(149786)] = PlayerState.List(guild, "members").Count;
        return Ok(answer);
    }

    // "loadDoubleDungeonState", codekey the member: kicked (the guild panel's kick), given a rank (defendeeid the
    // rank: reads "isMaster" bxs 149301, the player's own rank after it), or sent a gift (myhiveid the text: reads
    // "rewardsValue" and "updates")
    [Action("loadDoubleDungeonState")]
    static (int, JsonObject) GuildMember(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        if (guild == null) return Fail(400, "no_guild");
        JsonObject me = Member(guild, r.Player);
        int uid = PlayerState.Int(r.Body, "codekey");
        JsonObject member = PlayerState.Find(PlayerState.List(guild, "members"), "uid", uid);
        if (member == null) return Fail(404, "no_such_member");
        if (r.Body.ContainsKey("myhiveid")) return Ok(new JsonObject { [bxs(98448)] = new JsonObject(), [bxs(152065)] = new JsonArray() });
        if (PlayerState.Str(me, "rank") == "member") return Fail(403, "not_allowed");
        if (r.Body.ContainsKey("defendeeid"))
        {
            string rank = PlayerState.Str(r.Body, "defendeeid");
            rank = rank == bxs(140867) ? "master" : rank == bxs(145676) ? "officer" : "member";
            if (rank == "master")
            {
                me["rank"] = "officer";
                guild["master"] = uid;
            }
            member["rank"] = rank;
            return Ok(new JsonObject { [bxs(149301)] = Rank(PlayerState.Str(me, "rank")) });
        }
        PlayerState.List(guild, "members").Remove(member);
        JsonObject kicked = state.ByUid(uid);
        if (kicked != null) kicked["guildId"] = null;
        return Ok(new JsonObject { [bxs(134411)] = PlayerState.List(guild, "members").Count });
    }

    // a member cheered (DFGuildPanel, "requestPopupAdvertiseCheck", codekey the member): once a day
    [Action("requestPopupAdvertiseCheck")]
    static (int, JsonObject) GuildCheer(Request r)
    {
        JsonObject cheered = PlayerState.Map(r.Player, "cheered");
        string uid = PlayerState.Int(r.Body, "codekey").ToString();
        long now = PlayerState.Now();
        if (PlayerState.Int(cheered, uid) > now - 86400) return Fail(400, "already_cheered");
        cheered[uid] = now;
        return Ok(new JsonObject { [bxs(151517)] = now });
    }

    // the guild's settings (DFGuildPanel, "boolShelf": partner the join type and alter the permissions, or code
    // the notice)
    [Action("boolShelf")]
    static (int, JsonObject) GuildSettings(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        if (guild == null) return Fail(400, "no_guild");
        if (PlayerState.Str(Member(guild, r.Player), "rank") == "member") return Fail(403, "not_allowed");
        if (r.Body.ContainsKey("code")) guild["notice"] = PlayerState.Str(r.Body, "code") ?? "";
        if (r.Body.ContainsKey("partner")) guild["joinType"] = StoredJoinType(PlayerState.Str(r.Body, "partner"));
        if (r.Body["alter"] is JsonObject alter) guild["permissions"] = alter.DeepClone();
        return Ok(new JsonObject { [bxs(146842)] = PlayerState.Str(guild, "notice") ?? "", [bxs(19272)] = JoinType(guild) });
    }

    // the guild left (DFGuildPanel.HandleRefreshResponse, "getFriendPushInfo"): a master's guild goes with it
    [Action("getFriendPushInfo")]
    static (int, JsonObject) GuildLeave(Request r)
    {
        JsonObject guild = Guild(PlayerState.Str(r.Player, "guildId"));
        if (guild == null) return Fail(400, "no_guild");
        PlayerState.List(guild, "members").Remove(Member(guild, r.Player));
        if (PlayerState.Int(guild, "master") == PlayerState.Int(r.Player, "uid")) state.Guilds.Remove(guild);
        r.Player["guildId"] = null;
        return Ok(new JsonObject { ["guildId"] = null });
    }
}
