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
	}
}
