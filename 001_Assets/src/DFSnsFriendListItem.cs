/*
 * Wraps one list row made of a click button, a text label, an icon and a sliced background.
 * OnInitialize must run first to look these children up by path; the setters then pass text, a
 * click callback or an icon sprite to them.
 */
using UnityScript.Lang;

[System.Serializable]
public class DFSnsFriendListItem : JObject
{
	protected DFButton2 ClickButton;
	protected JSlicedSprite Background;
	protected JSimpleSprite Icon;
	protected JDynamicText Label;

	
	public DFSnsFriendListItem()
	{
	}

	public override void OnInitialize()
	{
		this.ClickButton = (DFButton2)this.FindByPath(Core.SecondaryResourceLoader.bxs(224442));
		this.Label = (JDynamicText)this.FindByPath(Core.SecondaryResourceLoader.bxs(124068));
		this.Icon = (JSimpleSprite)this.FindByPath(Core.SecondaryResourceLoader.bxs(224481));
		this.Background = (JSlicedSprite)this.FindByPath(Core.SecondaryResourceLoader.bxs(224516));
	}

	public virtual void SetLabelText(string a)
	{
		this.Label.SetText(a);
	}

	public virtual void SetClickHandler(Boo.Lang.ICallable a)
	{
		this.ClickButton.__n1e41fa5a397c649fafed65ef(a);
	}

	/// <summary>
	/// Also switches the background to a fixed named sprite and sets icon visibility from a loader
	/// value. ResetIcon changes only the visibility and leaves the last assigned sprite in place.
	/// </summary>
	public virtual void SetIcon(UnityEngine.Sprite a)
	{
		this.Background.SetSprite3(Core.SecondaryResourceLoader.bxs(224543));
		this.Icon.GetSpriteRenderer().sprite = a;
		this.Icon.SetVisible(Core.EmbeddedResourceLoader.bxn(191489) != 0);
	}

	public virtual void ResetIcon()
	{
		this.Icon.SetVisible(Core.EmbeddedResourceLoader.bxn(191493) != 0);
	}
}
