/*
 * Runs a two-tab quest panel. uPanel lists ExtraRecord log entries, with a summary meter, a reward
 * icon and a reset timer; cPanel lists ProductEntry overviews filtered by a category that
 * CycleCategory steps through. ShowPage picks the starting tab from a PlayerProgress value and
 * pushes a screen; HandleCommand pops it and animates the panel out or in. The tab buttons call
 * SwitchTab, which is blocked while questUpdated is true; that flag is set at the start of a
 * switch and set again by the transition's completion callback. Each object pool binds rows by
 * index into the matching sorted list, through BindLogEntry or BindOverview.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Core;

[Serializable]
public class DFQuestPanel : JObject {

	/// <summary>
	/// The category values CycleCategory rotates through. They are built once in the static
	/// constructor, and their order there sets the rotation order.
	/// </summary>
	[NonSerialized]
	static string[] Filters;

	/// <summary>
	/// Starts as the same value the static constructor stores in Filters. RefreshFilteredQuests
	/// treats that value as "keep every entry".
	/// </summary>
	string mFilter = SecondaryResourceLoader.bxs(116817);
	string mTab;
	/// <summary>
	/// While true, SwitchTab returns at once, so a tab change cannot start during another one. It
	/// is set by ShowPage, SwitchTab and the two Finish callbacks.
	/// </summary>
	bool questUpdated;

	DFButton2 aButton;
	DFButton2 fButton;
	/// <summary>
	/// Button in cPanel that advances the category filter.
	/// </summary>
	DFButton2 __categoryButton;

	JObject uPanel;
	JObject cPanel;

	DFLobbyMaster __masterRef;
	JObject __objRef;
	DFObjectPool __objectPool_u;
	DFObjectPool __objectPool_c;

	JDynamicText __categoryText;
	DFRewardItem __rewardItem;
	DFPartyHPMeter __Playerhp;
	JTimer __resetTimer;

	/// <summary>
	/// Rebuilt by RefreshFilteredQuests and read by index in BindOverview, so the two must stay in
	/// step with the pool's count.
	/// </summary>
	List<ProductEntry> __dfQuestOverviewInfoList;
	/// <summary>
	/// Rebuilt by RefreshActiveQuests and read by index in BindLogEntry.
	/// </summary>
	List<ExtraRecord> __dfQuestLogEntryInfoList;

	/// <summary>
	/// The array size and each slot index come from lookups. CycleCategory relies on every slot
	/// being filled, because it indexes Filters with a modulo of its length.
	/// </summary>
	static DFQuestPanel() {
		string[] filters = new string[EmbeddedResourceLoader.bxn(181252)];
		filters[EmbeddedResourceLoader.bxn(181256)] = SecondaryResourceLoader.bxs(116817);
		filters[EmbeddedResourceLoader.bxn(181260)] = SecondaryResourceLoader.bxs(200358);
		filters[EmbeddedResourceLoader.bxn(181264)] = SecondaryResourceLoader.bxs(95564);
		filters[EmbeddedResourceLoader.bxn(181268)] = SecondaryResourceLoader.bxs(202273);
		filters[EmbeddedResourceLoader.bxn(181272)] = SecondaryResourceLoader.bxs(202284);
		Filters = filters;
	}

	/// <summary>
	/// Both tab buttons share the same enabled and disabled styling callbacks, so only the tab's
	/// state changes its look. uPanel and cPanel each hold an object pool child under the same
	/// name.
	/// </summary>
	public override void OnInitialize() {
		__objRef = FindChild(SecondaryResourceLoader.bxs(160861));

		Boo.Lang.ICallable a = new CompilerGenerated.ButtonCallback(StyleActiveTab);
		Boo.Lang.ICallable b = new CompilerGenerated.ButtonCallback(StyleAvailableTab);

		aButton = (DFButton2)__objRef.FindChild(SecondaryResourceLoader.bxs(201979));
		fButton = (DFButton2)__objRef.FindChild(SecondaryResourceLoader.bxs(202004));

		aButton.SetEnabledCallback(a);
		aButton.SetDisabledCallback(b);

		fButton.SetEnabledCallback(a);
		fButton.SetDisabledCallback(b);

		aButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(ShowAvailableQuests));
		fButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(ShowActiveQuests));

		uPanel = __objRef.FindChild(SecondaryResourceLoader.bxs(202043));
		cPanel = __objRef.FindChild(SecondaryResourceLoader.bxs(202062));

		__objectPool_u = (DFObjectPool)uPanel.FindChild(SecondaryResourceLoader.bxs(202095));
		__objectPool_c = (DFObjectPool)cPanel.FindChild(SecondaryResourceLoader.bxs(202095));

		__categoryButton = (DFButton2)cPanel.FindChild(SecondaryResourceLoader.bxs(202116));
		__categoryText = (JDynamicText)cPanel.FindByPath(SecondaryResourceLoader.bxs(202161));
		__Playerhp = (DFPartyHPMeter)uPanel.FindChild(SecondaryResourceLoader.bxs(112525));
		__rewardItem = (DFRewardItem)uPanel.FindChild(SecondaryResourceLoader.bxs(112615));
		__resetTimer = (JTimer)uPanel.FindByPath(SecondaryResourceLoader.bxs(202190));

		__categoryButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(CycleCategory));
	}

	public virtual void SetLobbyMaster(DFLobbyMaster _) {
		__masterRef = _;
	}

	/// <summary>
	/// The argument is compared with the same value HandleCommand treats as its hide command, and
	/// that choice sets the entry position and effect. The PlayerProgress threshold then chooses
	/// which tab opens, and only that tab's list is rebuilt.
	/// </summary>
	public virtual void ShowPage(string _) {
		__objRef.ClearEffects();

		if (_ == SecondaryResourceLoader.bxs(110686)) {
			__objRef.SetPosition(ColorPalette.DefaultTint);

			__objRef.AddEffect(new ColorPalette(SecondaryResourceLoader.bxs(111004)));
		} else {
			__objRef.SetPosition(ColorPalette.HighlightTint);

			__objRef.AddEffect(new ColorPalette(SecondaryResourceLoader.bxs(5254)));
		}

		if (PlayerProgress.mbt().__n6e61200f6320e9f257233a7b() > EmbeddedResourceLoader.bxn(180836)) {
			mTab = SecondaryResourceLoader.bxs(174067);

			aButton.SetEnabled(EmbeddedResourceLoader.bxn(180840) != 0, EmbeddedResourceLoader.bxn(180844) != 0);
			fButton.SetEnabled(EmbeddedResourceLoader.bxn(180848) != 0, EmbeddedResourceLoader.bxn(180852) != 0);

			RefreshFilteredQuests();

			cPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(180856), EmbeddedResourceLoader.bxn(180860), EmbeddedResourceLoader.bxn(180864), EmbeddedResourceLoader.bxn(180868)));

			cPanel.SetVisible(EmbeddedResourceLoader.bxn(180872) != 0);
			uPanel.SetVisible(EmbeddedResourceLoader.bxn(180876) != 0);

			__objectPool_c.SetScrollPosition(EmbeddedResourceLoader.bxn(180880));
		} else {
			mTab = SecondaryResourceLoader.bxs(170424);

			aButton.SetEnabled(EmbeddedResourceLoader.bxn(180884) != 0, EmbeddedResourceLoader.bxn(180888) != 0);
			fButton.SetEnabled(EmbeddedResourceLoader.bxn(180892) != 0, EmbeddedResourceLoader.bxn(180896) != 0);

			RefreshActiveQuests();

			uPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(180900), EmbeddedResourceLoader.bxn(180904), EmbeddedResourceLoader.bxn(180908), EmbeddedResourceLoader.bxn(180912)));

			uPanel.SetVisible(EmbeddedResourceLoader.bxn(180916) != 0);
			cPanel.SetVisible(EmbeddedResourceLoader.bxn(180920) != 0);

			__objectPool_u.SetScrollPosition(EmbeddedResourceLoader.bxn(180924));
		}

		SetVisible(EmbeddedResourceLoader.bxn(180928) != 0);

		// questUpdated is reset on every showing, and the screen is pushed last. HandleCommand
		// pops it only while the panel is still visible.
		questUpdated = EmbeddedResourceLoader.bxn(180932) != 0;

		ScreenTracker.GetInstance().PushScreen(SecondaryResourceLoader.bxs(202217));
	}

	public virtual void RefreshActiveQuests() {
		// Records whose category matches a lookup value feed __rewardItem instead of the list.
		// Every other record is listed, and its progress is added to the sum and counted.
		List<ExtraRecord> messageDisplayAnswerList = DataManager.fej().__n79c2a5503350b435a0038d95();
		Dictionary<string, int> a = PlayerProgress.mbt().__nd0e0ac21f98f0adaa987fd20();

		__dfQuestLogEntryInfoList = new List<ExtraRecord>();

		int entryCount = EmbeddedResourceLoader.bxn(180936);
		float progressTotal = EmbeddedResourceLoader.bxn(180940);

		for (int i = EmbeddedResourceLoader.bxn(180944); i < messageDisplayAnswerList.Count; i += EmbeddedResourceLoader.bxn(180952)) if (messageDisplayAnswerList[i].__n4bf5122f344554c53bde2ebb() == SecondaryResourceLoader.bxs(112810)) __rewardItem.__nd41ab920863795a707bd1797(messageDisplayAnswerList[i].__n8f11b05da785e43e713d0377()); else {
			__dfQuestLogEntryInfoList.Add(messageDisplayAnswerList[i]);

			progressTotal += messageDisplayAnswerList[i].__nc555eab45d08845ae9f10d45();
			entryCount += EmbeddedResourceLoader.bxn(180948);
		}

		__dfQuestLogEntryInfoList.Sort(CompilerGenerated.SortAdapter.Adapt(new CompilerGenerated.EntryComparer(CompareLogEntries)));

		// If reading the reset time throws, the error is logged and the timer falls back to the
		// current local time plus a fixed number of hours, so it still gets an end time.
		try {
			__resetTimer.SetEndTime(PlayerProgress.mbt().__n87cf0485a965650b3ff1c6f5());
		} catch(Exception ex) {
			Debug.LogError(ex);

			__resetTimer.SetEndTime(DateTime.Now.AddHours(EmbeddedResourceLoader.bxn(180956)));
		}

		__Playerhp.__n843c31b0edd6b40adaecd13c(EmbeddedResourceLoader.bxn(180960));
		// The meter animates to the summed progress divided by the entry counter, after a reset
		// call just before it.
		__Playerhp.AnimateTo(progressTotal / entryCount, EmbeddedResourceLoader.bxn(180964));

		// The pool receives the count and a binder that indexes __dfQuestLogEntryInfoList. That is
		// why the list is sorted before this call.
		__objectPool_u.__neacf92248fb326c695e12781(__dfQuestLogEntryInfoList.Count, new CompilerGenerated.ItemBinder2(BindLogEntry));
	}

	/// <summary>
	/// Each record gets a flag: its progress is compared with a threshold, and only then is its
	/// other value checked for absence from a PlayerProgress array. Records with different flags
	/// are ordered by flag; records with the same flag are ordered by that other value, and equal
	/// values compare as equal.
	/// </summary>
	int CompareLogEntries(ExtraRecord _, ExtraRecord __) {
		bool hC = (_.__nc555eab45d08845ae9f10d45() < EmbeddedResourceLoader.bxn(180968) ? 1 : 0) == EmbeddedResourceLoader.bxn(180972);
		if (hC) {
			hC = Array.IndexOf<int>(PlayerProgress.mbt().__n36137e914a7dc19b93434096(), _.__nffe679bb831c95b67dc17819()) < EmbeddedResourceLoader.bxn(180976);
		}

		bool isC = (__.__nc555eab45d08845ae9f10d45() < EmbeddedResourceLoader.bxn(180980) ? 1 : 0) == EmbeddedResourceLoader.bxn(180984);
		if (isC) {
			isC = Array.IndexOf<int>(PlayerProgress.mbt().__n36137e914a7dc19b93434096(), __.__nffe679bb831c95b67dc17819()) < EmbeddedResourceLoader.bxn(180988);
		}

		return hC && !isC ? EmbeddedResourceLoader.bxn(180992) :
				!hC && isC ? EmbeddedResourceLoader.bxn(180996) :
				_.__nffe679bb831c95b67dc17819() < __.__nffe679bb831c95b67dc17819() ? EmbeddedResourceLoader.bxn(181000) :
				_.__nffe679bb831c95b67dc17819() > __.__nffe679bb831c95b67dc17819() ? EmbeddedResourceLoader.bxn(181004) : EmbeddedResourceLoader.bxn(181008);
	}

	/// <summary>
	/// Rebuilds the overview list from DataManager. An entry is dropped only when the filter is not
	/// the "keep all" value and the entry's category differs from the filter. The list is sorted,
	/// the category label is set from a key prefix plus mFilter, and the pool is rebound.
	/// </summary>
	public virtual void RefreshFilteredQuests() {
		List<ProductEntry> activeQuestInfo = DataManager.fej().__ne1f45a611e007e297bc0ed3e();

		__dfQuestOverviewInfoList = new List<ProductEntry>();

		for (int i = EmbeddedResourceLoader.bxn(181012); i < activeQuestInfo.Count; i += EmbeddedResourceLoader.bxn(181016)) {
			if (mFilter != SecondaryResourceLoader.bxs(116817)) if (activeQuestInfo[i].__n9652595f37edd08c51dfa265() != mFilter) {
				continue;
			}
			__dfQuestOverviewInfoList.Add(activeQuestInfo[i]);
		}
		__dfQuestOverviewInfoList.Sort(CompilerGenerated.SummaryAdapter.Adapt(new CompilerGenerated.SummaryComparer(CompareOverviews)));

		__categoryText.SetStringCode(SecondaryResourceLoader.bxs(202230) + mFilter);
		__objectPool_c.__neacf92248fb326c695e12781(__dfQuestOverviewInfoList.Count, new CompilerGenerated.ItemBinder2(BindOverview));
	}

	/// <summary>
	/// A flag taken from one field against a threshold orders entries first; ties are broken by a
	/// second numeric value, smaller before larger or the other way depending on the looked-up
	/// return values.
	/// </summary>
	int CompareOverviews(ProductEntry _, ProductEntry __) {
		bool a = (_.__n01ba4719c80b6fe911b091a7() < EmbeddedResourceLoader.bxn(181020) ? 1 : 0) == EmbeddedResourceLoader.bxn(181024);
		bool b = (__.__n01ba4719c80b6fe911b091a7() < EmbeddedResourceLoader.bxn(181028) ? 1 : 0) == EmbeddedResourceLoader.bxn(181032);

		return a && !b ? EmbeddedResourceLoader.bxn(181036) :
				!a && b ? EmbeddedResourceLoader.bxn(181040) :
				_.__nc555eab45d08845ae9f10d45() < __.__nc555eab45d08845ae9f10d45() ? EmbeddedResourceLoader.bxn(181044) :
				_.__nc555eab45d08845ae9f10d45() > __.__nc555eab45d08845ae9f10d45() ? EmbeddedResourceLoader.bxn(181048) : EmbeddedResourceLoader.bxn(181052);
	}

	public virtual void HandleCommand(string _) {
		// The screen pushed by ShowPage is popped only for commands other than the hide value, and
		// only while the panel is visible.
		if (_ != SecondaryResourceLoader.bxs(110686) && visible_) ScreenTracker.GetInstance().PopScreen();

		__objRef.ClearEffects();

		// Two known commands run a timed effect and then hide or show the panel when it finishes;
		// any other command sets visibility immediately.
		if (_ == SecondaryResourceLoader.bxs(110686)) __objRef.AddEffectWithDurationAndCallback(new ColorPalette(SecondaryResourceLoader.bxs(5231)), EmbeddedResourceLoader.bxn(181056), EmbeddedResourceLoader.bxn(181060) != 0, new CompilerGenerated.VoidCallback(HidePanel));
		else if (_ == SecondaryResourceLoader.bxs(18119)) __objRef.AddEffectWithDurationAndCallback(new ColorPalette(SecondaryResourceLoader.bxs(5214)), EmbeddedResourceLoader.bxn(181064), EmbeddedResourceLoader.bxn(181068) != 0, new CompilerGenerated.VoidCallback(ShowPanel));
		else SetVisible(EmbeddedResourceLoader.bxn(181072) != 0);
	}

	/// <summary>
	/// Called by the pool for each visible row index. The row's click handlers read the lobby only
	/// when clicked, so setting it after the refresh is enough.
	/// </summary>
	void BindLogEntry(int _, DFQuestItem __) {
		__.RefreshProgress(__dfQuestLogEntryInfoList[_]);
		__.SetLobbyMaster(__masterRef);
	}
	void BindOverview(int _, DFQuestItem __) {
		__.Refresh(__dfQuestOverviewInfoList[_]);
		__.SetLobbyMaster(__masterRef);
	}

	/// <summary>
	/// Does nothing for the tab already open or while questUpdated is set. Otherwise it sets the
	/// guard, places both panels, starts effects whose completion callback writes the guard again,
	/// rebuilds only the incoming tab's list and resets that pool's scroll.
	/// </summary>
	void SwitchTab(string _) {
		if (mTab == _) return;
		if (questUpdated) return;

		mTab = _;

		uPanel.ClearEffects();
		cPanel.ClearEffects();

		questUpdated = EmbeddedResourceLoader.bxn(181076) != 0;

		if (_ == SecondaryResourceLoader.bxs(174067)) {
			uPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(181080), EmbeddedResourceLoader.bxn(181084), EmbeddedResourceLoader.bxn(181088), EmbeddedResourceLoader.bxn(181092)));

			cPanel.SetPosition(ColorPalette.DefaultTint);

			uPanel.AddEffectWithRepeat(new ColorPalette(SecondaryResourceLoader.bxs(5231)), EmbeddedResourceLoader.bxn(181096), EmbeddedResourceLoader.bxn(181100) != 0);
			cPanel.AddEffectWithDurationAndCallback(new ColorPalette(SecondaryResourceLoader.bxs(109576)), EmbeddedResourceLoader.bxn(181104), EmbeddedResourceLoader.bxn(181108) != 0, new CompilerGenerated.CallableWrapper(FinishActiveTransition));

			aButton.SetEnabled(EmbeddedResourceLoader.bxn(181112) != 0);
			fButton.SetEnabled(EmbeddedResourceLoader.bxn(181116) != 0);
			RefreshFilteredQuests();

			__objectPool_c.SetScrollPosition(EmbeddedResourceLoader.bxn(181120));

			uPanel.SetVisible(EmbeddedResourceLoader.bxn(181124) != 0);
			cPanel.SetVisible(EmbeddedResourceLoader.bxn(181128) != 0);
		} else {
			uPanel.SetPosition(ColorPalette.HighlightTint);
			cPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(181132), EmbeddedResourceLoader.bxn(181136), EmbeddedResourceLoader.bxn(181140), EmbeddedResourceLoader.bxn(181144)));

			uPanel.AddEffect(new ColorPalette(SecondaryResourceLoader.bxs(5254)));
			cPanel.AddEffectWithDurationAndCallback(new ColorPalette(SecondaryResourceLoader.bxs(5214)), EmbeddedResourceLoader.bxn(181148), EmbeddedResourceLoader.bxn(181152) != 0, new CompilerGenerated.CallableWrapper(FinishAvailableTransition));

			aButton.SetEnabled(EmbeddedResourceLoader.bxn(181156) != 0);
			fButton.SetEnabled(EmbeddedResourceLoader.bxn(181160) != 0);
			RefreshActiveQuests();

			__objectPool_u.SetScrollPosition(EmbeddedResourceLoader.bxn(181164));

			uPanel.SetVisible(EmbeddedResourceLoader.bxn(181168) != 0);
			cPanel.SetVisible(EmbeddedResourceLoader.bxn(181172) != 0);
		}
	}

	/// <summary>
	/// Used as the enabled callback of both tab buttons. It restyles the button's label, with
	/// border width and colour, and changes only the w component of the button's position.
	/// </summary>
	internal void StyleActiveTab(DFButton2 _) {
		JDynamicText jText = _.FindChild(SecondaryResourceLoader.bxs(9791)) as JDynamicText;

		jText.SetBorderWidth(EmbeddedResourceLoader.bxn(181176));
		jText.SetBaseColor(new Color(EmbeddedResourceLoader.ste(181180), EmbeddedResourceLoader.ste(181184), EmbeddedResourceLoader.ste(181188), EmbeddedResourceLoader.bxn(181192)));

		Vector4 theNewBPos = _.GetPosition();

		theNewBPos.w = EmbeddedResourceLoader.bxn(181196);

		_.SetPosition(theNewBPos);
	}

	/// <summary>
	/// The disabled counterpart of StyleActiveTab, with different lookup values for the same three
	/// properties.
	/// </summary>
	internal void StyleAvailableTab(DFButton2 _) {
		JDynamicText jText = _.FindChild(SecondaryResourceLoader.bxs(9791)) as JDynamicText;

		jText.SetBorderWidth(EmbeddedResourceLoader.bxn(181200));
		jText.SetBaseColor(new Color(EmbeddedResourceLoader.ste(181204), EmbeddedResourceLoader.ste(181208), EmbeddedResourceLoader.ste(181212), EmbeddedResourceLoader.bxn(181216)));

		Vector4 theNewBPos = _.GetPosition();

		theNewBPos.w = EmbeddedResourceLoader.bxn(181220);

		_.SetPosition(theNewBPos);
	}

	internal void ShowAvailableQuests() {
		SwitchTab(SecondaryResourceLoader.bxs(170424));
	}

	internal void ShowActiveQuests() {
		SwitchTab(SecondaryResourceLoader.bxs(174067));
	}

	/// <summary>
	/// A filter not found in Filters gives IndexOf -1 and is replaced by a lookup value before
	/// stepping. The step wraps with a modulo, so with five filters and a step of one, index 4
	/// wraps to 0.
	/// </summary>
	internal void CycleCategory() {
		int i = Array.IndexOf<string>(Filters, mFilter);

		if (i < EmbeddedResourceLoader.bxn(181224)) i = EmbeddedResourceLoader.bxn(181228);

		i = (i + EmbeddedResourceLoader.bxn(181232)) % Filters.Length;

		mFilter = Filters[i];

		RefreshFilteredQuests();
	}

	internal void HidePanel() => SetVisible(EmbeddedResourceLoader.bxn(181236) != 0);

	internal void ShowPanel() => SetVisible(EmbeddedResourceLoader.bxn(181240) != 0);

	/// <summary>
	/// Passed as an effect completion callback. It returns the same value it stores in
	/// questUpdated, so the effect and SwitchTab's guard see the same result.
	/// </summary>
	internal bool FinishActiveTransition() {
		int flag = EmbeddedResourceLoader.bxn(181244);
		bool result = flag != 0;
		questUpdated = flag != 0;
		return result;
	}

	internal bool FinishAvailableTransition() {
		int flag = EmbeddedResourceLoader.bxn(181248);
		bool result = flag != 0;
		questUpdated = flag != 0;
		return result;
	}
}
