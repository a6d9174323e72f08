/*
 * Scales a target uniformly between two values, optionally playing back to the start and
 * optionally repeating. OnAttach caches the target as a JSprite, OnUpdate maps elapsed time onto
 * the current leg, and OnFinish snaps to the end scale.
 */
using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class SpriteScaleTween : TweenBase {
		float fFrom_;
		float fTo_;
		float fDuration_;
		bool is_first_ = true;
		bool is_reverse_ = false;
		bool is_loop_;
		JSprite sprite_;

		public SpriteScaleTween(float _fFrom, float _fTo, float _fDuration) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
		}

		public SpriteScaleTween(float _fFrom, float _fTo, float _fDuration, bool _bReverse) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
			is_reverse_ = _bReverse;
		}

		public SpriteScaleTween(float _fFrom, float _fTo, float _fDuration, bool _bReverse, bool _bLoop) {
			fFrom_ = _fFrom;
			fTo_ = _fTo;
			fDuration_ = _fDuration;
			is_reverse_ = _bReverse;
			is_loop_ = _bLoop;
		}

		protected override void OnAttach() {
			sprite_ = target as JSprite;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			if (is_first_) {
				is_first_ = false;
				ApplyScale(fFrom_);
			}
			float fCycle = is_reverse_ ? fDuration_ * 2 : fDuration_;
			float fTime = _ftime;
			// With fDuration_ 1, reverse and loop, the cycle is 2, so time 2.5 wraps to 0.5 on the
			// forward leg; the positive check avoids a modulo by zero.
			if (is_loop_ && fCycle > 0)
				fTime = _ftime % fCycle;
			if (is_reverse_ && fTime > fDuration_)
				ApplyScale(UnityEngine.Mathf.Lerp(fTo_, fFrom_, Progress(fTime - fDuration_, fDuration_)));
			else
				ApplyScale(UnityEngine.Mathf.Lerp(fFrom_, fTo_, Progress(fTime, fDuration_)));
			// A looping tween never completes by itself.
			if (!is_loop_ && !(_ftime < fCycle))
				Complete();
		}

		protected override void OnFinish() {
			ApplyScale(is_reverse_ ? fFrom_ : fTo_);
		}

		void ApplyScale(float _fScale) {
			if (sprite_ != null)
				sprite_.SetScale(new Vector3(_fScale, _fScale, 1));
			else
				target.SetScale(_fScale);
		}
	}
}
