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

		int nTicks_;
		float fStartRotation_;

		protected override void OnAttach() {
			nTicks_ = 0;
			fStartRotation_ = target.GetRotation();
		}

		// A stepped spin (the callers set it where no fixed z rotation is wanted): every nFrame_ frames the
		// target turns by fDuration_ degrees, until the effect ends; finishing puts its rotation back.
		public override void OnUpdate(float _ftime, float _dt) {
			nTicks_ += 1;
			if (nFrame_ > 1 && nTicks_ % nFrame_ != 0)
				return;
			target.SetRotation(target.GetRotation() + fDuration_);
		}

		protected override void OnFinish() {
			target.SetRotation(fStartRotation_);
		}
	}
}
