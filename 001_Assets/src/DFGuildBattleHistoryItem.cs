/*
 * Renders one guild battle log row from a record dictionary plus attacker and defender
 * dictionaries. It sets names and hero portraits, shows the time elapsed since the battle, and
 * picks an attack or defense icon. It colours and words the result by outcome and side, and shows
 * the highlight only for a won attack.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Boo.Lang.Runtime;
using JsonFx.Json;
using UnityEngine;

[Serializable]
public class DFGuildBattleHistoryItem : JObject
{
	private DFGuildBattlePanel panel;

	private DFHeroPortrait attackerPortrait;

	private DFHeroPortrait defenderPortrait;

	private JDynamicText attackerNameText;

	private JDynamicText defenderNameText;

	private JDynamicText resultText;

	private JDynamicText timeText;

	private JSprite resultIcon;

	private JObject highlight;

	private Dictionary<string, object> data;

	public override void OnInitialize()
	{
		this.attackerPortrait = (DFHeroPortrait)this.FindByPath(Core.SecondaryResourceLoader.GetString(134712));
		this.defenderPortrait = (DFHeroPortrait)this.FindByPath(Core.SecondaryResourceLoader.GetString(134759));
		this.attackerNameText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(134812));
		this.defenderNameText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(134851));
		this.resultText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(134896));
		this.timeText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(134921));
		this.resultIcon = (JSprite)this.FindByPath(Core.SecondaryResourceLoader.GetString(134950));
		this.highlight = this.FindByPath(Core.SecondaryResourceLoader.GetString(134973));
	}

	public virtual void SetPanel(DFGuildBattlePanel owner)
	{
		this.panel = owner;
	}

	/// <summary>
	/// None of the three dictionaries is null-checked, so passing null throws on the first
	/// ContainsKey.
	/// </summary>
	public virtual void SetData(Dictionary<string, object> record, Dictionary<string, object> attacker, Dictionary<string, object> defender)
	{
		// A missing or non-string time leaves battleTime at now, so the row shows zero elapsed
		// time. Convert.ToDateTime throws on a string it cannot parse.
		DateTime battleTime = DateTime.Now;
		if (record.ContainsKey(Core.SecondaryResourceLoader.GetString(134994)) && record[Core.SecondaryResourceLoader.GetString(134994)] is string)
			battleTime = Convert.ToDateTime(record[Core.SecondaryResourceLoader.GetString(134994)]);
		TimeSpan elapsed = DateTime.Now.Subtract(battleTime);
		if (attacker.ContainsKey(Core.SecondaryResourceLoader.GetString(1837)))
		{
			JDynamicText attackerLabel = this.attackerNameText;
			object attackerName = attacker[Core.SecondaryResourceLoader.GetString(1837)];
			// Names that are not strings are coerced to string before display, so numeric names
			// still show.
			if (!(attackerName is string))
			{
				attackerName = RuntimeServices.Coerce(attackerName, typeof(string));
			}
			attackerLabel.SetText((string)attackerName);
		}
		// Without a hero key, the portrait gets the loaded default id.
		int attackerHero = Core.EmbeddedResourceLoader.GetInt(108902);
		if (attacker.ContainsKey(Core.SecondaryResourceLoader.GetString(135003)))
		{
			attackerHero = Core.DefaultOptions.ToInt(attacker[Core.SecondaryResourceLoader.GetString(135003)]);
		}
		this.attackerPortrait.SetPortrait(attackerHero);
		if (defender.ContainsKey(Core.SecondaryResourceLoader.GetString(1837)))
		{
			JDynamicText defenderLabel = this.defenderNameText;
			object defenderName = defender[Core.SecondaryResourceLoader.GetString(1837)];
			if (!(defenderName is string))
			{
				defenderName = RuntimeServices.Coerce(defenderName, typeof(string));
			}
			defenderLabel.SetText((string)defenderName);
		}
		int defenderHero = Core.EmbeddedResourceLoader.GetInt(108906);
		if (defender.ContainsKey(Core.SecondaryResourceLoader.GetString(135003)))
		{
			defenderHero = Core.DefaultOptions.ToInt(defender[Core.SecondaryResourceLoader.GetString(135003)]);
		}
		this.defenderPortrait.SetPortrait(defenderHero);
		bool isAttack = Core.EmbeddedResourceLoader.GetInt(108910) != 0;
		if (record.ContainsKey(Core.SecondaryResourceLoader.GetString(135028)))
		{
			isAttack = RuntimeServices.UnboxBoolean(record[Core.SecondaryResourceLoader.GetString(135028)]);
		}
		bool won = Core.EmbeddedResourceLoader.GetInt(108914) != 0;
		if (record.ContainsKey(Core.SecondaryResourceLoader.GetString(135047)))
		{
			// A win means the stored result equals one fixed string; any other value, including a
			// non-string, counts as a loss.
			won = RuntimeServices.EqualityOperator(record[Core.SecondaryResourceLoader.GetString(135047)], Core.SecondaryResourceLoader.GetString(107682));
		}
		if (!isAttack)
		{
			// From the defender's side, won is replaced by comparing its 1 or 0 with a loaded
			// value. For example, with 0 loaded, a recorded win becomes false.
			won = ((won ? 1 : 0) == Core.EmbeddedResourceLoader.GetInt(108918));
		}
		int timestamp = Core.EmbeddedResourceLoader.GetInt(108922);
		if (record.ContainsKey(Core.SecondaryResourceLoader.GetString(134994)))
		{
			timestamp = Core.DefaultOptions.ToInt(record[Core.SecondaryResourceLoader.GetString(134994)]);
		}
		string[] timeArgs = new string[Core.EmbeddedResourceLoader.GetInt(108926)];
		// TimeSpan.Hours and Minutes are components, not totals, so days are dropped. For example,
		// 1 day 2 h 5 min shows as "2" and "5".
		timeArgs[Core.EmbeddedResourceLoader.GetInt(108930)] = elapsed.Hours.ToString();
		timeArgs[Core.EmbeddedResourceLoader.GetInt(108934)] = elapsed.Minutes.ToString();
		this.timeText.SetStringCode(Core.SecondaryResourceLoader.GetString(135060), timeArgs);
		// The icon depends only on the side, the colour only on the outcome, and the text on both,
		// giving four text codes.
		if (isAttack)
		{
			bool attackIconSet = this.resultIcon.SetSprite5(Core.SecondaryResourceLoader.GetString(135111));
		}
		else
		{
			bool defenseIconSet = this.resultIcon.SetSprite5(Core.SecondaryResourceLoader.GetString(135146));
		}
		if (won)
		{
			this.resultText.SetBaseColor(new Color(Core.EmbeddedResourceLoader.GetInt(108938), Core.EmbeddedResourceLoader.GetInt(108942), Core.EmbeddedResourceLoader.GetInt(108946)));
		}
		else
		{
			this.resultText.SetBaseColor(new Color(Core.EmbeddedResourceLoader.GetInt(108950), Core.EmbeddedResourceLoader.GetInt(108954), Core.EmbeddedResourceLoader.GetInt(108958)));
		}
		if (isAttack)
		{
			if (won)
			{
				this.resultText.SetStringCode(Core.SecondaryResourceLoader.GetString(135179));
			}
			else
			{
				this.resultText.SetStringCode(Core.SecondaryResourceLoader.GetString(135206));
			}
		}
		else if (won)
		{
			this.resultText.SetStringCode(Core.SecondaryResourceLoader.GetString(135239));
		}
		else
		{
			this.resultText.SetStringCode(Core.SecondaryResourceLoader.GetString(135290));
		}
		// The highlight is shown only for a won attack; every other case takes the second
		// visibility value.
		if (isAttack && won)
		{
			this.highlight.SetVisible(Core.EmbeddedResourceLoader.GetInt(108962) != 0);
			return;
		}
		this.highlight.SetVisible(Core.EmbeddedResourceLoader.GetInt(108966) != 0);
	}
}
