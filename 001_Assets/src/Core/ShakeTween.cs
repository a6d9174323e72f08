/*
 * Moves the target from where it stands at its first update toward a goal position. Movement goes
 * in steps of fInterval_ with ease-out, and the target lands exactly on the goal once time reaches
 * fDuration_.
 */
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

		protected override void OnAttach() {
			is_started_ = false;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			if (!is_started_) {
				is_started_ = true;
				vOrigin_ = target.GetPosition();
				// In relative mode the amplitude is an offset from the origin; otherwise it is an
				// absolute goal, so the offset is the goal minus the origin.
				vOffset_ = is_relative_ ? vAmplitude_ : vAmplitude_ - vOrigin_;
			}
			fElapsed_ = _ftime;
			if (!(fElapsed_ < fDuration_)) {
				target.SetPosition(vOrigin_ + vOffset_);
				Complete();
				return;
			}
			// Time is snapped down to whole intervals, and an interval of zero or less moves
			// continuously. With interval 0.05, duration 1 and time 0.33, the step time is 0.3,
			// and a progress of 0.3 eases to 1 − 0.7² = 0.51.
			float fStepTime = fInterval_ > 0 ? Mathf.Floor(fElapsed_ / fInterval_) * fInterval_ : fElapsed_;
			float fProgress = Progress(fStepTime, fDuration_);
			float fEased = 1 - (1 - fProgress) * (1 - fProgress);
			target.SetPosition(vOrigin_ + vOffset_ * fEased);
		}

		protected override void OnFinish() {
			// If the tween finishes before any update, it still reaches the goal, computed from
			// the current position.
			if (is_started_)
				target.SetPosition(vOrigin_ + vOffset_);
			else
				target.SetPosition(is_relative_ ? target.GetPosition() + vAmplitude_ : vAmplitude_);
		}
	}
}
