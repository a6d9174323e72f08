// Job tests for the services (A5 game scene, A6 settings, A8 realtime socket, A9 audio, timer, loading bar),
// driven through the project's own classes in scenes built as the game's scenes hold them.
using System;
using System.Collections.Generic;
using System.IO;
using Core;
using UnityEngine;
using Xunit;

public class ServiceJobTests : IDisposable
{
    // a device of its own for each test (PlayerPrefs in a fresh folder)
    readonly string device = Path.Combine(Path.GetTempPath(), "tserv-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

    public ServiceJobTests()
    {
        Application.persistentDataPath = device;
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        Application.persistentDataPath = null;
        if (Directory.Exists(device)) Directory.Delete(device, true);
    }

    static T Child<T>(JObject parent, string path) where T : Component
    {
        return parent.FindByPath(path).GetComponent<T>();
    }

    // The audio player with the sources its Awake looks for.
    static DFAudioPlayer Audio()
    {
        GameObject audio = new GameObject("Audio");
        foreach (string s in new[] { "Sound_Music_Source", "Sound_Effect_Source_0", "Sound_Loop_Source_0" })
            PanelScene.At<AudioSource>(audio, s);
        return audio.AddComponent<DFAudioPlayer>();
    }

    // A sprite collection holding the named sprites, given to the sprites under a panel.
    static void GiveSprites(JObject panel, params string[] names)
    {
        tk2dSpriteCollectionData collection = new GameObject("collection").AddComponent<tk2dSpriteCollectionData>();
        collection.spriteDefinitions = Array.ConvertAll(names, n => new tk2dSpriteDefinition { name = n });
        foreach (tk2dSprite sprite in panel.GetComponentsInChildren<tk2dSprite>()) sprite.Collection = collection;
    }

    static string SpriteName(JObject panel, string child)
    {
        return Child<tk2dSprite>(panel, child).CurrentSprite.name;
    }

    // A scene as the game holds it (TestScene.Build); the scene's Fonts object has given LocaleSettings its
    // font, which every JDynamicText takes when it wakes.
    static void Scene(Action<GameObject> addChildren)
    {
        if (LocaleSettings.ens().font == null) LocaleSettings.ens().font = new Font { name = "NotoFont" };
        TestScene.Build(addChildren);
    }

    // A5: the game scene: DFGame finds its masters, is pressed, loads the data tables that the device keeps
    // (downloaded copies in the persistent folder) into GameConfig and DataManager, syncs the player, reads the
    // packages and hands over to the lobby.
    [Fact]
    public void A5_GameSceneLoadsTheTablesSyncsThePlayerAndHandsOverToTheLobby()
    {
        int partySize = GameConfig.PartySize;
        using StartHost host = new StartHost();
        try
        {
            File.WriteAllText(Application.persistentDataPath + PanelScene.S(131785), "{\"partySize\":4}");
            File.WriteAllText(Application.persistentDataPath + PanelScene.S(132048), "[{\"id\":7,\"key\":\"gems_100\",\"amount\":100}]");
            DFLobbyMaster lobby = host.Lobby();
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("information")));
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("get_my_data")));
            Assert.Equal(4, GameConfig.PartySize);
            Assert.Equal("gems_100", Assert.Single(DataManager.fej().GetShopItems()).GetKey());
            Assert.Same(lobby, PlayerScenes.Game.GetLobbyMaster());
            Assert.False(PlayerScenes.Game.FindChild(PanelScene.S(131564)).visible_);
        }
        finally
        {
            GameConfig.PartySize = partySize;
            DataManager.fej().__nffe679bb831c95b67dc17819("[]");
        }
    }

    // The settings panel with the children its OnInitialize looks up.
    static DFSettingsPanel Settings(GameObject map)
    {
        DFSettingsPanel panel = PanelScene.At<DFSettingsPanel>(map, "Settings");
        foreach (int page in new[] { 161370, 217319, 217499 }) PanelScene.At<JObject>(panel, PanelScene.S(page));
        string content = PanelScene.S(217413) + "/", push = PanelScene.S(217358) + "/";
        foreach (int button in new[] { 217468, 217610, 217635, 217674, 217748, 217806, 217864, 217922, 217951, 217980, 218009, 218038, 218067 })
            PanelScene.At<DFButton2>(panel, content + PanelScene.S(button));
        foreach (int text in new[] { 217556, 217581, 217715, 217773, 217831, 217889 }) PanelScene.At<JDynamicText>(panel, content + PanelScene.S(text));
        PanelScene.At<JDynamicText>(panel, content + PanelScene.S(217610) + "/" + PanelScene.S(9791));
        PanelScene.At<JObject>(panel, content + PanelScene.S(217610) + "/" + PanelScene.S(99716));
        PanelScene.At<DFButton2>(panel, PanelScene.S(217499) + "/" + PanelScene.S(218096));
        foreach (int button in new[] { 218123, 217748, 217806, 113343 }) PanelScene.At<DFButton2>(panel, push + PanelScene.S(button));
        foreach (int text in new[] { 217715, 217773, 217831 }) PanelScene.At<JDynamicText>(panel, push + PanelScene.S(text));
        PanelScene.At<JDynamicText>(panel, PanelScene.S(218148));
        return panel;
    }

    [Fact]
    public void A6_SoundAndLanguageSettingsReachPrefsAudioAndTheServer()
    {
        using StartHost host = new StartHost();
        DFSettingsPanel settings = null;
        Scene(map =>
        {
            new GameObject("Network").AddComponent<DFNetwork>();
            Audio();
            GameObject analytics = new GameObject("ScreenTracker");
            analytics.AddComponent<ScreenTracker>().googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3>();
            PanelScene.Overlay(map);
            settings = Settings(map);
        });
        List<string> languages = LocaleSettings.ens().ene;
        LocaleSettings.ens().ene = new List<string> { "en", "ko" };
        try
        {
            // signed in and logged in, as the title leaves it (the device's userkey, the seed's player)
            HiveBinder.instance();
            C2SModule.DeliverPending();
            DFNetwork.GetInstance().HiveLogin(PlayerPrefs.GetString("userkey"), "", null);
            Assert.True(host.Run(() => host.Requests("get_session").Length > 0 && !DFNetwork.GetInstance().IsBusy(), 5));
            // the lobby's opener: shown, then set up from the prefs
            settings.SetVisible(true);
            settings.OnAssetsLoaded();
            Assert.False(DFAudioPlayer.GetInstance().IsMusicMuted());

            string content = PanelScene.S(217413) + "/";
            PanelScene.Tap(Child<DFButton2>(settings, content + PanelScene.S(217806)));
            Assert.Equal(0, PlayerPrefs.GetInt("MusicSetting", 1));
            Assert.True(DFAudioPlayer.GetInstance().IsMusicMuted());
            Assert.True(host.Run(() => PlayerPrefs.HasKey("postfetchmark_v5"), 5));
            Assert.Contains(" -> 200 ", Assert.Single(host.Requests("information")));

            DFButton2 next = Child<DFButton2>(settings, content + PanelScene.S(217674));
            next.SetPosition(new Vector4(0f, 0f, 300f, 300f));
            PanelScene.Tap(next);
            Assert.Equal("ko", LocaleSettings.ens().eng);
            Assert.Equal("ko", PlayerPrefs.GetString("language", ""));
            // closing the panel tells the server the new language
            settings.HidePanel();
            Assert.True(host.Run(() => host.Requests("hiveAppEvent").Length > 0, 5));
            Assert.Contains("\"userlang\":\"ko\"", host.Requests("hiveAppEvent")[0]);
        }
        finally
        {
            LocaleSettings.ens().ene = languages;
            LocaleSettings.ens().__ne52d9c508c502347344d8c07("en");
        }
    }

    // The callback's arguments, as the socket hands them on.
    sealed class Heard : Boo.Lang.ICallable
    {
        public List<object[]> Calls = new List<object[]>();

        public object Call(object[] args)
        {
            Calls.Add(args);
            return null;
        }
    }

    [Fact]
    public void A8_SocketCarriesChatAndShowsTickerNotices()
    {
        DFNoticePanel notice = null;
        Scene(map =>
        {
            new GameObject("Network").AddComponent<DFNetwork>();
            notice = PanelScene.At<DFNoticePanel>(map, "NoticePanel");
            PanelScene.At<JSlicedSprite>(notice, "UINoticePanel/Line");
            PanelScene.At<JDynamicText>(notice, "UINoticePanel/Line/UINoticeText");
            PanelScene.At<JDynamicText>(notice, "UINoticePanel/NoticeText");
        });
        notice.SetVisible(false);
        Heard chat = new Heard();
        DFNetwork network = DFNetwork.GetInstance();
        network.RequestWithMessage(10, "guild_7", chat);
        network.StartRetryCoroutine(3);
        PlayerLoop.Tick(TestScene.Frame);
        SocketIOConnection socket = GameObject.Find("SocketIOConnection").GetComponent<SocketIOConnection>();
        Assert.True(socket.Ready);
        network.EmitSocketEventE("hello guild");
        Assert.Equal(new[] { "context guild_7", "connect 3", "_conmsg hello guild" },
            socket.Sent.ConvertAll(m => m.eventName + " " + ((string[])m.args[0])[0]).ToArray());

        socket.Dispatch("conmsg", "Ann", "guild_7", "hi all");
        Assert.Equal(new object[] { "connect", "Ann", "guild_7", "hi all" }, Assert.Single(chat.Calls));

        socket.Dispatch("notice", "system", "", "Maintenance at 05:00");
        Assert.Equal("Maintenance at 05:00", Child<JDynamicText>(notice, "UINoticePanel/NoticeText").GetText());
        Assert.True(notice.IsActiveAndVisible());
        TestScene.Run(5f);
        Assert.False(notice.visible_);
    }

    [Fact]
    public void A9_AudioPlayerKeepsTheSavedMuteAndFadesIntoTheQueuedMusic()
    {
        PlayerPrefs.SetInt("MusicSetting", 0);
        PlayerPrefs.SetInt("SoundSetting", 1);
        PlayerPrefs.Save();
        TestScene.Build(map => Audio());
        DFAudioPlayer audio = DFAudioPlayer.GetInstance();
        AudioSource music = GameObject.Find("Sound_Music_Source").GetComponent<AudioSource>();
        AudioSource effects = GameObject.Find("Sound_Effect_Source_0").GetComponent<AudioSource>();
        Assert.True(audio.IsMusicMuted());
        audio.PlayMusic("AUDIO_MainA_music_w");
        Assert.False(music.isPlaying);
        audio.PlaySfx("AUDIO_button_sound_w");
        Assert.Equal("AUDIO_button_sound_w", effects.LastOneShot.name);

        audio.SetMusicMuted(false);
        audio.PlayMusic("AUDIO_MainA_music_w");
        Assert.True(music.isPlaying);
        Assert.True(music.loop);
        Assert.Equal(1f, music.volume);
        audio.QueueMusic("AUDIO_Shop_music_w", 0f, -1f, true, 0.5f);
        TestScene.Run(0.25f);
        Assert.InRange(music.volume, 0.2f, 0.8f);
        TestScene.Run(0.5f);
        Assert.Equal("AUDIO_Shop_music_w", music.clip.name);
        Assert.Equal("AUDIO_Shop_music_w", audio.GetCurrentMusic());
        audio.SetSfxMuted(true);
        audio.PlaySfx("AUDIO_title_sound");
        Assert.Equal("AUDIO_button_sound_w", effects.LastOneShot.name);
    }

    [Fact]
    public void A9_TimerCountsDownAndCallsBackAtZero()
    {
        DFTimer timer = null;
        TestScene.Build(map =>
        {
            timer = TestScene.Add<DFTimer>(map, "Timer");
            foreach (string digit in new[] { "q0", "q1", "q2", "q3", "q4", "q5", "q6", "q7", "point" }) PanelScene.At<JSprite>(timer, digit);
        });
        GiveSprites(timer, "q0", "q1", "q2", "q3", "q4", "q5", "q6", "q7", "q8", "q9", "point");
        Calls done = new Calls();
        timer.StartTimer(12, done);
        Assert.Equal("q1", SpriteName(timer, "q0"));
        Assert.Equal("q2", SpriteName(timer, "q1"));
        TestScene.Run(2.5f);
        Assert.Equal("q0", SpriteName(timer, "q0"));
        Assert.Equal("q9", SpriteName(timer, "q1"));
        Assert.Equal(0, done.Count);
        timer.Pause();
        TestScene.Run(10f);
        Assert.Equal(0, done.Count);
        timer.Resume();
        TestScene.Run(10f);
        Assert.Equal(1, done.Count);
        Assert.Equal("q0", SpriteName(timer, "q1"));
    }

    [Fact]
    public void A9_LoadingBarShowsProgressAndTimeLeftThenCallsBack()
    {
        DFLoadingBar bar = null;
        Scene(map =>
        {
            bar = TestScene.Add<DFLoadingBar>(map, "LoadingBar");
            PanelScene.At<JSlicedSprite>(bar, PanelScene.S(159407));
            PanelScene.At<JSlicedSprite>(bar, PanelScene.S(14414));
            PanelScene.At<JDynamicText>(bar, PanelScene.S(9791));
        });
        Transform front = bar.FindChild(SecondaryResourceLoader.bxs(159407)).transform;
        JDynamicText label = (JDynamicText)bar.FindChild(SecondaryResourceLoader.bxs(9791));
        Calls done = new Calls();
        bar.SetCallback(done);
        bar.SetRange(DateTime.Now.AddSeconds(-30), 95);
        bar.StartRunning();
        PlayerLoop.Tick(TestScene.Frame);
        Assert.InRange(front.localScale.x, 0.3f, 0.33f);
        Assert.Matches("^00:01:0[45]$", label.GetText());
        Assert.Equal(0, done.Count);

        bar.SetRange(DateTime.Now.AddDays(-1), DateTime.Now.AddSeconds(-1));
        PlayerLoop.Tick(TestScene.Frame);
        Assert.Equal(1f, front.localScale.x);
        Assert.Equal("00:00:00", label.GetText());
        Assert.Equal(1, done.Count);
        Assert.False(bar.is_running_);
        PlayerLoop.Tick(TestScene.Frame);
        Assert.Equal(1, done.Count);
    }
}
