using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class FrameTween : TweenBase {
		int nFrame_;
		float fDuration_;

		public FrameTween(int _nFrame, float _fDuration) {
			nFrame_ = _nFrame;
			fDuration_ = _fDuration;
		}
	}
}
