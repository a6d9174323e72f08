// Stand-in for the game's server: the shop's and growth's answers (jobs P1-P7: currency shop, package tiers,
// costumes, magic lab, hero fusion, skill tree). Prices and rewards are the catalog's ("shop", "lab"); real-money
// items never come here (the billing stand-in answers unpaid before any request).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // something bought: the catalog's entry of the id in a section, {price, reward, heroes}; its price taken,
    // its reward and heroes (templates) given; the answer holds the changed values, the new heroes and the result
    // entries (bxs 131003 {kind, resultParam5 the template}) that the magic lab and the fusion read
    static (int, JsonObject) Buy(Request r, string section, string id, int amount)
    {
        JsonObject item = state.Entry(section, id);
        if (item == null) return Fail(404, "TITLE_SALE__ITEM_NOT_AVAILABLE");
        amount = System.Math.Max(1, amount);
        JsonObject price = new JsonObject();
        if (item["price"] is JsonObject p) foreach (KeyValuePair<string, JsonNode> pair in p) price[pair.Key] = PlayerState.Int(pair.Value) * amount;
        if (!PlayerState.Spend(r.Player, price)) return Fail(400, "not_enough_" + string.Join("_", price.Select(pair => pair.Key)));
        JsonObject reward = new JsonObject();
        if (item["reward"] is JsonObject g) foreach (KeyValuePair<string, JsonNode> pair in g) reward[pair.Key] = PlayerState.Int(pair.Value) * amount;
        PlayerState.Grant(r.Player, reward);
        JsonArray heroes = new JsonArray();
        JsonArray entries = new JsonArray();
        for (int i = 0; i < amount; i++)
        {
            foreach (int template in PlayerState.Ints(item, "heroes"))
            {
                heroes.Add(PlayerState.AddHero(r.Player, template).DeepClone());
                entries.Add(new JsonObject { [bxs(156297)] = 0, [bxs(19281)] = template, [bxs(98252)] = template });
            }
        }
        JsonObject answer = Changed(r.Player, reward);
        foreach (KeyValuePair<string, JsonNode> pair in price) answer[pair.Key] = PlayerState.Int(r.Player, pair.Key);
        PlayerState.AddName(r.Player, "purchases", section + ":" + id);
        answer["purchases"] = r.Player["purchases"].DeepClone();
        answer["newHeroes"] = heroes;
        answer[bxs(131003)] = entries.DeepClone();
        answer[bxs(168450)] = entries;
        answer[bxs(130043)] = heroes.Count;
        return Ok(answer);
    }

    // a currency shop item for gems (DFStorePanel.PurchaseItem, "hiveShowMsg", id: ApplyRewards)
    [Action("hiveShowMsg")]
    static (int, JsonObject) ShopItem(Request r)
    {
        return Buy(r, "shop", PlayerState.Int(r.Body, "id").ToString(), 1);
    }

    // a shop item through the purchase manager (ProgressTracker.PurchaseMission, partner the id) or the magic lab's
    // exchange (DFMagiclabPanel, partner the exchange, choice the amount: reads "entries" bxs 168450 {id})
    [Action("item_purchase")]
    static (int, JsonObject) Exchange(Request r)
    {
        string id = PlayerState.Str(r.Body, "partner");
        return Buy(r, state.Has("shop", id) ? "shop" : "lab", id, PlayerState.Int(r.Body, "choice"));
    }

    // a costume bought with gems (ProgressTracker's costume, partner the costume id: the player's "costumes") or the
    // magic lab's summon (DFMagiclabPanel, partner the action, choice the amount: reads "sandboxId" and "entries")
    [Action("pc_item_purchase")]
    static (int, JsonObject) Costume(Request r)
    {
        string id = PlayerState.Str(r.Body, "partner");
        if (!state.Has("costumes", id))
        {
            return Buy(r, "lab", id, PlayerState.Int(r.Body, "choice"));
        }
        (int status, JsonObject answer) = Buy(r, "costumes", id, 1);
        if (status != 200) return (status, answer);
        PlayerState.AddName(r.Player, "costumes", id);
        answer["costumes"] = r.Player["costumes"].DeepClone();
        return (status, answer);
    }

    // a costume put on or taken off (DFPreviewPanel, "resignReference": content the hero's uid or param the items'
    // uids, state the costume or none)
    [Action("resignReference")]
    static (int, JsonObject) WearCostume(Request r)
    {
        int costume = PlayerState.Int(r.Body, "state");
        if (costume != 0 && !PlayerState.HasName(r.Player, "costumes", costume.ToString())) return Fail(400, "no_such_costume");
        List<int> uids = r.Body.ContainsKey("param") ? PlayerState.Ints(r.Body, "param") : new List<int> { PlayerState.Int(r.Body, "content") };
        JsonArray heroes = PlayerState.List(r.Player, "heroes");
        foreach (int uid in uids)
        {
            JsonObject hero = PlayerState.Find(heroes, "oc", uid);
            if (hero == null) continue;
            if (costume == 0) hero.Remove("costume");
            else hero["costume"] = costume;
        }
        return Ok(PlayerState.Pick(r.Player, "heroes"));
    }

    // a package's reward tier taken (DFPackagesPanel's ClaimResponseHandler, "getResignReference": reason the
    // package, category its tier key; reads "reward" bxs 193537 and "pageIndex" bxs 193568): the catalog's
    // "packageTiers" of the package, one tier after the other
    [Action("getResignReference")]
    static (int, JsonObject) PackageTier(Request r)
    {
        string package = PlayerState.Str(r.Body, "reason") ?? "";
        JsonObject tiers = PlayerState.Map(r.Player, "packageTiers");
        int index = PlayerState.Int(tiers, package);
        JsonObject table = state.Catalog["packageTiers"] as JsonObject;
        JsonArray rewards = table?[package] as JsonArray ?? table?["default"] as JsonArray ?? new JsonArray();
        if (index >= rewards.Count) return Fail(400, "no_more_tiers");
        JsonObject reward = rewards[index] as JsonObject;
        PlayerState.Grant(r.Player, reward);
        tiers[package] = index + 1;
        JsonObject answer = Changed(r.Player, reward);
        answer[bxs(193537)] = (reward ?? new JsonObject()).DeepClone();
        answer[bxs(193568)] = index + 1;
        return Ok(answer);
    }

    // ---- hero fusion (DFFusionPanel; base the hero kept, material the hero used up; both by uid) ----
    static (JsonObject, JsonObject) FusionPair(Request r, string baseKey, string materialKey)
    {
        JsonArray heroes = PlayerState.List(r.Player, "heroes");
        JsonObject first = PlayerState.Find(heroes, "oc", PlayerState.Int(r.Body, baseKey));
        JsonObject second = PlayerState.Find(heroes, "oc", PlayerState.Int(r.Body, materialKey));
        return first == null || second == null || first == second ? (null, null) : (first, second);
    }

    // a hero fed to another ("loadStoreData", country the base, lang the material: reads "instant" and "after",
    // the base's new exp): the material goes, its level and exp go to the base's exp
    [Action("loadStoreData")]
    static (int, JsonObject) Fuse(Request r)
    {
        (JsonObject first, JsonObject second) = FusionPair(r, "country", "lang");
        if (first == null) return Fail(400, "no_such_hero");
        PlayerState.List(r.Player, "heroes").Remove(second);
        first["fv"] = PlayerState.Int(first, "fv") + PlayerState.Int(second, "pc") + PlayerState.Int(second, "ec");
        JsonObject answer = PlayerState.Pick(r.Player, "heroes");
        answer[bxs(130790)] = false;
        answer[bxs(130855)] = (double)PlayerState.Int(first, "fv");
        return Ok(answer);
    }

    // a party fusion ("loadMenuStoreData", country the base, lang the material: reads "level" bxs 130957, the base's
    // new level): the material goes, the base goes up a level
    [Action("loadMenuStoreData")]
    static (int, JsonObject) PartyFuse(Request r)
    {
        (JsonObject first, JsonObject second) = FusionPair(r, "country", "lang");
        if (first == null) return Fail(400, "no_such_hero");
        PlayerState.List(r.Player, "heroes").Remove(second);
        PlayerState.Grant(first, "pc", 1);
        JsonObject answer = PlayerState.Pick(r.Player, "heroes");
        answer[bxs(130790)] = true;
        answer[bxs(130957)] = PlayerState.Int(first, "pc");
        return Ok(answer);
    }

    // two heroes made one ("merge_character" base and material, "loadCharacterStoreData" country and lang: read
    // "entries" bxs 131003, the new hero's template): both go, a hero of the base's template a grade up comes
    [Action("merge_character", "loadCharacterStoreData")]
    static (int, JsonObject) Merge(Request r)
    {
        bool merge = r.Action == "merge_character";
        (JsonObject first, JsonObject second) = FusionPair(r, merge ? "base" : "country", merge ? "material" : "lang");
        if (first == null) return Fail(400, "no_such_hero");
        JsonArray heroes = PlayerState.List(r.Player, "heroes");
        heroes.Remove(first);
        heroes.Remove(second);
        JsonObject made = PlayerState.AddHero(r.Player, PlayerState.Int(first, "qs"));
        made["rc"] = PlayerState.Int(first, "rc") + 1;
        JsonObject answer = PlayerState.Pick(r.Player, "heroes");
        answer[bxs(131003)] = new JsonArray(new JsonObject { [bxs(156297)] = 0, [bxs(19281)] = PlayerState.Int(made, "qs"), ["oc"] = PlayerState.Int(made, "oc") });
        return Ok(answer);
    }

    // two heroes dismissed ("loadDevilDomStoreData", country and lang: reads bxs 131167, the reward's amount
    // shown as bxs(130043)): both go, the catalog's "dismissGold" gold for each comes
    [Action("loadDevilDomStoreData")]
    static (int, JsonObject) Dismiss(Request r)
    {
        (JsonObject first, JsonObject second) = FusionPair(r, "country", "lang");
        if (first == null) return Fail(400, "no_such_hero");
        PlayerState.List(r.Player, "heroes").Remove(first);
        PlayerState.List(r.Player, "heroes").Remove(second);
        int gold = 2 * state.CatalogInt("dismissGold", 100);
        PlayerState.Grant(r.Player, "gold", gold);
        JsonObject answer = PlayerState.Pick(r.Player, "heroes", "gold");
        answer[bxs(131167)] = gold;
        return Ok(answer);
    }

    // a skill learned (DFSkillTreePanel.SendSkillLearnRequest, "partner_summon": content the hero's uid, min_level
    // the skill; reads "data" bxs 156383 {skill: level}, then ApplyResponse): its gold (catalog "skillCost"), the
    // hero's skill a level up
    [Action("partner_summon")]
    static (int, JsonObject) LearnSkill(Request r)
    {
        JsonObject hero = PlayerState.Find(PlayerState.List(r.Player, "heroes"), "oc", PlayerState.Int(r.Body, "content"));
        if (hero == null) return Fail(400, "no_such_hero");
        if (!PlayerState.Spend(r.Player, "gold", state.CatalogInt("skillCost", 100))) return Fail(400, "not_enough_gold");
        JsonObject skills = PlayerState.Map(hero, "skills");
        PlayerState.Grant(skills, PlayerState.Int(r.Body, "min_level").ToString(), 1);
        JsonObject answer = PlayerState.Pick(r.Player, "gold", "heroes");
        answer[bxs(156383)] = skills.DeepClone();
        return Ok(answer);
    }
}
