/*
 * Lays out the lobby's button row, lead character and side panels, and starts short two-step
 * coroutines that change lobby UI. RefreshLayout is the central pass. It places each lobby button
 * at the next entry of a column table and picks sprites and click handlers by feature-unlock
 * state. It then either animates the header, footer, account bar and related panels into place or
 * sets them there at once. The Open and Show methods hand a callback pair to PushPanel before
 * filling the target panel, while the Begin and Start methods wrap a nested generator in
 * StartCoroutine_Auto. Each generator does one step, yields so Unity resumes it on a later frame,
 * then usually ends with RefreshLobby and often RefreshLayout, and whether ServerConnection is
 * null decides which buttons exist.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using Boo.Lang.Runtime;

using Core;

using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

public partial class DFLobbyMaster : JObject
{
	/// <summary>
	/// Lays out the lobby button row and the panels around it; a false argument animates panels in
	/// from displaced positions with ShakeTween effects, while true sets them at rest at once.
	/// columns holds horizontal slot values and num is a cursor into it: each button that is placed
	/// takes columns[num] as the third component of its position Vector4 and then advances num, so
	/// a hidden button leaves no gap. The blocks run in row order, so reordering them changes which
	/// slot each button gets, and placing more buttons than columns has entries throws
	/// IndexOutOfRangeException.
	/// </summary>
	public virtual void RefreshLayout (bool a)
	{
		DFLobbyMaster tcf = this;
		// The slot count and the slot values both come from EmbeddedResourceLoader, and InitArray
		// fills the array before any slot is read.
		int[] columns = new int[EmbeddedResourceLoader.GetInt (129087)];
		EmbeddedResourceLoader.InitArray (columns, 129091);
		int num = EmbeddedResourceLoader.GetInt (129116);
		// With no server connection, the battle button takes the current slot and advances the
		// cursor; with a connection it only receives a visibility flag and takes no slot.
		if (RuntimeServices.EqualityOperator (ServerConnection, null)) {
			battleButton.SetVisible (EmbeddedResourceLoader.GetInt (129120) != 0);
			battleButton.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129124), EmbeddedResourceLoader.GetInt (129128), columns [num], EmbeddedResourceLoader.GetInt (129132)));
			num += EmbeddedResourceLoader.GetInt (129136);
		} else {
			battleButton.SetVisible (EmbeddedResourceLoader.GetInt (129140) != 0);
		}
		// With a connection, the cursor is moved by an extra amount and the column entries from
		// the loop's start index onward, stepping by a loaded stride, are each shifted by a loaded
		// offset. This must run before the team button reads columns[num], or the shift would not
		// reach it.
		if (!RuntimeServices.EqualityOperator (ServerConnection, null)) {
			num += EmbeddedResourceLoader.GetInt (129144);
			for (int i = EmbeddedResourceLoader.GetInt (129148); i < columns.Length; i += EmbeddedResourceLoader.GetInt (129156)) {
				columns [i] += EmbeddedResourceLoader.GetInt (129152);
			}
		}
		// The team button is placed in both connection states, so it always consumes one slot in
		// this method.
		teamButton.SetVisible (EmbeddedResourceLoader.GetInt (129160) != 0);
		teamButton.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129164), EmbeddedResourceLoader.GetInt (129168), columns [num], EmbeddedResourceLoader.GetInt (129172)));
		num += EmbeddedResourceLoader.GetInt (129176);
		// Fusion, like battle, is placed and consumes a slot only when there is no connection.
		if (RuntimeServices.EqualityOperator (ServerConnection, null)) {
			fusionButton.SetVisible (EmbeddedResourceLoader.GetInt (129180) != 0);
			fusionButton.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129184), EmbeddedResourceLoader.GetInt (129188), columns [num], EmbeddedResourceLoader.GetInt (129192)));
			num += EmbeddedResourceLoader.GetInt (129196);
		} else {
			fusionButton.SetVisible (EmbeddedResourceLoader.GetInt (129200) != 0);
		}
		// Magiclab is placed only without a connection; its sprite, two overlay children and the
		// badge object are looked up by name on every pass.
		if (RuntimeServices.EqualityOperator (ServerConnection, null)) {
			magiclabButton.SetVisible (EmbeddedResourceLoader.GetInt (129204) != 0);
			magiclabButton.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129208), EmbeddedResourceLoader.GetInt (129212), columns [num], EmbeddedResourceLoader.GetInt (129216)));
			num += EmbeddedResourceLoader.GetInt (129220);
			JSprite jSprite = (JSprite)magiclabButton.FindChild (SecondaryResourceLoader.GetString (162796));
			JObject jObject = magiclabButton.FindChild (SecondaryResourceLoader.GetString (9791));
			JObject jObject2 = magiclabButton.FindChild (SecondaryResourceLoader.GetString (162815));
			JObject jObject3 = magiclabButton.FindChild (SecondaryResourceLoader.GetString (7764));
			// The count label is searched under the badge object jObject3 with the same key used
			// for jObject under the button.
			JDynamicText jDynamicText2 = (JDynamicText)jObject3.FindChild (SecondaryResourceLoader.GetString (9791));
			// When the feature is unlocked, this swaps the sprite, sets the two overlay children
			// from loaded flags and sends clicks to StartRewardRoutine2. When it is locked,
			// another sprite is used, clicks go to ShowOverlayNotice and the badge gets its own
			// loaded visibility.
			if (PlayerProgress.GetInstance ().IsFeatureUnlocked (SecondaryResourceLoader.GetString (162836))) {
				bool flag = jSprite.SetSprite5 (SecondaryResourceLoader.GetString (162849));
				jObject.SetVisible (EmbeddedResourceLoader.GetInt (129224) != 0);
				jObject2.SetVisible (EmbeddedResourceLoader.GetInt (129228) != 0);
				magiclabButton.SetClickHandler (new CompilerGenerated.VoidCallback (this.StartRewardRoutine2));
				// The badge count is pending plus unread. A total above the loaded threshold shows
				// the badge with the number as text; otherwise the else branch sets the badge's
				// visibility from another flag.
				int num2 = PlayerProgress.GetInstance ().GetPendingCount () + PlayerProgress.GetInstance ().GetUnreadCount ();
				if (num2 > EmbeddedResourceLoader.GetInt (129232)) {
					jObject3.SetVisible (EmbeddedResourceLoader.GetInt (129236) != 0);
					string text = num2.ToString ();
					jDynamicText2.SetText (text);
					// Badge width is text.Length times a loaded multiplier plus a loaded base. For
					// example, a count of 7 gives one multiplier step and 15 gives two, so the
					// badge widens by one step per extra digit.
					jObject3.SetSize (new Vector4 (EmbeddedResourceLoader.GetInt (129240), EmbeddedResourceLoader.GetInt (129244), text.Length * EmbeddedResourceLoader.GetInt (129248) + EmbeddedResourceLoader.GetInt (129252), EmbeddedResourceLoader.GetInt (129256)));
				} else {
					jObject3.SetVisible (EmbeddedResourceLoader.GetInt (129260) != 0);
				}
			} else {
				bool flag2 = jSprite.SetSprite5 (SecondaryResourceLoader.GetString (162868));
				jObject.SetVisible (EmbeddedResourceLoader.GetInt (129264) != 0);
				jObject2.SetVisible (EmbeddedResourceLoader.GetInt (129268) != 0);
				magiclabButton.SetClickHandler (new CompilerGenerated.VoidCallback (this.ShowOverlayNotice));
				jObject3.SetVisible (EmbeddedResourceLoader.GetInt (129272) != 0);
			}
		} else {
			magiclabButton.SetVisible (EmbeddedResourceLoader.GetInt (129276) != 0);
		}
		// Equip follows the magiclab pattern without a badge: it is placed only without a
		// connection, and its click handler is OpenEquipView when the feature is unlocked or
		// ShowOverlayDetail when it is locked.
		if (RuntimeServices.EqualityOperator (ServerConnection, null)) {
			equipButton.SetVisible (EmbeddedResourceLoader.GetInt (129280) != 0);
			equipButton.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129284), EmbeddedResourceLoader.GetInt (129288), columns [num], EmbeddedResourceLoader.GetInt (129292)));
			num += EmbeddedResourceLoader.GetInt (129296);
			JSprite jSprite3 = (JSprite)equipButton.FindChild (SecondaryResourceLoader.GetString (162907));
			JObject jObject4 = equipButton.FindChild (SecondaryResourceLoader.GetString (9791));
			JObject jObject5 = equipButton.FindChild (SecondaryResourceLoader.GetString (162815));
			if (PlayerProgress.GetInstance ().IsFeatureUnlocked (SecondaryResourceLoader.GetString (13241))) {
				bool flag3 = jSprite3.SetSprite5 (SecondaryResourceLoader.GetString (162928));
				jObject4.SetVisible (EmbeddedResourceLoader.GetInt (129300) != 0);
				jObject5.SetVisible (EmbeddedResourceLoader.GetInt (129304) != 0);
				equipButton.SetClickHandler (new CompilerGenerated.VoidCallback (this.OpenEquipView));
			} else {
				bool flag4 = jSprite3.SetSprite5 (SecondaryResourceLoader.GetString (162951));
				jObject4.SetVisible (EmbeddedResourceLoader.GetInt (129308) != 0);
				jObject5.SetVisible (EmbeddedResourceLoader.GetInt (129312) != 0);
				equipButton.SetClickHandler (new CompilerGenerated.VoidCallback (this.ShowOverlayDetail));
			}
		} else {
			equipButton.SetVisible (EmbeddedResourceLoader.GetInt (129316) != 0);
		}
		// The preview button's sprite and overlay children follow its feature flag, but no click
		// handler is set here, and it is placed and consumes a slot in both connection states.
		JSprite jSprite4 = (JSprite)previewButton.FindChild (SecondaryResourceLoader.GetString (162994));
		JObject jObject6 = previewButton.FindChild (SecondaryResourceLoader.GetString (9791));
		JObject jObject7 = previewButton.FindChild (SecondaryResourceLoader.GetString (162815));
		if (PlayerProgress.GetInstance ().IsFeatureUnlocked (SecondaryResourceLoader.GetString (6495))) {
			bool flag5 = jSprite4.SetSprite5 (SecondaryResourceLoader.GetString (163007));
			jObject6.SetVisible (EmbeddedResourceLoader.GetInt (129320) != 0);
			jObject7.SetVisible (EmbeddedResourceLoader.GetInt (129324) != 0);
		} else {
			bool flag6 = jSprite4.SetSprite5 (SecondaryResourceLoader.GetString (163032));
			jObject6.SetVisible (EmbeddedResourceLoader.GetInt (129328) != 0);
			jObject7.SetVisible (EmbeddedResourceLoader.GetInt (129332) != 0);
		}
		previewButton.SetVisible (EmbeddedResourceLoader.GetInt (129336) != 0);
		previewButton.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129340), EmbeddedResourceLoader.GetInt (129344), columns [num], EmbeddedResourceLoader.GetInt (129348)));
		num += EmbeddedResourceLoader.GetInt (129352);
		// Quest is the reverse of battle, fusion, magiclab and equip: it is placed and consumes a
		// slot only when a connection exists.
		if (!RuntimeServices.EqualityOperator (ServerConnection, null)) {
			questButton.SetVisible (EmbeddedResourceLoader.GetInt (129356) != 0);
			questButton.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129360), EmbeddedResourceLoader.GetInt (129364), columns [num], EmbeddedResourceLoader.GetInt (129368)));
			num += EmbeddedResourceLoader.GetInt (129372);
		} else {
			questButton.SetVisible (EmbeddedResourceLoader.GetInt (129376) != 0);
		}
		// Enabled states of every listed button are set from loaded flags on each pass, whatever
		// the connection state, so any earlier enable or disable is overwritten here.
		battleButton.SetEnabled (EmbeddedResourceLoader.GetInt (129380) != 0);
		teamButton.SetEnabled (EmbeddedResourceLoader.GetInt (129384) != 0);
		fusionButton.SetEnabled (EmbeddedResourceLoader.GetInt (129388) != 0);
		magiclabButton.SetEnabled (EmbeddedResourceLoader.GetInt (129392) != 0);
		equipButton.SetEnabled (EmbeddedResourceLoader.GetInt (129396) != 0);
		cancelButton.SetEnabled (EmbeddedResourceLoader.GetInt (129400) != 0);
		FilterButton.SetEnabled (EmbeddedResourceLoader.GetInt (129404) != 0);
		confirmButton.SetEnabled (EmbeddedResourceLoader.GetInt (129408) != 0);
		closeButton.SetEnabled (EmbeddedResourceLoader.GetInt (129412) != 0);
		// chattingPanel and buttonPool first get loaded visibility flags here; the branches below
		// reposition them and set them again only in the idle-lobby case.
		chattingPanel.SetVisible (EmbeddedResourceLoader.GetInt (129416) != 0);
		buttonPool.SetVisible (EmbeddedResourceLoader.GetInt (129420) != 0);
		// Swipe on the scroll area is turned on only when there is no current scene, lobbyState is
		// null and there is no connection; this method never turns it off in the other cases.
		if (tcf.currentScene == null && RuntimeServices.EqualityOperator (tcf.lobbyState, null) && RuntimeServices.EqualityOperator (tcf.ServerConnection, null)) {
			scrollArea.EnableSwipe ();
		}
		bottomBar.SetVisible (EmbeddedResourceLoader.GetInt (129424) != 0);
		// footerPanel and BackButton effects are cleared before either branch, so a new pass never
		// adds a tween on top of one still running from an earlier pass.
		footerPanel.ClearEffects ();
		BackButton.ClearEffects ();
		// Animated path: each panel is set at its resting position plus a loaded displacement,
		// then given a ShakeTween built from the resting position and a loaded duration.
		if (!a) {
			footerPanel.SetVisible (EmbeddedResourceLoader.GetInt (129428) != 0);
			footerPanel.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129432), EmbeddedResourceLoader.GetInt (129436), EmbeddedResourceLoader.GetInt (129440), EmbeddedResourceLoader.GetInt (129444)));
			footerPanel.AddEffect (new ShakeTween (new Vector4 (EmbeddedResourceLoader.GetInt (129448), EmbeddedResourceLoader.GetInt (129452), EmbeddedResourceLoader.GetInt (129456), EmbeddedResourceLoader.GetInt (129460)), EmbeddedResourceLoader.GetFloat (129464)));
			headerPanel.ClearEffects ();
			headerPanel.SetVisible (EmbeddedResourceLoader.GetInt (129468) != 0);
			// headerOffset is the header's resting position; ComputeChattingOffset,
			// ComputeDialogOffset and accountBarBounds play the same role for the chat panel,
			// button pool and account bar below.
			headerPanel.SetPosition (tcf.headerOffset + new Vector4 (EmbeddedResourceLoader.GetInt (129472), EmbeddedResourceLoader.GetInt (129476), EmbeddedResourceLoader.GetInt (129480), EmbeddedResourceLoader.GetInt (129484)));
			headerPanel.AddEffect (new ShakeTween (tcf.headerOffset, EmbeddedResourceLoader.GetFloat (129488)));
			if (RuntimeServices.EqualityOperator (ServerConnection, null)) {
				// The menu button, chat panel and button pool are handled only in the idle lobby:
				// no connection, no current scene, null lobbyState and no tutorial title showing.
				if (tcf.currentScene == null && RuntimeServices.EqualityOperator (tcf.lobbyState, null) && DFUITutorial.GetInstance ().GetTitle () == null) {
					tcf.ShowMenuButton (EmbeddedResourceLoader.GetInt (129492) != 0);
					chattingPanel.ClearEffects ();
					chattingPanel.SetVisible (EmbeddedResourceLoader.GetInt (129496) != 0);
					// ComputeChattingOffset is called once for the displaced start and again for
					// the tween, so both calls must give the same value for the tween to use the
					// same resting point as the start position.
					chattingPanel.SetPosition (tcf.ComputeChattingOffset () + new Vector4 (EmbeddedResourceLoader.GetInt (129500), EmbeddedResourceLoader.GetInt (129504), EmbeddedResourceLoader.GetInt (129508), EmbeddedResourceLoader.GetInt (129512)));
					chattingPanel.AddEffect (new ShakeTween (tcf.ComputeChattingOffset (), EmbeddedResourceLoader.GetFloat (129516)));
					tcf.RefreshLobbyButtons ();
					buttonPool.ClearEffects ();
					buttonPool.SetVisible (EmbeddedResourceLoader.GetInt (129520) != 0);
					buttonPool.SetPosition (tcf.ComputeDialogOffset () + new Vector4 (EmbeddedResourceLoader.GetInt (129524), EmbeddedResourceLoader.GetInt (129528), EmbeddedResourceLoader.GetInt (129532), EmbeddedResourceLoader.GetInt (129536)));
					buttonPool.AddEffect (new ShakeTween (tcf.ComputeDialogOffset (), EmbeddedResourceLoader.GetFloat (129540)));
				}
				// Account-bar party info is refreshed whenever there is no connection, even when
				// the idle-lobby test above fails.
				accountBar.RefreshPartyInfo ();
			}
			accountBar.ClearEffects ();
			accountBar.SetVisible (EmbeddedResourceLoader.GetInt (129544) != 0);
			accountBar.SetPosition (tcf.accountBarBounds + new Vector4 (EmbeddedResourceLoader.GetInt (129548), EmbeddedResourceLoader.GetInt (129552), EmbeddedResourceLoader.GetInt (129556), EmbeddedResourceLoader.GetInt (129560)));
			accountBar.AddEffect (new ShakeTween (tcf.accountBarBounds, EmbeddedResourceLoader.GetFloat (129564)));
			// BackButton gets a repeating ScaleTween that starts from its current alpha; the
			// target, duration, repeat count and flag all come from the loader.
			BackButton.AddEffectWithRepeat (new ScaleTween (BackButton.GetAlpha (), EmbeddedResourceLoader.GetInt (129568), EmbeddedResourceLoader.GetFloat (129572)), EmbeddedResourceLoader.GetInt (129576), EmbeddedResourceLoader.GetInt (129580) != 0);
		} else {
			// Immediate path: it covers the same panels under the same conditions as the animated
			// path, but sets resting positions and footerPanel's alpha directly and adds no
			// effects.
			footerPanel.SetAlpha (EmbeddedResourceLoader.GetInt (129584));
			footerPanel.SetVisible (EmbeddedResourceLoader.GetInt (129588) != 0);
			footerPanel.SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129592), EmbeddedResourceLoader.GetInt (129596), EmbeddedResourceLoader.GetInt (129600), EmbeddedResourceLoader.GetInt (129604)));
			headerPanel.SetPosition (tcf.headerOffset);
			headerPanel.SetVisible (EmbeddedResourceLoader.GetInt (129608) != 0);
			if (RuntimeServices.EqualityOperator (ServerConnection, null)) {
				if (tcf.currentScene == null && RuntimeServices.EqualityOperator (tcf.lobbyState, null) && DFUITutorial.GetInstance ().GetTitle () == null) {
					tcf.ShowMenuButton (EmbeddedResourceLoader.GetInt (129612) != 0);
					chattingPanel.SetPosition (tcf.ComputeChattingOffset ());
					chattingPanel.SetVisible (EmbeddedResourceLoader.GetInt (129616) != 0);
					tcf.RefreshLobbyButtons ();
					buttonPool.SetPosition (tcf.ComputeDialogOffset ());
					buttonPool.SetVisible (EmbeddedResourceLoader.GetInt (129620) != 0);
				}
				accountBar.RefreshPartyInfo ();
			}
			accountBar.SetPosition (tcf.accountBarBounds);
			accountBar.SetVisible (EmbeddedResourceLoader.GetInt (129624) != 0);
			// In this path BackButton only has its visibility set; its effects were already
			// cleared before the branch.
			BackButton.SetVisible (EmbeddedResourceLoader.GetInt (129628) != 0);
		}
		// This runs after both branches, so with a connection it overrides the BackButton setup
		// above: the repeating tween is cleared and alpha and visibility come from loaded values.
		if (!RuntimeServices.EqualityOperator (ServerConnection, null)) {
			BackButton.ClearEffects ();
			BackButton.SetAlpha (EmbeddedResourceLoader.GetInt (129632));
			BackButton.SetVisible (EmbeddedResourceLoader.GetInt (129636) != 0);
		}
		// The stamina icon and quick quest bar are refreshed on every pass, animated or not.
		tcf.UpdateStaminaIcon ();
		quickQuestBar.RefreshQuest ();
	}

	/// <summary>
	/// Binds a click handler to the board character at index a. The index is stored in a fresh
	/// ItemIndex handed to ItemClickHandler, so each slot's handler keeps its own index; an index
	/// outside BoardCharacters throws before any handler is set.
	/// </summary>
	private void SelectSlot (int a)
	{
		ItemIndex tcg = new ItemIndex ();
		tcg.Index = a;
		BoardCharacters [tcg.Index].SetClickHandler (new CompilerGenerated.VoidCallback (new ItemClickHandler (tcg, this).OnItemClicked));
	}

	/// <summary>
	/// Shows or hides the BoardCharacters entry at a loaded index.
	/// </summary>
	public virtual void SetLeadCharacterVisible (bool a)
	{
		BoardCharacters [EmbeddedResourceLoader.GetInt (129640)].SetVisible (a);
	}

	/// <summary>
	/// Forwards NotifyRunningSkill only when the character reports a running skill; otherwise the
	/// call does nothing.
	/// </summary>
	public virtual void CheckRunningSkill ()
	{
		if (BoardCharacters [EmbeddedResourceLoader.GetInt (129644)].HasRunningSkill ()) {
			BoardCharacters [EmbeddedResourceLoader.GetInt (129648)].NotifyRunningSkill ();
		}
	}

	/// <summary>
	/// Requests sprite a from SpriteCache before LoadCharacterSprite uses it, then sets the idle
	/// animation and a loaded scale.
	/// </summary>
	public virtual void SetLeadCharacter (string a)
	{
		SpriteCache.GetInstance ().Preload (a);
		BoardCharacters [EmbeddedResourceLoader.GetInt (129652)].LoadCharacterSprite (a);
		BoardCharacters [EmbeddedResourceLoader.GetInt (129656)].SetIdleAnimation ();
		BoardCharacters [EmbeddedResourceLoader.GetInt (129660)].SetScale (EmbeddedResourceLoader.GetInt (129664));
	}

	/// <summary>
	/// Delegates to the two-argument overload with a loaded default view key.
	/// </summary>
	public virtual void OpenStatusPanel (TutorialStep a)
	{
		OpenStatusPanel (a, SecondaryResourceLoader.GetString (110686));
	}

	/// <summary>
	/// SetParty runs before PushPanel and ShowPartyView, so the panel already holds party a when it
	/// is pushed and shown; CloseStatusPanel and ShowStatusPanel are the callbacks given to
	/// PushPanel.
	/// </summary>
	public virtual void OpenStatusPanel (TutorialStep a, string b)
	{
		statusPanel.SetParty (a);
		PushPanel (new CompilerGenerated.VoidCallback (this.CloseStatusPanel), new CompilerGenerated.AssetsLoadedCallable (this.ShowStatusPanel));
		statusPanel.ShowPartyView (b);
	}

	public virtual void OpenSoulPanel (TutorialStep a)
	{
		OpenSoulPanel (a, SecondaryResourceLoader.GetString (110686));
	}

	/// <summary>
	/// Follows the same order as OpenStatusPanel, but passes CloseSoulPanel and UpdateStatusPanel
	/// to PushPanel and shows the soul view.
	/// </summary>
	public virtual void OpenSoulPanel (TutorialStep a, string b)
	{
		statusPanel.SetParty (a);
		DFLobbyMaster tcf = this;
		tcf.PushPanel (new CompilerGenerated.VoidCallback (this.CloseSoulPanel), new CompilerGenerated.AssetsLoadedCallable (this.UpdateStatusPanel));
		tcf.statusPanel.ShowSoulView (b);
	}

	/// <summary>
	/// Passes a loaded key to statusPanel.OpenPanelFor, then re-runs RefreshLayout with a loaded
	/// animate flag.
	/// </summary>
	private void ShowIntro ()
	{
		statusPanel.OpenPanelFor (SecondaryResourceLoader.GetString (18119));
		RefreshLayout (EmbeddedResourceLoader.GetInt (129668) != 0);
	}

	/// <summary>
	/// Passes LoadLobbyData and ShowFusionPanel to PushPanel before opening the fusion panel with
	/// all three arguments unchanged; ConnectEnumerator calls this with d set to null.
	/// </summary>
	public virtual void OpenFusionPanel (string a, TutorialStep b, string d)
	{
		DFLobbyMaster tcf = this;
		tcf.PushPanel (new CompilerGenerated.VoidCallback (this.LoadLobbyData), new CompilerGenerated.AssetsLoadedCallable (this.ShowFusionPanel));
		tcf.fusionPanel.Open (a, b, d);
	}

	/// <summary>
	/// All the starters below share this shape: they build a routine's generator, take its
	/// enumerator and hand it to StartCoroutine_Auto. The returned Coroutine stays in a local or is
	/// dropped, so callers cannot wait on or stop the routine through these methods.
	/// </summary>
	private void StartRefresh ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.RefreshRoutine ());
	}

	/// <summary>
	/// Each call creates a new generator and a new enumerator, so two overlapping starts run
	/// independently with separate state.
	/// </summary>
	private IEnumerator RefreshRoutine ()
	{
		return new RefreshRoutine2 (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts ConnectGenerator: the loading overlay shows for one frame, then OpenFusionPanel runs
	/// with a as the mode and b as the hero.
	/// </summary>
	public virtual void BeginConnect (string a, TutorialStep b)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.ConnectCoroutine (a, b));
	}

	private IEnumerator ConnectCoroutine (string a, TutorialStep b)
	{
		return new ConnectGenerator (a, b, this).GetEnumerator ();
	}

	/// <summary>
	/// Runs synchronously, unlike the coroutine starters around it: it sets statusPanel's party to
	/// b, then refreshes the party view and the fusion panel with the same loaded key.
	/// </summary>
	public virtual void RefreshFusion (string a, TutorialStep b)
	{
		statusPanel.SetParty (b);
		statusPanel.ShowPartyView (SecondaryResourceLoader.GetString (110686));
		fusionPanel.Refresh (SecondaryResourceLoader.GetString (110686));
	}

	/// <summary>
	/// Starts CleanupGenerator with b: it hides the fusion panel, waits one frame, then sets b as
	/// statusPanel's party and refreshes the lobby.
	/// </summary>
	public virtual void BeginCleanup (string a, TutorialStep b)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.CleanupCoroutine (a, b));
	}

	private IEnumerator CleanupCoroutine (string a, TutorialStep b)
	{
		return new CleanupGenerator (b, this).GetEnumerator ();
	}

	/// <summary>
	/// b is stored as readOnly; true hides the board character one frame after the hero sprite has
	/// been loaded into it.
	/// </summary>
	public virtual void ApplyConfig (TutorialStep a, bool b)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.ApplyConfigCoroutine (a, b));
	}

	private IEnumerator ApplyConfigCoroutine (TutorialStep a, bool b)
	{
		return new ApplyConfigRoutine (a, b, this).GetEnumerator ();
	}

	/// <summary>
	/// Loads the hero's sprite into the board character, then one frame later shows it and
	/// refreshes the lobby.
	/// </summary>
	public virtual void SelectHero (TutorialStep a)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.HeroSelectCoroutine (a));
	}

	private IEnumerator HeroSelectCoroutine (TutorialStep a)
	{
		return new HeroSelectRoutine (a, this).GetEnumerator ();
	}

	/// <summary>
	/// Starts HeroRemoveRoutine, which pushes and shows the skill tree panel for the hero and
	/// refreshes the lobby a frame later.
	/// </summary>
	public virtual void RemoveHero (TutorialStep a)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.HeroRemoveCoroutine (a));
	}

	private IEnumerator HeroRemoveCoroutine (TutorialStep a)
	{
		return new HeroRemoveRoutine (a, this).GetEnumerator ();
	}

	/// <summary>
	/// Starts HeroMoveRoutine, which runs ShowHeroPreview for the hero and refreshes the lobby a
	/// frame later.
	/// </summary>
	public virtual void MoveHero (TutorialStep a)
	{
		DFLobbyMaster tcf = this;
		tcf.StartCoroutine_Auto (tcf.HeroMoveCoroutine (a));
	}

	private IEnumerator HeroMoveCoroutine (TutorialStep a)
	{
		return new HeroMoveRoutine (a, this).GetEnumerator ();
	}

	/// <summary>
	/// Starts ChatRoutine2 with b as the message. It hides the lobby for chatting, and one frame
	/// later a non-null b goes to SendChat, which starts the routine that calls
	/// RestoreLobbyAfterChatting. With a null b, RestoreLobbyAfterChatting is not called from here.
	/// </summary>
	public virtual void BeginChat (string a, string b)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.ChatCoroutine (a, b));
	}

	private IEnumerator ChatCoroutine (string a, string b)
	{
		return new ChatRoutine2 (a, b, this).GetEnumerator ();
	}

	/// <summary>
	/// Starts CloseLobbyRoutine: HideSecondaryPanels runs, then one frame later RefreshLobby runs
	/// before ShowSecondaryPanels.
	/// </summary>
	private void StartRefreshRoutine ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.CloseLobbyCoroutine ());
	}

	private IEnumerator CloseLobbyCoroutine ()
	{
		return new CloseLobbyRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts DungeonRoutine, which sets the dungeon panel's status from a loaded key and re-runs
	/// the animated layout one frame later.
	/// </summary>
	private void StartDungeonRoutine ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.DungeonCoroutine ());
	}

	private IEnumerator DungeonCoroutine ()
	{
		return new DungeonRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// When the callback stack is empty and a request is pending, this shows the busy overlay,
	/// starts a network count request whose reply goes to HandleLeaderboardReply, and returns
	/// without opening the quest panel. In every other case the quest panel opens at once.
	/// </summary>
	private void CheckPendingCallbacks ()
	{
		DFLobbyMaster tcf = this;
		if (callbackStack.Count == 0 && PlayerProgress.GetInstance ().HasPendingRequest ()) {
			DFOverlay.GetInstance ().ShowBusy ();
			Coroutine coroutine = DFNetwork.GetInstance ().RequestCountCoroutine (DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback (this.HandleLeaderboardReply));
			return;
		}
		tcf.ShowQuestPanel ();
	}

	/// <summary>
	/// Passes LoadStoreData and ShowQuestPanel to PushPanel, then shows the quest panel's page for
	/// a loaded key.
	/// </summary>
	private void ShowQuestPanel ()
	{
		PushPanel (new CompilerGenerated.VoidCallback (this.LoadStoreData), new CompilerGenerated.AssetsLoadedCallable (this.ShowQuestPanel));
		questPanel.ShowPage (SecondaryResourceLoader.GetString (110686));
	}

	/// <summary>
	/// Sends a loaded command key to the quest panel, then re-runs RefreshLayout with a loaded
	/// flag.
	/// </summary>
	private void ResetQuestPanel ()
	{
		questPanel.HandleCommand (SecondaryResourceLoader.GetString (18119));
		RefreshLayout (EmbeddedResourceLoader.GetInt (129672) != 0);
	}

	/// <summary>
	/// A null name keeps currentLobbyName, because ConnectLobbyEnumerator assigns the field only
	/// when the name is non-null.
	/// </summary>
	public virtual void ConnectLobby ()
	{
		this.ConnectLobby ((string)null);
	}

	public virtual void ConnectLobby (string a)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.ConnectLobbyCoroutine (a));
	}

	private IEnumerator ConnectLobbyCoroutine (string a)
	{
		return new ConnectLobbyRoutine (a, this).GetEnumerator ();
	}

	/// <summary>
	/// Picks the difficulty key for chapter a from its clear history, replaces the current panel
	/// callback with the dungeon panel, and hides the world map. The key only moves up from the
	/// default: the second key needs the first cleared, the second not cleared and the second key's
	/// clear count at or above a loaded threshold. The third key, or the special key, needs both
	/// the first and second cleared.
	/// </summary>
	private void ShowChapterDungeon (ChapterData a, int b, string d)
	{
		string text = SecondaryResourceLoader.GetString (7116);

		string text2 = a.GetId ();
		if (PlayerProgress.GetInstance ().HasCleared (text2, SecondaryResourceLoader.GetString (7116))) {
			if (PlayerProgress.GetInstance ().HasCleared (text2, SecondaryResourceLoader.GetString (16649))) {
				// Example: a chapter with all three keys cleared gets the special key only if
				// DataManager marks it special; otherwise it gets the third key. A chapter with
				// only the first key cleared and a second-key count below the threshold keeps the
				// default.
				if (PlayerProgress.GetInstance ().HasCleared (text2, SecondaryResourceLoader.GetString (16668)) && DataManager.GetInstance ().IsSpecialChapter (text2)) {
					text = SecondaryResourceLoader.GetString (110537);
				} else {
					text = SecondaryResourceLoader.GetString (16668);
				}
			} else if (PlayerProgress.GetInstance ().GetClearCount (text2, SecondaryResourceLoader.GetString (16649)) >= EmbeddedResourceLoader.GetInt (129676)) {
				text = SecondaryResourceLoader.GetString (16649);
			}
		}
		// The current callback is popped before the dungeon panel's entry is pushed, and that
		// entry has no AssetsLoadedCallable.
		PopCallback ();
		PushPanel (new CompilerGenerated.VoidCallback (this.OpenDungeonPanel), null);
		game.GetWorldMap ().SetInteractive (EmbeddedResourceLoader.GetInt (129680) != 0);
		game.GetWorldMap ().HideMap ();
		// The chosen key configures the dungeon panel together with b and d, which pass through
		// unchanged.
		dungeonPanel.ApplySource (a, text, b, d);
	}

	/// <summary>
	/// Starts PollLobbyRoutine: it hides the dungeon panel, then one frame later refreshes the
	/// lobby and re-runs the animated layout.
	/// </summary>
	private void StartHeroRoutine ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.PollLobbyCoroutine ());
	}

	private IEnumerator PollLobbyCoroutine ()
	{
		return new PollLobbyRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts FusionRoutine, which pushes and shows the magiclab panel.
	/// </summary>
	private void StartSquadRoutine ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.FusionCoroutine ());
	}

	private IEnumerator FusionCoroutine ()
	{
		return new FusionRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts SendChatRoutine. Unity runs its first step, RestoreLobbyAfterChatting, as the
	/// coroutine starts, and RefreshLobby follows a frame later.
	/// </summary>
	public virtual void SendChat (string a)
	{
		DFLobbyMaster tcf = this;
		tcf.StartCoroutine_Auto (tcf.SendChatCoroutine (a));
	}

	private IEnumerator SendChatCoroutine (string a)
	{
		return new SendChatRoutine (a, this).GetEnumerator ();
	}

	/// <summary>
	/// Starts LeaveLobbyRoutine: it hides the special battle panel, then one frame later refreshes
	/// the lobby and re-runs the animated layout.
	/// </summary>
	private void StartHeroSelectRoutine ()
	{
		DFLobbyMaster tcf = this;
		tcf.StartCoroutine_Auto (tcf.LeaveLobbyCoroutine ());
	}

	private IEnumerator LeaveLobbyCoroutine ()
	{
		return new LeaveLobbyRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Here the tab is shown before PushPanel runs, the reverse of the order in
	/// ReconnectEnumerator.
	/// </summary>
	private void ShowTeamHeroes ()
	{
		teamHeroesPanel.ShowTab (SecondaryResourceLoader.GetString (110686));
		PushPanel (new CompilerGenerated.VoidCallback (this.LoadStatusData), new CompilerGenerated.AssetsLoadedCallable (this.ShowTeamHeroesPanel));
	}

	/// <summary>
	/// Applies a loaded tab-state key; BoardEnumerator does the same and then refreshes the lobby
	/// and layout.
	/// </summary>
	private void HideTeamHeroes ()
	{
		teamHeroesPanel.ApplyTabState (SecondaryResourceLoader.GetString (18119));
	}

	/// <summary>
	/// Starts ClearSlotsRoutine, which pushes the special battle panel and hides the close badge a
	/// frame later.
	/// </summary>
	private void StartEquipRoutine ()
	{
		DFLobbyMaster tcf = this;
		tcf.StartCoroutine_Auto (tcf.ClearSlotsCoroutine ());
	}

	private IEnumerator ClearSlotsCoroutine ()
	{
		return new ClearSlotsRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts BoardRoutine, which applies the team heroes tab state and then re-runs the animated
	/// layout.
	/// </summary>
	private void StartBoardRoutine ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.BoardCoroutine ());
	}

	/// <summary>
	/// Toggles a named child of closeButton; FindChild's result is used directly.
	/// </summary>
	public virtual void SetCloseBadgeVisible (bool a)
	{
		closeButton.FindChild (SecondaryResourceLoader.GetString (150203)).SetVisible (a);
	}

	private IEnumerator BoardCoroutine ()
	{
		return new BoardRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts RewardRoutine2, which waits on a network status request rather than a single frame.
	/// </summary>
	public virtual void StartReward ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.RewardCoroutine ());
	}

	private IEnumerator RewardCoroutine ()
	{
		return new RewardRoutine2 (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts InviteRoutine: it hides the skill tree panel, then refreshes the lobby a frame later.
	/// </summary>
	private void StartRewardRoutine ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.InviteCoroutine ());
	}

	private IEnumerator InviteCoroutine ()
	{
		return new InviteRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts ReconnectRoutine, which pushes the team heroes panel, shows its tab, and refreshes
	/// the lobby a frame later.
	/// </summary>
	private void StartReconnectRoutine ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.ReconnectCoroutine ());
	}

	private IEnumerator ReconnectCoroutine ()
	{
		return new ReconnectRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Sets up a one-hero preview. A board character is loaded with the hero's sprite at a loaded
	/// position, scale and depth, then given a one-step TutorialTrack as its running-skill source.
	/// The preview panel is then shown with the hero's costumes.
	/// </summary>
	private void ShowHeroPreview (TutorialStep a)
	{
		previewPanel.ApplyAltPanelLayout ();

		SpriteCache.GetInstance ().Preload (a.GetSpriteName ());

		BoardCharacters [EmbeddedResourceLoader.GetInt (129684)].SetVisible (EmbeddedResourceLoader.GetInt (129688) != 0);
		BoardCharacters [EmbeddedResourceLoader.GetInt (129692)].SetPosition (new Vector4 (EmbeddedResourceLoader.GetInt (129696), EmbeddedResourceLoader.GetInt (129700), EmbeddedResourceLoader.GetInt (129704), EmbeddedResourceLoader.GetInt (129708)));
		BoardCharacters [EmbeddedResourceLoader.GetInt (129712)].LoadCharacterSprite (a.GetSpriteName ());
		BoardCharacters [EmbeddedResourceLoader.GetInt (129716)].SetIdleAnimation ();
		BoardCharacters [EmbeddedResourceLoader.GetInt (129720)].SetScale (EmbeddedResourceLoader.GetInt (129724));

		int depth = EmbeddedResourceLoader.GetInt (129728);
		// localPosition returns a Vector3 copy, so z is changed on a local and the whole vector is
		// written back; the int depth becomes a float on assignment.
		Vector3 localPosition = BoardCharacters [EmbeddedResourceLoader.GetInt (129732)].cachedTransform.localPosition;
		localPosition.z = depth;
		BoardCharacters [EmbeddedResourceLoader.GetInt (129736)].cachedTransform.localPosition = localPosition;
		BoardCharacters [EmbeddedResourceLoader.GetInt (129740)].SetDepthOffset (EmbeddedResourceLoader.GetInt (129744));

		// The track holds only this step, so the running-skill source contains only the previewed
		// hero.
		List<TutorialStep> lst = new List<TutorialStep> ();
		lst.Add (a);

		var fakeIsland = new TutorialTrack (lst);

		// Slot groups are an array of lists sized by a loaded count; the hero's index is added to
		// one list and the others set here start empty, while any entry not assigned here stays
		// null.
		var trial = new List<int>[EmbeddedResourceLoader.GetInt (129748)];
		trial [EmbeddedResourceLoader.GetInt (129752)] = new List<int> ();
		trial [EmbeddedResourceLoader.GetInt (129756)].Add (a.GetIndex ());
		trial [EmbeddedResourceLoader.GetInt (129760)] = new List<int> ();
		trial [EmbeddedResourceLoader.GetInt (129764)] = new List<int> ();

		fakeIsland.SetSlotGroups (trial);
		fakeIsland.SetStartIndex (EmbeddedResourceLoader.GetInt (129768));

		// The costume is requested from SpriteCache before SetRunningSkillSource applies the
		// track.
		SpriteCache.GetInstance ().PreloadCostume (a.GetCostumeName (), a.GetCostumeVariant ());
		BoardCharacters [EmbeddedResourceLoader.GetInt (129772)].SetRunningSkillSource (fakeIsland, EmbeddedResourceLoader.GetInt (129776));

		// Visibility and both panel-active flags come from loaded values; RefreshCostumes runs
		// last, after the panel is configured.
		previewPanel.SetVisible (EmbeddedResourceLoader.GetInt (129780) != 0);
		previewPanel.SetMainPanelActive (EmbeddedResourceLoader.GetInt (129784) != 0);
		previewPanel.SetSidePanelActive (EmbeddedResourceLoader.GetInt (129788) != 0);
		previewPanel.RefreshCostumes (a);
	}

	/// <summary>
	/// Starts PlaceTokensRoutine: it sets statusPanel's party, and a frame later hides the loading
	/// overlay and opens the status panel, which sets the same party again.
	/// </summary>
	public virtual void PlaceTokens (TutorialStep a)
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.PlaceTokensCoroutine (a));
	}

	private IEnumerator PlaceTokensCoroutine (TutorialStep a)
	{
		return new PlaceTokensRoutine (a, this).GetEnumerator ();
	}

	/// <summary>
	/// Starts CollectAnimationsRoutine, which runs any pending tutorial sequence to the end before
	/// refreshing the lobby.
	/// </summary>
	private void StartTutorial ()
	{
		DFLobbyMaster tcf = this;
		Coroutine coroutine = tcf.StartCoroutine_Auto (tcf.CollectAnimationsCoroutine ());
	}

	private IEnumerator CollectAnimationsCoroutine ()
	{
		return new CollectAnimationsRoutine (this).GetEnumerator ();
	}

	/// <summary>
	/// Starts LeaveRoutine: it hides the board character, then one frame later rebuilds the entry
	/// list and refreshes the lobby with the immediate layout.
	/// </summary>
	public virtual void BeginLeave (TutorialStep a)
	{
		DFLobbyMaster tcf = this;
		tcf.StartCoroutine_Auto (tcf.LeaveCoroutine (a));
	}

	private IEnumerator LeaveCoroutine (TutorialStep a)
	{
		return new LeaveRoutine (a, this).GetEnumerator ();
	}

	/// <summary>
	/// Generator shell that keeps the lobby reference and builds a fresh enumerator on each
	/// GetEnumerator call, so every enumeration starts with its own state. The routine classes
	/// below share this shape and differ only in their captured arguments and MoveNext.
	/// </summary>
	[Serializable]
	internal sealed class RefreshRoutine2 : Boo.Lang.GenericGenerator<object>
	{
		/// <summary>
		/// The lobby this routine acts on; each step calls back into it.
		/// </summary>
		internal DFLobbyMaster self_;

		public RefreshRoutine2(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new Refresh2Enumerator(self_);
		}

		[Serializable]
		internal sealed class Refresh2Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public Refresh2Enumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			/// <summary>
			/// Two-step state machine. Any _state other than 1 or 2 runs the first step, and
			/// Yield(2, null) records state 2 and yields null, which Unity resumes on the next
			/// frame. That call jumps to resume2 and runs the second step, and YieldDefault(1)
			/// leaves state 1, after which MoveNext returns false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The fusion panel is hidden one frame before the lobby is refreshed and the
				// animated layout re-runs.
				self_.fusionPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Captures the mode and hero given to BeginConnect and passes them to each enumerator it
	/// creates.
	/// </summary>
	[Serializable]
	internal sealed class ConnectGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal string mode;
		internal TutorialStep hero;
		internal DFLobbyMaster self_;

		public ConnectGenerator(string mode, TutorialStep hero, DFLobbyMaster self_)
		{
			this.mode = mode;
			this.hero = hero;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ConnectEnumerator(mode, hero, self_);
		}

		[Serializable]
		internal sealed class ConnectEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal string mode;
			internal TutorialStep hero;
			internal DFLobbyMaster self_;

			public ConnectEnumerator(string mode, TutorialStep hero, DFLobbyMaster self_)
			{
				this.mode = mode;
				this.hero = hero;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The loading overlay stays up for one frame and is hidden before OpenFusionPanel
				// runs with a null third argument.
				DFOverlay.GetInstance().ShowLoading();
				return Yield(2, null);
			resume2:
				DFOverlay.GetInstance().HideLoading();
				self_.OpenFusionPanel(mode, hero, null);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Captures only the hero; CleanupEnumerator sets it as statusPanel's party after the fusion
	/// panel is hidden.
	/// </summary>
	[Serializable]
	internal sealed class CleanupGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep hero;
		internal DFLobbyMaster self_;

		public CleanupGenerator(TutorialStep hero, DFLobbyMaster self_)
		{
			this.hero = hero;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new CleanupEnumerator(hero, self_);
		}

		[Serializable]
		internal sealed class CleanupEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep hero;
			internal DFLobbyMaster self_;

			public CleanupEnumerator(TutorialStep hero, DFLobbyMaster self_)
			{
				this.hero = hero;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The fusion panel is hidden first, so the party change and lobby refresh happen a
				// frame after it disappears.
				self_.fusionPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.statusPanel.SetParty(hero);
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Captures the hero and readOnly flag given to ApplyConfig.
	/// </summary>
	[Serializable]
	internal sealed class ApplyConfigRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep hero;
		internal bool readOnly;
		internal DFLobbyMaster self_;

		public ApplyConfigRoutine(TutorialStep hero, bool readOnly, DFLobbyMaster self_)
		{
			this.hero = hero;
			this.readOnly = readOnly;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ApplyConfigEnumerator(hero, readOnly, self_);
		}

		[Serializable]
		internal sealed class ApplyConfigEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep hero;
			internal bool readOnly;
			internal DFLobbyMaster self_;

			public ApplyConfigEnumerator(TutorialStep hero, bool readOnly, DFLobbyMaster self_)
			{
				this.hero = hero;
				this.readOnly = readOnly;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The party and the board character's sprite are set in the first step; visibility
				// waits until the next frame.
				self_.statusPanel.SetParty(hero);
				self_.SetLeadCharacter(hero.GetSpriteName());
				return Yield(2, null);
			// Visibility is the inverse of readOnly, so a read-only apply leaves the newly loaded
			// character hidden.
			resume2:
				self_.SetLeadCharacterVisible(!readOnly);
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class HeroSelectRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep hero;
		internal DFLobbyMaster self_;

		public HeroSelectRoutine(TutorialStep hero, DFLobbyMaster self_)
		{
			this.hero = hero;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new HeroSelectEnumerator(hero, self_);
		}

		[Serializable]
		internal sealed class HeroSelectEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep hero;
			internal DFLobbyMaster self_;

			public HeroSelectEnumerator(TutorialStep hero, DFLobbyMaster self_)
			{
				this.hero = hero;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Loads the hero's sprite into the board character, which is only made visible on
				// the next frame.
				self_.SetLeadCharacter(hero.GetSpriteName());
				return Yield(2, null);
			resume2:
				self_.SetLeadCharacterVisible(true);
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class HeroRemoveRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep hero;
		internal DFLobbyMaster self_;

		public HeroRemoveRoutine(TutorialStep hero, DFLobbyMaster self_)
		{
			this.hero = hero;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new HeroRemoveEnumerator(hero, self_);
		}

		[Serializable]
		internal sealed class HeroRemoveEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep hero;
			internal DFLobbyMaster self_;

			public HeroRemoveEnumerator(TutorialStep hero, DFLobbyMaster self_)
			{
				this.hero = hero;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Passes LoadSkillTreeData and RefreshSkillTreePanel to PushPanel, then shows the
				// tree for the hero with the fixed arguments false, true and 0f.
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.LoadSkillTreeData), new CompilerGenerated.AssetsLoadedCallable(self_.RefreshSkillTreePanel));
				self_.skillTreePanel.ShowTree(hero, false, true, 0f);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class HeroMoveRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep hero;
		internal DFLobbyMaster self_;

		public HeroMoveRoutine(TutorialStep hero, DFLobbyMaster self_)
		{
			this.hero = hero;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new HeroMoveEnumerator(hero, self_);
		}

		[Serializable]
		internal sealed class HeroMoveEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep hero;
			internal DFLobbyMaster self_;

			public HeroMoveEnumerator(TutorialStep hero, DFLobbyMaster self_)
			{
				this.hero = hero;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Builds the full preview first; the lobby refresh waits one frame.
				self_.ShowHeroPreview(hero);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class ChatRoutine2 : Boo.Lang.GenericGenerator<object>
	{
		internal string channel;
		internal string message;
		internal DFLobbyMaster self_;

		public ChatRoutine2(string channel, string message, DFLobbyMaster self_)
		{
			this.channel = channel;
			this.message = message;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new Chat2Enumerator(channel, message, self_);
		}

		[Serializable]
		internal sealed class Chat2Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal string channel;
			internal string message;
			internal DFLobbyMaster self_;

			public Chat2Enumerator(string channel, string message, DFLobbyMaster self_)
			{
				this.channel = channel;
				this.message = message;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The lobby is hidden this frame, and any message is sent on the next.
				self_.HideLobbyForChatting();
				return Yield(2, null);
			// SendChat starts a separate routine whose first step runs as Unity starts it, so the
			// lobby is restored in the same frame the message is handled.
			resume2:
				if (message != null) self_.SendChat(message);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class CloseLobbyRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public CloseLobbyRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new CloseLobbyEnumerator(self_);
		}

		[Serializable]
		internal sealed class CloseLobbyEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public CloseLobbyEnumerator(DFLobbyMaster self_)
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
				// Secondary panels are hidden for one frame, and RefreshLobby runs before they are
				// shown again.
				self_.HideSecondaryPanels();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.ShowSecondaryPanels();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class DungeonRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public DungeonRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DungeonEnumerator(self_);
		}

		[Serializable]
		internal sealed class DungeonEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public DungeonEnumerator(DFLobbyMaster self_)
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
				// The dungeon status is set from a loaded key one frame before the animated layout
				// re-runs.
				self_.dungeonPanel.ShowStatus(SecondaryResourceLoader.bxs(18119));
				return Yield(2, null);
			resume2:
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class ConnectLobbyRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal string name;
		internal DFLobbyMaster self_;

		public ConnectLobbyRoutine(string name, DFLobbyMaster self_)
		{
			this.name = name;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ConnectLobbyEnumerator(name, self_);
		}

		[Serializable]
		internal sealed class ConnectLobbyEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal string name;
			internal DFLobbyMaster self_;

			public ConnectLobbyEnumerator(string name, DFLobbyMaster self_)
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
				// Only a non-null name overwrites currentLobbyName; ConnectLobby() passes null so
				// the stored lobby is requested.
				if (name != null) self_.currentLobbyName = name;
				DFOverlay.GetInstance().ShowLoading();
				return Yield(2, null);
			resume2:
				DFOverlay.GetInstance().HideLoading();
				// The request starts after the overlay is hidden, one frame after it was shown.
				self_.RequestCurrentLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class PollLobbyRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public PollLobbyRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new PollLobbyEnumerator(self_);
		}

		[Serializable]
		internal sealed class PollLobbyEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public PollLobbyEnumerator(DFLobbyMaster self_)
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
				// The dungeon panel is hidden one frame before the lobby refresh and the animated
				// layout pass.
				self_.dungeonPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class FusionRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public FusionRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new FusionEnumerator(self_);
		}

		[Serializable]
		internal sealed class FusionEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public FusionEnumerator(DFLobbyMaster self_)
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
				// Passes RefreshSpecialBattleData and ShowMagiclabPanel to PushPanel; the magiclab
				// panel lays itself out one frame after it becomes visible.
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.RefreshSpecialBattleData), new CompilerGenerated.AssetsLoadedCallable(self_.ShowMagiclabPanel));
				self_.magiclabPanel.SetVisible(true);
				return Yield(2, null);
			resume2:
				self_.magiclabPanel.RefreshLayout();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class SendChatRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal string message;
		internal DFLobbyMaster self_;

		public SendChatRoutine(string message, DFLobbyMaster self_)
		{
			this.message = message;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new SendChatEnumerator(message, self_);
		}

		[Serializable]
		internal sealed class SendChatEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal string message;
			internal DFLobbyMaster self_;

			public SendChatEnumerator(string message, DFLobbyMaster self_)
			{
				this.message = message;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Restores the lobby in the first step and refreshes it one frame later.
				self_.RestoreLobbyAfterChatting();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class LeaveLobbyRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LeaveLobbyRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LeaveLobbyEnumerator(self_);
		}

		[Serializable]
		internal sealed class LeaveLobbyEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LeaveLobbyEnumerator(DFLobbyMaster self_)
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
				// The special battle panel is hidden one frame before the lobby refresh and the
				// animated layout pass.
				self_.specialBattlePanel.Hide();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class ClearSlotsRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public ClearSlotsRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ClearSlotsEnumerator(self_);
		}

		[Serializable]
		internal sealed class ClearSlotsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public ClearSlotsEnumerator(DFLobbyMaster self_)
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
				// Passes LoadSpecialBattleData and ShowSpecialBattlePanel to PushPanel, refreshes
				// the view, and shows the page with a null key.
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.LoadSpecialBattleData), new CompilerGenerated.AssetsLoadedCallable(self_.ShowSpecialBattlePanel));
				self_.specialBattlePanel.RefreshView();
				self_.specialBattlePanel.ShowPage(null);
				return Yield(2, null);
			// The close badge on closeButton is hidden one frame after the special battle panel
			// opens.
			resume2:
				self_.SetCloseBadgeVisible(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class BoardRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public BoardRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new BoardEnumerator(self_);
		}

		[Serializable]
		internal sealed class BoardEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public BoardEnumerator(DFLobbyMaster self_)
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
				// Applies a loaded tab-state key one frame before the lobby refresh and the
				// animated layout pass.
				self_.teamHeroesPanel.ApplyTabState(SecondaryResourceLoader.bxs(18119));
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// The only routine here whose yield carries a value, so how long it waits depends on a network
	/// request rather than one frame.
	/// </summary>
	[Serializable]
	internal sealed class RewardRoutine2 : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public RewardRoutine2(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new Reward2Enumerator(self_);
		}

		[Serializable]
		internal sealed class Reward2Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public Reward2Enumerator(DFLobbyMaster self_)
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
				DFOverlay.GetInstance().ShowLoading();
				// Yielding the Coroutine from RequestTimedStatusCoroutine suspends this routine
				// until that request routine finishes; OnRewardClaimed receives the reply, and
				// nothing else runs after resuming.
				return Yield(2, DFNetwork.GetInstance().RequestTimedStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(self_.OnRewardClaimed)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class InviteRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public InviteRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new InviteEnumerator(self_);
		}

		[Serializable]
		internal sealed class InviteEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public InviteEnumerator(DFLobbyMaster self_)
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
				// The skill tree panel is hidden one frame before the lobby refresh.
				self_.skillTreePanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class ReconnectRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public ReconnectRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ReconnectEnumerator(self_);
		}

		[Serializable]
		internal sealed class ReconnectEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public ReconnectEnumerator(DFLobbyMaster self_)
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
				// Unlike ShowTeamHeroes, this passes ResetTeamHeroesPanel as the loaded callable
				// and calls PushPanel before ShowTab.
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.LoadStatusData), new CompilerGenerated.AssetsLoadedCallable(self_.ResetTeamHeroesPanel));
				self_.teamHeroesPanel.ShowTab(SecondaryResourceLoader.bxs(110686));
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class PlaceTokensRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep hero;
		internal DFLobbyMaster self_;

		public PlaceTokensRoutine(TutorialStep hero, DFLobbyMaster self_)
		{
			this.hero = hero;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new PlaceTokensEnumerator(hero, self_);
		}

		[Serializable]
		internal sealed class PlaceTokensEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep hero;
			internal DFLobbyMaster self_;

			public PlaceTokensEnumerator(TutorialStep hero, DFLobbyMaster self_)
			{
				this.hero = hero;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Sets the party first; the status panel opens one frame later, after the loading
				// overlay is hidden.
				self_.statusPanel.SetParty(hero);
				return Yield(2, null);
			resume2:
				DFOverlay.GetInstance().HideLoading();
				// OpenStatusPanel sets the same party again and pushes the status panel with its
				// loaded default view.
				self_.OpenStatusPanel(hero);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Unlike the other routines, this one can end after its first step and can wait on another
	/// coroutine.
	/// </summary>
	[Serializable]
	internal sealed class CollectAnimationsRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public CollectAnimationsRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new CollectAnimationsEnumerator(self_);
		}

		[Serializable]
		internal sealed class CollectAnimationsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// Holds the pending tutorial sequence.
			/// </summary>
			internal IEnumerator sequence;

			internal DFLobbyMaster self_;

			public CollectAnimationsEnumerator(DFLobbyMaster self_)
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
				// sequence is null when there is no tutorial instance or a tutorial title is
				// showing; in that case the routine ends at once without RefreshLobby.
				sequence = DFUITutorial.GetInstance() == null || DFUITutorial.GetInstance().GetTitle() != null ? null : DFUITutorial.GetInstance().RunPendingSequence();
				if (sequence == null)
					return YieldDefault(1);
				// Yielding the started Coroutine suspends this routine until the tutorial sequence
				// finishes, so RefreshLobby runs only afterwards.
				return Yield(2, self_.StartCoroutine_Auto(sequence));
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class LeaveRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep hero;
		internal DFLobbyMaster self_;

		public LeaveRoutine(TutorialStep hero, DFLobbyMaster self_)
		{
			this.hero = hero;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LeaveEnumerator(hero, self_);
		}

		[Serializable]
		internal sealed class LeaveEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep hero;
			internal DFLobbyMaster self_;

			public LeaveEnumerator(TutorialStep hero, DFLobbyMaster self_)
			{
				this.hero = hero;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Hides the board character one frame before the entry list is rebuilt.
				self_.SetLeadCharacterVisible(false);
				return Yield(2, null);
			resume2:
				self_.RebuildEntryList();
				// RebuildEntryList runs before RefreshLobby, and RefreshLayout(true) places panels
				// at rest without the entrance animation.
				self_.RefreshLobby();
				self_.RefreshLayout(true);
				return YieldDefault(1);
			}
		}
	}
}
