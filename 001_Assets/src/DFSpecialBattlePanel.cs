/*
 * Shows a lobby panel that lists special modes as a vertical column of buttons and hands off to
 * child panels for the dungeon, tower, raid and guild hunt. OnInitialize finds the children by
 * path and wires each button to a click handler, and SetLobbyMaster passes the lobby master down
 * to the children. RefreshView hides everything, then _ConfigModes reads the "badflags" list,
 * shows one button per entry and places it by slot, moving demoted entries to the bottom. Click
 * handlers usually show the loading overlay, send a request, and on success push a
 * ready/data-loaded callback pair onto the master before opening a child panel. The data-loaded
 * half hides this panel; the ready half restores the scroll area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

[Serializable]
public partial class DFSpecialBattlePanel : JObject
{
	/// <summary>
	/// Set by SetLobbyMaster; every handler that calls PushCallback or the master's own methods
	/// needs it set first.
	/// </summary>
	DFLobbyMaster	_master;
	JObject			_list;
	JObject			_scroll;
	JObject			_workshop;
	JUIScrollableArea	_spotInfo;
	DFSpecialDungeonPanel	_dungeon;
	DFTower			_tower;
	DFRaidPanel		_raid;
	DFGuildHuntPanel	_guild_hunt;
	DFButton2		_main_button;
	DFButton2		_scudery_button;
	DFButton2		_invasion_button;
	DFButton2		_suicide_bomb_button;
	DFButton2		_raid_button;
	DFButton2		_guild_button;
	DFButton2		_ncstudy_button;
	/// <summary>
	/// Cleared by every show and hide method here; IsOpen reports it.
	/// </summary>
	bool			_show_back;

	/// <summary>
	/// Paths resolve relative to this object or to _scroll, so _scroll must be found before its
	/// buttons; a cast throws InvalidCastException if a found object has another type.
	/// </summary>
	public override void	OnInitialize()
	{
		_list = (JObject)FindByPath("List");
		_scroll = (JObject)FindByPath("Scroll");
		_workshop = (JObject)FindByPath("Workshop");
		_spotInfo = (JUIScrollableArea)_scroll.FindByPath("SpotInfoScroll");
		_main_button = (DFButton2)_scroll.FindByPath("SpecialDungeonButton");
		_main_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(_HandleClickMainButton));
		_scudery_button = (DFButton2)_scroll.FindByPath("ScuderyButton");
		_scudery_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(OnDungeonButtonClicked));
		_invasion_button = (DFButton2)_scroll.FindByPath("InvasionButton");
		_invasion_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(OnEventButtonClicked));
		_suicide_bomb_button = (DFButton2)_scroll.FindByPath("SuicideBombButton");
		_suicide_bomb_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(_HandleClickSuicideBombButton));
		_raid_button = (DFButton2)_scroll.FindByPath("RaidButton");
		_raid_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(_HandleClickRaidButton));
		_guild_button = (DFButton2)_scroll.FindByPath("GuildButton");
		_guild_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(_HandleClickGuildButton));
		_ncstudy_button = (DFButton2)_scroll.FindByPath("NCStudyButton");
		_ncstudy_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(_HandleClickNCStudyButton));
		_dungeon = (DFSpecialDungeonPanel)FindChild("DFSpecialDungeonPanel");
		_tower = (DFTower)FindChild("DFTemporalTower");
		_raid = (DFRaidPanel)FindChild("DFRaidPanel");
		_guild_hunt = (DFGuildHuntPanel)FindChild("DFGuildHuntPanel");

		// Covers the case where SetLobbyMaster ran before initialization: the children did not
		// exist yet, so the stored master is forwarded again now.
		if (_master != null)
			SetLobbyMaster(_master);
	}

	/// <summary>
	/// Always stores the master, but forwards it to the four children only once _dungeon exists,
	/// which is used as the sign that OnInitialize has found them.
	/// </summary>
	public virtual void	SetLobbyMaster(DFLobbyMaster master)
	{
		_master = master;
		if (_dungeon != null)
		{
			_dungeon.SetLobbyMaster(master);
			_tower.SetLobby(master);
			_raid.SetLobbyMaster(master);
			_guild_hunt.SetLobbyMaster(master);
		}
	}

	/// <summary>
	/// Resets every child panel to hidden with no effects before the buttons are rebuilt, so a mode
	/// panel left open earlier does not stay on screen.
	/// </summary>
	public virtual void	RefreshView()
	{
		_list.SetVisible(false);
		_scroll.ClearEffects();
		_scroll.SetVisible(false);
		_scroll.SetPosition(ColorPalette.DefaultTint);
		_dungeon.SetVisible(false);
		_dungeon.ClearEffects();
		_tower.SetVisible(false);
		_tower.ClearEffects();
		_raid.SetVisible(false);
		_raid.ClearEffects();
		_guild_hunt.SetVisible(false);
		_guild_hunt.ClearEffects();
		JUIScrollableArea spot = (JUIScrollableArea)_scroll.FindByPath("SpotInfoScroll");
		_ConfigModes();
		// Swiping is allowed only when no tutorial title is active, so an active tutorial step
		// cannot be scrolled out of view.
		if (DFUITutorial.GetInstance().GetTitle() == null)
		{
			spot.EnableSwipe();
		}
		else
		{
			spot.DisableSwipe();
		}
		this.SetVisible(true);
	}

	/// <summary>
	/// Lays out one button per badflags entry, each at slot i + global_offset. Every demoted entry
	/// lowers the offset by one, so later entries move up a slot, and the second loop places the
	/// demoted entries in the last slots. Example with entries A, B (busy), C: A goes to slot 0; B
	/// is placed at 1, then the offset becomes -1; C goes to 2 - 1 = 1. B is then moved to 0 - 1 +
	/// 3 = 2, giving the order A, C, B.
	/// </summary>
	void	_ConfigModes()
	{
		Dictionary<string, object>	data = DataManager.fej().__ne6fd3b06d787225ef75293ac();
		// The data must hold "badflags" as a Dictionary array; otherwise the indexer throws, or
		// `as` yields null and reading Length throws.
		Dictionary<string, object>[]	badflags = data["badflags"] as Dictionary<string, object>[];
		bool	skip_sort = false;
		// Under these two tutorial titles the array is sorted in place into the fixed rank order,
		// and skip_sort turns off the three flag-based demotions below; busy entries are still
		// demoted.
		if (DFUITutorial.GetInstance().GetTitle() == "make_guild" || DFUITutorial.GetInstance().GetTitle() == "spec_tow")
		{
			Array.Sort<Dictionary<string, object>>(badflags, CompareButtonOrder);
			skip_sort = true;
		}

		// All seven buttons start hidden, so any mode missing from badflags stays hidden; only
		// listed entries are shown again at the SetVisible(true) call.
		_main_button.SetVisible(false);
		_scudery_button.SetVisible(false);
		_invasion_button.SetVisible(false);
		_suicide_bomb_button.SetVisible(false);
		_raid_button.SetVisible(false);
		_guild_button.SetVisible(false);
		_ncstudy_button.SetVisible(false);

		// Each of these three flags decides a demotion below, and in each test the entry is
		// demoted when its flag is false.
		bool	blocked_by_pvp = (PlayerProgress.mbt().__n12200e3db252eac7e87be072() == 4);
		SessionRecord	invasion_data = _raid.GetRaidData();
		// A null raid record counts as blocked, so in that case spec_tow keeps its slot.
		bool	blocked_by_invasion = (invasion_data == null || (invasion_data.__nef6cbd2161eaea7943ce8693() && PlayerProgress.mbt().__n080b7f877def42fe90731289() == 1));
		bool	activated_invasion = (PlayerProgress.mbt().__n323b730f87b4e7cc0948351a() != null);
		int	global_offset = 0;
		string	service_button_name = "ServiceButton";
		// A single sprite collection is fetched once and reused for every button's frame sprite.
		tk2dSpriteCollectionData	anchor = SpriteCache.pub().__nef6cbd2161eaea7943ce8693("Interface/ServiceButton");
		List<string>	unavail = new List<string>();
		int	i;
		for (i = 0 ; i < badflags.Length ; ++i)
		{
			Dictionary<string, object>	hash = badflags[i];
			DFButton2	button = null;
			JSprite	obj = null;
			int	global_index = i + global_offset;
			// The "eta" value picks the button and its frame sprite; every entry must carry one of
			// the seven handled values, because button is used without a check after this chain.
			if (Equals(hash["eta"], "spec_dun"))
			{
				obj = (JSprite)_scudery_button.FindChild(service_button_name);
				bool	unused = obj.SetSprite4(anchor, "DungeonFrame");
				button = _scudery_button;
			}
			else if (Equals(hash["eta"], "spec_study"))
			{
				obj = (JSprite)_invasion_button.FindChild(service_button_name);
				obj.SetSprite4(anchor, "StudyFrame");
				button = _invasion_button;
			}
			else if (Equals(hash["eta"], "spec_auto"))
			{
				obj = (JSprite)_main_button.FindChild(service_button_name);
				bool	unused = obj.SetSprite4(anchor, "SuicideBombFrame");
				button = _main_button;

				// spec_auto is demoted unless the tutorial order is in force or blocked_by_pvp is
				// true.
				if (false == skip_sort && false == blocked_by_pvp)
				{
					--global_offset;
					unavail.Add((string)hash["eta"]);
				}
			}
			else if (Equals(hash["eta"], "spec_tow"))
			{
				obj = (JSprite)_suicide_bomb_button.FindChild(service_button_name);
				obj.SetSprite4(anchor, "InvasionFrame");
				button = _suicide_bomb_button;
				// spec_tow is demoted unless the tutorial order is in force or blocked_by_invasion
				// is true.
				if (false == skip_sort && false == blocked_by_invasion)
				{
					--global_offset;
					unavail.Add((string)hash["eta"]);
				}
			}
			else if (Equals(hash["eta"], "spec_gold"))
			{
				obj = (JSprite)_raid_button.FindChild(service_button_name);
				bool	unused = obj.SetSprite4(anchor, "TemporalTowerFrame");
				button = _raid_button;
				// spec_gold and spec_raid share the activated_invasion test, so both move
				// together.
				if (false == skip_sort && false == activated_invasion)
				{
					--global_offset;
					unavail.Add((string)hash["eta"]);
				}
			}
			else if (Equals(hash["eta"], "spec_raid"))
			{
				obj = (JSprite)_guild_button.FindChild(service_button_name);
				bool	unused = obj.SetSprite4(anchor, "RaidFrame");
				button = _guild_button;
				if (false == skip_sort && false == activated_invasion)
				{
					--global_offset;
					unavail.Add((string)hash["eta"]);
				}
			}
			else if (Equals(hash["eta"], "spec_guild"))
			{
				obj = (JSprite)_ncstudy_button.FindChild(service_button_name);
				bool	unused = obj.SetSprite4(anchor, "GuildHuntFrame");
				button = _ncstudy_button;
			}
			// Busy entries are demoted as well; the Contains check keeps an entry already demoted
			// above from being added twice and lowering the offset twice.
			if (hash.ContainsKey("busy") && Equals(hash["busy"], true) && false == unavail.Contains((string)hash["eta"]))
			{
				--global_offset;
				unavail.Add((string)hash["eta"]);
			}
			button.SetVisible(true);
			// Only the last component changes, 30 units per slot. A demoted entry is placed here
			// first and then moved again by the second loop.
			button.SetPosition(new Vector4(90, 7, 4, 30 * global_index));
			if (obj != null)
			{
				JDynamicText	title = (JDynamicText)obj.FindChild("title");
				JDynamicText	desc = (JDynamicText)obj.FindChild("desc");
				JDynamicText	time = (JDynamicText)obj.FindChild("TimeText");

				// Each text is shown only when its key exists, and the value is used as a string
				// code; a value that is not a string throws on the cast.
				if (hash.ContainsKey("title"))
				{
					title.SetVisible(true);
					title.SetStringCode((string)hash["title"]);
				}
				else
					title.SetVisible(false);

				if (hash.ContainsKey("desc"))
				{
					desc.SetVisible(true);
					desc.SetStringCode((string)hash["desc"]);
				}
				else
					desc.SetVisible(false);
				
				if (hash.ContainsKey("time"))
				{
					time.SetVisible(true);
					time.SetStringCode((string)hash["time"]);
				}
				else
					time.SetVisible(false);
			}
		}
		// With k demoted entries the final offset is -k, so these indices run from Length - k to
		// Length - 1, in the order the entries were demoted.
		for (i = 0 ; i < unavail.Count ; ++i)
		{
			DFButton2	button = null;
			int	global_index = i + global_offset + badflags.Length;
			if (unavail[i] == "spec_dun")
				button = _scudery_button;
			else if (unavail[i] == "spec_study")
				button = _invasion_button;
			else if (unavail[i] == "spec_auto")
				button = _main_button;
			else if (unavail[i] == "spec_tow")
				button = _suicide_bomb_button;
			else if (unavail[i] == "spec_gold")
				button = _raid_button;
			else if (unavail[i] == "spec_raid")
				button = _guild_button;
			else if (unavail[i] == "spec_guild")
				button = _ncstudy_button;
			button.SetPosition(new Vector4(90, 7, 4, 30 * global_index));
		}
	}

	/// <summary>
	/// Ranks entries by a fixed table from 1 to 7; an eta outside the table gets 0 and sorts first.
	/// Example: spec_tow (3) against spec_study (4) returns -1. Array.Sort is not stable, so
	/// entries with equal rank can swap places.
	/// </summary>
	int	CompareButtonOrder(Dictionary<string, object> lhs, Dictionary<string, object> rhs)
	{
		int	lvalue = 0, rvalue = 0;
		if (Equals(lhs["eta"], "spec_dun"))
			lvalue = 1;
		else if (Equals(lhs["eta"], "spec_auto"))
			lvalue = 2;
		else if (Equals(lhs["eta"], "spec_tow"))
			lvalue = 3;
		else if (Equals(lhs["eta"], "spec_study"))
			lvalue = 4;
		else if (Equals(lhs["eta"], "spec_raid"))
			lvalue = 5;
		else if (Equals(lhs["eta"], "spec_gold"))
			lvalue = 6;
		else if (Equals(lhs["eta"], "spec_guild"))
			lvalue = 7;

		if (Equals(rhs["eta"], "spec_dun"))
			rvalue = 1;
		else if (Equals(rhs["eta"], "spec_auto"))
			rvalue = 2;
		else if (Equals(rhs["eta"], "spec_tow"))
			rvalue = 3;
		else if (Equals(rhs["eta"], "spec_study"))
			rvalue = 4;
		else if (Equals(rhs["eta"], "spec_raid"))
			rvalue = 5;
		else if (Equals(rhs["eta"], "spec_gold"))
			rvalue = 6;
		else if (Equals(rhs["eta"], "spec_guild"))
			rvalue = 7;
		if (lvalue < rvalue)
			return (-1);
		else if (lvalue > rvalue)
			return (1);
		else
			return (0);
	}

	/// <summary>
	/// Resets the scroll position to the top. "back" only adds the "s_b" effect and keeps the
	/// current position; any other value moves the scroll area and clears its effects. The area is
	/// shown in both cases.
	/// </summary>
	public virtual void	ShowPage(string hash)
	{
		_spotInfo.SetScrollValue(0);

		if (hash == "back")
			_scroll.AddEffect(new ColorPalette("s_b"));
		else
		{
			_scroll.SetPosition(new Vector4(243, -27, 824, 100));
			_scroll.ClearEffects();
		}
		_scroll.SetVisible(true);
		_show_back = false;
	}

	public virtual void	ShowMode(string hash)
	{
		ShowMode(hash, false);
	}

	/// <summary>
	/// The ready/data-loaded pair is pushed only when start_dungeon is true; otherwise the tower
	/// opens with no callback pair registered.
	/// </summary>
	public virtual void	ShowMode(string hash, bool start_dungeon)
	{
		_scroll.SetVisible(false);
		if (start_dungeon)
			_master.PushCallback(new CompilerGenerated.VoidCallback(OnTowerReady),
					       new CompilerGenerated.AssetsLoadedCallable(OnDataLoaded));
		_scroll.ClearEffects();
		_scroll.SetVisible(false);
		_tower.OpenTower(null, hash);
		_show_back = false;
	}

	/// <summary>
	/// OnRaidReady hands "SpotTitle" to the raid panel, and OnTowerDataLoaded hides this panel.
	/// </summary>
	public virtual void	ShowRaid(SessionRecord info)
	{
		_scroll.SetVisible(false);
		_master.PushCallback(new CompilerGenerated.VoidCallback(OnRaidReady),
				       new CompilerGenerated.AssetsLoadedCallable(OnTowerDataLoaded));
		_scroll.ClearEffects();
		_scroll.SetVisible(false);
		_raid.Open(null, info);
		_show_back = false;
	}

	public virtual bool	IsDungeonOpen()
	{
		return _dungeon.IsOpened();
	}

	/// <summary>
	/// The dungeon callbacks are pushed before ApplySelection runs with a null argument.
	/// </summary>
	public virtual void	ShowDungeon()
	{
		_master.PushCallback(new CompilerGenerated.VoidCallback(OnDungeonReady),
				       new CompilerGenerated.AssetsLoadedCallable(OnDungeonDataLoaded));
		_scroll.ClearEffects();
		_scroll.SetVisible(false);
		_dungeon.ApplySelection(null);
	}

	public virtual void	ShowGuildHunt()
	{
		_master.PushCallback(new CompilerGenerated.VoidCallback(OnGuildHuntReady),
				       new CompilerGenerated.AssetsLoadedCallable(OnGuildHuntDataLoaded));
		_scroll.ClearEffects();
		_scroll.SetVisible(false);
		_guild_hunt.Show("back", null);
	}

	/// <summary>
	/// The loading overlay shown here is hidden by OnRaidResponse on every outcome, including
	/// errors.
	/// </summary>
	void	_HandleClickMainButton()
	{
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestTargetStatusCoroutine(DFNetwork.EXCEPTION_CB,
							   new CompilerGenerated.ErrorCallback(OnRaidResponse));
	}

	/// <summary>
	/// The callback string is carried through to OpenTower as its second argument. When the
	/// progress check is true, a request runs first and the tower opens in its response handler
	/// whatever the outcome; otherwise the tower opens at once.
	/// </summary>
	void	_RequestSpecialDungeonCB(string callback)
	{
		if (PlayerProgress.mbt().__n7cb7c4547cf2653590d7a9ac())
		{
			DFOverlay.GetInstance().ShowLoading();
			DFNetwork.GetInstance().RequestByIndexCoroutine(DFNetwork.EXCEPTION_CB,
							      new CompilerGenerated.ErrorCallback((connection, error_code, param_hash) =>
								      _RequestUpdateSeedCB(connection, error_code, param_hash, callback)));
		}
		else
			_ShowSpecialDungeon(callback);
	}

	void	_RequestUpdateSeedCB(object connection,
				     int error_code,
				     Dictionary<string, object> param_hash,
				     string callback)
	{
		DFOverlay.GetInstance().HideLoading();
		// Success means a null connection object and code 200; only then is the response applied
		// to progress. On failure the data is not applied, but the tower still opens.
		if (connection == null && error_code == 200)
		{
			PlayerProgress.mbt().__n1f18d650d205d71d934c3646(param_hash);
			PlayerProgress.mbt().__n68aa2e2ee5dff96e3355e6c7(param_hash, true);
		}
		_ShowSpecialDungeon(callback);
	}

	/// <summary>
	/// Opens the tower with "back". Its ready half, OnTowerResponseDone, also rebuilds the button
	/// list, so the layout reflects any progress applied before.
	/// </summary>
	void	_ShowSpecialDungeon(string error_callback)
	{
		_master.PushCallback(new CompilerGenerated.VoidCallback(OnTowerResponseDone),
				       new CompilerGenerated.AssetsLoadedCallable(OnColiseumDataLoaded));
		_scroll.ClearEffects();
		_scroll.AddEffectWithRepeat(new ColorPalette("s_r"), 0, false);
		_tower.OpenTower("back", error_callback);
	}

	/// <summary>
	/// Has three outcomes: a failed "spec_tow" check shows a resource message; the "spec_tow"
	/// tutorial plays its sequence before the request; otherwise the request goes out at once. Both
	/// request paths end in OnDungeonResponse.
	/// </summary>
	void	_HandleClickSuicideBombButton()
	{
		if (false == PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6("spec_tow"))
			DFOverlay.GetInstance().ShowResourceMessage("spec_tow");
		else if (DFUITutorial.GetInstance().GetTitle() == "spec_tow")
			StartCoroutine(_ProgressScuderyTutorial());
		else
		{
			DFOverlay.GetInstance().ShowLoading();
			DFNetwork.GetInstance().__n465a2bc90d4b81f7bbea3071(DFNetwork.EXCEPTION_CB,
								   new CompilerGenerated.ErrorCallback(OnDungeonResponse));
		}
	}

	/// <summary>
	/// Swiping is disabled for the whole sequence and not re-enabled here; RefreshView re-enables
	/// it once no tutorial title is active. The yield waits for the nested sequence, so the request
	/// is sent only after it ends.
	/// </summary>
	System.Collections.IEnumerator	_ProgressScuderyTutorial()
	{
		_spotInfo.DisableSwipe();
		yield return StartCoroutine(DFUITutorial.GetInstance().PlayLayoutSequence(new string[] { "spec_tow" }, null, new Vector2(0f, 0f), true));
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().__n465a2bc90d4b81f7bbea3071(DFNetwork.EXCEPTION_CB,
							   new CompilerGenerated.ErrorCallback(OnDungeonResponse));
	}

	/// <summary>
	/// Gated by the "spec_gold" check; the response goes to OnGuildHuntResponse.
	/// </summary>
	void	_HandleClickRaidButton()
	{
		if (false == PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6("spec_gold"))
		{
			DFOverlay.GetInstance().ShowResourceMessage("spec_gold");
			return ;
		}
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestLocaleDefaultCoroutine(DFNetwork.EXCEPTION_CB,
						      new CompilerGenerated.ErrorCallback(OnGuildHuntResponse));
	}

	void	_HandleClickGuildButton()
	{
		_master.__n6e708a45221ae89ebdacccf4();
	}

	/// <summary>
	/// Gated by the "spec_guild" check before handing off to the master.
	/// </summary>
	void	_HandleClickNCStudyButton()
	{
		if (false == PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6("spec_guild"))
		{
			DFOverlay.GetInstance().ShowResourceMessage("spec_guild");
			return ;
		}
		else
			_master.__n69987d9dbeb0371cd9e95af4();
	}

	/// <summary>
	/// Every data-loaded callback calls this, so this panel hides once a child panel's assets are
	/// ready.
	/// </summary>
	public virtual void	Hide()
	{
		this.SetVisible(false);
		_show_back = false;
	}

	public virtual bool	IsOpen()
	{
		return _show_back == true;
	}

	/// <summary>
	/// Returns the raid panel's record, which can be null; _ConfigModes treats null as blocked.
	/// </summary>
	public virtual SessionRecord	GetCurrentSlot()
	{
		return _raid.GetRaidData();
	}

	internal void	OnDungeonButtonClicked()
	{
		_RequestSpecialDungeonCB("geo_4");
	}

	/// <summary>
	/// The message argument is the configured threshold plus one; for example, a threshold of 10
	/// shows "11". The second config check must also pass before the "ncstudy" request.
	/// </summary>
	internal void	OnEventButtonClicked()
	{
		if (PlayerProgress.mbt().__n13001c8b44cc1650b12027f4("geo_4") < GameConfig.rkb().__nc24025b9242182ff1ca35ba5())
		{
			DFOverlay.GetInstance().ShowMessage("err_msg_134", new string[] { (GameConfig.rkb().__nc24025b9242182ff1ca35ba5() + 1).ToString() }, null);
		}
		else if (false == GameConfig.rkb().__n8155675d252720b1ca30eca6())
			DFOverlay.GetInstance().ShowMessage("err_msg_130", new string[0], null);
		else
			_RequestSpecialDungeonCB("ncstudy");
	}

	/// <summary>
	/// Unlike the ...Done callbacks, the four ...Ready callbacks restore the scroll area without
	/// rebuilding the button list.
	/// </summary>
	internal void	OnTowerReady()
	{
		_tower.OnStateChanged("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
	}

	/// <summary>
	/// Ignores the loaded lists; all data-loaded callbacks here only hide the panel.
	/// </summary>
	internal void	OnDataLoaded(List<tk2dSpriteCollectionData> collection_list,
				     List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}

	internal void	OnRaidReady()
	{
		_raid.HandleAction("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
	}

	internal void	OnTowerDataLoaded(List<tk2dSpriteCollectionData> collection_list,
					  List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}

	internal void	OnDungeonReady()
	{
		_dungeon.OnButtonPressed("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
	}

	internal void	OnDungeonDataLoaded(List<tk2dSpriteCollectionData> collection_list,
					    List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}

	internal void	OnGuildHuntReady()
	{
		_guild_hunt.ShowPanelState("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
	}

	internal void	OnGuildHuntDataLoaded(List<tk2dSpriteCollectionData> collection_list,
					      List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}

	/// <summary>
	/// A non-null connection object or any code other than 200 counts as failure; the resolved
	/// message is shown and no panel opens.
	/// </summary>
	internal void	OnRaidResponse(object connection,
				       int error_code,
				       Dictionary<string, object> param_hash)
	{
		DFOverlay.GetInstance().HideLoading();
		if (connection != null || error_code != 200)
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(connection,
												 param_hash), new string[0], null);
			return ;
		}
		_master.PushCallback(new CompilerGenerated.VoidCallback(OnDungeonCleared),
				       new CompilerGenerated.AssetsLoadedCallable(OnRaidDataLoaded));
		// On success param_hash must contain "grade" and "time", or the indexer throws
		// KeyNotFoundException.
		int	grade = DefaultOptions.cle(param_hash["grade"]);
		float	time = DefaultOptions.stj(param_hash["time"]);
		List<TutorialStep>	item_list = PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(param_hash);
		// The lobby is refreshed before the dungeon opens with the grade and time from the
		// response.
		_master.RefreshLobby();
		_dungeon.Open(grade, time);
		_scroll.ClearEffects();
		_scroll.AddEffectWithRepeat(new ColorPalette("s_r"), 0, false);
		_dungeon.ApplySelection("back");
	}

	/// <summary>
	/// Also rebuilds the buttons, because the busy and demotion state may have changed since the
	/// list was built.
	/// </summary>
	internal void	OnDungeonCleared()
	{
		_dungeon.OnButtonPressed("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
		_ConfigModes();
	}

	internal void	OnRaidDataLoaded(List<tk2dSpriteCollectionData> collection_list,
					 List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}

	internal void	OnTowerResponseDone()
	{
		_tower.OnStateChanged("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
		_ConfigModes();
	}

	internal void	OnColiseumDataLoaded(List<tk2dSpriteCollectionData> collection_list,
					     List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}

	/// <summary>
	/// Builds a SessionRecord from the response and opens the raid panel with it. "w_id", "dun_id"
	/// and "floors" are required; "time" and "results" are optional.
	/// </summary>
	internal void	OnDungeonResponse(object connection,
					  int error_code,
					  Dictionary<string, object> param_hash)
	{
		DFOverlay.GetInstance().HideLoading();
		if (connection != null || error_code != 200)
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(connection,
												 param_hash), new string[0], null);
			return ;
		}
		int	world_id = DefaultOptions.cle(param_hash["w_id"]);
		int	dun_id = DefaultOptions.cle(param_hash["dun_id"]);
		StageGroup	world_desc = DataManager.fej().__n471c3cec4a5849072570e14a(dun_id);
		// Time defaults to 0 when absent, and the int cast truncates it, so 12.9 becomes 12.
		float	time = 0;
		if (param_hash.ContainsKey("time"))
			time = DefaultOptions.stj(param_hash["time"]);
		Dictionary<string, object>[]	floor_pool = param_hash["floors"] as Dictionary<string, object>[];
		SessionRecord	log = new SessionRecord(world_desc, world_id, floor_pool, (int)time);
		if (param_hash.ContainsKey("results"))
			log.ApplyResults(param_hash["results"] as Dictionary<string, object>[]);
		List<TutorialStep>	item_list = PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(param_hash);
		_master.PushCallback(new CompilerGenerated.VoidCallback(OnRaidResponseDone),
				       new CompilerGenerated.AssetsLoadedCallable(OnRaidResponseDataLoaded));
		_scroll.ClearEffects();
		_scroll.AddEffectWithRepeat(new ColorPalette("s_r"), 0, false);
		_raid.Open("back", log);
	}

	internal void	OnRaidResponseDone()
	{
		_raid.HandleAction("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
		_ConfigModes();
	}

	internal void	OnRaidResponseDataLoaded(List<tk2dSpriteCollectionData> collection_list,
						 List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}

	/// <summary>
	/// Same failure rule as the other responses, except that err_msg_163 is swapped for err_msg_168
	/// before it is shown.
	/// </summary>
	internal void	OnGuildHuntResponse(object connection,
					    int error_code,
					    Dictionary<string, object> param_hash)
	{
		DFOverlay.GetInstance().HideLoading();
		if (connection != null || error_code != 200)
		{
			string	error_msg = DFNetwork.GetInstance().ResolveMessage(connection,
									     param_hash);
			if (error_msg == "err_msg_163")
				error_msg = "err_msg_168";
			DFOverlay.GetInstance().ShowMessage(error_msg, new string[0], null);
			return ;
		}

		_master.PushCallback(new CompilerGenerated.VoidCallback(OnGuildHuntResponseDone),
				       new CompilerGenerated.AssetsLoadedCallable(OnGuildHuntResponseDataLoaded));
		_scroll.ClearEffects();
		_scroll.AddEffectWithRepeat(new ColorPalette("s_r"), 0, false);
		// The whole successful response is passed to the guild hunt panel together with "back".
		_guild_hunt.Show("back", param_hash);
	}

	/// <summary>
	/// Restores the scroll area and rebuilds the buttons after the guild hunt panel reports it is
	/// ready.
	/// </summary>
	internal void	OnGuildHuntResponseDone()
	{
		_guild_hunt.ShowPanelState("SpotTitle");
		_scroll.ClearEffects();
		_scroll.SetPosition(ColorPalette.HighlightTint);
		_scroll.AddEffect(new ColorPalette("s_r"));
		_scroll.SetVisible(true);
		_ConfigModes();
	}

	internal void	OnGuildHuntResponseDataLoaded(List<tk2dSpriteCollectionData> collection_list,
						      List<tk2dSpriteAnimation> animation_list)
	{
		Hide();
	}
}
