/*
 * Drives a lobby screen for ranked matches: it shows the player's score, rank and entry count, a
 * fixed set of opponent rows, a reward tier and an item picker, all filled from a server
 * dictionary. OnInitialize caches every child widget and its home position, and ApplyData redraws
 * them from data, keeping that data in pendingData for Refresh. Opponent buttons lead through
 * OpenItemSelection and the confirm button to StartMatch, and its network reply goes to
 * JoinResponseHandler. The ranking, reward and party buttons call SlideOut and push a pair of
 * handlers onto the lobby; the first handler of each pair calls SlideIn. OnTick starts
 * PromptRefresh once the stored data is older than a threshold.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// A panel object whose widgets are all found by path under it. SetLobby must be called before
/// ApplyData, because RefreshPartyPortraits always reads the lobby's mini party panel.
/// </summary>
[Serializable]
public class DFPvpPanel : JObject
{
	/// <summary>
	/// Supplies the leaderboard, mini party and reward tier panels and PushCallback. It is null
	/// until SetLobby runs.
	/// </summary>
	private DFLobbyMaster lobby;

	private JObject headerObject;

	private JTimer seasonTimer;

	private JDynamicText entryCountText;

	private JTimer entryTimer;

	private JObject infoPanel;

	/// <summary>
	/// Home position recorded in OnInitialize. ApplyData resets to it, and SlideOut and SlideIn
	/// tween away from it and back to it.
	/// </summary>
	private Vector4 infoPanelPosition;

	private JDynamicText playerNameText;

	private JDynamicText scoreText;

	private JDynamicText recordText;

	private JDynamicText rankText;

	private JDynamicText percentileText;

	private JDynamicText partyLabelText;

	private DFButton2 partyButton;

	/// <summary>
	/// Portraits for the player's own party, filled in slot order by RefreshPartyPortraits.
	/// </summary>
	private DFHeroPortrait[] partyPortraits;

	/// <summary>
	/// Opponent row roots. The seven arrays below are indexed by the same row slot and sized in
	/// OnInitialize.
	/// </summary>
	private JObject[] opponentRows;

	/// <summary>
	/// Home position of each opponent row, used by ApplyData, SlideOut and SlideIn.
	/// </summary>
	private Vector4[] opponentRowPositions;

	private JDynamicText[] opponentNameTexts;

	private JDynamicText[] opponentScoreTexts;

	private DFButton2[] opponentButtons;

	/// <summary>
	/// Per row, the hero portraits in child-name order. Their count comes from the inner loop in
	/// OnInitialize, not from the team data.
	/// </summary>
	private List<DFHeroPortrait>[] opponentPortraits;

	/// <summary>
	/// Cost parsed for each opponent row by ApplyData. StartMatch copies it into the join request
	/// and refuses slots whose cost is at or below a threshold.
	/// </summary>
	private int[] opponentCosts;

	/// <summary>
	/// Index into the opponent's teams array of the team whose heroes are shown.
	/// JoinResponseHandler passes it to the track it builds.
	/// </summary>
	private int[] opponentTeamIndexes;

	private JObject rewardPanel;

	private Vector4 rewardPanelPosition;

	private JDynamicText rewardTierText;

	private DFRewardItem[] rewardItems;

	private DFButton2 rewardButton;

	private DFButton2 rankingButton;

	private Vector4 rankingButtonPosition;

	private JObject background;

	private Vector4 backgroundPosition;

	private JObject itemPanel;

	private DFButton2[] itemButtons;

	private DFButton2 itemConfirmButton;

	private Vector4 itemPanelPosition;

	/// <summary>
	/// Indexes into the config item array that are currently toggled on. It stays null until
	/// OpenItemSelection first runs, which is why StartMatch checks it for null.
	/// </summary>
	private List<int> selectedItems;

	/// <summary>
	/// Running sum of the costs of selectedItems. ToggleSelection adds or subtracts the cost, and
	/// OpenItemSelection resets it.
	/// </summary>
	private int selectedItemCost;

	/// <summary>
	/// Last dictionary given to ApplyData or SetPendingData. Refresh and RefreshAndRank replay it.
	/// </summary>
	private Dictionary<string, object> pendingData;

	/// <summary>
	/// Time of the last ApplyData. OnTick measures the age of the data from it.
	/// </summary>
	private DateTime lastUpdateTime;

	/// <summary>
	/// Gates the age check in OnTick. It is written by OnInitialize, ApplyData, OnTick and
	/// ClearUpdating.
	/// </summary>
	private bool isTracking;

	public DFPvpPanel()
	{
	}

	/// <summary>
	/// Resolves every child widget once, records home positions, and binds button callbacks. It
	/// must run before any other member, because they all use these cached references. A widget
	/// whose type differs from its cast throws InvalidCastException here.
	/// </summary>
	public override void OnInitialize()
	{
		DFPvpPanel self = this;
		int index;
		index = default(int);
		headerObject = FindChild(Core.SecondaryResourceLoader.bxs(135911));
		seasonTimer = (JTimer)FindByPath(Core.SecondaryResourceLoader.bxs(200540));
		entryCountText = (JDynamicText)FindByPath(Core.SecondaryResourceLoader.bxs(137663));
		entryTimer = (JTimer)FindByPath(Core.SecondaryResourceLoader.bxs(200579));
		infoPanel = FindChild(Core.SecondaryResourceLoader.bxs(200622));
		playerNameText = (JDynamicText)infoPanel.FindByPath(Core.SecondaryResourceLoader.bxs(200651));
		scoreText = (JDynamicText)infoPanel.FindByPath(Core.SecondaryResourceLoader.bxs(200674));
		recordText = (JDynamicText)infoPanel.FindByPath(Core.SecondaryResourceLoader.bxs(200727));
		rankText = (JDynamicText)infoPanel.FindByPath(Core.SecondaryResourceLoader.bxs(200782));
		percentileText = (JDynamicText)infoPanel.FindByPath(Core.SecondaryResourceLoader.bxs(200827));
		partyLabelText = (JDynamicText)infoPanel.FindByPath(Core.SecondaryResourceLoader.bxs(200884));
		partyButton = (DFButton2)infoPanel.FindByPath(Core.SecondaryResourceLoader.bxs(200909));
		// Registers OnPartyButton on the party button. The other buttons are wired the same way
		// through the same member.
		partyButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(OnPartyButton));
		// Portrait children are found by a path prefix joined to the slot number, so the child
		// names must follow that numbering up to the array length.
		partyPortraits = new DFHeroPortrait[Core.EmbeddedResourceLoader.bxn(179560)];
		index = Core.EmbeddedResourceLoader.bxn(179564);
		for (; index < partyPortraits.Length; index += Core.EmbeddedResourceLoader.bxn(179568))
			{
				partyPortraits[index] = (DFHeroPortrait)infoPanel.FindByPath(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(200940), (object)index));
			}
		// Read after the lookups so the stored home position is the layout position before any
		// tween has moved the panel.
		infoPanelPosition = infoPanel.GetPosition();
		// The loop below walks opponentRows.Length and indexes the other seven arrays with the
		// same slot, so each must be at least as long as opponentRows.
		opponentRows = new JObject[Core.EmbeddedResourceLoader.bxn(179572)];
		opponentNameTexts = new JDynamicText[Core.EmbeddedResourceLoader.bxn(179576)];
		opponentScoreTexts = new JDynamicText[Core.EmbeddedResourceLoader.bxn(179580)];
		opponentButtons = new DFButton2[Core.EmbeddedResourceLoader.bxn(179584)];
		opponentPortraits = new List<DFHeroPortrait>[Core.EmbeddedResourceLoader.bxn(179588)];
		opponentRowPositions = new Vector4[Core.EmbeddedResourceLoader.bxn(179592)];
		opponentCosts = new int[Core.EmbeddedResourceLoader.bxn(179596)];
		opponentTeamIndexes = new int[Core.EmbeddedResourceLoader.bxn(179600)];
		index = Core.EmbeddedResourceLoader.bxn(179604);
		int portraitIndex;
		while (index < opponentRows.Length)
		{
			opponentRows[index] = FindChild(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(200975), (object)index));
			opponentNameTexts[index] = (JDynamicText)opponentRows[index].FindChild(Core.SecondaryResourceLoader.bxs(201012));
			opponentScoreTexts[index] = (JDynamicText)opponentRows[index].FindChild(Core.SecondaryResourceLoader.bxs(201027));
			opponentButtons[index] = (DFButton2)opponentRows[index].FindChild(Core.SecondaryResourceLoader.bxs(16446));
			// Each row gets its own list. The inner loop appends portraits by child name, and its
			// range comes from lookups rather than from any array length.
			opponentPortraits[index] = new List<DFHeroPortrait>();
			for (portraitIndex = Core.EmbeddedResourceLoader.bxn(179608); portraitIndex < Core.EmbeddedResourceLoader.bxn(179616); portraitIndex += Core.EmbeddedResourceLoader.bxn(179612))
				{
					opponentPortraits[index].Add((DFHeroPortrait)opponentRows[index].FindChild(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(193834), (object)portraitIndex)));
				}
			// Binding through a separate method creates a fresh SlotCapture per row. Each button
			// then keeps its own slot number instead of reading the shared loop variable later.
			self.BindOpponentButton(opponentButtons[index], index);
			opponentRowPositions[index] = opponentRows[index].GetPosition();
			// Seeds cost and team index before any data arrives, so StartMatch and the join
			// handler have values even for rows ApplyData never filled.
			opponentCosts[index] = Core.EmbeddedResourceLoader.bxn(179620);
			opponentTeamIndexes[index] = Core.EmbeddedResourceLoader.bxn(179624);
			index += Core.EmbeddedResourceLoader.bxn(179628);
		}
		rewardPanel = FindChild(Core.SecondaryResourceLoader.bxs(136636));
		rewardTierText = (JDynamicText)rewardPanel.FindByPath(Core.SecondaryResourceLoader.bxs(201046));
		rewardItems = new DFRewardItem[Core.EmbeddedResourceLoader.bxn(179632)];
		index = Core.EmbeddedResourceLoader.bxn(179636);
		for (; index < rewardItems.Length; index += Core.EmbeddedResourceLoader.bxn(179644))
			{
				// Reward item child names use the index plus a looked-up offset, so their
				// numbering may not start where the loop index starts.
				rewardItems[index] = (DFRewardItem)rewardPanel.FindByPath(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(201069), (object)(index + Core.EmbeddedResourceLoader.bxn(179640))));
			}
		rewardButton = (DFButton2)rewardPanel.FindChild(Core.SecondaryResourceLoader.bxs(201092));
		rewardButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(OnRewardButton));
		rewardPanelPosition = rewardPanel.GetPosition();
		rankingButton = (DFButton2)FindChild(Core.SecondaryResourceLoader.bxs(201115));
		rankingButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(OnRankingButton));
		rankingButtonPosition = rankingButton.GetPosition();
		background = FindChild(Core.SecondaryResourceLoader.bxs(201140));
		backgroundPosition = background.GetPosition();
		itemPanel = FindChild(Core.SecondaryResourceLoader.bxs(201145));
		// Found under itemPanel by the same child name the opponent rows use for their buttons, so
		// the lookup is scoped by parent.
		itemConfirmButton = (DFButton2)itemPanel.FindChild(Core.SecondaryResourceLoader.bxs(16446));
		// One cost label is shared by every item button, so each toggle rewrites the same text.
		JDynamicText costText = (JDynamicText)itemPanel.FindByPath(Core.SecondaryResourceLoader.bxs(201166));
		itemButtons = new DFButton2[Core.EmbeddedResourceLoader.bxn(179648)];
		index = Core.EmbeddedResourceLoader.bxn(179652);
		// The increment clause binds the button only after the body has found it at that index.
		// Reversing the two would bind the previous, still unassigned, element.
		for (; index < itemButtons.Length; self.BindItemButton(itemButtons[index], index, costText), index += Core.EmbeddedResourceLoader.bxn(179656))
			{
				itemButtons[index] = (DFButton2)itemPanel.FindByPath(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(201193), (object)index));
			}
		itemPanelPosition = itemPanel.GetPosition();
		isTracking = Core.EmbeddedResourceLoader.bxn(179660) != 0;
	}

	/// <summary>
	/// Runs only while isTracking holds. Once the hours since lastUpdateTime pass a looked-up
	/// limit, it rewrites the flag, forces an update and calls PromptRefresh. ApplyData renews the
	/// timestamp, so an answered prompt restarts the wait.
	/// </summary>
	public override void OnTick(float deltaTime)
	{
		DFPvpPanel self = this;
		if (isTracking)
		if (!((DateTime.Now - lastUpdateTime).TotalHours <= Core.EmbeddedResourceLoader.bxn(179664)))
		{
			// The flag is rewritten before prompting, so later ticks do not reach PromptRefresh
			// again until the flag is set back.
			isTracking = Core.EmbeddedResourceLoader.bxn(179668) != 0;
			SetForcedUpdate(Core.EmbeddedResourceLoader.bxn(179672) != 0);
			self.PromptRefresh();
		}
	}

	public virtual void ClearUpdating()
	{
		isTracking = Core.EmbeddedResourceLoader.bxn(179676) != 0;
	}

	/// <summary>
	/// Wraps the slot in its own SlotCapture so the click handler later calls OpenItemSelection
	/// with this row's index.
	/// </summary>
	private void BindOpponentButton(DFButton2 button, int slot)
	{
		DFPvpPanel.SlotCapture capture = new DFPvpPanel.SlotCapture();
		capture.Slot = slot;
		button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new DFPvpPanel.SlotClickHandler(this, capture).TriggerSelect));
	}

	/// <summary>
	/// Bundles the button, its item index and the shared cost label. SelectionToggle can then
	/// redraw the button and update the label on each press.
	/// </summary>
	private void BindItemButton(DFButton2 button, int index, JDynamicText label)
	{
		DFPvpPanel.RowCapture capture = new DFPvpPanel.RowCapture();
		capture.Button = button;
		capture.Index = index;
		capture.Label = label;
		capture.Button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new DFPvpPanel.SelectionToggle(capture, this).ToggleSelection));
	}

	/// <summary>
	/// Redraws one item button from the config item at the same index. If there is no config array,
	/// or the index is past its end, it only sets visibility and returns, leaving the children as
	/// they were.
	/// </summary>
	private void UpdateItemButton(DFButton2 button, bool selected, int index)
	{
		Dictionary<string, object>[] items = Core.GameConfig.rkb().__ncf9727309c457cc9ea76b82f();
		if (items == null || items.Length <= index)
		{
			button.SetVisible(Core.EmbeddedResourceLoader.bxn(179680) != 0);
			return;
		}
		button.SetVisible(Core.EmbeddedResourceLoader.bxn(179684) != 0);
		Dictionary<string, object> item = items[index];
		JSprite frameSprite = (JSprite)button.FindChild(Core.SecondaryResourceLoader.bxs(17489));
		JSlicedSprite backSprite = (JSlicedSprite)button.FindChild(Core.SecondaryResourceLoader.bxs(14414));
		JDynamicText costText = (JDynamicText)button.FindChild(Core.SecondaryResourceLoader.bxs(201216));
		JSprite iconSprite = (JSprite)button.FindChild(Core.SecondaryResourceLoader.bxs(201231));
		JDynamicText effectText = (JDynamicText)button.FindChild(Core.SecondaryResourceLoader.bxs(188653));
		// The effect number is the parsed config value scaled by a looked-up factor and formatted.
		// It becomes the only argument of a string code built from a prefix plus the item type, so
		// every item type needs its own entry under that prefix.
		float effectValue = Core.DefaultOptions.stj(item[Core.SecondaryResourceLoader.bxs(201246)]) * Core.EmbeddedResourceLoader.bxn(179688);
		string itemType = item[Core.SecondaryResourceLoader.bxs(146753)] as string;
		JDynamicText effectLabel = effectText;
		string effectCode = RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(141677), itemType);
		string[] effectArgs = new string[Core.EmbeddedResourceLoader.bxn(179692)];
		effectArgs[Core.EmbeddedResourceLoader.bxn(179696)] = effectValue.ToString(Core.SecondaryResourceLoader.bxs(95559));
		effectLabel.SetStringCode(effectCode, effectArgs);
		// Four item types each select an icon. Any other type leaves the icon sprite as the last
		// call set it.
		if (itemType == Core.SecondaryResourceLoader.bxs(107170)) {
			iconSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(141708));
		} else {
			if (itemType == Core.SecondaryResourceLoader.bxs(107189)) {
				iconSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(141735));
			} else {
				if (itemType == Core.SecondaryResourceLoader.bxs(107210)) {
					iconSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(141774));
				} else {
					if (itemType == Core.SecondaryResourceLoader.bxs(107231)) {
						iconSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(141817));
					}
				}
			}
		}
		// The cost is parsed from the item and shown as plain text. ToggleSelection reads the same
		// key to keep selectedItemCost in step.
		int cost = Core.DefaultOptions.cle(item[Core.SecondaryResourceLoader.bxs(9248)]);
		costText.SetText(cost.ToString());
		// The selected flag chooses between two frame and back sprite pairs and two effect text
		// colours. Nothing else differs between the states.
		if (!selected) {
			frameSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(188744));
			backSprite.SetSprite3(Core.SecondaryResourceLoader.bxs(188785));
			effectText.SetBaseColor(new Color((float)Core.EmbeddedResourceLoader.bxn(179700), (float)Core.EmbeddedResourceLoader.bxn(179704), (float)Core.EmbeddedResourceLoader.bxn(179708)));
		} else {
			frameSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(188668));
			backSprite.SetSprite3(Core.SecondaryResourceLoader.bxs(188707));
			effectText.SetBaseColor(new Color((float)Core.EmbeddedResourceLoader.bxn(179712), (float)Core.EmbeddedResourceLoader.bxn(179716), (float)Core.EmbeddedResourceLoader.bxn(179720)));
		}
	}

	/// <summary>
	/// Must be called before ApplyData and before any button handler, since they all dereference
	/// lobby.
	/// </summary>
	public virtual void SetLobby(DFLobbyMaster lobbyMaster)
	{
		lobby = lobbyMaster;
	}

	/// <summary>
	/// Redraws the whole panel from a server dictionary; a null dictionary is accepted and shows
	/// defaults. It keeps data for Refresh, resets each section's tweens and position, fills every
	/// section, and, if the data holds ranking entries, hands it on to the leaderboard panel.
	/// </summary>
	public virtual void ApplyData(Dictionary<string, object> data)
	{
		DFPvpPanel self = this;
		int rowIndex; int winCount; int lossCount; int score; Dictionary<string, object>[] opponents; int rank; float rankRatio; DateTime seasonEnd; float remainingSeconds; float totalPlayers; Core.PlayerProgress progress; int maxEntries; int entries; int daysLeft; int filledRows; int index; string opponentName; int opponentScore; int[] teamIds; int teamIndex; object[] teams; int[] lastTeam; int slot; int[] team; Dictionary<string, object>[] tiers; Dictionary<string, object> matchedTier; float tierThreshold; int tierIndex; Dictionary<string, object>[] rewards, rankingEntries; DFPvpPanel.LeaderboardRefreshCapture leaderboardCapture = new DFPvpPanel.LeaderboardRefreshCapture();
		// Storing, timestamping and re-arming tracking come first, so the OnTick age check counts
		// from this redraw.
		pendingData = data;
		lastUpdateTime = DateTime.Now;
		isTracking = Core.EmbeddedResourceLoader.bxn(179724) != 0;
		SetForcedUpdate(Core.EmbeddedResourceLoader.bxn(179728) != 0);
		// Each section has its running effects cleared before its position is reset. Otherwise a
		// tween left over from SlideOut or SlideIn would keep moving it after the reset.
		itemPanel.ClearEffects();
		itemPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(179732) != 0);
		infoPanel.ClearEffects();
		infoPanel.SetPosition(infoPanelPosition);
		infoPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(179736) != 0);
		rowIndex = Core.EmbeddedResourceLoader.bxn(179740);
		// The iterator clause runs after the body, so each row's effects are cleared before its
		// home position and visibility are set.
		for (; rowIndex < opponentRows.Length; opponentRows[rowIndex].SetPosition(opponentRowPositions[rowIndex]), opponentRows[rowIndex].SetVisible(Core.EmbeddedResourceLoader.bxn(179744) != 0), rowIndex += Core.EmbeddedResourceLoader.bxn(179748))
			{
				opponentRows[rowIndex].ClearEffects();
			}
		rewardPanel.ClearEffects();
		rewardPanel.SetPosition(rewardPanelPosition);
		rewardPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(179752) != 0);
		rankingButton.ClearEffects();
		rankingButton.SetPosition(rankingButtonPosition);
		rankingButton.SetVisible(Core.EmbeddedResourceLoader.bxn(179756) != 0);
		background.ClearEffects();
		// The background alone gets a fresh alpha and a timed move tween on every redraw.
		background.SetAlpha((float)Core.EmbeddedResourceLoader.bxn(179760));
		background.SetVisible(Core.EmbeddedResourceLoader.bxn(179764) != 0);
		background.SetPosition(backgroundPosition);
		background.AddEffectWithDuration(new Core.TimedMoveTween(Core.EmbeddedResourceLoader.bxn(179768), Core.EmbeddedResourceLoader.ste(179772), Core.EmbeddedResourceLoader.ste(179776), (float)Core.EmbeddedResourceLoader.bxn(179780), Core.EmbeddedResourceLoader.bxn(179784) != 0), Core.EmbeddedResourceLoader.ste(179788));
		// Defaults used when data is null or a key is absent. Every key below is optional and read
		// only if present.
		winCount = Core.EmbeddedResourceLoader.bxn(179792);
		lossCount = Core.EmbeddedResourceLoader.bxn(179796);
		score = Core.EmbeddedResourceLoader.bxn(179800);
		opponents = null;
		rank = Core.EmbeddedResourceLoader.bxn(179804);
		rankRatio = Core.EmbeddedResourceLoader.bxn(179808);
		// The season end defaults to a looked-up number of days from now. A remaining-seconds
		// value in the data replaces it.
		seasonEnd = DateTime.Now.AddDays((double)Core.EmbeddedResourceLoader.bxn(179812));
		if ((object)data != null) {
			if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(137363))) {
				// For example, 200000 remaining seconds sets seasonEnd about 2.31 days ahead.
				remainingSeconds = Core.DefaultOptions.stj(data[Core.SecondaryResourceLoader.bxs(137363)]);
				seasonEnd = DateTime.Now.AddSeconds((double)remainingSeconds);
			}
			if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(201257))) { winCount = Core.DefaultOptions.cle(data[Core.SecondaryResourceLoader.bxs(201257)]); }
			if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(201272))) { lossCount = Core.DefaultOptions.cle(data[Core.SecondaryResourceLoader.bxs(201272)]); }
			if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(113782))) { score = Core.DefaultOptions.cle(data[Core.SecondaryResourceLoader.bxs(113782)]); }
			if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(201289))) { opponents = data[Core.SecondaryResourceLoader.bxs(201289)] as Dictionary<string, object>[]; }
			if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(158706))) { rank = Core.DefaultOptions.cle(data[Core.SecondaryResourceLoader.bxs(158706)]); }
			if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(113889)))
			{
				totalPlayers = Core.DefaultOptions.stj(data[Core.SecondaryResourceLoader.bxs(113889)]);
				// The ratio needs rank, which is parsed a few lines above in the same block.
				// Moving the rank read below this line would divide the default instead. With rank
				// 50 and totalPlayers 1000 the ratio is 0.05. When totalPlayers is at or below the
				// threshold, rankRatio keeps its default.
				if (!(totalPlayers <= Core.EmbeddedResourceLoader.bxn(179816))) { rankRatio = (float)rank / totalPlayers; }
			}
		}
		progress = Core.PlayerProgress.mbt();
		maxEntries = progress.__n5d9ae980408df9325fbc46da();
		entries = progress.__n843c31b0edd6b40adaecd13c();
		// Text is the entry count, a separator string and the maximum, joined by string
		// concatenation.
		entryCountText.SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)entries, Core.SecondaryResourceLoader.bxs(930)), (object)maxEntries));
		// The two branches differ in the timer's visibility flag and the text position. Only the
		// branch below the maximum gives the entry timer an end time.
		if (entries >= maxEntries) {
			entryTimer.SetVisible(Core.EmbeddedResourceLoader.bxn(179820) != 0);
			entryCountText.SetPosition(new Vector4(Core.EmbeddedResourceLoader.ste(179824), (float)Core.EmbeddedResourceLoader.bxn(179828), (float)Core.EmbeddedResourceLoader.bxn(179832), (float)Core.EmbeddedResourceLoader.bxn(179836)));
		} else {
			entryTimer.SetVisible(Core.EmbeddedResourceLoader.bxn(179840) != 0);
			entryTimer.SetEndTime(progress.__n57919815ac602d27936064c4());
			entryCountText.SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.bxn(179844), (float)Core.EmbeddedResourceLoader.bxn(179848), (float)Core.EmbeddedResourceLoader.bxn(179852), (float)Core.EmbeddedResourceLoader.bxn(179856)));
		}
		// The cast truncates toward zero, so 2.31 remaining days gives 2.
		daysLeft = (int)(seasonEnd - DateTime.Now).TotalDays;
		// Above the threshold the timer is reset and shows a fixed days text. Otherwise it gets a
		// countdown string code with one empty argument and an end time to count toward.
		if (daysLeft > Core.EmbeddedResourceLoader.bxn(179860)) {
			seasonTimer.Reset();
			JTimer daysTimer = seasonTimer;
			string daysCode = Core.SecondaryResourceLoader.bxs(201308);
			string[] daysArgs = new string[Core.EmbeddedResourceLoader.bxn(179864)];
			daysArgs[Core.EmbeddedResourceLoader.bxn(179868)] = daysLeft.ToString();
			((JDynamicText)daysTimer).SetStringCode(daysCode, daysArgs);
		} else {
			JTimer countdownTimer = seasonTimer;
			string countdownCode = Core.SecondaryResourceLoader.bxs(201355);
			string[] countdownArgs = new string[Core.EmbeddedResourceLoader.bxn(179872)];
			countdownArgs[Core.EmbeddedResourceLoader.bxn(179876)] = string.Empty;
			((JDynamicText)countdownTimer).SetStringCode(countdownCode, countdownArgs);
			seasonTimer.SetEndTime(seasonEnd);
		}
		playerNameText.SetText(Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n68aa2e2ee5dff96e3355e6c7());
		scoreText.SetText(score.ToString());
		// Ranks at or above a looked-up floor are formatted through a string code. Anything lower
		// shows a fixed placeholder string, and so do the percentile and the empty opponent rows.
		if (rank >= Core.EmbeddedResourceLoader.bxn(179880)) {
			JDynamicText rankLabel = rankText;
			string rankCode = Core.SecondaryResourceLoader.bxs(113912);
			string[] rankArgs = new string[Core.EmbeddedResourceLoader.bxn(179884)];
			rankArgs[Core.EmbeddedResourceLoader.bxn(179888)] = rank.ToString();
			rankLabel.SetStringCode(rankCode, rankArgs);
		} else { rankText.SetText(Core.SecondaryResourceLoader.bxs(95490)); }
		// The percentile is rankRatio scaled by a looked-up factor, formatted, with a suffix
		// string appended.
		if (!(rankRatio <= Core.EmbeddedResourceLoader.bxn(179892))) {
			JDynamicText percentileLabel = percentileText;
			float percent = rankRatio * Core.EmbeddedResourceLoader.bxn(179896);
			percentileLabel.SetText(RuntimeServices.op_Addition(percent.ToString(Core.SecondaryResourceLoader.bxs(15490)), Core.SecondaryResourceLoader.bxs(2519)));
		} else { percentileText.SetText(Core.SecondaryResourceLoader.bxs(95490)); }
		JDynamicText recordLabel = recordText;
		string recordCode = Core.SecondaryResourceLoader.bxs(134650);
		string[] recordArgs = new string[Core.EmbeddedResourceLoader.bxn(179900)];
		recordArgs[Core.EmbeddedResourceLoader.bxn(179904)] = winCount.ToString();
		recordArgs[Core.EmbeddedResourceLoader.bxn(179908)] = lossCount.ToString();
		recordLabel.SetStringCode(recordCode, recordArgs);
		// Tracks how far the opponent loop got. The clearing loop below starts from it, so only
		// rows with no opponent entry get placeholders.
		filledRows = Core.EmbeddedResourceLoader.bxn(179912);
		if (opponents != null) {
			index = Core.EmbeddedResourceLoader.bxn(179916);
			// Precondition: the server list must not be longer than opponentRows, because the same
			// index writes into the fixed-size row arrays.
			while (index < opponents.Length)
			{
				opponentName = Core.SecondaryResourceLoader.bxs(201396);
				opponentScore = Core.EmbeddedResourceLoader.bxn(179920);
				// A null entry keeps the default name and score, and leaves this row's cost, team
				// index and portraits as the previous ApplyData set them.
				if ((object)opponents[index] != null) {
					if (opponents[index].ContainsKey(Core.SecondaryResourceLoader.bxs(1837))) { opponentName = opponents[index][Core.SecondaryResourceLoader.bxs(1837)] as string; }
					if (opponents[index].ContainsKey(Core.SecondaryResourceLoader.bxs(113782))) { opponentScore = Core.DefaultOptions.cle(opponents[index][Core.SecondaryResourceLoader.bxs(113782)]); }
					// A missing cost key stores a looked-up default, so StartMatch still has a
					// value to test.
					if (opponents[index].ContainsKey(Core.SecondaryResourceLoader.bxs(100558))) { opponentCosts[index] = Core.DefaultOptions.cle(opponents[index][Core.SecondaryResourceLoader.bxs(100558)]); } else { opponentCosts[index] = Core.EmbeddedResourceLoader.bxn(179924); }
					teamIds = null;
					teamIndex = Core.EmbeddedResourceLoader.bxn(179928);
					if (opponents[index].ContainsKey(Core.SecondaryResourceLoader.bxs(128637)))
					{
						// A teams value that is not an object array gives null here, and the row
						// then sets all its portraits from one visibility flag.
						teams = opponents[index][Core.SecondaryResourceLoader.bxs(128637)] as object[];
						if (teams != null)
						{
							// The last team wins if its id array is longer than a threshold.
							// Otherwise the earlier entries are scanned in order and the first one
							// that qualifies is used. stm turns each entry into an int array or
							// null.
							lastTeam = Core.DefaultOptions.stm(teams[teams.Length - Core.EmbeddedResourceLoader.bxn(179932)]);
							if (lastTeam != null && lastTeam.Length > Core.EmbeddedResourceLoader.bxn(179936))
							{
								teamIds = lastTeam;
								teamIndex = teams.Length - Core.EmbeddedResourceLoader.bxn(179940);
							}
							else
							{
								slot = Core.EmbeddedResourceLoader.bxn(179944);
								while (slot < teams.Length - Core.EmbeddedResourceLoader.bxn(179956))
								{
									team = Core.DefaultOptions.stm(teams[slot]);
									if (team != null) { if (team.Length > Core.EmbeddedResourceLoader.bxn(179948)) { teamIds = team; teamIndex = slot; break; } }
									slot += Core.EmbeddedResourceLoader.bxn(179952);
								}
							}
						}
					}
					// Written even when no team qualified, in which case it holds the looked-up
					// default from above.
					opponentTeamIndexes[index] = teamIndex;
					if (teamIds != null)
					{
						slot = Core.EmbeddedResourceLoader.bxn(179964);
						while (slot < teamIds.Length)
						{
							// Each hero id sets one portrait, placed along one axis at a looked-up
							// base plus slot times a step. Teams shorter than a threshold get a
							// different offset. teamIds must not be longer than the row's portrait
							// list.
							opponentPortraits[index][slot].SetPortrait(teamIds[slot]);
							opponentPortraits[index][slot].SetVisible(Core.EmbeddedResourceLoader.bxn(179968) != 0);
							opponentPortraits[index][slot].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.bxn(179972), (float)Core.EmbeddedResourceLoader.bxn(179976), (float)(Core.EmbeddedResourceLoader.bxn(179980) + slot * Core.EmbeddedResourceLoader.bxn(179984)), (float)Core.EmbeddedResourceLoader.bxn(179988)));
							if (teamIds.Length < Core.EmbeddedResourceLoader.bxn(179992)) { opponentPortraits[index][slot].SetOffset(new Vector2((float)Core.EmbeddedResourceLoader.bxn(179996), (float)Core.EmbeddedResourceLoader.bxn(180000))); } else { opponentPortraits[index][slot].SetOffset(new Vector2((float)Core.EmbeddedResourceLoader.bxn(180004), (float)Core.EmbeddedResourceLoader.bxn(180008))); }
							slot += Core.EmbeddedResourceLoader.bxn(180012);
						}
						// Portraits past the team's length all get the same visibility flag, so
						// fewer heroes than slots leaves the rest in one state.
						for (; slot < opponentPortraits[index].Count; slot += Core.EmbeddedResourceLoader.bxn(180020)) { opponentPortraits[index][slot].SetVisible(Core.EmbeddedResourceLoader.bxn(180016) != 0); }
					} else {
						slot = Core.EmbeddedResourceLoader.bxn(180024);
						for (; slot < opponentPortraits[index].Count; slot += Core.EmbeddedResourceLoader.bxn(180032)) { opponentPortraits[index][slot].SetVisible(Core.EmbeddedResourceLoader.bxn(180028) != 0); }
					}
				}
				opponentNameTexts[index].SetText(opponentName);
				opponentScoreTexts[index].SetText(opponentScore.ToString());
				opponentButtons[index].SetEnabled(Core.EmbeddedResourceLoader.bxn(180036) != 0);
				filledRows = index + Core.EmbeddedResourceLoader.bxn(180040);
				index += Core.EmbeddedResourceLoader.bxn(180044);
			}
		}
		// Rows from filledRows to the end get placeholder text and a separate enabled flag, so
		// stale opponents from an earlier call are not shown.
		index = filledRows;
		for (; index < opponentRows.Length; index += Core.EmbeddedResourceLoader.bxn(180052))
		{
			opponentNameTexts[index].SetText(Core.SecondaryResourceLoader.bxs(95490));
			opponentScoreTexts[index].SetText(Core.SecondaryResourceLoader.bxs(95490));
			opponentButtons[index].SetEnabled(Core.EmbeddedResourceLoader.bxn(180048) != 0);
		}
		// Tiers are checked in config order, and the first one whose scaled threshold is not below
		// rankRatio wins, provided rankRatio is above a floor. Ordering tiers by ascending
		// threshold therefore picks the tightest one. With a ratio of 0.05 and scaled thresholds
		// of 0.01, 0.1 and 0.5, the second tier matches.
		tiers = Core.GameConfig.rkb().__n57919815ac602d27936064c4();
		matchedTier = null;
		tierThreshold = Core.EmbeddedResourceLoader.bxn(180056);
		tierIndex = Core.EmbeddedResourceLoader.bxn(180060);
		if (tiers != null) {
			index = Core.EmbeddedResourceLoader.bxn(180064);
			for (; index < tiers.Length; index += Core.EmbeddedResourceLoader.bxn(180076))
			{
				tierThreshold = Core.DefaultOptions.stj(tiers[index][Core.SecondaryResourceLoader.bxs(114141)]) / Core.EmbeddedResourceLoader.ste(180068);
				if (!(rankRatio > tierThreshold) && !(rankRatio <= Core.EmbeddedResourceLoader.bxn(180072))) {
					matchedTier = tiers[index];
					tierIndex = index;
					break;
				}
			}
		}
		if ((object)matchedTier != null) {
			rewardTierText.SetVisible(Core.EmbeddedResourceLoader.bxn(180080) != 0);
			JDynamicText tierLabel = rewardTierText;
			string tierCode = Core.SecondaryResourceLoader.bxs(201415);
			string[] tierArgs = new string[Core.EmbeddedResourceLoader.bxn(180084)];
			// The tier label shows the tier's position plus a looked-up offset, and its threshold
			// scaled and formatted with the same format string as the percentile.
			tierArgs[Core.EmbeddedResourceLoader.bxn(180088)] = (tierIndex + Core.EmbeddedResourceLoader.bxn(180092)).ToString();
			tierArgs[Core.EmbeddedResourceLoader.bxn(180096)] = (tierThreshold * Core.EmbeddedResourceLoader.bxn(180100)).ToString(Core.SecondaryResourceLoader.bxs(15490));
			tierLabel.SetStringCode(tierCode, tierArgs);
			rewards = Core.StringTable2.rkj(matchedTier);
			index = Core.EmbeddedResourceLoader.bxn(180104);
			// Rewards fill items up to the smaller of the two counts, and the iterator sets
			// visibility after each assignment. Any items left over get the other flag in the next
			// loop.
			for (; index < Mathf.Min(rewards.Length, rewardItems.Length); rewardItems[index].SetVisible(Core.EmbeddedResourceLoader.bxn(180108) != 0), index += Core.EmbeddedResourceLoader.bxn(180112))
				{
					rewardItems[index].__nd41ab920863795a707bd1797(rewards[index]);
				}
			for (; index < rewardItems.Length; index += Core.EmbeddedResourceLoader.bxn(180120)) { rewardItems[index].SetVisible(Core.EmbeddedResourceLoader.bxn(180116) != 0); }
		} else {
			rewardTierText.SetVisible(Core.EmbeddedResourceLoader.bxn(180124) != 0);
			// With no matching tier, a fixed string code replaces the tier label and every reward
			// item gets one visibility flag.
			rewardTierText.SetStringCode(Core.SecondaryResourceLoader.bxs(114213));
			index = Core.EmbeddedResourceLoader.bxn(180128);
			for (; index < rewardItems.Length; index += Core.EmbeddedResourceLoader.bxn(180136)) { rewardItems[index].SetVisible(Core.EmbeddedResourceLoader.bxn(180132) != 0); }
		}
		// The party portraits are redrawn on each apply, so a party change made elsewhere appears
		// after the next redraw.
		self.RefreshPartyPortraits();
		SetVisible(Core.EmbeddedResourceLoader.bxn(180140) != 0);
		rankingEntries = null;
		if (data != null && data.ContainsKey(Core.SecondaryResourceLoader.bxs(158555))) { rankingEntries = data[Core.SecondaryResourceLoader.bxs(158555)] as Dictionary<string, object>[]; }
		// A ranking list in the data switches the screen to the leaderboard. The sections are
		// hidden, the leaderboard panel receives the whole dictionary, and a refresh pair is
		// pushed whose success handler brings the sections back with SlideIn.
		if (rankingEntries != null) {
			self.HideSections();
			leaderboardCapture.Panel = lobby.GetLeaderboardPanel();
			leaderboardCapture.Panel.ApplyLeaderboardData(data);
			lobby.PushCallback(new CompilerGenerated.VoidCallback(new DFPvpPanel.RankRefreshHandler(leaderboardCapture, this).RefreshAfterSuccess), new CompilerGenerated.AssetsLoadedCallable(new DFPvpPanel.RankRefreshFailHandler(leaderboardCapture).HandleRefreshFailure));
		}
	}

	/// <summary>
	/// Stores data without redrawing. The next Refresh or RefreshAndRank draws it.
	/// </summary>
	public virtual void SetPendingData(Dictionary<string, object> data)
	{
		pendingData = data;
	}

	public virtual void Refresh()
	{
		ApplyData(pendingData);
	}

	/// <summary>
	/// Redraws from pendingData, then opens the leaderboard panel over the hidden sections. If
	/// pendingData carries ranking entries, ApplyData has already pushed one callback pair, and
	/// this call pushes a second.
	/// </summary>
	public virtual void RefreshAndRank()
	{
		DFPvpPanel self = this;
		DFPvpPanel.LeaderboardCapture capture = new DFPvpPanel.LeaderboardCapture();
		ApplyData(pendingData);
		self.HideSections();
		capture.Panel = lobby.GetLeaderboardPanel();
		capture.Panel.OnOpen();
		lobby.PushCallback(new CompilerGenerated.VoidCallback(new DFPvpPanel.RankRefreshHandler2(capture, this).RefreshAfterSuccessAlt), new CompilerGenerated.AssetsLoadedCallable(new DFPvpPanel.RankRefreshFailHandler2(capture).HandleRefreshFailureAlt));
	}

	private void PromptRefresh()
	{
		// Shows the retry message only when the progress check on a key passes and the tutorial
		// has no title. Its callback ShowRetryPrompt requests fresh data.
		if (Core.PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(Core.SecondaryResourceLoader.bxs(6495))) { if (String.IsNullOrEmpty(DFUITutorial.GetInstance().GetTitle())) { DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(201458), new string[Core.EmbeddedResourceLoader.bxn(180144)], new CompilerGenerated.VoidCallback(ShowRetryPrompt)); } }
	}

	/// <summary>
	/// Reads the saved party index from the mini party panel, shows its label, and fills one
	/// portrait per hero id. An id with no hero entry gets a fallback face index instead of a
	/// portrait. The id list must not be longer than partyPortraits.
	/// </summary>
	private void RefreshPartyPortraits()
	{
		int partyIndex = lobby.GetMiniPartyPanel().GetSavedValue(Core.SecondaryResourceLoader.bxs(6495));
		partyLabelText.SetText(lobby.GetMiniPartyPanel().FormatPageLabel(partyIndex));
		List<int> heroIds = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nf299791cddd3d6664f667084(partyIndex);
		int slot = Core.EmbeddedResourceLoader.bxn(180148);
		if ((object)heroIds != null) for (; slot < heroIds.Count; slot += Core.EmbeddedResourceLoader.bxn(180200))
		{
			Core.TutorialStep hero = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9d1e0e2d9459d06523ad13e2(heroIds[slot]);
			if (hero != null) { partyPortraits[slot].SetPortrait(hero.__n77adfc95029e73b173f60e55()); } else { partyPortraits[slot].SetFaceIndex(Core.EmbeddedResourceLoader.bxn(180152)); }
			// Uses the same linear layout as the opponent portraits: a looked-up base plus slot
			// times a step, with the offset chosen by party size.
			partyPortraits[slot].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.bxn(180156), (float)Core.EmbeddedResourceLoader.bxn(180160), (float)(Core.EmbeddedResourceLoader.bxn(180164) + slot * Core.EmbeddedResourceLoader.bxn(180168)), (float)Core.EmbeddedResourceLoader.bxn(180172)));
			if (heroIds.Count < Core.EmbeddedResourceLoader.bxn(180176)) { partyPortraits[slot].SetOffset(new Vector2((float)Core.EmbeddedResourceLoader.bxn(180180), (float)Core.EmbeddedResourceLoader.bxn(180184))); } else { partyPortraits[slot].SetOffset(new Vector2((float)Core.EmbeddedResourceLoader.bxn(180188), (float)Core.EmbeddedResourceLoader.bxn(180192))); }
			partyPortraits[slot].SetVisible(Core.EmbeddedResourceLoader.bxn(180196) != 0);
		}
		// Slots after the last hero all get one visibility flag. A null id list sends every slot
		// through this loop.
		for (; slot < partyPortraits.Length; slot += Core.EmbeddedResourceLoader.bxn(180208)) { partyPortraits[slot].SetVisible(Core.EmbeddedResourceLoader.bxn(180204) != 0); }
	}

	/// <summary>
	/// Opens the item picker for an opponent slot, but only if the saved party passes a size check;
	/// otherwise it shows a message and changes nothing. The slot is kept in a TeamCapture so the
	/// confirm button later starts the match for it.
	/// </summary>
	private void OpenItemSelection(int slot)
	{
		DFPvpPanel self = this;
		int partyIndex; int index; JDynamicText costText; DFPvpPanel.TeamCapture capture = new DFPvpPanel.TeamCapture();
		capture.Team = slot;
		partyIndex = lobby.GetMiniPartyPanel().GetSavedValue(Core.SecondaryResourceLoader.bxs(6495));
		if (Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nab897fbdedfa502b2d839b6a(partyIndex) > Core.EmbeddedResourceLoader.bxn(180212))
		{
			self.SlideOut();
			itemPanel.ClearEffects();
			// The item panel is placed at an offset from home and then tweened back to home, so it
			// moves in from the side.
			itemPanel.SetPosition(itemPanelPosition + new Vector4((float)Core.EmbeddedResourceLoader.bxn(180216), (float)Core.EmbeddedResourceLoader.bxn(180220), (float)Core.EmbeddedResourceLoader.bxn(180224), (float)Core.EmbeddedResourceLoader.bxn(180228)));
			itemPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(180232) != 0);
			itemPanel.AddEffect(new Core.ShakeTween(itemPanelPosition, Core.EmbeddedResourceLoader.ste(180236)));
			itemConfirmButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new DFPvpPanel.TeamSelectHandler(capture, this).SelectTeamFromCapture));
			// Selection state is rebuilt on each open. Earlier toggles are dropped, and every
			// button is redrawn with the same selected flag.
			selectedItemCost = Core.EmbeddedResourceLoader.bxn(180240);
			selectedItems = new List<int>();
			index = Core.EmbeddedResourceLoader.bxn(180244);
			for (; index < itemButtons.Length; index += Core.EmbeddedResourceLoader.bxn(180252)) { self.UpdateItemButton(itemButtons[index], Core.EmbeddedResourceLoader.bxn(180248) != 0, index); }
			costText = (JDynamicText)itemPanel.FindByPath(Core.SecondaryResourceLoader.bxs(201166));
			// The label starts at the progress value with nothing spent. ToggleSelection later
			// shows that value minus selectedItemCost.
			costText.SetText(Core.PlayerProgress.mbt().__n58f7b0780592032e4d8602a3().ToString());
			lobby.PushCallback(new CompilerGenerated.VoidCallback(ResetTeamAndSlide), new CompilerGenerated.AssetsLoadedCallable(HandleAssetsLoaded));
		} else { DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(110556), new string[Core.EmbeddedResourceLoader.bxn(180256)], null); }
	}

	/// <summary>
	/// Joins the match for a row. If the row's stored cost is at or below a threshold, it only
	/// shows a message. Otherwise it collects the type strings of the selected items, updates the
	/// saved party through progress, and sends the slot, names and party index in a network
	/// request.
	/// </summary>
	private void StartMatch(int slot)
	{
		Dictionary<string, object>[] items; int index; int itemIndex; int partyIndex;
		DFPvpPanel.JoinCapture capture = new DFPvpPanel.JoinCapture();
		capture.Slot = slot;
		capture.Cost = opponentCosts[capture.Slot];
		if (capture.Cost <= Core.EmbeddedResourceLoader.bxn(180260)) { DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(17793), new string[Core.EmbeddedResourceLoader.bxn(180264)], null); } else
		{
			capture.Names = new List<string>();
			items = Core.GameConfig.rkb().__ncf9727309c457cc9ea76b82f();
			if ((object)selectedItems != null) {
				index = Core.EmbeddedResourceLoader.bxn(180268);
				for (; index < selectedItems.Count; index += Core.EmbeddedResourceLoader.bxn(180276))
				{
					itemIndex = selectedItems[index];
					// Indexes outside the looked-up floor and the config array length are skipped
					// rather than sent.
					if (itemIndex >= Core.EmbeddedResourceLoader.bxn(180272)) { if (itemIndex < items.Length) { capture.Names.Add(items[itemIndex][Core.SecondaryResourceLoader.bxs(146753)] as string); } }
				}
			}
			partyIndex = lobby.GetMiniPartyPanel().GetSavedValue(Core.SecondaryResourceLoader.bxs(6495));
			Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9dcf97a184f32623d11a7312(partyIndex);
			DFOverlay.GetInstance().ShowLoading();
			// JoinResponseHandler keeps the capture, so the reply can read this slot's cost and
			// item names after the call returns.
			DFNetwork.GetInstance().RequestNamesCoroutine(capture.Slot, capture.Names.ToArray(), partyIndex, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFPvpPanel.JoinResponseHandler(this, capture).HandleJoinCallback));
		}
	}

	/// <summary>
	/// Opens the party chooser with CheckPartyReady as its entry callback, slides this panel out,
	/// and pushes a pair whose success handler redraws the party portraits and slides back in.
	/// </summary>
	private void OnPartyButton()
	{
		DFPvpPanel self = this;
		DFPvpPanel.PartyCapture capture = new DFPvpPanel.PartyCapture();
		capture.Party = lobby.GetMiniPartyPanel();
		capture.Party.ShowSelectableEntry(Core.SecondaryResourceLoader.bxs(110686), new CompilerGenerated.VoidCallback(new DFPvpPanel.PartyStartCheck(this, capture).CheckPartyReady));
		self.SlideOut();
		capture.Party.GetSavedValue(Core.SecondaryResourceLoader.bxs(6495));
		lobby.PushCallback(new CompilerGenerated.VoidCallback(new DFPvpPanel.PartyStartHandler(capture, this).StartPartySuccess), new CompilerGenerated.AssetsLoadedCallable(new DFPvpPanel.PartyStartFailHandler(capture).HandleStartFailure));
	}

	/// <summary>
	/// Shows loading, then requests the ranking lookup. HandleRankingResponse hides the loading in
	/// both outcomes.
	/// </summary>
	private void OnRankingButton()
	{
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestLookupCoroutine(Core.SecondaryResourceLoader.bxs(158947), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(HandleRankingResponse));
	}

	/// <summary>
	/// Slides out, opens the reward tier panel with its default tiers, and pushes a pair whose
	/// success handler returns here with SlideIn.
	/// </summary>
	private void OnRewardButton()
	{
		DFPvpPanel self = this;
		DFPvpPanel.RewardCapture capture = new DFPvpPanel.RewardCapture();
		self.SlideOut();
		capture.Panel = lobby.GetRewardTierPanel();
		capture.Panel.ShowDefaultTiers();
		lobby.PushCallback(new CompilerGenerated.VoidCallback(new DFPvpPanel.RewardSuccessHandler(this, capture).ShowRewardSuccess), new CompilerGenerated.AssetsLoadedCallable(new DFPvpPanel.RewardFailHandler(capture).HandleRewardFailure));
	}

	/// <summary>
	/// Tweens every section from its current place toward its home position plus an offset, all
	/// over the same duration, after clearing earlier effects so two tweens never run on one
	/// widget. The item panel is not part of this.
	/// </summary>
	private void SlideOut()
	{
		float duration = Core.EmbeddedResourceLoader.ste(180280);
		infoPanel.ClearEffects();
		infoPanel.AddEffectWithRepeat(new Core.ShakeTween(infoPanelPosition + new Vector4((float)Core.EmbeddedResourceLoader.bxn(180284), (float)Core.EmbeddedResourceLoader.bxn(180288), (float)Core.EmbeddedResourceLoader.bxn(180292), (float)Core.EmbeddedResourceLoader.bxn(180296)), duration), (float)Core.EmbeddedResourceLoader.bxn(180300), Core.EmbeddedResourceLoader.bxn(180304) != 0);
		background.ClearEffects();
		background.AddEffectWithRepeat(new Core.ShakeTween(backgroundPosition + new Vector4(Core.EmbeddedResourceLoader.ste(180308), (float)Core.EmbeddedResourceLoader.bxn(180312), (float)Core.EmbeddedResourceLoader.bxn(180316), (float)Core.EmbeddedResourceLoader.bxn(180320)), duration), (float)Core.EmbeddedResourceLoader.bxn(180324), Core.EmbeddedResourceLoader.bxn(180328) != 0);
		// The iterator clause adds each row's tween after the body has cleared that row's effects.
		for (int index = Core.EmbeddedResourceLoader.bxn(180332); index < opponentRows.Length; opponentRows[index].AddEffectWithRepeat(new Core.ShakeTween(opponentRowPositions[index] + new Vector4((float)Core.EmbeddedResourceLoader.bxn(180336), (float)Core.EmbeddedResourceLoader.bxn(180340), (float)Core.EmbeddedResourceLoader.bxn(180344), (float)Core.EmbeddedResourceLoader.bxn(180348)), duration), (float)Core.EmbeddedResourceLoader.bxn(180352), Core.EmbeddedResourceLoader.bxn(180356) != 0), index += Core.EmbeddedResourceLoader.bxn(180360)) { opponentRows[index].ClearEffects(); }
		rewardPanel.ClearEffects();
		rewardPanel.AddEffectWithRepeat(new Core.ShakeTween(rewardPanelPosition + new Vector4(Core.EmbeddedResourceLoader.ste(180364), (float)Core.EmbeddedResourceLoader.bxn(180368), (float)Core.EmbeddedResourceLoader.bxn(180372), (float)Core.EmbeddedResourceLoader.bxn(180376)), duration), (float)Core.EmbeddedResourceLoader.bxn(180380), Core.EmbeddedResourceLoader.bxn(180384) != 0);
		rankingButton.ClearEffects();
		rankingButton.AddEffectWithRepeat(new Core.ShakeTween(rankingButtonPosition + new Vector4(Core.EmbeddedResourceLoader.ste(180388), (float)Core.EmbeddedResourceLoader.bxn(180392), (float)Core.EmbeddedResourceLoader.bxn(180396), (float)Core.EmbeddedResourceLoader.bxn(180400)), duration), (float)Core.EmbeddedResourceLoader.bxn(180404), Core.EmbeddedResourceLoader.bxn(180408) != 0);
		SetForcedUpdate(Core.EmbeddedResourceLoader.bxn(180412) != 0);
	}

	/// <summary>
	/// Sets each section's visibility at once, with no tween. Used when another panel takes over
	/// the screen immediately.
	/// </summary>
	private void HideSections()
	{
		infoPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(180416) != 0);
		background.SetVisible(Core.EmbeddedResourceLoader.bxn(180420) != 0);
		for (int index = Core.EmbeddedResourceLoader.bxn(180424); index < opponentRows.Length; opponentRows[index].SetVisible(Core.EmbeddedResourceLoader.bxn(180428) != 0), index += Core.EmbeddedResourceLoader.bxn(180432)) { }
		rewardPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(180436) != 0);
		rankingButton.SetVisible(Core.EmbeddedResourceLoader.bxn(180440) != 0);
		SetForcedUpdate(Core.EmbeddedResourceLoader.bxn(180444) != 0);
	}

	/// <summary>
	/// Mirror of SlideOut: each section is placed at an offset from home, given a visibility flag
	/// and tweened back to home over one shared duration. The background also gets its alpha reset
	/// before moving.
	/// </summary>
	private void SlideIn()
	{
		float duration = Core.EmbeddedResourceLoader.ste(180448);
		infoPanel.ClearEffects();
		infoPanel.SetPosition(infoPanelPosition + new Vector4((float)Core.EmbeddedResourceLoader.bxn(180452), (float)Core.EmbeddedResourceLoader.bxn(180456), (float)Core.EmbeddedResourceLoader.bxn(180460), (float)Core.EmbeddedResourceLoader.bxn(180464)));
		infoPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(180468) != 0);
		infoPanel.AddEffect(new Core.ShakeTween(infoPanelPosition, duration));
		background.ClearEffects();
		background.SetAlpha((float)Core.EmbeddedResourceLoader.bxn(180472));
		background.SetPosition(backgroundPosition + new Vector4(Core.EmbeddedResourceLoader.ste(180476), (float)Core.EmbeddedResourceLoader.bxn(180480), (float)Core.EmbeddedResourceLoader.bxn(180484), (float)Core.EmbeddedResourceLoader.bxn(180488)));
		background.SetVisible(Core.EmbeddedResourceLoader.bxn(180492) != 0);
		background.AddEffect(new Core.ShakeTween(backgroundPosition, duration));
		for (int index = Core.EmbeddedResourceLoader.bxn(180496); index < opponentRows.Length; opponentRows[index].SetPosition(opponentRowPositions[index] + new Vector4((float)Core.EmbeddedResourceLoader.bxn(180500), (float)Core.EmbeddedResourceLoader.bxn(180504), (float)Core.EmbeddedResourceLoader.bxn(180508), (float)Core.EmbeddedResourceLoader.bxn(180512))), opponentRows[index].SetVisible(Core.EmbeddedResourceLoader.bxn(180516) != 0), opponentRows[index].AddEffect(new Core.ShakeTween(opponentRowPositions[index], duration)), index += Core.EmbeddedResourceLoader.bxn(180520)) { opponentRows[index].ClearEffects(); }
		rewardPanel.ClearEffects();
		rewardPanel.SetPosition(rewardPanelPosition + new Vector4(Core.EmbeddedResourceLoader.ste(180524), (float)Core.EmbeddedResourceLoader.bxn(180528), (float)Core.EmbeddedResourceLoader.bxn(180532), (float)Core.EmbeddedResourceLoader.bxn(180536)));
		rewardPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(180540) != 0);
		rewardPanel.AddEffect(new Core.ShakeTween(rewardPanelPosition, duration));
		rankingButton.ClearEffects();
		rankingButton.SetPosition(rankingButtonPosition + new Vector4(Core.EmbeddedResourceLoader.ste(180544), (float)Core.EmbeddedResourceLoader.bxn(180548), (float)Core.EmbeddedResourceLoader.bxn(180552), (float)Core.EmbeddedResourceLoader.bxn(180556)));
		rankingButton.SetVisible(Core.EmbeddedResourceLoader.bxn(180560) != 0);
		rankingButton.AddEffect(new Core.ShakeTween(rankingButtonPosition, duration));
		SetForcedUpdate(Core.EmbeddedResourceLoader.bxn(180564) != 0);
	}

	public virtual void HidePanel()
	{
		SetVisible(Core.EmbeddedResourceLoader.bxn(180568) != 0);
	}

	/// <summary>
	/// Closes the open message, shows loading, and requests a reset. HandleJoinResponse redraws the
	/// panel from the reply.
	/// </summary>
	internal void ShowRetryPrompt()
	{
		DFOverlay.GetInstance().CloseMessage();
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestResetCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(HandleJoinResponse));
	}

	/// <summary>
	/// Loading is hidden on both paths. Any error value, or a status other than the expected one,
	/// shows the resolved message and keeps the old data. Otherwise the reply is drawn through
	/// ApplyData.
	/// </summary>
	internal void HandleJoinResponse(object error, int status, Dictionary<string, object> response)
	{
		if (RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(180572)) {
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[Core.EmbeddedResourceLoader.bxn(180576)], null);
		} else {
			DFOverlay.GetInstance().HideLoading();
			ApplyData(response);
		}
	}

	/// <summary>
	/// The first handler pushed by OpenItemSelection. It tweens the item panel away from home by an
	/// offset, then brings the main sections back with SlideIn.
	/// </summary>
	internal void ResetTeamAndSlide()
	{
		DFPvpPanel self = this;
		itemPanel.ClearEffects();
		itemPanel.AddEffectWithRepeat(new Core.ShakeTween(itemPanelPosition + new Vector4((float)Core.EmbeddedResourceLoader.bxn(180580), (float)Core.EmbeddedResourceLoader.bxn(180584), (float)Core.EmbeddedResourceLoader.bxn(180588), (float)Core.EmbeddedResourceLoader.bxn(180592)), Core.EmbeddedResourceLoader.ste(180596)), (float)Core.EmbeddedResourceLoader.bxn(180600), Core.EmbeddedResourceLoader.bxn(180604) != 0);
		self.SlideIn();
	}

	/// <summary>
	/// Fills the failure slot of the pair pushed by OpenItemSelection. It takes no action, so that
	/// path leaves the item panel as it is.
	/// </summary>
	internal void HandleAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
	}

	/// <summary>
	/// Loading is hidden first, so both outcomes clear it. On success the sections slide out, the
	/// leaderboard panel receives the reply, and a pair is pushed whose success handler slides them
	/// back in.
	/// </summary>
	internal void HandleRankingResponse(object error, int status, Dictionary<string, object> response)
	{
		DFPvpPanel self = this;
		DFPvpPanel.RankingCapture capture = new DFPvpPanel.RankingCapture();
		DFOverlay.GetInstance().HideLoading();
		if (RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(180608))
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[Core.EmbeddedResourceLoader.bxn(180612)], null);
			return;
		}
		self.SlideOut();
		capture.Panel = lobby.GetLeaderboardPanel();
		capture.Panel.__n465b106fe3affe824d091f5f(response);
		lobby.PushCallback(new CompilerGenerated.VoidCallback(new DFPvpPanel.RankingSuccessHandler(capture, this).ShowRankingSuccess), new CompilerGenerated.AssetsLoadedCallable(new DFPvpPanel.RankingFailHandler(capture).HandleRankingFailure));
	}

	/// <summary>
	/// Holds one opponent row index for SlotClickHandler. A separate instance per button keeps each
	/// index fixed.
	/// </summary>
	[Serializable]
	internal sealed class SlotCapture
	{
		internal int Slot;

		public SlotCapture()
		{
		}
	}

	/// <summary>
	/// Holds one item button, its config index and the shared cost label for SelectionToggle.
	/// </summary>
	[Serializable]
	internal sealed class RowCapture
	{
		internal DFButton2 Button;

		internal int Index;

		internal JDynamicText Label;

		public RowCapture()
		{
		}
	}

	/// <summary>
	/// Holds the leaderboard panel that ApplyData fills, so both handlers of its pushed pair act on
	/// the same panel.
	/// </summary>
	[Serializable]
	internal sealed class LeaderboardRefreshCapture
	{
		internal DFLeaderboardPanel Panel;

		public LeaderboardRefreshCapture()
		{
		}
	}

	/// <summary>
	/// Same role as LeaderboardRefreshCapture, but for the pair pushed by RefreshAndRank.
	/// </summary>
	[Serializable]
	internal sealed class LeaderboardCapture
	{
		internal DFLeaderboardPanel Panel;

		public LeaderboardCapture()
		{
		}
	}

	/// <summary>
	/// Holds the opponent slot chosen in OpenItemSelection until the confirm button calls
	/// StartMatch.
	/// </summary>
	[Serializable]
	internal sealed class TeamCapture
	{
		internal int Team;

		public TeamCapture()
		{
		}
	}

	/// <summary>
	/// Holds the slot, its cost at request time and the chosen item names for the join reply. The
	/// cost is copied here so a later ApplyData cannot change it before the reply arrives.
	/// </summary>
	[Serializable]
	internal sealed class JoinCapture
	{
		internal int Cost;

		internal List<string> Names;

		internal int Slot;

		public JoinCapture()
		{
		}
	}

	/// <summary>
	/// Holds the mini party panel shared by the party check and the handlers of its pushed pair.
	/// </summary>
	[Serializable]
	internal sealed class PartyCapture
	{
		internal DFMiniPartyPanel Party;

		public PartyCapture()
		{
		}
	}

	/// <summary>
	/// Holds the reward tier panel for the reward success and failure handlers.
	/// </summary>
	[Serializable]
	internal sealed class RewardCapture
	{
		internal DFRewardTierPanel Panel;

		public RewardCapture()
		{
		}
	}

	/// <summary>
	/// Holds the leaderboard panel filled from a ranking reply for its success and failure
	/// handlers.
	/// </summary>
	[Serializable]
	internal sealed class RankingCapture
	{
		internal DFLeaderboardPanel Panel;

		public RankingCapture()
		{
		}
	}

	/// <summary>
	/// Click target for an opponent row button. It sends the captured slot to OpenItemSelection.
	/// </summary>
	[Serializable]
	internal sealed class SlotClickHandler
	{
		internal DFPvpPanel Owner;

		internal DFPvpPanel.SlotCapture Capture;

		public SlotClickHandler(DFPvpPanel owner, DFPvpPanel.SlotCapture capture)
		{
			Owner = owner;
			Capture = capture;
		}

		public void TriggerSelect()
		{
			Owner.OpenItemSelection(Capture.Slot);
		}
	}

	/// <summary>
	/// Click target for an item button. It flips that item in selectedItems and keeps the running
	/// cost and the shared label in step.
	/// </summary>
	[Serializable]
	internal sealed class SelectionToggle
	{
		internal DFPvpPanel.RowCapture Capture;

		internal DFPvpPanel Owner;

		public SelectionToggle(DFPvpPanel.RowCapture capture, DFPvpPanel owner)
		{
			Capture = capture;
			Owner = owner;
		}

		/// <summary>
		/// Returns without effect when the config has no item at this index, matching
		/// UpdateItemButton hiding such buttons.
		/// </summary>
		public void ToggleSelection()
		{
			Dictionary<string, object>[] items = Core.GameConfig.rkb().__ncf9727309c457cc9ea76b82f();
			if (items == null || items.Length <= Capture.Index)
			{
				return;
			}
			Dictionary<string, object> item = items[Capture.Index];
			int cost = Core.DefaultOptions.cle(item[Core.SecondaryResourceLoader.bxs(9248)]);
			Capture.Button.FindChild(Core.SecondaryResourceLoader.bxs(17489));
			Capture.Button.FindChild(Core.SecondaryResourceLoader.bxs(14414));
			// Membership decides the direction: a selected item is removed and its cost
			// subtracted, any other is added. With a starting value of 500 and items costing 120
			// and 80 selected, the label shows 300; deselecting the 80 item shows 380.
			if (Owner.selectedItems.Contains(Capture.Index))
			{
				Owner.selectedItems.Remove(Capture.Index);
				Owner.UpdateItemButton(Capture.Button, Core.EmbeddedResourceLoader.bxn(180616) != 0, Capture.Index);
				Owner.selectedItemCost = Owner.selectedItemCost - cost;
			}
			else
			{
				Owner.selectedItems.Add(Capture.Index);
				Owner.UpdateItemButton(Capture.Button, Core.EmbeddedResourceLoader.bxn(180620) != 0, Capture.Index);
				Owner.selectedItemCost = Owner.selectedItemCost + cost;
			}
			Capture.Label.SetText((Core.PlayerProgress.mbt().__n58f7b0780592032e4d8602a3() - Owner.selectedItemCost).ToString());
		}
	}

	/// <summary>
	/// Success handler for the pair pushed by ApplyData. It passes a fixed message to the
	/// leaderboard panel, then slides this panel back in.
	/// </summary>
	[Serializable]
	internal sealed class RankRefreshHandler
	{
		internal DFPvpPanel.LeaderboardRefreshCapture Capture;

		internal DFPvpPanel Owner;

		public RankRefreshHandler(DFPvpPanel.LeaderboardRefreshCapture capture, DFPvpPanel owner)
		{
			Capture = capture;
			Owner = owner;
		}

		public void RefreshAfterSuccess()
		{
			Capture.Panel.OnButtonPressed(Core.SecondaryResourceLoader.bxs(18119));
			Owner.SlideIn();
		}
	}

	/// <summary>
	/// Failure handler for the same pair. It passes null to the leaderboard panel and leaves this
	/// panel's sections as they are.
	/// </summary>
	[Serializable]
	internal sealed class RankRefreshFailHandler
	{
		internal DFPvpPanel.LeaderboardRefreshCapture Capture;

		public RankRefreshFailHandler(DFPvpPanel.LeaderboardRefreshCapture capture)
		{
			Capture = capture;
		}

		public void HandleRefreshFailure(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			Capture.Panel.OnButtonPressed(null);
		}
	}

	/// <summary>
	/// Success handler for the pair pushed by RefreshAndRank. It acts like RankRefreshHandler on
	/// its own capture.
	/// </summary>
	[Serializable]
	internal sealed class RankRefreshHandler2
	{
		internal DFPvpPanel.LeaderboardCapture Capture;

		internal DFPvpPanel Owner;

		public RankRefreshHandler2(DFPvpPanel.LeaderboardCapture capture, DFPvpPanel owner)
		{
			Capture = capture;
			Owner = owner;
		}

		public void RefreshAfterSuccessAlt()
		{
			Capture.Panel.OnButtonPressed(Core.SecondaryResourceLoader.bxs(18119));
			Owner.SlideIn();
		}
	}

	/// <summary>
	/// Failure handler for the pair pushed by RefreshAndRank. It passes null to the leaderboard
	/// panel.
	/// </summary>
	[Serializable]
	internal sealed class RankRefreshFailHandler2
	{
		internal DFPvpPanel.LeaderboardCapture Capture;

		public RankRefreshFailHandler2(DFPvpPanel.LeaderboardCapture capture)
		{
			Capture = capture;
		}

		public void HandleRefreshFailureAlt(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			Capture.Panel.OnButtonPressed(null);
		}
	}

	/// <summary>
	/// Confirm-button target set in OpenItemSelection. It starts the match for the captured
	/// opponent slot.
	/// </summary>
	[Serializable]
	internal sealed class TeamSelectHandler
	{
		internal DFPvpPanel.TeamCapture Capture;

		internal DFPvpPanel Owner;

		public TeamSelectHandler(DFPvpPanel.TeamCapture capture, DFPvpPanel owner)
		{
			Capture = capture;
			Owner = owner;
		}

		public void SelectTeamFromCapture()
		{
			Owner.StartMatch(Capture.Team);
		}
	}

	[Serializable]
	internal sealed class JoinResponseHandler
	{
		internal DFPvpPanel Owner;

		internal DFPvpPanel.JoinCapture Capture;

		public JoinResponseHandler(DFPvpPanel owner, DFPvpPanel.JoinCapture capture)
		{
			Owner = owner;
			Capture = capture;
		}

		/// <summary>
		/// Handles the join reply. Error or bad status hides loading and shows the resolved
		/// message. Success builds a track from the reply and sets its team index and cost from the
		/// captured slot and cost. It updates progress, refreshes the lobby, makes the saved party
		/// active, and hands the track and item names to the lobby. The reply must contain both
		/// keys read here, because the dictionary indexer throws KeyNotFoundException for a missing
		/// key.
		/// </summary>
		public void HandleJoinCallback(object error, int status, Dictionary<string, object> response)
		{
			if (RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(180624))
			{
				DFOverlay.GetInstance().HideLoading();
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[Core.EmbeddedResourceLoader.bxn(180628)], null);
				return;
			}
			Core.TutorialTrack track = Core.DataManager.fej().__n8f11b05da785e43e713d0377(response[Core.SecondaryResourceLoader.bxs(143451)] as Dictionary<string, object>);
			track.__n27c24fcb8474773e2af799d0(Owner.opponentTeamIndexes[Capture.Slot]);
			track.__ne77b9a9ae9e30b0dbdb6f510(Capture.Cost);
			Core.TutorialTrack target = track;
			object token = response[Core.SecondaryResourceLoader.bxs(18136)];
			// The token may arrive as a non-string value, so it is converted to a string before it
			// is stored on the track.
			if (!(token is string)) { token = RuntimeServices.Coerce(token, typeof(string)); }
			target.__n29fc79494a0048a5dce25209((string)token);
			Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(response);
			Owner.lobby.RefreshLobby();
			// Uses the same saved-value key as StartMatch, so the party made active is the one
			// sent with the request.
			Core.PlayerProgress.mbt().GetParties().SetActiveParty(Owner.lobby.GetMiniPartyPanel().GetSavedValue(Core.SecondaryResourceLoader.bxs(6495)));
			Owner.lobby.ReceiveRequestWithList(track, Capture.Names);
		}
	}

	[Serializable]
	internal sealed class PartyStartCheck
	{
		internal DFPvpPanel Owner;

		internal DFPvpPanel.PartyCapture Capture;

		public PartyStartCheck(DFPvpPanel owner, DFPvpPanel.PartyCapture capture)
		{
			Owner = owner;
			Capture = capture;
		}

		/// <summary>
		/// Entry callback of the party chooser. An empty or null hero list for the chosen index
		/// shows a message and stops. Otherwise the lobby runs its pending callbacks.
		/// </summary>
		public void CheckPartyReady()
		{
			int partyIndex = Capture.Party.GetCurrentIndex();
			List<int> heroIds = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nf299791cddd3d6664f667084(partyIndex);
			if (RuntimeServices.EqualityOperator(heroIds, null) || heroIds.Count == 0)
			{
				DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(110556), new string[Core.EmbeddedResourceLoader.bxn(180632)], null);
				return;
			}
			Owner.lobby.ProcessPendingCallbacks();
		}
	}

	[Serializable]
	internal sealed class PartyStartHandler
	{
		internal DFPvpPanel.PartyCapture Capture;

		internal DFPvpPanel Owner;

		public PartyStartHandler(DFPvpPanel.PartyCapture capture, DFPvpPanel owner)
		{
			Capture = capture;
			Owner = owner;
		}

		/// <summary>
		/// Success handler for the party pair. It passes a fixed message to the party panel,
		/// redraws the party portraits, then slides this panel back in.
		/// </summary>
		public void StartPartySuccess()
		{
			Capture.Party.RunPendingAction(Core.SecondaryResourceLoader.bxs(18119));
			Owner.RefreshPartyPortraits();
			Owner.SlideIn();
		}
	}

	[Serializable]
	internal sealed class PartyStartFailHandler
	{
		internal DFPvpPanel.PartyCapture Capture;

		public PartyStartFailHandler(DFPvpPanel.PartyCapture capture)
		{
			Capture = capture;
		}

		/// <summary>
		/// Failure handler for the party pair. It only sets the party panel's visibility from a
		/// flag.
		/// </summary>
		public void HandleStartFailure(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			Capture.Party.SetVisible(Core.EmbeddedResourceLoader.bxn(180636) != 0);
		}
	}

	[Serializable]
	internal sealed class RankingSuccessHandler
	{
		internal DFPvpPanel.RankingCapture Capture;

		internal DFPvpPanel Owner;

		public RankingSuccessHandler(DFPvpPanel.RankingCapture capture, DFPvpPanel owner)
		{
			Capture = capture;
			Owner = owner;
		}

		/// <summary>
		/// Success handler for a ranking reply. It passes a fixed message to the leaderboard panel,
		/// then calls SlideIn.
		/// </summary>
		public void ShowRankingSuccess()
		{
			Capture.Panel.OnButtonPressed(Core.SecondaryResourceLoader.bxs(18119));
			Owner.SlideIn();
		}
	}

	[Serializable]
	internal sealed class RankingFailHandler
	{
		internal DFPvpPanel.RankingCapture Capture;

		public RankingFailHandler(DFPvpPanel.RankingCapture capture)
		{
			Capture = capture;
		}

		/// <summary>
		/// Failure handler for a ranking reply. It passes null to the leaderboard panel, and this
		/// panel stays slid out.
		/// </summary>
		public void HandleRankingFailure(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			Capture.Panel.OnButtonPressed(null);
		}
	}

	[Serializable]
	internal sealed class RewardSuccessHandler
	{
		internal DFPvpPanel Owner;

		internal DFPvpPanel.RewardCapture Capture;

		public RewardSuccessHandler(DFPvpPanel owner, DFPvpPanel.RewardCapture capture)
		{
			Owner = owner;
			Capture = capture;
		}

		/// <summary>
		/// Success handler for the reward pair. It passes a fixed message to the reward tier panel,
		/// then calls SlideIn.
		/// </summary>
		public void ShowRewardSuccess()
		{
			Capture.Panel.HandleMessage(Core.SecondaryResourceLoader.bxs(18119));
			Owner.SlideIn();
		}
	}

	[Serializable]
	internal sealed class RewardFailHandler
	{
		internal DFPvpPanel.RewardCapture Capture;

		public RewardFailHandler(DFPvpPanel.RewardCapture capture)
		{
			Capture = capture;
		}

		/// <summary>
		/// Failure handler for the reward pair. It passes null to the reward tier panel and leaves
		/// this panel slid out.
		/// </summary>
		public void HandleRewardFailure(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			Capture.Panel.HandleMessage(null);
		}
	}
}
