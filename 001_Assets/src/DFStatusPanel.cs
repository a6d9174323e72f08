/*
 * Displays one party and its souls in two views: a main view with level, experience, HP meter and
 * slot icons, and an expanded view with a pooled, paged soul list, a comparison stat meter and a
 * multi-select mode for batch requests. Selection lives in partySlot and poolSlot, each -1 for
 * none. The slot and pool tap callbacks set them, and UpdateSoulStats, UpdateButtons,
 * SwapSelectedSoul and the reset methods read and clear them together. Swap, remove, release and
 * batch actions go through DFNetwork callbacks that hide loading, then either show a resolved
 * error or apply the response to PlayerProgress and refresh the lobby. OnInitialize,
 * SetLobbyMaster and SetParty must run before any Show method.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Core;
using ICallable = Boo.Lang.ICallable;

[System.Serializable]
public class DFStatusPanel : JObject
{
	[System.NonSerialized]
	public static int MAX_INVENTORY_MONSTER_SOULS = 32;

	private DFLobbyMaster lobbyMaster;
	private JObject partyRoot;
	private JObject partyMain;
	private JObject soulExpanded;
	private JDynamicText levelText;
	private JDynamicText expText;
	private DFPartyHPMeter hpMeter;
	private JDynamicText hpText;
	private JDynamicText nameText;
	private JObject monsterMain;
	/// <summary>
	/// Five slot widgets of the main view. RefreshPartySlots treats them and expandedSouls as two
	/// rows showing the same party, so both arrays must keep the same length and order.
	/// </summary>
	private DFMonsterSoul[] mainSouls;
	private JSprite monsterImage;
	private JSprite levelSprite;
	private JSprite traitSprite;
	private DFButton2 detailButton;
	private DFButton2 soulAddButton;
	private DFButton2 joinButton;
	private DFButton2 tradeButton;
	private DFButton2 updateButton;
	private JDynamicText lockText;
	private DFButton2 removeButton;
	private DFEventBoost boostMeter;
	private DFPartyStat partyStat;
	private JObject releasableGroup;
	/// <summary>
	/// One flag per group button, Baby_0 to Baby_5; a set flag means every pool soul of that group
	/// was added to selectedIndices.
	/// </summary>
	private bool[] groupToggles;
	private DFMonsterSoul[] expandedSouls;
	private DFButton2 nextPageButton;
	private JDynamicText pageText;
	private DFButton2 swapButton;
	private DFButton2 infoButton;
	private DFObjectPool soulPool;
	private DFPartyStat expandedStat;
	private JDynamicText countText;
	/// <summary>
	/// In select mode, pool taps build selectedIndices instead of moving poolSlot, and slot taps
	/// are ignored.
	/// </summary>
	private bool selectMode;
	/// <summary>
	/// Pool indices chosen in select mode. The list is non-null only between EnterSelectMode and
	/// ExitSelectMode; while it is null, group toggles do nothing and the totals read zero.
	/// </summary>
	private List<int> selectedIndices;
	private DFButton2 selectButton;
	private JObject selectPanel;
	private DFButton2 cancelSelectButton;
	private DFButton2 sellButton;
	private JDynamicText selectedCountText;
	private JDynamicText selectedValueText;
	private TutorialStep party;
	/// <summary>
	/// True while the expanded view is open. It stops OpenSoulDetail and CloseSoulDetail from
	/// running twice and picks the view RefreshView shows; ResetView clears it.
	/// </summary>
	private bool detailOpen;
	/// <summary>
	/// Selected expanded slot, -1 for none. It may equal the party's soul count, meaning the first
	/// empty slot, which SwapSelectedSoul treats as an add rather than a swap.
	/// </summary>
	private int partySlot = -1;
	/// <summary>
	/// Selected pool item, -1 for none; an index into the same PlayerProgress soul list the pool is
	/// built from.
	/// </summary>
	private int poolSlot = -1;
	/// <summary>
	/// Picks an entry of StringTable.ExtendedNames by modulo. It starts at 1, and RefreshPageView
	/// raises any lower value back to 1.
	/// </summary>
	private int pageIndex = 1;
	/// <summary>
	/// When true, the four action buttons are disabled, and UpdateActionButtons binds their request
	/// handlers regardless of the unlock flags.
	/// </summary>
	private bool readOnly;
	/// <summary>
	/// Party and soul changed locally during the userelease tutorial in ApplySwap; ClearPending
	/// undoes that change and resets both fields.
	/// </summary>
	private TutorialStep pendingParty;
	private StepTarget pendingSoul;

	/// <summary>
	/// Finds every widget by a fixed name or path and wires the buttons. The names must exist under
	/// these parents, since the results are used without null checks.
	/// </summary>
	public override void OnInitialize ()
	{
		var sz = this;
		partyRoot = FindChild ("party") as JObject;
		partyMain = partyRoot.FindChild ("party_main") as JObject;
		levelText = partyMain.FindChild ("Level") as JDynamicText;
		expText = partyMain.FindChild ("Exp") as JDynamicText;
		hpMeter = (DFPartyHPMeter) partyMain.FindChild ("hp_meter");
		hpText = partyMain.FindChild ("hp_meter").FindChild ("Text") as JDynamicText;
		monsterMain = partyMain.FindChild ("monster_main");
		monsterImage = monsterMain.FindChild ("Image") as JSprite;
		levelSprite = monsterMain.FindChild ("Name") as JSprite;
		traitSprite = monsterMain.FindChild ("SoulLevel") as JSprite;
		nameText = partyMain.FindChild ("summons") as JDynamicText;
		updateButton = (DFButton2) monsterMain.FindChild ("ShowStats");
		lockText = (JDynamicText) monsterMain.FindChild ("Personality");
		updateButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (RequestPartyUpdate));
		removeButton = (DFButton2) monsterMain.FindChild ("Skills");
		removeButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (RequestPartyRemove));
		detailButton = (DFButton2) monsterMain.FindChild ("Heal");
		soulAddButton = (DFButton2) partyMain.FindChild ("Dungeon");
		joinButton = (DFButton2) partyMain.FindChild ("Storyline");
		tradeButton = (DFButton2) partyMain.FindChild ("ShowHistory");
		JObject i = partyMain.FindChild ("stat_meter");
		partyStat = (DFPartyStat) i.FindChild ("DFPartyStat");

		// The widget order, monster_0 to monster_4, defines the slot index shared with partySlot
		// and the party's soul list.
		sz.mainSouls = new DFMonsterSoul[]{ monsterMain.FindChild ("monster_0") as DFMonsterSoul, monsterMain.FindChild ("monster_1") as DFMonsterSoul,
			monsterMain.FindChild ("monster_2") as DFMonsterSoul, monsterMain.FindChild ("monster_3") as DFMonsterSoul,
			monsterMain.FindChild ("monster_4") as DFMonsterSoul };

		soulExpanded = partyRoot.FindChild ("monster_expanded");
		JObject dj = soulExpanded.FindChild ("monster_selection");
		sz.expandedSouls = new DFMonsterSoul[]{ dj.FindChild ("monster_0") as DFMonsterSoul, dj.FindChild ("monster_1") as DFMonsterSoul,
			dj.FindChild ("monster_2") as DFMonsterSoul, dj.FindChild ("monster_3") as DFMonsterSoul,
			dj.FindChild ("monster_4") as DFMonsterSoul };
		nextPageButton = (DFButton2) soulExpanded.FindChild ("ToggleAll");
		pageText = (JDynamicText) soulExpanded.FindChild ("Status").FindChild ("Text");
		countText = (JDynamicText) soulExpanded.FindByPath ("Limit/Text");
		swapButton = soulExpanded.FindChild ("btn_collapse") as DFButton2;
		infoButton = soulExpanded.FindChild ("History") as DFButton2;
		soulPool = (DFObjectPool) soulExpanded.FindChild ("MonsterList");
		expandedStat = (DFPartyStat) soulExpanded.FindChild ("stat_meter").FindChild ("DFPartyStat");
		releasableGroup = soulExpanded.FindChild ("stat_meter").FindChild ("baby_releasable");
		nextPageButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (NextPage));
		swapButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (SwapSelectedSoul));
		infoButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (ShowSoulInfo));
		selectButton = (DFButton2) soulExpanded.FindChild ("Fuse");
		selectButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (EnterSelectMode));
		selectPanel = soulExpanded.FindChild ("fuse_select");
		cancelSelectButton = (DFButton2) selectPanel.FindChild ("Cancel");
		cancelSelectButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (ExitSelectMode));
		sellButton = (DFButton2) selectPanel.FindByPath ("Release");
		sellButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (ConfirmSell));
		selectedCountText = (JDynamicText) selectPanel.FindByPath ("Detail/Text");
		selectedValueText = (JDynamicText) selectPanel.FindByPath ("Total/Text");

		boostMeter = (DFEventBoost) partyMain.FindChild ("boost_meter");
		// All six group toggles start off, and each Baby_ button gets its own handler that
		// captures its index.
		groupToggles = new bool[]{ false, false, false, false, false, false };
		for (var j = 0; j < groupToggles.Length; j++)
		{
			groupToggles [j] = false;
			DFButton2 b = (DFButton2) releasableGroup.FindChild ("Baby_" + j);
			sz.BindToggleButton (b, j);
		}
	}

	public virtual void SetLobbyMaster (DFLobbyMaster value) { lobbyMaster = value; }

	public virtual void SetReadOnly (bool value) { readOnly = value; }

	public virtual void SetParty (TutorialStep value) { party = value; }

	/// <summary>
	/// Fills the main view from party, resets detail and selection state, and rebuilds the pool and
	/// slots. It then plays the entry effect chosen by id: sleep and activity start from a tint and
	/// tween in, while any other value simply positions partyRoot. Pushes the UiParty screen.
	/// </summary>
	public virtual void ShowPartyView (string id)
	{
		var sz = this;
		partyRoot.SetAlpha (0f);
		partyRoot.SetVisible (true);
		((JObject) partyStat).SetVisible (true);
		soulExpanded.SetVisible (false);
		releasableGroup.SetVisible (false);
		string n = "";
		n += LocaleSettings.ens ().__n2b4c342f5433ebe591a1da77 ("Soul " + party.__nbd4fc42a21f1f860a1030e6e ());
		string f = party.__n50d169ca173b4bf8b8660e31 ().__n79c2a5503350b435a0038d95 ();
		tk2dSpriteCollectionData j = SpriteCache.pub ().__ne1f45a611e007e297bc0ed3e ();

		// When the sprite name is missing from the collection, a fixed glow sprite from a second
		// collection is used instead; no check happens if the first collection is absent.
		if (j) {
			if (j.GetSpriteDefinition (f) == null) {
				f = "monster_soul_glow_a_0";
				j = SpriteCache.pub ().__n8f11b05da785e43e713d0377 ();
			}
		}
		var t = monsterImage.SetSprite4 (j, f);
		// The pip sprite name is the value plus one. When the rank value is positive and the level
		// value equals 20, a rank suffix is added, so 20 and 2 give level_pip_21 rank_2.
		levelSprite.SetSprite5 ("level_pip_" + (party.__n4d7b3ef7300acf70c892d832 () + 1));
		if (party.__n36137e914a7dc19b93434096 () > 0 && party.__n4d7b3ef7300acf70c892d832 () == 20)
			levelSprite.SetSprite5 ("level_pip_" + (party.__n4d7b3ef7300acf70c892d832 () + 1) + " rank_" + party.__n36137e914a7dc19b93434096 ());
		float u = levelSprite.GetDimensions ().x;
		((JObject) levelSprite).SetOffset (new Vector2 (0f, 11.3f));

		if (party.__n83891d7fe85c33e52c8b4e58 () > 0)
		{
			bool valid = traitSprite.SetSprite5 ("trait_" + party.__n83891d7fe85c33e52c8b4e58 ());
			((JObject) traitSprite).SetVisible (true);
		}
		else
			((JObject) traitSprite).SetVisible (false);
		// At a value of 8 or more, the update button is enabled, the lock text is shown and the
		// remove button is placed at 1.55, enabled only when the list has more than four entries
		// and the config flag allows it. Below 8, the update and remove buttons are disabled, the
		// lock text gets storyline_lock and stays hidden, and remove moves to 0.775.
		if (party.__n4d7b3ef7300acf70c892d832 () >= 8) {
			sz.updateButton.SetEnabled (true);
			((JObject) sz.updateButton).SetOffset (new Vector2 (0f, -1.4f));
			((JObject) sz.lockText).SetVisible (true);
			((JObject) sz.removeButton).SetOffset (new Vector2 (1.55f, -1.4f));
			if (party.__n90921365237b891815d1bba3 () != null && party.__n90921365237b891815d1bba3 ().Count > 4)
				sz.removeButton.SetEnabled (GameConfig.rkb ().__n39cc92c170c478c2de707cba ());
			else
				sz.removeButton.SetEnabled (false);
		} else {
			sz.updateButton.SetEnabled (false);
			((JObject) sz.updateButton).SetOffset (new Vector2 (0f, -1.4f));
			sz.lockText.SetStringCode ("storyline_lock");
			((JObject) sz.lockText).SetVisible (false);
			((JObject) sz.removeButton).SetOffset (new Vector2 (0.775f, -1.4f));
			sz.removeButton.SetEnabled (false);
		}
		partyMain.SetPosition (new Vector4 (-0.2f, 9.6f, 9.825f, 12.45f));
		partyMain.SetVisible (true);
		sz.levelText.__nf0d945d170deefb36bf8b325 (new string[] { (party.__ne422890f83df8359158dde7b () + 1).ToString () });
		// Shows the value, followed by an ampersand and the second value when that is positive,
		// such as X & 3.
		sz.expText.SetText (party.__nab897fbdedfa502b2d839b6a () + (party.__n83891d7fe85c33e52c8b4e58 () > 0 ? " & " + party.__n83891d7fe85c33e52c8b4e58 () : ""));
		sz.nameText.SetText (n);
		boostMeter.ApplyBoostState (party, true);
		// The meter jumps to 100 and animates down to k over 0.2 seconds. The 0.01 added before
		// truncating keeps float error from losing a percent: 0.29 times 100 is 28.999998 in
		// float, plus 0.01 gives 29.009998, shown as 29%.
		float k = party.__n843c31b0edd6b40adaecd13c ();
		((JMeter) sz.hpMeter).__n843c31b0edd6b40adaecd13c (100f);
		((JMeter) sz.hpMeter).AnimateTo (k, 0.2f);
		sz.hpText.SetText (((int)(k * 100 + 0.01f)) + "%");
		RefreshSoulSummary ();
		// Any earlier selection is discarded here, so the fresh views start with nothing
		// highlighted and the swap button disabled.
		sz.detailOpen = false;
		partySlot = -1;
		poolSlot = -1;
		sz.swapButton.SetEnabled (false);
		sz.infoButton.SetEnabled (true);
		sz.UpdateActionButtons ();
		RefreshPageView (true);
		sz.RefreshPartySlots ();
		((JObject) this).SetVisible (true);
		sz.partyRoot.ClearEffects ();
		if (id == "sleep") {
			sz.partyRoot.SetPosition (ColorPalette.DefaultTint);
			sz.partyRoot.AddEffect ((TweenBase) new ColorPalette ("sleep_in"));
		} else if (id == "activity") {
			sz.partyRoot.SetPosition (ColorPalette.HighlightTint);
			sz.partyRoot.AddEffect ((TweenBase) new ColorPalette ("activity_in"));
		} else {
			sz.partyRoot.SetPosition (new Vector4 (-0.2f, 9.6f, 9.825f, 12.45f));
			sz.partyRoot.SetVisible (true);
		}
		ScreenTracker.GetInstance ().PushScreen ("UiParty");
	}

	/// <summary>
	/// Works like ShowPartyView but opens straight on the expanded view and skips the sprite
	/// fallback. The level pip is centred by offsetting it by half its width, so a width of 2 gives
	/// an x offset of -0.2. The method ends by leaving select mode, so toggles and totals start
	/// clear.
	/// </summary>
	public virtual void ShowSoulView (string id)
	{
		var sz = this;
		soulExpanded.SetAlpha (0f);
		partyRoot.SetVisible (false);
		partyMain.SetVisible (false);
		string n = "";
		n += LocaleSettings.ens ().__n2b4c342f5433ebe591a1da77 ("Soul " + party.__nbd4fc42a21f1f860a1030e6e ());
		monsterImage.SetSprite4 (SpriteCache.pub ().__ne1f45a611e007e297bc0ed3e (), party.__n50d169ca173b4bf8b8660e31 ().__n79c2a5503350b435a0038d95 ());
		var t = levelSprite.SetSprite5 ("level_pip_" + (party.__n4d7b3ef7300acf70c892d832 () + 1));
		float u = levelSprite.GetDimensions ().x;
		((JObject) levelSprite).SetOffset (new Vector2 (u / -2f + 0.8f, 11.3f));
		if (party.__n83891d7fe85c33e52c8b4e58 () > 0)
		{
			bool valid = traitSprite.SetSprite5 ("trait_" + party.__n83891d7fe85c33e52c8b4e58 ());
			((JObject) traitSprite).SetVisible (true);
		}
		else
			((JObject) traitSprite).SetVisible (false);
		soulExpanded.SetPosition (new Vector4 (-0.2f, 9.6f, 9.825f, 12.45f));
		soulExpanded.SetVisible (true);
		sz.levelText.__nf0d945d170deefb36bf8b325 (new string[] { (party.__ne422890f83df8359158dde7b () + 1).ToString () });
		sz.expText.SetText (party.__nab897fbdedfa502b2d839b6a () + (party.__n83891d7fe85c33e52c8b4e58 () > 0 ? " & " + party.__n83891d7fe85c33e52c8b4e58 () : ""));
		sz.nameText.SetText (n);
		float k = party.__n843c31b0edd6b40adaecd13c ();
		((JMeter) sz.hpMeter).__n843c31b0edd6b40adaecd13c (100f);
		((JMeter) sz.hpMeter).AnimateTo (k, 0.2f);
		sz.hpText.SetText (((int)(k * 100 + 0.01f)) + "%");
		RefreshSoulSummary ();
		sz.detailOpen = false;
		partySlot = -1;
		poolSlot = -1;
		sz.swapButton.SetEnabled (false);
		sz.infoButton.SetEnabled (true);
		sz.UpdateActionButtons ();
		RefreshPageView (true);
		UpdateSoulStats (null, null);
		((JObject) this).SetVisible (true);
		sz.partyRoot.ClearEffects ();
		if (id == "sleep") {
			sz.partyRoot.SetPosition (ColorPalette.DefaultTint);
			sz.partyRoot.AddEffect ((TweenBase) new ColorPalette ("sleep_in"));
		} else if (id == "activity") {
			sz.partyRoot.SetPosition (ColorPalette.HighlightTint);
			sz.partyRoot.AddEffect ((TweenBase) new ColorPalette ("activity_in"));
		} else
			sz.partyRoot.SetVisible (true);
		sz.ExitSelectMode ();
		ScreenTracker.GetInstance ().PushScreen ("UiParty");
	}

	/// <summary>
	/// Redraws after outside changes without resetting the single selections. It shows the view
	/// that detailOpen picks, replays the activity tween, refreshes the buttons, summary and pool
	/// without moving the scroll, then leaves select mode.
	/// </summary>
	public virtual void RefreshView ()
	{
		var sz = this;
		partyRoot.ClearEffects ();
		if (detailOpen) {
			soulExpanded.SetVisible (true);
			partyMain.SetVisible (false);
		} else {
			soulExpanded.SetVisible (false);
			partyMain.SetVisible (true);
		}
		partyRoot.SetPosition (ColorPalette.HighlightTint);
		partyRoot.AddEffect ((TweenBase) new ColorPalette ("activity_in"));
		sz.UpdateActionButtons ();
		RefreshSoulSummary ();
		RefreshPageView (false);
		partyRoot.SetVisible (false);
		sz.ExitSelectMode ();
		((JObject) this).SetVisible (true);
	}

	/// <summary>
	/// For each of the four action buttons, the PlayerProgress flag named by its key, or readOnly,
	/// chooses between the request handler and an info handler that shows the resource message for
	/// the same key; it also sets the caption layout. Every button is then enabled only when
	/// readOnly is false.
	/// </summary>
	private void UpdateActionButtons ()
	{
		var sz = this;
		var mj = (JDynamicText) ((JObject) joinButton).FindChild ("Cost");
		JSprite mk = (JSprite) ((JObject) joinButton).FindChild ("vartouch");
		var ml = GameConfig.rkb ().__n17564af7f02d007fde572f14 ();
		// mm is true only when the config flag is on and the level value is below the config
		// limit. It picks caption _1 over _2 and, when the flag or readOnly applies, the task list
		// icon.
		if (ml) {
			ml = ml && party.__n4d7b3ef7300acf70c892d832 () < GameConfig.rkb ().__n4bf5122f344554c53bde2ebb ();
		}
		var mm = ml;
		if (PlayerProgress.mbt ().__n168ecebe5a48f35a3e7490a6 ("useaswap") || readOnly)
		{
			if (mm)
			{
				((JObject) mj).SetPosition (new Vector4 (93f, 0f, 124f, -6f));
				((JObject) mj).SetSize (new Vector4 (23f, 0f, 112f, 50f));
				mj.SetStringCode ("ch_2_mxsconf02_1");
				((JObject) mk).SetVisible (true);
				var tx = mk.SetSprite5 ("vartouch_task_list");
				mk.SetScale (new Vector3 (5f, 5f, 0f));
			}
			else
			{
				((JObject) mj).SetPosition (new Vector4 (7f, 0f, 124f, -6f));
				((JObject) mj).SetSize (new Vector4 (21f, 0f, 112f, 50f));
				mj.SetStringCode ("ch_2_mxsconf02_2");
				((JObject) mk).SetVisible (true);
			}
			joinButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (RequestPartyJoin));
		}
		else
		{
			((JObject) mj).SetPosition (new Vector4 (7f, 0f, 124f, -6f));
			((JObject) mj).SetSize (new Vector4 (21f, 0f, 112f, 50f));
			if (mm)
				mj.SetStringCode ("ch_2_mxsconf02_1");
			else
				mj.SetStringCode ("ch_2_mxsconf02_2");
			((JObject) mk).SetVisible (true);
			mk.SetSprite5 ("vartouch_task_swap");
			mk.SetScale (new Vector3 (5f, 8f, 0f));
			joinButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (ShowJoinInfo));
		}
		sz.joinButton.SetEnabled (sz.readOnly ? false : true);

		var mn = (JDynamicText) ((JObject) sz.soulAddButton).FindChild ("Cost");
		var oJ = ((JObject) sz.soulAddButton).FindChild ("vartouch");
		if (PlayerProgress.mbt ().__n168ecebe5a48f35a3e7490a6 ("usemerge") || sz.readOnly)
		{
			((JObject) mn).SetPosition (new Vector4 (12f, 0f, 124f, -6f));
			((JObject) mn).SetSize (new Vector4 (26f, 0f, 112f, 50f));
			mn.SetStringCode ("ch_2_mxsconf02_3");
			oJ.SetVisible (true);
			sz.soulAddButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (sz.RequestSoulAdd));
		}
		else
		{
			((JObject) mn).SetPosition (new Vector4 (12f, 0f, 124f, -6f));
			((JObject) mn).SetSize (new Vector4 (26f, 0f, 112f, 50f));
			mn.SetStringCode ("ch_2_mxsconf02_3");
			oJ.SetVisible (true);
			sz.soulAddButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (sz.ShowSoulAddInfo));
		}
		sz.soulAddButton.SetEnabled (sz.readOnly ? false : true);

		var oK = (JDynamicText) ((JObject) sz.tradeButton).FindChild ("Cost");
		var oL = ((JObject) sz.tradeButton).FindChild ("vartouch");
		if (PlayerProgress.mbt ().__n168ecebe5a48f35a3e7490a6 ("userelease") || sz.readOnly) {
			((JObject) oK).SetPosition (new Vector4 (15f, 0f, 124f, -6f));
			((JObject) oK).SetSize (new Vector4 (29f, 0f, 112f, 50f));
			oK.SetStringCode ("ch_2_mxsconf02_4");
			oL.SetVisible (true);
			sz.tradeButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (sz.RequestTrade));
		} else {
			((JObject) oK).SetPosition (new Vector4 (15f, 0f, 124f, -6f));
			((JObject) oK).SetSize (new Vector4 (29f, 0f, 112f, 50f));
			oK.SetStringCode ("ch_2_mxsconf02_4");
			oL.SetVisible (true);
			sz.tradeButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (sz.ShowTradeInfo));
		}
		sz.tradeButton.SetEnabled (sz.readOnly ? false : true);

		// The detail button opens the expanded view only when the usedanger flag is set or the
		// panel is read-only; otherwise it shows the locked message.
		var oM = (JDynamicText) ((JObject) sz.detailButton).FindChild ("Text");
		var oN = ((JObject) sz.detailButton).FindChild ("vartouch");
		if (PlayerProgress.mbt ().__n168ecebe5a48f35a3e7490a6 ("usedanger") || sz.readOnly) {
			((JObject) oM).SetPosition (new Vector4 (5f, 0f, 124f, -6f));
			((JObject) oM).SetSize (new Vector4 (19f, 0f, 112f, 50f));
			oM.SetStringCode ("ch_2_mxsconf02_7");
			oN.SetVisible (true);
			sz.detailButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (sz.OpenSoulDetail));
		} else {
			((JObject) oM).SetPosition (new Vector4 (4f, 0f, 124f, -6f));
			((JObject) oM).SetSize (new Vector4 (17f, 0f, 112f, 50f));
			oM.SetStringCode ("ch_2_mxsconf02_7");
			oN.SetVisible (true);
			sz.detailButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (sz.ShowLockedSlotInfo));
		}
		sz.detailButton.SetEnabled (sz.readOnly ? false : true);
	}

	public virtual void OpenPanel ()
	{
		OpenPanelFor (null);
	}

	/// <summary>
	/// The activity case pops the screen pushed by the Show methods, but only while the panel is
	/// visible. The whole tree's effects are cleared, ticks committed and children disposed before
	/// the exit. Sleep and activity play a 0.3-second out tween, and any other id, including the
	/// null from OpenPanel, hides the panel at once.
	/// </summary>
	public virtual void OpenPanelFor (string id)
	{
		if (id == "activity" && visible_)
			ScreenTracker.GetInstance ().PopScreen ();
		ClearEffectsTree ();
		CommitTicksRecursive ();
		DisposeTree ();
		if (id == "sleep")
			partyRoot.AddEffectWithRepeat ((TweenBase) new ColorPalette ("sleep_out"), 0.3f, true);
		else if (id == "activity")
			partyRoot.AddEffectWithRepeat ((TweenBase) new ColorPalette ("activity_out"), 0.3f, true);
		else
		{
			((JObject) this).SetVisible (false);
		}
	}

	/// <summary>
	/// Runs the same teardown as OpenPanelFor, then shows the panel.
	/// </summary>
	public virtual void OnAssetsLoaded (List<tk2dSpriteCollectionData> spriteCollections, List<tk2dSpriteAnimation> spriteAnimations)
	{
		ClearEffectsTree ();
		CommitTicksRecursive ();
		DisposeTree ();
		((JObject) this).SetVisible (true);
	}

	/// <summary>
	/// Does nothing until SetParty has supplied a party; otherwise it refreshes the summary stat
	/// and both slot rows.
	/// </summary>
	public virtual void RefreshSoulSummary ()
	{
		var sz = this;
		if (party == null)
			return;
		partyStat.__n341d5a280d9c5b4ee1ddfed4 (party);
		sz.RefreshPartySlots ();
	}

	/// <summary>
	/// Rebinds each expanded slot's tap and shows the active animation only on partySlot, then
	/// draws both rows in one loop. For each row the first uw slots are shown, with markers lit for
	/// j below the __n0b427acd4088d248408e38b3 count or for the trailing uk minus
	/// __n835870d4c625c7e60f9122c4 slots; slots past uw are hidden. A second pass fills the slots
	/// from the soul list and binds their taps.
	/// </summary>
	private void RefreshPartySlots ()
	{
		var u = party;
		for (int uj = 0; uj < expandedSouls.Length; ++uj)
		{
			((DFButton2) expandedSouls [uj]).__n1e41fa5a397c649fafed65ef (CreateSlotCallback (uj));
			if (uj != partySlot)
				((JObject) expandedSouls [uj]).FindChild ("Active_Animation").SetVisible (false);
			else
				((JObject) expandedSouls [uj]).FindChild ("Active_Animation").SetVisible (true);
		}
		DFMonsterSoul[][] a = new DFMonsterSoul[][]{ mainSouls, expandedSouls };
		var i = 0;
		var j = 0;
		List<StepTarget> uv = u.__nb78167cb0250ed250cfae441 ();

		var uw = u.__n4d0ee73ed74e8041e76e8998 ();
		int uk = GameConfig.rkb ().__n4a64a107f0cb32536e5bce6c ();
		for (i = 0; i < 2; ++i)
		{
			for (j = 0; j < uw; ++j)
			{
				// Trailing range example: with uw 5 and uk minus the count equal to 2, uw - j <= 2
				// holds for j 3 and 4. These are the same slots the empty-slot branch below binds
				// to ShowReleaseDialog.
				if (j < u.__n0b427acd4088d248408e38b3 ())
				{
					((JObject) a [i] [j]).FindChild ("monster_selected").SetVisible (true);
					((JObject) a [i] [j]).FindChild ("monster_party").SetVisible (true);
				} else if (uw - j <= uk - u.__n835870d4c625c7e60f9122c4 ())
				{
					((JObject) a [i] [j]).FindChild ("monster_selected").SetVisible (true);
					((JObject) a [i] [j]).FindChild ("monster_party").SetVisible (true);
				} else
				{
					((JObject) a [i] [j]).FindChild ("monster_selected").SetVisible (false);
					((JObject) a [i] [j]).FindChild ("monster_party").SetVisible (false);
				}
				((JObject) a [i] [j]).FindChild ("CommonCover").SetVisible (false);
				((JObject) a [i] [j]).SetVisible (true);
			}
			for (; j < a [i].Length; ++j)
				((JObject) a [i] [j]).SetVisible (false);
			j = 0;
			// Occupied slots open the soul through lobbyMaster: the main row through the button
			// handler, the expanded row through the second handler, so expanded slot taps still
			// reach CreateSlotCallback.
			for (; j < GameConfig.rkb ().__nab897fbdedfa502b2d839b6a (); ++j)
			{
				if (j < uv.Count) {
					a [i] [j].ShowMonster (uv [j]);
					((JObject) a [i] [j]).FindChild ("CommonCover").SetVisible (false);
					((JObject) a [i] [j]).FindChild ("monster_selected").SetVisible (true);
					((JObject) a [i] [j]).FindChild ("monster_party").SetVisible (true);
					if (i == 0) {
						BindPartySoulButton (uv [j], a [i] [j]);
					} else {
						BindPartySoul (uv [j], a [i] [j]);
					}
				} else
				{
					a [i] [j].ShowMonster ((StepTarget) null);
					// Empty slots in the trailing range open ShowReleaseDialog. Other empty
					// main-row slots show ShowEmptySlotInfo unless the usedanger flag is set, and
					// empty expanded slots lose their second handler.
					if (j >= uw - (uk - u.__n835870d4c625c7e60f9122c4 ()))
					{
						((JObject) a [i] [j]).__nddab094fcd1ca5f66239f6c3 ((ICallable) null);
						((DFButton2) a [i] [j]).__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (ShowReleaseDialog));
					}
					else if (i == 0)
					{
						if (PlayerProgress.mbt ().__n168ecebe5a48f35a3e7490a6 ("usedanger"))
							((DFButton2) a [i] [j]).__n1e41fa5a397c649fafed65ef ((ICallable) null);
						else
							((DFButton2) a [i] [j]).__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (ShowEmptySlotInfo));
					}
					else
						((JObject) a [i] [j]).__nddab094fcd1ca5f66239f6c3 ((ICallable) null);
				}
			}
		}
	}

	/// <summary>
	/// Sets the second handler, which resets the pressed state before passing the captured soul to
	/// lobbyMaster; each call captures its own soul and widget.
	/// </summary>
	private void BindPartySoul (StepTarget c, DFMonsterSoul d)
	{
		((JObject) d).__nddab094fcd1ca5f66239f6c3 ((ICallable) new CompilerGenerated.VoidCallback (() =>
			{
				((DFButton2) d).ResetPressedState ();
				lobbyMaster.__ne943419b8fb3d5804468fa99 (c);
			}));
	}

	/// <summary>
	/// Main-row variant that uses the click handler and passes the soul on without resetting the
	/// pressed state.
	/// </summary>
	private void BindPartySoulButton (StepTarget c, DFMonsterSoul d)
	{
		((DFButton2) d).__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (() => lobbyMaster.__ne943419b8fb3d5804468fa99 (c)));
	}

	/// <summary>
	/// Each tap is ignored outside select mode. Otherwise it flips this group's flag and shows the
	/// Toggle mark. For every pool soul in the group it then adds or removes that soul's index,
	/// with Contains preventing duplicates, updates the stats and highlights its pool item. The
	/// totals are recomputed once after the scan.
	/// </summary>
	private void BindToggleButton (DFButton2 soulButton, int index)
	{
		soulButton.__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (() =>
			{
				if (selectedIndices == null)
					return;
				List<StepTarget> u = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ();
				this.groupToggles [index] = !this.groupToggles [index];
				((JObject) soulButton).FindChild ("Toggle").SetVisible (this.groupToggles [index]);
				for (int i = 0; i < u.Count; ++i)
					if (u [i].__n2b4c342f5433ebe591a1da77 () == index)
					{
						if (this.groupToggles [index])
						{
							if (!this.selectedIndices.Contains (i)) {
								UpdateSoulStats (null, u [i]);
								this.selectedIndices.Add (i);
							}
						} else
						{
							if (this.selectedIndices.Contains (i))
							{
								this.selectedIndices.Remove (i);
								UpdateSoulStats (null, null);
							}
						}
						this.soulPool.UpdateItem (i, (ICallable) new CompilerGenerated.bul (j => j.SetHighlight (this.groupToggles [index])));
					}
				UpdateSelectionTotals ();
			}));
	}

	/// <summary>
	/// Returns early if the pool was never found. It clamps pageIndex, picks the page name by
	/// modulo, hands it to PlayerProgress and the page label, then rebuilds the pool with one item
	/// per soul through SetupSoulButton; with four names, pageIndex 5 picks entry 1. When a is true
	/// the scroll is reset. The count label shows the souls over the limit, with a prefix when the
	/// PlayerProgress flag is set.
	/// </summary>
	public virtual void RefreshPageView (bool a)
	{
		if (soulPool == null)
			return;
		if (pageIndex < 1)
			pageIndex = 1;

		string str = StringTable.ExtendedNames [pageIndex % StringTable.ExtendedNames.Length];
		PlayerProgress.mbt ().__n38b8bc5c86db41a80615b2f4 (str);
		pageText.SetStringCode ("misc_" + str);
		int i = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ().Count;
		soulPool.__neacf92248fb326c695e12781 (i, (ICallable) new CompilerGenerated.bwh (SetupSoulButton));
		if (a)
			soulPool.SetScrollPosition (0f);

		// Which of the two pool calls runs depends on whether the userelease tutorial is showing.
		if (DFUITutorial.GetInstance () != null && DFUITutorial.GetInstance ().GetTitle () == "userelease")
			soulPool.__n2943c8f670f74549e133ab0a ();
		else
			soulPool.__n23262ad17bb267f2cdb7101d ();
		if (PlayerProgress.mbt ().__n9ddee67f21f22b7d7795f6f6 ())
			countText.SetText ("Enlisted Souls." + i + "/" + PlayerProgress.mbt ().__n6f9c67eca1b461dd2b9d1d47 ());
		else
			countText.SetText (i + "/" + PlayerProgress.mbt ().__n6f9c67eca1b461dd2b9d1d47 ());
	}

	/// <summary>
	/// Runs only once until ResetView clears detailOpen. It slides the main view out to x -10 while
	/// the expanded view moves from x 10 to -0.2 over 0.3 seconds, leaves select mode, hides the
	/// select controls and registers ResetView and OnSpriteDataChanged with lobbyMaster. The
	/// ui_monster_stats screen pushed here is popped by ResetView.
	/// </summary>
	public virtual void OpenSoulDetail ()
	{
		var sz = this;
		if (detailOpen)
			return;
		detailOpen = true;
		UpdateSoulStats (null, null);
		partyMain.ClearEffects ();
		partyMain.AddEffect ((TweenBase) new ShakeTween (new Vector4 (-10f, 9.6f, 9.825f, 12.45f), 0.3f, false));
		soulExpanded.ClearEffects ();
		soulExpanded.SetPosition (new Vector4 (10f, 9.6f, 9.825f, 12.45f));
		soulExpanded.AddEffect ((TweenBase) new ShakeTween (new Vector4 (-0.2f, 9.6f, 9.825f, 12.45f), 0.3f));
		soulExpanded.SetVisible (true);
		sz.ExitSelectMode ();
		selectPanel.SetVisible (false);
		((JObject) selectButton).SetVisible (false);
		((JObject) infoButton).SetVisible (false);
		lobbyMaster.PushCallback ((ICallable) new CompilerGenerated.VoidCallback (ResetView), (ICallable) new CompilerGenerated.AssetsLoadedCallable (OnSpriteDataChanged));
		ScreenTracker.GetInstance ().PushScreen ("ui_monster_stats");
	}

	/// <summary>
	/// Clears both selections, unhighlighting the pool item and stopping the slot animation, then
	/// refreshes the pool, stats and buttons. detailOpen stays true here; ResetView is what clears
	/// it.
	/// </summary>
	public virtual void CloseSoulDetail ()
	{
		if (!detailOpen)
			return;
		string str = StringTable.ExtendedNames [pageIndex % StringTable.ExtendedNames.Length];
		pageText.SetStringCode ("misc_" + str);
		if (poolSlot != -1) {
			soulPool.UpdateItem (poolSlot, (ICallable) new CompilerGenerated.bul (HighlightSoul));
			poolSlot = -1;
		}
		if (partySlot != -1) {
			((JObject) expandedSouls [partySlot]).FindChild ("Active_Animation").SetVisible (false);
			partySlot = -1;
		}
		RefreshPageView (false);
		UpdateSoulStats (null, null);
		UpdateButtons ();
	}

	/// <summary>
	/// Advances pageIndex with wraparound. A wrap to 0 is raised to 1 by RefreshPageView, so entry
	/// 0 is replaced by entry 1 in the final label. In select mode the selection is emptied and
	/// every item unhighlighted, and both single selections are dropped as well.
	/// </summary>
	public virtual void NextPage ()
	{
		var cb = this;
		pageIndex = (pageIndex + 1) % StringTable.ExtendedNames.Length;

		string str = StringTable.ExtendedNames [pageIndex % StringTable.ExtendedNames.Length];
		pageText.SetStringCode ("misc_" + str);
		if (selectMode) {
			selectedIndices.Clear ();
			soulPool.ForEachItem ((ICallable) new CompilerGenerated.bul (MarkSoul));
			cb.UpdateSelectionTotals ();
		}
		if (partySlot != -1) {
			((JObject) expandedSouls [partySlot]).FindChild ("Active_Animation").SetVisible (false);
			partySlot = -1;
		}
		if (poolSlot != -1) {
			soulPool.UpdateItem (poolSlot, (ICallable) new CompilerGenerated.bul (UnmarkSoul));
			poolSlot = -1;
			UpdateButtons ();
			UpdateSoulStats (null, null);
		}
		RefreshPageView (false);
	}

	/// <summary>
	/// A party slot alone opens the remove dialog, then clears the selection. For the empty slot
	/// after the last soul, where partySlot equals the count, the pool soul is added when the
	/// party's __nd841846d6188b78e06fc16db check accepts it; otherwise DFActivateFail is shown and
	/// the selection cleared. Any other pair removes the slot's soul first, then ApplySwap adds the
	/// pool soul.
	/// </summary>
	public virtual void SwapSelectedSoul ()
	{
		var so = this;
		var uc = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ();
		var ud = party.__nb78167cb0250ed250cfae441 ();

		if (partySlot != -1 && poolSlot == -1) {
			so.ShowRemoveDialog ((ICallable) new CompilerGenerated.VoidCallback (ClearSelection));
			return;
		}
		if (partySlot == ud.Count) {
			if (party.__nd841846d6188b78e06fc16db (uc [poolSlot]))
				so.ApplySwap ();
			else {
				DFOverlay.GetInstance ().ShowMessage ("DFActivateFail", new string[0], null);
				ClearSelection ();
			}
		}
		else
			so.ShowRemoveDialog ((ICallable) new CompilerGenerated.VoidCallback (ApplySwap));
	}

	/// <summary>
	/// A pool selection takes precedence over the party slot; with neither selected, nothing
	/// happens.
	/// </summary>
	public virtual void ShowSoulInfo ()
	{
		var uc = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ();
		StepTarget ua = null;
		var ue = party.__nb78167cb0250ed250cfae441 ();
		if (partySlot != -1 && ue != null) {
			if (partySlot < ue.Count) {
				ua = ue [partySlot];
			}
		}
		if (poolSlot != -1)
			lobbyMaster.__ne943419b8fb3d5804468fa99 (uc [poolSlot]);
		else if (ua != null)
			lobbyMaster.__ne943419b8fb3d5804468fa99 (ua);
	}

	/// <summary>
	/// During the userelease tutorial the swap is applied locally with no request and recorded in
	/// pendingParty and pendingSoul for ClearPending. Otherwise a request is sent. On success the
	/// response is applied and the soul added when the party accepts it; on failure the message is
	/// shown and the selection reset.
	/// </summary>
	private void ApplySwap ()
	{
		var manager = PlayerProgress.mbt ();
		var uc = manager.__nc6ec5f2115913eda9ab851d9 ();
		if (DFUITutorial.GetInstance () != null && DFUITutorial.GetInstance ().GetTitle () == "userelease")
		{
			this.pendingParty = this.party;
			this.pendingSoul = uc [poolSlot];
			if (this.party.__n080b7f877def42fe90731289 (uc [poolSlot]))
				manager.__n7853e8856e95cdad7cea9b99 (uc [poolSlot]);
			ClearSelection ();
		}
		else
		{
			DFOverlay.GetInstance ().ShowLoading ();
			DFNetwork.GetInstance ().__n5df7504bc193ee4c3deadede (party.__ndbc1b4c900ffe48d575b5da5 (),
				uc [poolSlot].__n9652595f37edd08c51dfa265 (), DFNetwork.EXCEPTION_YESNO_RESET, (ICallable) new CompilerGenerated.ErrorCallback ((response, status, headers) => {
					DFOverlay.GetInstance ().HideLoading ();
					if (Boo.Lang.Runtime.RuntimeServices.ToBool (response) || status != 200)
					{
						DFOverlay.GetInstance ().ShowMessage (DFNetwork.GetInstance ().ResolveMessage (response, headers), new string[0], null);
						ResetSelection ();
						UpdateButtons ();
					}
					else
					{
						PlayerProgress.mbt ().__na5b4ea356459799e7a686f0e (headers);
						// The callback reads poolSlot when the response arrives, so the selection
						// must stay unchanged while loading is shown.
						if (party.__n080b7f877def42fe90731289 (uc [poolSlot]))
							manager.__n7853e8856e95cdad7cea9b99 (uc [poolSlot]);
						ClearSelection ();
					}
				}));
		}
	}

	/// <summary>
	/// The popup offers three actions. The first sends a remove with send true and the chosen cost
	/// flag. The second removes without sending, after a DFTrainAlert2 confirm when the soul's
	/// value is 4 or more. The third just closes the popup. partySlot is read when an action is
	/// tapped, not when the dialog opens.
	/// </summary>
	private void ShowRemoveDialog (ICallable callback)
	{
		var ud2 = party.__nb78167cb0250ed250cfae441 ();
		DFOverlay.GetInstance ().ShowSoulPopup (ud2 [partySlot], (ICallable) new CompilerGenerated.buk (withCost =>
			{
				DFOverlay.GetInstance ().CloseSoulPopup ();
				SendRemoveRequest (true, withCost, callback);
			}), (ICallable) new CompilerGenerated.VoidCallback (() =>
			{
				DFOverlay.GetInstance ().CloseSoulPopup ();
				if (ud2 [partySlot].__n2b4c342f5433ebe591a1da77 () >= 4)
				{
					DFOverlay.GetInstance ().ShowConfirmPopup ("DFTrainAlert2", new string[] { ud2 [partySlot].__n8f11b05da785e43e713d0377 () },
						(ICallable) new CompilerGenerated.VoidCallback (() => {
							DFOverlay.GetInstance ().CloseConfirmPopup ();
							SendRemoveRequest (false, false, callback); }), (ICallable) null);
				}
				else
					SendRemoveRequest (false, false, callback);
			}), (ICallable) new CompilerGenerated.VoidCallback (ShowInfoOverlay));
	}

	/// <summary>
	/// With cost, the balance is checked against the config price for the soul's value, and nothing
	/// is sent when it falls short. The error key follows the flags: DFNetworkError without send,
	/// and the PotionCost or PotionNoCost key with it.
	/// </summary>
	private void SendRemoveRequest (bool send, bool cost, ICallable callback)
	{
		var ud = party.__nb78167cb0250ed250cfae441 ();

		if (cost)
		{
			var mde = GameConfig.rkb ().__n92de4f26e58b78f2326b1093 (ud [partySlot].__n2b4c342f5433ebe591a1da77 ());
			if (PlayerProgress.mbt ().__n2f0fd1e89b8de1d57292742e () < mde)
			{
				DFOverlay.GetInstance ().ShowNotEnoughMaterial ();
				return;
			}
		}
		var err = "DFNetworkError";
		if (send) {
			if (cost)
				err = "DFNetworkErrorPotionCost";
			else
				err = "DFNetworkErrorPotionNoCost";
		}
		DFOverlay.GetInstance ().ShowLoading ();
		DFNetwork.GetInstance ().RequestTaggedCoroutine (party.__ndbc1b4c900ffe48d575b5da5 (), ud [partySlot].__n9652595f37edd08c51dfa265 (), err, DFNetwork.EXCEPTION_YESNO_RESET, (ICallable) new CompilerGenerated.ErrorCallback ((response, status, headers) => {
			DFOverlay.GetInstance ().HideLoading ();
			if (Boo.Lang.Runtime.RuntimeServices.ToBool (response) || status != 200) {
				DFOverlay.GetInstance ().ShowMessage (DFNetwork.GetInstance ().ResolveMessage (response, headers), new string[0], null);
			} else {
				// The removed soul is read before RemoveAt, and the callback runs only after the
				// removal, so ApplySwap or ClearSelection see the shortened list.
				StepTarget soul = ud [partySlot];
				PlayerProgress.mbt ().__na5b4ea356459799e7a686f0e (headers);
				lobbyMaster.RefreshLobby ();

				ud.RemoveAt (partySlot);

				if (send)
					PlayerProgress.mbt ().__n3258a6de702f3dbe157c162c (soul);

				callback.Call (new object[0]);
			}
		}));
	}

	/// <summary>
	/// Expects partySlot to be set, since it indexes expandedSouls before the reset. Clears both
	/// selections, then refreshes the pool, summary, slots, buttons and stats.
	/// </summary>
	public virtual void ClearSelection ()
	{
		var sz = this;
		((JObject) expandedSouls [partySlot]).FindChild ("Active_Animation").SetVisible (false);
		partySlot = -1;
		if (poolSlot != -1) {
			soulPool.UpdateItem (poolSlot, (ICallable) new CompilerGenerated.bul (DimSoul));
		}
		poolSlot = -1;
		RefreshPageView (false);
		RefreshSoulSummary ();
		sz.RefreshPartySlots ();
		UpdateButtons ();
		UpdateSoulStats (null, null);
	}

	/// <summary>
	/// Builds the tap handler for one expanded slot, capturing its index. Taps are ignored on slots
	/// that show the party marker and while in select mode, and tapping the selected slot again
	/// deselects it. A new pick past the end is clamped to the soul count: with two souls, tapping
	/// slot 4 selects slot 2, while the stats use ud[4] only if it exists, which here gives null.
	/// </summary>
	public virtual ICallable CreateSlotCallback (int a)
	{
		int utd = a;
		JObject soul = this.expandedSouls [utd];

		return new CompilerGenerated.VoidCallback (() =>
			{
				if (soul.FindChild ("monster_party").visible_)
				{
					return;
				}
				if (selectMode)
					return;
				if (this.partySlot != -1)
				{
					((JObject) this.expandedSouls [this.partySlot]).FindChild ("Active_Animation").SetVisible (false);
					if (this.partySlot == utd)
					{
						this.partySlot = -1;
						UpdateSoulStats (null, (this.poolSlot == -1) ? null : PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 () [this.poolSlot]);
						UpdateButtons ();
						return;
					}
				}
				this.partySlot = utd;
				List<StepTarget> ud = party.__nb78167cb0250ed250cfae441 ();
				if (ud.Count < partySlot)
					partySlot = ud.Count;
				((JObject) this.expandedSouls [this.partySlot]).FindChild ("Active_Animation").SetVisible (true);
				if (this.poolSlot == -1)
					UpdateSoulStats ((ud.Count <= utd) ? null : ud [utd], null);
				else
					UpdateSoulStats ((ud.Count <= utd) ? null : ud [utd], PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 () [this.poolSlot]);
				UpdateButtons ();
			});
	}

	/// <summary>
	/// Called by the pool for each item. The item is highlighted when it is poolSlot outside select
	/// mode, or listed in selectedIndices inside it. A tap either toggles the item's membership in
	/// selectedIndices or moves poolSlot to it, and tapping the current item again clears poolSlot.
	/// The second handler opens the soul. Returns null.
	/// </summary>
	public virtual ICallable SetupSoulButton (int index, DFMonsterSoul soul)
	{
		var u = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ();
		soul.ShowMonster (u [index]);

		if (!selectMode && index == poolSlot || (selectMode && selectedIndices != null && selectedIndices.Contains (index)))
			soul.SetHighlight (true);
		else
			soul.SetHighlight (false);
		((DFButton2) soul).ResetPressedState ();
		((DFButton2) soul).__n1e41fa5a397c649fafed65ef ((ICallable) new CompilerGenerated.VoidCallback (() =>
			{
				if (selectMode)
				{
					if (selectedIndices.Contains (index))
					{
						this.selectedIndices.Remove (index);
						UpdateSoulStats (null, null);
						soul.SetHighlight (false);
					} else
					{
						UpdateSoulStats (null, u [index]);
						soul.SetHighlight (true);
						selectedIndices.Add (index);
					}
					UpdateSelectionTotals ();
				} else
				{
					List<StepTarget> ud = party.__nb78167cb0250ed250cfae441 ();
					if (poolSlot != -1)
					{
						soulPool.UpdateItem (poolSlot, (ICallable) new CompilerGenerated.bul (FlashSoul));
						if (poolSlot == index) {
							poolSlot = -1;
							UpdateSoulStats ((partySlot == -1 || (ud.Count <= partySlot)) ? null : ud [partySlot], null);
							UpdateButtons ();
							return;
						}
					}
					poolSlot = index;
					soul.SetHighlight (true);
					if (partySlot == -1)
						UpdateSoulStats (null, u [index]);
					else
						UpdateSoulStats ((ud.Count <= partySlot) ? null : ud [partySlot], u [index]);
					UpdateButtons ();
				}
			}));
		var sz = this;
		sz.BindPartySoul (u [index], soul);
		return null;
	}

	/// <summary>
	/// soul is the party-side pick and soul2 the pool-side pick, and the base always comes from
	/// party. With one soul, that soul's own values are shown. With both, the meter gets soul2
	/// minus soul for each stat, so attack 10 against 14 shows +4. With neither, only the base is
	/// shown.
	/// </summary>
	public virtual void UpdateSoulStats (StepTarget soul, StepTarget soul2)
	{
		Dictionary<string, object> baseStat = new Dictionary<string, object> ();
		baseStat ["atack"] = this.party.__n7bbf3d30ce40a6175e078d7e ();
		baseStat ["defense"] = this.party.__necb43e37e6d9a1fe4ea61cb8 ();
		baseStat ["speed"] = this.party.__nf0d945d170deefb36bf8b325 ();
		baseStat ["health"] = this.party.__n681952bf0a0f7ca811b5e07c ();
		for (int b = 0; b < GameConfig.OutKeys.Length; b++)
			baseStat [GameConfig.OutKeys [b]] = this.party.__naebd54197f941f2940dc67e5 (GameConfig.OutKeys [b]);

		Dictionary<string, float> stat = new Dictionary<string, float> ();
		if (soul2 == null) {
			if (soul != null) {
				stat ["atack"] = (float) soul.__ne52d9c508c502347344d8c07 ();
				stat ["defense"] = (float) soul.__nbeead77994cf573341ec17b5 ();
				stat ["speed"] = (float) soul.__n68aa2e2ee5dff96e3355e6c7 ();
				stat ["health"] = soul.__n7cb7c4547cf2653590d7a9ac ();

				for (int b = 0; b < GameConfig.OutKeys.Length; b++)
					stat [GameConfig.OutKeys [b]] = (float) soul.__nca358758f6d27e6cf4527293 (GameConfig.OutKeys [b], soul.__n4d7b3ef7300acf70c892d832 ());

				expandedStat.__n341d5a280d9c5b4ee1ddfed4 (baseStat, stat, (StepWeights) null, (StepWeights) null, true, true);
			} else
				expandedStat.__n341d5a280d9c5b4ee1ddfed4 (baseStat, true);
		} else if (soul == null) {
			stat ["atack"] = (float) soul2.__ne52d9c508c502347344d8c07 ();
			stat ["defense"] = (float) soul2.__nbeead77994cf573341ec17b5 ();
			stat ["speed"] = (float) soul2.__n68aa2e2ee5dff96e3355e6c7 ();
			stat ["health"] = soul2.__n7cb7c4547cf2653590d7a9ac ();

			for (int b = 0; b < GameConfig.OutKeys.Length; b++)
				stat [GameConfig.OutKeys [b]] = (float) soul2.__nca358758f6d27e6cf4527293 (GameConfig.OutKeys [b], soul2.__n4d7b3ef7300acf70c892d832 ());

			expandedStat.__n341d5a280d9c5b4ee1ddfed4 (baseStat, stat, (StepWeights) null, (StepWeights) null, true, true);
		} else {
			stat ["atack"] = (float) (soul2.__ne52d9c508c502347344d8c07 () - soul.__ne52d9c508c502347344d8c07 ());
			stat ["defense"] = (float) (soul2.__nbeead77994cf573341ec17b5 () - soul.__nbeead77994cf573341ec17b5 ());
			stat ["speed"] = (float) (soul2.__n68aa2e2ee5dff96e3355e6c7 () - soul.__n68aa2e2ee5dff96e3355e6c7 ());
			stat ["health"] = soul2.__n7cb7c4547cf2653590d7a9ac () - soul.__n7cb7c4547cf2653590d7a9ac ();
			for (int b = 0; b < GameConfig.OutKeys.Length; b++)
				stat [GameConfig.OutKeys [b]] = (float) (soul2.__nca358758f6d27e6cf4527293 (GameConfig.OutKeys [b], soul2.__n4d7b3ef7300acf70c892d832 ()) - soul.__nca358758f6d27e6cf4527293 (GameConfig.OutKeys [b], soul.__n4d7b3ef7300acf70c892d832 ()));

			expandedStat.__n341d5a280d9c5b4ee1ddfed4 (baseStat, stat, true);
		}
	}

	/// <summary>
	/// The swap label reads ui_swap only when a party slot holding a soul is selected alone. With
	/// both selections the button is enabled under ui_cancel; otherwise it is disabled. The info
	/// button needs a pool selection or a party slot that holds a soul.
	/// </summary>
	public virtual void UpdateButtons ()
	{
		var gf = party.__nb78167cb0250ed250cfae441 ();
		(((JObject) swapButton).FindChild ("Text") as JDynamicText).SetStringCode ("ui_cancel");

		if (partySlot != -1 && poolSlot == -1) {
			if (partySlot < gf.Count) {
				(((JObject) swapButton).FindChild ("Text") as JDynamicText).SetStringCode ("ui_swap");
				swapButton.SetEnabled (true);
			}
			else
				swapButton.SetEnabled (false);
		} else if (partySlot != -1 && poolSlot != -1)
			swapButton.SetEnabled (true);
		else
			swapButton.SetEnabled (false);

		bool nv = false;
		List<StepTarget> uv = party.__nb78167cb0250ed250cfae441 ();
		if (partySlot != -1)
			if (partySlot < uv.Count)
				nv = true;
		if (poolSlot != -1 || nv) {
			infoButton.SetEnabled (true);
		} else {
			infoButton.SetEnabled (false);
		}
	}

	/// <summary>
	/// Clears both selections and their visuals without refreshing anything; used after a failed
	/// swap request.
	/// </summary>
	public virtual void ResetSelection ()
	{
		if (partySlot != -1) {
			((JObject) expandedSouls [partySlot]).FindChild ("Active_Animation").SetVisible (false);
			partySlot = -1;
		}
		if (poolSlot != -1)
		{
			soulPool.UpdateItem (poolSlot, (ICallable) new CompilerGenerated.bul (ClearSoulFlash));
			poolSlot = -1;
		}
	}

	/// <summary>
	/// Shows the release price from config. Confirming closes the popup, then either reports a
	/// short balance or sends the request that OnSoulAction handles.
	/// </summary>
	public virtual void ShowReleaseDialog ()
	{
		int cost = GameConfig.rkb ().__ndbe99992560260fee220d8e5 ();
		DFOverlay.GetInstance ().ShowConfirmPopup ("DFReleaseGolem", new string[]{ cost.ToString () },
			(ICallable) new CompilerGenerated.VoidCallback (() =>
				{
					DFOverlay.GetInstance ().CloseConfirmPopup ();
					if (PlayerProgress.mbt ().__n2f0fd1e89b8de1d57292742e () < cost)
					{
						DFOverlay.GetInstance ().ShowNotEnoughMaterial ();
						return;
					}
					DFOverlay.GetInstance ().ShowLoading ();
					DFNetwork.GetInstance ().RequestOwnerCoroutine (party.__ndbc1b4c900ffe48d575b5da5 (), DFNetwork.EXCEPTION_YESNO_RESET, (ICallable) new CompilerGenerated.ErrorCallback (OnSoulAction));
				}), (ICallable) null);
	}

	/// <summary>
	/// Starts a fresh empty selection, drops both single selections and their highlights, and hides
	/// the stat meter.
	/// </summary>
	public virtual void EnterSelectMode ()
	{
		var sz = this;
		((JObject) infoButton).SetVisible (false);
		((JObject) selectButton).SetVisible (false);
		selectPanel.SetVisible (true);
		releasableGroup.SetVisible (true);
		((JObject) expandedStat).SetVisible (false);
		selectMode = true;
		selectedIndices = new List<int> ();
		partySlot = -1;
		poolSlot = -1;
		for (int j = 0; j < expandedSouls.Length; ++j)
		{
			((JObject) expandedSouls [j]).FindChild ("Active_Animation").SetVisible (false);
		}
		soulPool.ForEachItem ((ICallable) new CompilerGenerated.bul (ResetSoulDim));
		swapButton.SetEnabled (false);
		UpdateSoulStats (null, null);
		sz.UpdateSelectionTotals ();
	}

	/// <summary>
	/// Restores the normal controls, clears every group flag and Toggle mark, and sets
	/// selectedIndices to null so the toggles stop acting.
	/// </summary>
	private void ExitSelectMode ()
	{
		var sz = this;
		((JObject) infoButton).SetVisible (true);
		((JObject) selectButton).SetVisible (true);
		selectPanel.SetVisible (false);
		releasableGroup.SetVisible (false);
		((JObject) expandedStat).SetVisible (true);
		soulPool.ForEachItem ((ICallable) new CompilerGenerated.bul (ResetSoulMark));
		selectMode = false;
		selectedIndices = null;
		for (int j = 0; j < groupToggles.Length; ++j)
		{
			groupToggles [j] = false;
			DFButton2 s = (DFButton2) releasableGroup.FindChild ("Baby_" + j);
			((JObject) s).FindChild ("Toggle").SetVisible (false);
		}
		UpdateSoulStats (null, null);
		sz.UpdateSelectionTotals ();
	}

	/// <summary>
	/// Shows the number of selected souls and the sum of their __ndbc1b4c900ffe48d575b5da5 values:
	/// two souls worth 3 and 5 give 2 and 8.
	/// </summary>
	private void UpdateSelectionTotals ()
	{
		if (selectedIndices == null) {
			selectedCountText.SetText ("0");
			selectedValueText.SetText ("0");
		} else {
			selectedCountText.SetText ((selectedIndices.Count).ToString ());
			int i = 0;
			List<StepTarget> ud = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ();
			for (int j = 0; j < selectedIndices.Count; ++j) {
				i += ud [selectedIndices [j]].__ndbc1b4c900ffe48d575b5da5 ();
			}
			selectedValueText.SetText ((i).ToString ());
		}
	}

	/// <summary>
	/// An empty selection shows DFFuseAlert. Otherwise the confirm popup shows the count and the
	/// total. If any selected soul's value is 4 or more, a second DFTrainAlert2 confirm is required
	/// before CloseOverlayAndReset sends the request.
	/// </summary>
	private void ConfirmSell ()
	{
		var sz = this;
		if (selectedIndices == null || selectedIndices.Count == 0) {
			DFOverlay.GetInstance ().ShowMessage ("DFFuseAlert", new string[0], null);
			return;
		}
		var ue = false;
		int id = 0;
		List<StepTarget> ud = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ();
		for (int j = 0; j < selectedIndices.Count; ++j) {
			id += ud [selectedIndices [j]].__ndbc1b4c900ffe48d575b5da5 ();
			if (ud [selectedIndices [j]].__n2b4c342f5433ebe591a1da77 () >= 4)
			{
				ue = true;
			}
		}

		DFOverlay.GetInstance ().ShowConfirmPopup ("DFTrainAlert", new string[] { selectedIndices.Count.ToString (), id.ToString () }, (ICallable) new CompilerGenerated.VoidCallback (() => {
			DFOverlay.GetInstance ().CloseConfirmPopup ();
			if (ue)
				DFOverlay.GetInstance ().ShowConfirmPopup ("DFTrainAlert2", new string[0], (ICallable) new CompilerGenerated.VoidCallback (sz.CloseOverlayAndReset), (ICallable) null);
			else {
				sz.SendBatchRequest ();
			}
		}), (ICallable) null);
	}

	/// <summary>
	/// Copies the selected souls before sending, since selectedIndices is cleared on success.
	/// Returned itemIDs are matched against that copy, and each matched soul is removed from it, so
	/// a repeated id matches only one soul. Errors while reading or coercing itemIDs are logged,
	/// and the rest of the handler continues.
	/// </summary>
	private void SendBatchRequest ()
	{
		DFOverlay.GetInstance ().ShowLoading ();
		var ur = PlayerProgress.mbt ().__nc6ec5f2115913eda9ab851d9 ();
		int[] _id = new int[selectedIndices.Count];
		var uu = new List<StepTarget> ();
		for (int j = 0; j < selectedIndices.Count; ++j) {
			_id [j] = ur [selectedIndices [j]].__n9652595f37edd08c51dfa265 ();
			uu.Add (ur [selectedIndices [j]]);
		}

		DFNetwork.GetInstance ().RequestItemIdsCoroutine (_id, DFNetwork.EXCEPTION_YESNO_RESET, (ICallable) new CompilerGenerated.ErrorCallback ((response, status, headers) =>
			{
				DFOverlay.GetInstance ().HideLoading ();
				if (Boo.Lang.Runtime.RuntimeServices.ToBool (response) || status != 200)
				{
					DFOverlay.GetInstance ().ShowMessage (DFNetwork.GetInstance ().ResolveMessage (response, headers), new string[0], null);
					return;
				}
				PlayerProgress.mbt ().__nb9540e7f07b10cab6fdfd23c ("ui_swap");
				PlayerProgress.mbt ().__na5b4ea356459799e7a686f0e (headers);
				lobbyMaster.RefreshLobby ();
				ScreenTracker.GetInstance ().SendEvent ("ui_feed_monster", "train_items", string.Empty, 1L);
				try {
					object raw = headers ["itemIDs"];
					if (!(raw is int[]))
						raw = Boo.Lang.Runtime.RuntimeServices.Coerce (raw, typeof (int[]));
					var items = (int[]) raw;
					for (int j = 0; j < items.Length; j++)
					{
						for (int ul = 0; ul < uu.Count; ul++)
							if (items [j] == uu [ul].__n9652595f37edd08c51dfa265 ())
							{
								PlayerProgress.mbt ().__n7853e8856e95cdad7cea9b99 (uu [ul]);
								uu.RemoveAt (ul);
								break;
							}
					}
				} catch (Exception e)
				{
					Debug.LogWarning (e);
				}

				Dictionary<string, object> ui = new Dictionary<string, object> ();
				// playerLevel is read outside the try, so the response must contain it.
				ui ["level"] = DefaultOptions.cle (headers ["playerLevel"]);

				this.selectedIndices.Clear ();
				UpdateSelectionTotals ();
				RefreshPageView (true);
				DFOverlay.GetInstance ().__nf8282433b55bcf876be0d770 (ui, "ActiveMonsterTrain", (ICallable) null);
			}));
	}

	/// <summary>
	/// Undoes the local tutorial swap from ApplySwap: it passes the soul to
	/// __n3258a6de702f3dbe157c162c and removes it from the recorded party's list. Both fields are
	/// cleared even when nothing was recorded.
	/// </summary>
	public virtual void ClearPending ()
	{
		if (this.pendingParty != null && this.pendingSoul != null)
		{
			PlayerProgress.mbt ().__n3258a6de702f3dbe157c162c (this.pendingSoul);
			var u = pendingParty.__nb78167cb0250ed250cfae441 ();
			if (u.Contains (this.pendingSoul))
				u.Remove (this.pendingSoul);
		}
		this.pendingParty = null;
		this.pendingSoul = null;
	}

	internal void RequestPartyUpdate ()
	{
		lobbyMaster.ApplyConfig (party, readOnly);
	}

	internal void RequestPartyRemove ()
	{
		lobbyMaster.RemoveHero (party);
	}

	/// <summary>
	/// Blocked with DFPartyLevelMax only when the level value is at the config limit and the config
	/// flag is off.
	/// </summary>
	internal void RequestPartyJoin ()
	{
		if (party.__n4d7b3ef7300acf70c892d832 () >= GameConfig.rkb ().__n4bf5122f344554c53bde2ebb () && !GameConfig.rkb ().__n17564af7f02d007fde572f14 ())
		{
			DFOverlay.GetInstance ().ShowMessage ("DFPartyLevelMax", new string[0], null);
			return;
		}
		lobbyMaster.BeginConnect ("useaswap", party);
	}

	internal void ShowJoinInfo ()
	{
		DFOverlay.GetInstance ().ShowResourceMessage ("useaswap");
	}

	/// <summary>
	/// Both checks show the same DFPartyLevelMax message; otherwise the merge flow starts.
	/// </summary>
	internal void RequestSoulAdd ()
	{
		if (party.__n4d7b3ef7300acf70c892d832 () >= GameConfig.rkb ().__n4bf5122f344554c53bde2ebb ())
			DFOverlay.GetInstance ().ShowMessage ("DFPartyLevelMax", new string[0], null);
		else if (party.__ne52d9c508c502347344d8c07 () == null)
			DFOverlay.GetInstance ().ShowMessage ("DFPartyLevelMax", new string[0], null);
		else
			lobbyMaster.BeginConnect ("usemerge", party);
	}

	internal void ShowSoulAddInfo ()
	{
		DFOverlay.GetInstance ().ShowResourceMessage ("usemerge");
	}

	/// <summary>
	/// Blocked only when both values have reached their config limits.
	/// </summary>
	internal void RequestTrade ()
	{
		if (party.__n1bcee686893caf3ffcff659a () >= GameConfig.rkb ().__n01ba4719c80b6fe911b091a7 () && party.__n83891d7fe85c33e52c8b4e58 () >= GameConfig.rkb ().__nffe679bb831c95b67dc17819 ())
		{
			DFOverlay.GetInstance ().ShowMessage ("DFTradeLimit", new string[0], null);
			return;
		}
		lobbyMaster.BeginConnect ("userelease", party);
	}

	internal void ShowTradeInfo ()
	{
		DFOverlay.GetInstance ().ShowResourceMessage ("userelease");
	}

	internal void ShowLockedSlotInfo ()
	{
		DFOverlay.GetInstance ().ShowResourceMessage ("usedanger");
	}

	internal void ShowEmptySlotInfo ()
	{
		DFOverlay.GetInstance ().ShowResourceMessage ("usedanger");
	}

	/// <summary>
	/// Callback registered by OpenSoulDetail: leaves select mode, clears the selection, slides both
	/// views back and pops the ui_monster_stats screen.
	/// </summary>
	internal void ResetView ()
	{
		var sz = this;
		if (selectMode)
			sz.ExitSelectMode ();
		this.detailOpen = false;
		ResetSelection ();
		UpdateButtons ();
		partyMain.ClearEffects ();
		partyMain.AddEffect ((TweenBase) new ShakeTween (new Vector4 (-0.2f, 9.6f, 9.825f, 12.45f), 0.3f));
		soulExpanded.ClearEffects ();
		soulExpanded.AddEffect ((TweenBase) new ShakeTween (new Vector4 (10f, 9.6f, 9.825f, 12.45f), 0.3f, true));
		partyMain.SetVisible (true);
		ScreenTracker.GetInstance ().PopScreen ();
	}

	internal void OnSpriteDataChanged (List<tk2dSpriteCollectionData> spriteCollections, List<tk2dSpriteAnimation> spriteAnimations)
	{
		soulExpanded.SetVisible (false);
	}

	/// <summary>
	/// This and the other single-soul helpers below all clear the highlight; they are passed to
	/// pool item updates.
	/// </summary>
	internal void HighlightSoul (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	internal void MarkSoul (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	internal void UnmarkSoul (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	internal void ShowInfoOverlay ()
	{
		DFOverlay.GetInstance ().CloseSoulPopup ();
	}

	internal void DimSoul (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	internal void FlashSoul (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	internal void ClearSoulFlash (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	/// <summary>
	/// Failure means a non-null response or a status other than 200. On success the response is
	/// applied and the lobby refreshed; when count is present, the party value is set from it, the
	/// slots redrawn and the detail closed. Loading is hidden on both paths.
	/// </summary>
	internal void OnSoulAction (object response, int status, Dictionary<string, object> headers)
	{
		var sz = this;
		if (response != null || status != 200)
		{
			DFOverlay.GetInstance ().HideLoading ();
			DFOverlay.GetInstance ().ShowMessage (DFNetwork.GetInstance ().ResolveMessage (response, headers), new string[0], null);
		}
		else
		{
			PlayerProgress.mbt ().__necb43e37e6d9a1fe4ea61cb8 ("DFReleaseGolemDeclined");
			PlayerProgress.mbt ().__na5b4ea356459799e7a686f0e (headers);
			lobbyMaster.RefreshLobby ();
			if (headers.ContainsKey ("count"))
			{
				int k = DefaultOptions.cle (headers ["count"]);
				party.__n356b8eaab7a7e25e347266a8 (k);
				sz.RefreshPartySlots ();
				CloseSoulDetail ();
			}
			DFOverlay.GetInstance ().HideLoading ();
		}
	}

	internal void ResetSoulDim (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	internal void ResetSoulMark (DFMonsterSoul soul)
	{
		soul.SetHighlight (false);
	}

	/// <summary>
	/// Confirm action of the second ConfirmSell popup: closes that popup, then sends the batch
	/// request.
	/// </summary>
	internal void CloseOverlayAndReset ()
	{
		var sz = this;
		DFOverlay.GetInstance ().CloseConfirmPopup ();
		sz.SendBatchRequest ();
	}
}
