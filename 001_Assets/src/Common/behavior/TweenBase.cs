namespace Core {
    [System.Serializable]
    public abstract partial class TweenBase {
		protected JObject target;
		float fElapsed_;
		bool activate_;
		Boo.Lang.ICallable done_func_;
		float previous_time_;
        bool is_done_;
		// The effect's lifetime in seconds, set through __n9652595f... (0: the tween ends itself).
		float lifetime_;
		// Set through __n8f11b05d...: when the effect ends it starts over instead of finishing.
		bool is_repeat_;

		// Set target: JObject.AddEffect attaches the effect to the object it animates and starts it.
		public virtual void __n4d7b3ef7300acf70c892d832(JObject _target) {
			target = _target;
			fElapsed_ = 0;
			previous_time_ = 0;
			is_done_ = false;
			activate_ = true;
			OnAttach();
		}

		// Duration: the lifetime of the effect in seconds (AddEffectWithDuration...).
		public virtual void __n9652595f37edd08c51dfa265(float _fDuration) {
			lifetime_ = _fDuration;
		}

		// Repeat flag: when the effect comes to its end it starts over instead of finishing.
		public virtual void __n8f11b05da785e43e713d0377(bool _bRepeat) {
			is_repeat_ = _bRepeat;
		}

		// Done callback (readable name SetDone): called once, through ICallable.Call, when the effect finishes.
		public virtual void __nc555eab45d08845ae9f10d45(Boo.Lang.ICallable _doneFunc) {
			SetDone(_doneFunc);
		}

		public virtual void SetDone(Boo.Lang.ICallable _doneFunc) {
			done_func_ = _doneFunc;
		}

		// Is done: the effect has finished (JObject skips it from then on).
		public virtual bool __n36a9e7f1c95b82ffb99743e0() {
			return is_done_;
		}

		// Update by dt: advances the effect's clock and lets the tween animate its target.
		public virtual void __n4bf5122f344554c53bde2ebb(float _dt) {
			if (is_done_ || !activate_ || target == null)
				return;
			previous_time_ = fElapsed_;
			fElapsed_ += _dt;
			bool bExpired = lifetime_ > 0 && fElapsed_ >= lifetime_;
			OnUpdate(bExpired ? lifetime_ : fElapsed_, _dt);
			if (bExpired && activate_ && !is_done_)
				Complete();
		}

		// Finish: brings the effect to its end state at once and marks it done, without the callback
		// (JObject.ClearEffects calls it while walking its list of effects).
		public virtual void __ne52d9c508c502347344d8c07() {
			if (is_done_)
				return;
			is_done_ = true;
			if (activate_ && target != null)
				OnFinish();
		}

		// Detach: the effect leaves its target (JObject.RemoveEffect / ClearEffects).
		public virtual void __nbeead77994cf573341ec17b5() {
			activate_ = false;
			target = null;
		}

		// Per frame: _ftime is the time since the effect started (held at the lifetime's end), _dt the step.
		public abstract void OnUpdate(float _ftime, float _dt);

		// Called when the effect is attached to its target: tweens read their starting state here.
		protected virtual void OnAttach() {
		}

		// Puts the target in the effect's end state (finish); by default the last frame of the effect.
		protected virtual void OnFinish() {
			OnUpdate(lifetime_ > 0 ? lifetime_ : fElapsed_, 0);
		}

		// The tween came to its end: it starts over when repeating, else it finishes and calls back once.
		protected void Complete() {
			if (is_done_)
				return;
			if (is_repeat_) {
				fElapsed_ = 0;
				previous_time_ = 0;
				return;
			}
			is_done_ = true;
			if (done_func_ != null)
				done_func_.Call(new object[0]);
		}

		// Progress of _ftime through _fDuration, 0..1 (1 when the duration is not positive).
		protected static float Progress(float _ftime, float _fDuration) {
			if (!(_fDuration > 0))
				return 1;
			return UnityEngine.Mathf.Clamp01(_ftime / _fDuration);
		}

		// The lifetime set through __n9652595f... (0 when none).
		protected float GetLifetime() {
			return lifetime_;
		}
    }
}
