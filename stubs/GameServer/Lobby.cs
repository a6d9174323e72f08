// Stand-in for the game's server: the lobby's answers (jobs L1-L7: daily claim and coupon, stat points, VIP and
// mastery rewards, party presets, the hero roster's sale and raid party).
using System.Collections.Generic;
using System.Text.Json.Nodes;

static partial class Program
{
    // the daily claim (DFLobbyMaster.OnRewardClaimed: ApplyRewards, the lobby's claim button and timer
    // read "nextClaim"; bxs 163793 is the notice count it shows): the catalog's daily reward, once a day
    [Action("get_world_channel_highlight")]
    static (int, JsonObject) DailyClaim(Request r)
    {
        long now = PlayerState.Now();
        if (PlayerState.Int(r.Player, "nextClaim") > now) return Fail(400, "already_claimed");
        JsonObject reward = state.Catalog["daily"] as JsonObject;
        PlayerState.Grant(r.Player, reward);
        r.Player["nextClaim"] = now + 3600L * state.CatalogInt("dailyHours", 24);
        JsonObject answer = Changed(r.Player, reward);
        answer["nextClaim"] = r.Player["nextClaim"].DeepClone();
        answer["rewards"] = (reward ?? new JsonObject()).DeepClone();
        answer[bxs(163793)] = 0;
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
    // put on each stat
    [Action("sendCharacterViewLog")]
    static (int, JsonObject) AllocatePoints(Request r)
    {
        JsonObject points = PlayerState.Map(r.Player, "ActionPoints");
        if (r.Body["partnerToUserIdMap"] is JsonObject add)
        {
            foreach (KeyValuePair<string, JsonNode> pair in add) PlayerState.Grant(points, pair.Key, PlayerState.Int(pair.Value));
        }
        return Ok(PlayerState.Pick(r.Player, "ActionPoints"));
    }

    // stat points reset (DFAccountStatsPanel.ResetAllocations → OnResetResponse: ApplyUpdate)
    [Action("hello_push")]
    static (int, JsonObject) ResetPoints(Request r)
    {
        r.Player["ActionPoints"] = new JsonObject();
        return Ok(PlayerState.Pick(r.Player, "ActionPoints"));
    }

    // a VIP / mastery level's reward (DFVipPanel.RequestUnlock: ApplyResponse; the panel reads the
    // "masteryRewards" claimed): the catalog's reward of that level, once
    [Action("loginAppEvent")]
    static (int, JsonObject) LevelReward(Request r)
    {
        string level = PlayerState.Str(r.Body, "userkey") ?? "";
        JsonObject claimed = PlayerState.Map(r.Player, "masteryRewards");
        if (claimed.ContainsKey(level)) return Fail(400, "already_claimed");
        JsonObject reward = state.Entry("levelRewards", level);
        PlayerState.Grant(r.Player, reward);
        claimed[level] = 1;
        JsonObject answer = Changed(r.Player, reward);
        answer["masteryRewards"] = claimed.DeepClone();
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

    // heroes sold (DFHeroPanel.SendRemoval → HandleResult: ApplyUpdate): the heroes go, their price (catalog
    // "heroPrice", gold per hero) comes
    [Action("sell_characters")]
    static (int, JsonObject) SellHeroes(Request r)
    {
        int sold = PlayerState.RemoveHeroes(r.Player, PlayerState.Ints(r.Body, "param"));
        if (sold == 0) return Fail(400, "no_such_hero");
        PlayerState.Grant(r.Player, "gold", sold * state.CatalogInt("heroPrice", 100));
        return Ok(PlayerState.Pick(r.Player, "heroes", "gold"));
    }

    // the raid party sent (DFHeroPanel.RequestSend → HandleSendResponse: ApplyUpdate, the hero limit):
    // its price in gems (catalog "raidCost")
    [Action("store_check")]
    static (int, JsonObject) SendRaidParty(Request r)
    {
        if (!PlayerState.Spend(r.Player, "gems", state.CatalogInt("raidCost", 10))) return Fail(400, "not_enough_gems");
        return Ok(PlayerState.Pick(r.Player, "gems", "heroLimit"));
    }
}
