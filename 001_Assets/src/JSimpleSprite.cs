/// <summary>
/// Caches the required SpriteRenderer on initialize, exposes it through GetSpriteRenderer, and
/// turns its renderer on or off on visibility changes. Changes are ignored when none was found.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.SpriteRenderer))]
public class JSimpleSprite : JObject {
	private UnityEngine.SpriteRenderer sprite_;
	
	public override void OnInitialize() {
		sprite_ = ((UnityEngine.Component)this).GetComponent<UnityEngine.SpriteRenderer>();
	}
	
	public virtual UnityEngine.SpriteRenderer GetSpriteRenderer() {
		return sprite_;
	}
	
	public override void OnVisibilityChanged(bool enabled) {
		if (sprite_ == null)
			return;
		((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().enabled = enabled;
	}
}
