/*
 * Drives a leaderboard panel that shows one of three views: a ranked player list, a two-faction
 * guild-war tally or a guild list. Each view fills parallel per-row lists from server dictionaries
 * and hands a row count plus a render callback to an object pool. OnInitialize must run first,
 * because every other method dereferences the child controls it resolves. The entry methods
 * (__n4194a5dedabc2c8d12aefadf, __n465b106fe3affe824d091f5f, OnOpen, ApplyLeaderboardData,
 * ApplyGuildData) each lay out the header and visibility, rebuild or reuse the lists and
 * repopulate a pool, whose render callbacks then read those lists by row index. Row buttons and
 * the header button start network requests whose callbacks either show an error message or reload
 * the lists, and _activeLeaderboard and _expectedLeaderboard carry which board is showing between
 * these calls.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections.Generic;
using System;
using Core;

[Serializable]
public class DFLeaderboardPanel : JObject
{
	// Components and controls
	public DFLeaderboardPanel()
	{
		// Starts on the same board value that the default-board paths assign, so the first
		// OnRefreshClicked takes the branch that requests the alternate board.
		_activeLeaderboard = SecondaryResourceLoader.bxs(158429);
	}
	
    
	/// <summary>
	/// Receives successful inspect results; it is set only through SetLobbyMaster, so that call
	/// must come before either inspect callback succeeds.
	/// </summary>
	DFLobbyMaster _parentScript;
	JObject _panelRich;
	JDynamicText _headerText;
	DFButton2 _closeButton;
	JObject _panelHeader;
	JDynamicText _guildNameLabel;
	JSlicedSprite _bottomBar;
	JObject _guildWarPanel;
	JDynamicText _guildWarScore;
	JDynamicText _guildWarTimer;
	DFObjectPool _guildList;
	/// <summary>
	/// Parallel row lists: entry n of each belongs to row n. They are rebuilt together in
	/// LoadPlayerRows and ApplyLeaderboardData, and the render callbacks index them by the row
	/// number the pool passes in. They stay null until OnOpen or one of those methods creates them.
	/// </summary>
	List<int[]> _portraitDataList;
	List<string> _nameDataList;
	List<int> _scoreDataList;
	/// <summary>
	/// Value each row's button sends to RequestTargetCoroutine; rows whose value is below the click
	/// handlers' threshold show a message instead.
	/// </summary>
	List<int> _rankDataList;
	/// <summary>
	/// Displayed position for each row; in LoadPlayerRows a row tied on score with the one before
	/// it reuses that row's value.
	/// </summary>
	List<int> _indexDataList;
	List<int> _hrIndexDataList;
	/// <summary>
	/// Compared in OnRefreshClicked to choose which board to request next, and appended to the
	/// label text whenever a board loads.
	/// </summary>
	string _activeLeaderboard;
	/// <summary>
	/// Read by OnPlayerInspectLoaded to decide whether to pass a source string to the lobby;
	/// ApplyLeaderboardData clears it to null.
	/// </summary>
	string _expectedLeaderboard;
	DFObjectPool _playerList;
	/// <summary>
	/// Guild dictionaries for _playerList, filled by ApplyGuildData and read by RenderGuildItem.
	/// </summary>
	List<Dictionary<string, object>> _playerData;
	
   /// <summary>
   /// Resolves every child control by path once; all later methods use these fields without null
   /// checks.
   /// </summary>
   public override void OnInitialize()
    {
        _panelRich = FindChild(SecondaryResourceLoader.bxs(157710));
        _bottomBar = (JSlicedSprite)FindByPath(SecondaryResourceLoader.bxs(157745));
        _headerText = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(157800));
        _guildList = (DFObjectPool)FindByPath(SecondaryResourceLoader.bxs(157855));
        _closeButton = (DFButton2)FindByPath(SecondaryResourceLoader.bxs(157930));
        // The button at this path is wired to OnRefreshClicked, so each press toggles between the
        // two boards.
        _closeButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnRefreshClicked));
        _panelHeader = FindByPath(SecondaryResourceLoader.bxs(158025));
        _guildNameLabel = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(158098));
        _guildWarPanel = FindByPath(SecondaryResourceLoader.bxs(158177));
        // The score and timer texts are looked up under _guildWarPanel rather than this panel, so
        // the panel lookup above has to come first.
        _guildWarScore = (JDynamicText)_guildWarPanel.FindChild(SecondaryResourceLoader.bxs(158248));
        _guildWarTimer = (JDynamicText)_guildWarPanel.FindChild(SecondaryResourceLoader.bxs(158267));
        _playerList = (DFObjectPool)FindByPath(SecondaryResourceLoader.bxs(158282));
    }
   
   public virtual void SetLobbyMaster(DFLobbyMaster x)
    {
        _parentScript = x;
    }
   
   /// <summary>
   /// Shows the player board. It records the expected board, lays out the header, restarts the
   /// panel's shake effect from a fixed position and rebuilds rows from returnParams. It differs
   /// from __n465b106fe3affe824d091f5f only in the expected-board value, the header code and the
   /// layout constants.
   /// </summary>
   public virtual void __n4194a5dedabc2c8d12aefadf(Dictionary<string,object> returnParams)
    {
		_expectedLeaderboard = SecondaryResourceLoader.bxs(158359);
		ShowHeader(SecondaryResourceLoader.bxs(158384), EmbeddedResourceLoader.bxn(124755) != 0);
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(124759) != 0);
		// Clearing first keeps tweens from earlier calls from stacking with the one added below.
		_panelRich.ClearEffects();
		_panelRich.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(124763), (float)EmbeddedResourceLoader.bxn(124767), (float)EmbeddedResourceLoader.bxn(124771), (float)EmbeddedResourceLoader.bxn(124775)));
		_panelRich.SetVisible(EmbeddedResourceLoader.bxn(124779) != 0);
		_panelRich.AddEffect((TweenBase)new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(124783), (float)EmbeddedResourceLoader.bxn(124787), (float)EmbeddedResourceLoader.bxn(124791), (float)EmbeddedResourceLoader.bxn(124795)), EmbeddedResourceLoader.ste(124799)));
		((JObject)_bottomBar).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(124803), (float)EmbeddedResourceLoader.bxn(124807), (float)EmbeddedResourceLoader.bxn(124811), (float)EmbeddedResourceLoader.bxn(124815)));
		((JObject)_bottomBar).SetVisible(EmbeddedResourceLoader.bxn(124819) != 0);
		// Rebuilds all row lists and repopulates _guildList from returnParams; a null dictionary
		// leaves the board empty.
		LoadPlayerRows(returnParams);
		// Resets the board to the default value even if OnAlternateBoardLoaded had switched it, so
		// the next refresh again requests the alternate board.
		_activeLeaderboard = SecondaryResourceLoader.bxs(158429);
		_guildNameLabel.SetStringCode(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(158442), _activeLeaderboard));
    }
   
   /// <summary>
   /// Same sequence as __n4194a5dedabc2c8d12aefadf, but it records the board value that later makes
   /// OnPlayerInspectLoaded pass a source string to the lobby.
   /// </summary>
   public virtual void __n465b106fe3affe824d091f5f(Dictionary<string,object> returnParams)
    {
		_expectedLeaderboard = SecondaryResourceLoader.bxs(158493);
		ShowHeader(SecondaryResourceLoader.bxs(158508), EmbeddedResourceLoader.bxn(124823) != 0);
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(124827) != 0);
		_panelRich.ClearEffects();
		_panelRich.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(124831), (float)EmbeddedResourceLoader.bxn(124835), (float)EmbeddedResourceLoader.bxn(124839), (float)EmbeddedResourceLoader.bxn(124843)));
		_panelRich.SetVisible(EmbeddedResourceLoader.bxn(124847) != 0);
		_panelRich.AddEffect((TweenBase)new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(124851), (float)EmbeddedResourceLoader.bxn(124855), (float)EmbeddedResourceLoader.bxn(124859), (float)EmbeddedResourceLoader.bxn(124863)), EmbeddedResourceLoader.ste(124867)));
		((JObject)_bottomBar).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(124871), (float)EmbeddedResourceLoader.bxn(124875), (float)EmbeddedResourceLoader.bxn(124879), (float)EmbeddedResourceLoader.bxn(124883)));
		((JObject)_bottomBar).SetVisible(EmbeddedResourceLoader.bxn(124887) != 0);
		LoadPlayerRows(returnParams);
		_activeLeaderboard = SecondaryResourceLoader.bxs(158429);
		_guildNameLabel.SetStringCode(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(158442), _activeLeaderboard));
    }
   /// <summary>
   /// Reopens the panel with the rows already stored, without a request. The lists are created only
   /// on the first call, so later calls redraw the last loaded data.
   /// </summary>
   public virtual void OnOpen()
    {
		_expectedLeaderboard = SecondaryResourceLoader.bxs(158493);
		ShowHeader(SecondaryResourceLoader.bxs(158508), EmbeddedResourceLoader.bxn(124891) != 0);
		if (RuntimeServices.EqualityOperator(_portraitDataList, null))
		{
			_portraitDataList = new List<int[]>();
			_nameDataList = new List<string>();
			_scoreDataList = new List<int>();
			_rankDataList = new List<int>();
			_indexDataList = new List<int>();
			_hrIndexDataList = new List<int>();
		}
		_panelRich.ClearEffects();
		_panelRich.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(124895), (float)EmbeddedResourceLoader.bxn(124899), (float)EmbeddedResourceLoader.bxn(124903), (float)EmbeddedResourceLoader.bxn(124907)));
		((JObject)_bottomBar).ClearEffects();
		((JObject)_bottomBar).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(124911), (float)EmbeddedResourceLoader.bxn(124915), (float)EmbeddedResourceLoader.bxn(124919), (float)EmbeddedResourceLoader.bxn(124923)));
		((JObject)_bottomBar).SetVisible(EmbeddedResourceLoader.bxn(124927) != 0);
		// The pool receives the current row count and RenderPlayerRow; with freshly created lists
		// the count is zero and no rows are drawn.
		_guildList.__neacf92248fb326c695e12781(_portraitDataList.Count, (Boo.Lang.ICallable)new CompilerGenerated.ItemCallback(RenderPlayerRow));
		_guildList.SetScrollPosition((float)EmbeddedResourceLoader.bxn(124931));
		((JObject)_guildList).SetVisible(EmbeddedResourceLoader.bxn(124935) != 0);
		((JObject)_playerList).SetVisible(EmbeddedResourceLoader.bxn(124939) != 0);
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(124943) != 0);
    }
   /// <summary>
   /// Builds the guild-war view: it sums scores, counts entries per faction and renders rows with
   /// RenderGuildWarRow, whose buttons report back through OnGuildWarInspectLoaded.
   /// </summary>
   public virtual void ApplyLeaderboardData(Dictionary<string,object> returnParams)
    {
		// Cleared so that OnPlayerInspectLoaded, if reached later, passes no source string.
		_expectedLeaderboard = null;
		ShowGuildWarHeader();
		int firstFactionCount = EmbeddedResourceLoader.bxn(124947);
		int secondFactionCount = EmbeddedResourceLoader.bxn(124951);
		int warValue = EmbeddedResourceLoader.bxn(124955);
		int totalScore = EmbeddedResourceLoader.bxn(124959);
		// Rows are rebuilt from scratch on every call, so an empty or malformed response leaves an
		// empty list rather than the previous rows.
		_portraitDataList = new List<int[]>();
		_nameDataList = new List<string>();
		_scoreDataList = new List<int>();
		_rankDataList = new List<int>();
		_indexDataList = new List<int>();
		Dictionary<string,object>[] results = default(Dictionary<string,object>[]);
		int i = default(int);
		Dictionary<string,object> resultdata = default(Dictionary<string,object>);
		int userScore = default(int);
		string userFaction = default(string);
		string userName = default(string);
		int[] userPortraits = default(int[]);
		int userRank = default(int);
		// When returnParams is null or lacks the results key, both guards fall through to the
		// labels, which then show the starting counts and total.
		if (((object)returnParams) != null)
		if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(158555)))
		{
			// `as` yields null when the value is not an array of dictionaries; that skips the
			// loop, but the war value below is still read.
			results = (returnParams[SecondaryResourceLoader.bxs(158555)] as Dictionary<string,object>[]);
			if (results != null)
			{
				i = EmbeddedResourceLoader.bxn(124963);
				for (; i < ((Array)results).Length; i += EmbeddedResourceLoader.bxn(124983))
				{
					resultdata = results[i];
					// Null entries are skipped before any counting, so they add no score, no
					// faction count and no row.
					if (RuntimeServices.EqualityOperator(resultdata, null))
					{
						continue;
					}
					userScore = EmbeddedResourceLoader.bxn(124967);
					// A missing score counts as the starting value and is still added to
					// totalScore.
					if (resultdata.ContainsKey(SecondaryResourceLoader.bxs(158578))) userScore = DefaultOptions.cle(resultdata[SecondaryResourceLoader.bxs(158578)]);
					totalScore += userScore;
					if (resultdata.ContainsKey(SecondaryResourceLoader.bxs(6468)))
					{
						userFaction = resultdata[SecondaryResourceLoader.bxs(6468)] as string;
						// Only one faction value bumps the first count. Any other value, including
						// a non-string that `as` turns into null, bumps the second, while entries
						// with no faction key count for neither.
						if (userFaction == SecondaryResourceLoader.bxs(107682)) firstFactionCount += EmbeddedResourceLoader.bxn(124971); else secondFactionCount += EmbeddedResourceLoader.bxn(124975);
					}
					userName = (string)null;
					if (resultdata.ContainsKey(SecondaryResourceLoader.bxs(1837))) userName = resultdata[SecondaryResourceLoader.bxs(1837)] as string;
					userPortraits = (int[])null;
					if (resultdata.ContainsKey(SecondaryResourceLoader.bxs(158599))) userPortraits = DefaultOptions.stm(resultdata[SecondaryResourceLoader.bxs(158599)]);
					// Without the key the row keeps the default value, which the click handlers
					// compare against their threshold.
					userRank = EmbeddedResourceLoader.bxn(124979);
					if (resultdata.ContainsKey(SecondaryResourceLoader.bxs(100558))) userRank = DefaultOptions.cle(resultdata[SecondaryResourceLoader.bxs(100558)]);
					_portraitDataList.Add(userPortraits);
					_nameDataList.Add(userName);
					_scoreDataList.Add(userScore);
					_rankDataList.Add(userRank);
					// The index is the row's position plus a fixed offset, with no tie merging:
					// the third stored row gets 2 plus the offset even if its score equals the
					// second's.
					_indexDataList.Add(_indexDataList.Count + EmbeddedResourceLoader.bxn(125283));
				}
			}
			if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(113782))) warValue = DefaultOptions.cle(returnParams[SecondaryResourceLoader.bxs(113782)]);
		}
		// The two strings fill the placeholders of the label's string code, first count then
		// second.
		string[] factionCounts = new string[EmbeddedResourceLoader.bxn(124987)];
		factionCounts[EmbeddedResourceLoader.bxn(124991)] = firstFactionCount.ToString();
		factionCounts[EmbeddedResourceLoader.bxn(124995)] = secondFactionCount.ToString();
		_guildNameLabel.SetStringCode(SecondaryResourceLoader.bxs(134650), factionCounts);
		string synastryScore = SecondaryResourceLoader.bxs(158636);
		string endTimeEx = string.Empty;
		// The total's band picks the text. Above the upper threshold both the label and the prefix
		// change, below the lower threshold only the label changes, and in between the prefix is
		// used with the default label.
		if (totalScore > EmbeddedResourceLoader.bxn(124999))
		{
			synastryScore = SecondaryResourceLoader.bxs(8656);
			endTimeEx = SecondaryResourceLoader.bxs(2516);
		}
		else if (totalScore < EmbeddedResourceLoader.bxn(125003)) synastryScore = SecondaryResourceLoader.bxs(8690); else endTimeEx = SecondaryResourceLoader.bxs(2516);
		// The text is the prefix, war value, separator, label, separator, total and suffix,
		// concatenated in that order.
		_guildWarScore.SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(endTimeEx, warValue.ToString()), SecondaryResourceLoader.bxs(158647)), synastryScore), SecondaryResourceLoader.bxs(158664)), totalScore.ToString()), SecondaryResourceLoader.bxs(113986)));
		_guildWarTimer.SetText(string.Empty);
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(125007) != 0);
		_panelRich.ClearEffects();
		_panelRich.SetVisible(EmbeddedResourceLoader.bxn(125011) != 0);
		_panelRich.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(125015), (float)EmbeddedResourceLoader.bxn(125019), (float)EmbeddedResourceLoader.bxn(125023), (float)EmbeddedResourceLoader.bxn(125027)));
		((JObject)_bottomBar).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(125031), (float)EmbeddedResourceLoader.bxn(125035), (float)EmbeddedResourceLoader.bxn(125039), (float)EmbeddedResourceLoader.bxn(125043)));
		((JObject)_bottomBar).SetVisible(EmbeddedResourceLoader.bxn(125047) != 0);
		// RenderGuildWarRow is passed here instead of RenderPlayerRow, so this view's buttons
		// route through SlotClickHandler.
		_guildList.__neacf92248fb326c695e12781(_portraitDataList.Count, (Boo.Lang.ICallable)new CompilerGenerated.ItemCallback(RenderGuildWarRow));
		_guildList.SetScrollPosition((float)EmbeddedResourceLoader.bxn(125051));
		((JObject)_guildList).SetVisible(EmbeddedResourceLoader.bxn(125055) != 0);
		((JObject)_playerList).SetVisible(EmbeddedResourceLoader.bxn(125059) != 0);
    }
   
   /// <summary>
   /// Sets the header text and frame. titleSafe then picks one of two fixed arrangements for the
   /// close button and header visibility and for the sizes of both lists. Callers pass the result
   /// of comparing a constant with zero.
   /// </summary>
   private void ShowHeader(string titleCode, bool titleSafe)
    {
        _headerText.SetStringCode(titleCode);
		_panelHeader.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(125063), (float)EmbeddedResourceLoader.bxn(125067), (float)EmbeddedResourceLoader.bxn(125071), (float)EmbeddedResourceLoader.bxn(125075)));
		_panelHeader.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(125079), (float)EmbeddedResourceLoader.bxn(125083), (float)EmbeddedResourceLoader.bxn(125087), (float)EmbeddedResourceLoader.bxn(125091)));
		if (titleSafe)
		{
			((JObject)_closeButton).SetVisible(EmbeddedResourceLoader.bxn(125095) != 0);
			_panelHeader.SetVisible(EmbeddedResourceLoader.bxn(125099) != 0);
			((JObject)_guildList).SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(125103), (float)EmbeddedResourceLoader.bxn(125107), (float)EmbeddedResourceLoader.bxn(125111), (float)EmbeddedResourceLoader.bxn(125115)));
			((JObject)_playerList).SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(125119), (float)EmbeddedResourceLoader.bxn(125123), (float)EmbeddedResourceLoader.bxn(125127), (float)EmbeddedResourceLoader.bxn(125131)));
		}
		else
		{
			((JObject)_closeButton).SetVisible(EmbeddedResourceLoader.bxn(125135) != 0);
			_panelHeader.SetVisible(EmbeddedResourceLoader.bxn(125139) != 0);
			((JObject)_guildList).SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(125143), (float)EmbeddedResourceLoader.bxn(125147), (float)EmbeddedResourceLoader.bxn(125151), (float)EmbeddedResourceLoader.bxn(125155)));
			((JObject)_playerList).SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(125159), (float)EmbeddedResourceLoader.bxn(125163), (float)EmbeddedResourceLoader.bxn(125167), (float)EmbeddedResourceLoader.bxn(125171)));
		}
    }
   
   /// <summary>
   /// Guild-war header with a fixed title code and layout; unlike ShowHeader it resizes only
   /// _guildList and leaves _playerList as the last call set it.
   /// </summary>
   private void ShowGuildWarHeader()
    {
        _headerText.SetStringCode(SecondaryResourceLoader.bxs(158669));
		_panelHeader.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(125175), (float)EmbeddedResourceLoader.bxn(125179), (float)EmbeddedResourceLoader.bxn(125183), (float)EmbeddedResourceLoader.bxn(125187)));
		_panelHeader.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(125191), (float)EmbeddedResourceLoader.bxn(125195), (float)EmbeddedResourceLoader.bxn(125199), (float)EmbeddedResourceLoader.bxn(125203)));
		_panelHeader.SetVisible(EmbeddedResourceLoader.bxn(125207) != 0);
		((JObject)_closeButton).SetVisible(EmbeddedResourceLoader.bxn(125211) != 0);
		((JObject)_guildList).SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(125215), (float)EmbeddedResourceLoader.bxn(125219), (float)EmbeddedResourceLoader.bxn(125223), (float)EmbeddedResourceLoader.bxn(125227)));
    }
   
   /// <summary>
   /// Parses a player-board response into the parallel lists and repopulates _guildList with
   /// RenderPlayerRow; a null returnParams yields an empty board.
   /// </summary>
   private void LoadPlayerRows(Dictionary<string,object> returnParams)
    {
		_portraitDataList = new List<int[]>();
		_nameDataList = new List<string>();
		_scoreDataList = new List<int>();
		_rankDataList = new List<int>();
		_indexDataList = new List<int>();
		_hrIndexDataList = new List<int>();
		// The summary panel is hidden first and shown again only when the summary dictionary is
		// present.
		_guildWarPanel.SetVisible(EmbeddedResourceLoader.bxn(125231) != 0);
		if (((object)returnParams) != null)
		{
			Dictionary<string,object>[] players = null;
			if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(158706)))
			{
				Dictionary<string,object> d = returnParams[SecondaryResourceLoader.bxs(158706)] as Dictionary<string,object>;
				if (((object)d) != null)
				{
					// Both keys are read with the indexer, so a summary lacking either throws
					// KeyNotFoundException to the caller; these reads sit outside the per-player
					// try block.
					int rank = DefaultOptions.cle(d[SecondaryResourceLoader.bxs(97543)]);
					int score = DefaultOptions.cle(d[SecondaryResourceLoader.bxs(140296)]);
					// Ranks at or above the threshold are formatted into a string code with the
					// rank as its argument; lower ranks show a fixed code instead.
					if (rank >= EmbeddedResourceLoader.bxn(125235))
					{
						string[] rankArgs = new string[EmbeddedResourceLoader.bxn(125239)];
						rankArgs[EmbeddedResourceLoader.bxn(125243)] = rank.ToString();
						_guildWarTimer.SetStringCode(SecondaryResourceLoader.bxs(113912), rankArgs);
					}
					else _guildWarTimer.SetStringCode(SecondaryResourceLoader.bxs(144535));
					_guildWarScore.SetText(score.ToString());
					_guildWarPanel.SetVisible(EmbeddedResourceLoader.bxn(125247) != 0);
				}
			}
			// `as` gives null for any other value type, which skips the player loop and leaves the
			// lists empty.
			if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(97543))) players = returnParams[SecondaryResourceLoader.bxs(97543)] as Dictionary<string,object>[];
			if (players != null)
			{
				int i = EmbeddedResourceLoader.bxn(125251);
				while (i < ((Array)players).Length)
				{
					// Every Add comes after all reads for the entry. An entry that is null or
					// lacks a key therefore throws before touching any list and is dropped, which
					// keeps the lists aligned.
					try
					{
						string name = players[i][SecondaryResourceLoader.bxs(1837)] as string;
						int rank = DefaultOptions.cle(players[i][SecondaryResourceLoader.bxs(158721)]);
						int score = DefaultOptions.cle(players[i][SecondaryResourceLoader.bxs(140296)]);
						int[] portraits = (int[])null;
						object[] pdata = players[i][SecondaryResourceLoader.bxs(128637)] as object[];
						int banner = EmbeddedResourceLoader.bxn(125255);
						// Without the key the banner keeps its default; with it, the raw value is
						// mapped through GameConfig.rkb().__n36a9e7f1c95b82ffb99743e0.
						if (players[i].ContainsKey(SecondaryResourceLoader.bxs(100520))) banner = GameConfig.rkb().__n36a9e7f1c95b82ffb99743e0(DefaultOptions.cle(players[i][SecondaryResourceLoader.bxs(100520)]));
						// Takes the first entry of pdata that DefaultOptions.stm turns into a
						// non-null array longer than the threshold. If none qualifies, portraits
						// stays null and RenderPlayerRow falls back to a single face.
						if (pdata != null)
						{
							int j = EmbeddedResourceLoader.bxn(125259);
							while (j < ((Array)pdata).Length)
							{
								int[] check = DefaultOptions.stm(pdata[j]);
								if (check != null)
								if (((Array)check).Length > EmbeddedResourceLoader.bxn(125263))
								{
									portraits = check;
									break;
								}
								j += EmbeddedResourceLoader.bxn(125267);
							}
						}
						// Tied scores share a display index. For scores 900, 900, 700, the second
						// row copies the first row's index and the third gets its own position, 2,
						// plus the offset. Only the preceding row is compared, so equal scores
						// that are not adjacent get separate indices.
						if (_scoreDataList.Count > EmbeddedResourceLoader.bxn(125271) && score == _scoreDataList[_scoreDataList.Count - EmbeddedResourceLoader.bxn(125275)])
						{
							_indexDataList.Add(_indexDataList[_indexDataList.Count - EmbeddedResourceLoader.bxn(125279)]);
						}
						else
						{
							_indexDataList.Add(_indexDataList.Count + EmbeddedResourceLoader.bxn(125283));
						}
						_portraitDataList.Add(portraits);
						_nameDataList.Add(name);
						_scoreDataList.Add(score);
						_rankDataList.Add(rank);
						_hrIndexDataList.Add(banner);
					}
					catch (Exception)
					{
					}
					i += EmbeddedResourceLoader.bxn(125287);
				}
			}
		}
		// Hands the pool the final row count and resets its scroll position.
		_guildList.__neacf92248fb326c695e12781(_portraitDataList.Count, (Boo.Lang.ICallable)new CompilerGenerated.ItemCallback(RenderPlayerRow));
		_guildList.SetScrollPosition((float)EmbeddedResourceLoader.bxn(125291));
		((JObject)_guildList).SetVisible(EmbeddedResourceLoader.bxn(125295) != 0);
		((JObject)_playerList).SetVisible(EmbeddedResourceLoader.bxn(125299) != 0);
    }
   
   /// <summary>
   /// Render callback for one pooled row. It finds the row's controls and fills name, portraits,
   /// display index and score from the lists at index i, then binds the row's button.
   /// </summary>
   private void RenderPlayerRow(int i, JObject x)
    {
		
		// A fresh context per call gives each button handler its own row index; the handler reads
		// the lists at click time, so it sees whatever they hold then.
		LeaderboardRowContext rowContext = new LeaderboardRowContext();
		rowContext.rowIndex = i;
		JDynamicText textName = (JDynamicText)x.FindByPath(SecondaryResourceLoader.bxs(158734));
		DFButton2 viewButton = (DFButton2)x.FindByPath(SecondaryResourceLoader.bxs(111596));
		JObject divider = x.FindByPath(SecondaryResourceLoader.bxs(134347));
		JDynamicText textRank = (JDynamicText)x.FindByPath(SecondaryResourceLoader.bxs(158795));
		DFHeroPortrait[] portraits = new DFHeroPortrait[EmbeddedResourceLoader.bxn(125303)];
		JDynamicText textScore = (JDynamicText)x.FindByPath(SecondaryResourceLoader.bxs(158834));
		int slot = EmbeddedResourceLoader.bxn(125307);
		// Each pass first runs the body, which finds the child named by the prefix followed by the
		// slot number. The iteration part then initialises that portrait and places it at an x
		// offset of base plus step times slot, so every lookup precedes its setup.
		for (; slot < ((Array)portraits).Length; portraits[slot].__n9ddee67f21f22b7d7795f6f6(EmbeddedResourceLoader.ste(125311)), ((JObject)portraits[slot]).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(125315), EmbeddedResourceLoader.ste(125319), (float)(EmbeddedResourceLoader.bxn(125323) + EmbeddedResourceLoader.bxn(125327) * slot), (float)EmbeddedResourceLoader.bxn(125331))), slot += EmbeddedResourceLoader.bxn(125335)) portraits[slot] = (DFHeroPortrait)x.FindByPath(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(158877), (object)slot));
		((JObject)textName).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(125339), EmbeddedResourceLoader.ste(125343), (float)EmbeddedResourceLoader.bxn(125347), (float)EmbeddedResourceLoader.bxn(125351)));
		textName.SetText(_nameDataList[rowContext.rowIndex]);
		textName.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(125355), (float)EmbeddedResourceLoader.bxn(125359), (float)EmbeddedResourceLoader.bxn(125363)));
		// With portrait data, each entry's slot is set and shown, and slot ends at the entry
		// count; the loop at the end hides every slot from there up.
		if (_portraitDataList[rowContext.rowIndex] != null)
		{
			slot = EmbeddedResourceLoader.bxn(125367);
			for (; slot < ((Array)_portraitDataList[rowContext.rowIndex]).Length; ((JObject)portraits[slot]).SetVisible(EmbeddedResourceLoader.bxn(125371) != 0), slot += EmbeddedResourceLoader.bxn(125375)) portraits[slot].SetPortrait(_portraitDataList[rowContext.rowIndex][slot]);
		}
		else
		{
			// Without data, one fixed slot shows a face index, and slot moves to a start value so
			// the closing loop hides the remaining slots.
			portraits[EmbeddedResourceLoader.bxn(125379)].SetFaceIndex(EmbeddedResourceLoader.bxn(125383));
			((JObject)portraits[EmbeddedResourceLoader.bxn(125387)]).SetVisible(EmbeddedResourceLoader.bxn(125391) != 0);
			slot = EmbeddedResourceLoader.bxn(125395);
		}
		for (; slot < ((Array)portraits).Length; slot += EmbeddedResourceLoader.bxn(125403)) ((JObject)portraits[slot]).SetVisible(EmbeddedResourceLoader.bxn(125399) != 0);
		divider.SetVisible(EmbeddedResourceLoader.bxn(125407) != 0);
		// The display index is shown here, while the rank stays in _rankDataList for the button's
		// request.
		textRank.SetText(_indexDataList[rowContext.rowIndex].ToString());
		((JObject)textRank).SetVisible(EmbeddedResourceLoader.bxn(125411) != 0);
		textScore.SetText(_scoreDataList[rowContext.rowIndex].ToString());
		textScore.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(125415), (float)EmbeddedResourceLoader.bxn(125419), (float)EmbeddedResourceLoader.bxn(125423)));
		// The handler keeps this panel and this row's context, so a click inspects the row that
		// was rendered here.
		viewButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new RowClickHandler(this, rowContext).OnClick));
    }
   
   /// <summary>
   /// Same layout as RenderPlayerRow without the rank text, but the score is coloured and prefixed
   /// by band and the button routes through SlotClickHandler.
   /// </summary>
   private void RenderGuildWarRow(int i, JObject x)
    {
		
		LeaderboardSlotContext slotContext = new LeaderboardSlotContext();
		slotContext.slotIndex = i;
		JDynamicText textName = (JDynamicText)x.FindByPath(SecondaryResourceLoader.bxs(158734));
		DFButton2 viewButton = (DFButton2)x.FindByPath(SecondaryResourceLoader.bxs(111596));
		JObject divider = x.FindByPath(SecondaryResourceLoader.bxs(134347));
		DFHeroPortrait[] portraits = new DFHeroPortrait[EmbeddedResourceLoader.bxn(125427)];
		JDynamicText textScore = (JDynamicText)x.FindByPath(SecondaryResourceLoader.bxs(158834));
		int slot = EmbeddedResourceLoader.bxn(125431);
		for (; slot < ((Array)portraits).Length; portraits[slot].__n9ddee67f21f22b7d7795f6f6(EmbeddedResourceLoader.ste(125435)), ((JObject)portraits[slot]).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(125439), EmbeddedResourceLoader.ste(125443), (float)(EmbeddedResourceLoader.bxn(125447) + EmbeddedResourceLoader.bxn(125451) * slot), (float)EmbeddedResourceLoader.bxn(125455))), slot += EmbeddedResourceLoader.bxn(125459)) portraits[slot] = (DFHeroPortrait)x.FindByPath(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(158877), (object)slot));
		divider.SetVisible(EmbeddedResourceLoader.bxn(125463) != 0);
		((JObject)textName).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(125467), EmbeddedResourceLoader.ste(125471), (float)EmbeddedResourceLoader.bxn(125475), (float)EmbeddedResourceLoader.bxn(125479)));
		textName.SetText(_nameDataList[slotContext.slotIndex]);
		textName.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(125483), (float)EmbeddedResourceLoader.bxn(125487), (float)EmbeddedResourceLoader.bxn(125491)));
		if (_portraitDataList[slotContext.slotIndex] != null)
		{
			slot = EmbeddedResourceLoader.bxn(125495);
			for (; slot < ((Array)_portraitDataList[slotContext.slotIndex]).Length; ((JObject)portraits[slot]).SetVisible(EmbeddedResourceLoader.bxn(125499) != 0), slot += EmbeddedResourceLoader.bxn(125503)) portraits[slot].SetPortrait(_portraitDataList[slotContext.slotIndex][slot]);
		}
		else
		{
			portraits[EmbeddedResourceLoader.bxn(125507)].SetFaceIndex(EmbeddedResourceLoader.bxn(125511));
			((JObject)portraits[EmbeddedResourceLoader.bxn(125515)]).SetVisible(EmbeddedResourceLoader.bxn(125519) != 0);
			slot = EmbeddedResourceLoader.bxn(125523);
		}
		for (; slot < ((Array)portraits).Length; slot += EmbeddedResourceLoader.bxn(125531)) ((JObject)portraits[slot]).SetVisible(EmbeddedResourceLoader.bxn(125527) != 0);
		string margin = string.Empty;
		// Scores above the upper threshold and in the middle band get the prefix string, each band
		// with its own colour; below the lower threshold a third colour is used with no prefix.
		if (_scoreDataList[slotContext.slotIndex] > EmbeddedResourceLoader.bxn(125535))
		{
			textScore.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(125539), (float)EmbeddedResourceLoader.bxn(125543), (float)EmbeddedResourceLoader.bxn(125547)));
			margin = SecondaryResourceLoader.bxs(2516);
		}
		else if (_scoreDataList[slotContext.slotIndex] < EmbeddedResourceLoader.bxn(125551)) textScore.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(125555), (float)EmbeddedResourceLoader.bxn(125559), (float)EmbeddedResourceLoader.bxn(125563))); else
		{
			textScore.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(125567), (float)EmbeddedResourceLoader.bxn(125571), (float)EmbeddedResourceLoader.bxn(125575)));
			margin = SecondaryResourceLoader.bxs(2516);
		}
		textScore.SetText(RuntimeServices.op_Addition(margin, _scoreDataList[slotContext.slotIndex].ToString()));
		viewButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new SlotClickHandler(this, slotContext).OnClick));
    }
   /// <summary>
   /// Toggles boards. When the default board is active it requests the alternate one with
   /// OnAlternateBoardLoaded, otherwise the default one with OnDefaultBoardLoaded.
   /// _activeLeaderboard changes only when a response succeeds, so a failed request leaves the
   /// toggle where it was.
   /// </summary>
   private void OnRefreshClicked()
    {
		if (_activeLeaderboard == SecondaryResourceLoader.bxs(158429))
		{
			DFOverlay.GetInstance().ShowLoading();
			Coroutine coroutine = DFNetwork.GetInstance().RequestLookupCoroutine(SecondaryResourceLoader.bxs(158926), DFNetwork.EXCEPTION_CB, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(OnAlternateBoardLoaded));
		}
		else
		{
			DFOverlay.GetInstance().ShowLoading();
			Coroutine coroutine = DFNetwork.GetInstance().RequestLookupCoroutine(SecondaryResourceLoader.bxs(158947), DFNetwork.EXCEPTION_CB, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(OnDefaultBoardLoaded));
		}
    }
    
   
   /// <summary>
   /// Switches the panel to the guild list: it stores the guilds in _playerData, fills the summary
   /// text and shows _playerList in place of _guildList. returnParams is dereferenced without a
   /// null check, so callers must pass a dictionary.
   /// </summary>
   public virtual void ApplyGuildData(Dictionary<string,object> returnParams)
    {
		Dictionary<string,object>[] guilds = null;
		if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(151806)))
		{
			guilds = returnParams[SecondaryResourceLoader.bxs(151806)] as Dictionary<string,object>[];
			List<Dictionary<string,object>> played = new List<Dictionary<string,object>>();
			if (guilds != null)
			{
				int i = EmbeddedResourceLoader.bxn(125579);
				for (; i < ((Array)guilds).Length; i += EmbeddedResourceLoader.bxn(125583))
				{
					// Each guild's array position is written into its own dictionary under a key,
					// so RenderGuildItem passes it along with the data. This changes the caller's
					// dictionaries.
					guilds[i][SecondaryResourceLoader.bxs(151724)] = i;
					played.Add(guilds[i]);
				}
			}
			// A key whose value is not an array of dictionaries gives an empty list here, the same
			// result as a missing key.
			_playerData = played;
		}
		else _playerData = new List<Dictionary<string,object>>();
		int playerRank = EmbeddedResourceLoader.bxn(125587);
		if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(158962))) playerRank = DefaultOptions.cle(returnParams[SecondaryResourceLoader.bxs(158962)]);
		float donation = EmbeddedResourceLoader.bxn(125591);
		if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(158989))) donation = DefaultOptions.stj(returnParams[SecondaryResourceLoader.bxs(158989)]) * EmbeddedResourceLoader.bxn(125595);
		int score = EmbeddedResourceLoader.bxn(125599);
		if (returnParams.ContainsKey(SecondaryResourceLoader.bxs(159028))) score = DefaultOptions.cle(returnParams[SecondaryResourceLoader.bxs(159028)]);
		JDynamicText text = (JDynamicText)((JObject)_playerList).FindByPath(SecondaryResourceLoader.bxs(159057));
		string[] summaryArgs = new string[EmbeddedResourceLoader.bxn(125603)];
		// Ranks at or below the threshold show a localized string from LocaleSettings.ens()
		// instead of a number.
		summaryArgs[EmbeddedResourceLoader.bxn(125607)] = playerRank <= EmbeddedResourceLoader.bxn(125611) ? LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(144535)) : playerRank.ToString();
		summaryArgs[EmbeddedResourceLoader.bxn(125615)] = score.ToString();
		text.SetStringCode(SecondaryResourceLoader.bxs(159110), summaryArgs);
		ShowHeader(SecondaryResourceLoader.bxs(159163), EmbeddedResourceLoader.bxn(125619) != 0);
		((JObject)_guildList).SetVisible(EmbeddedResourceLoader.bxn(125623) != 0);
		// This pool is driven by _playerData's count and RenderGuildItem, independently of the row
		// lists used by _guildList.
		_playerList.__neacf92248fb326c695e12781(_playerData.Count, (Boo.Lang.ICallable)new CompilerGenerated.SlotAction(RenderGuildItem));
		((JObject)_playerList).SetVisible(EmbeddedResourceLoader.bxn(125627) != 0);
		_playerList.SetScrollPosition((float)EmbeddedResourceLoader.bxn(125631));
		_guildWarPanel.SetVisible(EmbeddedResourceLoader.bxn(125635) != 0);
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(125639) != 0);
		_panelRich.ClearEffects();
		_panelRich.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(125643), (float)EmbeddedResourceLoader.bxn(125647), (float)EmbeddedResourceLoader.bxn(125651), (float)EmbeddedResourceLoader.bxn(125655)));
		_panelRich.SetVisible(EmbeddedResourceLoader.bxn(125659) != 0);
		_panelRich.AddEffect((TweenBase)new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(125663), (float)EmbeddedResourceLoader.bxn(125667), (float)EmbeddedResourceLoader.bxn(125671), (float)EmbeddedResourceLoader.bxn(125675)), EmbeddedResourceLoader.ste(125679)));
		((JObject)_bottomBar).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(125683), (float)EmbeddedResourceLoader.bxn(125687), (float)EmbeddedResourceLoader.bxn(125691), (float)EmbeddedResourceLoader.bxn(125695)));
		((JObject)_bottomBar).SetVisible(EmbeddedResourceLoader.bxn(125699) != 0);
    }
    
   
   /// <summary>
   /// Hands row i's guild dictionary, including the index written in ApplyGuildData, to the pooled
   /// DFGuildItem.
   /// </summary>
   private void RenderGuildItem(int i, DFGuildItem x)
    {
        x.__n6498f16afeed27de162e5591(_playerData[i]);
    }
    
   
   /// <summary>
   /// One message code closes with an animation: a shake tween runs for a set duration and then
   /// calls ClosePanel. Any other message tears the panel down at once, using the same four steps
   /// as ClosePanel.
   /// </summary>
   public virtual void OnButtonPressed(string m)
    {
		if (m == SecondaryResourceLoader.bxs(18119)) _panelRich.AddEffectWithDurationAndCallback((TweenBase)new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(125703), (float)EmbeddedResourceLoader.bxn(125707), (float)EmbeddedResourceLoader.bxn(125711), (float)EmbeddedResourceLoader.bxn(125715)), EmbeddedResourceLoader.ste(125719)), (float)EmbeddedResourceLoader.bxn(125723), EmbeddedResourceLoader.bxn(125727) != 0, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ClosePanel)); else
		{
			((JObject)this).ClearEffectsTree();
			((JObject)this).CommitTicksRecursive();
			((JObject)this).DisposeTree();
			((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(125731) != 0);
		}
    }
   
   /// <summary>
   /// Same immediate teardown as ClosePanel: effects cleared, ticks committed, the tree disposed
   /// and the panel hidden.
   /// </summary>
   public virtual void __neda563dc67296b3286dea99a()
    {
        ((JObject)this).ClearEffectsTree();
		((JObject)this).CommitTicksRecursive();
		((JObject)this).DisposeTree();
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(125735) != 0);
    }
   /// <summary>
   /// Response for a player-row inspect request. A truthy returnObject or an unexpected code counts
   /// as an error, which hides the loading overlay and shows the resolved message. Otherwise the
   /// parsed userData goes to the lobby's HandleRequestFailure, with a source string only when
   /// _expectedLeaderboard holds the value set by __n465b106fe3affe824d091f5f and OnOpen.
   /// </summary>
   internal void OnPlayerInspectLoaded(object returnObject, int code, Dictionary<string,object> userData)
    {
        if (RuntimeServices.ToBool(returnObject) || code != EmbeddedResourceLoader.bxn(125739))
		{
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(returnObject, userData), new string[EmbeddedResourceLoader.bxn(125743)], (Boo.Lang.ICallable)null);
		}
		else
		{
			DFLobbyMaster lobby = _parentScript;
			TutorialTrack track = DataManager.fej().__n8f11b05da785e43e713d0377(userData);
			string source;
			if (_expectedLeaderboard == SecondaryResourceLoader.bxs(158493))
			{
				source = SecondaryResourceLoader.bxs(159218);
			}
			else source = null;
			lobby.HandleRequestFailure(track, source);
		}
    }
   
   /// <summary>
   /// Same error check as OnPlayerInspectLoaded, but on success it always passes a fixed source
   /// string, whatever _expectedLeaderboard holds.
   /// </summary>
   internal void OnGuildWarInspectLoaded(object returnObject, int code, Dictionary<string,object> userData)
    {
        if (RuntimeServices.ToBool(returnObject) || code != EmbeddedResourceLoader.bxn(125747))
		{
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(returnObject, userData), new string[EmbeddedResourceLoader.bxn(125751)], (Boo.Lang.ICallable)null);
		}
		else _parentScript.HandleRequestFailure(DataManager.fej().__n8f11b05da785e43e713d0377(userData), SecondaryResourceLoader.bxs(6495));
    }
   
   /// <summary>
   /// Success loads the alternate board's rows and records it as active, so the next
   /// OnRefreshClicked requests the default board; on error the board and label stay as they were.
   /// The overlay is hidden before the check, so both paths clear it.
   /// </summary>
   internal void OnAlternateBoardLoaded(object returnObject, int code, Dictionary<string,object> userData)
    {
		DFOverlay.GetInstance().HideLoading();
		if (RuntimeServices.ToBool(returnObject) || code != EmbeddedResourceLoader.bxn(125755))
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(returnObject, userData), new string[EmbeddedResourceLoader.bxn(125759)], (Boo.Lang.ICallable)null);
			return;
		}
		LoadPlayerRows(userData);
		_activeLeaderboard = SecondaryResourceLoader.bxs(128162);
		_guildNameLabel.SetStringCode(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(158442), _activeLeaderboard));
    }
   
   /// <summary>
   /// Mirror of OnAlternateBoardLoaded that reloads rows and restores the default board value, so
   /// the toggle returns to its starting state.
   /// </summary>
   internal void OnDefaultBoardLoaded(object returnObject, int code, Dictionary<string,object> userData)
    {
		DFOverlay.GetInstance().HideLoading();
		if (RuntimeServices.ToBool(returnObject) || code != EmbeddedResourceLoader.bxn(125763))
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(returnObject, userData), new string[EmbeddedResourceLoader.bxn(125767)], (Boo.Lang.ICallable)null);
		}
		else
		{
			LoadPlayerRows(userData);
			_activeLeaderboard = SecondaryResourceLoader.bxs(158429);
			_guildNameLabel.SetStringCode(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(158442), _activeLeaderboard));
		}
    }
   
   /// <summary>
   /// Callback that ends the animated close started in OnButtonPressed.
   /// </summary>
   internal void ClosePanel()
    {
        ((JObject)this).ClearEffectsTree();
		((JObject)this).CommitTicksRecursive();
		((JObject)this).DisposeTree();
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(125771) != 0);
    }
	/// <summary>
	/// Holds the row index for one RowClickHandler; a separate object per render keeps each button
	/// bound to its own row.
	/// </summary>
	[Serializable]
	internal sealed class LeaderboardRowContext
	{
		internal int rowIndex;
	}
	[Serializable]
	internal sealed class LeaderboardSlotContext
	{
		internal int slotIndex;
	}
	/// <summary>
	/// Click target for player rows, tied to one panel and one row context.
	/// </summary>
	[Serializable]
	internal sealed class RowClickHandler
	{
		internal DFLeaderboardPanel panel;
		internal LeaderboardRowContext rowContext;
		public RowClickHandler(DFLeaderboardPanel panel, LeaderboardRowContext rowContext)
		{
			this.panel = panel;
			this.rowContext = rowContext;
		}
		
		
		/// <summary>
		/// Reads the row's value from _rankDataList at click time. Values below the threshold show
		/// a message and send nothing; others show the loading overlay and request the target,
		/// answered in OnPlayerInspectLoaded.
		/// </summary>
		public void OnClick()
		{
			int userInspectTier = panel._rankDataList[rowContext.rowIndex];
			if (userInspectTier < EmbeddedResourceLoader.bxn(125775))
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793), new string[EmbeddedResourceLoader.bxn(125779)], (Boo.Lang.ICallable)null);
				return;
			}
			DFOverlay.GetInstance().ShowLoading();
			Coroutine coroutine = DFNetwork.GetInstance().RequestTargetCoroutine(userInspectTier, DFNetwork.EXCEPTION_CB, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(panel.OnPlayerInspectLoaded));
		}
	}
	/// <summary>
	/// Guild-war counterpart of RowClickHandler; it applies the same threshold check, but its
	/// requests are answered in OnGuildWarInspectLoaded.
	/// </summary>
	[Serializable]
	internal sealed class SlotClickHandler
	{
		internal DFLeaderboardPanel panel;
		internal LeaderboardSlotContext slotContext;
		public SlotClickHandler(DFLeaderboardPanel panel, LeaderboardSlotContext slotContext)
		{
			this.panel = panel;
			this.slotContext = slotContext;
		}
		
		
		public void OnClick()
		{
			int userInspectTier = panel._rankDataList[slotContext.slotIndex];
			if (userInspectTier < EmbeddedResourceLoader.bxn(125783))
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793), new string[EmbeddedResourceLoader.bxn(125787)], (Boo.Lang.ICallable)null);
				return;
			}
			DFOverlay.GetInstance().ShowLoading();
			Coroutine coroutine = DFNetwork.GetInstance().RequestTargetCoroutine(userInspectTier, DFNetwork.EXCEPTION_CB, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(panel.OnGuildWarInspectLoaded));
		}
	}
}
