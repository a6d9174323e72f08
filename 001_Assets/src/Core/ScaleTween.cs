/*
 * Fades the target's alpha linearly from fA_ to fPeriod_ over fIntercept_ time, and applies
 * fPeriod_ again when the tween finishes.
 */
using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class ScaleTween : TweenBase {
		float fA_;
		float fPeriod_;
		float fIntercept_;
		bool first_time;

		public ScaleTween(float _fA, float _fP, float _fH) {
			fA_ = _fA;
			fPeriod_ = _fP;
			fIntercept_ = _fH;
		}

		public ScaleTween(float _fA, float _fP, float _fH, bool _bFirstTime) {
			fA_ = _fA;
			fPeriod_ = _fP;
			fIntercept_ = _fH;
			first_time = _bFirstTime;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			// With the flag set, the first update snaps alpha to the start value once before
			// interpolating.
			if (first_time) {
				first_time = false;
				target.SetAlpha(fA_);
			}
			float fProgress = Progress(_ftime, fIntercept_);
			target.SetAlpha(Mathf.Lerp(fA_, fPeriod_, fProgress));
			if (!(fProgress < 1))
				Complete();
		}

		protected override void OnFinish() {
			target.SetAlpha(fPeriod_);
		}
	}
}
