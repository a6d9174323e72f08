// Stand-in for the game's server: the start's answers (jobs A1-A9: title, patch check, sign-in, registration,
// account switch and link, the sync at the game scene's load, settings, the hero choice and the UI tutorial's
// pages, the record box).
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

static partial class Program
{
    // the player signed in: its whole state, its userkey and a new session id (SessionStore.StoreResult keeps both)
    static (int, JsonObject) Session(JsonObject player)
    {
        state.Current = player;
        JsonObject answer = state.Summary(player);
        answer[Userkey] = PlayerState.Str(player, "userkey");
        answer["session"] = System.Guid.NewGuid().ToString(); // the sign-in's session id (DFNetwork.SessionStore keeps it)
        return Ok(answer);
    }

    // server info (DFTitleScreen.HandleServerInfo): the server the player belongs to
    [Action("misunderstand", Anonymous = true)]
    static (int, JsonObject) ServerInfo(Request r)
    {
        return Ok(new JsonObject { [bxs(184913)] = state.ServerName, [bxs(241022)] = state.ServerName });
    }

    // the data check (HandleDataDownloaded): a 4xx with message and errorUrl is a forced update
    [Action("reqPatchVersionIndex", Anonymous = true)]
    static (int, JsonObject) PatchVersion(Request r)
    {
        string version = PlayerState.Str(r.Body, "versionMain") ?? PlayerState.Str(r.Body, "virtualhost") ?? "";
        if (state.RequiredVersion != "" && version != state.RequiredVersion)
        {
            return (426, new JsonObject { [Message] = "force_update", [bxs(185802)] = state.UpdateUrl });
        }
        return Ok(new JsonObject { ["version"] = version });
    }

    // the account check per server (title's DownloadCallbackHandler, AccountSummary): the player of the
    // signed-in Hive account
    [Action("DFF_MEMBER_CHECK", Anonymous = true)]
    static (int, JsonObject) MemberCheck(Request r)
    {
        JsonObject p = state.ByUserkey(PlayerState.Str(r.Body, "userkey")) ?? state.ByVid(PlayerState.Str(r.Body, "hive_vid"));
        if (p == null) return Unknown();
        JsonObject answer = state.Summary(p);
        answer[Userkey] = PlayerState.Str(p, "userkey");
        return Ok(answer);
    }

    // login (LoginCallbackHandler.HandleLogin, SessionStore): the player's state and userkey, or "unknown user"
    [Action("get_session", Anonymous = true)]
    static (int, JsonObject) GetSession(Request r)
    {
        JsonObject p = state.ByUserkey(PlayerState.Str(r.Body, "userkey")) ?? state.ByVid(PlayerState.Str(r.Body, "myhiveid"));
        if (p == null) return Unknown();
        if (string.IsNullOrEmpty(PlayerState.Str(p, "hive_vid")))
        {
            p["hive_vid"] = PlayerState.Str(r.Body, "hive_vid") ?? PlayerState.Str(r.Body, "myhiveid") ?? "";
        }
        return Session(p);
    }

    // new player (DFNewAssetMaster.OnNetworkResult): registers the device and answers its userkey
    [Action("get_session_ko", Anonymous = true)]
    static (int, JsonObject) Register(Request r)
    {
        JsonObject p = state.ByUserkey(PlayerState.Str(r.Body, "userkey")) ?? state.ByVid(PlayerState.Str(r.Body, "hive_vid"));
        if (p == null) p = state.Register(r.Body);
        return Session(p);
    }

    // switch to the account of a Hive id (title's ServerSwitchCallback, DFNewAssetMaster, settings' transfer)
    [Action("forcibleUserEscape", Anonymous = true)]
    static (int, JsonObject) SwitchAccount(Request r)
    {
        JsonObject p = state.ByVid(PlayerState.Str(r.Body, "hive_vid"));
        if (p == null) return Unknown();
        return Session(p);
    }

    // account link (settings' OnLoginResponse): binds the Hive id to the current player; the flag
    // (bxs 220290) says it was bound to another player before
    [Action("dropUserData")]
    static (int, JsonObject) LinkAccount(Request r)
    {
        string vid = PlayerState.Str(r.Body, "hive_vid") ?? "";
        JsonObject before = state.ByVid(vid);
        bool moved = before != null && before != r.Player;
        if (moved) before["hive_vid"] = "";
        r.Player["hive_vid"] = vid;
        r.Player["hive_uid"] = PlayerState.Str(r.Body, "hive_uid") ?? "";
        (int status, JsonObject answer) = Session(r.Player);
        answer[bxs(220290)] = moved;
        return (status, answer);
    }

    // the sync at the game scene's load (DFGame.HandleLoadError applies it to PlayerProgress once the tables are
    // loaded; settings' OnDeviceInfoResponse reads its settings): keeps the client's notice settings (push_*) with
    // the player; answers its whole state (souls and friends too) and its saved client settings as a JSON string
    [Action("information")]
    static (int, JsonObject) Information(Request r)
    {
        JsonObject push = PlayerState.Map(r.Player, "push");
        foreach (KeyValuePair<string, JsonNode> pair in r.Body)
        {
            if (pair.Key.StartsWith("push_")) push[pair.Key] = pair.Value?.DeepClone();
        }
        state.Current = r.Player;
        JsonObject answer = state.View(r.Player);
        answer[Userkey] = PlayerState.Str(r.Player, "userkey");
        answer[bxs(180756)] = new JsonObject { [bxs(179238)] = (r.Player["volumeData"] ?? new JsonObject()).DeepClone() }.ToJsonString(plain);
        return Ok(answer);
    }

    // the language chosen in the settings (DFSettingsPanel.HidePanel; its callback reads nothing)
    [Action("hiveAppEvent")]
    static (int, JsonObject) Language(Request r)
    {
        r.Player["userlang"] = PlayerState.Str(r.Body, "userlang") ?? "";
        return Ok(new JsonObject { ["userlang"] = PlayerState.Str(r.Player, "userlang") });
    }

    // the package table (DFGame.PackagesCallback at the load, DFPackagesPanel.ShowPanel/UpdateData; the header's
    // claim button "fquest_demand_event", which first makes the daily claim, Lobby.cs): the player's state, its
    // packages, their limits and the gacha rewards
    [Action("get_my_data", "fquest_demand_event")]
    static (int, JsonObject) Packages(Request r)
    {
        if (r.Action == "fquest_demand_event") DailyClaim(r.Player);
        JsonObject answer = state.View(r.Player);
        answer[bxs(175036)] = (r.Player["packages"] ?? new JsonObject()).DeepClone();
        answer[bxs(175007)] = (r.Player["packageLimits"] ?? new JsonObject()).DeepClone();
        answer[bxs(175072)] = (r.Player["gachaRewards"] ?? new JsonArray()).DeepClone();
        return Ok(answer);
    }

    // "req_character_favorite" is three requests of the client:
    // - the new player's hero choice (DFNewAssetMaster, msg bxs(162836)): a hero of the chosen template;
    // - the fusion's upgrade (DFFusionPanel, msg bxs(6658)): a hero of the template, as an entry of the result;
    // - a page of the UI tutorial or of a board event (DFUITutorial, DFEventController: msg the page): the first
    //   request records the page as seen under the key of its kind, which the login brings back (a UI tutorial's,
    //   DFUITutorial's titles bxs 117776-117832, under "tutorials" bxs 143028; a board event's under "eventsSeen"
    //   bxs 143056: a page declined stays seen, its decline sends nothing), and gets a codekey (bxs 116646) that the
    //   page's confirm sends back; that second request gives the page's reward (catalog "pages").
    [Action("req_character_favorite")]
    static (int, JsonObject) CharacterChoice(Request r)
    {
        string msg = PlayerState.Str(r.Body, "msg");
        int choice = PlayerState.Int(r.Body, "choice");
        if (msg == bxs(162836) || msg == bxs(6658))
        {
            JsonObject hero = PlayerState.AddHero(r.Player, choice);
            JsonObject answer = new JsonObject
            {
                ["newHeroes"] = new JsonArray(hero.DeepClone()),
                [bxs(131003)] = new JsonArray(new JsonObject { [bxs(156297)] = 0, [bxs(19281)] = choice }),
            };
            // the new player's starter leads its first party (the lobby's world map shows that party's leader)
            if (msg == bxs(162836) && r.Player["parties"] == null) answer[bxs(142720)] = (r.Player["parties"] = new JsonArray(new JsonArray(hero["oc"].DeepClone()))).DeepClone();
            return Ok(answer);
        }
        bool tutorial = Enumerable.Range(0, 8).Any(k => bxs(117776 + 8 * k) == msg);
        return Page(r, msg, bxs(tutorial ? 143028 : 143056));
    }

    // a tutorial actor's page (DFUITutorial's dungeon, arena, fusion, battle and special sequences): as a page
    [Action("OpenProfilePopUp")]
    static (int, JsonObject) ActorPage(Request r)
    {
        return Page(r, PlayerState.Str(r.Body, "character"), bxs(143028));
    }

    static (int, JsonObject) Page(Request r, string page, string seen)
    {
        string codekey = PlayerState.Str(r.Body, bxs(116646));
        JsonObject codekeys = PlayerState.Map(r.Player, "codekeys");
        PlayerState.AddName(r.Player, seen, page ?? "");
        if (codekey == null)
        {
            codekey = System.Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant();
            codekeys[codekey] = page ?? "";
            return Ok(new JsonObject { [bxs(116646)] = codekey });
        }
        if (PlayerState.Str(codekeys, codekey) != (page ?? "")) return Fail(400, "invalid_codekey");
        codekeys.Remove(codekey);
        JsonObject reward = state.Entry("pages", page);
        PlayerState.Grant(r.Player, reward);
        JsonObject answer = (JsonObject)(reward ?? new JsonObject()).DeepClone(); // shown as the page's reward (DFOverlay.ShowStateChanges)
        answer[bxs(116646)] = codekey;
        answer["user"] = Changed(r.Player, reward); // the player's totals that the reward changed, applied after it (DFUITutorial's DataSequence: ApplyResponse)
        return Ok(answer);
    }

    // the record box (DFNewAssetMaster.SendRecordRequest → OnHiveLoginResult → SessionRecord.ApplyResults):
    // one use of the box of the code; the result (bxs 188947) under "body" (bxs 188926) is that use
    [Action("avoidBattleResult")]
    static (int, JsonObject) RecordBox(Request r)
    {
        string code = PlayerState.Str(r.Body, "challengeeId") ?? "";
        JsonObject boxes = PlayerState.Map(r.Player, "recordBoxes");
        int used = PlayerState.Int(boxes, code) + 1;
        boxes[code] = used;
        JsonObject result = new JsonObject
        {
            ["used"] = used,
            ["baseLevel"] = PlayerState.Int(r.Body, "defendeeDeckIdx"),
            ["option"] = PlayerState.Int(r.Body, "replayData"),
        };
        JsonObject answer = PlayerState.Pick(r.Player, "recordBoxes");
        answer[bxs(188926)] = new JsonObject { [bxs(188947)] = new JsonArray(result) };
        return Ok(answer);
    }

    // the values of a player that a reward or price touched, as an answer
    static JsonObject Changed(JsonObject player, JsonObject touched)
    {
        JsonObject answer = new JsonObject();
        if (touched == null) return answer;
        foreach (KeyValuePair<string, JsonNode> pair in touched)
        {
            if (player.ContainsKey(pair.Key)) answer[pair.Key] = player[pair.Key]?.DeepClone();
            else answer["items"] = (player["items"] ?? new JsonObject()).DeepClone();
        }
        return answer;
    }
}
