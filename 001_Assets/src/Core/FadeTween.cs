/*
 * Animates the target's scale from fFrom_ to fTo_ over fDuration_. It can optionally play back
 * again and can optionally loop. Each OnUpdate applies the scale GetScaleAt gives for the elapsed
 * time. A tween that does not loop calls Complete once the elapsed time reaches one full cycle.
 * OnFinish then sets the end value: fFrom_ after a reverse play, fTo_ otherwise.
 */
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

		public override void OnUpdate(float _ftime, float _dt) {
			if (is_first_) {
				is_first_ = false;
				target.SetScale(fFrom_);
			}
			// A reverse tween's cycle covers both directions. With duration 1 the cycle is 2, and
			// at time 1.5 GetScaleAt lerps from fTo_ back toward fFrom_ using Progress(0.5, 1).
			float fCycle = is_reverse_ ? fDuration_ * 2 : fDuration_;
			float fTime = _ftime;
			if (is_loop_ && fCycle > 0)
				fTime = _ftime % fCycle;
			target.SetScale(GetScaleAt(fTime));
			if (!is_loop_ && !(_ftime < fCycle))
				Complete();
		}

		protected override void OnFinish() {
			target.SetScale(is_reverse_ ? fFrom_ : fTo_);
		}

		float GetScaleAt(float _fTime) {
			if (is_reverse_ && _fTime > fDuration_)
				return Mathf.Lerp(fTo_, fFrom_, Progress(_fTime - fDuration_, fDuration_));
			return Mathf.Lerp(fFrom_, fTo_, Progress(_fTime, fDuration_));
		}
	}
}
