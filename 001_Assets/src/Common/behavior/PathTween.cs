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
	}
}
