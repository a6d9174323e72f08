/*
 * Keeps one process-wide list of texts, each with a duration, behind a lazily created singleton.
 * Enqueue appends to the end and, when replace is set, first drops entries with the same text so
 * that text appears once.
 */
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

		public static DelayedTextQueue GetInstance() {
			// texts_ is static and is created only here, together with the instance.
			if (instance_ == null) {
				instance_ = new DelayedTextQueue();
				texts_ = new List<TimedText>();
			}
			return instance_;
		}

		public static DelayedTextQueue Instance() {
			return GetInstance();
		}

		public static DelayedTextQueue byb() {
			return GetInstance();
		}

		public void Enqueue(float _fDuration, string _sText, bool _bReplace) {
			if (_bReplace)
				__n9652595f37edd08c51dfa265(_sText);
			texts_.Add(new TimedText(_fDuration, _sText));
		}

		public void __nc555eab45d08845ae9f10d45(float _fDuration, string _sText, bool _bReplace) {
			Enqueue(_fDuration, _sText, _bReplace);
		}

		public void __n9652595f37edd08c51dfa265(string _sText) {
			// Walks backwards so RemoveAt does not skip the entry after a removed one; matching is
			// exact ordinal string equality.
			for (int i = texts_.Count - 1; i >= 0; i--) {
				if (texts_[i].text == _sText)
					texts_.RemoveAt(i);
			}
		}

		public void Clear() {
			texts_.Clear();
		}

		public void __n8f11b05da785e43e713d0377() {
			Clear();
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
