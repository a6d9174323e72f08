using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class TimedMoveTween : TweenBase {
		bool is_moving_;
		Vector4 vStart_;
		float fElapsed_;
		float fDelay_;
		float fDuration_;
		float fTo_;
		float fFrom_;
		float fRate_;
		bool is_done_;
		bool is_loop_;

		public TimedMoveTween(float _fDuration, float _fDelay) {
			fDuration_ = _fDuration;
			fDelay_ = _fDelay;
			fFrom_ = 0;
			fTo_ = 1;
			if (!(fDuration_ >= 0)) fDuration_ = 0;
		}

		public TimedMoveTween(float _fDuration, float _fDelay, float _fFrom, float _fTo) {
			fDuration_ = _fDuration;
			fDelay_ = _fDelay;
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			if (!(fDuration_ >= 0)) fDuration_ = 0;
		}

		public TimedMoveTween(float _fDuration, float _fDelay, float _fFrom, float _fTo, bool _bLoop) {
			fDuration_ = _fDuration;
			fDelay_ = _fDelay;
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			if (!(fDuration_ >= 0)) fDuration_ = 0;
			is_loop_ = _bLoop;
		}

		public TimedMoveTween(float _fDuration, float _fDelay, float _fFrom, float _fTo, float _fRate) {
			fDuration_ = _fDuration;
			fDelay_ = _fDelay;
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			if (!(fDuration_ >= 0)) fDuration_ = 0;
			fRate_ = _fRate;
		}

		public TimedMoveTween(float _fDuration, float _fDelay, float _fFrom, float _fTo, bool _bLoop, float _fRate) {
			fDuration_ = _fDuration;
			fDelay_ = _fDelay;
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			if (!(fDuration_ >= 0)) fDuration_ = 0;
			is_loop_ = _bLoop;
			fRate_ = _fRate;
		}
	}
}
