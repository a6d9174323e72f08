/*
 * Runs a two-slot pairing panel. The unit passed to Open stays in the first slot, the player picks
 * a second unit from a pooled list of portraits, and a confirm action sends one of several network
 * requests. Open picks the mode: it stores the mode in selectionState, picks a selectability
 * predicate for portraits, calls a Setup method that lays out and fills the widgets, and pushes a
 * screen onto ScreenTracker. A portrait click goes through PortraitClickHandler to SelectPortrait,
 * which toggles selectedGuid and selectedUnit, reruns the mode's Update method and rebuilds the
 * pool. Confirm actions can chain several popups through small handler objects before a Request
 * call, and each response callback updates PlayerProgress, refreshes lobbyMaster and starts a
 * result coroutine. OnInitialize must run before Open, and SetLobby and SetMode must run before
 * any confirm, because the response paths use lobbyMaster and several branches read fusionMode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

[Serializable]
public partial class DFFusionPanel
:
JObject
{
string	mode;
/// <summary>
/// Index into StringTable.Names. Open seeds it from the player's current key, and
/// TitleToggleReleased advances it. Every read reduces it modulo Names.Length before indexing.
/// </summary>
int	fusionTitleIndex;
/// <summary>
/// Set only by SetLobby. Every success response, PlayFuseResult, DiscardSelection and
/// CloseAfterDismiss call into it, so it must be assigned before the panel is used.
/// </summary>
DFLobbyMaster	lobbyMaster;
/// <summary>
/// Root widget that Refresh and Open move, animate and show. Menu and the other children are looked
/// up beneath it.
/// </summary>
JObject	FusionMenu;
JObject	Menu;
JObject	MenuFusion;
JDynamicText	ListTitle;
DFObjectPool	PartyPool;
DFButton2	TitleToggle;
JDynamicText	SelectionTitle;
JObject	FusionSelection;
DFButton2	FusionSelectionButton;
JObject	SelectionEmpty;
DFHeroPortrait	SelectionFirst;
DFHeroPortrait	SelectionSecond;
DFHeroPortrait	SelectionResult;
DFRewardItem	SelectionOutcome;
DFButton2	SelectionResultButton;
JDynamicText	SelectionResultNameLabel;
JDynamicText	SelectionResultLabel;
JDynamicText	SelectionBusyLabel;
JObject	SelectionBusy;
DFHeroPortrait	BusyFirst;
DFHeroPortrait	BusySecond;
DFHeroPortrait	BusyResult;
DFPartyStat	BusyTime;
JDynamicText	BusyTimeLabel;
DFButton2	BusyResultButton;
JDynamicText	BusyResultLabel;
DFButton2	BusyCancelButton;
JDynamicText	BusyCancelLabel;
/// <summary>
/// Mode routing key. Open stores openMode here for the two named modes and the bxs(8022) string for
/// any other value, so an unknown openMode always lands in the fuse state. SelectPortrait,
/// ShowInfoOverlay and OnConfirmPressed branch on it.
/// </summary>
string	selectionState;
/// <summary>
/// The unit fixed in the first slot for the whole session. Every predicate, cost lookup and request
/// reads it, and Open assigns it before calling any Setup method.
/// </summary>
TutorialStep	firstUnit;
/// <summary>
/// Holds one of CanSelectForMerge, CanSelectForSpecial or CanSelectForFuse. PopulatePortrait calls
/// it once per pooled portrait with a one-element argument array, and PopulatePool also hands it to
/// PlayerProgress.
/// </summary>
Boo.Lang.ICallable	portraitButtonSelectHandler;
/// <summary>
/// Id of the chosen second unit, or a loaded reset value when nothing is chosen. The Update methods
/// treat values at or above a loaded bound as a selection, and PopulatePortrait compares it to each
/// unit's __ndbc1b4c900ffe48d575b5da5() to frame the chosen one.
/// </summary>
int	selectedGuid;
/// <summary>
/// The unit whose id is in selectedGuid. Open and SelectPortrait always change it together with
/// selectedGuid, and it is null when nothing is chosen. The confirm handlers return early on null.
/// </summary>
TutorialStep	selectedUnit;
/// <summary>
/// Set only by SetMode and independent of selectionState. It changes scroll reset and button
/// enabling in merge layout, the local branch of BusyResultReleased, and whether ConfirmMerge goes
/// straight to RequestUpgrade.
/// </summary>
string	fusionMode;
	public	DFFusionPanel	()	{
													} 
	/// <summary>
	/// Looks up each widget by a loaded name or path and casts it to its expected type; a widget of
	/// another type makes the explicit cast throw InvalidCastException here. It also registers the
	/// four button callbacks through __n1e41fa5a397c649fafed65ef. FusionMenu must be found before
	/// Menu, and each button before the labels beneath it, because later lookups are relative to
	/// earlier results.
	/// </summary>
	public	override	void	OnInitialize	()	{
		FusionMenu	=	FindChild(	SecondaryResourceLoader.bxs(	128727	)	);
		Menu	=	FusionMenu.FindChild(	SecondaryResourceLoader.bxs(	128752	)	);
		MenuFusion	=	FusionMenu.FindChild(	SecondaryResourceLoader.bxs(	128769	)	);
		FusionSelectionButton	=	(DFButton2)Menu.FindChild(	SecondaryResourceLoader.bxs(	121847	)	);
		// The info button opens ShowInfoOverlay, whose text depends on the current selectionState.
		FusionSelectionButton.__n1e41fa5a397c649fafed65ef(	new	CompilerGenerated.VoidCallback(	ShowInfoOverlay	)	);
		ListTitle	=	(JDynamicText)Menu.FindChild(	SecondaryResourceLoader.bxs(	16207	)	);
		PartyPool	=	(DFObjectPool)Menu.FindChild(	SecondaryResourceLoader.bxs(	128794	)	);
		TitleToggle	=	(DFButton2)Menu.FindChild(	SecondaryResourceLoader.bxs(	128817	)	);
		// Each release of this button cycles fusionTitleIndex and rebuilds the pool.
		TitleToggle.__n1e41fa5a397c649fafed65ef(	new	CompilerGenerated.VoidCallback(	TitleToggleReleased	)	);
		SelectionTitle	=	(JDynamicText)Menu.FindByPath(	SecondaryResourceLoader.bxs(	128856	)	);
		FusionSelection	=	Menu.FindByPath(	SecondaryResourceLoader.bxs(	128879	)	);
		SelectionEmpty	=	Menu.FindChild(	SecondaryResourceLoader.bxs(	128896	)	);
		SelectionFirst	=	(DFHeroPortrait)Menu.FindByPath(	SecondaryResourceLoader.bxs(	128923	)	);
		SelectionSecond	=	(DFHeroPortrait)Menu.FindByPath(	SecondaryResourceLoader.bxs(	128974	)	);
		SelectionResult	=	(DFHeroPortrait)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129025	)	);
		SelectionOutcome	=	(DFRewardItem)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129066	)	);
		SelectionResultButton	=	(DFButton2)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129117	)	);
		// These two labels are looked up under SelectionResultButton rather than Menu, so they
		// resolve relative to the button.
		SelectionResultNameLabel	=	(JDynamicText)SelectionResultButton.FindChild(	SecondaryResourceLoader.bxs(	1927	)	);
		SelectionResultLabel	=	(JDynamicText)SelectionResultButton.FindByPath(	SecondaryResourceLoader.bxs(	2380	)	);
		// OnConfirmPressed only acts in the merge and special states. In the fuse state, the Busy
		// buttons registered below carry the actions instead.
		SelectionResultButton.__n1e41fa5a397c649fafed65ef(	new	CompilerGenerated.VoidCallback(	OnConfirmPressed	)	);
		SelectionBusyLabel	=	(JDynamicText)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129172	)	);
		SelectionBusy	=	Menu.FindChild(	SecondaryResourceLoader.bxs(	129223	)	);
		BusyFirst	=	(DFHeroPortrait)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129252	)	);
		BusySecond	=	(DFHeroPortrait)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129305	)	);
		BusyResult	=	(DFHeroPortrait)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129358	)	);
		BusyTime	=	(DFPartyStat)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129401	)	);
		BusyResultButton	=	(DFButton2)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129456	)	);
		// The same lookup key (2380) is used under three different buttons. Because each lookup is
		// relative to its button, it yields three separate labels.
		BusyResultLabel	=	(JDynamicText)BusyResultButton.FindByPath(	SecondaryResourceLoader.bxs(	2380	)	);
		BusyResultButton.__n1e41fa5a397c649fafed65ef(	new	CompilerGenerated.VoidCallback(	BusyResultReleased	)	);
		BusyTimeLabel	=	(JDynamicText)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129515	)	);
		BusyCancelButton	=	(DFButton2)Menu.FindByPath(	SecondaryResourceLoader.bxs(	129570	)	);
		BusyCancelLabel	=	(JDynamicText)BusyCancelButton.FindByPath(	SecondaryResourceLoader.bxs(	2380	)	);
		BusyCancelButton.__n1e41fa5a397c649fafed65ef(	new	CompilerGenerated.VoidCallback(	BusyCancelReleased	)	);
										} 
	public	virtual	void	SetLobby	(	DFLobbyMaster	lobby	)	{
		lobbyMaster	=	lobby;
										} 
	/// <summary>
	/// Passes null, which matches neither direction string, so visibility is set at once with no
	/// transition and the screen is popped if the panel is visible.
	/// </summary>
	public	virtual	void	Refresh	()	{
		Refresh(	null	);
										} 
	/// <summary>
	/// For every direction except bxs(110686), the screen pushed by Open is popped, but only while
	/// visible_ is set. In the first two branches, the callback given to
	/// AddEffectWithDurationAndCallback (ShowPanel or HidePanel) sets visibility only when the
	/// effect ends; the last branch sets it at once.
	/// </summary>
	public	virtual	void	Refresh	(	string	direction	)	{
		if	(	direction	!=	SecondaryResourceLoader.bxs(	110686	)	&&	visible_	)	{
			ScreenTracker.GetInstance(	).PopScreen(	);
		}
		// Effects are cleared on the panel and on Menu before a new effect is added to FusionMenu.
		ClearEffects(	);
		Menu.ClearEffects(	);
		if	(	direction	==	SecondaryResourceLoader.bxs(	110686	)	)	{
			FusionMenu.AddEffectWithDurationAndCallback(	new	ColorPalette(	SecondaryResourceLoader.bxs(	5231	)	),	EmbeddedResourceLoader.bxn(	104957	),	EmbeddedResourceLoader.bxn(	104961	)	!=	0,	new	CompilerGenerated.VoidCallback(	ShowPanel	)	);
		}	else	if	(	direction	==	SecondaryResourceLoader.bxs(	18119	)	)	{
			FusionMenu.AddEffectWithDurationAndCallback(	new	ColorPalette(	SecondaryResourceLoader.bxs(	5214	)	),	EmbeddedResourceLoader.bxn(	104965	),	EmbeddedResourceLoader.bxn(	104969	)	!=	0,	new	CompilerGenerated.VoidCallback(	HidePanel	)	);
		}	else	{
			SetVisible(	EmbeddedResourceLoader.bxn(	104973	)	!=	0	);
		}
										} 
	/// <summary>
	/// The order of steps matters here. The selection is reset first, and firstUnit and
	/// portraitButtonSelectHandler are assigned before the Setup call, because Setup runs
	/// PopulatePool, which invokes the handler, and the Update methods, which read firstUnit.
	/// </summary>
	public	virtual	void	Open	(	string	openMode,	TutorialStep	unit,	string	direction	)	{
		selectedGuid	=	EmbeddedResourceLoader.bxn(	104977	);
		selectedUnit	=	null;
		PlayerProgress	progress	=	PlayerProgress.mbt(	);
		string	key	=	progress.__nfb8da7eb5b1b399e7321179d(	);
		// Array.IndexOf returns -1 when the key is not in StringTable.Names. The check below
		// replaces any result under the loaded bound with a loaded default before PopulatePool
		// indexes with it.
		fusionTitleIndex	=	Array.IndexOf<string>(	StringTable.Names,	key	);
		if	(	fusionTitleIndex	<	EmbeddedResourceLoader.bxn(	104981	)	)	{
			fusionTitleIndex	=	EmbeddedResourceLoader.bxn(	104985	);
		}
		// The title code is the bxs(129635) prefix plus the raw key. TitleToggleReleased builds
		// the same code from the cycled name.
		SelectionTitle.SetStringCode(	SecondaryResourceLoader.bxs(	129635	)	+	key	);
		firstUnit	=	unit;
		// Each mode installs its own selectability predicate, runs its own layout method and
		// pushes its own screen name. A caller that adds a mode needs matching branches in
		// SelectPortrait, ShowInfoOverlay and OnConfirmPressed.
		if	(	openMode	==	SecondaryResourceLoader.bxs(	6658	)	)	{
			portraitButtonSelectHandler	=	new	CompilerGenerated.bvd(	CanSelectForMerge	);
			SetupMerge(	unit	);
			selectionState	=	openMode;
			ScreenTracker.GetInstance(	).PushScreen(	SecondaryResourceLoader.bxs(	129670	)	);
		}	else	if	(	openMode	==	SecondaryResourceLoader.bxs(	98921	)	)	{
			portraitButtonSelectHandler	=	new	CompilerGenerated.bvd(	CanSelectForSpecial	);
			SetupSpecial(	unit	);
			selectionState	=	openMode;
			ScreenTracker.GetInstance(	).PushScreen(	SecondaryResourceLoader.bxs(	129703	)	);
		}	else	{
			portraitButtonSelectHandler	=	new	CompilerGenerated.bvd(	CanSelectForFuse	);
			SetupFuse(	unit	);
			selectionState	=	SecondaryResourceLoader.bxs(	8022	);
			ScreenTracker.GetInstance(	).PushScreen(	SecondaryResourceLoader.bxs(	129740	)	);
		}
		FusionMenu.ClearEffects(	);
		// The entry pose depends on direction. The first two directions start from a palette tint
		// position and animate in; any other value, including null, places FusionMenu at a fixed
		// loaded position and shows it directly.
		if	(	direction	==	SecondaryResourceLoader.bxs(	110686	)	)	{
			FusionMenu.SetPosition(	ColorPalette.DefaultTint	);
			FusionMenu.AddEffect(	new	ColorPalette(	SecondaryResourceLoader.bxs(	111004	)	)	);
		}	else	if	(	direction	==	SecondaryResourceLoader.bxs(	18119	)	)	{
			FusionMenu.SetPosition(	ColorPalette.HighlightTint	);
			FusionMenu.AddEffect(	new	ColorPalette(	SecondaryResourceLoader.bxs(	5254	)	)	);
		}	else	{
			FusionMenu.SetPosition(	new	Vector4(	EmbeddedResourceLoader.bxn(	104989	),	EmbeddedResourceLoader.bxn(	104993	),	EmbeddedResourceLoader.bxn(	104997	),	EmbeddedResourceLoader.bxn(	105001	)	)	);
			FusionMenu.SetVisible(	EmbeddedResourceLoader.bxn(	105005	)	!=	0	);
		}
		SetVisible(	EmbeddedResourceLoader.bxn(	105009	)	!=	0	);
										} 
	void	ClearSelection	()	{
		selectedGuid	=	EmbeddedResourceLoader.bxn(	105013	);
		selectedUnit	=	null;
		SelectionSecond.RefreshVisuals(	);
		BusySecond.RefreshVisuals(	);
		if	(	selectionState	==	SecondaryResourceLoader.bxs(	8022	)	)	{
			UpdateFuseUI(	);
		}	else	if	(	selectionState	==	SecondaryResourceLoader.bxs(	6658	)	)	{
			UpdateMergeUI(	);
		}	else	{
			UpdateSpecialUI(	);
		}
		PopulatePool(	);
										} 
	/// <summary>
	/// Lays out merge mode. ListTitle and SelectionResultNameLabel get the same string code, the
	/// first slot shows the unit, the second slot is reset by RefreshVisuals, and the result
	/// portrait is named by unit.__ne52d9c508c502347344d8c07(). PopulatePool runs before
	/// UpdateMergeUI, so the list exists before the selection visuals are drawn.
	/// </summary>
	void	SetupMerge	(	TutorialStep	unit	)	{
		ListTitle.SetStringCode(	SecondaryResourceLoader.bxs(	129775	)	);
		SelectionFirst.SetPortrait(	unit	);
		SelectionSecond.RefreshVisuals(	);
		SelectionResultNameLabel.SetStringCode(	SecondaryResourceLoader.bxs(	129775	)	);
		string	resultName	=	unit.__ne52d9c508c502347344d8c07(	);
		SelectionResult.SetPortrait(	resultName	);
		SelectionResult.SetVisible(	EmbeddedResourceLoader.bxn(	105017	)	!=	0	);
		SelectionOutcome.SetVisible(	EmbeddedResourceLoader.bxn(	105021	)	!=	0	);
		PopulatePool(	);
		UpdateMergeUI(	);
		// The pool scroll position is reset only when fusionMode equals the merge string, the same
		// string that routes ConfirmMerge straight to RequestUpgrade.
		if	(	fusionMode	==	SecondaryResourceLoader.bxs(	6658	)	)	{
			PartyPool.SetScrollPosition(	(float)EmbeddedResourceLoader.bxn(	105025	)	);
		}
		SelectionBusyLabel.SetStringCode(	SecondaryResourceLoader.bxs(	129814	)	);
		// This test also appears in UpdateMergeUI, SetupSpecial, UpdateSpecialUI and
		// CanSelectForSpecial. It holds when __n83891d7fe85c33e52c8b4e58() is below GameConfig's
		// __nffe679bb831c95b67dc17819() or when __ne422890f83df8359158dde7b() is below the loaded
		// GameConfig bound. The busy label and button offset follow it here, so any change to the
		// test should be made everywhere it is used.
		if	(	unit.__n83891d7fe85c33e52c8b4e58(	)	<	GameConfig.rkb(	).__nffe679bb831c95b67dc17819(	)	||	unit.__ne422890f83df8359158dde7b(	)	<	GameConfig.rkb(	).__n8f11b05da785e43e713d0377(	EmbeddedResourceLoader.bxn(	105029	)	)	)	{
			SelectionBusyLabel.SetVisible(	EmbeddedResourceLoader.bxn(	105033	)	!=	0	);
			SelectionResultButton.SetOffset(	new	Vector2(	EmbeddedResourceLoader.bxn(	105037	),	EmbeddedResourceLoader.bxn(	105041	)	)	);
		}	else	{
			SelectionBusyLabel.SetVisible(	EmbeddedResourceLoader.bxn(	105045	)	!=	0	);
			SelectionResultButton.SetOffset(	new	Vector2(	EmbeddedResourceLoader.bxn(	105049	),	EmbeddedResourceLoader.bxn(	105053	)	)	);
		}
		// Each Setup method writes the same five layout values with its own loaded numbers, so
		// switching modes fully overwrites the previous layout.
		SelectionEmpty.SetVisible(	EmbeddedResourceLoader.bxn(	105057	)	!=	0	);
		SelectionBusy.SetVisible(	EmbeddedResourceLoader.bxn(	105061	)	!=	0	);
		PartyPool.SetSize(	new	Vector4(	EmbeddedResourceLoader.bxn(	105065	),	EmbeddedResourceLoader.bxn(	105069	),	EmbeddedResourceLoader.bxn(	105073	),	EmbeddedResourceLoader.bxn(	105077	)	)	);
		FusionSelection.SetPosition(	new	Vector4(	EmbeddedResourceLoader.bxn(	105081	),	EmbeddedResourceLoader.bxn(	105085	),	EmbeddedResourceLoader.bxn(	105089	),	EmbeddedResourceLoader.bxn(	105093	)	)	);
		TitleToggle.SetPosition(	new	Vector4(	EmbeddedResourceLoader.bxn(	105097	),	EmbeddedResourceLoader.bxn(	105101	),	EmbeddedResourceLoader.bxn(	105105	),	EmbeddedResourceLoader.bxn(	105109	)	)	);
										} 
	/// <summary>
	/// Shows either the chosen second unit with its cost, or a placeholder portrait with a disabled
	/// button, depending on whether selectedGuid reaches the loaded "selected" bound.
	/// </summary>
	void	UpdateMergeUI	()	{
		if	(	selectedGuid	>=	EmbeddedResourceLoader.bxn(	105113	)	)	{
			SelectionSecond.SetPortrait(	selectedUnit	);
			SelectionSecond.SetEnabled(	EmbeddedResourceLoader.bxn(	105117	)	!=	0	);
			// Outside the merge fusionMode, the confirm button state follows the same first-unit
			// threshold test used by SetupMerge. In the merge fusionMode, one loaded value is used
			// regardless of the test.
			if	(	fusionMode	!=	SecondaryResourceLoader.bxs(	6658	)	)	{
				if	(	firstUnit.__n83891d7fe85c33e52c8b4e58(	)	<	GameConfig.rkb(	).__nffe679bb831c95b67dc17819(	)	||	firstUnit.__ne422890f83df8359158dde7b(	)	<	GameConfig.rkb(	).__n8f11b05da785e43e713d0377(	EmbeddedResourceLoader.bxn(	105121	)	)	)	{
					SelectionResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105125	)	!=	0	);
				}	else	{
					SelectionResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105129	)	!=	0	);
				}
			}	else	{
				SelectionResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105133	)	!=	0	);
			}
			// The cost comes from GameConfig keyed by firstUnit.__n4d7b3ef7300acf70c892d832() and
			// is compared with the player's __n58f7b0780592032e4d8602a3(). For example, a cost of
			// 300 against a balance of 250 takes the first color.
			int	amount	=	GameConfig.rkb(	).__n1f18d650d205d71d934c3646(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
			if	(	amount	>	PlayerProgress.mbt(	).__n58f7b0780592032e4d8602a3(	)	)	{
				SelectionResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105137	),	EmbeddedResourceLoader.bxn(	105141	),	EmbeddedResourceLoader.bxn(	105145	)	)	);
			}	else	{
				SelectionResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105149	),	EmbeddedResourceLoader.bxn(	105153	),	EmbeddedResourceLoader.bxn(	105157	)	)	);
			}
			SelectionResultLabel.SetText(	amount.ToString(	)	);
		}	else	{
			// The placeholder portrait name is the bxs(99983) prefix plus the first unit's
			// __n50d169ca173b4bf8b8660e31() id. When __n4d7b3ef7300acf70c892d832() exceeds the
			// loaded bound, a separator and a number are appended; the parentheses add the two
			// ints first, so the suffix is their sum rather than two digits side by side.
			string	name	=	SecondaryResourceLoader.bxs(	99983	)	+	firstUnit.__n50d169ca173b4bf8b8660e31(	).__ndbc1b4c900ffe48d575b5da5(	);
			if	(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	>	EmbeddedResourceLoader.bxn(	105161	)	)	{
				name	=	name	+	SecondaryResourceLoader.bxs(	1288	)	+	(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	+	EmbeddedResourceLoader.bxn(	105165	)	);
			}
			SelectionSecond.SetPortrait(	name	);
			SelectionSecond.SetEnabled(	EmbeddedResourceLoader.bxn(	105169	)	!=	0	);
			SelectionResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105173	)	!=	0	);
			SelectionResultLabel.SetText(	SecondaryResourceLoader.bxs(	1526	)	);
			SelectionResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105177	),	EmbeddedResourceLoader.bxn(	105181	),	EmbeddedResourceLoader.bxn(	105185	)	)	);
		}
										} 
	/// <summary>
	/// Lays out special mode. The three string codes are overridden together when
	/// unit.__n4d7b3ef7300acf70c892d832() equals a loaded value, and the same comparison below
	/// chooses between a reward preview and a result portrait.
	/// </summary>
	void	SetupSpecial	(	TutorialStep	unit	)	{
		ListTitle.SetStringCode(	SecondaryResourceLoader.bxs(	129863	)	);
		SelectionResultNameLabel.SetStringCode(	SecondaryResourceLoader.bxs(	129863	)	);
		SelectionBusyLabel.SetStringCode(	SecondaryResourceLoader.bxs(	129904	)	);
		if	(	unit.__n4d7b3ef7300acf70c892d832(	)	==	EmbeddedResourceLoader.bxn(	105189	)	)	{
			ListTitle.SetStringCode(	SecondaryResourceLoader.bxs(	129955	)	);
			SelectionResultNameLabel.SetStringCode(	SecondaryResourceLoader.bxs(	129955	)	);
			SelectionBusyLabel.SetStringCode(	SecondaryResourceLoader.bxs(	129994	)	);
		}
		SelectionFirst.SetPortrait(	unit	);
		SelectionSecond.RefreshVisuals(	);
		SelectionSecond.SetEnabled(	EmbeddedResourceLoader.bxn(	105193	)	!=	0	);
		// In the equal case, the outcome widget previews a reward keyed bxs(11058) with
		// GameConfig's __nb9540e7f07b10cab6fdfd23c(). OnDismissResponse later fills a reward under
		// the same key from the server's answer.
		if	(	unit.__n4d7b3ef7300acf70c892d832(	)	==	EmbeddedResourceLoader.bxn(	105197	)	)	{
			SelectionResult.SetVisible(	EmbeddedResourceLoader.bxn(	105201	)	!=	0	);
			SelectionOutcome.SetVisible(	EmbeddedResourceLoader.bxn(	105205	)	!=	0	);
			Dictionary<string, object>	reward	=	new	Dictionary<string, object>(	);
			reward[	SecondaryResourceLoader.bxs(	11058	)	]	=	GameConfig.rkb(	).__nb9540e7f07b10cab6fdfd23c(	);
			SelectionOutcome.SetReward(	reward	);
		}	else	{
			SelectionResult.SetVisible(	EmbeddedResourceLoader.bxn(	105209	)	!=	0	);
			// Otherwise, the result portrait shows the first unit's face index offset by a loaded
			// amount.
			SelectionResult.SetFaceIndex(	unit.__n4d7b3ef7300acf70c892d832(	)	+	EmbeddedResourceLoader.bxn(	105213	)	);
			SelectionOutcome.SetVisible(	EmbeddedResourceLoader.bxn(	105217	)	!=	0	);
		}
		PopulatePool(	);
		UpdateSpecialUI(	);
		if	(	unit.__n83891d7fe85c33e52c8b4e58(	)	<	GameConfig.rkb(	).__nffe679bb831c95b67dc17819(	)	||	unit.__ne422890f83df8359158dde7b(	)	<	GameConfig.rkb(	).__n8f11b05da785e43e713d0377(	EmbeddedResourceLoader.bxn(	105221	)	)	)	{
			SelectionBusyLabel.SetVisible(	EmbeddedResourceLoader.bxn(	105225	)	!=	0	);
			SelectionResultButton.SetOffset(	new	Vector2(	EmbeddedResourceLoader.bxn(	105229	),	EmbeddedResourceLoader.bxn(	105233	)	)	);
		}	else	{
			SelectionBusyLabel.SetVisible(	EmbeddedResourceLoader.bxn(	105237	)	!=	0	);
			SelectionResultButton.SetOffset(	new	Vector2(	EmbeddedResourceLoader.bxn(	105241	),	EmbeddedResourceLoader.bxn(	105245	)	)	);
		}
		SelectionEmpty.SetVisible(	EmbeddedResourceLoader.bxn(	105249	)	!=	0	);
		SelectionBusy.SetVisible(	EmbeddedResourceLoader.bxn(	105253	)	!=	0	);
		PartyPool.SetSize(	new	Vector4(	EmbeddedResourceLoader.bxn(	105257	),	EmbeddedResourceLoader.bxn(	105261	),	EmbeddedResourceLoader.bxn(	105265	),	EmbeddedResourceLoader.bxn(	105269	)	)	);
		FusionSelection.SetPosition(	new	Vector4(	EmbeddedResourceLoader.bxn(	105273	),	EmbeddedResourceLoader.bxn(	105277	),	EmbeddedResourceLoader.bxn(	105281	),	EmbeddedResourceLoader.bxn(	105285	)	)	);
		TitleToggle.SetPosition(	new	Vector4(	EmbeddedResourceLoader.bxn(	105289	),	EmbeddedResourceLoader.bxn(	105293	),	EmbeddedResourceLoader.bxn(	105297	),	EmbeddedResourceLoader.bxn(	105301	)	)	);
										} 
	/// <summary>
	/// Special-mode counterpart of UpdateMergeUI. The second slot is always set from one loaded
	/// enable value, and the confirm button follows the shared first-unit threshold test.
	/// </summary>
	void	UpdateSpecialUI	()	{
		SelectionSecond.SetEnabled(	EmbeddedResourceLoader.bxn(	105305	)	!=	0	);
		if	(	selectedGuid	>=	EmbeddedResourceLoader.bxn(	105309	)	)	{
			SelectionSecond.SetPortrait(	selectedUnit	);
			if	(	firstUnit.__n83891d7fe85c33e52c8b4e58(	)	<	GameConfig.rkb(	).__nffe679bb831c95b67dc17819(	)	||	firstUnit.__ne422890f83df8359158dde7b(	)	<	GameConfig.rkb(	).__n8f11b05da785e43e713d0377(	EmbeddedResourceLoader.bxn(	105313	)	)	)	{
				SelectionResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105317	)	!=	0	);
			}	else	{
				SelectionResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105321	)	!=	0	);
			}
			int	amount;
			// Below a loaded bound, the cost is looked up per __n4d7b3ef7300acf70c892d832() value;
			// at or above it, a flat GameConfig cost is used. ConfirmSpecialFuse repeats this
			// formula for its balance check, so both must change together or the displayed cost
			// will differ from the checked one.
			if	(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	<	EmbeddedResourceLoader.bxn(	105325	)	)	{
				amount	=	GameConfig.rkb(	).__ndc0e9c3658a1a3ed1ec94274(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
			}	else	{
				amount	=	GameConfig.rkb(	).__necb43e37e6d9a1fe4ea61cb8(	);
			}
			if	(	amount	>	PlayerProgress.mbt(	).__n58f7b0780592032e4d8602a3(	)	)	{
				SelectionResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105329	),	EmbeddedResourceLoader.bxn(	105333	),	EmbeddedResourceLoader.bxn(	105337	)	)	);
			}	else	{
				SelectionResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105341	),	EmbeddedResourceLoader.bxn(	105345	),	EmbeddedResourceLoader.bxn(	105349	)	)	);
			}
			SelectionResultLabel.SetText(	amount.ToString(	)	);
		}	else	{
			SelectionSecond.RefreshVisuals(	);
			SelectionResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105353	)	!=	0	);
			SelectionResultLabel.SetText(	SecondaryResourceLoader.bxs(	1526	)	);
			SelectionResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105357	),	EmbeddedResourceLoader.bxn(	105361	),	EmbeddedResourceLoader.bxn(	105365	)	)	);
		}
										} 
	/// <summary>
	/// Lays out fuse mode. Here "maxed" means an exact match between __n83891d7fe85c33e52c8b4e58()
	/// and the GameConfig cap, whereas the other modes test "below" on the same pair.
	/// </summary>
	void	SetupFuse	(	TutorialStep	unit	)	{
		ListTitle.SetStringCode(	SecondaryResourceLoader.bxs(	130066	)	);
		bool	maxed	=	unit.__n83891d7fe85c33e52c8b4e58(	)	==	GameConfig.rkb(	).__nffe679bb831c95b67dc17819(	);
		// When maxed, BusyTime gets a one-entry stat dictionary keyed bxs(130107). Its value is
		// the unit's current __nb9540e7f07b10cab6fdfd23c() plus a loaded offset, and its delta is
		// the difference between that call at an offset __n1bcee686893caf3ffcff659a() and at the
		// default. When not maxed, BusyTime is filled straight from the unit.
		if	(	maxed	)	{
			Dictionary<string, object>	stats	=	new	Dictionary<string, object>(	);
			Dictionary<string, float>	deltas	=	new	Dictionary<string, float>(	);
			stats[	SecondaryResourceLoader.bxs(	130107	)	]	=	unit.__nb9540e7f07b10cab6fdfd23c(	)	+	EmbeddedResourceLoader.bxn(	105369	);
			deltas[	SecondaryResourceLoader.bxs(	130107	)	]	=	(float)(	unit.__nb9540e7f07b10cab6fdfd23c(	unit.__n1bcee686893caf3ffcff659a(	)	+	EmbeddedResourceLoader.bxn(	105373	)	)	-	unit.__nb9540e7f07b10cab6fdfd23c(	)	);
			BusyTime.__n341d5a280d9c5b4ee1ddfed4(	stats,	deltas,	(StepWeights)null,	(StepWeights)null,	EmbeddedResourceLoader.bxn(	105377	)	!=	0,	EmbeddedResourceLoader.bxn(	105381	)	!=	0	);
		}	else	{
			BusyTime.__nbf0eb5eff84903cf0c13a520(	unit,	EmbeddedResourceLoader.bxn(	105385	)	);
		}
		BusyFirst.SetPortrait(	unit	);
		BusySecond.RefreshVisuals(	);
		// The result portrait repeats the current level when maxed and shows the level plus a
		// loaded step otherwise.
		if	(	maxed	)	{
			BusyResult.SetPortrait(	unit,	unit.__n83891d7fe85c33e52c8b4e58(	)	);
		}	else	{
			BusyResult.SetPortrait(	unit,	unit.__n83891d7fe85c33e52c8b4e58(	)	+	EmbeddedResourceLoader.bxn(	105389	)	);
		}
		PopulatePool(	);
		UpdateFuseUI(	);
		SelectionEmpty.SetVisible(	EmbeddedResourceLoader.bxn(	105393	)	!=	0	);
		SelectionBusy.SetVisible(	EmbeddedResourceLoader.bxn(	105397	)	!=	0	);
		PartyPool.SetSize(	new	Vector4(	EmbeddedResourceLoader.bxn(	105401	),	EmbeddedResourceLoader.bxn(	105405	),	EmbeddedResourceLoader.bxn(	105409	),	EmbeddedResourceLoader.bxn(	105413	)	)	);
		FusionSelection.SetPosition(	new	Vector4(	EmbeddedResourceLoader.bxn(	105417	),	EmbeddedResourceLoader.bxn(	105421	),	EmbeddedResourceLoader.bxn(	105425	),	EmbeddedResourceLoader.bxn(	105429	)	)	);
		TitleToggle.SetPosition(	new	Vector4(	EmbeddedResourceLoader.bxn(	105433	),	EmbeddedResourceLoader.bxn(	105437	),	EmbeddedResourceLoader.bxn(	105441	),	EmbeddedResourceLoader.bxn(	105445	)	)	);
										} 
	/// <summary>
	/// Fuse-mode counterpart of the other Update methods, drawing into the Busy widgets. remaining
	/// is firstUnit.__n2f0fd1e89b8de1d57292742e() times a loaded factor, rounded with Mathf.Round,
	/// which gives the even neighbour at .5 (2.5 becomes 2, 3.5 becomes 4).
	/// </summary>
	void	UpdateFuseUI	()	{
		bool	maxed	=	firstUnit.__n83891d7fe85c33e52c8b4e58(	)	==	GameConfig.rkb(	).__nffe679bb831c95b67dc17819(	);
		int	remaining	=	(int)Mathf.Round(	firstUnit.__n2f0fd1e89b8de1d57292742e(	)	*	EmbeddedResourceLoader.bxn(	105449	)	);
		if	(	selectedGuid	>=	EmbeddedResourceLoader.bxn(	105453	)	)	{
			BusySecond.SetPortrait(	selectedUnit	);
			// When maxed, both buttons are set to loaded states with placeholder text, and the
			// time label switches to a separate code that takes no values.
			if	(	maxed	)	{
				BusyResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105457	)	!=	0	);
				BusyResultLabel.SetText(	SecondaryResourceLoader.bxs(	1526	)	);
				BusyCancelButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105461	)	!=	0	);
				BusyCancelLabel.SetText(	SecondaryResourceLoader.bxs(	1526	)	);
				BusyTimeLabel.SetStringCode(	SecondaryResourceLoader.bxs(	130126	)	);
			}	else	{
				BusyResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105465	)	!=	0	);
				// The cost is looked up from the first unit's __n4d7b3ef7300acf70c892d832() and
				// __n83891d7fe85c33e52c8b4e58(). BusyResultReleased uses the same lookup for its
				// balance check.
				int	amount	=	GameConfig.rkb(	).__nbd4fc42a21f1f860a1030e6e(	firstUnit.__n4d7b3ef7300acf70c892d832(	),	firstUnit.__n83891d7fe85c33e52c8b4e58(	)	);
				if	(	amount	>	PlayerProgress.mbt(	).__n58f7b0780592032e4d8602a3(	)	)	{
					BusyResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105469	),	EmbeddedResourceLoader.bxn(	105473	),	EmbeddedResourceLoader.bxn(	105477	)	)	);
				}	else	{
					BusyResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105481	),	EmbeddedResourceLoader.bxn(	105485	),	EmbeddedResourceLoader.bxn(	105489	)	)	);
				}
				BusyResultLabel.SetText(	amount.ToString(	)	);
				BusyCancelButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105493	)	!=	0	);
				BusyCancelLabel.SetText(	SecondaryResourceLoader.bxs(	1526	)	);
				// reduced depends on both units' __n4d7b3ef7300acf70c892d832() and is rounded the
				// same way as remaining. The two numbers fill loaded slots of the values array
				// passed to the bxs(130199) label code.
				int	reduced	=	(int)Mathf.Round(	GameConfig.rkb(	).__nca358758f6d27e6cf4527293(	firstUnit.__n4d7b3ef7300acf70c892d832(	),	selectedUnit.__n4d7b3ef7300acf70c892d832(	)	)	*	EmbeddedResourceLoader.bxn(	105497	)	);
				string[]	values	=	new	string[	EmbeddedResourceLoader.bxn(	105501	)	];
				values[	EmbeddedResourceLoader.bxn(	105505	)	]	=	reduced.ToString(	);
				values[	EmbeddedResourceLoader.bxn(	105509	)	]	=	remaining.ToString(	);
				BusyTimeLabel.SetStringCode(	SecondaryResourceLoader.bxs(	130199	),	values	);
			}
		}	else	{
			BusySecond.RefreshVisuals(	);
			BusyResultButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105513	)	!=	0	);
			BusyResultLabel.SetText(	SecondaryResourceLoader.bxs(	1526	)	);
			BusyResultLabel.SetBaseColor(	new	Color(	EmbeddedResourceLoader.bxn(	105517	),	EmbeddedResourceLoader.bxn(	105521	),	EmbeddedResourceLoader.bxn(	105525	)	)	);
			BusyCancelButton.SetEnabled(	EmbeddedResourceLoader.bxn(	105529	)	!=	0	);
			BusyCancelLabel.SetText(	SecondaryResourceLoader.bxs(	1526	)	);
			if	(	maxed	)	{
				BusyTimeLabel.SetStringCode(	SecondaryResourceLoader.bxs(	130126	)	);
			}	else	{
				// With nothing chosen, the same label code is used, but the reduced slot holds
				// placeholder text and only remaining is a real number.
				string[]	values	=	new	string[	EmbeddedResourceLoader.bxn(	105533	)	];
				values[	EmbeddedResourceLoader.bxn(	105537	)	]	=	SecondaryResourceLoader.bxs(	1526	);
				values[	EmbeddedResourceLoader.bxn(	105541	)	]	=	remaining.ToString(	);
				BusyTimeLabel.SetStringCode(	SecondaryResourceLoader.bxs(	130199	),	values	);
			}
		}
										} 
	/// <summary>
	/// Rebuilds the portrait list. The current title name is taken by wrapping fusionTitleIndex
	/// (index 7 with 5 names gives name 2) and handed with the selectability predicate to
	/// PlayerProgress. The pool is then sized to the list count. PopulatePortrait fetches the list
	/// again for each item, so the list must not change between the count and the callbacks.
	/// </summary>
	void	PopulatePool	()	{
		string	name	=	StringTable.Names[	fusionTitleIndex	%	StringTable.Names.Length	];
		PlayerProgress.mbt(	).__nddab094fcd1ca5f66239f6c3(	name,	portraitButtonSelectHandler	);
		List<TutorialStep>	list	=	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__ne52d9c508c502347344d8c07(	);
		PartyPool.__neacf92248fb326c695e12781(	list.Count,	new	CompilerGenerated.PoolItemCallback(	PopulatePortrait	)	);
										} 
	/// <summary>
	/// Fills one pooled portrait. The frame marks the unit matching selectedGuid, the background
	/// follows the collection's __n8411fbeb6f7a0d0cba9595af(), and the mode predicate decides
	/// whether the portrait is enabled. A click callback is registered only on portraits the
	/// predicate accepts.
	/// </summary>
	void	PopulatePortrait	(	int	index,	DFHeroPortrait	portrait	)	{
		// A fresh SlotIndexHolder per call fixes this slot's index for the click handler created
		// below, so each portrait keeps its own index.
		SlotIndexHolder	slot	=	new	SlotIndexHolder(	);
		slot.Index	=	index;
		List<TutorialStep>	list	=	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__ne52d9c508c502347344d8c07(	);
		portrait.SetPortrait(	list[	slot.Index	]	);
		if	(	selectedGuid	==	list[	slot.Index	].__ndbc1b4c900ffe48d575b5da5(	)	)	{
			portrait.SetFrameEnabled(	EmbeddedResourceLoader.bxn(	105545	)	!=	0	);
		}	else	{
			portrait.SetFrameEnabled(	EmbeddedResourceLoader.bxn(	105549	)	!=	0	);
		}
		if	(	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__n8411fbeb6f7a0d0cba9595af(	list[	slot.Index	]	)	)	{
			portrait.SetBackgroundEnabled(	EmbeddedResourceLoader.bxn(	105553	)	!=	0	);
		}	else	{
			portrait.SetBackgroundEnabled(	EmbeddedResourceLoader.bxn(	105557	)	!=	0	);
		}
		object[]	args	=	new	object[	EmbeddedResourceLoader.bxn(	105561	)	];
		args[	EmbeddedResourceLoader.bxn(	105565	)	]	=	list[	slot.Index	];
		// The predicate is called through ICallable with the unit as its only argument, and
		// RuntimeServices.ToBool turns the result into the enable decision.
		if	(	Boo.Lang.Runtime.RuntimeServices.ToBool(	portraitButtonSelectHandler.Call(	args	)	)	)	{
			portrait.SetEnabled(	EmbeddedResourceLoader.bxn(	105569	)	!=	0	);
			portrait.__n1e41fa5a397c649fafed65ef(	new	CompilerGenerated.VoidCallback(	new	PortraitClickHandler(	slot,	this	).ActivateSlot	)	);
		}	else	{
			portrait.SetEnabled(	EmbeddedResourceLoader.bxn(	105573	)	!=	0	);
		}
										} 
	/// <summary>
	/// Clicking the already selected unit clears the selection; clicking another unit replaces it.
	/// The mode's Update method and a pool rebuild then run, so the slots, cost label and portrait
	/// frames all reflect the new choice.
	/// </summary>
	void	SelectPortrait	(	int	index	)	{
		List<TutorialStep>	list	=	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__ne52d9c508c502347344d8c07(	);
		int	actionGuid	=	list[	index	].__ndbc1b4c900ffe48d575b5da5(	);
		if	(	actionGuid	==	selectedGuid	)	{
			selectedGuid	=	EmbeddedResourceLoader.bxn(	105577	);
			selectedUnit	=	null;
		}	else	{
			selectedGuid	=	actionGuid;
			selectedUnit	=	list[	index	];
		}
		if	(	selectionState	==	SecondaryResourceLoader.bxs(	8022	)	)	{
			UpdateFuseUI(	);
		}	else	if	(	selectionState	==	SecondaryResourceLoader.bxs(	6658	)	)	{
			UpdateMergeUI(	);
		}	else	{
			UpdateSpecialUI(	);
		}
		PopulatePool(	);
										} 
	/// <summary>
	/// Accepts a unit only if it is not the first unit itself, has the same
	/// __n50d169ca173b4bf8b8660e31() id, and has an equal __n4d7b3ef7300acf70c892d832().
	/// </summary>
	bool	CanSelectForMerge	(	TutorialStep	unit	)	{
		if	(	unit.__ndbc1b4c900ffe48d575b5da5(	)	==	firstUnit.__ndbc1b4c900ffe48d575b5da5(	)	)	{
			return	false;
		}
		if	(	unit.__n50d169ca173b4bf8b8660e31(	).__ndbc1b4c900ffe48d575b5da5(	)	!=	firstUnit.__n50d169ca173b4bf8b8660e31(	).__ndbc1b4c900ffe48d575b5da5(	)	)	{
			return	false;
		}
		return	unit.__n4d7b3ef7300acf70c892d832(	)	==	firstUnit.__n4d7b3ef7300acf70c892d832(	);
										} 
	/// <summary>
	/// Accepts every unit except the first unit itself.
	/// </summary>
	bool	CanSelectForFuse	(	TutorialStep	unit	)	{
		return	unit.__ndbc1b4c900ffe48d575b5da5(	)	!=	firstUnit.__ndbc1b4c900ffe48d575b5da5(	);
										} 
	/// <summary>
	/// The checks run in a fixed order and the first match assigns a loaded value; a nonzero value
	/// means selectable. The order is: the same id, a different __n4d7b3ef7300acf70c892d832(),
	/// __ne422890f83df8359158dde7b() below the bound, __n83891d7fe85c33e52c8b4e58() below the cap,
	/// then a unit with id literal 0 while PlayerProgress's __n168ecebe5a48f35a3e7490a6 check on
	/// the merge string is false. Reordering the checks changes which rule wins for a unit that
	/// matches several.
	/// </summary>
	bool	CanSelectForSpecial	(	TutorialStep	unit	)	{
		int	value;
		if	(	unit.__ndbc1b4c900ffe48d575b5da5(	)	==	firstUnit.__ndbc1b4c900ffe48d575b5da5(	)	)	{
			value	=	EmbeddedResourceLoader.bxn(	105597	);
		}	else	if	(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	!=	unit.__n4d7b3ef7300acf70c892d832(	)	)	{
			value	=	EmbeddedResourceLoader.bxn(	105601	);
		}	else	if	(	unit.__ne422890f83df8359158dde7b(	)	<	GameConfig.rkb(	).__n8f11b05da785e43e713d0377(	EmbeddedResourceLoader.bxn(	105605	)	)	)	{
			value	=	EmbeddedResourceLoader.bxn(	105609	);
		}	else	if	(	unit.__n83891d7fe85c33e52c8b4e58(	)	<	GameConfig.rkb(	).__nffe679bb831c95b67dc17819(	)	)	{
			value	=	EmbeddedResourceLoader.bxn(	105613	);
		}	else	if	(	unit.__ndbc1b4c900ffe48d575b5da5(	)	==	0	&&	!PlayerProgress.mbt(	).__n168ecebe5a48f35a3e7490a6(	SecondaryResourceLoader.bxs(	6658	)	)	)	{
			value	=	EmbeddedResourceLoader.bxn(	105617	);
		}	else	{
			value	=	EmbeddedResourceLoader.bxn(	105621	);
		}
		return	value	!=	0;
										} 
	/// <summary>
	/// Advances the title index by a loaded step and wraps it modulo the name count. With 4 names,
	/// index 3 and a step of 1, the sum 4 wraps to 0. The title text and the pool are then rebuilt
	/// from the new name.
	/// </summary>
	void	TitleToggleReleased	()	{
		fusionTitleIndex	=	(	fusionTitleIndex	+	EmbeddedResourceLoader.bxn(	105649	)	)	%	StringTable.Names.Length;
		string	title	=	StringTable.Names[	fusionTitleIndex	%	StringTable.Names.Length	];
		SelectionTitle.SetStringCode(	SecondaryResourceLoader.bxs(	129635	)	+	title	);
		PopulatePool(	);
										} 
	/// <summary>
	/// Does nothing unless both slots are filled. In the bxs(8022) fusionMode, no request is sent:
	/// the second unit may be passed to the collection's __nef6cbd2161eaea7943ce8693, the result
	/// animation plays and the first unit's __n452ba1ddef80246c48be7690() runs. In any other
	/// fusionMode, a balance check comes first and then one or two confirm popups that both end in
	/// RequestFuse.
	/// </summary>
	void	BusyResultReleased	()	{
		if	(	selectedUnit	==	null	||	firstUnit	==	null	)	return;
		if	(	fusionMode	==	SecondaryResourceLoader.bxs(	8022	)	)	{
			if	(	selectedUnit.__nef6cbd2161eaea7943ce8693(	)	)	{
				PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
			}
			PlayFuseResult(	EmbeddedResourceLoader.bxn(	105653	)	!=	0,	EmbeddedResourceLoader.bxn(	105657	)	);
			firstUnit.__n452ba1ddef80246c48be7690(	);
		}	else	{
			int	expense	=	GameConfig.rkb(	).__nbd4fc42a21f1f860a1030e6e(	firstUnit.__n4d7b3ef7300acf70c892d832(	),	firstUnit.__n83891d7fe85c33e52c8b4e58(	)	);
			if	(	expense	>	PlayerProgress.mbt(	).__n58f7b0780592032e4d8602a3(	)	)	{
				DFOverlay.GetInstance(	).__nf8ce599a86463edb33e4f6a2(	);
			}	else	if	(	selectedUnit.__n50d169ca173b4bf8b8660e31(	).__n4d7b3ef7300acf70c892d832(	)	==	SecondaryResourceLoader.bxs(	99983	)	)	{
				string[]	names	=	new	string[	EmbeddedResourceLoader.bxn(	105661	)	];
				names[	EmbeddedResourceLoader.bxn(	105665	)	]	=	firstUnit.__nab897fbdedfa502b2d839b6a(	);
				names[	EmbeddedResourceLoader.bxn(	105669	)	]	=	selectedUnit.__nab897fbdedfa502b2d839b6a(	);
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	130250	),	names,	new	CompilerGenerated.VoidCallback(	ShowFusionConfirm	),	(Boo.Lang.ICallable)null	);
			}	else	{
				string[]	names	=	new	string[	EmbeddedResourceLoader.bxn(	105673	)	];
				names[	EmbeddedResourceLoader.bxn(	105677	)	]	=	firstUnit.__nab897fbdedfa502b2d839b6a(	);
				names[	EmbeddedResourceLoader.bxn(	105681	)	]	=	selectedUnit.__nab897fbdedfa502b2d839b6a(	);
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	130250	),	names,	new	CompilerGenerated.VoidCallback(	OnRetryConfirmed	),	(Boo.Lang.ICallable)null	);
			}
		}
										} 
	/// <summary>
	/// Shows the loading overlay and sends both unit ids. OnFuseResponse hides the overlay only on
	/// its failure path.
	/// </summary>
	void	RequestFuse	()	{
		DFOverlay.GetInstance(	).ShowLoading(	);
		DFNetwork.GetInstance(	).RequestMoveCoroutine(	firstUnit.__ndbc1b4c900ffe48d575b5da5(	),	selectedUnit.__ndbc1b4c900ffe48d575b5da5(	),	DFNetwork.EXCEPTION_YESNO_RESET,	new	CompilerGenerated.ErrorCallback(	OnFuseResponse	)	);
										} 
	/// <summary>
	/// Forwards both units, a loaded flag, and the instant flag and duration to lobbyMaster's
	/// coroutine. OnFuseResponse passes the server's instant flag and the measured gain here.
	/// </summary>
	void	PlayFuseResult	(	bool	instant,	float	duration	)	{
		StartCoroutine_Auto(	lobbyMaster.__nf18311a94c727d2335514851(	firstUnit,	selectedUnit,	EmbeddedResourceLoader.bxn(	105685	)	!=	0,	instant,	duration	)	);
										} 
	/// <summary>
	/// If either unit matches the bxs(99983) value (which adds a popup in BusyResultReleased), a
	/// message is shown and nothing else happens. Otherwise, one popup leads to RequestPartyFuse.
	/// </summary>
	void	BusyCancelReleased	()	{
		if	(	selectedUnit	==	null	||	firstUnit	==	null	)	return;
		if	(	firstUnit.__n50d169ca173b4bf8b8660e31(	).__n4d7b3ef7300acf70c892d832(	)	==	SecondaryResourceLoader.bxs(	99983	)	||	selectedUnit.__n50d169ca173b4bf8b8660e31(	).__n4d7b3ef7300acf70c892d832(	)	==	SecondaryResourceLoader.bxs(	99983	)	)	{
			DFOverlay.GetInstance(	).ShowMessage(	SecondaryResourceLoader.bxs(	130307	),	new	string[	EmbeddedResourceLoader.bxn(	105689	)	],	null	);
			return;
		}
		string[]	names	=	new	string[	EmbeddedResourceLoader.bxn(	105693	)	];
		names[	EmbeddedResourceLoader.bxn(	105697	)	]	=	firstUnit.__nab897fbdedfa502b2d839b6a(	);
		names[	EmbeddedResourceLoader.bxn(	105701	)	]	=	selectedUnit.__nab897fbdedfa502b2d839b6a(	);
		DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	130364	),	names,	new	CompilerGenerated.VoidCallback(	RequestPartyFuse	),	(Boo.Lang.ICallable)null	);
										} 
	/// <summary>
	/// Same coroutine as PlayFuseResult, but every argument after the two units is a fixed loaded
	/// value.
	/// </summary>
	void	PlayPartyFuseResult	()	{
		StartCoroutine_Auto(	lobbyMaster.__nf18311a94c727d2335514851(	firstUnit,	selectedUnit,	EmbeddedResourceLoader.bxn(	105705	)	!=	0,	EmbeddedResourceLoader.bxn(	105709	)	!=	0,	(float)EmbeddedResourceLoader.bxn(	105713	)	)	);
										} 
	/// <summary>
	/// In the merge fusionMode, no popup is shown and RequestUpgrade runs at once. Otherwise,
	/// NeedsConfirm starts from a loaded value and is overwritten when either unit's
	/// __nb78167cb0250ed250cfae441() is non-null with a count above a loaded bound. The FlagHolder
	/// is captured by FuseConfirmHandler, which reads it when the popup is confirmed.
	/// </summary>
	void	ConfirmMerge	()	{
		FlagHolder	flags	=	new	FlagHolder(	);
		if	(	selectedUnit	==	null	||	firstUnit	==	null	)	return;
		if	(	fusionMode	==	SecondaryResourceLoader.bxs(	6658	)	)	{
			RequestUpgrade(	);
		}	else	{
			flags.NeedsConfirm	=	EmbeddedResourceLoader.bxn(	105717	)	!=	0;
			if	(	firstUnit.__nb78167cb0250ed250cfae441(	)	!=	null	&&	firstUnit.__nb78167cb0250ed250cfae441(	).Count	>	EmbeddedResourceLoader.bxn(	105721	)	)	{
				flags.NeedsConfirm	=	EmbeddedResourceLoader.bxn(	105725	)	!=	0;
			}
			if	(	selectedUnit.__nb78167cb0250ed250cfae441(	)	!=	null	&&	selectedUnit.__nb78167cb0250ed250cfae441(	).Count	>	EmbeddedResourceLoader.bxn(	105729	)	)	{
				flags.NeedsConfirm	=	EmbeddedResourceLoader.bxn(	105733	)	!=	0;
			}
			string[]	names	=	new	string[	EmbeddedResourceLoader.bxn(	105737	)	];
			names[	EmbeddedResourceLoader.bxn(	105741	)	]	=	firstUnit.__nab897fbdedfa502b2d839b6a(	);
			names[	EmbeddedResourceLoader.bxn(	105745	)	]	=	selectedUnit.__nab897fbdedfa502b2d839b6a(	);
			DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	130427	),	names,	new	CompilerGenerated.VoidCallback(	new	FuseConfirmHandler(	flags,	this	).ConfirmFuseResult	),	(Boo.Lang.ICallable)null	);
		}
										} 
	/// <summary>
	/// Sends the merge request for both unit ids and routes the answer to OnMergeResponse.
	/// </summary>
	void	RequestMerge	()	{
		DFOverlay.GetInstance(	).ShowLoading(	);
		DFNetwork.GetInstance(	).__nf1260ec16554becc64eb1176(	firstUnit.__ndbc1b4c900ffe48d575b5da5(	),	selectedUnit.__ndbc1b4c900ffe48d575b5da5(	),	DFNetwork.EXCEPTION_YESNO_RESET,	new	CompilerGenerated.ErrorCallback(	OnMergeResponse	)	);
										} 
	void	ShowMergeResult	(	TutorialStep	unit	)	{
		StartCoroutine_Auto(	lobbyMaster.__n6273ce2923ece709dc889c21(	unit	)	);
										} 
	/// <summary>
	/// Unlike the other requests, this sends only data derived from the first unit: the merge
	/// string and a value looked up through DataManager by firstUnit.__ne52d9c508c502347344d8c07().
	/// OnUpgradeResponse then handles both units.
	/// </summary>
	void	RequestUpgrade	()	{
		DFOverlay.GetInstance(	).ShowLoading(	);
		DFNetwork.GetInstance(	).RequestUrlCoroutine(	SecondaryResourceLoader.bxs(	6658	),	DataManager.fej(	).__nab897fbdedfa502b2d839b6a(	firstUnit.__ne52d9c508c502347344d8c07(	)	).__nffe679bb831c95b67dc17819(	),	null,	DFNetwork.EXCEPTION_YESNO_RESET,	new	CompilerGenerated.ErrorCallback(	OnUpgradeResponse	)	);
										} 
	/// <summary>
	/// Reached only through ClearAndClose after a failed upgrade. It clears PlayerProgress's
	/// __n067ed4c6df693296a14bf61f with null, passes selectedUnit to the collection's
	/// __nef6cbd2161eaea7943ce8693, and runs lobbyMaster's pending callbacks.
	/// </summary>
	void	DiscardSelection	()	{
		PlayerProgress.mbt(	).__n067ed4c6df693296a14bf61f(	(string)null	);
		PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
		lobbyMaster.ProcessPendingCallbacks(	);
										} 
	/// <summary>
	/// If either unit matches bxs(95564), a message is shown and the method stops. Otherwise, the
	/// cost uses the same formula as UpdateSpecialUI, and an unaffordable cost calls the overlay's
	/// __nf8ce599a86463edb33e4f6a2. Both flags in options are then computed, and one FuseOptions
	/// instance is shared by the whole handler chain that follows.
	/// </summary>
	void	ConfirmSpecialFuse	()	{
		FuseOptions	options	=	new	FuseOptions(	);
		if	(	selectedUnit	==	null	||	firstUnit	==	null	)	return;
		if	(	firstUnit.__n50d169ca173b4bf8b8660e31(	).__n4d7b3ef7300acf70c892d832(	)	==	SecondaryResourceLoader.bxs(	95564	)	||	selectedUnit.__n50d169ca173b4bf8b8660e31(	).__n4d7b3ef7300acf70c892d832(	)	==	SecondaryResourceLoader.bxs(	95564	)	)	{
			DFOverlay.GetInstance(	).ShowMessage(	SecondaryResourceLoader.bxs(	130482	),	new	string[	EmbeddedResourceLoader.bxn(	105749	)	],	null	);
			return;
		}
		int	expense;
		if	(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	<	EmbeddedResourceLoader.bxn(	105753	)	)	{
			expense	=	GameConfig.rkb(	).__ndc0e9c3658a1a3ed1ec94274(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
		}	else	{
			expense	=	GameConfig.rkb(	).__necb43e37e6d9a1fe4ea61cb8(	);
		}
		if	(	expense	>	PlayerProgress.mbt(	).__n58f7b0780592032e4d8602a3(	)	)	{
			DFOverlay.GetInstance(	).__nf8ce599a86463edb33e4f6a2(	);
		}	else	{
			options.NeedsRetry	=	EmbeddedResourceLoader.bxn(	105757	)	!=	0;
			if	(	firstUnit.__nb78167cb0250ed250cfae441(	)	!=	null	&&	firstUnit.__nb78167cb0250ed250cfae441(	).Count	>	EmbeddedResourceLoader.bxn(	105761	)	)	{
				options.NeedsRetry	=	EmbeddedResourceLoader.bxn(	105765	)	!=	0;
			}
			if	(	selectedUnit.__nb78167cb0250ed250cfae441(	)	!=	null	&&	selectedUnit.__nb78167cb0250ed250cfae441(	).Count	>	EmbeddedResourceLoader.bxn(	105769	)	)	{
				options.NeedsRetry	=	EmbeddedResourceLoader.bxn(	105773	)	!=	0;
			}
			options.NeedsSpecialConfirm	=	EmbeddedResourceLoader.bxn(	105777	)	!=	0;
			// NeedsSpecialConfirm uses the same collection check that sets the portrait background
			// in PopulatePortrait, so a unit drawn with that background adds this popup.
			if	(	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__n8411fbeb6f7a0d0cba9595af(	selectedUnit	)	||	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__n8411fbeb6f7a0d0cba9595af(	firstUnit	)	)	{
				options.NeedsSpecialConfirm	=	EmbeddedResourceLoader.bxn(	105781	)	!=	0;
			}
			// Below a loaded bound on the first unit's __n4d7b3ef7300acf70c892d832(), the chain
			// ends in RequestSpecialFuse. At or above it, the chain ends in RequestDismiss, and
			// its popup shows a third value, the GameConfig amount also used in SetupSpecial's
			// preview. Each chain can show up to three popups.
			if	(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	<	EmbeddedResourceLoader.bxn(	105785	)	)	{
				string[]	names	=	new	string[	EmbeddedResourceLoader.bxn(	105789	)	];
				names[	EmbeddedResourceLoader.bxn(	105793	)	]	=	firstUnit.__nab897fbdedfa502b2d839b6a(	);
				names[	EmbeddedResourceLoader.bxn(	105797	)	]	=	selectedUnit.__nab897fbdedfa502b2d839b6a(	);
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	130529	),	names,	new	CompilerGenerated.VoidCallback(	new	FuseRetryHandler(	this,	options	).ConfirmFuseRetry	),	(Boo.Lang.ICallable)null	);
			}	else	{
				string[]	names	=	new	string[	EmbeddedResourceLoader.bxn(	105801	)	];
				names[	EmbeddedResourceLoader.bxn(	105805	)	]	=	firstUnit.__nab897fbdedfa502b2d839b6a(	);
				names[	EmbeddedResourceLoader.bxn(	105809	)	]	=	selectedUnit.__nab897fbdedfa502b2d839b6a(	);
				names[	EmbeddedResourceLoader.bxn(	105813	)	]	=	GameConfig.rkb(	).__nb9540e7f07b10cab6fdfd23c(	).ToString(	);
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	130586	),	names,	new	CompilerGenerated.VoidCallback(	new	DismissConfirmHandler(	options,	this	).ConfirmDismiss	),	(Boo.Lang.ICallable)null	);
			}
		}
										} 
	/// <summary>
	/// Sends the special request for both ids and routes the answer to OnSpecialFuseResponse.
	/// </summary>
	void	RequestSpecialFuse	()	{
		DFOverlay.GetInstance(	).ShowLoading(	);
		DFNetwork.GetInstance(	).RequestMoveThirdCoroutine(	firstUnit.__ndbc1b4c900ffe48d575b5da5(	),	selectedUnit.__ndbc1b4c900ffe48d575b5da5(	),	DFNetwork.EXCEPTION_YESNO_RESET,	new	CompilerGenerated.ErrorCallback(	OnSpecialFuseResponse	)	);
										} 
	void	ShowSpecialResult	(	TutorialStep	unit	)	{
		StartCoroutine_Auto(	lobbyMaster.__n6273ce2923ece709dc889c21(	unit	)	);
										} 
	/// <summary>
	/// Sends the dismiss request for both ids and routes the answer to OnDismissResponse.
	/// </summary>
	void	RequestDismiss	()	{
		DFOverlay.GetInstance(	).ShowLoading(	);
		DFNetwork.GetInstance(	).RequestMoveFourthCoroutine(	firstUnit.__ndbc1b4c900ffe48d575b5da5(	),	selectedUnit.__ndbc1b4c900ffe48d575b5da5(	),	DFNetwork.EXCEPTION_YESNO_RESET,	new	CompilerGenerated.ErrorCallback(	OnDismissResponse	)	);
										} 
	public	virtual	void	SetMode	(	string	m	)	{
		fusionMode	=	m;
										} 
	/// <summary>
	/// vals starts as an array of loaded length. In special mode, when the first unit's
	/// __n4d7b3ef7300acf70c892d832() equals a loaded value, it is replaced by an array carrying the
	/// GameConfig amount.
	/// </summary>
	internal	void	ShowInfoOverlay	()	{
		string	text	=	null;
		string[]	vals	=	new	string[	EmbeddedResourceLoader.bxn(	105817	)	];
		if	(	selectionState	==	SecondaryResourceLoader.bxs(	6658	)	)	{
			text	=	SecondaryResourceLoader.bxs(	130641	);
		}	else	if	(	selectionState	==	SecondaryResourceLoader.bxs(	98921	)	)	{
			if	(	firstUnit.__n4d7b3ef7300acf70c892d832(	)	==	EmbeddedResourceLoader.bxn(	105821	)	)	{
				text	=	SecondaryResourceLoader.bxs(	130664	);
				string[]	values	=	new	string[	EmbeddedResourceLoader.bxn(	105825	)	];
				values[	EmbeddedResourceLoader.bxn(	105829	)	]	=	GameConfig.rkb(	).__nb9540e7f07b10cab6fdfd23c(	).ToString(	);
				vals	=	values;
			}	else	{
				text	=	SecondaryResourceLoader.bxs(	130687	);
			}
		}	else	{
			text	=	SecondaryResourceLoader.bxs(	130712	);
		}
		DFOverlay.GetInstance(	).ShowScrollMessage(	text,	vals,	(Boo.Lang.ICallable)null	);
										} 
	/// <summary>
	/// The fuse state has no branch here; its actions go through BusyResultButton and
	/// BusyCancelButton.
	/// </summary>
	internal	void	OnConfirmPressed	()	{
		if	(	selectionState	==	SecondaryResourceLoader.bxs(	6658	)	)	{
			ConfirmMerge(	);
		}	else	if	(	selectionState	==	SecondaryResourceLoader.bxs(	98921	)	)	{
			ConfirmSpecialFuse(	);
		}
										} 
	/// <summary>
	/// Callback for Refresh's first transition; it runs when the effect ends.
	/// </summary>
	internal	void	ShowPanel	()	{
		SetVisible(	EmbeddedResourceLoader.bxn(	105833	)	!=	0	);
										} 
	internal	void	HidePanel	()	{
		SetVisible(	EmbeddedResourceLoader.bxn(	105837	)	!=	0	);
										} 
	/// <summary>
	/// Second popup of the two-step path in BusyResultReleased. It closes the first popup, names
	/// only the second unit and leads to OnConfirmed.
	/// </summary>
	internal	void	ShowFusionConfirm	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		string[]	names	=	new	string[	EmbeddedResourceLoader.bxn(	105841	)	];
		names[	EmbeddedResourceLoader.bxn(	105845	)	]	=	selectedUnit.__nab897fbdedfa502b2d839b6a(	);
		DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	130737	),	names,	new	CompilerGenerated.VoidCallback(	OnConfirmed	),	(Boo.Lang.ICallable)null	);
										} 
	internal	void	OnConfirmed	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		RequestFuse(	);
										} 
	/// <summary>
	/// Same as OnConfirmed; the two are reached from different popups in BusyResultReleased.
	/// </summary>
	internal	void	OnRetryConfirmed	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		RequestFuse(	);
										} 
	/// <summary>
	/// A truthy error or a status other than the loaded success code shows the ResolveMessage text
	/// and changes no unit state. On success, before is read before __ne7cf46a078fed4fafd0b5e3a
	/// overwrites the value it reads.
	/// </summary>
	internal	void	OnFuseResponse	(	object	error,	int	status,	Dictionary<string, object>	response	)	{
		if	(	Boo.Lang.Runtime.RuntimeServices.ToBool(	error	)	||	status	!=	EmbeddedResourceLoader.bxn(	105849	)	)	{
			DFOverlay.GetInstance(	).HideLoading(	);
			DFOverlay.GetInstance(	).ShowMessage(	DFNetwork.GetInstance(	).ResolveMessage(	error,	response	),	new	string[	EmbeddedResourceLoader.bxn(	105853	)	],	null	);
		}	else	{
			float	gained	=	EmbeddedResourceLoader.bxn(	105857	);
			float	before	=	firstUnit.__n2f0fd1e89b8de1d57292742e(	);
			bool	instant	=	DefaultOptions.stl(	response[	SecondaryResourceLoader.bxs(	130790	)	]	);
			// The instant flag comes from response key bxs(130790). When it is set, gained keeps
			// its loaded default and the unit is reset through __n452ba1ddef80246c48be7690() and
			// set to a loaded value. Otherwise, gained is the server's new value minus before:
			// before 0.40 and after 0.55 give 0.15.
			if	(	instant	)	{
				firstUnit.__n452ba1ddef80246c48be7690(	);
				firstUnit.__ne7cf46a078fed4fafd0b5e3a(	(float)EmbeddedResourceLoader.bxn(	105861	)	);
				ScreenTracker.GetInstance(	).SendEvent(	SecondaryResourceLoader.bxs(	130805	),	SecondaryResourceLoader.bxs(	130824	),	firstUnit.__n77adfc95029e73b173f60e55(	).ToString(	),	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
			}	else	{
				float	after	=	DefaultOptions.stj(	response[	SecondaryResourceLoader.bxs(	130855	)	]	);
				gained	=	after	-	before;
				firstUnit.__ne7cf46a078fed4fafd0b5e3a(	after	);
				ScreenTracker.GetInstance(	).SendEvent(	SecondaryResourceLoader.bxs(	130805	),	SecondaryResourceLoader.bxs(	130888	),	firstUnit.__n77adfc95029e73b173f60e55(	).ToString(	),	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
			}
			// Progress is updated, the lobby refreshed and lobbyMaster's callback popped before
			// the result animation starts. The indexer reads above throw KeyNotFoundException if a
			// key is missing from response.
			PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
			PlayerProgress.mbt(	).__necb43e37e6d9a1fe4ea61cb8(	SecondaryResourceLoader.bxs(	130919	)	);
			PlayerProgress.mbt(	).__na5b4ea356459799e7a686f0e(	response	);
			lobbyMaster.RefreshLobby(	);
			lobbyMaster.PopCallback(	);
			PlayFuseResult(	instant,	gained	);
		}
										} 
	/// <summary>
	/// Closes the confirm popup from BusyCancelReleased before sending, so only the loading overlay
	/// stays up.
	/// </summary>
	internal	void	RequestPartyFuse	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		DFOverlay.GetInstance(	).ShowLoading(	);
		DFNetwork.GetInstance(	).RequestMoveAltCoroutine(	firstUnit.__ndbc1b4c900ffe48d575b5da5(	),	selectedUnit.__ndbc1b4c900ffe48d575b5da5(	),	DFNetwork.EXCEPTION_YESNO_RESET,	new	CompilerGenerated.ErrorCallback(	OnPartyFuseResponse	)	);
										} 
	internal	void	OnPartyFuseResponse	(	object	error,	int	status,	Dictionary<string, object>	response	)	{
		if	(	Boo.Lang.Runtime.RuntimeServices.ToBool(	error	)	||	status	!=	EmbeddedResourceLoader.bxn(	105865	)	)	{
			DFOverlay.GetInstance(	).HideLoading(	);
			DFOverlay.GetInstance(	).ShowMessage(	DFNetwork.GetInstance(	).ResolveMessage(	error,	response	),	new	string[	EmbeddedResourceLoader.bxn(	105869	)	],	null	);
		}	else	{
			ScreenTracker.GetInstance(	).SendEvent(	SecondaryResourceLoader.bxs(	130805	),	SecondaryResourceLoader.bxs(	130934	),	firstUnit.__n77adfc95029e73b173f60e55(	).ToString(	),	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
			DefaultOptions.stl(	response[	SecondaryResourceLoader.bxs(	130790	)	]	);
			// The first unit's __n1fe99f1f78a1d73ef3e7a6f9 receives the level read from response
			// key bxs(130957); the selected unit is passed to the collection's
			// __nef6cbd2161eaea7943ce8693.
			int	level	=	DefaultOptions.cle(	response[	SecondaryResourceLoader.bxs(	130957	)	]	);
			firstUnit.__n1fe99f1f78a1d73ef3e7a6f9(	level	);
			PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
			PlayerProgress.mbt(	).__na5b4ea356459799e7a686f0e(	response	);
			lobbyMaster.RefreshLobby(	);
			lobbyMaster.PopCallback(	);
			PlayPartyFuseResult(	);
		}
										} 
	/// <summary>
	/// Target of the extra popup in FuseConfirmHandler; it closes that popup and sends
	/// RequestMerge.
	/// </summary>
	internal	void	RetryFuse	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		RequestMerge(	);
										} 
	/// <summary>
	/// On success, both units are passed to the collection's __nef6cbd2161eaea7943ce8693 and the
	/// response is applied. The new unit is then read from the first entry of the bxs(131003) array
	/// through its "oc" field. The `as` cast gives null for any other runtime type, and indexing
	/// that null throws. OnSpecialFuseResponse follows the same steps with its own strings.
	/// </summary>
	internal	void	OnMergeResponse	(	object	error,	int	status,	Dictionary<string, object>	response	)	{
		if	(	Boo.Lang.Runtime.RuntimeServices.ToBool(	error	)	||	status	!=	EmbeddedResourceLoader.bxn(	105873	)	)	{
			DFOverlay.GetInstance(	).HideLoading(	);
			DFOverlay.GetInstance(	).ShowMessage(	DFNetwork.GetInstance(	).ResolveMessage(	error,	response	),	new	string[	EmbeddedResourceLoader.bxn(	105877	)	],	null	);
		}	else	{
			ScreenTracker.GetInstance(	).SendEvent(	SecondaryResourceLoader.bxs(	130805	),	SecondaryResourceLoader.bxs(	130990	),	firstUnit.__n77adfc95029e73b173f60e55(	).ToString(	),	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
			PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
			PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	firstUnit	);
			PlayerProgress.mbt(	).__necb43e37e6d9a1fe4ea61cb8(	SecondaryResourceLoader.bxs(	130990	)	);
			PlayerProgress.mbt(	).__na5b4ea356459799e7a686f0e(	response	);
			lobbyMaster.RefreshLobby(	);
			Dictionary<string, object>[]	assets	=	response[	SecondaryResourceLoader.bxs(	131003	)	]	as	Dictionary<string, object>[];
			TutorialStep	created	=	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).GetStepById(	DefaultOptions.cle(	assets[	EmbeddedResourceLoader.bxn(	105885	)	][	"oc"	]	)	);
			// A created unit whose __n4d7b3ef7300acf70c892d832() reaches a loaded bound triggers
			// DFNetwork's __n1d88e9361d2516fcec3294ae with a string built around
			// created.__n77adfc95029e73b173f60e55().
			if	(	created.__n4d7b3ef7300acf70c892d832(	)	>=	EmbeddedResourceLoader.bxn(	105893	)	)	{
				DFNetwork.GetInstance(	).__n1d88e9361d2516fcec3294ae(	SecondaryResourceLoader.bxs(	131032	)	+	created.__n77adfc95029e73b173f60e55(	)	+	SecondaryResourceLoader.bxs(	131083	)	);
			}
			lobbyMaster.ProcessPendingCallbacks(	);
			lobbyMaster.PopCallback(	);
			ShowMergeResult(	created	);
		}
										} 
	/// <summary>
	/// A missing bxs(131003) key also counts as failure here. The failure message closes through
	/// ClearAndClose, which runs DiscardSelection. Unlike OnMergeResponse, the success path calls
	/// neither PopCallback nor ProcessPendingCallbacks.
	/// </summary>
	internal	void	OnUpgradeResponse	(	object	error,	int	status,	Dictionary<string, object>	response	)	{
		if	(	Boo.Lang.Runtime.RuntimeServices.ToBool(	error	)	||	status	!=	EmbeddedResourceLoader.bxn(	105897	)	||	!response.ContainsKey(	SecondaryResourceLoader.bxs(	131003	)	)	)	{
			DFOverlay.GetInstance(	).HideLoading(	);
			DFOverlay.GetInstance(	).ShowMessage(	DFNetwork.GetInstance(	).ResolveMessage(	error,	response	),	new	string[	EmbeddedResourceLoader.bxn(	105901	)	],	new	CompilerGenerated.VoidCallback(	ClearAndClose	)	);
			return;
		}
		PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
		PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	firstUnit	);
		PlayerProgress.mbt(	).__na5b4ea356459799e7a686f0e(	response	);
		lobbyMaster.RefreshLobby(	);
		Dictionary<string, object>[]	assets	=	response[	SecondaryResourceLoader.bxs(	131003	)	]	as	Dictionary<string, object>[];
		// The same asset field, bxs(19281), feeds both PlayerProgress's
		// __ne16f1596201850fd4a63680b and a new TutorialStep built with loaded values for the
		// other two arguments, which ShowMergeResult then plays.
		PlayerProgress.mbt(	).__ne16f1596201850fd4a63680b(	DefaultOptions.cle(	assets[	EmbeddedResourceLoader.bxn(	105905	)	][	SecondaryResourceLoader.bxs(	19281	)	]	)	);
		ShowMergeResult(	new	TutorialStep(	EmbeddedResourceLoader.bxn(	105909	),	DefaultOptions.cle(	assets[	EmbeddedResourceLoader.bxn(	105913	)	][	SecondaryResourceLoader.bxs(	19281	)	]	),	EmbeddedResourceLoader.bxn(	105917	)	)	);
										} 
	internal	void	ClearAndClose	()	{
		DiscardSelection(	);
										} 
	/// <summary>
	/// The two special retry entry points behave the same; SpecialConfirmHandler targets one and
	/// FuseRetryHandler the other.
	/// </summary>
	internal	void	RetrySpecialFuse	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		RequestSpecialFuse(	);
										} 
	internal	void	RetrySpecialFuseAgain	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		RequestSpecialFuse(	);
										} 
	/// <summary>
	/// The two dismiss retry entry points behave the same; DismissRetryHandler targets one and
	/// DismissConfirmHandler the other.
	/// </summary>
	internal	void	RetryFuseSend	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		RequestDismiss(	);
										} 
	internal	void	RetryFuseSendAgain	()	{
		DFOverlay.GetInstance(	).CloseConfirmPopup(	);
		RequestDismiss(	);
										} 
	/// <summary>
	/// Mirrors OnMergeResponse, with its own event string, notify prefix and result method.
	/// </summary>
	internal	void	OnSpecialFuseResponse	(	object	error,	int	status,	Dictionary<string, object>	response	)	{
		if	(	Boo.Lang.Runtime.RuntimeServices.ToBool(	error	)	||	status	!=	EmbeddedResourceLoader.bxn(	105921	)	)	{
			DFOverlay.GetInstance(	).HideLoading(	);
			DFOverlay.GetInstance(	).ShowMessage(	DFNetwork.GetInstance(	).ResolveMessage(	error,	response	),	new	string[	EmbeddedResourceLoader.bxn(	105925	)	],	null	);
		}	else	{
			ScreenTracker.GetInstance(	).SendEvent(	SecondaryResourceLoader.bxs(	130805	),	SecondaryResourceLoader.bxs(	131086	),	firstUnit.__n77adfc95029e73b173f60e55(	).ToString(	),	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
			PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
			PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	firstUnit	);
			PlayerProgress.mbt(	).__necb43e37e6d9a1fe4ea61cb8(	SecondaryResourceLoader.bxs(	131086	)	);
			PlayerProgress.mbt(	).__na5b4ea356459799e7a686f0e(	response	);
			lobbyMaster.RefreshLobby(	);
			Dictionary<string, object>[]	assets	=	response[	SecondaryResourceLoader.bxs(	131003	)	]	as	Dictionary<string, object>[];
			TutorialStep	created	=	PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).GetStepById(	DefaultOptions.cle(	assets[	EmbeddedResourceLoader.bxn(	105933	)	][	"oc"	]	)	);
			if	(	created.__n4d7b3ef7300acf70c892d832(	)	>=	EmbeddedResourceLoader.bxn(	105941	)	)	{
				DFNetwork.GetInstance(	).__n1d88e9361d2516fcec3294ae(	SecondaryResourceLoader.bxs(	131101	)	+	created.__n77adfc95029e73b173f60e55(	)	+	SecondaryResourceLoader.bxs(	131083	)	);
			}
			lobbyMaster.ProcessPendingCallbacks(	);
			lobbyMaster.PopCallback(	);
			ShowSpecialResult(	created	);
		}
										} 
	/// <summary>
	/// Unlike the other handlers, this hides the loading overlay before checking the result, so the
	/// overlay closes on both paths. On success, the reward key bxs(11058) gets the integer from
	/// response key bxs(131167), and the reward popup closes through CloseAfterDismiss.
	/// </summary>
	internal	void	OnDismissResponse	(	object	error,	int	status,	Dictionary<string, object>	response	)	{
		DFOverlay.GetInstance(	).HideLoading(	);
		if	(	Boo.Lang.Runtime.RuntimeServices.ToBool(	error	)	||	status	!=	EmbeddedResourceLoader.bxn(	105945	)	)	{
			DFOverlay.GetInstance(	).ShowMessage(	DFNetwork.GetInstance(	).ResolveMessage(	error,	response	),	new	string[	EmbeddedResourceLoader.bxn(	105949	)	],	null	);
			return;
		}
		ScreenTracker.GetInstance(	).SendEvent(	SecondaryResourceLoader.bxs(	130805	),	SecondaryResourceLoader.bxs(	131154	),	firstUnit.__n77adfc95029e73b173f60e55(	).ToString(	),	firstUnit.__n4d7b3ef7300acf70c892d832(	)	);
		PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	selectedUnit	);
		PlayerProgress.mbt(	).__n4bf5122f344554c53bde2ebb(	).__nef6cbd2161eaea7943ce8693(	firstUnit	);
		PlayerProgress.mbt(	).__necb43e37e6d9a1fe4ea61cb8(	SecondaryResourceLoader.bxs(	131154	)	);
		PlayerProgress.mbt(	).__na5b4ea356459799e7a686f0e(	response	);
		lobbyMaster.RefreshLobby(	);
		Dictionary<string, object>	reward	=	new	Dictionary<string, object>(	);
		reward[	SecondaryResourceLoader.bxs(	11058	)	]	=	DefaultOptions.cle(	response[	SecondaryResourceLoader.bxs(	131167	)	]	);
		DFOverlay.GetInstance(	).__nf8282433b55bcf876be0d770(	reward,	SecondaryResourceLoader.bxs(	109138	),	new	CompilerGenerated.VoidCallback(	CloseAfterDismiss	)	);
										} 
	/// <summary>
	/// Runs lobbyMaster's pending callbacks only after the reward message is closed.
	/// </summary>
	internal	void	CloseAfterDismiss	()	{
		DFOverlay.GetInstance(	).CloseMessage(	);
		lobbyMaster.ProcessPendingCallbacks(	);
										} 
	/// <summary>
	/// Holds one portrait's index so that PortraitClickHandler keeps its own slot's index, because
	/// PopulatePortrait creates a separate holder for each call.
	/// </summary>
	[Serializable]
	internal	sealed	class	SlotIndexHolder	{
		internal	int	Index;
		public	SlotIndexHolder	()	{
		}
	}
	/// <summary>
	/// Carries NeedsConfirm from ConfirmMerge to FuseConfirmHandler; the flag is read when the
	/// popup is confirmed.
	/// </summary>
	[Serializable]
	internal	sealed	class	FlagHolder	{
		internal	bool	NeedsConfirm;
		public	FlagHolder	()	{
		}
	}
	/// <summary>
	/// Shared by every handler in the special and dismiss chains; each handler reads the same
	/// instance set up by ConfirmSpecialFuse.
	/// </summary>
	[Serializable]
	internal	sealed	class	FuseOptions	{
		internal	bool	NeedsRetry;
		internal	bool	NeedsSpecialConfirm;
		public	FuseOptions	()	{
		}
	}
	/// <summary>
	/// Click target registered by PopulatePortrait, forwarding the stored slot index to
	/// SelectPortrait.
	/// </summary>
	[Serializable]
	internal	sealed	class	PortraitClickHandler	{
		internal	SlotIndexHolder	slotHolder;
		internal	DFFusionPanel	panel;
		public	PortraitClickHandler	(	SlotIndexHolder	slot,	DFFusionPanel	owner	)	{
			slotHolder	=	slot;
			panel	=	owner;
		}
		public	void	ActivateSlot	()	{
			panel.SelectPortrait(	slotHolder.Index	);
		}
	}
	/// <summary>
	/// First popup of ConfirmMerge. It closes the popup, then either asks once more, leading to
	/// RetryFuse, or sends RequestMerge directly.
	/// </summary>
	[Serializable]
	internal	sealed	class	FuseConfirmHandler	{
		internal	FlagHolder	flagHolder;
		internal	DFFusionPanel	panel;
		public	FuseConfirmHandler	(	FlagHolder	flags,	DFFusionPanel	owner	)	{
			flagHolder	=	flags;
			panel	=	owner;
		}
		public	void	ConfirmFuseResult	()	{
			DFOverlay.GetInstance(	).CloseConfirmPopup(	);
			if	(	flagHolder.NeedsConfirm	)	{
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	131202	),	new	string[	EmbeddedResourceLoader.bxn(	105953	)	],	new	CompilerGenerated.VoidCallback(	panel.RetryFuse	),	(Boo.Lang.ICallable)null	);
			}	else	{
				panel.RequestMerge(	);
			}
		}
	}
	/// <summary>
	/// Last optional popup of the special chain, reached from FuseRetryHandler. It asks again when
	/// NeedsRetry is set, or else sends.
	/// </summary>
	[Serializable]
	internal	sealed	class	SpecialConfirmHandler	{
		internal	DFFusionPanel	panel;
		internal	FuseOptions	options;
		public	SpecialConfirmHandler	(	DFFusionPanel	owner,	FuseOptions	fuseOptions	)	{
			panel	=	owner;
			options	=	fuseOptions;
		}
		public	void	ConfirmSpecial	()	{
			DFOverlay.GetInstance(	).CloseConfirmPopup(	);
			if	(	options.NeedsRetry	)	{
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	131202	),	new	string[	EmbeddedResourceLoader.bxn(	105957	)	],	new	CompilerGenerated.VoidCallback(	panel.RetrySpecialFuse	),	(Boo.Lang.ICallable)null	);
			}	else	{
				panel.RequestSpecialFuse(	);
			}
		}
	}
	/// <summary>
	/// First popup of the special chain. NeedsSpecialConfirm is checked before NeedsRetry, so with
	/// both set the player sees the bxs(131253) popup, then the bxs(131202) popup, then the
	/// request.
	/// </summary>
	[Serializable]
	internal	sealed	class	FuseRetryHandler	{
		internal	DFFusionPanel	panel;
		internal	FuseOptions	options;
		public	FuseRetryHandler	(	DFFusionPanel	owner,	FuseOptions	fuseOptions	)	{
			panel	=	owner;
			options	=	fuseOptions;
		}
		public	void	ConfirmFuseRetry	()	{
			DFOverlay.GetInstance(	).CloseConfirmPopup(	);
			if	(	options.NeedsSpecialConfirm	)	{
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	131253	),	new	string[	EmbeddedResourceLoader.bxn(	105961	)	],	new	CompilerGenerated.VoidCallback(	new	SpecialConfirmHandler(	panel,	options	).ConfirmSpecial	),	(Boo.Lang.ICallable)null	);
			}	else	if	(	options.NeedsRetry	)	{
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	131202	),	new	string[	EmbeddedResourceLoader.bxn(	105965	)	],	new	CompilerGenerated.VoidCallback(	panel.RetrySpecialFuseAgain	),	(Boo.Lang.ICallable)null	);
			}	else	{
				panel.RequestSpecialFuse(	);
			}
		}
	}
	/// <summary>
	/// Dismiss counterpart of SpecialConfirmHandler, reached after the bxs(131253) popup.
	/// </summary>
	[Serializable]
	internal	sealed	class	DismissRetryHandler	{
		internal	FuseOptions	options;
		internal	DFFusionPanel	panel;
		public	DismissRetryHandler	(	FuseOptions	fuseOptions,	DFFusionPanel	owner	)	{
			options	=	fuseOptions;
			panel	=	owner;
		}
		public	void	ConfirmDismissRetry	()	{
			DFOverlay.GetInstance(	).CloseConfirmPopup(	);
			if	(	options.NeedsRetry	)	{
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	131202	),	new	string[	EmbeddedResourceLoader.bxn(	105969	)	],	new	CompilerGenerated.VoidCallback(	panel.RetryFuseSend	),	(Boo.Lang.ICallable)null	);
			}	else	{
				panel.RequestDismiss(	);
			}
		}
	}
	/// <summary>
	/// First popup of the dismiss chain, with the same order of checks as FuseRetryHandler but
	/// ending in RequestDismiss.
	/// </summary>
	[Serializable]
	internal	sealed	class	DismissConfirmHandler	{
		internal	FuseOptions	options;
		internal	DFFusionPanel	panel;
		public	DismissConfirmHandler	(	FuseOptions	fuseOptions,	DFFusionPanel	owner	)	{
			options	=	fuseOptions;
			panel	=	owner;
		}
		public	void	ConfirmDismiss	()	{
			DFOverlay.GetInstance(	).CloseConfirmPopup(	);
			if	(	options.NeedsSpecialConfirm	)	{
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	131253	),	new	string[	EmbeddedResourceLoader.bxn(	105973	)	],	new	CompilerGenerated.VoidCallback(	new	DismissRetryHandler(	options,	panel	).ConfirmDismissRetry	),	(Boo.Lang.ICallable)null	);
			}	else	if	(	options.NeedsRetry	)	{
				DFOverlay.GetInstance(	).ShowConfirmPopup(	SecondaryResourceLoader.bxs(	131202	),	new	string[	EmbeddedResourceLoader.bxn(	105977	)	],	new	CompilerGenerated.VoidCallback(	panel.RetryFuseSendAgain	),	(Boo.Lang.ICallable)null	);
			}	else	{
				panel.RequestDismiss(	);
			}
		}
	}
}
