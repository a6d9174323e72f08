using System;
using System.Collections.Generic;


namespace Core {
	[Serializable]
	public sealed class DelayedTextQueue {
		[NonSerialized]
		private static DelayedTextQueue instance_;
		[NonSerialized]
		private static List<TimedText> texts_;

		public DelayedTextQueue() {
		}

		[Serializable]
		private sealed class TimedText {
			public string text;
			public float duration;

			public TimedText(float _fDuration, string _sText) {
				duration = _fDuration;
				text = _sText;
			}
		}
	}
}
