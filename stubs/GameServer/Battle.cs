// Stand-in for the game's server: the battle's answers (jobs D1-D5: a stage's start and sync, its clear and
// rewards, the continue after a defeat, the PvP and challenge results, the hero status panel's souls).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // "avoidBattle" is three requests of the client:
    // - a run's start (DFDungeonMaster.RequestStart, StartLevel → ApplyStartData: ApplyResponse; challengeeId the
    //   run of calculateBattle), then its leave (SendUnitAction → UnitActionHandler, or StartLevel's next or retry:
    //   ApplyResponse): the first request of a run starts it, the next leaves it, and gives the stage's reward with
    //   the run recorded as cleared when the run's report shows it cleared (Cleared);
    // - the dungeon panel's sweep (RequestFlaggedCountCoroutine: attackerDeckIdx the times, isRevenge the tickets,
    //   isFriend solo; reads "data" with the rewards): what DFDungeonPanel.StartRepeat checks spent (with tickets the
    //   stage's energy and a ticket per time, else the energy of the config's maxRepeat less the bonus tickets per
    //   time), the stage's reward given that many times;
    // - the count variant (RequestNamedCountCoroutine): as a start.
    [Action("avoidBattle")]
    static (int, JsonObject) StageStart(Request r)
    {
        string stage = PlayerState.Str(r.Body, "did") ?? "";
        if (!r.Body.ContainsKey("attackerDeckIdx"))
        {
            string run = PlayerState.Str(r.Body, "challengeeId") ?? "";
            JsonObject sessions = PlayerState.Map(r.Player, "sessions");
            JsonObject started = PlayerState.Map(r.Player, "started");
            if (!sessions.ContainsKey(run) || !started.ContainsKey(run))
            {
                started[run] = true;
                PlayerState.AddName(r.Player, "enteredStages", PlayerState.Str(sessions, run) ?? stage);
                return Ok(PlayerState.Pick(r.Player, "energy", "enteredStages"));
            }
            string cleared = PlayerState.Str(sessions, run);
            sessions.Remove(run);
            started.Remove(run);
            if (!Cleared(run, cleared, PlayerState.Str(r.Body, "codekey"))) return Ok(PlayerState.Pick(r.Player, "energy", "clearedStages"));
            JsonArray parties = PlayerState.List(r.Player, "parties");
            int deck = PlayerState.Int(r.Body, "defendeeDeckIdx");
            return Ok(RecordClear(r.Player, cleared, deck < parties.Count ? parties[deck] as JsonArray : null));
        }
        int times = System.Math.Max(1, PlayerState.Int(r.Body, "attackerDeckIdx"));
        bool tickets = PlayerState.Bool(r.Body, "isRevenge"), solo = PlayerState.Bool(r.Body, "isFriend");
        int energy = StageEnergy(stage, solo);
        if (!tickets) energy = energy * state.ConfigInt(solo ? "soloMaxRepeat" : "maxRepeat", 0) - PlayerState.Int(r.Player, "bonusTickets");
        JsonObject price = new JsonObject { ["energy"] = energy * times };
        if (tickets) price["tickets"] = times;
        if (!PlayerState.Spend(r.Player, price)) return Fail(400, tickets && PlayerState.Int(r.Player, "tickets") < times ? "not_enough_tickets" : "ERROR_NOPARTY");
        JsonObject reward = StageReward(stage);
        JsonObject given = new JsonObject();
        for (int i = 0; i < times; i++) PlayerState.Grant(r.Player, reward);
        foreach (KeyValuePair<string, JsonNode> pair in reward) given[pair.Key] = PlayerState.Int(pair.Value) * times;
        PlayerState.Grant(PlayerState.Map(r.Player, "clearCounts"), stage, times);
        JsonObject answer = Changed(r.Player, reward);
        foreach (string key in new[] { "energy", "tickets", "clearCounts" }) answer[key] = (r.Player[key] ?? 0).DeepClone();
        answer["data"] = given;
        return Ok(answer);
    }

    // the run's report in its leave (DFNetwork's codekey: DFDungeonMaster.BuildStatsReport, AES-256-CBC with the
    // run's key and the key's first 16 bytes as the vector): max, min, average and count of each kind of damage the
    // party dealt (a monster takes no more than the hit points it has left), then the misses, guards and evades, then
    // the other kind; the run cleared its stage when that damage covers its waves' monsters (data02's "baseMax" each,
    // within the averages' rounding)
    static bool Cleared(string run, string stage, string report)
    {
        long dealt = 0, hp = 0;
        try
        {
            byte[] key = System.Text.Encoding.UTF8.GetBytes(run);
            using System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
            aes.Key = key[..32];
            string[] v = System.Text.Encoding.UTF8.GetString(aes.DecryptCbc(System.Convert.FromBase64String(report), key[..16])).Split(',');
            foreach (int i in new[] { 0, 4, 8, 12, 19 }) dealt += (long.Parse(v[i + 2]) + 1) * long.Parse(v[i + 3]);
        }
        catch (System.Exception) { return false; }
        foreach (JsonNode wave in state.Stage(stage)?["waves"] as JsonArray ?? new JsonArray())
            foreach (JsonNode m in wave?["monsters"] as JsonArray ?? new JsonArray())
                hp += (long)PlayerState.Int(state.Row(PlayerState.Str((JsonObject)m, "level"), "key", "baseMax", "data02"), "baseMax") * System.Math.Max(1, PlayerState.Int(m["count"]));
        return dealt >= hp;
    }

    // a stage's sync (DFDungeonMaster's SyncResponseHandler: ApplyResponse): challengeeId the session,
    // mute_cutscene the stage cleared; a cleared stage is recorded and gives its reward (the stage row's)
    [Action("login")]
    static (int, JsonObject) StageSync(Request r)
    {
        string stage = PlayerState.Str(PlayerState.Map(r.Player, "sessions"), PlayerState.Str(r.Body, "challengeeId") ?? "") ?? PlayerState.Str(r.Body, "challengeeId") ?? "";
        if (!PlayerState.Bool(r.Body, "mute_cutscene")) return Ok(PlayerState.Pick(r.Player, "clearedStages", "clearCounts"));
        PlayerState.Map(r.Player, "sessions").Remove(PlayerState.Str(r.Body, "challengeeId") ?? "");
        return Ok(RecordClear(r.Player, stage, null));
    }

    // a stage cleared: its reward given, the clear recorded (its name, its count; a chapter's stage (data00's
    // chapters[].stages[mode]) also sets the chapter's cleared index "key:mode", the stage's number in its mode, where
    // it is the furthest: DFDungeonPanel lists the chapter's stages up to it, PlayerProgress.GetClearedIndex; counts the
    // mode's clears under "key:mode", GetClearCount (the lobby opens a chapter in its second mode once one is won); its
    // mode's last stage puts the chapter's key on the mode's list of cleared chapters, which DFWorldMap reads under "dg1"
    // to open the next chapter and HasCleared to open the chapter's next mode), and the stage's exp given to each hero
    // of the run's party (its preset) as the result panel counts it
    // (DFDungeonResultPanel.ApplyResult by TutorialStep: "ec" the exp, the level from the hero's own "pc" up while
    // the exp reaches 100·n(n+1)/2, below the config's maxHeroLevel + 10 a grade "rc"); the answer carries the changed
    // totals, the records and the heroes (PlayerProgress.ApplyResponse)
    static JsonObject RecordClear(JsonObject player, string stage, JsonArray party)
    {
        JsonObject won = RoadClear(player, stage) ?? StageReward(stage);
        PlayerState.Grant(player, won);
        PlayerState.AddName(player, "clearedStages", stage);
        PlayerState.Grant(PlayerState.Map(player, "clearCounts"), stage, 1);
        JsonObject furthest = PlayerState.Map(player, bxs(143068));
        List<string> keys = new List<string> { "clearedStages", "clearCounts", bxs(143068), "heroes" };
        foreach ((JsonObject chapter, string mode, JsonArray rows) in state.ChapterModes())
        {
            int i = rows.IndexOf(PlayerState.Find(rows, bxs(101324), stage));
            string name = PlayerState.Str(chapter, bxs(95564))?.ToLower(), key = name + bxs(142924) + mode;
            if (i >= 0 && PlayerState.Int(furthest, key) <= i) furthest[key] = i + 1;
            if (i >= 0) PlayerState.Grant(PlayerState.Map(player, "clearCounts"), key, 1);
            if (i >= 0 && i == rows.Count - 1) { PlayerState.AddName(player, mode, name); keys.Add(mode); }
        }
        foreach (JsonNode uid in party ?? new JsonArray())
        {
            JsonObject hero = PlayerState.Find(PlayerState.List(player, "heroes"), "oc", PlayerState.Int(uid));
            if (hero == null) continue;
            int exp = PlayerState.Int(hero, "ec") + PlayerState.Int(won, "exp"), level = System.Math.Max(1, PlayerState.Int(hero, "pc"));
            while (level < System.Math.Max(1, state.ConfigInt("maxHeroLevel", 0) + PlayerState.Int(hero, "rc") * 10) && exp >= 100 * level * (level + 1) / 2) level++;
            hero["ec"] = exp;
            hero["pc"] = level;
        }
        JsonObject answer = Changed(player, won);
        foreach (string key in keys) answer[key] = (player[key] ?? new JsonArray()).DeepClone();
        return answer;
    }

    // the paid continue after a defeat (DFGameOver.SendRetry → OnRetryResponse: ApplyData): its price in gems
    // (the config's "retryCost", else the catalog's)
    [Action("continue_battle")]
    static (int, JsonObject) Continue(Request r)
    {
        if (!PlayerState.Spend(r.Player, "gems", state.ConfigInt("retryCost", state.CatalogInt("retryCost", 5)))) return Fail(400, "not_enough_gems");
        return Ok(PlayerState.Pick(r.Player, "gems"));
    }

    // a PvP or challenge run's end (DFDungeonMaster.RunRetryRoutine: "modify" challengeeId the battle's session,
    // "switch_character"; ApplyStartData / ApplyResponse): a win (portrait non-empty) adds to the score and the win
    // count, else to the losses; the result panel (DFDungeonResultPanel.ShowFinalResult, ResultPanelHandler) reads
    // clearCount (the battle's clears: 1 for a win) and the details: the score gained, the rank, its change, of how many
    [Action("modify", "switch_character")]
    static (int, JsonObject) RunResult(Request r)
    {
        JsonObject pvp = PlayerState.Map(r.Player, "pvp");
        bool win = !string.IsNullOrEmpty(PlayerState.Str(r.Body, "portrait"));
        PlayerState.Map(r.Player, "sessions").Remove(PlayerState.Str(r.Body, "challengeeId") ?? "");
        PlayerState.Grant(pvp, win ? "winCount" : "lossCount", 1);
        int before = state.Ranked(null).IndexOf(r.Player), gained = win ? state.CatalogInt("winPoints", 10) : 0;
        PlayerState.Grant(r.Player, "points", gained);
        JsonObject answer = PvpView(r.Player);
        answer["points"] = PlayerState.Int(r.Player, "points");
        answer[bxs(109068)] = win ? 1 : 0;
        int rank = state.Ranked(null).IndexOf(r.Player);
        answer[bxs(113801)] = new JsonObject { [bxs(113824)] = gained, [bxs(113845)] = rank + 1, [bxs(113870)] = rank - before, [bxs(113889)] = (double)state.Players.Count };
        return Ok(answer);
    }

    // the PvP panel's data (DFPvpPanel.ApplyData via the lobby's "setPartyToOriginal" and "get_explorer_order"
    // loads): season's seconds left, wins, losses, score, rank of all, the opponents with their teams; the
    // champion road's data that the dungeon master hands to the road panel on its way out
    [Action("setPartyToOriginal", "get_explorer_order")]
    static (int, JsonObject) PvpData(Request r)
    {
        JsonObject answer = PvpView(r.Player);
        foreach (KeyValuePair<string, JsonNode> pair in RoadView(r.Player)) answer[pair.Key] = pair.Value?.DeepClone();
        return Ok(answer);
    }

    static JsonObject PvpView(JsonObject player)
    {
        JsonObject pvp = PlayerState.Map(player, "pvp");
        List<JsonObject> ranked = state.Ranked(null);
        JsonArray opponents = new JsonArray();
        foreach (JsonObject other in state.Ranked(player))
        {
            if (opponents.Count == 3) break;
            opponents.Add(new JsonObject
            {
                [bxs(1837)] = PlayerState.Str(other, "nickname") ?? "",
                [bxs(113782)] = PlayerState.Int(other, "points"),
                [bxs(100558)] = state.CatalogInt("pvpCost", 1),
                [bxs(128637)] = new JsonArray(Team(other)), // the party that the row's five portraits show
                ["id"] = PlayerState.Int(other, "uid"),
            });
        }
        return new JsonObject
        {
            [bxs(137363)] = (double)(7 * 86400 - PlayerState.Now() % (7 * 86400)),
            [bxs(201257)] = PlayerState.Int(pvp, "winCount"),
            [bxs(201272)] = PlayerState.Int(pvp, "lossCount"),
            [bxs(113782)] = PlayerState.Int(player, "points"),
            [bxs(158706)] = ranked.IndexOf(player) + 1,
            [bxs(113889)] = (double)ranked.Count,
            [bxs(201289)] = opponents,
        };
    }

    // a soul moved from one hero to another ("soul_move", DFStatusPanel: character the hero, soul the soul's uid;
    // ApplyResponse): the soul goes to the hero's equipped souls ("bpt")
    [Action("soul_move")]
    static (int, JsonObject) MoveSoul(Request r)
    {
        JsonObject hero = PlayerState.Find(PlayerState.List(r.Player, "heroes"), "oc", PlayerState.Int(r.Body, "character"));
        JsonObject soul = PlayerState.Find(PlayerState.List(r.Player, "souls"), "PC", PlayerState.Int(r.Body, "soul"));
        if (hero == null || soul == null) return Fail(400, "no_such_soul");
        PlayerState.List(r.Player, "souls").Remove(soul);
        PlayerState.List(hero, "bpt").Add(soul);
        return Ok(PlayerState.Pick(r.Player, "heroes", "souls"));
    }

    // a soul taken off a hero ("userFeedback", DFStatusPanel.SendRemoveRequest and DFSoulDetailPanel's move:
    // content the hero, userlang the soul; ApplyResponse): back to the player's souls
    [Action("userFeedback")]
    static (int, JsonObject) ReleaseSoul(Request r)
    {
        JsonObject hero = PlayerState.Find(PlayerState.List(r.Player, "heroes"), "oc", PlayerState.Int(r.Body, "content"));
        int uid = PlayerState.Int(r.Body, "userlang");
        JsonObject soul = hero == null ? null : PlayerState.Find(PlayerState.List(hero, "bpt"), "PC", uid);
        if (soul == null) return Fail(400, "no_such_soul");
        PlayerState.List(hero, "bpt").Remove(soul);
        PlayerState.List(r.Player, "souls").Add(soul);
        return Ok(PlayerState.Pick(r.Player, "heroes", "souls"));
    }

    // a soul upgraded or evolved (DFSoulDetailPanel.RequestUpgrade/RequestSell, "getUserFeedbackContent", the soul's
    // uid in userlang: reads "instant" and "result" {id}, then ApplyResponse; the detail shows the soul of that uid):
    // a soul of the player's or one a hero wears ("bpt"); below its type's top level (data03's value_text, bxs 97543;
    // the config's "itemMax", bxs 205768) an upgrade takes the gold that the detail shows and checks, the config's
    // "soulPrices" + the type at its level (else the catalog's "soulUpgradeCost"), and raises the soul's level; at its
    // top, the config's "soulPrice" at its type, and the soul becomes the first soul of the next type at its level
    // (none past the top type); the answer carries the list it is on
    [Action("getUserFeedbackContent")]
    static (int, JsonObject) SoulUpgrade(Request r)
    {
        int uid = PlayerState.Int(r.Body, "userlang");
        JsonObject soul = PlayerState.Find(PlayerState.List(r.Player, "souls"), "PC", uid);
        JsonObject hero = soul != null ? null : PlayerState.List(r.Player, "heroes").OfType<JsonObject>().FirstOrDefault(h => h["bpt"] is JsonArray worn && PlayerState.Find(worn, "PC", uid) != null);
        if (hero != null) soul = PlayerState.Find(PlayerState.List(hero, "bpt"), "PC", uid);
        if (soul == null) return Fail(400, "no_such_soul");
        int type = PlayerState.Int(state.Row(PlayerState.Str(soul, "q"), bxs(98252), bxs(97543), "data03"), bxs(97543));
        int level = PlayerState.Int(soul, "pc"), top = state.ConfigAt(bxs(205768), type, 0);
        bool atTop = top > 0 && level >= top;
        JsonObject next = atTop ? state.Row((type + 1).ToString(), bxs(97543), bxs(98252), "data03") : null;
        if (atTop && next == null) return Fail(400, "no_such_soul");
        if (!PlayerState.Spend(r.Player, "gold", next != null ? state.ConfigAt(bxs(205576), type, 0) : state.ConfigAt(bxs(205584) + type, level, state.CatalogInt("soulUpgradeCost", 100)))) return Fail(400, "not_enough_gold");
        if (next != null) soul["q"] = PlayerState.Int(next, bxs(98252));
        else PlayerState.Grant(soul, "pc", 1);
        JsonObject answer = PlayerState.Pick(r.Player, "gold", hero == null ? "souls" : "heroes");
        answer["instant"] = true;
        answer["result"] = new JsonObject { ["id"] = PlayerState.Int(soul, "PC") };
        return Ok(answer);
    }

    // souls fed away (DFSoulDetailPanel's sacrifice reads "value", DFStatusPanel's training "itemIDs": the uids
    // removed, and bxs(100539) the player's level; both ApplyResponse): the souls go, the catalog's "soulPrice"
    // gold each comes
    [Action("getNetMasterMetricReward")]
    static (int, JsonObject) FeedSouls(Request r)
    {
        List<int> ids = PlayerState.Ints(r.Body, "metricId");
        JsonArray removed = new JsonArray();
        PlayerState.Remove(PlayerState.List(r.Player, "souls"), s =>
        {
            bool gone = ids.Contains(PlayerState.Int(s, "PC"));
            if (gone) removed.Add(PlayerState.Int(s, "PC"));
            return gone;
        });
        PlayerState.Grant(r.Player, "gold", removed.Count * state.CatalogInt("soulPrice", 10));
        JsonObject answer = PlayerState.Pick(r.Player, "gold", "souls");
        answer[bxs(100539)] = PlayerState.Int(r.Player, "level");
        answer["value"] = removed.DeepClone();
        answer["itemIDs"] = removed;
        return Ok(answer);
    }

    // a hero's soul slots (DFStatusPanel.OnSoulAction, "channel_enter", content the hero: reads "count", then
    // ApplyResponse): one more slot for the catalog's "slotCost" gems
    [Action("channel_enter")]
    static (int, JsonObject) SoulSlot(Request r)
    {
        JsonObject hero = PlayerState.Find(PlayerState.List(r.Player, "heroes"), "oc", PlayerState.Int(r.Body, "content"));
        if (hero == null) return Fail(400, "no_such_hero");
        if (!PlayerState.Spend(r.Player, "gems", state.CatalogInt("slotCost", 10))) return Fail(400, "not_enough_gems");
        PlayerState.Grant(hero, "slots", 1);
        JsonObject answer = PlayerState.Pick(r.Player, "gems", "heroes");
        answer["count"] = PlayerState.Int(hero, "slots");
        return Ok(answer);
    }
}
