/*
 * Shows a short preview of chat text inside a button and opens the full chatting panel when either
 * of its two buttons is pressed. OnInitialize must run first, because it looks up the child
 * objects and wires both buttons to OpenChattingPanel. SetMessage stores the message and callbacks
 * that are passed on when the panel opens. Show stores the text to preview. UpdateLayout resizes
 * the button and rebuilds the preview at the new width.
 */
using Boo.Lang;
using System;
using System.Text.RegularExpressions;
using Core;
using UnityEngine;
[Serializable]
public class DFChattingMiniPanel : JObject
{
	private JObject container;
	private DFButton2 messageButton;
	private JDynamicText messageText;
	private DFButton2 openButton;
	private string dialogMessage;
	private ICallable confirmCallback;
	private ICallable cancelCallback;
	private string chatText;
	public DFChattingMiniPanel()
	{}
	public override void OnInitialize()
	{
		this.container = this.FindChild(SecondaryResourceLoader.bxs(18155));
		this.messageButton = (DFButton2)this.container.FindChild(SecondaryResourceLoader.bxs(18182));
		this.messageButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(this.OpenChattingPanel));
		this.messageText = (JDynamicText)this.messageButton.FindChild(SecondaryResourceLoader.bxs(9791));
		this.openButton = (DFButton2)this.container.FindChild(SecondaryResourceLoader.bxs(18207));
		this.openButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(this.OpenChattingPanel));
	}
	public virtual void SetMessage(string message, ICallable confirm, ICallable cancel)
	{
		// Only stores the values; they reach DFChattingPanel.Open the next time a button fires, so
		// a later call replaces an earlier one.
		this.dialogMessage = message;
		this.confirmCallback = confirm;
		this.cancelCallback = cancel;
	}
	/// <summary>
	/// Visibility is the result of comparing enabled, taken as 0 or 1, with a loaded integer.
	/// </summary>
	public virtual void SetSendEnabled(bool enabled) => this.messageButton.SetVisible(((enabled ? 1 : 0) == EmbeddedResourceLoader.bxn(30081)));
	private void OpenChattingPanel()
	{
		// When no DFChattingPanel instance is available, a click has no effect.
		if (DFChattingPanel.GetInstance())
			DFChattingPanel.GetInstance().Open(this.dialogMessage, this.confirmCallback, this.cancelCallback);
	}
	public virtual void Show(string text, string sender, int channel)
	{
		DFChattingMiniPanel panel = this;
		panel.chatText = text;
		panel.RefreshText();
	}
	private void RefreshText()
	{
		// The text is wrapped to the x of the text box's __n7eddc22b5fb2e3edcb7fbd4f() result and
		// then split on one character taken from a loaded string; each line used below is chosen
		// by a loaded index.
		string wrapped = this.messageText.WrapText(this.chatText, this.messageText.__n7eddc22b5fb2e3edcb7fbd4f().x, (EmbeddedResourceLoader.bxn(30085) != 0));
		char[] separators = new char[EmbeddedResourceLoader.bxn(30089)];
		separators[EmbeddedResourceLoader.bxn(30093)] = SecondaryResourceLoader.bxs(4)[EmbeddedResourceLoader.bxn(30097)];
		string[] lines = wrapped.Split(separators);
		int openCount = Regex.Matches(lines[EmbeddedResourceLoader.bxn(30101)], SecondaryResourceLoader.bxs(18222)).Count;
		int closeCount = Regex.Matches(lines[EmbeddedResourceLoader.bxn(30105)], SecondaryResourceLoader.bxs(882)).Count;
		// The surplus of first-pattern matches over second-pattern matches sets how many copies of
		// the second pattern are appended, so the counts match in the shown text; 3 and 1 matches
		// give two copies, and a zero or negative surplus gives none.
		int missing = openCount - closeCount;
		string padding = string.Empty;
		int w;
		for (w = EmbeddedResourceLoader.bxn(30109); w < missing; w += EmbeddedResourceLoader.bxn(30113)) padding = Boo.Lang.Runtime.RuntimeServices.op_Addition(padding, SecondaryResourceLoader.bxs(882));
		if (this.messageText != null)
		{
			string firstLine = lines[EmbeddedResourceLoader.bxn(30117)];
			string suffix;
			// The suffix is added only when wrapping produced more lines than the loaded limit, so
			// it shows only when text beyond the displayed line exists.
			if (lines.Length <= EmbeddedResourceLoader.bxn(30121))
			{
				suffix = string.Empty;
			}
			else
			{
				suffix = SecondaryResourceLoader.bxs(18235);
			}
			string text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(firstLine, suffix), padding);
			this.messageText.SetText(text);
		}
		else
		{
			Debug.LogWarning(SecondaryResourceLoader.bxs(18240));
		}
	}
	public virtual void UpdateLayout(float width)
	{
		DFChattingMiniPanel panel = this;
		this.messageButton.SetSize(new Vector4(EmbeddedResourceLoader.bxn(30125), EmbeddedResourceLoader.bxn(30129), width, EmbeddedResourceLoader.bxn(30133)));
		this.messageButton.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(30137), EmbeddedResourceLoader.bxn(30141), EmbeddedResourceLoader.bxn(30145) + width / EmbeddedResourceLoader.ste(30149), EmbeddedResourceLoader.bxn(30153)));
		// The preview is rebuilt because the wrap width comes from the resized text box; this is
		// skipped until Show has supplied text.
		if (panel.chatText != null)
			panel.RefreshText();
	}
}
