/*
 * Lays out and animates the board's field frame for a given field type, using a separate base,
 * mark and label sprite set for the two special types. Nearly every number, flag, index and sprite
 * name comes from Float, Int and Text lookups keyed by integers, and OnInitialize builds tables
 * that map each field type name to a height factor, a maximum board size and a scale. Display must
 * run after OnInitialize: it selects and scales sprites, places destroy sparks, and stores
 * frameSize and baseHeight, which UpdateBoardHighlight later uses to place the map root. The fade
 * state (brightness, recoverFrom, isDimming, isRecovering) is shared by the color methods, the
 * flash routines and OnTick, which advances it while forced updates are on. The nested generator
 * classes are coroutines written as state machines over _state, resuming at labelled points after
 * each yield.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Core;

[Serializable]
public partial class DFField : JObject
{
	// Constants

	const int SpecialFieldKey = 7090;
	/// <summary>
	/// PlaceSpark reads twelve values four keys apart (key through key + 44), so each spark's block
	/// starts 48 keys after the previous one: a firstKey of 98853 with four clips uses blocks at
	/// 98853, 98901, 98949 and 98997.
	/// </summary>
	const int SpecialFieldAltKey = 116427;
	const int SparkKeyStride = 48;

	/// <summary>
	/// Heights are paired with these keys by position, reading Float(97213 + 4k), and the order
	/// differs from TypeKeys: Text(6954) sits at index 17 here and reads 97281, but at index 14 in
	/// TypeKeys. Reordering either array changes which value each type receives.
	/// </summary>
	static readonly int[] HeightKeys = { 6708, 102226, 6733, 102091, 6756, 6769, 6786, 6815, 6828, 6849, 6870, 6893, 6918, 6941, 6967, 6986, 7005, 6954, 7020, 116427, 7039, 7056, 7071, 7090, 6495 };
	/// <summary>
	/// Supplies the type names for both maxSizeByType and scaleByType.
	/// </summary>
	static readonly int[] TypeKeys = { 6708, 102226, 6733, 102091, 6756, 6769, 6786, 6815, 6828, 6849, 6870, 6893, 6918, 6941, 6954, 6967, 6986, 7005, 7020, 116427, 7039, 7056, 7071, 7090, 6495 };

	// Variables

	float fadeDuration, fadeDepth, grayDepth;
	/// <summary>
	/// SpecialFieldKey has no entry, so Display falls back to defaultScale for that type and then
	/// never applies sizeFactor.
	/// </summary>
	Dictionary<string, float> scaleByType;
	float defaultScale;
	Dictionary<string, float> heightByType;
	float defaultHeight;
	/// <summary>
	/// Display indexes this table directly, so a field name missing here throws before any sprite
	/// is touched.
	/// </summary>
	Dictionary<string, int> maxSizeByType;
	DFBoardMaster boardMaster;
	Vector2 frameSize;
	bool layoutReady;
	JWrappingSprite frameSprite;
	Vector4 basePosition;
	string fieldType;
	float baseHeight;
	/// <summary>
	/// destroySparks holds the spark children of both groups, with the second group's sparks stored
	/// in the later part of the array.
	/// </summary>
	JObject[] sparkGroups;
	JAnimatedSprite[] destroySparks;
	int sparkIndex;
	/// <summary>
	/// OnTick checks isDimming first and advances recovery only when dimming is off, so at most one
	/// of the two fades moves per tick.
	/// </summary>
	bool isDimming, isRecovering;
	/// <summary>
	/// brightness is the gray level last applied to the frame, sparks or special sprites;
	/// recoverFrom is the level a recovery starts from and is set by ResetFade.
	/// </summary>
	float recoverElapsed, brightness, recoverFrom;
	JObject specialRoot;
	JSprite specialBase, specialMark;
	JObject labelRoot;
	JAnimatedSprite labelSprite;
	float labelSwingTime, nextPulseTime;
	bool isFlickering;
	float flickerElapsed;
	bool isLabelSwinging, isLabelEntering;
	float labelEnterElapsed;
	string labelKey;
	float specialHeightOffset;
	bool labelStatic;

	// Methods

	static float Float(int key) => EmbeddedResourceLoader.ste(key);

	/// <summary>
	/// Float, Int and Text read resource values by integer key; the keys used here sit four apart,
	/// and flags are read as Int values where nonzero means true.
	/// </summary>
	static int Int(int key) => EmbeddedResourceLoader.bxn(key);

	static string Text(int key) => SecondaryResourceLoader.bxs(key);

	/// <summary>
	/// Fade timings, default scale and height, and the starting brightness are loaded before
	/// OnInitialize runs, so SetDuration can still override fadeDuration afterwards.
	/// </summary>
	public DFField()
	{
		fadeDuration = Float(102357);
		fadeDepth = Float(102361);
		grayDepth = Float(102365);
		defaultScale = Float(102369);
		defaultHeight = Float(102373);
		layoutReady = Int(102377) != 0;
		brightness = Int(102381);
		recoverFrom = Int(102385);
	}

	public override void OnInitialize()
	{
		heightByType = new Dictionary<string, float>();
		scaleByType = new Dictionary<string, float>();
		maxSizeByType = new Dictionary<string, int>();

		// Entry k reads key 97213 + 4k for its height or 97313 + 4k for its maximum size, so the
		// last entry (k = 24) reads 97309 and 97409.
		for (int k = 0; k < HeightKeys.Length; k++)
			heightByType[Text(HeightKeys[k])] = Float(97213 + k * 4);

		for (int k = 0; k < TypeKeys.Length; k++)
			maxSizeByType[Text(TypeKeys[k])] = Int(97313 + k * 4);

		// scaleKey advances only for types that get a scale, so the scale values are packed with
		// no slot for SpecialFieldKey: index 22 reads 97501, and index 24, which follows the
		// skipped index 23, reads 97505 rather than 97509.
		int scaleKey = 97413;
		for (int k = 0; k < TypeKeys.Length; k++)
		{
			if (TypeKeys[k] == SpecialFieldKey)
				continue;
			scaleByType[Text(TypeKeys[k])] = Float(scaleKey);
			scaleKey += 4;
		}

		frameSprite = FindChild(Text(123071)) as JWrappingSprite;
		// Captured once here and restored at the start of every Display, so a redisplay starts
		// from the same place whatever was moved since.
		basePosition = GetPosition();

		// field destroy animation
		sparkGroups = new JObject[Int(97509)];
		sparkGroups[Int(97513)] = FindChild(Text(123092));
		sparkGroups[Int(97517)] = FindChild(Text(123109));
		destroySparks = new JAnimatedSprite[Int(97521)];
		// Each pass finds the child named Text(123126) followed by the index under each spark
		// group, storing the first group's child at i and the second group's child at an offset
		// slot. The loop start, step, bound divisor and offset divisor all come from Int lookups.
		for (int i = Int(97525); i < destroySparks.Length / Int(97549); i += Int(97545))
		{
			destroySparks[i] = FindChild(Text(123092)).FindChild(Text(123126) + i) as JAnimatedSprite;
			destroySparks[destroySparks.Length / Int(97529) + i] = FindChild(Text(123109)).FindChild(Text(123126) + i) as JAnimatedSprite;
			((JObject)destroySparks[i]).SetVisible(Int(97533) != 0);
			((JObject)destroySparks[destroySparks.Length / Int(97537) + i]).SetVisible(Int(97541) != 0);
		}

		// The special sprites and the label live under this root and are fetched once here; the
		// direct casts throw if a child has another type.
		specialRoot = FindChild(Text(SpecialFieldKey));
		specialBase = (JSprite)specialRoot.FindChild(Text(123129));
		specialMark = (JSprite)specialRoot.FindChild(Text(123152));
		labelRoot = specialRoot.FindChild(Text(119801));
		labelSprite = (JAnimatedSprite)labelRoot.FindChild(Text(13283));
		specialRoot.SetVisible(Int(97553) != 0);
	}

	public virtual void SetBoard(DFBoardMaster board) => boardMaster = board;

	public virtual tk2dSpriteCollectionData GetSpriteCollection() => frameSprite.GetCollection();

	public virtual void Display(string field, Vector2 menuSize)
	{
		SetPosition(basePosition);
		fieldType = field;
		tk2dSpriteCollectionData collection = SpriteCache.pub().__n084fed08b978af4d7d196a74(field);
		// Either special name switches Display to the base and mark sprites, and forced updates
		// stay on for those types so OnTick keeps animating the label.
		bool special = field == Text(SpecialFieldKey) || field == Text(SpecialFieldAltKey);
		SetForcedUpdate(special);

		// adjustment for boards larger than the field type allows
		int maxSize = maxSizeByType[field];
		// The larger menu dimension, truncated: a menu size of (7.6, 9) gives 9.
		int size = (int)Mathf.Max(menuSize.x, menuSize.y);

		float sizeFactor = Int(97557);
		float heightShift = Int(97561);
		// Only three exact pairs of maximum size and board size change sizeFactor and heightShift;
		// any other oversize board keeps the defaults, and only Text(6708) gets the extra height
		// shift in the first pair.
		if (size > maxSize)
		{
			if (maxSize == Int(97565) && size == Int(97569))
			{
				sizeFactor = Float(97573);
				if (field == Text(6708))
					heightShift = Float(97577);
			} else if (maxSize == Int(97581) && size == Int(97585))
			{
				sizeFactor = Float(97589);
				heightShift = Float(97593);
			} else if (maxSize == Int(97597) && size == Int(97601))
			{
				sizeFactor = Float(97605);
				heightShift = Float(97609);
			}
		}

		// With no collection, Display logs an error and returns before layout, so frameSize,
		// baseHeight and layoutReady keep their previous values.
		if (collection)
		{
			float scale = defaultScale;
			if (scaleByType.ContainsKey(field))
			{
				scale = scaleByType[field];
				scale *= sizeFactor;
			}

			if (special)
			{
				specialBase.SetSprite4(collection, Text(123169));
				specialBase.SetScale(new Vector3(scale, scale, scale));
				specialBase.SetColor(new Color(Int(97613), Int(97617), Int(97621)));

				specialMark.SetSprite4(collection, Text(123190));
				specialMark.SetScale(new Vector3(scale, scale, scale));
				specialMark.SetColor(new Color(Int(97625), Int(97629), Int(97633)));

				// frameSize takes the full untrimmed base size here, while the normal branch takes
				// the frame sprite's half extents, so the later height products use different
				// measures for the two kinds of field.
				Vector2 baseSize = specialBase.GetUntrimmedDimensions();
				Vector2 markSize = specialMark.GetUntrimmedDimensions();
				Vector2 ownSize = __n7eddc22b5fb2e3edcb7fbd4f();
				frameSize = baseSize;
				((JObject)specialBase).SetPosition(new Vector4(Int(97637), Float(97641), Int(97645), baseSize.y / Float(97649)));
				((JObject)specialMark).SetPosition(new Vector4(Int(97653), Float(97657), Int(97661), markSize.y / Float(97665)));

				// The label animation state is cleared so that each display starts the label from
				// rest, before any entry or swing.
				labelSwingTime = Int(97669);
				nextPulseTime = Int(97673);
				isFlickering = Int(97677) != 0;
				flickerElapsed = Int(97681);
				isLabelSwinging = Int(97685) != 0;
				isLabelEntering = Int(97689) != 0;
				labelEnterElapsed = Int(97693);
				specialHeightOffset = (Int(97697) - ownSize.y) * Float(97701);
			} else
			{
				string spriteName = null;
				int first = Int(97705);
				tk2dSpriteDefinition[] definitions = collection.spriteDefinitions;
				// The frame uses the definition at an index read from resources; when the index is
				// past the end, the name stays null and the frame keeps whatever sprite it had.
				if (first < definitions.Length)
					spriteName = definitions[first].name;

				if (!string.IsNullOrEmpty(spriteName))
					frameSprite.SetSpriteFromCollection(collection, spriteName);
				frameSprite.SetScale(new Vector3(scale, scale, scale));
				frameSprite.SetColor(new Color(Int(97709), Int(97713), Int(97717)));

				tk2dSpriteAnimation animation = SpriteCache.pub().__ndc0e9c3658a1a3ed1ec94274(field);
				// PlaceDestroySparks must run before the scaling loop: it writes each spark's
				// position for this type, and the loop then multiplies every component of that
				// position by sizeFactor. Reversing the order would discard the scaling.
				if (animation)
				{
					for (int i = Int(97721); i < destroySparks.Length; i += Int(97741))
					{
						destroySparks[i].SetScale(new Vector3(scale, scale, scale));
						destroySparks[i].SetColor(new Color(Int(97725), Int(97729), Int(97733)));
						((JObject)destroySparks[i]).SetVisible(Int(97737) != 0);
					}

					sparkGroups[Int(97745)].SetVisible(Int(97749) != 0);
					sparkGroups[Int(97753)].SetVisible(Int(97757) != 0);

					PlaceDestroySparks(animation);

					for (int i = Int(97761); i < destroySparks.Length; i += Int(97765))
						((JObject)destroySparks[i]).SetPosition(((JObject)destroySparks[i]).GetPosition() * sizeFactor);
				} else
				{
					Debug.LogWarning(Text(123219));
					sparkGroups[Int(97769)].SetVisible(Int(97773) != 0);
					sparkGroups[Int(97777)].SetVisible(Int(97781) != 0);
					for (int i = Int(97785); i < destroySparks.Length; i += Int(97793))
						((JObject)destroySparks[i]).SetVisible(Int(97789) != 0);
				}
				frameSize = frameSprite.GetHalfExtents();
			}
		} else
		{
			Debug.LogError(Text(123304));
			return;
		}

		float height;
		float uvShift = Int(97797);
		// A table height below the Float(97801) threshold, on a non-special field, is turned into
		// a UV shift measured from Float(97805), and the height is replaced by a fixed value.
		// Special fields always use the table height, and unknown types use defaultHeight.
		if (heightByType.ContainsKey(field))
		{
			if (!(heightByType[field] >= Float(97801)) && !special)
			{
				uvShift = Float(97805) - heightByType[field];
				height = Float(97809);
			} else
				height = heightByType[field];
		} else
			height = defaultHeight;

		// baseHeight keeps the unscaled height plus heightShift, and height is then scaled by the
		// frame: a height of 0.5 with a frameSize.y of 40 becomes 20 for the spark placement.
		baseHeight = height + heightShift;
		height *= frameSize.y;

		// Special fields hide the frame and both spark groups and show their own root; normal
		// fields do the opposite.
		if (special)
		{
			((JObject)frameSprite).SetVisible(Int(97813) != 0);
			sparkGroups[Int(97817)].SetVisible(Int(97821) != 0);
			sparkGroups[Int(97825)].SetVisible(Int(97829) != 0);
			specialRoot.SetPosition(new Vector4(Int(97833), Int(97837), Int(97841), Int(97845)));
			specialRoot.SetVisible(Int(97849) != 0);
		} else
		{
			specialRoot.SetVisible(Int(97853) != 0);
			((JObject)frameSprite).SetVisible(Int(97857) != 0);
			((JObject)frameSprite).SetPosition(new Vector4(Int(97861), Int(97865), Int(97869), Int(97873)));
			// Both ends of the vertical UV range move down by uvShift, so a short field shows a
			// shifted band of the frame texture.
			frameSprite.SetUVRange(new Vector2(Int(97877), Float(97881) - uvShift + Int(97885)), new Vector2(Int(97889), Float(97893) - uvShift + Float(97897) + Int(97901)));

			if (field == Text(6495))
				((JObject)frameSprite).SetOffset(new Vector2(Int(97905), Int(97909)));
			else
				((JObject)frameSprite).SetOffset(new Vector2(Int(97913), Int(97917)));

			sparkIndex = Int(97921);
			// Running effects on both groups are cleared before repositioning, so an earlier tween
			// cannot move them afterwards.
			sparkGroups[Int(97925)].ClearEffects();
			sparkGroups[Int(97929)].ClearEffects();
			// The first group sits one frameSize.y below the second: with a scaled height of 20,
			// no heightShift and a frameSize.y of 40, the last component is -20 for the first
			// group and 20 for the second.
			sparkGroups[Int(97933)].SetPosition(new Vector4(Int(97937), Int(97941), Int(97945), -frameSize.y) + new Vector4(Int(97949), Int(97953), Int(97957), height + heightShift * frameSize.y));
			sparkGroups[Int(97961)].SetPosition(new Vector4(Int(97965), Int(97969), Int(97973), height + heightShift * frameSize.y));
		}
		// Reached only when a collection was found, so layoutReady reflects the last successful
		// layout.
		layoutReady = Int(97977) != 0;
	}

	public virtual void SetLabel(string key, float scale, bool isStatic, float offsetY)
	{
		((JObject)labelSprite).ClearEffects();
		// Playing the clip and stopping at once shows its first frame without animating. labelKey
		// is kept so that OnTick can play the follow-up clip when the entry ends, and labelStatic
		// stops OnTick from swinging the label.
		labelSprite.PlayClip(key + Text(5067), SpriteCache.pub().__nf299791cddd3d6664f667084(key), Int(97981) != 0);
		labelSprite.Stop();
		((JObject)labelSprite).SetPosition(new Vector4(Int(97985), Float(97989), Int(97993), Int(97997) + offsetY));
		labelSprite.SetColor(new Color(Int(98001), Int(98005), Int(98009)));
		((JObject)labelSprite).SetVisible(Int(98013) != 0);
		labelSprite.SetScale(new Vector3(scale, scale, scale));

		labelKey = key;
		labelStatic = isStatic;
	}

	public virtual JAnimatedSprite GetLabelSprite() => labelSprite;

	/// <summary>
	/// Each of these calls builds a new generator, so runs started at the same time keep separate
	/// step and index state while sharing the owner's fields.
	/// </summary>
	public virtual IEnumerator PlayIntroSequence() => new IntroRoutine(this).GetEnumerator();

	public virtual IEnumerator PlayOutroSequence() => new OutroRoutine(this).GetEnumerator();

	public virtual void UpdateBoardHighlight()
	{
		JObject mapRoot = boardMaster.GetMapRoot();
		float height = frameSize.y;
		bool special = fieldType == Text(SpecialFieldKey) || fieldType == Text(SpecialFieldAltKey);
		// The map root is placed at baseHeight times frameSize.y, and special fields add
		// specialHeightOffset. With a baseHeight of 0.5 and a frameSize.y of 40 it sits at 20, and
		// it sits at 0 if Display has never set frameSize.
		height = baseHeight * height;
		if (special)
			mapRoot.SetPosition(new Vector4(Int(98017), Int(98021), Int(98025), height + specialHeightOffset));
		else
			mapRoot.SetPosition(new Vector4(Int(98029), Int(98033), Int(98037), height));
	}

	public virtual IEnumerator AnimateVisibility(bool visible) => new VisibilityRoutine(visible, this).GetEnumerator();

	public virtual IEnumerator AnimateVisibilityWithCallback(bool visible, float delay, ICallable callback) => new CallbackRoutine(visible, delay, callback, this).GetEnumerator();

	public virtual IEnumerator RunCharacterRoutine(DFBoardCharacter[] characters) => new CharacterRoutine(characters, this).GetEnumerator();

	public virtual IEnumerator RunPulseRoutine() => new PulseRoutine(this).GetEnumerator();

	public virtual void AdjustBaseHeight(float factor)
	{
		Vector2 baseSize = specialBase.GetUntrimmedDimensions();
		// The special root's last position component becomes the difference between this object's
		// height and the base sprite's height, multiplied by factor.
		specialRoot.SetPosition(new Vector4(Int(98041), Int(98045), Int(98049), (__n7eddc22b5fb2e3edcb7fbd4f().y - baseSize.y) * factor));
	}

	public virtual IEnumerator RunTimedPulseRoutine(float delay) => new TimedPulseRoutine(delay, this).GetEnumerator();

	public virtual float GetHeightAboveBase()
	{
		Vector2 size = specialBase.GetUntrimmedDimensions();
		// The alternate special type subtracts a fixed vector from the base size before the height
		// difference is taken.
		if (fieldType == Text(SpecialFieldAltKey))
			size -= new Vector2(Int(98053), Int(98057));
		return size.y - __n7eddc22b5fb2e3edcb7fbd4f().y;
	}

	public virtual IEnumerator RunFlashRoutine() => new FlashRoutine(this).GetEnumerator();

	public virtual IEnumerator RunTimedFlashRoutine(float delay) => new TimedFlashRoutine(delay, this).GetEnumerator();

	public virtual IEnumerator RunBounceRoutine() => new BounceRoutine(this).GetEnumerator();

	public virtual JAnimatedSprite GetActiveSprite() => labelSprite;

	public virtual IEnumerator RunGlowRoutine() => new GlowRoutine(this).GetEnumerator();

	public virtual void BeginFade()
	{
		// When brightness is already at or below the faded level (Int(98061) - fadeDepth, the same
		// floor OnTick dims to), only the recovery flag is set. Otherwise recovery restarts and
		// dimming begins from the current brightness.
		if (!(brightness > Int(98061) - fadeDepth))
			isRecovering = Int(98065) != 0;
		else
		{
			recoverElapsed = Int(98069);
			isDimming = Int(98073) != 0;
			isRecovering = Int(98077) != 0;
			SetForcedUpdate(Int(98081) != 0);
		}
	}

	public virtual void ResetFade()
	{
		recoverElapsed = Int(98085);
		// Recovery starts from wherever the brightness now is, so a fade cut short by a dim
		// returns smoothly rather than jumping.
		recoverFrom = brightness;
		isDimming = Int(98089) != 0;
		isRecovering = Int(98093) != 0;
		SetForcedUpdate(Int(98097) != 0);
	}

	public virtual void ApplyFadedColors()
	{
		// Jumps straight to the faded level without animation; only sparks that are active and
		// visible are recolored, so hidden sparks keep their old color.
		isDimming = Int(98101) != 0;
		isRecovering = Int(98105) != 0;
		brightness = Int(98109) - fadeDepth;
		SetForcedUpdate(Int(98113) != 0);
		frameSprite.SetColor(new Color(Int(98117) - fadeDepth, Int(98121) - fadeDepth, Int(98125) - fadeDepth));
		for (int i = Int(98129); i < destroySparks.Length; i += Int(98145))
			if (((JObject)destroySparks[i]).IsActiveAndVisible())
				destroySparks[i].SetColor(new Color(Int(98133) - fadeDepth, Int(98137) - fadeDepth, Int(98141) - fadeDepth));
		specialBase.SetColor(new Color(Int(98149) - fadeDepth, Int(98153) - fadeDepth, Int(98157) - fadeDepth));
		specialMark.SetColor(new Color(Int(98161) - fadeDepth, Int(98165) - fadeDepth, Int(98169) - fadeDepth));
	}

	public virtual void FadeToGray()
	{
		isDimming = Int(98173) != 0;
		isRecovering = Int(98177) != 0;
		// Same as ApplyFadedColors but uses grayDepth, and writes the stored brightness directly
		// to every part.
		brightness = Int(98181) - grayDepth;
		SetForcedUpdate(Int(98185) != 0);
		frameSprite.SetColor(new Color(brightness, brightness, brightness));
		for (int i = Int(98189); i < destroySparks.Length; i += Int(98193))
			if (((JObject)destroySparks[i]).IsActiveAndVisible())
				destroySparks[i].SetColor(new Color(brightness, brightness, brightness));
		specialBase.SetColor(new Color(brightness, brightness, brightness));
		specialMark.SetColor(new Color(brightness, brightness, brightness));
	}

	public virtual void ResetColors()
	{
		isDimming = Int(98197) != 0;
		isRecovering = Int(98201) != 0;
		// Stops both fades and puts every part back to the full color values from resources.
		brightness = Int(98205);
		SetForcedUpdate(Int(98209) != 0);
		frameSprite.SetColor(new Color(Int(98213), Int(98217), Int(98221)));
		for (int i = Int(98225); i < destroySparks.Length; i += Int(98241))
			if (((JObject)destroySparks[i]).IsActiveAndVisible())
				destroySparks[i].SetColor(new Color(Int(98229), Int(98233), Int(98237)));
		specialBase.SetColor(new Color(Int(98245), Int(98249), Int(98253)));
		specialMark.SetColor(new Color(Int(98257), Int(98261), Int(98265)));
	}

	public override void OnTick(float deltaTime)
	{
		int index = Int(98269);
		bool special = Text(SpecialFieldKey) == fieldType || fieldType == Text(SpecialFieldAltKey);
		float pulseInterval = Float(98273);
		// The swing runs only for special fields that are swinging and not static; the label moves
		// sideways with sin(t) and bounces with the absolute value of a faster sine.
		if (special && isLabelSwinging && !labelStatic)
		{
			labelSwingTime += deltaTime;
			((JObject)labelSprite).SetOffset(new Vector2(Mathf.Sin(labelSwingTime) * Int(98277), Mathf.Abs(Mathf.Sin(labelSwingTime * Int(98281))) * Int(98285)));
			// nextPulseTime moves forward in whole intervals, so a long frame adds one
			// OffsetTween, not several. With an interval of 2, a nextPulseTime of 0 and a swing
			// time of 4.5, it steps to 2 and then 4, stops because 6 is past 4.5, and one pulse is
			// added.
			if (!(nextPulseTime + pulseInterval > labelSwingTime))
			{
				while (nextPulseTime + pulseInterval <= labelSwingTime)
					nextPulseTime += pulseInterval;
				if (!(nextPulseTime <= labelSwingTime))
					nextPulseTime -= pulseInterval;
				((JObject)boardMaster).AddEffect(new OffsetTween(Int(98289), Float(98293)));
			}
		} else if (special && isLabelEntering)
		{
			// Progress and alpha are clamped from above, and the offset is eased through a
			// normalised sine whose larger values are square-rooted. When progress reaches the
			// end, entry stops, swinging starts, and the follow-up clip labelKey + Text(123385)
			// plays.
			labelEnterElapsed += deltaTime;
			float progress = labelEnterElapsed / Float(98297);
			float alpha = progress * Int(98301);
			if (!(progress <= Int(98305)))
				progress = Int(98309);
			if (!(alpha <= Int(98313)))
				alpha = Int(98317);
			float offset = Mathf.Sin(progress * Float(98321) / Float(98325) * Float(98329)) / Mathf.Sin(Float(98333));
			if (!(offset <= Int(98337)))
				offset = Mathf.Sqrt(offset);
			offset = offset * Int(98341) - Int(98345);
			((JObject)labelSprite).SetOffset(new Vector2(Int(98349), offset));
			((JObject)labelSprite).SetAlpha(alpha);
			if (!(progress < Int(98353)))
			{
				isLabelEntering = Int(98357) != 0;
				isLabelSwinging = Int(98361) != 0;
				labelSprite.PlayClip(labelKey + Text(123385));
			}
		}

		if (isFlickering)
		{
			// The flicker level follows a cosine of clamped progress. flickerElapsed is increased
			// only after use, so the first tick draws progress 0, and isFlickering clears once
			// progress reaches its limit, which ends PulseRoutine and TimedPulseRoutine.
			float progress = flickerElapsed / Float(98365);
			if (!(progress <= Int(98369)))
				progress = Int(98373);
			float level = (Mathf.Cos(progress * Float(98377) * Int(98381)) + Int(98385)) * Float(98389) + Float(98393);
			labelSprite.SetColor(new Color(level, level, level));
			if (!(progress < Int(98397)))
				isFlickering = Int(98401) != 0;
			flickerElapsed += deltaTime;
		}

		if (isDimming)
		{
			// Each tick removes deltaTime / fadeDuration of fadeDepth, so a full dim takes
			// fadeDuration seconds: with 0.5 seconds and 0.1-second ticks, five ticks take a fifth
			// each. Brightness is clamped at the faded floor, and dimming then stops.
			float step = deltaTime / fadeDuration;
			brightness -= step * fadeDepth;
			if (!(brightness >= Int(98405) - fadeDepth))
			{
				brightness = Int(98409) - fadeDepth;
				isDimming = Int(98413) != 0;
			}
			if (fieldType == Text(SpecialFieldKey) || fieldType == Text(SpecialFieldAltKey))
			{
				specialMark.SetColor(new Color(brightness, brightness, brightness));
				specialBase.SetColor(new Color(brightness, brightness, brightness));
			} else
			{
				frameSprite.SetColor(new Color(brightness, brightness, brightness));
				for (index = Int(98417); index < destroySparks.Length; index += Int(98421))
					if (((JObject)destroySparks[index]).IsActiveAndVisible())
						destroySparks[index].SetColor(new Color(brightness, brightness, brightness));
			}
		} else if (isRecovering)
		{
			recoverElapsed += deltaTime;
			float progress = recoverElapsed / fadeDuration;
			// Recovery is linear from recoverFrom toward the top value over fadeDuration: halfway
			// through, brightness is midway between them, and it is clamped at the top before
			// recovery stops.
			brightness = (Int(98425) - recoverFrom) * progress + recoverFrom;
			if (!(brightness <= Int(98429)))
			{
				brightness = Int(98433);
				isRecovering = Int(98437) != 0;
			}
			if (fieldType == Text(SpecialFieldKey) || fieldType == Text(SpecialFieldAltKey))
			{
				specialMark.SetColor(new Color(brightness, brightness, brightness));
				specialBase.SetColor(new Color(brightness, brightness, brightness));
			} else
			{
				frameSprite.SetColor(new Color(brightness, brightness, brightness));
				for (index = Int(98441); index < destroySparks.Length; index += Int(98445))
					if (((JObject)destroySparks[index]).IsActiveAndVisible())
						destroySparks[index].SetColor(new Color(brightness, brightness, brightness));
			}
		}
		// Non-special fields stop ticking once no fade is running; special fields keep forced
		// updates so the label keeps moving.
		if (!isDimming && !isRecovering && !special)
			SetForcedUpdate(Int(98449) != 0);
	}

	public override void OnDispose()
	{
		// Disposal clears both fades and the brightness, so a reused instance does not resume a
		// fade.
		brightness = Int(98453);
		isDimming = Int(98457) != 0;
		isRecovering = Int(98461) != 0;
		SetForcedUpdate(Int(98465) != 0);
	}

	// Helper methods

	void PlaceDestroySparks(tk2dSpriteAnimation animation)
	{
		// Each field type gets its own list of spark clips and resource blocks. Text(6708),
		// Text(6941) and any type not listed place no sparks, and Text(6870) alternates fractional
		// and whole third components across its four calls.
		if (fieldType == Text(6708))
		{
		} else if (fieldType == Text(6733))
		{
			PlaceSparks(animation, 98469, false, 123398, 123417, 123398, 123417, 123398, 123417, 123398, 123417);
		} else if (fieldType == Text(6756))
		{
			PlaceSparks(animation, 98853, false, 123438, 123447, 123438, 123447);
		} else if (fieldType == Text(6769))
		{
			PlaceSparks(animation, 99045, false, 123456, 123456, 123456, 123456);
		} else if (fieldType == Text(6786))
		{
			PlaceSparks(animation, 99237, false, 123465);
			// Only for the two matching languages does Text(6786) get its two extra sparks between
			// its first and last placements, so those placements read the same blocks either way.
			string language = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
			if (language == Text(20189) || language == Text(1291))
				PlaceSparks(animation, 99285, false, 123447, 123447);
			PlaceSparks(animation, 99381, false, 123465);
		} else if (fieldType == Text(6815))
		{
			PlaceSparks(animation, 99429, false, 123476, 123476);
		} else if (fieldType == Text(6828))
		{
			PlaceSparks(animation, 99525, false, 123447, 123489, 123447, 123489);
		} else if (fieldType == Text(6849))
		{
			PlaceSparks(animation, 99717, false, 123502, 123525, 123542, 123551, 123560, 123569, 123578, 123601, 123502, 123525, 123542, 123551, 123560, 123569, 123578, 123601);
		} else if (fieldType == Text(6870))
		{
			PlaceSparks(animation, 100485, true, 123525, 123502);
			PlaceSparks(animation, 100581, false, 11058, 11058, 123626, 123647, 123670, 123681, 123692);
			PlaceSparks(animation, 100917, true, 123525, 123502);
			PlaceSparks(animation, 101013, false, 11058, 11058, 123626, 123647, 123670, 123681, 123692);
		} else if (fieldType == Text(6893))
		{
			PlaceSparks(animation, 101349, false, 123447, 123447);
		} else if (fieldType == Text(6918))
		{
			PlaceSparks(animation, 101445, false, 123703);
		} else
		{
			if (fieldType == Text(6941))
				return;
			if (fieldType == Text(6954))
				PlaceSparks(animation, 101493, false, 123714, 123723, 123714, 123723);
			else if (fieldType == Text(6986))
				PlaceSparks(animation, 101685, false, 123746, 123767, 123746, 123767);
			else if (fieldType == Text(7005))
				PlaceSparks(animation, 101877, false, 123447, 123778, 123447, 123778);
			else if (fieldType == Text(7039))
				PlaceSparks(animation, 102069, false, 123793, 123793);
			else if (fieldType == Text(7056))
				PlaceSparks(animation, 102165, false, 123447, 123447);
			else if (fieldType == Text(7071))
				PlaceSparks(animation, 102261, false, 123447, 123447);
		}
	}

	void PlaceSparks(tk2dSpriteAnimation animation, int firstKey, bool fractionalOffset, params int[] clipKeys)
	{
		// Clip n uses the block at firstKey + 48n: with a firstKey of 98469, the third clip reads
		// from 98565.
		for (int n = 0; n < clipKeys.Length; n++)
			PlaceSpark(animation, clipKeys[n], firstKey + n * SparkKeyStride, fractionalOffset);
	}

	void PlaceSpark(tk2dSpriteAnimation animation, int clipKey, int key, bool fractionalOffset)
	{
		// Each step reads its own spark index from the block (key, key + 8, key + 16, key + 40,
		// key + 44), then sets the loop flag, visibility and position. The depth from key + 36 is
		// written to localPosition.z after SetPosition, so it is the z that remains.
		destroySparks[Int(key)].PlayClip(Text(clipKey), animation, Int(key + 4) != 0);
		((JObject)destroySparks[Int(key + 8)]).SetVisible(Int(key + 12) != 0);
		((JObject)destroySparks[Int(key + 16)]).SetPosition(new Vector4(Int(key + 20), Int(key + 24), fractionalOffset ? Float(key + 28) : Int(key + 28), Int(key + 32)));
		float depth = Float(key + 36);
		Vector3 position = destroySparks[Int(key + 40)].gameObject.transform.localPosition;
		position.z = depth;
		destroySparks[Int(key + 44)].gameObject.transform.localPosition = position;
	}

	// Coroutine generators

	[Serializable]
	internal sealed partial class IntroRoutine : GenericGenerator<Coroutine>
	{
		internal DFField owner;

		public IntroRoutine(DFField owner) => this.owner = owner;

		public override IEnumerator<Coroutine> GetEnumerator() => new IntroRoutineEnumerator(owner);

		[Serializable]
		internal sealed partial class IntroRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int step;
			internal DFBoardCharacter[] characters;
			internal int index;
			internal DFField owner;

			public IntroRoutineEnumerator(DFField owner) => this.owner = owner;

			/// <summary>
			/// On the first call the label is set to start its entry at zero alpha, and the alive
			/// characters are taken from the board. Each resume at state 2 shows one character,
			/// starts its hop and yields a 0.1 step sequence, so three characters take three such
			/// steps. The routine then keeps yielding while the label is entering and
			/// owner.IsBeforeTickLimit(step) is false, and it ends at once whenever that check
			/// returns true at state 2.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = owner.NextTickId();
				owner.isLabelSwinging = false;
				owner.isLabelEntering = true;
				owner.labelEnterElapsed = 0f;
				((JObject)owner.labelSprite).SetAlpha(0f);
				((JObject)owner.labelSprite).SetVisible(true);
				owner.SetForcedUpdate(true);
				characters = owner.boardMaster.GetAliveCharacters();
				index = 0;
			resume2:
				if (owner.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				if (index < characters.Length)
				{
					characters[index].SetVisible(true);
					characters[index].StartHop();
					index++;
					return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.1f)));
				}
			resume3:
				if (owner.isLabelEntering && !owner.IsBeforeTickLimit(step))
				{
					return YieldDefault(3);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class OutroRoutine : GenericGenerator<Coroutine>
	{
		internal DFField owner;

		public OutroRoutine(DFField owner) => this.owner = owner;

		public override IEnumerator<Coroutine> GetEnumerator() => new OutroRoutineEnumerator(owner);

		[Serializable]
		internal sealed partial class OutroRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int step;
			internal DFBoardCharacter[] characters;
			internal int index;
			internal DFField owner;

			public OutroRoutineEnumerator(DFField owner) => this.owner = owner;

			/// <summary>
			/// The label fades out through a 0.3 tween while every alive character resets its hop
			/// and goes idle; after the 0.3 step sequence the label is hidden, so it never stays
			/// visible at zero alpha.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = owner.NextTickId();
				owner.isLabelSwinging = false;
				owner.isLabelEntering = false;
				((JObject)owner.labelSprite).ClearEffects();
				((JObject)owner.labelSprite).AddEffect(new ScaleTween(((JObject)owner.labelSprite).GetAlpha(), 0f, 0.3f));
				characters = owner.boardMaster.GetAliveCharacters();
				for (index = 0; index < characters.Length; index++)
				{
					characters[index].ResetHop();
					characters[index].SetIdleAnimation();
				}
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
			resume2:
				((JObject)owner.labelSprite).SetVisible(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class VisibilityRoutine : GenericGenerator<Coroutine>
	{
		internal bool visible;
		internal DFField owner;

		public VisibilityRoutine(bool visible, DFField owner)
		{
			this.visible = visible;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() => new VisibilityRoutineEnumerator(visible, owner);

		[Serializable]
		internal sealed partial class VisibilityRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal bool visible;
			internal DFField owner;

			public VisibilityRoutineEnumerator(bool visible, DFField owner)
			{
				this.visible = visible;
				this.owner = owner;
			}

			/// <summary>
			/// The field is made visible first so a fade-in can be seen, and after the fade step
			/// sequence its alpha and visibility are set exactly, whatever value the tween reached.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				owner.ClearEffects();
				owner.SetVisible(true);
				owner.AddEffect(new ScaleTween(owner.GetAlpha(), visible ? 1f : 0f, owner.fadeDuration));
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, owner.fadeDuration)));
			resume2:
				owner.SetAlpha(visible ? 1f : 0f);
				owner.SetVisible(visible);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class CallbackRoutine : GenericGenerator<Coroutine>
	{
		internal bool visible;
		internal float delay;
		internal ICallable callback;
		internal DFField owner;

		public CallbackRoutine(bool visible, float delay, ICallable callback, DFField owner)
		{
			this.visible = visible;
			this.delay = delay;
			this.callback = callback;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() => new CallbackRoutineEnumerator(visible, delay, callback, owner);

		[Serializable]
		internal sealed partial class CallbackRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int step;
			internal float elapsed;
			internal float duration;
			internal float progress;
			internal Vector2 startPosition;
			internal float startHeight;
			internal float endHeight;
			internal int count;
			internal JObject target;
			internal DFBoardCharacter[] characters;
			internal bool flag;
			internal Vector4 startColor;
			internal Vector4 endColor;
			internal bool visible;
			internal float delay;
			internal ICallable callback;
			internal DFField owner;

			public CallbackRoutineEnumerator(bool visible, float delay, ICallable callback, DFField owner)
			{
				this.visible = visible;
				this.delay = delay;
				this.callback = callback;
				this.owner = owner;
			}

			/// <summary>
			/// After the delay sequence the routine stops early if owner.IsBeforeTickLimit(step)
			/// returns true. Otherwise it fades alpha itself each resume and finally sets the
			/// visibility of the field and of every character captured at the start, then calls the
			/// callback with no arguments.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = owner.NextTickId();
				target = owner;
				characters = owner.boardMaster.GetAliveCharacters();
				count = characters.Length;
				startPosition = owner.GetScreenPosition();
				startHeight = visible ? 0f : 1f;
				endHeight = visible ? 1f : 0f;
				startColor = new Vector4(startHeight, startHeight, startHeight, startHeight);
				endColor = new Vector4(endHeight, endHeight, endHeight, endHeight);
				duration = owner.fadeDuration;
				elapsed = 0f;
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, delay)));
			resume2:
				flag = owner.IsBeforeTickLimit(step);
				if (flag)
				{
					return YieldDefault(1);
				}
				target.SetVisible(true);
			resume3:
				elapsed += Time.deltaTime;
				// A zero duration finishes in one pass. With a fadeDuration of 0.5 and 0.1-second
				// frames, a fade-in goes 0.2, 0.4 and so on up to 1.
				progress = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
				target.SetAlpha(Mathf.Lerp(startColor.w, endColor.w, progress));
				if (progress < 1f)
				{
					return YieldDefault(3);
				}
				target.SetVisible(visible);
				for (int i = 0; i < count; i++)
				{
					characters[i].SetVisible(visible);
				}
				if (callback != null)
				{
					callback.Call(new object[0]);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class CharacterRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardCharacter[] characters;
		internal DFField owner;

		public CharacterRoutine(DFBoardCharacter[] characters, DFField owner)
		{
			this.characters = characters;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() => new CharacterRoutineEnumerator(characters, owner);

		[Serializable]
		internal sealed partial class CharacterRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int step;
			internal float time;
			internal int index;
			internal DFBoardCharacter[] characters;
			internal DFField owner;

			public CharacterRoutineEnumerator(DFBoardCharacter[] characters, DFField owner)
			{
				this.characters = characters;
				this.owner = owner;
			}

			/// <summary>
			/// A null or empty array ends at once. Each resume shows one character at full alpha,
			/// starts its hop and yields a 0.1 step sequence, stopping early when
			/// owner.IsBeforeTickLimit(step) returns true.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = owner.NextTickId();
				time = 0f;
				index = 0;
			resume2:
				if (characters != null && index < characters.Length && !owner.IsBeforeTickLimit(step))
				{
					characters[index].SetVisible(true);
					characters[index].SetAlpha(1f);
					characters[index].StartHop();
					index++;
					time += 0.1f;
					return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.1f)));
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class PulseRoutine : GenericGenerator<Coroutine>
	{
		internal DFField owner;

		public PulseRoutine(DFField owner) => this.owner = owner;

		public override IEnumerator<Coroutine> GetEnumerator() => new PulseRoutineEnumerator(owner);

		[Serializable]
		internal sealed partial class PulseRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal DFField owner;

			public PulseRoutineEnumerator(DFField owner) => this.owner = owner;

			/// <summary>
			/// Starts the flicker and keeps forced updates on so OnTick runs it, then yields until
			/// OnTick clears isFlickering.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				owner.isFlickering = true;
				owner.flickerElapsed = 0f;
				owner.SetForcedUpdate(true);
			resume2:
				if (owner.isFlickering)
				{
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class TimedPulseRoutine : GenericGenerator<Coroutine>
	{
		internal float delay;
		internal DFField owner;

		public TimedPulseRoutine(float delay, DFField owner)
		{
			this.delay = delay;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() => new TimedPulseRoutineEnumerator(delay, owner);

		[Serializable]
		internal sealed partial class TimedPulseRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int step;
			internal Vector2 startPosition;
			internal float startHeight;
			internal JObject first;
			internal JObject second;
			internal float delay;
			internal DFField owner;

			public TimedPulseRoutineEnumerator(float delay, DFField owner)
			{
				this.delay = delay;
				this.owner = owner;
			}

			/// <summary>
			/// After the delay, and only if owner.IsBeforeTickLimit(step) is false, the first and
			/// last spark groups are shown and the same flicker as PulseRoutine runs until OnTick
			/// ends it.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = owner.NextTickId();
				first = owner.sparkGroups[0];
				second = owner.sparkGroups[owner.sparkGroups.Length - 1];
				startPosition = owner.GetScreenPosition();
				startHeight = owner.baseHeight;
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, delay)));
			resume2:
				if (owner.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				owner.isFlickering = true;
				owner.flickerElapsed = 0f;
				owner.SetForcedUpdate(true);
				first.SetVisible(true);
				second.SetVisible(true);
			resume3:
				if (owner.isFlickering)
				{
					return YieldDefault(3);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class FlashRoutine : GenericGenerator<Coroutine>
	{
		internal DFField owner;

		public FlashRoutine(DFField owner) => this.owner = owner;

		public override IEnumerator<Coroutine> GetEnumerator() => new FlashRoutineEnumerator(owner);

		[Serializable]
		internal sealed partial class FlashRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal DFField owner;

			public FlashRoutineEnumerator(DFField owner) => this.owner = owner;

			/// <summary>
			/// Jumps to the faded colors, waits one 0.1 step sequence, then hands recovery to
			/// OnTick through ResetFade and yields until isRecovering clears.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				owner.ApplyFadedColors();
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.1f)));
			resume2:
				owner.ResetFade();
			resume3:
				if (owner.isRecovering)
				{
					return YieldDefault(3);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class TimedFlashRoutine : GenericGenerator<Coroutine>
	{
		internal float delay;
		internal DFField owner;

		public TimedFlashRoutine(float delay, DFField owner)
		{
			this.delay = delay;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() => new TimedFlashRoutineEnumerator(delay, owner);

		[Serializable]
		internal sealed partial class TimedFlashRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int step;
			internal Vector2 startPosition;
			internal float startHeight;
			internal JObject first;
			internal JObject second;
			internal float delay;
			internal DFField owner;

			public TimedFlashRoutineEnumerator(float delay, DFField owner)
			{
				this.delay = delay;
				this.owner = owner;
			}

			/// <summary>
			/// Same flash as FlashRoutine, run after the delay sequence, and skipped when
			/// owner.IsBeforeTickLimit(step) returns true then.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 4: goto resume4;
					case 1: return false;
				}
				step = owner.NextTickId();
				first = owner.frameSprite;
				second = owner.specialRoot;
				startPosition = owner.GetScreenPosition();
				startHeight = owner.brightness;
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, delay)));
			resume2:
				if (owner.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				owner.ApplyFadedColors();
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, 0.1f)));
			resume3:
				owner.ResetFade();
			resume4:
				if (owner.isRecovering)
				{
					return YieldDefault(4);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class BounceRoutine : GenericGenerator<Coroutine>
	{
		internal DFField owner;

		public BounceRoutine(DFField owner) => this.owner = owner;

		public override IEnumerator<Coroutine> GetEnumerator() => new BounceRoutineEnumerator(owner);

		[Serializable]
		internal sealed partial class BounceRoutineEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int step;
			internal Vector2 startPosition;
			internal float startHeight;
			internal JObject first;
			internal JObject second;
			internal DFField owner;

			public BounceRoutineEnumerator(DFField owner) => this.owner = owner;

			/// <summary>
			/// The swing clock and pulse schedule restart at zero, and the label and its root are
			/// shown at full alpha with swinging on. OnTick keeps swinging the label after this
			/// routine's single one-second step ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = owner.NextTickId();
				first = owner.labelSprite;
				second = owner.labelRoot;
				startPosition = ((JObject)first).GetScreenPosition();
				startHeight = owner.labelSwingTime;
				owner.labelSwingTime = 0f;
				owner.nextPulseTime = 0f;
				owner.isLabelEntering = false;
				owner.isLabelSwinging = true;
				second.SetVisible(true);
				first.SetVisible(true);
				first.SetAlpha(1f);
				owner.SetForcedUpdate(true);
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 1f)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class GlowRoutine : GenericGenerator<object>
	{
		internal DFField owner;

		public GlowRoutine(DFField owner) => this.owner = owner;

		public override IEnumerator<object> GetEnumerator() => new GlowRoutineEnumerator(owner);

		[Serializable]
		internal sealed partial class GlowRoutineEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int step;
			internal Vector4 glowColor;
			internal DFField owner;

			public GlowRoutineEnumerator(DFField owner) => this.owner = owner;

			/// <summary>
			/// Over 30 steps the mark's color level is 1 + 0.5 sin(step · π / 30): step 0 gives 1
			/// and step 15 gives the peak of 1.5. After the last step the mark returns to the
			/// current brightness, so a fade in progress is kept.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = 0;
			resume2:
				if (step < 30)
				{
					float level = 1f + 0.5f * Mathf.Sin(step * Mathf.PI / 30f);
					glowColor = new Vector4(level, level, level, 1f);
					owner.specialMark.SetColor(new Color(glowColor.x, glowColor.y, glowColor.z, glowColor.w));
					step++;
					return YieldDefault(2);
				}
				owner.specialMark.SetColor(new Color(owner.brightness, owner.brightness, owner.brightness));
				return YieldDefault(1);
			}
		}
	}
	/// <summary>
	/// These four members forward to SetLabel, Display and BeginFade or set fadeDuration; a new
	/// duration affects the next OnTick fade step and any visibility or callback routine started
	/// afterwards.
	/// </summary>
	public virtual void PlayEffect(string key, float scale, bool isStatic, float offsetY) => SetLabel(key, scale, isStatic, offsetY);
	public virtual void PlaceSprite(string field, Vector2 menuSize) => Display(field, menuSize);
	public virtual void SetDuration(float duration) => fadeDuration = duration;
	public virtual void __n51b05cecae8a29507731d305() => BeginFade();
}
