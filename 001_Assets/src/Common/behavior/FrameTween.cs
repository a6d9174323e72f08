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

		JAnimatedSprite sprite_;

		// The target's animation plays from frame nFrame_ for the duration, then stops there.
		protected override void OnAttach() {
			sprite_ = target as JAnimatedSprite;
			if (sprite_ != null)
				sprite_.Play(nFrame_);
		}

		public override void OnUpdate(float _ftime, float _dt) {
			if (_ftime < fDuration_)
				return;
			if (sprite_ != null)
				sprite_.Stop();
			Complete();
		}

		protected override void OnFinish() {
			if (sprite_ != null)
				sprite_.Stop();
		}
	}
}
