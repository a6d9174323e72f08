/*
 * Drives a halo made of a core sprite and four edge rectangles that are always recoloured
 * together. OnInitialize caches the children and sizes the edges. OnTick receives the elapsed time
 * each frame and runs at most one intensity effect: either a ramped sine pulse set up by
 * ConfigurePulse or a linear fade. While isAnimating is set, OnTick then runs a cosine colour
 * animation that AdvancePulse starts or lengthens. Intensity changes go through ApplyIntensity,
 * which rescales the core sprite and places the edges around its new size.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Core;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DFHalo : JObject
{
	/// <summary>
	/// Timing and edge constants are static, so they are loaded once for the type and shared by
	/// every halo instance.
	/// </summary>
	[NonSerialized]
	private static  float animDuration = EmbeddedResourceLoader.ReadFloat(117510);
	
	[NonSerialized]
	private static  float rampDuration = EmbeddedResourceLoader.ReadFloat(117514);
	
	[NonSerialized]
	private static  float fadeDuration = EmbeddedResourceLoader.ReadFloat(117518);
	
	[NonSerialized]
	private static  float edgeThickness = EmbeddedResourceLoader.ReadFloat(117522);
	
	private  JSprite coreSprite;
	
	private  JRectangle lightRegion1;
	
	private  JRectangle lightRegion3;
	
	private  JRectangle lightRegion4;
	
	private  JRectangle lightRegion2;
	
	/// <summary>
	/// Colour animation state: animTime counts up to animEnd, and the colour moves from startColor
	/// towards targetColor.
	/// </summary>
	private  bool isAnimating;
	
	private  string animationState;
	
	private  Color currentColor;
	
	private  float animTime;
	
	private  float animEnd;
	
	private  Color startColor;
	
	private  Color targetColor;
	
	/// <summary>
	/// Pulse state. pulseTime is the clock for both the ramp and the sine, and ApplyIntensity
	/// receives baseIntensity ± pulseAmplitude.
	/// </summary>
	private  bool isPulsing;
	
	private  bool isRampingUp;
	
	private  float pulseAmplitude;
	
	private  float baseIntensity;
	
	private  float pulseTime;
	
	private  bool snapToTarget;
	
	/// <summary>
	/// Fade state. Intensity falls from fadeStartIntensity as fadeTime grows relative to
	/// fadeDuration.
	/// </summary>
	private  bool isFadingOut;
	
	private  float fadeStartIntensity;
	
	private  float fadeTime;
	
	private  float intensity;
	
	/// <summary>
	/// When this is false, ApplyIntensity only records the new intensity and changes nothing on
	/// screen.
	/// </summary>
	private  bool canResize;
	
	private  Vector3 baseScale;
	
	private  Vector2 baseSize;

	public DFHalo() : base()
	{
		baseIntensity = EmbeddedResourceLoader.ReadFloat(117502);
		intensity = EmbeddedResourceLoader.ReadFloat(117506);
	}
	
	public override void OnInitialize()
	{
		// The core sprite is looked up with as, so a child of another type gives null. The
		// rectangles use a cast instead, which throws InvalidCastException on a wrong type.
		coreSprite = FindChild(SecondaryResourceLoader.ReadString(7811)) as JSprite;
		SetForcedUpdate(EmbeddedResourceLoader.ReadInt(117230) != 0);
		lightRegion1 = (JRectangle)FindChild(SecondaryResourceLoader.ReadString(102571));
		lightRegion2 = (JRectangle)FindChild(SecondaryResourceLoader.ReadString(102558));
		lightRegion3 = (JRectangle)FindChild(SecondaryResourceLoader.ReadString(8324));
		lightRegion4 = (JRectangle)FindChild(SecondaryResourceLoader.ReadString(8614));
		// Regions 1 and 2 carry edgeThickness in the fourth component and regions 3 and 4 in the
		// third. This matches the axis each pair is positioned on in ApplyIntensity.
		lightRegion1.SetSize(new Vector4(EmbeddedResourceLoader.ReadFloat(117234), EmbeddedResourceLoader.ReadFloat(117238), (float)EmbeddedResourceLoader.ReadInt(117242), edgeThickness));
		lightRegion2.SetSize(new Vector4(EmbeddedResourceLoader.ReadFloat(117246), EmbeddedResourceLoader.ReadFloat(117250), (float)EmbeddedResourceLoader.ReadInt(117254), edgeThickness));
		lightRegion3.SetSize(new Vector4(EmbeddedResourceLoader.ReadFloat(117258), EmbeddedResourceLoader.ReadFloat(117262), edgeThickness, (float)EmbeddedResourceLoader.ReadInt(117266)));
		lightRegion4.SetSize(new Vector4(EmbeddedResourceLoader.ReadFloat(117270), EmbeddedResourceLoader.ReadFloat(117274), edgeThickness, (float)EmbeddedResourceLoader.ReadInt(117278)));
		canResize = EmbeddedResourceLoader.ReadInt(117282) != 0;
	}
	
	public virtual void EnableHalo()
	{
		isPulsing = EmbeddedResourceLoader.ReadInt(117286) != 0;
	}
	
	/// <summary>
	/// Sets the animation flag from a loaded value and pushes one fixed colour to all five parts,
	/// the same fan-out OnTick does every frame.
	/// </summary>
	public virtual void ApplyColor()
	{
		isAnimating = EmbeddedResourceLoader.ReadInt(117290) != 0;
		currentColor = new Color((float)EmbeddedResourceLoader.ReadInt(117294), (float)EmbeddedResourceLoader.ReadInt(117298), (float)EmbeddedResourceLoader.ReadInt(117302));
		coreSprite.SetColor(currentColor);
		lightRegion1.SetColor(currentColor);
		lightRegion2.SetColor(currentColor);
		lightRegion3.SetColor(currentColor);
		lightRegion4.SetColor(currentColor);
	}
	
	/// <summary>
	/// a becomes the pulse centre and b its amplitude. pulseTime is reset, so the next OnTick
	/// starts the ramp or sine from a loaded start time.
	/// </summary>
	public virtual void ConfigurePulse(float a, float b)
	{
		isPulsing = EmbeddedResourceLoader.ReadInt(117306) != 0;
		baseIntensity = a;
		pulseAmplitude = b;
		pulseTime = EmbeddedResourceLoader.ReadInt(117310);
	}
	
	public virtual void SetSnapToTarget(bool a)
	{
		snapToTarget = a;
	}
	
	/// <summary>
	/// Returns how much animation time is left (animEnd - animTime). If the animation is already
	/// running in the expected state, it lengthens the run instead of restarting it.
	/// </summary>
	public virtual float AdvancePulse()
	{
		if (isAnimating)
		{
			if (animationState == SecondaryResourceLoader.ReadString(152834))
			{
				// Extends only when less than one full duration d remains. Example: animEnd 1.5d
				// and animTime d leave 0.5d, so animEnd becomes 2.5d and 1.5d is returned.
				if (animEnd - animTime >= animDuration)
				{
					return animEnd - animTime;
				}
				animEnd += animDuration;
				return animEnd - animTime;
			}
			// Any other state restarts the run: the end becomes one duration, the clock resets,
			// and the current colour becomes the blend start.
			animationState = SecondaryResourceLoader.ReadString(152834);
			animEnd = animDuration;
			animTime = EmbeddedResourceLoader.ReadInt(117314);
			targetColor = new Color(EmbeddedResourceLoader.ReadFloat(117318), (float)EmbeddedResourceLoader.ReadInt(117322), (float)EmbeddedResourceLoader.ReadInt(117326));
			startColor = currentColor;
			return animEnd - animTime;
		}
		animationState = SecondaryResourceLoader.ReadString(152834);
		isAnimating = EmbeddedResourceLoader.ReadInt(117330) != 0;
		animEnd = animDuration;
		animTime = EmbeddedResourceLoader.ReadInt(117334);
		targetColor = new Color(EmbeddedResourceLoader.ReadFloat(117338), (float)EmbeddedResourceLoader.ReadInt(117342), (float)EmbeddedResourceLoader.ReadInt(117346));
		startColor = currentColor;
		return animEnd - animTime;
	}
	
	/// <summary>
	/// The equality check lets OnTick call this every frame and pay for rescaling only when the
	/// value actually changes.
	/// </summary>
	public virtual void ApplyIntensity(float a)
	{
		if (intensity == a)
		{
			return;
		}
		intensity = a;
		if (!canResize)
		{
			return;
		}
		// The core is scaled first because the edge positions below are computed from its new
		// dimensions v.
		coreSprite.SetScale(baseScale * intensity);
		Vector2 v = coreSprite.GetDimensions();
		// Regions 1 and 2 sit on opposite sides along the height, one at a fraction of +v.y pulled
		// in by edgeThickness and one at the same fraction of -v.y. Regions 4 and 3 do the same
		// along the width.
		lightRegion1.SetPosition(new Vector4(EmbeddedResourceLoader.ReadFloat(117350), EmbeddedResourceLoader.ReadInt(117354), EmbeddedResourceLoader.ReadInt(117358), v.y / EmbeddedResourceLoader.ReadFloat(117362) - edgeThickness));
		lightRegion2.SetPosition(new Vector4(EmbeddedResourceLoader.ReadFloat(117366), EmbeddedResourceLoader.ReadFloat(117370), EmbeddedResourceLoader.ReadInt(117374), -v.y / EmbeddedResourceLoader.ReadFloat(117378)));
		lightRegion4.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(117382), EmbeddedResourceLoader.ReadFloat(117386), v.x / EmbeddedResourceLoader.ReadFloat(117390) - edgeThickness, (float)EmbeddedResourceLoader.ReadInt(117394)));
		lightRegion3.SetPosition(new Vector4(EmbeddedResourceLoader.ReadFloat(117398), EmbeddedResourceLoader.ReadFloat(117402), -v.x / EmbeddedResourceLoader.ReadFloat(117406), (float)EmbeddedResourceLoader.ReadInt(117410)));
	}
	
	public override void OnTick(float a)
	{
		if (isPulsing)
		{
			var num = 0f;
			// During the ramp, intensity grows linearly. Example: pulseTime at half of
			// rampDuration gives half of baseIntensity.
			if (isRampingUp && pulseTime < rampDuration)
			{
				var num2 = pulseTime / rampDuration;
				num = baseIntensity * num2;
			}
			else if (isRampingUp)
			{
				// Subtracting rampDuration makes the sine phase start near zero, so the end of the
				// ramp joins the oscillation without a jump.
				pulseTime -= rampDuration;
				isRampingUp = EmbeddedResourceLoader.ReadInt(117414) != 0;
				num = baseIntensity + Mathf.Sin(pulseTime * EmbeddedResourceLoader.ReadInt(117418)) * pulseAmplitude;
			}
			else
			{
				num = baseIntensity + Mathf.Sin(pulseTime * EmbeddedResourceLoader.ReadInt(117422)) * pulseAmplitude;
			}
			ApplyIntensity(num);
			pulseTime += a;
		}
		else if (isFadingOut)
		{
			// The fade only runs while no pulse is active. num3 is the fraction of the fade that
			// has elapsed; past the loaded limit it is clamped and the fade flag is reassigned.
			var num3 = fadeTime / fadeDuration;
			if (num3 > EmbeddedResourceLoader.ReadInt(117426))
			{
				num3 = EmbeddedResourceLoader.ReadInt(117430);
				isFadingOut = EmbeddedResourceLoader.ReadInt(117434) != 0;
			}
			ApplyIntensity(fadeStartIntensity * (EmbeddedResourceLoader.ReadInt(117438) - num3));
			fadeTime += a;
		}
		// The colour animation runs every frame independently of the pulse or fade above.
		if (!isAnimating)
		{
			return;
		}
		var flag = EmbeddedResourceLoader.ReadInt(117442) != 0;
		// flag picks the blend mode according to whether animTime has passed a fixed fraction of
		// animDuration.
		if (animTime > animDuration / EmbeddedResourceLoader.ReadFloat(117446))
		{
			flag = EmbeddedResourceLoader.ReadInt(117450) != 0;
		}
		// Clamping to animEnd makes the last frame evaluate exactly at the end time. Reassigning
		// isAnimating here makes the block below the final colour step.
		if (animTime >= animEnd)
		{
			animTime = animEnd;
			isAnimating = EmbeddedResourceLoader.ReadInt(117454) != 0;
		}
		// num4 is a phase taken from the normalised time, and num5 turns its cosine into a blend
		// weight that eases in and out rather than moving linearly.
		var num4 = (animTime / animDuration - EmbeddedResourceLoader.ReadFloat(117458)) * EmbeddedResourceLoader.ReadFloat(117462) * EmbeddedResourceLoader.ReadInt(117466);
		var num5 = (Mathf.Cos(num4) + EmbeddedResourceLoader.ReadInt(117470)) / EmbeddedResourceLoader.ReadFloat(117474);
		// In snap mode the colour jumps straight to the target and only alpha follows num5.
		// Otherwise the colour itself carries the blend.
		if (flag)
		{
			if (snapToTarget)
			{
				currentColor = targetColor;
			}
			else
			{
				// Linear interpolation from startColor to targetColor weighted by num5.
				currentColor = startColor * (EmbeddedResourceLoader.ReadInt(117478) - num5) + targetColor * num5;
			}
			if (snapToTarget)
			{
				SetAlpha(num5 * EmbeddedResourceLoader.ReadFloat(117482));
			}
		}
		else
		{
			if (snapToTarget)
			{
				currentColor = targetColor;
			}
			else
			{
				currentColor = targetColor * num5;
			}
			if (snapToTarget)
			{
				SetAlpha(num5 * EmbeddedResourceLoader.ReadFloat(117486));
			}
		}
		// On the frame the animation finishes, a fixed loaded colour replaces whatever the blend
		// produced.
		if (!isAnimating)
		{
			currentColor = new Color((float)EmbeddedResourceLoader.ReadInt(117490), (float)EmbeddedResourceLoader.ReadInt(117494), (float)EmbeddedResourceLoader.ReadInt(117498));
		}
		coreSprite.SetColor(currentColor);
		lightRegion1.SetColor(currentColor);
		lightRegion2.SetColor(currentColor);
		lightRegion3.SetColor(currentColor);
		lightRegion4.SetColor(currentColor);
		// The clock advances after it is used, so the first tick after a restart is evaluated at
		// the reset time.
		animTime += a;
	}
}
