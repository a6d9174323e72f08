/*
 * Shakes the target's offset around its attach-time value with a linearly shrinking amplitude, and
 * restores that value when done.
 */
using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class OffsetTween : TweenBase {
		float fDistance_;
		float fDuration_;

		public OffsetTween(float _fDistance, float _fDuration) {
			fDistance_ = _fDistance;
			fDuration_ = _fDuration;
		}

		Vector2 vStart_;

		protected override void OnAttach() {
			vStart_ = target.offset3;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			float fProgress = Progress(_ftime, fDuration_);
			if (!(fProgress < 1)) {
				target.SetOffset(vStart_);
				Complete();
				return;
			}
			// For example, distance 0.5 at progress 0.4 gives amplitude 0.3; x and y swing at 23
			// and 17 cycles per time unit.
			float fAmplitude = fDistance_ * (1 - fProgress);
			float fPhase = _ftime * Mathf.PI * 2;
			target.SetOffset(new Vector2(vStart_.x + fAmplitude * Mathf.Sin(fPhase * 23), vStart_.y + fAmplitude * Mathf.Cos(fPhase * 17)));
		}

		protected override void OnFinish() {
			target.SetOffset(vStart_);
		}
	}
}
