/*
 * Fills a stat panel from a dictionary of values: stat rows with icons, an optional spell area, a
 * multi-line skill description and status-effect lines, all stacked vertically, optionally inside
 * a scroll area. OnInitialize must run first, because it finds every child widget, collects the
 * numbered extra text lines and reads column positions and row height from the template layout
 * that every display method depends on. The public entry points turn a TutorialStep, a level
 * change or a list of requested tags into a base-value dictionary, an optional difference
 * dictionary and optional StepWeights, then all funnel into the six-argument
 * __n341d5a280d9c5b4ee1ddfed4. That method carries a running row counter and an accumulated extra
 * height through getRowY, placeStatRow and getTextHeight, so each section lands below the previous
 * visible one. The static BuildStatLines turns buff totals into localized lines for the
 * status-effect section.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Core;
using UnityEngine;

/// <summary>
/// Every display method reads the widget fields and layout values that OnInitialize sets, without
/// searching for children again.
/// </summary>
[System.Serializable]
public class DFPartyStat : JObject
{
	public bool use_two_elemental_rows_;

	/// <summary>
	/// Each statTextN_/statIconN_ pair forms one candidate stat row; the main display puts them
	/// into parallel icons and texts arrays and draws a row only when both entries at an index are
	/// non-null.
	/// </summary>
	private JDynamicText statText0_;

	private JDynamicText statIcon0_;

	private JDynamicText statText1_;

	private JDynamicText statIcon1_;

	private JDynamicText statIcon5_;

	private JDynamicText statText5_;

	private JDynamicText statIcon2_;

	private JDynamicText statText2_;

	private JDynamicText statIcon3_;

	private JDynamicText statText3_;

	private JDynamicText statIcon4_;

	private JDynamicText statText4_;

	private JDynamicText statText13_;

	private JDynamicText statIcon13_;

	private JDynamicText statText9_;

	private JDynamicText statIcon9_;

	private JDynamicText statText12_;

	private JDynamicText statIcon12_;

	private JDynamicText statText10_;

	private JDynamicText statIcon10_;

	private JDynamicText statText8_;

	private JDynamicText statIcon8_;

	private JDynamicText statText6_;

	private JDynamicText statIcon6_;

	private JDynamicText statText7_;

	private JDynamicText statIcon7_;

	private JDynamicText statText11_;

	private JDynamicText statIcon11_;

	/// <summary>
	/// statIcon14_, statIcon15_ and statIcon16_ are JSprite rather than JDynamicText, and
	/// OnInitialize finds them by the same bxs strings that the main display uses as their stat
	/// keys.
	/// </summary>
	private JDynamicText statText16_;

	private JSprite statIcon16_;

	private JDynamicText statText14_;

	private JSprite statIcon14_;

	private JDynamicText statText15_;

	private JSprite statIcon15_;

	/// <summary>
	/// Receives the assembled skill text; its size and position are rewritten on every display, the
	/// position by getTextHeight.
	/// </summary>
	private JDynamicText skillDescription_;

	/// <summary>
	/// Holds the first status-effect line; any further lines go to statticons_.
	/// </summary>
	private JDynamicText statusEffects_;

	/// <summary>
	/// Extra status-effect text lines collected in OnInitialize; their count caps how many
	/// BuildStatLines entries can be shown.
	/// </summary>
	private List<JDynamicText> statticons_;

	/// <summary>
	/// Optional; when absent the widgets are children of this object and no scroll refresh is made
	/// after a display.
	/// </summary>
	private JUIScrollableArea scroll_;

	/// <summary>
	/// Parent searched for every stat widget: the scroll area's child when scroll_ exists,
	/// otherwise this object.
	/// </summary>
	private JObject articleHolder_;

	/// <summary>
	/// Optional block filled when the dictionary carries a spell string; spellValues_ and
	/// speSummonIcon_ are its children.
	/// </summary>
	private JObject spellArea_;

	private JDynamicText spellValues_;

	private JSprite speSummonIcon_;

	/// <summary>
	/// Decides whether spellArea_ goes above the stat rows, pushing them down through currHeight,
	/// or after all other content; OnInitialize sets it from which of two child names was found.
	/// </summary>
	private bool spellAreaLast_;

	/// <summary>
	/// The column values are z components read from template widget positions; placeStatRow writes
	/// them back into the z of new positions, so placed items line up with those templates.
	/// </summary>
	private float mainColumnWidth;

	private float iconColumnWidth;

	private float mainTextColumnWidth;

	private float textColumnWidth;

	/// <summary>
	/// Vertical step between row groups, taken from the w gap of two template rows; getRowY
	/// multiplies it by the floored row quotient.
	/// </summary>
	private float rowHeight;

	/// <summary>
	/// Reference y for the first row group, recomputed at the start of every display as one
	/// rowHeight below the .y of this object's __n7eddc22b5fb2e3edcb7fbd4f().
	/// </summary>
	private float topY;

	public DFPartyStat()
	{
	}

	/// <summary>
	/// Binds every widget once and measures the layout; a stat widget that is not found stays null,
	/// and its row is skipped by later displays.
	/// </summary>
	public override void OnInitialize()
	{
		// A direct cast lets a null result through, and null here selects the non-scrolling layout
		// below.
		scroll_ = (JUIScrollableArea)((JObject)this).FindChild(SecondaryResourceLoader.bxs(15561));
		if (scroll_ != null)
		{
			articleHolder_ = ((JObject)scroll_).FindChild(SecondaryResourceLoader.bxs(15582));
		}
		else
		{
			articleHolder_ = this;
		}
		// These lookups use 'as', so a child of another type becomes null and its row is skipped;
		// from statText16_ on, direct casts are used, which throw on a child of the wrong type.
		statText0_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195031)) as JDynamicText;
		statIcon0_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195084)) as JDynamicText;
		statText1_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195125)) as JDynamicText;
		statIcon1_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195176)) as JDynamicText;
		statText5_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195215)) as JDynamicText;
		statIcon5_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195254)) as JDynamicText;
		statText2_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195281)) as JDynamicText;
		statIcon2_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195322)) as JDynamicText;
		statText3_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195351)) as JDynamicText;
		statIcon3_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195394)) as JDynamicText;
		statText4_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195425)) as JDynamicText;
		statIcon4_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195474)) as JDynamicText;
		statText13_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195511)) as JDynamicText;
		statIcon13_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195566)) as JDynamicText;
		statText9_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195609)) as JDynamicText;
		statIcon9_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195664)) as JDynamicText;
		statText12_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195707)) as JDynamicText;
		statIcon12_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195756)) as JDynamicText;
		statText10_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195793)) as JDynamicText;
		statIcon10_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195846)) as JDynamicText;
		statText8_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195887)) as JDynamicText;
		statIcon8_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195934)) as JDynamicText;
		statText6_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(195969)) as JDynamicText;
		statIcon6_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(196014)) as JDynamicText;
		statText7_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(196047)) as JDynamicText;
		statIcon7_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(196088)) as JDynamicText;
		statText11_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(196117)) as JDynamicText;
		statIcon11_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(196170)) as JDynamicText;
		statText16_ = (JDynamicText)articleHolder_.FindChild(SecondaryResourceLoader.bxs(196211));
		statIcon16_ = (JSprite)articleHolder_.FindChild(SecondaryResourceLoader.bxs(11080));
		statText14_ = (JDynamicText)articleHolder_.FindChild(SecondaryResourceLoader.bxs(196232));
		statIcon14_ = (JSprite)articleHolder_.FindChild(SecondaryResourceLoader.bxs(11058));
		statText15_ = (JDynamicText)articleHolder_.FindChild(SecondaryResourceLoader.bxs(196253));
		statIcon15_ = (JSprite)articleHolder_.FindChild(SecondaryResourceLoader.bxs(14782));
		skillDescription_ = (JDynamicText)articleHolder_.FindChild(SecondaryResourceLoader.bxs(196276));
		statusEffects_ = (JDynamicText)articleHolder_.FindChild(SecondaryResourceLoader.bxs(196297));
		// statusEffects_ gets an initial visibility, size and word-wrap setting from bxn values;
		// every display later overrides its visibility and size.
		if (statusEffects_ != null)
		{
			((JObject)statusEffects_).SetVisible(EmbeddedResourceLoader.bxn(168648) != 0);
			((JObject)statusEffects_).SetSize(new Vector4(EmbeddedResourceLoader.bxn(168652), EmbeddedResourceLoader.bxn(168656), EmbeddedResourceLoader.bxn(168660), EmbeddedResourceLoader.bxn(168664)));
			statusEffects_.word_wrap_ = EmbeddedResourceLoader.bxn(168668) != 0;
		}
		statticons_ = new List<JDynamicText>();
		int num = EmbeddedResourceLoader.bxn(168672);
		JDynamicText jDynamicText;
		// Names are a bxs prefix plus a counter that starts at a bxn value and advances by a bxn
		// step, and the first missing name ends the search; if the counter stepped 0, 1, 2 and
		// only prefix+0, prefix+1 and prefix+3 existed, just two lines would be collected.
		for (jDynamicText = (JDynamicText)articleHolder_.FindChild(SecondaryResourceLoader.bxs(196318) + num); jDynamicText != null; jDynamicText = (JDynamicText)articleHolder_.FindChild(SecondaryResourceLoader.bxs(196318) + num))
		{
			statticons_.Add(jDynamicText);
			num += EmbeddedResourceLoader.bxn(168676);
		}
		// Two child names are tried for the spell area, and spellAreaLast_ gets a different bxn
		// value depending on which one matched, so the child's name decides where the area is
		// placed.
		spellArea_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(7890));
		spellAreaLast_ = EmbeddedResourceLoader.bxn(168680) != 0;
		if (spellArea_ == null)
		{
			spellArea_ = articleHolder_.FindChild(SecondaryResourceLoader.bxs(196341));
			if (spellArea_ != null)
			{
				spellAreaLast_ = EmbeddedResourceLoader.bxn(168684) != 0;
			}
		}
		if (spellArea_ != null)
		{
			spellValues_ = (JDynamicText)spellArea_.FindChild(SecondaryResourceLoader.bxs(146753));
			speSummonIcon_ = (JSprite)spellArea_.FindChild(SecondaryResourceLoader.bxs(14419));
		}
		// Each layout value starts from a bxn fallback that is replaced by a template widget's
		// position when that widget exists.
		mainColumnWidth = EmbeddedResourceLoader.bxn(168688);
		if (statIcon5_ != null)
		{
			mainColumnWidth = ((JObject)statIcon5_).GetPosition().z;
		}
		iconColumnWidth = EmbeddedResourceLoader.bxn(168692);
		if (statText2_ != null)
		{
			iconColumnWidth = ((JObject)statIcon2_).GetPosition().z;
		}
		mainTextColumnWidth = EmbeddedResourceLoader.bxn(168696);
		if (statText5_ != null)
		{
			mainTextColumnWidth = ((JObject)statText5_).GetPosition().z;
		}
		textColumnWidth = EmbeddedResourceLoader.bxn(168700);
		if (statText2_ != null)
		{
			textColumnWidth = ((JObject)statText2_).GetPosition().z;
		}
		// rowHeight is statText5_'s w minus statText3_'s w; if they sit at 120 and 90, rowHeight
		// is 30 and each step of the row quotient in getRowY subtracts 30 more.
		rowHeight = EmbeddedResourceLoader.bxn(168704);
		if (statText5_ != null && statText3_ != null)
		{
			rowHeight = ((JObject)statText5_).GetPosition().w - ((JObject)statText3_).GetPosition().w;
		}
	}

	/// <summary>
	/// Shows one step's full stats: every base value comes from the step's getters, no difference
	/// dictionary is passed, and the step is wrapped into StepWeights so its buffs appear as
	/// status-effect lines.
	/// </summary>
	public virtual void __n341d5a280d9c5b4ee1ddfed4(TutorialStep step)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// Only this first key has a bxn value added to the step's value before display.
		dictionary[SecondaryResourceLoader.bxs(130107)] = step.__nb9540e7f07b10cab6fdfd23c() + EmbeddedResourceLoader.bxn(168708);
		dictionary[SecondaryResourceLoader.bxs(154728)] = step.__n83891d7fe85c33e52c8b4e58();
		dictionary[SecondaryResourceLoader.bxs(17788)] = step.__n7bbf3d30ce40a6175e078d7e();
		dictionary[SecondaryResourceLoader.bxs(11021)] = step.__necb43e37e6d9a1fe4ea61cb8();
		dictionary[SecondaryResourceLoader.bxs(7964)] = step.__nf0d945d170deefb36bf8b325();
		dictionary[SecondaryResourceLoader.bxs(194222)] = step.__n07589b8f4ca8f3637634d614();
		dictionary[SecondaryResourceLoader.bxs(15049)] = step.__n681952bf0a0f7ca811b5e07c();
		dictionary[SecondaryResourceLoader.bxs(96229)] = step.__na5b4ea356459799e7a686f0e();
		dictionary[SecondaryResourceLoader.bxs(97680)] = step.__n54a4c5f72d2f5905651d1487();
		dictionary[SecondaryResourceLoader.bxs(156081)] = step.__n2e79bce0ab075da3ea0aaa8a();
		dictionary[SecondaryResourceLoader.bxs(7129)] = step.__n02f4d0509942c6181f37f081();
		dictionary[SecondaryResourceLoader.bxs(196382)] = step.__n471c3cec4a5849072570e14a();
		dictionary[SecondaryResourceLoader.bxs(7890)] = step.__n68aa2e2ee5dff96e3355e6c7();
		// Per-output values are keyed by the GameConfig.OutKeys strings themselves, and the main
		// display gives an icon offset to any of its own keys that appears in OutKeys.
		for (int i = EmbeddedResourceLoader.bxn(168712); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.bxn(168716))
		{
			dictionary[GameConfig.OutKeys[i]] = step.__naebd54197f941f2940dc67e5(GameConfig.OutKeys[i]);
		}
		topY = ((JObject)this).__n7eddc22b5fb2e3edcb7fbd4f().y - rowHeight;
		TutorialStep[] steps = new TutorialStep[EmbeddedResourceLoader.bxn(168720)];
		steps[EmbeddedResourceLoader.bxn(168724)] = step;
		// StepWeights is built from an array holding this step at one slot, with any other slots
		// left null, and a null dictionary; the main display turns it into text through
		// BuildStatLines.
		StepWeights buffs_ = new StepWeights(steps, (Dictionary<string, int>)null, EmbeddedResourceLoader.bxn(168728));
		__n341d5a280d9c5b4ee1ddfed4(dictionary, null, buffs_, null, EmbeddedResourceLoader.bxn(168732) != 0, EmbeddedResourceLoader.bxn(168736) != 0);
	}

	/// <summary>
	/// Named entry point that forwards to the single-step overload.
	/// </summary>
	public virtual void SetCharacter(TutorialStep step) { __n341d5a280d9c5b4ee1ddfed4(step); }

	/// <summary>
	/// Named entry point that passes every argument unchanged to the main display overload.
	/// </summary>
	public virtual void ShowStats(Dictionary<string, object> dict, Dictionary<string, float> dict2, StepWeights buffs, StepWeights spellBuffs, bool symmetricalParameter, bool forRepair) { __n341d5a280d9c5b4ee1ddfed4(dict, dict2, buffs, spellBuffs, symmetricalParameter, forRepair); }

	/// <summary>
	/// Previews an advance of howMany: dict holds the current values, and dict2 holds for each stat
	/// the getter's result at num + howMany minus its current result, so rows show the current
	/// value together with the change.
	/// </summary>
	public virtual void __nbf0eb5eff84903cf0c13a520(TutorialStep step, int howMany)
	{
		// num is the step's current value from this getter; the other getters, called with num +
		// howMany, return their values at the advanced point.
		int num = step.__n83891d7fe85c33e52c8b4e58();
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		Dictionary<string, float> dictionary2 = new Dictionary<string, float>();
		dictionary[SecondaryResourceLoader.bxs(154728)] = num;
		dictionary[SecondaryResourceLoader.bxs(17788)] = step.__n7bbf3d30ce40a6175e078d7e();
		dictionary[SecondaryResourceLoader.bxs(11021)] = step.__necb43e37e6d9a1fe4ea61cb8();
		dictionary[SecondaryResourceLoader.bxs(156081)] = step.__n2e79bce0ab075da3ea0aaa8a();
		dictionary[SecondaryResourceLoader.bxs(7964)] = step.__nf0d945d170deefb36bf8b325();
		dictionary[SecondaryResourceLoader.bxs(15049)] = step.__n681952bf0a0f7ca811b5e07c();
		for (int i = EmbeddedResourceLoader.bxn(168740); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.bxn(168744))
		{
			dictionary[GameConfig.OutKeys[i]] = step.__naebd54197f941f2940dc67e5(GameConfig.OutKeys[i]);
		}
		// With num 5 and howMany 3, each difference is getter(8) - getter(); a current 120 and an
		// advanced 140 store 20, and the row shows 120 or 140 depending on the symmetrical flag,
		// with 20 as the difference.
		dictionary2[SecondaryResourceLoader.bxs(154728)] = (float)howMany;
		dictionary2[SecondaryResourceLoader.bxs(17788)] = (float)(step.__n7bbf3d30ce40a6175e078d7e(num + howMany) - step.__n7bbf3d30ce40a6175e078d7e());
		dictionary2[SecondaryResourceLoader.bxs(11021)] = (float)(step.__necb43e37e6d9a1fe4ea61cb8(num + howMany) - step.__necb43e37e6d9a1fe4ea61cb8());
		dictionary2[SecondaryResourceLoader.bxs(7964)] = (float)(step.__nf0d945d170deefb36bf8b325(num + howMany) - step.__nf0d945d170deefb36bf8b325());
		dictionary2[SecondaryResourceLoader.bxs(156081)] = (float)(step.__n2e79bce0ab075da3ea0aaa8a(num + howMany) - step.__n2e79bce0ab075da3ea0aaa8a());
		dictionary2[SecondaryResourceLoader.bxs(15049)] = step.__n681952bf0a0f7ca811b5e07c(num + howMany) - step.__n681952bf0a0f7ca811b5e07c();
		for (int i = EmbeddedResourceLoader.bxn(168748); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.bxn(168752))
		{
			dictionary2[GameConfig.OutKeys[i]] = (float)(step.__naebd54197f941f2940dc67e5(GameConfig.OutKeys[i], num + howMany) - step.__naebd54197f941f2940dc67e5(GameConfig.OutKeys[i]));
		}
		// No StepWeights are passed, so the status-effect section hides statusEffects_.
		__n341d5a280d9c5b4ee1ddfed4(dictionary, dictionary2, null, null, EmbeddedResourceLoader.bxn(168756) != 0, EmbeddedResourceLoader.bxn(168760) != 0);
	}

	/// <summary>
	/// Convenience overload with no differences, no buffs and the symmetrical flag taken from a bxn
	/// value.
	/// </summary>
	public virtual void __n341d5a280d9c5b4ee1ddfed4(Dictionary<string, object> dict, bool forRepair)
	{
		__n341d5a280d9c5b4ee1ddfed4(dict, null, null, null, EmbeddedResourceLoader.bxn(168764) != 0, forRepair);
	}

	/// <summary>
	/// Same as the previous overload but passes dict2 through, so rows can show differences.
	/// </summary>
	public virtual void __n341d5a280d9c5b4ee1ddfed4(Dictionary<string, object> dict, Dictionary<string, float> dict2, bool forRepair)
	{
		__n341d5a280d9c5b4ee1ddfed4(dict, dict2, null, null, EmbeddedResourceLoader.bxn(168768) != 0, forRepair);
	}

	/// <summary>
	/// Builds a comparison view for selected stats: each entry of typesAndValues that matches a
	/// fixed tag copies the step's current value into dict and a figure from
	/// __n50d169ca173b4bf8b8660e31() into dict2 under a separate key.
	/// </summary>
	public virtual void __n9d63c9ae08ae7ee3ddee375d(TutorialStep step, string[] typesAndValues)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		Dictionary<string, float> dictionary2 = new Dictionary<string, float>();
		// A null array leaves both dictionaries empty, so every stat row is hidden and only the
		// step's buffs are listed.
		if (typesAndValues != null)
		{
			// The loop advances by a bxn stride, so only the entries it lands on are compared with
			// the tags; an entry that matches no tag adds nothing.
			for (int i = EmbeddedResourceLoader.bxn(168772); i < typesAndValues.Length; i += EmbeddedResourceLoader.bxn(168848))
			{
				// String == compares content, and the else-if chain stops at the first matching
				// tag, but the OutKeys loop below still runs for every visited entry.
				if (typesAndValues[i] == SecondaryResourceLoader.bxs(96554))
				{
					dictionary[SecondaryResourceLoader.bxs(17788)] = step.__n7bbf3d30ce40a6175e078d7e();
					dictionary2[SecondaryResourceLoader.bxs(196415)] = (float)step.__n50d169ca173b4bf8b8660e31().__nf0d945d170deefb36bf8b325();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96772))
				{
					dictionary[SecondaryResourceLoader.bxs(17788)] = step.__n7bbf3d30ce40a6175e078d7e();
					// This form stores (v - c) * k from two bxn values, so a v equal to c stores
					// zero; tags in the same pair write the same dict key and differ only in their
					// dict2 key.
					dictionary2[SecondaryResourceLoader.bxs(196428)] = (step.__n50d169ca173b4bf8b8660e31().__n07589b8f4ca8f3637634d614() - EmbeddedResourceLoader.bxn(168776)) * EmbeddedResourceLoader.bxn(168780);
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96531))
				{
					dictionary[SecondaryResourceLoader.bxs(11021)] = step.__necb43e37e6d9a1fe4ea61cb8();
					dictionary2[SecondaryResourceLoader.bxs(196441)] = (float)step.__n50d169ca173b4bf8b8660e31().__na5b4ea356459799e7a686f0e();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96749))
				{
					dictionary[SecondaryResourceLoader.bxs(11021)] = step.__necb43e37e6d9a1fe4ea61cb8();
					dictionary2[SecondaryResourceLoader.bxs(196456)] = (step.__n50d169ca173b4bf8b8660e31().__n2e79bce0ab075da3ea0aaa8a() - EmbeddedResourceLoader.bxn(168784)) * EmbeddedResourceLoader.bxn(168788);
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96600))
				{
					dictionary[SecondaryResourceLoader.bxs(156081)] = step.__n2e79bce0ab075da3ea0aaa8a();
					dictionary2[SecondaryResourceLoader.bxs(196471)] = (float)step.__n50d169ca173b4bf8b8660e31().__n54a4c5f72d2f5905651d1487();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96818))
				{
					dictionary[SecondaryResourceLoader.bxs(156081)] = step.__n2e79bce0ab075da3ea0aaa8a();
					dictionary2[SecondaryResourceLoader.bxs(196486)] = (step.__n50d169ca173b4bf8b8660e31().__naebd54197f941f2940dc67e5() - EmbeddedResourceLoader.bxn(168792)) * EmbeddedResourceLoader.bxn(168796);
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96575))
				{
					dictionary[SecondaryResourceLoader.bxs(7964)] = step.__nf0d945d170deefb36bf8b325();
					dictionary2[SecondaryResourceLoader.bxs(196501)] = (float)step.__n50d169ca173b4bf8b8660e31().__n7bbf3d30ce40a6175e078d7e();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96793))
				{
					dictionary[SecondaryResourceLoader.bxs(7964)] = step.__nf0d945d170deefb36bf8b325();
					dictionary2[SecondaryResourceLoader.bxs(196518)] = (step.__n50d169ca173b4bf8b8660e31().__n681952bf0a0f7ca811b5e07c() - EmbeddedResourceLoader.bxn(168800)) * EmbeddedResourceLoader.bxn(168804);
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96652))
				{
					dictionary[SecondaryResourceLoader.bxs(97680)] = step.__n54a4c5f72d2f5905651d1487();
					dictionary2[SecondaryResourceLoader.bxs(196535)] = (float)step.__n50d169ca173b4bf8b8660e31().__nc24025b9242182ff1ca35ba5();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96870))
				{
					dictionary[SecondaryResourceLoader.bxs(97680)] = step.__n54a4c5f72d2f5905651d1487();
					dictionary2[SecondaryResourceLoader.bxs(196554)] = (step.__n50d169ca173b4bf8b8660e31().__n57919815ac602d27936064c4() - EmbeddedResourceLoader.bxn(168808)) * EmbeddedResourceLoader.bxn(168812);
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96679))
				{
					dictionary[SecondaryResourceLoader.bxs(96229)] = step.__na5b4ea356459799e7a686f0e();
					dictionary2[SecondaryResourceLoader.bxs(196573)] = step.__n50d169ca173b4bf8b8660e31().__ne422890f83df8359158dde7b();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96623))
				{
					dictionary[SecondaryResourceLoader.bxs(194222)] = step.__n07589b8f4ca8f3637634d614();
					dictionary2[SecondaryResourceLoader.bxs(196596)] = step.__n50d169ca173b4bf8b8660e31().__nc9fa0f374b0817113c811bd1();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96841))
				{
					dictionary[SecondaryResourceLoader.bxs(194222)] = step.__n07589b8f4ca8f3637634d614();
					dictionary2[SecondaryResourceLoader.bxs(196627)] = (step.__n50d169ca173b4bf8b8660e31().__ncf9727309c457cc9ea76b82f() - EmbeddedResourceLoader.bxn(168824)) * EmbeddedResourceLoader.bxn(168828);
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96716))
				{
					dictionary[SecondaryResourceLoader.bxs(15049)] = step.__n681952bf0a0f7ca811b5e07c();
					dictionary2[SecondaryResourceLoader.bxs(196658)] = step.__n50d169ca173b4bf8b8660e31().__n843c31b0edd6b40adaecd13c();
				}
				else if (typesAndValues[i] == SecondaryResourceLoader.bxs(96934))
				{
					dictionary[SecondaryResourceLoader.bxs(15049)] = step.__n681952bf0a0f7ca811b5e07c();
					dictionary2[SecondaryResourceLoader.bxs(196689)] = (step.__n50d169ca173b4bf8b8660e31().__n080b7f877def42fe90731289() - EmbeddedResourceLoader.bxn(168832)) * EmbeddedResourceLoader.bxn(168836);
				}
				// A suffixed dict2 key is read by the main display as a scaled difference for the
				// first suffix and a percent difference for the second, so the suffix chosen here
				// sets the row's formatting; only OutKeys that also appear in the main key list
				// are ever drawn.
				for (int j = EmbeddedResourceLoader.bxn(168840); j < GameConfig.OutKeys.Length; j += EmbeddedResourceLoader.bxn(168844))
				{
					if (typesAndValues[i] == GameConfig.OutKeys[j] + SecondaryResourceLoader.bxs(196720))
					{
						dictionary2[GameConfig.OutKeys[j] + SecondaryResourceLoader.bxs(196720)] = (float)step.__n50d169ca173b4bf8b8660e31().__n4d0ee73ed74e8041e76e8998(GameConfig.OutKeys[j]);
					}
					if (typesAndValues[i] == GameConfig.OutKeys[j] + SecondaryResourceLoader.bxs(196729))
					{
						dictionary2[GameConfig.OutKeys[j] + SecondaryResourceLoader.bxs(196729)] = step.__n50d169ca173b4bf8b8660e31().__n0b427acd4088d248408e38b3(GameConfig.OutKeys[j]);
					}
				}
			}
		}
		topY = ((JObject)this).__n7eddc22b5fb2e3edcb7fbd4f().y - rowHeight;
		TutorialStep[] steps = new TutorialStep[EmbeddedResourceLoader.bxn(168852)];
		steps[EmbeddedResourceLoader.bxn(168856)] = step;
		// As in the single-step overload, the step's buffs become status-effect lines.
		StepWeights buffs_ = new StepWeights(steps, (Dictionary<string, int>)null, EmbeddedResourceLoader.bxn(168860));
		__n341d5a280d9c5b4ee1ddfed4(dictionary, dictionary2, buffs_, null, EmbeddedResourceLoader.bxn(168864) != 0, EmbeddedResourceLoader.bxn(168868) != 0);
	}

	/// <summary>
	/// Draws in a fixed order: spell text, an optional leading spell area, stat rows, skill
	/// description, status-effect lines, an optional trailing spell area, then the scroll refresh.
	/// row counts placed slots, currHeight holds the leading spell area's offset and extraHeight
	/// accumulates how far multi-line texts overrun one line; all three feed getRowY, so reordering
	/// the sections shifts every later position.
	/// </summary>
	public virtual void __n341d5a280d9c5b4ee1ddfed4(Dictionary<string, object> dict, Dictionary<string, float> dict2, StepWeights buffs, StepWeights spellBuffs, bool symmetricalParameter, bool forRepair)
	{
		topY = ((JObject)this).__n7eddc22b5fb2e3edcb7fbd4f().y - rowHeight;
		// currHeight keeps this bxn start value unless a leading spell area is placed.
		float currHeight = EmbeddedResourceLoader.bxn(168872);
		string text = null;
		string text2 = null;
		// The spell value is read with 'as', so a non-string value counts as no spell.
		if (dict != null && dict.ContainsKey(SecondaryResourceLoader.bxs(7890)))
		{
			text = dict[SecondaryResourceLoader.bxs(7890)] as string;
		}
		if (text != null)
		{
			// text2 is the StringTable2.rkj result; the spell area is filled only when it is
			// non-null, and it also names the sprite given to speSummonIcon_.
			text2 = StringTable2.rkj(text);
		}
		if (spellArea_ != null && text != null && text2 != null)
		{
			// Markers are tested in order with IndexOf and the first match wins, so a string
			// holding two markers takes the earlier branch. Numeric branches parse an id from text
			// after a fixed offset, look up a value in GameConfig.rkb() and round value times a
			// factor; a product of 12.6 shows 13, while 12.5 shows 12, since Mathf.Round rounds
			// halves to the even integer.
			if (text.IndexOf(SecondaryResourceLoader.bxs(171505)) >= EmbeddedResourceLoader.bxn(168876))
			{
				int id = UnityScript.Lang.UnityBuiltins.parseInt(text.Substring(EmbeddedResourceLoader.bxn(168880)));
				float value = GameConfig.rkb().__n25dfd29c09617dcc9852281c(id);
				int rounded = (int)Mathf.Round(value * EmbeddedResourceLoader.bxn(168884));
				// Ids at or above the value from GameConfig.rkb().__n7eddc22b5fb2e3edcb7fbd4f()
				// use one string code and lower ids another; both receive the same rounded value.
				if (id >= GameConfig.rkb().__n7eddc22b5fb2e3edcb7fbd4f())
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(168888)];
					args[EmbeddedResourceLoader.bxn(168892)] = rounded.ToString();
					spellValues_.SetStringCode(SecondaryResourceLoader.bxs(196738), args);
				}
				else
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(168896)];
					args[EmbeddedResourceLoader.bxn(168900)] = rounded.ToString();
					spellValues_.SetStringCode(SecondaryResourceLoader.bxs(196793), args);
				}
			}
			else if (text.IndexOf(SecondaryResourceLoader.bxs(171543)) >= EmbeddedResourceLoader.bxn(168904))
			{
				int id = UnityScript.Lang.UnityBuiltins.parseInt(text.Substring(EmbeddedResourceLoader.bxn(168908)));
				float value = GameConfig.rkb().__n1e41fa5a397c649fafed65ef(id);
				int rounded = (int)Mathf.Round(value * EmbeddedResourceLoader.bxn(168912));
				string[] args = new string[EmbeddedResourceLoader.bxn(168916)];
				args[EmbeddedResourceLoader.bxn(168920)] = rounded.ToString();
				spellValues_.SetStringCode(SecondaryResourceLoader.bxs(196848), args);
			}
			else if (text.IndexOf(SecondaryResourceLoader.bxs(171738)) >= EmbeddedResourceLoader.bxn(168924))
			{
				int id = UnityScript.Lang.UnityBuiltins.parseInt(text.Substring(EmbeddedResourceLoader.bxn(168928)));
				float value = GameConfig.rkb().__ne9619023f7ad0507ccc2f44d(id);
				int rounded = (int)Mathf.Round(value * EmbeddedResourceLoader.bxn(168932));
				// Here the string code is chosen by a fixed-position substring of text rather than
				// by the id.
				if (text.Substring(EmbeddedResourceLoader.bxn(168936), EmbeddedResourceLoader.bxn(168940)) == SecondaryResourceLoader.bxs(196909))
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(168944)];
					args[EmbeddedResourceLoader.bxn(168948)] = rounded.ToString();
					spellValues_.SetStringCode(SecondaryResourceLoader.bxs(196914), args);
				}
				else
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(168952)];
					args[EmbeddedResourceLoader.bxn(168956)] = rounded.ToString();
					spellValues_.SetStringCode(SecondaryResourceLoader.bxs(196969), args);
				}
			}
			else if (text.IndexOf(SecondaryResourceLoader.bxs(197024)) >= EmbeddedResourceLoader.bxn(168960))
			{
				// This marker and the next show a fixed string code with no arguments.
				spellValues_.SetStringCode(SecondaryResourceLoader.bxs(197035));
			}
			else if (text.IndexOf(SecondaryResourceLoader.bxs(197084)) >= EmbeddedResourceLoader.bxn(168964))
			{
				spellValues_.SetStringCode(SecondaryResourceLoader.bxs(197093));
			}
			else if (text.IndexOf(SecondaryResourceLoader.bxs(171518)) >= EmbeddedResourceLoader.bxn(168968))
			{
				int id = UnityScript.Lang.UnityBuiltins.parseInt(text.Substring(EmbeddedResourceLoader.bxn(168972)));
				// This branch passes two arguments, a count and a rounded value, both looked up by
				// the same id.
				int count = GameConfig.rkb().__nfb8da7eb5b1b399e7321179d(id);
				float value = GameConfig.rkb().__n38b8bc5c86db41a80615b2f4(id);
				int rounded = (int)Mathf.Round(value * EmbeddedResourceLoader.bxn(168976));
				string[] args = new string[EmbeddedResourceLoader.bxn(168980)];
				args[EmbeddedResourceLoader.bxn(168984)] = count.ToString();
				args[EmbeddedResourceLoader.bxn(168988)] = rounded.ToString();
				spellValues_.SetStringCode(SecondaryResourceLoader.bxs(197140), args);
			}
			else if (text.IndexOf(SecondaryResourceLoader.bxs(10991)) >= EmbeddedResourceLoader.bxn(168992))
			{
				int id = UnityScript.Lang.UnityBuiltins.parseInt(text.Substring(EmbeddedResourceLoader.bxn(168996)));
				float value = GameConfig.rkb().__nddab094fcd1ca5f66239f6c3(id);
				int rounded = (int)Mathf.Round(value * EmbeddedResourceLoader.bxn(169000));
				string[] args = new string[EmbeddedResourceLoader.bxn(169004)];
				args[EmbeddedResourceLoader.bxn(169008)] = rounded.ToString();
				spellValues_.SetStringCode(SecondaryResourceLoader.bxs(197203), args);
			}
			// The icon and visibility are set even when no marker matched, and in that case
			// spellValues_ keeps whatever text it held from the previous display.
			speSummonIcon_.SetSprite5(text2);
			spellArea_.SetVisible(EmbeddedResourceLoader.bxn(169012) != 0);
		}
		// Leading placement: the area goes at the y that getRowY gives for bxn arguments, and the
		// area's .y from __n7eddc22b5fb2e3edcb7fbd4f() becomes currHeight, which getRowY subtracts
		// from every later row so the stats start below the area.
		if (spellArea_ != null && text != null && text2 != null && !spellAreaLast_)
		{
			float areaY = getRowY(EmbeddedResourceLoader.bxn(169016), EmbeddedResourceLoader.bxn(169020));
			currHeight = spellArea_.__n7eddc22b5fb2e3edcb7fbd4f().y;
			spellArea_.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(169024), EmbeddedResourceLoader.bxn(169028), mainColumnWidth, areaY - currHeight));
		}
		else if (spellArea_ != null && text == null)
		{
			spellArea_.SetVisible(EmbeddedResourceLoader.bxn(169032) != 0);
		}
		// The loop reads keys, icons and texts at the same index, so each index pairs one
		// dictionary key with one icon and one text, and array order is the order in which rows
		// are tried.
		string[] keys = new string[EmbeddedResourceLoader.bxn(169036)];
		keys[EmbeddedResourceLoader.bxn(169040)] = SecondaryResourceLoader.bxs(130107);
		keys[EmbeddedResourceLoader.bxn(169044)] = SecondaryResourceLoader.bxs(154728);
		keys[EmbeddedResourceLoader.bxn(169048)] = SecondaryResourceLoader.bxs(11021);
		keys[EmbeddedResourceLoader.bxn(169052)] = SecondaryResourceLoader.bxs(7964);
		keys[EmbeddedResourceLoader.bxn(169056)] = SecondaryResourceLoader.bxs(197258);
		keys[EmbeddedResourceLoader.bxn(169060)] = SecondaryResourceLoader.bxs(17788);
		keys[EmbeddedResourceLoader.bxn(169064)] = SecondaryResourceLoader.bxs(97680);
		keys[EmbeddedResourceLoader.bxn(169068)] = SecondaryResourceLoader.bxs(156081);
		keys[EmbeddedResourceLoader.bxn(169072)] = SecondaryResourceLoader.bxs(194222);
		keys[EmbeddedResourceLoader.bxn(169076)] = SecondaryResourceLoader.bxs(197273);
		keys[EmbeddedResourceLoader.bxn(169080)] = SecondaryResourceLoader.bxs(15049);
		keys[EmbeddedResourceLoader.bxn(169084)] = SecondaryResourceLoader.bxs(197294);
		keys[EmbeddedResourceLoader.bxn(169088)] = SecondaryResourceLoader.bxs(96229);
		keys[EmbeddedResourceLoader.bxn(169092)] = SecondaryResourceLoader.bxs(197313);
		keys[EmbeddedResourceLoader.bxn(169096)] = SecondaryResourceLoader.bxs(11058);
		keys[EmbeddedResourceLoader.bxn(169100)] = SecondaryResourceLoader.bxs(14782);
		keys[EmbeddedResourceLoader.bxn(169104)] = SecondaryResourceLoader.bxs(11080);
		// Only some entries are assigned; the rest keep the bool default false, meaning no scaling
		// and no suffix for that row.
		bool[] scaleValues = new bool[EmbeddedResourceLoader.bxn(169108)];
		scaleValues[EmbeddedResourceLoader.bxn(169112)] = EmbeddedResourceLoader.bxn(169116) != 0;
		scaleValues[EmbeddedResourceLoader.bxn(169120)] = EmbeddedResourceLoader.bxn(169124) != 0;
		scaleValues[EmbeddedResourceLoader.bxn(169128)] = EmbeddedResourceLoader.bxn(169132) != 0;
		scaleValues[EmbeddedResourceLoader.bxn(169136)] = EmbeddedResourceLoader.bxn(169140) != 0;
		scaleValues[EmbeddedResourceLoader.bxn(169144)] = EmbeddedResourceLoader.bxn(169148) != 0;
		scaleValues[EmbeddedResourceLoader.bxn(169152)] = EmbeddedResourceLoader.bxn(169156) != 0;
		JObject[] icons = new JObject[EmbeddedResourceLoader.bxn(169160)];
		icons[EmbeddedResourceLoader.bxn(169164)] = statIcon0_;
		icons[EmbeddedResourceLoader.bxn(169168)] = statIcon1_;
		icons[EmbeddedResourceLoader.bxn(169172)] = statIcon2_;
		icons[EmbeddedResourceLoader.bxn(169176)] = statIcon3_;
		icons[EmbeddedResourceLoader.bxn(169180)] = statIcon4_;
		icons[EmbeddedResourceLoader.bxn(169184)] = statIcon5_;
		icons[EmbeddedResourceLoader.bxn(169188)] = statIcon6_;
		icons[EmbeddedResourceLoader.bxn(169192)] = statIcon7_;
		icons[EmbeddedResourceLoader.bxn(169196)] = statIcon8_;
		icons[EmbeddedResourceLoader.bxn(169200)] = statIcon9_;
		icons[EmbeddedResourceLoader.bxn(169204)] = statIcon10_;
		icons[EmbeddedResourceLoader.bxn(169208)] = statIcon11_;
		icons[EmbeddedResourceLoader.bxn(169212)] = statIcon12_;
		icons[EmbeddedResourceLoader.bxn(169216)] = statIcon13_;
		icons[EmbeddedResourceLoader.bxn(169220)] = statIcon14_;
		icons[EmbeddedResourceLoader.bxn(169224)] = statIcon15_;
		icons[EmbeddedResourceLoader.bxn(169228)] = statIcon16_;
		JDynamicText[] texts = new JDynamicText[EmbeddedResourceLoader.bxn(169232)];
		texts[EmbeddedResourceLoader.bxn(169236)] = statText0_;
		texts[EmbeddedResourceLoader.bxn(169240)] = statText1_;
		texts[EmbeddedResourceLoader.bxn(169244)] = statText2_;
		texts[EmbeddedResourceLoader.bxn(169248)] = statText3_;
		texts[EmbeddedResourceLoader.bxn(169252)] = statText4_;
		texts[EmbeddedResourceLoader.bxn(169256)] = statText5_;
		texts[EmbeddedResourceLoader.bxn(169260)] = statText6_;
		texts[EmbeddedResourceLoader.bxn(169264)] = statText7_;
		texts[EmbeddedResourceLoader.bxn(169268)] = statText8_;
		texts[EmbeddedResourceLoader.bxn(169272)] = statText9_;
		texts[EmbeddedResourceLoader.bxn(169276)] = statText10_;
		texts[EmbeddedResourceLoader.bxn(169280)] = statText11_;
		texts[EmbeddedResourceLoader.bxn(169284)] = statText12_;
		texts[EmbeddedResourceLoader.bxn(169288)] = statText13_;
		texts[EmbeddedResourceLoader.bxn(169292)] = statText14_;
		texts[EmbeddedResourceLoader.bxn(169296)] = statText15_;
		texts[EmbeddedResourceLoader.bxn(169300)] = statText16_;
		// row advances only for placed rows, so hidden stats leave no gap.
		int row = EmbeddedResourceLoader.bxn(169304);
		for (int index = EmbeddedResourceLoader.bxn(169308); index < keys.Length; index += EmbeddedResourceLoader.bxn(169564))
		{
			if (texts[index] != null)
			{
				((JObject)texts[index]).SetSize(new Vector4(EmbeddedResourceLoader.bxn(169312), EmbeddedResourceLoader.bxn(169316), EmbeddedResourceLoader.bxn(169320), EmbeddedResourceLoader.bxn(169324)));
			}
			if (icons[index] != null)
			{
				icons[index].SetSize(new Vector4(EmbeddedResourceLoader.bxn(169328), EmbeddedResourceLoader.bxn(169332), EmbeddedResourceLoader.bxn(169336), EmbeddedResourceLoader.bxn(169340)));
			}
			// A missing icon skips the row entirely, after the size reset above has already run
			// for its text.
			if (icons[index] == null)
			{
				continue;
			}
			float baseValue = EmbeddedResourceLoader.bxn(169344);
			float diffValue = EmbeddedResourceLoader.bxn(169348);
			bool hasBase = EmbeddedResourceLoader.bxn(169352) != 0;
			bool hasDiff = EmbeddedResourceLoader.bxn(169356) != 0;
			bool diffIsScaled = EmbeddedResourceLoader.bxn(169360) != 0;
			bool diffIsPercent = EmbeddedResourceLoader.bxn(169364) != 0;
			// A null dict hides every row that has an icon and places nothing.
			if (dict == null)
			{
				((JObject)texts[index]).SetVisible(EmbeddedResourceLoader.bxn(169368) != 0);
				icons[index].SetVisible(EmbeddedResourceLoader.bxn(169372) != 0);
				continue;
			}
			if (dict.ContainsKey(keys[index]))
			{
				// DefaultOptions.stj turns the stored object into a float; a missing key leaves
				// hasBase and baseValue at their bxn starting values.
				baseValue = DefaultOptions.stj(dict[keys[index]]);
				hasBase = EmbeddedResourceLoader.bxn(169376) != 0;
			}
			// Differences are looked up by the exact key, then the key with the scaled suffix,
			// then the key with the percent suffix; only the first found is used, so a stat with
			// both suffixed entries shows just the scaled one.
			if (dict2 != null)
			{
				if (dict2.ContainsKey(keys[index]))
				{
					diffValue = dict2[keys[index]];
					hasDiff = EmbeddedResourceLoader.bxn(169380) != 0;
				}
				else if (dict2.ContainsKey(keys[index] + SecondaryResourceLoader.bxs(196720)))
				{
					diffValue = dict2[keys[index] + SecondaryResourceLoader.bxs(196720)];
					hasDiff = EmbeddedResourceLoader.bxn(169384) != 0;
					diffIsScaled = EmbeddedResourceLoader.bxn(169388) != 0;
				}
				else if (dict2.ContainsKey(keys[index] + SecondaryResourceLoader.bxs(196729)))
				{
					diffValue = dict2[keys[index] + SecondaryResourceLoader.bxs(196729)];
					hasDiff = EmbeddedResourceLoader.bxn(169392) != 0;
					diffIsPercent = EmbeddedResourceLoader.bxn(169396) != 0;
				}
			}
			if (texts[index] == null || icons[index] == null)
			{
				continue;
			}
			// Rows with neither a base nor a difference are hidden.
			if (!hasBase && !hasDiff)
			{
				((JObject)texts[index]).SetVisible(EmbeddedResourceLoader.bxn(169400) != 0);
				icons[index].SetVisible(EmbeddedResourceLoader.bxn(169404) != 0);
				continue;
			}
			// Rows whose base and difference both equal the bxn comparison value are hidden too,
			// unless forRepair keeps them on screen.
			if (baseValue == EmbeddedResourceLoader.bxn(169408) && diffValue == EmbeddedResourceLoader.bxn(169412) && !forRepair)
			{
				((JObject)texts[index]).SetVisible(EmbeddedResourceLoader.bxn(169416) != 0);
				icons[index].SetVisible(EmbeddedResourceLoader.bxn(169420) != 0);
				continue;
			}
			((JObject)texts[index]).SetVisible(EmbeddedResourceLoader.bxn(169424) != 0);
			icons[index].SetVisible(EmbeddedResourceLoader.bxn(169428) != 0);
			((JObject)texts[index]).SetSize(new Vector4(EmbeddedResourceLoader.bxn(169432), EmbeddedResourceLoader.bxn(169436), EmbeddedResourceLoader.bxn(169440), EmbeddedResourceLoader.bxn(169444)));
			icons[index].SetSize(new Vector4(EmbeddedResourceLoader.bxn(169448), EmbeddedResourceLoader.bxn(169452), EmbeddedResourceLoader.bxn(169456), EmbeddedResourceLoader.bxn(169460)));
			// With symmetricalParameter the shown total already includes the difference: base 120
			// and difference 20 show 140, otherwise 120, and the difference text is 20 either way.
			float total = baseValue;
			if (symmetricalParameter)
			{
				total += diffValue;
			}
			// Scaled rows multiply the total and the difference by the same bxn factor; only the
			// total text gets the bxs suffix here.
			if (scaleValues[index])
			{
				total *= EmbeddedResourceLoader.bxn(169464);
				diffValue *= EmbeddedResourceLoader.bxn(169468);
			}
			string valueText = total.ToString(SecondaryResourceLoader.bxs(1526)) + (!scaleValues[index] ? string.Empty : SecondaryResourceLoader.bxs(2519));
			string diffText = diffValue.ToString(SecondaryResourceLoader.bxs(1526));
			// Percent differences always get their suffix, while scaled differences get a
			// different suffix only when the row itself is scaled.
			if (diffIsPercent)
			{
				diffText = diffText + SecondaryResourceLoader.bxs(2519);
			}
			else if (diffIsScaled && scaleValues[index])
			{
				diffText = diffText + SecondaryResourceLoader.bxs(197334);
			}
			// Suffixed differences show only the difference text, with the string code picked by
			// its sign against a bxn threshold; a difference equal to the threshold uses a third
			// code when dict2 exists and plain text otherwise.
			if (diffIsPercent || diffIsScaled)
			{
				if (diffValue > EmbeddedResourceLoader.bxn(169472))
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(169476)];
					args[EmbeddedResourceLoader.bxn(169480)] = diffText;
					texts[index].SetStringCode(SecondaryResourceLoader.bxs(197339), args);
				}
				else if (diffValue < EmbeddedResourceLoader.bxn(169484))
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(169488)];
					args[EmbeddedResourceLoader.bxn(169492)] = diffText;
					texts[index].SetStringCode(SecondaryResourceLoader.bxs(197396), args);
				}
				else if (dict2 != null)
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(169496)];
					args[EmbeddedResourceLoader.bxn(169500)] = diffText;
					texts[index].SetStringCode(SecondaryResourceLoader.bxs(197457), args);
				}
				else
				{
					texts[index].SetText(diffText);
				}
			}
			else if (diffValue > EmbeddedResourceLoader.bxn(169504))
			{
				string code = SecondaryResourceLoader.bxs(197498) + (!symmetricalParameter ? SecondaryResourceLoader.bxs(197539) : string.Empty);
				string[] args = new string[EmbeddedResourceLoader.bxn(169508)];
				args[EmbeddedResourceLoader.bxn(169512)] = valueText;
				args[EmbeddedResourceLoader.bxn(169516)] = diffText;
				texts[index].SetStringCode(code, args);
			}
			else if (diffValue < EmbeddedResourceLoader.bxn(169520))
			{
				string code = SecondaryResourceLoader.bxs(197546) + (!symmetricalParameter ? SecondaryResourceLoader.bxs(197539) : string.Empty);
				string[] args = new string[EmbeddedResourceLoader.bxn(169524)];
				args[EmbeddedResourceLoader.bxn(169528)] = valueText;
				args[EmbeddedResourceLoader.bxn(169532)] = diffText;
				texts[index].SetStringCode(code, args);
			}
			else if (dict2 != null)
			{
				string[] args = new string[EmbeddedResourceLoader.bxn(169536)];
				args[EmbeddedResourceLoader.bxn(169540)] = valueText;
				args[EmbeddedResourceLoader.bxn(169544)] = diffText;
				texts[index].SetStringCode(SecondaryResourceLoader.bxs(197457), args);
			}
			else
			{
				texts[index].SetText(valueText);
			}
			// Placement uses the running row, not index, so visible rows fill the slots in order.
			placeStatRow(row, icons[index], (JObject)texts[index], currHeight);
			// Keys that also appear in GameConfig.OutKeys get an extra icon offset from bxn
			// values.
			if (Array.IndexOf<string>(GameConfig.OutKeys, keys[index]) >= EmbeddedResourceLoader.bxn(169548))
			{
				icons[index].SetOffset(new Vector2(EmbeddedResourceLoader.bxn(169552), EmbeddedResourceLoader.bxn(169556)));
			}
			row += EmbeddedResourceLoader.bxn(169560);
		}
		// The counter is adjusted when its remainder by a bxn divisor equals a bxn value, before
		// the full-width sections below take their positions from it.
		if (row % EmbeddedResourceLoader.bxn(169568) == EmbeddedResourceLoader.bxn(169572))
		{
			row += EmbeddedResourceLoader.bxn(169576);
		}
		// extraHeight gathers how far each multi-line text overruns a single line, and every later
		// getRowY result is shifted by it.
		float extraHeight = EmbeddedResourceLoader.bxn(169580);
		if (skillDescription_ != null)
		{
			// The skill key must hold a WaveData, and the level key, converted by
			// DefaultOptions.cle, is read whenever the skill key is present.
			if (dict != null && dict.ContainsKey(SecondaryResourceLoader.bxs(7129)))
			{
				WaveData skill = dict[SecondaryResourceLoader.bxs(7129)] as WaveData;
				int skillLevel = DefaultOptions.cle(dict[SecondaryResourceLoader.bxs(196382)]);
				int skillValue = skill.__n8f11b05da785e43e713d0377();
				string skillType = skill.__nc555eab45d08845ae9f10d45();
				// The description comes from a localized entry whose key is a bxs prefix plus the
				// skill type; two types replace it below.
				string description = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197591) + skillType);
				((JObject)skillDescription_).SetSize(new Vector4(EmbeddedResourceLoader.bxn(169584), EmbeddedResourceLoader.bxn(169588), -mainColumnWidth * EmbeddedResourceLoader.bxn(169592), EmbeddedResourceLoader.bxn(169596)));
				skillDescription_.word_wrap_ = EmbeddedResourceLoader.bxn(169600) != 0;
				// Every branch below replaces formatArgs; the starting array only keeps its place.
				string[] formatArgs = new string[EmbeddedResourceLoader.bxn(169604)];
				if (skillType == SecondaryResourceLoader.bxs(105212) || skillType == SecondaryResourceLoader.bxs(105164) || skillType == SecondaryResourceLoader.bxs(104236))
				{
					// __n9652595f37edd08c51dfa265(level, index) is read with different index
					// arguments to get several per-level figures, each scaled and rounded, so a
					// scaled 12.6 shows 13.
					float ratio = skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169608));
					string[] args = new string[EmbeddedResourceLoader.bxn(169612)];
					args[EmbeddedResourceLoader.bxn(169616)] = Mathf.Round(ratio * EmbeddedResourceLoader.bxn(169620)).ToString();
					formatArgs = args;
				}
				else if (skillType == SecondaryResourceLoader.bxs(103826) || skillType == SecondaryResourceLoader.bxs(103817))
				{
					// These types also scale the figure by the dict entry under bxs(96229), or by
					// a bxn default when that entry is absent.
					float baseAmount = EmbeddedResourceLoader.bxn(169624);
					if (dict.ContainsKey(SecondaryResourceLoader.bxs(96229)))
					{
						baseAmount = DefaultOptions.stj(dict[SecondaryResourceLoader.bxs(96229)]);
					}
					string[] args = new string[EmbeddedResourceLoader.bxn(169628)];
					args[EmbeddedResourceLoader.bxn(169632)] = Mathf.Round(baseAmount * skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169636)) * EmbeddedResourceLoader.bxn(169640)).ToString();
					formatArgs = args;
				}
				else if (skillType == SecondaryResourceLoader.bxs(97186) || skillType == SecondaryResourceLoader.bxs(105360) || skillType == SecondaryResourceLoader.bxs(105412) || skillType == SecondaryResourceLoader.bxs(105468) || skillType == SecondaryResourceLoader.bxs(106574))
				{
					// This group formats three arguments: two rounded figures and a third figure
					// that is scaled, then rounded.
					int minValue = (int)Mathf.Round(skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169644)));
					int maxValue = (int)Mathf.Round(skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169648)));
					string[] args = new string[EmbeddedResourceLoader.bxn(169652)];
					args[EmbeddedResourceLoader.bxn(169656)] = minValue.ToString();
					args[EmbeddedResourceLoader.bxn(169660)] = maxValue.ToString();
					args[EmbeddedResourceLoader.bxn(169664)] = Mathf.Round(skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169668)) * EmbeddedResourceLoader.bxn(169672)).ToString();
					formatArgs = args;
				}
				else if (skillType == SecondaryResourceLoader.bxs(105520) || skillType == SecondaryResourceLoader.bxs(105582) || skillType == SecondaryResourceLoader.bxs(105766) || skillType == SecondaryResourceLoader.bxs(105674))
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(169676)];
					// The first argument is formatted with the bxs(2492) format string instead of
					// being rounded to an integer.
					float scaled = skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169684)) * EmbeddedResourceLoader.bxn(169688);
					args[EmbeddedResourceLoader.bxn(169680)] = scaled.ToString(SecondaryResourceLoader.bxs(2492));
					args[EmbeddedResourceLoader.bxn(169692)] = Mathf.Round(skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169696)) * EmbeddedResourceLoader.bxn(169700)).ToString();
					formatArgs = args;
				}
				else if (skillType == SecondaryResourceLoader.bxs(105938))
				{
					// This type uses a fixed description entry, and its arguments stay null, which
					// string.Format renders as empty text.
					formatArgs = new string[EmbeddedResourceLoader.bxn(169704)];
					description = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197616));
				}
				else if (skillType == SecondaryResourceLoader.bxs(156052))
				{
					description = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197671));
					string[] args = new string[EmbeddedResourceLoader.bxn(169708)];
					args[EmbeddedResourceLoader.bxn(169712)] = Mathf.Round(skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169716)) * EmbeddedResourceLoader.bxn(169720)).ToString();
					formatArgs = args;
				}
				else
				{
					string[] args = new string[EmbeddedResourceLoader.bxn(169724)];
					args[EmbeddedResourceLoader.bxn(169728)] = Mathf.Round(skill.__n9652595f37edd08c51dfa265(skillLevel, EmbeddedResourceLoader.bxn(169732)) * EmbeddedResourceLoader.bxn(169736)).ToString();
					formatArgs = args;
				}
				// fullText is assembled as header, optional level line, description and value
				// line, joined by bxs separators.
				string fullText = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197722));
				string levelFormat = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(194678) + skill.__nc555eab45d08845ae9f10d45());
				// A missing level format is logged and the level line is left out; the level shown
				// is skillLevel plus a bxn offset.
				if (!string.IsNullOrEmpty(levelFormat))
				{
					string[] levelArgs = new string[EmbeddedResourceLoader.bxn(169740)];
					levelArgs[EmbeddedResourceLoader.bxn(169744)] = (skillLevel + EmbeddedResourceLoader.bxn(169748)).ToString();
					fullText = fullText + (SecondaryResourceLoader.bxs(197759) + string.Format(levelFormat, levelArgs) + SecondaryResourceLoader.bxs(156078));
				}
				else
				{
					Debug.LogError(SecondaryResourceLoader.bxs(194703) + skill.__nc555eab45d08845ae9f10d45());
				}
				// string.Format runs only when the description contains the bxs(127618) marker;
				// otherwise the description is appended unformatted.
				if (description.IndexOf(SecondaryResourceLoader.bxs(127618)) >= EmbeddedResourceLoader.bxn(169752))
				{
					fullText = fullText + (SecondaryResourceLoader.bxs(197766) + string.Format(description, formatArgs));
				}
				else
				{
					fullText = fullText + (SecondaryResourceLoader.bxs(197766) + description);
				}
				string valueFormat = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197771));
				string[] valueArgs = new string[EmbeddedResourceLoader.bxn(169756)];
				valueArgs[EmbeddedResourceLoader.bxn(169760)] = skillValue.ToString();
				fullText = fullText + (SecondaryResourceLoader.bxs(435) + string.Format(valueFormat, valueArgs));
				// The text is laid out at the next slot's y plus the overrun so far; getTextHeight
				// positions it, and any height beyond one font line lowers extraHeight, so a
				// lineHeight of 68 at font size 20 lowers it by 48.
				float lineY = getRowY(row, currHeight) + extraHeight;
				float lineHeight = getTextHeight(fullText, skillDescription_, lineY);
				row += EmbeddedResourceLoader.bxn(169764);
				extraHeight += -lineHeight + skillDescription_.GetFontSize();
				((JObject)skillDescription_).SetVisible(EmbeddedResourceLoader.bxn(169768) != 0);
			}
			else
			{
				((JObject)skillDescription_).SetVisible(EmbeddedResourceLoader.bxn(169772) != 0);
			}
		}
		// Every statticons_ line first gets a bxn visibility before the status section reuses some
		// of them.
		for (int j = EmbeddedResourceLoader.bxn(169776); j < statticons_.Count; j += EmbeddedResourceLoader.bxn(169784))
		{
			((JObject)statticons_[j]).SetVisible(EmbeddedResourceLoader.bxn(169780) != 0);
		}
		if (statusEffects_ != null)
		{
			if (buffs != null)
			{
				List<string> list = BuildStatLines(buffs);
				if (list.Count > EmbeddedResourceLoader.bxn(169788))
				{
					int j = EmbeddedResourceLoader.bxn(169792);
					while (j < list.Count)
					{
						if (j > EmbeddedResourceLoader.bxn(169796) && j - EmbeddedResourceLoader.bxn(169800) > statticons_.Count - EmbeddedResourceLoader.bxn(169804))
						{
							break;
						}
						// Each line is prefixed with a localized header and a separator.
						string text4 = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197816)) + SecondaryResourceLoader.bxs(197766) + list[j];
						JDynamicText jDynamicText = null;
						if (j == 0)
						{
							jDynamicText = statusEffects_;
						}
						else
						{
							jDynamicText = statticons_[j - EmbeddedResourceLoader.bxn(169808)];
						}
						((JObject)jDynamicText).SetSize(new Vector4(EmbeddedResourceLoader.bxn(169812), EmbeddedResourceLoader.bxn(169816), -mainColumnWidth * EmbeddedResourceLoader.bxn(169820), EmbeddedResourceLoader.bxn(169824)));
						jDynamicText.SetText(text4);
						// Each line is laid out like the skill description, and its overrun is
						// added to extraHeight so the next line starts below it.
						float lineY = getRowY(row, currHeight) + extraHeight;
						float lineHeight = getTextHeight(text4, jDynamicText, lineY);
						extraHeight += -lineHeight + jDynamicText.GetFontSize();
						row += EmbeddedResourceLoader.bxn(169828);
						((JObject)jDynamicText).SetVisible(EmbeddedResourceLoader.bxn(169832) != 0);
						j += EmbeddedResourceLoader.bxn(169836);
					}
				}
				else
				{
					((JObject)statusEffects_).SetVisible(EmbeddedResourceLoader.bxn(169840) != 0);
				}
			}
			else
			{
				((JObject)statusEffects_).SetVisible(EmbeddedResourceLoader.bxn(169844) != 0);
			}
		}
		// Trailing placement: the y comes from a slot before the current counter plus all overrun
		// so far, so the area follows the last text line.
		if (spellArea_ != null && text != null && spellAreaLast_)
		{
			float areaY = getRowY(row - EmbeddedResourceLoader.bxn(169848), EmbeddedResourceLoader.bxn(169852)) + extraHeight;
			spellArea_.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(169856), EmbeddedResourceLoader.bxn(169860), mainColumnWidth, areaY - spellArea_.__n7eddc22b5fb2e3edcb7fbd4f().y));
			spellArea_.SetVisible(EmbeddedResourceLoader.bxn(169864) != 0);
		}
		// The scroll area is notified only after all positions are final, then its scroll value is
		// set to a bxn value, so each display starts at the same scroll position.
		if (scroll_ != null)
		{
			scroll_.OnLayoutChanged();
			scroll_.SetScrollValue(EmbeddedResourceLoader.bxn(169868));
		}
	}

	/// <summary>
	/// Measures how tall richText renders in text and moves text into place. It sets a sample
	/// string and takes its bounds height minus the font size as line spacing, then sets richText,
	/// reads back the displayed string through __n452ba1ddef80246c48be7690 and counts its non-empty
	/// pieces after splitting on one separator character. The height is the line count times the
	/// font size plus spacing for a count of gaps derived from it.
	/// </summary>
	private float getTextHeight(string richText, JDynamicText text, float textMaxY)
	{
		// The sample is overwritten right after measuring, so only its bounds survive; a bounds
		// height of 24 at font size 20 gives a spacing of 4.
		string sample = SecondaryResourceLoader.bxs(197845);
		text.SetText(sample);
		float y = text.GetBoundsSize().y;
		float fontSize = text.GetFontSize();
		float spacing = y - fontSize;
		text.SetText(richText);
		string shownText = text.__n452ba1ddef80246c48be7690();
		char[] separators = new char[EmbeddedResourceLoader.bxn(169872)];
		separators[EmbeddedResourceLoader.bxn(169876)] = SecondaryResourceLoader.bxs(4)[EmbeddedResourceLoader.bxn(169880)];
		// Empty pieces, such as those between consecutive separators, are not counted as lines.
		string[] array = shownText.Split(separators);
		int lineCount = EmbeddedResourceLoader.bxn(169884);
		for (int i = EmbeddedResourceLoader.bxn(169888); i < array.Length; i += EmbeddedResourceLoader.bxn(169900))
		{
			if (array[i] != null && array[i].Length > EmbeddedResourceLoader.bxn(169892))
			{
				lineCount += EmbeddedResourceLoader.bxn(169896);
			}
		}
		// The new position's w is textMaxY - height + fontSize; with textMaxY 200, height 68 and
		// font size 20 it becomes 152.
		float height = lineCount * fontSize + (lineCount - EmbeddedResourceLoader.bxn(169904)) * spacing;
		((JObject)text).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(169908), EmbeddedResourceLoader.bxn(169912), mainColumnWidth, textMaxY - height + fontSize));
		return height;
	}

	/// <summary>
	/// Converts StepWeights totals into localized lines: each figure is scaled by a bxn factor,
	/// rounded and listed only when above its threshold. The list keeps the order of the checks,
	/// which matters because the status section drops lines from the end when it runs out of
	/// widgets. It uses no instance fields, so it works without an initialized panel.
	/// </summary>
	public static List<string> BuildStatLines(StepWeights buffs)
	{
		List<string> list = new List<string>();
		int amount1 = (int)Mathf.Round(buffs.__nc555eab45d08845ae9f10d45() * EmbeddedResourceLoader.bxn(169916));
		if (amount1 > EmbeddedResourceLoader.bxn(169920))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197848));
			string[] args = new string[EmbeddedResourceLoader.bxn(169924)];
			args[EmbeddedResourceLoader.bxn(169928)] = amount1.ToString();
			list.Add(string.Format(format, args));
		}
		int amount2 = (int)Mathf.Round(buffs.__n9652595f37edd08c51dfa265() * EmbeddedResourceLoader.bxn(169932));
		if (amount2 > EmbeddedResourceLoader.bxn(169936))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197895));
			string[] args = new string[EmbeddedResourceLoader.bxn(169940)];
			args[EmbeddedResourceLoader.bxn(169944)] = amount2.ToString();
			list.Add(string.Format(format, args));
		}
		int amount3 = (int)Mathf.Round(buffs.__n8f11b05da785e43e713d0377() * EmbeddedResourceLoader.bxn(169948));
		if (amount3 > EmbeddedResourceLoader.bxn(169952))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197942));
			string[] args = new string[EmbeddedResourceLoader.bxn(169956)];
			args[EmbeddedResourceLoader.bxn(169960)] = amount3.ToString();
			list.Add(string.Format(format, args));
		}
		int amount4 = (int)Mathf.Round(buffs.__n4bf5122f344554c53bde2ebb() * EmbeddedResourceLoader.bxn(169964));
		if (amount4 > EmbeddedResourceLoader.bxn(169968))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(197987));
			string[] args = new string[EmbeddedResourceLoader.bxn(169972)];
			args[EmbeddedResourceLoader.bxn(169976)] = amount4.ToString();
			list.Add(string.Format(format, args));
		}
		int amount5 = (int)Mathf.Round(buffs.__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(11058)) * EmbeddedResourceLoader.bxn(169980));
		if (amount5 > EmbeddedResourceLoader.bxn(169984))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198050));
			string[] args = new string[EmbeddedResourceLoader.bxn(169988)];
			args[EmbeddedResourceLoader.bxn(169992)] = amount5.ToString();
			list.Add(string.Format(format, args));
		}
		int amount6 = (int)Mathf.Round(buffs.__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(11080)) * EmbeddedResourceLoader.bxn(169996));
		if (amount6 > EmbeddedResourceLoader.bxn(170000))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198099));
			string[] args = new string[EmbeddedResourceLoader.bxn(170004)];
			args[EmbeddedResourceLoader.bxn(170008)] = amount6.ToString();
			list.Add(string.Format(format, args));
		}
		int amount7 = (int)Mathf.Round(buffs.__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(14782)) * EmbeddedResourceLoader.bxn(170012));
		if (amount7 > EmbeddedResourceLoader.bxn(170016))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198148));
			string[] args = new string[EmbeddedResourceLoader.bxn(170020)];
			args[EmbeddedResourceLoader.bxn(170024)] = amount7.ToString();
			list.Add(string.Format(format, args));
		}
		int amount8 = (int)Mathf.Round(buffs.__n36a9e7f1c95b82ffb99743e0() * EmbeddedResourceLoader.bxn(170028));
		if (amount8 > EmbeddedResourceLoader.bxn(170032))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198199));
			string[] args = new string[EmbeddedResourceLoader.bxn(170036)];
			args[EmbeddedResourceLoader.bxn(170040)] = amount8.ToString();
			list.Add(string.Format(format, args));
		}
		// Attributes are scanned over the first GameConfig.reg indices; each listed line gets the
		// rounded amount and the index plus a bxn offset as its two format arguments.
		for (int i = EmbeddedResourceLoader.bxn(170044); i < GameConfig.reg; i += EmbeddedResourceLoader.bxn(170080))
		{
			// This test is made on the raw value, before scaling and rounding, unlike the figures
			// above, which test the rounded amount.
			if (buffs.__ne52d9c508c502347344d8c07(i + EmbeddedResourceLoader.bxn(170048)) <= EmbeddedResourceLoader.bxn(170052))
			{
				continue;
			}
			int attributeAmount = (int)Mathf.Round(buffs.__ne52d9c508c502347344d8c07(i + EmbeddedResourceLoader.bxn(170056)) * EmbeddedResourceLoader.bxn(170060));
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198266));
			string[] args = new string[EmbeddedResourceLoader.bxn(170064)];
			args[EmbeddedResourceLoader.bxn(170068)] = attributeAmount.ToString();
			args[EmbeddedResourceLoader.bxn(170072)] = (i + EmbeddedResourceLoader.bxn(170076)).ToString();
			list.Add(string.Format(format, args));
		}
		int amount9 = (int)Mathf.Round(buffs.__nffe679bb831c95b67dc17819() * EmbeddedResourceLoader.bxn(170084));
		if (amount9 > EmbeddedResourceLoader.bxn(170088))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198329));
			string[] args = new string[EmbeddedResourceLoader.bxn(170092)];
			args[EmbeddedResourceLoader.bxn(170096)] = amount9.ToString();
			list.Add(string.Format(format, args));
		}
		int amount10 = (int)Mathf.Round(buffs.__n01ba4719c80b6fe911b091a7() * EmbeddedResourceLoader.bxn(170100));
		if (amount10 > EmbeddedResourceLoader.bxn(170104))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198392));
			string[] args = new string[EmbeddedResourceLoader.bxn(170108)];
			args[EmbeddedResourceLoader.bxn(170112)] = amount10.ToString();
			list.Add(string.Format(format, args));
		}
		// amount11 and amount12 are truncated by the int cast instead of rounded: a product of
		// 12.7 gives 12 here, where Mathf.Round would give 13.
		int amount11 = (int)(buffs.__ndbc1b4c900ffe48d575b5da5() * EmbeddedResourceLoader.bxn(170116));
		if (amount11 > EmbeddedResourceLoader.bxn(170120))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198447));
			string[] args = new string[EmbeddedResourceLoader.bxn(170124)];
			args[EmbeddedResourceLoader.bxn(170128)] = amount11.ToString();
			list.Add(string.Format(format, args));
		}
		int amount12 = (int)(buffs.__n4d7b3ef7300acf70c892d832() * EmbeddedResourceLoader.bxn(170132));
		if (amount12 > EmbeddedResourceLoader.bxn(170136))
		{
			string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198514));
			string[] args = new string[EmbeddedResourceLoader.bxn(170140)];
			args[EmbeddedResourceLoader.bxn(170144)] = amount12.ToString();
			list.Add(string.Format(format, args));
		}
		// The values arrive as ObscuredFloat and are cast to float for comparing and scaling; a
		// null array adds no lines, and each entry above the threshold adds a line with the same
		// format.
		ObscuredFloat[] array = buffs.__nbeead77994cf573341ec17b5();
		if (array != null)
		{
			for (int i = EmbeddedResourceLoader.bxn(170148); i < array.Length; i += EmbeddedResourceLoader.bxn(170168))
			{
				if ((float)array[i] > EmbeddedResourceLoader.bxn(170152))
				{
					int moveAmount = (int)Mathf.Round((float)array[i] * EmbeddedResourceLoader.bxn(170156));
					string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(198573));
					string[] args = new string[EmbeddedResourceLoader.bxn(170160)];
					args[EmbeddedResourceLoader.bxn(170164)] = moveAmount.ToString();
					list.Add(string.Format(format, args));
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Positions one icon and its text at slot i: a zero remainder of i by a bxn divisor selects
	/// the main columns, any other remainder the secondary ones, and both items share the y from
	/// getRowY. Both are made visible here, and a null text places only the icon.
	/// </summary>
	private void placeStatRow(int i, JObject iconObject, JObject textObject, float curr_height)
	{
		Vector4 rect = new Vector4(EmbeddedResourceLoader.bxn(170172), EmbeddedResourceLoader.bxn(170176), EmbeddedResourceLoader.bxn(170180), EmbeddedResourceLoader.bxn(170184));
		if (i % EmbeddedResourceLoader.bxn(170188) == 0)
		{
			rect.z = mainColumnWidth;
		}
		else
		{
			rect.z = iconColumnWidth;
		}
		rect.w = getRowY(i, curr_height);
		iconObject.SetPosition(rect);
		iconObject.SetVisible(EmbeddedResourceLoader.bxn(170192) != 0);
		if (textObject != null)
		{
			rect = new Vector4(EmbeddedResourceLoader.bxn(170196), EmbeddedResourceLoader.bxn(170200), EmbeddedResourceLoader.bxn(170204), EmbeddedResourceLoader.bxn(170208));
			if (i % EmbeddedResourceLoader.bxn(170212) == 0)
			{
				rect.z = mainTextColumnWidth;
			}
			else
			{
				rect.z = textColumnWidth;
			}
			rect.w = getRowY(i, curr_height);
			textObject.SetPosition(rect);
			textObject.SetVisible(EmbeddedResourceLoader.bxn(170216) != 0);
		}
	}

	/// <summary>
	/// Maps slot i to a y: slots with the same floored quotient by a bxn divisor share a line, each
	/// line sits rowHeight below the previous one, and curr_height shifts them all; topY 300,
	/// rowHeight 30, quotient 2 and curr_height 10 give 230.
	/// </summary>
	private float getRowY(int i, float curr_height)
	{
		return topY - Mathf.Floor(i / EmbeddedResourceLoader.bxn(170220)) * rowHeight - curr_height;
	}
}
