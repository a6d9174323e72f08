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

		protected override void OnAttach() {
			// Holds null when the target is not a JSprite, so OnUpdate falls back to the target's
			// own SetAlpha.
			sprite_ = target as JSprite;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			float fAlpha = UnityEngine.Mathf.Lerp(fFrom_, fTo_, Progress(_ftime, fDuration_));
			if (sprite_ != null)
				sprite_.SetAlpha(fAlpha);
			else
				target.SetAlpha(fAlpha);
			// Written as a negated less-than so that reaching the duration exactly also completes.
			if (!(_ftime < fDuration_))
				Complete();
		}

		protected override void OnFinish() {
			// Applies the end alpha by running one update at the full duration.
			OnUpdate(fDuration_, 0);
		}
	}
}
