/*
 * Fills a guild hunt result panel from a loosely typed result dictionary. OnInitialize caches the
 * child widgets by path, SetDelegate passes a click callback to the plate button, and
 * ApplyResultData turns the dictionary into localized text arguments and sets the win image.
 * OnInitialize must run before the other two methods, because they use the cached fields without
 * checking them.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

[System.Serializable]
public class DFGuildHuntResultPanel : JObject
{
	private DFButton2 plate;
	private JDynamicText txt_hunter;
	private JDynamicText txt_quest;
	private JSprite Image_Win;
	
	public override void OnInitialize()
	{
		this.plate = (DFButton2)this.FindByPath("Plate");
		this.txt_hunter = (JDynamicText)this.FindByPath("Text_Hunter");
		this.txt_quest = (JDynamicText)this.FindByPath("Text_Quest");
		this.Image_Win = (JSprite)this.FindByPath("Image_Win");
	}
	
	public virtual void SetDelegate(Boo.Lang.ICallable value)
	{
		this.plate.SetCallback(value);
	}
	
	/// <summary>
	/// Every key is optional, and a null dictionary or a missing key leaves that value at 0.
	/// Fractional fields are scaled to whole percents and floored: a rate of 0.456 becomes
	/// Floor(45.6) = 45, and a wait_add of 0.129 becomes 12.
	/// </summary>
	public virtual void ApplyResultData(Dictionary<string, object> data)
	{
		int win = 0;
		if (data != null)
		{
			if (data.ContainsKey("win"))
			{
				win = DefaultOptions.ToInt(data["win"]);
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
				rate = (int)Mathf.Floor(DefaultOptions.ToFloat(data["rate"]) * 100);
			}
		}
		int wait = 0;
		if (data != null)
		{
			if (data.ContainsKey("wait"))
			{
				wait = DefaultOptions.ToInt(data["wait"]);
			}
		}
		int wait_add = 0;
		if (data != null)
		{
			if (data.ContainsKey("wait_add"))
			{
				wait_add = (int)Mathf.Floor(DefaultOptions.ToFloat(data["wait_add"]) * 100);
			}
		}
		int point = 0;
		if (data != null)
		{
			if (data.ContainsKey("point"))
			{
				point = DefaultOptions.ToInt(data["point"]);
			}
		}
		this.txt_hunter.SetStringCode("r_hunt_win", new string[] {
            win.ToString()
        });
		// The arguments are positional for r_hunt_result: id, wait_add, rate, wait plus 100, then
		// point. A wait of 20 is therefore shown as 120.
		this.txt_quest.SetStringCode("r_hunt_result", new string[] {
            id.ToString(),
            wait_add.ToString(),
            rate.ToString(),
            (wait + 100).ToString(),
            point.ToString()
        });
		bool spriteSet = this.Image_Win.SetSprite5("df_sp_1130");
	}
}
