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

		// scale = intercept + A * sin(2 pi t / period); first_time: one period only, ending at the intercept.
		public override void OnUpdate(float _ftime, float _dt) {
			if (!(fPeriod_ > 0)) {
				target.SetScale(fIntercept_);
				Complete();
				return;
			}
			if (first_time && !(_ftime < fPeriod_)) {
				target.SetScale(fIntercept_);
				Complete();
				return;
			}
			target.SetScale(fIntercept_ + fA_ * Mathf.Sin(_ftime / fPeriod_ * Mathf.PI * 2));
		}

		protected override void OnFinish() {
			target.SetScale(fIntercept_);
		}
	}
}
