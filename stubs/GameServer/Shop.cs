// Stand-in for the game's server: the shop's and growth's answers (jobs P1-P7: currency shop, package tiers,
// costumes, magic lab, hero fusion, skill tree). Prices and rewards are the catalog's ("shop", "lab", "labExchange");
// real-money items never come here (the billing stand-in answers unpaid before any request).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // something bought: an entry {price, reward, heroes} (its price taken once per amount, a count named by a config.json
    // key that key's value, as the magic lab reads its prices; its reward and heroes, templates, given as often); the
    // answer holds the changed values, the new heroes and the result entries (bxs 131003 and 168450 {kind, resultParam5
    // and id the template}) that the magic lab and the fusion read
    static (int, JsonObject) Buy(Request r, string what, JsonObject item, int amount)
    {
        if (item == null) return Fail(404, "TITLE_SALE__ITEM_NOT_AVAILABLE");
        amount = System.Math.Max(1, amount);
        JsonObject price = Times(item["price"] as JsonObject, amount);
        if (!PlayerState.Spend(r.Player, price)) return Fail(400, "not_enough_" + string.Join("_", price.Select(pair => pair.Key)));
        JsonObject reward = Times(item["reward"] as JsonObject, amount);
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
        PlayerState.AddName(r.Player, "purchases", what);
        answer["purchases"] = r.Player["purchases"].DeepClone();
        answer["newHeroes"] = heroes;
        answer[bxs(131003)] = entries.DeepClone();
        answer[bxs(168450)] = entries;
        answer[bxs(130043)] = heroes.Count;
        answer["rewards"] = reward.DeepClone();
        return Ok(answer);
    }

    static JsonObject Times(JsonObject counts, int amount)
    {
        JsonObject result = new JsonObject();
        if (counts != null) foreach (KeyValuePair<string, JsonNode> pair in counts) result[pair.Key] = state.ConfigInt(PlayerState.Str(counts, pair.Key) ?? "", PlayerState.Int(pair.Value)) * amount;
        return result;
    }

    // a shop row (data09, by "id": "price" in "currency", "reward" {kind: n} or "amount" of its "type", a row without
    // a type the hero of template "amount"; a row with a "productId" is real money and not sold here), else the
    // catalog's "shop" entry
    static JsonObject ShopRow(string id)
    {
        JsonObject row = state.Row(id, "id", null, "data09");
        if (row == null) return state.Has("shop", id) ? state.Entry("shop", id) : null;
        if (row.ContainsKey("productId") && !string.IsNullOrEmpty(PlayerState.Str(row, "productId"))) return null;
        JsonObject item = new JsonObject { ["price"] = new JsonObject { [PlayerState.Str(row, "currency") ?? "gems"] = PlayerState.Int(row, "price") } };
        if (row["reward"] is JsonObject given) item["reward"] = given.DeepClone();
        else if (row.ContainsKey("type")) item["reward"] = new JsonObject { [PlayerState.Str(row, "type")] = PlayerState.Int(row, "amount") };
        else item["heroes"] = new JsonArray(PlayerState.Int(row, "amount"));
        return item;
    }

    // a currency shop item for its price (DFStorePanel.PurchaseItem, "hiveShowMsg", id: ApplyRewards, the result
    // text formatted with the answer)
    [Action("hiveShowMsg")]
    static (int, JsonObject) ShopItem(Request r)
    {
        string id = PlayerState.Int(r.Body, "id").ToString();
        return Buy(r, "shop:" + id, ShopRow(id), 1);
    }

    // a shop item through the purchase manager (ProgressTracker.PurchaseMission, partner the id) or the magic lab's
    // exchange (DFMagiclabPanel, partner the exchange, choice the amount: reads "entries" bxs 168450 {id}): the
    // catalog's "labExchange" entry of the exchange
    [Action("item_purchase")]
    static (int, JsonObject) Exchange(Request r)
    {
        string id = PlayerState.Str(r.Body, "partner");
        JsonObject row = ShopRow(id);
        if (row != null) return Buy(r, "shop:" + id, row, PlayerState.Int(r.Body, "choice"));
        return Buy(r, "lab:" + id, state.Entry("labExchange", id), PlayerState.Int(r.Body, "choice"));
    }

    // "pc_item_purchase", partner one of:
    // - a package's UUID (bxs 182953) of the player's packages (DFPackagesPanel, one priced in gems, bxs 193159
    //   "num", without bxs(96990) "product_id"): its gems taken, its bxs(17266) "groupData" given;
    // - a costume's id (DFPreviewPanel / ProgressTracker, a data14 row without "productId", its "price" in gems (else
    //   the catalog's "costumePrice"), or the catalog's "costumes"): the player's "costumes" gets it; the answer's
    //   bxs(200230) "Data" {groupData};
    // - else a magic lab action (DFMagiclabPanel, choice the amount: reads "sandboxId" and "entries"): the catalog's
    //   "lab" entry
    [Action("pc_item_purchase")]
    static (int, JsonObject) Costume(Request r)
    {
        string id = PlayerState.Str(r.Body, "partner");
        JsonObject package = null;
        if (r.Player["packages"] is JsonObject packages)
        {
            foreach (KeyValuePair<string, JsonNode> pair in packages) if (PlayerState.Str(pair.Value as JsonObject, bxs(182953)) == id) package = pair.Value as JsonObject;
        }
        if (package != null)
        {
            if (!string.IsNullOrEmpty(PlayerState.Str(package, bxs(96990)))) return Fail(400, "purchase_failed");
            return Buy(r, "package:" + id, new JsonObject { ["price"] = new JsonObject { ["gems"] = PlayerState.Int(package, bxs(193159)) }, ["reward"] = (package[bxs(17266)] ?? new JsonObject()).DeepClone() }, 1);
        }
        JsonObject row = state.Row(id, "id", "costume", "data14");
        if (row == null && !state.Has("costumes", id)) return Buy(r, "lab:" + id, state.Entry("lab", id), PlayerState.Int(r.Body, "choice"));
        if (row != null && !string.IsNullOrEmpty(PlayerState.Str(row, "productId"))) return Fail(400, "purchase_failed");
        JsonObject costume = row != null ? new JsonObject { ["price"] = new JsonObject { ["gems"] = row.ContainsKey("price") ? PlayerState.Int(row, "price") : state.CatalogInt("costumePrice", 50) } } : state.Entry("costumes", id);
        (int status, JsonObject answer) = Buy(r, "costume:" + id, costume, 1);
        if (status != 200) return (status, answer);
        PlayerState.AddName(r.Player, "costumes", id);
        answer["costumes"] = r.Player["costumes"].DeepClone();
        answer[bxs(200230)] = new JsonObject { [bxs(17266)] = (costume["reward"] ?? new JsonObject()).DeepClone() };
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
    // the base's new "fv", a fraction of a level: the account bar's meter, the seconds the fusion plays after - before):
    // its price in gold taken (the base's, as the pay button shows it: GameConfig's "fuseCost" bxs 205472 at its grade
    // times its level), the material goes, its level and exp go to the base's fv as exp of its level (level n takes
    // 100·n, the rule of a won stage), up to a whole level (the answer's readers take no new level)
    [Action("loadStoreData")]
    static (int, JsonObject) Fuse(Request r)
    {
        (JsonObject first, JsonObject second) = FusionPair(r, "country", "lang");
        if (first == null) return Fail(400, "no_such_hero");
        if (!PlayerState.Spend(r.Player, "gold", state.ConfigAt(bxs(205472), PlayerState.Int(first, "rc"), 0) * System.Math.Max(1, PlayerState.Int(first, "pc")))) return Fail(400, "not_enough_gold");
        PlayerState.List(r.Player, "heroes").Remove(second);
        first["fv"] = System.Math.Min(1, ((double?)first["fv"] ?? 0) + (PlayerState.Int(second, "pc") + PlayerState.Int(second, "ec")) / (100.0 * System.Math.Max(1, PlayerState.Int(first, "pc"))));
        JsonObject answer = PlayerState.Pick(r.Player, "heroes", "gold");
        answer[bxs(130790)] = false;
        answer[bxs(130855)] = (double)first["fv"];
        return Ok(answer);
    }

    // a party fusion ("loadMenuStoreData", country the base, lang the material: reads "fuseLevel" bxs 130957, the base's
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
    // shown as bxs(11058) "gold"): both go, the config's "dismissReward" gold comes, the reward that the fusion shows
    // (else the catalog's "dismissGold" for each)
    [Action("loadDevilDomStoreData")]
    static (int, JsonObject) Dismiss(Request r)
    {
        (JsonObject first, JsonObject second) = FusionPair(r, "country", "lang");
        if (first == null) return Fail(400, "no_such_hero");
        PlayerState.List(r.Player, "heroes").Remove(first);
        PlayerState.List(r.Player, "heroes").Remove(second);
        int gold = state.ConfigInt("dismissReward", 2 * state.CatalogInt("dismissGold", 100));
        PlayerState.Grant(r.Player, "gold", gold);
        JsonObject answer = PlayerState.Pick(r.Player, "heroes", "gold");
        answer[bxs(131167)] = gold;
        return Ok(answer);
    }

    // a skill learned (DFSkillTreePanel.SendSkillLearnRequest, "partner_summon": content the hero's uid, min_level
    // the skill; reads "data" bxs 156383 {skill: level}, then ApplyResponse): its cost in gold (the skill tree
    // node's bxs(100407) in data19, the cost that the tree shows and checks, else the catalog's "skillCost"), the
    // hero's skill a level up (the hero's "tc" {skill: level}, which its parse reads: TutorialStep)
    [Action("partner_summon")]
    static (int, JsonObject) LearnSkill(Request r)
    {
        JsonObject hero = PlayerState.Find(PlayerState.List(r.Player, "heroes"), "oc", PlayerState.Int(r.Body, "content"));
        if (hero == null) return Fail(400, "no_such_hero");
        JsonObject node = state.Row(PlayerState.Int(r.Body, "min_level").ToString(), bxs(100276), bxs(223215), "data19");
        int price = node != null ? PlayerState.Int(node, bxs(100407)) : state.CatalogInt("skillCost", 100);
        if (!PlayerState.Spend(r.Player, "gold", price)) return Fail(400, "not_enough_gold");
        JsonObject skills = PlayerState.Map(hero, "tc");
        PlayerState.Grant(skills, PlayerState.Int(r.Body, "min_level").ToString(), 1);
        JsonObject answer = PlayerState.Pick(r.Player, "gold", "heroes");
        answer[bxs(156383)] = skills.DeepClone();
        return Ok(answer);
    }
}
