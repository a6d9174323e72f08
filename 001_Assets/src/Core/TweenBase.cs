namespace Core {
    [System.Serializable]
    public abstract partial class TweenBase {
		protected JObject target;
		float fElapsed_;
		bool activate_;
		Boo.Lang.ICallable done_func_;
		float previous_time_;
        bool is_done_;
		float lifetime_;
		bool is_repeat_;

		/// <summary>
		/// Resets elapsed time and the done flag and reactivates before OnAttach, so a reused tween
		/// starts fresh for the subclass.
		/// </summary>
		public virtual void __n4d7b3ef7300acf70c892d832(JObject _target) {
			target = _target;
			fElapsed_ = 0;
			previous_time_ = 0;
			is_done_ = false;
			activate_ = true;
			OnAttach();
		}

		public virtual void __n9652595f37edd08c51dfa265(float _fDuration) {
			lifetime_ = _fDuration;
		}

		public virtual void __n8f11b05da785e43e713d0377(bool _bRepeat) {
			is_repeat_ = _bRepeat;
		}

		public virtual void __nc555eab45d08845ae9f10d45(Boo.Lang.ICallable _doneFunc) {
			SetDone(_doneFunc);
		}

		public virtual void SetDone(Boo.Lang.ICallable _doneFunc) {
			done_func_ = _doneFunc;
		}

		public virtual bool __n36a9e7f1c95b82ffb99743e0() {
			return is_done_;
		}

		public virtual void __n4bf5122f344554c53bde2ebb(float _dt) {
			if (is_done_ || !activate_ || target == null)
				return;
			previous_time_ = fElapsed_;
			fElapsed_ += _dt;
			// A lifetime of zero or less never expires here, so such a tween runs until finished
			// from outside.
			bool bExpired = lifetime_ > 0 && fElapsed_ >= lifetime_;
			// Time is capped at the lifetime: lifetime 1, elapsed 0.9 plus dt 0.2 gives 1.1, so
			// OnUpdate receives 1 and 0.2.
			OnUpdate(bExpired ? lifetime_ : fElapsed_, _dt);
			// Rechecked because OnUpdate may have detached or finished the tween.
			if (bExpired && activate_ && !is_done_)
				Complete();
		}

		public virtual void __ne52d9c508c502347344d8c07() {
			if (is_done_)
				return;
			// Marked done directly, so the done callback is never invoked on this path.
			is_done_ = true;
			if (activate_ && target != null)
				OnFinish();
		}

		public virtual void __nbeead77994cf573341ec17b5() {
			activate_ = false;
			target = null;
		}

		public abstract void OnUpdate(float _ftime, float _dt);

		protected virtual void OnAttach() {
		}

		protected virtual void OnFinish() {
			OnUpdate(lifetime_ > 0 ? lifetime_ : fElapsed_, 0);
		}

		protected void Complete() {
			if (is_done_)
				return;
			// Repeating tweens rewind to zero, so they never become done or call the callback.
			if (is_repeat_) {
				fElapsed_ = 0;
				previous_time_ = 0;
				return;
			}
			is_done_ = true;
			if (done_func_ != null)
				done_func_.Call(new object[0]);
		}

		protected static float Progress(float _ftime, float _fDuration) {
			// The negated test also returns 1 for a NaN duration, since NaN > 0 is false.
			if (!(_fDuration > 0))
				return 1;
			return UnityEngine.Mathf.Clamp01(_ftime / _fDuration);
		}

		protected float GetLifetime() {
			return lifetime_;
		}
    }
}
