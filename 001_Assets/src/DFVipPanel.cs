/*
 * Drives a lobby panel that shows the player's mastery level, progress toward the next level, a
 * browsable description of what each level unlocks, and three reward slots for mastery
 * achievements. RefreshPanel is the main entry: it reads progress from PlayerProgress and
 * thresholds from GameConfig, fills the texts and meter, and resets the browsed level to the
 * player's own. The arrow buttons move selectedLevel and redraw only the level description.
 * Tapping an earned reward slot asks for confirmation, sends a network request, and on success
 * applies the response and redraws the slots and timer. OnInitialize must run first, because every
 * other method uses the child objects it looks up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CompilerGenerated;
using Core;

[System.Serializable]
public class DFVipPanel : JObject
{
	DFLobbyMaster lobbyMaster;
	DFRewardItem levelRewardItem;
	JDynamicText needPointText;
	DFPartyHPMeter expMeter;
	JUIScrollableArea scrollArea;
	JDynamicText levelInfoText;
	JDynamicText conditionText;
	DFButton2 leftArrowButton;
	DFButton2 rightArrowButton;
	/// <summary>
	/// Three slots, one per entry of the mastery level list from GameConfig, matched by index.
	/// </summary>
	DFRewardItem[] rewardSlots;
	JDynamicText anytimeText;
	JTimer limitTimer;
	/// <summary>
	/// Zero-based index of the level being browsed; the text shows it plus one.
	/// </summary>
	int selectedLevel = ( int ) 0;
	

	public override void  OnInitialize ()
	{
		levelRewardItem = ( DFRewardItem ) FindByPath ( "REWARDITEM" ) ;
		needPointText = ( JDynamicText ) FindByPath ( "REWARD_PERCENT_TEXT" ) ;
		expMeter = ( DFPartyHPMeter ) FindByPath ( "BAR" ) ;
		scrollArea = ( JUIScrollableArea ) FindByPath ( "SCROLLAREA_NEEDDD_SCROLL" ) ;
		levelInfoText = ( JDynamicText ) FindByPath ( "LEVELINFO_TEXT" ) ;
		conditionText = ( JDynamicText ) FindByPath ( "NEXTLEVEL_CONDITION_TEXT" ) ;
		leftArrowButton = ( DFButton2 ) FindByPath ( "LEFTARROW" ) ;
		rightArrowButton = ( DFButton2 ) FindByPath ( "RIGHTARROW" ) ;
		// The arrows only change selectedLevel and redraw the description through RefreshLevel.
		leftArrowButton.AddRelease ( new VoidCallback ( OnClick_LeftArrow ) );
		rightArrowButton.AddRelease ( new VoidCallback ( OnClick_RightArrow ) );
		rewardSlots = new DFRewardItem[ ( int ) 3 ] ;
		float zoomRatio = ( float ) 0.81;
		for ( int i=( int ) 0; i < rewardSlots.Length; i += ( int ) 1 ) 
		{
			rewardSlots [ i ] = ( DFRewardItem ) FindByPath ( "REWARDITEM" + i ) ;
			// Spreads the slots across the panel by index. With three slots and a ratio of 0.81,
			// slot 0 gets x ≈ -41.67 and z ≈ 66.96, slot 1 gets 35 and 133.11, and slot 2 gets ≈
			// 111.67 and 199.26.
			rewardSlots [ i ].SetPosition ( new Vector4 ( ( float ) 230 / ( float ) rewardSlots.Length * ( float ) ( i + 2 ) - ( float ) 195, ( float ) 80, ( float ) 245.0 * zoomRatio * ( float ) ( i + 1 ) / ( float ) rewardSlots.Length + zoomRatio, ( float ) -1 ) );
			rewardSlots [ i ].size_scale_ = ( float ) 0.9;
			rewardSlots [ i ].SetDepth ( ( float ) -2 );
			// Slots start inactive; RefreshPanel wires their taps and sets them inactive again.
			rewardSlots [ i ].SetActive ( ( bool ) false );
		}
		anytimeText = ( JDynamicText ) FindByPath ( "NEXTLEVEL_ANYTIME" ) ;
		limitTimer = ( JTimer ) FindByPath ( "TIMER" ) ;
	}

	void  ActiveListReward ( JObject _j, int _i )
	{
		// Copies the index into a local so that each slot's delegate keeps its own value.
		int slotIndex = _i;
		_j.AddRelease ( new VoidCallback ( delegate() {
			OnClick_RewardSlot ( slotIndex );
		}
		) );
	}

	void  OnClick_RewardSlot ( int _i )
	{
		string[] masteryLevels = GameConfig.GetInstance (  ).GetMasteryLevels (  );
		// Ignores a missing level list or an index outside it.
		if ( masteryLevels == null || _i < ( int ) 0 || _i >= masteryLevels.Length ) return;
		Dictionary<string, int> listAchive = PlayerProgress.GetInstance (  ).GetMasteryLevelAchivementList (  ) ;
		string levelKey = SecondaryResourceLoader.GetString ( 174309 ) + masteryLevels [ _i ];
		// A slot can be redeemed only when its achievement count is above zero. A missing list, a
		// missing key, or a zero count shows a message and stops here.
		if ( listAchive == null || !listAchive.ContainsKey ( levelKey ) || listAchive [ levelKey ] <= ( int ) 0 ) 
		{
			DFOverlay.GetInstance (  ).ShowMessage ( SecondaryResourceLoader.GetString ( 251109 ), new string[ ( int ) 0 ], null );
			return;
		}
		string levelName = masteryLevels [ _i ];
		string[] messageArgs = new string[ ( int ) 1 ];
		messageArgs [ ( int ) 0 ] = LocaleSettings.GetInstance (  ).GetText ( SecondaryResourceLoader.GetString ( 216075 ) + levelName );
		// Runs only when the confirm popup is accepted; it closes the popup before sending the
		// request.
		VoidCallback onConfirm = new VoidCallback(delegate() {
			DFOverlay.GetInstance (  ).ClosePopup (  );
			RequestUnlock ( levelName );
		});
		DateTime limitTime = PlayerProgress.GetInstance (  ).GetLimitTime (  ) ;
		// The popup text depends on whether the limit time has passed (at or before now) or is
		// still ahead, matching what RefreshLevelTimeText shows.
		if ( limitTime <= DateTime.Now ) DFOverlay.GetInstance (  ).ShowConfirmPopup ( SecondaryResourceLoader.GetString ( 251162 ), messageArgs, onConfirm, null );
		else DFOverlay.GetInstance (  ).ShowConfirmPopup ( SecondaryResourceLoader.GetString ( 251215 ), messageArgs, onConfirm, null );
	}

	void  RequestUnlock ( string _name )
	{
		string levelName = _name;
		// The loading overlay is hidden at the start of the callback, so it is cleared whether the
		// request succeeds or fails.
		DFOverlay.GetInstance (  ).ShowLoading (  );
		DFNetwork.GetInstance (  ).RequestUserTitleCoroutine ( levelName, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback ( delegate(object error, int code, Dictionary<string, object> data) {
			DFOverlay.GetInstance (  ).HideLoading (  );
			// A request counts as failed when there is an error object or when the status code is
			// anything but 200.
			if ( error != null || code != ( int ) 200 ) 
			{
				DFOverlay.GetInstance (  ).ShowMessage ( DFNetwork.GetInstance (  ).ResolveMessage ( error, data ), new string[ ( int ) 0 ], null );
			}
			else 
			{
				// The response must be applied before the refreshes, because they read the updated
				// PlayerProgress state.
				PlayerProgress.GetInstance (  ).ApplyResponse ( data );
				RefreshRewardSlot (  );
				RefreshLevelTimeText (  );
				Dictionary<string, object> listTempReward = new Dictionary<string, object>(  );
				// The reward shown in the event message is keyed by the team level read after the
				// response has been applied.
				listTempReward [ SecondaryResourceLoader.GetString ( 100539 ) ] = PlayerProgress.GetInstance (  ).GetTeamLevel (  );
				DFOverlay.GetInstance (  ).CloseAllPopups (  );
				string[] messageArgs = new string[ ( int ) 1 ];
				messageArgs [ ( int ) 0 ] = LocaleSettings.GetInstance (  ).GetText ( SecondaryResourceLoader.GetString ( 216075 ) + levelName );
				DFOverlay.GetInstance (  ).ShowEventMessage ( SecondaryResourceLoader.GetString ( 251282 ), messageArgs, listTempReward, null );
			}
		}
		) );
	}

	public virtual void  SetLobbyMaster ( DFLobbyMaster _m )
	{
		lobbyMaster = _m;
	}

	public virtual void  RefreshPanel ( string _q )
	{
		ClearEffects (  );
		int playerLevel = PlayerProgress.GetInstance (  ).GetTeamLevel (  );
		// Progress and span are both measured from the current level's threshold. For example,
		// with thresholds of 100 at the current level and 250 at the next, and 180 exp, progress
		// is 80, span is 150, and the text asks for 70 more toward level n+2.
		int maxMasteryPoint = PlayerProgress.GetInstance (  ).GetMasteryExp (  ) - GameConfig.GetInstance (  ).GetMasteryExpForLevel ( playerLevel );
		int CondMaxMasteryPoint = GameConfig.GetInstance (  ).GetMasteryExpForLevel ( playerLevel + ( int ) 1 ) - GameConfig.GetInstance (  ).GetMasteryExpForLevel ( playerLevel );
		// Forces a span of at least 1, so the meter and the point difference always have a
		// positive range.
		if ( CondMaxMasteryPoint <= ( int ) 0 ) CondMaxMasteryPoint = ( int ) 1;
		// Caps progress at the span, so the needed points never go below zero.
		if ( maxMasteryPoint > CondMaxMasteryPoint ) maxMasteryPoint = CondMaxMasteryPoint;
		string[] needPointArgs = new string[ ( int ) 2 ];
		needPointArgs [ ( int ) 0 ] = ( playerLevel + ( int ) 1 ).ToString (  );
		needPointArgs [ ( int ) 1 ] = ( CondMaxMasteryPoint - maxMasteryPoint ).ToString (  );
		needPointText.SetStringCode ( "text_mastery_need_point", needPointArgs );
		// Opening the panel always resets browsing to the player's own level.
		selectedLevel = playerLevel;
		RefreshLevel ( selectedLevel );
		Dictionary<string, object> listTempReward = new Dictionary<string, object>(  );
		listTempReward [ SecondaryResourceLoader.GetString ( 100539 ) ] = playerLevel;
		levelRewardItem.SetReward ( listTempReward );
		// The meter is first given the span value and then animated over 1 to the capped progress.
		expMeter.SetValue ( ( float ) CondMaxMasteryPoint );
		expMeter.AnimateTo ( ( float ) maxMasteryPoint, ( float ) 1 );
		RefreshRewardSlot (  );
		// For one action code the panel appears at a different position and plays a short shake
		// toward x -300. Any other code places it at -300, -150 with no effect.
		if ( _q == SecondaryResourceLoader.GetString ( 110686 ) ) 
		{
			SetPosition ( new Vector4 ( ( float ) -190, ( float ) 12, ( float ) 300, ( float ) 300 ) );
			SetVisible ( ( bool ) true );
			AddEffect ( new ShakeTween ( new Vector4 ( ( float ) -300, ( float ) 12, ( float ) 300, ( float ) 300 ), ( float ) 0.1 ) );
		}
		else
		{
			SetPosition ( new Vector4 ( ( float ) -300, ( float ) -150, ( float ) 300, ( float ) 300 ) );
			SetVisible ( ( bool ) true );
		}
		RefreshLevelTimeText (  );
		// Delegates are added to the slots on every refresh.
		for ( int i=( int ) 0; i < rewardSlots.Length; i += ( int ) 1 ) 
		{
			ActiveListReward ( rewardSlots [ i ], i );
			rewardSlots [ i ].SetDepth ( ( float ) -2 );
			rewardSlots [ i ].SetActive ( ( bool ) false );
		}
	}

	string GetStringFromDicKey ( int x )
	{
		Dictionary<string, object> dic = DataManager.GetInstance (  ).GetUnlockItem ( x );
		string tempText = string.Empty;
		if ( dic == null )
		{
			return string.Empty;
		}
		// Walks the unlock data for level x in key order and joins the localised entries with ",
		// ", leaving a trailing separator. A level with no data gives an empty string.
		List<string> roomkeys = new List<string>( dic.Keys );
		for ( int i=( int ) 0; i < roomkeys.Count; i += ( int ) 1 ) 
		{
			string tempString = roomkeys [ i ];
			string localKey = SecondaryResourceLoader.GetString ( 250974 ) + tempString;
			try
			{
				// Keys in the first group format their value as is, and keys in the second group
				// pass it through ToNumber with thousands separators. Keys in neither group add
				// nothing but still advance i, so the number passed to the format is the key's
				// position in the dictionary.
				if ( tempString == SecondaryResourceLoader.GetString ( 250993 ) || tempString == SecondaryResourceLoader.GetString ( 251010 ) || tempString == SecondaryResourceLoader.GetString ( 163603 ) || tempString == SecondaryResourceLoader.GetString ( 10274 ) || tempString == SecondaryResourceLoader.GetString ( 111273 ) || tempString == SecondaryResourceLoader.GetString ( 6495 ) || tempString == SecondaryResourceLoader.GetString ( 8022 ) || tempString == SecondaryResourceLoader.GetString ( 156713 ) || tempString == SecondaryResourceLoader.GetString ( 176193 ) || tempString == SecondaryResourceLoader.GetString ( 162350 ) ) tempText += string.Format ( LocaleSettings.GetInstance (  ).GetText ( localKey ), ( i + ( int ) 1 ).ToString (  ) , dic [ tempString ] ) + ", ";
				else if ( tempString == SecondaryResourceLoader.GetString ( 15190 ) || tempString == SecondaryResourceLoader.GetString ( 251029 ) || tempString == SecondaryResourceLoader.GetString ( 12194 ) || tempString == SecondaryResourceLoader.GetString ( 164757 ) ) tempText += string.Format ( LocaleSettings.GetInstance (  ).GetText ( localKey ), ( i + ( int ) 1 ).ToString (  ) , DefaultOptions.ToNumber ( dic [ tempString ] ).ToString ( "#,###" ) ) + ", ";
			}
			catch ( Exception ex )
			{
				// A failing lookup or format is logged, and only that entry is dropped.
				Debug.LogError ( ex ) ;
			}
			
		}
		return tempText;
	}

	void RefreshLevel ( int x )
	{
		string[] levelArgs = new string[ ( int ) 1 ];
		levelArgs [ ( int ) 0 ] = ( x + ( int ) 1 ).ToString (  );
		levelInfoText.SetStringCode ( "text_mastery_level_count_for_me", levelArgs );
		conditionText.SetText ( GetStringFromDicKey ( x ) );
		// The scroll height is the measured condition text plus a fixed 200. For example, text 120
		// high gives 320.
		scrollArea.RefreshScrollViewSize (  ( int ) 150 + conditionText.MeasureText (  ) .y + ( int ) 50 );
		scrollArea.OnLayoutChanged (  );
		// The arrows hide at the ends of the range 0 to GetMaxMasteryLv minus 1. With a maximum of
		// 10, left hides at 0 and right hides at 9.
		if ( x == ( int ) 0 ) leftArrowButton.SetVisible ( ( bool ) false );
		else leftArrowButton.SetVisible ( ( bool ) true );
		if ( x >= GameConfig.GetInstance (  ).GetMaxMasteryLv (  ) - ( int ) 1 ) rightArrowButton.SetVisible ( ( bool ) false );
		else rightArrowButton.SetVisible ( ( bool ) true );
	}

	void OnClick_LeftArrow (  )
	{
		// The same bounds as RefreshLevel, so a hidden arrow that still gets a tap does nothing.
		if ( selectedLevel > ( int ) 0 ) 
		{
			selectedLevel-- ;
			RefreshLevel ( selectedLevel );
		}
		
	}

	void OnClick_RightArrow (  )
	{
		if ( selectedLevel < GameConfig.GetInstance (  ).GetMaxMasteryLv (  ) - ( int ) 1 ) 
		{
			selectedLevel++ ;
			RefreshLevel ( selectedLevel );
		}
		
	}

	void RefreshLevelTimeText (  )
	{
		DateTime limitTime = PlayerProgress.GetInstance (  ).GetLimitTime (  ) ;
		// A limit at or before now shows the anytime text. A limit in the future shows the timer
		// counting down to it.
		if ( limitTime <= DateTime.Now ) 
		{
			anytimeText.SetVisible ( ( bool ) true );
			limitTimer.SetVisible ( ( bool ) false );
		}
		else 
		{
			anytimeText.SetVisible ( ( bool ) false );
			limitTimer.SetVisible ( ( bool ) true );
			limitTimer.SetEndTime ( limitTime );
		}
		
	}

	void RefreshRewardSlot (  )
	{
		string[] masteryLevels = GameConfig.GetInstance (  ).GetMasteryLevels (  );
		Dictionary<string, int> listAchive = PlayerProgress.GetInstance (  ).GetMasteryLevelAchivementList (  ) ;
		for ( int i=( int ) 0; i < masteryLevels.Length; i += ( int ) 1 ) 
		{
			int achieveLevel = ( int ) 0;
			// A level with no entry in the achievement list counts as 0.
			if ( listAchive.ContainsKey ( SecondaryResourceLoader.GetString ( 174309 ) + masteryLevels [ i ] ) ) achieveLevel = listAchive [ SecondaryResourceLoader.GetString ( 174309 ) + masteryLevels [ i ] ];
			Dictionary<string, object> item = new Dictionary<string, object>(  );
			string tempKey = SecondaryResourceLoader.GetString ( 174309 ) + masteryLevels [ i ];
			item [ tempKey ] = achieveLevel;
			rewardSlots [ i ].SetReward ( item );
			// Slots with no achievement are tinted white and earned slots are tinted black.
			rewardSlots [ i ].SetSpriteColor ( achieveLevel <= ( int ) 0 ? new Color( ( float ) 1,  ( float ) 1,  ( float ) 1 ) : new Color( ( float ) 0,  ( float ) 0,  ( float ) 0 ) );
		}
	}

	public virtual void  HandleAction ( string _q )
	{
		ClearEffects (  );
		// Two action codes start a repeating shake at different positions; any other code hides
		// the panel. Effects are cleared first, so an earlier shake never keeps running alongside
		// a new one.
		if ( _q == SecondaryResourceLoader.GetString ( 18119 ) ) AddEffectWithRepeat ( new ShakeTween ( new Vector4 ( ( float ) 0, ( float ) 0, ( float ) 1, ( float ) 1 ), ( float ) 0.35 ), ( float ) 0, ( bool ) true );
		else if ( _q == SecondaryResourceLoader.GetString ( 110686 ) ) AddEffectWithRepeat ( new ShakeTween ( new Vector4 ( ( float ) -300, ( float ) -150, ( float ) 300, ( float ) 300 ), ( float ) 0.35 ), ( float ) 0, ( bool ) true );
		else SetVisible ( ( bool ) false );
	}
}
