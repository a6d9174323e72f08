/*
 * Shows localized text in a balloon one visible character at a time and resizes the balloon to
 * fit. StartLines queues line keys with optional per-line format arguments and callbacks, and
 * starts the first line through StartLine. OnTick then widens the shown prefix as time passes.
 * Once a line is done, it waits lineDelay, calls the finished line's callback and starts the next
 * line, until lines runs out. A non-empty currentText means a line is typing, and a non-null lines
 * means a queue is active.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using Boo.Lang;
using Core;
using System.Linq;

[global::System.Serializable()]
public partial class DFTextBaloon : global::JObject
{
	/// <summary>
	/// Found by name in OnInitialize. Every other method uses it without a check, so calls made
	/// before initialisation throw.
	/// </summary>
	private global::JDynamicText textLabel;
	/// <summary>
	/// Formatted, wrapped text of the line being typed. OnTick sets it to null once the last entry
	/// is shown, which moves the balloon into the wait between lines.
	/// </summary>
	private string currentText;
	/// <summary>
	/// Positions in currentText that count as reveal steps: characters outside bracket tags that
	/// are not whitespace. OnTick reveals one entry per characterDelay, so tags and spaces appear
	/// without using up time.
	/// </summary>
	private int[] characterIndices;
	private bool[] characterFlags;
	/// <summary>
	/// Shared clock. While a line types, it holds the time since the line started; while waiting,
	/// it holds the time since the line finished.
	/// </summary>
	private float elapsed;
	/// <summary>
	/// Seconds per revealed entry. It is set in StartLine and passed unchanged to every later line
	/// of the same queue.
	/// </summary>
	private float characterDelay;
	private string[] lines;
	/// <summary>
	/// Optional format arguments, matched to lines by index. A missing list, a list that is too
	/// short or a null entry means that line gets a fresh default array instead.
	/// </summary>
	private global::System.Collections.Generic.List<string[]> lineArguments;
	/// <summary>
	/// Callbacks matched to lines by index, each fired when the wait after its line ends; entries
	/// may be null.
	/// </summary>
	private global::Boo.Lang.ICallable[] lineCallbacks;
	/// <summary>
	/// Index into lines of the line being shown. It advances when a line finishes, so during the
	/// following wait it already points at the next line, and the finished line sits one step back.
	/// </summary>
	private int lineIndex;
	private float lineDelay;
	/// <summary>
	/// StartLine uses this value as the wrap width whenever maxTextWidth fails its check;
	/// __necece95b25f5d21eb1aba047 sets it.
	/// </summary>
	private float speed;
	private float horizontalPadding;
	private float verticalPadding;
	private float minWidth;
	private float minHeight;
	private float extraPadding;
	private float maxTextWidth;
	/// <summary>
	/// Compared in FitToText to choose one of two placements for the text label.
	/// </summary>
	public string align_;

	/// <summary>
	/// Only some fields get starting values here. minWidth, minHeight and maxTextWidth keep the
	/// float default of zero until SetPadding or SetMaxTextWidth change them.
	/// </summary>
	public DFTextBaloon()
	{
		this.lineDelay = global::Core.EmbeddedResourceLoader.ste(200569);
		this.speed = global::Core.EmbeddedResourceLoader.ste(200573);
		this.horizontalPadding = global::Core.EmbeddedResourceLoader.bxn(200577);
		this.verticalPadding = global::Core.EmbeddedResourceLoader.bxn(200581);
		this.extraPadding = global::Core.EmbeddedResourceLoader.bxn(200585);
		this.align_ = global::Core.SecondaryResourceLoader.bxs(239925);
	}

	public override void OnInitialize() => this.textLabel = (global::JDynamicText)((global::JObject)this).FindChild(global::Core.SecondaryResourceLoader.bxs(13296));

	public virtual void SetPadding(float horizontal, float vertical, float minimumWidth, float minimumHeight, float extra)
	{
		this.horizontalPadding = horizontal;
		this.verticalPadding = vertical;
		this.minWidth = minimumWidth;
		this.minHeight = minimumHeight;
		this.extraPadding = extra;
	}

	/// <summary>
	/// Builds the balloon size from the measured text plus padding. It then raises the width to at
	/// least a fixed floor and minWidth, and the height to at least minHeight. Example: if the
	/// padded width comes to 80 and minWidth is 100, the width becomes 100, while a padded width of
	/// 150 stays 150.
	/// </summary>
	private void FitToText(string text)
	{
		global::UnityEngine.Vector2 textSize = this.textLabel.MeasureText(text);
		global::UnityEngine.Vector4 bounds = new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200345), (float)global::Core.EmbeddedResourceLoader.bxn(200349), textSize.x, textSize.y) + new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200353), (float)global::Core.EmbeddedResourceLoader.bxn(200357), this.horizontalPadding + global::Core.EmbeddedResourceLoader.bxn(200361), this.verticalPadding + global::Core.EmbeddedResourceLoader.bxn(200365));
		bounds.z = global::UnityEngine.Mathf.Max(bounds.z, (float)global::Core.EmbeddedResourceLoader.bxn(200369));
		bounds.z = global::UnityEngine.Mathf.Max(bounds.z, this.minWidth);
		bounds.w = global::UnityEngine.Mathf.Max(bounds.w, this.minHeight);
		// Both branches put the label at x equal to horizontalPadding and differ only in the
		// vertical offset; the second branch also depends on font size and measured text height.
		if (this.align_ == global::Core.SecondaryResourceLoader.bxs(102571))
			((global::JObject)this.textLabel).SetPosition(new global::UnityEngine.Vector4(global::Core.EmbeddedResourceLoader.bxn(200373), global::Core.EmbeddedResourceLoader.bxn(200377), this.horizontalPadding, global::Core.EmbeddedResourceLoader.ste(200381) - this.verticalPadding / global::Core.EmbeddedResourceLoader.ste(200385)));
		else
			((global::JObject)this.textLabel).SetPosition(new global::UnityEngine.Vector4(global::Core.EmbeddedResourceLoader.bxn(200389), global::Core.EmbeddedResourceLoader.ste(200393), this.horizontalPadding, global::Core.EmbeddedResourceLoader.ste(200397) * this.textLabel.GetFontSize() + this.verticalPadding / global::Core.EmbeddedResourceLoader.ste(200401) + textSize.y / global::Core.EmbeddedResourceLoader.ste(200405)));

		((global::JObject)this).SetSize(bounds);
	}

	/// <summary>
	/// Clearing on dispose blanks the label and ends any queue, so IsPlaying reports false
	/// afterwards.
	/// </summary>
	public override void OnDispose() => this.ClearText();

	/// <summary>
	/// Resets only the text state. characterIndices, lineCallbacks and lineIndex keep their values,
	/// but nothing reads them again until StartLine or StartLines replace or reset them.
	/// </summary>
	public virtual void ClearText()
	{
		this.lines = null;
		this.currentText = null;
		this.lineArguments = null;
		this.textLabel.SetText(string.Empty);
	}

	public virtual string WrapText(string text, float width) => this.textLabel.WrapText(text, width, global::Core.EmbeddedResourceLoader.bxn(200409) != 0);

	public virtual void StartLines(string[] newLines, float delay, global::Boo.Lang.ICallable[] callbacks) => this.StartLines(newLines, (global::System.Collections.Generic.List<string[]>)null, delay, callbacks);

	/// <summary>
	/// Replaces any running queue and starts the first line at once. That line's arguments are used
	/// only when the list exists, has enough entries and the entry is not null.
	/// </summary>
	public virtual void StartLines(string[] newLines, global::System.Collections.Generic.List<string[]> arguments, float delay, global::Boo.Lang.ICallable[] callbacks)
	{
		this.lines = newLines;
		this.lineArguments = arguments;
		this.lineIndex = global::Core.EmbeddedResourceLoader.bxn(200413);
		this.lineCallbacks = callbacks;
		string[] firstArguments = new string[global::Core.EmbeddedResourceLoader.bxn(200417)];
		if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lineArguments, null))
			if (this.lineArguments.Count > global::Core.EmbeddedResourceLoader.bxn(200421))
				if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lineArguments[global::Core.EmbeddedResourceLoader.bxn(200425)], null))
					firstArguments = this.lineArguments[global::Core.EmbeddedResourceLoader.bxn(200429)];

		this.__na5b4ea356459799e7a686f0e(newLines[global::Core.EmbeddedResourceLoader.bxn(200433)], firstArguments, delay);
	}

	/// <summary>
	/// Skips ahead rather than measuring. While a line types, elapsed becomes entries times
	/// characterDelay: 8 entries at 0.25 give 2, so on the next tick (2 + delta) / 0.25 is at least
	/// 8, past the last index 7, and the line finishes. While waiting, elapsed becomes lineDelay,
	/// so the next line starts on the next tick. With no queue, nothing happens.
	/// </summary>
	public virtual void ComputeDuration()
	{
		if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lines, null))
		{
			if (this.currentText != (string)null)
				if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.characterIndices, null))
				{
					this.elapsed = (float)((global::System.Array)this.characterIndices).Length * this.characterDelay;
					return;
				}

			this.elapsed = this.lineDelay;
		}
	}

	public virtual void __necece95b25f5d21eb1aba047(float value) => this.speed = value;

	public virtual void SetMaxTextWidth(int width) => this.maxTextWidth = width;

	/// <summary>
	/// True while a queue is active or a line is still typing. A single line started through
	/// StartLine alone counts only while it types.
	/// </summary>
	public virtual bool IsPlaying() => this.lines != null || !global::System.String.IsNullOrEmpty(this.currentText);

	public virtual void SetSpeakerStyle(global::UnityEngine.Color color, int borderWidth)
	{
		this.textLabel.SetBaseColor(color);
		this.textLabel.SetBorderWidth(borderWidth);
	}

	public virtual void __na5b4ea356459799e7a686f0e(string text, string[] arguments, float delay) => this.StartLine(text, arguments, delay);

	/// <summary>
	/// Localizes the key, formats it with the arguments when there are enough, wraps it, marks the
	/// reveal steps and fits the balloon. string.Format throws FormatException when the localized
	/// text refers to more arguments than were given.
	/// </summary>
	public virtual void StartLine(string text, string[] arguments, float delay)
	{
		string localized = global::Core.LocaleSettings.GetInstance().GetString(text);
		if (arguments != null && arguments.Length > global::Core.EmbeddedResourceLoader.bxn(200589))
			localized = string.Format(localized, (object[])arguments);
		// maxTextWidth is used when it passes the check; otherwise speed serves as the wrap width.
		// A width that fails the next check leaves the text unwrapped.
		float wrapWidth = this.maxTextWidth > global::Core.EmbeddedResourceLoader.ste(200593) ? this.maxTextWidth : this.speed;
		if (wrapWidth > global::Core.EmbeddedResourceLoader.ste(200597))
			localized = this.WrapText(localized, wrapWidth);
		// A delay that fails the check is replaced by a fixed value, and elapsed restarts for the
		// new line.
		this.characterDelay = delay > global::Core.EmbeddedResourceLoader.ste(200601) ? delay : global::Core.EmbeddedResourceLoader.ste(200605);
		this.elapsed = global::Core.EmbeddedResourceLoader.ste(200609);
		global::System.Collections.Generic.List<int> visible = new global::System.Collections.Generic.List<int>();
		this.characterFlags = new bool[localized.Length];
		bool inTag = global::Core.EmbeddedResourceLoader.bxn(200637) != 0;
		// The tag state changes on '[' or '<' before that character is recorded, and on ']' or '>'
		// after it, so both brackets share the state of the text between them.
		for (int i = global::Core.EmbeddedResourceLoader.bxn(200613); i < localized.Length; i++)
		{
			char c = localized[i];
			if (c == '[' || c == '<')
				inTag = global::Core.EmbeddedResourceLoader.bxn(200641) != 0;
			this.characterFlags[i] = inTag;
			if (!inTag && !char.IsWhiteSpace(c))
				visible.Add(i);
			if (c == ']' || c == '>')
				inTag = global::Core.EmbeddedResourceLoader.bxn(200645) != 0;
		}
		// When no character qualified but the text passes the length check, one index near the end
		// is added, so OnTick still has an entry to reveal.
		if (visible.Count == global::Core.EmbeddedResourceLoader.bxn(200617) && localized.Length > global::Core.EmbeddedResourceLoader.bxn(200621))
			visible.Add(localized.Length - global::Core.EmbeddedResourceLoader.bxn(200625));
		this.characterIndices = visible.ToArray();
		this.currentText = localized;
		// For text of the tested length, the label is blanked and the queue index advances here.
		// This is needed because OnTick treats an empty currentText as a finished line and goes
		// straight to the wait.
		if (localized.Length == global::Core.EmbeddedResourceLoader.bxn(200629))
		{
			this.textLabel.SetText(string.Empty);
			if (this.lines != null)
				this.lineIndex = this.lineIndex + global::Core.EmbeddedResourceLoader.bxn(200633);
		}
		else
			this.FitToText(this.textLabel.StripTags(localized));
		((global::JObject)this).SetForcedUpdate(global::Core.EmbeddedResourceLoader.bxn(200649) != 0);
	}

	/// <summary>
	/// Runs in one of three states: typing a line, waiting between queued lines, or idle.
	/// </summary>
	public override void OnTick(float delta)
	{
		if (!global::System.String.IsNullOrEmpty(this.currentText))
		{
			this.elapsed = this.elapsed + delta;
			// The cast truncates: with characterDelay 0.25 and elapsed 0.6, 0.6 / 0.25 = 2.4 gives
			// entry 2, so the text is shown up to characterIndices[2].
			int visibleIndex = (int)(this.elapsed / this.characterDelay);
			bool finished = global::Core.EmbeddedResourceLoader.bxn(200513) != 0;
			// Past the last entry, the index is clamped to the final one and the line is marked
			// finished, so the whole text shows on this same tick.
			if (visibleIndex >= ((global::System.Array)this.characterIndices).Length)
			{
				visibleIndex = ((global::System.Array)this.characterIndices).Length - global::Core.EmbeddedResourceLoader.bxn(200517);
				finished = global::Core.EmbeddedResourceLoader.bxn(200521) != 0;
			}

			int lastCharacter = this.characterIndices[visibleIndex];
			string visibleText = this.currentText.Substring(global::Core.EmbeddedResourceLoader.bxn(200525), lastCharacter + global::Core.EmbeddedResourceLoader.bxn(200529));
			string markupPattern = global::Core.SecondaryResourceLoader.bxs(239863);
			string markupReplacement = global::Core.SecondaryResourceLoader.bxs(239904);
			// The regex rewrite, with pattern and replacement from bxs, is applied to the cut
			// prefix on every tick before the text reaches the label.
			visibleText = global::System.Text.RegularExpressions.Regex.Replace(visibleText, markupPattern, markupReplacement);
			this.textLabel.SetText(visibleText);
			// Clearing currentText sends the next tick into the waiting branch, with elapsed
			// restarted. lineIndex advances only when a queue exists.
			if (finished)
			{
				this.currentText = null;
				this.elapsed = global::Core.EmbeddedResourceLoader.bxn(200533);
				if (this.lines != null)
					this.lineIndex = this.lineIndex + global::Core.EmbeddedResourceLoader.bxn(200537);
			}
		}
		else if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lines, null))
		{
			this.elapsed = this.elapsed + delta;
			if (!(this.elapsed < this.lineDelay))
			{
				// Calls the callback of the line just finished, one index behind lineIndex, after
				// checking the array, its length, the index and the entry.
				if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lineCallbacks, null))
					if (((global::System.Array)this.lineCallbacks).Length > this.lineIndex - global::Core.EmbeddedResourceLoader.bxn(200541))
						if (this.lineIndex > global::Core.EmbeddedResourceLoader.bxn(200545))
							if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lineCallbacks[this.lineIndex - global::Core.EmbeddedResourceLoader.bxn(200549)], null))
								this.lineCallbacks[this.lineIndex - global::Core.EmbeddedResourceLoader.bxn(200553)].Call(new global::System.Object[global::Core.EmbeddedResourceLoader.bxn(200557)]);

				// A callback may have called ClearText, which sets lines to null; in that case the
				// method stops instead of indexing it.
				if (global::Boo.Lang.Runtime.RuntimeServices.op_Equality((global::System.Array)this.lines, null))
					return;

				// Past the last line the queue ends, and later ticks fall through to the idle
				// branch.
				if (this.lineIndex >= ((global::System.Array)this.lines).Length)
					this.lines = null;
				else
				{
					string[] arguments = new string[global::Core.EmbeddedResourceLoader.bxn(200561)];
					if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lineArguments, null))
						if (this.lineArguments.Count > this.lineIndex)
							if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.lineArguments[this.lineIndex], null))
								arguments = this.lineArguments[this.lineIndex];
					// Each next line reuses the current characterDelay, so a whole queue types at
					// the delay its first line was given.
					this.__na5b4ea356459799e7a686f0e(this.lines[this.lineIndex], arguments, this.characterDelay);
				}
			}
		}
		else
			((global::JObject)this).SetForcedUpdate(global::Core.EmbeddedResourceLoader.bxn(200565) != 0);
	}

}
