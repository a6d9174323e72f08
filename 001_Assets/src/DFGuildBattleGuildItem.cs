/*
 * Fills one guild row from a dictionary. OnInitialize caches text and sprite children by path.
 * SetData reads each field, keeping a loaded default when the entry is null or the key is missing,
 * and then fills the localized text codes. SetFrame swaps the frame sprite using a prefixed name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Boo.Lang.Runtime;
using JsonFx.Json;
using UnityEngine;

[Serializable]
public class DFGuildBattleGuildItem : JObject
{
	private DFGuildBattlePanel panel;

	private JDynamicText memberCountText;

	private JDynamicText rankNameText;

	private JDynamicText masterText;

	private JSprite emblemSprite;

	private JDynamicText recordText;

	private JSlicedSprite frameSprite;

	private JDynamicText scoreText;

	private Dictionary<string, object> data;

	public override void OnInitialize()
	{
		// The paths are fixed and the casts are direct, so a child of another type throws during
		// initialization.
		this.memberCountText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(123856));
		this.rankNameText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(124068));
		this.masterText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(134254));
		this.emblemSprite = (JSprite)this.FindByPath(Core.SecondaryResourceLoader.GetString(134285));
		this.recordText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(134316));
		this.frameSprite = (JSlicedSprite)this.FindByPath(Core.SecondaryResourceLoader.GetString(134347));
		this.scoreText = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.GetString(134376));
	}

	public virtual void SetPanel(DFGuildBattlePanel owner)
	{
		this.panel = owner;
	}

	/// <summary>
	/// Every lookup checks entry for null first, so a null entry gives a row built entirely from
	/// defaults rather than an exception.
	/// </summary>
	public virtual void SetData(Dictionary<string, object> entry)
	{
		string guildName = string.Empty;
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(1837)))
		{
			// The `as string` cast gives null for a non-string value, so guildName can still end
			// up null despite its empty default.
			guildName = (entry[Core.SecondaryResourceLoader.GetString(1837)] as string);
		}
		string regionKey = null;
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(19272)))
		{
			regionKey = (entry[Core.SecondaryResourceLoader.GetString(19272)] as string);
		}
		int level = Core.EmbeddedResourceLoader.GetInt(108830);
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(13903)))
		{
			// Numbers go through DefaultOptions.ToInt instead of a cast, so the boxed numeric type
			// in the dictionary need not be int.
			level = Core.DefaultOptions.ToInt(entry[Core.SecondaryResourceLoader.GetString(13903)]);
		}
		int memberCount = Core.EmbeddedResourceLoader.GetInt(108834);
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(134411)))
		{
			memberCount = Core.DefaultOptions.ToInt(entry[Core.SecondaryResourceLoader.GetString(134411)]);
		}
		string masterName = string.Empty;
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(134434)))
		{
			masterName = (entry[Core.SecondaryResourceLoader.GetString(134434)] as string);
		}
		string emblem = null;
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(134449)))
		{
			emblem = (entry[Core.SecondaryResourceLoader.GetString(134449)] as string);
		}
		int score = Core.EmbeddedResourceLoader.GetInt(108838);
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(97543)))
		{
			score = Core.DefaultOptions.ToInt(entry[Core.SecondaryResourceLoader.GetString(97543)]);
		}
		int wins = Core.EmbeddedResourceLoader.GetInt(108842);
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(134470)))
		{
			wins = Core.DefaultOptions.ToInt(entry[Core.SecondaryResourceLoader.GetString(134470)]);
		}
		int losses = Core.EmbeddedResourceLoader.GetInt(108846);
		if (entry != null && entry.ContainsKey(Core.SecondaryResourceLoader.GetString(134479)))
		{
			losses = Core.DefaultOptions.ToInt(entry[Core.SecondaryResourceLoader.GetString(134479)]);
		}
		string[] rankArgs = new string[Core.EmbeddedResourceLoader.GetInt(108850)];
		// The displayed rank is the level plus a loaded offset, followed by the guild name.
		rankArgs[Core.EmbeddedResourceLoader.GetInt(108854)] = (level + Core.EmbeddedResourceLoader.GetInt(108858)).ToString();
		rankArgs[Core.EmbeddedResourceLoader.GetInt(108862)] = guildName;
		this.rankNameText.SetStringCode(Core.SecondaryResourceLoader.GetString(134492), rankArgs);
		string[] masterArgs = new string[Core.EmbeddedResourceLoader.GetInt(108866)];
		masterArgs[Core.EmbeddedResourceLoader.GetInt(108870)] = masterName;
		// The region is translated only when present, by adding a prefix to the key; an empty or
		// missing region leaves that argument empty.
		masterArgs[Core.EmbeddedResourceLoader.GetInt(108874)] = string.IsNullOrEmpty(regionKey) ? string.Empty : Core.LocaleSettings.GetInstance().Translate(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(134564), regionKey));
		this.masterText.SetStringCode(Core.SecondaryResourceLoader.GetString(134525), masterArgs);
		string[] memberArgs = new string[Core.EmbeddedResourceLoader.GetInt(108878)];
		memberArgs[Core.EmbeddedResourceLoader.GetInt(108882)] = memberCount.ToString();
		// The member limit comes from GameConfig for the same level used in the rank text, so both
		// reflect the one level value.
		memberArgs[Core.EmbeddedResourceLoader.GetInt(108886)] = Core.GameConfig.GetInstance().GetMemberLimit(level).ToString();
		this.memberCountText.SetStringCode(Core.SecondaryResourceLoader.GetString(134599), memberArgs);
		string[] recordArgs = new string[Core.EmbeddedResourceLoader.GetInt(108890)];
		recordArgs[Core.EmbeddedResourceLoader.GetInt(108894)] = wins.ToString();
		recordArgs[Core.EmbeddedResourceLoader.GetInt(108898)] = losses.ToString();
		this.recordText.SetStringCode(Core.SecondaryResourceLoader.GetString(134650), recordArgs);
		this.scoreText.SetText(score.ToString());
	}

	public virtual void SetFrame(string frameName)
	{
		// The frame name is added to a fixed prefix to form the sprite name.
		bool spriteSet = this.frameSprite.SetSprite3(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(134687), frameName));
	}
}
