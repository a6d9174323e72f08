/*
 * Fades the target's alpha from a start value to an end value after a delay, optionally eased by a
 * power curve, and sets the end value when it finishes.
 */
using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class RotationTween : TweenBase {
		float fFrom_;
		float fTo_;
		float fDuration_;
		float fDelay_;
		float fRate_;

		public RotationTween(float _fFrom, float _fTo, float _fDuration, float _fDelay, float _fRate) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
			fDelay_ = _fDelay;
			fRate_ = _fRate;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			if (_ftime < fDelay_)
				return;
			float fProgress = Progress(_ftime - fDelay_, fDuration_);
			// A rate above 0 raises progress to that power, so rate 2 at progress 0.5 gives 0.25.
			float fEased = fRate_ > 0 ? Mathf.Pow(fProgress, fRate_) : fProgress;
			target.SetAlpha(Mathf.Lerp(fFrom_, fTo_, fEased));
			if (!(fProgress < 1))
				Complete();
		}

		protected override void OnFinish() {
			target.SetAlpha(fTo_);
		}
	}
}
