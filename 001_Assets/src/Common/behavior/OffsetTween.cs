using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class OffsetTween : TweenBase {
		float fDistance_;
		float fDuration_;

		public OffsetTween(float _fDistance, float _fDuration) {
			fDistance_ = _fDistance;
			fDuration_ = _fDuration;
		}
	}
}
