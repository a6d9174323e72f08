/*
 * While capture is on, collects typed characters into a buffer and calls the handler with (text,
 * false, flag). The flag is false after each accepted character and true when capture ends; the
 * Begin methods reset the buffer and limit.
 */
using UnityEngine;

[System.Serializable]
public class GUIKeyboardCatcher : MonoBehaviour {
	private bool whetherGetKeyboardInput;
	private string guiText = string.Empty;
	private Boo.Lang.ICallable inputHandler;
	private int limitedCharactorAmount = 78;
	private bool enableSharp; // #

	public virtual void BeginCapture2(int _limitedCharactorAmount, Boo.Lang.ICallable _inputHandler) {
		guiText = string.Empty;
		whetherGetKeyboardInput = true;
		inputHandler = _inputHandler;
		limitedCharactorAmount = _limitedCharactorAmount;
		enableSharp = false;
	}

	/// <summary>
	/// With enableSharp true, '#' and '$' don't end capture, but they fail the letter, digit and
	/// whitespace test below and are dropped.
	/// </summary>
	public virtual void BeginCapture(int _limitedCharactorAmount, Boo.Lang.ICallable _inputHandler) {
		guiText = string.Empty;
		whetherGetKeyboardInput = true;
		inputHandler = _inputHandler;
		limitedCharactorAmount = _limitedCharactorAmount;
		enableSharp = true;
	}

	public virtual void EndCapture() {
		guiText = string.Empty;
		whetherGetKeyboardInput = false;
		inputHandler = null;
	}

	public virtual void SetBuffer(string _str) {
		guiText = _str;
	}

	public virtual void Update() {
		if (whetherGetKeyboardInput) {
			foreach (char tChar in Input.inputString) {
				// Backspace deletes nothing: it reports the current text with a true third
				// argument and turns capture off.
				if (tChar == 0x8) { // back space
					if (inputHandler != null) inputHandler.Call(new object[] { guiText, false, true });
					whetherGetKeyboardInput = false;
				} else {
					if (!enableSharp && (tChar == '#' || tChar == '$')) {
						if (inputHandler != null) inputHandler.Call(new object[] { guiText, false, true });
						whetherGetKeyboardInput = false;
						continue;
					}

					// At the limit Update returns and discards the rest of this frame's input;
					// with limit 3 and text "abc", a typed "d" is dropped without a callback.
					if (guiText.Length >= limitedCharactorAmount)
						return;

					if (char.IsDigit(tChar) || char.IsLetter(tChar) || char.IsWhiteSpace(tChar)) {
						guiText += tChar;

						if (inputHandler != null) inputHandler.Call(new object[] { guiText, false, false });
					}
				}
			}
		}
	}
}
