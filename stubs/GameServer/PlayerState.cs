// Stand-in for the game's server: the players' state that it keeps (seeded from seed.json beside it).
// Each player is a JSON object: userkey, hive_vid, nickname, level, gold, gems, heroes, packages, ...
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
    public readonly List<JsonObject> Players = new List<JsonObject>();
    // the player of the last session (requests signed with an empty key carry no userkey)
    public JsonObject Current;
    JsonObject newPlayer = new JsonObject();

    public static PlayerState Load(string path)
    {
        PlayerState state = new PlayerState();
        JsonObject seed = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
        state.ServerName = Str(seed, "serverName") ?? state.ServerName;
        state.RequiredVersion = Str(seed, "requiredVersion") ?? "";
        state.UpdateUrl = Str(seed, "updateUrl") ?? "";
        if (seed["newPlayer"] is JsonObject np)
        {
            state.newPlayer = np;
        }
        if (seed["players"] is JsonArray players)
        {
            foreach (JsonNode p in players)
            {
                if (p is JsonObject o && !string.IsNullOrEmpty(Str(o, "userkey")))
                {
                    state.Players.Add((JsonObject)o.DeepClone());
                }
            }
        }
        return state;
    }

    public static string Str(JsonObject o, string key)
    {
        if (o == null || !o.TryGetPropertyValue(key, out JsonNode n) || n == null) return null;
        return n is JsonValue v && v.TryGetValue(out string s) ? s : n.ToJsonString();
    }

    public static int Int(JsonObject o, string key)
    {
        if (o == null || !o.TryGetPropertyValue(key, out JsonNode n) || n is not JsonValue v) return 0;
        if (v.TryGetValue(out int i)) return i;
        if (v.TryGetValue(out double d)) return (int)d;
        if (v.TryGetValue(out string s) && int.TryParse(s, out i)) return i;
        return 0;
    }

    public JsonObject ByUserkey(string userkey)
    {
        if (string.IsNullOrEmpty(userkey)) return null;
        return Players.Find(p => Str(p, "userkey") == userkey);
    }

    public JsonObject ByVid(string vid)
    {
        if (string.IsNullOrEmpty(vid)) return null;
        return Players.Find(p => Str(p, "hive_vid") == vid);
    }

    // a new player: the seed's new-player values, a fresh userkey, the device's sign-in ids
    public JsonObject Register(JsonObject request)
    {
        JsonObject p = (JsonObject)newPlayer.DeepClone();
        p["userkey"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();
        p["hive_vid"] = Str(request, "hive_vid") ?? "";
        p["hive_uid"] = Str(request, "hive_uid") ?? "";
        p["userlang"] = Str(request, "userlang") ?? "";
        p["countrycode"] = Str(request, "countrycode") ?? "";
        p["did"] = Str(request, "did") ?? "";
        if (p["heroes"] is not JsonArray) p["heroes"] = new JsonArray();
        if (p["packages"] is not JsonObject) p["packages"] = new JsonObject();
        if (p["packageLimits"] is not JsonObject) p["packageLimits"] = new JsonObject();
        if (p["volumeData"] is not JsonObject) p["volumeData"] = new JsonObject();
        Players.Add(p);
        return p;
    }

    // gives the player a hero of a template: the next uid, grade 1, level 1
    public JsonObject AddHero(JsonObject player, int template)
    {
        JsonArray heroes = player["heroes"] as JsonArray;
        if (heroes == null)
        {
            heroes = new JsonArray();
            player["heroes"] = heroes;
        }
        int uid = 0;
        foreach (JsonNode h in heroes)
        {
            uid = Math.Max(uid, Int(h as JsonObject, "oc"));
        }
        JsonObject hero = new JsonObject { ["oc"] = uid + 1, ["qs"] = template, ["rc"] = 1, ["pc"] = 1, ["ec"] = 0 };
        heroes.Add(hero);
        return hero;
    }

    // what the title's account summary and the login read of a player
    public JsonObject Summary(JsonObject player)
    {
        return new JsonObject
        {
            ["userkey"] = Str(player, "userkey"),
            ["name"] = Str(player, "nickname") ?? "",
            ["nickname"] = Str(player, "nickname") ?? "",
            ["level"] = Int(player, "level"),
            ["gold"] = Int(player, "gold"),
            ["gems"] = Int(player, "gems"),
            ["energy"] = Int(player, "energy"),
            ["maxEnergy"] = Int(player, "maxEnergy"),
        };
    }
}
