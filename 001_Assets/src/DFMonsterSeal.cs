/*
 * Keeps a fixed-size set of child sprites, found in OnInitialize by a name prefix plus their
 * index, along with an active flag. OnInitialize must run before any other method because they all
 * index sprites. Refresh resets every sprite to one frame from the shared collection and sets the
 * flag. ShuffleSprites gives each sprite a placed, rotated, timed scale tween, and AnimateSprites
 * replaces each sprite's effects with a repeating tween.
 */
using System;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DFMonsterSeal : JObject
{
	private bool active;

	private JSprite[] sprites;

	public DFMonsterSeal()
	{
		active = EmbeddedResourceLoader.bxn(142100) != 0;
	}

	public override void OnInitialize()
	{
		sprites = new JSprite[EmbeddedResourceLoader.bxn(141928)];
		// The visibility call sits in the loop's iterator clause, so it runs only after the body
		// has found that index's sprite.
		for (int current = EmbeddedResourceLoader.bxn(141932); current < sprites.Length; sprites[current].SetVisible(EmbeddedResourceLoader.bxn(141936) != 0), current += EmbeddedResourceLoader.bxn(141940))
		{
			sprites[current] = (JSprite)FindChild((SecondaryResourceLoader.bxs(171890) + RuntimeServices.Coerce(current, typeof(object))));
		}
	}


	public virtual void Refresh()
	{
		tk2dSpriteCollectionData tk2dSpriteCollectionData2 = SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a();
		for (int i = EmbeddedResourceLoader.bxn(141944); i < sprites.Length; i += EmbeddedResourceLoader.bxn(141952))
		{
			sprites[i].ClearEffects();
			// Every sprite gets the same frame, and ClearEffects runs first so earlier tweens do
			// not override it.
			sprites[i].SetSprite4(tk2dSpriteCollectionData2, SecondaryResourceLoader.bxs(94109));
			sprites[i].SetVisible(EmbeddedResourceLoader.bxn(141948) != 0);
		}
		active = EmbeddedResourceLoader.bxn(141956) != 0;
	}

	public override void OnDispose()
	{
		active = EmbeddedResourceLoader.bxn(141960) != 0;
	}

	public virtual bool IsActive()
	{
		return active;
	}

	public virtual void Deactivate()
	{
		active = EmbeddedResourceLoader.bxn(141964) != 0;
	}

	public virtual void Reset()
	{
		active = EmbeddedResourceLoader.bxn(141968) != 0;
	}

	public virtual void ShuffleSprites()
	{
		// The array starts as 0..n-1 and is passed to DefaultOptions.cle. Each sprite's entry,
		// divided by the sprite count, gives num. For example, with four sprites an entry of 3
		// gives 0.75.
		int[] array = new int[sprites.Length];
		for (int i = EmbeddedResourceLoader.bxn(141972); i < sprites.Length; i += EmbeddedResourceLoader.bxn(141976))
		{
			array[i] = i;
		}
		DefaultOptions.cle(array);
		for (int j = EmbeddedResourceLoader.bxn(141980); j < sprites.Length; j += EmbeddedResourceLoader.bxn(142072))
		{
			float num = array[j];
			num /= (float)sprites.Length;
			// num2 is a quadratic in num, a product of two shifted terms plus a constant, scaled
			// afterwards. It becomes this sprite's tween duration, so sprites with different
			// entries finish at different times.
			float num2 = (float)EmbeddedResourceLoader.bxn(141984) * (num - (float)EmbeddedResourceLoader.bxn(141988)) * (num - (float)EmbeddedResourceLoader.bxn(141992)) + (float)EmbeddedResourceLoader.bxn(141996);
			num2 *= EmbeddedResourceLoader.ste(142000);
			sprites[j].ClearEffects();
			sprites[j].SetAlpha((float)EmbeddedResourceLoader.bxn(142004));
			// The rotation angle grows with the sprite index, plus a random term that Random.value
			// jitters around a constant.
			float z = (float)EmbeddedResourceLoader.bxn(142008) * (float)j + (UnityEngine.Random.value - EmbeddedResourceLoader.ste(142012)) * (float)EmbeddedResourceLoader.bxn(142016);
			sprites[j].SetOffset(new Vector2(EmbeddedResourceLoader.bxn(142020), EmbeddedResourceLoader.bxn(142024)));
			sprites[j].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(142028), EmbeddedResourceLoader.bxn(142032), EmbeddedResourceLoader.bxn(142036), EmbeddedResourceLoader.bxn(142040)));
			sprites[j].cachedTransform.Rotate(new Vector3((float)EmbeddedResourceLoader.bxn(142044), (float)EmbeddedResourceLoader.bxn(142048), (float)EmbeddedResourceLoader.bxn(142052)), z);
			sprites[j].SetVisible(EmbeddedResourceLoader.bxn(142056) != 0);
			sprites[j].AddEffectWithDuration(new ScaleTween(EmbeddedResourceLoader.bxn(142060), EmbeddedResourceLoader.bxn(142064), EmbeddedResourceLoader.ste(142068)), num2);
		}
	}

	public virtual void AnimateSprites()
	{
		for (int i = EmbeddedResourceLoader.bxn(142076); i < sprites.Length; i += EmbeddedResourceLoader.bxn(142096))
		{
			sprites[i].ClearEffects();
			// Each repeating tween starts from the sprite's current alpha, so it continues from
			// whatever ShuffleSprites or Refresh left.
			sprites[i].AddEffectWithRepeat(new ScaleTween(sprites[i].GetAlpha(), EmbeddedResourceLoader.bxn(142080), EmbeddedResourceLoader.ste(142084)), (float)EmbeddedResourceLoader.bxn(142088), EmbeddedResourceLoader.bxn(142092) != 0);
		}
	}
}
