// Stand-in for the game's server: the players' state that it keeps (seeded from seed.json beside it) and the
// plain changes the handlers make to it (spend, grant, add, remove, move). Each player is a JSON object in the
// keys the client's PlayerProgress reads (nickname, level, gold, gems, energy, heroes, souls, items, ...), plus a
// few the server keeps for itself (Private: sign-in ids, mails, friend keys, ...). The seed's "catalog" holds what
// the server knows beside the players: prices, rewards, the daily claim.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

sealed class PlayerState
{
    public string ServerName = "global";
    public string RequiredVersion = "";
    public string UpdateUrl = "";
    public string Notice = ""; // the notice that the chat server pushes to a connection that opens
    public readonly List<JsonObject> Players = new List<JsonObject>();
    public JsonObject Catalog = new JsonObject();
    public JsonArray Guilds = new JsonArray();
    // the game's data tables that the server reads too (001_Assets/src/Resources: data00 the stages, data01 the heroes, data02 the monsters, data07 the
    // tower's floors, data09 the shop, data14 the costumes, data17 the event maps, data19 the skill trees, data22 the road; the
    // config files merged), so that
    // prices, energies, rewards and waves are the client's
    public readonly Dictionary<string, JsonNode> Tables = new Dictionary<string, JsonNode>();
    public JsonObject Config = new JsonObject();
    // the player of the last session (requests signed with an empty key carry no userkey)
    public JsonObject Current;
    // the client's number of party presets (pool 123871, TutorialTrack's slot orders)
    public int Presets;
    JsonObject newPlayer = new JsonObject();
    Func<int, string> pool;

    // the lists and maps of a player's state that the client keeps while an answer leaves them out (PlayerProgress.ApplyResponse
    // sets the keys that come, ParseHeroes and ParseSouls run on theirs when they come), by their pool offsets: heroes, souls,
    // unlocks, tutorials, purchases, costumes, clearedStages, eventClaims, completedQuests, claimedQuests; items, clearCounts,
    // clearedIndex, resets, masteryRewards, ActionPoints (the modes' lists of cleared chapters are data00's modes)
    static readonly int[] Lists = { 142684, 142708, 143016, 143028, 143036, 143040, 143072, 142920, 143132, 143136 };
    static readonly int[] Maps = { 142908, 142904, 143068, 142896, 143120, 142712 };

    // keys of a player that the server keeps for itself and doesn't hand to the client as its state
    public static readonly string[] Private =
    {
        "hive_vid", "hive_uid", "did", "userlang", "countrycode", "push", "volumeData", "packages", "packageLimits",
        "gachaRewards", "mails", "friendIds", "requestIds", "codekeys", "sessions", "started", "nextHeroId", "questDay",
    };

    // the seed; a string (or key) "@N" in it is the pool's string at offset N (a name the client reads through the
    // pool), "@N|text" that string followed by the text; its "tables" are data tables the server reads in place of
    // the files' (the tables a device downloaded)
    public static PlayerState Load(string path, Func<int, string> pool)
    {
        PlayerState state = new PlayerState { pool = pool };
        JsonObject seed = Resolve(JsonNode.Parse(File.ReadAllText(path)), pool) as JsonObject;
        state.ServerName = Str(seed, "serverName") ?? state.ServerName;
        state.RequiredVersion = Str(seed, "requiredVersion") ?? "";
        state.UpdateUrl = Str(seed, "updateUrl") ?? "";
        state.Notice = Str(seed, "notice") ?? "";
        if (seed["newPlayer"] is JsonObject np) state.newPlayer = np;
        if (seed["catalog"] is JsonObject catalog) state.Catalog = (JsonObject)catalog.DeepClone();
        if (seed["guilds"] is JsonArray guilds) state.Guilds = (JsonArray)guilds.DeepClone();
        if (seed["tables"] is JsonObject tables) foreach (KeyValuePair<string, JsonNode> t in tables) state.Tables[t.Key] = t.Value?.DeepClone();
        if (seed["players"] is JsonArray players)
        {
            foreach (JsonNode p in players)
            {
                if (p is JsonObject o && !string.IsNullOrEmpty(Str(o, "userkey")))
                {
                    state.Players.Add((JsonObject)o.DeepClone());
                    // the uids its heroes hold are used: a new hero never takes one of them, even once they are gone
                    if (o["heroes"] is JsonArray heroes) state.Players[^1]["nextHeroId"] = Math.Max(Int(o, "nextHeroId"), NextId(heroes, "oc"));
                }
            }
        }
        return state;
    }

    static JsonNode Resolve(JsonNode node, Func<int, string> pool)
    {
        if (node is JsonValue v && v.TryGetValue(out string s)) return JsonValue.Create(Resolve(s, pool));
        if (node is JsonArray a) for (int i = 0; i < a.Count; i++) a[i] = Resolve(a[i]?.DeepClone(), pool);
        if (node is JsonObject o)
        {
            JsonObject copy = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> pair in o) copy[Resolve(pair.Key, pool)] = Resolve(pair.Value?.DeepClone(), pool);
            return copy;
        }
        return node;
    }

    static string Resolve(string s, Func<int, string> pool)
    {
        if (s.Length < 2 || s[0] != '@') return s;
        int bar = s.IndexOf('|');
        return int.TryParse(bar < 0 ? s.Substring(1) : s.Substring(1, bar - 1), out int offset) ? pool(offset) + (bar < 0 ? "" : s.Substring(bar + 1)) : s;
    }

    // the energy that comes back with time: one per catalog "energyMinutes" below the max, "nextRefill" the next;
    // and the quest log's goals ("completedQuests"), open again each UTC day
    public void Regen(JsonObject player)
    {
        if (Int(player, "questDay") != Now() / 86400) player.Remove("completedQuests");
        player["questDay"] = Now() / 86400;
        int energy = Int(player, "energy"), max = Int(player, "maxEnergy");
        long interval = 60L * CatalogInt("energyMinutes", 10), now = Now(), next = Int(player, "nextRefill");
        if (energy >= max)
        {
            player.Remove("nextRefill");
            return;
        }
        if (next == 0) next = now + interval;
        while (next <= now && energy < max)
        {
            energy++;
            next += interval;
        }
        player["energy"] = energy;
        if (energy >= max) player.Remove("nextRefill");
        else player["nextRefill"] = next;
    }

    public void LoadTables(string dir)
    {
        foreach (string name in new[] { "data00", "data01", "data02", "data03", "data07", "data09", "data14", "data17", "data19", "data22", "config", "config_extra", "config_more" })
        {
            string path = Path.Combine(dir, name + ".json");
            if (File.Exists(path) && !Tables.ContainsKey(name))
            {
                try { Tables[name] = JsonNode.Parse(File.ReadAllText(path)); } catch (System.Text.Json.JsonException) { }
            }
            if (name.StartsWith("config") && Tables.GetValueOrDefault(name) is JsonObject config)
            {
                foreach (KeyValuePair<string, JsonNode> pair in config) Config[pair.Key] = pair.Value?.DeepClone();
            }
        }
    }

    // a row of data tables: the first object (at any depth) whose key holds the id and that has the wanted key
    public JsonObject Row(string id, string key, string has, params string[] tables)
    {
        foreach (string table in tables)
        {
            JsonObject found = RowIn(Tables.GetValueOrDefault(table), id, key, has);
            if (found != null) return found;
        }
        return null;
    }

    static JsonObject RowIn(JsonNode node, string id, string key, string has)
    {
        if (id == null) return null;
        if (node is JsonArray a) foreach (JsonNode n in a) { JsonObject f = RowIn(n, id, key, has); if (f != null) return f; }
        if (node is not JsonObject o) return null;
        if (Str(o, key) == id && (has == null || o.ContainsKey(has))) return o;
        foreach (KeyValuePair<string, JsonNode> pair in o) { JsonObject f = RowIn(pair.Value, id, key, has); if (f != null) return f; }
        return null;
    }

    // a stage's row: of data00 (the chapters' stages) or data07 (the tower's floors)
    public JsonObject Stage(string id)
    {
        return Row(id, "id", "energy", "data00", "data07") ?? Row(id, "id", "waves", "data00", "data07");
    }

    // a config value, as GameConfig reads it; a per-level table's entry (its last past its end)
    public int ConfigInt(string key, int fallback)
    {
        return Config.ContainsKey(key) ? Int(Config, key) : fallback;
    }

    public int ConfigAt(string key, int index, int fallback)
    {
        if (Config[key] is not JsonArray table || table.Count == 0) return fallback;
        return Int(table[Math.Clamp(index, 0, table.Count - 1)]);
    }

    // ---- reading values (of a player, a request or the catalog) ----
    public static string Str(JsonObject o, string key)
    {
        if (o == null || !o.TryGetPropertyValue(key, out JsonNode n) || n == null) return null;
        return n is JsonValue v && v.TryGetValue(out string s) ? s : n.ToJsonString();
    }

    public static int Int(JsonObject o, string key)
    {
        return o != null && o.TryGetPropertyValue(key, out JsonNode n) ? Int(n) : 0;
    }

    public static int Int(JsonNode n)
    {
        if (n is not JsonValue v) return 0;
        if (v.TryGetValue(out int i)) return i;
        if (v.TryGetValue(out long l)) return (int)l;
        if (v.TryGetValue(out double d)) return (int)d;
        if (v.TryGetValue(out bool b)) return b ? 1 : 0;
        if (v.TryGetValue(out string s) && int.TryParse(s, out i)) return i;
        return 0;
    }

    public static bool Bool(JsonObject o, string key)
    {
        return Int(o, key) != 0 || Str(o, key) == "true";
    }

    // an int list of a request (an array, an array of arrays flattened, or one number)
    public static List<int> Ints(JsonObject o, string key)
    {
        List<int> ints = new List<int>();
        if (o == null || !o.TryGetPropertyValue(key, out JsonNode n)) return ints;
        Flatten(n, ints);
        return ints;
    }

    static void Flatten(JsonNode n, List<int> ints)
    {
        if (n is JsonArray a) foreach (JsonNode e in a) Flatten(e, ints);
        else if (n is JsonValue) ints.Add(Int(n));
    }

    // the list (or map) under a key of an object, made when missing
    public static JsonArray List(JsonObject o, string key)
    {
        if (o[key] is not JsonArray list)
        {
            list = new JsonArray();
            o[key] = list;
        }
        return list;
    }

    public static JsonObject Map(JsonObject o, string key)
    {
        if (o[key] is not JsonObject map)
        {
            map = new JsonObject();
            o[key] = map;
        }
        return map;
    }

    public static JsonObject Find(JsonArray list, string key, int id)
    {
        foreach (JsonNode n in list) if (n is JsonObject o && Int(o, key) == id) return o;
        return null;
    }

    public static JsonObject Find(JsonArray list, string key, string id)
    {
        foreach (JsonNode n in list) if (n is JsonObject o && id != null && Str(o, key) == id) return o;
        return null;
    }

    // the next free number of a list's id key
    public static int NextId(JsonArray list, string key)
    {
        int id = 0;
        foreach (JsonNode n in list) id = Math.Max(id, Int(n as JsonObject, key));
        return id + 1;
    }

    public static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    // ---- changes ----
    // takes an amount of a counter (gold, gems, energy, ...); false, and nothing taken, when there isn't enough
    public static bool Spend(JsonObject player, string key, int amount)
    {
        if (amount <= 0) return true;
        if (Int(player, key) < amount) return false;
        player[key] = Int(player, key) - amount;
        return true;
    }

    // takes a whole price {kind: amount, ...}; false, and nothing taken, when one kind falls short
    public static bool Spend(JsonObject player, JsonObject price)
    {
        if (price == null) return true;
        foreach (KeyValuePair<string, JsonNode> pair in price)
        {
            if (Int(pair.Value) > Int(player, pair.Key)) return false;
        }
        foreach (KeyValuePair<string, JsonNode> pair in price) Spend(player, pair.Key, Int(pair.Value));
        return true;
    }

    public static void Grant(JsonObject player, string key, int amount)
    {
        player[key] = Int(player, key) + amount;
    }

    // gives a reward {kind: amount, ...}: counters of the player go up, any other kind is an item count
    public static void Grant(JsonObject player, JsonObject reward)
    {
        if (reward == null) return;
        foreach (KeyValuePair<string, JsonNode> pair in reward)
        {
            if (pair.Value is not JsonValue) continue;
            if (player.ContainsKey(pair.Key) || Counters.Contains(pair.Key)) Grant(player, pair.Key, Int(pair.Value));
            else Grant(Map(player, "items"), pair.Key, Int(pair.Value));
        }
    }

    static readonly HashSet<string> Counters = new HashSet<string>
    {
        "gold", "gems", "energy", "stamina", "tickets", "bonusTickets", "soulStones", "victoryTokens", "actionPoints",
        "points", "cash", "exp", "masteryExp",
    };

    // removes the entries of a list that match; the number removed
    public static int Remove(JsonArray list, Func<JsonObject, bool> match)
    {
        int removed = 0;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] is JsonObject o && match(o))
            {
                list.RemoveAt(i);
                removed++;
            }
        }
        return removed;
    }

    // adds a name to a list of names once
    public static void AddName(JsonObject o, string key, string name)
    {
        JsonArray names = List(o, key);
        foreach (JsonNode n in names) if (n?.ToString() == name) return;
        names.Add(name);
    }

    public static bool HasName(JsonObject o, string key, string name)
    {
        if (o?[key] is not JsonArray names) return false;
        foreach (JsonNode n in names) if (n?.ToString() == name) return true;
        return false;
    }

    // the answer holding the player's current values of some keys (what the change touched; those it has)
    public static JsonObject Pick(JsonObject player, params string[] keys)
    {
        JsonObject answer = new JsonObject();
        foreach (string key in keys) if (player.ContainsKey(key)) answer[key] = player[key]?.DeepClone();
        return answer;
    }

    // the player's whole state as the client keeps it (PlayerProgress.ApplyResponse): all but the private keys,
    // with the friend rows built from the other players
    public JsonObject View(JsonObject player)
    {
        JsonObject view = new JsonObject();
        foreach (KeyValuePair<string, JsonNode> pair in player)
        {
            if (Array.IndexOf(Private, pair.Key) < 0) view[pair.Key] = pair.Value?.DeepClone();
        }
        view["name"] = Str(player, "nickname") ?? "";
        view["friends"] = FriendRows(player, "friendIds");
        view["friendRequests"] = FriendRows(player, "requestIds");
        view["unreadMail"] = UnreadMail(player);
        // those the player has none of, empty: a player signed in after another (the settings' transfer) keeps none of the other's
        foreach (int key in Lists) if (!view.ContainsKey(pool(key))) view[pool(key)] = new JsonArray();
        foreach (int key in Maps) if (!view.ContainsKey(pool(key))) view[pool(key)] = new JsonObject();
        foreach ((JsonObject _, string mode, JsonArray _) in ChapterModes()) if (!view.ContainsKey(mode)) view[mode] = new JsonArray();
        // the party presets, as many as the client keeps (it replaces only the presets that come), empty where the player has none
        JsonArray parties = List(view, pool(142720));
        while (parties.Count < Presets) parties.Add(new JsonArray());
        view[pool(143196)] = (double)((Now() / 86400 + 1) * 86400); // the quest log's reset (DFQuestPanel's timer): the next UTC day, when Regen opens its goals again
        // and each single value that the server keeps for some player (guildId, gold, npcTime1 ...), null where this one has none
        foreach (JsonObject other in Players)
            foreach (KeyValuePair<string, JsonNode> pair in other) if (pair.Value is JsonValue && !view.ContainsKey(pair.Key) && Array.IndexOf(Private, pair.Key) < 0) view[pair.Key] = null;
        return view;
    }

    // data00's chapters' modes (pool 101684 "stages": each mode's stage rows)
    public IEnumerable<(JsonObject chapter, string mode, JsonArray rows)> ChapterModes()
    {
        foreach (JsonNode chapter in Tables.GetValueOrDefault("data00") as JsonArray ?? new JsonArray())
            foreach (KeyValuePair<string, JsonNode> mode in chapter?[pool(101684)] as JsonObject ?? new JsonObject())
                if (mode.Value is JsonArray rows) yield return ((JsonObject)chapter, mode.Key, rows);
    }

    public static int UnreadMail(JsonObject player)
    {
        int unread = 0;
        if (player["mails"] is JsonArray mails) foreach (JsonNode m in mails) if (Bool(m as JsonObject, "isNew")) unread++;
        return unread;
    }

    // the rows of the other players that a player's uid list names (PlayerProgress.ParseFriends/ParseRequests)
    public JsonArray FriendRows(JsonObject player, string key)
    {
        JsonArray rows = new JsonArray();
        if (player[key] is not JsonArray ids) return rows;
        foreach (JsonNode id in ids)
        {
            JsonObject other = ByUid(Int(id));
            if (other != null) rows.Add(Row(other));
        }
        return rows;
    }

    // another player as a row of a list (friend, request, ranking, guild member): id, name, level, leader hero;
    // "rewarded" (PlayerProgress.ParseFriends' flag, which the friends panel lists by)
    public JsonObject Row(JsonObject other)
    {
        JsonObject row = new JsonObject
        {
            ["id"] = Int(other, "uid"),
            ["name"] = Str(other, "nickname") ?? "",
            ["level"] = Int(other, "level"),
            ["points"] = Int(other, "points"),
            ["lastLogin"] = other["lastLogin"]?.DeepClone() ?? Now(),
            ["rewarded"] = true,
        };
        if (other["heroes"] is JsonArray heroes && heroes.Count > 0) row["hero"] = heroes[0].DeepClone();
        return row;
    }

    public JsonObject ByUserkey(string userkey)
    {
        if (string.IsNullOrEmpty(userkey)) return null;
        return Players.Find(p => Str(p, "userkey") == userkey);
    }

    // a player by its number (the id that friend, ranking and guild rows carry and the client sends back)
    public JsonObject ByUid(int uid)
    {
        return uid == 0 ? null : Players.Find(p => Int(p, "uid") == uid);
    }

    public JsonObject ByVid(string vid)
    {
        if (string.IsNullOrEmpty(vid)) return null;
        return Players.Find(p => Str(p, "hive_vid") == vid);
    }

    // the other players, best score first (rankings, PvP opponents)
    public List<JsonObject> Ranked(JsonObject but)
    {
        List<JsonObject> ranked = Players.FindAll(p => p != but);
        ranked.Sort((a, b) => Int(b, "points").CompareTo(Int(a, "points")));
        return ranked;
    }

    // a new player: the seed's new-player values, a fresh userkey, the device's sign-in ids, a plain name
    public JsonObject Register(JsonObject request)
    {
        JsonObject p = (JsonObject)newPlayer.DeepClone();
        p["userkey"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();
        p["hive_vid"] = Str(request, "hive_vid") ?? "";
        p["hive_uid"] = Str(request, "hive_uid") ?? "";
        p["userlang"] = Str(request, "userlang") ?? "";
        p["countrycode"] = Str(request, "countrycode") ?? "";
        p["did"] = Str(request, "did") ?? "";
        int uid = 0;
        foreach (JsonObject other in Players) uid = Math.Max(uid, Int(other, "uid"));
        p["uid"] = uid + 1;
        if (string.IsNullOrEmpty(Str(p, "nickname"))) p["nickname"] = "Player" + (uid + 1); // named plainly: the request carries no name
        List(p, "heroes");
        Map(p, "packages");
        Map(p, "packageLimits");
        Map(p, "volumeData");
        Players.Add(p);
        return p;
    }

    // gives the player a hero of a template: a uid never used before ("nextHeroId"), grade 1, level 1
    public static JsonObject AddHero(JsonObject player, int template)
    {
        JsonArray heroes = List(player, "heroes");
        int uid = Math.Max(NextId(heroes, "oc"), Int(player, "nextHeroId"));
        player["nextHeroId"] = uid + 1;
        JsonObject hero = new JsonObject { ["oc"] = uid, ["qs"] = template, ["rc"] = 1, ["pc"] = 1, ["ec"] = 0 };
        heroes.Add(hero);
        return hero;
    }

    // takes heroes away by uid ("oc"), else (an id no uid has) the first of that template ("qs")
    public static int RemoveHeroes(JsonObject player, IEnumerable<int> ids)
    {
        JsonArray heroes = List(player, "heroes");
        int removed = 0;
        foreach (int id in ids)
        {
            JsonObject hero = Find(heroes, "oc", id) ?? Find(heroes, "qs", id);
            if (hero != null && heroes.Remove(hero)) removed++;
        }
        return removed;
    }

    // a price or reward of the catalog: catalog[section][id] (or its default entry), else the fallback
    public JsonObject Entry(string section, string id)
    {
        if (Catalog[section] is not JsonObject table) return null;
        return (id != null ? table[id] as JsonObject : null) ?? table["default"] as JsonObject;
    }

    public bool Has(string section, string id)
    {
        return id != null && Catalog[section] is JsonObject table && table.ContainsKey(id);
    }

    // a player's level as the exp that the client reads it from (GameConfig.GetLevelForExp: the config's "levelExp",
    // the exp that each level from 2 on starts at): the least exp of the player's level (or a guild's, in the hunt's
    // rows that the same member item shows)
    public int LevelExp(JsonObject player)
    {
        int level = Int(player, "level");
        return level < 2 || Config["levelExp"] is not JsonArray table ? 0 : Int(table[Math.Min(level - 2, table.Count - 1)]);
    }

    public int CatalogInt(string key, int fallback)
    {
        return Catalog.ContainsKey(key) ? Int(Catalog, key) : fallback;
    }

    // what the title's account summary and the sign-in answers hold of a player: its view without the souls and
    // the friend lists (the title has no game tables, and a soul (StepTarget) or a friend's hero (StepSchedule's
    // StepWeights) looks its row up in them when it is made); the sync ("information") has them
    public JsonObject Summary(JsonObject player)
    {
        JsonObject summary = View(player);
        foreach (string key in new[] { "souls", "friends", "friendRequests" }) summary.Remove(key);
        if (summary["heroes"] is JsonArray heroes) foreach (JsonNode h in heroes) (h as JsonObject)?.Remove("bpt");
        summary["userkey"] = Str(player, "userkey");
        return summary;
    }
}
