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

		// A bump: the offset rises by the distance and comes back over the duration.
		public override void OnUpdate(float _ftime, float _dt) {
			float fProgress = Progress(_ftime, fDuration_);
			target.SetOffset(new Vector2(vStart_.x, vStart_.y + fDistance_ * Mathf.Sin(fProgress * Mathf.PI)));
			if (!(fProgress < 1))
				Complete();
		}

		protected override void OnFinish() {
			target.SetOffset(vStart_);
		}
	}
}
