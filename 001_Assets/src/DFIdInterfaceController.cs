/*
 * Shows a text value split over three labels; pressing opens the overlay's text input, and the
 * entered text is stored, redrawn, then signalled to any callback set.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DFIdInterfaceController : DFButton2
{
    private JDynamicText mLabel1;

    private JDynamicText mLabel2;

    private JDynamicText mLabel3;

    private string mText;

    private Boo.Lang.ICallable mOnButtonPressed;
    private Boo.Lang.ICallable mOnPressed2;

    public DFIdInterfaceController()
    {
    }

    public override void OnInitialize()
    {
        // The labels are looked up once here; RefreshView relies on these casts having succeeded.
        mLabel1 = (JDynamicText) FindByPath("Label1");
        mLabel2 = (JDynamicText) FindByPath("Label2");
        mLabel3 = (JDynamicText) FindByPath("Label3");
        __n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(OnPressed));
        // Seeds the text from the overridable default, which is empty here.
        mText = __n60734cbaf376719209137b4a();
    }

    public virtual void __na81af496817fc09139a62d0a()
    {
        mText = string.Empty;
        RefreshView();
    }

    public virtual string __n5e24b50a31417174455a31c1()
    {
        return mText;
    }

    /// <summary>
    /// Clears the text without redrawing the labels, unlike the method above.
    /// </summary>
    public virtual void __nf918ca3d6b45b2043d35560a()
    {
        mText = string.Empty;
    }

    public virtual string __n60734cbaf376719209137b4a()
    {
        return string.Empty;
    }

    private void OnPressed()
    {
        DFOverlay.GetInstance().ShowTextInput(new CompilerGenerated.bub(OnTextEntered));
    }


    private void RefreshView()
    {
        // 22 characters per label, with the third label capped at 10: a 50-character text gives
        // 22, 22 and 6, and anything past 54 is not shown.
        mLabel1.SetText(mText.Substring(0, Mathf.Min(22, mText.Length)));
        if (mText.Length > 22)
        {
            mLabel2.SetText(
                mText.Substring(22, Mathf.Min(22, mText.Length - 22)));
        }
        else
        {
            mLabel2.SetText(string.Empty);
        }

        if (mText.Length > 44)
        {
            mLabel3.SetText(
                mText.Substring(44, Mathf.Min(10, mText.Length - 44)));
        }
        else
        {
            mLabel3.SetText(string.Empty);
        }
    }

    public virtual void __n8a7581186cce91bfcb258c81(Boo.Lang.ICallable a)
    {
        mOnPressed2 = a;
    }

    internal void OnTextEntered(string text)
    {
        mText = text;
        RefreshView();
        // The callback runs only when set, after the labels are updated.
        if (!RuntimeServices.EqualityOperator(mOnPressed2, null))
        {
            mOnPressed2.Call(new object[0]);
        }
    }
}
