using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class FadeTween : TweenBase {
		float fFrom_;
		float fTo_;
		float fDuration_;
		bool is_first_ = true;
		bool is_reverse_ = false;
		bool is_loop_;

		public FadeTween(float _fFrom, float _fTo, float _fDuration) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
		}

		public FadeTween(float _fFrom, float _fTo, float _fDuration, bool _bReverse) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
			is_reverse_ = _bReverse;
		}

		public FadeTween(float _fFrom, float _fTo, float _fDuration, bool _bReverse, bool _bLoop) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
			is_reverse_ = _bReverse;
			is_loop_ = _bLoop;
		}
	}
}
