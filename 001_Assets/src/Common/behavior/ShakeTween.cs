using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class ShakeTween : TweenBase {
		Vector4 vOrigin_;
		Vector4 vAmplitude_;
		float fDuration_;
		bool is_started_;
		bool is_relative_;
		float fElapsed_;
		Vector4 vOffset_;
		float fInterval_ = 0.05f;

		public ShakeTween(Vector4 _vAmplitude, float _fDuration) {
			vAmplitude_ = _vAmplitude;
			fDuration_ = _fDuration;
		}

		public ShakeTween(Vector4 _vAmplitude, float _fDuration, Boo.Lang.ICallable _doneFunc) {
			vAmplitude_ = _vAmplitude;
			fDuration_ = _fDuration;
			SetDone(_doneFunc);
		}

		public ShakeTween(Vector4 _vAmplitude, float _fDuration, bool _bRelative) {
			is_relative_ = _bRelative;
			vAmplitude_ = _vAmplitude;
			fDuration_ = _fDuration;
		}

		public ShakeTween(Vector4 _vAmplitude, float _fDuration, float _fInterval) {
			vAmplitude_ = _vAmplitude;
			fInterval_ = _fInterval;
			fDuration_ = _fDuration;
		}
	}
}
