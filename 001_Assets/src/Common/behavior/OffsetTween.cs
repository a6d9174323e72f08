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

		// A shake of the target's offset around where it stood, fDistance_ pixels at first and dying out
		// over the duration (the callers shake harder for bigger hits); it ends where it started.
		public override void OnUpdate(float _ftime, float _dt) {
			float fProgress = Progress(_ftime, fDuration_);
			if (!(fProgress < 1)) {
				target.SetOffset(vStart_);
				Complete();
				return;
			}
			float fAmplitude = fDistance_ * (1 - fProgress);
			float fPhase = _ftime * Mathf.PI * 2;
			target.SetOffset(new Vector2(vStart_.x + fAmplitude * Mathf.Sin(fPhase * 23), vStart_.y + fAmplitude * Mathf.Cos(fPhase * 17)));
		}

		protected override void OnFinish() {
			target.SetOffset(vStart_);
		}
	}
}
