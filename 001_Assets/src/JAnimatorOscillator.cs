/*
 * Tweens its target up and down along a sine wave.
 */
using UnityEngine;

[System.Serializable]
public class JAnimatorOscillator : Core.TweenBase {
	float height_;
	float time_oscillator_;

	public JAnimatorOscillator(float _height, float _time) {
		height_ = _height;
		time_oscillator_ = _time;
	}

	public override void OnUpdate(float _ftime, float _dt) {
		// The period is time_oscillator_ and the amplitude is height_, so a quarter period gives
		// an offset of +height_.
		target.SetOffset(new Vector2(0, Mathf.Sin(_ftime / time_oscillator_ * Mathf.PI * 2) * height_));
	}
}
