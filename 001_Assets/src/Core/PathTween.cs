/*
 * Drives only the target's vertical offset from a TrajectoryCalculator. The calculator is advanced
 * by each frame's delta, and the tween completes once it reports finished; x is read back
 * unchanged on every write.
 */
using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class PathTween : TweenBase {
		TrajectoryCalculator btInterpolator_;
		bool is_test_;

		public PathTween(float _fDurationTime, float _fDelayTime, float _fRate) {
			btInterpolator_ = new TrajectoryCalculator(_fDurationTime, _fDelayTime, _fRate);
		}

		public PathTween(float _fDurationTime, float _fDelayTime, float _fRate, int _reverseCount) {
			btInterpolator_ = new TrajectoryCalculator(_fDurationTime, _fDelayTime, _fRate, true);
			btInterpolator_.SetReverse(_reverseCount);
		}

		public PathTween(float _fDurationTime, float _fDelayTime) {
			btInterpolator_ = new TrajectoryCalculator(_fDurationTime, _fDelayTime);
		}

		public void Reverse() {
			btInterpolator_.SetReverse(1);
		}

		public override void OnUpdate(float _ftime, float _dt) {
			btInterpolator_.Advance(_dt);
			Vector2 vOffset = target.offset3;
			vOffset.y = btInterpolator_.GetHeight();
			target.SetOffset(vOffset);
			if (btInterpolator_.IsFinished())
				Complete();
		}

		/// <summary>
		/// If the tween ends before the calculator reports finished, the calculator is first
		/// advanced by its whole duration, and then its height is written the same way OnUpdate
		/// writes it.
		/// </summary>
		protected override void OnFinish() {
			if (!btInterpolator_.IsFinished())
				btInterpolator_.Advance(btInterpolator_.GetDuration());
			Vector2 vOffset = target.offset3;
			vOffset.y = btInterpolator_.GetHeight();
			target.SetOffset(vOffset);
		}
	}
}
