/*
 * Drives the raid lobby panel: it finds its child widgets once, fills them from a SessionRecord
 * when opened, and lays out the party entries in descending level order with rank-reward rows
 * inserted between them. Opening stores the record, rebuilds the view, tints the lighter overlay
 * and pushes a "Raid" screen entry. HandleAction pops that entry and hides the panel either at
 * once or after a fade. The close and bonus buttons open a mini party panel or a reward-tier panel
 * owned by the lobby master, and each row's select button sends a target request. Network replies
 * come back through OnRaidResponse and OnRaidResult, which either hand off to the lobby master or
 * show an overlay message.
 */
using Core;
using CompilerGenerated;
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections.Generic;

[Serializable]
public class DFRaidPanel : JObject
{
	/// <summary>
	/// Null until Open runs. RefreshView, the slot handlers and OpenRewardTiers all read it, so
	/// Open must come before any of them.
	/// </summary>
	private SessionRecord raid;

	/// <summary>
	/// Set by SetLobbyMaster. OpenPartySelect, OnPartyChosen, OpenRewardTiers and both network
	/// callbacks dereference it, so it must be set before any button is pressed.
	/// </summary>
	private DFLobbyMaster lobbyMaster;

	/// <summary>
	/// The PanelLighter child, which is the parent under which every other widget is looked up. Its
	/// effects and position are reset on each Open and whenever a sub-panel is shown.
	/// </summary>
	private JObject lighter;

	private JUIScrollableArea scrollArea;

	/// <summary>
	/// Five entry rows. LayoutEntries fills one per record, indexed by row, and hides the rest.
	/// </summary>
	private JObject[] mapButtons;

	/// <summary>
	/// Three rank-reward rows. They start hidden, and LayoutEntries shows those that fall between
	/// entries.
	/// </summary>
	private JObject[] rankButtons;

	/// <summary>
	/// Its y position is the top value that LayoutEntries subtracts from every row and rank-row
	/// position.
	/// </summary>
	private JObject separator;

	private DFPartyHPMeter hpMeter;

	private JTimer selectTimer;

	private JSprite selectWindow;

	private DFButton2 closeButton;

	private JObject gageWindow;

	public DFRaidPanel()
	{
	}

	/// <summary>
	/// Finds every widget by name once. The loop binds each row's SelectButton to its own slot
	/// index, so a press knows which row it came from.
	/// </summary>
	public override void OnInitialize()
	{
		JObject panel = this.FindChild("PanelLighter");
		this.lighter = panel;
		this.scrollArea = (JUIScrollableArea)panel.FindChild("MapListWindow").FindChild("ScrollableArea");
		this.mapButtons = new JObject[5];
		JObject contents = this.scrollArea.FindChild("Contents");
		int index = 0;
		while (index < this.mapButtons.Length)
		{
			this.mapButtons[index] = contents.FindChild("MapListButton" + index);
			DFButton2 selectButton = (DFButton2)this.mapButtons[index].FindChild("SelectButton");
			this.BindSelectButton(selectButton, index);
			index++;
		}
		this.rankButtons = new JObject[3];
		index = 0;
		while (index < this.rankButtons.Length)
		{
			this.rankButtons[index] = contents.FindChild("RankButton" + index);
			// Rank rows stay hidden until LayoutEntries decides which of them to place.
			this.rankButtons[index].SetVisible(false);
			index++;
		}
		this.separator = contents.FindChild("Separator");
		this.hpMeter = (DFPartyHPMeter)panel.FindByPath("PartyHPMeter");
		this.selectWindow = (JSprite)panel.FindChild("SelectWindow");
		this.selectTimer = (JTimer)panel.FindChild("SelectTimer").FindChild("DateTime");
		this.gageWindow = panel.FindChild("GageWindow");
		this.closeButton = (DFButton2)panel.FindChild("Close");
		this.closeButton.AddCallback(new VoidCallback(this.OpenPartySelect));
		DFButton2 bonusButton = (DFButton2)this.selectWindow.FindChild("HeroTearBonusButton");
		bonusButton.AddCallback(new VoidCallback(this.OpenRewardTiers));
	}

	/// <summary>
	/// Builds a sample record with four entries. Level and damage are random, with bounds read from
	/// embedded resources, and damage is the level times a second random factor. The int overload
	/// of UnityEngine.Random.Range excludes its upper bound.
	/// </summary>
	public virtual SessionRecord BuildModel()
	{
		StageGroup stageGroup = DataManager.GetInstance().getCurrentStageGroup();
		Dictionary<string, object>[] entries = new Dictionary<string, object>[4];
		string[] unitKeys = new string[6]
		{
			"unit_tiger",
			"unit_tower",
			"equip_389",
			"equip_395",
			"equip_381",
			"equip_373"
		};
		int index = 0;
		while (index < entries.Length)
		{
			Dictionary<string, object> entry = new Dictionary<string, object>();
			int level = UnityEngine.Random.Range(EmbeddedResourceLoader.ReadInt(182344), EmbeddedResourceLoader.ReadInt(182348));
			int damage = level * UnityEngine.Random.Range(EmbeddedResourceLoader.ReadInt(182352), EmbeddedResourceLoader.ReadInt(182356));
			// index % 6 wraps over the six keys. With only four entries, only the first four keys
			// are used.
			entry["endless"] = unitKeys[index % unitKeys.Length];
			entry["btl"] = new int[1] { 11 };
			entry["btl_lpl"] = level;
			entry["btl_mpl"] = damage;
			entries[index] = entry;
			index++;
		}
		return new SessionRecord(stageGroup, 1, entries, 3);
	}

	public virtual void SetLobbyMaster(DFLobbyMaster master)
	{
		this.lobbyMaster = master;
	}

	public virtual SessionRecord GetRaidData()
	{
		return this.raid;
	}

	/// <summary>
	/// The record is stored before RefreshView, because that method reads it throughout. Message
	/// "rbtl0401_msg0003" gives the lighter the default tint and a colour effect; any other message
	/// places it at a fixed rectangle instead. The lighter is shown only when an embedded flag is
	/// nonzero.
	/// </summary>
	public virtual void Open(string message, SessionRecord record)
	{
		this.raid = record;
		this.RefreshView();
		this.lighter.ClearEffects();
		if (message == "rbtl0401_msg0003")
		{
			this.lighter.SetPosition(ColorPalette.DefaultTint);
			this.lighter.AddEffect(new ColorPalette("rbtl0401_msg0003"));
		}
		else
		{
			this.lighter.SetPosition(new Vector4(10f, 30f, 10f, 70f));
		}
		this.lighter.SetVisible(EmbeddedResourceLoader.ReadInt(182413) != 0);
		this.SetVisible(true);
		// This entry is popped by HandleAction while the panel is still visible.
		DFGA.GetInstance().PushScreen("Raid");
	}

	/// <summary>
	/// The screen entry is popped only while the panel is visible. "PanelHide" fades the lighter
	/// using a duration and flag read from embedded resources, and EnableSelf hides the panel when
	/// the fade ends. Any other action hides the panel at once.
	/// </summary>
	public virtual void HandleAction(string action)
	{
		if (visible_)
		{
			DFGA.GetInstance().PopScreen();
		}
		if (action == "PanelHide")
		{
			this.lighter.ClearEffects();
			this.lighter.AddEffectWithDurationAndCallback(new ColorPalette("btl0004_msg0031"), (float)EmbeddedResourceLoader.ReadInt(182421), EmbeddedResourceLoader.ReadInt(182425) != 0, new VoidCallback(this.EnableSelf));
		}
		else
		{
			this.SetVisible(false);
		}
	}

	/// <summary>
	/// Fills the header, HP meter, counters and availability text from raid. It then positions
	/// these texts for either the enterable or the locked state, and finally calls LayoutEntries to
	/// place the rows.
	/// </summary>
	private void RefreshView()
	{
		this.selectWindow.SetSprite4(SpriteCache.GetInstance().getCollection(SecondaryResourceLoader.ReadString(164396)), SecondaryResourceLoader.ReadString(188310) + this.raid.getIconKey());
		// The meter starts at the current HP and animates to the max HP over one second.
		this.hpMeter.SetValue((float)this.raid.getHP());
		this.hpMeter.AnimateTo((float)this.raid.getMaxHP(), 1f);
		JDynamicText areaText = (JDynamicText)this.selectWindow.FindByPath("Gage/area");
		string[] tierArgs = new string[1];
		// The tier argument is zero-based. For example, 3 tiers passes "2".
		tierArgs[0] = (this.raid.getTiers() - 1).ToString();
		areaText.SetStringCode("raid_{0}000", tierArgs);
		System.Collections.Generic.List<ChoiceRecord> entries = this.raid.getDatas();
		JDynamicText areaNew = (JDynamicText)this.separator.FindChild("AreaNew");
		// When board HP exceeds 1, the first argument pairs the lobby value with the entry count,
		// so lobby 2 with 4 entries gives "2_4". Otherwise the count is paired with itself, giving
		// "4_4".
		if (this.raid.getBoardHP() > 1)
		{
			string[] boardArgs = new string[3];
			boardArgs[0] = this.raid.getLobby() + "_" + entries.Count;
			boardArgs[1] = this.raid.getCurrentBoard().ToString();
			boardArgs[2] = this.raid.getBoardHP().ToString();
			areaNew.SetTextArgs(boardArgs);
		}
		else
		{
			string[] boardArgs = new string[3];
			boardArgs[0] = entries.Count + "_" + entries.Count;
			boardArgs[1] = this.raid.getCurrentBoard().ToString();
			boardArgs[2] = this.raid.getBoardHP().ToString();
			areaNew.SetTextArgs(boardArgs);
		}
		JDynamicText possibleText = (JDynamicText)this.separator.FindChild("Possible");
		JDynamicText nameText = (JDynamicText)this.gageWindow.FindByPath("Name");
		nameText.SetText(PlayerProgress.GetInstance().getUserName().ToString());
		bool canEnter;
		int remaining;
		// canEnter starts true whenever raiding is allowed. It turns false only for a dark-team
		// hero with no raids left, and that case picks the alternate layout below. A hero outside
		// the dark team with none left still gets the enterable layout, but with a different
		// message.
		if (this.raid.canRaid())
		{
			canEnter = true;
			remaining = this.raid.getRemainingRaidsToday();
			if (this.raid.isCurrentHeroDarkTeamAffiliated())
			{
				if (remaining > 0)
				{
					string[] remainingArgs = new string[1];
					remainingArgs[0] = remaining.ToString();
					possibleText.SetStringCode("gvg_{0}", remainingArgs);
				}
				else
				{
					possibleText.SetStringCode("gvg_3234");
					canEnter = false;
				}
			}
			else if (remaining > 0)
			{
				string[] remainingArgs = new string[1];
				remainingArgs[0] = remaining.ToString();
				possibleText.SetStringCode("gvg_{0}", remainingArgs);
			}
			else
			{
				possibleText.SetStringCode("gvg_3269");
			}
			possibleText.SetVisible(true);
			if (canEnter)
			{
				possibleText.SetPosition(new Vector4(51f, 30f, 93f, 9f));
				areaNew.SetPosition(new Vector4(-8f, 30f, 93f, 9f));
				this.separator.SetSize(new Vector4(11f, 33f, 15f, 13f));
				this.separator.SetPosition(new Vector4(11f, 28f, 15f, 20f));
			}
			else
			{
				possibleText.SetPosition(new Vector4(43f, 30f, 93f, 9f));
				areaNew.SetPosition(new Vector4(-11f, 30f, 93f, 9f));
				this.separator.SetSize(new Vector4(11f, 33f, 15f, 13f));
				this.separator.SetPosition(new Vector4(11f, 31f, 15f, 20f));
			}
			this.closeButton.SetVisible(true);
			// In the open state the timer ends now, so there is nothing to count down. The locked
			// branch instead counts down to the raid open time.
			this.selectTimer.SetEndTime(System.DateTime.Now);
			this.gageWindow.SetVisible(true);
		}
		else
		{
			// When raiding is closed, the availability text, close button and gauge window are
			// hidden, and the layout matches the non-enterable case.
			possibleText.SetVisible(false);
			possibleText.SetPosition(new Vector4(43f, 30f, 93f, 9f));
			areaNew.SetPosition(new Vector4(-11f, 30f, 93f, 9f));
			this.separator.SetSize(new Vector4(11f, 33f, 15f, 13f));
			this.separator.SetPosition(new Vector4(11f, 31f, 15f, 20f));
			this.closeButton.SetVisible(false);
			this.selectTimer.SetEndTime(this.raid.getRaidOpenTime());
			this.gageWindow.SetVisible(false);
		}
		this.LayoutEntries();
	}

	/// <summary>
	/// Walks the records from highest level down and places one row for each. Before a row it may
	/// emit the rank rows whose level threshold the current rank group has reached, and one taller
	/// overflow row once every rank has been placed. offset adds up the heights of inserted rank
	/// rows (29 each, 52 for the overflow row), so every later row shifts down by that much.
	/// </summary>
	private void LayoutEntries()
	{
		System.Collections.Generic.List<ChoiceRecord> entries = this.raid.getDatas();
		// The sort reorders the list returned by getDatas in place, highest level first.
		entries.Sort(this.CompareByLevel);
		ItemCell[] ranks = this.raid.getDiaryDatas();
		int row = 0;
		int rankGroup = 0;
		int rankIndex = 0;
		int lastRankLv = 0;
		float top = this.separator.GetPosition().y;
		float offset = 0f;
		float rankHeight = 29f;
		float overHeight = 52f;
		int currentLv = 0;
		int index = 0;
		while (index < entries.Count)
		{
			// rankGroup becomes the row index of the first record at each new level, so records
			// with tied levels share a group. For example, levels 9, 9, 7 give groups 0, 0, 2.
			if (currentLv != entries[index].getLv())
			{
				rankGroup = row;
				currentLv = entries[index].getLv();
			}
			// Level 0 forces group 999, beyond any rank threshold. A level below the required
			// level takes the last rank's threshold minus one.
			if (entries[index].getLv() == 0)
			{
				rankGroup = 999;
			}
			else if (entries[index].getLv() < this.raid.getRaidRequiredLv())
			{
				rankGroup = ranks[ranks.Length - 1].getLvNum() - 1;
			}
			// rankIndex equal to ranks.Length means every rank has been placed and only the
			// overflow row can still be added. Once rankIndex passes the length, no more rank rows
			// are emitted.
			if (rankIndex <= ranks.Length)
			{
				Vector4 margins = new Vector4(5f, 10f, 5f, 10f);
				if (rankIndex < ranks.Length)
				{
					if (lastRankLv <= rankGroup)
					{
						// Emits every rank whose threshold is at or below the group. Each one
						// pushes later rows down by rankHeight, and lastRankLv records its
						// threshold.
						while (rankIndex < ranks.Length && ranks[rankIndex].getLvNum() <= rankGroup)
						{
							this.rankButtons[rankIndex].SetVisible(true);
							margins.w = 41f * row - 15f - offset - rankHeight - top;
							this.rankButtons[rankIndex].SetPosition(margins);
							this.rankButtons[rankIndex].SetSize(new Vector4(79f, 13f, 5f, rankHeight));
							this.SetupRankRow(rankIndex, this.rankButtons[rankIndex], ranks[rankIndex], rankIndex == ranks.Length - 1);
							lastRankLv = ranks[rankIndex].getLvNum();
							rankIndex++;
							offset += rankHeight;
						}
						if (rankIndex < ranks.Length)
						{
							// The loop above stopped here, so this rank's threshold exceeds the
							// group. It is emitted anyway, as one rank row ahead of the current
							// entry.
							if (ranks[rankIndex].getLvNum() > rankGroup)
							{
								this.rankButtons[rankIndex].SetVisible(true);
								margins.w = 41f * row - 15f - offset - rankHeight - top;
								this.rankButtons[rankIndex].SetPosition(margins);
								this.rankButtons[rankIndex].SetSize(new Vector4(79f, 13f, 5f, rankHeight));
								this.SetupRankRow(rankIndex, this.rankButtons[rankIndex], ranks[rankIndex], rankIndex == ranks.Length - 1);
								lastRankLv = ranks[rankIndex].getLvNum();
								rankIndex++;
								offset += rankHeight;
							}
						}
						else if (lastRankLv <= rankGroup)
						{
							this.rankButtons[rankIndex].SetVisible(true);
							// Example: with row 2, offset 29 and top 10, w is 82 - 15 - 29 - 52 -
							// 10 = -24.
							margins.w = 41f * row - 15f - offset - overHeight - top;
							this.rankButtons[rankIndex].SetPosition(margins);
							this.rankButtons[rankIndex].SetSize(new Vector4(79f, 31f, 5f, overHeight));
							this.SetupRankRow(rankIndex, this.rankButtons[rankIndex], null, false);
							rankIndex++;
							offset += overHeight;
						}
					}
				}
				else if (lastRankLv <= rankGroup)
				{
					this.rankButtons[rankIndex].SetVisible(true);
					margins.w = 41f * row - 15f - offset - overHeight - top;
					this.rankButtons[rankIndex].SetPosition(margins);
					this.rankButtons[rankIndex].SetSize(new Vector4(79f, 31f, 5f, overHeight));
					this.SetupRankRow(rankIndex, this.rankButtons[rankIndex], null, false);
					rankIndex++;
					offset += overHeight;
				}
			}
			JObject entryButton = this.mapButtons[row];
			Vector4 entryMargins = new Vector4(3f, 3f, 10f, 89f);
			// Example: row 0 with no offset and top 10 gives 66 - 107 - 10 = -51. Each later row
			// moves by 66 less any rank heights inserted before it.
			entryMargins.w = 66f * (row + 1) - 107f - offset - top;
			entryButton.SetPosition(entryMargins);
			JDynamicText nameText = (JDynamicText)entryButton.FindChild("NameText");
			JDynamicText memberText = (JDynamicText)entryButton.FindChild("MenberText");
			JDynamicText achieveText = (JDynamicText)entryButton.FindChild("AchieveText");
			JSprite[] bonusIcons = new JSprite[5]
			{
				entryButton.FindChild("Bonus1IconSmall") as JSprite,
				entryButton.FindChild("Bonus2IconSmall") as JSprite,
				entryButton.FindChild("Bonus3IconSmall") as JSprite,
				entryButton.FindChild("Bonus4IconSmall") as JSprite,
				entryButton.FindChild("Bonus5IconSmall") as JSprite
			};
			JObject selectButton = entryButton.FindChild("SelectButton");
			JSlicedSprite levelSprite = (JSlicedSprite)entryButton.FindChild("LevelSprite");
			JDynamicText levelText = (JDynamicText)levelSprite.FindChild("LevelText");
			string[] nameArgs = new string[1];
			nameArgs[0] = entries[index].getLv().ToString();
			nameText.SetTextArgs(nameArgs);
			string[] memberArgs = new string[1];
			memberArgs[0] = entries[index].getLeaderName().ToString();
			memberText.SetTextArgs(memberArgs);
			// A record that is not lost shows its max damage. A lost record shows the lose text in
			// a different colour.
			if (!entries[index].isLost())
			{
				achieveText.SetText(entries[index].getMaxDamage());
				achieveText.SetBaseColor(new Color(253f, 219f, 201f));
			}
			else
			{
				achieveText.SetStringCode("rbtl0401_lose");
				achieveText.SetBaseColor(new Color(255f, 149f, 249f));
			}
			selectButton.SetSize(new Vector4(29f, 3f, 0f, 0f));
			selectButton.SetPosition(new Vector4(23f, 0f, 0f, 0f));
			selectButton.SetVisible(true);
			string[] cells = entries[index].getSupportCellList();
			int iconIndex = 0;
			// Shows up to five support icons. A null id or an id without icon data falls back to
			// no_icon, and any slots beyond the list are hidden by the next loop.
			while (iconIndex < Mathf.Min(cells == null ? 0 : cells.Length, bonusIcons.Length))
			{
				PlayerProfile iconData = DataManager.GetInstance().getIconData(cells[iconIndex]);
				if (iconData == null || cells[iconIndex] == null)
				{
					bonusIcons[iconIndex].SetSprite4(SpriteCache.GetInstance().getLocalizedCollection(), "no_icon");
				}
				else
				{
					bonusIcons[iconIndex].SetSprite4(SpriteCache.GetInstance().getAssetCollection(), iconData.getImageFileName());
				}
				bonusIcons[iconIndex].SetPosition(new Vector4(22f, 2f, (float)(4 + 32 * iconIndex), 3f));
				bonusIcons[iconIndex].SetVisible(true);
				iconIndex++;
			}
			for (; iconIndex < bonusIcons.Length; iconIndex++)
			{
				bonusIcons[iconIndex].SetVisible(false);
			}
			// With no support cells, the first three icons are hidden and reset to no_icon.
			if (cells == null || cells.Length == 0)
			{
				iconIndex = 0;
				while (iconIndex < 3)
				{
					bonusIcons[iconIndex].SetVisible(false);
					bonusIcons[iconIndex].SetSprite4(SpriteCache.GetInstance().getLocalizedCollection(), "no_icon");
					iconIndex++;
				}
			}
			entryButton.SetVisible(true);
			// A qualifying record shows rankGroup + 2, so group 0 shows "2". Its platoon sprite is
			// chosen by group 0, 1 or 2, and the fifth sprite is used for every higher group.
			// Other records show the board value for their level with the fifth sprite.
			if (entries[index].getLv() >= this.raid.getRaidRequiredLv() && entries[index].getLv() > 0)
			{
				levelText.SetText((rankGroup + 2).ToString());
				if (rankGroup == 0)
				{
					levelSprite.SetSprite3("btl_a501_platoon_02");
				}
				else if (rankGroup == 1)
				{
					levelSprite.SetSprite3("btl_a501_platoon_03");
				}
				else if (rankGroup == 2)
				{
					levelSprite.SetSprite3("btl_a501_platoon_04");
				}
				else
				{
					levelSprite.SetSprite3("btl_a501_platoon_05");
				}
				levelText.SetVisible(true);
				levelSprite.SetVisible(true);
			}
			else
			{
				levelText.SetText(this.raid.getBoardByLobby(entries[index].getLv()).ToString());
				levelText.SetVisible(true);
				levelSprite.SetSprite3("btl_a501_platoon_05");
				levelSprite.SetVisible(true);
			}
			row++;
			index++;
		}
		// Unused rows and rank rows are hidden, and then the scroll area is told that its layout
		// changed.
		index = row;
		while (index < this.mapButtons.Length)
		{
			this.mapButtons[index].SetVisible(false);
			index++;
		}
		index = rankIndex;
		while (index < this.rankButtons.Length)
		{
			this.rankButtons[index].SetVisible(false);
			index++;
		}
		this.scrollArea.OnLayoutChanged();
	}

	/// <summary>
	/// With a cell, sets the caption (last rank, rank with a required level, or rank without one)
	/// and lays out the rewards parsed from the cell's result. A null cell marks the overflow row,
	/// which gets its own caption and hides all four reward items.
	/// </summary>
	private void SetupRankRow(int rank, JObject rankButton, ItemCell cell, bool isLast)
	{
		int requiredLv;
		Dictionary<string, object> result;
		Dictionary<string, object>[] rewards;
		float totalWidth;
		int index;
		DFRewardItem rewardItem;
		if (cell != null)
		{
			requiredLv = this.raid.getRaidRequiredLv();
			if (isLast)
			{
				(rankButton.FindChild("AreaText") as JDynamicText).SetStringCode("rbtl0401_rank3");
			}
			else if (requiredLv > 0)
			{
				JDynamicText areaText = rankButton.FindChild("AreaText") as JDynamicText;
				string[] rankArgs = new string[3];
				// Rank numbers are shown one-based.
				rankArgs[0] = (rank + 1).ToString();
				rankArgs[1] = cell.getLvNum().ToString();
				rankArgs[2] = requiredLv.ToString();
				areaText.SetStringCode("rbtl0401_rank1", rankArgs);
			}
			else
			{
				JDynamicText areaText = rankButton.FindChild("AreaText") as JDynamicText;
				string[] rankArgs = new string[2];
				rankArgs[0] = (rank + 1).ToString();
				rankArgs[1] = cell.getLvNum().ToString();
				areaText.SetStringCode("rbtl0401_rank2", rankArgs);
			}
			result = cell.getResult();
			rewards = StringTable2.parseRewards(result);
			totalWidth = 44f * rewards.Length;
			index = 0;
			while (index < rewards.Length)
			{
				rewardItem = (DFRewardItem)rankButton.FindChild("RewardItem" + index);
				// Reward items are spaced 44 apart around the centre. With 2 rewards totalWidth is
				// 88, so x is -29 for the first and 15 for the second. Items from index 4 onward
				// get an extra 5 each.
				rewardItem.SetPosition(new Vector4(5f, 0f, -totalWidth / 2f + 44f * index + 15f + Mathf.Max(index - 3, 0) * 5f, 10f));
				rewardItem.SetVisible(true);
				rewardItem.SetRewardData(rewards[index]);
				index++;
			}
			// The remaining slots, up to the four reward items, are hidden.
			while (index < 4)
			{
				rewardItem = (DFRewardItem)rankButton.FindChild("RewardItem" + index);
				rewardItem.SetVisible(false);
				index++;
			}
		}
		else
		{
			(rankButton.FindChild("AreaText") as JDynamicText).SetStringCode("rbtl0401_rankover");
			index = 0;
			while (index < 4)
			{
				rewardItem = (DFRewardItem)rankButton.FindChild("RewardItem" + index);
				rewardItem.SetVisible(false);
				index++;
			}
		}
	}

	/// <summary>
	/// Sorts in descending order. It returns -1 when first has the higher level, 1 when it has the
	/// lower level, and 0 when they are equal.
	/// </summary>
	private int CompareByLevel(ChoiceRecord first, ChoiceRecord second)
	{
		int firstLv = first.getLv();
		int secondLv = second.getLv();
		return firstLv <= secondLv ? (secondLv <= firstLv ? 0 : 1) : (-1);
	}

	/// <summary>
	/// Dims the lighter and asks the mini party panel to show a locked entry whose confirmation
	/// calls OnPartyChosen, then loads panel assets. PartyOpenHandler restyles the lighter on load,
	/// and PartyCancelHandler hides the party panel on the other callback.
	/// </summary>
	private void OpenPartySelect()
	{
		DFRaidPanel.PartyPanelContext context = new DFRaidPanel.PartyPanelContext();
		this.lighter.ClearEffects();
		this.lighter.AddEffect(new ColorPalette("btl0004_autofill00"));
		context.PartyPanel = this.lobbyMaster.GetMiniPartyPanel();
		context.PartyPanel.ShowLockedEntry("rbtl0401_msg0003", new VoidCallback(this.OnPartyChosen));
		this.lobbyMaster.LoadPanelAssets(new VoidCallback(new DFRaidPanel.PartyOpenHandler(context, this).OnPartyOpened), new AssetsLoadedCallable(new DFRaidPanel.PartyCancelHandler(context).OnPartyCancelled));
	}

	/// <summary>
	/// A party index already in a team only shows a message. Otherwise that index becomes the team
	/// in use, the loading mark is shown, and a request is sent whose reply goes to OnRaidResponse.
	/// </summary>
	private void OnPartyChosen()
	{
		if (PlayerProgress.GetInstance().getTeams().isInTeam(this.lobbyMaster.GetMiniPartyPanel().GetCurrentIndex()))
		{
			DFOverlay.GetInstance().ShowMessage("btl0005_msg0024", new string[0], null);
		}
		else
		{
			PlayerProgress.GetInstance().getTeams().setUsingIndex(this.lobbyMaster.GetMiniPartyPanel().GetCurrentIndex());
			DFOverlay.GetInstance().showLoadingDarkMark();
			DFNetwork.GetInstance().RequestPendingCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(this.OnRaidResponse));
		}
	}

	/// <summary>
	/// Each button gets its own SlotContext, so every callback keeps its own slot index.
	/// </summary>
	private void BindSelectButton(DFButton2 button, int slot)
	{
		DFRaidPanel.SlotContext context = new DFRaidPanel.SlotContext();
		context.SlotIndex = slot;
		button.AddCallback(new VoidCallback(new DFRaidPanel.SlotConfirmHandler(context, this).OnSlotConfirmed));
	}

	/// <summary>
	/// Same sequence as OpenPartySelect, but for the reward-tier panel, which shows the chain
	/// rewards of this raid's stage group.
	/// </summary>
	private void OpenRewardTiers()
	{
		DFRaidPanel.TierContext context = new DFRaidPanel.TierContext();
		this.lighter.ClearEffects();
		this.lighter.AddEffect(new ColorPalette("btl0004_autofill00"));
		context.TierPanel = this.lobbyMaster.GetRewardTierPanel();
		context.TierPanel.ShowChainRewards(this.raid.getStageGroup());
		this.lobbyMaster.LoadPanelAssets(new VoidCallback(new DFRaidPanel.TierOpenHandler(context, this).OnTierOpened), new AssetsLoadedCallable(new DFRaidPanel.TierCloseHandler(context).OnTierClosed));
	}

	/// <summary>
	/// Hides the panel. HandleAction passes it as the end callback of the PanelHide fade.
	/// </summary>
	internal void EnableSelf()
	{
		this.SetVisible(false);
	}

	/// <summary>
	/// Success means no error and status 400. On success the reply is applied to player progress,
	/// the lobby is refreshed, "hbb" is stored as the tear count, and the request routine starts
	/// for this raid. On failure the loading mark is hidden, a rescue entry is cleared, and the
	/// resolved message is shown.
	/// </summary>
	internal void OnRaidResponse(object error, int status, Dictionary<string, object> data)
	{
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(error) && status == 400)
		{
			PlayerProgress.GetInstance().applyResponse(data);
			this.lobbyMaster.RefreshLobby();
			this.raid.setTearNum(data["hbb"] as string);
			this.lobbyMaster.StartRequestRoutine(this.raid);
			return;
		}
		DFOverlay.GetInstance().hideLoadingDarkMark();
		PlayerProgress.GetInstance().ClearRescue(SecondaryResourceLoader.ReadString(13204));
		string messageKey = DFNetwork.GetInstance().ResolveMessage(error, data);
		// Only btl0004_msg0033 is shown with no arguments. Every other message gets one null
		// argument.
		if ("btl0004_msg0033" == messageKey)
		{
			DFOverlay.GetInstance().ShowMessage(messageKey, new string[0], null);
		}
		else
		{
			DFOverlay.GetInstance().ShowMessage(messageKey, new string[1], null);
		}
	}

	/// <summary>
	/// Uses the same success test as OnRaidResponse. On failure it hides the loading mark and shows
	/// the resolved message. On success, rank data parsed from the reply goes to
	/// lobbyMaster.HandleRequestFailure together with a resource string.
	/// </summary>
	internal void OnRaidResult(object error, int status, Dictionary<string, object> data)
	{
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != 400)
		{
			DFOverlay.GetInstance().hideLoadingDarkMark();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[0], null);
		}
		else
		{
			this.lobbyMaster.HandleRequestFailure(DataManager.GetInstance().parseRankData(data), SecondaryResourceLoader.ReadString(7090));
		}
	}

	/// <summary>
	/// Shared by PartyOpenHandler and PartyCancelHandler, so both act on the party panel fetched in
	/// OpenPartySelect.
	/// </summary>
	[Serializable]
	internal sealed class PartyPanelContext
	{
		internal DFMiniPartyPanel PartyPanel;

		public PartyPanelContext()
		{
		}
	}

	/// <summary>
	/// Holds one row's slot index for its SlotConfirmHandler.
	/// </summary>
	[Serializable]
	internal sealed class SlotContext
	{
		internal int SlotIndex;

		public SlotContext()
		{
		}
	}

	/// <summary>
	/// Shared by TierOpenHandler and TierCloseHandler, so both act on the panel fetched in
	/// OpenRewardTiers.
	/// </summary>
	[Serializable]
	internal sealed class TierContext
	{
		internal DFRewardTierPanel TierPanel;

		public TierContext()
		{
		}
	}

	/// <summary>
	/// Runs once the assets load. It tells the party panel to run its pending PanelHide action and
	/// restyles the owner's lighter with the highlight tint and effect.
	/// </summary>
	[Serializable]
	internal sealed class PartyOpenHandler
	{
		internal DFRaidPanel.PartyPanelContext Context;

		internal DFRaidPanel Owner;

		public PartyOpenHandler(DFRaidPanel.PartyPanelContext context, DFRaidPanel owner)
		{
			this.Context = context;
			this.Owner = owner;
		}

		public void OnPartyOpened()
		{
			this.Context.PartyPanel.RunPendingAction("PanelHide");
			this.Owner.lighter.ClearEffects();
			this.Owner.lighter.SetPosition(ColorPalette.HighlightTint);
			this.Owner.lighter.AddEffect(new ColorPalette("btl0004_autofill01"));
		}
	}

	/// <summary>
	/// On the asset callback, it hides the party panel kept in its context.
	/// </summary>
	[Serializable]
	internal sealed class PartyCancelHandler
	{
		internal DFRaidPanel.PartyPanelContext Context;

		public PartyCancelHandler(DFRaidPanel.PartyPanelContext context)
		{
			this.Context = context;
		}

		public void OnPartyCancelled(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations)
		{
			this.Context.PartyPanel.SetVisible(false);
		}
	}

	/// <summary>
	/// Looks up the deck id for its slot. A negative id shows a message; otherwise the loading mark
	/// is shown and a target request is sent, with OnRaidResult handling the reply.
	/// </summary>
	[Serializable]
	internal sealed class SlotConfirmHandler
	{
		internal DFRaidPanel.SlotContext Context;

		internal DFRaidPanel Owner;

		public SlotConfirmHandler(DFRaidPanel.SlotContext context, DFRaidPanel owner)
		{
			this.Context = context;
			this.Owner = owner;
		}

		public void OnSlotConfirmed()
		{
			int deckId = this.Owner.raid.getRewardTierDeckId(this.Context.SlotIndex);
			if (deckId < 0)
			{
				DFOverlay.GetInstance().ShowMessage("btl0004_msg0021", new string[0], null);
			}
			else
			{
				DFOverlay.GetInstance().showLoadingDarkMark();
				DFNetwork.GetInstance().RequestTargetCoroutine(deckId, DFNetwork.EXCEPTION_CB, new ErrorCallback(this.Owner.OnRaidResult));
			}
		}
	}

	/// <summary>
	/// Like PartyOpenHandler, but it sends PanelHide to the tier panel as a message.
	/// </summary>
	[Serializable]
	internal sealed class TierOpenHandler
	{
		internal DFRaidPanel.TierContext Context;

		internal DFRaidPanel Owner;

		public TierOpenHandler(DFRaidPanel.TierContext context, DFRaidPanel owner)
		{
			this.Context = context;
			this.Owner = owner;
		}

		public void OnTierOpened()
		{
			this.Context.TierPanel.HandleMessage("PanelHide");
			this.Owner.lighter.ClearEffects();
			this.Owner.lighter.SetPosition(ColorPalette.HighlightTint);
			this.Owner.lighter.AddEffect(new ColorPalette("btl0004_autofill01"));
		}
	}

	/// <summary>
	/// On the asset callback, it sends the tier panel a null message.
	/// </summary>
	[Serializable]
	internal sealed class TierCloseHandler
	{
		internal DFRaidPanel.TierContext Context;

		public TierCloseHandler(DFRaidPanel.TierContext context)
		{
			this.Context = context;
		}

		public void OnTierClosed(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations)
		{
			this.Context.TierPanel.HandleMessage((string)null);
		}
	}
}
