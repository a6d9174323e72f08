/*
 * Adds fDuration_ to the target's rotation on each update, or only on every nFrame_-th tick when
 * nFrame_ exceeds 1. OnAttach resets the tick count and records the rotation, and OnFinish
 * restores that rotation.
 */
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
