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
	}
}
