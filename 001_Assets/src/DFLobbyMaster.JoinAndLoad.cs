/*
 * Runs the lobby screen's join, build and loading sequences as coroutines and keeps the lobby
 * header widgets in step with player progress. Each public entry point wraps a nested generator
 * whose enumerator spreads its steps over frames, resuming by its _state value and waiting on
 * other coroutines started through StartCoroutine_Auto. Most sequences call ApplyPanelVisibility
 * first and then RefreshLobby, so panels and the energy, claim and badge widgets are set before
 * later steps run. RebuildEntryList fills PlayerList and pendingMessages, and the sprite-loading,
 * board and empty-state enumerators later read PlayerList. Visibility flags, layout positions and
 * comparison results come from EmbeddedResourceLoader, and texts and paths come from
 * SecondaryResourceLoader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CompilerGenerated;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;

public partial class DFLobbyMaster : JObject
{
    /// <summary>
    /// Only builds the enumerator; nothing runs until the caller iterates it, for example through
    /// StartCoroutine. The step order is in JoinEnumerator.MoveNext.
    /// </summary>
    public virtual System.Collections.IEnumerator Join(string target, bool flag, Core.TutorialStep step, Core.SessionRecord session, bool immediate) { return new DFLobbyMaster.JoinRoutine(target, flag, step, session, immediate, this).GetEnumerator(); }
    /// <summary>
    /// Sets currentLobbyName and refreshes the lobby, then one frame later passes the track and a
    /// list holding the channel (empty when the channel is null) to ReceiveRequestWithList.
    /// </summary>
    public virtual System.Collections.IEnumerator JoinChannel(Core.TutorialTrack track, string channel) { return new DFLobbyMaster.ChannelJoinGenerator(track, channel, this).GetEnumerator(); }
    /// <summary>
    /// Full lobby setup: panels and chat hookup, music, entry list, header refresh, layout, sprite
    /// animations, then character layout.
    /// </summary>
    public virtual System.Collections.IEnumerator BuildLobby() { return new DFLobbyMaster.BuildRoutine(this).GetEnumerator(); }
    /// <summary>
    /// Does all its work before returning, then hands back an empty enumerator so callers can start
    /// and yield it like the other routines.
    /// </summary>
    public virtual System.Collections.IEnumerator StartBackgroundMusic()
    {
        // Track name, an int, a float and a flag all come from resources; the flag is true when
        // its loaded int is nonzero.
        DFAudioPlayer.GetInstance().PlayMusic(Core.SecondaryResourceLoader.GetString(103514), Core.EmbeddedResourceLoader.GetInt(126919), Core.EmbeddedResourceLoader.GetFloat(126923), Core.EmbeddedResourceLoader.GetInt(126927) != 0);
        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }
    /// <summary>
    /// Wraps the three-argument overload between showing and hiding the loading overlay, passing
    /// new empty lists.
    /// </summary>
    public virtual System.Collections.IEnumerator StartLoading(string name) { return new DFLobbyMaster.LoadStartRoutine(name, this).GetEnumerator(); }
    /// <summary>
    /// Records name as currentLobbyName, waits for LoadSpriteCollections with its flag set to true,
    /// then refreshes the header and layout.
    /// </summary>
    public virtual System.Collections.IEnumerator StartLoading(string name, System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations) { return new DFLobbyMaster.AnimationLoadGenerator(name, collections, animations, this).GetEnumerator(); }
    /// <summary>
    /// Each widget is visible when its loaded integer is nonzero, so the starting visibility of
    /// every panel is set by resource values, not here. Join, JoinChannel and BuildLobby call this
    /// before anything else.
    /// </summary>
    private void ApplyPanelVisibility()
    {
        dungeonPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126707) != 0);
        specialBattlePanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126711) != 0);
        storePanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126715) != 0);
        magiclabPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126719) != 0);
        soulDetailPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126723) != 0);
        statusPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126727) != 0);
        fusionPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126731) != 0);
        partyHpMeter.SetVisible(Core.EmbeddedResourceLoader.GetInt(126735) != 0);
        RootObject.SetVisible(Core.EmbeddedResourceLoader.GetInt(126739) != 0);
        BackgroundSprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(126743) != 0);
        questPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126747) != 0);
        previewPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126751) != 0);
        quickQuestBar.SetVisible(Core.EmbeddedResourceLoader.GetInt(126755) != 0);
        roulette.SetVisible(Core.EmbeddedResourceLoader.GetInt(126759) != 0);
        friendsPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126763) != 0);
        teamHeroesPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126767) != 0);
        miniPartyPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126771) != 0);
        partySelectionPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126775) != 0);
        accountStatsPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126779) != 0);
        eventMap.SetVisible(Core.EmbeddedResourceLoader.GetInt(126783) != 0);
        skillTreePanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126787) != 0);
        pvpPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126791) != 0);
        rewardTierPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126795) != 0);
        leaderboardPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126799) != 0);
        vipPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126803) != 0);
        packagesPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126807) != 0);
        guildPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126811) != 0);
        footerRoot.SetVisible(Core.EmbeddedResourceLoader.GetInt(126815) != 0);
        guildBattlePanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126819) != 0);
        championRoadPanel.SetVisible(Core.EmbeddedResourceLoader.GetInt(126823) != 0);
        // The chat panel is a separate singleton. The Unity object test skips it when it is
        // missing or destroyed, so the other panels are still set.
        if (DFChattingPanel.GetInstance()) DFChattingPanel.GetInstance().SetVisible(Core.EmbeddedResourceLoader.GetInt(126827) != 0);
    }
    /// <summary>
    /// The flag decides whether the first queued deferred callback is invoked after preloading; see
    /// LoadSpritesEnumerator.
    /// </summary>
    private System.Collections.IEnumerator LoadSpriteCollections(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations, bool flag) { return new DFLobbyMaster.LoadSpritesRoutine(collections, animations, flag, this).GetEnumerator(); }
    /// <summary>
    /// Replaces PlayerList with the server's steps. For each sound id not yet in pendingMessages,
    /// it registers the id with SpriteCache, preloads the clip and appends it to audioClips.
    /// pendingMessages is only created when null, so it persists across rebuilds and an id handled
    /// in an earlier rebuild is not preloaded or added again.
    /// </summary>
    private void RebuildEntryList()
    {
        // With no connection the method returns before touching PlayerList, which may still be
        // null; BuildEnumerator makes it an empty list before laying out characters.
        if (ServerConnection == null) return;
        // Prepare is called with a loaded argument before the steps are read.
        ServerConnection.Prepare(Core.EmbeddedResourceLoader.GetInt(126831));
        if (pendingMessages == null) pendingMessages = new System.Collections.Generic.List<string>();
        PlayerList = new System.Collections.Generic.List<Core.TutorialStep>();
        Core.TutorialStep[] steps = ServerConnection.GetSteps();
        // Both the start index and the stride are loaded values, so which steps are visited
        // depends on them.
        for (int i = Core.EmbeddedResourceLoader.GetInt(126835); i < steps.Length; i += Core.EmbeddedResourceLoader.GetInt(126839))
        {
            string soundId = steps[i].GetSoundId();
            PlayerList.Add(steps[i]);
            // A duplicate sound id still gets its step added to PlayerList; only the sound work is
            // skipped.
            if (pendingMessages.Contains(soundId))
            {
                continue;
            }
            pendingMessages.Add(soundId);
            Core.SpriteCache.GetInstance().AddKey(soundId);
            // The path is the loaded prefix plus the sound's file name. The same path is built
            // again for GetClip, so the clip is fetched only after it has been preloaded.
            Core.SpriteCache.GetInstance().Preload(Core.SecondaryResourceLoader.GetString(10688) + Core.DataManager.GetInstance().GetSoundData(soundId).GetFileName());
            audioClips.Add(Core.SpriteCache.GetInstance().GetClip(Core.SecondaryResourceLoader.GetString(10688) + Core.DataManager.GetInstance().GetSoundData(soundId).GetFileName()));
        }
    }
    /// <summary>
    /// Ordering function for TutorialStep entries; every result is a loaded constant. In the scene
    /// matching the first loaded name, entries are split by state zero versus nonzero and then by
    /// one further loaded state value. In the second scene only the zero split applies. All other
    /// cases fall through to team slot, then level, then order.
    /// </summary>
    private int CompareEntries(Core.TutorialStep first, Core.TutorialStep second)
    {
        if (currentScene == Core.SecondaryResourceLoader.GetString(8022))
        {
            if (first.GetState() == 0 && second.GetState() != 0)
            {
                return Core.EmbeddedResourceLoader.GetInt(126843);
            }
            // The nested ifs act as a single and-condition, the mirror of the check above.
            if (first.GetState() != 0) if (second.GetState() == 0)
                {
                    return Core.EmbeddedResourceLoader.GetInt(126847);
                }
            // These two checks mirror each other: an entry in the loaded state is separated from
            // one that is not, whichever side it is on. They only run when neither zero-state
            // check has already returned.
            if (first.GetState() == Core.EmbeddedResourceLoader.GetInt(126851)) if (second.GetState() != Core.EmbeddedResourceLoader.GetInt(126855))
                {
                    return Core.EmbeddedResourceLoader.GetInt(126859);
                }
            if (first.GetState() != Core.EmbeddedResourceLoader.GetInt(126863) && second.GetState() == Core.EmbeddedResourceLoader.GetInt(126867))
            {
                return Core.EmbeddedResourceLoader.GetInt(126871);
            }
        }
        else if (currentScene == Core.SecondaryResourceLoader.GetString(6658))
        {
            if (first.GetState() == 0 && second.GetState() != 0)
            {
                return Core.EmbeddedResourceLoader.GetInt(126875);
            }
            if (first.GetState() != 0) if (second.GetState() == 0)
                {
                    return Core.EmbeddedResourceLoader.GetInt(126879);
                }
        }
        // Team position of each entry, as reported by IndexOf on the player's team.
        int firstIndex = Core.PlayerProgress.GetInstance().GetTeam().IndexOf(first);
        int secondIndex = Core.PlayerProgress.GetInstance().GetTeam().IndexOf(second);
        // At or beyond the loaded threshold, the index is mirrored as SlotCount minus the index.
        // For example, with a SlotCount of 5, index 4 becomes 1, so later slots count back from
        // the end before the comparison.
        if (firstIndex >= Core.EmbeddedResourceLoader.GetInt(126883)) firstIndex = Core.GameConfig.SlotCount - firstIndex;
        if (secondIndex >= Core.EmbeddedResourceLoader.GetInt(126887)) secondIndex = Core.GameConfig.SlotCount - secondIndex;
        // Ties on slot fall to level and then to order, each direction returning its own loaded
        // constant.
        if (firstIndex > secondIndex) return Core.EmbeddedResourceLoader.GetInt(126891);
        else if (firstIndex < secondIndex) return Core.EmbeddedResourceLoader.GetInt(126895);
        else if (first.GetLevel() > second.GetLevel()) return Core.EmbeddedResourceLoader.GetInt(126899);
        else if (first.GetLevel() < second.GetLevel()) return Core.EmbeddedResourceLoader.GetInt(126903);
        else return first.GetOrder() <= second.GetOrder() ? first.GetOrder() >= second.GetOrder() ? Core.EmbeddedResourceLoader.GetInt(126915) : Core.EmbeddedResourceLoader.GetInt(126911) : Core.EmbeddedResourceLoader.GetInt(126907);
    }
    /// <summary>
    /// Waits until the overlay has no steps showing, then applies the response and shows any
    /// resulting steps.
    /// </summary>
    private System.Collections.IEnumerator ProcessResponse(System.Collections.Generic.Dictionary<string, object> response) { return new DFLobbyMaster.DictionaryGenerator(response, this).GetEnumerator(); }
    /// <summary>
    /// Resets the scroll area and, one frame later, shows the bottom bar only when there are no
    /// entries.
    /// </summary>
    private System.Collections.IEnumerator ShowEmptyState() { return new DFLobbyMaster.ShowEmptyRoutine(this).GetEnumerator(); }
    /// <summary>
    /// Redraws the header from PlayerProgress: name, level, energy text with its refill countdown,
    /// the notification badge, the daily-claim button and its timer, and the packages badge. The
    /// routines call it after state changes, and OnTimerTick calls it when a countdown finishes.
    /// </summary>
    public virtual void RefreshLobby()
    {
        Core.PlayerProgress progress;
        int maxEnergy, energy;
        // Holds the claim timer so the callback object built below can reach it.
        DFLobbyMaster.RefreshState state = new DFLobbyMaster.RefreshState();
        progress = Core.PlayerProgress.GetInstance();
        firstButtonLabel.SetText(progress.GetName().ToString());
        levelText.SetText(progress.GetLevel().ToString());
        maxEnergy = Core.PlayerProgress.GetInstance().GetMaxEnergy();
        energy = progress.GetEnergy();
        // Text is energy, a loaded separator, then the maximum; energy 7 with a maximum of 10
        // gives "7", the separator, "10".
        progressText.SetText(energy + Core.SecondaryResourceLoader.GetString(930) + maxEnergy);
        // Full energy needs no refill countdown, so only the text is repositioned. Otherwise the
        // countdown targets the next refill time and both widgets move to the loaded positions.
        if (energy >= maxEnergy)
        {
            countdownTimer.SetVisible(Core.EmbeddedResourceLoader.GetInt(126931) != 0);
            progressText.SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetFloat(126935), Core.EmbeddedResourceLoader.GetFloat(126939), Core.EmbeddedResourceLoader.GetInt(126943), Core.EmbeddedResourceLoader.GetInt(126947)));
        }
        else
        {
            countdownTimer.SetVisible(Core.EmbeddedResourceLoader.GetInt(126951) != 0);
            countdownTimer.SetEndTime(progress.GetNextRefillTime());
            progressText.SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetFloat(126955), Core.EmbeddedResourceLoader.GetFloat(126959), Core.EmbeddedResourceLoader.GetInt(126963), Core.EmbeddedResourceLoader.GetFloat(126967)));
            countdownTimer.SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetFloat(126971), Core.EmbeddedResourceLoader.GetFloat(126975), Core.EmbeddedResourceLoader.GetInt(126979), Core.EmbeddedResourceLoader.GetInt(126983)));
        }
        // The notification badge under the cancel button follows HasNotification directly.
        cancelButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible(progress.HasNotification());
        // With a daily reward, the claim button shows either a ready state or a countdown to the
        // next claim. Without one, the three children are set from their own loaded flags.
        if (Core.PlayerProgress.GetInstance().HasDailyReward())
        {
            // The timer is found by path under the claim button and cast; the cast throws if that
            // child is not a JTimer.
            state.Timer = (JTimer)claimButton.FindByPath(Core.SecondaryResourceLoader.GetString(162286));
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(95407)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126987) != 0);
            // Compared against local DateTime.Now, so the reward counts as ready once the next
            // claim time has passed on the device clock.
            if (Core.PlayerProgress.GetInstance().GetNextClaimTime() <= System.DateTime.Now)
            {
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(161297)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126991) != 0);
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126995) != 0);
                state.Timer.Reset();
                // When the reward is ready, the timer is reset and given a string code, so it
                // shows text instead of counting down.
                state.Timer.SetStringCode(Core.SecondaryResourceLoader.GetString(162309));
            }
            else
            {
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(161297)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126999) != 0);
                // The badge is shown when isFirstLoad, taken as 1 or 0, equals the loaded value.
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible((isFirstLoad ? 1 : 0) == Core.EmbeddedResourceLoader.GetInt(127003));
                state.Timer.Reset();
                state.Timer.SetStringCode(string.Empty);
                // The countdown ends a loaded number of seconds after the claim time.
                state.Timer.SetEndTime(Core.PlayerProgress.GetInstance().GetNextClaimTime().AddSeconds(Core.EmbeddedResourceLoader.GetInt(127007)));
                // The callback object is built from the same state that holds this timer, together
                // with the lobby instance.
                state.Timer.SetCallback(new CompilerGenerated.TimerCallback(new DFLobbyMaster.TimerCallback(state, this).OnTimerTick));
            }
        }
        else
        {
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(161297)).SetVisible(Core.EmbeddedResourceLoader.GetInt(127011) != 0);
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible((isFirstLoad ? 1 : 0) == Core.EmbeddedResourceLoader.GetInt(127015));
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(95407)).SetVisible(Core.EmbeddedResourceLoader.GetInt(127019) != 0);
        }
        // The packages badge shows for new packages or a package offer; the offer is only queried
        // when there are no new packages.
        JObject badge = packagesButton.FindChild(Core.SecondaryResourceLoader.GetString(150203));
        bool showBadge = Core.PlayerProgress.GetInstance().HasNewPackages();
        if (!showBadge)
        {
            showBadge = Core.PlayerProgress.GetInstance().HasPackageOffer();
        }
        badge.SetVisible(showBadge);
    }
    /// <summary>
    /// Ignores elapsed and refreshes the header only once the timer reports finished.
    /// </summary>
    private void OnTimerTick(float elapsed, bool finished) { if (finished) RefreshLobby(); }
    /// <summary>
    /// Gives each board character the sprite of the PlayerList entry at the same index, one
    /// character per frame.
    /// </summary>
    private System.Collections.IEnumerator PlayEntries() { return new DFLobbyMaster.EmptyGenerator(this).GetEnumerator(); }
    /// <summary>
    /// Only the colour's alpha is used; the background fades to it over 0.3 seconds.
    /// </summary>
    private System.Collections.IEnumerator FadeTo(UnityEngine.Color color) { return new DFLobbyMaster.ColorGenerator(color, this).GetEnumerator(); }
    /// <summary>
    /// Scrolls the list from 1 down to 0 over about half a second.
    /// </summary>
    private System.Collections.IEnumerator ScrollList() { return new DFLobbyMaster.CounterGenerator(this).GetEnumerator(); }

    /// <summary>
    /// Stores the Join arguments. Each GetEnumerator call creates a new JoinEnumerator from these
    /// fields, so every run starts from the beginning.
    /// </summary>
    [Serializable]
    internal sealed class JoinRoutine : Boo.Lang.GenericGenerator<object>
    {
        internal string target;
        internal bool flag;
        internal TutorialStep step;
        internal SessionRecord session;
        internal bool immediate;
        internal DFLobbyMaster self_;

        public JoinRoutine(string target, bool flag, TutorialStep step, SessionRecord session, bool immediate, DFLobbyMaster self_)
        {
            this.target = target;
            this.flag = flag;
            this.step = step;
            this.session = session;
            this.immediate = immediate;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new JoinEnumerator(target, flag, step, session, immediate, self_);
        }

        [Serializable]
        internal sealed class JoinEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal string target;
            internal bool flag;
            internal TutorialStep step;
            internal SessionRecord session;
            internal bool immediate;
            internal DFLobbyMaster self_;

            public JoinEnumerator(string target, bool flag, TutorialStep step, SessionRecord session, bool immediate, DFLobbyMaster self_)
            {
                this.target = target;
                this.flag = flag;
                this.step = step;
                this.session = session;
                this.immediate = immediate;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                // 1 means finished, and 2 and 3 resume after the matching yield; any other state
                // runs from the top.
                switch (_state)
                {
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                // Panels and the header are set before the lead character, so the first visible
                // frame is already consistent.
                self_.ApplyPanelVisibility();
                self_.RefreshLobby();
                if (step != null) self_.SetLeadCharacter(step.GetSpriteName());
                // When not immediate, the routine waits one frame before the secondary panels and
                // layout; immediate skips that wait.
                if (!immediate) return Yield(2, null);
            resume2:
                self_.ShowSecondaryPanels();
                self_.RefreshLayout(immediate);
                // A session starts the request routine, and flag connects to target; either step
                // can be skipped on its own.
                if (session != null) self_.StartRequestRoutine(session);
                if (flag) self_.ConnectLobby(target);
                // Yields the Coroutine for StopRoutine, so this routine resumes only after
                // StopRoutine completes.
                return Yield(3, self_.StartCoroutine_Auto(self_.StopRoutine()));
            // Resumed after StopRoutine; marks the routine finished.
            resume3:
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the JoinChannel arguments; every enumeration gets its own ChannelJoinEnumerator.
    /// </summary>
    [Serializable]
    internal sealed class ChannelJoinGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal TutorialTrack track;
        internal string channel;
        internal DFLobbyMaster self_;

        public ChannelJoinGenerator(TutorialTrack track, string channel, DFLobbyMaster self_)
        {
            this.track = track;
            this.channel = channel;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ChannelJoinEnumerator(track, channel, self_);
        }

        [Serializable]
        internal sealed class ChannelJoinEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal TutorialTrack track;
            internal string channel;
            internal DFLobbyMaster self_;

            public ChannelJoinEnumerator(TutorialTrack track, string channel, DFLobbyMaster self_)
            {
                this.track = track;
                this.channel = channel;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                self_.ApplyPanelVisibility();
                // currentLobbyName is set before RefreshLobby, so the refresh and the later
                // request run with the new name.
                self_.currentLobbyName = channel;
                self_.RefreshLobby();
                // One frame passes between the header refresh and the request.
                return Yield(2, null);
            resume2:
                List<string> channels = new List<string>();
                // A null channel gives an empty list, not a list holding null.
                if (channel != null) channels.Add(channel);
                self_.ReceiveRequestWithList(track, channels);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the lobby for BuildLobby; its enumerator runs the three-stage build.
    /// </summary>
    [Serializable]
    internal sealed class BuildRoutine : Boo.Lang.GenericGenerator<object>
    {
        internal DFLobbyMaster self_;

        public BuildRoutine(DFLobbyMaster self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new BuildEnumerator(self_);
        }

        [Serializable]
        internal sealed class BuildEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal DFLobbyMaster self_;

            public BuildEnumerator(DFLobbyMaster self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                self_.ApplyPanelVisibility();
                // Chat is hooked up only when both singletons exist. Request 10 is sent with the
                // guild channel, and the chat panel's HandlePacket receives the reply.
                if (DFChattingPanel.GetInstance() && DFNetwork.GetInstance())
                {
                    DFChattingPanel.GetInstance().SetLobbyMaster(self_);
                    DFNetwork.GetInstance().RequestWithMessage(10, Core.PlayerProgress.GetInstance().GetGuildChannel(), new CompilerGenerated.PacketCallback(DFChattingPanel.GetInstance().HandlePacket));
                }
                // Waits on StartBackgroundMusic, which has already done its work when started.
                return Yield(2, self_.StartCoroutine_Auto(self_.StartBackgroundMusic()));
            resume2:
                self_.RebuildEntryList();
                self_.RefreshLobby();
                self_.RefreshLayout(false);
                // Board animation and character layout wait until the LoadSpriteAnimations
                // coroutine completes.
                return Yield(3, self_.StartCoroutine_Auto(self_.LoadSpriteAnimations()));
            resume3:
                self_.AnimateBoardThenShowQuest();
                // RebuildEntryList can leave PlayerList null when there is no connection; an empty
                // list makes sure LayoutCharacters never gets null.
                if (self_.PlayerList == null) self_.PlayerList = new List<Core.TutorialStep>();
                self_.LayoutCharacters(false, false, false, false);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the name for the one-argument StartLoading.
    /// </summary>
    [Serializable]
    internal sealed class LoadStartRoutine : Boo.Lang.GenericGenerator<object>
    {
        internal string name;
        internal DFLobbyMaster self_;

        public LoadStartRoutine(string name, DFLobbyMaster self_)
        {
            this.name = name;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new LoadStartEnumerator(name, self_);
        }

        [Serializable]
        internal sealed class LoadStartEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal string name;
            internal DFLobbyMaster self_;

            public LoadStartEnumerator(string name, DFLobbyMaster self_)
            {
                this.name = name;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // The overlay stays up while the inner load runs; HideLoading is reached only if
                // that coroutine completes.
                DFOverlay.GetInstance().ShowLoading();
                return Yield(2, self_.StartCoroutine_Auto(self_.StartLoading(name, new List<tk2dSpriteCollectionData>(), new List<tk2dSpriteAnimation>())));
            resume2:
                DFOverlay.GetInstance().HideLoading();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the name and lists for the three-argument StartLoading; the lists are passed on to
    /// the deferred callback.
    /// </summary>
    [Serializable]
    internal sealed class AnimationLoadGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal string name;
        internal List<tk2dSpriteCollectionData> collections;
        internal List<tk2dSpriteAnimation> animations;
        internal DFLobbyMaster self_;

        public AnimationLoadGenerator(string name, List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations, DFLobbyMaster self_)
        {
            this.name = name;
            this.collections = collections;
            this.animations = animations;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new AnimationLoadEnumerator(name, collections, animations, self_);
        }

        [Serializable]
        internal sealed class AnimationLoadEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal string name;
            internal List<tk2dSpriteCollectionData> collections;
            internal List<tk2dSpriteAnimation> animations;
            internal DFLobbyMaster self_;

            public AnimationLoadEnumerator(string name, List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations, DFLobbyMaster self_)
            {
                this.name = name;
                this.collections = collections;
                this.animations = animations;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                self_.currentLobbyName = name;
                // Passes true so that LoadSpritesEnumerator invokes the first deferred callback
                // once preloading is done.
                return Yield(2, self_.StartCoroutine_Auto(self_.LoadSpriteCollections(collections, animations, true)));
            resume2:
                self_.RefreshLobby();
                self_.RefreshLayout(false);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the arguments for LoadSpriteCollections.
    /// </summary>
    [Serializable]
    internal sealed class LoadSpritesRoutine : Boo.Lang.GenericGenerator<object>
    {
        internal List<tk2dSpriteCollectionData> collections;
        internal List<tk2dSpriteAnimation> animations;
        internal bool flag;
        internal DFLobbyMaster self_;

        public LoadSpritesRoutine(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations, bool flag, DFLobbyMaster self_)
        {
            this.collections = collections;
            this.animations = animations;
            this.flag = flag;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new LoadSpritesEnumerator(collections, animations, flag, self_);
        }

        [Serializable]
        internal sealed class LoadSpritesEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal List<tk2dSpriteCollectionData> collections;
            internal List<tk2dSpriteAnimation> animations;
            internal bool flag;
            internal DFLobbyMaster self_;
            /// <summary>
            /// Position in PlayerList, kept across frames so each resume continues where the last
            /// one stopped.
            /// </summary>
            internal int index;

            public LoadSpritesEnumerator(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations, bool flag, DFLobbyMaster self_)
            {
                this.collections = collections;
                this.animations = animations;
                this.flag = flag;
                this.self_ = self_;
            }

            /// <summary>
            /// Preloads one entry sprite per frame. With 3 entries, three calls yield, and the
            /// fourth runs the callback step and finishes. PlayerList is read again on every
            /// resume, so a replaced list is used from the current index on.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                index = 0;
            resume2:
                if (self_.PlayerList != null && index < self_.PlayerList.Count)
                {
                    SpriteCache.GetInstance().Preload(self_.PlayerList[index].GetSpriteName());
                    index += 1;
                    return Yield(2, null);
                }
                // Runs only when flag is set and the queue's head is non-null. Peek leaves the
                // callback queued, and it receives the two lists as its arguments.
                if (flag && self_.deferredCallbacks != null && self_.deferredCallbacks.Count > 0 && self_.deferredCallbacks.Peek() != null)
                {
                    object[] args = new object[2];
                    args[0] = collections;
                    args[1] = animations;
                    self_.deferredCallbacks.Peek().Call(args);
                }
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Sets the idle animation on each board character that is active and visible. Each index,
    /// skipped or not, takes one frame.
    /// </summary>
    [Serializable]
    internal sealed class SpriteAnimationGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal DFLobbyMaster self_;

        public SpriteAnimationGenerator(DFLobbyMaster self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new SpriteAnimationEnumerator(self_);
        }

        [Serializable]
        internal sealed class SpriteAnimationEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal DFLobbyMaster self_;
            internal int index;

            public SpriteAnimationEnumerator(DFLobbyMaster self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                index = 0;
            resume2:
                if (index < self_.BoardCharacters.Length)
                {
                    if (self_.BoardCharacters[index].IsActiveAndVisible()) self_.BoardCharacters[index].SetIdleAnimation();
                    index += 1;
                    return Yield(2, null);
                }
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores a response for ProcessResponse.
    /// </summary>
    [Serializable]
    internal sealed class DictionaryGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal Dictionary<string, object> response;
        internal DFLobbyMaster self_;

        public DictionaryGenerator(Dictionary<string, object> response, DFLobbyMaster self_)
        {
            this.response = response;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new DictionaryEnumerator(response, self_);
        }

        [Serializable]
        internal sealed class DictionaryEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal Dictionary<string, object> response;
            internal DFLobbyMaster self_;

            public DictionaryEnumerator(Dictionary<string, object> response, DFLobbyMaster self_)
            {
                this.response = response;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
            // There is no setup step, so the first call goes straight to this check. It polls
            // every frame until the overlay has no steps, so the response is applied only once the
            // overlay is clear.
            resume2:
                if (DFOverlay.GetInstance().HasSteps()) return Yield(2, null);
                // The response is applied before the header refresh, so the refresh shows the new
                // progress. Returned steps are shown only when there is at least one.
                List<TutorialStep> steps = PlayerProgress.GetInstance().ApplyResponse(response);
                self_.RefreshLobby();
                if (steps != null && steps.Count > 0) self_.ShowSteps(steps.ToArray());
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the lobby for ShowEmptyState.
    /// </summary>
    [Serializable]
    internal sealed class ShowEmptyRoutine : Boo.Lang.GenericGenerator<object>
    {
        internal DFLobbyMaster self_;

        public ShowEmptyRoutine(DFLobbyMaster self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ShowEmptyEnumerator(self_);
        }

        [Serializable]
        internal sealed class ShowEmptyEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal DFLobbyMaster self_;

            public ShowEmptyEnumerator(DFLobbyMaster self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // The scroll resets first; the bar check waits a frame and then looks at
                // PlayerList, treating null the same as empty.
                self_.scrollArea.SetScrollValue(0f);
                return Yield(2, null);
            resume2:
                self_.bottomBar.SetVisible(self_.PlayerList == null || self_.PlayerList.Count == 0);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the lobby for PlayEntries.
    /// </summary>
    [Serializable]
    internal sealed class EmptyGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal DFLobbyMaster self_;

        public EmptyGenerator(DFLobbyMaster self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new EmptyEnumerator(self_);
        }

        [Serializable]
        internal sealed class EmptyEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal DFLobbyMaster self_;
            internal int index;

            public EmptyEnumerator(DFLobbyMaster self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                index = 0;
            resume2:
                if (self_.PlayerList != null && index < self_.PlayerList.Count && index < self_.BoardCharacters.Length)
                {
                    self_.BoardCharacters[index].LoadCharacterSprite(self_.PlayerList[index].GetSpriteName());
                    self_.BoardCharacters[index].SetIdleAnimation();
                    index += 1;
                    return Yield(2, null);
                }
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the target colour for FadeTo.
    /// </summary>
    [Serializable]
    internal sealed class ColorGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal Color color;
        internal DFLobbyMaster self_;

        public ColorGenerator(Color color, DFLobbyMaster self_)
        {
            this.color = color;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ColorEnumerator(color, self_);
        }

        [Serializable]
        internal sealed class ColorEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal Color color;
            internal DFLobbyMaster self_;

            public ColorEnumerator(Color color, DFLobbyMaster self_)
            {
                this.color = color;
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                self_.BackgroundSprite.ClearEffects();
                // Clears running effects so tweens don't stack, then tweens alpha from its current
                // value to the target over 0.3 seconds.
                self_.BackgroundSprite.AddEffect(new ScaleTween(self_.BackgroundSprite.GetAlpha(), color.a, 0.3f));
                return Yield(2, new WaitForSeconds(0.3f));
            resume2:
                self_.BackgroundSprite.SetAlpha(color.a);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Stores the lobby for ScrollList.
    /// </summary>
    [Serializable]
    internal sealed class CounterGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal DFLobbyMaster self_;

        public CounterGenerator(DFLobbyMaster self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new CounterEnumerator(self_);
        }

        [Serializable]
        internal sealed class CounterEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal DFLobbyMaster self_;
            internal float position;

            public CounterEnumerator(DFLobbyMaster self_)
            {
                this.self_ = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                position = 1f;
            resume2:
                if (position > 0f)
                {
                    // Falls at 2 units per second, so starting from 1 it reaches 0 in about half a
                    // second. The clamp makes the last value set exactly 0, which also ends the
                    // loop.
                    position -= Time.deltaTime * 2f;
                    if (position < 0f) position = 0f;
                    self_.scrollArea.SetScrollValue(position);
                    return Yield(2, null);
                }
                return YieldDefault(1);
            }
        }
    }
}
