// Job tests for the services (A5 game scene, A6 settings, A8 realtime socket, A9 audio),
// driven through the project's own classes in scenes built as the game's scenes hold them.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Core;
using UnityEngine;
using Xunit;

public class ServiceJobTests
{
    // A5: the game scene: DFGame finds its masters, is pressed, loads the data tables that the device keeps
    // (the server's, downloaded at the title) into GameConfig and DataManager, syncs the player, reads the
    // packages and hands over to the lobby.
    [Fact]
    public void A5_GameSceneLoadsTheTablesSyncsThePlayerAndHandsOverToTheLobby()
    {
        int partySize = GameConfig.PartySize;
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed());
        seed["tables"] = new JsonObject { [StartHost.S(131785)] = JsonNode.Parse("{\"partySize\":4}"),
            [StartHost.S(132048)] = JsonNode.Parse("[{\"id\":7,\"key\":\"gems_100\",\"amount\":100}]") };
        using StartHost host = new StartHost(seedJson: seed.ToJsonString());
        try
        {
            DFLobbyMaster lobby = host.Lobby();
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("information")));
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("get_my_data")));
            Assert.Equal(4, GameConfig.PartySize);
            Assert.Equal("gems_100", Assert.Single(DataManager.fej().GetShopItems()).GetKey());
            Assert.Same(lobby, PlayerScenes.Game.GetLobbyMaster());
            Assert.False(PlayerScenes.Game.FindChild(StartHost.S(131564)).visible_);
        }
        finally
        {
            GameConfig.PartySize = partySize;
            DataManager.fej().__nffe679bb831c95b67dc17819("[]");
        }
    }

    // A6: the lobby's settings button opens the settings, showing the player's id and name; the music button mutes
    // the music (prefs, the audio player, its label, the server's sync); the event push button flips its own pref
    // only; the next-language button switches to the shipped second language, whose community page the community
    // button opens, and the lobby's back button closes the panel, which tells the server the new language; the
    // account button's logout goes back to the title.
    [Fact]
    public void A6_SoundAndLanguageSettingsReachPrefsAudioAndTheServer()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed());
        try
        {
            DFLobbyMaster lobby = host.Lobby();
            host.Tap(lobby.FindByPath(StartHost.S(161399)));
            JObject settings = lobby.FindChild(StartHost.S(161370));
            Assert.True(settings.IsActiveAndVisible());
            Assert.False(DFAudioPlayer.GetInstance().IsMusicMuted());
            string content = StartHost.S(217413) + "/";
            Assert.Equal("Name: Finder", Text(settings, content + StartHost.S(217581)));
            Assert.Equal("Player ID: " + HiveBinder.instance().hive_vid, Text(settings, content + StartHost.S(217556)));
            Assert.Equal("On", Text(settings, content + StartHost.S(217831)));

            host.Tap(settings.FindByPath(content + StartHost.S(217806)));
            Assert.Equal(0, PlayerPrefs.GetInt("MusicSetting", 1));
            Assert.True(DFAudioPlayer.GetInstance().IsMusicMuted());
            Assert.Equal("Off", Text(settings, content + StartHost.S(217831)));
            Assert.True(host.Run(() => host.Requests("information").Length == 2, 10));
            Assert.Contains(" -> 200 ", host.Requests("information")[1]);

            Assert.Equal("English", Text(settings, content + StartHost.S(217715)));
            host.Tap(settings.FindByPath(content + StartHost.S(217674)));
            Assert.Equal("ko", PlayerPrefs.GetString("language", ""));
            Assert.Equal("한국어", Text(settings, content + StartHost.S(217715)));
            host.Tap(settings.FindByPath(content + StartHost.S(217951)));
            Assert.Contains("http://dungeonfinder.example/community/ko", Application.OpenedURLs);

            host.Tap(settings.FindByPath(content + StartHost.S(217748)));
            JObject push = settings.FindChild(StartHost.S(217358));
            Assert.True(host.Run(() => push.IsActiveAndVisible(), 5));
            host.Tap(push.FindChild(StartHost.S(217748)));
            Assert.Equal(0, PlayerPrefs.GetInt(StartHost.S(175968), 1));
            Assert.Equal(1, PlayerPrefs.GetInt(StartHost.S(172894), 1));
            host.Tap(lobby.FindChild(StartHost.S(135928)));
            Assert.True(host.Run(() => !push.IsActiveAndVisible(), 10));
            host.Tap(lobby.FindChild(StartHost.S(135928)));
            Assert.True(host.Run(() => !settings.IsActiveAndVisible(), 10));
            Assert.True(host.Run(() => host.Requests("hiveAppEvent").Length > 0, 10));
            Assert.Contains("\"userlang\":\"ko\"", host.Requests("hiveAppEvent")[0]);
            // the account button's logout: back to the title, where the sign-in no longer reaches the settings panel
            host.Tap(lobby.FindByPath(StartHost.S(161399)));
            host.Tap(settings.FindByPath(content + StartHost.S(217610)));
            JObject confirm = DFOverlay.GetInstance().FindChild(StartHost.S(190462)), message = DFOverlay.GetInstance().FindChild(StartHost.S(190538));
            Assert.True(host.Run(() => StartHost.Shown(confirm), 5));
            host.Tap(confirm.FindChild(StartHost.S(190485)));
            Assert.True(host.Run(() => StartHost.Shown(message), 10));
            host.Tap(message.FindChild(StartHost.S(16525)));
            Assert.True(host.Run(() => PlayerScenes.Game == null && PlayerHost.ShownStartButton() != null, 15));
            Assert.False(host.Run(() => host.Requests("dropUserData").Length > 0 || host.Logged("NullReferenceException"), 3));
        }
        finally
        {
            LocaleSettings.ens().__ne52d9c508c502347344d8c07("en");
        }
    }

    // A6 (the account link, with the config's accountLink): a long press on the promotion button asks to unlink and
    // sign out, then to sign in again (its cancel keeps the player signed in). Signed in again to the same account, it
    // is linked to the player ("dropUserData"), and the start finds the player by it; with the device signed in to an
    // account that has a player (Rival's), the sign-in switches to it ("forcibleUserEscape") and the start reaches it:
    // Rival has no unlocks, so her magic lab shows its notice where Finder's opened, and her lobby joins her guild's chat;
    // she has one party preset, so her others are empty (not Finder's);
    // switched back, Finder's lab opens and his lobby joins no guild's chat.
    [Fact]
    public void A6_AccountLinkSignsInAgainAndLinksOrSwitchesThePlayer()
    {
        JsonObject seed = (JsonObject)JsonNode.Parse(StartHost.Seed());
        seed["tables"] = new JsonObject { ["config_extra"] = JsonNode.Parse("{\"accountLink\":true}") };
        seed["players"][1]["hive_vid"] = "1000000007";
        seed["players"][1]["tutorials"] = seed["players"][0]["tutorials"].DeepClone();
        string lab = StartHost.S(160262) + "/" + StartHost.S(160471);
        using StartHost host = new StartHost(seedJson: seed.ToJsonString());
        JObject confirm = null, message = null;
        string question = StartHost.S(190515) + "/" + StartHost.S(15582);
        void Unlink(int second)
        {
            host.Tap(PlayerScenes.Lobby.FindByPath(StartHost.S(161399)));
            (confirm, message) = (DFOverlay.GetInstance().FindChild(StartHost.S(190462)), DFOverlay.GetInstance().FindChild(StartHost.S(190538)));
            host.Tap(PlayerScenes.Lobby.FindByPath(StartHost.S(161370) + "/" + StartHost.S(217413) + "/" + StartHost.S(217980)), 0.5);
            Assert.Equal("Unlink your SNS account and sign out?", Text(confirm, question));
            host.Tap(confirm.FindChild(StartHost.S(190485)));
            Assert.StartsWith("Sign in again now? The account you sign in with is linked to this player", Text(confirm, question));
            host.Tap(confirm.FindChild(StartHost.S(second)));
        }
        string Restart(string shown)
        {
            Assert.True(host.Run(() => StartHost.Shown(message) && Text(message, StartHost.S(190555)) == shown, 10));
            host.Tap(message.FindChild(StartHost.S(16525)));
            Assert.True(host.Run(() => PlayerScenes.Game == null, 10) && host.Run(PlayerHost.InLobby, 30, true));
            return PlayerHost.LobbyLabel(160911, 160934);
        }
        host.Lobby();
        string vid = HiveBinder.instance().hive_vid, uid = HiveBinder.instance().hive_uid;
        Unlink(16373); // cancelled: still signed in, the settings shown; back closes them
        Assert.True(host.Run(() => !StartHost.Shown(confirm), 5) && HiveBinder.instance().is_authenticated() && !StartHost.Shown(message));
        host.Tap(PlayerScenes.Lobby.FindChild(StartHost.S(135928)));
        Assert.True(host.Run(() => !PlayerScenes.Lobby.FindChild(StartHost.S(161370)).IsActiveAndVisible(), 10));
        Unlink(190485);
        Assert.Equal("Finder", Restart("You have been signed out. Tap to sign in again."));
        Assert.Contains("\"hive_vid\":\"" + vid + "\"", Assert.Single(host.Requests("dropUserData")));
        Assert.Contains(host.Requests("DFF_MEMBER_CHECK"), l => l.Contains(vid) && l.Contains("-> 200") && l.Contains("Finder"));
        PlayerPrefs.SetString("hive.device_vid", "1000000007"); // the device signed in to Rival's account meanwhile
        PlayerPrefs.SetString("hive.device_uid", "2000000007");
        Unlink(190485);
        Assert.Equal("Rival", Restart("Your account has changed. Tap to go back to the title."));
        List<SocketIOMessage> sent = GameObject.Find("SocketIOConnection").GetComponent<SocketIOConnection>().Sent;
        Predicate<SocketIOMessage> guildChat = m => m.eventName == "context" && ((string[])m.args[0])[0] == "guild_101";
        Assert.Single(sent.FindAll(guildChat)); // her lobby joins her guild's chat
        Assert.Contains(" -> 200 ", Assert.Single(host.Requests("forcibleUserEscape"), l => l.Contains("1000000007")));
        Assert.Single(host.Requests("dropUserData"));
        host.Tap(PlayerScenes.Lobby.FindByPath(lab));
        message = DFOverlay.GetInstance().FindChild(StartHost.S(190538));
        Assert.True(host.Run(() => StartHost.Shown(message) && Text(message, StartHost.S(190555)) == "The Magic Lab is not open to you yet.", 5));
        host.Tap(message.FindChild(StartHost.S(16525)));
        Assert.Empty(PlayerProgress.GetInstance().GetTrack().GetSlotOrder(1)); // her second preset: none, not Finder's
        PlayerPrefs.SetString("hive.device_vid", vid);
        PlayerPrefs.SetString("hive.device_uid", uid);
        Unlink(190485);
        Assert.Equal("Finder", Restart("Your account has changed. Tap to go back to the title."));
        Assert.Single(sent.FindAll(guildChat)); // Finder has no guild: his lobby joins none
        host.Tap(PlayerScenes.Lobby.FindByPath(lab));
        Assert.True(host.Run(() => PlayerScenes.Lobby.FindChild(StartHost.S(160502)).IsActiveAndVisible(), 5));
    }

    static string Text(JObject parent, string path)
    {
        return ((JDynamicText)parent.FindByPath(path)).GetText();
    }

    // A8: the lobby joins the guild's chat context on the socket; the notice that the server holds comes on connect
    // and shows on the ticker, which hides itself again. A context left (null) goes back to the player's invasion.
    [Fact]
    public void A8_SocketCarriesTheGuildContextAndShowsTickerNotices()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed("guildId", "\"101\"", "invasion", "\"inv_3\"").Replace("Welcome to Dungeon Finder!", "Maintenance at 05:00"));
        host.Lobby();
        SocketIOConnection socket = GameObject.Find("SocketIOConnection").GetComponent<SocketIOConnection>();
        Assert.True(socket.Ready);
        Assert.Contains(socket.Sent, m => m.eventName == "context" && ((string[])m.args[0])[0] == "guild_101");
        DFNoticePanel notice = DFNoticePanel.GetInstance();
        Assert.Equal("Maintenance at 05:00", ((JDynamicText)notice.FindByPath("UINoticePanel/NoticeText")).GetText());
        Assert.True(host.Run(() => !notice.visible_, 10));
        DFNetwork.GetInstance().EmitSocketEventC(null); // as the guild left does
        Assert.Contains(socket.Sent, m => m.eventName == "context" && ((string[])m.args[0])[0] == "inv_3");
    }

    // A9: the lobby plays its music looped at the clip's own volume; the settings' sound button stops it and saves
    // the setting.
    [Fact]
    public void A9_LobbyMusicLoopsAndTheSavedSettingKeepsItSilent()
    {
        using StartHost host = new StartHost(seedJson: StartHost.Seed());
        DFLobbyMaster lobby = host.Lobby();
        AudioSource music = GameObject.Find("Sound_Music_Source").GetComponent<AudioSource>();
        Assert.True(host.Run(() => music.isPlaying, 5));
        Assert.Equal(StartHost.S(103514), music.clip.name);
        Assert.True(music.loop);
        Assert.Equal(1f, music.volume);
        host.Tap(lobby.FindByPath(StartHost.S(161399)));
        host.Tap(lobby.FindChild(StartHost.S(161370)).FindByPath(StartHost.S(217413) + "/" + StartHost.S(217806)));
        Assert.False(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicSetting", 1));
    }
}
