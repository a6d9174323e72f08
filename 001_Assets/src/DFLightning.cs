/*
 * Runs a timed lightning effect built from five child sprites: two animated bolts, a vertically
 * stretched ray and two connectors. OnInitialize finds the children and ConfigureSprites gives
 * them their clips and images. __nace2f803026668b66bf08686 then starts a run: it measures the
 * vertical gap between two screen points, stretches the ray to span it, resets elapsed and turns
 * on forced updates. OnTick turns elapsed into several capped progress ratios that fade and scale
 * the pieces in phases. SetBoard must be called before a run, because the run adds a tween and a
 * local time scale to the board.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Core;

[Serializable]
public class DFLightning : JObject
{
	/// <summary>
	/// Its clip is stopped and replayed on every run, and OnTick animates its scale in the second
	/// and third phases.
	/// </summary>
	private JAnimatedSprite boltTop;

	private JSprite connectorBottom;

	private JSprite connectorTop;

	private JAnimatedSprite boltBottom;

	/// <summary>
	/// Stretched vertically by rayScaleY so it covers the measured distance; OnTick pulses only its
	/// horizontal scale.
	/// </summary>
	private JSprite ray;

	private DFBoardMaster board;

	private bool isActive;

	/// <summary>
	/// Seconds since the run started. The run method resets it, and OnTick adds to it only after
	/// all phase ratios are computed, so the first tick of a run works from the reset value.
	/// </summary>
	private float elapsed;

	/// <summary>
	/// Ratio of the measured distance to the ray's height. It is kept between calls so that
	/// OnTick's horizontal pulse can rebuild the ray's scale without losing the vertical stretch.
	/// </summary>
	private float rayScaleY;

	/// <summary>
	/// Static, so every instance shares one uniform base scale; all ray scales are built as
	/// multiples of it.
	/// </summary>
	[NonSerialized]
	private static float baseScale = EmbeddedResourceLoader.bxn(126151);

	public DFLightning()
	{
		rayScaleY = EmbeddedResourceLoader.bxn(126147);
	}

	public override void OnInitialize()
	{
		// The bolts and the ray use "as", which yields null for a missing child or a wrong type.
		// The connectors use a direct cast, which throws InvalidCastException when the type is
		// wrong.
		boltTop = FindChild(SecondaryResourceLoader.bxs(159249)) as JAnimatedSprite;
		boltBottom = FindChild(SecondaryResourceLoader.bxs(159256)) as JAnimatedSprite;
		ray = FindChild(SecondaryResourceLoader.bxs(159265)) as JSprite;
		connectorBottom = (JSprite)FindChild(SecondaryResourceLoader.bxs(159284));
		connectorTop = (JSprite)FindChild(SecondaryResourceLoader.bxs(159305));
	}

	public virtual void SetBoard(DFBoardMaster boardMaster)
	{
		board = boardMaster;
	}

	public virtual void ConfigureSprites()
	{
		// Both bolts play the same clip name from the same SpriteCache.pub() source, each with its
		// own loop flag from bxn.
		boltTop.PlayClip(SecondaryResourceLoader.bxs(8313), SpriteCache.pub().__n2f0fd1e89b8de1d57292742e(), EmbeddedResourceLoader.bxn(125791) != 0);
		boltBottom.PlayClip(SecondaryResourceLoader.bxs(8313), SpriteCache.pub().__n2f0fd1e89b8de1d57292742e(), EmbeddedResourceLoader.bxn(125795) != 0);
		bool flag = ray.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), SecondaryResourceLoader.bxs(159322));
		((JObject)ray).SetVisible(EmbeddedResourceLoader.bxn(125799) != 0);
		bool flag2 = connectorBottom.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), SecondaryResourceLoader.bxs(159351));
		((JObject)connectorBottom).SetVisible(EmbeddedResourceLoader.bxn(125803) != 0);
		bool flag3 = connectorTop.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), SecondaryResourceLoader.bxs(159378));
		((JObject)connectorTop).SetVisible(EmbeddedResourceLoader.bxn(125807) != 0);
	}

	/// <summary>
	/// The ray is reset to the uniform base scale before its dimensions are read, so a previous
	/// run's vertical stretch does not carry into the new measurement.
	/// </summary>
	public virtual void __nace2f803026668b66bf08686()
	{
		((JObject)this).SetVisible(EmbeddedResourceLoader.bxn(125811) != 0);
		((JObject)board).AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(125815), EmbeddedResourceLoader.ste(125819)));
		ray.SetScale(new Vector3(baseScale, baseScale, baseScale));
		Vector2 vector = ray.GetDimensions();
		Vector2 vector2 = ((JObject)this).__n7eddc22b5fb2e3edcb7fbd4f();
		Vector2 vector3 = ((JObject)this).GetScreenPosition();
		// The gap is floored at a bxn minimum, so rayScaleY cannot fall below that floor divided
		// by the ray height. For example, points at y 400 and 100 give 300, and a ray height of 50
		// then gives a stretch of 6.
		float num = Mathf.Max(vector2.y - vector3.y, EmbeddedResourceLoader.bxn(125823));
		rayScaleY = num / vector.y;
		ray.SetScale(new Vector3(baseScale, baseScale * rayScaleY, baseScale));
		((JObject)ray).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(125827), EmbeddedResourceLoader.bxn(125831), EmbeddedResourceLoader.bxn(125835), num / (float)EmbeddedResourceLoader.bxn(125839)));
		((JObject)ray).SetVisible(EmbeddedResourceLoader.bxn(125843) != 0);
		((JObject)boltBottom).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(125847), EmbeddedResourceLoader.bxn(125851), EmbeddedResourceLoader.bxn(125855), EmbeddedResourceLoader.bxn(125859)));
		((JObject)boltBottom).SetVisible(EmbeddedResourceLoader.bxn(125863) != 0);
		// Stopping before PlayClip makes the top bolt's clip start again from its beginning on
		// every run instead of continuing.
		boltTop.Stop();
		((JObject)boltTop).SetVisible(EmbeddedResourceLoader.bxn(125867) != 0);
		boltTop.PlayClip(SecondaryResourceLoader.bxs(159351));
		((JObject)connectorTop).SetAlpha((float)EmbeddedResourceLoader.bxn(125871));
		((JObject)connectorTop).SetVisible(EmbeddedResourceLoader.bxn(125875) != 0);
		// isActive and elapsed are rewritten on every run, so calling the run method again
		// restarts the phase timeline.
		isActive = (EmbeddedResourceLoader.bxn(125879) != 0);
		elapsed = EmbeddedResourceLoader.bxn(125883);
		((JObject)board).SetLocalTimeScale((float)EmbeddedResourceLoader.bxn(125887));
		((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(125891) != 0);
	}

	/// <summary>
	/// Each ratio is elapsed (less the earlier phases) divided by its phase length, capped by
	/// Mathf.Min but never floored, so a phase that has not started has a negative ratio. With a
	/// first phase of 0.5 s and a second of 0.25 s, elapsed 0.6 gives a second-phase ratio of 0.4.
	/// </summary>
	public override void OnTick(float deltaTime)
	{
		float num = EmbeddedResourceLoader.ste(125895);
		float num2 = Mathf.Min(elapsed / num, EmbeddedResourceLoader.ste(125899));
		float num3 = EmbeddedResourceLoader.ste(125903);
		float num4 = Mathf.Min(elapsed / num3, EmbeddedResourceLoader.ste(125907));
		float num5 = EmbeddedResourceLoader.ste(125911);
		float num6 = Mathf.Min((elapsed - num3) / num5, EmbeddedResourceLoader.ste(125915));
		float num7 = EmbeddedResourceLoader.ste(125919);
		float num8 = Mathf.Min((elapsed - num3 - num5) / num7, EmbeddedResourceLoader.ste(125923));
		if (num6 >= EmbeddedResourceLoader.bxn(125927))
		{
			if (num6 <= EmbeddedResourceLoader.bxn(125939))
			{
				// A square root eases the ratio so the change comes fast at first: 0.25 becomes
				// 0.5. The ray fades out and the top connector fades in by complementary amounts.
				float num9 = Mathf.Sqrt(num6);
				boltTop.SetScale(new Vector3(EmbeddedResourceLoader.bxn(125943) * (EmbeddedResourceLoader.ste(125947) + num4 * EmbeddedResourceLoader.ste(125951)), EmbeddedResourceLoader.bxn(125955) * (EmbeddedResourceLoader.ste(125959) + num4 * EmbeddedResourceLoader.ste(125963)), EmbeddedResourceLoader.bxn(125967) * (EmbeddedResourceLoader.ste(125971) + num4 * EmbeddedResourceLoader.ste(125975))));
				((JObject)ray).SetAlpha((float)EmbeddedResourceLoader.bxn(125979) - num9);
				connectorTop.SetScale(new Vector3(EmbeddedResourceLoader.bxn(125983) * (EmbeddedResourceLoader.ste(125987) + num9 * EmbeddedResourceLoader.ste(125991)), EmbeddedResourceLoader.bxn(125995) * (EmbeddedResourceLoader.ste(125999) + num9 * EmbeddedResourceLoader.ste(126003)), EmbeddedResourceLoader.bxn(126007) * (EmbeddedResourceLoader.ste(126011) + num9 * EmbeddedResourceLoader.ste(126015))));
				((JObject)connectorTop).SetAlpha(num9);
			}
		}
		else
		{
			((JObject)ray).SetAlpha(num2);
			// Before the second phase begins, only the ray's x scale pulses with num4; y keeps
			// baseScale * rayScaleY so the stretch survives.
			ray.SetScale(new Vector3(baseScale * (EmbeddedResourceLoader.bxn(125931) + num4 * EmbeddedResourceLoader.bxn(125935)), baseScale * rayScaleY, baseScale));
			((JObject)connectorBottom).SetAlpha(num2);
		}
		// In the third phase the top connector fades linearly. The bottom connector and top bolt
		// grow in x while their y term subtracts num8, so they flatten as the phase advances.
		if (num8 >= EmbeddedResourceLoader.bxn(126019) && num8 < EmbeddedResourceLoader.bxn(126023))
		{
			((JObject)connectorTop).SetAlpha(EmbeddedResourceLoader.bxn(126027) - num8);
			connectorTop.SetScale(new Vector3(EmbeddedResourceLoader.bxn(126031) * (EmbeddedResourceLoader.bxn(126035) + num8 * EmbeddedResourceLoader.ste(126039)), EmbeddedResourceLoader.bxn(126043) * (EmbeddedResourceLoader.bxn(126047) + num8 * EmbeddedResourceLoader.ste(126051)), EmbeddedResourceLoader.bxn(126055) * (EmbeddedResourceLoader.bxn(126059) + num8 * EmbeddedResourceLoader.ste(126063))));
			connectorBottom.SetScale(new Vector3(EmbeddedResourceLoader.bxn(126067) * (EmbeddedResourceLoader.ste(126071) + num8 * EmbeddedResourceLoader.ste(126075)), EmbeddedResourceLoader.bxn(126079) * (EmbeddedResourceLoader.ste(126083) - num8 * EmbeddedResourceLoader.ste(126087)), (float)EmbeddedResourceLoader.bxn(126091)));
			boltTop.SetScale(new Vector3(EmbeddedResourceLoader.bxn(126095) * (EmbeddedResourceLoader.ste(126099) + num8 * EmbeddedResourceLoader.ste(126103)), EmbeddedResourceLoader.bxn(126107) * (EmbeddedResourceLoader.ste(126111) - num8 * EmbeddedResourceLoader.ste(126115)), (float)EmbeddedResourceLoader.bxn(126119)));
		}
		else if (num8 >= EmbeddedResourceLoader.bxn(126123))
		{
			((JObject)connectorTop).SetAlpha((float)EmbeddedResourceLoader.bxn(126127));
			// Once the third phase is over, this branch runs on every tick, rewriting isActive and
			// forced update until something else stops the ticks.
			isActive = (EmbeddedResourceLoader.bxn(126131) != 0);
			((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(126135) != 0);
		}
		// Advanced last, so each tick's visuals show the time before this frame's delta.
		elapsed += deltaTime;
	}

	/// <summary>
	/// Rewrites forced update and isActive from bxn flags, matching the end-of-phase branch in
	/// OnTick.
	/// </summary>
	public override void OnDispose()
	{
		((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(126139) != 0);
		isActive = (EmbeddedResourceLoader.bxn(126143) != 0);
	}
}
