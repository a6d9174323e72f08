/*
 * Tweens a displayed integer from a start value to a target over time and writes it, with optional
 * surrounding text, to a JDynamicText or JText target.
 */
using UnityEngine;


namespace Core {
	[System.Serializable]
	public sealed class DynamicTextTween : TweenBase {
		string sText_;
		int nFrom_;
		int nTo_;
		int nDurationFrame_;
		float fTimeScaler_;
		float fTimeScale_;

		JDynamicText sprText_;
		bool is_number_;

		public DynamicTextTween(string _sText, int _nFrom, int _nTo, float _fTimeScaler) {
			nFrom_ = _nFrom;
			// The target value is kept in nDurationFrame_, while nTo_ holds the value currently
			// shown.
			nTo_ = _nFrom;
			nDurationFrame_ = _nTo;
			fTimeScaler_ = _fTimeScaler;
			fTimeScale_ = 0;
			sText_ = _sText;
		}

		public DynamicTextTween(string _sText, int _nFrom, int _nTo, float _fTimeScaler, bool _useWeek) {
			nFrom_ = _nFrom;
			nTo_ = _nFrom;
			nDurationFrame_ = _nTo;
			fTimeScaler_ = _fTimeScaler;
			fTimeScale_ = 0;
			sText_ = _sText;
			is_number_ = _useWeek;
		}

		protected override void OnAttach() {
			sprText_ = target as JDynamicText;
			fTimeScale_ = 0;
			nTo_ = nFrom_;
		}

		public override void OnUpdate(float _ftime, float _dt) {
			fTimeScale_ = _ftime;
			float fProgress = Progress(fTimeScale_, fTimeScaler_);
			// Mathf.Lerp clamps progress to [0, 1], so 0 to 100 at 0.25 shows 25; a progress of 1
			// or more completes the tween.
			nTo_ = Mathf.RoundToInt(Mathf.Lerp(nFrom_, nDurationFrame_, fProgress));
			ShowValue(nTo_);
			if (!(fProgress < 1))
				Complete();
		}

		protected override void OnFinish() {
			nTo_ = nDurationFrame_;
			ShowValue(nTo_);
		}

		void ShowValue(int _nValue) {
			string sNumber = is_number_ ? _nValue.ToString(SecondaryResourceLoader.bxs(203868)) : _nValue.ToString();
			string sShown;
			// Empty text shows the number alone. Text containing the marker string is used as a
			// format with the number as its argument, and other text gets the number appended.
			if (string.IsNullOrEmpty(sText_))
				sShown = sNumber;
			else if (sText_.Contains(SecondaryResourceLoader.bxs(203872)))
				sShown = string.Format(sText_, sNumber);
			else
				sShown = sText_ + sNumber;
			if (sprText_ != null)
				sprText_.SetText(sShown);
			else if (target is JText)
				((JText)target).SetText(sShown);
		}
	}
}
