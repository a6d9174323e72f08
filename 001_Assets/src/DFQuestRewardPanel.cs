/*
 * Shows a reward popup with a fixed row of DFRewardItem slots, for either a quest key
 * (ShowQuestRewards) or a RewardRule (ShowItemRewards). Both calls restart the accept button's
 * background animation and fireworks, hide every slot, then fill slots from index zero until they
 * run out. Each call packs its reward dictionary and caller callback into a small state object.
 * Its handler becomes the accept button's click handler: it closes the current overlay, opens the
 * reward overlay with the full dictionary, and calls the caller's callback when that overlay
 * finishes. Because the state is per call, a later call's handler replaces an earlier one without
 * sharing data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;

[Serializable]
public class DFQuestRewardPanel : JObject
{
	/// <summary>
	/// Holds one ShowQuestRewards call's full reward dictionary, including entries that found no
	/// slot, together with the caller's callback.
	/// </summary>
	private class RewardPanelState
	{
		public System.Collections.Generic.Dictionary<string, object> Rewards;

		public Boo.Lang.ICallable OnComplete;
	}

	private class RewardCallbackRelay
	{
		public RewardPanelState Context;

		public RewardCallbackRelay(RewardPanelState state)
		{
			Context = state;
		}

		/// <summary>
		/// A null callback is skipped, and a set one is called with no arguments.
		/// </summary>
		public void InvokeRewardCallback()
		{
			if (Context.OnComplete != null)
			{
				Context.OnComplete.Call(new object[0]);
			}
		}
	}

	private class RewardOverlayHandler
	{
		public RewardPanelState Context;

		public RewardOverlayHandler(RewardPanelState state)
		{
			Context = state;
		}

		/// <summary>
		/// The current overlay is closed before ShowRewards, so the reward overlay replaces the
		/// popup rather than stacking on it.
		/// </summary>
		public void OpenRewardOverlay()
		{
			DFOverlay.GetInstance().Close();
			DFOverlay.GetInstance().ShowRewards(Context.Rewards, SecondaryResourceLoader.GetString(109138), new CompilerGenerated.VoidCallback(new RewardCallbackRelay(Context).InvokeRewardCallback));
		}
	}

	/// <summary>
	/// Holds one ShowItemRewards call's rule, its reward data and the extra options merged in when
	/// the overlay opens.
	/// </summary>
	private class ItemRewardState
	{
		public System.Collections.Generic.Dictionary<string, object> ItemData;

		public RewardRule Item;

		public System.Collections.Generic.Dictionary<string, object> Options;

		public Boo.Lang.ICallable OnComplete;
	}

	private class ItemCallbackRelay
	{
		public ItemRewardState Context;

		public ItemCallbackRelay(ItemRewardState state)
		{
			Context = state;
		}

		public void InvokeItemCallback()
		{
			if (Context.OnComplete != null)
			{
				Context.OnComplete.Call(new object[0]);
			}
		}
	}

	private class ItemOverlayHandler
	{
		public ItemRewardState Context;

		public ItemOverlayHandler(ItemRewardState state)
		{
			Context = state;
		}

		/// <summary>
		/// A missing ItemData becomes an empty dictionary. For three specific rule ids, a fixed key
		/// is set to a one- or two-string array, overwriting any earlier value. ItemData is then
		/// merged with Options, and that is what the overlay shows.
		/// </summary>
		public void OpenItemOverlay()
		{
			DFOverlay.GetInstance().Close();
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Context.ItemData, null))
			{
				Context.ItemData = new System.Collections.Generic.Dictionary<string, object>();
			}
			if (Context.Item.GetId() == SecondaryResourceLoader.GetString(202490))
			{
				System.Collections.Generic.Dictionary<string, object> dictionary = Context.ItemData;
				string key = SecondaryResourceLoader.GetString(190313);
				string[] array = new string[2];
				array[0] = SecondaryResourceLoader.GetString(1970);
				array[1] = SecondaryResourceLoader.GetString(19038);
				dictionary[key] = array;
			}
			else if (Context.Item.GetId() == SecondaryResourceLoader.GetString(202545))
			{
				System.Collections.Generic.Dictionary<string, object> dictionary2 = Context.ItemData;
				string key2 = SecondaryResourceLoader.GetString(190313);
				string[] array2 = new string[2];
				array2[0] = SecondaryResourceLoader.GetString(176268);
				array2[1] = SecondaryResourceLoader.GetString(111273);
				dictionary2[key2] = array2;
			}
			else if (Context.Item.GetId() == SecondaryResourceLoader.GetString(202592))
			{
				System.Collections.Generic.Dictionary<string, object> dictionary3 = Context.ItemData;
				string key3 = SecondaryResourceLoader.GetString(190313);
				string[] array3 = new string[1];
				array3[0] = SecondaryResourceLoader.GetString(12194);
				dictionary3[key3] = array3;
			}
			DFOverlay.GetInstance().ShowRewards(StringTable2.Merge(Context.ItemData, Context.Options), SecondaryResourceLoader.GetString(109138), new CompilerGenerated.VoidCallback(new ItemCallbackRelay(Context).InvokeItemCallback));
		}
	}

	/// <summary>
	/// Slots are filled in index order through the running counter num, and no slot is ever used
	/// twice in one call.
	/// </summary>
	private DFRewardItem[] panels;

	private JDynamicText bottomLabel;

	private JDynamicText topLabel;

	private DFButton2 btnAccept;

	private JSprite btnBGAnim;

	public DFQuestRewardPanel()
	{
		
	}

	public override void OnInitialize()
	{
		panels = new DFRewardItem[EmbeddedResourceLoader.GetInt(181276)];
		for (int i = 0; i < panels.Length; i++)
		{
			// Each slot is found by a fixed prefix followed by its index in decimal, so the
			// children must be named that way for every index up to the slot count.
			panels[i] = (DFRewardItem)FindByPath(SecondaryResourceLoader.GetString(191531) + i);
		}
		topLabel = (JDynamicText)FindByPath(SecondaryResourceLoader.GetString(202297));
		bottomLabel = (JDynamicText)FindByPath(SecondaryResourceLoader.GetString(202328));
		btnBGAnim = (JSprite)FindByPath(SecondaryResourceLoader.GetString(202375));
		btnAccept = (DFButton2)FindByPath(SecondaryResourceLoader.GetString(191590));
	}

	public virtual void ResetCloseButton()
	{
		// Only acts while the button object is still valid.
		if (ObjectUtil.IsValid(btnAccept))
		{
			btnAccept.InvokeFrameCallback();
		}
	}

	public virtual void ShowQuestRewards(string questKeyId, Boo.Lang.ICallable callback)
	{
		RewardPanelState state = new RewardPanelState();
		state.OnComplete = callback;
		btnBGAnim.ClearEffects();
		btnBGAnim.SetAlpha(EmbeddedResourceLoader.GetInt(181288));
		btnBGAnim.AddEffect(new TimedMoveTween(EmbeddedResourceLoader.GetInt(181292), EmbeddedResourceLoader.GetFloat(181296), EmbeddedResourceLoader.GetFloat(181300), EmbeddedResourceLoader.GetInt(181304), EmbeddedResourceLoader.GetInt(181308) != 0));
		DFFireWorks.GetInstance().Play(this, EmbeddedResourceLoader.GetFloat(181312));
		topLabel.SetStringCode(SecondaryResourceLoader.GetString(202418) + questKeyId);
		bottomLabel.SetStringCode(SecondaryResourceLoader.GetString(202447), new string[] { PlayerProgress.GetInstance().GetQuestName(questKeyId).ToString() });
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].SetVisible(false);
		}
		// The quest's configured rewards become state.Rewards; the accept handler later shows this
		// dictionary in the overlay.
		state.Rewards = DefaultOptions.ToDictionary(GameConfig.GetInstance().GetQuestRewards(questKeyId));
		int num = 0;
		// For two special keys, the first slot shows the value from GetCompletionGold or
		// GetDeclineGold as a one-element int array. The same value overwrites that key in
		// state.Rewards, so the overlay matches the slot.
		if (questKeyId == SecondaryResourceLoader.GetString(162836))
		{
			System.Collections.Generic.Dictionary<string, object> dictionary = new System.Collections.Generic.Dictionary<string, object>();
			string key = SecondaryResourceLoader.GetString(9266);
			int[] array = new int[1];
			array[0] = PlayerProgress.GetInstance().GetCompletionGold();
			int[] rewardGold = array;
			dictionary[key] = rewardGold;
			panels[num].SetRewardData(dictionary);
			panels[num].SetVisible(true);
			System.Collections.Generic.Dictionary<string, object> dictionary2 = state.Rewards;
			string key2 = SecondaryResourceLoader.GetString(9266);
			int[] array2 = new int[1];
			array2[0] = PlayerProgress.GetInstance().GetCompletionGold();
			rewardGold = array2;
			dictionary2[key2] = rewardGold;
			num += 1;
		}
		else if (questKeyId == SecondaryResourceLoader.GetString(6658))
		{
			System.Collections.Generic.Dictionary<string, object> dictionary3 = new System.Collections.Generic.Dictionary<string, object>();
			string key3 = SecondaryResourceLoader.GetString(9266);
			int[] array3 = new int[1];
			array3[0] = PlayerProgress.GetInstance().GetDeclineGold();
			int[] rewardGold = array3;
			dictionary3[key3] = rewardGold;
			System.Collections.Generic.Dictionary<string, object> dictionary4 = state.Rewards;
			string key4 = SecondaryResourceLoader.GetString(9266);
			int[] array4 = new int[1];
			array4[0] = PlayerProgress.GetInstance().GetDeclineGold();
			rewardGold = array4;
			dictionary4[key4] = rewardGold;
			panels[num].SetRewardData(dictionary3);
			panels[num].SetVisible(true);
			num += 1;
		}
		if (state.Rewards != null)
		{
			// The two special keys are excluded here because their slot was already filled above.
			// Each of the four known keys then gets its own slot only while a slot is free.
			if (questKeyId != SecondaryResourceLoader.GetString(162836) && questKeyId != SecondaryResourceLoader.GetString(6658) && state.Rewards.ContainsKey(SecondaryResourceLoader.GetString(9266)) && num < panels.Length)
			{
				System.Collections.Generic.Dictionary<string, object> dictionary5 = new System.Collections.Generic.Dictionary<string, object>();
				dictionary5[SecondaryResourceLoader.GetString(9266)] = state.Rewards[SecondaryResourceLoader.GetString(9266)];
				panels[num].SetRewardData(dictionary5);
				panels[num].SetVisible(true);
				num += 1;
			}
			if (state.Rewards.ContainsKey(SecondaryResourceLoader.GetString(94140)) && num < panels.Length)
			{
				System.Collections.Generic.Dictionary<string, object> dictionary6 = new System.Collections.Generic.Dictionary<string, object>();
				dictionary6[SecondaryResourceLoader.GetString(94140)] = state.Rewards[SecondaryResourceLoader.GetString(94140)];
				panels[num].SetRewardData(dictionary6);
				panels[num].SetVisible(true);
				num += 1;
			}
			if (state.Rewards.ContainsKey(SecondaryResourceLoader.GetString(9257)) && num < panels.Length)
			{
				System.Collections.Generic.Dictionary<string, object> dictionary7 = new System.Collections.Generic.Dictionary<string, object>();
				dictionary7[SecondaryResourceLoader.GetString(9257)] = state.Rewards[SecondaryResourceLoader.GetString(9257)];
				panels[num].SetRewardData(dictionary7);
				panels[num].SetVisible(true);
				num += 1;
			}
			if (state.Rewards.ContainsKey(SecondaryResourceLoader.GetString(9248)) && num < panels.Length)
			{
				System.Collections.Generic.Dictionary<string, object> dictionary8 = new System.Collections.Generic.Dictionary<string, object>();
				dictionary8[SecondaryResourceLoader.GetString(9248)] = state.Rewards[SecondaryResourceLoader.GetString(9248)];
				panels[num].SetRewardData(dictionary8);
				panels[num].SetVisible(true);
				num += 1;
			}
			// The remaining entries fill the free slots, skipping any entry that contains one of
			// the four keys already shown. Once slots run out the loop keeps going but does
			// nothing. With four slots, one known key and five plain entries, slot 0 holds the key
			// and slots 1 to 3 hold the first three entries.
			System.Collections.Generic.Dictionary<string, object>[] array5 = StringTable2.GetRewardEntries(state.Rewards);
			if (array5 != null && num < panels.Length)
			{
				for (int j = 0; j < array5.Length; j++)
				{
					if (num >= panels.Length)
					{
						continue;
					}
					if (array5[j].ContainsKey(SecondaryResourceLoader.GetString(9248)))
					{
						continue;
					}
					if (array5[j].ContainsKey(SecondaryResourceLoader.GetString(9257)))
					{
						continue;
					}
					if (array5[j].ContainsKey(SecondaryResourceLoader.GetString(9266)))
					{
						continue;
					}
					if (array5[j].ContainsKey(SecondaryResourceLoader.GetString(94140)))
					{
						continue;
					}
					panels[num].SetVisible(true);
					panels[num].SetRewardData(array5[j]);
					num += 1;
				}
			}
		}
		// The handler holds state, so the overlay shows every reward, including those that did not
		// fit in a slot.
		btnAccept.SetClickHandler(new CompilerGenerated.VoidCallback(new RewardOverlayHandler(state).OpenRewardOverlay));
	}

	/// <summary>
	/// Unlike the quest path, every entry from the rule's reward data takes a slot in order, with
	/// no key skipped, and the title comes from the rule itself.
	/// </summary>
	public virtual void ShowItemRewards(RewardRule args, System.Collections.Generic.Dictionary<string, object> data, Boo.Lang.ICallable callback)
	{
		ItemRewardState state = new ItemRewardState();
		state.Item = args;
		state.Options = data;
		state.OnComplete = callback;
		btnBGAnim.ClearEffects();
		btnBGAnim.SetAlpha(EmbeddedResourceLoader.GetInt(181444));
		btnBGAnim.AddEffect(new TimedMoveTween(EmbeddedResourceLoader.GetInt(181448), EmbeddedResourceLoader.GetFloat(181452), EmbeddedResourceLoader.GetFloat(181456), EmbeddedResourceLoader.GetInt(181460), EmbeddedResourceLoader.GetInt(181464) != 0));
		DFFireWorks.GetInstance().Play(this, EmbeddedResourceLoader.GetFloat(181468));
		topLabel.SetText(state.Item.GetTitle());
		bottomLabel.SetStringCode(SecondaryResourceLoader.GetString(202447), new string[] { PlayerProgress.GetInstance().GetQuestName(state.Item.GetId()).ToString() });
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].SetVisible(false);
		}
		state.ItemData = state.Item.GetRewardData();
		int num = 0;
		if (state.ItemData != null)
		{
			System.Collections.Generic.Dictionary<string, object>[] array = StringTable2.GetRewardEntries(state.ItemData);
			if (array != null && num < panels.Length)
			{
				for (int j = 0; j < array.Length; j++)
				{
					// After the last slot is filled, later entries are ignored here, but they
					// still reach the overlay through ItemData.
					if (!(num >= panels.Length))
					{
						panels[num].SetVisible(true);
						panels[num].SetRewardData(array[j]);
						num += 1;
					}
				}
			}
		}
		// The rule, data and callback are captured now; the special-id adjustments and the merge
		// with data happen only when the button is clicked.
		btnAccept.SetClickHandler(new CompilerGenerated.VoidCallback(new ItemOverlayHandler(state).OpenItemOverlay));
	}
}
