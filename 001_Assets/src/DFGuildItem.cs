/*
 * Renders one row of a guild list in one of two modes, taking its values from a loosely typed
 * dictionary. ApplyItemData shows a selectable entry. Its plate click goes through a SelectHandler
 * built for that call to the owner panel's ShowNotice, with the row's mode and uid.
 * ApplyAttackData shows a result row instead: it adds a win count, hides the plate, and shows the
 * level text only when a rate is present. SetOwnerPanel must have run before a selectable row is
 * clicked, because the handler reads root only at click time.
 */
using UnityEngine;
using System.Collections.Generic;
using CompilerGenerated;
using Core;

[System.Serializable]
public class DFGuildItem : JObject
{
	/// <summary>
	/// Owner panel that SelectHandler reaches when the plate is clicked. It stays null until
	/// SetOwnerPanel runs.
	/// </summary>
	private DFGuildPanel root;
	private JDynamicText txt_level;
	private JDynamicText txt_quest;
	private JDynamicText txt_update;
	private JSprite Image_Icon;
	private DFButton2 plate;
	
	public override void OnInitialize()
	{
		this.txt_level = (JDynamicText)this.FindByPath("Text_Level");
		this.txt_quest = (JDynamicText)this.FindByPath("Text_Quest");
		this.txt_update = (JDynamicText)this.FindByPath("Text_Update");
		this.Image_Icon = (JSprite)this.FindByPath("Image_Icon");
		this.plate = (DFButton2)this.FindByPath("Plate");
	}
	
	public virtual void SetOwnerPanel(DFGuildPanel value)
	{
		this.root = value;
	}

	/// <summary>
	/// Forwards unchanged to ApplyAttackData.
	/// </summary>
	public virtual void __n6498f16afeed27de162e5591(Dictionary<string, object> data) { ApplyAttackData(data); }
	
	/// <summary>
	/// A missing key falls back to an empty string, 0, or null for mode, and the as casts also turn
	/// non-string values into null. The uid and mode are copied into a fresh ItemData, so the click
	/// handler keeps the values from this call.
	/// </summary>
	public virtual void ApplyItemData(Dictionary<string, object> data, bool is_select)
	{
		var item = new DFGuildItem.ItemData();
		item.Title = string.Empty;
		if (data != null)
		{
			if (data.ContainsKey("uid"))
			{
				item.Title = data["uid"] as string;
			}
		}
		string comp = string.Empty;
		if (data != null)
		{
			if (data.ContainsKey("comp"))
			{
				comp = data["comp"] as string;
			}
		}
		int id = 0;
		if (data != null)
		{
			if (data.ContainsKey("id"))
			{
				id = DefaultOptions.ToInt(data["id"]);
			}
		}
		int rate = 0;
		if (data != null)
		{
			if (data.ContainsKey("rate"))
			{
				rate = DefaultOptions.ToInt(data["rate"]);
			}
		}
		string update = string.Empty;
		if (data != null)
		{
			if (data.ContainsKey("update"))
			{
				update = data["update"] as string;
			}
		}
		item.Target = null;
		if (data != null)
		{
			if (data.ContainsKey("mode"))
			{
				item.Target = data["mode"] as string;
			}
		}
		// The quest number is id plus 100, so an id of 3 is shown as 103.
		this.txt_quest.SetStringCode("r_guild_quest", new string[] {
            (id + 100).ToString(),
            item.Title
        });
		// The comp value is localized by prefixing c_, so a comp of "x" looks up c_x. The level
		// text pairs the rate with GameConfig's level for id.
		this.txt_update.SetStringCode("r_guild_rate", new string[] {
            update,
            LocaleSettings.GetInstance().GetText("c_" + comp)
        });
		this.txt_level.SetStringCode("r_rank", new string[] {
            rate.ToString(),
            GameConfig.GetInstance().GetLevel(id).ToString()
        });
		this.plate.SetVisible(true);
		// In this mode the plate stays visible but responds only when is_select is true.
		this.plate.SetEnabled(is_select);
		// Each call creates a new SelectHandler and replaces the previous callback, so a click
		// always reports the most recent data.
		this.plate.SetCallback((Boo.Lang.ICallable)new VoidCallback(new DFGuildItem.SelectHandler(item, this).SelectEntry));
		bool spriteSet = this.Image_Icon.SetSprite5("df_tx_guild");
		this.Image_Icon.SetScale(new Vector3(0, 0, 0));
		this.Image_Icon.SetPosition(new Vector4(0.5f, 0.5f, 0, 0));
	}
	
	/// <summary>
	/// Reads the same keys as ApplyItemData plus win, with the same defaults for missing keys or a
	/// null dictionary.
	/// </summary>
	public virtual void ApplyAttackData(Dictionary<string, object> data)
	{
		string uid = string.Empty;
		if (data != null)
		{
			if (data.ContainsKey("uid"))
			{
				uid = data["uid"] as string;
			}
		}
		string comp = string.Empty;
		if (data != null)
		{
			if (data.ContainsKey("comp"))
			{
				comp = data["comp"] as string;
			}
		}
		int id = 0;
		if (data != null)
		{
			if (data.ContainsKey("id"))
			{
				id = DefaultOptions.ToInt(data["id"]);
			}
		}
		int rate = 0;
		if (data != null)
		{
			if (data.ContainsKey("rate"))
			{
				rate = DefaultOptions.ToInt(data["rate"]);
			}
		}
		string update = string.Empty;
		if (data != null)
		{
			if (data.ContainsKey("update"))
			{
				update = data["update"] as string;
			}
		}
		string mode = null;
		if (data != null)
		{
			if (data.ContainsKey("mode"))
			{
				mode = data["mode"] as string;
			}
		}
		int win = 0;
		if (data != null)
		{
			if (data.ContainsKey("win"))
			{
				win = DefaultOptions.ToInt(data["win"]);
			}
		}
		this.txt_quest.SetStringCode("r_guild_quest", new string[] {
            (id + 100).ToString(),
            uid
        });
		this.txt_update.SetStringCode("r_guild_result", new string[] {
            win.ToString(),
            update
        });
		// A rate of 0, which is also the value when the key is missing, hides the level text. Any
		// other rate shows the rate with GameConfig's level for id.
		if (rate == 0)
		{
			this.txt_level.SetVisible(false);
		}
		else {
			this.txt_level.SetStringCode("r_rank", new string[] {
                rate.ToString(),
                GameConfig.GetInstance().GetLevel(id).ToString()
            });
			this.txt_level.SetVisible(true);
		}
		// Hiding the plate means result rows cannot be clicked.
		this.plate.SetVisible(false);
		bool spriteSet = this.Image_Icon.SetSprite5("df_tx_guild");
		this.Image_Icon.SetScale(new Vector3(0, 0, 0));
		this.Image_Icon.SetPosition(new Vector4(0.5f, 0.5f, 0, 1));
	}
	
	/// <summary>
	/// Holds the uid (Title) and mode (Target) captured for one selectable row.
	/// </summary>
	[System.Serializable]
	internal sealed class ItemData
	{
		internal string Title;
		
		internal string Target;
		
		public ItemData()
		{
		}
	}
	
	/// <summary>
	/// Binds one row's ItemData to its owner, so the parameterless VoidCallback given to the plate
	/// can still reach both.
	/// </summary>
	[System.Serializable]
	internal sealed class SelectHandler
	{
		internal DFGuildItem.ItemData Data;
		
		internal DFGuildItem Owner;
		
		public SelectHandler(DFGuildItem.ItemData data, DFGuildItem owner)
		{
			this.Data = data;
			this.Owner = owner;
		}
		
		/// <summary>
		/// Reads Owner.root when clicked rather than when built, so the owner panel must be set by
		/// then.
		/// </summary>
		public void SelectEntry()
		{
			this.Owner.root.ShowNotice(this.Data.Target, this.Data.Title);
		}
	}
}
