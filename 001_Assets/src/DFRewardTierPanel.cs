/*
 * DFRewardTierPanel is a pooled, scrolling panel that lists reward tiers in four modes. The modes
 * are cash-filled tiers from GameConfig, a curated tier list passed in by the caller, artifact
 * chain rewards from a StageGroup, and the recurring parts of one tier. Each Show* method records
 * its mode in cur_ref_id_, hides the tier labels, resets the claim button, builds its own row
 * lists, lays out the header from the measured text height, and hands a row callback to
 * item_pool_.SetItemCount. Every row callback ends in SetTierRewardsItemPool, which fills up to
 * four DFRewardItem children. SetLobby must be called before the buy button fires.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using CompilerGenerated;

[System.Serializable]
public class DFRewardTierPanel : JObject
{
	DFLobbyMaster lobby_master_;
	JObject info_obj_ = null;
	DFObjectPool item_pool_ = null;
	JUIScrollableArea scrollable_area_ = null;
	string cur_ref_id_;
	JDynamicText display_text_ = null;
	JObject display_bg_ = null;

	/// <summary>
	/// Three parallel lists: the same index in tiers_, tier_cost_ and tier_duration_ describes one
	/// cash-filled row. They are built once and reused on later calls.
	/// </summary>
	List<Dictionary<string, System.Object>[]> tiers_ = null;
	List<float> tier_cost_ = null;
	List<int> tier_duration_ = null;

	/// <summary>
	/// Parallel lists for curated rows, rebuilt whenever ShowTierRewards receives a new array.
	/// </summary>
	List<Dictionary<string, System.Object>[]> total_rewards_ = null;
	List<float> total_rewards_cost_ = null;
	List<int> total_rewards_duration_ = null;
	/// <summary>
	/// Three labels placed above the artifact groups. Every mode hides them first, and only
	/// ShowChainRewards shows them again.
	/// </summary>
	JDynamicText[] tiers_txts_ = null;

	/// <summary>
	/// Rewards and integer prices for artifact rows, one entry per ItemCell, rebuilt on each
	/// ShowChainRewards call.
	/// </summary>
	List<Dictionary<string, System.Object>[]> one_time_rewards_ = null;
	List<int> one_time_rewards_cost_ = null;

	/// <summary>
	/// Detail-mode state. frequency_ is the row count, recurring_rewards_ holds each row's rewards,
	/// cur_index_ separates completed, current and locked rows, and extra_dur_ is the number of
	/// seconds left for the current row's countdown.
	/// </summary>
	int frequency_ = 0;
	List<Dictionary<string, System.Object>[]> recurring_rewards_ = null;
	int cur_index_ = 0;
	float extra_dur_ = 0;

	DFButton2 buy_btn_ = null;
	DFButton2 claim_btn_ = null;
	JDynamicText claim_btn_txt_ = null;

	/// <summary>
	/// All later methods use these children without null checks, so the prefab must contain them.
	/// The buy button is connected to RefreshLobby here.
	/// </summary>
	public override void OnInitialize()
	{
		info_obj_ = FindChild("info");
		item_pool_ = (DFObjectPool)FindByPath("item_pool");
		scrollable_area_ = (JUIScrollableArea)item_pool_.FindChild("scrollable_area");
		display_text_ = (JDynamicText)item_pool_.FindByPath("display_text");
		display_bg_ = item_pool_.FindByPath("display_bg");

		// Exactly three labels are expected, named tier_txt_1 to tier_txt_3; the names are built
		// from i + 1.
		tiers_txts_ = new JDynamicText[3];
		for(int i = 0; i < tiers_txts_.Length; ++i)
			tiers_txts_[i] = (JDynamicText)item_pool_.FindByPath("tier_txt_" + (i + 1));

		buy_btn_ = (DFButton2)FindByPath("buy_wnd");
		buy_btn_.Connect(new VoidCallback(RefreshLobby));
		claim_btn_ = (DFButton2)FindByPath("claim_wnd");
		claim_btn_txt_ = (JDynamicText)claim_btn_.FindChild("cost");
	}

	public virtual void SetLobby(DFLobbyMaster lobby_master)
	{
		lobby_master_ = lobby_master;
	}

	/// <summary>
	/// A negative width falls back to 25, and null text falls back to the default string code. The
	/// horizontal offset is (width − 76) / 880, so the default width of 25 gives −51 / 880 ≈
	/// −0.058.
	/// </summary>
	private void SetClaimButton(string text, float width)
	{
		if(width < 0.0f) width = 25.0f;
		if(text == null) text = "SAVE UP TO 76%";
		claim_btn_.SetSize(new Vector4(0.0f, -29.0f, width, 58.0f));
		claim_btn_.SetOffset(new Vector2((width - 76.0f) / 880.0f, 0.5f));
		claim_btn_txt_.SetStringCode(text);
	}

	public virtual void ShowDefaultTiers()
	{
		// SetTierRewardsItemPool reads the mode string to choose its horizontal spacing.
		cur_ref_id_ = "cash_filled_rewards";

		for(int i = 0; i < tiers_txts_.Length; ++i)
			tiers_txts_[i].SetVisible(false);

		SetClaimButton(null, -1.0f);
		buy_btn_.SetEnabled(false);

		Dictionary<string, System.Object>[] rewards = GameConfig.GetInstance().GetCashFilledRewards();

		// The config is read on every call, but the lists are built only the first time, so config
		// changes made after the first display are not shown.
		if(tiers_ == null)
		{
			tiers_ = new List<Dictionary<string, System.Object>[]>();
			tier_cost_ = new List<float>();
			tier_duration_ = new List<int>();

			for(int i = 0; i < rewards.Length; ++i)
			{
				tiers_.Add(StringTable2.ToDictArray(rewards[i]));
				// The "cost" key is required, and a missing one throws KeyNotFoundException.
				// "duration_sec" is optional and defaults to 0.
				tier_cost_.Add(DefaultOptions.GetFloatObject(rewards[i]["cost"]));

				if(rewards[i].ContainsKey("duration_sec"))
					tier_duration_.Add(DefaultOptions.ConvertToInt(rewards[i]["duration_sec"]));
				else tier_duration_.Add(0);
			}
		}

		display_text_.SetStringCode("CASH_FILLED_REWARDS_TITLE");
		Vector2 txt_size = display_text_.MeasureText();

		// The top margin is 328 + text height + 50 + 24, so a header 40 high gives 442.
		item_pool_.margin_.y = 328 + txt_size.y + 50 + 24;

		item_pool_.SetItemSize(228);
		// The pool calls SetCashFilledTier with each row index and row object to fill that row.
		item_pool_.SetItemCount(tiers_.Count, new ItemCallback(SetCashFilledTier));

		display_text_.SetPosition(new Vector4(55, 50, 55, 0));
		display_text_.SetVisible(true);

		// The background shrinks as the header grows: its last component is 182 − h − 50, which is
		// 92 when h is 40.
		display_bg_.SetPosition(new Vector4(0, 50, 0, 182 - txt_size.y - 50));
		display_bg_.SetVisible(true);

		// The scroll area height is 1024 − h − 50, which is 934 when h is 40.
		scrollable_area_.content_area_ = new Vector4(0, -97, 768, 1024 - txt_size.y - 50);

		ClearEffects();

		SetSize(new Vector4(0, 0, 0, 0));
		SetPosition(new Vector4(80, 0, 80, 0));
		// ClearEffects runs first so that only this slide-in tween plays.
		AddEffect(new ShakeTween(new Vector4(0, 0, 0, 432), 0.3f));
		SetVisible(true);
	}

	public virtual void ShowTierRewards(Dictionary<string, System.Object>[] rewards)
	{
		cur_ref_id_ = "curated_rewards";

		for(int i = 0; i < tiers_txts_.Length; ++i)
			tiers_txts_[i].SetVisible(false);

		SetClaimButton(null, -1.0f);
		buy_btn_.SetEnabled(false);

		// Passing null reuses the previous list. Passing null before any list has been built
		// throws at rewards.Length.
		if(total_rewards_ == null || rewards != null)
		{
			total_rewards_ = new List<Dictionary<string, System.Object>[]>();
			total_rewards_cost_ = new List<float>();
			total_rewards_duration_ = new List<int>();

			for(int i = 0; i < rewards.Length; ++i)
			{
				total_rewards_.Add(StringTable2.ToDictArray(rewards[i]));
				total_rewards_cost_.Add(DefaultOptions.GetFloatObject(rewards[i]["cost"]));

				if(rewards[i].ContainsKey("duration_sec"))
					total_rewards_duration_.Add(DefaultOptions.ConvertToInt(rewards[i]["duration_sec"]));
				else total_rewards_duration_.Add(0);
			}
		}

		display_text_.SetStringCode("RECENTLY_PURCHASED");
		Vector2 txt_size = display_text_.MeasureText();

		item_pool_.margin_.y = 328 + txt_size.y + 50 + 24;

		item_pool_.SetItemSize(228);
		item_pool_.SetItemCount(total_rewards_.Count, new ItemCallback(SetTotalRewardsTier));

		display_text_.SetPosition(new Vector4(55, 50, 55, 0));
		display_text_.SetVisible(true);

		display_bg_.SetPosition(new Vector4(0, 50, 0, 182 - txt_size.y - 50));
		display_bg_.SetVisible(true);

		scrollable_area_.content_area_ = new Vector4(0, -97, 768, 1024 - txt_size.y - 50);

		ClearEffects();

		SetSize(new Vector4(0, 0, 0, 0));
		SetPosition(new Vector4(80, 0, 80, 0));
		AddEffect(new ShakeTween(new Vector4(0, 0, 0, 432), 0.3f));
		SetVisible(true);
	}

	/// <summary>
	/// Flattens the artifact groups into one list with one row per ItemCell. Before each non-empty
	/// group that follows earlier rows, it records the index of the last earlier row; the pool
	/// inserts a gap of display_txt_height after that row to make room for a label.
	/// </summary>
	public virtual void ShowChainRewards(StageGroup artifacts)
	{
		cur_ref_id_ = "artifacts";
		buy_btn_.SetEnabled(false);

		one_time_rewards_ = new List<Dictionary<string, System.Object>[]>();
		one_time_rewards_cost_ = new List<int>();

		for(int i = 0; i < tiers_txts_.Length; ++i)
			tiers_txts_[i].SetVisible(false);

		SetClaimButton(null, -1.0f);

		List<int> display_txt_offset = new List<int>();
		int rewards_cnt = 0;

		float display_txt_height = 30;

		display_text_.SetStringCode("ARTIFACTS_DESC", new string[] { artifacts.GetNumber().ToString() });
		Vector2 txt_size = display_text_.MeasureText();

		// The extra display_txt_height leaves room for the label above the first group.
		item_pool_.margin_.y = 328 + txt_size.y + 50 + 24 + display_txt_height;

		List<ItemCell[]> artifact_rewards = artifacts.GetRewards();

		for (int i = 0; i < artifact_rewards.Count; ++i)
		{
			ItemCell[] rewards_list = artifact_rewards[i];
			if (rewards_list == null)
				continue;

			// Example with groups of 2 and 3 rows. The first group records nothing and its label
			// sits at −(margin + 13 − 30). The second group records offset 1 and its label sits at
			// −(margin + 2×212 + 13).
			if (rewards_cnt > 0)
				display_txt_offset.Add((rewards_cnt - 1));

			// Display Reward Goal
			if (i < tiers_txts_.Length)
			{
				// Only the first three group indices get a label; later groups get rows but no
				// heading. Skipped null groups still use up an index.
				tiers_txts_[i].SetStringCode("REWARD_TIER_INDIVIDUAL_ARTIFACT", new string[] { (i + 1).ToString() });
				tiers_txts_[i].SetPosition(new Vector4(55, 0, 600, -(item_pool_.margin_.y + rewards_cnt * 212 + 13 + (display_txt_offset.Count - 1) * display_txt_height)));
				tiers_txts_[i].SetVisible(true);
			}

			rewards_cnt += rewards_list.Length;

			for (int j = 0; j < rewards_list.Length; ++j)
			{
				Dictionary<string, System.Object>[] reward_md = StringTable2.ToDictArray(rewards_list[j].GetRewards());
				one_time_rewards_.Add(reward_md);
				one_time_rewards_cost_.Add(rewards_list[j].GetPrice());
			}
		}

		item_pool_.SetItemSize(212);
		item_pool_.SetItemCount(one_time_rewards_.Count, new ItemCallback(SetArtifactsRewards), display_txt_offset, display_txt_height);

		display_text_.SetPosition(new Vector4(55, 50, 55, 0));
		display_text_.SetVisible(true);

		display_bg_.SetPosition(new Vector4(0, 50, 0, 182 - txt_size.y - 50));
		display_bg_.SetVisible(true);

		scrollable_area_.content_area_ = new Vector4(0, -97, 768, 1024 - txt_size.y - 50 - display_txt_height);

		ClearEffects();

		SetSize(new Vector4(0, 0, 0, 0));
		SetPosition(new Vector4(80, 0, 80, 0));
		AddEffect(new ShakeTween(new Vector4(0, 0, 0, 432), 0.3f));
		SetVisible(true);
	}

	/// <summary>
	/// Shows one tier's recurring parts as rows. The tier's "item" dictionary supplies "amount" as
	/// the row count and an "item" array as per-row rewards, with null entries skipped. Early
	/// returns happen after the claim button and labels have already been reset.
	/// </summary>
	public virtual void ShowDetail(Dictionary<string, System.Object> tier, int tier_index, float duration, string claim_text)
	{
		cur_ref_id_ = "tier_detail";
		buy_btn_.SetEnabled(false);

		for (int i = 0; i < tiers_txts_.Length; ++i)
			tiers_txts_[i].SetVisible(false);

		SetClaimButton(claim_text, -1.0f);

		if (tier == null)
			return;

		Dictionary<string, System.Object> tier_md = null;
		if (tier.ContainsKey ("item"))
			tier_md = tier ["item"] as Dictionary<string, System.Object>;

		if (tier_md == null)
			return;

		frequency_ = 0;
		recurring_rewards_ = new List<Dictionary<string, System.Object>[]>();
		cur_index_ = tier_index;
		extra_dur_ = duration;

		if (tier_md.ContainsKey ("amount"))
			frequency_ = DefaultOptions.ConvertToInt (tier_md ["amount"]);

		if (tier_md.ContainsKey ("item"))
		{
			Dictionary<string, System.Object>[] reward_mds = tier_md ["item"] as Dictionary<string, System.Object>[];
			if (reward_mds != null)
			{
				for (int i = 0; i < reward_mds.Length; ++i)
				{
					if (reward_mds [i] != null)
						recurring_rewards_.Add (StringTable2.ToDictArray (reward_mds [i]));
				}
			}
		}

		// Nothing is laid out when the amount is 0 or no rewards were found, and the panel's
		// visibility is left unchanged.
		if (frequency_ == 0 || recurring_rewards_.Count == 0)
			return;

		item_pool_.margin_.y = 0;
		display_text_.SetVisible(false);
		display_bg_.SetVisible(false);

		scrollable_area_.content_area_ = new Vector4(0, 0, 0, 0);

		item_pool_.SetItemSize(228);
		// The row count follows the amount, not the number of rewards. SetAggregatePart gives
		// extra rows the last entry: with 5 rows and 3 entries, rows 3 and 4 both use entry 2.
		item_pool_.SetItemCount(frequency_, new ItemCallback(SetAggregatePart));

		ClearEffects();

		SetSize(new Vector4(0, 0, 0, 0));
		SetPosition(new Vector4(80, 0, 80, 0));
		AddEffect(new ShakeTween(new Vector4(0, 0, 0, 432), 0.3f));
		SetVisible(true);
	}

	/// <summary>
	/// Any key other than "notif_text" hides the panel. That key instead plays a tween on the claim
	/// button's margin widened by 280, which gives (0, −29, 305, 58).
	/// </summary>
	public virtual void HandleMessage(string key)
	{
		ClearEffects();

		if(key == "notif_text")
		{
			Vector4 claim_margin = new Vector4(0, -29, 25, 58);
			AddEffectWithRepeat(new ShakeTween(claim_margin + new Vector4(0, 0, 280, 0), 0.3f), 0.0f, false);
		}
		else SetVisible(false);
	}

	private void SetCashFilledTier(int item_idx, JObject item)
	{
		Dictionary<string, System.Object>[] rewards_md = tiers_[item_idx];
		JTimer cost_lbl = (JTimer)item.FindChild("cost");
		cost_lbl.Reset();
		cost_lbl.SetPosition(new Vector4(0, -45, 0, 0));

		// Price is shown, with two decimals, when the cost is positive or there is no duration;
		// otherwise the duration is shown. A cost of 4.99 shows "4.99", and a cost of 0 with 3600
		// seconds shows "3600".
		if(tier_cost_[item_idx] > 0 || tier_duration_[item_idx] == 0)
		{
			cost_lbl.SetStringCode("DF_REWARDS_COST", new string[] { tier_cost_[item_idx].ToString("0.00") });
		}
		else
		{
			cost_lbl.SetStringCode("DF_REWARDS_VALUE", new string[] { tier_duration_[item_idx].ToString() });
		}

		JObject cost_bg = item.FindChild("cost_bg");
		JObject timer_bg = item.FindChild("timer_bg");

		cost_bg.SetVisible(false);
		timer_bg.SetVisible(false);

		JObject claim_bg = item.FindChild("claim_bg");
		claim_bg.SetVisible(false);

		SetTierRewardsItemPool(item, rewards_md);
	}

	private void SetTotalRewardsTier(int item_idx, JObject item)
	{
		Dictionary<string, System.Object>[] rewards_md = total_rewards_[item_idx];
		JTimer cost_lbl = (JTimer)item.FindChild("cost");
		cost_lbl.Reset();
		cost_lbl.SetPosition(new Vector4(0, -45, 0, 0));

		// Same choice as the cash-filled rows, applied to the curated lists.
		if(total_rewards_cost_[item_idx] > 0 || total_rewards_duration_[item_idx] == 0)
		{
			cost_lbl.SetStringCode("DF_REWARDS_COST", new string[] { total_rewards_cost_[item_idx].ToString("0.00") });
		}
		else
		{
			cost_lbl.SetStringCode("DF_REWARDS_VALUE", new string[] { total_rewards_duration_[item_idx].ToString() });
		}

		JObject cost_bg = item.FindChild("cost_bg");
		JObject timer_bg = item.FindChild("timer_bg");

		cost_bg.SetVisible(false);
		timer_bg.SetVisible(false);

		JObject claim_bg = item.FindChild("claim_bg");
		claim_bg.SetVisible(false);

		SetTierRewardsItemPool(item, rewards_md);
	}

	private void SetArtifactsRewards(int item_idx, JObject item)
	{
		Dictionary<string, System.Object>[] rewards_md = one_time_rewards_[item_idx];
		JTimer cost_lbl = (JTimer)item.FindChild("cost");
		
		cost_lbl.Reset();
		cost_lbl.SetPosition(new Vector4(0, -44, 0, 0));
		// Artifact rows always show the integer price through DF_REWARDS_VALUE.
		cost_lbl.SetStringCode("DF_REWARDS_VALUE", new string[] { one_time_rewards_cost_[item_idx].ToString() });
		
		JObject cost_bg = item.FindChild("cost_bg");
		JObject timer_bg = item.FindChild("timer_bg");
		
		cost_bg.SetVisible(false);
		timer_bg.SetVisible(false);
		
		JObject claim_bg = item.FindChild("claim_bg");
		claim_bg.SetVisible(false);

		SetTierRewardsItemPool(item, rewards_md);
	}

	/// <summary>
	/// Rows before cur_index_ are marked completed and rows after it locked, each numbered item_idx
	/// + 1. The current row shows a countdown when extra_dur_ is positive and a coming-soon message
	/// otherwise.
	/// </summary>
	private void SetAggregatePart(int item_idx, JObject item)
	{
		Dictionary<string, System.Object>[] reward_mds = null;

		if (item_idx < recurring_rewards_.Count)
			reward_mds = recurring_rewards_[item_idx];
		else
			reward_mds = recurring_rewards_[recurring_rewards_.Count - 1];

		JTimer message_txt = (JTimer)item.FindChild("cost");
		message_txt.SetPosition(new Vector4(0, -44, 0, 50));

		JObject claim_bg = item.FindChild("claim_bg");
		claim_bg.SetPosition(new Vector4(0, 0, 0, 0));

		JObject cost_bg = item.FindChild("cost_bg");
		JObject timer_bg = item.FindChild("timer_bg");
		cost_bg.SetVisible(false);
		timer_bg.SetVisible(false);
		timer_bg.SetOffset(new Vector2(0, 0));

		if (item_idx < cur_index_)
		{
			message_txt.Reset();
			message_txt.SetStringCode("REWARD_TIER_COMPLETED", new string[] { (item_idx + 1).ToString() });
			message_txt.SetPosition(new Vector4(0, -44, 0, 50));

			claim_bg.SetVisible(true);
		}
		else if (item_idx == cur_index_)
		{
			if (extra_dur_ > 0)
			{
				message_txt.SetStringCode("NEXT_TIER_CLAIM", new string[] { string.Empty });

				message_txt.use_hours_ = false;
				// The end time is computed from the current time each time the row is filled, so
				// refilling the row restarts the countdown.
				message_txt.SetEndTime(System.DateTime.Now.AddSeconds(extra_dur_));
			}
			else message_txt.SetStringCode("REWARD_TIER_COMING_SOON");

			claim_bg.SetVisible(true);
		}
		else
		{
			message_txt.Reset();
			message_txt.SetStringCode("REWARD_TIER_LOCKED", new string[] { (item_idx + 1).ToString() });
			
			claim_bg.SetVisible(true);
		}
		
		SetTierRewardsItemPool(item, reward_mds);
	}

	/// <summary>
	/// Fills the first min(rewards, 4) of the four reward children and hides the rest, so rewards
	/// beyond four are not shown. The thumbnail scale is set before SetRewards because SetReward
	/// reapplies size_scale_.
	/// </summary>
	private void SetTierRewardsItemPool(JObject item, Dictionary<string, System.Object>[] rewards_md)
	{
		DFRewardItem[] rewards = new DFRewardItem[4];
		rewards[0] = item.FindChild("reward_item_0") as DFRewardItem;
		rewards[1] = item.FindChild("reward_item_1") as DFRewardItem;
		rewards[2] = item.FindChild("reward_item_2") as DFRewardItem;
		rewards[3] = item.FindChild("reward_item_3") as DFRewardItem;

		int i = 0;
		float item_offset = 0;
		if(cur_ref_id_ == "tier_detail")
			item_offset = 2;
		
		if(rewards_md != null)
		{
			for(; i < Mathf.Min(rewards_md.Length, rewards.Length); ++i)
			{
				rewards[i].SetVisible(true);
				
				rewards[i].SetThumbnailScale(1.0f);
				rewards[i].SetRewards(rewards_md[i]);
				
				// In tier_detail mode each item moves 2 less, giving 185, 183, 181 and 179; in
				// every other mode they all use 185.
				rewards[i].SetPosition(new Vector4(0.0f, 0.0f, 185 - item_offset * i, 0.0f));
			}
		}

		// hides all the unneeded reward items
		for(; i < rewards.Length; ++i)
			rewards[i].SetVisible(false);
	}

	/// <summary>
	/// Called when the buy button fires. It processes the lobby's pending callbacks, then disables
	/// the button.
	/// </summary>
	internal void RefreshLobby()
	{
		lobby_master_.ProcessPendingCallbacks();
		buy_btn_.SetEnabled(false);
	}
}
