// Stand-in for the game's server: the board's answers (jobs B1-B10 and Q9-Q10: entering a stage, the tower and the
// special dungeon, the event map and the event NPC, the lobby NPCs' rewards, a stage's reset).
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

static partial class Program
{
    // a new game session's key (the stage, tower floor or special dungeon the client then plays; 32 characters:
    // the dungeon master reads a key from its first 32)
    static string NewSession(JsonObject player, string stage)
    {
        string key = System.Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        PlayerState.Map(player, "sessions")[key] = stage;
        return key;
    }

    // a stage's energy and reward: its row of the data tables ("energy", "rewards" [{kind: n}]), else the config's
    // "itemPrice" of the chapter's mode that lists it, else the catalog's "stageEnergy"; a Solo run's (the request's
    // solo flag) that times the config's soloEnergyMultiplier, as DFDungeonPanel checks it (GameConfig.GetSoloEnergyMultiplier)
    static int StageEnergy(string stage, bool solo)
    {
        JsonObject row = state.Stage(stage);
        return (row != null && row.ContainsKey("energy") ? PlayerState.Int(row, "energy") : ModePrice(stage) ?? state.CatalogInt("stageEnergy", 5)) * (solo ? System.Math.Max(1, state.ConfigInt("soloEnergyMultiplier", 1)) : 1);
    }

    // the config's "itemPrice" of the chapter's mode that lists a stage (a special dungeon's: its entry button shows
    // that price, DFMiniPartyPanel.ShowCountedEntry)
    static int? ModePrice(string stage)
    {
        foreach ((JsonObject _, string mode, JsonArray rows) in state.ChapterModes())
            if (PlayerState.Find(rows, bxs(101324), stage) != null && state.Config[bxs(205312)] is JsonObject prices && prices.ContainsKey(mode))
                return PlayerState.Int(prices, mode);
        return null;
    }

    static JsonObject StageReward(string stage)
    {
        JsonObject reward = new JsonObject();
        if (state.Stage(stage)?["rewards"] is JsonArray rewards)
        {
            foreach (JsonNode n in rewards)
            {
                if (n is JsonObject o) foreach (KeyValuePair<string, JsonNode> pair in o) PlayerState.Grant(reward, pair.Key, PlayerState.Int(pair.Value));
            }
        }
        return reward;
    }

    // a stage entered (DFDungeonPanel's stage start reads "data", DFSpecialDungeonPanel "token", the tower
    // "BattleKey", the dungeon master's next stage ApplyStartData; all ApplyResponse and make the StepRecord of
    // the answer, whose "waves" (the stage row's) EmptyRecord builds the monsters from): its energy; the error
    // code is also under "responseCode", which the dungeon panel reads
    [Action("calculateBattle")]
    static (int, JsonObject) EnterStage(Request r)
    {
        string stage = PlayerState.Str(r.Body, "did") ?? "";
        if (state.Stage(stage) == null) return Fail(400, "ERROR_NOSTAGE"); // no such stage (next on a chapter's last: did -1)
        if (!PlayerState.Spend(r.Player, "energy", StageEnergy(stage, PlayerState.Bool(r.Body, "isFriend"))))
        {
            (int status, JsonObject error) = Fail(400, "ERROR_NOPARTY");
            error["responseCode"] = "ERROR_NOPARTY";
            return (status, error);
        }
        PlayerState.AddName(r.Player, "enteredStages", stage);
        string key = NewSession(r.Player, stage);
        JsonObject answer = PlayerState.Pick(r.Player, "enteredStages");
        answer["data"] = key;
        answer[bxs(18136)] = key;
        answer["BattleKey"] = key;
        JsonObject reward = StageReward(stage);
        answer["waves"] = (state.Stage(stage)?["waves"] ?? new JsonArray()).DeepClone();
        answer["field"] = state.Stage(stage)?["field"]?.DeepClone(); // the board's field where the row names one (StepRecord's "field")
        answer["rewards"] = reward.DeepClone();
        // what the result panel (DFDungeonResultPanel.ApplyResult) reads of the run: the experience and gold it
        // gives, the gems it gives (9257, shown in the panel's time label), the heroes and reward ids it gives, its other
        // rewards, its buttons; where a key is also one of the player's counters (gold, gems), the player's total follows
        // under "user", applied after it, and so does the player's energy (the panel shows every key of the answer that
        // names a reward kind, StringTable2.textKeys, energy among them)
        JsonObject result = new JsonObject
        {
            [bxs(101950)] = PlayerState.Int(reward, "exp"), [bxs(9248)] = PlayerState.Int(reward, "gold"), [bxs(9257)] = PlayerState.Int(reward, bxs(9257)),
            [bxs(9266)] = new JsonArray(), [bxs(94140)] = new JsonArray(), ["retry"] = true, ["loot"] = false, ["hard"] = false,
        };
        foreach (KeyValuePair<string, JsonNode> pair in reward) if (!result.ContainsKey(pair.Key)) result[pair.Key] = pair.Value?.DeepClone();
        JsonObject user = PlayerState.Pick(r.Player, "energy");
        foreach (KeyValuePair<string, JsonNode> pair in result)
        {
            if (r.Player.ContainsKey(pair.Key)) user[pair.Key] = r.Player[pair.Key].DeepClone();
            if (!answer.ContainsKey(pair.Key)) answer[pair.Key] = pair.Value?.DeepClone();
        }
        if (user.Count > 0) answer["user"] = user;
        return Ok(answer);
    }

    // a stage's clear count reset (DFDungeonPanel.ConfirmReset: ApplyResponse; "MSG_ERROR_MANA_COST" when the gems
    // fall short): its price in gems (as GameConfig.GetResetCost(resets): the config's "apResetCost" times the
    // stage's resets so far, at least once; else the catalog's "resetCost"), the stage's count of resets up
    [Action("invitationMessage")]
    static (int, JsonObject) ResetStage(Request r)
    {
        string stage = PlayerState.Str(r.Body, "recvId") ?? "";
        int resets = PlayerState.Int(PlayerState.Map(r.Player, "resets"), stage);
        if (!PlayerState.Spend(r.Player, "gems", state.ConfigInt("apResetCost", state.CatalogInt("resetCost", 10)) * System.Math.Max(1, resets))) return Fail(400, "MSG_ERROR_MANA_COST");
        PlayerState.Grant(PlayerState.Map(r.Player, "resets"), stage, 1);
        PlayerState.Map(r.Player, "clearCounts").Remove(stage);
        return Ok(PlayerState.Pick(r.Player, "gems", "resets", "clearCounts"));
    }

    // the event map (DFEventMap): favorite the event's index, devildom the node claimed (0: the map's load, which
    // shows "groupData"); a node (data17's eventMaps[index].nodes row whose bxs(122122) is the node) costs its
    // bxs(100407) of the event's points (items "event_<index>"), gives the kinds its row holds (the panel shows the
    // row with the answer's "rewards") and is claimed once ("eventClaims" "index:node")
    [Action("persist_favorite")]
    static (int, JsonObject) EventMap(Request r)
    {
        int index = PlayerState.Int(r.Body, "favorite");
        int node = PlayerState.Int(r.Body, "devildom");
        if (node == 0)
        {
            JsonObject loaded = PlayerState.Pick(r.Player, "eventClaims", "items");
            loaded[bxs(17266)] = (state.Entry("eventMaps", index.ToString()) ?? new JsonObject()).DeepClone();
            return Ok(loaded);
        }
        string claim = index + ":" + node;
        if (PlayerState.HasName(r.Player, "eventClaims", claim)) return Fail(400, "already_claimed");
        JsonObject row = state.Row(node.ToString(), bxs(122122), bxs(100407), "data17");
        if (!PlayerState.Spend(PlayerState.Map(r.Player, "items"), "event_" + index, PlayerState.Int(row, bxs(100407)))) return Fail(400, "not_enough_points");
        JsonObject reward = new JsonObject();
        if (row != null) foreach (KeyValuePair<string, JsonNode> pair in row)
        {
            if (pair.Value is JsonValue && pair.Key != bxs(122122) && pair.Key != bxs(100407)) reward[pair.Key] = PlayerState.Int(pair.Value);
        }
        PlayerState.AddName(r.Player, "eventClaims", claim);
        PlayerState.Grant(r.Player, reward);
        JsonObject answer = Changed(r.Player, reward);
        answer["items"] = r.Player["items"].DeepClone();
        answer["eventClaims"] = r.Player["eventClaims"].DeepClone();
        answer["rewards"] = reward.DeepClone();
        return Ok(answer);
    }

    // an NPC's reward, "event_reward" with its type:
    // - DFEventNPC's "EVENT_REWARD" (reads "event" {start, end, count, goal, rate} and "reward"; waits for
    //   "nextEvent"): the catalog's "npcRewards" of the type, the event's count up;
    // - the lobby's NpcActor, type its NPC (reads "resources" bxs 122808: the new gold, gems, energy, tickets by the
    //   pool's keys, bonus; "rewardsValue" bxs 98448 the reward; its time "npcTimeN" and next-time key): the
    //   catalog's "npcRewards" of the type; "FirstNpc" is the roulette: bxs(178141) the wheel (catalog "roulette"),
    //   bxs(178164) the index won (one after the other), that reward given.
    // Then the NPC waits (catalog "npcHours").
    [Action("event_reward")]
    static (int, JsonObject) NpcReward(Request r)
    {
        string type = PlayerState.Str(r.Body, "type") ?? "";
        (string time, string next) = NpcTimes(type);
        long now = PlayerState.Now();
        if (PlayerState.Int(r.Player, time) > now) return Fail(400, "not_yet");
        JsonObject reward = state.Entry("npcRewards", type) ?? new JsonObject();
        JsonArray wheel = state.Catalog["roulette"] as JsonArray ?? new JsonArray();
        int won = PlayerState.Int(r.Player, "rouletteSpins") % System.Math.Max(1, wheel.Count);
        if (type == bxs(117597) && wheel.Count > 0)
        {
            reward = wheel[won] as JsonObject ?? new JsonObject();
            r.Player["rouletteSpins"] = PlayerState.Int(r.Player, "rouletteSpins") + 1;
        }
        PlayerState.Grant(r.Player, reward);
        long then = now + 3600L * state.CatalogInt("npcHours", 4);
        r.Player[time] = then;
        if (next != null) r.Player[next] = then;
        JsonObject ev = PlayerState.Map(r.Player, "eventProgress");
        PlayerState.Grant(ev, "count", 1);
        JsonObject answer = Changed(r.Player, reward);
        answer[time] = then;
        if (next != null) answer[next] = then;
        answer["event"] = new JsonObject
        {
            ["start"] = PlayerState.Int(ev, "start"), ["end"] = PlayerState.Int(ev, "end"), ["count"] = PlayerState.Int(ev, "count"),
            ["goal"] = PlayerState.Int(ev, "goal"), ["rate"] = PlayerState.Int(ev, "rate"),
        };
        answer["reward"] = reward.DeepClone();
        answer[bxs(98448)] = reward.DeepClone();
        answer[bxs(122808)] = new JsonObject
        {
            [bxs(122852)] = PlayerState.Int(r.Player, "gold"), [bxs(122875)] = PlayerState.Int(r.Player, "gems"),
            [bxs(122904)] = PlayerState.Int(r.Player, "energy"), [bxs(122939)] = PlayerState.Int(r.Player, "tickets"),
            [bxs(122817)] = 0,
        };
        if (type == bxs(117597))
        {
            answer[bxs(178141)] = wheel.DeepClone();
            answer[bxs(178164)] = wheel.Count > 0 ? won : -1;
        }
        return Ok(answer);
    }

    // an NPC's time key (PlayerProgress: GetFirstNpcTime "npcTime1", ...) and its next-time key (GetFriendNpcDate
    // "npcFriend", GetItemNpcDate "npcItem", ...); the event NPC's "nextEvent"
    static (string, string) NpcTimes(string type)
    {
        if (type == bxs(117597)) return ("npcTime1", "npcFriend");
        if (type == bxs(160049)) return ("npcTime2", "npcItem");
        if (type == bxs(160056)) return ("npcTime3", "npcTicket");
        if (type == bxs(160075)) return ("npcTime4", "npcGift");
        return ("nextEvent", null);
    }

    // the NPC's paid offer (NpcActor.OpenRewardOffer, push_code bxs(162350): reads "count" (bxs 175377, the
    // offers taken) and the cooldown's seconds (bxs 175436), then ApplyResponse): the catalog's "rewardOffers" in
    // turn, each its price and reward
    [Action("get_my_data_text")]
    static (int, JsonObject) RewardOffer(Request r)
    {
        int index = PlayerState.Int(r.Player, "npcRewardIndex");
        JsonArray offers = state.Catalog["rewardOffers"] as JsonArray ?? new JsonArray();
        if (index >= offers.Count) return Fail(400, bxs(178189));
        JsonObject offer = offers[index] as JsonObject;
        if (!PlayerState.Spend(r.Player, offer?["price"] as JsonObject)) return Fail(400, "not_enough_gems");
        JsonObject reward = offer?["reward"] as JsonObject;
        PlayerState.Grant(r.Player, reward);
        r.Player["npcRewardIndex"] = index + 1;
        JsonObject answer = Changed(r.Player, reward);
        foreach (string key in new[] { "gems", "gold", "npcRewardIndex" }) answer[key] = PlayerState.Int(r.Player, key);
        answer[bxs(175377)] = index + 1;
        answer[bxs(175436)] = (double)(3600 * state.CatalogInt("npcHours", 4));
        return Ok(answer);
    }

    // the rotating special dungeon (DFSpecialBattlePanel.OnDungeonResponse reads "w_id", "dun_id", "time" and the
    // "floors" of its SessionRecord, and the "results" it applies, one a raid started today): the catalog's
    // "specialDungeon" (its "w_id" the raids of a day)
    [Action("special_dungeon_info")]
    static (int, JsonObject) SpecialDungeon(Request r)
    {
        JsonObject dungeon = (state.Catalog["specialDungeon"] as JsonObject ?? new JsonObject()).DeepClone().AsObject();
        foreach (string key in new[] { "w_id", "dun_id", "time" }) if (!dungeon.ContainsKey(key)) dungeon[key] = 0;
        if (dungeon["floors"] is not JsonArray) dungeon["floors"] = new JsonArray();
        dungeon["results"] = new JsonArray(Enumerable.Range(0, RaidsToday(r.Player)).Select(i => (JsonNode)new JsonObject()).ToArray());
        return Ok(dungeon);
    }

    // the raids the player started today (RaidStart counts them, Social.cs)
    static int RaidsToday(JsonObject player)
    {
        return PlayerState.Int(PlayerState.Map(player, "raids"), System.DateTime.UtcNow.ToString("yyyy-MM-dd"));
    }

    // the special battle hub's main button (DFSpecialBattlePanel.OnRaidResponse reads "grade", the weekday's
    // chapter 0..6, and "time", then ApplyResponse): today's weekday and the seconds left of the day, and the
    // catalog's "specialEnemy" stats that the special dungeon panel shows (health, attack, defense, variability, level)
    // and its "specialTitles", the title of each mode (the panel's LookupTitle: the mode's key + "_title")
    [Action("unUpFortress")]
    static (int, JsonObject) SpecialGrade(Request r)
    {
        JsonObject answer = PlayerState.Pick(r.Player, "energy");
        JsonArray enemy = state.Catalog["specialEnemy"] as JsonArray ?? new JsonArray();
        int[] stats = { 213445, 213519, 213597, 213673, 213749 };
        for (int i = 0; i < stats.Length && i < enemy.Count; i++) answer[bxs(stats[i])] = enemy[i].DeepClone();
        foreach (var title in state.Catalog["specialTitles"] as JsonObject ?? new JsonObject()) answer[title.Key] = title.Value?.DeepClone();
        answer["grade"] = (int)System.DateTime.UtcNow.DayOfWeek + 1;
        answer["time"] = (double)(86400 - PlayerState.Now() % 86400);
        return Ok(answer);
    }
}
