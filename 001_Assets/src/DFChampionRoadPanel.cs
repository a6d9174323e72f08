/*
 * Drives a panel with a vertical road of stages, a mode and reward menu, and a per-stage rank
 * card. __na81af496817fc09139a62d0a takes a data dictionary, stores it in championRoadData,
 * derives toLoadType and toLoadIndex, starts the life timer and calls BuildRoadView. BuildRoadView
 * builds per-stage name and reward lists and hands the stage rectangles to a DFCanvasPool, which
 * calls SetupStageSlot for each slot it fills. Stage buttons open ShowStageInfo, the login button
 * opens party selection, and the down button runs StartEncounter, which checks the party and sends
 * the map request. Mode buttons lead through a confirm popup to a session request whose answer
 * re-enters __na81af496817fc09139a62d0a through PlayRoadResult.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Core;
using CompilerGenerated;

[System.Serializable]
public partial class DFChampionRoadPanel : JObject {

	/// <summary>
	/// Set only through __n9c7ab60687139eb2964970da. It is used for PushCallback, the party
	/// selection panel and StartGameAction, so it must be set before any button is pressed.
	/// </summary>
	DFLobbyMaster master;
	/// <summary>
	/// Holds the stage list. Its __neacf92248fb326c695e12781 forwards to SetItems, and
	/// SetupStageSlot fills each pooled item it reports.
	/// </summary>
	DFCanvasPool pool;

	JObject wRoadUI;
		JDynamicText jRoadName;
		JDynamicText jRoadIndex;
		JObject jRoadView;
			JSprite jViewTile;
			JSprite jViewPlayer;
			JWrappingSprite jViewWrapper;
			/// <summary>
			/// Four decoration sprites. Every build hides all of them, and BuildRoadView's
			/// decoration loop shows the ones it places, indexing them from the row number.
			/// </summary>
			JSprite[] jViewObstacle;
		DFButton2 jbUpButton;
		DFButton2 jbDownButton;
		/// <summary>
		/// Position of the up button taken at initialisation. HideStageInfo restores it, and the
		/// down button's shake tweens start from or return to it.
		/// </summary>
		Vector4 jbButtonOriginalPos;

	JObject jRewardUI;
		JDynamicText jRoadIndex2;
		DFButton2 jbBase, jbProper, jbVictory;
		/// <summary>
		/// Set by ShowRoadMenu. It picks the label code on jRoadIndex2 and decides whether
		/// OnRequestFinished calls master.PopCallback on success.
		/// </summary>
		bool firstLoading = false;

	JObject jRankUI;
		JDynamicText jTimeDeadline;
		DFButton2 jbLogin;
		JSprite[] jRankPosition;
		DFRewardItem[] jRewardItem;
		JDynamicText jLastClearRank;
		Vector4 jRankUIOriginalPos;

	/// <summary>
	/// The last data dictionary given to the panel. Stage, TimeRemaining, UserCount, Points,
	/// Progress and a status entry are read from it on demand, so replacing it changes later reads
	/// without rebuilding the view.
	/// </summary>
	Dictionary<string,object> championRoadData;

	/// <summary>
	/// Derived from the Stage value and compared with each rewardList entry's "type" to find this
	/// road's settings.
	/// </summary>
	string toLoadType;
	/// <summary>
	/// Index of the current stage. Stages below it are treated as cleared, the equal one as current
	/// and those above as still ahead, in SetupStageSlot and ShowStageInfo alike.
	/// </summary>
	int toLoadIndex;
	/// <summary>
	/// Progress entries re-keyed by the int that cle gives for each string key. StartEncounter
	/// reads each party member's SliderLeft and SliderRight from it.
	/// </summary>
	Dictionary<int, object> descriptionInfo;
	/// <summary>
	/// Parallel per-stage lists built by BuildRoadView: element i holds stage i's level names and
	/// its reward dictionaries.
	/// </summary>
	List<List<string>> playerListList;
	List<Dictionary<string,object>[]> dispRewardListList;
	/// <summary>
	/// Member ids of the chosen party. Both the party selection panel and StartEncounter read and
	/// replace it.
	/// </summary>
	List<int> positionList;

	JTimer lifeTimeTimer;
	JDynamicText jMonsterAppear;
	/// <summary>
	/// True while the life timer has time left. RefreshButtons enables the mode buttons only while
	/// it holds.
	/// </summary>
	bool timeInitiated;

	/// <summary>
	/// Looks up every child widget and wires the buttons. Every later method dereferences these
	/// fields, so this must run before any of them.
	/// </summary>
	public override void OnInitialize(){

		//----------Road----------
		pool = (DFCanvasPool)FindChild("InfinityPool");

		// The road art lives inside the pool object, under MountainPool.
		jRoadView = (pool as JObject).FindByPath("MountainPool");
		jViewTile = (JSprite)jRoadView.FindChild("MountainTile");
		jViewWrapper = (JWrappingSprite)jRoadView.FindChild("MountainWrapper");
		jViewPlayer = (JSprite)jRoadView.FindChild("Player"); 

		jViewObstacle = new JSprite[4];
		for(int i=0;i<jViewObstacle.Length;i+=1)
		jViewObstacle[i] = (JSprite)(pool as JObject).FindByPath("MountainObstacle"+i);
		
		wRoadUI = (FindChild("RoadUI") as JObject);
		jRoadName = (JDynamicText)FindByPath("RoadNameText");
		// ShowUnavailableMessage is passed to the rules button through
		// __n1e41fa5a397c649fafed65ef, the same call used below to hand each button its
		// VoidCallback.
		FindByPath("RulesButton").__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(ShowUnavailableMessage));
		jRoadIndex = (JDynamicText)FindByPath("DayText");

		//----------Reward----------
		jRewardUI = (FindChild("RewardUI") as JObject);
		jRoadIndex2 = (JDynamicText)jRewardUI.FindChild("DayText");

		// The three mode buttons differ only in the mode string they hand to OnModeSelected.
		jbBase = (DFButton2)jRewardUI.FindByPath("BaseButton");
		jbBase.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(SelectDefaultMode));
		jbProper = (DFButton2)jRewardUI.FindByPath("ProperButton");
		jbProper.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(SelectNormalMode));
		jbVictory = (DFButton2)jRewardUI.FindByPath("VictoryButton");
		jbVictory.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(SelectHardMode));
		// The close button only asks master to run its pending callbacks, which include those
		// pushed by OnStartButtonClicked and the stage buttons.
		jRewardUI.FindByPath("CloseButton").__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(OpenRewardInfo));
		lifeTimeTimer = (JTimer)jRewardUI.FindByPath("LifeTimer");	
		jMonsterAppear = (JDynamicText)jRewardUI.FindByPath("MonsterAppear");

		jbUpButton = (DFButton2)FindChild("UpButton");
		jbUpButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(OnStartButtonClicked));
		jbButtonOriginalPos = (jbUpButton as JObject).GetPosition();
		jbDownButton = (DFButton2)FindChild("DownButton");
		jbDownButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(StartEncounter));

		//----------Rank-----------
		jRankUI = (FindChild("RankUI") as JObject);
		jTimeDeadline = (JDynamicText)jRankUI.FindChild("DayText");
		jLastClearRank = (JDynamicText)jRankUI.FindByPath(SecondaryResourceLoader.bxs(16506));
		jbLogin = (DFButton2)jRankUI.FindChild("LoginButton");
		// The number of rank sprites comes from a loaded value. The loop below looks them up as
		// Ranking1, Ranking2 and so on, and stores each one at an index one lower.
		jRankPosition = new JSprite[EmbeddedResourceLoader.bxn(28493)];
		for(int i=1; i<jRankPosition.Length+1;i+=1)
		jRankPosition[i-1] = (JSprite)jRankUI.FindByPath("Ranking"+i); 
		// Exactly five reward widgets, Reward1 to Reward5, matching the bound of 6 in the loop.
		jRewardItem = new DFRewardItem[5];
		for(int i=1;i<6;i+=1)
		jRewardItem[i-1] = (DFRewardItem)jRankUI.FindByPath("Reward"+i); 
		jRankUI.FindByPath("LoginButton").__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(OnPartyPanelRequested));
		// Stored so that ShowStageInfo and the party selection tweens can put the rank card back
		// where it started.
		jRankUIOriginalPos = jRankUI.GetPosition();
	}
	public virtual void __n9c7ab60687139eb2964970da(DFLobbyMaster _master){
		master = _master;
	}

	/// <summary>
	/// A null _info keeps the previous championRoadData, which lets a caller rebuild from stored
	/// data. Each call first hides the road UI, shows the reward UI, closes the stage card and
	/// hides the down button, so no view from an earlier build stays visible.
	/// </summary>
	public virtual void __na81af496817fc09139a62d0a(Dictionary<string,object> _info){
		if(_info != null) championRoadData = _info;
		__nf54b6bd467e5893e66a69e5e();
		ShowRewardUI();
		HideStageInfo();
		(jbDownButton as JObject).SetVisible(false);

		// Without a usable Stage entry, an empty road is drawn and only the timer may start.
		// ShowRoadMenu(false) then opens the menu and the method returns before toLoadType,
		// toLoadIndex or descriptionInfo are touched.
		if(championRoadData == null || !championRoadData.ContainsKey("Stage") || championRoadData["Stage"] == null ){
			BuildEmptyRoadView();
			timeInitiated = championRoadData != null && championRoadData.ContainsKey("TimeRemaining") && DefaultOptions.stj(championRoadData["TimeRemaining"]) > 0;
			if(timeInitiated){
				lifeTimeTimer.SetEndTime(System.DateTime.Now.AddSeconds(DefaultOptions.stj(championRoadData["TimeRemaining"])));
				lifeTimeTimer.__n1d88e9361d2516fcec3294ae((Boo.Lang.ICallable)new TimerCallback(OnLifeTimerTick));
			}
			ShowRoadMenu(false);
			return;
		}

		// Stage 1 and 2 map to two loaded type strings, and every other value maps to a third.
		// These are the same strings the mode buttons send, so a mode chosen there comes back as
		// the matching road type.
		var stage = DefaultOptions.cle(championRoadData["Stage"]);
		if( stage == 1)
			toLoadType = SecondaryResourceLoader.bxs(16649);
		else if( stage == 2)
			toLoadType = SecondaryResourceLoader.bxs(16668);
		else
			toLoadType = SecondaryResourceLoader.bxs(7116);
		
		// Defaults to the first stage when the status entry or its index key is missing.
		toLoadIndex = 0;
		Dictionary<string,object> _status = null;

		if(championRoadData.ContainsKey(SecondaryResourceLoader.bxs(16677)))
			_status = championRoadData[SecondaryResourceLoader.bxs(16677)] as Dictionary<string,object>;
		if(_status != null && _status.ContainsKey(SecondaryResourceLoader.bxs(16706)))
			toLoadIndex = DefaultOptions.cle(_status[SecondaryResourceLoader.bxs(16706)]);

		Dictionary<string,object> _progress = null;

		if(championRoadData.ContainsKey("Progress"))
			_progress = championRoadData["Progress"] as Dictionary<string,object>;
		

		// Rebuilt from scratch on every call. Progress keys are strings and are turned into ints
		// through DefaultOptions.cle. For example, a key "17" becomes entry 17, holding the same
		// value object.
		descriptionInfo = new Dictionary<int, object>();
		if(_progress != null){
			var keys = new List<string>(_progress.Keys);

			foreach(string j in keys){
				descriptionInfo[DefaultOptions.cle(j)] = _progress[j];
			}
		}
		
		float timeSecond = 0;
		if(championRoadData != null){
			if(championRoadData.ContainsKey("TimeRemaining")){
				timeSecond = DefaultOptions.stj(championRoadData["TimeRemaining"]);
			}
		}

		// A positive TimeRemaining of, say, 90 sets the timer to end 90 seconds from the local
		// clock and shows the timer and its label. Zero or a missing key resets and hides both.
		if(timeSecond > 0){
			timeInitiated = true;
			lifeTimeTimer.SetEndTime(System.DateTime.Now.AddSeconds(timeSecond));
			lifeTimeTimer.__n1d88e9361d2516fcec3294ae((Boo.Lang.ICallable)new TimerCallback(OnLifeTimerTick));
			(lifeTimeTimer as JObject).SetVisible(true);
			(jMonsterAppear as JObject).SetVisible(true);
		}
		else{ 
			timeInitiated = false;
			lifeTimeTimer.Reset();
			(lifeTimeTimer as JObject).SetVisible(false);
			(jMonsterAppear as JObject).SetVisible(false);
		}
		// Runs last, after toLoadType, toLoadIndex and descriptionInfo are set, because it reads
		// all three.
		BuildRoadView();
	}

	/// <summary>
	/// Ticks before the end are ignored. At the end the timer is reset and RefreshButtons disables
	/// every mode button, because timeInitiated is now false.
	/// </summary>
	void OnLifeTimerTick(float _f, bool _isDone){
		if(!_isDone){ 
			return;
		}
		else{
			timeInitiated = false;
			lifeTimeTimer.Reset();
			RefreshButtons();
		}
	}

	/// <summary>
	/// Only swaps the stored dictionary; nothing is redrawn until the next build or read.
	/// </summary>
	public virtual void __n85bd07c841bd814f6ea4177e( Dictionary<string,object> _needle ){
		championRoadData = _needle;
	}

	/// <summary>
	/// _count falls back to 3 when UserCount is absent or null. The base button needs only a
	/// running timer, while the other two also need _count below their own loaded limits. For
	/// example, with the timer running and UserCount 5, jbProper is enabled only if its limit is
	/// above 5.
	/// </summary>
	void RefreshButtons(){
		(lifeTimeTimer as JObject).SetVisible((timeInitiated ? 1 : 0) == 1);
		(jMonsterAppear as JObject).SetVisible(timeInitiated);

		var _count = 3; 
		if(championRoadData != null){
			if(championRoadData.ContainsKey("UserCount") && championRoadData["UserCount"] != null)
				_count = DefaultOptions.cle(championRoadData["UserCount"]);
		}
			
		jbBase.SetEnabled(timeInitiated);
		jbProper.SetEnabled(timeInitiated && _count < EmbeddedResourceLoader.bxn(28589));
		jbVictory.SetEnabled(timeInitiated && _count < EmbeddedResourceLoader.bxn(28597));
	}

	/// <summary>
	/// Shows the road UI through __n429656d3ef216beed8389f42, which also disables pool swiping,
	/// before making the reward UI visible.
	/// </summary>
	void ShowRoadMenu(bool _b){
		firstLoading = _b;
		RefreshButtons();

		if(_b)
			jRoadIndex2.SetStringCode("Btn_RankRewardButton");
		else
			jRoadIndex2.SetStringCode("Trm_JoinedClanNoti");
		
		__n429656d3ef216beed8389f42();
		jRewardUI.SetVisible(true);
	}

	void ShowRewardUI(){
		__nf54b6bd467e5893e66a69e5e();
		jRewardUI.SetVisible(true);
	}

	/// <summary>
	/// Maps the mode string to the index sent with the request: the second type string gives 1, the
	/// third gives 2, and anything else gives 0. The confirm popup's accept path closes it, shows
	/// loading and sends RequestSessionCountCoroutine, whose answer arrives in OnRequestFinished.
	/// The other path goes to OnErrorRetry.
	/// </summary>
	void OnModeSelected( string _str ){

		int modeIndex = 0;

		if(_str == SecondaryResourceLoader.bxs(16649)) modeIndex = 1;
		else if( _str == SecondaryResourceLoader.bxs(16668)) modeIndex = 2;

		ShowRewardUI();
		DFOverlay _overlay = DFOverlay.GetInstance();

		_overlay.ShowConfirmPopup( "CLAN_RAIDROAD_LOADING",new string[]{LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(16984)+_str)},(Boo.Lang.ICallable)new VoidCallback(delegate() {
			DFOverlay.GetInstance().CloseConfirmPopup();
			DFOverlay.GetInstance().ShowLoading();
			DFNetwork.GetInstance().RequestSessionCountCoroutine(modeIndex, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new ErrorCallback(OnRequestFinished));
		}),(Boo.Lang.ICallable)new VoidCallback(OnErrorRetry));
	}

	/// <summary>
	/// Draws the road for toLoadType. It sets the title and remaining count, places the player and
	/// tile sprites, builds one pool rectangle per stage from the matching rewardList entry, sizes
	/// the road to the pool's content and then tiles the wrapper and decorations into the height
	/// that remains.
	/// </summary>
	void BuildRoadView(){
		string _type = toLoadType;
		Dictionary<string,object> _gameData = DataManager.fej().__nd0e0ac21f98f0adaa987fd20();
		int[] _partyEffection = null;
		Dictionary<string,object> _status = null;
		if(championRoadData != null && championRoadData.ContainsKey(SecondaryResourceLoader.bxs(16677)))
			_status = championRoadData[SecondaryResourceLoader.bxs(16677)] as Dictionary<string,object>;
		if(_status != null && _status.ContainsKey("PartyEffection"))
			_partyEffection = DefaultOptions.stm(_status["PartyEffection"]);

		// The counter shows max minus points, then a loaded string, then max. For example, max 10
		// and Points 3 give 7, the string, then 10.
		var _points = 0;
		if(championRoadData != null && championRoadData.ContainsKey("Points"))
			_points = DefaultOptions.cle(championRoadData["Points"]);

		int _max = EmbeddedResourceLoader.bxn(28637);
		if(_gameData != null && _gameData.ContainsKey("max"))
			_max = DefaultOptions.cle(_gameData["max"]);

		jRoadName.SetStringCode(SecondaryResourceLoader.bxs(16984)+_type);
		jRoadIndex.SetText((_max - _points) + SecondaryResourceLoader.bxs(930) + _max);

		tk2dSpriteCollectionData _collection = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(11724));
		jViewPlayer.SetSprite4(_collection, SecondaryResourceLoader.bxs(17104));
		jViewPlayer.SetScale(new Vector3(EmbeddedResourceLoader.bxn(28641), EmbeddedResourceLoader.bxn(28645), EmbeddedResourceLoader.bxn(28649)));
		Vector2 _playerSize = jViewPlayer.GetDimensions();
		(jViewPlayer as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(28653), EmbeddedResourceLoader.bxn(28657), EmbeddedResourceLoader.bxn(28661), _playerSize.y / EmbeddedResourceLoader.ste(28665)));

		jViewTile.SetSprite4(_collection, SecondaryResourceLoader.bxs(17113));
		jViewTile.SetScale(new Vector3(EmbeddedResourceLoader.bxn(28669), EmbeddedResourceLoader.bxn(28673), EmbeddedResourceLoader.bxn(28677)));
		Vector2 _tileSize = jViewTile.GetDimensions();
		(jViewTile as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(28681), EmbeddedResourceLoader.ste(28685), EmbeddedResourceLoader.bxn(28689), -_tileSize.y / EmbeddedResourceLoader.ste(28693)));

		// The first rewardList entry whose "type" equals the road type supplies the stages.
		var _rewardList = (_gameData["rewardList"] as Dictionary<string,object>[]);
		Dictionary<string,object> _champRoadInfo = null;

		for(int i=0; i<_rewardList.Length; i++){
			if( (_rewardList[i]["type"] as string) == _type){
				_champRoadInfo = _rewardList[i];
				break;
			}
		}

		for(int i=0; i<jViewObstacle.Length; i++)
			(jViewObstacle[i] as JObject).SetVisible(false);

		playerListList = new List<List<string>>();
		dispRewardListList = new List<Dictionary<string,object>[]>();
		List<Vector4> _positions = new List<Vector4>();
		List<Vector4> _sizes = new List<Vector4>();
		List<Vector2> _pivots = new List<Vector2>();
		Dictionary<string,object>[] _stages = _champRoadInfo[SecondaryResourceLoader.bxs(17145)] as Dictionary<string,object>[];

		// For each stage, the candidate list entry chosen by PartyEffection[i] gives the level
		// ids. When PartyEffection is missing or too short, a loaded default index is used and an
		// error is logged.
		for(int i=0; i<_stages.Length; i++){
			Dictionary<string,object> _stageInfo = _stages[i];
			object[] _candidates = _stageInfo[SecondaryResourceLoader.bxs(17158)] as object[];
			int _pick = EmbeddedResourceLoader.bxn(28721);
			if(_partyEffection != null && _partyEffection.Length > i)
				_pick = _partyEffection[i];
			else
				Debug.LogError(SecondaryResourceLoader.bxs(17179) + _partyEffection);

			int[] _levelIds = DefaultOptions.stm(_candidates[_pick]);
			List<string> _names = new List<string>();
			// Each level id is looked up through DataManager, and the string from
			// __ndbc1b4c900ffe48d575b5da5 is kept. ShowStageInfo and SetupStageSlot use those
			// strings as sprite-name suffixes.
			for(int j=0; j<_levelIds.Length; j++){
				LevelConfig _level = DataManager.fej().__n67586e98fad27da0b9968bc0(_levelIds[j]);
				_names.Add(_level.__ndbc1b4c900ffe48d575b5da5());
			}
			playerListList.Add(_names);
			dispRewardListList.Add(StringTable2.rkj(_stageInfo[SecondaryResourceLoader.bxs(17266)] as Dictionary<string,object>));

			// The lane is computed from the stage's distance from the end of the list, modulo a
			// loaded count, so lanes repeat in a fixed cycle counted from the last stage. Two
			// lanes place the item with the swing offset negated or positive, and the rest use a
			// centred position.
			int _lane = (_stages.Length - EmbeddedResourceLoader.bxn(28737) - i) % EmbeddedResourceLoader.bxn(28741);
			float _swing = EmbeddedResourceLoader.bxn(28745);
			float _step = EmbeddedResourceLoader.bxn(28749);
			Vector4 _position = default(Vector4);
			if(_lane == 0 || _lane == EmbeddedResourceLoader.bxn(28753)){
				_position = new Vector4(EmbeddedResourceLoader.ste(28757), EmbeddedResourceLoader.bxn(28761), EmbeddedResourceLoader.bxn(28765), EmbeddedResourceLoader.bxn(28769));
			}else if(_lane == EmbeddedResourceLoader.bxn(28773)){
				_position = new Vector4(EmbeddedResourceLoader.ste(28777), EmbeddedResourceLoader.bxn(28781), -_swing, EmbeddedResourceLoader.bxn(28785));
			}else if(_lane == EmbeddedResourceLoader.bxn(28789)){
				_position = new Vector4(EmbeddedResourceLoader.ste(28793), EmbeddedResourceLoader.bxn(28797), _swing, EmbeddedResourceLoader.bxn(28801));
			}
			// Each stage's w moves by _step per index, so consecutive stages sit a fixed distance
			// apart along the road.
			_position.w = EmbeddedResourceLoader.bxn(28805) - _step * i;
			_positions.Add(_position);
			_sizes.Add(new Vector4(EmbeddedResourceLoader.bxn(28809), EmbeddedResourceLoader.bxn(28813), EmbeddedResourceLoader.bxn(28817), EmbeddedResourceLoader.bxn(28821)));
			_pivots.Add(new Vector2(EmbeddedResourceLoader.bxn(28825), EmbeddedResourceLoader.bxn(28829)));
		}

		// The three lists go to SetItems through the pool, with SetupStageSlot as the callback for
		// every pooled item the pool fills.
		pool.__neacf92248fb326c695e12781(_positions, _sizes, _pivots, (Boo.Lang.ICallable)new ItemCallback(SetupStageSlot));
		// The scroll value is a loaded base minus the fraction of stages passed. For example, with
		// 10 stages and toLoadIndex 3, the float division gives the base minus 0.3.
		pool.SetScrollPosition(EmbeddedResourceLoader.ste(28837) - (float)toLoadIndex / _stages.Length);
		// The road view takes the pool's content height, end margin included, and is then placed
		// so its top lines up with the panel's height from __n7eddc22b5fb2e3edcb7fbd4f.
		jRoadView.SetSize(new Vector4(EmbeddedResourceLoader.bxn(28841), EmbeddedResourceLoader.bxn(28845), EmbeddedResourceLoader.bxn(28849), pool.GetContentSize().y));
		jRoadView.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(28853), EmbeddedResourceLoader.bxn(28857), EmbeddedResourceLoader.bxn(28861), __n7eddc22b5fb2e3edcb7fbd4f().y - pool.GetContentSize().y));

		jViewWrapper.SetSpriteFromCollection(_collection, SecondaryResourceLoader.bxs(17281));
		(jViewWrapper as JObject).SetSize(new Vector4(EmbeddedResourceLoader.bxn(28865), EmbeddedResourceLoader.bxn(28869), EmbeddedResourceLoader.bxn(28873), -_playerSize.y - _tileSize.y + EmbeddedResourceLoader.bxn(28877)));
		// _repeat counts the whole loaded units that fit in the wrapper height, and _ratio
		// stretches the sprite so those repeats fill that height exactly. The UV range repeats the
		// texture _repeat times.
		int _repeat = (int)((jViewWrapper as JObject).__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.bxn(28881));
		float _ratio = (jViewWrapper as JObject).__n7eddc22b5fb2e3edcb7fbd4f().y / (EmbeddedResourceLoader.bxn(28885) * _repeat);
		(jViewWrapper as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(28889), EmbeddedResourceLoader.bxn(28893), EmbeddedResourceLoader.bxn(28897), _playerSize.y - EmbeddedResourceLoader.bxn(28901) + (jViewWrapper as JObject).__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.ste(28905)));
		jViewWrapper.SetScale(new Vector3(EmbeddedResourceLoader.bxn(28909), EmbeddedResourceLoader.bxn(28913) * _ratio, EmbeddedResourceLoader.bxn(28917)));
		jViewWrapper.SetUVRange(new Vector2(EmbeddedResourceLoader.bxn(28921), EmbeddedResourceLoader.bxn(28925)), new Vector2(EmbeddedResourceLoader.bxn(28929), _repeat));

		// The decoration rows share the height left after the tile and the player. For example, a
		// free height of 530 with a unit of 100 gives 5 rows and a scale of 1.06, unless a loaded
		// cap lowers the count first, which makes the scale larger.
		float _freeHeight = jRoadView.__n7eddc22b5fb2e3edcb7fbd4f().y - _tileSize.y - _playerSize.y;
		float _unit = EmbeddedResourceLoader.bxn(28933);
		_repeat = (int)(_freeHeight / _unit);
		float _scale;
		if(_repeat > EmbeddedResourceLoader.bxn(28941)) _repeat = EmbeddedResourceLoader.bxn(28945);
		_scale = _freeHeight / (_unit * _repeat);

		// Each row places four obstacle sprites at offsets from _baseY, mirrored by _flip on
		// alternating rows. Each row indexes jViewObstacle through a loaded multiplier, so the row
		// count and those constants must keep every index within the four sprites. The local z of
		// each sprite is written after SetPosition, replacing whatever z SetPosition left.
		for(int i=0; i<_repeat; i++){
			float _baseY = _unit * i * _scale + _playerSize.y + jRoadView.GetPosition().w + _unit * _scale / EmbeddedResourceLoader.ste(28953);
			float _flip = EmbeddedResourceLoader.bxn(28957);
			if(i % EmbeddedResourceLoader.bxn(28961) == EmbeddedResourceLoader.bxn(28965)) _flip = EmbeddedResourceLoader.bxn(28969);

			JSprite _rock = jViewObstacle[i * EmbeddedResourceLoader.bxn(28973) + EmbeddedResourceLoader.bxn(28977)];
			_rock.SetScale(new Vector3(EmbeddedResourceLoader.bxn(28981) * _flip, EmbeddedResourceLoader.bxn(28985), EmbeddedResourceLoader.bxn(28989)));
			(_rock as JObject).SetVisible(true);
			_rock.SetSprite4(_collection, SecondaryResourceLoader.bxs(17304));
			(_rock as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(29021), EmbeddedResourceLoader.bxn(29025), EmbeddedResourceLoader.bxn(29029), _baseY - EmbeddedResourceLoader.bxn(29033)));
			Vector3 _local = _rock.cachedTransform.localPosition;
			_local.z = EmbeddedResourceLoader.ste(29037);
			_rock.cachedTransform.localPosition = _local;

			_rock = jViewObstacle[i * EmbeddedResourceLoader.bxn(29057) + EmbeddedResourceLoader.bxn(29061)];
			_rock.SetScale(new Vector3(EmbeddedResourceLoader.bxn(29065) * _flip, EmbeddedResourceLoader.bxn(29069), EmbeddedResourceLoader.bxn(29073)));
			(_rock as JObject).SetVisible(true);
			_rock.SetSprite4(_collection, SecondaryResourceLoader.bxs(17319));
			(_rock as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(29105), EmbeddedResourceLoader.bxn(29109), EmbeddedResourceLoader.bxn(29113) * _flip, _baseY + EmbeddedResourceLoader.bxn(29117)));
			_local = _rock.cachedTransform.localPosition;
			_local.z = EmbeddedResourceLoader.ste(29121);
			_rock.cachedTransform.localPosition = _local;

			_rock = jViewObstacle[i * EmbeddedResourceLoader.bxn(29141) + EmbeddedResourceLoader.bxn(29145)];
			_rock.SetScale(new Vector3(EmbeddedResourceLoader.bxn(29149) * _flip, EmbeddedResourceLoader.bxn(29153), EmbeddedResourceLoader.bxn(29157)));
			(_rock as JObject).SetVisible(true);
			_rock.SetSprite4(_collection, SecondaryResourceLoader.bxs(17334));
			(_rock as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(29189), EmbeddedResourceLoader.bxn(29193), EmbeddedResourceLoader.bxn(29197) * _flip, _baseY + EmbeddedResourceLoader.bxn(29201)));
			_local = _rock.cachedTransform.localPosition;
			_local.z = EmbeddedResourceLoader.ste(29205);
			_rock.cachedTransform.localPosition = _local;

			_rock = jViewObstacle[i * EmbeddedResourceLoader.bxn(29225) + EmbeddedResourceLoader.bxn(29229)];
			_rock.SetScale(new Vector3(EmbeddedResourceLoader.bxn(29233) * _flip, EmbeddedResourceLoader.bxn(29237), EmbeddedResourceLoader.bxn(29241)));
			(_rock as JObject).SetVisible(true);
			_rock.SetSprite4(_collection, SecondaryResourceLoader.bxs(17349));
			(_rock as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(29273), EmbeddedResourceLoader.bxn(29277), EmbeddedResourceLoader.bxn(29281) * _flip, _baseY + EmbeddedResourceLoader.bxn(29285)));
			_local = _rock.cachedTransform.localPosition;
			_local.z = EmbeddedResourceLoader.ste(29289);
			_rock.cachedTransform.localPosition = _local;
		}
	}

	/// <summary>
	/// Draws the same road chrome as BuildRoadView, but with loaded constants in place of road
	/// data, and gives the pool empty lists so no stage items appear. The child at a loaded path
	/// inside the pool then has its local y set directly.
	/// </summary>
	void BuildEmptyRoadView(){
		int _points = EmbeddedResourceLoader.bxn(29313);
		int _max = EmbeddedResourceLoader.bxn(29317);
		jRoadName.SetStringCode(SecondaryResourceLoader.bxs(17364));
		jRoadIndex.SetText((_max - _points) + SecondaryResourceLoader.bxs(930) + _max);

		tk2dSpriteCollectionData _collection = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(11724));
		jViewPlayer.SetSprite4(_collection, SecondaryResourceLoader.bxs(17104));
		jViewPlayer.SetScale(new Vector3(EmbeddedResourceLoader.bxn(29321), EmbeddedResourceLoader.bxn(29325), EmbeddedResourceLoader.bxn(29329)));
		Vector2 _playerSize = jViewPlayer.GetDimensions();
		(jViewPlayer as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(29333), EmbeddedResourceLoader.bxn(29337), EmbeddedResourceLoader.bxn(29341), _playerSize.y / EmbeddedResourceLoader.ste(29345)));

		jViewTile.SetSprite4(_collection, SecondaryResourceLoader.bxs(17113));
		jViewTile.SetScale(new Vector3(EmbeddedResourceLoader.bxn(29349), EmbeddedResourceLoader.bxn(29353), EmbeddedResourceLoader.bxn(29357)));
		Vector2 _tileSize = jViewTile.GetDimensions();
		(jViewTile as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(29361), EmbeddedResourceLoader.ste(29365), EmbeddedResourceLoader.bxn(29369), -_tileSize.y / EmbeddedResourceLoader.ste(29373)));

		for(int i=0; i<jViewObstacle.Length; i++)
			(jViewObstacle[i] as JObject).SetVisible(false);

		playerListList = new List<List<string>>();
		dispRewardListList = new List<Dictionary<string,object>[]>();
		List<Vector4> _positions = new List<Vector4>();
		List<Vector4> _sizes = new List<Vector4>();
		List<Vector2> _pivots = new List<Vector2>();
		pool.__neacf92248fb326c695e12781(_positions, _sizes, _pivots, (Boo.Lang.ICallable)new ItemCallback(SetupStageSlot));
		pool.SetScrollPosition(EmbeddedResourceLoader.bxn(29389));
		jRoadView.SetSize(new Vector4(EmbeddedResourceLoader.bxn(29393), EmbeddedResourceLoader.bxn(29397), EmbeddedResourceLoader.bxn(29401), EmbeddedResourceLoader.bxn(29405)));
		jRoadView.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(29409), EmbeddedResourceLoader.bxn(29413), EmbeddedResourceLoader.bxn(29417), EmbeddedResourceLoader.bxn(29421)));

		jViewWrapper.SetSpriteFromCollection(_collection, SecondaryResourceLoader.bxs(17281));
		(jViewWrapper as JObject).SetSize(new Vector4(EmbeddedResourceLoader.bxn(29425), EmbeddedResourceLoader.bxn(29429), EmbeddedResourceLoader.bxn(29433), -_playerSize.y - _tileSize.y + EmbeddedResourceLoader.bxn(29437)));
		int _repeat = (int)((jViewWrapper as JObject).__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.bxn(29441));
		float _ratio = (jViewWrapper as JObject).__n7eddc22b5fb2e3edcb7fbd4f().y / (EmbeddedResourceLoader.bxn(29445) * _repeat);
		(jViewWrapper as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.ste(29449), EmbeddedResourceLoader.bxn(29453), EmbeddedResourceLoader.bxn(29457), _playerSize.y - EmbeddedResourceLoader.bxn(29461) + (jViewWrapper as JObject).__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.ste(29465)));
		jViewWrapper.SetScale(new Vector3(EmbeddedResourceLoader.bxn(29469), EmbeddedResourceLoader.bxn(29473) * _ratio, EmbeddedResourceLoader.bxn(29477)));
		jViewWrapper.SetUVRange(new Vector2(EmbeddedResourceLoader.bxn(29481), EmbeddedResourceLoader.bxn(29485)), new Vector2(EmbeddedResourceLoader.bxn(29489), _repeat));

		int _offset = EmbeddedResourceLoader.bxn(29493);
		Vector3 _local = (pool as JObject).FindByPath(SecondaryResourceLoader.bxs(17439)).cachedTransform.localPosition;
		_local.y = _offset;
		(pool as JObject).FindByPath(SecondaryResourceLoader.bxs(17439)).cachedTransform.localPosition = _local;
	}

	/// <summary>
	/// The pool reports item indices in rectangle order, and this turns them around so the first
	/// item maps to the last stage: with N stages, index 0 becomes N minus a loaded constant. Every
	/// other lookup here uses that reversed slotIndex.
	/// </summary>
	void SetupStageSlot(int _index, JObject _item){
		int slotIndex = _index;
		tk2dSpriteCollectionData _collection = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(11724));
		slotIndex = playerListList.Count - EmbeddedResourceLoader.bxn(29497) - slotIndex;

		DFButton2 _button = (DFButton2)_item.FindChild(SecondaryResourceLoader.bxs(17476));
		JSprite _frame = (JSprite)(_button as JObject).FindChild(SecondaryResourceLoader.bxs(14414));
		JObject _cleared = (_button as JObject).FindChild(SecondaryResourceLoader.bxs(17489));
		JObject _current = (_button as JObject).FindChild(SecondaryResourceLoader.bxs(17506));
		JDynamicText _label = (JDynamicText)(_button as JObject).FindChild(SecondaryResourceLoader.bxs(9791));
		JSprite _portrait = (JSprite)(_button as JObject).FindChild(SecondaryResourceLoader.bxs(17523));

		(_button as JObject).SetSize(new Vector4(EmbeddedResourceLoader.bxn(29501), EmbeddedResourceLoader.bxn(29505), EmbeddedResourceLoader.bxn(29509), EmbeddedResourceLoader.bxn(29513)));
		// Each item's delegate captures its own slotIndex local, so a button opens its own stage
		// even though pool items are reused. After showing the card, it pushes RefreshStageList
		// onto master, and that callback closes the card.
		_button.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new VoidCallback(delegate() {
			ShowStageInfo(slotIndex);
			master.PushCallback((Boo.Lang.ICallable)new VoidCallback(RefreshStageList), (Boo.Lang.ICallable)new AssetsLoadedCallable(OnSpritesReady));
		}));
		// __n51b05cecae8a29507731d305 receives true only for stages beyond the current one. The
		// cleared marker is shown for earlier stages and the current marker for toLoadIndex.
		_button.__n51b05cecae8a29507731d305(slotIndex > toLoadIndex);
		_cleared.SetVisible(slotIndex < toLoadIndex);
		_current.SetVisible(slotIndex == toLoadIndex);

		_frame.SetSprite4(_collection, SecondaryResourceLoader.bxs(17546));
		_frame.SetScale(new Vector3(EmbeddedResourceLoader.bxn(29517), EmbeddedResourceLoader.bxn(29521), EmbeddedResourceLoader.bxn(29525)));
		(_frame as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(29529), EmbeddedResourceLoader.bxn(29533), EmbeddedResourceLoader.bxn(29537), EmbeddedResourceLoader.bxn(29541)));
		_portrait.SetSprite5(SecondaryResourceLoader.bxs(17577) + playerListList[slotIndex][EmbeddedResourceLoader.bxn(29545)]);
		(_portrait as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(29549), EmbeddedResourceLoader.bxn(29553), EmbeddedResourceLoader.bxn(29557), EmbeddedResourceLoader.bxn(29561)));
		_cleared.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(29565), EmbeddedResourceLoader.bxn(29569), EmbeddedResourceLoader.bxn(29573), EmbeddedResourceLoader.bxn(29577)));
		_current.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(29581), EmbeddedResourceLoader.bxn(29585), EmbeddedResourceLoader.bxn(29589), EmbeddedResourceLoader.bxn(29593)));
		// Effects are cleared on every fill, because a reused pool item may still carry the
		// oscillator from the stage it last showed.
		_current.ClearEffects();
		if(slotIndex == toLoadIndex)
			_current.AddEffect((TweenBase)new JAnimatorOscillator(EmbeddedResourceLoader.bxn(29597), EmbeddedResourceLoader.ste(29601)));

		// The label shows the stage number offset by a loaded constant from the zero-based index.
		_label.SetStringCode(SecondaryResourceLoader.bxs(17602), new string[]{(slotIndex + EmbeddedResourceLoader.bxn(29613)).ToString()});
		(_label as JObject).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(29617), EmbeddedResourceLoader.bxn(29621), EmbeddedResourceLoader.bxn(29625), EmbeddedResourceLoader.bxn(29629)));
		_button.SetEnabled(EmbeddedResourceLoader.bxn(29633) != 0);
	}

	/// <summary>
	/// Fills the rank card for one stage. The deadline text and login button state depend on
	/// whether the stage is before, at or after toLoadIndex. Up to as many names as there are rank
	/// sprites become portraits, and the remaining sprites are hidden.
	/// </summary>
	void ShowStageInfo(int _index){
		jRankUI.ClearEffects();
		jRankUI.SetPosition(jRankUIOriginalPos);

		if(_index == toLoadIndex){
			jTimeDeadline.SetText(string.Empty);
			jbLogin.SetEnabled(EmbeddedResourceLoader.bxn(29637) != 0);
		}else if(_index < toLoadIndex){
			jTimeDeadline.SetStringCode(SecondaryResourceLoader.bxs(17653));
			jbLogin.SetEnabled(EmbeddedResourceLoader.bxn(29641) != 0);
		}else if(_index > toLoadIndex){
			jTimeDeadline.SetStringCode(SecondaryResourceLoader.bxs(17708));
			jbLogin.SetEnabled(EmbeddedResourceLoader.bxn(29645) != 0);
		}
		jLastClearRank.SetStringCode(SecondaryResourceLoader.bxs(17602), new string[]{(_index + EmbeddedResourceLoader.bxn(29657)).ToString()});

		List<string> _names = playerListList[_index];
		Dictionary<string,object> _status = null;
		if(championRoadData != null && championRoadData.ContainsKey(SecondaryResourceLoader.bxs(16677)))
			_status = championRoadData[SecondaryResourceLoader.bxs(16677)] as Dictionary<string,object>;
		Dictionary<string,object>[] _dispReward = null;
		if(_status != null && _status.ContainsKey("DispReward"))
			_dispReward = _status["DispReward"] as Dictionary<string,object>[];

		// Past and future stages get fixed tints. On the current stage, a name counts as cleared
		// only when DispReward has an entry at that position whose SliderLeft is 0. For example, a
		// missing entry or a SliderLeft of 2 keeps the default state.
		int i = 0;
		while(i < Mathf.Min(jRankPosition.Length, _names.Count)){
			jRankPosition[i].SetSprite5(SecondaryResourceLoader.bxs(17577) + _names[i]);
			(jRankPosition[i] as JObject).SetVisible(true);
			if(_index < toLoadIndex)
				jRankPosition[i].SetColor(new Color(EmbeddedResourceLoader.ste(29669), EmbeddedResourceLoader.ste(29673), EmbeddedResourceLoader.ste(29677)));
			else if(_index > toLoadIndex)
				jRankPosition[i].SetColor(new Color(EmbeddedResourceLoader.bxn(29681), EmbeddedResourceLoader.bxn(29685), EmbeddedResourceLoader.bxn(29689)));
			else{
				bool _isCleared = EmbeddedResourceLoader.bxn(29693) != 0;
				if(_dispReward != null && i < _dispReward.Length && _dispReward[i] != null && _dispReward[i].ContainsKey("SliderLeft") && DefaultOptions.cle(_dispReward[i]["SliderLeft"]) == 0)
					_isCleared = EmbeddedResourceLoader.bxn(29697) != 0;
				if(_isCleared)
					jRankPosition[i].SetColor(new Color(EmbeddedResourceLoader.ste(29701), EmbeddedResourceLoader.ste(29705), EmbeddedResourceLoader.ste(29709)));
				else
					jRankPosition[i].SetColor(new Color(EmbeddedResourceLoader.bxn(29713), EmbeddedResourceLoader.bxn(29717), EmbeddedResourceLoader.bxn(29721)));
			}
			i += 1;
		}
		for(; i<jRankPosition.Length; i++)
			(jRankPosition[i] as JObject).SetVisible(false);

		// Reward widgets are filled up to the smaller of five and the stage's reward count, and
		// the rest are hidden.
		Dictionary<string,object>[] _rewards = dispRewardListList[_index];
		for(i=0; i<Mathf.Min(jRewardItem.Length, _rewards.Length); i++){
			jRewardItem[i].__nd41ab920863795a707bd1797(_rewards[i]);
			(jRewardItem[i] as JObject).SetVisible(true);
		}
		for(; i<jRewardItem.Length; i++)
			(jRewardItem[i] as JObject).SetVisible(false);

		// The road UI is shown with swiping off and the up button hidden while the card is open.
		// HideStageInfo reverses all three.
		__n429656d3ef216beed8389f42();
		jRankUI.SetVisible(true);
		(jbUpButton as JObject).SetVisible(false);
	}

	void HideStageInfo(){
		__nf54b6bd467e5893e66a69e5e();
		jRankUI.SetVisible(false);
		(jbUpButton as JObject).ClearEffects();
		(jbUpButton as JObject).SetPosition(jbButtonOriginalPos);
		(jbUpButton as JObject).SetVisible(true);
	}

	/// <summary>
	/// Opens party selection for the current road type, or shows a message and stops if rewardList
	/// has no matching entry. The panel gets positionList, descriptionInfo and rewardMaxTime. The
	/// rank card and down button are moved out with shake tweens. When master runs the pushed
	/// callback, it reads back the chosen members into positionList and tweens both widgets back.
	/// </summary>
	void OpenPartySelection(){
		var _result = DataManager.fej().__nd0e0ac21f98f0adaa987fd20();
		var _rewardList = (_result["rewardList"] as Dictionary<string,object>[]);
		Dictionary<string,object> _champRoadInfo = null;

		for(int i=0; i<_rewardList.Length; i++){
			if((_rewardList[i]["type"] as string) == toLoadType){
				_champRoadInfo = _rewardList[i];
				break;
			}
		}

		if(_champRoadInfo == null){
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793),(new string[0]),null);
			return;
		}

		var _maxRewardTime = DefaultOptions.cle(_champRoadInfo["rewardMaxTime"]);
		DFPartySelectionPanel _partyPanel = master.GetPartySelectionPanel();
		_partyPanel.SetPartyData(positionList, descriptionInfo, _maxRewardTime);
		Vector3 _local = _partyPanel.cachedTransform.localPosition;
		_local.z = EmbeddedResourceLoader.bxn(29785);
		_partyPanel.cachedTransform.localPosition = _local;

		jRankUI.ClearEffects();
		jRankUI.AddEffect((TweenBase)new ShakeTween(jRankUIOriginalPos + new Vector4(EmbeddedResourceLoader.bxn(29789), EmbeddedResourceLoader.bxn(29793), EmbeddedResourceLoader.bxn(29797), EmbeddedResourceLoader.bxn(29801)), EmbeddedResourceLoader.ste(29805)));
		jRankUI.SetVisible(EmbeddedResourceLoader.bxn(29809) != 0);
		(jbDownButton as JObject).ClearEffects();
		(jbDownButton as JObject).SetPosition(jbButtonOriginalPos + new Vector4(EmbeddedResourceLoader.bxn(29813), EmbeddedResourceLoader.bxn(29817), EmbeddedResourceLoader.bxn(29821), EmbeddedResourceLoader.bxn(29825)));
		(jbDownButton as JObject).AddEffect((TweenBase)new ShakeTween(jbButtonOriginalPos, EmbeddedResourceLoader.ste(29829)));
		(jbDownButton as JObject).SetVisible(EmbeddedResourceLoader.bxn(29833) != 0);

		master.PushCallback((Boo.Lang.ICallable)new VoidCallback(delegate() {
			positionList = _partyPanel.getPartyMembers();
			jRankUI.ClearEffects();
			jRankUI.AddEffect((TweenBase)new ShakeTween(jRankUIOriginalPos, EmbeddedResourceLoader.ste(29933)));
			jRankUI.SetVisible(true);
			(jbDownButton as JObject).ClearEffects();
			(jbDownButton as JObject).AddEffectWithRepeat((TweenBase)new ShakeTween(jbButtonOriginalPos + new Vector4(EmbeddedResourceLoader.bxn(29937), EmbeddedResourceLoader.bxn(29941), EmbeddedResourceLoader.bxn(29945), EmbeddedResourceLoader.bxn(29949)), EmbeddedResourceLoader.ste(29953)), EmbeddedResourceLoader.bxn(29957), EmbeddedResourceLoader.bxn(29961) != 0);
			_partyPanel.OnPanelCommand(SecondaryResourceLoader.bxs(18119));
		}),(Boo.Lang.ICallable)new AssetsLoadedCallable(delegate(List<tk2dSpriteCollectionData> _tk2dDatas, List<tk2dSpriteAnimation> _tk2dAnimations) {
			_partyPanel.OnPanelCommand(null);
		}));
	}

	/// <summary>
	/// Checks everything before any request is sent: a rewardList entry for the road type, a
	/// non-empty party, and a member count within rewardMaxTime. Any failure shows a message and
	/// returns. Slider values for each member come from descriptionInfo where present. Otherwise
	/// SliderLeft defaults to 0 and SliderRight to the character's __n5df7504bc193ee4c3deadede
	/// value times decideBossTime.
	/// </summary>
	void StartEncounter(){

		var _result = DataManager.fej().__nd0e0ac21f98f0adaa987fd20();
		var _rewardList = (_result["rewardList"] as Dictionary<string,object>[]);
		Dictionary<string,object> _champRoadInfo = null;

		for(int i=0; i<_rewardList.Length; i++){
			if((_rewardList[i]["type"] as string) == toLoadType){
				_champRoadInfo = _rewardList[i];
				break;
			}
		}

		if(_champRoadInfo == null){
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793),(new string[0]),null);
			return;
		}
			
		var _getTime = DefaultOptions.stj(_result["decideBossTime"]);

		DFPartySelectionPanel _partyPanel = master.GetPartySelectionPanel();
		List<int> _selected = _partyPanel.getPartyMembers();
		if(_selected == null || _selected.Count == 0)	{
			DFOverlay.GetInstance().ShowMessage( SecondaryResourceLoader.bxs(17882),new string[]{SecondaryResourceLoader.bxs(17927)},null);
			return;
		}
		positionList = _selected;

		List<float> _leftList = new List<float>();
		List<float> _rightList = new List<float>();

		for(int i=0; i<positionList.Count; i++){

			var _information = (descriptionInfo != null && descriptionInfo.ContainsKey(positionList[i])) ? descriptionInfo[positionList[i]] as Dictionary<string,object> : null;
			var _thisCharacter = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9d1e0e2d9459d06523ad13e2(positionList[i]);
			float _sliderLeft = 0;
			float _sliderRight = _thisCharacter.__n5df7504bc193ee4c3deadede()*_getTime;

			if(_information != null && _information.ContainsKey("SliderLeft")) 
				_sliderLeft = DefaultOptions.stj(_information["SliderLeft"]);
			if(_information != null && _information.ContainsKey("SliderRight")) 
				_sliderRight = DefaultOptions.stj(_information["SliderRight"]);

			_leftList.Add(_sliderLeft);
			_rightList.Add(_sliderRight);
		}

		PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nc54843d96be93da72d880078(positionList,_leftList,_rightList);

		// _tempDictionary holds one entry per member found through __n9d1e0e2d9459d06523ad13e2:
		// the stored progress where it exists, otherwise fresh sliders. It becomes the map request
		// payload.
		var _tempDictionary = new Dictionary<int,object>();
		// _descriptCount starts at the stored progress count and grows by one for each member
		// without progress. For example, 2 stored entries plus 2 new members give 4, which fails
		// when rewardMaxTime is 3.
		var _descriptCount = descriptionInfo.Count;
		for(int i=0;i<positionList.Count;i++)
		{
			var _recordChar = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9d1e0e2d9459d06523ad13e2(positionList[i]);

			if(_recordChar == null)	 continue;

			if(descriptionInfo != null && !descriptionInfo.ContainsKey(positionList[i]))
			{	
				_descriptCount += 1;
				var _tempDict = new Dictionary<string,float>();
				_tempDict["SliderLeft"]= 0;
				_tempDict["SliderRight"] = _recordChar.__n5df7504bc193ee4c3deadede()*_getTime;
				_tempDictionary[positionList[i]] = _tempDict;
			}else{
				_tempDictionary[positionList[i]] = descriptionInfo[positionList[i]];
			}
		}
		
		var _maxRewardTime = DefaultOptions.cle(_champRoadInfo["rewardMaxTime"]);
		
		if(_descriptCount > _maxRewardTime) 
		{
			DFOverlay.GetInstance().ShowMessage( SecondaryResourceLoader.bxs(17935),(new string[0]),null);
			return;
		}
		
		int[] _partyEffection = null;
		Dictionary<string,object> _status = null;
		if(championRoadData != null && championRoadData.ContainsKey(SecondaryResourceLoader.bxs(16677)))
			_status = championRoadData[SecondaryResourceLoader.bxs(16677)] as Dictionary<string,object>;
		if(_status != null && _status.ContainsKey("PartyEffection"))	
			_partyEffection = DefaultOptions.stm(_status["PartyEffection"]);
		
		Dictionary<string,object>[] _dispReward = null;
		if(_status != null && _status.ContainsKey("DispReward"))
			_dispReward = _status["DispReward"] as Dictionary<string, object>[];
		
		// The party candidate index for the current stage comes from PartyEffection, the same
		// array that picked the stage's level list in BuildRoadView, and falls back to 0.
		var _partyIndex = 0;
		if(_partyEffection != null && _partyEffection.Length > toLoadIndex) 
			_partyIndex = _partyEffection[toLoadIndex];

		StepRecord _champRoadData = EmptyRecord.fem( toLoadType, toLoadIndex , _partyIndex, _dispReward);

		if(_champRoadData == null){
			DFOverlay.GetInstance().ShowMessage( SecondaryResourceLoader.bxs(17793),(new string[0]),null);
			return;
		}
		
		var _points = 0;
		if(championRoadData != null && championRoadData.ContainsKey("Points")) _points = DefaultOptions.cle(championRoadData["Points"]);
		
		int _max = EmbeddedResourceLoader.bxn(29901);
		if(_result != null && _result.ContainsKey("max")) _max = DefaultOptions.cle(_result["max"]);

		// The record receives the same max minus points value shown on the road counter.
		_champRoadData.__n07589b8f4ca8f3637634d614(_max - _points);

		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestSessionMapCoroutine(_tempDictionary, toLoadIndex, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new ErrorCallback(delegate(object _result1,int _exceptionCode, Dictionary<string, object> _needle) {

			// A truthy result or an exception code other than the loaded one counts as failure and
			// shows the resolved message. On success, the response time is stored on the record,
			// the chosen members become the active party, and master starts the game with both.
			if(Boo.Lang.Runtime.RuntimeServices.ToBool(_result1) || _exceptionCode != EmbeddedResourceLoader.bxn(29965)){
				DFOverlay.GetInstance().HideLoading();
				DFOverlay.GetInstance().ShowMessage( DFNetwork.GetInstance().ResolveMessage(_result1, _needle),(new string[0]),null);
			}else{
				var _curTime = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(_needle["time"], typeof(string));
				_champRoadData.__n83891d7fe85c33e52c8b4e58(_curTime);
				PlayerProgress.mbt().GetParties().SetActiveParty(positionList);
				master.StartGameAction(_champRoadData, _curTime);
			}
		}));
	}

	/// <summary>
	/// Shows the road UI together with pool.OnBeginScroll, which disables swiping. It is paired
	/// with __nf54b6bd467e5893e66a69e5e, which hides the road UI and turns swiping back on.
	/// </summary>
	public virtual void __n429656d3ef216beed8389f42(){
		wRoadUI.SetVisible(true);
		pool.OnBeginScroll();
	}

	public virtual void __nf54b6bd467e5893e66a69e5e(){
		wRoadUI.SetVisible(false);
		pool.OnEndScroll();
	}

	public virtual void __naebd54197f941f2940dc67e5(){
		SetVisible(false);
	}

	void ShowUnavailableMessage(){
		DFOverlay.GetInstance().ShowScrollMessage("CLAN_ROAD_RULES",(new string[0]),null);
	}

	/// <summary>
	/// These three pass the same type strings that __na81af496817fc09139a62d0a derives from Stage,
	/// so each button requests the matching road.
	/// </summary>
	void SelectDefaultMode(){
		OnModeSelected(SecondaryResourceLoader.bxs(7116));
	}

	void SelectNormalMode(){
		OnModeSelected(SecondaryResourceLoader.bxs(16649));
	}

	void SelectHardMode(){
		OnModeSelected(SecondaryResourceLoader.bxs(16668));
	}

	void OpenRewardInfo(){
		master.ProcessPendingCallbacks();
	}

	/// <summary>
	/// Opens the menu with a loaded flag as firstLoading. It then pushes a callback pair onto
	/// master, and when run, that pair only shows the reward UI again.
	/// </summary>
	void OnStartButtonClicked(){
		ShowRoadMenu(EmbeddedResourceLoader.bxn(29921) != 0);
		master.PushCallback((Boo.Lang.ICallable)new VoidCallback(RefreshPanelAfterStart), (Boo.Lang.ICallable)new AssetsLoadedCallable(OnAnimationsReady));
	}

	void RefreshPanelAfterStart(){
		ShowRewardUI();
	}

	void OnAnimationsReady( List<tk2dSpriteCollectionData> _tk2dDatas, List<tk2dSpriteAnimation> _tk2dAnimations){

	}

	void OnPartyPanelRequested(){
		OpenPartySelection();
	}

	/// <summary>
	/// On failure, loading is hidden, one resolved message term is swapped for another loaded term,
	/// and dismissing the message returns to the menu. On success, the callback pushed by
	/// OnStartButtonClicked is popped only if the menu was opened as firstLoading, and the answer
	/// is played through PlayRoadResult.
	/// </summary>
	void OnRequestFinished( object _result,int _exceptionCode, Dictionary<string, object> _needle){

		if(Boo.Lang.Runtime.RuntimeServices.ToBool(_result) || _exceptionCode != EmbeddedResourceLoader.bxn(29925)){
			DFOverlay.GetInstance().HideLoading();
			string _locaTerm = DFNetwork.GetInstance().ResolveMessage(_result, _needle);

			if(_locaTerm == SecondaryResourceLoader.bxs(18025)) _locaTerm = SecondaryResourceLoader.bxs(18062);

			DFOverlay.GetInstance().ShowMessage( _locaTerm,(new string[0]),(Boo.Lang.ICallable)new VoidCallback(OnErrorDismissed));
		}else{
			if(firstLoading) master.PopCallback();
			StartCoroutine(PlayRoadResult(_needle));
		}
	}

	// the road after a mode was chosen: the answer becomes the road's data, then the road fades in
	System.Collections.IEnumerator PlayRoadResult(Dictionary<string,object> _needle){
		DFOverlay.GetInstance().HideLoading();
		__na81af496817fc09139a62d0a(_needle);
		wRoadUI.ClearEffects();
		wRoadUI.SetAlpha(0f);
		wRoadUI.AddEffect((TweenBase)new ScaleTween(0f, 1f, 0.3f));
		// The wait matches the 0.3 second fade, so the stage card appears only after the road has
		// faded in. The guard skips the card when toLoadIndex is past the last stage.
		yield return new WaitForSeconds(0.3f);
		if(playerListList != null && toLoadIndex < playerListList.Count)
			ShowStageInfo(toLoadIndex);
		RefreshButtons();
	}

	/// <summary>
	/// Both error exits reopen the menu with the firstLoading value it had, so a retry pops
	/// master's callback under the same rule.
	/// </summary>
	void OnErrorDismissed(){
		DFOverlay.GetInstance().CloseMessage();
		ShowRoadMenu(firstLoading);
	}

	void OnErrorRetry(){
		DFOverlay.GetInstance().CloseConfirmPopup();
		ShowRoadMenu(firstLoading);
	}

	void RefreshStageList(){
		HideStageInfo();
	}

	void OnSpritesReady( List<tk2dSpriteCollectionData> _tk2dDatas, List<tk2dSpriteAnimation> _tk2dAnimations){

	}
}
