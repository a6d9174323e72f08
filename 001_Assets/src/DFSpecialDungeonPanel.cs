/*
 * Offers a special dungeon that rotates through a fixed list of chapters over time, with three
 * modes and a fight button. Open records a reference index, a first-change delay and the current
 * time, and GetIndex and GetTimeUntilChange both derive from that clock which chapter is current
 * and how long until it changes. ApplySelection uses them to fill the timer, logo, enemy stats and
 * reward rows, then restores the last saved mode through SelectMode. The fight button runs
 * PopulateParty, whose confirmed entry calls RequestLobbyConfirmation;
 * NetworkCallbacks.OnStartResponse then either offers a retry or starts the game and saves the
 * mode key.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using UnityEngine;

[Serializable]
public class DFSpecialDungeonPanel : JObject
{
	/// <summary>
	/// Supplies the mini party panel and the party asset loading used by PopulateParty, and
	/// receives RefreshLobby and StartGameAction in OnStartResponse; SetLobbyMaster must be called
	/// before the fight button is pressed.
	/// </summary>
	private DFLobbyMaster lobbyMaster;

	/// <summary>
	/// Root widget found in OnInitialize; every other widget is looked up beneath it, and each new
	/// tween on it is preceded by ClearEffects so effects do not stack.
	/// </summary>
	private JObject mainClipper;

	private JDynamicText titleText;

	/// <summary>
	/// One reward view per chapter, in the same order as the chapter key list, so selectedIndex
	/// addresses both.
	/// </summary>
	private DFRewardItem[] rewardItems;

	/// <summary>
	/// Larger reward view that repeats the entry of rewardItems at selectedIndex.
	/// </summary>
	private DFRewardItem chosenRewardItem;

	private JDynamicText chosenRewardItemText;

	private DFButton2 fightButton;

	private JSprite specialDungeonLogo;

	private JDynamicText enemyHealthText;

	private JDynamicText enemyAttackText;

	private JDynamicText enemyDefenseText;

	private JDynamicText enemyVariabilityText;

	private JDynamicText enemyLevelText;

	private JTimer timeUntilChange;

	/// <summary>
	/// Mode key stored by SelectMode; always one of the three keys the mode buttons pass, because
	/// unknown keys are replaced by the fallback key. It feeds the reward lookup, the stage id, the
	/// entry cost text and the saved preference.
	/// </summary>
	private string selectedDungeonKey;

	/// <summary>
	/// Chapter position chosen in ApplySelection; it indexes the chapter key list, rewardItems and
	/// the per-chapter reward lists built in SelectMode.
	/// </summary>
	private int selectedIndex;

	/// <summary>
	/// Chapter data for selectedIndex; when null, RequestLobbyConfirmation shows an error message
	/// instead of starting.
	/// </summary>
	private ChapterData lobbyInfo;

	/// <summary>
	/// Written only by Open. While false, GetIndex and GetTimeUntilChange return fixed loaded
	/// values instead of reading the clock, and IsOpened reports false.
	/// </summary>
	private bool networkEnabled;

	/// <summary>
	/// Index that was current when Open was called; GetIndex counts forward from it.
	/// </summary>
	private int refIndex;

	/// <summary>
	/// Seconds from Open until the first change; later changes use a separate loaded interval.
	/// </summary>
	private float durationPerIndex;

	/// <summary>
	/// Local time of the last Open call; all elapsed-time math measures from here.
	/// </summary>
	private DateTime lastDateTime;

	public DFSpecialDungeonPanel()
		: base()
	{
	}

	/// <summary>
	/// Finds each widget by name once and wires the three mode buttons to SelectMode and the fight
	/// button to PopulateParty. mainClipper must be resolved first, because every later lookup
	/// searches beneath it.
	/// </summary>
	public override void OnInitialize()
	{
		mainClipper = ((JObject)this).FindChild(SecondaryResourceLoader.GetString(2090));
		DFButton2 normalButton = (DFButton2)(object)mainClipper.FindChild(SecondaryResourceLoader.GetString(109731));
		DFButton2 firstButton = (DFButton2)(object)mainClipper.FindChild(SecondaryResourceLoader.GetString(109766));
		DFButton2 secondButton = (DFButton2)(object)mainClipper.FindChild(SecondaryResourceLoader.GetString(109807));
		normalButton.AddClickHandler((Boo.Lang.ICallable)new VoidCallback(SelectNormalMode));
		firstButton.AddClickHandler((Boo.Lang.ICallable)new VoidCallback(SelectFirstMode));
		secondButton.AddClickHandler((Boo.Lang.ICallable)new VoidCallback(SelectSecondMode));
		rewardItems = new DFRewardItem[EmbeddedResourceLoader.GetInt(193453)];
		for (int i = EmbeddedResourceLoader.GetInt(193457); i < rewardItems.Length; i += EmbeddedResourceLoader.GetInt(193465))
		{
			// Reward slot names are a shared prefix followed by the slot index shifted by a loaded
			// value, so the widget names must follow that numbering for every slot up to the
			// loaded array length.
			rewardItems[i] = (DFRewardItem)(object)mainClipper.FindByPath(RuntimeServices.op_Addition(SecondaryResourceLoader.GetString(227002), (object)(i + EmbeddedResourceLoader.GetInt(193461))));
		}
		specialDungeonLogo = (JSprite)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227027));
		chosenRewardItem = (DFRewardItem)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227058));
		chosenRewardItemText = (JDynamicText)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227087));
		fightButton = (DFButton2)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227112));
		fightButton.AddClickHandler((Boo.Lang.ICallable)new VoidCallback(PopulateParty));
		titleText = (JDynamicText)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227143));
		enemyHealthText = (JDynamicText)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227156));
		enemyAttackText = (JDynamicText)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227185));
		enemyDefenseText = (JDynamicText)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227216));
		enemyVariabilityText = (JDynamicText)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227245));
		enemyLevelText = (JDynamicText)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227272));
		timeUntilChange = (JTimer)(object)mainClipper.FindByPath(SecondaryResourceLoader.GetString(227307));
	}

	public virtual bool IsOpened()
	{
		return networkEnabled;
	}

	/// <summary>
	/// Restarts the rotation clock: a later call discards the elapsed time and counts again from
	/// value and the new duration.
	/// </summary>
	public virtual void Open(int value, float duration)
	{
		refIndex = value;
		durationPerIndex = duration;
		lastDateTime = DateTime.Now;
		networkEnabled = EmbeddedResourceLoader.GetInt(193469) != 0;
	}

	/// <summary>
	/// Counts steps from refIndex by repeated subtraction. One step is added once durationPerIndex
	/// has passed, then one more each time the remaining seconds reach a loaded threshold; after
	/// that a loaded offset is subtracted and a negative result is wrapped once by a loaded amount.
	/// Elapsed time below durationPerIndex, for example right after Open, adds no step, so only the
	/// offset and the wrap apply to refIndex.
	/// </summary>
	private int GetIndex()
	{
		int result;
		if (!networkEnabled)
		{
			result = EmbeddedResourceLoader.GetInt(193473);
		}
		else
		{
			int num = refIndex;
			float num2 = (float)(DateTime.Now - lastDateTime).TotalSeconds;
			if (!(num2 < durationPerIndex))
			{
				num2 -= durationPerIndex;
				num += EmbeddedResourceLoader.GetInt(193477);
			}
			// Runs once per completed interval, so its cost grows with the time since Open.
			while (num2 >= EmbeddedResourceLoader.GetInt(193489))
			{
				num2 -= EmbeddedResourceLoader.GetInt(193481);
				num += EmbeddedResourceLoader.GetInt(193485);
			}
			// Only a single wrap is applied here; the result is reduced further by the modulo in
			// ApplySelection.
			num -= EmbeddedResourceLoader.GetInt(193493);
			if (num < EmbeddedResourceLoader.GetInt(193497))
			{
				num += EmbeddedResourceLoader.GetInt(193501);
			}
			result = num;
		}
		return result;
	}

	/// <summary>
	/// Shares GetIndex's clock. Before the first change it returns the full durationPerIndex rather
	/// than the remainder: 10 seconds after Open with durationPerIndex 30, it still returns 30.
	/// After the first change it strips whole loaded intervals and returns what is left of the
	/// current one.
	/// </summary>
	private float GetTimeUntilChange()
	{
		float result;
		if (!networkEnabled)
		{
			result = EmbeddedResourceLoader.GetInt(193505);
		}
		else
		{
			float num = (float)(DateTime.Now - lastDateTime).TotalSeconds;
			if (num < durationPerIndex)
			{
				result = durationPerIndex;
			}
			else
			{
				num -= durationPerIndex;
				while (num >= EmbeddedResourceLoader.GetInt(193513))
				{
					num -= EmbeddedResourceLoader.GetInt(193509);
				}
				result = EmbeddedResourceLoader.GetInt(193517) - num;
			}
		}
		return result;
	}

	public virtual void SetLobbyMaster(DFLobbyMaster master)
	{
		lobbyMaster = master;
	}

	/// <summary>
	/// Prepares and shows the panel. The argument only chooses the entry animation; everything else
	/// is recomputed from the clock and saved preferences. The order matters: selectedIndex and
	/// lobbyInfo must be set before SelectMode, which reads selectedIndex when filling the chosen
	/// reward.
	/// </summary>
	public virtual void ApplySelection(string s)
	{
		DFSpecialDungeonPanel dFSpecialDungeonPanel = this;
		mainClipper.ClearEffects();
		if (s == SecondaryResourceLoader.GetString(110686))
		{
			// The key from GetString(110686) starts from the default tint and tweens in; any other
			// key places the clipper at a fixed position with no tween.
			mainClipper.SetPosition(ColorPalette.DefaultTint);
			mainClipper.AddEffect((TweenBase)new ColorPalette(SecondaryResourceLoader.GetString(110686)));
		}
		else
		{
			mainClipper.SetPosition(new Vector4((float)EmbeddedResourceLoader.GetInt(193521), (float)EmbeddedResourceLoader.GetInt(193525), (float)EmbeddedResourceLoader.GetInt(193529), (float)EmbeddedResourceLoader.GetInt(193533)));
		}
		mainClipper.SetVisible(EmbeddedResourceLoader.GetInt(193537) != 0);
		((JObject)this).SetVisible(EmbeddedResourceLoader.GetInt(193541) != 0);
		// Chapter keys in rotation order. SelectMode builds an identical list, and both must keep
		// the same order so one selectedIndex refers to the same chapter in each.
		string[] array = new string[EmbeddedResourceLoader.GetInt(193545)];
		array[EmbeddedResourceLoader.GetInt(193549)] = SecondaryResourceLoader.GetString(227332);
		array[EmbeddedResourceLoader.GetInt(193553)] = SecondaryResourceLoader.GetString(227345);
		array[EmbeddedResourceLoader.GetInt(193557)] = SecondaryResourceLoader.GetString(227360);
		array[EmbeddedResourceLoader.GetInt(193561)] = SecondaryResourceLoader.GetString(227379);
		array[EmbeddedResourceLoader.GetInt(193565)] = SecondaryResourceLoader.GetString(227396);
		array[EmbeddedResourceLoader.GetInt(193569)] = SecondaryResourceLoader.GetString(227409);
		array[EmbeddedResourceLoader.GetInt(193573)] = SecondaryResourceLoader.GetString(227426);
		string[] array2 = array;
		// The modulo keeps selectedIndex below the loaded count, which bounds the lookups into the
		// key list and rewardItems.
		selectedIndex = dFSpecialDungeonPanel.GetIndex() % EmbeddedResourceLoader.GetInt(193577);
		lobbyInfo = DataManager.GetInstance().GetChapter(array2[selectedIndex]);
		// The timer counts down to the moment GetTimeUntilChange predicts the next chapter switch;
		// the logo is then moved onto the current chapter's reward slot to mark it.
		timeUntilChange.SetEndTime(DateTime.Now.AddSeconds((double)dFSpecialDungeonPanel.GetTimeUntilChange()));
		((JObject)specialDungeonLogo).SetPosition(((JObject)rewardItems[selectedIndex]).GetPosition());
		// Enemy figures come from PlayerProgress lookups under fixed keys, not from lobbyInfo.
		enemyHealthText.SetText(PlayerProgress.GetInstance().LookupValue(SecondaryResourceLoader.GetString(213445)).ToString());
		enemyAttackText.SetText(PlayerProgress.GetInstance().LookupValue(SecondaryResourceLoader.GetString(213519)).ToString());
		enemyDefenseText.SetText(PlayerProgress.GetInstance().LookupValue(SecondaryResourceLoader.GetString(213597)).ToString());
		enemyVariabilityText.SetText(PlayerProgress.GetInstance().LookupValue(SecondaryResourceLoader.GetString(213673)).ToString());
		enemyLevelText.SetText(PlayerProgress.GetInstance().LookupValue(SecondaryResourceLoader.GetString(213749)).ToString());
		// Restores the mode saved by OnStartResponse after the last successful start, falling back
		// to the same key SelectMode uses for unknown input.
		SelectMode(PlayerPrefs.GetString(SecondaryResourceLoader.GetString(227439), SecondaryResourceLoader.GetString(7116)));
		// Pushed here and popped in OnButtonPressed while the panel is visible.
		ScreenTracker.GetInstance().PushScreen(SecondaryResourceLoader.GetString(227498));
	}

	/// <summary>
	/// Highlights one mode button, sets the title and rebuilds every reward view for the chosen
	/// mode. num defaults to a loaded button index; the two named keys pick the other buttons, and
	/// any other key keeps the default and stores the fallback key.
	/// </summary>
	public virtual void SelectMode(string key)
	{
		DFButton2 dFButton = (DFButton2)(object)mainClipper.FindChild(SecondaryResourceLoader.GetString(109731));
		JSlicedSprite jSlicedSprite = (JSlicedSprite)(object)((JObject)dFButton).FindChild(SecondaryResourceLoader.GetString(14414));
		JDynamicText jDynamicText = (JDynamicText)(object)((JObject)dFButton).FindChild(SecondaryResourceLoader.GetString(9791));
		DFButton2 dFButton2 = (DFButton2)(object)mainClipper.FindChild(SecondaryResourceLoader.GetString(109766));
		JSlicedSprite jSlicedSprite2 = (JSlicedSprite)(object)((JObject)dFButton2).FindChild(SecondaryResourceLoader.GetString(14414));
		JDynamicText jDynamicText2 = (JDynamicText)(object)((JObject)dFButton2).FindChild(SecondaryResourceLoader.GetString(9791));
		DFButton2 dFButton3 = (DFButton2)(object)mainClipper.FindChild(SecondaryResourceLoader.GetString(109807));
		JSlicedSprite jSlicedSprite3 = (JSlicedSprite)(object)((JObject)dFButton3).FindChild(SecondaryResourceLoader.GetString(14414));
		JDynamicText jDynamicText3 = (JDynamicText)(object)((JObject)dFButton3).FindChild(SecondaryResourceLoader.GetString(9791));
		// The sprite and text arrays follow the button order, so num selects the same button in
		// both.
		JSlicedSprite[] array = new JSlicedSprite[EmbeddedResourceLoader.GetInt(193581)];
		array[EmbeddedResourceLoader.GetInt(193585)] = jSlicedSprite;
		array[EmbeddedResourceLoader.GetInt(193589)] = jSlicedSprite2;
		array[EmbeddedResourceLoader.GetInt(193593)] = jSlicedSprite3;
		JSlicedSprite[] array2 = array;
		JDynamicText[] array3 = new JDynamicText[EmbeddedResourceLoader.GetInt(193597)];
		array3[EmbeddedResourceLoader.GetInt(193601)] = jDynamicText;
		array3[EmbeddedResourceLoader.GetInt(193605)] = jDynamicText2;
		array3[EmbeddedResourceLoader.GetInt(193609)] = jDynamicText3;
		JDynamicText[] array4 = array3;
		selectedDungeonKey = key;
		int num = EmbeddedResourceLoader.GetInt(193613);
		if (key == SecondaryResourceLoader.GetString(16649))
		{
			num = EmbeddedResourceLoader.GetInt(193617);
		}
		else if (key == SecondaryResourceLoader.GetString(16668))
		{
			num = EmbeddedResourceLoader.GetInt(193621);
		}
		else
		{
			selectedDungeonKey = SecondaryResourceLoader.GetString(7116);
		}
		int i = EmbeddedResourceLoader.GetInt(193625);
		while (i < array2.Length)
		{
			if (i == num)
			{
				array2[i].SetSprite3(SecondaryResourceLoader.GetString(111009));
				array4[i].SetBaseColor(new Color(EmbeddedResourceLoader.GetFloat(193629), EmbeddedResourceLoader.GetFloat(193633), EmbeddedResourceLoader.GetFloat(193637)));
			}
			else
			{
				array2[i].SetSprite3(SecondaryResourceLoader.GetString(111050));
				array4[i].SetBaseColor(new Color(EmbeddedResourceLoader.GetFloat(193641), EmbeddedResourceLoader.GetFloat(193645), EmbeddedResourceLoader.GetFloat(193649)));
			}
			i += EmbeddedResourceLoader.GetInt(193653);
		}
		titleText.SetText(PlayerProgress.GetInstance().LookupTitle(selectedDungeonKey).ToString());
		// For each chapter, list holds a reward id and list2 a reward dictionary; both are
		// appended in chapter order, so index i lines up with rewardItems[i].
		List<int> list = new List<int>();
		List<Dictionary<string, object>> list2 = new List<Dictionary<string, object>>();
		string[] array5 = new string[EmbeddedResourceLoader.GetInt(193657)];
		array5[EmbeddedResourceLoader.GetInt(193661)] = SecondaryResourceLoader.GetString(227332);
		array5[EmbeddedResourceLoader.GetInt(193665)] = SecondaryResourceLoader.GetString(227345);
		array5[EmbeddedResourceLoader.GetInt(193669)] = SecondaryResourceLoader.GetString(227360);
		array5[EmbeddedResourceLoader.GetInt(193673)] = SecondaryResourceLoader.GetString(227379);
		array5[EmbeddedResourceLoader.GetInt(193677)] = SecondaryResourceLoader.GetString(227396);
		array5[EmbeddedResourceLoader.GetInt(193681)] = SecondaryResourceLoader.GetString(227409);
		array5[EmbeddedResourceLoader.GetInt(193685)] = SecondaryResourceLoader.GetString(227426);
		string[] array6 = array5;
		i = EmbeddedResourceLoader.GetInt(193689);
		while (i < array6.Length)
		{
			ChapterData chapterData = DataManager.GetInstance().GetChapter(array6[i]);
			// Scans the chapter's rewards for the chosen mode. An entry with the id key
			// contributes the first int of its array; any other entry, null included, becomes the
			// dictionary reward. Later entries overwrite earlier ones, so the last of each kind
			// wins, and a null reward array leaves the loaded default id and a null dictionary.
			Dictionary<string, object>[] source = chapterData.GetRewards(EmbeddedResourceLoader.GetInt(193693), selectedDungeonKey);
			int num2 = EmbeddedResourceLoader.GetInt(193697);
			Dictionary<string, object> dictionary = null;
			if (source != null)
			{
				int num3 = EmbeddedResourceLoader.GetInt(193701);
				while (num3 < source.Length)
				{
					Dictionary<string, object> entry = source[num3];
					if (entry != null && entry.ContainsKey(SecondaryResourceLoader.GetString(9266)))
					{
						int[] array7 = DefaultOptions.ToIntArray(entry[SecondaryResourceLoader.GetString(9266)]);
						if (array7 != null && array7.Length > EmbeddedResourceLoader.GetInt(193705))
						{
							num2 = array7[EmbeddedResourceLoader.GetInt(193709)];
						}
					}
					else
					{
						dictionary = entry;
					}
					num3 += EmbeddedResourceLoader.GetInt(193713);
				}
			}
			list.Add(num2);
			list2.Add(dictionary);
			i += EmbeddedResourceLoader.GetInt(193717);
		}
		i = EmbeddedResourceLoader.GetInt(193721);
		while (i < rewardItems.Length)
		{
			// An id at or above a loaded threshold is shown by id; otherwise the dictionary is
			// shown, which may be null when the chapter had no plain entry.
			if (list[i] >= EmbeddedResourceLoader.GetInt(193725))
			{
				rewardItems[i].SetRewardId(list[i]);
			}
			else
			{
				rewardItems[i].SetRewardData(list2[i]);
			}
			i += EmbeddedResourceLoader.GetInt(193729);
		}
		if (list[selectedIndex] >= EmbeddedResourceLoader.GetInt(193733))
		{
			chosenRewardItem.SetRewardId(list[selectedIndex]);
		}
		else
		{
			chosenRewardItem.SetRewardData(list2[selectedIndex]);
		}
		Dictionary<string, object> dictionary2 = list2[selectedIndex];
		TutorialStep rewardItem;
		// The description uses one string code either way: with an id its arguments are the reward
		// name and the serialized dictionary, without one they are the serialized dictionary and
		// an empty string.
		if (list[selectedIndex] >= EmbeddedResourceLoader.GetInt(193737))
		{
			rewardItem = new TutorialStep(EmbeddedResourceLoader.GetInt(193741), list[selectedIndex], EmbeddedResourceLoader.GetInt(193745));
			JDynamicText jDynamicText4 = chosenRewardItemText;
			string key2 = SecondaryResourceLoader.GetString(227535);
			string[] array8 = new string[EmbeddedResourceLoader.GetInt(193749)];
			array8[EmbeddedResourceLoader.GetInt(193753)] = rewardItem.GetName();
			array8[EmbeddedResourceLoader.GetInt(193757)] = StringTable2.Serialize(dictionary2);
			jDynamicText4.SetStringCode(key2, array8);
		}
		else
		{
			JDynamicText jDynamicText5 = chosenRewardItemText;
			string key3 = SecondaryResourceLoader.GetString(227535);
			string[] array9 = new string[EmbeddedResourceLoader.GetInt(193761)];
			array9[EmbeddedResourceLoader.GetInt(193765)] = StringTable2.Serialize(dictionary2);
			array9[EmbeddedResourceLoader.GetInt(193769)] = string.Empty;
			jDynamicText5.SetStringCode(key3, array9);
		}
	}

	/// <summary>
	/// Pops the screen that ApplySelection pushed, but only while the panel is visible. The key
	/// from GetString(18119) plays a closing effect for a loaded duration and calls ShowPanel when
	/// it ends; any other key sets visibility at once.
	/// </summary>
	public virtual void OnButtonPressed(string s)
	{
		if (visible_)
		{
			ScreenTracker.GetInstance().PopScreen();
		}
		if (s == SecondaryResourceLoader.GetString(18119))
		{
			mainClipper.ClearEffects();
			mainClipper.AddEffectWithDurationAndCallback((TweenBase)new ColorPalette(SecondaryResourceLoader.GetString(5214)), (float)EmbeddedResourceLoader.GetInt(193773), EmbeddedResourceLoader.GetInt(193777) != 0, (Boo.Lang.ICallable)new VoidCallback(ShowPanel));
		}
		else
		{
			((JObject)this).SetVisible(EmbeddedResourceLoader.GetInt(193781) != 0);
		}
	}

	/// <summary>
	/// A shared ConfirmContext lets the two asset-loading callbacks reach the mini party panel
	/// obtained here. The entry is shown with StartDungeonConfirmed as its confirm action, and
	/// LoadPartyAssets then gets ConfirmCallbacks.OnConfirmed and ConfirmHandler.OnPartyListLoaded.
	/// </summary>
	private void PopulateParty()
	{
		ConfirmContext context = new ConfirmContext();
		mainClipper.ClearEffects();
		mainClipper.AddEffect((TweenBase)new ColorPalette(SecondaryResourceLoader.GetString(5231)));
		context.miniPartyPanel = lobbyMaster.GetMiniPartyPanel();
		context.miniPartyPanel.ShowCountedEntry(SecondaryResourceLoader.GetString(110686), (Boo.Lang.ICallable)new VoidCallback(StartDungeonConfirmed), selectedDungeonKey);
		lobbyMaster.LoadPartyAssets((Boo.Lang.ICallable)new VoidCallback(new ConfirmCallbacks(context, this).OnConfirmed), (Boo.Lang.ICallable)new AssetsLoadedCallable(new ConfirmHandler(context).OnPartyListLoaded));
	}

	/// <summary>
	/// Checks, in order, for missing chapter data, a guest account, the sandbox tutorial and a
	/// locked party slot. Only when none applies does it lock the current slot, clear the schedule,
	/// show loading and send the start request. appendToQueue travels in StartOptions.force, so
	/// OnStartResponse can tell a retry from a first attempt.
	/// </summary>
	private void RequestLobbyConfirmation(bool appendToQueue)
	{
		StartOptions options = new StartOptions();
		options.force = appendToQueue;
		if (RuntimeServices.EqualityOperator((object)lobbyInfo, (object)null))
		{
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), (string[])null, (Boo.Lang.ICallable)null);
		}
		else if (PlayerProgress.GetInstance().IsGuest())
		{
			DFOverlay.GetInstance().ShowGuestOptions();
		}
		else
		{
			if (GameConfig.GetInstance().IsSandbox() && PlayerProgress.GetInstance().IsInSandboxTutorial())
			{
				DFOverlay.GetInstance().ExitSandboxTutorial();
				return;
			}
			if (PlayerProgress.GetInstance().GetPartyLocks().IsLocked(lobbyMaster.GetMiniPartyPanel().GetCurrentIndex()))
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(110556), new string[EmbeddedResourceLoader.GetInt(193785)], (Boo.Lang.ICallable)null);
			}
			else
			{
				// The slot is locked before the request is sent, so a second press while the
				// request is in flight reaches the locked-slot message instead.
				PlayerProgress.GetInstance().GetPartyLocks().Lock(lobbyMaster.GetMiniPartyPanel().GetCurrentIndex());
				// The stage id is taken from the chapter data for the stored mode key.
				int position = lobbyInfo.GetStageId(EmbeddedResourceLoader.GetInt(193789), selectedDungeonKey);
				int num = EmbeddedResourceLoader.GetInt(193793);
				bool is_practice = EmbeddedResourceLoader.GetInt(193797) != 0;
				PlayerProgress.GetInstance().SetSchedule((StepSchedule)null);
				DFOverlay.GetInstance().ShowLoading();
				DFNetwork.GetInstance().RequestFlaggedCoroutine(position, num, is_practice, options.force, EmbeddedResourceLoader.GetInt(193801) != 0, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new ErrorCallback(new NetworkCallbacks(options, this).OnStartResponse));
			}
		}
	}

	internal void SelectNormalMode()
	{
		SelectMode(SecondaryResourceLoader.GetString(7116));
	}

	internal void SelectFirstMode()
	{
		SelectMode(SecondaryResourceLoader.GetString(16649));
	}

	internal void SelectSecondMode()
	{
		SelectMode(SecondaryResourceLoader.GetString(16668));
	}

	internal void ShowPanel()
	{
		((JObject)this).SetVisible(EmbeddedResourceLoader.GetInt(193805) != 0);
	}

	/// <summary>
	/// First attempt, run from the party panel's confirm action. StartDungeonAfterOverlay is the
	/// retry path and first closes the popup opened by OnStartResponse; each passes its own loaded
	/// flag as appendToQueue.
	/// </summary>
	internal void StartDungeonConfirmed()
	{
		DFSpecialDungeonPanel dFSpecialDungeonPanel = this;
		dFSpecialDungeonPanel.RequestLobbyConfirmation(EmbeddedResourceLoader.GetInt(193809) != 0);
	}

	internal void StartDungeonAfterOverlay()
	{
		DFSpecialDungeonPanel dFSpecialDungeonPanel = this;
		DFOverlay.GetInstance().ClosePopup();
		dFSpecialDungeonPanel.RequestLobbyConfirmation(EmbeddedResourceLoader.GetInt(193813) != 0);
	}

	/// <summary>
	/// Holder for the mini party panel. It is created before the callbacks that read it, so all of
	/// them share the same reference.
	/// </summary>
	[Serializable]
	internal sealed class ConfirmContext
	{
		internal DFMiniPartyPanel miniPartyPanel;

		public ConfirmContext()
		{
		}
	}

	/// <summary>
	/// Carries the appendToQueue flag from RequestLobbyConfirmation into OnStartResponse.
	/// </summary>
	[Serializable]
	internal sealed class StartOptions
	{
		internal bool force;

		public StartOptions()
		{
		}
	}

	[Serializable]
	internal sealed class ConfirmCallbacks
	{
		internal ConfirmContext context;

		internal DFSpecialDungeonPanel owner;

		public ConfirmCallbacks(ConfirmContext context, DFSpecialDungeonPanel owner)
		{
			this.context = context;
			this.owner = owner;
		}

		/// <summary>
		/// Runs the panel's pending action under the same key that OnButtonPressed treats as
		/// closing, then plays a highlight effect on the owner's clipper, starting from the
		/// highlight tint.
		/// </summary>
		public void OnConfirmed()
		{
			context.miniPartyPanel.RunPendingAction(SecondaryResourceLoader.GetString(18119));
			owner.mainClipper.ClearEffects();
			owner.mainClipper.SetPosition(ColorPalette.HighlightTint);
			owner.mainClipper.AddEffect((TweenBase)new ColorPalette(SecondaryResourceLoader.GetString(5254)));
		}
	}

	[Serializable]
	internal sealed class ConfirmHandler
	{
		internal ConfirmContext context;

		public ConfirmHandler(ConfirmContext context)
		{
			this.context = context;
		}

		/// <summary>
		/// Ignores the loaded lists and only sets the mini party panel's visibility from a loaded
		/// flag.
		/// </summary>
		public void OnPartyListLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			((JObject)context.miniPartyPanel).SetVisible(EmbeddedResourceLoader.GetInt(193817) != 0);
		}
	}

	[Serializable]
	internal sealed class NetworkCallbacks
	{
		internal StartOptions options;

		internal DFSpecialDungeonPanel owner;

		public NetworkCallbacks(StartOptions options, DFSpecialDungeonPanel owner)
		{
			this.options = options;
			this.owner = owner;
		}

		/// <summary>
		/// A truthy error, or a code other than the loaded success code, counts as failure. On
		/// failure it hides loading, clears rescue state and resolves a message. One specific
		/// message on a first attempt becomes a confirm popup showing the translated mode name and
		/// the entry cost, whose confirm retries through StartDungeonAfterOverlay. Every other
		/// failure, and any failure of a forced retry, just shows the message.
		/// </summary>
		public void OnStartResponse(object error, int code, Dictionary<string, object> data)
		{
			if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.GetInt(193821))
			{
				DFOverlay.GetInstance().HideLoading();
				PlayerProgress.GetInstance().ClearRescue(SecondaryResourceLoader.GetString(13204));
				string message = DFNetwork.GetInstance().ResolveMessage(error, data);
				if (message == SecondaryResourceLoader.GetString(227592) && !options.force)
				{
					DFOverlay overlay = DFOverlay.GetInstance();
					string key = SecondaryResourceLoader.GetString(227663);
					string[] args = new string[EmbeddedResourceLoader.GetInt(193825)];
					args[EmbeddedResourceLoader.GetInt(193829)] = LocaleSettings.GetInstance().Translate(RuntimeServices.op_Addition(SecondaryResourceLoader.GetString(16984), owner.selectedDungeonKey));
					args[EmbeddedResourceLoader.GetInt(193833)] = GameConfig.GetInstance().GetEntryCost(owner.selectedDungeonKey).ToString();
					overlay.ShowConfirmPopup(key, args, (Boo.Lang.ICallable)new VoidCallback(owner.StartDungeonAfterOverlay), (Boo.Lang.ICallable)null);
				}
				else
				{
					DFOverlay.GetInstance().ShowMessage(message, new string[EmbeddedResourceLoader.GetInt(193837)], (Boo.Lang.ICallable)null);
				}
			}
			else
			{
				// On success the step data is parsed and the lobby refreshed before the game
				// starts, and the mode key is saved last so the next ApplySelection restores it.
				PlayerProgress.GetInstance().ParseSteps(data);
				owner.lobbyMaster.RefreshLobby();
				// data must contain the game id key, since the dictionary indexer throws on a
				// missing key; a non-string value is coerced to string.
				object value = data[SecondaryResourceLoader.GetString(18136)];
				if (!(value is string))
				{
					value = RuntimeServices.Coerce(value, typeof(string));
				}
				string gameId = (string)value;
				StepRecord record = new StepRecord(owner.lobbyInfo, owner.selectedDungeonKey, EmbeddedResourceLoader.GetInt(193841), gameId, data);
				owner.lobbyMaster.StartGameAction(record, gameId);
				PlayerPrefs.SetString(SecondaryResourceLoader.GetString(227439), owner.selectedDungeonKey);
			}
		}
	}
}
