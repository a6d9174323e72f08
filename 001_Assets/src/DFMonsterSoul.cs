/*
 * Drives the child sprites of a monster slot button: portrait, frame, selection, badge, grade and
 * lock. OnInitialize must run first, because it finds those children by name and caches them, and
 * every Show method works through the cached fields. The Show variants differ only in where the
 * values come from: a StepTarget, an ItemStats entry or its id, bare level and count numbers, or a
 * tier count with a text label. Each builds the badge sprite name by appending a number to a fixed
 * prefix, builds the grade name from a count plus a constant, and gets portrait names from
 * GetPortraitName.
 */
using System;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DFMonsterSoul : DFButton2
{
	/// <summary>
	/// The six sprite fields stay null until OnInitialize assigns them from the child objects.
	/// </summary>
	private JSprite portraitSprite;

	private JSprite frameSprite;

	private JSprite selectedSprite;

	private JSprite badgeSprite;

	private JSprite gradeSprite;

	private JSprite lockSprite;

	public DFMonsterSoul()
	{
	}

	public override void OnInitialize()
	{
		// Each child is looked up by name and cast to JSprite. The lookups happen before
		// base.OnInitialize, so the cached sprites already exist when the base initialization
		// runs.
		selectedSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(171897));
		portraitSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(171906));
		frameSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(171911));
		badgeSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(97543));
		gradeSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(154717));
		lockSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(17506));
		base.OnInitialize();
	}

	/// <summary>
	/// For a StepTarget the modifier comes from the target itself. A null target gets a constant
	/// from the resource table, and ShowMonsterDetails then takes its null branch and hides the
	/// sprites anyway.
	/// </summary>
	public virtual void ShowMonster(StepTarget monster)
	{
		DFMonsterSoul element = this;
		StepTarget step = monster;
		int modifier;
		if (!RuntimeServices.EqualityOperator(monster, null))
		{
			modifier = monster.__n4d7b3ef7300acf70c892d832();
		}
		else
		{
			modifier = EmbeddedResourceLoader.bxn(142104);
		}
		element.ShowMonsterDetails(step, modifier);
	}

	/// <summary>
	/// A non-null monster fills the portrait, frame, badge and grade. A null one hides five
	/// sprites. The lock sprite is never touched here, so it keeps whatever SetHighlight or Refresh
	/// last gave it.
	/// </summary>
	public virtual void ShowMonsterDetails(StepTarget monster, int modifier)
	{
		if (monster != null)
		{
			// num picks the grade sprite. The name picks the portrait through GetPortraitName,
			// which logs an error and falls back to a default name for unknown monsters.
			int num = monster.__n2b4c342f5433ebe591a1da77();
			string name = monster.__n01ba4719c80b6fe911b091a7();
			portraitSprite.SetSprite5(GetPortraitName(name));
			portraitSprite.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(142108), (float)EmbeddedResourceLoader.bxn(142112)));
			portraitSprite.SetVisible(EmbeddedResourceLoader.bxn(142116) != 0);
			portraitSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(142120), (float)EmbeddedResourceLoader.bxn(142124), (float)EmbeddedResourceLoader.bxn(142128)));
			bool num2 = frameSprite.SetSprite5(SecondaryResourceLoader.bxs(171922));
			// The badge gets a sprite only when modifier is above the threshold. Its name is the
			// prefix with the modifier appended: a modifier of 3 gives the prefix followed by "3".
			// Otherwise the badge is only hidden and keeps its old sprite.
			if (modifier > EmbeddedResourceLoader.bxn(142132))
			{
				bool num3 = badgeSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(155017), modifier));
				badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142136) != 0);
			}
			else
			{
				badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142140) != 0);
			}
			// The grade name is a fixed prefix followed by num plus a constant from the resource
			// table, so every grade value maps to its own sprite.
			gradeSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(171945), num + EmbeddedResourceLoader.bxn(142144)));
			frameSprite.SetVisible(EmbeddedResourceLoader.bxn(142148) != 0);
			gradeSprite.SetVisible(EmbeddedResourceLoader.bxn(142152) != 0);
			selectedSprite.SetVisible(EmbeddedResourceLoader.bxn(142156) != 0);
		}
		else
		{
			portraitSprite.SetVisible(EmbeddedResourceLoader.bxn(142160) != 0);
			frameSprite.SetVisible(EmbeddedResourceLoader.bxn(142164) != 0);
			gradeSprite.SetVisible(EmbeddedResourceLoader.bxn(142168) != 0);
			badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142172) != 0);
			selectedSprite.SetVisible(EmbeddedResourceLoader.bxn(142176) != 0);
		}
	}

	/// <summary>
	/// Fetches the entry by id and forwards a constant modifier. If that constant is below
	/// ShowMonsterData's threshold, ShowMonsterData replaces it with the value from GameConfig.
	/// </summary>
	public virtual void ShowMonsterById(int monster_id)
	{
		ItemStats monster = DataManager.fej().__n9d1e0e2d9459d06523ad13e2(monster_id);
		ShowMonsterData(monster, EmbeddedResourceLoader.bxn(142180));
	}

	public virtual void ShowMonsterEntry(ItemStats monster)
	{
		ShowMonsterData(monster, EmbeddedResourceLoader.bxn(142184));
	}

	/// <summary>
	/// A null monster is handled differently here than in ShowMonsterDetails. The frame and grade
	/// are still set, with the grade built from a constant instead of the entry's value. Only the
	/// portrait is hidden, and the selection sprite gets the null-case visibility.
	/// </summary>
	public virtual void ShowMonsterData(ItemStats monster, int modifier)
	{
		DFMonsterSoul element = this;
		// A modifier below the threshold means the value is looked up from GameConfig, using the
		// same entry value that later picks the grade sprite. A null entry keeps the modifier that
		// was passed in.
		if (modifier < EmbeddedResourceLoader.bxn(142188) && !RuntimeServices.EqualityOperator(monster, null))
		{
			modifier = GameConfig.rkb().__n58f7b0780592032e4d8602a3(monster.__nc555eab45d08845ae9f10d45());
		}
		int num;
		num = default(int);
		if (RuntimeServices.EqualityOperator(monster, null))
		{
			num = EmbeddedResourceLoader.bxn(142192);
			selectedSprite.SetVisible(EmbeddedResourceLoader.bxn(142196) != 0);
		}
		else
		{
			num = monster.__nc555eab45d08845ae9f10d45();
			selectedSprite.SetVisible(EmbeddedResourceLoader.bxn(142200) != 0);
		}
		// Because of the short-circuit, SetSprite5 is skipped for a null entry. The portrait keeps
		// its previous sprite, and the visibility call below hides it in that case.
		bool num2 = !RuntimeServices.EqualityOperator(monster, null) && portraitSprite.SetSprite5(element.GetPortraitName(monster.__n8f11b05da785e43e713d0377()));
		portraitSprite.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(142204), (float)EmbeddedResourceLoader.bxn(142208)));
		portraitSprite.SetVisible(!RuntimeServices.EqualityOperator(monster, null) && EmbeddedResourceLoader.bxn(142212) != 0);
		portraitSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(142216), (float)EmbeddedResourceLoader.bxn(142220), (float)EmbeddedResourceLoader.bxn(142224)));
		frameSprite.SetSprite5(SecondaryResourceLoader.bxs(171922));
		if (modifier > EmbeddedResourceLoader.bxn(142228))
		{
			bool num4 = badgeSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(155017), modifier));
			badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142232) != 0);
		}
		else
		{
			badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142236) != 0);
		}
		bool num5 = gradeSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(171945), num + EmbeddedResourceLoader.bxn(142240)));
		frameSprite.SetVisible(EmbeddedResourceLoader.bxn(142244) != 0);
		gradeSprite.SetVisible(EmbeddedResourceLoader.bxn(142248) != 0);
	}

	/// <summary>
	/// Shows a fixed placeholder portrait instead of a monster. level drives the badge exactly as
	/// modifier does in the other Show methods, and count drives the grade sprite.
	/// </summary>
	public virtual void ShowMonsterStats(int level, int count)
	{
		portraitSprite.SetSprite5(SecondaryResourceLoader.bxs(171978));
		portraitSprite.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(142252), (float)EmbeddedResourceLoader.bxn(142256)));
		portraitSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(142260), (float)EmbeddedResourceLoader.bxn(142264), (float)EmbeddedResourceLoader.bxn(142268)));
		portraitSprite.SetVisible(EmbeddedResourceLoader.bxn(142272) != 0);
		selectedSprite.SetVisible(EmbeddedResourceLoader.bxn(142276) != 0);
		if (level > EmbeddedResourceLoader.bxn(142280))
		{
			bool num = badgeSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(155017), level));
			badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142284) != 0);
		}
		else
		{
			badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142288) != 0);
		}
		gradeSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(171945), count + EmbeddedResourceLoader.bxn(142292)));
		bool num2 = frameSprite.SetSprite5(SecondaryResourceLoader.bxs(171922));
		frameSprite.SetVisible(EmbeddedResourceLoader.bxn(142296) != 0);
		gradeSprite.SetVisible(EmbeddedResourceLoader.bxn(142300) != 0);
	}

	/// <summary>
	/// Only the badge is tinted; the other sprites keep their colors.
	/// </summary>
	public virtual void SetColor(Color _color)
	{
		badgeSprite.SetColor(_color);
	}

	/// <summary>
	/// Only the lock sprite's visibility changes, and it follows lock_state directly.
	/// </summary>
	public virtual void SetHighlight(bool lock_state)
	{
		lockSprite.SetVisible(lock_state);
	}

	/// <summary>
	/// Clears the pressed state of the base button and sets the lock sprite back to its constant
	/// default visibility.
	/// </summary>
	public virtual void Refresh()
	{
		ResetPressedState();
		lockSprite.SetVisible(EmbeddedResourceLoader.bxn(142304) != 0);
	}


	/// <summary>
	/// Shows a tier slot. An optional text child shows piece, colored by whether piece passes a
	/// threshold. Then the portrait switches to a fixed tier sprite, the selection and badge get
	/// constant visibilities, and count picks the grade sprite.
	/// </summary>
	public virtual void set_tier_count(int count, int piece)
	{
		JDynamicText jDynamicText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(9791));
		// The text child is optional: when the lookup finds nothing, the label step is skipped but
		// the sprites below are still updated.
		if ((bool)jDynamicText)
		{
			if (piece > EmbeddedResourceLoader.bxn(142308))
			{
				jDynamicText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(142312), (float)EmbeddedResourceLoader.bxn(142316), (float)EmbeddedResourceLoader.bxn(142320)));
			}
			else
			{
				jDynamicText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(142324), (float)EmbeddedResourceLoader.bxn(142328), (float)EmbeddedResourceLoader.bxn(142332)));
			}
			jDynamicText.SetText(piece.ToString());
			jDynamicText.SetVisible(EmbeddedResourceLoader.bxn(142336) != 0);
		}
		bool num = portraitSprite.SetSprite5(SecondaryResourceLoader.bxs(172011));
		portraitSprite.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(142340), (float)EmbeddedResourceLoader.bxn(142344)));
		portraitSprite.SetVisible(EmbeddedResourceLoader.bxn(142348) != 0);
		portraitSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(142352), (float)EmbeddedResourceLoader.bxn(142356), (float)EmbeddedResourceLoader.bxn(142360)));
		selectedSprite.SetVisible(EmbeddedResourceLoader.bxn(142364) != 0);
		badgeSprite.SetVisible(EmbeddedResourceLoader.bxn(142368) != 0);
		gradeSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(171945), count + EmbeddedResourceLoader.bxn(142372)));
		bool num2 = frameSprite.SetSprite5(SecondaryResourceLoader.bxs(171922));
		frameSprite.SetVisible(EmbeddedResourceLoader.bxn(142376) != 0);
		gradeSprite.SetVisible(EmbeddedResourceLoader.bxn(142380) != 0);
	}

	/// <summary>
	/// Maps a monster name to its portrait sprite name by exact string comparison. Any other name
	/// is logged as an error and gets a fallback name, so the caller still receives a string to
	/// pass to SetSprite5.
	/// </summary>
	private string GetPortraitName(string monsterName)
	{
		string result;
		if (monsterName == SecondaryResourceLoader.bxs(11058))
		{
			result = SecondaryResourceLoader.bxs(172044);
		}
		else if (monsterName == SecondaryResourceLoader.bxs(14782))
		{
			result = SecondaryResourceLoader.bxs(172071);
		}
		else if (monsterName == SecondaryResourceLoader.bxs(11080))
		{
			result = SecondaryResourceLoader.bxs(172100);
		}
		else if (monsterName == SecondaryResourceLoader.bxs(17788))
		{
			result = SecondaryResourceLoader.bxs(172129);
		}
		else if (monsterName == SecondaryResourceLoader.bxs(11021))
		{
			result = SecondaryResourceLoader.bxs(172152);
		}
		else if (monsterName == SecondaryResourceLoader.bxs(96195))
		{
			result = SecondaryResourceLoader.bxs(172183);
		}
		else if (monsterName == SecondaryResourceLoader.bxs(7964))
		{
			result = SecondaryResourceLoader.bxs(172218);
		}
		else
		{
			Debug.LogError(SecondaryResourceLoader.bxs(172245) + monsterName);
			result = SecondaryResourceLoader.bxs(8313);
		}
		return result;
	}
}
