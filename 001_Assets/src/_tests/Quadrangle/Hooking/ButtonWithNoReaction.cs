using UnityEngine;
using Core;

[System.Serializable]
public class DFButton : JObject
{
	public bool hide_on_click_;
	
	private bool processing_;
	
	public DFButton()
	{
		hide_on_click_ = EmbeddedResourceLoader.GetInt(27521) != 0;
	}
	
	public override void SetClickHandler(Boo.Lang.ICallable a)
	{
		this.SetClickCallback(new CompilerGenerated.VoidCallback(() =>
		             {
			if (processing_)
					return;
			
			processing_ = EmbeddedResourceLoader.GetInt(27525) != 0;
			a.Call(new object[EmbeddedResourceLoader.GetInt(27529)]);
			
			if (hide_on_click_)	
				this.AddEffectWithDurationAndCallback(new RotationTween(this.GetAlpha(), EmbeddedResourceLoader.GetInt(27533), EmbeddedResourceLoader.GetFloat(27537), EmbeddedResourceLoader.GetFloat(27541), EmbeddedResourceLoader.GetInt(27545)), EmbeddedResourceLoader.GetInt(27549), EmbeddedResourceLoader.GetInt(27553) != 0, new CompilerGenerated.CallableWrapper(ClearClickLockForHide));
			else
				this.AddEffectWithDurationAndCallback(new OffsetTween(EmbeddedResourceLoader.GetInt(27557), EmbeddedResourceLoader.GetFloat(27561)), EmbeddedResourceLoader.GetInt(27565), EmbeddedResourceLoader.GetInt(27569) != 0, new CompilerGenerated.CallableWrapper(ClearClickLock));
		}));
	}
	
	public override void BlockInput()
	{
		processing_ = EmbeddedResourceLoader.GetInt(27481) != 0;
	}
	
	public override void UnblockInput()
	{
		processing_ = EmbeddedResourceLoader.GetInt(27485) != 0;
	}
	
	public override bool HitTest(Vector3 area)
	{
		Vector2 pos = this.GetScreenPosition();
		Vector2 bb_size = this.GetScaledSize();
		Vector2 area_pos = area - (Vector3)(pos - bb_size / EmbeddedResourceLoader.GetInt(27489));
		
		if (bounding_box_origin_ != Vector4.zero)
		{
			area_pos.x += bb_size.x * bounding_box_origin_.x + bounding_box_origin_.z;
			area_pos.y += bb_size.y * bounding_box_origin_.y + bounding_box_origin_.w;
		}
		
		bool b = !(area_pos.x < EmbeddedResourceLoader.GetInt(27493) || area_pos.x >= bb_size.x || area_pos.y < EmbeddedResourceLoader.GetInt(27497) || area_pos.y >= bb_size.y);
		return (b ? EmbeddedResourceLoader.GetInt(27501) : EmbeddedResourceLoader.GetInt(27505)) != 0;
	}
	
	public override void OnDispose()
	{
		processing_ = EmbeddedResourceLoader.GetInt(27509) != 0;
	}
	
	internal bool ClearClickLockForHide()
	{
		processing_ = EmbeddedResourceLoader.GetInt(27513) != 0;
		return processing_;
	}
	
	internal bool ClearClickLock()
	{
		processing_ = EmbeddedResourceLoader.GetInt(27517) != 0;
		return processing_;
	}
}
