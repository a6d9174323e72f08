/*
 * A loading screen that keeps its last-initialized instance in a static field for GetInstance.
 * ShowNext rotates through a list of sprite collection names, optionally adding two chapter names
 * that PlayerProgress reports. It asks SpriteCache to load the chosen collection and moves the
 * previous one into a pending slot, which callers drain with TakePendingSprites.
 * __nbabbe814463230d8abf59ea5 resets the children, lays out bolt images for the current collection
 * and starts a tween, while ShowOverlay adds a repeating tween that starts from the current alpha.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Core;

[Serializable]
public class DFLoadingScreen : JObject
{
	/// <summary>
	/// Null until some instance runs OnInitialize; a later instance replaces an earlier one.
	/// </summary>
	[NonSerialized]
	private static DFLoadingScreen instance;

	private JSprite[] bolts;

	private JDynamicText timeText;

	private JSprite background;

	private JDynamicText loadingText;

	private string currentCollection;

	/// <summary>
	/// Holds the collection data loaded for currentCollection; LayoutBolts reads its entry at a bxn
	/// index.
	/// </summary>
	private List<tk2dSpriteCollectionData> currentSprites;

	private string pendingCollection;

	/// <summary>
	/// Set only when ShowNext switches away from a non-empty current collection, and cleared by
	/// TakePendingSprites.
	/// </summary>
	private List<tk2dSpriteCollectionData> pendingSprites;

	/// <summary>
	/// Rotation counter used modulo the list size. When chapter names are added the list grows, so
	/// the same counter picks a different entry: with five entries, 7 selects index 2.
	/// </summary>
	private int nextIndex;

	public DFLoadingScreen()
	{
	}

	public static DFLoadingScreen GetInstance()
	{
		return instance;
	}

	public override void OnInitialize()
	{
		bolts = new JSprite[EmbeddedResourceLoader.bxn(126235)];
		for (int i = EmbeddedResourceLoader.bxn(126239); i < bolts.Length; i += EmbeddedResourceLoader.bxn(126243))
		{
			// Child names are a fixed prefix with the loop index appended, so the children must be
			// named to match.
			bolts[i] = (JSprite)FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(159703), (object)i));
		}
		timeText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(9791));
		background = (JSprite)FindChild(SecondaryResourceLoader.bxs(14414));
		loadingText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(16207));
		instance = this;
	}

	public virtual void ShowNext()
	{
		ShowNext(EmbeddedResourceLoader.bxn(126247) != 0);
	}

	public virtual void ShowNext(bool includeChapters)
	{
		// While a previous collection has not been taken, ShowNext only logs its name: it neither
		// advances the rotation nor loads anything.
		if (pendingCollection != null)
		{
			Debug.LogError(pendingCollection);
		}
		else
		{
			List<string> list = new List<string>();
			list.Add(SecondaryResourceLoader.bxs(159712));
			list.Add(SecondaryResourceLoader.bxs(8795));
			list.Add(SecondaryResourceLoader.bxs(159727));
			if (includeChapters)
			{
				if (PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(134042)))
				{
					list.Add(SecondaryResourceLoader.bxs(134042));
				}
				if (PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(15790)))
				{
					list.Add(SecondaryResourceLoader.bxs(15790));
				}
			}
			// A List with at least the three base entries, so the modulo never divides by zero.
			string text = list[nextIndex % list.Count];
			nextIndex += EmbeddedResourceLoader.bxn(126251);
			// The counter has already advanced, so a repeat pick is skipped but the next call
			// moves on in the rotation.
			if (RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(159738), text) == currentCollection)
			{
				return;
			}
			// Nothing becomes pending on the first switch, because currentCollection starts out
			// null.
			if (!string.IsNullOrEmpty(currentCollection))
			{
				pendingCollection = currentCollection;
				pendingSprites = currentSprites;
			}
			// The collection is loaded before the new name and list are stored. currentCollection
			// keeps the prefixed name, so the comparisons here and in the layout method use the
			// prefixed form.
			SpriteCache.pub().__n7cb7c4547cf2653590d7a9ac(text);
			currentCollection = RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(159738), text);
			currentSprites = new List<tk2dSpriteCollectionData>();
			currentSprites.Add(SpriteCache.pub().__nca358758f6d27e6cf4527293(text));
		}
	}

	/// <summary>
	/// Hands the pending list to the caller and clears both pending fields, which lets ShowNext
	/// switch again; it returns null if nothing was pending.
	/// </summary>
	public virtual List<tk2dSpriteCollectionData> TakePendingSprites()
	{
		pendingCollection = null;
		List<tk2dSpriteCollectionData> list = pendingSprites;
		pendingSprites = null;
		return list;
	}

	public virtual void __nbabbe814463230d8abf59ea5()
	{
		for (int i = EmbeddedResourceLoader.bxn(126255); i < bolts.Length; i += EmbeddedResourceLoader.bxn(126263))
		{
			((JObject)bolts[i]).SetVisible(EmbeddedResourceLoader.bxn(126259) != 0);
		}
		((JObject)timeText).SetVisible(EmbeddedResourceLoader.bxn(126267) != 0);
		((JObject)background).SetVisible(EmbeddedResourceLoader.bxn(126271) != 0);
		((JObject)loadingText).SetVisible(EmbeddedResourceLoader.bxn(126275) != 0);
		// If currentCollection matches none of these keys, no bolts are laid out and the children
		// keep the visibility set just above.
		if (currentCollection == SecondaryResourceLoader.bxs(159747))
		{
			LayoutBolts(currentSprites[EmbeddedResourceLoader.bxn(126279)], SecondaryResourceLoader.bxs(159712), EmbeddedResourceLoader.bxn(126283), SecondaryResourceLoader.bxs(159747), (float)EmbeddedResourceLoader.bxn(126287));
		}
		else if (currentCollection == SecondaryResourceLoader.bxs(159770))
		{
			LayoutBolts(currentSprites[EmbeddedResourceLoader.bxn(126291)], SecondaryResourceLoader.bxs(8795), EmbeddedResourceLoader.bxn(126295), SecondaryResourceLoader.bxs(159770), (float)EmbeddedResourceLoader.bxn(126299));
		}
		else if (currentCollection == SecondaryResourceLoader.bxs(159793))
		{
			LayoutBolts(currentSprites[EmbeddedResourceLoader.bxn(126303)], SecondaryResourceLoader.bxs(19272), EmbeddedResourceLoader.bxn(126307), SecondaryResourceLoader.bxs(159793), (float)EmbeddedResourceLoader.bxn(126311));
		}
		else if (currentCollection == SecondaryResourceLoader.bxs(159812))
		{
			LayoutBolts(currentSprites[EmbeddedResourceLoader.bxn(126315)], SecondaryResourceLoader.bxs(134042), EmbeddedResourceLoader.bxn(126319), SecondaryResourceLoader.bxs(159812), (float)EmbeddedResourceLoader.bxn(126323));
		}
		else if (currentCollection == SecondaryResourceLoader.bxs(159829))
		{
			LayoutBolts(currentSprites[EmbeddedResourceLoader.bxn(126327)], SecondaryResourceLoader.bxs(15790), EmbeddedResourceLoader.bxn(126331), SecondaryResourceLoader.bxs(159829), (float)EmbeddedResourceLoader.bxn(126335));
		}
		((JObject)this).ClearEffects();
		((JObject)this).SetAlpha((float)EmbeddedResourceLoader.bxn(126339));
		((JObject)this).AddEffect(new ScaleTween((float)EmbeddedResourceLoader.bxn(126343), (float)EmbeddedResourceLoader.bxn(126347), EmbeddedResourceLoader.ste(126351)));
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(126355) != 0);
	}

	/// <summary>
	/// Clearing effects first keeps this tween from stacking on the one started by the show method.
	/// </summary>
	public virtual void ShowOverlay()
	{
		((JObject)this).ClearEffects();
		((JObject)this).AddEffectWithRepeat(new ScaleTween(((JObject)this).GetAlpha(), EmbeddedResourceLoader.bxn(126359), EmbeddedResourceLoader.ste(126363)), (float)EmbeddedResourceLoader.bxn(126367), EmbeddedResourceLoader.bxn(126371) != 0);
	}

	/// <summary>
	/// The first pass sets each bolt's image and adds up the total height, with a gap added for
	/// each bolt past a bxn index. The second pass places the bolts from the top by their running
	/// offset. count must not exceed bolts.Length, or indexing throws.
	/// </summary>
	private void LayoutBolts(tk2dSpriteCollectionData collection, string prefix, int count, string label, float scale)
	{
		float num = EmbeddedResourceLoader.bxn(126375);
		float num2 = EmbeddedResourceLoader.bxn(126379);
		float num3 = EmbeddedResourceLoader.bxn(126383);
		for (int j = EmbeddedResourceLoader.bxn(126387); j < count; j += EmbeddedResourceLoader.bxn(126403))
		{
			// The sprite name is prefix, separator and j plus a bxn offset.
			bool flag = bolts[j].SetSprite4(collection, RuntimeServices.op_Addition(RuntimeServices.op_Addition(prefix, SecondaryResourceLoader.bxs(1288)), (object)(j + EmbeddedResourceLoader.bxn(126391))));
			bolts[j].SetScale(new Vector3(scale, scale, scale));
			((JObject)bolts[j]).SetVisible(EmbeddedResourceLoader.bxn(126395) != 0);
			if (j > EmbeddedResourceLoader.bxn(126399))
			{
				num3 += num2;
			}
			num3 += bolts[j].GetDimensions().y;
		}
		// A label reserves extra height below the bolts and shows timeText with that string code.
		if (!string.IsNullOrEmpty(label))
		{
			num3 += num;
			num3 += EmbeddedResourceLoader.bxn(126407);
			((JObject)timeText).SetVisible(EmbeddedResourceLoader.bxn(126411) != 0);
			timeText.SetStringCode(label);
		}
		int num4 = EmbeddedResourceLoader.bxn(126415);
		for (int j = EmbeddedResourceLoader.bxn(126419); j < count; j += EmbeddedResourceLoader.bxn(126443))
		{
			float num5 = bolts[j].GetDimensions().y;
			((JObject)bolts[j]).SetPosition(new Vector4(EmbeddedResourceLoader.ste(126423), EmbeddedResourceLoader.ste(126427), (float)EmbeddedResourceLoader.bxn(126431), num3 / EmbeddedResourceLoader.bxn(126435) - num5 / EmbeddedResourceLoader.bxn(126439) - (float)num4));
			// num4 is an int, so every step truncates. With heights 100 and 80 and a gap of 10.5,
			// the offsets are 0 and then 110, not 110.5.
			num4 = (int)(num4 + (num2 + num5));
		}
		if (!string.IsNullOrEmpty(label))
		{
			num4 = (int)(num4 + num);
			((JObject)timeText).SetPosition(new Vector4(EmbeddedResourceLoader.ste(126447), EmbeddedResourceLoader.ste(126451), (float)EmbeddedResourceLoader.bxn(126455), num3 / EmbeddedResourceLoader.bxn(126459) - (float)num4));
		}
	}
}
