using System;
using CompilerGenerated;
using Boo.Lang.Runtime;

public partial class DFLobbyMaster : JObject
{
    public virtual System.Collections.IEnumerator Join(string target, bool flag, Core.TutorialStep step, Core.SessionRecord session, bool immediate) { return new DFLobbyMaster.JoinRoutine(target, flag, step, session, immediate, this).GetEnumerator(); }
    public virtual System.Collections.IEnumerator JoinChannel(Core.TutorialTrack track, string channel) { return new DFLobbyMaster.ChannelJoinGenerator(track, channel, this).GetEnumerator(); }
    public virtual System.Collections.IEnumerator BuildLobby() { return new DFLobbyMaster.BuildRoutine(this).GetEnumerator(); }
    public virtual System.Collections.IEnumerator StartBackgroundMusic()
    {
        DFAudioPlayer.GetInstance().PlayMusic(Core.SecondaryResourceLoader.GetString(103514), Core.EmbeddedResourceLoader.GetInt(126919), Core.EmbeddedResourceLoader.GetFloat(126923), Core.EmbeddedResourceLoader.GetInt(126927) != 0);
        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }
    public virtual System.Collections.IEnumerator StartLoading(string name) { return new DFLobbyMaster.LoadStartRoutine(name, this).GetEnumerator(); }
    public virtual System.Collections.IEnumerator StartLoading(string name, System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations) { return new DFLobbyMaster.AnimationLoadGenerator(name, collections, animations, this).GetEnumerator(); }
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
        if (DFChattingPanel.GetInstance()) DFChattingPanel.GetInstance().SetVisible(Core.EmbeddedResourceLoader.GetInt(126827) != 0);
    }
    private System.Collections.IEnumerator LoadSpriteCollections(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations, bool flag) { return new DFLobbyMaster.LoadSpritesRoutine(collections, animations, flag, this).GetEnumerator(); }
    private void RebuildEntryList()
    {
        if (ServerConnection == null) return;
        ServerConnection.Prepare(Core.EmbeddedResourceLoader.GetInt(126831));
        if (pendingMessages == null) pendingMessages = new System.Collections.Generic.List<string>();
        PlayerList = new System.Collections.Generic.List<Core.TutorialStep>();
        Core.TutorialStep[] steps = ServerConnection.GetSteps();
        for (int i = Core.EmbeddedResourceLoader.GetInt(126835); i < steps.Length; i += Core.EmbeddedResourceLoader.GetInt(126839))
        {
            string soundId = steps[i].GetSoundId();
            PlayerList.Add(steps[i]);
            if (pendingMessages.Contains(soundId))
            {
                continue;
            }
            pendingMessages.Add(soundId);
            Core.SpriteCache.GetInstance().AddKey(soundId);
            Core.SpriteCache.GetInstance().Preload(Core.SecondaryResourceLoader.GetString(10688) + Core.DataManager.GetInstance().GetSoundData(soundId).GetFileName());
            audioClips.Add(Core.SpriteCache.GetInstance().GetClip(Core.SecondaryResourceLoader.GetString(10688) + Core.DataManager.GetInstance().GetSoundData(soundId).GetFileName()));
        }
    }
    private int CompareEntries(Core.TutorialStep first, Core.TutorialStep second)
    {
        if (currentScene == Core.SecondaryResourceLoader.GetString(8022))
        {
            if (first.GetState() == 0 && second.GetState() != 0)
            {
                return Core.EmbeddedResourceLoader.GetInt(126843);
            }
            if (first.GetState() != 0) if (second.GetState() == 0)
                {
                    return Core.EmbeddedResourceLoader.GetInt(126847);
                }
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
        int firstIndex = Core.PlayerProgress.GetInstance().GetTeam().IndexOf(first);
        int secondIndex = Core.PlayerProgress.GetInstance().GetTeam().IndexOf(second);
        if (firstIndex >= Core.EmbeddedResourceLoader.GetInt(126883)) firstIndex = Core.GameConfig.SlotCount - firstIndex;
        if (secondIndex >= Core.EmbeddedResourceLoader.GetInt(126887)) secondIndex = Core.GameConfig.SlotCount - secondIndex;
        if (firstIndex > secondIndex) return Core.EmbeddedResourceLoader.GetInt(126891);
        else if (firstIndex < secondIndex) return Core.EmbeddedResourceLoader.GetInt(126895);
        else if (first.GetLevel() > second.GetLevel()) return Core.EmbeddedResourceLoader.GetInt(126899);
        else if (first.GetLevel() < second.GetLevel()) return Core.EmbeddedResourceLoader.GetInt(126903);
        else return first.GetOrder() <= second.GetOrder() ? first.GetOrder() >= second.GetOrder() ? Core.EmbeddedResourceLoader.GetInt(126915) : Core.EmbeddedResourceLoader.GetInt(126911) : Core.EmbeddedResourceLoader.GetInt(126907);
    }
    private System.Collections.IEnumerator ProcessResponse(System.Collections.Generic.Dictionary<string, object> response) { return new DFLobbyMaster.DictionaryGenerator(response, this).GetEnumerator(); }
    private System.Collections.IEnumerator ShowEmptyState() { return new DFLobbyMaster.ShowEmptyRoutine(this).GetEnumerator(); }
    public virtual void RefreshLobby()
    {
        Core.PlayerProgress progress;
        int maxEnergy, energy;
        DFLobbyMaster.RefreshState state = new DFLobbyMaster.RefreshState();
        progress = Core.PlayerProgress.GetInstance();
        firstButtonLabel.SetText(progress.GetName().ToString());
        levelText.SetText(progress.GetLevel().ToString());
        maxEnergy = Core.PlayerProgress.GetInstance().GetMaxEnergy();
        energy = progress.GetEnergy();
        progressText.SetText(energy + Core.SecondaryResourceLoader.GetString(930) + maxEnergy);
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
        cancelButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible(progress.HasNotification());
        if (Core.PlayerProgress.GetInstance().HasDailyReward())
        {
            state.Timer = (JTimer)claimButton.FindByPath(Core.SecondaryResourceLoader.GetString(162286));
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(95407)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126987) != 0);
            if (Core.PlayerProgress.GetInstance().GetNextClaimTime() <= System.DateTime.Now)
            {
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(161297)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126991) != 0);
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126995) != 0);
                state.Timer.Reset();
                state.Timer.SetStringCode(Core.SecondaryResourceLoader.GetString(162309));
            }
            else
            {
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(161297)).SetVisible(Core.EmbeddedResourceLoader.GetInt(126999) != 0);
                claimButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible((isFirstLoad ? 1 : 0) == Core.EmbeddedResourceLoader.GetInt(127003));
                state.Timer.Reset();
                state.Timer.SetStringCode(string.Empty);
                state.Timer.SetEndTime(Core.PlayerProgress.GetInstance().GetNextClaimTime().AddSeconds(Core.EmbeddedResourceLoader.GetInt(127007)));
                state.Timer.SetCallback(new CompilerGenerated.TimerCallback(new DFLobbyMaster.TimerCallback(state, this).OnTimerTick));
            }
        }
        else
        {
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(161297)).SetVisible(Core.EmbeddedResourceLoader.GetInt(127011) != 0);
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible((isFirstLoad ? 1 : 0) == Core.EmbeddedResourceLoader.GetInt(127015));
            claimButton.FindChild(Core.SecondaryResourceLoader.GetString(95407)).SetVisible(Core.EmbeddedResourceLoader.GetInt(127019) != 0);
        }
        JObject badge = packagesButton.FindChild(Core.SecondaryResourceLoader.GetString(150203));
        bool showBadge = Core.PlayerProgress.GetInstance().HasNewPackages();
        if (!showBadge)
        {
            showBadge = Core.PlayerProgress.GetInstance().HasPackageOffer();
        }
        badge.SetVisible(showBadge);
    }
    private void OnTimerTick(float elapsed, bool finished) { if (finished) RefreshLobby(); }
    private System.Collections.IEnumerator PlayEntries() { return new DFLobbyMaster.EmptyGenerator(this).GetEnumerator(); }
    private System.Collections.IEnumerator FadeTo(UnityEngine.Color color) { return new DFLobbyMaster.ColorGenerator(color, this).GetEnumerator(); }
    private System.Collections.IEnumerator ScrollList() { return new DFLobbyMaster.CounterGenerator(this).GetEnumerator(); }
}
