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
	}
}
