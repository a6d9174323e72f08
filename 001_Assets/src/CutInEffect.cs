/*
 * Drives a cut-in banner: a strip of word sprites slides in and shakes into place, sparkle sprites
 * (kira) drift across, and a background rectangle and two edge lines open and close around the
 * words. OnInitialize must run first, because it fills every child reference from named children.
 * ApplyCollection assigns the kira and chi sprites. Show (with TutorialStep or string input)
 * places everything, starts tweens and arms the show_in timer. FadeOut starts the reverse tweens
 * and arms show_out. OnTick then advances time against duration, resizes the strip while either
 * flag is set, and drops forced update once both flags are clear.
 */
using Core;
using Boo.Lang.Runtime;
using System;
using UnityEngine;

/// <summary>
/// Shared state between the phases is time, duration, WORD_TATE, nlines and migi. Show or FadeOut
/// write them, OnTick reads them, and OnTick's opening and closing of the strip uses the WORD_TATE
/// left by the last Show.
/// </summary>
[System.Serializable]
public class CutInEffect:
	JObject
	{
	/// <summary>
	/// Word slots filled by child index in OnInitialize; Show hides any slot past the number of
	/// entries it is given.
	/// </summary>
	private JWrappingSprite[] words_arr;
	private JObject line_ue;
	private JObject line_shita;
	private JRectangle back;
	private JSprite chi;
	/// <summary>
	/// Sparkle sprites; Show gives each a random offset and a shake toward a target, and FadeOut
	/// pushes them sideways and scales them.
	/// </summary>
	private JSprite[] kira;
	/// <summary>
	/// While true, OnTick runs the opening animation; Show sets it and the end of the tick phase
	/// clears it.
	/// </summary>
	private bool show_in;
	private bool show_out;
	/// <summary>
	/// Length of the current phase in the same units as the dt passed to OnTick; Show derives it
	/// from speed, FadeOut takes its dt argument directly.
	/// </summary>
	private float duration;
	private float time;
	/// <summary>
	/// Size factor for the strip: it scales each word, the kira spread, and the height of back and
	/// the lines in OnTick.
	/// </summary>
	private float WORD_TATE;
	/// <summary>
	/// Number of entries passed to the last Show; it is used as a divisor in the word offset
	/// formula.
	/// </summary>
	private int nlines;
	/// <summary>
	/// Selects which side the kira and words come from; Show overwrites it with its reverbs
	/// argument.
	/// </summary>
	private bool migi;
	/// <summary>
	/// Gives the fields starting values so OnTick and FadeOut have defined WORD_TATE, nlines and
	/// migi even if Show was never called.
	/// </summary>
	public CutInEffect()
		 {
		WORD_TATE = EmbeddedResourceLoader.bxn(51117);
		nlines = EmbeddedResourceLoader.bxn(51121);
		migi = EmbeddedResourceLoader.bxn(51125) != 0;
		}
	public override void OnInitialize()
		 {
		// The array length, start index and step all come from the loader, so the number of word
		// slots is data-driven rather than fixed here.
		words_arr = new JWrappingSprite[EmbeddedResourceLoader.bxn(50001)];
		int i = EmbeddedResourceLoader.bxn(50005);
		for (; i < ((System.Array)(words_arr)).Length; i += EmbeddedResourceLoader.bxn(50009))
			{
			// Each slot is found by a name built from a loader string plus the index, so child
			// naming must follow that prefix-and-number pattern.
			words_arr[i] = (JWrappingSprite)(object)FindChild((Boo.Lang.Runtime.RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95623), ((object)i))));
			}
		line_ue = FindChild(SecondaryResourceLoader.bxs(95652));
		line_shita = FindChild(SecondaryResourceLoader.bxs(95691));
		back = (JRectangle)(object)FindChild(SecondaryResourceLoader.bxs(95724));
		chi = (JSprite)(object)FindChild(SecondaryResourceLoader.bxs(95749));
		kira = new JSprite[EmbeddedResourceLoader.bxn(50013)];
		i = EmbeddedResourceLoader.bxn(50017);
		int n;
		UnityEngine.Vector3 a;
		float f;
		UnityEngine.Vector3 c;
		// The body runs before the iterator clause, so kira[i] is assigned by FindChild before the
		// iterator hides it, sets its rotation and writes n into the z of its local position.
		for (; i < ((System.Array)(kira)).Length; ((JObject)(kira[i])).SetVisible(EmbeddedResourceLoader.bxn(50021) != 0), kira[i].cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis((float)EmbeddedResourceLoader.bxn(50025), new UnityEngine.Vector3((float)EmbeddedResourceLoader.bxn(50029), (float)EmbeddedResourceLoader.bxn(50033), (float)EmbeddedResourceLoader.bxn(50037))), n = EmbeddedResourceLoader.bxn(50041), a = kira[i].cachedTransform.localPosition, a.z = f = n, kira[i].cachedTransform.localPosition = c = a, i += EmbeddedResourceLoader.bxn(50045))
			{
			kira[i] = (JSprite)(object)FindChild((Boo.Lang.Runtime.RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95770), ((object)i))));
			}
		}
	/// <summary>
	/// Call after OnInitialize: chi and every kira take sprites from the collection returned by
	/// SpriteCache.pub(), and every kira also gets the same fixed scale.
	/// </summary>
	public virtual void ApplyCollection()
		 {
		bool value = chi.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), SecondaryResourceLoader.bxs(95783));
		// The collection is fetched once and reused for all kira instead of being requested inside
		// the loop.
		tk2dSpriteCollectionData bd = SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a();
		int j = EmbeddedResourceLoader.bxn(50049);
		while (j < ((System.Array)(kira)).Length)
			{
			bool bool_ = kira[j].SetSprite4(bd, SecondaryResourceLoader.bxs(95812));
			kira[j].SetScale(new UnityEngine.Vector3((float)EmbeddedResourceLoader.bxn(50053), (float)EmbeddedResourceLoader.bxn(50057), (float)EmbeddedResourceLoader.bxn(50061)));
			j += EmbeddedResourceLoader.bxn(50065);
			}
		}
	/// <summary>
	/// Returns the cut-in to an idle state: effects cleared, visibility reset, both phase flags
	/// reset, and forced update set from the loader.
	/// </summary>
	public virtual void ResetVisuals()
		 {
		// Does nothing while is_awoken_ is false, so the arrays are not read in that state.
		if (!(is_awoken_))
			{
			return;
			}
		int i = EmbeddedResourceLoader.bxn(50069);
		// Here the body clears effects and the iterator clause then sets visibility, so every kira
		// ends the loop both cleared and set.
		for (; i < ((System.Array)(kira)).Length; ((JObject)(kira[i])).SetVisible(EmbeddedResourceLoader.bxn(50073) != 0), i += EmbeddedResourceLoader.bxn(50077))
			{
			((JObject)(kira[i])).ClearEffects();
			}
		i = EmbeddedResourceLoader.bxn(50081);
		// Order is reversed from the kira loop: visibility is set in the body and effects are
		// cleared in the iterator clause.
		for (; i < ((System.Array)(words_arr)).Length; ((JObject)(words_arr[i])).ClearEffects(), i += EmbeddedResourceLoader.bxn(50089))
			{
			((JObject)(words_arr[i])).SetVisible(EmbeddedResourceLoader.bxn(50085) != 0);
			}
		((JObject)(back)).SetVisible(EmbeddedResourceLoader.bxn(50093) != 0);
		((JObject)(back)).ClearEffects();
		line_ue.SetVisible(EmbeddedResourceLoader.bxn(50097) != 0);
		line_ue.ClearEffects();
		line_shita.SetVisible(EmbeddedResourceLoader.bxn(50101) != 0);
		line_shita.ClearEffects();
		((JObject)(chi)).SetVisible(EmbeddedResourceLoader.bxn(50105) != 0);
		((JObject)(chi)).ClearEffects();
		((JObject)(chi)).__n9ddee67f21f22b7d7795f6f6((float)EmbeddedResourceLoader.bxn(50109));
		// Each edge line has its visibility set a second time, and these later calls decide the
		// final state.
		line_ue.SetVisible(EmbeddedResourceLoader.bxn(50113) != 0);
		line_shita.SetVisible(EmbeddedResourceLoader.bxn(50117) != 0);
		// Resetting both flags makes the next OnTick skip the animation block.
		show_in = EmbeddedResourceLoader.bxn(50121) != 0;
		show_out = EmbeddedResourceLoader.bxn(50125) != 0;
		((JObject)(this)).SetForcedUpdate(EmbeddedResourceLoader.bxn(50129) != 0);
		}
	/// <summary>
	/// TutorialStep overload. The step supplies both the sprite base name and the collection key.
	/// Everything else matches the string overload line for line, so changes to the layout maths
	/// must be made in both.
	/// </summary>
	public virtual void Show(TutorialStep[] tects, 
		float speed, 
		bool do_snd, 
		bool reverbs)
		 {
		// Only the x of this vector is used, and only when computing the extra offset r for the
		// first and last words.
		float width = ((JObject)(this)).__n7eddc22b5fb2e3edcb7fbd4f().x;
		this.migi = reverbs;
		// WORD_TATE depends on whether the entry count equals a loader value, and it is set before
		// the kira loop because p and the word scale both read it.
		if (((System.Array)(tects)).Length == EmbeddedResourceLoader.bxn(50133))
			{
			this.WORD_TATE = EmbeddedResourceLoader.bxn(50137);
			}
		else
			{
			this.WORD_TATE = EmbeddedResourceLoader.bxn(50141);
			}
		// nlines is stored before the word loop because g and the first/last tests read it.
		this.nlines = ((System.Array)(tects)).Length;
		int i = EmbeddedResourceLoader.bxn(50145);
		float p;
		while (i < ((System.Array)(kira)).Length)
			{
			((JObject)(kira[i])).SetAlpha((float)EmbeddedResourceLoader.bxn(50149));
			((JObject)(kira[i])).SetVisible(EmbeddedResourceLoader.bxn(50153) != 0);
			// Random.value lies in [0,1], so p is a random signed spread whose width grows with
			// WORD_TATE; each kira gets its own p in the fourth position component and in its
			// shake target.
			p = (UnityEngine.Random.value - EmbeddedResourceLoader.ste(50157)) * (WORD_TATE - EmbeddedResourceLoader.bxn(50161));
			// The two branches differ only in loader constants, which choose the starting side for
			// the kira.
			if (migi)
				{
				((JObject)(kira[i])).SetPosition(new UnityEngine.Vector4((EmbeddedResourceLoader.ste(50165) + UnityEngine.Random.value) * EmbeddedResourceLoader.bxn(50169), EmbeddedResourceLoader.bxn(50173), EmbeddedResourceLoader.bxn(50177), p * EmbeddedResourceLoader.ste(50181)));
				((JObject)(kira[i])).AddEffect(new ShakeTween(((JObject)(kira[i])).GetPosition() + new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50185), EmbeddedResourceLoader.bxn(50189), EmbeddedResourceLoader.bxn(50193), p * EmbeddedResourceLoader.ste(50197)), speed * EmbeddedResourceLoader.bxn(50201), EmbeddedResourceLoader.ste(50205)));
				}
			else
				{
				((JObject)(kira[i])).SetPosition(new UnityEngine.Vector4((EmbeddedResourceLoader.ste(50209) + UnityEngine.Random.value) * EmbeddedResourceLoader.bxn(50213), (float)EmbeddedResourceLoader.bxn(50217), (float)EmbeddedResourceLoader.bxn(50221), p * EmbeddedResourceLoader.ste(50225)));
				((JObject)(kira[i])).AddEffect(new ShakeTween(((JObject)(kira[i])).GetPosition() + new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50229), EmbeddedResourceLoader.bxn(50233), EmbeddedResourceLoader.bxn(50237), p * EmbeddedResourceLoader.ste(50241)), speed * EmbeddedResourceLoader.bxn(50245), EmbeddedResourceLoader.ste(50249)));
				}
			i += EmbeddedResourceLoader.bxn(50253);
			}
		// For each word slot: size it, compute its x slot q and offset r, pick its sprite, and
		// slide it from a start offset to its target with a ShakeTween.
		i = EmbeddedResourceLoader.bxn(50257);
		float q;
		float r;
		string s;
		tk2dSpriteCollectionData bd;
		string bk;
		float g;
		float h;
		for (; i < ((System.Array)(words_arr)).Length; i += EmbeddedResourceLoader.bxn(50397))
			{
			// Slots at or beyond the entry count are hidden, so words left over from a longer
			// earlier Show do not remain on screen.
			if (i < ((System.Array)(tects)).Length)
				{
				words_arr[i].SetScale(new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(50261) * WORD_TATE / EmbeddedResourceLoader.ste(50265), EmbeddedResourceLoader.bxn(50269) * WORD_TATE / EmbeddedResourceLoader.ste(50273), EmbeddedResourceLoader.bxn(50277) * WORD_TATE / EmbeddedResourceLoader.ste(50281)));
				// q = (i + a) / Length − b spreads the words evenly, with neighbours exactly
				// 1/Length apart. With 2 entries, word 0 gets a/2 − b and word 1 gets (1 + a)/2 −
				// b. An empty array never enters this branch, so there is no division by zero.
				q = i + EmbeddedResourceLoader.ste(50285);
				q /= ((System.Array)(tects)).Length;
				q -= EmbeddedResourceLoader.ste(50289);
				// r is the default offset; only the first and last words can replace it below.
				r = EmbeddedResourceLoader.bxn(50293);
				s = tects[i].__n50d169ca173b4bf8b8660e31().__n79c2a5503350b435a0038d95();
				bd = SpriteCache.pub().__ne52d9c508c502347344d8c07(tects[i].__n36a9e7f1c95b82ffb99743e0());
				// The sprite name is the base name plus a loader suffix; a collection whose name
				// matches a particular loader string uses a fixed sprite name instead.
				bk = Boo.Lang.Runtime.RuntimeServices.op_Addition(s, SecondaryResourceLoader.bxs(95835));
				// The UnityEngine.Object cast uses Unity's bool test, so a missing or destroyed
				// collection skips the name check and keeps the suffixed name.
				if (((UnityEngine.Object)(bd)))
					{
					if (((UnityEngine.Object)(bd)).name == SecondaryResourceLoader.bxs(14165))
						{
						bk = SecondaryResourceLoader.bxs(95848);
						}
					}
				words_arr[i].SetSpriteFromCollection(bd, bk);
				((JObject)(words_arr[i])).SetVisible(EmbeddedResourceLoader.bxn(50297) != 0);
				// g falls as nlines or WORD_TATE grows, and h is a constant minus a share of g, so
				// the outer offset depends on both the line count and the strip size.
				g = EmbeddedResourceLoader.ste(50301) / nlines * EmbeddedResourceLoader.ste(50305) / WORD_TATE;
				h = EmbeddedResourceLoader.ste(50309) - g / EmbeddedResourceLoader.ste(50313);
				// The first and last words get r values of equal size and opposite sign, scaled by
				// width and WORD_TATE. This only happens when nlines is above a loader threshold;
				// middle words keep the default r.
				if (i == 0 && nlines > EmbeddedResourceLoader.bxn(50317))
					{
					r = -h / EmbeddedResourceLoader.ste(50321) * width * WORD_TATE / EmbeddedResourceLoader.ste(50325);
					}
				else if (i == nlines - EmbeddedResourceLoader.bxn(50329) && nlines > EmbeddedResourceLoader.bxn(50333))
					{
					r = h / EmbeddedResourceLoader.ste(50337) * width * WORD_TATE / EmbeddedResourceLoader.ste(50341);
					}
				// The word starts at q plus a constant and tweens to q, so it slides into its
				// slot; migi picks which constant applies.
				if (migi)
					{
					((JObject)(words_arr[i])).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50345) + q, (float)EmbeddedResourceLoader.bxn(50349), r, (float)EmbeddedResourceLoader.bxn(50353)));
					((JObject)(words_arr[i])).AddEffect(new ShakeTween(new UnityEngine.Vector4(q, (float)EmbeddedResourceLoader.bxn(50357), r, (float)EmbeddedResourceLoader.bxn(50361)), speed, EmbeddedResourceLoader.ste(50365)));
					}
				else
					{
					((JObject)(words_arr[i])).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50369) + q, (float)EmbeddedResourceLoader.bxn(50373), r, (float)EmbeddedResourceLoader.bxn(50377)));
					((JObject)(words_arr[i])).AddEffect(new ShakeTween(new UnityEngine.Vector4(q, (float)EmbeddedResourceLoader.bxn(50381), r, (float)EmbeddedResourceLoader.bxn(50385)), speed, EmbeddedResourceLoader.ste(50389)));
					}
				}
			else
				{
				((JObject)(words_arr[i])).SetVisible(EmbeddedResourceLoader.bxn(50393) != 0);
				}
			}
		// When do_snd is true, chi is given an alpha, shown and moved with a TimedMoveTween;
		// otherwise it is just set invisible.
		if (do_snd)
			{
			((JObject)(chi)).SetAlpha((float)EmbeddedResourceLoader.bxn(50401));
			((JObject)(chi)).SetVisible(EmbeddedResourceLoader.bxn(50405) != 0);
			((JObject)(chi)).AddEffect(new TimedMoveTween(EmbeddedResourceLoader.bxn(50409), EmbeddedResourceLoader.ste(50413), EmbeddedResourceLoader.ste(50417), (float)EmbeddedResourceLoader.bxn(50421), EmbeddedResourceLoader.bxn(50425) != 0));
			}
		else
			{
			((JObject)(chi)).SetVisible(EmbeddedResourceLoader.bxn(50429) != 0);
			}
		// The phase flags, time and duration are reset last, so the next OnTick starts the opening
		// animation from the start.
		show_in = EmbeddedResourceLoader.bxn(50433) != 0;
		show_out = EmbeddedResourceLoader.bxn(50437) != 0;
		time = EmbeddedResourceLoader.bxn(50441);
		// A larger speed gives a longer opening phase, since duration is speed times a constant.
		this.duration = speed * EmbeddedResourceLoader.bxn(50445);
		((JObject)(this)).SetForcedUpdate(EmbeddedResourceLoader.bxn(50449) != 0);
		}
	/// <summary>
	/// String overload: each string is both the sprite base name and the key for the SpriteCache
	/// collection lookup. The rest matches the TutorialStep overload.
	/// </summary>
	public virtual void Show(string[] tects, 
		float speed, 
		bool do_snd, 
		bool reverbs)
		 {
		// Only the x is used, for the first and last word offsets.
		float width = ((JObject)(this)).__n7eddc22b5fb2e3edcb7fbd4f().x;
		this.migi = reverbs;
		// WORD_TATE is chosen from the entry count before anything that scales by it.
		if (((System.Array)(tects)).Length == EmbeddedResourceLoader.bxn(50453))
			{
			this.WORD_TATE = EmbeddedResourceLoader.bxn(50457);
			}
		else
			{
			this.WORD_TATE = EmbeddedResourceLoader.bxn(50461);
			}
		// Stored before the word loop, because the first/last tests and g divide by it.
		this.nlines = ((System.Array)(tects)).Length;
		int i = EmbeddedResourceLoader.bxn(50465);
		float p;
		while (i < ((System.Array)(kira)).Length)
			{
			((JObject)(kira[i])).SetAlpha((float)EmbeddedResourceLoader.bxn(50469));
			((JObject)(kira[i])).SetVisible(EmbeddedResourceLoader.bxn(50473) != 0);
			// A random signed spread for each kira, widened by WORD_TATE.
			p = (UnityEngine.Random.value - EmbeddedResourceLoader.ste(50477)) * (WORD_TATE - EmbeddedResourceLoader.bxn(50481));
			// The branches differ only in loader constants that decide the kira's start side.
			if (migi)
				{
				((JObject)(kira[i])).SetPosition(new UnityEngine.Vector4((EmbeddedResourceLoader.ste(50485) + UnityEngine.Random.value) * EmbeddedResourceLoader.bxn(50489), EmbeddedResourceLoader.bxn(50493), EmbeddedResourceLoader.bxn(50497), p * EmbeddedResourceLoader.ste(50501)));
				((JObject)(kira[i])).AddEffect(new ShakeTween(((JObject)(kira[i])).GetPosition() + new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50505), EmbeddedResourceLoader.bxn(50509), EmbeddedResourceLoader.bxn(50513), p * EmbeddedResourceLoader.ste(50517)), speed * EmbeddedResourceLoader.bxn(50521), EmbeddedResourceLoader.ste(50525)));
				}
			else
				{
				((JObject)(kira[i])).SetPosition(new UnityEngine.Vector4((EmbeddedResourceLoader.ste(50529) + UnityEngine.Random.value) * EmbeddedResourceLoader.bxn(50533), EmbeddedResourceLoader.bxn(50537), EmbeddedResourceLoader.bxn(50541), p * EmbeddedResourceLoader.ste(50545)));
				((JObject)(kira[i])).AddEffect(new ShakeTween(((JObject)(kira[i])).GetPosition() + new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50549), EmbeddedResourceLoader.bxn(50553), EmbeddedResourceLoader.bxn(50557), p * EmbeddedResourceLoader.ste(50561)), speed * EmbeddedResourceLoader.bxn(50565), EmbeddedResourceLoader.ste(50569)));
				}
			i += EmbeddedResourceLoader.bxn(50573);
			}
		// Word layout loop; the same steps as the TutorialStep overload.
		i = EmbeddedResourceLoader.bxn(50577);
		float q;
		float r;
		string s;
		tk2dSpriteCollectionData bd;
		string bk;
		float g;
		float h;
		for (; i < ((System.Array)(words_arr)).Length; i += EmbeddedResourceLoader.bxn(50717))
			{
			// Unused slots are hidden in the else branch so stale words disappear.
			if (i < ((System.Array)(tects)).Length)
				{
				words_arr[i].SetScale(new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(50581) * WORD_TATE / EmbeddedResourceLoader.ste(50585), EmbeddedResourceLoader.bxn(50589) * WORD_TATE / EmbeddedResourceLoader.ste(50593), EmbeddedResourceLoader.bxn(50597) * WORD_TATE / EmbeddedResourceLoader.ste(50601)));
				// Even spacing: neighbouring words differ by 1/Length in q.
				q = i + EmbeddedResourceLoader.ste(50605);
				q /= ((System.Array)(tects)).Length;
				q -= EmbeddedResourceLoader.ste(50609);
				r = EmbeddedResourceLoader.bxn(50613);
				// The same string serves as the sprite base name and the collection key.
				s = tects[i];
				bd = SpriteCache.pub().__ne52d9c508c502347344d8c07(tects[i]);
				bk = Boo.Lang.Runtime.RuntimeServices.op_Addition(s, SecondaryResourceLoader.bxs(95835));
				// Unity's bool test on the collection guards the name comparison.
				if (((UnityEngine.Object)(bd)))
					{
					if (((UnityEngine.Object)(bd)).name == SecondaryResourceLoader.bxs(14165))
						{
						bk = SecondaryResourceLoader.bxs(95848);
						}
					}
				words_arr[i].SetSpriteFromCollection(bd, bk);
				((JObject)(words_arr[i])).SetVisible(EmbeddedResourceLoader.bxn(50617) != 0);
				// g and h set the size of the mirrored offset for the outer words.
				g = EmbeddedResourceLoader.ste(50621) / nlines * EmbeddedResourceLoader.ste(50625) / WORD_TATE;
				h = EmbeddedResourceLoader.ste(50629) - g / EmbeddedResourceLoader.ste(50633);
				// The first word is shifted negatively and the last positively by the same amount,
				// when nlines is above the threshold.
				if (i == 0 && nlines > EmbeddedResourceLoader.bxn(50637))
					{
					r = -h / EmbeddedResourceLoader.ste(50641) * width * WORD_TATE / EmbeddedResourceLoader.ste(50645);
					}
				else if (i == nlines - EmbeddedResourceLoader.bxn(50649) && nlines > EmbeddedResourceLoader.bxn(50653))
					{
					r = h / EmbeddedResourceLoader.ste(50657) * width * WORD_TATE / EmbeddedResourceLoader.ste(50661);
					}
				// The word tweens from q plus a side-dependent constant to q.
				if (migi)
					{
					((JObject)(words_arr[i])).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50665) + q, (float)EmbeddedResourceLoader.bxn(50669), r, (float)EmbeddedResourceLoader.bxn(50673)));
					((JObject)(words_arr[i])).AddEffect(new ShakeTween(new UnityEngine.Vector4(q, (float)EmbeddedResourceLoader.bxn(50677), r, (float)EmbeddedResourceLoader.bxn(50681)), speed, EmbeddedResourceLoader.ste(50685)));
					}
				else
					{
					((JObject)(words_arr[i])).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(50689) + q, (float)EmbeddedResourceLoader.bxn(50693), r, (float)EmbeddedResourceLoader.bxn(50697)));
					((JObject)(words_arr[i])).AddEffect(new ShakeTween(new UnityEngine.Vector4(q, (float)EmbeddedResourceLoader.bxn(50701), r, (float)EmbeddedResourceLoader.bxn(50705)), speed, EmbeddedResourceLoader.ste(50709)));
					}
				}
			else
				{
				((JObject)(words_arr[i])).SetVisible(EmbeddedResourceLoader.bxn(50713) != 0);
				}
			}
		// do_snd controls whether chi fades in with a move tween or stays hidden.
		if (do_snd)
			{
			((JObject)(chi)).SetAlpha((float)EmbeddedResourceLoader.bxn(50721));
			((JObject)(chi)).SetVisible(EmbeddedResourceLoader.bxn(50725) != 0);
			((JObject)(chi)).AddEffect(new TimedMoveTween(EmbeddedResourceLoader.bxn(50729), EmbeddedResourceLoader.ste(50733), EmbeddedResourceLoader.ste(50737), (float)EmbeddedResourceLoader.bxn(50741), EmbeddedResourceLoader.bxn(50745) != 0));
			}
		else
			{
			((JObject)(chi)).SetVisible(EmbeddedResourceLoader.bxn(50749) != 0);
			}
		// Arms the opening phase for OnTick.
		show_in = EmbeddedResourceLoader.bxn(50753) != 0;
		show_out = EmbeddedResourceLoader.bxn(50757) != 0;
		time = EmbeddedResourceLoader.bxn(50761);
		// duration scales with speed.
		this.duration = speed * EmbeddedResourceLoader.bxn(50765);
		((JObject)(this)).SetForcedUpdate(EmbeddedResourceLoader.bxn(50769) != 0);
		}
	/// <summary>
	/// Starts the closing phase. Here dt is the length of the fade, not a frame delta, and it
	/// becomes duration.
	/// </summary>
	public virtual void FadeOut(float dt)
		 {
		int i = EmbeddedResourceLoader.bxn(50773);
		for (; i < ((System.Array)(kira)).Length; i += EmbeddedResourceLoader.bxn(50809))
			{
			UnityEngine.Vector4 a = ((JObject)(kira[i])).GetPosition();
			if (migi)
				{
				// The kira target moves along x in the direction set by migi, and its w is
				// replaced, before the repeating shake and the scale tween start.
				a.x = a.x + EmbeddedResourceLoader.bxn(50777);
				}
			else
				{
				a.x = a.x - EmbeddedResourceLoader.bxn(50781);
				}
			a.w = EmbeddedResourceLoader.bxn(50785);
			((JObject)(kira[i])).AddEffectWithRepeat(new ShakeTween(a, dt), (float)EmbeddedResourceLoader.bxn(50789), EmbeddedResourceLoader.bxn(50793) != 0);
			((JObject)(kira[i])).AddEffect(new ScaleTween(EmbeddedResourceLoader.bxn(50797), EmbeddedResourceLoader.bxn(50801), dt * EmbeddedResourceLoader.ste(50805)));
			}
		// Word effects are cleared first so the opening tweens from Show stop before the repeating
		// exit shake is added.
		i = EmbeddedResourceLoader.bxn(50813);
		while (i < ((System.Array)(words_arr)).Length)
			{
			((JObject)(words_arr[i])).ClearEffects();
			// The two branches differ only in the constant target chosen by migi.
			if (migi)
				{
				((JObject)(words_arr[i])).AddEffectWithRepeat(new ShakeTween(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(50817), (float)EmbeddedResourceLoader.bxn(50821), (float)EmbeddedResourceLoader.bxn(50825), (float)EmbeddedResourceLoader.bxn(50829)), dt), (float)EmbeddedResourceLoader.bxn(50833), EmbeddedResourceLoader.bxn(50837) != 0);
				}
			else
				{
				((JObject)(words_arr[i])).AddEffectWithRepeat(new ShakeTween(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(50841), (float)EmbeddedResourceLoader.bxn(50845), (float)EmbeddedResourceLoader.bxn(50849), (float)EmbeddedResourceLoader.bxn(50853)), dt), (float)EmbeddedResourceLoader.bxn(50857), EmbeddedResourceLoader.bxn(50861) != 0);
				}
			i += EmbeddedResourceLoader.bxn(50865);
			}
		// show_out is set and time reset, so OnTick shrinks the strip over dt.
		show_out = EmbeddedResourceLoader.bxn(50869) != 0;
		show_in = EmbeddedResourceLoader.bxn(50873) != 0;
		time = EmbeddedResourceLoader.bxn(50877);
		duration = dt;
		((JObject)(this)).SetForcedUpdate(EmbeddedResourceLoader.bxn(50881) != 0);
		((JObject)(chi)).ClearEffects();
		// chi only gets its repeating scale tween while it is active and visible; its other
		// effects are cleared either way.
		if (((JObject)(chi)).IsActiveAndVisible())
			{
			((JObject)(chi)).AddEffectWithRepeat(new ScaleTween((float)EmbeddedResourceLoader.bxn(50885), (float)EmbeddedResourceLoader.bxn(50889), dt), (float)EmbeddedResourceLoader.bxn(50893), EmbeddedResourceLoader.bxn(50897) != 0);
			}
		}
	/// <summary>
	/// Runs each frame while forced update is on and animates the strip for the active phase.
	/// </summary>
	public override void OnTick(float dt)
		 {
		if (show_in || show_out)
			{
			// If duration is zero, the first tick gives 0/0 = NaN, which fails the threshold test
			// and only advances time. Later ticks give +Infinity, which passes and is then
			// clamped.
			float weHa_rate = this.time / this.duration;
			// Below this threshold the strip is left untouched; time just advances, which acts as
			// a delay before the strip opens or closes.
			if (!(weHa_rate >= EmbeddedResourceLoader.bxn(50901)))
				{
				this.time += dt;
				return;
				}
			if (!(weHa_rate <= EmbeddedResourceLoader.bxn(50905)))
				{
				// Clamps the rate so overshooting the duration does not push the size past its end
				// value.
				weHa_rate = EmbeddedResourceLoader.bxn(50909);
				}
			float shy_bottom = EmbeddedResourceLoader.ste(50913);
			// Straight-line interpolation from shy_bottom toward a constant as the rate rises. For
			// show_out the line is mirrored, so the size shrinks with rate instead of growing.
			float fua_font_size = shy_bottom + weHa_rate * (EmbeddedResourceLoader.bxn(50917) - shy_bottom);
			if (show_out)
				{
				fua_font_size = EmbeddedResourceLoader.bxn(50921) - weHa_rate * (EmbeddedResourceLoader.bxn(50925) - shy_bottom);
				}
			// Values at or above the loader threshold are reduced by a further constant.
			if (!(fua_font_size < EmbeddedResourceLoader.bxn(50929)))
				{
				fua_font_size -= EmbeddedResourceLoader.ste(50933);
				}
			int i = EmbeddedResourceLoader.bxn(50945);
			while (i < ((System.Array)(words_arr)).Length)
				{
				float ue = EmbeddedResourceLoader.bxn(50981);
				float shita = EmbeddedResourceLoader.bxn(50985);
				// The second components of the UV range are a constant minus and plus the same
				// share of fua_font_size, so the visible band of every word widens or narrows
				// symmetrically.
				words_arr[i].SetUVRange(new UnityEngine.Vector2(ue, EmbeddedResourceLoader.ste(50989) - fua_font_size / EmbeddedResourceLoader.ste(50993)), new UnityEngine.Vector2(shita, EmbeddedResourceLoader.ste(50997) + fua_font_size / EmbeddedResourceLoader.ste(51001)));
				i += EmbeddedResourceLoader.bxn(51005);
				}
			((JObject)(back)).SetSize(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(51009), (float)EmbeddedResourceLoader.bxn(51013), (float)EmbeddedResourceLoader.bxn(51017), this.WORD_TATE * fua_font_size));
			((JObject)(back)).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.ste(51021), (float)EmbeddedResourceLoader.bxn(51025), (float)EmbeddedResourceLoader.bxn(51029), -this.WORD_TATE * fua_font_size / EmbeddedResourceLoader.ste(51033)));
			((JObject)(back)).SetVisible(EmbeddedResourceLoader.bxn(51037) != 0);
			// The two lines sit at mirrored distances proportional to WORD_TATE × fua_font_size
			// plus a margin, so they track the edges of back.
			line_shita.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.ste(51041), EmbeddedResourceLoader.bxn(51045), EmbeddedResourceLoader.bxn(51049), this.WORD_TATE * fua_font_size / EmbeddedResourceLoader.ste(51053) + EmbeddedResourceLoader.bxn(51057)));
			line_shita.SetVisible(EmbeddedResourceLoader.bxn(51061) != 0);
			line_ue.SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.ste(51065), (float)EmbeddedResourceLoader.bxn(51069), (float)EmbeddedResourceLoader.bxn(51073), -this.WORD_TATE * fua_font_size / EmbeddedResourceLoader.ste(51077) - EmbeddedResourceLoader.bxn(51081)));
			line_ue.SetVisible(EmbeddedResourceLoader.bxn(51085) != 0);
			// Once the rate reaches the end threshold the phase finishes; after a closing phase,
			// back and both lines are also hidden.
			if (!(weHa_rate < EmbeddedResourceLoader.bxn(51089)))
				{
				if (show_out)
					{
					((JObject)(back)).SetVisible(EmbeddedResourceLoader.bxn(51093) != 0);
					line_ue.SetVisible(EmbeddedResourceLoader.bxn(51097) != 0);
					line_shita.SetVisible(EmbeddedResourceLoader.bxn(51101) != 0);
					}
				show_out = EmbeddedResourceLoader.bxn(51105) != 0;
				show_in = EmbeddedResourceLoader.bxn(51109) != 0;
				}
			// time still advances on the final tick of a phase.
			this.time += dt;
			}
		// Forced update is turned off only when neither phase is running, which stops further
		// ticks of this object.
		if (!(show_in) && !(show_out))
			{
			((JObject)(this)).SetForcedUpdate(EmbeddedResourceLoader.bxn(51113) != 0);
			}
		}
	}
