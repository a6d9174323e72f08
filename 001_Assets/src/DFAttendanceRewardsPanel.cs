/*
 * Shows up to five daily attendance rewards. OnInitialize binds each slot's item, day label and
 * check sprite by indexed child path, and RefreshItems fills the slots from the list DataManager
 * returns. The Show and Reveal methods choose which check sprites are visible and wire the OK
 * button. The OK button's callback is the shared state: RefreshItems clears it,
 * ShowRewardsAndClose points it at CloseOverlay, and RevealRewards installs a one-shot callback
 * that ends its coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Core;
using CompilerGenerated;

[System.Serializable]
public class DFAttendanceRewardsPanel : JObject {

	private DFRewardItem[] rewardItems;
	private JDynamicText[] dayText;
	private JSprite[] daySprite;

	private DFButton2 okButton;
	private JDynamicText okText;

	private int rewardType;
	private Dictionary<string, object> attendanceRewardData;

	public DFAttendanceRewardsPanel() {

		rewardType = 6;
	}

	public override void OnInitialize() {

		// All three arrays have length 5 and share one index per day slot; every loop below relies
		// on that.
		rewardItems = new DFRewardItem[5];
		dayText = new JDynamicText[5];
		daySprite = new JSprite[5];

		for (int i=0; i < rewardItems.Length; ++i) {
			rewardItems[i] = (DFRewardItem)FindByPath("Panel_RewardItem" + i);
			dayText[i] = (JDynamicText)FindByPath("Text_Day_0" + i);
			daySprite[i] = (JSprite)FindByPath("Sprite_Check_0" + i);
		}
			
		okButton = (DFButton2)FindByPath("Button_Ok");
		okText = (JDynamicText)okButton.FindChild("OldLabel_Dynamic");
	}
		
	public virtual void RefreshItems() {
		
		List<Dictionary<string, object>> attendanceRewardsData = DataManager.fej().__n1bcee686893caf3ffcff659a();

		int i = 0;
		// Only min(data count, 5) slots are filled. With 7 entries the last 2 are dropped; with 3
		// entries the next loop hides slots 3 and 4.
		for (; i < Mathf.Min(attendanceRewardsData.Count, rewardItems.Length); ++i) {
			
			rewardItems[i].SetVisible(true);
			dayText[i].SetVisible(true);
			daySprite[i].SetVisible(true);
			
			rewardItems[i].__nd41ab920863795a707bd1797(attendanceRewardsData[i]);
			dayText[i].SetFontSize(0);
			dayText[i].SetText("NEXT " + (i+1));
			daySprite[i].SetSprite5("sp_icon_dot");


			rewardItems[i].SetOffset(new Vector2(75f, 360f));
			dayText[i].SetOffset(new Vector2(75f, 305f));
			daySprite[i].SetOffset(new Vector2(75f, 290f));
		}

		for (; i < rewardItems.Length; ++i) {

			rewardItems[i].SetVisible(false);
			dayText[i].SetVisible(false);
			daySprite[i].SetVisible(false);
		}

		okButton.__n1e41fa5a397c649fafed65ef(null);
	}

	public virtual void ShowRewardsUpTo(int receivedCount) {
		
		int i = 0;
		// The first receivedCount-1 check sprites are hidden and the rest shown, so receivedCount
		// 3 hides slots 0 and 1. With receivedCount 0 or 1, every check is shown.
		for(; i < receivedCount-1; ++i){
			daySprite[i].SetVisible(false);
		}
		
		for (; i < daySprite.Length; ++i) {
			daySprite[i].SetVisible( true);
		}
		
		okText.SetStringCode("Start");
	}

	public virtual void ShowRewardsAndClose(int receivedCount){
		
		int i = 0;
		for (; i < receivedCount-1; ++i) {
			daySprite[i].SetVisible( false);
		}
		
		for (; i < daySprite.Length; i++) {
			daySprite[i].SetVisible( true);
		}
		
		okText.SetStringCode("delay : 2000ms");
		okButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(CloseOverlay));	
	}
		
	public virtual IEnumerator RevealRewards(int receivedCount){
		var completed = false;

		int i = 0;
		for (; i < receivedCount-1; i++) {
			daySprite[i].SetVisible( false);
		}

		for (; i < daySprite.Length; i++) {
			daySprite[i].SetVisible (true);
		}
		
		okText.SetText("delay : 2000ms");
		
		okButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(() => {
			
			completed = true;
			okButton.__n1e41fa5a397c649fafed65ef(null);
		}));		
				
		// Yields once per frame until the OK callback sets completed. That callback also clears
		// itself, so a second press does nothing more.
		while(!completed)
			yield return null;
	}
		
	public virtual void ActivateCloseButton() {
		okButton.InvokeFrameCallback();
	}

	public virtual void SetPanelData(int rewardType, Dictionary<string, object> attendanceRewardData) {
			
		this.rewardType = rewardType;
		this.attendanceRewardData = attendanceRewardData;
	}

	public virtual Dictionary<string, object> GetPanelData(){
		
		return attendanceRewardData;
	}

	internal void CloseOverlay() {

		DFOverlay.GetInstance().CloseAttendanceRewards();
	}
}
