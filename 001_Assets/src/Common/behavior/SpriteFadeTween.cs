using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class SpriteFadeTween : TweenBase {
		float fFrom_;
		float fTo_;
		float fDuration_;
		JSprite sprite_;

		public SpriteFadeTween(float _fFrom, float _fTo, float _fDuration) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
		}
	}
}
