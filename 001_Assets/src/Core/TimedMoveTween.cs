/*
 * Animates the target's alpha between a start and an end value, on a timeline of a delay followed
 * by a duration. OnUpdate gets the absolute time since the tween began, maps it to a 0..1 progress
 * through TweenBase.Progress, can bend it with a power curve, and writes the lerped alpha.
 * OnAttach clears the flags, and OnFinish snaps the alpha to the end value.
 */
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
			// The negated comparison also catches NaN, so a negative or NaN duration becomes 0.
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

		protected override void OnAttach() {
			is_moving_ = false;
			is_done_ = false;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			fElapsed_ = _ftime;
			float fCycle = fDelay_ + fDuration_;
			// Looping wraps time by a whole delay-plus-duration cycle, so the delay repeats each
			// round: delay 1, duration 2 and time 7.5 give 1.5, which is half a second into the
			// move.
			if (is_loop_ && fCycle > 0)
				fElapsed_ = _ftime % fCycle;
			if (fElapsed_ < fDelay_) {
				is_moving_ = false;
				ApplyValue(0);
				return;
			}
			is_moving_ = true;
			float fProgress = Progress(fElapsed_ - fDelay_, fDuration_);
			// A positive rate eases the curve: progress 0.5 with rate 2 gives 0.25. A rate of 0,
			// the value when a constructor omits it, keeps progress linear.
			ApplyValue(fRate_ > 0 ? Mathf.Pow(fProgress, fRate_) : fProgress);
			if (!is_loop_ && !(fProgress < 1)) {
				is_moving_ = false;
				Complete();
				is_done_ = __n36a9e7f1c95b82ffb99743e0();
			}
		}

		protected override void OnFinish() {
			ApplyValue(1);
			is_moving_ = false;
			is_done_ = true;
		}

		void ApplyValue(float _fProgress) {
			target.SetAlpha(Mathf.Lerp(fFrom_, fTo_, _fProgress));
		}
	}
}
