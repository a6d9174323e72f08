/*
 * Runs a dust sprite animation that can end through the animator's completion handler or through
 * its own countdown. Launch scales the sprite and registers a callback. The float overload of
 * __nace2f803026668b66bf08686 also starts a timer, which OnTick decrements until it calls that
 * same callback. Stop and ResetState clear the callback and the playing flag so the object can be
 * launched again.
 */
using System;
using Core;
using UnityEngine;
[Serializable]
public class DFCharacterDust : JAnimatedSprite
{
	private Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> onCompleted;
	private bool isPlaying;
	private float remainingTime;
	public DFCharacterDust() => this.remainingTime = EmbeddedResourceLoader.bxn(30077);
	public virtual void __n1bcee686893caf3ffcff659a(Vector2 position)
	{
		// Depth follows vertical position: z becomes (y plus one loaded offset) divided by another
		// loaded value, while x and y are kept.
		float depth = (position.y + EmbeddedResourceLoader.bxn(30005)) / EmbeddedResourceLoader.bxn(30009);
		Vector3 localPosition = cachedTransform.localPosition;
		localPosition.z = depth;
		cachedTransform.localPosition = localPosition;
	}
	public virtual bool IsPlaying() => this.isPlaying;
	public virtual void Launch(float scale, Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> completed)
	{
		this.SetScale(new Vector3(EmbeddedResourceLoader.bxn(30013), EmbeddedResourceLoader.bxn(30017), EmbeddedResourceLoader.bxn(30021)) * scale);
		// The callback is kept in a field as well as given to the animator, so OnTick can call it
		// when a timed play runs out.
		this.onCompleted = completed;
		this.SetAnimationCompletedHandler(completed);
	}
	public virtual void __nace2f803026668b66bf08686()
	{
		if (!this.isPlaying)
		{
			this.isPlaying = (EmbeddedResourceLoader.bxn(30025) != 0);
			this.PlayClip(SecondaryResourceLoader.bxs(8848), (EmbeddedResourceLoader.bxn(30029) != 0));
		}
	}
	/// <summary>
	/// Guarded by isPlaying, so a call while already playing leaves the clip and timer untouched;
	/// forced update lets OnTick count down the duration.
	/// </summary>
	public virtual void __nace2f803026668b66bf08686(float duration)
	{
		if (!this.isPlaying)
		{
			this.isPlaying = (EmbeddedResourceLoader.bxn(30033) != 0);
			this.PlayClip(SecondaryResourceLoader.bxs(8313), (EmbeddedResourceLoader.bxn(30037) != 0));
			this.remainingTime = duration;
			this.SetForcedUpdate((EmbeddedResourceLoader.bxn(30041) != 0));
		}
	}
	public override void Stop()
	{
		this.isPlaying = (EmbeddedResourceLoader.bxn(30045) != 0);
		this.PlayClip(SecondaryResourceLoader.bxs(8313), (EmbeddedResourceLoader.bxn(30049) != 0));
		this.onCompleted = null;
		this.SetAnimationCompletedHandler(null);
	}
	public override void OnTick(float deltaTime)
	{
		this.remainingTime -= deltaTime;
		// Once the countdown is not above the loaded threshold, the stored callback runs with no
		// animator and no clip.
		if (!(this.remainingTime > EmbeddedResourceLoader.bxn(30053)))
		{
			this.SetForcedUpdate((EmbeddedResourceLoader.bxn(30057) != 0));
			this.isPlaying = (EmbeddedResourceLoader.bxn(30061) != 0);
			this.onCompleted(null, null);
		}
	}
	public virtual void ResetState()
	{
		this.onCompleted = null;
		this.SetAnimationCompletedHandler(null);
		this.isPlaying = (EmbeddedResourceLoader.bxn(30065) != 0);
		this.SetForcedUpdate((EmbeddedResourceLoader.bxn(30069) != 0));
		this.remainingTime = EmbeddedResourceLoader.bxn(30073);
	}
}
