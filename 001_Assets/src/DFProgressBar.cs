/*
 * Drives a progress meter with a row of divider sprites, a count label, an icon and a spinning
 * sprite, all found as named children when the object initializes. SetProgress lays out the
 * dividers across the meter width for a given step count, updates the label and sets the meter's
 * target, and AnimateProgress wraps that in a coroutine enumerator that fills the meter one step
 * at a time. OnTick only turns the spinner. OnInitialize must run before the other methods,
 * because they all use the child references it stores.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DFProgressBar : JObject
{
	/// <summary>
	/// Child meter that owns the divider and spinner sprites; SetProgress and the step animation
	/// both drive its bar.
	/// </summary>
	private DFPartyHPMeter meter;

	private JObject header;

	private JSprite iconSprite;

	private JSprite frameSprite;

	private JSprite countSprite;

	private Vector4 headerPosition;

	/// <summary>
	/// Divider sprites looked up on the meter by index; SetProgress spreads the first ones across
	/// the bar and hides the rest.
	/// </summary>
	private JSprite[] dividers;

	private JSprite spinner;

	private int progress;

	/// <summary>
	/// Seconds accumulated by OnTick; the shown code never resets it, so the spinner angle keeps
	/// growing with it.
	/// </summary>
	private float spinTime;

	public DFProgressBar()
	{
	}

	public override void OnInitialize()
	{
		// The header must be resolved before its three child sprites, and the meter before the
		// dividers and spinner, since those lookups go through them.
		this.meter = (DFPartyHPMeter)this.FindChild(SecondaryResourceLoader.bxs(200302));
		this.header = this.FindChild(SecondaryResourceLoader.bxs(200329));
		this.iconSprite = (JSprite)this.header.FindChild(SecondaryResourceLoader.bxs(200358));
		this.frameSprite = (JSprite)this.header.FindChild(SecondaryResourceLoader.bxs(200371));
		this.countSprite = (JSprite)this.header.FindChild(SecondaryResourceLoader.bxs(200382));
		this.headerPosition = this.header.GetPosition();
		this.dividers = new JSprite[EmbeddedResourceLoader.bxn(178804)];
		for (int i = EmbeddedResourceLoader.bxn(178808); i < this.dividers.Length; i += EmbeddedResourceLoader.bxn(178812))
		{
			// Each divider's child name is a fixed prefix with the index appended, so the child
			// names must match the array size chosen above.
			this.dividers[i] = (JSprite)this.meter.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(200393), i));
		}
		this.spinner = (JSprite)this.meter.FindChild(SecondaryResourceLoader.bxs(200408));
		this.SetForcedUpdate((EmbeddedResourceLoader.bxn(178816) != 0));
	}

	/// <summary>
	/// Sets the step count; for zero it only refreshes the icon and label and leaves the divider
	/// layout, meter and visibility as they were.
	/// </summary>
	public virtual void SetProgress(int number)
	{
		this.progress = number;
		this.iconSprite.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), SecondaryResourceLoader.bxs(95962));
		this.countSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(200433), number));
		Vector2 size = this.meter.__n7eddc22b5fb2e3edcb7fbd4f();
		// The usable width is the meter's width less a fixed margin, and every divider offset
		// below is measured within that width.
		size.x = size.x - (float)EmbeddedResourceLoader.bxn(178820);
		int num = 0;
		if (number != 0)
		{
			float rowY = (float)EmbeddedResourceLoader.bxn(178824);
			// One particular step count skips the spreading loop and places a single divider at
			// the full width.
			if (number != EmbeddedResourceLoader.bxn(178828))
			{
				num = EmbeddedResourceLoader.bxn(178868);
				// The bound keeps the index below both the step count and the array length, so the
				// closing divider written after the loop always stays inside the array.
				while (num < Mathf.Min(number - EmbeddedResourceLoader.bxn(178896), this.dividers.Length - EmbeddedResourceLoader.bxn(178900)))
				{
					// Each divider's position is its index as a fraction of the step count less an
					// offset; if that divisor came to 4, index 2 would sit at half the usable
					// width.
					float fraction = (float)num / (float)(number - EmbeddedResourceLoader.bxn(178872));
					this.dividers[num].SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(178876), (float)EmbeddedResourceLoader.bxn(178880), (float)EmbeddedResourceLoader.bxn(178884) + size.x * fraction, rowY));
					this.dividers[num].SetVisible((EmbeddedResourceLoader.bxn(178888) != 0));
					num += EmbeddedResourceLoader.bxn(178892);
				}
				// After the loop, the next divider is pinned to the right end of the width to
				// close the row.
				this.dividers[num].SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(178904), (float)EmbeddedResourceLoader.bxn(178908), (float)EmbeddedResourceLoader.bxn(178912) + size.x, rowY));
				this.dividers[num].SetVisible((EmbeddedResourceLoader.bxn(178916) != 0));
				((JMeter)this.meter).__n843c31b0edd6b40adaecd13c((float)(number - EmbeddedResourceLoader.bxn(178920)));
				((JMeter)this.meter).AnimateTo((float)EmbeddedResourceLoader.bxn(178924), (float)EmbeddedResourceLoader.bxn(178928));
			}
			else
			{
				this.dividers[EmbeddedResourceLoader.bxn(178832)].SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(178836), (float)EmbeddedResourceLoader.bxn(178840), (float)EmbeddedResourceLoader.bxn(178844) + size.x, rowY));
				this.dividers[EmbeddedResourceLoader.bxn(178848)].SetVisible((EmbeddedResourceLoader.bxn(178852) != 0));
				((JMeter)this.meter).__n843c31b0edd6b40adaecd13c((float)EmbeddedResourceLoader.bxn(178856));
				((JMeter)this.meter).AnimateTo((float)EmbeddedResourceLoader.bxn(178860), (float)EmbeddedResourceLoader.bxn(178864));
			}
			// Dividers from the step count onward are hidden; if the count reaches the array
			// length, this loop does nothing.
			num = number;
			while (num < this.dividers.Length)
			{
				this.dividers[num].SetVisible((EmbeddedResourceLoader.bxn(178932) != 0));
				num += EmbeddedResourceLoader.bxn(178936);
			}
			this.spinner.SetVisible((EmbeddedResourceLoader.bxn(178940) != 0));
			this.SetVisible((EmbeddedResourceLoader.bxn(178944) != 0));
		}
	}

	/// <summary>
	/// The caller must run the returned enumerator as a coroutine; each step yields a started
	/// step-sequence coroutine.
	/// </summary>
	public virtual IEnumerator AnimateProgress(int number, float duration)
	{
		return new DFProgressBar.ProgressAnimation(number, duration, this).GetEnumerator();
	}

	public override void OnTick(float deltaTime)
	{
		this.spinTime += deltaTime;
		// The spinner's rotation is set from total elapsed time rather than added to each tick, so
		// it always matches spinTime.
		this.spinner.cachedTransform.localRotation = Quaternion.AngleAxis(this.spinTime * EmbeddedResourceLoader.bxn(178948), new Vector3((float)EmbeddedResourceLoader.bxn(178952), (float)EmbeddedResourceLoader.bxn(178956), (float)EmbeddedResourceLoader.bxn(178960)));
	}

	[Serializable]
	internal sealed class ProgressAnimation : GenericGenerator<Coroutine>
	{
		internal int count;

		internal float duration;

		internal DFProgressBar owner;

		public ProgressAnimation(int number, float duration, DFProgressBar owner)
		{
			this.count = number;
			this.duration = duration;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFProgressBar.ProgressAnimation.ProgressAnimationEnumerator(this.count, this.duration, this.owner);
		}

		[Serializable]
		internal sealed class ProgressAnimationEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Tick id taken when the animation starts; after each step it is checked with
			/// IsBeforeTickLimit to decide whether to stop.
			/// </summary>
			internal int state;

			internal int index;

			internal int progressValue;

			internal float progressDuration;

			internal DFProgressBar owner;

			public ProgressAnimationEnumerator(int number, float duration, DFProgressBar owner)
			{
				this.progressValue = number;
				this.progressDuration = duration;
				this.owner = owner;
			}

			/// <summary>
			/// Uses the inherited _state: 2 resumes after a step's yield, and 1 means the sequence
			/// has ended and MoveNext returns false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (this._state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				this.state = this.owner.NextTickId();
				this.owner.SetProgress(this.progressValue);
				((JMeter)this.owner.meter).AnimateTo(0f, 0f);
				// SetProgress also sets a meter target, so the meter is snapped back to zero first
				// and the steps then climb from there; for example, a value of 3 animates to 1, 2
				// and 3, each over progressDuration.
				this.index = 0;
			loop:
				if (this.index < this.progressValue)
				{
					this.index += 1;
					((JMeter)this.owner.meter).AnimateTo((float)this.index, this.progressDuration);
					return this.Yield(2, this.owner.StartCoroutine(this.owner.CreateStepSequence(0, this.progressDuration)));
				}
				return this.YieldDefault(1);
			// Once IsBeforeTickLimit reports true for the stored id, the remaining steps are
			// skipped and the sequence ends.
			resume2:
				if (this.owner.IsBeforeTickLimit(this.state))
				{
					return this.YieldDefault(1);
				}
				goto loop;
			}
		}
	}
}
