/*
 * Runs the party panel. A main page shows the members of the current party slot, stepped by the
 * page buttons. An edit page has five slot portraits and a pooled, name-sorted list of every step
 * in the track. The track is the one given to SetTrack, or else PlayerProgress's. _PartyOrder
 * reads the slot order at mPortraitIndex or, in single-edit mode, the edit order. Picking a slot
 * (mPickupIndex) and a pool item (mPlaceIndex) writes a step id into that order. Entering edit
 * snapshots the orders; confirming saves them through DFNetwork, and failure or suspension
 * restores the snapshot.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;


[System.Serializable]
public class DFPartyPanel : JObject
{
    /// <summary>
    /// This lobby shows step details and receives the edit-page handlers. SetLobby must run before
    /// ShowStepInfo or ToEditPartyPage use it.
    /// </summary>
    DFLobbyMaster mMaster;
    JObject mLobbyPage;
    JObject mMainContainer;
    DFHeroPortrait[] mMainPortraits;
    /// <summary>
    /// The party slot the main page shows. SwitchParty and RefreshView keep it wrapped modulo
    /// GameConfig.Mode, and _PartyOrder and every slot write-back use it.
    /// </summary>
    int mPortraitIndex;
    DFButton2 mYesButton;
    DFButton2 mNoButton;
    JDynamicText mMainTitle;
    JObject mPacksContainer;
    JObject mHeroContainer;
    DFButton2 mBackToPacksButton;
    /// <summary>
    /// Five fixed slot portraits. ClearSelection and PortraitZonePlacementSwitch loop over
    /// GameConfig.SlotCount of them, so that count must not exceed five.
    /// </summary>
    DFHeroPortrait[] mHeroPagePortraits;
    DFObjectPool mPartyPool;
    /// <summary>
    /// A snapshot of all slot orders and the edit order, taken when editing starts or resumes
    /// mid-edit. OnSuspend, OnCollectionsLoaded and OnRosterPicked restore from it. A busy confirm
    /// or a successful save drops it, so nothing rolls back afterwards.
    /// </summary>
    List<int>[] mBackup;
    List<int> mBackupPartyOrder;
    /// <summary>
    /// An index into StringTable.Names that names the sort used for the pool. It is read modulo the
    /// array length, so it wraps.
    /// </summary>
    int mHeroPageClassIndex = EmbeddedResourceLoader.ReadInt(156132);
    DFButton2 mClassButton;
    JObject mStartStatContainer;
    JDynamicText mClassText;
    DFPartyStat mStartStat;
    JDynamicText mCreateNewPartyText;
    JUIScrollableArea mLuckAndSkillsScrollableArea;
    bool mHeroPageVisible;
    /// <summary>
    /// mPickupIndex is a slot on the edit page and mPlaceIndex is an index into the sorted step
    /// list shown by the pool. ClearSelection resets both to a loaded value, and a placement
    /// commits only when neither equals its loaded value.
    /// </summary>
    int mPickupIndex = EmbeddedResourceLoader.ReadInt(156136);
    int mPlaceIndex = EmbeddedResourceLoader.ReadInt(156140);
    /// <summary>
    /// The track set through SetTrack. While it is null, the PlayerProgress track is used and the
    /// unlock checks apply. While it is set, those checks are skipped and the edit button is
    /// disabled on open.
    /// </summary>
    TutorialTrack mDFAvatarParty;
    bool mBusy;
    /// <summary>
    /// Written from a loaded flag after each placement or swap and when editing starts. OnConfirmed
    /// branches on it to choose between saving and just closing.
    /// </summary>
    bool mPartyChanged;
    /// <summary>
    /// Chooses the single edit order over the per-slot orders in _PartyOrder, _LastPortrait and
    /// every write-back. It also suppresses step details and the slot title.
    /// </summary>
    bool mInSingleEdit;

    public override void OnInitialize()
    {
        mLobbyPage = FindChild("mainContainer");
        mMainContainer = mLobbyPage.FindChild(SecondaryResourceLoader.ReadString(193755));
        mYesButton = mMainContainer.FindChild("yesButton") as DFButton2;
        mNoButton = mMainContainer.FindChild("noButton") as DFButton2;
        mMainTitle = mMainContainer.FindChild(SecondaryResourceLoader.ReadString(193778)).FindChild("textLabel") as JDynamicText;

        // The yes button steps to the previous party slot and the no button to the next one.
        mYesButton.SetClickCallback(new CompilerGenerated.VoidCallback(OnPrevPage));
        mNoButton.SetClickCallback(new CompilerGenerated.VoidCallback(OnNextPage));

        mPacksContainer = mMainContainer.FindChild("packsContainer");
        mMainPortraits = new DFHeroPortrait[EmbeddedResourceLoader.ReadInt(155388)];
        for (int i = 0; i < mMainPortraits.Length; i += 1)
        {
            mMainPortraits[i] = (DFHeroPortrait) mPacksContainer.FindChild("portrait" + i);
            BindMainPortrait(i);
        }
        // The edit-party button opens the edit page through OnConfirm and is also kept as
        // mBackToPacksButton. OnOpen ties that button's enabled state to whether a track was set.
        mPacksContainer.FindChild("editPartyButton").SetClickCallback(new CompilerGenerated.VoidCallback(OnConfirm));
        mBackToPacksButton = (DFButton2) mPacksContainer.FindChild("editPartyButton");
        mCreateNewPartyText = mBackToPacksButton.FindChild("textLabel") as JDynamicText;
        mLuckAndSkillsScrollableArea = mPacksContainer.FindChild("dynamicTextScrollableArea") as JUIScrollableArea;
        mStartStat = (DFPartyStat) mMainContainer.FindChild("packsContainer").FindChild("chargenContainer").FindChild("agilityContainer");

        mHeroContainer = mMainContainer.FindChild(SecondaryResourceLoader.ReadString(193973));
        mHeroPagePortraits = new DFHeroPortrait[5];
        mHeroPagePortraits[0] = (DFHeroPortrait) mHeroContainer.FindChild("premadePortrait");
        mHeroPagePortraits[1] = (DFHeroPortrait) mHeroContainer.FindChild("defaultPortrait");
        mHeroPagePortraits[2] = (DFHeroPortrait) mHeroContainer.FindChild("randomPortrait");
        mHeroPagePortraits[3] = (DFHeroPortrait) mHeroContainer.FindChild("limitPortrait");
        mHeroPagePortraits[4] = (DFHeroPortrait) mHeroContainer.FindChild("chargenPortrait");
        // The callbacks come from factory methods so each closure captures its own index. A lambda
        // written here would share the single for-loop variable i and see its final value.
        for (int i = 0; i < mHeroPagePortraits.Length; i += 1)
        {
            mHeroPagePortraits[i].SetClickCallback(MakeSlotClickCallback(i));
            mHeroPagePortraits[i].SetHoverCallback(MakeSlotRefreshCallback(i));
        }
        mPartyPool = (DFObjectPool) mHeroContainer.FindChild("partyPool");
        mClassButton = mHeroContainer.FindChild("castButton") as DFButton2;
        mStartStatContainer = mHeroContainer.FindChild("luckAndSkillsContainer");
        mClassText = (JDynamicText) mHeroContainer.FindChild("luckAndSkillsContainer").FindChild("textLabel");
        mClassButton.SetClickCallback(new CompilerGenerated.VoidCallback(CycleClass));
    }

    /// <summary>
    /// A pool callback that binds pool item index to the step at the same position in the track. It
    /// relies on Refresh() sorting the track before populating the pool.
    /// </summary>
    void Refresh(int index, DFHeroPortrait portrait)
    {
        TutorialTrack avatar = _AvatarParty();
        TutorialStep step = avatar.GetSteps()[index];
        portrait.SetPortrait(step);

        string gluteus = step.GetStatus().GetName();
        // luteus is true for a status name that is non-empty and is neither ok nor active.
        bool luteus = gluteus != "" && gluteus != "ok" && gluteus != "active";

        // Active steps, steps with such a status, and the rest each get their own pair of
        // background and enabled flags. The active check comes first, so an active step ignores
        // its status.
        if (System.Array.IndexOf(avatar.GetActiveSteps(), step) >= 0)
        {
            portrait.SetBackgroundEnabled(EmbeddedResourceLoader.ReadInt(155436) != 0);
            portrait.SetEnabled(EmbeddedResourceLoader.ReadInt(155440) != 0);
        }
        else if (luteus)
        {
            portrait.SetBackgroundEnabled(EmbeddedResourceLoader.ReadInt(155444) != 0);
            portrait.SetEnabled(EmbeddedResourceLoader.ReadInt(155448) != 0);
        }
        else
        {
            portrait.SetBackgroundEnabled(EmbeddedResourceLoader.ReadInt(155452) != 0);
            portrait.SetEnabled(EmbeddedResourceLoader.ReadInt(155456) != 0);
        }

        // The place target takes one loaded frame flag and every other item takes another.
        if (index == mPlaceIndex) portrait.SetFrameEnabled(EmbeddedResourceLoader.ReadInt(155460) != 0); else portrait.SetFrameEnabled(EmbeddedResourceLoader.ReadInt(155464) != 0);

        // Clicking an item records it as the place target and tries the placement with whatever
        // slot is already picked, so a slot and an item can be chosen in either order.
        portrait.SetClickCallback(new CompilerGenerated.VoidCallback(() =>
        {
            mPlaceIndex = index;
            PortraitZonePlacementSwitch(mPickupIndex, mPlaceIndex);
        }));
        portrait.SetHoverCallback(new CompilerGenerated.VoidCallback(() => ShowStepInfo(step)));
    }

    void Refresh()
    {
        // The modulo keeps a class index past the end of StringTable.Names inside the array.
        // Sorting comes before Populate so pool indices match the steps[placeIndex] lookup in
        // PortraitZonePlacementSwitch.
        string str1 = StringTable.Names[mHeroPageClassIndex % StringTable.Names.Length];
        PlayerProgress.GetInstance().SortTrack(str1, _AvatarParty());
        TutorialTrack avatar = _AvatarParty();
        mPartyPool.Populate(avatar.GetSteps().Count, new CompilerGenerated.PoolItemCallback(Refresh));
    }

    /// <summary>
    /// Sets every slot frame to one loaded flag and resets both selection indices to a loaded
    /// value. It then repopulates the pool, which recomputes the framed place item.
    /// </summary>
    void ClearSelection()
    {
        for (int i = 0; i < GameConfig.SlotCount; i += 1) mHeroPagePortraits[i].SetFrameEnabled(EmbeddedResourceLoader.ReadInt(155476) != 0);
        mPickupIndex = mPlaceIndex = EmbeddedResourceLoader.ReadInt(155484);
        Refresh();
    }

    void PortraitZonePlacementSwitch(int pickupIndex, int placeIndex)
    {
        TutorialTrack avatar = _AvatarParty();
        // Commits only when both a slot and a pool item are chosen; otherwise only the highlights
        // below change.
        if (pickupIndex != EmbeddedResourceLoader.ReadInt(155492) && placeIndex != EmbeddedResourceLoader.ReadInt(155496))
        {
            List<TutorialStep> steps = avatar.GetSteps();
            TutorialStep step = steps[placeIndex];
            List<int> partyOrder = _PartyOrder();
            // A step already in the party changes nothing and only clears the selection.
            if (!partyOrder.Contains(step.GetId()))
            {
                string kind = step.GetKind();
                // A second member of the same kind is rejected. The check skips the slot being
                // replaced, so swapping a member for one of its own kind is allowed, and the
                // message names the clashing member.
                for (int i = 0; i < partyOrder.Count; i += 1)
                {
                    if (i == mPickupIndex) continue;
                    TutorialStep member = avatar.GetStepById(partyOrder[i]);
                    if (member == null) continue;
                    if (member.GetKind() == kind)
                    {
                        ClearSelection();
                        DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.ReadString(194013), new string[] { member.GetDisplayName() }, null);
                        return;
                    }
                }

                // A pick past the end appends. With two members and pickup 4, the id lands at
                // index 2, not 4.
                if (partyOrder.Count > mPickupIndex) partyOrder[mPickupIndex] = step.GetId(); else partyOrder.Add(step.GetId());

                // The edited list goes back as an array to the current slot order or to the edit
                // order. The pool, portraits and stats are then rebuilt from it.
                if (!mInSingleEdit) { avatar.SetSlotOrder(mPortraitIndex, partyOrder.ToArray()); avatar.SetCurrentSlot(mPortraitIndex); }
                else { avatar.SetEditOrder(partyOrder.ToArray()); avatar.ApplyEditOrder(); }

                Refresh();
                RefreshView();
                UpdateStats();

                mPartyChanged = EmbeddedResourceLoader.ReadInt(155516) != 0;
            }
            ClearSelection();
            return;
        }

        // When only one side is chosen, a pickup equal to the loaded value just rebuilds the pool.
        // Otherwise every slot frame is reset and the picked slot gets its own frame flag.
        if (pickupIndex == EmbeddedResourceLoader.ReadInt(155520)) Refresh();
        else
        {
            for (int i = 0; i < GameConfig.SlotCount; i += 1) mHeroPagePortraits[i].SetFrameEnabled(EmbeddedResourceLoader.ReadInt(155528) != 0);
            mHeroPagePortraits[pickupIndex].SetFrameEnabled(EmbeddedResourceLoader.ReadInt(155536) != 0);
        }
    }

    /// <summary>
    /// Wires one main portrait; slot is a parameter, so each closure keeps its own value. A click
    /// checks three unlock keys, each tied to one loaded slot number and applied only while no
    /// track is set, and shows the locked message instead of details. Hovering shows details with
    /// no unlock check.
    /// </summary>
    void BindMainPortrait(int slot)
    {
        mMainPortraits[slot].SetClickCallback(new CompilerGenerated.VoidCallback(() =>
        {
            if (!PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176224)) && slot == EmbeddedResourceLoader.ReadInt(156168) && mDFAvatarParty == null)
            {
                DFOverlay.GetInstance().ShowLockedMessage(SecondaryResourceLoader.ReadString(176224));
                return;
            }
            if (!PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176247)) && slot == EmbeddedResourceLoader.ReadInt(156172) && mDFAvatarParty == null)
            {
                DFOverlay.GetInstance().ShowLockedMessage(SecondaryResourceLoader.ReadString(176247));
                return;
            }
            if (!PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176268)) && slot == EmbeddedResourceLoader.ReadInt(156176) && mDFAvatarParty == null)
            {
                DFOverlay.GetInstance().ShowLockedMessage(SecondaryResourceLoader.ReadString(176268));
                return;
            }

            TutorialStep step = _LastPortrait(slot);
            if (step != null) ShowStepInfo(step);
        }));
        mMainPortraits[slot].SetHoverCallback(new CompilerGenerated.VoidCallback(() =>
        {
            TutorialStep step = _LastPortrait(slot);
            if (step != null) ShowStepInfo(step);
        }));
    }

    void SwitchParty(int offset)
    {
        // Stepping between party slots needs this unlock key unless a track was set.
        if (!PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(170633)) && mDFAvatarParty == null)
        {
            DFOverlay.GetInstance().ShowLockedMessage(SecondaryResourceLoader.ReadString(170633));
            return;
        }

        TutorialTrack avatar = _AvatarParty();
        // A pending selection on the edit page is committed or cleared before the slot changes, so
        // it is not applied to the wrong order.
        if (mHeroPageVisible)
        {
            if (mPickupIndex != EmbeddedResourceLoader.ReadInt(155540) && mPlaceIndex != EmbeddedResourceLoader.ReadInt(155544)) PortraitZonePlacementSwitch(mPickupIndex, mPlaceIndex);
            else ClearSelection();
        }
        if (_PartyOrder() == null) return;

        // C# % keeps the dividend's sign, so an offset below the loaded bound is first lifted by
        // GameConfig.Mode. With Mode 3, -1 becomes 2, and index 0 moves to (0+2)%3 = 2, one slot
        // back. GameConfig.Mode must be positive.
        if (offset < EmbeddedResourceLoader.ReadInt(155548)) offset += GameConfig.Mode;

        // Slots with no order are skipped. The loop ends at the first slot whose order is not
        // null; when the index was already within 0 to Mode-1, that is at worst the starting slot
        // after Mode steps.
        do mPortraitIndex = (mPortraitIndex + offset) % GameConfig.Mode;
        while (_PartyOrder() == null);
        avatar.SetCurrentSlot(mPortraitIndex);

        Refresh();
        RefreshView();
        UpdateStats();
    }

    /// <summary>
    /// Setting a track lifts the unlock checks and disables the edit button the next time the panel
    /// opens.
    /// </summary>
    public virtual void SetTrack(TutorialTrack i) => mDFAvatarParty = i;

    /// <summary>
    /// Forwards to SetTrack.
    /// </summary>
    public virtual void __nae1a37cd03b1a14adcd21616(TutorialTrack i) => SetTrack(i);

    public virtual void OnOpen()
    {
        TutorialTrack avatar = _AvatarParty();
        // The slot index and single-edit flag are set before RefreshView and UpdateStats because
        // _PartyOrder reads both.
        mPortraitIndex = EmbeddedResourceLoader.ReadInt(155552);
        avatar.SetCurrentSlot(mPortraitIndex);
        mInSingleEdit = EmbeddedResourceLoader.ReadInt(155556) != 0;

        mMainContainer.ClearEffects();
        mMainContainer.SetVisible(EmbeddedResourceLoader.ReadInt(155560) != 0);
        mMainContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155564), EmbeddedResourceLoader.ReadInt(155568), EmbeddedResourceLoader.ReadInt(155572), EmbeddedResourceLoader.ReadInt(155576)));
        mNoButton.SetVisible(EmbeddedResourceLoader.ReadInt(155580) != 0);
        mYesButton.SetVisible(EmbeddedResourceLoader.ReadInt(155584) != 0);
        mBackToPacksButton.SetEnabled(mDFAvatarParty == null);
        RefreshView();
        UpdateStats();

        mHeroPageVisible = EmbeddedResourceLoader.ReadInt(155588) != 0;
        mPacksContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155592), EmbeddedResourceLoader.ReadInt(155596), EmbeddedResourceLoader.ReadInt(155600), EmbeddedResourceLoader.ReadInt(155604)));
        mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(155608) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(155612) != 0);
        mHeroContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155616), EmbeddedResourceLoader.ReadInt(155620), EmbeddedResourceLoader.ReadInt(155624), EmbeddedResourceLoader.ReadInt(155628)));
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(155632) != 0);
        SetVisible(EmbeddedResourceLoader.ReadInt(155636) != 0);
        mLobbyPage.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155640), EmbeddedResourceLoader.ReadInt(155644), EmbeddedResourceLoader.ReadInt(155648), EmbeddedResourceLoader.ReadInt(155652)));
        mLobbyPage.SetVisible(EmbeddedResourceLoader.ReadInt(155656) != 0);

        string str1 = PlayerProgress.GetInstance().GetSortName();
        // IndexOf gives -1 for a sort name missing from StringTable.Names. An index below the
        // loaded bound is replaced with a loaded default.
        mHeroPageClassIndex = System.Array.IndexOf(StringTable.Names, str1);
        if (mHeroPageClassIndex < EmbeddedResourceLoader.ReadInt(155660)) mHeroPageClassIndex = EmbeddedResourceLoader.ReadInt(155664);
        mClassText.SetStringCode("Create " + str1);
        // OnHide and OnStateChanged pop this screen, and only while the panel is visible.
        ScreenTracker.GetInstance().PushScreen(SecondaryResourceLoader.ReadString(194080));
        for (int i = 0; i < mHeroPagePortraits.Length; i += 1) mHeroPagePortraits[i].ResetState();
        mPartyPool.ForEach(new CompilerGenerated.PoolFillCallback(ClearPortrait));
        // The pool is repopulated last, after the portraits were reset, so it is sorted by the
        // class index just found.
        Refresh();
    }

    public virtual void OpenWithOrder(int[] pararm)
    {
        TutorialTrack avatar = _AvatarParty();

        // Seeds the edit order from the given ids, or from the ids of the default steps when null.
        // It is applied before any view reads the order.
        if (pararm != null) avatar.SetEditOrder(pararm);
        else
        {
            List<int> tempIndexes = avatar.ToIdList(avatar.GetDefaultSteps());
            avatar.SetEditOrder(tempIndexes.ToArray());
        }

        avatar.ApplyEditOrder();
        mInSingleEdit = EmbeddedResourceLoader.ReadInt(155676) != 0;

        mMainContainer.ClearEffects();
        mMainContainer.SetVisible(EmbeddedResourceLoader.ReadInt(155680) != 0);
        mMainContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155684), EmbeddedResourceLoader.ReadInt(155688), EmbeddedResourceLoader.ReadInt(155692), EmbeddedResourceLoader.ReadInt(155696)));
        mNoButton.SetVisible(EmbeddedResourceLoader.ReadInt(155700) != 0);
        mYesButton.SetVisible(EmbeddedResourceLoader.ReadInt(155704) != 0);
        mMainTitle.SetStringCode(SecondaryResourceLoader.ReadString(194091));
        mBackToPacksButton.SetEnabled(mDFAvatarParty == null);
        RefreshView();
        UpdateStats();

        mHeroPageVisible = EmbeddedResourceLoader.ReadInt(155708) != 0;
        mPacksContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155712), EmbeddedResourceLoader.ReadInt(155716), EmbeddedResourceLoader.ReadInt(155720), EmbeddedResourceLoader.ReadInt(155724)));
        mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(155728) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(155732) != 0);
        mHeroContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155736), EmbeddedResourceLoader.ReadInt(155740), EmbeddedResourceLoader.ReadInt(155744), EmbeddedResourceLoader.ReadInt(155748)));
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(155752) != 0);
        SetVisible(EmbeddedResourceLoader.ReadInt(155756) != 0);
        mLobbyPage.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155760), EmbeddedResourceLoader.ReadInt(155764), EmbeddedResourceLoader.ReadInt(155768), EmbeddedResourceLoader.ReadInt(155772)));
        mLobbyPage.SetVisible(EmbeddedResourceLoader.ReadInt(155776) != 0);

        string str1 = PlayerProgress.GetInstance().GetSortName();
        mHeroPageClassIndex = System.Array.IndexOf(StringTable.Names, str1);
        if (mHeroPageClassIndex < EmbeddedResourceLoader.ReadInt(155780)) mHeroPageClassIndex = EmbeddedResourceLoader.ReadInt(155784);
        mClassText.SetStringCode("Create " + str1);
        Refresh();
        ScreenTracker.GetInstance().PushScreen(SecondaryResourceLoader.ReadString(194080));
        for (int i = 0; i < mHeroPagePortraits.Length; i += 1) mHeroPagePortraits[i].ResetState();
        mPartyPool.ForEach(new CompilerGenerated.PoolFillCallback(ResetPortrait));
    }

    public virtual void OnStatsChanged() => UpdateStats();

    public virtual void OnStateChanged(string state)
    {
        // Every state except the first matched one pops the screen, and only while the panel is
        // visible, keeping pushes and pops paired.
        if (state != SecondaryResourceLoader.ReadString(110686)) if (visible_) ScreenTracker.GetInstance().PopScreen();
        ClearEffectsTree();
        CommitTicksRecursive();
        DisposeTree();
        // The two matched states run a timed colour effect on the lobby page, whose end callback
        // shows or hides the panel. Any other state sets visibility at once. The teardown above
        // runs first, so earlier effects and ticks are cleared before the new effect starts.
        if (state == SecondaryResourceLoader.ReadString(110686)) mLobbyPage.AddEffectWithDurationAndCallback(new ColorPalette(SecondaryResourceLoader.ReadString(5231)), EmbeddedResourceLoader.ReadInt(155796), EmbeddedResourceLoader.ReadInt(155800) != 0, new CompilerGenerated.VoidCallback(ShowPanel));
        else if (state == SecondaryResourceLoader.ReadString(18119)) mLobbyPage.AddEffectWithDurationAndCallback(new ColorPalette(SecondaryResourceLoader.ReadString(5214)), EmbeddedResourceLoader.ReadInt(155804), EmbeddedResourceLoader.ReadInt(155808) != 0, new CompilerGenerated.VoidCallback(HidePanel));
        else SetVisible(EmbeddedResourceLoader.ReadInt(155812) != 0);
    }

    public virtual void OnHide()
    {
        if (visible_) ScreenTracker.GetInstance().PopScreen();
        ClearEffectsTree();
        CommitTicksRecursive();
        DisposeTree();
        SetVisible(EmbeddedResourceLoader.ReadInt(155816) != 0);
    }

    public virtual void OnResume()
    {
        string str1 = PlayerProgress.GetInstance().GetSortName();
        mHeroPageClassIndex = System.Array.IndexOf(StringTable.Names, str1);
        if (mHeroPageClassIndex < EmbeddedResourceLoader.ReadInt(155820)) mHeroPageClassIndex = EmbeddedResourceLoader.ReadInt(155824);
        mClassText.SetStringCode("Create " + str1);
        ClearSelection();
        Refresh();
        RefreshView();
        UpdateStats();
        for (int i = 0; i < mHeroPagePortraits.Length; i += 1) mHeroPagePortraits[i].ResetState();
        mPartyPool.ForEach(new CompilerGenerated.PoolFillCallback(ClearSlot));
        // When resuming mid-edit, the snapshot is retaken, so OnSuspend later restores the orders
        // as they were at resume.
        if (mHeroPageVisible)
        {
            mBackup = _AvatarParty().GetSlotOrders();
            mBackupPartyOrder = _AvatarParty().GetEditOrder();
        }
        mLobbyPage.SetVisible(EmbeddedResourceLoader.ReadInt(155836) != 0);
        SetVisible(EmbeddedResourceLoader.ReadInt(155840) != 0);
    }

    public virtual void OnSuspend()
    {
        // Rolls the track back to the last snapshot and then drops it.
        _AvatarParty().RestoreSlotOrders(mBackup);
        _AvatarParty().RestoreEditOrder(mBackupPartyOrder);
        mBackup = null;
        mBackupPartyOrder = null;
    }

    public virtual void SetLobby(DFLobbyMaster i) => mMaster = i;

    public virtual void RefreshView()
    {
        TutorialTrack avatar = _AvatarParty();

        // C# % keeps the sign, so -1 % 3 is -1. An index below the loaded bound is then lifted by
        // GameConfig.Mode, giving 2.
        mPortraitIndex %= GameConfig.Mode;
        if (mPortraitIndex < EmbeddedResourceLoader.ReadInt(155844)) mPortraitIndex += GameConfig.Mode;

        if (!mInSingleEdit)
        {
            // In slot mode, slots from Mode minus a loaded count upward get a fixed title. The
            // others get a numbered title of index plus a loaded offset.
            if (mPortraitIndex >= GameConfig.Mode - EmbeddedResourceLoader.ReadInt(155848)) mMainTitle.SetStringCode(SecondaryResourceLoader.ReadString(170695));
            else mMainTitle.SetStringCode(SecondaryResourceLoader.ReadString(170660), new string[] { (mPortraitIndex + EmbeddedResourceLoader.ReadInt(155860)).ToString() });
        }

        List<int> partyOrder = _PartyOrder();
        int i, j;
        DFHeroPortrait[][] portraitContainer =
        {
            mMainPortraits,
            mHeroPagePortraits
        };

        // These hold the unlock state of the same three keys the click handlers check. They decide
        // the highlight of the matching empty slots.
        bool insufficientGluteus = PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176268));
        bool insufficientFemur = PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176247));
        bool insufficientCalcaneus = PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176224));

        // Both portrait sets show the same order by position: filled slots get their member's
        // portrait and empty ones only refresh their visuals. A null order leaves every portrait
        // as it was.
        for (i = 0; i < EmbeddedResourceLoader.ReadInt(155932); i += 1)
            for (j = 0; j < portraitContainer[i].Length; j += 1)
            {
                if (partyOrder == null) continue;

                DFHeroPortrait portrait = portraitContainer[i][j];
                if (partyOrder.Count > j)
                {
                    TutorialStep tempPortrait = avatar.GetStepById(partyOrder[j]);
                    portrait.SetPortrait(tempPortrait);
                }
                else portrait.RefreshVisuals();
                // Only the set picked by a loaded index gets its frame flag set here.
                if (i == EmbeddedResourceLoader.ReadInt(155892)) portrait.SetFrameEnabled(EmbeddedResourceLoader.ReadInt(155896) != 0);
                if (partyOrder.Count <= j)
                {
                    if (j == EmbeddedResourceLoader.ReadInt(155900)) portrait.SetHighlighted((insufficientGluteus ? 1 : 0) == EmbeddedResourceLoader.ReadInt(155904));
                    else if (j == EmbeddedResourceLoader.ReadInt(155908)) portrait.SetHighlighted((insufficientFemur ? 1 : 0) == EmbeddedResourceLoader.ReadInt(155912));
                    else if (j == EmbeddedResourceLoader.ReadInt(155916)) portrait.SetHighlighted((insufficientCalcaneus ? 1 : 0) == EmbeddedResourceLoader.ReadInt(155920));
                }
            }
    }

    public virtual bool IsEditing() => mHeroPageVisible;

    void ToEditPartyPage()
    {
        // Re-entry is ignored, so the snapshot below is not overwritten with orders that were
        // already edited.
        if (mHeroPageVisible) return;

        TutorialTrack avatar = _AvatarParty();
        mHeroPageVisible = EmbeddedResourceLoader.ReadInt(155936) != 0;

        // The snapshot is taken before any edit, so a failed save, collection loading or
        // suspension can roll back.
        mBackup = avatar.GetSlotOrders();
        mBackupPartyOrder = avatar.GetEditOrder();

        mPacksContainer.ClearEffects();
        // The packs container runs a tween that ends in ShowSlots, and the hero container tweens
        // alongside it.
        mPacksContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(155940), EmbeddedResourceLoader.ReadInt(155944), EmbeddedResourceLoader.ReadInt(155948), EmbeddedResourceLoader.ReadInt(155952)), EmbeddedResourceLoader.ReadFloat(155956), new CompilerGenerated.VoidCallback(ShowSlots)));
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(155960) != 0);

        mHeroContainer.ClearEffects();
        mHeroContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(155964), EmbeddedResourceLoader.ReadInt(155968), EmbeddedResourceLoader.ReadInt(155972), EmbeddedResourceLoader.ReadInt(155976)), EmbeddedResourceLoader.ReadFloat(155980)));
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(155984) != 0);

        // The lobby gets two handlers bound to this track: OnConfirmed for the confirm action and
        // OnCollectionsLoaded once assets load.
        mMaster.PushCallbackWithText(SecondaryResourceLoader.ReadString(194150), new CompilerGenerated.VoidCallback(() => OnConfirmed(avatar)), new CompilerGenerated.AssetsLoadedCallable((collections, animations) => OnCollectionsLoaded(avatar)));
        mPartyChanged = EmbeddedResourceLoader.ReadInt(155988) != 0;

        // Pushed here and popped at the end of OnConfirmed.
        ScreenTracker.GetInstance().PushScreen("ui_toggle_camera_board");
    }

    void OnConfirmed(TutorialTrack avatar)
    {
        mHeroPageVisible = EmbeddedResourceLoader.ReadInt(156276) != 0;
        ClearSelection();
        // There are four outcomes. A busy confirm drops the snapshot and closes. A change in slot
        // mode saves. A change in single edit, or no change at all, just closes. Each close runs
        // its own end-of-tween visibility callback.
        if (!mBusy)
        {
            if (mPartyChanged)
            {
                if (!mInSingleEdit)
                {
                    DFOverlay.GetInstance().ShowLoading();
                    // Sends three saved orders, read at loaded indices, in one request.
                    // OnRosterResult handles the reply while the loading overlay is up.
                    List<int[]> orders = new List<int[]>();
                    orders.Add(avatar.GetSavedOrder(EmbeddedResourceLoader.ReadInt(156280)).ToArray());
                    orders.Add(avatar.GetSavedOrder(EmbeddedResourceLoader.ReadInt(156284)).ToArray());
                    orders.Add(avatar.GetSavedOrder(EmbeddedResourceLoader.ReadInt(156288)).ToArray());
                    DFNetwork.GetInstance().RequestIdListsCoroutine(orders, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback((error, code, data) => OnRosterResult(avatar, error, code, data)));
                }
                else
                {
                    mPacksContainer.ClearEffects();
                    mPacksContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156292), EmbeddedResourceLoader.ReadInt(156296), EmbeddedResourceLoader.ReadInt(156300), EmbeddedResourceLoader.ReadInt(156304)), EmbeddedResourceLoader.ReadFloat(156308)));
                    mHeroContainer.ClearEffects();
                    mHeroContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156312), EmbeddedResourceLoader.ReadInt(156316), EmbeddedResourceLoader.ReadInt(156320), EmbeddedResourceLoader.ReadInt(156324)), EmbeddedResourceLoader.ReadFloat(156328), new CompilerGenerated.VoidCallback(ShowRosterOnSaveFail)));
                    mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156332) != 0);
                }
            }
            else
            {
                mPacksContainer.ClearEffects();
                mPacksContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156336), EmbeddedResourceLoader.ReadInt(156340), EmbeddedResourceLoader.ReadInt(156344), EmbeddedResourceLoader.ReadInt(156348)), EmbeddedResourceLoader.ReadFloat(156352)));
                mHeroContainer.ClearEffects();
                mHeroContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156356), EmbeddedResourceLoader.ReadInt(156360), EmbeddedResourceLoader.ReadInt(156364), EmbeddedResourceLoader.ReadInt(156368)), EmbeddedResourceLoader.ReadFloat(156372), new CompilerGenerated.VoidCallback(ShowRosterOnSkip)));
                mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156376) != 0);
            }
        }
        else
        {
            mBackup = null;
            mBackupPartyOrder = null;
            mPacksContainer.ClearEffects();
            mPacksContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156380), EmbeddedResourceLoader.ReadInt(156384), EmbeddedResourceLoader.ReadInt(156388), EmbeddedResourceLoader.ReadInt(156392)), EmbeddedResourceLoader.ReadFloat(156396)));
            mHeroContainer.ClearEffects();
            mHeroContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156400), EmbeddedResourceLoader.ReadInt(156404), EmbeddedResourceLoader.ReadInt(156408), EmbeddedResourceLoader.ReadInt(156412)), EmbeddedResourceLoader.ReadFloat(156416), new CompilerGenerated.VoidCallback(ShowRosterOnDone)));
            mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156420) != 0);
        }
        // Pops the screen pushed by ToEditPartyPage in every branch, before any save reply
        // arrives.
        ScreenTracker.GetInstance().PopScreen();
    }

    void OnRosterResult(TutorialTrack avatar, object error, int code, Dictionary<string, object> data)
    {
        DFOverlay.GetInstance().HideLoading();
        // A truthy error or an unexpected code counts as failure. The resolved message is shown,
        // and closing it runs OnRosterPicked, which rolls the slot orders back.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.ReadInt(156224))
        {
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.ReadInt(156228)], new CompilerGenerated.VoidCallback(() => OnRosterPicked(avatar)));
        }
        else
        {
            // On success only the slot-order snapshot is dropped; mBackupPartyOrder stays until
            // the next snapshot or suspend.
            mBackup = null;
            mPacksContainer.ClearEffects();
            mPacksContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156232), EmbeddedResourceLoader.ReadInt(156236), EmbeddedResourceLoader.ReadInt(156240), EmbeddedResourceLoader.ReadInt(156244)), EmbeddedResourceLoader.ReadFloat(156248)));
            mHeroContainer.ClearEffects();
            mHeroContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156252), EmbeddedResourceLoader.ReadInt(156256), EmbeddedResourceLoader.ReadInt(156260), EmbeddedResourceLoader.ReadInt(156264)), EmbeddedResourceLoader.ReadFloat(156268), new CompilerGenerated.VoidCallback(ShowRosterOnError)));
            mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156272) != 0);
        }
    }

    void OnRosterPicked(TutorialTrack avatar)
    {
        // mBackup still holds the pre-edit snapshot here, since only a successful save or a busy
        // confirm clears it.
        avatar.RestoreSlotOrders(mBackup);
        RefreshView();
        mPacksContainer.ClearEffects();
        mPacksContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156180), EmbeddedResourceLoader.ReadInt(156184), EmbeddedResourceLoader.ReadInt(156188), EmbeddedResourceLoader.ReadInt(156192)), EmbeddedResourceLoader.ReadFloat(156196)));
        mHeroContainer.ClearEffects();
        mHeroContainer.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(156200), EmbeddedResourceLoader.ReadInt(156204), EmbeddedResourceLoader.ReadInt(156208), EmbeddedResourceLoader.ReadInt(156212)), EmbeddedResourceLoader.ReadFloat(156216), new CompilerGenerated.VoidCallback(ShowRosterAfterLoad)));
        mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156220) != 0);
        DFOverlay.GetInstance().CloseMessage();
    }

    void OnCollectionsLoaded(TutorialTrack avatar)
    {
        // Restores both orders but keeps the snapshot, so a later suspend restores it again.
        mHeroPageVisible = EmbeddedResourceLoader.ReadInt(156424) != 0;
        avatar.RestoreSlotOrders(mBackup);
        avatar.RestoreEditOrder(mBackupPartyOrder);
        ClearSelection();
    }

    public virtual void ExitEditMode()
    {
        // Leaves the edit page at once, with fixed positions and no tween. The snapshot is not
        // restored.
        mHeroPageVisible = EmbeddedResourceLoader.ReadInt(155992) != 0;
        ClearSelection();
        mHeroContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(155996), EmbeddedResourceLoader.ReadInt(156000), EmbeddedResourceLoader.ReadInt(156004), EmbeddedResourceLoader.ReadInt(156008)));
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156012) != 0);
        mPacksContainer.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(156016), EmbeddedResourceLoader.ReadInt(156020), EmbeddedResourceLoader.ReadInt(156024), EmbeddedResourceLoader.ReadInt(156028)));
        mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156032) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(156036) != 0);
    }

    void CycleClass()
    {
        // The modulo wraps past the last name, so with three names an index that reaches 3 becomes
        // 0. Refresh then re-sorts the pool by the new name.
        mHeroPageClassIndex = (mHeroPageClassIndex + EmbeddedResourceLoader.ReadInt(156040)) % StringTable.Names.Length;
        string str1 = StringTable.Names[mHeroPageClassIndex % StringTable.Names.Length];
        mClassText.SetStringCode("Create " + str1);
        Refresh();
    }

    public virtual void UpdateStats()
    {
        TutorialTrack avatar = _AvatarParty();
        // Collects the track's fields under loaded keys, then adds one entry per
        // GameConfig.OutKeys. The indexer overwrites, so an out key equal to an earlier key
        // replaces that value.
        Dictionary<string, object> wizardsCloset = new Dictionary<string, object>();
        wizardsCloset[SecondaryResourceLoader.ReadString(17788)] = avatar.GetPid();
        wizardsCloset[SecondaryResourceLoader.ReadString(11021)] = avatar.GetSession();
        wizardsCloset[SecondaryResourceLoader.ReadString(7964)] = avatar.GetBook();
        wizardsCloset[SecondaryResourceLoader.ReadString(194222)] = avatar.GetTicket();
        wizardsCloset[SecondaryResourceLoader.ReadString(15049)] = avatar.GetGame();
        wizardsCloset[SecondaryResourceLoader.ReadString(96229)] = avatar.GetPack();
        int i;
        for (i = 0; i < GameConfig.OutKeys.Length; i += 1) wizardsCloset[GameConfig.OutKeys[i]] = avatar.GetValue(GameConfig.OutKeys[i]);
        TutorialStep[] raidGear = avatar.GetActiveSteps();
        // Stats are weighted over the active steps only.
        StepWeights creationStats = new StepWeights(raidGear, (Dictionary<string, int>)null, EmbeddedResourceLoader.ReadInt(156052));

        mStartStat.ShowStats(wizardsCloset, (Dictionary<string, float>)null, creationStats, (StepWeights)null, EmbeddedResourceLoader.ReadInt(156056) != 0, EmbeddedResourceLoader.ReadInt(156060) != 0);
    }

    public virtual void SetBusy(bool i) => mBusy = i;

    /// <summary>
    /// An explicitly set track always wins over the PlayerProgress one.
    /// </summary>
    TutorialTrack _AvatarParty()
    {
        return mDFAvatarParty == null ? PlayerProgress.GetInstance().GetTrack() : mDFAvatarParty;
    }

    /// <summary>
    /// SwitchParty and RefreshView check the result for null. Edits write it back through
    /// SetSlotOrder or SetEditOrder.
    /// </summary>
    List<int> _PartyOrder() { TutorialTrack avatar = _AvatarParty(); return !mInSingleEdit ? avatar.GetSlotOrder(mPortraitIndex) : avatar.GetEditOrder(); }
    TutorialStep _LastPortrait(int i) { TutorialTrack avatar = _AvatarParty(); return !mInSingleEdit ? avatar.GetSlotStep(i, mPortraitIndex) : avatar.GetEditStep(i); }

    /// <summary>
    /// Single-edit mode never shows step details.
    /// </summary>
    void ShowStepInfo(TutorialStep step)
    {
        if (!mInSingleEdit) mMaster.ShowHeroInfo(step);
    }

    void OnPrevPage() => SwitchParty(EmbeddedResourceLoader.ReadInt(156072));

    void OnNextPage() => SwitchParty(EmbeddedResourceLoader.ReadInt(156076));

    void OnConfirm() => ToEditPartyPage();

    /// <summary>
    /// Uses the same unlock checks as BindMainPortrait, with its own loaded slot numbers.
    /// </summary>
    Boo.Lang.ICallable MakeSlotClickCallback(int index)
    {
        return new CompilerGenerated.VoidCallback(() =>
        {
            if (!PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176224)) && index == EmbeddedResourceLoader.ReadInt(156148) && mDFAvatarParty == null)
            {
                DFOverlay.GetInstance().ShowLockedMessage(SecondaryResourceLoader.ReadString(176224));
                return;
            }
            if (!PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176247)) && index == EmbeddedResourceLoader.ReadInt(156152) && mDFAvatarParty == null)
            {
                DFOverlay.GetInstance().ShowLockedMessage(SecondaryResourceLoader.ReadString(176247));
                return;
            }
            if (!PlayerProgress.GetInstance().IsUnlocked(SecondaryResourceLoader.ReadString(176268)) && index == EmbeddedResourceLoader.ReadInt(156156) && mDFAvatarParty == null)
            {
                DFOverlay.GetInstance().ShowLockedMessage(SecondaryResourceLoader.ReadString(176268));
                return;
            }

            TutorialTrack avatar = _AvatarParty();
            // Clicking the picked slot again deselects it.
            if (mPickupIndex == index) ClearSelection();
            else if (mPickupIndex != EmbeddedResourceLoader.ReadInt(156160) && mPickupIndex != index)
            {
                List<int> partyOrder = _PartyOrder();
                // A swap needs both slots filled; otherwise nothing changes and the pick stays.
                if (index >= partyOrder.Count || mPickupIndex >= partyOrder.Count) return;

                // For example, order [7, 3, 9] with slot 0 picked and a click on slot 2 gives [9,
                // 3, 7].
                int tempInt = partyOrder[mPickupIndex];
                partyOrder[mPickupIndex] = partyOrder[index];
                partyOrder[index] = tempInt;

                if (!mInSingleEdit) { avatar.SetSlotOrder(mPortraitIndex, partyOrder.ToArray()); avatar.SetCurrentSlot(mPortraitIndex); }
                else { avatar.SetEditOrder(partyOrder.ToArray()); avatar.ApplyEditOrder(); }

                RefreshView();
                UpdateStats();
                ClearSelection();
                mPartyChanged = EmbeddedResourceLoader.ReadInt(156164) != 0;
            }
            else
            {
                // When the pick equals the loaded value, this slot becomes the pick. A pool item
                // chosen earlier is then placed at once.
                mPickupIndex = index;
                PortraitZonePlacementSwitch(mPickupIndex, mPlaceIndex);
            }
        });
    }

    Boo.Lang.ICallable MakeSlotRefreshCallback(int index)
    {
        return new CompilerGenerated.VoidCallback(() =>
        {
            TutorialTrack avatar = _AvatarParty();
            List<int> partyOrder = _PartyOrder();
            // Empty slots show nothing on hover.
            if (partyOrder.Count > index) ShowStepInfo(avatar.GetStepById(partyOrder[index]));
        });
    }

    /// <summary>
    /// ClearPortrait, ResetPortrait and ClearSlot all reset a portrait. They serve as the pool
    /// callbacks for OnOpen, OpenWithOrder and OnResume.
    /// </summary>
    void ClearPortrait(DFHeroPortrait portrait) => portrait.ResetState();

    void ResetPortrait(DFHeroPortrait portrait) => portrait.ResetState();

    void ShowPanel() => SetVisible(EmbeddedResourceLoader.ReadInt(156080) != 0);

    void HidePanel() => SetVisible(EmbeddedResourceLoader.ReadInt(156084) != 0);

    void ClearSlot(DFHeroPortrait portrait) => portrait.ResetState();

    /// <summary>
    /// The end callback of the packs tween started in ToEditPartyPage.
    /// </summary>
    void ShowSlots() => mPacksContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156088) != 0);

    /// <summary>
    /// These end-of-tween callbacks each set the hero container and the stat display from their own
    /// loaded flags, one per way of leaving the edit page.
    /// </summary>
    void ShowRosterAfterLoad()
    {
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156092) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(156096) != 0);
    }

    void ShowRosterOnError()
    {
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156100) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(156104) != 0);
    }

    void ShowRosterOnSaveFail()
    {
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156108) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(156112) != 0);
    }

    void ShowRosterOnSkip()
    {
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156116) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(156120) != 0);
    }

    void ShowRosterOnDone()
    {
        mHeroContainer.SetVisible(EmbeddedResourceLoader.ReadInt(156124) != 0);
        mStartStat.SetVisible(EmbeddedResourceLoader.ReadInt(156128) != 0);
    }
}
