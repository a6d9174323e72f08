/*
 * Exposes a tk2dAnimatedSprite on the same GameObject through the JObject interface, forwarding
 * color, alpha, scale, visibility, time scale and clip playback to it. OnInitialize caches the
 * sprite reference, and every member except SetAlpha relies on that call having run first.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(tk2dAnimatedSprite))]
public class JAnimatedSprite : JObject {

	protected tk2dAnimatedSprite animatedSprite;

	public override void OnInitialize() {
		animatedSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
		if (animatedSprite == null)
			Debug.LogError("cannot find animation sprite component " + name + ".");
		// Hides the renderer of an object that starts inactive or invisible, so the sprite matches
		// JObject visibility from its first frame.
		if (!IsActiveAndVisible())
			animatedSprite.GetComponent<Renderer>().enabled = false;
	}

	public virtual void SetColor(Color c) {
		// Keeps the sprite's current alpha, so only the RGB part of c is applied and transparency
		// stays under SetAlpha's control.
		c.a = animatedSprite.color.a;
		animatedSprite.color = c;
	}
	
	public virtual Color GetColor() {
		return animatedSprite.color;
	}

	public override void OnTimeScaleChanged(float _fFPS) {
		animatedSprite.SetTimeScaler(_fFPS);
	}

	public override void SetAlpha(float _fAlpha) {
		// the tree's alpha reaches the sprite before its OnInitialize (JObject.Awake of the first object)
		if (animatedSprite == null) animatedSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
		// Only the alpha channel is replaced; the sprite's existing RGB is kept.
		float fAlpha = _fAlpha;
		Color tmpColor = animatedSprite.color;
		tmpColor.a = fAlpha;
		animatedSprite.color = tmpColor;
	}

	public override void OnVisibilityChanged(bool b) {
        animatedSprite.GetComponent<Renderer>().enabled = b;
	}

	/// <summary>
	/// Bounds extents are half-sizes, so doubling them gives the full width and height; extents of
	/// (16, 8) return (32, 16).
	/// </summary>
	public virtual Vector2 GetExtents() {
		Bounds bound = animatedSprite.GetBounds();
		return new Vector2(bound.extents.x * 2, bound.extents.y * 2);
	}

	public override void SetScale(Vector3 _scale) {
		animatedSprite.scale = _scale;
	}

	public virtual Vector3 GetScale() {
		return animatedSprite.scale;
	}

	// SetScale(Vector3) under its hashed name.
	public virtual void __n4d7b3ef7300acf70c892d832(Vector3 _scale) {
		SetScale(_scale);
	}

	public virtual void PlayClip(string _animationName) {
		PlayClip(_animationName, false);
	}

	public virtual void PlayClip(string _animationName, bool bForce) {
		// An unknown clip name gives a negative id, and the call then returns without touching the
		// clip that is already playing.
		int nAniIndex = animatedSprite.GetClipIdByName(_animationName);
		if (nAniIndex < 0) return;

		if (bForce)
			animatedSprite.Play(_animationName);
		else
			animatedSprite.Play(_animationName);
	}

	public virtual void PlayClip(string _animationName, tk2dSpriteAnimation _sa, bool bForce) {
		// The library is swapped before the clip id is looked up, so the name is resolved against
		// _sa rather than the old library.
		if (animatedSprite.Library != _sa) {
			animatedSprite.Library = _sa;
			bForce = true;
		}

		int nAniIndex = animatedSprite.GetClipIdByName(_animationName);
		if (nAniIndex < 0) return;

		if (bForce)
			animatedSprite.Play(_animationName);
		else
			animatedSprite.Play(_animationName);
	}

	public virtual void PlayClipFromFrame(string _animationName, tk2dSpriteAnimation _sa, bool bForce, int _nStartFrame) {
		if (animatedSprite.Library != _sa) {
			animatedSprite.Library = _sa;
			bForce = true;
		}

		int nAniIndex = animatedSprite.GetClipIdByName(_animationName);
		if (nAniIndex < 0) return;

		if (bForce)
			animatedSprite.PlayFromFrame(_animationName, _nStartFrame);
		else
			animatedSprite.PlayFromFrame(_animationName, _nStartFrame);
	}

	public virtual void Play() {
		animatedSprite.Play();
	}

	/// <summary>
	/// Restarts the current clip at _nStartFrame instead of its first frame.
	/// </summary>
	public virtual void Play(int _nStartFrame) {
		animatedSprite.PlayFromFrame(_nStartFrame);
	}

	public virtual void Stop() {
		animatedSprite.Stop();
	}

	public virtual void SetClipFps(float _fFPS) {
		animatedSprite.ClipFps = _fFPS;
	}

	public virtual float GetClipFps() {
		return animatedSprite.ClipFps;
	}

	public virtual tk2dSpriteAnimation GetLibrary() {
		return animatedSprite.Library;
	}

	public virtual void SetAnimationCompletedHandler(System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> _completeCallback) {
		// Plain assignment, so this replaces any handler set earlier rather than adding to it.
		animatedSprite.Animator.AnimationCompleted = _completeCallback;
	}

	public virtual int GetCurrentFrame() {
		return animatedSprite.Animator.CurrentFrame;
	}

	/// <summary>
	/// Reads the frame number from the trailing digits of the current sprite definition's name: the
	/// last four characters if they parse, otherwise the last three. "run_0012" gives 12; for
	/// "run012" the last four, "n012", fail, so "012" gives 12. A name shorter than three
	/// characters, or one without three trailing digits, throws.
	/// </summary>
	public virtual int GetFrameNumberFromSpriteName() {
		string str = animatedSprite.Animator.Sprite.GetCurrentSpriteDef().name;
		int number;
		
		if (!int.TryParse(str.Substring(str.Length - 4, 4), out number)) {
			return int.Parse(str.Substring(str.Length - 3, 3));
		} else {
			return int.Parse(str.Substring(str.Length - 4, 4));
		} // end if
	}
}
