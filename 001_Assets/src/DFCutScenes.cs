/*
 * Drives the screen-wide cut-scene overlays: a dim rectangle, sixteen flash sprites, a tan and a
 * white flash sprite, and ten cut-in panels. OnInitialize finds all of them by child name and must
 * run first. Each public IEnumerator method builds a nested generator whose enumerator is a
 * hand-written state machine: _state picks the resume label, and Yield hands out a Coroutine
 * started from CreateStepSequence, so Unity resumes only after that sequence ends. State 1 ends
 * the sequence. Most sequences show something, hold, fade out and then call ResetSprites, so the
 * next sequence starts from hidden sprites with no effects.
 */
using Boo.Lang;
using Core;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class DFCutScenes : JObject
{
	/// <summary>
	/// The dim layer. FadeIn shows it and tweens it in, and FadeOut tweens it away.
	/// </summary>
	private JRectangle dimRectangle;
	/// <summary>
	/// Children FlashN0 to FlashN15. The intro uses indices 0 to 4, and the step loops index them
	/// modulo 16.
	/// </summary>
	private JSprite[] flashSprites;
	/// <summary>
	/// SlideFade uses the tan flash when down and the white flash otherwise. FlashCutIns always
	/// uses the white flash.
	/// </summary>
	private JSprite flashTanSprite;
	private JSprite flashWhiteSprite;
	/// <summary>
	/// Children CutIn0 to CutIn9. Single-panel sequences use index 0, or index 1 when down, and the
	/// step loops index them modulo 10.
	/// </summary>
	private CutInEffect[] cutIns;

	private int effect;

	public DFCutScenes()
	{
	}

	public override void OnInitialize()
	{
		// The array lengths set here fix the modulo arithmetic in the step loops. The as casts
		// give null for a missing child or one of another type, and ResetSprites at the end then
		// dereferences every entry, so every child must exist.
		this.flashSprites = new JSprite[16];
		for (int i = 0; i < this.flashSprites.Length; i++)
		{
			this.flashSprites[i] = (this.FindChild("FlashN" + i) as JSprite);
		}
		this.flashTanSprite = (this.FindChild("FlashTan") as JSprite);
		this.flashWhiteSprite = (this.FindChild("FlashBai") as JSprite);
		this.dimRectangle = (this.FindChild("DimHei") as JRectangle);
		this.cutIns = new CutInEffect[10];
		for (int j = 0; j < this.cutIns.Length; j++)
		{
			// This is a direct cast, so a child of another type throws InvalidCastException, while
			// a missing child stays null.
			this.cutIns[j] = (CutInEffect)this.FindChild("CutIn" + j);
		}
		// Leaves every overlay hidden, with no effects, as soon as it is set up.
		this.ResetSprites();
	}

	public virtual void Play()
	{
		// Starts from the blank state, then assigns the tan and white flash art from the default
		// collection.
		this.ResetSprites();
		bool flag = this.flashTanSprite.SetSprite4(SpriteCache.pub().GetDefaultCollection(), "DF_Tan");
		bool flag2 = this.flashWhiteSprite.SetSprite4(SpriteCache.pub().GetDefaultCollection(), "DF_Bai");
		for (int i = 0; i < this.cutIns.Length; i++)
		{
			// All ten panels re-apply their collection, not only the ones a later sequence uses.
			this.cutIns[i].ApplyCollection();
		}
	}

	public virtual void ResetSprites()
	{
		// Stops every running effect and hides every overlay. Sequences call this directly or
		// through FadeIn, both to start and to finish from the same blank state.
		for (int i = 0; i < this.flashSprites.Length; i++)
		{
			this.flashSprites[i].ClearEffects();
			this.flashSprites[i].SetVisible(false);
		}
		for (int j = 0; j < this.cutIns.Length; j++)
		{
			this.cutIns[j].ResetVisuals();
		}
		this.flashTanSprite.ClearEffects();
		this.flashTanSprite.SetVisible(false);
		// Both single flashes are parked at offset (1280, 720) on every reset, and SlideFade shows
		// them at that offset.
		this.flashTanSprite.SetOffset(new Vector2(1280f, 720f));
		this.flashWhiteSprite.ClearEffects();
		this.flashWhiteSprite.SetVisible(false);
		this.flashWhiteSprite.SetOffset(new Vector2(1280f, 720f));
		this.dimRectangle.ClearEffects();
		this.dimRectangle.SetVisible(false);
	}

	/// <summary>
	/// Lays out flash sprites 0 to 4 for the intro. Their z rotations are 60, 30, 0, -30 and 60
	/// degrees and their z depths are 45, 135, 225, 315 and 45. Each scale is a vector of three
	/// EmbeddedResourceLoader.bxn lookups times one EmbeddedResourceLoader.ste factor. Sprites 5 to
	/// 15 are not touched.
	/// </summary>
	private void ArrangeFlashes()
	{
		this.flashSprites[0].transform.localRotation = Quaternion.AngleAxis(60f, new Vector3(0f, 0f, 1f));
		float depth = 45f;
		// transform.localPosition returns a Vector3 copy, so the position is copied, changed and
		// written back. Setting z on the property directly would not move the sprite.
		Vector3 position = this.flashSprites[0].transform.localPosition;
		position.z = depth;
		this.flashSprites[0].transform.localPosition = position;
		this.flashSprites[0].SetScale(new Vector3(EmbeddedResourceLoader.bxn(51249), EmbeddedResourceLoader.bxn(51253), EmbeddedResourceLoader.bxn(51257)) * EmbeddedResourceLoader.ste(51261));
		this.flashSprites[1].transform.localRotation = Quaternion.AngleAxis(30f, new Vector3(0f, 0f, 1f));
		depth = 135f;
		position = this.flashSprites[1].transform.localPosition;
		position.z = depth;
		this.flashSprites[1].transform.localPosition = position;
		this.flashSprites[1].SetScale(new Vector3(EmbeddedResourceLoader.bxn(51301), EmbeddedResourceLoader.bxn(51305), EmbeddedResourceLoader.bxn(51309)) * EmbeddedResourceLoader.ste(51313));
		this.flashSprites[2].transform.localRotation = Quaternion.AngleAxis(0f, new Vector3(0f, 0f, 1f));
		depth = 225f;
		position = this.flashSprites[2].transform.localPosition;
		position.z = depth;
		this.flashSprites[2].transform.localPosition = position;
		this.flashSprites[2].SetScale(new Vector3(EmbeddedResourceLoader.bxn(51353), EmbeddedResourceLoader.bxn(51357), EmbeddedResourceLoader.bxn(51361)) * EmbeddedResourceLoader.ste(51365));
		this.flashSprites[3].transform.localRotation = Quaternion.AngleAxis(-30f, new Vector3(0f, 0f, 1f));
		depth = 315f;
		position = this.flashSprites[3].transform.localPosition;
		position.z = depth;
		this.flashSprites[3].transform.localPosition = position;
		this.flashSprites[3].SetScale(new Vector3(EmbeddedResourceLoader.bxn(51405), EmbeddedResourceLoader.bxn(51409), EmbeddedResourceLoader.bxn(51413)) * EmbeddedResourceLoader.ste(51417));
		this.flashSprites[4].transform.localRotation = Quaternion.AngleAxis(60f, new Vector3(0f, 0f, 1f));
		depth = 45f;
		position = this.flashSprites[4].transform.localPosition;
		position.z = depth;
		this.flashSprites[4].transform.localPosition = position;
		this.flashSprites[4].SetScale(new Vector3(EmbeddedResourceLoader.bxn(51457), EmbeddedResourceLoader.bxn(51461), EmbeddedResourceLoader.bxn(51465)) * EmbeddedResourceLoader.ste(51469));
	}

	public virtual void FadeIn(float duration)
	{
		// Because this resets first, FadeIn also hides any cut-ins and flashes already showing.
		// The dim layer's start alpha and both tween endpoints come from
		// EmbeddedResourceLoader.bxn lookups.
		this.ResetSprites();
		this.dimRectangle.SetAlpha(EmbeddedResourceLoader.bxn(51473));
		this.dimRectangle.SetVisible(true);
		this.dimRectangle.AddEffect(new ScaleTween(EmbeddedResourceLoader.bxn(51481), EmbeddedResourceLoader.bxn(51485), duration));
	}

	public virtual void FadeOut(float duration)
	{
		// Clearing the dim layer's effects first stops an unfinished FadeIn tween. The new tween
		// runs from this object's own GetAlpha() value to 0, with a repeat argument taken from a
		// lookup and true.
		this.dimRectangle.ClearEffects();
		this.dimRectangle.AddEffectWithRepeat(new ScaleTween(this.GetAlpha(), 0f, duration), EmbeddedResourceLoader.bxn(51493), true);
	}

	/// <summary>
	/// Picks the art for a step: the collection named by the step, and a sprite named after the
	/// step's kind plus "_Small" (kind X gives "X_Small"). A collection named dfcs_briefing always
	/// uses "Briefing" instead.
	/// </summary>
	private void SetCutInSprite(JSprite sprite, TutorialStep step)
	{
		string text = step.GetKind();
		tk2dSpriteCollectionData collection = SpriteCache.pub().GetCollection(step.GetCollectionName());
		string text2 = text + "_Small";
		// A Unity object converts to false when it is null or destroyed, so with no collection the
		// name check is skipped and the _Small name is kept.
		if (collection && collection.name == "dfcs_briefing")
		{
			text2 = "Briefing";
		}
		bool flag = sprite.SetSprite4(collection, text2);
	}

	public virtual IEnumerator Wait(int frames)
	{
		// An empty enumerator, so a coroutine running Wait finishes at once whatever frames is.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual IEnumerator PlayIntro()
	{
		// Each of these methods builds a new generator that captures its arguments and this owner,
		// so every call gets its own state machine and separate counters.
		return new DFCutScenes.IntroGenerator(this).GetEnumerator();
	}

	public virtual IEnumerator PauseBetween(int first, int second)
	{
		return new DFCutScenes.PauseGenerator(this).GetEnumerator();
	}

	public virtual IEnumerator ShowTitle(string title)
	{
		return new DFCutScenes.TitleGenerator(title, this).GetEnumerator();
	}

	public virtual IEnumerator ShowTitleWithSubtitle(string title, string subtitle)
	{
		return new DFCutScenes.TitleSubtitleGenerator(title, subtitle, this).GetEnumerator();
	}

	public virtual IEnumerator SlideCutIns(TutorialStep[] steps, float moveTime, float waitTime, bool down)
	{
		return new DFCutScenes.SlideCutInsGenerator(steps, moveTime, waitTime, down, this).GetEnumerator();
	}

	public virtual IEnumerator SlideFade(float fadeTime, float waitTime, bool down)
	{
		return new DFCutScenes.SlideFadeGenerator(fadeTime, waitTime, down, this).GetEnumerator();
	}

	public virtual IEnumerator ShowCutIn(TutorialStep step, bool down)
	{
		return new DFCutScenes.CutInGenerator(step, down, this).GetEnumerator();
	}

	public virtual IEnumerator DelayFade(float waitTime)
	{
		return new DFCutScenes.DelayFadeGenerator(waitTime, this).GetEnumerator();
	}

	public virtual IEnumerator FlashCutIns(float fadeTime, float waitTime, TutorialStep[] steps, bool down)
	{
		return new DFCutScenes.FlashGenerator(fadeTime, waitTime, steps, down, this).GetEnumerator();
	}

	public virtual IEnumerator ShakeCamera(float fadeTime, float waitTime, int count, bool down)
	{
		return new DFCutScenes.ShakeGenerator(fadeTime, waitTime, count, down, this).GetEnumerator();
	}

	public virtual IEnumerator FadeCutIns(float duration, TutorialStep[] steps)
	{
		return new DFCutScenes.FadeCutInsGenerator(duration, steps, this).GetEnumerator();
	}

	public virtual IEnumerator ScaleCutIns(float duration, TutorialStep[] steps)
	{
		return new DFCutScenes.ScaleCutInsGenerator(duration, steps, this).GetEnumerator();
	}

	public virtual IEnumerator PlayCutInsWithSound(float duration, TutorialStep[] steps, string sound)
	{
		return new DFCutScenes.CutInSoundGenerator(duration, steps, sound, this).GetEnumerator();
	}

	/// <summary>
	/// The sequence behind PlayIntro: fade in, fan out five flashes one after another, hold, then
	/// shrink them and fade out.
	/// </summary>
	[System.Serializable]
	internal sealed class IntroGenerator : GenericGenerator<Coroutine>
	{
		internal DFCutScenes owner;

		public IntroGenerator(DFCutScenes owner)
		{
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.IntroGenerator.IntroEnumerator(owner);

		[System.Serializable]
		internal sealed class IntroEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal DFCutScenes owner;

			public IntroEnumerator(DFCutScenes owner)
			{
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				// The initial state falls through to the start. States 2, 3 and 4 resume after the
				// matching Yield, and state 1 means finished.
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 4: goto resume4;
					case 1: return false;
				}
				owner.Play();
				owner.FadeIn(0.5f);
				owner.ArrangeFlashes();
				// Reveals flashes 0 to 4 in turn, each growing from 0 to 1 over 0.2 with a 0.1
				// step sequence after it, then holds for 0.5. That is 5 × 0.1 + 0.5 = 1.0 before
				// the shrink, plus 0.3 for the shrink.
				counter = 0;
			next:
				if (counter < 5)
				{
					owner.flashSprites[counter].ClearEffects();
					owner.flashSprites[counter].SetVisible(true);
					owner.flashSprites[counter].AddEffect(new ScaleTween(0f, 1f, 0.2f));
					// The counter lives in a field because MoveNext returns here and resume2
					// re-enters the loop test after incrementing it.
					return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.1f)));
				}
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, 0.5f)));
			resume2:
				counter = counter + 1;
				goto next;
			// All five flashes shrink together while the dim layer fades. ResetSprites waits for
			// the 0.3 sequence, so the tweens finish before everything is hidden.
			resume3:
				for (counter = 0; counter < 5; counter++)
					owner.flashSprites[counter].AddEffect(new ScaleTween(1f, 0f, 0.3f));
				owner.FadeOut(0.3f);
				return Yield(4, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
			resume4:
				owner.ResetSprites();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class PauseGenerator : GenericGenerator<Coroutine>
	{
		internal DFCutScenes owner;

		public PauseGenerator(DFCutScenes owner)
		{
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.PauseGenerator.PauseEnumerator(owner);

		[System.Serializable]
		internal sealed class PauseEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal DFCutScenes owner;

			public PauseEnumerator(DFCutScenes owner)
			{
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Counts to 30 with an empty yield each time. A Unity coroutine waits one frame
				// per null yield, so this holds for about 30 frames before reaching state 1.
				counter = 0;
			resume2:
				if (counter < 30)
				{
					counter = counter + 1;
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class TitleGenerator : GenericGenerator<Coroutine>
	{
		internal string title;
		internal DFCutScenes owner;

		public TitleGenerator(string title, DFCutScenes owner)
		{
			this.title = title;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.TitleGenerator.TitleEnumerator(title, owner);

		[System.Serializable]
		internal sealed class TitleEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal PlayerProfile profile;
			internal string title;
			internal DFCutScenes owner;

			public TitleEnumerator(string title, DFCutScenes owner)
			{
				this.title = title;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// counter only serves as the panel index and is fixed at 0. The title goes on
				// panel 0 over the dim layer, is held for a 2 step sequence, and then the panel
				// and dim fade over 0.3 before the panel is reset.
				counter = 0;
				owner.FadeIn(0.3f);
				owner.cutIns[counter].ApplyCollection();
				owner.cutIns[counter].Show(new string[] { title }, 1f, true, false);
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 2f)));
			resume2:
				owner.cutIns[counter].FadeOut(0.3f);
				owner.FadeOut(0.3f);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
			resume3:
				owner.cutIns[counter].ResetVisuals();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Works like the title sequence, but passes title and subtitle as two strings and holds for
	/// 2.5 instead of 2.
	/// </summary>
	[System.Serializable]
	internal sealed class TitleSubtitleGenerator : GenericGenerator<Coroutine>
	{
		internal string title;
		internal string subtitle;
		internal DFCutScenes owner;

		public TitleSubtitleGenerator(string title, string subtitle, DFCutScenes owner)
		{
			this.title = title;
			this.subtitle = subtitle;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.TitleSubtitleGenerator.TitleSubtitleEnumerator(title, subtitle, owner);

		[System.Serializable]
		internal sealed class TitleSubtitleEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal string title;
			internal string subtitle;
			internal DFCutScenes owner;

			public TitleSubtitleEnumerator(string title, string subtitle, DFCutScenes owner)
			{
				this.title = title;
				this.subtitle = subtitle;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				counter = 0;
				owner.FadeIn(0.3f);
				owner.cutIns[counter].ApplyCollection();
				owner.cutIns[counter].Show(new string[] { title, subtitle }, 1f, true, false);
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 2.5f)));
			resume2:
				owner.cutIns[counter].FadeOut(0.3f);
				owner.FadeOut(0.3f);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
			resume3:
				owner.cutIns[counter].ResetVisuals();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class SlideCutInsGenerator : GenericGenerator<Coroutine>
	{
		internal TutorialStep[] steps;
		internal float moveTime;
		internal float waitTime;
		internal bool down;
		internal DFCutScenes owner;

		public SlideCutInsGenerator(TutorialStep[] steps, float moveTime, float waitTime, bool down, DFCutScenes owner)
		{
			this.steps = steps;
			this.moveTime = moveTime;
			this.waitTime = waitTime;
			this.down = down;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.SlideCutInsGenerator.SlideCutInsEnumerator(steps, moveTime, waitTime, down, owner);

		[System.Serializable]
		internal sealed class SlideCutInsEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal TutorialStep[] steps;
			internal float moveTime;
			internal float waitTime;
			internal bool down;
			internal DFCutScenes owner;

			public SlideCutInsEnumerator(TutorialStep[] steps, float moveTime, float waitTime, bool down, DFCutScenes owner)
			{
				this.steps = steps;
				this.moveTime = moveTime;
				this.waitTime = waitTime;
				this.down = down;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// down picks panel 1, otherwise panel 0. This sequence never shows the dim layer.
				counter = down ? 1 : 0;
				owner.cutIns[counter].ApplyCollection();
				owner.cutIns[counter].Show(steps, moveTime, true, down);
				// Show gets moveTime, and the hold covers that move plus waitTime. For example,
				// moveTime 0.3 and waitTime 1 hold for 1.3, followed by a 0.3 fade.
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, moveTime + waitTime)));
			resume2:
				owner.cutIns[counter].FadeOut(moveTime);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, moveTime)));
			resume3:
				owner.cutIns[counter].ResetVisuals();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class SlideFadeGenerator : GenericGenerator<Coroutine>
	{
		internal float fadeTime;
		internal float waitTime;
		internal bool down;
		internal DFCutScenes owner;

		public SlideFadeGenerator(float fadeTime, float waitTime, bool down, DFCutScenes owner)
		{
			this.fadeTime = fadeTime;
			this.waitTime = waitTime;
			this.down = down;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.SlideFadeGenerator.SlideFadeEnumerator(fadeTime, waitTime, down, owner);

		[System.Serializable]
		internal sealed class SlideFadeEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal float fadeTime;
			internal float waitTime;
			internal bool down;
			internal DFCutScenes owner;

			public SlideFadeEnumerator(float fadeTime, float waitTime, bool down, DFCutScenes owner)
			{
				this.fadeTime = fadeTime;
				this.waitTime = waitTime;
				this.down = down;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				counter = 0;
				// FadeIn resets first, so the chosen flash starts hidden, with no effects and at
				// offset (1280, 720), before it is shown and grown from 0 to 1.
				owner.FadeIn(fadeTime);
				(down ? owner.flashTanSprite : owner.flashWhiteSprite).SetVisible(true);
				(down ? owner.flashTanSprite : owner.flashWhiteSprite).AddEffect(new ScaleTween(0f, 1f, fadeTime));
				// down is captured once, so all three stages address the same flash: it is held
				// for fadeTime + waitTime, then shrunk while the dim layer fades over fadeTime.
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, fadeTime + waitTime)));
			resume2:
				(down ? owner.flashTanSprite : owner.flashWhiteSprite).AddEffect(new ScaleTween(1f, 0f, fadeTime));
				owner.FadeOut(fadeTime);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, fadeTime)));
			// Hides only the chosen flash rather than calling ResetSprites, so other overlays stay
			// as they are.
			resume3:
				(down ? owner.flashTanSprite : owner.flashWhiteSprite).SetVisible(false);
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class CutInGenerator : GenericGenerator<Coroutine>
	{
		internal TutorialStep step;
		internal bool down;
		internal DFCutScenes owner;

		public CutInGenerator(TutorialStep step, bool down, DFCutScenes owner)
		{
			this.step = step;
			this.down = down;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.CutInGenerator.CutInEnumerator(step, down, owner);

		[System.Serializable]
		internal sealed class CutInEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal float progress;
			internal int cutInIndex;
			internal int spriteIndex;
			internal string spriteName;
			internal float startX;
			internal float startY;
			internal TutorialStep step;
			internal bool down;
			internal DFCutScenes owner;

			public CutInEnumerator(TutorialStep step, bool down, DFCutScenes owner)
			{
				this.step = step;
				this.down = down;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// down selects index 1 for both the flash sprite and the panel, otherwise index 0.
				// The sprite starts at x -1280, y 180 when down, and at x 1280, y -180 otherwise.
				cutInIndex = down ? 1 : 0;
				spriteIndex = down ? 1 : 0;
				spriteName = step.GetKind() + "_Small";
				owner.SetCutInSprite(owner.flashSprites[spriteIndex], step);
				startX = down ? -1280f : 1280f;
				startY = down ? 180f : -180f;
				owner.flashSprites[spriteIndex].SetOffset(new Vector2(startX, startY));
				owner.flashSprites[spriteIndex].SetVisible(true);
				owner.cutIns[cutInIndex].ApplyCollection();
				// The panel gets the single step and a 0.3 time, which matches the 0.3 slide
				// below.
				owner.cutIns[cutInIndex].Show(new TutorialStep[] { step }, 0.3f, true, down);
				progress = 0f;
			// The slide runs per frame: progress grows by Time.deltaTime / 0.3 and is clamped to
			// 1. At 60 fps (deltaTime about 0.0167) each frame adds about 0.056, so x reaches 0
			// after about 18 frames. Nothing is hidden afterwards; the sprite stays until
			// ResetSprites.
			resume2:
				if (progress < 1f)
				{
					progress = Mathf.Min(1f, progress + Time.deltaTime / 0.3f);
					owner.flashSprites[spriteIndex].SetOffset(new Vector2(Mathf.Lerp(startX, 0f, progress), startY));
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class DelayFadeGenerator : GenericGenerator<Coroutine>
	{
		internal float waitTime;
		internal DFCutScenes owner;

		public DelayFadeGenerator(float waitTime, DFCutScenes owner)
		{
			this.waitTime = waitTime;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.DelayFadeGenerator.DelayFadeEnumerator(waitTime, owner);

		[System.Serializable]
		internal sealed class DelayFadeEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal float waitTime;
			internal DFCutScenes owner;

			public DelayFadeEnumerator(float waitTime, DFCutScenes owner)
			{
				this.waitTime = waitTime;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				counter = 0;
				// Waits waitTime first. Then all ten panels and the dim layer fade over 0.3, and
				// after another 0.3 everything is reset, which closes whatever earlier sequences
				// left showing.
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, waitTime)));
			resume2:
				for (counter = 0; counter < owner.cutIns.Length; counter++)
					owner.cutIns[counter].FadeOut(0.3f);
				owner.FadeOut(0.3f);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
			resume3:
				owner.ResetSprites();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class FlashGenerator : GenericGenerator<Coroutine>
	{
		internal float fadeTime;
		internal float waitTime;
		internal TutorialStep[] steps;
		internal bool down;
		internal DFCutScenes owner;

		public FlashGenerator(float fadeTime, float waitTime, TutorialStep[] steps, bool down, DFCutScenes owner)
		{
			this.fadeTime = fadeTime;
			this.waitTime = waitTime;
			this.steps = steps;
			this.down = down;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.FlashGenerator.FlashEnumerator(fadeTime, waitTime, steps, down, owner);

		[System.Serializable]
		internal sealed class FlashEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal TutorialStep[] stepList;
			internal int loopIndex;
			internal int loopEnd;
			internal TutorialStep step;
			internal int spriteIndex;
			internal string spriteName;
			internal int cutInIndex;
			internal float startX;
			internal float startY;
			internal float fadeTime;
			internal float waitTime;
			internal TutorialStep[] steps;
			internal bool down;
			internal DFCutScenes owner;

			public FlashEnumerator(float fadeTime, float waitTime, TutorialStep[] steps, bool down, DFCutScenes owner)
			{
				this.fadeTime = fadeTime;
				this.waitTime = waitTime;
				this.steps = steps;
				this.down = down;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// steps must not be null because its Length is read here. An empty array skips
				// straight to the white flash.
				stepList = steps;
				loopIndex = 0;
				loopEnd = stepList.Length;
			next:
				if (loopIndex < loopEnd)
				{
					step = stepList[loopIndex];
					// Sprite indices wrap, so step 16 reuses flash sprite 0 and overwrites what
					// step 0 set on it.
					spriteIndex = loopIndex % owner.flashSprites.Length;
					spriteName = step.GetKind() + "_Small";
					owner.SetCutInSprite(owner.flashSprites[spriteIndex], step);
					startX = 0f;
					// Steps stack 180 apart starting from y 0, going downward when down. For
					// example, loopIndex 2 gives y -360 when down and 360 otherwise.
					startY = down ? -180f * loopIndex : 180f * loopIndex;
					owner.flashSprites[spriteIndex].SetOffset(new Vector2(startX, startY));
					owner.flashSprites[spriteIndex].ClearEffects();
					owner.flashSprites[spriteIndex].SetVisible(true);
					// Each step's sprite appears at full scale and shrinks to 0 over fadeTime,
					// while the loop waits waitTime per step.
					owner.flashSprites[spriteIndex].AddEffect(new ScaleTween(1f, 0f, fadeTime));
					// Panel indices wrap modulo 10, so step 10 reuses panel 0. Panels are not
					// given ApplyCollection here, so they keep whatever collection was applied
					// last.
					cutInIndex = loopIndex % owner.cutIns.Length;
					owner.cutIns[cutInIndex].Show(new TutorialStep[] { step }, fadeTime, false, down);
					return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, waitTime)));
				}
				// After the last step the white flash shrinks from 1 to 0 over fadeTime, and
				// ResetSprites runs only after that wait.
				owner.flashWhiteSprite.ClearEffects();
				owner.flashWhiteSprite.SetVisible(true);
				owner.flashWhiteSprite.AddEffect(new ScaleTween(1f, 0f, fadeTime));
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, fadeTime)));
			resume2:
				loopIndex = loopIndex + 1;
				goto next;
			resume3:
				owner.ResetSprites();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class ShakeGenerator : GenericGenerator<Coroutine>
	{
		internal float fadeTime;
		internal float waitTime;
		internal int count;
		internal bool down;
		internal DFCutScenes owner;

		public ShakeGenerator(float fadeTime, float waitTime, int count, bool down, DFCutScenes owner)
		{
			this.fadeTime = fadeTime;
			this.waitTime = waitTime;
			this.count = count;
			this.down = down;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.ShakeGenerator.ShakeEnumerator(fadeTime, waitTime, count, down, owner);

		[System.Serializable]
		internal sealed class ShakeEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int counter;
			internal float fadeTime;
			internal float waitTime;
			internal int count;
			internal bool down;
			internal DFCutScenes owner;

			public ShakeEnumerator(float fadeTime, float waitTime, int count, bool down, DFCutScenes owner)
			{
				this.fadeTime = fadeTime;
				this.waitTime = waitTime;
				this.count = count;
				this.down = down;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Repeats count times, and a count of 0 or less ends at once. Each round replaces
				// this object's effects with one ShakeTween of (0, 0, 0, -20 when down or 20) over
				// fadeTime, then waits fadeTime + waitTime. For example, count 3 with 0.2 and 0.1
				// takes 3 × 0.3 = 0.9.
				counter = 0;
			next:
				if (counter < count)
				{
					// Clearing first keeps only one ShakeTween on the object at a time.
					owner.ClearEffects();
					owner.AddEffect(new ShakeTween(new Vector4(0f, 0f, 0f, down ? -20f : 20f), fadeTime));
					return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, fadeTime + waitTime)));
				}
				return YieldDefault(1);
			resume2:
				counter = counter + 1;
				goto next;
			}
		}
	}

	[System.Serializable]
	internal sealed class FadeCutInsGenerator : GenericGenerator<Coroutine>
	{
		internal float duration;
		internal TutorialStep[] steps;
		internal DFCutScenes owner;

		public FadeCutInsGenerator(float duration, TutorialStep[] steps, DFCutScenes owner)
		{
			this.duration = duration;
			this.steps = steps;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.FadeCutInsGenerator.FadeCutInsEnumerator(duration, steps, owner);

		[System.Serializable]
		internal sealed class FadeCutInsEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal float duration;
			internal TutorialStep[] steps;
			internal DFCutScenes owner;

			public FadeCutInsEnumerator(float duration, TutorialStep[] steps, DFCutScenes owner)
			{
				this.duration = duration;
				this.steps = steps;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// Uses only the dim layer and panel 0.
				owner.FadeIn(duration);
				owner.cutIns[0].ApplyCollection();
				owner.cutIns[0].Show(steps, duration, true, false);
				// Holds for three times duration. For example, duration 0.4 holds for 1.2, then
				// the panel and dim fade over 0.4.
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, duration * 3f)));
			resume2:
				owner.cutIns[0].FadeOut(duration);
				owner.FadeOut(duration);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, duration)));
			resume3:
				owner.cutIns[0].ResetVisuals();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class ScaleCutInsGenerator : GenericGenerator<Coroutine>
	{
		internal float duration;
		internal TutorialStep[] steps;
		internal DFCutScenes owner;

		public ScaleCutInsGenerator(float duration, TutorialStep[] steps, DFCutScenes owner)
		{
			this.duration = duration;
			this.steps = steps;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.ScaleCutInsGenerator.ScaleCutInsEnumerator(duration, steps, owner);

		[System.Serializable]
		internal sealed class ScaleCutInsEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal float duration;
			internal TutorialStep[] steps;
			internal DFCutScenes owner;

			public ScaleCutInsEnumerator(float duration, TutorialStep[] steps, DFCutScenes owner)
			{
				this.duration = duration;
				this.steps = steps;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				owner.cutIns[0].ApplyCollection();
				// Panel 0 starts at alpha 0 and grows from 0 to 1 with no dim layer. resume3 sets
				// alpha back to 1 after ResetVisuals, undoing this.
				owner.cutIns[0].SetAlpha(0f);
				owner.cutIns[0].Show(steps, duration, true, false);
				owner.cutIns[0].AddEffect(new ScaleTween(0f, 1f, duration));
				// Holds for three times duration before scaling back down and fading over one more
				// duration.
				return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, duration * 3f)));
			resume2:
				owner.cutIns[0].AddEffect(new ScaleTween(1f, 0f, duration));
				owner.cutIns[0].FadeOut(duration);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, duration)));
			resume3:
				owner.cutIns[0].ResetVisuals();
				owner.cutIns[0].SetAlpha(1f);
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class CutInSoundGenerator : GenericGenerator<Coroutine>
	{
		internal float duration;
		internal TutorialStep[] steps;
		internal string sound;
		internal DFCutScenes owner;

		public CutInSoundGenerator(float duration, TutorialStep[] steps, string sound, DFCutScenes owner)
		{
			this.duration = duration;
			this.steps = steps;
			this.sound = sound;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() => new DFCutScenes.CutInSoundGenerator.CutInSoundEnumerator(duration, steps, sound, owner);

		[System.Serializable]
		internal sealed class CutInSoundEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal TutorialStep[] stepList;
			internal int loopIndex;
			internal int loopEnd;
			internal TutorialStep step;
			internal int spriteIndex;
			internal string spriteName;
			internal int cutInIndex;
			internal float startX;
			internal float startY;
			internal float duration;
			internal TutorialStep[] steps;
			internal string sound;
			internal DFCutScenes owner;

			public CutInSoundEnumerator(float duration, TutorialStep[] steps, string sound, DFCutScenes owner)
			{
				this.duration = duration;
				this.steps = steps;
				this.sound = sound;
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				stepList = steps;
				loopIndex = 0;
				loopEnd = stepList.Length;
				// The sound plays once at the start, not once per step. A null or empty name plays
				// nothing.
				if (!string.IsNullOrEmpty(sound))
					DFAudioPlayer.GetInstance().PlaySfx(sound);
			next:
				if (loopIndex < loopEnd)
				{
					step = stepList[loopIndex];
					spriteIndex = loopIndex % owner.flashSprites.Length;
					spriteName = step.GetKind() + "_Small";
					owner.SetCutInSprite(owner.flashSprites[spriteIndex], step);
					// Even steps start at x -1280 and odd steps at 1280, all at y 0. The panel's
					// down flag is true for odd steps, so consecutive steps alternate sides: steps
					// 0, 1 and 2 give -1280, 1280 and -1280.
					startX = loopIndex % 2 == 0 ? -1280f : 1280f;
					startY = 0f;
					owner.flashSprites[spriteIndex].SetOffset(new Vector2(startX, startY));
					owner.flashSprites[spriteIndex].ClearEffects();
					owner.flashSprites[spriteIndex].SetVisible(true);
					// Each sprite grows from 0 to 1 over duration and each step waits duration, so
					// n steps take n × duration plus one more duration for the final fade.
					owner.flashSprites[spriteIndex].AddEffect(new ScaleTween(0f, 1f, duration));
					cutInIndex = loopIndex % owner.cutIns.Length;
					owner.cutIns[cutInIndex].ApplyCollection();
					// Panel indices wrap modulo 10 like the sprites. Unlike FlashCutIns, each
					// panel re-applies its collection before Show.
					owner.cutIns[cutInIndex].Show(new TutorialStep[] { step }, duration, false, loopIndex % 2 == 1);
					return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, duration)));
				}
				// Fades all ten panels, not only the ones used, reusing loopIndex as the counter.
				// ResetSprites follows after another duration.
				for (loopIndex = 0; loopIndex < owner.cutIns.Length; loopIndex++)
					owner.cutIns[loopIndex].FadeOut(duration);
				return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, duration)));
			resume2:
				loopIndex = loopIndex + 1;
				goto next;
			resume3:
				owner.ResetSprites();
				return YieldDefault(1);
			}
		}
	}
}
