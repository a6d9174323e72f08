/*
 * Adds a re-entry gate to DFButton2 clicks. While processing_ is set, the wrapped handler ignores
 * clicks. After the handler runs, a tween starts whose completion callback clears the gate.
 * BlockInput, UnblockInput and OnDispose write the same flag.
 */
using UnityEngine;
using Core;

public partial class DFButton2 : JObject
{
	public bool hide_on_click_ = EmbeddedResourceLoader.GetInt(27521) != 0;
	
	private bool processing_;
	
	public virtual void SetClickHandler(Boo.Lang.ICallable a)
	{
		if (a == null)
		{
			this.SetClickCallback(null);
			return;
		}
		// The gate sits inside the sound wrapper that DFButton2.SetClickCallback adds around this
		// lambda.
		this.SetClickCallback(new CompilerGenerated.VoidCallback(() =>
		             {
			if (processing_)
					return;
			
			processing_ = EmbeddedResourceLoader.GetInt(27525) != 0;
			// The handler is called with an argument array of loaded length.
			a.Call(new object[EmbeddedResourceLoader.GetInt(27529)]);
			
			// Either tween ends by calling a Clear method, which is the only path here that
			// reopens the gate after a click.
			if (hide_on_click_)	
				this.AddEffectWithDurationAndCallback(new RotationTween(this.GetAlpha(), EmbeddedResourceLoader.GetInt(27533), EmbeddedResourceLoader.GetFloat(27537), EmbeddedResourceLoader.GetFloat(27541), EmbeddedResourceLoader.GetInt(27545)), EmbeddedResourceLoader.GetInt(27549), EmbeddedResourceLoader.GetInt(27553) != 0, new CompilerGenerated.CallableWrapper(ClearClickLockForHide));
			else
				this.AddEffectWithDurationAndCallback(new OffsetTween(EmbeddedResourceLoader.GetInt(27557), EmbeddedResourceLoader.GetFloat(27561)), EmbeddedResourceLoader.GetInt(27565), EmbeddedResourceLoader.GetInt(27569) != 0, new CompilerGenerated.CallableWrapper(ClearClickLock));
		}));
	}
	
	public virtual void BlockInput()
	{
		processing_ = EmbeddedResourceLoader.GetInt(27481) != 0;
	}
	
	public virtual void UnblockInput()
	{
		processing_ = EmbeddedResourceLoader.GetInt(27485) != 0;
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
