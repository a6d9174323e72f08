// Stand-in for the game's server: the story's answers (jobs Q5-Q8: the quest log's claims, the champion road).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // a quest's reward (DFQuestItem: "turn_off_battle" the quest of an id, recorded in "claimedQuests";
    // "turn_on_battle" the log goal of a type, recorded in "completedQuests", its row's claim button hidden; both
    // ApplyResponse and show "reward"): the catalog's "quests" reward of the id (or of the type: the config's
    // "questRewards" (bxs 205752), as GameConfig.GetQuestRewards shows it in the lobby's quest reward popup, else "questTypes"), once;
    // its heroes (bxs 94140, templates) join the roster and come back as "newHeroes", as a purchase's do
    [Action("turn_off_battle", "turn_on_battle")]
    static (int, JsonObject) QuestClaim(Request r)
    {
        int id = PlayerState.Int(r.Body, "myhiveid");
        bool byType = r.Action == "turn_on_battle";
        string done = byType ? "completedQuests" : "claimedQuests";
        if (PlayerState.Ints(r.Player, done).Contains(id)) return Fail(400, "already_claimed");
        JsonObject reward = (byType ? state.Config[bxs(205752)]?[id.ToString()] as JsonObject : null) ?? state.Entry(byType ? "questTypes" : "quests", id.ToString()) ?? new JsonObject();
        PlayerState.Grant(r.Player, reward);
        JsonArray heroes = new JsonArray();
        foreach (int template in PlayerState.Ints(reward, bxs(94140))) heroes.Add(PlayerState.AddHero(r.Player, template).DeepClone());
        PlayerState.List(r.Player, done).Add(id);
        JsonObject answer = Changed(r.Player, reward);
        answer["newHeroes"] = heroes;
        answer[done] = r.Player[done].DeepClone();
        answer["reward"] = reward.DeepClone();
        return Ok(answer);
    }

    // the champion road (DFChampionRoadPanel) as its panel reads it: "Stage" the mode chosen (none: no road),
    // "status" (bxs 16677) {toLoadIndex (bxs 16706), PartyEffection, DispReward}, "Progress" the stages' records,
    // "TimeRemaining" the road's (else the week's) seconds left, "Points", "UserCount" the roads begun
    static JsonObject RoadView(JsonObject player)
    {
        JsonObject road = PlayerState.Map(player, "road");
        JsonObject view = new JsonObject
        {
            ["UserCount"] = PlayerState.Int(road, "entries"),
            ["Points"] = PlayerState.Int(road, "points"),
            ["TimeRemaining"] = (double)(7 * 86400 - PlayerState.Now() % (7 * 86400)),
        };
        if (!road.ContainsKey("Stage"))
        {
            view["TimeRemaining"] = 3600.0 * state.CatalogInt("roadHours", 24); // the season is open: a mode can be chosen
            return view;
        }
        view["Stage"] = PlayerState.Int(road, "Stage");
        view[bxs(16677)] = new JsonObject
        {
            [bxs(16706)] = PlayerState.Int(road, "index"),
            ["PartyEffection"] = (road["party"] ?? new JsonArray()).DeepClone(),
            ["DispReward"] = new JsonArray(RoadReward(road, PlayerState.Int(road, "index"))),
        };
        view["Progress"] = (road["Progress"] ?? new JsonObject()).DeepClone();
        view["TimeRemaining"] = (double)System.Math.Max(0, PlayerState.Int(road, "ends") - PlayerState.Now());
        return view;
    }

    // the road's status (the lobby's special battle hub and reward routine: ApplyResponse; the dungeon master's
    // way out hands it to the road panel): the road and the player's counters
    [Action("memoryGold")]
    static (int, JsonObject) RoadStatus(Request r)
    {
        JsonObject answer = RoadView(r.Player);
        foreach (string key in new[] { "gold", "gems", "energy" }) answer[key] = PlayerState.Int(r.Player, key);
        return Ok(answer);
    }

    // a road mode chosen (DFChampionRoadPanel.OnModeSelected, value the mode → PlayRoadResult): a new road of
    // that mode, open for the catalog's "roadHours"; it takes one of the entries. Its party effects
    // ("PartyEffection", which BuildRoadView reads per stage) are a candidate picked for each stage of the mode's
    // type (data22's rewardList row: type 1 bxs 16649, 2 bxs 16668, else bxs 7116)
    [Action("setMemoryGold")]
    static (int, JsonObject) RoadStart(Request r)
    {
        JsonObject road = PlayerState.Map(r.Player, "road");
        if (PlayerState.Int(road, "entries") >= state.CatalogInt("roadEntries", 3)) return Fail(400, bxs(18025));
        PlayerState.Grant(road, "entries", 1);
        int mode = PlayerState.Int(r.Body, "value");
        road["Stage"] = mode;
        road["index"] = 0;
        road["Progress"] = new JsonObject();
        road["party"] = new JsonArray((RoadRow(mode)?["stages"] as JsonArray ?? new JsonArray()).Select(st => (JsonNode)System.Random.Shared.Next(System.Math.Max(1, (st?["candidates"] as JsonArray)?.Count ?? 1))).ToArray());
        road["ends"] = PlayerState.Now() + 3600L * state.CatalogInt("roadHours", 24);
        return Ok(RoadView(r.Player));
    }

    // the data22 rewardList row of a road mode's type (1 bxs 16649, 2 bxs 16668, else bxs 7116)
    static JsonObject RoadRow(int mode)
    {
        string type = bxs(mode == 1 ? 16649 : mode == 2 ? 16668 : 7116);
        return (state.Tables.GetValueOrDefault("data22")?["rewardList"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().FirstOrDefault(t => PlayerState.Str(t, "type") == type);
    }

    // a road stage's reward, the one its panel lists (its row's stages[n] "groupData" (bxs 17266)); the status sends the
    // current stage's as "DispReward", which the stage's run record carries (EmptyRecord.fem) and its result shows
    static JsonObject RoadReward(JsonObject road, int n)
    {
        return ((RoadRow(PlayerState.Int(road, "Stage"))?["stages"] as JsonArray)?.ElementAtOrDefault(n)?[bxs(17266)] as JsonObject)?.DeepClone() as JsonObject ?? new JsonObject();
    }

    // a road stage won (its session "road:n" synced, StageSync → RecordClear): the road goes on to stage n + 1, and the
    // stage's reward is what the clear pays (null for any other stage)
    static JsonObject RoadClear(JsonObject player, string stage)
    {
        if (!stage.StartsWith("road:") || !int.TryParse(stage.Substring(5), out int n)) return null;
        JsonObject road = PlayerState.Map(player, "road");
        road["index"] = System.Math.Max(PlayerState.Int(road, "index"), n + 1);
        return RoadReward(road, n);
    }

    // a road stage started (DFChampionRoadPanel's stage info: param the stages' records, value2 the stage; reads
    // "time", the session that StartGameAction plays): the records are kept
    [Action("reqBackgroundInfo")]
    static (int, JsonObject) RoadStage(Request r)
    {
        JsonObject road = PlayerState.Map(r.Player, "road");
        if (r.Body["param"] is JsonObject progress) road["Progress"] = progress.DeepClone();
        road["index"] = PlayerState.Int(r.Body, "value2");
        JsonObject answer = RoadView(r.Player);
        answer["time"] = NewSession(r.Player, "road:" + PlayerState.Int(r.Body, "value2"));
        return Ok(answer);
    }
}
