[System.Serializable]
[UnityEngine.RequireComponent(typeof(tk2dTextMesh))]
public partial class JText : JObject {
	private tk2dTextMesh text_;
	/// <summary>
	/// Task counter. Each animated SetText and StartTypeText adds one and hands the new value to
	/// its coroutine, which stops once the counter has moved on, so only the latest animation
	/// writes text.
	/// </summary>
	private int index_;
	/// <summary>
	/// The complete, unwrapped text. Wrapping writes a broken-up copy to the mesh, and every rewrap
	/// starts again from this.
	/// </summary>
	private string full_text_ = string.Empty;
	/// <summary>
	/// The shown colour is always base_color_ times task_color_, component by component, so a tint
	/// can change without losing the base colour.
	/// </summary>
	private UnityEngine.Color base_color_;
	private UnityEngine.Color task_color_;
	
	/// <summary>
	/// One-shot flag: the first OnPressed types the text in over animate_duration_ seconds and then
	/// clears it.
	/// </summary>
	public bool animate_on_start_;
	public float animate_duration_ = 0.10f;

	/// <summary>
	/// The setters keep word_wrap_ and scale_ from both being on. If both are set anyway, SetText
	/// and GetTextDimensions use scaling.
	/// </summary>
	public bool word_wrap_;

	public bool scale_;
	/// <summary>
	/// A value of zero or less means no cap.
	/// </summary>
	public float max_scale_;

	private UnityEngine.Vector3 original_scale_;
	
	public override void OnInitialize() {
		text_ = ((UnityEngine.Component)this).GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh;

		((UnityEngine.Component)text_).GetComponent<UnityEngine.Renderer>().enabled = IsActiveAndVisible();
		// The colour committed here, alpha included, becomes base_color_, under a white tint that
		// leaves it unchanged.
		float alpha = baseAlpha * alpha_;
		UnityEngine.Color color = text_.color;
		color.a = alpha;
		text_.color = color;
		text_.Commit();

		base_color_ = text_.color;
		task_color_ = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
		
		// Seeded from the mesh's starting text, so OnPressed and rewraps have something to replay.
		full_text_ = text_.text;
		
		original_scale_ = text_.scale;
	}

	public override void OnPressed() {
		if (animate_on_start_) {
			SetText(full_text_, animate_duration_);
			animate_on_start_ = false;
		}
		else
			SetText(full_text_);
	}
	
	/// <summary>
	/// Without word wrap this reapplies the text currently shown, which also makes that text the
	/// new full_text_.
	/// </summary>
	public override void OnShow() {
		if (text_ != null) {
			if (text_.text != full_text_)
				SetText(word_wrap_ ? full_text_ : text_.text);
		}
	}

	public virtual void SetWordWrap(bool enabled) {
		word_wrap_ = enabled;
		if (enabled)
			scale_ = false;
		if (text_ != null)
			SetText(full_text_);
	}

	public virtual void SetScaleToFit(bool enabled) {
		scale_ = enabled;
		if (scale_)
			word_wrap_ = false;
		if (text_ != null)
			SetText(full_text_);
	}
	
	public virtual UnityEngine.Vector2 GetTextDimensions() {
		return GetTextDimensions(text_.text);
	}
	
	// Returns the textmesh bounds
	public virtual UnityEngine.Vector2 GetTextDimensions(string text) {
		// In scale mode the measured size is scaled to the box width, with the width capped at
		// max_scale_. A box 300 wide and text measuring 150 by 20 give 300 by 40; with max_scale_
		// 200 they give 200 by about 26.7.
		UnityEngine.Vector2 box = __n7eddc22b5fb2e3edcb7fbd4f();
		UnityEngine.Vector2 bounds = new UnityEngine.Vector2();
		if (scale_) {
			bounds = text_.GetMeshDimensionsForString(text);
			bounds.x = UnityEngine.Mathf.Abs(bounds.x);
			bounds.y = UnityEngine.Mathf.Abs(bounds.y);
			float scale = box.x / bounds.x;
			return (max_scale_ <= 0 || max_scale_ >= bounds.x * scale ? bounds * scale : bounds * (max_scale_ / bounds.x));
		} else {
			if (word_wrap_) {
				// Wraps one character at a time: when adding the next character would pass the box
				// width, the line so far ends with a newline. For example, with a box 10 wide and
				// characters 4 wide, "abcd" becomes "ab\ncd", and breaks can fall mid-word.
				string copy = string.Empty;
				string wrapped = (string)null;
				for (int i = 0; i < text.Length; ++i) {
					string word = text.Substring(i, 1);
					float width = text_.GetMeshDimensionsForString(copy + word).x;
					if (width > box.x) {
						wrapped = wrapped + copy + "\n";
						copy = string.Empty;
					}
					copy = copy + word;
				}
				if (copy.Length > 0)
					wrapped = wrapped + copy;
				bounds = text_.GetMeshDimensionsForString(wrapped);
			} else {
				bounds = text_.GetMeshDimensionsForString(text);
			}
			// Absolute values keep the result a non-negative size whatever sign the measurement
			// has.
			bounds.x = UnityEngine.Mathf.Abs(bounds.x);
			bounds.y = UnityEngine.Mathf.Abs(bounds.y);
			return bounds;
		}
	}
	
	public virtual void SetText(string text) {
		// Stored before any wrapping so later rewraps start from the full string.
		full_text_ = text;
		
		UnityEngine.Vector2 box = __n7eddc22b5fb2e3edcb7fbd4f();
		UnityEngine.Vector2 bounds = new UnityEngine.Vector2();
		
		// Scale mode multiplies the current scale by box width over measured width, then caps the
		// result on every axis at max_scale_. With scale 1, a box 300 wide and text 150 wide, the
		// factor is 2, or the scale becomes 1.5 everywhere if max_scale_ is 1.5. Empty text or a
		// box with no width skips both modes.
		if (scale_ && text != null && text.Length > 0 && box.x > 0) {
			bounds = text_.GetMeshDimensionsForString(full_text_);
			float scale = box.x / bounds.x;
			if (max_scale_ > 0 && max_scale_ < text_.scale.x * scale)
				text_.scale = new UnityEngine.Vector3(max_scale_, max_scale_, max_scale_);
			else
				text_.scale = text_.scale * scale;
			text_.text = text;
		}
		else if (word_wrap_ && text != null && text.Length > 0 && box.x > 0) {
			// Same per-character wrap as GetTextDimensions, but the wrapped result is what gets
			// shown.
			string copy = string.Empty;
			string wrapped = (string)null;
			for (int i = 0; i < text.Length; ++i) {
				string word = text.Substring(i, 1);
				bounds = text_.GetMeshDimensionsForString(copy + word);
				if (bounds.x > box.x) {
					wrapped = wrapped + copy + "\n";
					copy = string.Empty;
				}
				copy = copy + word;
			}
			if (copy.Length > 0)
				wrapped = wrapped + copy;
			text_.text = wrapped;
		}
		else
			text_.text = text;

		// Commit pushes the new text and scale to the mesh.
		text_.Commit();
	}
	
	public virtual void SetText(string text, float duration) {
		// A zero duration sets the text at once and leaves running animations alone, since index_
		// is not bumped.
		if (duration == 0.0f) {
			SetText(text);
		} else {
			index_ += 1;
			int index = index_;
			// A null text replays full_text_.
			if (text == null)
				text = full_text_;
			UnityEngine.Coroutine task = StartCoroutine(AnimateTextRoutine(text, duration, index, (Boo.Lang.ICallable)null));
		}
	}
	
	public virtual void SetText(string text, float duration, Boo.Lang.ICallable finish_callback) {
		if (duration == 0.0f) {
			SetText(text);
			// With no animation the callback runs right after the text is set.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)finish_callback, (object)null))
				finish_callback.Call(new object[0]);
		} else {
			index_ += 1;
			int index = index_;
			if (text == null)
				text = full_text_;
			StartCoroutine(AnimateTextRoutine(text, duration, index, finish_callback));
		}
	}
	
	public virtual System.Collections.IEnumerator AnimateTextRoutine(string text, float duration, int index, Boo.Lang.ICallable finish_callback) {
		return new JText.AnimateTextGenerator(text, duration, index, finish_callback, this).GetEnumerator();
	}
	
	public virtual void StartTypeText(string text, int starting_index, int number_of_characters, float duration, Boo.Lang.ICallable finish_callback) {
		// Bumping the counter makes any running animation stop at its next frame.
		index_ = index_ + 1;
		int task_id = index_;
		UnityEngine.Coroutine task = StartCoroutine(TypeTextRoutine(text, starting_index, number_of_characters, duration, task_id, finish_callback));
	}
	
	public virtual System.Collections.IEnumerator TypeTextRoutine(string text, int starting_index, int number_of_characters, float duration, int task_id, Boo.Lang.ICallable finish_callback) {
		return new JText.TypeTextGenerator(text, starting_index, number_of_characters, duration, task_id, finish_callback, this).GetEnumerator();
	}
	
	public virtual UnityEngine.Vector3 GetTextScale() {
		return text_.scale;
	}
	
	public virtual void SetTextScale(UnityEngine.Vector3 scale) {
		text_.scale = scale;
		text_.Commit();
	}

	public virtual void SaveScale() {
		original_scale_ = text_.scale;
	}
	
	public virtual void RestoreScale() {
		text_.scale = original_scale_;
	}
	
	public virtual void SetColor(UnityEngine.Color color) {
		color.a = text_.color.a;
		base_color_ = color;
		// Example: base (1, 0.5, 0) with tint (0.5, 0.5, 0.5) shows (0.5, 0.25, 0).
		text_.color = base_color_ * task_color_;
		text_.Commit();
	}
	
	public virtual UnityEngine.Color GetColor() {
		// Returns the untinted colour.
		return base_color_;
	}
	
	public virtual void SetTextTint(UnityEngine.Color color) {
		// Multiplying by the tint would also scale the alpha, so the earlier alpha is put back
		// afterwards.
		float alpha = text_.color.a; // Save alpha
		task_color_ = color;
		text_.color = base_color_ * task_color_;
		UnityEngine.Color corrected = text_.color; // Correct alpha
		corrected.a = alpha;
		text_.color = corrected;
		text_.Commit();
	}
	
	public override void OnAlphaChanged(float alpha) {
		UnityEngine.Color color = text_.color;
		color.a = alpha;
		text_.color = color;
		text_.Commit();
	}
	
	public override void OnVisibilityChanged(bool enabled) {
		((UnityEngine.Component)text_).GetComponent<UnityEngine.Renderer>().enabled = enabled;
		text_.Commit();
	}
	
	public override void OnLayoutChanged() {
		// Only wrapped or scaled text depends on the box, so only these modes are redone.
		if (word_wrap_ || scale_) {
			SetText(full_text_);
		}
	}
	
	[System.Serializable]
	internal sealed partial class AnimateTextGenerator : Boo.Lang.GenericGenerator<object> {
		internal string text_;
		internal float duration_;
		internal int index_;
		internal Boo.Lang.ICallable finish_callback_;
		internal JText owner_;
		
		public AnimateTextGenerator(string text, float duration, int index, Boo.Lang.ICallable finish_callback, JText owner) {
			text_ = text;
			duration_ = duration;
			index_ = index;
			finish_callback_ = finish_callback;
			owner_ = owner;
		}
		
		/// <summary>
		/// Each enumeration gets a fresh enumerator with its own counters.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator() {
			return new JText.AnimateTextGenerator.AnimateTextEnumerator(text_, duration_, index_, finish_callback_, owner_);
		}
		
		[System.Serializable]
		internal sealed partial class AnimateTextEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
			internal int character_index_;
			internal int character_count_;
			internal int visible_count_;
			internal float elapsed_;
			internal float progress_;
			internal int last_visible_count_;
			internal string text_;
			internal float duration_;
			internal int index_;
			internal Boo.Lang.ICallable finish_callback_;
			internal JText owner_;
			
			public AnimateTextEnumerator(string text, float duration, int index, Boo.Lang.ICallable finish_callback, JText owner) {
				text_ = text;
				duration_ = duration;
				index_ = index;
				finish_callback_ = finish_callback;
				owner_ = owner;
			}

			// Typewriter: the text appears character by character over the duration, then the callback is
			// called. A newer SetText animation on the same JText (another index) stops this one.
			public override bool MoveNext() {
				// A _state of 2 resumes after a frame yield and 1 means finished; any other value
				// starts from the top.
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				character_count_ = text_ == null ? 0 : text_.Length;
				character_index_ = 0;
				visible_count_ = 0;
				// Starting at -1 makes the first resume always write, even when no characters are
				// due yet.
				last_visible_count_ = -1;
				elapsed_ = 0.0f;
				progress_ = 0.0f;
				// The text starts empty, and the first frame yield comes before any character is
				// shown.
				owner_.SetText(string.Empty);
				return Yield(2, null);
			resume2:
				if (owner_.index_ != index_)
					return false;
				// Elapsed time builds up frame by frame. For example, 10 characters over 0.5 s at
				// 0.1 s frames show 2, 4, 6, 8 and then all 10.
				elapsed_ += UnityEngine.Time.deltaTime;
				progress_ = duration_ > 0.0f ? UnityEngine.Mathf.Clamp01(elapsed_ / duration_) : 1.0f;
				visible_count_ = (int)(character_count_ * progress_);
				if (visible_count_ > character_count_)
					visible_count_ = character_count_;
				if (visible_count_ != last_visible_count_) {
					character_index_ = visible_count_;
					// Each SetText here also overwrites full_text_. A run that is superseded stops
					// with full_text_ at its last partial text.
					owner_.SetText(text_.Substring(0, character_index_));
					last_visible_count_ = visible_count_;
				}
				if (progress_ < 1.0f)
					return Yield(2, null);
				if (last_visible_count_ != character_count_)
					owner_.SetText(text_);
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)finish_callback_, (object)null))
					finish_callback_.Call(new object[0]);
				// Entering state 1 makes every later MoveNext return false.
				return YieldDefault(1);
			}
		}
	}
	
	[System.Serializable]
	internal sealed partial class TypeTextGenerator : Boo.Lang.GenericGenerator<object> {
		internal string text_;
		internal int starting_index_;
		internal int number_of_characters_;
		internal float duration_;
		internal int task_id_;
		internal Boo.Lang.ICallable finish_callback_;
		internal JText owner_;
		
		public TypeTextGenerator(string text, int starting_index, int number_of_characters, float duration, int task_id, Boo.Lang.ICallable finish_callback, JText owner) {
			text_ = text;
			starting_index_ = starting_index;
			number_of_characters_ = number_of_characters;
			duration_ = duration;
			task_id_ = task_id;
			finish_callback_ = finish_callback;
			owner_ = owner;
		}
		
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator() {
			return new JText.TypeTextGenerator.TypeTextEnumerator(text_, starting_index_, number_of_characters_, duration_, task_id_, finish_callback_, owner_);
		}
		
		[System.Serializable]
		internal sealed partial class TypeTextEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
			internal int character_index_;
			internal float elapsed_;
			internal float progress_;
			internal int visible_count_;
			internal string text_;
			internal int starting_index_;
			internal int number_of_characters_;
			internal float duration_;
			internal int task_id_;
			internal Boo.Lang.ICallable finish_callback_;
			internal JText owner_;
			
			public TypeTextEnumerator(string text, int starting_index, int number_of_characters, float duration, int task_id, Boo.Lang.ICallable finish_callback, JText owner) {
				text_ = text;
				starting_index_ = starting_index;
				number_of_characters_ = number_of_characters;
				duration_ = duration;
				task_id_ = task_id;
				finish_callback_ = finish_callback;
				owner_ = owner;
			}

			// Types number_of_characters_ more characters of the text after starting_index_ (which are shown
			// already) over the duration, then calls the callback. A newer task on the same JText stops it.
			public override bool MoveNext() {
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				if (text_ == null)
					text_ = string.Empty;
				// Clamping keeps both substrings in range. With "Hello world", a start of 6 and a
				// count of 10, the count becomes 5.
				starting_index_ = UnityEngine.Mathf.Clamp(starting_index_, 0, text_.Length);
				number_of_characters_ = UnityEngine.Mathf.Clamp(number_of_characters_, 0, text_.Length - starting_index_);
				elapsed_ = 0.0f;
				progress_ = 0.0f;
				visible_count_ = 0;
				character_index_ = starting_index_;
				// The part before the start is shown at once.
				owner_.SetText(text_.Substring(0, character_index_));
				return Yield(2, null);
			resume2:
				if (owner_.index_ != task_id_)
					return false;
				elapsed_ += UnityEngine.Time.deltaTime;
				progress_ = duration_ > 0.0f ? UnityEngine.Mathf.Clamp01(elapsed_ / duration_) : 1.0f;
				// For example, continuing with 5 characters over 1 s, at 0.4 s the count is 2 and
				// "Hello wo" is shown; at full progress all 5 are shown.
				int count = (int)(number_of_characters_ * progress_);
				if (count != visible_count_) {
					visible_count_ = count;
					character_index_ = starting_index_ + visible_count_;
					owner_.SetText(text_.Substring(0, character_index_));
				}
				if (progress_ < 1.0f)
					return Yield(2, null);
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)finish_callback_, (object)null))
					finish_callback_.Call(new object[0]);
				return YieldDefault(1);
			}
		}
	}
}
