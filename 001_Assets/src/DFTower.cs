/*
 * Drives a lobby panel that lists the floors of one tower and lets the player pick a floor and
 * start a battle on it. OpenTower loads the floor list and the highest floor the player has
 * reached for a dungeon code. It picks the next floor and lays out a scrolling carousel that has
 * one padding slot at each end. It then fills the side panel through the parameterless
 * sort_backgrounds. The index-and-button overload draws one carousel entry and wires its click to
 * make that floor current. The challenge button leads through the party panel to challenge_start,
 * which sends the battle request. OnInitialize and SetLobby must run before OpenTower, because all
 * of these methods share the fields floor, reached_floor, floors, currency and the group lists.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DFTower : JObject
{
	// Tower Panel
	private DFLobbyMaster app = null;		// Master App
	private DFObjectPool carousel = null;		// Floor Carousel
	private JObject floor_template = null;		// Carousel Template
	private JSprite[] floor_backgrounds = null;	// Background
	private JDynamicText floor_text = null;		// Multi-Language Label
	private JTimer timer2 = null;			// Reset Timer
	private DFRewardItem[] floor_rewards = null;	// Rewards
	private DFButton2 challenge_btn = null;		// Challenge Button
	private JDynamicText challenge_text = null;	// Challenge Button Label
	private JObject floor_side = null;		// Floor Label
	private JDynamicText floor_side_text = null;	// Floor Label
	private JSprite[] group_markers = null;		// Group Sprites
	private JSprite[] group_shisos = null;		// Shiso Group Sprites
	private JObject notifier_template = null;	// Notifier Template
	private JDynamicText notifier_text = null;	// Notifier Text

	/// <summary>
	/// These are parallel lists: entry i of each describes the same group. OpenTower rebuilds them,
	/// holding at most group_markers.Length (3) groups. They stay null until some group qualifies.
	/// </summary>
	private List<string> group_keys = null;
	private List<int> group_floors = null;
	private List<string> group_names = null;

	// Floor Data
	private int floor = 0;			// Current Tower Floor Number
	/// <summary>
	/// This value is compared directly with zero-based indices into floors, so floors up to and
	/// including it count as cleared.
	/// </summary>
	private int reached_floor = 0;		// Max Tower Floor Reached
	private Core.ChapterData[] floors = null;		// Tower Floor Data
	private string currency = null;		// Current Dungeon Type

	// Accont Bar
	private DFAccountBar bar2 = null;	// Account Bar

	/// <summary>
	/// OpenTower copies one of the two values below into this field. After a successful request,
	/// challenge_start overwrites the matching value with the floor that was started.
	/// </summary>
	private int item_index = 0;		// Item Carousel Index
	private int item_index_clan = 3;	// Item Carousel Index: Clan Tower
	private int item_index_tower = 4;	// Item Carousel Index: Tower

	/// <summary>
	/// Each of these two constants adds one padding slot to the carousel. OpenTower adds both to
	/// the item count, and the per-button overload subtracts MIN_TOWER_FLOOR before it indexes
	/// floors.
	/// </summary>
	[System.NonSerialized]
	private static int MIN_TOWER_FLOOR = 1;
	[System.NonSerialized]
	private static int MIN_CLAN_FLOOR = 1;
	
    /// <summary>
    /// Looks up every child object once. Later methods use these fields without null checks, so
    /// this must run before them.
    /// </summary>
    public override void OnInitialize()
    {
			carousel = (DFObjectPool)FindByPath("Floor Carousel");
			floor_backgrounds = new JSprite[3];
			floor_rewards = new DFRewardItem[6];
			timer2 = (JTimer)FindByPath("Carousel Timer");
			floor_text = (JDynamicText)FindByPath("Floor Text");
			// Background objects are numbered from 1 ("Floor Background 1" to 3), while reward
			// objects are numbered from 0 ("Floor Reward 0" to 5).
			for (var n0 = 0; n0 < floor_backgrounds.Length; n0++)
				floor_backgrounds[n0] = (JSprite)FindByPath("Floor Background " + (n0 + 1));
			for (var n1 = 0; n1 < floor_rewards.Length; n1++)
				floor_rewards[n1] = (DFRewardItem)FindByPath("Floor Reward " + n1);
			
			floor_template = FindChild("Floor Template (For Reference)");

			challenge_btn = (DFButton2)FindByPath("Challenge Button");
      // Registers challenge_btn_click and challenge_btn_close on the challenge button.
      challenge_btn.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(challenge_btn_click));
      challenge_btn.__nddab094fcd1ca5f66239f6c3(new CompilerGenerated.VoidCallback(challenge_btn_close));
			challenge_text = (JDynamicText)FindByPath("Challenge Text");
			
			floor_side = FindByPath("Floor Label");
			floor_side_text = (JDynamicText)floor_side.FindChild("Label");
			
			bar2 = (DFAccountBar)FindByPath("Account Bar");
			
			group_markers = new JSprite[3];
			group_shisos = new JSprite[3];
			// The increment clause runs after the body. Each marker is therefore found on the
			// carousel first, and only then is its "Shiso" child read from it.
			for (var n2 = 0; n2 < group_markers.Length; group_shisos[n2] = (JSprite)group_markers[n2].FindChild("Shiso"), n2++)
				group_markers[n2] = (JSprite)carousel.FindByPath("Group " + (n2 + 1));

			notifier_template = carousel.FindByPath("Notifications (For Reference)");
			notifier_text = (JDynamicText)notifier_template.FindChild("Label");
	}

	public virtual void SetLobby(DFLobbyMaster app_)
	{
		app = app_;
	}

	/// <summary>
	/// type_ only chooses the entry position and animation. currency_ chooses the data set and the
	/// layout: "T" shows the account bar with the labels shifted right, and any other code hides
	/// the bar and mirrors the labels to the left.
	/// </summary>
	public virtual void OpenTower(string type_, string currency_)
	{
			this.ClearEffects();
			this.SetVisible(true);

			notifier_template.ClearEffects();
			notifier_template.SetVisible(false);
				
				// floors and reached_floor must be set before sort_backgrounds runs, because it
				// indexes floors[floor].
				Core.ChapterData[] floors_ = Core.DataManager.fej().__n92de4f26e58b78f2326b1093(currency_);
				floors = floors_;

				currency = currency_;
				
				reached_floor = Core.PlayerProgress.mbt().__n13001c8b44cc1650b12027f4(currency_);
			
		if (currency_ == "T")
		{
			floor_side_text.SetStringCode("TowerText_Key");
			floor_side.SetOffset(new Vector2(0.125f, 0.135f));
			floor_template.SetOffset(new Vector2(0.02f, 0.05f));

			bar2.SetVisible(true);

				bar2.SetLobbyMaster(app);
				bar2.__n168ecebe5a48f35a3e7490a6();
				
				item_index = item_index_tower;
					
		}
		else
		{
			floor_side_text.SetStringCode("ClanTower_Key");
			floor_side.SetOffset(new Vector2(-0.125f, 0.135f));
			floor_template.SetOffset(new Vector2(-0.02f, 0.05f));
			
			bar2.SetVisible(false);
				
				item_index = item_index_clan;
		}

		int n0;
			
			//* Next Floor
			floor = reached_floor + 1;
			if (floor >= floors.Length)
				floor = floors.Length - 1;

			carousel.margin_ = new Vector2(0, 2f);

			//* Shisos
			for (var n1 = 0; n1 < group_markers.Length; n1++)
				group_markers[n1].SetVisible(false);

			var _group_floor = new List<Core.StepSchedule>();
			var _group_ids = Core.PlayerProgress.mbt().__nbeead77994cf573341ec17b5();
			
			//* Clan Species Shisos
			if (_group_ids != null && _group_ids.Count > 0)
			for (n0 = 0; n0 < _group_ids.Count; n0++)
				if (_group_ids[n0].__n7cb7c4547cf2653590d7a9ac(currency) >= 1)
				if (_group_ids[n0].__ndbc1b4c900ffe48d575b5da5())
					_group_floor.Add(_group_ids[n0]);
					
			if (_group_floor.Count > 0)
			{
				_group_floor.Sort(sort_shisos);
				group_keys = new List<string>();
				group_floors = new List<int>();
				group_names = new List<string>();

				// Takes at most three groups, one for each marker sprite. Any farther groups are
				// dropped.
				for (n0 = 0; n0 < Mathf.Min(_group_floor.Count, group_markers.Length); n0++)
				{
					group_floors.Add(_group_floor[n0].__n7cb7c4547cf2653590d7a9ac(currency));
					group_keys.Add(_group_floor[n0].__ne52d9c508c502347344d8c07());
					group_names.Add(_group_floor[n0].__n01ba4719c80b6fe911b091a7());
				}
			}
			
			// Must run after floor has been chosen, since it reads floors[floor].
			sort_backgrounds();
				
				// The item count includes both padding slots. For example, 10 floors gives 12
				// carousel items.
				carousel.__neacf92248fb326c695e12781(floors.Length + MIN_TOWER_FLOOR + MIN_CLAN_FLOOR, new CompilerGenerated.buz(sort_backgrounds));

				var c = Core.PlayerProgress.mbt().__nc9fa0f374b0817113c811bd1();
				var d = Core.PlayerProgress.mbt().__nf28d714f2fcaedaf89eea0b3();

				//* Reset Timer
				floor_text.SetText(c + "/" + d);
				
				// When c reaches d, the timer is hidden and the text moves to 182. Otherwise the
				// timer shows its end time, and both the timer and the text sit at 216.
				if (c >= d)
				{
					timer2.SetVisible(false);
					
						floor_text.SetPosition(new Vector4(0f, 0f, 0, 182f));
				}
				else
				{
					timer2.SetVisible(true);
						timer2.SetEndTime(Core.PlayerProgress.mbt().__ne422890f83df8359158dde7b());
						floor_text.SetPosition(new Vector4(0f, 0f, 0, 216F));
						timer2.SetPosition(new Vector4(0f, 0f, 0, 216F));
				}


			this.ClearEffects();
			
			//* Tower Panel
			if (type_ == "Tab1")
			{
				this.SetPosition(new Vector4(0, 0, 10, 0));
				this.AddEffect(new Core.ShakeTween(new Vector4(-0.5f, -0.5f, 0, 0), 0.2f));
				
			}
			else
			{
				this.SetPosition(new Vector4(0, 0, -15, 0));
			}
			
			//* Item Carousel set scroll position to current floor
			var _floor = sort_backgrounds(floor);	// BackgroundItem Location
			var p = _floor / (carousel.item_size_.y * (floors.Length + MIN_CLAN_FLOOR + MIN_TOWER_FLOOR) - this.__n7eddc22b5fb2e3edcb7fbd4f().y);
			// The test is written as a negation so that a NaN ratio (0/0) also becomes 1.
			if (!(p <= 1))
				p = 1;
				
			if (!(p >= 0))
				p = 0;
			
			carousel.SetScrollPosition(p);

			// Paired with the PopScreen call in OnStateChanged.
			ScreenTracker.GetInstance().PushScreen("Tower");
	}

	/// <summary>
	/// Orders groups so that those closest to reached_floor come first. Example: with reached_floor
	/// 4, groups at 2 and 7 have distances 2 and 3, so the first group returns -1. Equal distances
	/// return 0, and List.Sort may then leave those groups in any order.
	/// </summary>
	private int sort_shisos(Core.StepSchedule left_, Core.StepSchedule right_)
	{
		bool _m;
		var _g = Mathf.Abs(left_.__n7cb7c4547cf2653590d7a9ac(currency) - reached_floor);
		var _h = Mathf.Abs(right_.__n7cb7c4547cf2653590d7a9ac(currency) - reached_floor);

		if (_g > _h)
			_m = false;
		else if (_h > _g)
			_m = true;
		else
			return 0;
			
		return _m ? -1 : 1;
	}
	
	/// <summary>
	/// Returns the scroll offset that centres floor index_ in the viewport. Floors are laid out in
	/// reverse order, and MIN_CLAN_FLOOR accounts for the top padding slot. The result is truncated
	/// to an int.
	/// </summary>
	private int sort_backgrounds(int index_)
	{
		float _n = carousel.item_size_.y;
		float _o = ((_n * (floors.Length - index_ + MIN_CLAN_FLOOR)) - this.__n7eddc22b5fb2e3edcb7fbd4f().y / 2f - _n / 2f);

		return (int)_o;
	}

	/// <summary>
	/// Fills the side panel (rewards, backgrounds, challenge button) for the current floor.
	/// </summary>
	private void sort_backgrounds()
	{
		Dictionary<string, object>[] floor_data_ = floors[floor].__ndc0e9c3658a1a3ed1ec94274(0, "");

		var n0 = 0;
		
		// For a floor already reached, the reward list is replaced by a single entry holding
		// (floor+1)*130. For example, floor 2 gives 390.
		if (floor <= reached_floor)
		{
			var floor_ = new Dictionary<string, object>();
			floor_["Floor"] = (floor + 1) * 130;

			floor_data_ = new[] { floor_ };
		}

		// Rewards beyond the six slots are skipped. The next loop continues from the same n0 and
		// hides the unused slots. Null or empty data hides all six.
		if (floor_data_ != null)
		for (; n0 < floor_data_.Length; n0++)
			if (n0 >= floor_rewards.Length)
				continue;
            else
            {
                floor_rewards[n0].__nd41ab920863795a707bd1797(floor_data_[n0]);
                floor_rewards[n0].SetVisible(true);
            }

        for (; n0 < floor_rewards.Length; n0++)
            floor_rewards[n0].SetVisible(false);

        string[] floor_keys_ = floors[floor].__n68aa2e2ee5dff96e3355e6c7(0, "");

        var n1 = 0;
        // Backgrounds follow the same slot pattern with three slots. A missing level config or
        // sprite logs a warning and falls back to Darkness_Half.
        for (; n1 < floor_keys_.Length; n1++)
            if (n1 >= floor_backgrounds.Length)
                continue;
            else
            {
                floor_backgrounds[n1].SetVisible(true);

                Core.LevelConfig floor_data = Core.DataManager.fej().__ndc0e9c3658a1a3ed1ec94274(floor_keys_[n1]);

                if (floor_data == null)
                {
                    Debug.LogWarning(floor_keys_[n1] + " data not found!");
                    floor_backgrounds[n1].SetSprite5(JSkin.Darkness_Half);
                    continue;
                }

                var sprite_ = "Floor_" + floor_data.__ndbc1b4c900ffe48d575b5da5();
                if (!floor_backgrounds[n1].SetSprite5(sprite_))
                {
                    Debug.LogWarning(sprite_ + " data not found!");
                    floor_backgrounds[n1].SetSprite5(JSkin.Darkness_Half);
                }
            }

        for (; n1 < floor_backgrounds.Length; n1++)
				floor_backgrounds[n1].SetVisible(false);

			// The button is enabled up to reached_floor+1. Example: with reached_floor 4, floors 0
			// to 5 can be challenged and floor 6 onward cannot.
			if (floor <= reached_floor + 1)
				challenge_btn.SetEnabled(true);
			else
				challenge_btn.SetEnabled(false);

			// The displayed floor number is 1-based.
			challenge_text.SetStringCode("TowerFloor_Key", new[] { (floor + 1).ToString() });
	}

	/// <summary>
	/// Draws carousel slot index_. After MIN_TOWER_FLOOR is subtracted, slot 0 becomes -1 and the
	/// last slot becomes floors.Length. Both are treated as padding.
	/// </summary>
	private void sort_backgrounds(int index_, DFButton2 button_)
    {
        index_ -= MIN_TOWER_FLOOR;

        var _C = (JDynamicText)button_.FindChild("Text");
        var _D = (JSprite)button_.FindChild("Background");
        var _E = (JSprite)button_.FindChild("Main_Reward");
        var _F = (DFRewardItem)button_.FindChild("Pip");
        var _G = (JSprite)button_.FindChild("Reset");

        if (currency == "T")
            _E.SetSprite5(JSkin.Black);
        else
            _E.SetSprite5(JSkin.White);

        // Padding slots get only a plain background, hide their children and are disabled.
        if (index_ < 0 || index_ >= floors.Length)
        {
            if (currency == "T")
                _D.SetSprite5(JSkin.Darkness);
            else
                _D.SetSprite5(JSkin.Dust);

            _F.SetVisible(false);
            _G.SetVisible(false);
            _C.SetVisible(false);
            button_.SetEnabled(false);
            return;
        }

        // Flips the index so the top slot shows the highest floor. With 10 floors, slot 1 gives
        // index 0, which flips to 9, and slot 10 flips to 0.
        index_ = floors.Length - 1 - index_;
        button_.SetEnabled(true);
        _D.SetScale(new Vector3(0, 0, 0));
        _D.SetPosition(new Vector4(0, 0, 35, -45));

        _C.SetStringCode("TowerFloor_Key", new[] { (index_ + 1).ToString() });
        _C.SetVisible(true);

        // The current floor is drawn with a warmer text colour and a half background.
        if (index_ == floor)
        {
            _C.SetBaseColor(new Color(1, 0.82f, 0.675f));

            if (currency == "T")
                _D.SetSprite5(JSkin.Darkness_Half);
            else
                _D.SetSprite5(JSkin.Dust_Half);
        }
        else
        {
            _C.SetBaseColor(new Color(1, 0.9f, 0.8f));

            if (currency == "T")
                _D.SetSprite5(JSkin.Darkness);
            else
                _D.SetSprite5(JSkin.Dust);
        }

        // The pip shows only the first reward entry.
        var _H = floors[index_].__ndc0e9c3658a1a3ed1ec94274(0, "");

        if (_H != null && _H.Length > 0)
        {
            _F.__nd41ab920863795a707bd1797(_H[0]);
            _F.SetVisible(true);
        }
        else
        {
            _F.SetVisible(false);
        }

        // For cleared floors __n51b05cecae8a29507731d305 gets false, and for the next floor it
        // gets true. For later floors it gets true only when that floor is the current one.
        if (index_ <= reached_floor)
        {
            _G.SetVisible(true);

            button_.__n51b05cecae8a29507731d305(false);
        }
        else if (index_ == reached_floor + 1)
        {
            _G.SetVisible(true);

            button_.__n51b05cecae8a29507731d305(true);
        }
        else
        {
            _G.SetVisible(false);

            button_.__n51b05cecae8a29507731d305(index_ == floor);
        }

        // The click makes this flipped index the current floor, redraws the side panel and
        // carousel, and shows the names of the groups on this floor. Names are joined by newlines,
        // and the height is 20 plus 20 per line, so two names give 60.
        button_.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(() =>
        {
            floor = index_;
            sort_backgrounds();
            carousel.Refresh();
            
            if (group_floors != null)
            {
                var notifier_text_ = string.Empty;

                for (var n1 = 0; n1 < group_floors.Count; n1++)
                {
                    if (group_floors[n1] == index_)
                    {
                        if (notifier_text_.Length > 0) notifier_text_ += "\n";

                        notifier_text_ += group_names[n1];
                    }
                    if (notifier_text_.Length > 0)
                    {
                        notifier_text.SetText(notifier_text_);

                        var _I = notifier_text.__n452ba1ddef80246c48be7690();
                        var _J = _I.Split(new[] { '\n' }).Length;

                        notifier_template.SetSize(new Vector4(0,  43f,  20f, 20f + (20f * _J)));
                        notifier_template.SetAlpha(2);
                        notifier_template.SetVisible(true);
                        notifier_template.SetPosition(button_.GetPosition() + new Vector4(200f, 40f, 0, 0));
                        notifier_template.ClearEffects();
                        notifier_template.AddEffect(new Core.ScaleTween(0.5f, 0, 0.2f));
                    }
                }
            }
        }));
            
			// n2 counts the groups already placed on this button. Offsets are 75, 90 and then 120,
			// because the third gets an extra 15. Depth steps from -0.40 by -0.03 per marker.
			if (group_floors != null)
			{
				var n2 = 0;
				for (var n0 = 0; n0 < group_floors.Count; n0++)
					if (group_floors[n0] == index_)
					{
						group_markers[n0].SetVisible(true);

						var _K = 75 + (15 * n2);

						if (n2 > 1) _K += 15;

						group_markers[n0].SetPosition(button_.GetPosition() + new Vector4(0, 0, _K, 0));

						var _L = -0.40f + (-0.03f * n2);
						var _M = group_markers[n0].cachedTransform.localPosition;
						_M.z = _L;
						group_markers[n0].cachedTransform.localPosition = _M;

					// Only the first marker on a floor uses the round banner, and its icon sits at
					// a slightly different offset.
					if (n2 == 0)
					{
						group_markers[n0].SetSprite5("Guild_Round_Banner");
						group_shisos[n0].SetPosition(new Vector4(2, 6, 0, 0));
					}
					else
					{
						group_markers[n0].SetSprite5("Guild_Banner");
						group_shisos[n0].SetPosition(new Vector4(4, 6, 0, 0));
					}
					
					group_markers[n0].SetScale(new Vector3(0, 0, 0));
					group_shisos[n0].SetScale(new Vector3(0, 0, 0));

					var _N = -0.42f;
					var _O = group_shisos[n0].cachedTransform.localPosition;

					_O.z = _N;
					group_shisos[n0].cachedTransform.localPosition = _O;

					//* Icon
					var meta = Core.DataManager.fej().__nab897fbdedfa502b2d839b6a(group_keys[n0]);

					if (meta != null)
	                    group_shisos[n0].SetSprite4(Core.SpriteCache.pub().__ne1f45a611e007e297bc0ed3e(), meta.__n79c2a5503350b435a0038d95());
	                else
	                    group_shisos[n0].SetSprite4(Core.SpriteCache.pub().__ne1f45a611e007e297bc0ed3e(), "Monster_Missing");

					n2++;
				}
			}
    }

	/// <summary>
	/// Pops the screen only while the panel is visible, matching the push in OpenTower. "Close"
	/// leaves the panel visible and plays a tween, while any other state hides it at once.
	/// </summary>
	public virtual void OnStateChanged(string state_)
	{
		if (visible_)
			ScreenTracker.GetInstance().PopScreen();
			
					this.ClearEffects();

		if (state_ == "Close")
			this.AddEffect(new Core.ShakeTween(new Vector4(0, 0, -20, 0), 0.2f));
		else
			this.SetVisible(false);
	}

	/// <summary>
	/// Opens the party panel with challenge_start as its selection callback. The callback pushed to
	/// app closes that panel and moves the tower back. The second callback shows the panel once its
	/// assets are loaded.
	/// </summary>
	private void challenge_btn_click()
	{
			this.ClearEffects();
			this.AddEffect(new Core.ShakeTween(new Vector4(0, 0, 0, 0), 0.2f));

		var _P = app.GetMiniPartyPanel();
		_P.ShowSelectableEntry("Tab1", new CompilerGenerated.VoidCallback(challenge_start));

        app.PushCallback(new CompilerGenerated.VoidCallback(() =>
        {
            _P.RunPendingAction("Close");

            this.ClearEffects();
            this.AddEffect(new Core.ShakeTween(new Vector4(15, 0, 0, 0), 0.2f));
        }), new CompilerGenerated.AssetsLoadedCallable((sprites_, animations_) =>
        {
            _P.SetVisible(true);
        }));
        }

        /// <summary>
        /// The checks run in order, and the first that matches shows an overlay and stops. Only
        /// when none match is the selected party index passed on and the request sent.
        /// </summary>
        private void challenge_start()
        {
			if (Core.PlayerProgress.mbt().__nc09dd51e98f807bbf4e1608c())
				DFOverlay.GetInstance().ShowUpdateRequired();
			else if (Core.GameConfig.rkb().__n1b696403d8982756c236afbc() && Core.PlayerProgress.mbt().__n9ddee67f21f22b7d7795f6f6())
				DFOverlay.GetInstance().ShowInventoryFull();
			else if (Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n25dfd29c09617dcc9852281c(this.app.GetMiniPartyPanel().GetCurrentIndex()))
				DFOverlay.GetInstance().ShowMessage("Error_Tower_Economy", new string[1], null);
			else
			{
				Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9dcf97a184f32623d11a7312(this.app.GetMiniPartyPanel().GetCurrentIndex());

				Core.StepRecord floor_data_ = null;

				//* First Tower!
				if (currency == "T" && floor == 0 && reached_floor < 3)
					floor_data_ = Core.EmptyRecord.feq();

				var line = floors[floor].__n084fed08b978af4d7d196a74(0, "");

                Core.PlayerProgress.mbt().__ne52d9c508c502347344d8c07((Core.StepSchedule)null);
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestFlaggedCoroutine(line, 1, true, false, false, DFNetwork.EXCEPTION_YESNO_RESET,
                    new CompilerGenerated.ErrorCallback((result_, code_, data_) =>
                    {    
                        // A truthy result_ or any status other than 200 is an error: loading is
                        // hidden, the resolved message is shown, and nothing else happens.
                        if (Boo.Lang.Runtime.RuntimeServices.ToBool(result_) || code_ != 200)
                        {
                            DFOverlay.GetInstance().HideLoading();

                            var _R = DFNetwork.GetInstance().ResolveMessage(result_, data_);

                            DFOverlay.GetInstance().ShowMessage(_R, new string[1], null);

                            return;
                        }
                        
                        // The battle record is built from floors[floor] as it stands when the
                        // response arrives, together with the returned BattleKey.
                        var battle_key = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(data_["BattleKey"], typeof(string));
                        var _B = new Core.StepRecord(floors[floor], "", 0, battle_key, data_);
                        
                        // Remembers the floor just started, in the index that matches the current
                        // tower type.
                        if (currency == "T")
                            item_index_tower = floor;
                        else	
                            item_index_clan = floor;
                        
                        var _S = Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data_);

                        this.app.RefreshLobby();
                        
                        if (floor_data_ != null)
                        {
		                        Core.PlayerProgress.mbt().QueueStep(_B, battle_key);
                            this.app.StartGameAction(floor_data_, (string)null);
                        }
                        else
                            this.app.StartGameAction(_B, battle_key);
                    }));
            }
        }

        /// <summary>
        /// Registered as the challenge button's second callback in OnInitialize, and does nothing.
        /// </summary>
        private void challenge_btn_close()
        {

        }
    }
