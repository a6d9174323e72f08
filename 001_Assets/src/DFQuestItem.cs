/*
 * Builds one row of a quest list, filled either from a ProductEntry through Refresh or from an
 * ExtraRecord through RefreshProgress. OnInitialize must run first, because both refresh methods
 * write straight into the child widgets it caches. Each refresh sets the reward icon, replays the
 * progress meter from zero, picks the start and end texts by locale key and sets the reward
 * summary. It then replaces the action button's handler with a closure that sends a network
 * request, applies the reply to PlayerProgress, refreshes the lobby and shows the reward overlay.
 * SetLobbyMaster must be called before the button is clicked, since every success path calls into
 * lobby.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;

[Serializable]
public class DFQuestItem : JObject
{
	/// <summary>
	/// Child widgets resolved once by path in OnInitialize; they stay null until it runs.
	/// </summary>
	DFRewardItem rewardItem;
	/// <summary>
	/// Set by SetLobbyMaster and read only inside the click callbacks, for RefreshLobby and
	/// popupChest.
	/// </summary>
	DFLobbyMaster lobby;
	JDynamicText messageText;
	DFPartyHPMeter progressMeter;
	JDynamicText startedText;
	JDynamicText infoText;
	DFButton2 btnAction;
	
	public DFQuestItem() {}
	public override void OnInitialize(){
		rewardItem = (DFRewardItem) FindByPath("reward_item");
		// The reward icon is given a fixed rectangle each time the row is initialized.
		rewardItem.SetPosition(new Vector4(1f, 1f, 8f, 30f));
		messageText = (JDynamicText) FindByPath("message_text");
		progressMeter = (DFPartyHPMeter) FindByPath("progress_meter");
		startedText = (JDynamicText) FindByPath("started_text");
		infoText = (JDynamicText) FindByPath("info_text");
		btnAction = (DFButton2) FindByPath("btn_action");
	}
	
	public virtual void SetLobbyMaster(DFLobbyMaster value) { lobby = value; }
	public virtual void ClearState() {}
	public virtual void Refresh(ProductEntry data){
		Dictionary<string, int> uniqueQuestProgress = PlayerProgress.GetInstance().GetUniqueQuestProgress();
		
		// The progress dictionary is keyed by the quest id's string form; a quest with no entry
		// keeps timestamp 0, and that value feeds GetRewardInfo, GetDuration and the analytics
		// event.
		int timestamp = 0;
		if (uniqueQuestProgress.ContainsKey(data.GetId().ToString())) timestamp = uniqueQuestProgress[data.GetId().ToString()];
		
		string prize = data.GetRewardType();
		var questStatus = PlayerProgress.GetInstance().GetQuestStatus();
		bool options = false;
		if (prize == "store_item" || prize == "repair" || prize == "resources") if (timestamp > 0) options = false;
		
		Dictionary<string, object> tmpInfo = data.GetRewardInfo(timestamp);
		rewardItem.SetReward(tmpInfo);
		
		int timer = data.GetDuration(timestamp);
		float progress = data.GetProgress();
		
		// The button appears only once progress reaches 1; for example 0.99 keeps it hidden.
		if (progress >= 1 && !options) btnAction.SetVisible(true);
		else btnAction.SetVisible(false);
		
		// Resetting to zero first makes every refresh replay the fill animation. The target is a
		// whole percentage, so progress 0.456 animates to 46.
		progressMeter.SetValue(0f);
		progressMeter.AnimateTo(Mathf.Round(progress * 100), 0.1f);
		
		//Start text.
		string tmpStr = LocaleSettings.GetInstance().GetString("quests.start." + data.GetId());
		// The duration is passed as an argument only when the localized template contains {value};
		// otherwise the key is set with no arguments. For example, a timer of 3 is passed as the
		// string "3".
		if (!String.IsNullOrEmpty(tmpStr) && tmpStr.IndexOf("{value}") >= 0){
			messageText.SetStringCode("quests.start." + data.GetId(), new string[]{""+timer});
		}else messageText.SetStringCode("quests.start." + data.GetId());
		
		//End text.
		tmpStr = LocaleSettings.GetInstance().GetString("quests.end." + data.GetId());
		if (!String.IsNullOrEmpty(tmpStr) && tmpStr.IndexOf("{value}") >= 0){
			startedText.SetStringCode("quests.end." + data.GetId(), new string[]{""+timer});
		}else startedText.SetStringCode("quests.end." + data.GetId());
		
		//Message text.
		infoText.SetText(StringTable2.BuildRewardText(tmpInfo));
		
		// The closure captures this call's data and timestamp. Each Refresh installs a new
		// handler, so a later Refresh decides what the button sends.
		btnAction.SetOnClick(new VoidCallback(delegate() {
			Debug.Log("Tracking for more than <b>1 day expired quest</b> attempt to continue it. ID=" + data.GetId());
			if (DFNetwork.GetInstance() != null){
				DFOverlay.GetInstance().ShowLoading();
				Coroutine www = DFNetwork.GetInstance().RequestSlotCoroutine(data.GetId(), DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(delegate(object error, int code, Dictionary<string, object> result) {
					DFOverlay.GetInstance().HideLoading();
					// An error object or any status other than 200 counts as failure. The loading
					// indicator is hidden first, so it is cleared on both paths.
					if (RuntimeServices.ToBool(error) || code != 200){
						// Without an error object, the log reads result["message"], so a failing
						// reply is expected to carry that key.
						Debug.LogError((RuntimeServices.ToBool(error) ? error : result["message"]));
						DFOverlay.GetInstance().ShowMessage(
							DFNetwork.GetInstance().ResolveMessage(error, result), 
							new string[]{}
						, null);
						return;
					}
					
					// The reply is applied to PlayerProgress before RefreshLobby and
					// Refresh(data), so both read the updated progress and timestamps.
					List<TutorialStep> rewards = PlayerProgress.GetInstance().ApplyResponse(result);
					lobby.RefreshLobby();
					Refresh(data);
					var _sw2 = result;
					if (_sw2.ContainsKey("reward")){
						var reward = _sw2["reward"] as Dictionary<string, object>;
						if (reward != null){
							reward = StringTable2.MergeResponse(reward, result);
							int[] chestIds = null;
							if (reward.ContainsKey("chest")){
								// Chest ids are taken out of the reward dictionary before
								// ShowRewards. When the overlay closes they open through
								// lobby.popupChest, and with no chests the overlay is dismissed.
								chestIds = DefaultOptions.ToIntArray(reward["chest"]);
								reward.Remove("chest");
							}
							DFOverlay.GetInstance().ShowRewards(reward, "quests/lobby", new VoidCallback(delegate() {
								if (chestIds != null && chestIds.Length > 0){
									lobby.popupChest(chestIds);
								}else DFOverlay.GetInstance().Dismiss();
							}));
						}
					}
					// Sent on every successful reply, whether or not a reward was present. It
					// carries the timestamp captured when the row was last refreshed.
					DFGA.GetInstance().SendEvent("quest", "complete", data.GetId().ToString(), timestamp);
				}));
			}
		}));
	}
	
	/// <summary>
	/// Same layout as Refresh, but the texts are keyed by quest type and substitute the record's
	/// target rather than a duration.
	/// </summary>
	public virtual void RefreshProgress(ExtraRecord value){
		Dictionary<string, object> tmpInfo = value.GetRewardInfo();
		Dictionary<string, int> uniqueQuestProgress = PlayerProgress.GetInstance().GetExtraProgress();
		
		rewardItem.SetReward(tmpInfo);
		
		float progress = value.GetProgress();
		if (progress >= 1) btnAction.SetVisible(true);
		else btnAction.SetVisible(false);
		
		progressMeter.SetValue(0f);
		progressMeter.AnimateTo(Mathf.Round(progress * 100), 0.1f);
		
		int iType = value.GetQuestType();
		
		//Start text.
		string tmpStr = LocaleSettings.GetInstance().GetString("quests.v2.start." + iType);
		if (!String.IsNullOrEmpty(tmpStr) && tmpStr.IndexOf("{value}") >= 0){
			messageText.SetStringCode("quests.v2.start." + iType, new string[]{""+value.GetTarget()});
		}else messageText.SetStringCode("quests.v2.start." + iType);

		//End text.
		tmpStr = LocaleSettings.GetInstance().GetString("quests.v2.end." + iType);
		if (!String.IsNullOrEmpty(tmpStr) && tmpStr.IndexOf("{value}") >= 0){
			startedText.SetStringCode("quests.v2.end." + iType, new string[]{""+value.GetTarget()});
		}else startedText.SetStringCode("quests.v2.end." + iType);
		
		infoText.SetText(StringTable2.BuildRewardText(tmpInfo));
		
		// A quest type already in the completed list hides the button, overriding the progress
		// check above.
		if (Array.IndexOf<int>(PlayerProgress.GetInstance().GetCompletedQuestTypes(), value.GetQuestType()) >= 0) btnAction.SetVisible(false);
		
		btnAction.SetOnClick(new VoidCallback(delegate() {
			Debug.Log("Tracking for more than <b>5 min expired quest</b> attempt to request a new one. TYPE=" + value.GetQuestType());
			if (DFNetwork.GetInstance() != null){
				DFOverlay.GetInstance().ShowLoading();
				Coroutine www = DFNetwork.GetInstance().RequestPageSizeCoroutine(value.GetQuestType(), DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(delegate(object error, int code, Dictionary<string, object> result) {
					DFOverlay.GetInstance().HideLoading();
					if (RuntimeServices.ToBool(error) || code != 200){
						Debug.LogError((RuntimeServices.ToBool(error) ? error : result["message"]));
						DFOverlay.GetInstance().ShowMessage(
							DFNetwork.GetInstance().ResolveMessage(error, result), 
							new string[]{}
						, null);
						return;
					}
					
					List<TutorialStep> rewards = PlayerProgress.GetInstance().ApplyResponse(result);
					lobby.RefreshLobby();
					// After success the button is hidden directly rather than re-running
					// RefreshProgress, so the row keeps its old progress display.
					btnAction.SetVisible(false);
					
					if (result.ContainsKey("reward")){
						var reward = result["reward"] as Dictionary<string, object>;
						if (reward != null){
							reward = StringTable2.MergeResponse(reward, result);
							int[] chestIds = null;
							if (reward.ContainsKey("chest")){
								chestIds = DefaultOptions.ToIntArray(reward["chest"]);
								reward.Remove("chest");
							}
							DFOverlay.GetInstance().ShowRewards(reward, "quests/lobby", new VoidCallback(delegate() {
								if (chestIds != null && chestIds.Length > 0){
									lobby.popupChest(chestIds);
								}else DFOverlay.GetInstance().Dismiss();
							}));
						}
					}
					
					List<ExtraRecord> _e = DataManager.GetInstance().GetExtraRecords();
					int _type = 0, limit = 0, complete = 0;
					// Counts the records other than those in the "xp" category; that category's
					// quest type is remembered for the total event. For example, with three non-xp
					// records of which two have progress ≥ 1, limit is 2, complete is 3, and
					// complete_total is not sent.
					for (int i = 0; i < _e.Count; i++){
						if (_e[i].GetCategory() == "xp") { _type = _e[i].GetQuestType(); continue; }
						if (_e[i].GetProgress() >= 1) limit += 1;
						complete++;
					}
					DFGA.GetInstance().SendEvent("quest", "complete", value.GetQuestType().ToString(), limit);
					if (limit == complete) DFGA.GetInstance().SendEvent("quest", "complete_total", _type.ToString(), limit);
					
					// Fired after both analytics events, on every successful reply.
					MAT.sendQuestCompletedEvent();
				}));
			}
		}));
	}
}
