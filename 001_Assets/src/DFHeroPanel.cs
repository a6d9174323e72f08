/*
 * Drives a lobby hero panel that shows the same pooled portrait list in three modes: a sortable
 * roster with a multi-select removal mode, a sectioned progress grid, and a reserve list. Refresh,
 * ShowLoadingState and ShowReserveState each leave multi-edit mode, lay out the shared widgets and
 * fill the pool through a per-item setup callback that binds a small click handler to each
 * portrait. Removal runs through confirm popups, then a network request whose result handler
 * updates PlayerProgress, the active track and the lobby. The active track is the one set by
 * SetTrack, or the player roster when none is set.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Core;
using VoidCallback = CompilerGenerated.VoidCallback;
using ErrorCallback = CompilerGenerated.ErrorCallback;
using PoolItemCallback = CompilerGenerated.PoolItemCallback;
using PoolFillCallback = CompilerGenerated.PoolFillCallback;

/// <summary>
/// A UI panel object whose child widgets are looked up by name once in OnInitialize and reused by
/// every mode below.
/// </summary>
[Serializable]
public class DFHeroPanel : JObject
{
	private DFLobbyMaster lobbyMaster;

	private JObject topBar;

	private JObject leftControls;

	private JObject tutorialHighlight;

	private JObject disabledOverlay;

	private JObject arrowDownClip;

	private DFButton2 sortButton;

	private JObject sortEdit;

	private JDynamicText sortLabel;

	private JObject multiEdit;

	private JDynamicText heroCountLabel;

	private DFButton2 multiButton;

	private DFButton2 multiExitButton;

	private JObject sortMenu;

	private JDynamicText numHeroesLabel;

	private JDynamicText numSelectedLabel;

	private DFButton2 applyButton;

	private DFButton2 closeButton;

	/// <summary>
	/// Cleared by every mode switch and by a successful removal; GetIsUpdating exposes it to
	/// callers.
	/// </summary>
	private bool isUpdating;

	/// <summary>
	/// True while the sort menu and multi-select are open; most entry points call ToggleMultiEdit
	/// first when it is set, so the Sort Menu screen is popped and the menu hidden before the panel
	/// is rebuilt.
	/// </summary>
	private bool multiEditActive;

	/// <summary>
	/// Positions in the sorted step list of the portraits picked in multi-edit mode; cleared on
	/// entering the mode and on every re-sort, because a new order makes old positions point at
	/// other heroes.
	/// </summary>
	private List<int> selectedIndices;

	/// <summary>
	/// Position in StringTable.Names of the current sort key; kept in range by the clamp in Refresh
	/// and the modulo in OnSortClicked.
	/// </summary>
	private int sortIndex;

	private DFObjectPool pool;

	/// <summary>
	/// Running sum of GetValue over the selected steps, shown in numHeroesLabel and used as the
	/// gold amount after a successful removal.
	/// </summary>
	private int selectedValue;

	private int pageIndex;

	private JObject[] pages;

	private JDynamicText infoLabel;

	private JObject overlay;

	private JDynamicText overlayLabel;

	/// <summary>
	/// Seven divider rows and seven section labels, read from the pool as Row1..Row7 and
	/// Label1..Label7, used only by the progress grid and hidden in the other modes.
	/// </summary>
	private JObject[] rows;

	private JDynamicText[] rowLabels;

	/// <summary>
	/// When non-null this track replaces the player roster as the list source, and the multi-edit
	/// buttons are disabled.
	/// </summary>
	private TutorialTrack track;

	/// <summary>
	/// Flattened progress grid, three entries per grid row, with null entries as padding; portrait
	/// indices point straight into it.
	/// </summary>
	private List<TutorialStep> progressSteps;

	private List<TutorialStep> reserveSteps;

	public DFHeroPanel()
	{
		sortIndex = 0;
	}

	/// <summary>
	/// Resolves every widget by name and wires the button callbacks; it must run before any other
	/// method, since they all use these fields without null checks.
	/// </summary>
	public override void OnInitialize()
	{
		topBar = FindChild("TopBar");
		JObject obj = topBar.FindChild("LeftControls");
		sortButton = obj.FindChild("SortButton") as DFButton2;
		sortEdit = obj.FindChild("SortButton");
		sortLabel = (JDynamicText)obj.FindChild("SortButton").FindChild("Label");
		multiEdit = obj.FindChild("MultiEdit");
		heroCountLabel = (JDynamicText)obj.FindChild("MultiEdit").FindChild("Label");
		multiButton = obj.FindChild("MultiButton") as DFButton2;
		multiExitButton = obj.FindChild("MultiExitButton") as DFButton2;
		sortButton.SetClickHandler(new VoidCallback(OnSortClicked));
		multiButton.SetClickHandler(new VoidCallback(OnRaidClicked));
		multiExitButton.SetClickHandler(new VoidCallback(ToggleMultiEdit));
		pool = (DFObjectPool)obj.FindChild("Pool");
		sortMenu = obj.FindChild("SortMenu");
		applyButton = (DFButton2)sortMenu.FindChild("Panel").FindChild("ApplyButton");
		numHeroesLabel = (JDynamicText)sortMenu.FindChild("Panel").FindChild("NumHeroesLabel");
		numSelectedLabel = (JDynamicText)sortMenu.FindChild("Panel").FindChild("NumSelectedLabel");
		closeButton = (DFButton2)sortMenu.FindChild("CloseBottom");
		applyButton.SetClickHandler(new VoidCallback(OnApplyClicked));
		closeButton.SetClickHandler(new VoidCallback(ToggleMultiEdit));
		selectedIndices = new List<int>();
		leftControls = obj;
		disabledOverlay = obj.FindChild("DisabledOverlay");
		tutorialHighlight = obj.FindChild("TutHighlight");
		arrowDownClip = obj.FindByPath("ArrowDownClip");
		pageIndex = 0;
		pages = new JObject[1];
		pages[0] = leftControls;
		rows = new JObject[7];
		rowLabels = new JDynamicText[7];
		// Child names are 1-based, so slot i reads Row(i+1) and Label(i+1).
		for (int i = 0; i < rows.Length; i += 1)
		{
			rows[i] = pool.FindByPath("Row" + (i + 1));
			rowLabels[i] = (JDynamicText)pool.FindByPath("Label" + (i + 1));
		}
		infoLabel = (JDynamicText)topBar.FindChild("InfoLabel");
		overlay = topBar.FindChild("Overlay");
		overlayLabel = (JDynamicText)overlay.FindChild("Label");
	}

	public virtual void SetTrack(TutorialTrack a)
	{
		track = a;
	}

	/// <summary>
	/// Forwards to SetTrack and behaves the same way.
	/// </summary>
	public virtual void __nae1a37cd03b1a14adcd21616(TutorialTrack a) { SetTrack(a); }

	/// <summary>
	/// Forwards to StopAnimations and behaves the same way.
	/// </summary>
	public virtual void __n7b8cedd02dc269dabcb39249() { StopAnimations(); }

	public virtual bool GetIsUpdating()
	{
		return isUpdating;
	}

	public virtual void Refresh()
	{
		Refresh(false);
	}

	/// <summary>
	/// Shows the sortable roster list: leaves multi-edit mode, hides the progress-grid widgets,
	/// restores the saved sort key, refills the pool and resets the selection counters. With
	/// instant set the scroll position also returns to the top.
	/// </summary>
	public virtual void Refresh(bool instant)
	{
		if (multiEditActive)
		{
			ToggleMultiEdit();
		}
		isUpdating = false;
		tutorialHighlight.SetVisible(false);
		disabledOverlay.SetVisible(false);
		arrowDownClip.SetVisible(false);
		pool.SetPosition(new Vector4(0f, 0f, 0f, 100f));
		infoLabel.SetVisible(true);
		overlay.SetVisible(false);
		SetSize(new Vector4(0f, -250f, 0f, 0f));
		sortButton.SetVisible(true);
		sortEdit.SetVisible(true);
		multiEdit.SetVisible(true);
		multiButton.SetVisible(true);
		multiExitButton.SetVisible(true);
		for (int num = 0; num < rows.Length; num += 1)
		{
			rows[num].SetVisible(false);
			rowLabels[num].SetVisible(false);
		}
		PlayerProgress progress = PlayerProgress.GetInstance();
		string text = progress.GetSortName();
		// Array.IndexOf gives -1 when the saved name is not in the table, so the index falls back
		// to the first sort key.
		sortIndex = Array.IndexOf(StringTable.Names, text);
		if (sortIndex < 0)
		{
			sortIndex = 0;
		}
		sortLabel.SetStringCode("Sort by " + text);
		if (instant)
		{
			pool.SetScrollOffset(0f);
		}
		// Scrolling is blocked while the tutorial has a title, so the list stays where the
		// tutorial expects it.
		if (DFUITutorial.GetInstance().GetTitle() != null)
		{
			pool.DisableScroll();
		}
		else
		{
			pool.EnableScroll();
		}
		RefreshHeroList();
		numHeroesLabel.SetText("---");
		numSelectedLabel.SetText("---");
		selectedValue = 0;
		SetVisible(true);
		topBar.ClearEffects();
		topBar.SetPosition(new Vector4(0f, 0f, 120f, 0f));
		topBar.SetVisible(true);
		pageIndex = 0;
		leftControls.SetPosition(new Vector4(0f, 170f, 0f, 0f));
		leftControls.SetSize(new Vector4(5f, -310f, 150f, 5f));
		leftControls.SetVisible(true);
		// object.Equals(track, null) is true only when no track was set, so raid and multi-edit
		// controls work only on the player's own roster.
		multiButton.SetEnabled(object.Equals(track, null));
		multiExitButton.SetEnabled(object.Equals(track, null));
		ScreenTracker.GetInstance().PushScreen("Hero Panel");
	}

	/// <summary>
	/// Switches to the progress grid: the pool is populated with a count of zero, the tutorial and
	/// overlay widgets are shown, BuildProgressView fills the sectioned grid and the lobby master
	/// is told it is loading.
	/// </summary>
	public virtual void ShowLoadingState()
	{
		if (multiEditActive)
		{
			ToggleMultiEdit();
		}
		isUpdating = false;
		pool.Populate(0, null);
		topBar.SetPosition(new Vector4(0f, 0f, 0f, 0f));
		topBar.SetVisible(true);
		tutorialHighlight.SetVisible(true);
		disabledOverlay.SetVisible(true);
		arrowDownClip.SetVisible(true);
		pool.SetPosition(new Vector4(0f, 100f, 0f, 0f));
		pool.SetSize(new Vector4(0f, -250f, 0f, 0f));
		sortButton.SetVisible(true);
		sortEdit.SetVisible(true);
		multiEdit.SetVisible(true);
		multiButton.SetVisible(true);
		multiExitButton.SetVisible(true);
		leftControls.SetPosition(new Vector4(0f, 170f, 0f, 0f));
		leftControls.SetSize(new Vector4(5f, -310f, 150f, 5f));
		leftControls.SetVisible(true);
		infoLabel.SetVisible(true);
		overlay.SetVisible(true);
		overlayLabel.SetStringCode("");
		SetPosition(new Vector4(0f, 0f, 120f, 0f));
		SetSize(new Vector4(5f, -310f, 150f, 5f));
		sortIndex = 0;
		BuildProgressView();
		pool.SetScrollOffset(0f);
		topBar.SetPosition(new Vector4(0f, 0f, 0f, 0f));
		lobbyMaster.SetLoading(true);
		SetVisible(true);
		ScreenTracker.GetInstance().PushScreen("Lobby");
	}

	/// <summary>
	/// Switches to the reserve list; the layout matches ShowLoadingState except for a negative
	/// top-bar offset, and the section rows are hidden because the reserve list has no sections.
	/// </summary>
	public virtual void ShowReserveState()
	{
		if (multiEditActive)
		{
			ToggleMultiEdit();
		}
		isUpdating = false;
		pool.Populate(0, null);
		topBar.SetPosition(new Vector4(0f, 0f, -120f, 0f));
		topBar.SetVisible(true);
		tutorialHighlight.SetVisible(true);
		disabledOverlay.SetVisible(true);
		arrowDownClip.SetVisible(true);
		pool.SetPosition(new Vector4(0f, 100f, 0f, 0f));
		pool.SetSize(new Vector4(0f, -250f, 0f, 0f));
		sortButton.SetVisible(true);
		sortEdit.SetVisible(true);
		multiEdit.SetVisible(true);
		multiButton.SetVisible(true);
		multiExitButton.SetVisible(true);
		leftControls.SetPosition(new Vector4(0f, 170f, 0f, 0f));
		leftControls.SetSize(new Vector4(5f, -310f, 150f, 5f));
		leftControls.SetVisible(true);
		infoLabel.SetVisible(true);
		overlay.SetVisible(true);
		overlayLabel.SetStringCode("");
		SetPosition(new Vector4(0f, 0f, -120f, 0f));
		SetSize(new Vector4(5f, -310f, 150f, 5f));
		for (int num = 0; num < rows.Length; num += 1)
		{
			rows[num].SetVisible(false);
			rowLabels[num].SetVisible(false);
		}
		sortIndex = 0;
		BuildReserveView();
		pool.SetScrollOffset(0f);
		topBar.SetPosition(new Vector4(0f, 0f, 0f, 0f));
		SetVisible(true);
		ScreenTracker.GetInstance().PushScreen("Lobby");
	}

	/// <summary>
	/// Tears down running effects and child state, then picks an exit path: "instant" and "out"
	/// each run a one-second top-bar effect whose callback makes the panel visible, any other
	/// instruction makes it visible at once.
	/// </summary>
	public virtual void ApplyState(string instruction)
	{
		if (multiEditActive)
		{
			ToggleMultiEdit();
		}
		// The screen is popped only when the panel is visible and the instruction is not
		// "instant".
		if (instruction != "instant" && visible_)
		{
			ScreenTracker.GetInstance().PopScreen();
		}
		// Order matters here: effects are cleared first, pending ticks are committed, and only
		// then is the tree disposed.
		ClearEffectsTree();
		CommitTicksRecursive();
		DisposeTree();
		isUpdating = false;
		if (instruction == "instant")
		{
			topBar.AddEffectWithDurationAndCallback(new ColorPalette(""), 1f, false, new VoidCallback(OnSelectFirstState));
		}
		else if (instruction == "out")
		{
			topBar.AddEffectWithDurationAndCallback(new ColorPalette(""), 1f, false, new VoidCallback(OnSelectSecondState));
		}
		else
		{
			SetVisible(true);
		}
	}

	/// <summary>
	/// Does the same teardown as ApplyState with no effect and no screen pop, then shows the panel
	/// at once.
	/// </summary>
	public virtual void StopAnimations()
	{
		if (multiEditActive)
		{
			ToggleMultiEdit();
		}
		ClearEffectsTree();
		CommitTicksRecursive();
		DisposeTree();
		SetVisible(true);
	}

	public virtual void RefreshLayout()
	{
		topBar.SetVisible(true);
		RefreshHeroList();
		SetVisible(true);
	}

	public virtual void SetLobbyMaster(DFLobbyMaster a)
	{
		lobbyMaster = a;
	}

	/// <summary>
	/// Sorts the active track by the current key, fills the pool with one portrait per step, then
	/// updates the hero count. With a track set the count shows "---"; otherwise the "(Limit)" text
	/// is used when the step count exceeds the hero limit, for example 52 heroes against a limit of
	/// 50.
	/// </summary>
	private void RefreshHeroList()
	{
		// The modulo keeps the lookup in range even if sortIndex was left larger than the table.
		string text = StringTable.Names[sortIndex % StringTable.Names.Length];
		PlayerProgress.GetInstance().SortTrack(text, GetActiveTrack());
		List<TutorialStep> hevs = GetActiveTrack().GetSteps();
		pool.margin_ = new Vector2(0f, 5f);
		pool.Populate(hevs.Count, new PoolItemCallback(SetupHeroPortrait));
		if (track != null)
		{
			heroCountLabel.SetText("---");
			return;
		}
		int num = PlayerProgress.GetInstance().GetHeroLimit();
		if (num < hevs.Count)
		{
			heroCountLabel.SetStringCode("Hero Count: {0}/{1} (Limit)", new string[2] { hevs.Count.ToString(), num.ToString() });
		}
		else
		{
			heroCountLabel.SetStringCode("Hero Count: {0}/{1}", new string[2] { hevs.Count.ToString(), num.ToString() });
		}
	}

	/// <summary>
	/// Builds seven sections from all profiles into progressSteps. Section 0 drops kind "K",
	/// sections 1-5 each drop kind "C" profiles of one class, and section 6 drops kind "MHP". Each
	/// section is padded to whole rows of three, dividers and labels are placed between sections,
	/// and every kept profile is counted for the per-section and total "can join a dungeon" labels.
	/// </summary>
	private void BuildProgressView()
	{
		List<TutorialStep> list = new List<TutorialStep>();
		List<PlayerProfile> list2 = DataManager.GetInstance().GetProfiles();
		List<int> list3 = new List<int>();
		// num and num3 count each inclusion, so a profile kept in several sections adds to them
		// once per section.
		int num = 0;
		int num3 = 0;
		for (int i = 0; i < rows.Length; i += 1)
		{
			rows[i].SetVisible(false);
			rowLabels[i].SetVisible(false);
		}
		// Height in pixels of the gap before each section; the pool's top margin is this height
		// minus 5, which is 193.
		float num4 = 198f;
		pool.margin_ = new Vector2(3f, num4 - 5f);
		rowLabels[0].SetPosition(new Vector4(-40f, 40f, 60f, -30f));
		rowLabels[0].SetVisible(true);
		string[] array = new string[7] { "Equipped : {0}/{1}", "Equipped : {0}/{1}\nDPS", "Equipped : {0}/{1}\nNo DPS", "Equipped : {0}/{1}\nNo HP", "Equipped : {0}/{1}\nNo STR", "Equipped : {0}/{1}\nNo INT", "Equipped : {0}/{1}\nNo VIT" };
		for (int j = 0; j < 7; j++)
		{
			List<TutorialStep> list4 = new List<TutorialStep>();
			int num5 = 0;
			int num6 = 0;
			for (int k = 0; k < list2.Count; k++)
			{
				bool flag = true;
				if (j == 0)
				{
					if (list2[k].GetKind() == "K")
					{
						flag = false;
					}
				}
				else if (j == 1)
				{
					if (list2[k].GetClassName() == "Barbarian")
					{
						if (list2[k].GetKind() == "C")
						{
							flag = false;
						}
					}
				}
				else if (j == 2)
				{
					if (list2[k].GetClassName() == "Fighter")
					{
						if (list2[k].GetKind() == "C")
						{
							flag = false;
						}
					}
				}
				else if (j == 3)
				{
					if (list2[k].GetClassName() == "Knight")
					{
						if (list2[k].GetKind() == "C")
						{
							flag = false;
						}
					}
				}
				else if (j == 4)
				{
					if (list2[k].GetClassName() == "Rogue")
					{
						if (list2[k].GetKind() == "C")
						{
							flag = false;
						}
					}
				}
				else if (j == 5)
				{
					if (list2[k].GetClassName() == "Sorcerer")
					{
						if (list2[k].GetKind() == "C")
						{
							flag = false;
						}
					}
				}
				else if (j == 6)
				{
					if (list2[k].GetKind() == "MHP")
					{
						flag = false;
					}
				}
				if (flag)
				{
					// Each kept profile becomes a TutorialStep built from the profile id and the
					// GameConfig id, the same way BuildReserveView does it.
					list4.Add(new TutorialStep(1, list2[k].GetId(), 1, GameConfig.GetInstance().GetId(), 2, 1));
					num += 1;
					num5 += 1;
					if (PlayerProgress.GetInstance().CanJoinDungeon(list2[k].GetId()))
					{
						num3 += 1;
						num6 += 1;
					}
				}
			}
			// An empty section still gets one null slot, so it takes one grid row and keeps its
			// label and divider apart from the next section.
			if (list4.Count == 0)
			{
				list4.Add(null);
			}
			// Pads with nulls to a multiple of three: a section with 4 steps grows to 6 and an
			// empty one grows from 1 to 3; SetupProgressPortrait hides these null slots.
			while (list4.Count % 3 != 0)
			{
				list4.Add(null);
			}
			for (int l = 0; l < list4.Count; l++)
			{
				list.Add(list4[l]);
			}
			// The last section has no divider or following label, so only sections 0-5 place
			// rows[j] and rowLabels[j+1].
			if (j < 6)
			{
				// Vertical offset of the divider below this section: whole grid rows so far times
				// the item height, plus one gap per earlier section, plus the top margin. For
				// example, with an item height of 100, after section 0 holds 6 slots: 2*100 +
				// 0*198 + 193 = 393. list.Count / 3 is integer division done before the float
				// cast.
				float num7 = (float)(list.Count / 3) * pool.item_size_.y + (float)list3.Count * num4 + pool.margin_.y;
				rows[j].SetPosition(new Vector4(0f, 0f, 0f, 0f - num7 - 1f));
				rows[j].SetSize(new Vector4(-25f, -0.5f, -25f, 0.5f));
				rowLabels[j].SetStringCode(array[j], new string[2] { num6.ToString(), num5.ToString() });
				rowLabels[j + 1].SetPosition(new Vector4(-40f, 40f, 60f, 0f - num7 - 10f));
				// Records the index of the last grid row of this section, for example 1 after the
				// first 6 slots; these row indices go to Populate together with the gap height.
				list3.Add(list.Count / 3 - 1);
			}
			else
			{
				rowLabels[j].SetStringCode(array[j], new string[2] { num6.ToString(), num5.ToString() });
			}
		}
		progressSteps = list;
		pool.Populate(progressSteps.Count, new PoolItemCallback(SetupProgressPortrait), list3.GetRange(0, list3.Count), num4);
		for (int m = 0; m < 6; m += 1)
		{
			rows[m].SetVisible(true);
			rowLabels[m + 1].SetVisible(true);
		}
		infoLabel.SetStringCode("{0}/{1} heroes can join a dungeon", new string[2] { num3.ToString(), num.ToString() });
	}

	/// <summary>
	/// Lists the profiles with level 1 or more that are not locked and have a non-empty
	/// requirements list, each as a step, and fills the pool with them.
	/// </summary>
	private void BuildReserveView()
	{
		List<TutorialStep> list = new List<TutorialStep>();
		List<PlayerProfile> list2 = DataManager.GetInstance().GetProfiles();
		for (int i = 0; i < list2.Count; i += 1)
		{
			if (list2[i].GetLevel() >= 1 && !list2[i].IsLocked() && !object.Equals(list2[i].GetRequirements(), null) && list2[i].GetRequirements().Count > 0)
			{
				list.Add(new TutorialStep(1, list2[i].GetId(), 1, GameConfig.GetInstance().GetId(), 2, 1));
			}
		}
		reserveSteps = list;
		pool.Populate(reserveSteps.Count, new PoolItemCallback(SetupReservePortrait));
	}

	/// <summary>
	/// Moves to the next sort key with wrap-around, for example from index 3 to 0 when the table
	/// holds four names. The selection is reset before the list is re-sorted.
	/// </summary>
	private void OnSortClicked()
	{
		sortIndex = (sortIndex + 1) % StringTable.Names.Length;
		string text = StringTable.Names[sortIndex % StringTable.Names.Length];
		sortLabel.SetStringCode("Sort by " + text);
		ResetSelection();
		RefreshHeroList();
	}

	/// <summary>
	/// Asks for confirmation using the raid size and cost from GameConfig; only the confirm path
	/// continues, into RequestSend.
	/// </summary>
	private void OnRaidClicked()
	{
		DFOverlay obj = DFOverlay.GetInstance();
		string text = "Raid Dungeon?";
		string[] p = new string[2]
		{
			GameConfig.GetInstance().GetRaidSize().ToString(),
			GameConfig.GetInstance().GetRaidCost().ToString()
		};
		obj.ShowConfirmPopup(text, p, new VoidCallback(RequestSend), null);
	}

	/// <summary>
	/// Flips multi-edit mode. Entering clears the selection, shows the sort menu and pushes a
	/// screen. Leaving hides the menu, removes the frame from every pooled portrait and pops the
	/// screen. Both paths end with RefreshHeroList, so each portrait is set up again for the new
	/// mode.
	/// </summary>
	private void ToggleMultiEdit()
	{
		if (!multiEditActive)
		{
			multiEditActive = true;
			multiButton.SetVisible(true);
			multiExitButton.SetVisible(true);
			selectedIndices.Clear();
			sortMenu.SetVisible(true);
			ScreenTracker.GetInstance().PushScreen("Sort Menu");
		}
		else
		{
			multiEditActive = false;
			multiButton.SetVisible(false);
			multiExitButton.SetVisible(false);
			sortMenu.SetVisible(false);
			pool.ForEachItem(new PoolFillCallback(ClearPortraitSelection));
			ScreenTracker.GetInstance().PopScreen();
		}
		RefreshHeroList();
	}

	/// <summary>
	/// Sets up one roster portrait from the active track's step at index i. In multi-edit mode it
	/// also decides whether the portrait can be picked and shows a frame when its index is already
	/// selected.
	/// </summary>
	private void SetupHeroPortrait(int i, DFHeroPortrait hp)
	{
		HeroSlotState state = new HeroSlotState();
		state.source = GetActiveTrack();
		state.items = state.source.GetSteps();
		state.index = i;
		state.portrait = hp;
		state.portrait.SetAlternate(false);
		state.portrait.SetLocked2(false);
		state.portrait.SetBarHidden(false);
		state.portrait.SetPortrait(state.items[state.index]);
		state.portrait.ResetButton();
		state.portrait.SetEnabled(true);
		if (GetActiveTrack().Contains(state.items[state.index]))
		{
			state.portrait.SetBackgroundEnabled(true);
		}
		else
		{
			state.portrait.SetBackgroundEnabled(false);
		}
		if (multiEditActive)
		{
			// A portrait cannot be picked when its step is in the source track, its profile kind
			// is "MHP", or its hero id is 0 while the "Dps < 1" progress flag is not set.
			if (state.source.Contains(state.items[state.index]) || state.items[state.index].GetProfile().GetKind() == "MHP" || (!PlayerProgress.GetInstance().HasFlag("Dps < 1") && state.items[state.index].GetHeroId() == 0))
			{
				state.portrait.SetEnabled(false);
			}
			else
			{
				state.portrait.SetEnabled(true);
			}
			if (selectedIndices.Contains(state.index))
			{
				state.portrait.SetFrameEnabled(true);
			}
			else
			{
				state.portrait.SetFrameEnabled(false);
			}
		}
		else
		{
			state.portrait.SetFrameEnabled(false);
		}
		// Each portrait gets its own handler bound to its own state, so a click knows its index,
		// list and portrait without searching the pool.
		state.portrait.SetClickHandler(new VoidCallback(new SlotToggleHandler(state, this).Toggle));
	}

	/// <summary>
	/// Sets up one progress-grid slot; null padding slots are hidden and real ones open the
	/// progress hero view on click.
	/// </summary>
	private void SetupProgressPortrait(int i, DFHeroPortrait hp)
	{
		PortraitIndexState state = new PortraitIndexState();
		state.index = i;
		if (progressSteps[state.index] != null)
		{
			hp.SetAlternate(false);
			hp.SetLocked2(false);
			hp.SetBarHidden(false);
			hp.SetPortrait(progressSteps[state.index]);
			hp.ResetButton();
			hp.SetEnabled(false);
			hp.SetHighlighted(true);
			hp.SetVisible(true);
			hp.SetBackgroundEnabled(false);
			// This overrides the SetHighlighted(true) above, so only heroes that can join a
			// dungeon stay highlighted.
			if (PlayerProgress.GetInstance().CanJoinDungeon(progressSteps[state.index].GetProfileId()))
			{
				hp.SetHighlighted(true);
			}
			else
			{
				hp.SetHighlighted(false);
			}
			hp.SetClickHandler(new VoidCallback(new FirstPickHandler(state, this).SetFirst));
		}
		else
		{
			hp.SetVisible(false);
		}
	}

	/// <summary>
	/// Sets up one reserve slot; null entries are hidden.
	/// </summary>
	private void SetupReservePortrait(int i, DFHeroPortrait hp)
	{
		ReserveSlotState state = new ReserveSlotState();
		state.index = i;
		if (reserveSteps[state.index] != null)
		{
			hp.SetAlternate(false);
			hp.SetLocked2(false);
			hp.SetBarHidden(false);
			hp.SetPortrait(reserveSteps[state.index]);
			hp.ResetButton();
			hp.SetEnabled(false);
			hp.SetHighlighted(true);
			hp.SetVisible(true);
			hp.SetBackgroundEnabled(false);
			bool flag = false;
			// Stops at the first required profile that is available and not yet seen; finding one
			// turns on the portrait's animation.
			for (int i2 = 0; i2 < reserveSteps[state.index].GetRequirementIds().Count; i2 += 1)
			{
				PlayerProfile profile = DataManager.GetInstance().GetProfile(reserveSteps[state.index].GetRequirementIds()[i2]);
				if (profile.IsAvailable() && !PlayerProgress.GetInstance().HasSeen(reserveSteps[state.index].GetRequirementIds()[i2]))
				{
					flag = true;
					break;
				}
			}
			hp.SetAnimationEnabled(flag);
			hp.SetClickHandler(new VoidCallback(new ReserveRemoveHandler(state, this).Remove));
		}
		else
		{
			hp.SetVisible(false);
		}
	}

	/// <summary>
	/// Gathers the selected steps from the player roster by index and asks for confirmation. When
	/// any selected step has rank 1 or higher, a second warning popup follows in
	/// ConfirmDialogHandler.
	/// </summary>
	private void OnApplyClicked()
	{
		// With nothing selected the method returns and no popup is shown.
		if (object.Equals(selectedIndices, null) || selectedIndices.Count == 0)
		{
			return;
		}
		int num = 0;
		SelectionBatch batch = new SelectionBatch();
		batch.selected = new List<TutorialStep>();
		PlayerProgress progress = PlayerProgress.GetInstance();
		List<TutorialStep> list = progress.GetRoster().GetSteps();
		batch.needsConfirm = false;
		for (num = 0; num < selectedIndices.Count; num++)
		{
			batch.selected.Add(list[selectedIndices[num]]);
			if (list[selectedIndices[num]].GetRank() >= 1)
			{
				batch.needsConfirm = true;
			}
		}
		DFOverlay obj = DFOverlay.GetInstance();
		string text = "Would you like to remove {0} Heroes from the Raid party?";
		string[] p = new string[2]
		{
			batch.selected.Count.ToString(),
			selectedValue.ToString()
		};
		obj.ShowConfirmPopup(text, p, new VoidCallback(new ConfirmDialogHandler(batch, this).ShowConfirmDialog), null);
	}

	/// <summary>
	/// Collects the hero id of each step, in list order, and starts the remove request with a
	/// loading overlay; SendResultHandler keeps the same batch so it can update the track when the
	/// request succeeds.
	/// </summary>
	private void SendRemoval(List<TutorialStep> steps)
	{
		SendBatch batch = new SendBatch();
		batch.items = steps;
		batch.index = 0;
		DFOverlay.GetInstance().ShowLoading();
		int[] array = new int[batch.items.Count];
		batch.index = 0;
		while (batch.index < batch.items.Count)
		{
			array[batch.index] = batch.items[batch.index].GetHeroId();
			batch.index++;
		}
		UnityEngine.Coroutine wwwrequest = DFNetwork.GetInstance().RequestRemoveHeroesCoroutine(array, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(new SendResultHandler(this, batch).HandleResult));
	}

	/// <summary>
	/// Removes the frame from every pooled portrait and zeroes the selection, its sum and both
	/// counter labels.
	/// </summary>
	private void ResetSelection()
	{
		pool.ForEachItem(new PoolFillCallback(HidePortraitSelection));
		selectedIndices.Clear();
		numHeroesLabel.SetText("---");
		numSelectedLabel.SetText("---");
		selectedValue = 0;
	}

	/// <summary>
	/// All list, count and removal logic reads its source from here, so setting a track redirects
	/// all of it.
	/// </summary>
	private TutorialTrack GetActiveTrack()
	{
		return (track != null) ? track : PlayerProgress.GetInstance().GetRoster();
	}

	internal void OnSelectFirstState()
	{
		SetVisible(true);
	}

	internal void OnSelectSecondState()
	{
		SetVisible(true);
	}

	/// <summary>
	/// Runs after the raid popup is confirmed. Currency equal to the cost is enough; only a cost
	/// above the player's currency shows the insufficient-funds message.
	/// </summary>
	internal void RequestSend()
	{
		DFOverlay.GetInstance().HidePopup();
		if (GameConfig.GetInstance().GetRaidCost() > PlayerProgress.GetInstance().GetCurrency())
		{
			DFOverlay.GetInstance().ShowInsufficientFunds();
		}
		else
		{
			DFOverlay.GetInstance().ShowLoading();
			DFNetwork.GetInstance().RequestBatchCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(HandleSendResponse));
		}
	}

	/// <summary>
	/// Handles the raid batch response. A non-null error or any status other than 200 shows the
	/// resolved message and stops; otherwise the progress data is updated, the lobby refreshed and
	/// the hero count recomputed with the same limit rule as RefreshHeroList.
	/// </summary>
	internal void HandleSendResponse(object error, int status, Dictionary<string, object> data)
	{
		DFOverlay.GetInstance().HideLoading();
		if (!object.Equals(error, null) || status != 200)
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[1], null);
			return;
		}
		PlayerProgress.GetInstance().MarkDirty("update stats");
		List<TutorialStep> list = PlayerProgress.GetInstance().ApplyUpdate(data);
		lobbyMaster.RefreshLobby();
		int num = PlayerProgress.GetInstance().GetHeroLimit();
		int count = GetActiveTrack().GetSteps().Count;
		if (num < count)
		{
			heroCountLabel.SetStringCode("Hero Count: {0}/{1} (Limit)", new string[2] { count.ToString(), num.ToString() });
		}
		else
		{
			heroCountLabel.SetStringCode("Hero Count: {0}/{1}", new string[2] { count.ToString(), num.ToString() });
		}
		DFOverlay.GetInstance().RefreshResources();
		DFOverlay.GetInstance().ShowMessage("{0} heroes successfully removed from the Raid party", new string[1] { GameConfig.GetInstance().GetRaidSize().ToString() }, null);
	}

	internal void ClearPortraitSelection(DFHeroPortrait hp)
	{
		hp.SetFrameEnabled(false);
	}

	internal void HidePortraitSelection(DFHeroPortrait hp)
	{
		hp.SetFrameEnabled(false);
	}

	/// <summary>
	/// Per-portrait data captured at setup time: the source track, its step list, the slot index
	/// and the portrait widget, read later by SlotToggleHandler.
	/// </summary>
	[Serializable]
	internal sealed class HeroSlotState
	{
		internal TutorialTrack source;

		internal List<TutorialStep> items;

		internal int index;

		internal DFHeroPortrait portrait;
	}

	[Serializable]
	internal sealed class PortraitIndexState
	{
		internal int index;
	}

	[Serializable]
	internal sealed class ReserveSlotState
	{
		internal int index;
	}

	[Serializable]
	internal sealed class SelectionBatch
	{
		internal List<TutorialStep> selected;

		internal bool needsConfirm;
	}

	[Serializable]
	internal sealed class SendBatch
	{
		internal int index;

		internal List<TutorialStep> items;
	}

	[Serializable]
	internal sealed class SlotToggleHandler
	{
		internal HeroSlotState state;

		internal DFHeroPanel panel;

		public SlotToggleHandler(HeroSlotState state, DFHeroPanel panel)
		{
			this.state = state;
			this.panel = panel;
		}

		/// <summary>
		/// In multi-edit mode a click adds or removes this index from the selection and keeps the
		/// sum, the count and the frame in step; outside that mode it opens the hero details.
		/// </summary>
		public void Toggle()
		{
			if (panel.multiEditActive)
			{
				if (panel.selectedIndices.Contains(state.index))
				{
					panel.selectedIndices.Remove(state.index);
					// The sum moves by the step's value in both directions: selecting values 30
					// and 20 gives 50, and deselecting the 30 leaves 20.
					panel.selectedValue = panel.selectedValue - state.items[state.index].GetValue();
					panel.numHeroesLabel.SetText(panel.selectedValue.ToString());
					panel.numSelectedLabel.SetText(panel.selectedIndices.Count.ToString());
					state.portrait.SetFrameEnabled(false);
				}
				else
				{
					// Steps that fail the pick rule are ignored, so they never enter
					// selectedIndices.
					if (state.source.Contains(state.items[state.index]) || (!PlayerProgress.GetInstance().HasFlag("Dps < 1") && state.items[state.index].GetHeroId() == 0))
					{
						return;
					}
					panel.selectedIndices.Add(state.index);
					panel.selectedValue = panel.selectedValue + state.items[state.index].GetValue();
					panel.numHeroesLabel.SetText(panel.selectedValue.ToString());
					panel.numSelectedLabel.SetText(panel.selectedIndices.Count.ToString());
					state.portrait.SetFrameEnabled(true);
				}
			}
			else
			{
				panel.lobbyMaster.ShowHeroDetails(state.items[state.index]);
			}
		}
	}

	[Serializable]
	internal sealed class FirstPickHandler
	{
		internal PortraitIndexState state;

		internal DFHeroPanel panel;

		public FirstPickHandler(PortraitIndexState state, DFHeroPanel panel)
		{
			this.state = state;
			this.panel = panel;
		}

		public void SetFirst()
		{
			panel.lobbyMaster.ShowProgressHero(panel.progressSteps[state.index]);
		}
	}

	[Serializable]
	internal sealed class ReserveRemoveHandler
	{
		internal ReserveSlotState state;

		internal DFHeroPanel panel;

		public ReserveRemoveHandler(ReserveSlotState state, DFHeroPanel panel)
		{
			this.state = state;
			this.panel = panel;
		}

		public void Remove()
		{
			panel.lobbyMaster.ShowReserveHero(panel.reserveSteps[state.index]);
		}
	}

	/// <summary>
	/// Runs after the second warning popup: closes it and sends the removal.
	/// </summary>
	[Serializable]
	internal sealed class ConfirmSelectionHandler
	{
		internal DFHeroPanel panel;

		internal SelectionBatch batch;

		public ConfirmSelectionHandler(DFHeroPanel panel, SelectionBatch batch)
		{
			this.panel = panel;
			this.batch = batch;
		}

		public void Confirm()
		{
			DFOverlay.GetInstance().HidePopup();
			panel.SendRemoval(batch.selected);
		}
	}

	[Serializable]
	internal sealed class ConfirmDialogHandler
	{
		internal SelectionBatch batch;

		internal DFHeroPanel panel;

		public ConfirmDialogHandler(SelectionBatch batch, DFHeroPanel panel)
		{
			this.batch = batch;
			this.panel = panel;
		}

		/// <summary>
		/// Closes the first popup, then either asks again, when a ranked hero is in the batch, or
		/// sends the removal at once.
		/// </summary>
		public void ShowConfirmDialog()
		{
			DFOverlay.GetInstance().HidePopup();
			if (batch.needsConfirm)
			{
				DFOverlay.GetInstance().ShowConfirmPopup("Removed heroes can't be brought back. Remove them anyway?", new string[1], new VoidCallback(new ConfirmSelectionHandler(panel, batch).Confirm), null);
			}
			else
			{
				panel.SendRemoval(batch.selected);
			}
		}
	}

	/// <summary>
	/// Finishes a removal request. On success it updates progress, removes each sent step from the
	/// active track, refreshes the lobby and shows the gold reward.
	/// </summary>
	[Serializable]
	internal sealed class SendResultHandler
	{
		internal DFHeroPanel panel;

		internal SendBatch batch;

		public SendResultHandler(DFHeroPanel panel, SendBatch batch)
		{
			this.panel = panel;
			this.batch = batch;
		}

		public void HandleResult(object error, int status, Dictionary<string, object> data)
		{
			DFOverlay.GetInstance().HideLoading();
			if (error != null || status != 200)
			{
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[1], null);
				return;
			}
			PlayerProgress.GetInstance().MarkChanged("");
			List<TutorialStep> updated = PlayerProgress.GetInstance().ApplyUpdate(data);
			// The batch index is reused as the loop counter and starts again from 0, so every sent
			// step is passed to the track in send order.
			for (batch.index = 0; batch.index < batch.items.Count; batch.index++)
			{
				panel.GetActiveTrack().__nef6cbd2161eaea7943ce8693(batch.items[batch.index]);
			}
			panel.lobbyMaster.RefreshLobby();
			Dictionary<string, object> rewards = new Dictionary<string, object>();
			// The reward amount is read before ResetSelection sets selectedValue to zero; swapping
			// these two lines would always award 0.
			rewards["gold"] = panel.selectedValue;
			panel.ResetSelection();
			panel.RefreshHeroList();
			DFOverlay.GetInstance().ShowRewards(rewards, "MSG_REWARD_RECEIVED", null);
			panel.isUpdating = false;
		}
	}
}
