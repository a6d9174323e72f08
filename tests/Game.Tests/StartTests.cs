// The start jobs (A1 start, A2 two accounts, A3 title errors, A4 new player, A7 network failure) run as the
// player runs them: the title scene built by the player's PlayerScenes, its frame loop, against the stand-in
// game server on a free 127.0.0.1 port.
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

public class StartTests
{
    // A1: title, data check, sign-in, login, tap to start, the game scene, the lobby showing the seed player.
    [Fact]
    public void A1_StartReachesTheLobby()
    {
        using (StartHost host = new StartHost())
        {
            host.Lobby();
            Assert.Contains(host.Requests("get_session"), l => l.Contains("-> 200"));
            Assert.NotNull(PlayerProgress.mbt().GetSessionUUID()); // the login's session, kept for the analytics hits
            Assert.Equal("Finder", PlayerHost.LobbyLabel(160911, 160934));
            Assert.Equal("3", PlayerHost.LobbyLabel(160968, 160991));
            DFNetwork network = DFNetwork.GetInstance(); // the server settings' ssl switch (off for the stand-in) sends the requests over https
            network.ApplyConfig(new Dictionary<string, object> { { "ssl", true } });
            Assert.Equal("https", network.BuildSignedRequest(new Dictionary<string, object> { { "action", "get_session" } }).uri.Scheme);
            network.ApplyConfig(new Dictionary<string, object> { { "ssl", false } });
        }
    }

    // A2: a device signed in to a Hive account of its own, the game's account Rival's: the SDK offers both (the
    // device's, used, and the game's); the title checks both ("DFF_MEMBER_CHECK"). Ysolde's account has a player: the
    // player takes it and the title switches to it ("forcibleUserEscape"); an account the server doesn't know has
    // none: the player goes on with the game's own account (Rival). Either's team panel opens, its screen tracked with the session.
    [Theory]
    [InlineData("1000000007", "Ysolde", "a1b2c3d4e5f60718293a4b5c")]
    [InlineData("1000000099", "Rival", "b2c3d4e5f60718293a4b5c6d")]
    public void A2_TwoAccountsSwitchToTheChosenOne(string vid, string name, string userkey)
    {
        string seed = StartHost.Seed("nickname", "\"Ysolde\"", "level", "7", "hive_vid", "\"1000000007\"", "hive_uid", "\"2000000007\"");
        using (StartHost host = new StartHost(newDevice: true, seedJson: seed))
        {
            PlayerPrefs.SetString("userkey", "b2c3d4e5f60718293a4b5c6d");
            PlayerPrefs.SetString("hive.device_vid", vid);
            PlayerPrefs.SetString("hive.device_uid", "2" + vid.Substring(1));
            host.Lobby();
            Assert.Contains(host.Requests("DFF_MEMBER_CHECK"), l => l.Contains(vid) && l.Contains(name == "Ysolde" ? "-> 200" : "-> 404"));
            Assert.Equal(name == "Ysolde" ? 1 : 0, host.Requests("forcibleUserEscape").Count(l => l.Contains(vid) && l.Contains("-> 200")));
            Assert.Equal(userkey, PlayerPrefs.GetString("userkey", ""));
            Assert.Equal(name, PlayerHost.LobbyLabel(160911, 160934));
            ScreenTracker.GetInstance().SetSampleRate(1); // every screen tracked, under the session that the switch (or the sign-in) gave
            host.Tap(PlayerScenes.Lobby.FindByPath(StartHost.S(160262) + "/" + StartHost.S(160355)));
            JObject team = PlayerScenes.Lobby.FindByPath(StartHost.S(160388) + "/" + StartHost.S(2090) + "/" + StartHost.S(136250));
            bool shown = host.Run(() => team.IsActiveAndVisible(), 5);
            ScreenTracker.GetInstance().SetSampleRate(100);
            Assert.True(shown && !host.Logged("NullReferenceException"));
        }
    }

    // A3: the server stopped: the title's data check fails, its dialog tells it and its button quits (no update url).
    [Fact]
    public void A3_ServerStoppedShowsTheErrorAndQuits()
    {
        using (StartHost host = new StartHost(startServer: false))
        {
            PlayerScenes.Start();
            JObject dialog = PlayerScenes.Title.FindChild(StartHost.S(190538));
            Assert.True(host.Run(() => StartHost.Shown(dialog)));
            Assert.Equal("The game data could not be checked. Please try again later.", ((JDynamicText)dialog.FindByPath(StartHost.S(190933))).GetText());
            host.Tap(dialog.FindChild(StartHost.S(16525)));
            Assert.True(Application.QuitRequested);
        }
    }

    // A3: the SDK's init or login failure -> dialog -> its button: the init failure's RetryInitialize signs in again,
    // the login failure's LogoutAndHandle signs out, then in.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void A3_InitOrLoginFailureDialogSignsInAgain(bool init)
    {
        using (StartHost host = new StartHost())
        {
            DFTitleScreen title = host.TitleMenu();
            if (init) title.OnInitializeFailed(); else title.OnHiveLoginFailed();
            JObject dialog = title.FindChild(StartHost.S(190538));
            Assert.True(StartHost.Shown(dialog));
            host.Log.Clear();
            host.Tap(dialog.FindChild(StartHost.S(16525)));
            Assert.False(StartHost.Shown(dialog));
            Assert.True(host.Run(() => host.Logged(init ? "Social_Initialize" : "Sns_Logout") && host.Logged("Sns_Login"), 5));
        }
    }

    // A3: the server stops after the account check: the login fails and its dialog tells it; its button signs in
    // again: with the server still down the dialog comes back, with the server back the title shows its menu and the
    // start reaches the lobby.
    [Fact]
    public void A3_LoginFailureDialogSignsInAgain()
    {
        using (StartHost host = new StartHost())
        {
            PlayerScenes.Start();
            Assert.True(host.Run(() => host.Requests("DFF_MEMBER_CHECK").Any()));
            host.StopServer();
            JObject dialog = PlayerScenes.Title.FindChild(StartHost.S(190538));
            for (int i = 0; i < 2; i++)
            {
                Assert.True(host.Run(() => StartHost.Shown(dialog)));
                Assert.StartsWith("Connection refused", ((JDynamicText)dialog.FindByPath(StartHost.S(190933))).GetText());
                if (i == 1) host.StartServer();
                host.Tap(dialog.FindChild(StartHost.S(16525)));
            }
            Assert.True(host.Run(PlayerHost.InLobby, 30, true));
            Assert.Contains(host.Requests("get_session"), l => l.Contains("-> 200"));
        }
    }

    // A3: a forced update (the data check answers the message and an url): the dialog opens the url.
    [Fact]
    public void A3_ForcedUpdateOpensTheUpdateUrl()
    {
        string seed = "{\"serverName\":\"global\",\"requiredVersion\":\"9.9.9\",\"updateUrl\":\"http://127.0.0.1/update\",\"players\":[]}";
        using (StartHost host = new StartHost(newDevice: true, seedJson: seed))
        {
            PlayerScenes.Start();
            JObject dialog = PlayerScenes.Title.FindChild(StartHost.S(190538));
            Assert.True(host.Run(() => StartHost.Shown(dialog)));
            host.Tap(dialog.FindChild(StartHost.S(16525)));
            Assert.Contains("http://127.0.0.1/update", Application.OpenedURLs);
        }
    }

    // A4: a new device: the server does not know the user, the title still starts the game; the game scene shows
    // the new player's registration, whose confirm sends "get_session_ko" (DFNewAssetMaster's ScrollRoutine) and
    // stores the userkey it answers; the player owns no hero yet: the three starters are offered (DFGame's
    // BatchRoutine); the next button turns to the mage (a tap while the carousel turns changes nothing), the previous
    // one back to the knight and on to the archer; confirm and the popup's yes send "req_character_favorite";
    // the player owns the archer, and the game goes on into the lobby, where the world map shows its first chapter (the
    // second's locked NPC tapped, one back closes the map).
    [Fact]
    public void A4_NewPlayerIsRegisteredAndPicksAStarter()
    {
        using (StartHost host = new StartHost(newDevice: true))
        {
            PlayerScenes.Start();
            Assert.True(host.Run(() => DFNetwork.GetInstance() != null && !string.IsNullOrEmpty(DFNetwork.GetInstance().GetPlayerId()) && PlayerHost.ShownNewPlayerButton() != null, 30, true));
            Assert.Contains(host.Requests("get_session"), l => l.Contains(StartHost.S(241268)));
            JObject starters = PlayerScenes.Game.FindChild(StartHost.S(131564));
            string key = PlayerPrefs.GetString("userkey", "");
            Assert.Equal(24, key.Length);
            Assert.Equal(key, DFNetwork.GetInstance().GetPlayerId());
            Assert.Contains(host.Requests("get_session_ko"), l => l.Contains("-> 200") && l.Contains(key));
            JObject status = starters.FindChild(StartHost.S(187378));
            Assert.Equal("Choose your first hero", ((JDynamicText)starters.FindByPath(StartHost.S(2077) + "/" + StartHost.S(9791))).GetText());
            JDynamicText hero = (JDynamicText)status.FindChild(StartHost.S(16207));
            Assert.Equal("Knight", hero.GetText());
            JObject prev = starters.FindChild(StartHost.S(187588)), next = starters.FindChild(StartHost.S(187623));
            host.Tap(next);
            Assert.Equal("Mage", hero.GetText());
            host.Tap(prev); // the carousel still turns: nothing changes
            Assert.Equal("Mage", hero.GetText());
            host.Run(() => false, 1.5);
            host.Tap(prev);
            Assert.Equal("Knight", hero.GetText());
            host.Run(() => false, 1.5);
            host.Tap(prev);
            Assert.Equal("Archer", hero.GetText());
            Assert.Equal("Ranged fighter", ((JDynamicText)status.FindChild(StartHost.S(146753))).GetText());
            host.Tap(PlayerHost.ShownNewPlayerButton());
            JObject popup = DFOverlay.GetInstance().FindChild(StartHost.S(190462));
            Assert.True(StartHost.Shown(popup));
            Assert.Equal("Begin your journey with Archer?", ((JDynamicText)popup.FindByPath(StartHost.S(190515) + "/" + StartHost.S(15582))).GetText());
            host.Tap(popup.FindChild(StartHost.S(190485)));
            Assert.True(host.Run(PlayerHost.InLobby));
            Assert.Contains(host.Requests("req_character_favorite"), l => l.Contains("\"choice\":2") && l.Contains("-> 200"));
            Assert.Equal("Archer", PlayerProgress.mbt().__nf36a1756634f1e6665ec124d().GetName());
            host.Tap(PlayerScenes.Lobby.FindByPath(StartHost.S(160262) + "/" + StartHost.S(160285))); // the world map (B10): the archer leads the first party
            JObject npcs = PlayerScenes.Game.GetWorldMap().FindByPath(StartHost.S(15561) + "/" + StartHost.S(251360));
            Assert.True(host.Run(() => ((JDynamicText)npcs.FindByPath(StartHost.S(251403) + "0/" + StartHost.S(9791))).GetText() == "Chapter 1", 10));
            Assert.False(((DFButton2)npcs.FindChild(StartHost.S(251403) + "1")).button_enabled_); // the second chapter not open yet
            host.Tap(npcs.FindChild(StartHost.S(251403) + "1")); // its tap taken by the map: one back closes it
            host.Tap(PlayerScenes.Lobby.FindChild(StartHost.S(135928)));
            Assert.True(host.Run(() => !PlayerScenes.Game.GetWorldMap().IsVisible(), 5));
            Assert.Empty(host.Requests("event_reward"));
        }
    }

    // A4: a device keeps a userkey that the server doesn't know: the login's unknown-user answer forgets it and the
    // game registers the device as a new player.
    [Fact]
    public void A4_StaleUserkeyRegistersAsNewPlayer()
    {
        using (StartHost host = new StartHost(newDevice: true))
        {
            PlayerPrefs.SetString("userkey", "0123456789abcdef01234567");
            PlayerPrefs.Save();
            host.Lobby();
            Assert.NotEqual("0123456789abcdef01234567", PlayerPrefs.GetString("userkey", ""));
            Assert.Contains(host.Requests("get_session_ko"), l => l.Contains("-> 200") && l.Contains(PlayerPrefs.GetString("userkey", "")));
        }
    }

    // A7: the network fails as the game scene syncs the player: the overlay asks; "yes" retries the sync (the
    // game scene waits on it) and the game goes on into the lobby; "no" goes back to the title.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void A7_NetworkFailureAsksAndRetriesOrGoesBackToTheTitle(bool retry)
    {
        using (StartHost host = new StartHost())
        {
            host.TitleMenu();
            host.StopServer();
            JObject confirm = null;
            Assert.True(host.Run(() => DFOverlay.GetInstance() != null && StartHost.Shown(confirm = DFOverlay.GetInstance().FindChild(StartHost.S(190462))), 10, true));
            host.StartServer();
            host.Tap(confirm.FindChild(StartHost.S(retry ? 190485 : 16373)));
            if (retry) Assert.True(host.Run(PlayerHost.InLobby, 10));
            else Assert.True(host.Run(() => PlayerScenes.Title != null && PlayerHost.ShownStartButton() != null, 10));
            Assert.Equal(retry ? 1 : 0, host.Requests("information").Count(l => l.Contains("-> 200")));
        }
    }

    // A7: the network fails as the title switches to the account chosen (A2's "forcibleUserEscape", a forced reset):
    // the overlay tells it and its button goes back to the title (its menu shown again, the server back).
    [Fact]
    public void A7_NetworkFailureOnTheAccountSwitchGoesBackToTheTitle()
    {
        using (StartHost host = new StartHost(newDevice: true, seedJson: StartHost.Seed("hive_vid", "\"1000000007\"", "hive_uid", "\"2000000007\"")))
        {
            PlayerPrefs.SetString("hive.device_vid", "1000000007");
            PlayerPrefs.SetString("hive.device_uid", "2000000007");
            PlayerScenes.Start();
            DFTitleScreen title = PlayerScenes.Title;
            Assert.True(host.Run(() => host.Requests("DFF_MEMBER_CHECK").Any(), 15, true));
            host.StopServer();
            JObject message = DFOverlay.GetInstance().FindChild(StartHost.S(190538));
            Assert.True(host.Run(() => StartHost.Shown(message), 10));
            host.StartServer();
            host.Tap(message.FindChild(StartHost.S(16525)));
            Assert.True(host.Run(() => PlayerScenes.Title != title && PlayerHost.ShownStartButton() != null, 15));
        }
    }
}
