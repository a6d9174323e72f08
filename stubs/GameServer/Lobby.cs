// Stand-in for the game's server: the lobby's answers (jobs L1-L7: daily claim and coupon, stat points, VIP and
// mastery rewards, party presets, the hero roster's sale and raid party).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // the header's claim button (the lobby's __nbea0b72e… → "fquest_demand_event" → OnPvpBattleRequested: ApplyResponse,
    // then the package shop; the lobby reads "nextClaim"): once a day the energy is refilled to its max and the
    // catalog's "daily" is given; the answer is the package table (Packages)
    static void DailyClaim(JsonObject player)
    {
        long now = PlayerState.Now();
        if (PlayerState.Int(player, "nextClaim") > now) return;
        player["energy"] = System.Math.Max(PlayerState.Int(player, "energy"), PlayerState.Int(player, "maxEnergy"));
        PlayerState.Grant(player, state.Catalog["daily"] as JsonObject);
        player["nextClaim"] = now + 3600L * state.CatalogInt("dailyHours", 24);
    }

    // the attendance reward (the lobby's timed reward, "get_world_channel_highlight" → OnRewardClaimed: ApplyRewards,
    // UpdateSteps; bxs 163793 the attendance day, whose rewards the attendance panel shows up to it): once a day,
    // the catalog's "attendance" reward of the next day; a day claimed already answers its day, nothing given
    [Action("get_world_channel_highlight")]
    static (int, JsonObject) Attendance(Request r)
    {
        long now = PlayerState.Now();
        if (PlayerState.Int(r.Player, "nextAttendance") > now) return Ok(new JsonObject { [bxs(163793)] = PlayerState.Int(r.Player, "attendanceDay") });
        int day = PlayerState.Int(r.Player, "attendanceDay") + 1;
        JsonArray days = state.Catalog["attendance"] as JsonArray ?? new JsonArray();
        JsonObject reward = days.Count == 0 ? null : days[(day - 1) % days.Count] as JsonObject;
        PlayerState.Grant(r.Player, reward);
        r.Player["attendanceDay"] = day;
        r.Player["nextAttendance"] = now + 86400;
        JsonObject answer = Changed(r.Player, reward);
        answer["attendanceDay"] = day;
        answer["nextAttendance"] = r.Player["nextAttendance"].DeepClone();
        answer["rewards"] = (reward ?? new JsonObject()).DeepClone();
        answer[bxs(163793)] = day;
        return Ok(answer);
    }

    // "loginNewsIndex": a coupon (the lobby's RewardClaimRoutine and the friends panel send "codekey": the
    // catalog's coupon reward, once) or a friend's help at a stage's start (DFDungeonMaster's
    // AccountRecoveryHandler sends the friend as "membershipstate": ApplyStartData, the friend's name)
    [Action("loginNewsIndex")]
    static (int, JsonObject) Coupon(Request r)
    {
        string code = PlayerState.Str(r.Body, "codekey");
        if (code == null)
        {
            JsonObject friend = state.ByUid(PlayerState.Int(r.Body, "membershipstate"));
            JsonArray names = new JsonArray();
            if (friend != null) names.Add(PlayerState.Str(friend, "nickname"));
            return Ok(new JsonObject { [bxs(107368)] = names });
        }
        JsonObject reward = state.Entry("coupons", code);
        if (reward == null) return Ok(new JsonObject());
        if (PlayerState.HasName(r.Player, "coupons", code)) return Fail(400, "coupon_used");
        PlayerState.AddName(r.Player, "coupons", code);
        PlayerState.Grant(r.Player, reward);
        return Ok(Changed(r.Player, reward));
    }

    // stat points (DFAccountStatsPanel.SubmitAllocations → HandleSubmitResult reads "ActionPoints"): the points
    // put on each stat, within the free points (the config's "apPerLevel" of the level, plus "bonusActionPoints",
    // less those put already)
    [Action("sendCharacterViewLog")]
    static (int, JsonObject) AllocatePoints(Request r)
    {
        JsonObject points = PlayerState.Map(r.Player, "ActionPoints");
        JsonObject add = r.Body["partnerToUserIdMap"] as JsonObject ?? new JsonObject();
        int used = 0, asked = 0;
        foreach (KeyValuePair<string, JsonNode> pair in points) used += PlayerState.Int(pair.Value);
        foreach (KeyValuePair<string, JsonNode> pair in add) asked += PlayerState.Int(pair.Value);
        int free = state.ConfigAt("apPerLevel", PlayerState.Int(r.Player, "level"), int.MaxValue / 2) + PlayerState.Int(r.Player, "bonusActionPoints") - used;
        if (asked > free) return Fail(400, "not_enough_points");
        foreach (KeyValuePair<string, JsonNode> pair in add) PlayerState.Grant(points, pair.Key, PlayerState.Int(pair.Value));
        return Ok(PlayerState.Pick(r.Player, "ActionPoints"));
    }

    // stat points reset (DFAccountStatsPanel.ResetAllocations → OnResetResponse: ApplyUpdate): its price (the
    // config's "apResetCost") taken from the "actionPoints" balance
    [Action("hello_push")]
    static (int, JsonObject) ResetPoints(Request r)
    {
        if (!PlayerState.Spend(r.Player, "actionPoints", state.ConfigInt("apResetCost", 0))) return Fail(400, "not_enough_points");
        r.Player["ActionPoints"] = new JsonObject();
        JsonObject answer = PlayerState.Pick(r.Player, "ActionPoints");
        answer["actionPoints"] = PlayerState.Int(r.Player, "actionPoints");
        return Ok(answer);
    }

    // a VIP / mastery level's reward (DFVipPanel.RequestUnlock, userkey the level: ApplyResponse; the panel offers
    // a level whose "masteryRewards" count under bxs(174309) + level is above 0): one of the level's rewards
    // taken, the catalog's "levelRewards" of the level given
    [Action("loginAppEvent")]
    static (int, JsonObject) LevelReward(Request r)
    {
        string level = PlayerState.Str(r.Body, "userkey") ?? "";
        JsonObject achieved = PlayerState.Map(r.Player, "masteryRewards");
        string key = bxs(174309) + level;
        if (PlayerState.Int(achieved, key) <= 0) return Fail(400, "not_achieved");
        achieved[key] = PlayerState.Int(achieved, key) - 1;
        JsonObject reward = state.Entry("levelRewards", level);
        PlayerState.Grant(r.Player, reward);
        JsonObject answer = Changed(r.Player, reward);
        answer["masteryRewards"] = achieved.DeepClone();
        return Ok(answer);
    }

    // the party presets (DFPartyPanel.OnConfirmed → OnRosterResult reads the status only): the hero uids of
    // each preset
    [Action("updateNetMasterMetricScale")]
    static (int, JsonObject) SaveParties(Request r)
    {
        JsonArray parties = new JsonArray();
        if (r.Body["param"] is JsonArray param)
        {
            foreach (JsonNode order in param) parties.Add(order is JsonArray ? order.DeepClone() : new JsonArray(order?.DeepClone()));
        }
        r.Player["parties"] = parties;
        return Ok(new JsonObject { ["parties"] = parties.DeepClone() });
    }

    // heroes sold (DFHeroPanel.SendRemoval → HandleResult: ApplyUpdate): the heroes go, their worth comes in gold
    // (what the multi-edit's label sums, TutorialStep.GetValue)
    [Action("sell_characters")]
    static (int, JsonObject) SellHeroes(Request r)
    {
        List<JsonNode> heroes = new List<JsonNode>(PlayerState.List(r.Player, "heroes"));
        int sold = PlayerState.RemoveHeroes(r.Player, PlayerState.Ints(r.Body, "param"));
        if (sold == 0) return Fail(400, "no_such_hero");
        PlayerState.Grant(r.Player, "gold", heroes.Except(PlayerState.List(r.Player, "heroes")).Sum(h => Worth((JsonObject)h)));
        return Ok(PlayerState.Pick(r.Player, "heroes", "gold"));
    }

    // a hero's worth as the client's TutorialStep.GetValue (Power) reads it: its template's (data01) GameConfig.OutKeys
    // stats at its level, each base (bxs 97725 + key) + growth (bxs 97734 + key) per level past 1 (PlayerProfile.GetStat)
    static int Worth(JsonObject hero)
    {
        JsonObject row = state.Row(PlayerState.Str(hero, "qs"), "id", null, "data01");
        return new[] { 11058, 14782, 11080 }.Sum(k => PlayerState.Int(row, bxs(97725) + bxs(k)) + PlayerState.Int(row, bxs(97734) + bxs(k)) * System.Math.Max(0, PlayerState.Int(hero, "pc") - 1));
    }

    // more hero slots (DFHeroPanel.RequestSend → HandleSendResponse: ApplyUpdate, shows the hero limit): the
    // config's "raidCost" gems for its "raidSize" more slots (else the catalog's)
    [Action("store_check")]
    static (int, JsonObject) MoreHeroSlots(Request r)
    {
        if (!PlayerState.Spend(r.Player, "gems", state.ConfigInt("raidCost", state.CatalogInt("raidCost", 10)))) return Fail(400, "not_enough_gems");
        PlayerState.Grant(r.Player, "heroLimit", state.ConfigInt("raidSize", state.CatalogInt("raidSize", 5)));
        return Ok(PlayerState.Pick(r.Player, "gems", "heroLimit"));
    }
}
