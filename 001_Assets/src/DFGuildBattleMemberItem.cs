/*
 * Fills one member row of the guild battle list from a loosely typed member dictionary: portrait,
 * level and name, guild name, up to three lit stars, a defense figure and two figures from attack
 * and HP. OnInitialize must run first, because it binds every child widget by path and all later
 * methods use those fields without null checks. ApplyMemberData only draws the row.
 * ApplyMemberDataWithRefresh draws it and also binds one button to a small handler object, chosen
 * by which side the owning panel shows. That handler carries the member dictionary and reserve
 * flag back into the panel at tap time, so SetPanel must have been called before either the
 * refresh fill or a tap.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;
using Core;

[Serializable]
public class DFGuildBattleMemberItem : JObject
{
	/// <summary>
	/// Owning panel, read by ApplyMemberDataWithRefresh and by both handler classes at tap time; it
	/// stays null until SetPanel runs, and those uses would then throw.
	/// </summary>
	private DFGuildBattlePanel _parent;
	
	private DFHeroPortrait _portrait;
	
	private JDynamicText _txtLv;
	
	private JDynamicText _txtGuildName;
	
	private JObject _imgBattleState;
	
	private JDynamicText _txtCombatPower;
	
	private JDynamicText _txtLadderPoints;
	
	private DFButton2 _btn1;
	
	private DFButton2 _btn2;
	
	private JDynamicText _txtBattleState;
	
	/// <summary>
	/// Star sprites in left-to-right order; OnInitialize always builds three entries, and an entry
	/// is null when its child is not a JSprite because of the as cast.
	/// </summary>
	private JSprite[] _imgStars;
	
	/// <summary>
	/// Reference to the dictionary most recently passed to either fill method; each call overwrites
	/// it.
	/// </summary>
	private Dictionary<string, object> _data;
	
	/// <summary>
	/// The direct casts throw InvalidCastException if a child found by path has another type, while
	/// the stars use as and become null instead.
	/// </summary>
	public override void OnInitialize()
	{
		_portrait = (DFHeroPortrait) this.FindByPath("Img_HeroFace");
		_txtLv = (JDynamicText) this.FindByPath("Txt_Lv");
		_txtGuildName = (JDynamicText) this.FindByPath("Txt_GuildName");
		_txtBattleState = (JDynamicText) this.FindByPath("Txt_BattleState");
		_txtCombatPower = (JDynamicText) this.FindByPath("Txt_CombatPower");
		_imgBattleState = this.FindByPath("Img_BattleState");
		_btn1 = (DFButton2) this.FindByPath("Btn_ViewMemberProfile");
		_btn2 = (DFButton2) this.FindByPath("Btn_Unknown");
		_txtLadderPoints = (JDynamicText) this.FindByPath("Txt_LadderPoints");
		JSprite[] stars = new JSprite[3];
		stars[0] = (this.FindByPath("Img_Star1") as JSprite);
		stars[1] = (this.FindByPath("Img_Star2") as JSprite);
		stars[2] = (this.FindByPath("Img_Star3") as JSprite);
		_imgStars = stars;
	}
	
	public virtual void SetPanel(DFGuildBattlePanel parent)
	{
		_parent = parent;
	}
	
	/// <summary>
	/// Draws the row without binding any button event; unlike the refresh variant it also writes
	/// defense into the combat-power label and Usage into the battle-state label.
	/// </summary>
	public virtual void ApplyMemberData(Dictionary<string, object> data)
	{
		// Every control is shown and laid out again, so a row that an earlier refresh fill
		// changed, for example with _btn1 hidden on the right side, starts from the same layout.
		_btn1.SetVisible(true);
		_btn2.SetVisible(true);
		_imgBattleState.SetVisible(true);
		_txtCombatPower.GetParentObject().SetVisible(true);
		_portrait.SetPosition(new Vector4(0, 0, 128, 128));
		_txtLv.SetPosition(new Vector4(12, -12, 128, 20));
		_txtLadderPoints.SetPosition(new Vector4(0, 98, 128, 20));
		_data = data;
		// hero_name stays null when Name is absent, and that null is passed as the second
		// level-label argument; non-string values are converted with the Boo runtime's Coerce.
		string hero_name = null;
		if (data.ContainsKey("Name"))
		{
			object name_value = data["Name"];
			if (!(name_value is string))
			{
				name_value = RuntimeServices.Coerce(name_value, typeof(string));
			}
			hero_name = (string) name_value;
		}
		// HeroLevel takes precedence and goes through GetDisplayLevel, while Level is shown raw;
		// with neither key the level label keeps whatever text it had before.
		if (data.ContainsKey("HeroLevel"))
		{
			int hero_level = DefaultOptions.ToInt(data["HeroLevel"]);
			_txtLv.SetStringCode("lbl_hero_level_name", new string[] { GameConfig.GetInstance().GetDisplayLevel(hero_level).ToString(), hero_name });
		}
		else if (data.ContainsKey("Level"))
		{
			int level = DefaultOptions.ToInt(data["Level"]);
			_txtLv.SetStringCode("lbl_hero_level_name", new string[] { level.ToString(), hero_name });
		}
		// Icon defaults to 0, so a member without one still gets SetPortrait(0).
		int img_num = 0;
		if (data.ContainsKey("Icon"))
		{
			img_num = DefaultOptions.ToInt(data["Icon"]);
		}
		_portrait.SetPortrait(img_num);
		// The guild list is read under this class's own name as key, and GuildID indexes it
		// directly: an id at or past the end, or a row whose Name is not a string, gives an empty
		// name, while a missing GuildID leaves guild_name null.
		Dictionary<string, object> all_guild_data = DataManager.GetInstance().GetGuildData();
		Dictionary<string, object>[] guild_list = all_guild_data[typeof(DFGuildBattleMemberItem).Name] as Dictionary<string, object>[];
		string guild_name = null;
		if (data.ContainsKey("GuildID"))
		{
			int guild_id = DefaultOptions.ToInt(data["GuildID"]);
			string guild_key = null;
			if (guild_id < guild_list.Length)
			{
				guild_key = (guild_list[guild_id]["Name"] as string);
			}
			if (guild_key == null)
			{
				guild_name = string.Empty;
			}
			else
			{
				// The localization key is the guild's Name prefixed with lbl_, so a Name of Red is
				// looked up as lbl_Red.
				guild_name = LocaleSettings.GetInstance().GetString(RuntimeServices.op_Addition("lbl_", guild_key));
			}
		}
		_txtGuildName.SetStringCode("lbl_guild_battle_019", new string[] { guild_name });
		// als sets how many stars are lit: with als 2, stars 0 and 1 get the _1 sprite and star 2
		// the _2 sprite; 3 or more lights all three, and 0 or below lights none.
		int star = 0;
		if (data.ContainsKey("als"))
		{
			star = DefaultOptions.ToInt(data["als"]);
		}
		int j = 0;
		for (; j < _imgStars.Length; j++)
		{
			if (j < star)
			{
				_imgStars[j].SetSprite5("UI/GuildBattle2/Misc/GTK_comb_small_star_1.png");
			}
			else
			{
				_imgStars[j].SetSprite5("UI/GuildBattle2/Misc/GTK_comb_small_star_2.png");
			}
			// Only the third component changes per star, 14 + 23 * j, giving 14, 37 and 60.
			_imgStars[j].SetPosition(new Vector4(-9, 80, 14 + 23 * j, 24));
		}
		// Attack and HP end up in the ladder-points label and Defense in the combat-power label;
		// each defaults to 0 when its key is missing.
		int attack = 0;
		if (data.ContainsKey("HeroAtk"))
		{
			attack = DefaultOptions.ToInt(data["HeroAtk"]);
		}
		int hp = 0;
		if (data.ContainsKey("HeroHP"))
		{
			hp = DefaultOptions.ToInt(data["HeroHP"]);
		}
		int defense = 0;
		if (data.ContainsKey("Defense"))
		{
			defense = DefaultOptions.ToInt(data["Defense"]);
		}
		_txtCombatPower.SetText(defense.ToString());
		// The battle-state text changes only when Usage exists; otherwise it keeps the text from
		// an earlier call.
		if (data.ContainsKey("Usage"))
		{
			object usage_value = data["Usage"];
			if (!(usage_value is string))
			{
				usage_value = RuntimeServices.Coerce(usage_value, typeof(string));
			}
			_txtBattleState.SetText((string) usage_value);
		}
		_txtLadderPoints.SetStringCode("lbl_cur_trancscend", new string[] { attack.ToString(), hp.ToString() });
	}
	
	/// <summary>
	/// Each call makes a new MemberState, so a handler bound by this call keeps this call's
	/// dictionary and flag, and later calls do not change it.
	/// </summary>
	public virtual void ApplyMemberDataWithRefresh(Dictionary<string, object> data, bool use_reserve_member)
	{
		MemberState state = new MemberState();
		state.data = data;
		state.isActive = use_reserve_member;
		// Left side: the profile button asks the panel to filter records for this member. Right
		// side: that button is hidden and the second button opens the member card. _parent must
		// already be set or this line throws.
		if (_parent.IsLeftTeam())
		{
			_btn1.SetVisible(true);
			_btn2.SetVisible(true);
			_btn1.SetTouchUpEvent(new CompilerGenerated.VoidCallback(new PanelRefreshHandler(this, state).RefreshPanel));
		}
		else
		{
			_btn1.SetVisible(false);
			_btn2.SetVisible(true);
			_btn2.SetTouchUpEvent(new CompilerGenerated.VoidCallback(new SelectionHandler(state, this).NotifySelected));
		}
		_imgBattleState.SetVisible(true);
		_txtCombatPower.GetParentObject().SetVisible(true);
		_portrait.SetPosition(new Vector4(0, 0, 128, 128));
		_txtLv.SetPosition(new Vector4(12, -12, 128, 20));
		_txtLadderPoints.SetPosition(new Vector4(0, 98, 128, 20));
		_data = data;
		string hero_name = null;
		if (data.ContainsKey("Name"))
		{
			object name_value = data["Name"];
			if (!(name_value is string))
			{
				name_value = RuntimeServices.Coerce(name_value, typeof(string));
			}
			hero_name = (string) name_value;
		}
		// Unlike ApplyMemberData, the level label is always written: a missing HeroLevel shows
		// GetDisplayLevel(0), and Level is not consulted.
		int lv = 0;
		if (data.ContainsKey("HeroLevel"))
		{
			lv = DefaultOptions.ToInt(data["HeroLevel"]);
		}
		_txtLv.SetStringCode("lbl_hero_level_name", new string[] { GameConfig.GetInstance().GetDisplayLevel(lv).ToString(), hero_name });
		int img_num = 0;
		if (data.ContainsKey("Icon"))
		{
			img_num = DefaultOptions.ToInt(data["Icon"]);
		}
		_portrait.SetPortrait(img_num);
		Dictionary<string, object> all_guild_data = DataManager.GetInstance().GetGuildData();
		Dictionary<string, object>[] guild_list = all_guild_data[typeof(DFGuildBattleMemberItem).Name] as Dictionary<string, object>[];
		string guild_name = null;
		if (data.ContainsKey("GuildID"))
		{
			int guild_id = DefaultOptions.ToInt(data["GuildID"]);
			string guild_key = null;
			if (guild_id < guild_list.Length)
			{
				guild_key = (guild_list[guild_id]["Name"] as string);
			}
			if (guild_key == null)
			{
				guild_name = string.Empty;
			}
			else
			{
				guild_name = LocaleSettings.GetInstance().GetString(RuntimeServices.op_Addition("lbl_", guild_key));
			}
		}
		_txtGuildName.SetStringCode("lbl_guild_battle_019", new string[] { guild_name });
		int star = 0;
		if (data.ContainsKey("als"))
		{
			star = DefaultOptions.ToInt(data["als"]);
		}
		int j = 0;
		for (; j < _imgStars.Length; j++)
		{
			if (j < star)
			{
				_imgStars[j].SetSprite5("UI/GuildBattle2/Misc/GTK_comb_small_star_1.png");
			}
			else
			{
				_imgStars[j].SetSprite5("UI/GuildBattle2/Misc/GTK_comb_small_star_2.png");
			}
			_imgStars[j].SetPosition(new Vector4(-9, 80, 14 + 23 * j, 24));
		}
		int attack = 0;
		if (data.ContainsKey("HeroAtk"))
		{
			attack = DefaultOptions.ToInt(data["HeroAtk"]);
		}
		int hp = 0;
		if (data.ContainsKey("HeroHP"))
		{
			hp = DefaultOptions.ToInt(data["HeroHP"]);
		}
		// Defense and Usage are not read here, so the combat-power and battle-state labels keep
		// their previous text.
		_txtLadderPoints.SetStringCode("lbl_cur_trancscend", new string[] { attack.ToString(), hp.ToString() });
	}
	
	/// <summary>
	/// Shared by both handler types; isActive holds the use_reserve_member argument as given.
	/// </summary>
	[Serializable]
	internal sealed class MemberState
	{
		internal Dictionary<string, object> data;
		
		internal bool isActive;
	}
	
	/// <summary>
	/// Handler for the left-side profile button; _parent is read when tapped, not when bound.
	/// </summary>
	[Serializable]
	internal sealed class PanelRefreshHandler
	{
		internal DFGuildBattleMemberItem owner;
		
		internal MemberState state;
		
		public PanelRefreshHandler(DFGuildBattleMemberItem owner, MemberState state)
		{
			this.owner = owner;
			this.state = state;
		}
		
		public void RefreshPanel()
		{
			owner._parent.OnTransformSelectedHero(state.data, state.isActive);
		}
	}
	
	/// <summary>
	/// Handler for the right-side button; at tap time the member dictionary must contain UserUID,
	/// or the indexer throws KeyNotFoundException. The uid is coerced to a string for the popup
	/// lookup.
	/// </summary>
	[Serializable]
	internal sealed class SelectionHandler
	{
		internal MemberState state;
		
		internal DFGuildBattleMemberItem owner;
		
		public SelectionHandler(MemberState state, DFGuildBattleMemberItem owner)
		{
			this.state = state;
			this.owner = owner;
		}
		
		public void NotifySelected()
		{
			DFGuildBattlePanel panel = owner._parent;
			object uid_value = state.data["UserUID"];
			if (!(uid_value is string))
			{
				uid_value = RuntimeServices.Coerce(uid_value, typeof(string));
			}
			panel.OpenHeroDictionaryPopup((string) uid_value, "itt_guild_battle_008");
		}
	}
}
