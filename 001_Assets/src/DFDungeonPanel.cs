/*
 * Drives a dungeon chapter screen. ApplySource loads a chapter and a mode and fills the header,
 * boss sprite and HP meter; SelectMode highlights one of four mode buttons; RefreshStageList then
 * fills the stage pool through SetupStageItem. Each stage item can start a single run, which first
 * loads a friend list (cached, fetched or demo) whose pick or skip calls StartStage. It can also
 * open a repeat panel whose choices call StartRepeat. The fields chapter, mode, selectedStage,
 * friends and the two solo lists carry state between these steps, so OnInitialize and ApplySource
 * must run before any button handler. The "sj" mode reads "bs" stage data and scales it by the
 * solo energy multiplier and solo repeat limit, and a server reply asking for a retry is routed
 * through ConfirmReset.
 */
using System;
using System.Collections.Generic;
using CompilerGenerated;
using Core;
using UnityEngine;

[Serializable]
public class DFDungeonPanel : JObject {

	[NonSerialized]
	private static float animationSpeed = 1.0f;
	/// <summary>
	/// Root panel that every transition animates; each transition here clears its effects first and
	/// then adds a single new one.
	/// </summary>
	private JObject topPanel;
	private JObject bottomPanel;
	private DFButton2 headerButton;
	/// <summary>
	/// Pool of stage items; its item size and margin are changed per mode or featured event before
	/// each Populate.
	/// </summary>
	private DFObjectPool dungeonPool;
	private JDynamicText emptyText;
	private DFLobbyMaster lobbyMaster;
	private JDynamicText nameText;
	private JSprite bossSprite;
	private JDynamicText levelText;
	/// <summary>
	/// Set only by ApplySource; every stage, energy and id lookup reads it, so no handler may run
	/// before ApplySource.
	/// </summary>
	private ChapterData chapter;
	/// <summary>
	/// Number of stage items last populated; SetupStageItem uses it to map pool indices to stage
	/// indices in reverse.
	/// </summary>
	private int itemCount = 0;
	/// <summary>
	/// One of "dg1", "dg2", "bs" or "sj"; for "sj", stage and energy lookups use "bs" instead.
	/// </summary>
	private string mode;
	/// <summary>
	/// Set through SetLoading; when true the friend list is built locally and the server is not
	/// asked.
	/// </summary>
	private bool useDemoFriends = false;
	private JObject friendListPanel;
	private DFObjectPool friendPool;
	private JDynamicText errorLabel;
	private DFButton2 friendCloseButton;
	/// <summary>
	/// List shown in friendPool; SetupFriendItem indexes into it, so it must be filled before each
	/// Populate of that pool.
	/// </summary>
	private List<StepSchedule> friends = null;
	/// <summary>
	/// Stage index saved by a stage's power button and read later by the friend click handler or
	/// SkipFriend.
	/// </summary>
	private int selectedStage = 0;
	private int maxFriends = 20;
	/// <summary>
	/// Six row sprites found as "onfo_0" to "onfo_5"; ApplySource iterates exactly six.
	/// </summary>
	private JSprite[] bossRowSprites;
	private DFPartyHPMeter hpMeter;
	/// <summary>
	/// Set by ApplySource from whether a portrait was given; SetupStageItem compares it with loaded
	/// values to enable items and show power buttons.
	/// </summary>
	private bool hasFeaturedEvent = false;
	/// <summary>
	/// Built only in "sj" mode, in step with soloStageHeroes: entry k of both lists belongs to the
	/// same "bs" stage.
	/// </summary>
	private List<int> soloStages = null;
	private List<string[]> soloStageHeroes = null;
	/// <summary>
	/// Compared with hero names on solo stage items to decide which hero icon gets highlighted.
	/// </summary>
	private string ownerName;

	/// <summary>
	/// Finds child widgets by name and wires the mode, quest and friend-close buttons. Each lookup
	/// uses "as", so a missing or differently typed child gives null and the following call on it
	/// throws. This must run before ApplySource, which uses all of these references.
	/// </summary>
	public override void OnInitialize() {
		topPanel = FindChild("panel_included_top") as JObject;
		// Stage controls are looked up under the top panel, while the friend list widgets further
		// down are looked up from this panel itself.
		bottomPanel = topPanel.FindChild("panel_cutter_bot");
		DFButton2 button_dungeon = bottomPanel.FindChild("boton_amazonas") as DFButton2;
		DFButton2 button_dungeon_normal = bottomPanel.FindChild("boton_normal") as DFButton2;
		DFButton2 button_dungeon_dificil = bottomPanel.FindChild("boton_dificil") as DFButton2;
		DFButton2 button_dungeon_solomedio = bottomPanel.FindChild("boton_solomedio") as DFButton2;
		button_dungeon.SetOnClick(new VoidCallback(OnFirstModeClicked));
		button_dungeon_normal.SetOnClick(new VoidCallback(OnSecondModeClicked));
		button_dungeon_dificil.SetOnClick(new VoidCallback(OnThirdModeClicked));
		button_dungeon_solomedio.SetOnClick(new VoidCallback(OnFourthModeClicked));
		nameText = bottomPanel.FindByPath("text_name") as JDynamicText;
		levelText = bottomPanel.FindByPath("text_level") as JDynamicText;
		bossSprite = bottomPanel.FindByPath("img_boss") as JSprite;
		bottomPanel.FindByPath("btn_experto").SetOnClick(new VoidCallback(OpenQuestPanel));
		hpMeter = bottomPanel.FindByPath("party_hp") as DFPartyHPMeter;
		bossRowSprites = new JSprite[6];
		for (int i = 0; i < bossRowSprites.Length; i += 1) {
			bossRowSprites[i] = bottomPanel.FindByPath("onfo_" + i) as JSprite;
		}
		dungeonPool = bottomPanel.FindChild("panel_dungeon") as DFObjectPool;
		emptyText = dungeonPool.FindByPath("text_empty") as JDynamicText;
		friendListPanel = FindByPath("panel_minipartylist") as JObject;
		friendPool = FindByPath("panel_partylist") as DFObjectPool;
		errorLabel = FindByPath("text_error") as JDynamicText;
		// No friend list is held until LoadFriends or FetchFriends builds one.
		friends = null;
		friendCloseButton = friendListPanel.FindChild("boton_close") as DFButton2;
		// Closing the friend list does not cancel the run: SkipFriend starts the selected stage
		// without a helper.
		friendCloseButton.SetOnClick(new VoidCallback(SkipFriend));
	}

	/// <summary>
	/// Starts a single run of a stage. Its checks run in this order and show only the first
	/// failure: update required, inventory full, not enough energy, party busy. Example: base
	/// energy 5 in "sj" with a multiplier of 3 needs 15 energy. Only after all checks pass does it
	/// send the request, and its callback either reports the error or builds the step record and
	/// starts the game action.
	/// </summary>
	private void StartStage(int stage) {
		int energy = chapter.GetStageEnergy(stage, ((mode == "sj") ? "bs" : mode));
		if (mode == "sj") {
			energy *= GameConfig.GetInstance().GetSoloEnergyMultiplier();
		}

		if (PlayerProgress.GetInstance().IsUpdateRequired()) {
			DFOverlay.GetInstance().ShowUpdateRequired();
			return;
		}

		if (GameConfig.GetInstance().IsInventoryLimitEnabled() && PlayerProgress.GetInstance().IsInventoryFull()) {
			DFOverlay.GetInstance().ShowInventoryFull();
			return;
		}

		if (PlayerProgress.GetInstance().GetEnergy() < energy) {
			DFOverlay.GetInstance().ShowNotEnoughEnergy();
		} else {
			if (PlayerProgress.GetInstance().GetParties().IsPartyBusy(lobbyMaster.GetMiniPartyPanel().GetCurrentIndex())) {
				DFOverlay.GetInstance().ShowMessage("MSG_ERROR_GROUPDUNGEON", new string[0], null);
			} else {
				// The current mini party page becomes the active party before the request, so the
				// server runs with that party.
				PlayerProgress.GetInstance().GetParties().SetActiveParty(lobbyMaster.GetMiniPartyPanel().GetCurrentIndex());

				StepRecord tutorialTarget = null;
				// On the first stage of "dg1" or "dg2" without the matching tutorial flag, a
				// tutorial record replaces the normal start and the selected helper is cleared.
				if ((chapter.GetCode() == "dg1" && stage == 0) && !PlayerProgress.GetInstance().HasFlag("donetutorialstep4")) {
					tutorialTarget = EmptyRecord.CreateFirstTutorial();
					PlayerProgress.GetInstance().SetSelectedFriend(null);
				}
				if ((chapter.GetCode() == "dg2" && stage == 0) && !PlayerProgress.GetInstance().HasFlag("donetutorialstep6")) {
					tutorialTarget = EmptyRecord.CreateSecondTutorial();
					PlayerProgress.GetInstance().SetSelectedFriend(null);
				}

				int dungeonId = chapter.GetStageId(stage, ((mode == "sj") ? "bs" : mode));
				// The helper is read after the tutorial check, so tutorial runs always send a
				// leader id of 0 and false.
				StepSchedule helper = PlayerProgress.GetInstance().GetSelectedFriend();
				int __heroIdx = 0;
				bool __heroEffect = false;
				if (helper != null) {
					__heroIdx = helper.GetLeaderId();
					__heroEffect = helper.IsFriend();
				}

				DFOverlay.GetInstance().ShowLoading();
				Coroutine co = DFNetwork.GetInstance().RequestFlaggedCoroutine(dungeonId, __heroIdx, __heroEffect, EmbeddedResourceLoader.GetInt(68098) != 0, mode == "sj", DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(delegate(object result, int status, Dictionary<string, object> response) {
					// A truthy result or any status other than 200 counts as failure; a truthy
					// result reports "ERROR_COMMON" and otherwise the server's responseCode is
					// used.
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(result) || status != 200) {
						DFOverlay.GetInstance().HideLoading();
						string responseCode = (!Boo.Lang.Runtime.RuntimeServices.ToBool(result)) ? response["responseCode"] as string : "ERROR_COMMON";
						if (responseCode == "ERROR_NOPARTY") {
							DFOverlay.GetInstance().ShowNotEnoughEnergy();
						} else if (responseCode == "ACTION_SUPERRETRYGROUPLEVEL") {
							// A retry request opens the reset confirmation, and on success
							// ReloadStages rebuilds the stage list.
							ConfirmReset(dungeonId, new VoidCallback(ReloadStages));
						} else {
							DFOverlay.GetInstance().ShowMessage(responseCode, new string[0], null); //error
						}
					} else {
						// On success the response is applied before the lobby refreshes, and the
						// helper gets a last-used time.
						PlayerProgress.GetInstance().ApplyResponse(response);
						lobbyMaster.RefreshLobby();
						if (helper != null) {
							helper.SetLastUsed(DateTime.Now);
						}

						object data = response["data"];
						// The "data" entry is coerced to a string when needed, because it becomes
						// the result text passed to the record and the game action.
						if (!(data is string)) {
							data = Boo.Lang.Runtime.RuntimeServices.Coerce(data, typeof(string));
						}
						string resultTxt = (string)data;
						StepRecord messageData = new StepRecord(chapter, ((mode == "sj") ? "bs" : mode), stage, resultTxt, response);
						if (mode == "sj") {
							messageData.SetSolo(true);
						}

						// During a tutorial the real record is queued and the tutorial record
						// starts instead, with no result text.
						if (tutorialTarget != null) {
							PlayerProgress.GetInstance().QueueStep(messageData, resultTxt);
							lobbyMaster.StartGameAction(tutorialTarget, null);
						}
						else {
							lobbyMaster.StartGameAction(messageData, resultTxt);
						}
					}
				}));
			}
		}
	}

	public virtual void SetOwnerName(string a) {
		ownerName = a;
	}

	/// <summary>
	/// Asks the player to confirm a paid reset of one stage and, on accept, sends the reset
	/// request. The displayed cost comes from GetResetCost for the current reset count. On success
	/// the response is applied, the lobby refreshes, onDone runs, then the header refreshes and a
	/// message is shown. Callers choose onDone: StartStage reloads the stage list, StartRepeat
	/// reopens the repeat panel, and a solo stage item refreshes the list.
	/// </summary>
	private void ConfirmReset(int stageId, Boo.Lang.ICallable onDone) {
		int resetCount = PlayerProgress.GetInstance().GetResetCount(stageId);
		int heroId = PlayerProgress.GetInstance().GetResetLevel();
		int energyNormal = GameConfig.GetInstance().GetResetCost(resetCount);

		DFOverlay.GetInstance().ShowConfirmPopup("MSG_SUPERPOWERRETRY", new string[] { energyNormal.ToString() }, new VoidCallback(delegate() {
			DFOverlay.GetInstance().CloseConfirm();
			DFOverlay.GetInstance().ShowLoading();
			Coroutine co = DFNetwork.GetInstance().RequestSlotCountCoroutine(stageId, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(delegate(object result, int status, Dictionary<string, object> response) {
				DFOverlay.GetInstance().HideLoading();
				// Success needs both a falsy result and status 200; any other reply is turned into
				// a message code by ResolveMessage.
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(result) && status == 200) {
					PlayerProgress.GetInstance().ApplyResponse(response);
					lobbyMaster.RefreshLobby();
					if (onDone != null) {
						onDone.Call(new object[0]);
					}
					DFOverlay.GetInstance().RefreshHeader();
					DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(112180), new string[0], null);
					return;
				}

				string responseCode = DFNetwork.GetInstance().ResolveMessage(result, response);
				// For a mana cost error, too few gems shows a plain error; otherwise a first reset
				// (count 0) opens a shop message and later resets show the cost with the count.
				// The count is the value captured when ConfirmReset was called, not one read after
				// the request.
				if (responseCode == "MSG_ERROR_MANA_COST") {
					int gems = PlayerProgress.GetInstance().GetGems();
					if (gems < EmbeddedResourceLoader.GetInt(69134)) {
						DFOverlay.GetInstance().ShowMessage("MSG_ERROR_MANA", new string[0], null);
						return;
					}
					if (resetCount == 0) {
						DFOverlay.GetInstance().ShowShopMessage("MSG_ERROR_MANA", new string[] { (gems + EmbeddedResourceLoader.GetInt(69150)).ToString() }, null);
					} else {
						DFOverlay.GetInstance().ShowMessage("MSG_ERROR_MANA_COST", new string[] { resetCount.ToString(), (gems + EmbeddedResourceLoader.GetInt(69166)).ToString() }, null);
					}
					return;
				}
				DFOverlay.GetInstance().ShowMessage(responseCode, new string[0], null); //error
			}));
		}), null);
	}

	/// <summary>
	/// Dims the top panel and opens the repeat panel for a stage, passing cost per run, the repeat
	/// limit and the clear cap. Outside "sj" the cap is the constant 1073741824 (2^30); only "sj"
	/// passes the real remaining clears for the stage's "bs" id.
	/// </summary>
	private void OpenPartySelect(int stage) {
		topPanel.ClearEffects();
		topPanel.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(5231)));
		DFMiniPartyPanel teamPanel = lobbyMaster.GetMiniPartyPanel();

		int energy = chapter.GetStageEnergy(stage, ((mode == "sj") ? "bs" : mode));

		if (mode == "sj") {
			energy *= GameConfig.GetInstance().GetSoloEnergyMultiplier();
		}

		int heroePosible = 1073741824;

		if (mode == "sj") {
			int dungeonId = chapter.GetStageId(stage, "bs");
			heroePosible = PlayerProgress.GetInstance().GetRemainingClears(dungeonId);
		}
		int maxParty = GameConfig.GetInstance().GetMaxRepeat();
		if (mode == "sj") {
			maxParty = GameConfig.GetInstance().GetSoloMaxRepeat();
		}

		// All four choices end in StartRepeat: two use a fixed loaded count and two take the count
		// the panel supplies, and each carries its own loaded ticket flag.
		teamPanel.ShowLevelUpPanel(energy, maxParty, heroePosible, SecondaryResourceLoader.GetString(110686),
			new VoidCallback(delegate() { StartRepeat(stage, EmbeddedResourceLoader.GetInt(69182), EmbeddedResourceLoader.GetInt(69186) != 0); }),
			new Callback(delegate(int count) { StartRepeat(stage, count, EmbeddedResourceLoader.GetInt(69190) != 0); }),
			new VoidCallback(delegate() { StartRepeat(stage, EmbeddedResourceLoader.GetInt(69194), EmbeddedResourceLoader.GetInt(69198) != 0); }),
			new Callback(delegate(int count) { StartRepeat(stage, count, EmbeddedResourceLoader.GetInt(69202) != 0); }));

		// The back handler undoes this screen: it runs the panel's pending action, sets its
		// visibility, rebuilds the stage list and restores the top panel's position and effect;
		// the second delegate only sets panel visibility once assets have loaded.
		lobbyMaster.PushBackHandler(new VoidCallback(delegate() {
			teamPanel.RunPendingAction(SecondaryResourceLoader.GetString(18119));
			teamPanel.SetVisible(EmbeddedResourceLoader.GetInt(69210) != 0);
			RefreshStageList();
			topPanel.ClearEffects();
			topPanel.SetPosition(ColorPalette.HighlightTint);
			topPanel.SetVisible(EmbeddedResourceLoader.GetInt(69206) != 0);
			topPanel.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(5254)));
		}), new AssetsLoadedCallable(delegate(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) {
			teamPanel.SetVisible(EmbeddedResourceLoader.GetInt(69210) != 0);
		}));
	}

	/// <summary>
	/// Runs a stage several times in one request. Cost per run is the stage energy, scaled in "sj";
	/// without tickets it is multiplied by the repeat limit and reduced by bonus tickets, and the
	/// result is then multiplied by times. Example: energy 4, limit 10, 6 bonus tickets, times 2
	/// without tickets gives (4*10-6)*2 = 68; with tickets it is 4*2 = 8. The checks then run in
	/// order and stop at the first failure.
	/// </summary>
	private void StartRepeat(int stage, int times, bool useTickets) {
		int energyCost = chapter.GetStageEnergy(stage, ((mode == "sj") ? "bs" : mode));
		int maxParty = GameConfig.GetInstance().GetMaxRepeat();
		if (mode == "sj") {
			energyCost *= GameConfig.GetInstance().GetSoloEnergyMultiplier();
			maxParty = GameConfig.GetInstance().GetSoloMaxRepeat();
		}

		if (!useTickets) {
			energyCost *= maxParty;
			energyCost -= PlayerProgress.GetInstance().GetBonusTickets();
		}

		energyCost *= times;

		if (PlayerProgress.GetInstance().IsUpdateRequired()) {
			DFOverlay.GetInstance().ShowUpdateRequired();
			return;
		}
		else if (GameConfig.GetInstance().IsInventoryLimitEnabled() && PlayerProgress.GetInstance().IsInventoryFull()) {
			DFOverlay.GetInstance().ShowInventoryFull();
			return;
		}
		else if (PlayerProgress.GetInstance().GetEnergy() < energyCost)
		{
			DFOverlay.GetInstance().ShowNotEnoughEnergy();
			return;
		}
		else if (PlayerProgress.GetInstance().GetTicketCount() < times && useTickets != false)
		{
			DFOverlay.GetInstance().ShowMessage("MSG_ERROR_PARTIALLYCOMPLETE", new string[0], null);
			return;
		}
		else if (PlayerProgress.GetInstance().GetParties().IsPartyBusy(lobbyMaster.GetMiniPartyPanel().GetCurrentIndex()))
		{
			DFOverlay.GetInstance().ShowMessage("MSG_ERROR_GROUPDUNGEON", new string[0], null);
			return;
		}
		else
		{
			int partyIndex = lobbyMaster.GetMiniPartyPanel().GetCurrentIndex();
			PlayerProgress.GetInstance().GetParties().SetActiveParty(partyIndex);
			int dungeonId = chapter.GetStageId(stage, ((mode == "sj") ? "bs" : mode));
			Dictionary<string, object> responseTable = new Dictionary<string, object>();
			DFOverlay.GetInstance().ShowLoading();
			Coroutine co = DFNetwork.GetInstance().RequestFlaggedCountCoroutine(dungeonId, partyIndex, times, useTickets, mode == "sj", DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(delegate(object vo, int http, Dictionary<string, object> hw) {
				DFOverlay.GetInstance().HideLoading();
				// A failed reply that asks for a retry opens the reset confirmation and then
				// reopens the repeat panel for the same stage; other failures show the resolved
				// message.
				if (vo != null || http != 200) {
					string responseCode = DFNetwork.GetInstance().ResolveMessage(vo, hw);
					if (responseCode == "ACTION_SUPERRETRYGROUPLEVEL") {
						ConfirmReset(dungeonId, new VoidCallback(delegate() { ReopenPartyPanel(stage); }));
					} else {
						DFOverlay.GetInstance().ShowMessage(responseCode, new string[0], null); //error
					}
				} else {
					// Total party level is read before and after applying the response; the
					// difference is reported as energy used. For example, 120 before and 125 after
					// reports 5.
					int beforeLevel = PlayerProgress.GetInstance().GetParties().GetTotalLevel();
					PlayerProgress.GetInstance().ClearRescue(SecondaryResourceLoader.GetString(13204));
					PlayerProgress.GetInstance().ApplyResponse(hw);
					lobbyMaster.RefreshLobby();
					lobbyMaster.GetMiniPartyPanel().RefreshParty();
					int secondLevel = PlayerProgress.GetInstance().GetParties().GetTotalLevel();
					// Remaining clears are read after the response is applied, so in "sj" a value
					// of 0 means this repeat used up the stage, and a closing message follows the
					// rewards.
					int lah = PlayerProgress.GetInstance().GetRemainingClears(dungeonId);
					lobbyMaster.GetMiniPartyPanel().SetPageIndex(partyIndex);
					ReopenPartyPanel(stage);
					// A dictionary in "data" gets its rescue data applied and the level gain
					// added, and the merged rewards are shown. Any other reply falls through to
					// the "ERROR_COMMON" message, whose close handler shows only the level gain,
					// and only if the level rose.
					if (hw.ContainsKey("data")) {
						Dictionary<string, object> extraData = hw["data"] as Dictionary<string, object>;
						if (extraData != null) {
							if (extraData.ContainsKey("rescue_data")) {
								Dictionary<string, object> rescueData = extraData["rescue_data"] as Dictionary<string, object>;
								if (rescueData != null) {
									PlayerProgress.GetInstance().ApplyRescueData(rescueData);
								}
							}
							if (beforeLevel < secondLevel) {
								extraData["rescue_energyused"] = secondLevel - beforeLevel;
							}
							DFOverlay.GetInstance().ShowRewards(StringTable2.MergeRewards(extraData, hw), "GUI_PARTY_REWARD", new VoidCallback(delegate() {
								DFOverlay.GetInstance().CloseMessage();
								DFOverlay.GetInstance().ClosePopup();
								if (mode == "sj" && lah == 0) {
									DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(112245), new string[0], new VoidCallback(CloseAfterAction));
								}
							}));
							return;
						}
					}
					DFOverlay.GetInstance().ShowMessage("ERROR_COMMON", new string[0], new VoidCallback(delegate() {
						DFOverlay.GetInstance().ClosePopup();
						if (secondLevel > beforeLevel) {
							Dictionary<string, object> rewards = new Dictionary<string, object>();
							rewards["rescue_energyused"] = secondLevel - beforeLevel;
							DFOverlay.GetInstance().ShowRewards(rewards, "GUI_PARTY_REWARD", new VoidCallback(delegate() {
								DFOverlay.GetInstance().ClosePopup();
								if (mode == "sj" && lah == 0) {
									DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(112245), new string[0], new VoidCallback(CloseAfterRetry));
								}
							}));
						}
					})); //error
				}
			}));
		}
	}

	/// <summary>
	/// Recomputes the same cost, repeat limit and clear cap as OpenPartySelect from current
	/// progress, so the numbers reflect the last repeat or reset. It then shows the buy panel with
	/// four StartRepeat callbacks and pushes no back handler of its own.
	/// </summary>
	private void ReopenPartyPanel(int stage) {
		int dungeonId = chapter.GetStageId(stage, ((mode == "sj") ? "bs" : mode));
		int heroePosible = 1073741824;
		if (mode == "sj") {
			heroePosible = PlayerProgress.GetInstance().GetRemainingClears(dungeonId);
		}
		int energy = chapter.GetStageEnergy(stage, ((mode == "sj") ? "bs" : mode));
		if (mode == "sj") {
			energy *= GameConfig.GetInstance().GetSoloEnergyMultiplier();
		}
		int maxParty = GameConfig.GetInstance().GetMaxRepeat();
		if (mode == "sj") {
			maxParty = GameConfig.GetInstance().GetSoloMaxRepeat();
		}

		DFMiniPartyPanel miniPartyPanel = lobbyMaster.GetMiniPartyPanel();
		miniPartyPanel.ShowBuyPanel(energy, maxParty, heroePosible, SecondaryResourceLoader.GetString(110686),
			new VoidCallback(delegate() { StartRepeat(stage, EmbeddedResourceLoader.GetInt(69234), EmbeddedResourceLoader.GetInt(69238) != 0); }),
			new Callback(delegate(int count) { StartRepeat(stage, count, EmbeddedResourceLoader.GetInt(69242) != 0); }),
			new VoidCallback(delegate() { StartRepeat(stage, EmbeddedResourceLoader.GetInt(69246), EmbeddedResourceLoader.GetInt(69250) != 0); }),
			new Callback(delegate(int count) { StartRepeat(stage, count, EmbeddedResourceLoader.GetInt(69254) != 0); }));
	}

	public virtual void SetLobbyMaster(DFLobbyMaster a) {
		lobbyMaster = a;
	}

	/// <summary>
	/// Puts the top panel back at its highlight position with its normal effect, and sets this
	/// panel's visibility from a loaded value.
	/// </summary>
	public virtual void ResetLayout() {
		topPanel.ClearEffects();
		topPanel.SetPosition(ColorPalette.HighlightTint);
		topPanel.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(5254)));
		SetVisible(EmbeddedResourceLoader.GetInt(68126) != 0);
	}

	//! Overriden
	public virtual void ApplySource(ChapterData vo, string module, int resourceId, string portrait) {
		if (!string.IsNullOrEmpty(portrait)) {
			emptyText.SetVisible(false);
			emptyText.SetStringCode("MSG_NO_FEATURED_EVENT", new string[] { LocaleSettings.GetInstance().Translate("$(" + portrait) });
			dungeonPool.margin_ = new Vector2(8.0f, 56.0f);
			hasFeaturedEvent = true;
		} else {
			emptyText.SetVisible(true);
			dungeonPool.margin_ = new Vector2(0.0f, 0.0f);
			hasFeaturedEvent = false;
		}

		string moduleText = vo.GetCode();
		// Only "dg1" and "dg2" map to mode labels; any other chapter code is used directly as the
		// string key.
		if (moduleText == "dg1") {
			moduleText = "GUI_NORMALMODE";
		} else if (moduleText == "dg2") {
			moduleText = "GUI_HARDMODE";
		}

		nameText.SetStringCode("$(" + moduleText);
		// Chapter indices are zero-based, so index 0 shows as level 1.
		levelText.SetStringCode("$(GUI_DG_STAGE_LV)", new string[] { (vo.GetIndex() + 1).ToString() });

		tk2dSpriteCollectionData collection = null;
		// Quality 0 picks the SD sprite collection; every other value picks HD.
		if (vo.GetQuality() == 0) {
			collection = SpriteCache.GetInstance().GetCollection("ChatImages_SD");
		} else {
			collection = SpriteCache.GetInstance().GetCollection("ChatImages_HD");
		}

		bool ok = bossSprite.SetSprite4(collection, "dungeonBoss-" + vo.GetBossName());
		hpMeter.SetMaxValue(6.0f);
		// The meter range is fixed at 6 and animates to the boss HP over 6 steps.
		hpMeter.AnimateTo(vo.GetBossHp(), 6);

		for (int i = 0; i < 6; i += 1) {
			JSprite onfoBoss = bossRowSprites[i];

			// Only the first three rows can switch to the "row00" sprite, each when its own
			// progress is at least 20; rows 3 to 5 always use "row0".
			if (i == 0 && vo.GetFirstProgress() >= 20) {
				onfoBoss.SetSprite5("onfoBoss_row00");
			} else if (i == 1 && vo.GetSecondProgress() >= 20) {
				onfoBoss.SetSprite5("onfoBoss_row00");
			} else if (i == 2 && vo.GetThirdProgress() >= 20) {
				onfoBoss.SetSprite5("onfoBoss_row00");
			} else {
				onfoBoss.SetSprite5("onfoBoss_row0");
			}
			onfoBoss.SetScale(new Vector3(300.0f, 0.0f, 0.0f));
		}

		topPanel.ClearEffects();
		topPanel.SetPosition(ColorPalette.DefaultTint);
		topPanel.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(111004)));

		topPanel.SetVisible(true);
		friendListPanel.SetVisible(false);

		chapter = vo;
		mode = module;

		SelectMode(module);
		RefreshStageList();

		SetVisible(true);
	}

	/// <summary>
	/// Highlights the button for mode a and stores it in mode, without rebuilding the list; callers
	/// follow it with RefreshStageList. "dg2" maps to 1, "bs" to 2 and "sj" to 3, and any other
	/// value, "dg1" included, highlights button 0.
	/// </summary>
	private void SelectMode(string a) {
		DFButton2 boton_amazonas = bottomPanel.FindChild("boton_amazonas") as DFButton2;
		JSlicedSprite amazonas_mask = boton_amazonas.FindChild("onOff") as JSlicedSprite;
		JDynamicText amanzonas_text = boton_amazonas.FindChild("text") as JDynamicText;
		DFButton2 boton_normal = bottomPanel.FindChild("boton_normal") as DFButton2;
		JSlicedSprite normal_mask = boton_normal.FindChild("onOff") as JSlicedSprite;
		JDynamicText normal_text = boton_normal.FindChild("text") as JDynamicText;
		DFButton2 boton_dificil = bottomPanel.FindChild("boton_dificil") as DFButton2;
		JSlicedSprite dificil_mask = boton_dificil.FindChild("onOff") as JSlicedSprite;
		JDynamicText dificil_text = boton_dificil.FindChild("text") as JDynamicText;
		DFButton2 boton_solomedio = bottomPanel.FindChild("boton_solomedio") as DFButton2;
		JSlicedSprite solomedio_mask = boton_solomedio.FindChild("onOff") as JSlicedSprite;
		JDynamicText solomedio_text = boton_solomedio.FindChild("text") as JDynamicText;

		JSlicedSprite[] altas = new JSlicedSprite[] {
			amazonas_mask,
			normal_mask,
			dificil_mask,
			solomedio_mask
		};
		JDynamicText[] textos = new JDynamicText[] {
			amanzonas_text,
			normal_text,
			dificil_text,
			solomedio_text
		};

		mode = a;

		int mascaraActiva = 0;

		if (a == "dg2") {
			mascaraActiva = 1;
		} else if (a == "bs") {
			mascaraActiva = 2;
		} else if (a == "sj") {
			mascaraActiva = 3;
		}

		for (int i = 0; i < altas.Length; i += 1) {
			if (i == mascaraActiva) {
				// The active button gets the "over" sprite and the first text color; the other
				// three get the normal sprite and the second color.
				altas[i].SetSprite3("button_over");
				textos[i].SetBaseColor(new Color(238.0f / 255.0f, 214.0f / 255.0f, 53.0f / 255.0f));
			} else {
				altas[i].SetSprite3("button_normal");
				textos[i].SetBaseColor(new Color(144.0f / 255.0f, 199.0f / 255.0f, 255.0f / 255.0f));
			}
		}
	}

	/// <summary>
	/// Dims the top panel and shows the quest panel with a label offset derived from the screen
	/// aspect ratio, height over width. Above one loaded threshold or below another, a fixed loaded
	/// value is used. Between them, the offset is interpolated linearly from the ratio. The back
	/// handler restores the normal effect and forwards the loaded action string to the quest panel.
	/// </summary>
	private void OpenQuestPanel() {
		topPanel.ClearEffects();
		topPanel.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(5231)));

		DFDungeonQuestPanel questPanel = lobbyMaster.GetQuestHost().GetQuestPanel();
		float screenHeight = lobbyMaster.GetScreenSize().y / lobbyMaster.GetScreenSize().x;
		float labelAlign = EmbeddedResourceLoader.GetInt(68334);
		if (!(screenHeight <= EmbeddedResourceLoader.GetFloat(68338))) { labelAlign = EmbeddedResourceLoader.GetInt(68342); }
		else if (!(screenHeight >= EmbeddedResourceLoader.GetFloat(68346))) { labelAlign = EmbeddedResourceLoader.GetInt(68350); }
		else { labelAlign = ((screenHeight - EmbeddedResourceLoader.GetFloat(68354)) / EmbeddedResourceLoader.GetFloat(68358)) * EmbeddedResourceLoader.GetInt(68362) - EmbeddedResourceLoader.GetInt(68366); }
		questPanel.Show(chapter, SecondaryResourceLoader.GetString(110686), labelAlign);

		lobbyMaster.PushBackHandler(new VoidCallback(delegate() {
			topPanel.ClearEffects();
			topPanel.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(5254)));
			questPanel.HandleAction(SecondaryResourceLoader.GetString(18119));
		}), null);
	}

	/// <summary>
	/// Tears down effects, pending ticks and child objects before deciding visibility. If a equals
	/// the loaded action string, the top panel plays a 0.25 s effect and ShowFooter hides the panel
	/// when it ends; any other value hides it at once.
	/// </summary>
	public virtual void ShowStatus(string a) {
		ClearEffectsTree();
		CommitTicksRecursive();
		DisposeTree();

		if (a == SecondaryResourceLoader.GetString(18119)) {
			topPanel.ClearEffects();
			topPanel.AddEffectWithDurationAndCallback(new ColorPalette(SecondaryResourceLoader.GetString(5214)), 0.25f, false, new VoidCallback(ShowFooter));
		} else {
			SetVisible(false);
		}
	}

	/// <summary>
	/// Decides how many stage items to show and rebuilds the pool. In "sj" it scans every "bs"
	/// stage and keeps only those with solo heroes, and all kept stages are shown. Otherwise the
	/// count comes from the cleared index: index &gt; 0 shows min(index + 9, stage count), and 0
	/// shows a single stage. Example: 3 cleared of 10 gives min(12, 10) = 10.
	/// </summary>
	private void RefreshStageList() {
		ChapterData vo = chapter;
		int index;
		if (mode == "sj") {
			index = 0;
		} else {
			index = PlayerProgress.GetInstance().GetClearedIndex(vo.GetCode(), mode);
		}
		int finalItem;
		if (mode == "sj") {
			soloStages = new List<int>();
			soloStageHeroes = new List<string[]>();
			int i = 0;
			while (i < vo.GetStageCount("bs")) {
				int heroId = vo.GetStageId(i, "bs");
				string[] limitInfo = DataManager.GetInstance().GetSoloHeroes(heroId);
				if (limitInfo != null) {
					soloStages.Add(i);
					soloStageHeroes.Add(limitInfo);
				}
				i += 1;
			}
			finalItem = soloStages.Count;
		} else {
			finalItem = vo.GetStageCount(mode);
		}
		// In "sj" the cleared index is forced to 0 and not used; the count is always the number of
		// solo stages.
		itemCount = ((mode == "sj") ? finalItem : ((index > 0) ? Mathf.Min(index + 9, finalItem) : 1));
		if (mode == "sj") {
			dungeonPool.item_size_ = new Vector2(792.0f, 120.0f);
		} else {
			dungeonPool.item_size_ = new Vector2(330.0f, 400.0f);
		}
		// Populate calls SetupStageItem for each item, so soloStages, soloStageHeroes and
		// itemCount must be set before this line.
		dungeonPool.Populate(itemCount, new StageItemCallback(SetupStageItem));
		dungeonPool.AnimateIn(0.25f);
	}

	/// <summary>
	/// Fills one pool button for a stage. Pool indices run in reverse, so with itemCount 4, index 0
	/// shows stage 3 and index 3 shows stage 0. In "sj" the same reversal goes through soloStages
	/// to get the "bs" stage index. Energy, stageId and cleared are captured by the click handlers
	/// below, so each button keeps the values from setup time.
	/// </summary>
	private void SetupStageItem(int index, DFButton2 b) {
		b.SetEnabled((hasFeaturedEvent ? 1 : 0) == EmbeddedResourceLoader.GetInt(68426));
		ChapterData vo = chapter;
		int stageId;
		int energy;
		bool cleared;
		string[] limitInfo;
		if (mode == "sj") {
			stageId = soloStages[((soloStages.Count - index) - 1)];
			energy = vo.GetStageEnergy(stageId, "bs");
			energy *= GameConfig.GetInstance().GetSoloEnergyMultiplier();
			cleared = PlayerProgress.GetInstance().IsStageCleared(vo.GetStageId(stageId, "bs"));
			limitInfo = vo.GetStageRestrictions(stageId, "bs");
		} else {
			stageId = (itemCount - index) - 1;
			energy = vo.GetStageEnergy(stageId, mode);
			cleared = PlayerProgress.GetInstance().IsStageCleared(vo.GetStageId(stageId, mode));
			limitInfo = vo.GetStageRestrictions(stageId, mode);
		}
		JDynamicText txt_dungeon = b.FindChild("txt_dungeon") as JDynamicText;
		JDynamicText number = b.FindChild("number") as JDynamicText;
		number.SetText("" + (vo.GetIndex() + 1) + "-" + (stageId + 1));
		// Restriction ids become icon names; at most three icons are shown, and an unknown sprite
		// logs a warning and falls back to a default sprite.
		string[] strings = new string[limitInfo.Length];
		int i;
		for (i = 0; i < limitInfo.Length; i += 1) {
			strings[i] = DataManager.GetInstance().GetRestriction(limitInfo[i]).GetIcon();
		}
		for (i = 0; i < Mathf.Min(strings.Length, 3); i += 1) {
			JSprite icon = b.FindChild("restriction_" + (i + 1)) as JSprite;
			icon.SetVisible(true);
			if (!icon.SetSprite5(SecondaryResourceLoader.GetString(17577) + strings[i])) {
				Debug.LogWarning(SecondaryResourceLoader.GetString(17577) + strings[i] + " for Dungeon Restirction");
				icon.SetSprite5(SecondaryResourceLoader.GetString(111181));
			}
			if (mode == "sj") {
				icon.SetOffset(new Vector2(85.0f, 85.0f));
			} else {
				icon.SetOffset(new Vector2(110.0f, 110.0f));
			}
		}
		// Hides the unused restriction slots; with three or more restrictions the loop does not
		// run.
		i = strings.Length;
		while (i < 3) {
			b.FindChild("restriction_" + (i + 1)).SetVisible(false);
			i += 1;
		}
		int ii = 0;
		if (mode == "sj") {
			string[] heroItems = soloStageHeroes[((soloStages.Count - index) - 1)];
			// Up to four solo hero icons are shown, highlighted when the hero matches ownerName; x
			// offsets are 96, 16, -64 and -144 for slots 0 to 3. Remaining slots are hidden by the
			// next loop, and all four are hidden outside "sj".
			for (i = 0; i < Mathf.Min(heroItems.Length, 4); i += 1) {
				DFRewardItem heroIcon = b.FindChild("anillo_" + i) as DFRewardItem;
				heroIcon.ClearEffects();
				if (heroItems[i] == ownerName) {
					heroIcon.SetHighlighted(true);
				} else {
					heroIcon.SetHighlighted(false);
				}
				heroIcon.SetVisible(true);
				heroIcon.SetItem(heroItems[i], 0, false);
				heroIcon.SetPosition(new Vector4(20.0f, 160.0f, (96 - 80 * i), 80));
				ii += 1;
			}
		}
		for (i = ii; i < 4; i += 1) {
			b.FindChild("anillo_" + i).SetVisible(false);
		}
		DFButton2 powerButton = b.FindChild("boton_superpower") as DFButton2;
		JDynamicText powerButtonText = powerButton.FindChild("text") as JDynamicText;
		powerButtonText.SetText("" + energy);

		// The power button checks energy against this stage's cost, then stores the stage and
		// loads friends; the run itself starts only after a friend is picked or skipped.
		powerButton.SetOnClick(new VoidCallback(delegate() {
			int members = PlayerProgress.GetInstance().GetParties().GetMemberCount(EmbeddedResourceLoader.GetInt(69258));
			if (PlayerProgress.GetInstance().GetEnergy() < energy) {
				DFOverlay.GetInstance().ShowNotEnoughEnergy();
			} else {
				selectedStage = stageId;
				LoadFriends();
			}
		}));
		powerButton.SetVisible((hasFeaturedEvent ? 1 : 0) == EmbeddedResourceLoader.GetInt(68582));
		powerButton.SetOnLongPress(new VoidCallback(delegate() { OnStageLongPress(stageId); }));

		DFButton2 superJuego = b.FindChild("boton_megahit") as DFButton2;
		// Cleared stages get the multi-run button. Without the purchase, its text is hidden and a
		// click opens the purchase. With it, the text shows energy times the repeat limit minus
		// bonus tickets (5*10-3 = 47) and a click opens the repeat panel.
		if (cleared) {
			JDynamicText superJuegoText = superJuego.FindChild("text") as JDynamicText;
			JSprite iconEnergy = superJuego.FindChild("icon_superpower") as JSprite;
			int megaHitCost = GameConfig.GetInstance().GetMaxRepeat();
			if (mode == "sj") {
				megaHitCost = GameConfig.GetInstance().GetSoloMaxRepeat();
			}
			if (!PlayerProgress.GetInstance().HasPurchased(SecondaryResourceLoader.GetString(111273))) {
				superJuegoText.SetVisible(false);
				iconEnergy.SetSprite5("shop_action_airbatle");
				iconEnergy.SetColor(new Color(1, 1, 1));
				iconEnergy.SetScale(new Vector3(0, 4, -2));
				iconEnergy.SetOffset(new Vector2(34, 28));
			} else {
				iconEnergy.SetSprite5("shop_item_2");
				iconEnergy.SetColor(new Color(EmbeddedResourceLoader.GetInt(68622), EmbeddedResourceLoader.GetInt(68626), EmbeddedResourceLoader.GetInt(68630)));
				iconEnergy.SetScale(Vector3.zero);
				iconEnergy.SetOffset(new Vector2(48, 48));
				superJuegoText.SetVisible(true);
				superJuegoText.SetText("" + (energy * megaHitCost - PlayerProgress.GetInstance().GetBonusTickets()));
			}
			superJuego.SetPosition(new Vector4(320.0f, 68.0f, 10, 120));
			powerButton.SetPosition(new Vector4(500.0f, 68.0f, 0, 120));
			superJuego.SetVisible(true);
			superJuego.SetOnClick(new VoidCallback(delegate() {
				if (!PlayerProgress.GetInstance().HasPurchased(SecondaryResourceLoader.GetString(111273))) {
					DFOverlay.GetInstance().ShowPurchase(SecondaryResourceLoader.GetString(111273));
				} else {
					OpenPartySelect(stageId);
				}
			}));
		} else {
			powerButton.SetPosition(new Vector4(320.0f, 68.0f, 10, 120));
			superJuego.SetVisible(true);
			superJuego.SetOnClick(null);
		}
		JObject btn_start = b.FindChild("btn_start") as JObject;
		JObject txt_tutorial = b.FindChild("txt_tutorial") as JObject;
		JObject txt_nivel = b.FindChild("text_level") as JObject;
		JDynamicText grupoStart = b.FindChild("txt_start") as JDynamicText;
		DFButton2 err = b.FindChild("boton_help") as DFButton2;
		// Solo items move their widgets and check remaining clears for the stage's "bs" id. At 0
		// clears, the run buttons are hidden and the reset button appears with the reset cost.
		// When the free reset count equals the reset count, the button is grayed and only shows
		// mana messages. Otherwise it opens ConfirmReset and then refreshes the list.
		if (mode == "sj") {
			btn_start.SetOffset(new Vector2(0.0f, 0.0f));
			txt_tutorial.SetVisible(true);
			txt_nivel.SetOffset(new Vector2(-42.0f, -44.0f));
			txt_dungeon.SetOffset(new Vector2(-44.0f, -92.0f));
			number.SetOffset(new Vector2(0.0f, 20.0f));
			powerButton.SetOffset(new Vector2(282.0f, 60.0f));
			superJuego.SetOffset(new Vector2(114.0f, 0.0f));
			int resetStageId = vo.GetStageId(stageId, "bs");
			int stageLevel = PlayerProgress.GetInstance().GetRemainingClears(resetStageId);
			int resetCount = PlayerProgress.GetInstance().GetResetCount(resetStageId);
			int heroId = PlayerProgress.GetInstance().GetResetLevel();
			int resetCost = GameConfig.GetInstance().GetResetCost(resetCount);
			int levelId = PlayerProgress.GetInstance().GetFreeResetCount();
			JDynamicText errorText = err.FindByPath("text") as JDynamicText;
			errorText.SetText(resetCost.ToString());

			if (stageLevel == 0) {
				powerButton.SetVisible(false);
				superJuego.SetVisible(false);
				err.SetVisible(true);

				if (levelId == resetCount) {
					err.SetGrayed(true);
					err.SetOnClick(new VoidCallback(delegate() {
						int c = PlayerProgress.GetInstance().GetGems();
						if (c < EmbeddedResourceLoader.GetInt(69262)) {
							DFOverlay.GetInstance().ShowMessage("MSG_ERROR_MANA", new string[0], null);
							return;
						}

						if (resetCount == 0) {
							DFOverlay freeTextCard = DFOverlay.GetInstance();
							string msgErrorCard = "MSG_ERROR_MANA";
							string[] paramsCard = new string[2];
							paramsCard[0] = "" + (c + EmbeddedResourceLoader.GetInt(69278));
							freeTextCard.ShowShopMessage(msgErrorCard, paramsCard, null);
						} else {
							DFOverlay.GetInstance().ShowMessage("MSG_ERROR_MANA_COST", new string[] { resetCount.ToString(), (c + EmbeddedResourceLoader.GetInt(69294)).ToString() }, null);
						}
					}));
				} else {
					err.SetGrayed(false);
					err.SetOnClick(new VoidCallback(delegate() { ConfirmReset(resetStageId, new VoidCallback(RefreshStageList)); }));
				}
			}
			else {
				err.SetVisible(false);
			}
			grupoStart.SetVisible(EmbeddedResourceLoader.GetInt(68790) != 0);
			// The status text shows remaining clears against the daily solo limit.
			grupoStart.SetStringCode(SecondaryResourceLoader.GetString(111416), new string[] { stageLevel.ToString(), GameConfig.GetInstance().GetDailySoloLimit().ToString() });
		} else {
			btn_start.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(68806), EmbeddedResourceLoader.GetInt(68810)));
			txt_tutorial.SetVisible(EmbeddedResourceLoader.GetInt(68814) != 0);
			txt_nivel.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(68818), EmbeddedResourceLoader.GetInt(68822)));
			number.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(68826), EmbeddedResourceLoader.GetInt(68830)));
			txt_dungeon.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(68834), EmbeddedResourceLoader.GetInt(68838)));
			powerButton.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(68842), EmbeddedResourceLoader.GetInt(68846)));
			superJuego.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(68850), EmbeddedResourceLoader.GetInt(68854)));
			grupoStart.SetVisible(EmbeddedResourceLoader.GetInt(68858) != 0);
			err.SetVisible(EmbeddedResourceLoader.GetInt(68862) != 0);
		}
	}

	/// <summary>
	/// Slides the top panel out with a repeating tween, puts the party panel in party mode, and
	/// slides the friend list in from y 328. The back handler reverses both moves: ShowFooterButton
	/// hides the friend list when its tween ends, and the party panel's pending action runs.
	/// </summary>
	private void ShowFriendList() {
		topPanel.ClearEffects();
		topPanel.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(68866), EmbeddedResourceLoader.GetInt(68870), EmbeddedResourceLoader.GetInt(68874), EmbeddedResourceLoader.GetInt(68878)), EmbeddedResourceLoader.GetFloat(68882)), 0.5f, true);

		DFMiniPartyPanel partyPanel = lobbyMaster.GetMiniPartyPanel();
		partyPanel.ShowPartyMode(SecondaryResourceLoader.GetString(110686));

		friendListPanel.ClearEffects();
		friendListPanel.SetPosition(new Vector4(0.0f, 328, 0, 0));
		friendListPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(68910), EmbeddedResourceLoader.GetInt(68914), EmbeddedResourceLoader.GetInt(68918), EmbeddedResourceLoader.GetInt(68922)), EmbeddedResourceLoader.GetFloat(68926)));
		friendListPanel.SetVisible(EmbeddedResourceLoader.GetInt(68930) != 0);

		lobbyMaster.PushBackHandler(new VoidCallback(delegate() {
			friendListPanel.ClearEffects();
			friendListPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(69298), EmbeddedResourceLoader.GetInt(69302), EmbeddedResourceLoader.GetInt(69306), EmbeddedResourceLoader.GetInt(69310)), EmbeddedResourceLoader.GetFloat(69314), new VoidCallback(ShowFooterButton)));

			topPanel.ClearEffects();
			topPanel.SetVisible(true);
			topPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(69322), EmbeddedResourceLoader.GetInt(69326), EmbeddedResourceLoader.GetInt(69330), EmbeddedResourceLoader.GetInt(69334)), EmbeddedResourceLoader.GetFloat(69338)));

			partyPanel.RunPendingAction(SecondaryResourceLoader.GetString(18119));
		}), new AssetsLoadedCallable(delegate(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) {
			partyPanel.SetVisible(EmbeddedResourceLoader.GetInt(69342) != 0);
		}));
	}

	/// <summary>
	/// Uses the cached friends only when the list is non-empty, demo mode is off and the cache is
	/// not stale; otherwise it fetches. The cached entries are copied into a new list, so later
	/// appends to friends leave the cached list unchanged.
	/// </summary>
	private void LoadFriends() {
		if (PlayerProgress.GetInstance().GetFriends() != null && PlayerProgress.GetInstance().GetFriends().Count > 0 && !useDemoFriends) {
			if (!PlayerProgress.GetInstance().AreFriendsStale()) {
				List<StepSchedule> community = PlayerProgress.GetInstance().GetFriends();
				List<StepSchedule> newList = new List<StepSchedule>();
				for (int j = 0; j < community.Count; j += 1) {
					newList.Add(community[j]);
				}
				friends = newList;
				friendPool.Populate(friends.Count, new FriendItemCallback(SetupFriendItem));
				ShowFriendList();
			} else {
				FetchFriends();
			}
		} else {
			FetchFriends();
		}
	}

	/// <summary>
	/// In demo mode it builds five entries by pairing two name arrays by index; the hero id comes
	/// from the second array, and the last login is 0.25 to 1.25 days ago because Random.value is
	/// in [0, 1]. Otherwise it starts from an empty list and requests friends, and OnFriendsLoaded
	/// fills the list.
	/// </summary>
	private void FetchFriends() {
		if (useDemoFriends) {
			friends = new List<StepSchedule>();
			string[] nombres = new string[] {
				"Ilsa",
				"Doran",
				"Mirel",
				"Tovin",
				"Calla"
			};

			string[] lastNames = new string[] {
				"Halvard",
				"Oskeri",
				"Pellam",
				"Quorin",
				"Rastel"
			};

			for (int i = 0; i < lastNames.Length; i += 1) {
				TutorialStep jugador = new TutorialStep(0, DataManager.GetInstance().GetHero(lastNames[i]).GetId(), 0, 0, 0, 0);
				string nombre = nombres[i];
				bool l = false;
				DateTime d = DateTime.Now;
				DateTime date = d.AddDays(-(0.25f + UnityEngine.Random.value));
				TimeSpan time = TimeSpan.FromSeconds(240.0f);
				friends.Add(new StepSchedule(jugador, nombre, l, date, date, 2, time, 1, 0));
			}
			friendPool.Populate(friends.Count, new FriendItemCallback(SetupFriendItem));
			ShowFriendList();
		} else {
			friends = new List<StepSchedule>();
			DFOverlay.GetInstance().ShowLoading();
			Coroutine co = DFNetwork.GetInstance().RequestByIdCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(OnFriendsLoaded));
		}
	}

	/// <summary>
	/// Labels one friend row: non-friends get a translated prefix, then level plus a loaded offset
	/// and the name, comma-separated. Only available entries are clickable, and a click selects
	/// that helper and starts the stage saved in selectedStage.
	/// </summary>
	private void SetupFriendItem(int index, DFSelectFriendItem b) {
		StepSchedule friend = friends[index];
		(b.FindByPath("boton") as DFButton2).ResetState();

		string names = "";

		if (!friend.IsFriend()) {
			names += LocaleSettings.GetInstance().Translate("[$(GUI_VADIO_HOLA)]") + ",";
		}

		names += "" + (friend.GetLevel() + EmbeddedResourceLoader.GetInt(69046)) + "," + friend.GetName();

		b.SetInfo(names);
		b.SetAvatar(friend.GetLeader().GetAvatarName());
		b.SetDetails(LocaleSettings.GetInstance().Translate(SecondaryResourceLoader.GetString(111689)), string.Empty, friend.GetLastLogin());

		if (friend.IsAvailable()) {
			b.SetButtonEnabled(true);
			b.SetSelectable(true);
			b.SetClickHandler(new VoidCallback(delegate() {
				PlayerProgress.GetInstance().SetSelectedFriend(friend);
				StartStage(selectedStage);
			}));
		} else {
			b.SetButtonEnabled(false);
			b.SetSelectable(false);
		}
	}

	/// <summary>
	/// Starts the saved stage with no helper selected.
	/// </summary>
	private void SkipFriend() {
		StepSchedule friend = null;
		PlayerProgress.GetInstance().SetSelectedFriend(friend);
		StartStage(selectedStage);
	}

	/// <summary>
	/// Switching the friend source drops the current list, so the next load rebuilds it from that
	/// source.
	/// </summary>
	public virtual void SetLoading(bool a) {
		useDemoFriends = a;
		friends = null;
	}

	private void OnStageLongPress(int a) { }

	internal void OnFirstModeClicked() {
		SelectMode("dg1");
		RefreshStageList();
	}

	internal void OnSecondModeClicked() {
		// Modes unlock in sequence: "dg2" needs "dg1" cleared, "bs" needs "dg2", and "sj" needs
		// "bs" plus a solo unlock for the chapter.
		if (!PlayerProgress.GetInstance().IsModeCleared(chapter.GetCode(), "dg1")) {
			DFOverlay.GetInstance().ShowMessage("MSG_ERROR_BEFORENORMAL", new string[0], null);
		} else {
			SelectMode("dg2");
			RefreshStageList();
		}
	}

	internal void OnThirdModeClicked() {
		if (!PlayerProgress.GetInstance().IsModeCleared(chapter.GetCode(), "dg2")) {
			DFOverlay.GetInstance().ShowMessage("MSG_ERROR_BEFOREHARD", new string[0], null);
		} else {
			SelectMode("bs");
			RefreshStageList();
		}
	}

	internal void OnFourthModeClicked() {
		if (!PlayerProgress.GetInstance().IsModeCleared(chapter.GetCode(), "bs")) {
			DFOverlay.GetInstance().ShowMessage("MSG_ERROR_BEHINDSOLO", new string[0], null);
		} else if (!DataManager.GetInstance().IsSoloUnlocked(chapter.GetCode())) {
			DFOverlay.GetInstance().ShowMessage("MSG_ERROR_MEDIUM", new string[0], null);
		} else {
			SelectMode("sj");
			RefreshStageList();
		}
	}

	internal void ReloadStages() {
		RefreshStageList();
	}

	/// <summary>
	/// Runs after the last solo clear is used up; it closes the popup and lets the lobby run its
	/// queued callbacks.
	/// </summary>
	internal void CloseAfterAction() {
		DFOverlay.GetInstance().ClosePopup();
		lobbyMaster.ProcessPendingCallbacks();
	}

	internal void CloseAfterRetry() {
		DFOverlay.GetInstance().ClosePopup();
		lobbyMaster.ProcessPendingCallbacks();
	}

	/// <summary>
	/// Runs as the end callback of the effect started in ShowStatus, so the panel hides only after
	/// that effect finishes.
	/// </summary>
	internal void ShowFooter() {
		SetVisible(false);
	}

	internal void ShowFooterButton() {
		friendListPanel.SetVisible(false);
	}

	/// <summary>
	/// Friend data is applied only for status 200, but the list is filled from whatever
	/// PlayerProgress holds either way. A failed request therefore shows the previously cached
	/// friends, or an empty list when there are none, and the friend list still opens.
	/// </summary>
	internal void OnFriendsLoaded(object vo, int a, Dictionary<string, object> b) {
		DFOverlay.GetInstance().HideLoading();
		if (a == 200) {
			PlayerProgress.GetInstance().ApplyFriends(b, EmbeddedResourceLoader.GetInt(69094) != 0);
		}
		List<StepSchedule> loaded = PlayerProgress.GetInstance().GetFriends();
		if (loaded != null) {
			for (int j = 0; j < loaded.Count; j += 1) {
				friends.Add(loaded[j]);
			}
		}
		friendPool.Populate(friends.Count, new FriendItemCallback(SetupFriendItem));
		ShowFriendList();
	}
}
