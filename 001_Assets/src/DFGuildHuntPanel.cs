/*
 * Runs a hunt screen with two parts: a selection part listing guilds from a response dictionary,
 * and a progress part listing defenders to enter. Show and ReceiveData fill the selection part,
 * and the last non-null response is kept in _stashedData, which JoinHunt, ShowRewards and
 * ReapplyData read later. JoinHunt, ShowRewards and a successful leaderboard fetch each swap parts
 * with tween effects and push a pair of callbacks on the lobby master; the first of each pair
 * brings the selection part back. Entering a defender goes from a slot button through a confirm
 * popup and a network request, and that reply builds a TutorialTrack handed to the lobby master.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;

[Serializable]
public class DFGuildHuntPanel : JObject
{
    private DFLobbyMaster _lobbyMaster;                 // Reference to the main window.

    // Selection UI
    private JObject _huntSelectionPanel;
    /// <summary>
    /// Set in ReceiveData to now plus nextContractorTimer seconds, so each new response restarts
    /// it.
    /// </summary>
    private JTimer _selectionTimer;
    private DFButton2 _startButton;
    private JDynamicText _contractorsText;
    /// <summary>
    /// Filled by PopulateMember from _filteredGuilds after ReceiveData sorts that list.
    /// </summary>
    private DFObjectPool _guildPool;
    private DFButton2 _leaderboardButton;
    private DFButton2 _rewardsButton;
    /// <summary>
    /// Given a fixed sprite on every ReceiveData; the downloaded profile picture goes to
    /// _contractorGuild's renderer instead.
    /// </summary>
    private JSprite _contractorAvatar;
    private JSimpleSprite _contractorGuild;

    // Progress UI
    private List<Dictionary<string, object>> _filteredGuilds;
    private JObject _huntProgressPanel;
    private DFObjectPool _huntSlotPool;
    private JTimer _timerTimer;
    private JDynamicText _timeLeftText;
    /// <summary>
    /// Defender rows stored by JoinHunt just before the slot pool fills; PopulateHuntSlot indexes
    /// this array, so it must be set first.
    /// </summary>
    Dictionary<string, object>[] _guilds;
    /// <summary>
    /// Read from properties in JoinHunt, may stay null, and passed to the track in OnJoinResponse.
    /// </summary>
    string _transaction;
    /// <summary>
    /// Set by ReceiveData and shown in the text that JoinHunt fills, so JoinHunt shows the rank
    /// from the latest response.
    /// </summary>
    int _rank;
    /// <summary>
    /// Set by JoinHunt from a required properties key and shown as the argument of OnEnter's
    /// confirm popup.
    /// </summary>
    int _attemptsLeft;

    // Miscellaneous
    DateTime _endTime;

    /// <summary>
    /// Last non-null response; Show with null data redisplays it, and JoinHunt and ShowRewards read
    /// their properties from it at tap time.
    /// </summary>
    Dictionary<string,object> _stashedData;

    // Constructor.
    public DFGuildHuntPanel()
    {
    }

    public virtual void SetLobbyMaster(DFLobbyMaster master)
    {
        this._lobbyMaster = master;
    }

    /// <summary>
    /// Children are resolved under the two part containers; the time-left text and its timer are
    /// looked up inside the slot pool. Direct casts throw if a child has an unexpected type.
    /// </summary>
    public override void OnInitialize()
    {
        this._huntSelectionPanel = this.FindChild(SecondaryResourceLoader.bxs(143637));
        this._selectionTimer = (JTimer)this._huntSelectionPanel.FindByPath(SecondaryResourceLoader.bxs(143658));
        this._startButton = (DFButton2)this._huntSelectionPanel.FindChild(SecondaryResourceLoader.bxs(135999));
        // Buttons are bound once here, and their handlers read _stashedData when tapped, so they
        // act on whatever response was stashed last.
        this._startButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.JoinHunt));
        this._contractorsText = (JDynamicText)this._huntSelectionPanel.FindByPath(SecondaryResourceLoader.bxs(143689));
        this._guildPool = (DFObjectPool)this._huntSelectionPanel.FindByPath(SecondaryResourceLoader.bxs(143823));
        this._leaderboardButton = (DFButton2)this._huntSelectionPanel.FindByPath(SecondaryResourceLoader.bxs(143894));
        this._leaderboardButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.RequestLeaderboard));
        this._rewardsButton = (DFButton2)this._huntSelectionPanel.FindByPath(SecondaryResourceLoader.bxs(143953));
        this._rewardsButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.ShowRewards));
        this._contractorAvatar = (JSprite)this._huntSelectionPanel.FindByPath(SecondaryResourceLoader.bxs(144002));
        this._contractorGuild = (JSimpleSprite)this._huntSelectionPanel.FindByPath(SecondaryResourceLoader.bxs(144041));
        this._huntProgressPanel = this.FindChild(SecondaryResourceLoader.bxs(144090));
        this._huntSlotPool = (DFObjectPool)this._huntProgressPanel.FindChild(SecondaryResourceLoader.bxs(110171));
        this._timeLeftText = (JDynamicText)this._huntSlotPool.FindByPath(SecondaryResourceLoader.bxs(144121));
        this._timerTimer = (JTimer)this._huntSlotPool.FindByPath(SecondaryResourceLoader.bxs(144182));
    }

    public virtual void Show(string mode, Dictionary<string, object> data)
    {
        this._huntProgressPanel.SetVisible(EmbeddedResourceLoader.bxn(113334) != 0);
        // Effects on the selection part are cleared before anything else; only the matching-mode
        // branch below adds a new tween.
        this._huntSelectionPanel.ClearEffects();
        // Non-null data replaces the stash; null redisplays the stash, which may itself be null,
        // and ReceiveData then uses its defaults for every field.
        if (data != null)
        {
            this._stashedData = data;
            this.ReceiveData(data);
        }
        else
        {
            this.ReceiveData(_stashedData);
        }
        // The matching mode places the selection part and starts a shake tween from there; any
        // other mode only sets visibility and position, with no tween.
        if (mode == SecondaryResourceLoader.bxs(110686))
        {
            this._huntSelectionPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(113338), EmbeddedResourceLoader.bxn(113342), EmbeddedResourceLoader.bxn(113346), EmbeddedResourceLoader.bxn(113350)));
            this._huntSelectionPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113354), EmbeddedResourceLoader.bxn(113358), EmbeddedResourceLoader.bxn(113362), EmbeddedResourceLoader.bxn(113366)), EmbeddedResourceLoader.ste(113370)));
            this._huntSelectionPanel.SetVisible(EmbeddedResourceLoader.bxn(113374) != 0);
            this.SetVisible(EmbeddedResourceLoader.bxn(113378) != 0);
        }
        else
        {
            this._huntSelectionPanel.SetVisible(EmbeddedResourceLoader.bxn(113382) != 0);
            this._huntSelectionPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(113386), EmbeddedResourceLoader.bxn(113390), EmbeddedResourceLoader.bxn(113394), EmbeddedResourceLoader.bxn(113398)));
            this.SetVisible(EmbeddedResourceLoader.bxn(113402) != 0);
        }
    }

    /// <summary>
    /// Only stashes the response; nothing is redrawn until Show or ReapplyData runs ReceiveData.
    /// </summary>
    public virtual void SetData(Dictionary<string, object> data)
    {
        this._stashedData = data;
    }

    /// <summary>
    /// Every field is optional: each value starts from a loaded default and is replaced only when
    /// response is non-null and has the key, so a null response still fills the screen with
    /// defaults.
    /// </summary>
    public virtual void ReceiveData(Dictionary<string, object> response)
    {
        float nextContractorTimer = EmbeddedResourceLoader.bxn(113406);
        if (response != null) { if (response.ContainsKey(SecondaryResourceLoader.bxs(144229))) { nextContractorTimer = DefaultOptions.stj(response[SecondaryResourceLoader.bxs(144229)]); } }
        this._rank = EmbeddedResourceLoader.bxn(113410);
        if (response != null) { if (response.ContainsKey(SecondaryResourceLoader.bxs(144274))) { this._rank = DefaultOptions.cle(response[SecondaryResourceLoader.bxs(144274)]); } }
        float timer = EmbeddedResourceLoader.bxn(113414);
        if (response != null) { if (response.ContainsKey(SecondaryResourceLoader.bxs(144301))) { timer = DefaultOptions.stj(response[SecondaryResourceLoader.bxs(144301)]); } }
        // The end time is fixed relative to when this response is applied; JoinHunt starts
        // _timerTimer from it, and a later ReceiveData moves it.
        this._endTime = System.DateTime.Now.AddSeconds(timer);
        int attempts = EmbeddedResourceLoader.bxn(113418);
        if (response != null) { if (response.ContainsKey(SecondaryResourceLoader.bxs(109353))) { attempts = DefaultOptions.cle(response[SecondaryResourceLoader.bxs(109353)]); } }
        int contractors = EmbeddedResourceLoader.bxn(113422);
        if (response != null && response.ContainsKey(SecondaryResourceLoader.bxs(144356))) { contractors = DefaultOptions.cle(response[SecondaryResourceLoader.bxs(144356)]); }
        float refreshCost = EmbeddedResourceLoader.bxn(113426);
        // refreshCost is the response value multiplied by a loaded factor; without the key the
        // loaded default is used unscaled.
        if (response != null) { if (response.ContainsKey(SecondaryResourceLoader.bxs(144381))) { refreshCost = DefaultOptions.stj(response[SecondaryResourceLoader.bxs(144381)]) * EmbeddedResourceLoader.bxn(113430); } }
        this._contractorAvatar.SetVisible(EmbeddedResourceLoader.bxn(113434) != 0);
        this._contractorAvatar.SetSprite5(SecondaryResourceLoader.bxs(144418));
        Dictionary<string, object> contractor = null;
        if (response != null) { if (response.ContainsKey(SecondaryResourceLoader.bxs(144463))) { contractor = response[SecondaryResourceLoader.bxs(144463)] as Dictionary<string, object>; } }
        string profilePicUrl = null;
        if (contractor != null) { if (contractor.ContainsKey(SecondaryResourceLoader.bxs(100674))) { profilePicUrl = contractor[SecondaryResourceLoader.bxs(100674)] as string; } }
        // The download is started with ReapplyData as its callback while the sprite is read at
        // once. When the sprite is not available yet, _contractorGuild takes the fallback
        // visibility, and ReapplyData later re-runs this method, which can then find it.
        if (!string.IsNullOrEmpty(profilePicUrl))
        {
            List<string> images = new List<string>();
            images.Add(profilePicUrl);
            OnlineImageManager.GetInstance().LoadImages(images, new VoidCallback(this.ReapplyData));
            Sprite image = OnlineImageManager.GetInstance().GetSprite(profilePicUrl);
            // Unity's bool conversion of a Sprite is false both for null and for a destroyed
            // object.
            if ((bool)image)
            {
                this._contractorAvatar.SetVisible(EmbeddedResourceLoader.bxn(113438) != 0);
                this._contractorGuild.SetVisible(EmbeddedResourceLoader.bxn(113442) != 0);
                this._contractorGuild.GetSpriteRenderer().sprite = image;
            }
            else
            {
                this._contractorGuild.SetVisible(EmbeddedResourceLoader.bxn(113446) != 0);
            }
        }
        else
        {
            this._contractorGuild.SetVisible(EmbeddedResourceLoader.bxn(113450) != 0);
        }
        int ownAttempts = EmbeddedResourceLoader.bxn(113454);
        int currentGuildRanking = EmbeddedResourceLoader.bxn(113458);
        // Only rows whose defender field is a string are listed; null rows, a missing key or a
        // non-string value are skipped. ownAttempts is taken from the row whose defender equals
        // the string obtained through PlayerProgress and which carries an attempts field.
        Dictionary<string, object>[] guilds = null;
        if (response != null) { if (response.ContainsKey(SecondaryResourceLoader.bxs(19452))) { guilds = response[SecondaryResourceLoader.bxs(19452)] as Dictionary<string, object>[]; } }
        this._filteredGuilds = new List<Dictionary<string, object>>();
        if (guilds != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(113462); i < guilds.Length; i += EmbeddedResourceLoader.bxn(113466))
            {
                if (guilds[i] == null)
                {
                    continue;
                }
                string defender = null;
                if (guilds[i].ContainsKey(SecondaryResourceLoader.bxs(100558))) defender = guilds[i][SecondaryResourceLoader.bxs(100558)] as string;
                if (defender == (string)null)
                    continue;
                this._filteredGuilds.Add(guilds[i]);
                if (defender == PlayerProgress.mbt().__ndbc1b4c900ffe48d575b5da5() && guilds[i].ContainsKey(SecondaryResourceLoader.bxs(109353))) ownAttempts = DefaultOptions.cle(guilds[i][SecondaryResourceLoader.bxs(109353)]);
            }
        }
        // Sorting happens before the ranking count and the pool fill, so rows appear in
        // CompareGuilds order.
        this._filteredGuilds.Sort(new Comparison<Dictionary<string,object>>(this.CompareGuilds));
        // currentGuildRanking grows once for each listed guild whose attempts are strictly greater
        // than ownAttempts, so ties do not count. Example: counts 9, 5 and 3 against ownAttempts 5
        // add for the 9 row only.
        for (int i = EmbeddedResourceLoader.bxn(113474); i < this._filteredGuilds.Count; i += EmbeddedResourceLoader.bxn(113486))
        {
            int tmp = EmbeddedResourceLoader.bxn(113478);
            if (this._filteredGuilds[i].ContainsKey(SecondaryResourceLoader.bxs(109353))) tmp = DefaultOptions.cle(this._filteredGuilds[i][SecondaryResourceLoader.bxs(109353)]);
            if (tmp > ownAttempts)
                currentGuildRanking += EmbeddedResourceLoader.bxn(113482);
        }
        this._selectionTimer.SetEndTime(System.DateTime.Now.AddSeconds(nextContractorTimer));

        // Array size and slot indexes are loaded values. Contractors, refresh cost and ranking
        // each show the same localized text instead of a number when their controlling count is at
        // or below a loaded threshold; the ranking slot otherwise shows currentGuildRanking plus a
        // loaded offset.
        string[] values = new string[EmbeddedResourceLoader.bxn(113490)];
        values[EmbeddedResourceLoader.bxn(113494)] = (contractors <= EmbeddedResourceLoader.bxn(113498)) ? LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(144535)) : contractors.ToString();
        values[EmbeddedResourceLoader.bxn(113502)] = attempts.ToString();
        values[EmbeddedResourceLoader.bxn(113506)] = (attempts <= EmbeddedResourceLoader.bxn(113510)) ? LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(144535)) : (refreshCost.ToString(SecondaryResourceLoader.bxs(15490)) + SecondaryResourceLoader.bxs(2519));
        values[EmbeddedResourceLoader.bxn(113514)] = (ownAttempts <= EmbeddedResourceLoader.bxn(113518)) ? LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(144535)) : (currentGuildRanking + EmbeddedResourceLoader.bxn(113522)).ToString();
        values[EmbeddedResourceLoader.bxn(113526)] = ownAttempts.ToString();
        this._contractorsText.SetStringCode(SecondaryResourceLoader.bxs(144488), values);
        this._guildPool.margin_ = new Vector2(EmbeddedResourceLoader.bxn(113530), EmbeddedResourceLoader.bxn(113534));
        // The pool count is _filteredGuilds.Count and PopulateMember indexes that list, so the
        // list must not change between sorting and this fill.
        this._guildPool.__neacf92248fb326c695e12781(this._filteredGuilds.Count, new IndexedCallback(this.PopulateMember));
    }

    /// <summary>
    /// Needs the properties dictionary and its defender array from the stash; without either it
    /// shows a message and leaves both parts as they are.
    /// </summary>
    public virtual void JoinHunt()
    {
        Dictionary<string, object> properties;
        Dictionary<string, object>[] defenders;
        properties = null;
        if (_stashedData != null) { if (_stashedData.ContainsKey(SecondaryResourceLoader.bxs(144463))) { properties = _stashedData[SecondaryResourceLoader.bxs(144463)] as Dictionary<string, object>; } }
        defenders = null;
        if (properties != null) { if (properties.ContainsKey(SecondaryResourceLoader.bxs(144562))) { defenders = properties[SecondaryResourceLoader.bxs(144562)] as Dictionary<string, object>[]; } }
        if (defenders == null)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793), new string[EmbeddedResourceLoader.bxn(113538)], null);
            return;
        }
        // Each part has its effects cleared right before its new tween is added, so tweens from an
        // earlier swap do not run alongside.
        this._huntSelectionPanel.ClearEffects();
        this._huntSelectionPanel.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113542), EmbeddedResourceLoader.bxn(113546), EmbeddedResourceLoader.bxn(113550), EmbeddedResourceLoader.bxn(113554)), EmbeddedResourceLoader.ste(113558)), EmbeddedResourceLoader.bxn(113562), EmbeddedResourceLoader.bxn(113566) != 0);
        this._huntProgressPanel.ClearEffects();
        this._huntProgressPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(113570), EmbeddedResourceLoader.bxn(113574), EmbeddedResourceLoader.bxn(113578), EmbeddedResourceLoader.bxn(113582)));
        this._huntProgressPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113586), EmbeddedResourceLoader.bxn(113590), EmbeddedResourceLoader.bxn(113594), EmbeddedResourceLoader.bxn(113598)), EmbeddedResourceLoader.ste(113602)));
        this._huntProgressPanel.SetVisible(EmbeddedResourceLoader.bxn(113606) != 0);
        // The party panel fetched here is captured by both lambdas below, so the callbacks act on
        // this same instance.
        DFMiniPartyPanel partyPanel = _lobbyMaster.GetMiniPartyPanel();
        partyPanel.ShowRaidMode(SecondaryResourceLoader.bxs(110686));
        // Read with a plain indexer, so properties must carry this key or KeyNotFoundException is
        // thrown after the parts have already been swapped.
        _attemptsLeft = DefaultOptions.cle(properties[SecondaryResourceLoader.bxs(144577)]);
        JDynamicText attemptsText = this._timeLeftText;
        string attemptsCode = SecondaryResourceLoader.bxs(144612);
        string[] attemptsArgs = new string[EmbeddedResourceLoader.bxn(113610)];
        attemptsArgs[EmbeddedResourceLoader.bxn(113614)] = _rank.ToString();
        attemptsArgs[EmbeddedResourceLoader.bxn(113618)] = _attemptsLeft.ToString();
        attemptsText.SetStringCode(attemptsCode, attemptsArgs);
        this._timerTimer.SetEndTime(this._endTime);
        // _guilds is stored before the slot pool fills because PopulateHuntSlot reads it by index,
        // and _transaction is kept for OnJoinResponse.
        this._guilds = defenders;
        _transaction = null;
        if (properties != null) { if (properties.ContainsKey(SecondaryResourceLoader.bxs(144657))) { _transaction = properties[SecondaryResourceLoader.bxs(144657)] as string; } }
        this._huntSlotPool.__neacf92248fb326c695e12781((defenders != null) ? defenders.Length : EmbeddedResourceLoader.bxn(113622), new ItemCallback(this.PopulateHuntSlot));
        // The first callback swaps back: a repeating tween on the progress part, the selection
        // part shown, repositioned and tweened, then RunPendingAction with the same action key
        // that ShowPanelState treats specially. The second ignores its arguments and only sets the
        // party panel's visibility.
        this._lobbyMaster.PushCallback(
            new VoidCallback(() =>
            {
                this._huntProgressPanel.ClearEffects();
                this._huntProgressPanel.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113830), EmbeddedResourceLoader.bxn(113834), EmbeddedResourceLoader.bxn(113838), EmbeddedResourceLoader.bxn(113842)), EmbeddedResourceLoader.ste(113846)), EmbeddedResourceLoader.bxn(113850), EmbeddedResourceLoader.bxn(113854) != 0);
                this._huntSelectionPanel.ClearEffects();
                this._huntSelectionPanel.SetVisible(EmbeddedResourceLoader.bxn(113858) != 0);
                this._huntSelectionPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(113862), EmbeddedResourceLoader.bxn(113866), EmbeddedResourceLoader.bxn(113870), EmbeddedResourceLoader.bxn(113874)));
                this._huntSelectionPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113878), EmbeddedResourceLoader.bxn(113882), EmbeddedResourceLoader.bxn(113886), EmbeddedResourceLoader.bxn(113890)), EmbeddedResourceLoader.ste(113894)));
                partyPanel.RunPendingAction(SecondaryResourceLoader.bxs(18119));
            }),
            new AssetsLoadedCallable((collections, animations) => partyPanel.SetVisible(EmbeddedResourceLoader.bxn(113898) != 0)));
    }

    /// <summary>
    /// Fills one defender slot: hero portraits, the id text and a win/loss record, then binds the
    /// slot's select button to OnEnter.
    /// </summary>
    private void PopulateHuntSlot(int index, JObject child)
    {
        HuntEntryData entry = new HuntEntryData();
        DFHeroPortrait[] portraits = new DFHeroPortrait[EmbeddedResourceLoader.bxn(113626)];
        portraits[EmbeddedResourceLoader.bxn(113630)] = child.FindChild(SecondaryResourceLoader.bxs(142548)) as DFHeroPortrait;
        portraits[EmbeddedResourceLoader.bxn(113634)] = child.FindChild(SecondaryResourceLoader.bxs(142577)) as DFHeroPortrait;
        portraits[EmbeddedResourceLoader.bxn(113638)] = child.FindChild(SecondaryResourceLoader.bxs(142606)) as DFHeroPortrait;
        portraits[EmbeddedResourceLoader.bxn(113642)] = child.FindChild(SecondaryResourceLoader.bxs(142635)) as DFHeroPortrait;
        portraits[EmbeddedResourceLoader.bxn(113646)] = child.FindChild(SecondaryResourceLoader.bxs(142664)) as DFHeroPortrait;
        JDynamicText huntNumber = (JDynamicText)child.FindChild(SecondaryResourceLoader.bxs(111108));
        JDynamicText recordText = (JDynamicText)child.FindChild(SecondaryResourceLoader.bxs(144670));
        // The level, hero id, id, win and loss keys are read with plain indexers, so every
        // defender row must carry all of them.
        Dictionary<string, object> data = _guilds[index];
        entry.Level = DefaultOptions.cle(data[SecondaryResourceLoader.bxs(144699)]);
        entry.HeroIds = data[SecondaryResourceLoader.bxs(119765)] as string[];
        int id = DefaultOptions.cle(data[SecondaryResourceLoader.bxs(144724)]);
        entry.Wins = DefaultOptions.cle(data[SecondaryResourceLoader.bxs(13903)]);
        entry.Losses = DefaultOptions.cle(data[SecondaryResourceLoader.bxs(144737)]);
        // i is shared by both loops: the first shows one portrait per hero id, and the second
        // hides the rest from where the first stopped, so a reused slot does not keep portraits
        // from an earlier defender.
        int i = EmbeddedResourceLoader.bxn(113650);
        for (; i < entry.HeroIds.Length; i += EmbeddedResourceLoader.bxn(113662))
        {
            portraits[i].__n9ddee67f21f22b7d7795f6f6(EmbeddedResourceLoader.ste(113654));
            portraits[i].SetPortrait(entry.HeroIds[i]);
            portraits[i].SetVisible(EmbeddedResourceLoader.bxn(113658) != 0);
        }
        for (; i < portraits.Length; i += EmbeddedResourceLoader.bxn(113670))
        {
            portraits[i].SetVisible(EmbeddedResourceLoader.bxn(113666) != 0);
        }
        huntNumber.SetText(id.ToString());
        string recordCode = SecondaryResourceLoader.bxs(144754);
        string[] recordArgs = new string[EmbeddedResourceLoader.bxn(113674)];
        recordArgs[EmbeddedResourceLoader.bxn(113678)] = entry.Wins.ToString();
        recordArgs[EmbeddedResourceLoader.bxn(113682)] = entry.Losses.ToString();
        recordText.SetStringCode(recordCode, recordArgs);
        DFButton2 selectButton = (DFButton2)child.FindChild(SecondaryResourceLoader.bxs(111216));
        // Each slot's lambda captures its own entry object, so a tap always enters that slot's
        // defender whatever slots were filled after it.
        selectButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(() => this.OnEnter(entry)));
    }

    /// <summary>
    /// The confirm text takes _attemptsLeft as its only argument; only the confirm action continues
    /// to ConfirmEnter.
    /// </summary>
    private void OnEnter(HuntEntryData entry)
    {
        DFOverlay overlay = DFOverlay.GetInstance();
        string messageCode = SecondaryResourceLoader.bxs(144853);
        string[] messageArgs = new string[EmbeddedResourceLoader.bxn(113962)];
        messageArgs[EmbeddedResourceLoader.bxn(113966)] = this._attemptsLeft.ToString();
        overlay.ShowConfirmPopup(messageCode, messageArgs, new VoidCallback(() => this.ConfirmEnter(entry)), null);
    }

    /// <summary>
    /// The popup is closed and loading shown before the request; the reply lambda captures entry,
    /// so the track is built from the same hero ids the player confirmed.
    /// </summary>
    private void ConfirmEnter(HuntEntryData entry)
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestLevelIndexCoroutine(entry.Level, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((error, status, response) => this.OnJoinResponse(entry, error, status, response)));
    }

    private void OnJoinResponse(HuntEntryData entry, object error, int status, Dictionary<string, object> response)
    {
        // On error or an unexpected status, loading is hidden and the resolved message shown; on
        // success this method never hides loading itself.
        if (RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn(113902))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.bxn(113906)], null);
            return;
        }
        // The party index saved on the party panel is written into the player's progress and made
        // the active party before the track is built.
        int savedValue = this._lobbyMaster.GetMiniPartyPanel().GetSavedValue(SecondaryResourceLoader.bxs(107698));
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9dcf97a184f32623d11a7312(savedValue);
        PlayerProgress.mbt().GetParties().SetActiveParty(savedValue);
        // Plain indexer, so a successful reply must contain this key.
        string huntKey = response[SecondaryResourceLoader.bxs(144811)] as string;
        List<TutorialStep> steps = new List<TutorialStep>();
        // One step per hero id, numbered from a loaded base plus i. Each step takes data from the
        // hero's profile, a value computed from the profile and entry.Wins minus a loaded offset,
        // entry.Losses, and two loaded values.
        for (int i = EmbeddedResourceLoader.bxn(113910); i < entry.HeroIds.Length; i += EmbeddedResourceLoader.bxn(113930))
        {
            PlayerProfile profile = DataManager.fej().__nab897fbdedfa502b2d839b6a(entry.HeroIds[i]);
            steps.Add(new TutorialStep(EmbeddedResourceLoader.bxn(113914) + i, profile.__nffe679bb831c95b67dc17819(), GameConfig.rkb().__nc54843d96be93da72d880078(profile.__n4bf5122f344554c53bde2ebb(), entry.Wins - EmbeddedResourceLoader.bxn(113918)), entry.Losses, EmbeddedResourceLoader.bxn(113922), EmbeddedResourceLoader.bxn(113926)));
        }
        // Every slot gets its own new array with the same content, the loaded base plus 0 through
        // steps.Count - 1, so slots hold equal values but never share an array.
        object[] slots = new object[EmbeddedResourceLoader.bxn(113934)];
        for (int s = EmbeddedResourceLoader.bxn(113938); s < slots.Length; s += EmbeddedResourceLoader.bxn(113954))
        {
            int[] indices = new int[steps.Count];
            for (int i = EmbeddedResourceLoader.bxn(113942); i < steps.Count; i += EmbeddedResourceLoader.bxn(113950))
            {
                indices[i] = EmbeddedResourceLoader.bxn(113946) + i;
            }
            slots[s] = indices;
        }
        string trackName = SecondaryResourceLoader.bxs(144830);
        // The track is configured in order with the slots, a loaded value, the track name, the
        // hunt key with entry.Level, and _transaction, which may be null, then handed to the lobby
        // master with an empty list.
        TutorialTrack track = new TutorialTrack(steps);
        track.__neb276f7a3082b165e4ebb968(slots);
        track.__n27c24fcb8474773e2af799d0(EmbeddedResourceLoader.bxn(113958));
        track.__nbeead77994cf573341ec17b5(trackName);
        track.__n5d9ae980408df9325fbc46da(huntKey, entry.Level);
        track.__n4d018a81b2c2cb4735b254bc(this._transaction);
        this._lobbyMaster.ReceiveRequestWithList(track, new List<string>());
    }

    /// <summary>
    /// The special action, also sent by JoinHunt's restore callback, hides the progress part and
    /// runs a timed tween on the selection part that calls HideSelf when it ends; any other action
    /// clears all effects in the tree and sets visibility at once.
    /// </summary>
    public virtual void ShowPanelState(string action)
    {
        if (action == SecondaryResourceLoader.bxs(18119))
        {
            _huntProgressPanel.SetVisible(EmbeddedResourceLoader.bxn(113686) != 0);
            this._huntSelectionPanel.ClearEffects();
            this._huntSelectionPanel.AddEffectWithDurationAndCallback(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113690), EmbeddedResourceLoader.bxn(113694), EmbeddedResourceLoader.bxn(113698), EmbeddedResourceLoader.bxn(113702)), EmbeddedResourceLoader.ste(113706)), EmbeddedResourceLoader.bxn(113710), EmbeddedResourceLoader.bxn(113714) != 0, new VoidCallback(this.HideSelf));
        }
        else
        {
            this.ClearEffectsTree();
            this.SetVisible(EmbeddedResourceLoader.bxn(113718) != 0);
        }
    }

    /// <summary>
    /// Orders rows by the attempts field first, then by a second field when attempts tie; a null
    /// row or a missing key keeps the loaded default.
    /// </summary>
    private int CompareGuilds(Dictionary<string, object> left, Dictionary<string, object> right)
    {
        int leftAttempts = EmbeddedResourceLoader.bxn(113722);
        int rightAttempts = EmbeddedResourceLoader.bxn(113726);
        if (left != null) { if (left.ContainsKey(SecondaryResourceLoader.bxs(109353))) { leftAttempts = DefaultOptions.cle(left[SecondaryResourceLoader.bxs(109353)]); } }
        if (right != null) { if (right.ContainsKey(SecondaryResourceLoader.bxs(109353))) { rightAttempts = DefaultOptions.cle(right[SecondaryResourceLoader.bxs(109353)]); } }
        if (leftAttempts < rightAttempts)
            return EmbeddedResourceLoader.bxn(113730);
        if (leftAttempts > rightAttempts)
            return EmbeddedResourceLoader.bxn(113734);
        // The attempt variables are reused for the second field, so if only one side has it, the
        // other side is compared using its attempts value, not the default.
        if (left != null) { if (left.ContainsKey(SecondaryResourceLoader.bxs(100520))) { leftAttempts = DefaultOptions.cle(left[SecondaryResourceLoader.bxs(100520)]); } }
        if (right != null) { if (right.ContainsKey(SecondaryResourceLoader.bxs(100520))) { rightAttempts = DefaultOptions.cle(right[SecondaryResourceLoader.bxs(100520)]); } }
        // The nested checks return one loaded value when left is greater, another when both are
        // equal, and a third when left is smaller.
        if (leftAttempts >= rightAttempts)
        {
            if (leftAttempts <= rightAttempts)
                return EmbeddedResourceLoader.bxn(113746);
            else
                return EmbeddedResourceLoader.bxn(113742);
        }
        else
        {
            return EmbeddedResourceLoader.bxn(113738);
        }
    }

    /// <summary>
    /// index refers to _filteredGuilds in the order sorted by ReceiveData; each row also gets this
    /// panel for its callbacks.
    /// </summary>
    private void PopulateMember(int index, DFGuildMemberItem item)
    {
        item.SetHuntPanel(this);
        item.ShowHuntData(_filteredGuilds[index]);
    }

    /// <summary>
    /// The id string is converted to int before the request; OnJoinResult handles the reply and
    /// hides loading only on error.
    /// </summary>
    public virtual void RequestHunt(string id)
    {
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestTargetCoroutine(DefaultOptions.cle(id), DFNetwork.EXCEPTION_CB, new ErrorCallback(this.OnJoinResult));
    }

    /// <summary>
    /// Same guard as JoinHunt, but on a tier array under the stashed properties; without it the
    /// same message is shown and nothing moves.
    /// </summary>
    private void ShowRewards()
    {
        Dictionary<string, object> properties;
        Dictionary<string, object>[] siegeTiers;
        properties = null;
        if (_stashedData != null) { if (_stashedData.ContainsKey(SecondaryResourceLoader.bxs(144463))) { properties = _stashedData[SecondaryResourceLoader.bxs(144463)] as Dictionary<string, object>; } }
        siegeTiers = null;
        if (properties != null) { if (properties.ContainsKey(SecondaryResourceLoader.bxs(17266))) { siegeTiers = properties[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>[]; } }
        if (siegeTiers == null)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793), new string[EmbeddedResourceLoader.bxn(113750)], null);
            return;
        }
        this._huntSelectionPanel.ClearEffects();
        this._huntSelectionPanel.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113754), EmbeddedResourceLoader.bxn(113758), EmbeddedResourceLoader.bxn(113762), EmbeddedResourceLoader.bxn(113766)), EmbeddedResourceLoader.ste(113770)), EmbeddedResourceLoader.bxn(113774), EmbeddedResourceLoader.bxn(113778) != 0);
        DFRewardTierPanel siegeTierPanel = _lobbyMaster.GetRewardTierPanel();
        siegeTierPanel.ShowTierRewards(siegeTiers);
        // The first callback sends the special action to the tier panel and brings the selection
        // part back with a tween; the second calls HandleMessage with null once assets are loaded.
        _lobbyMaster.PushCallback(
            new VoidCallback(() =>
            {
                siegeTierPanel.HandleMessage(SecondaryResourceLoader.bxs(18119));
                this._huntSelectionPanel.ClearEffects();
                this._huntSelectionPanel.SetVisible(EmbeddedResourceLoader.bxn(113970) != 0);
                this._huntSelectionPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(113974), EmbeddedResourceLoader.bxn(113978), EmbeddedResourceLoader.bxn(113982), EmbeddedResourceLoader.bxn(113986)));
                this._huntSelectionPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113990), EmbeddedResourceLoader.bxn(113994), EmbeddedResourceLoader.bxn(113998), EmbeddedResourceLoader.bxn(114002)), EmbeddedResourceLoader.ste(114006)));
            }),
            new AssetsLoadedCallable((collections, animations) => siegeTierPanel.HandleMessage(null)));
    }

    /// <summary>
    /// The leaderboard is fetched on every tap; OnRefreshResult hides loading in both outcomes.
    /// </summary>
    private void RequestLeaderboard()
    {
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestLocaleResetCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(this.OnRefreshResult));
    }

    /// <summary>
    /// Only clears the renderer's sprite; the next ReceiveData that finds the picture sets it
    /// again.
    /// </summary>
    public virtual void ClearPortrait()
    {
        this._contractorGuild.GetSpriteRenderer().sprite = null;
    }

    /// <summary>
    /// Download callback: redraws from the stash only while the panel is active and visible, so a
    /// hidden panel is not refilled.
    /// </summary>
    internal void ReapplyData()
    {
        if (this.IsActiveAndVisible())
            this.ReceiveData(_stashedData);
    }

    internal void HideSelf() { this.SetVisible(EmbeddedResourceLoader.bxn(113782) != 0); }

    internal void OnJoinResult(object error, int status,
        Dictionary<string, object> response)
    {
        // On success the reply goes through DataManager and is handed to the lobby master with a
        // fixed key; loading is hidden here only on the error path.
        if (RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn(113786))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.bxn(113790)], null);
        }
        else
        {
            _lobbyMaster.HandleRequestFailure(DataManager.fej().__n8f11b05da785e43e713d0377(response), SecondaryResourceLoader.bxs(107698));
        }
    }

    internal void OnRefreshResult(object error, int status, Dictionary<string,object> response)
    {
        // Unlike OnJoinResult, loading is hidden before the status check, so both outcomes clear
        // it.
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn(113794))
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.bxn(113798)], null);
        else
        {
            this._huntSelectionPanel.ClearEffects();
            this._huntSelectionPanel.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(113802), EmbeddedResourceLoader.bxn(113806), EmbeddedResourceLoader.bxn(113810), EmbeddedResourceLoader.bxn(113814)), EmbeddedResourceLoader.ste(113818)), EmbeddedResourceLoader.bxn(113822), EmbeddedResourceLoader.bxn(113826) != 0);

            // The reply is applied to the leaderboard panel before the callbacks are pushed; the
            // first callback sends it the special action and restores the selection part, and the
            // second calls OnButtonPressed with null once assets are loaded.
            DFLeaderboardPanel leaderboardPanel = _lobbyMaster.GetLeaderboardPanel();
            leaderboardPanel.ApplyGuildData(response);
            _lobbyMaster.PushCallback(
                new VoidCallback(() =>
                {
                    leaderboardPanel.OnButtonPressed(SecondaryResourceLoader.bxs(18119));
                    this._huntSelectionPanel.ClearEffects();
                    this._huntSelectionPanel.SetVisible(EmbeddedResourceLoader.bxn(114010) != 0);
                    this._huntSelectionPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114014), EmbeddedResourceLoader.bxn(114018), EmbeddedResourceLoader.bxn(114022), EmbeddedResourceLoader.bxn(114026)));
                    this._huntSelectionPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(114030), EmbeddedResourceLoader.bxn(114034), EmbeddedResourceLoader.bxn(114038), EmbeddedResourceLoader.bxn(114042)), EmbeddedResourceLoader.ste(114046)));
                }),
                new AssetsLoadedCallable((collections, animations) => leaderboardPanel.OnButtonPressed(null)));
        }
    }

    /// <summary>
    /// Per-slot snapshot built in PopulateHuntSlot and captured by the select lambda; OnEnter,
    /// ConfirmEnter and OnJoinResponse read it later without checking it again.
    /// </summary>
    [Serializable]
    internal sealed class HuntEntryData
    {
        internal int Level;
        internal string[] HeroIds;
        internal int Wins;
        internal int Losses;
    }
}
