/// <summary>
/// Keeps a tk2dSprite fitted to the component's box. On initialize it applies the starting alpha,
/// hides the renderer when not visible, and caches the parent transform. Each layout change with a
/// positive area calls ResizeToFit, which resets the sprite to pixel-perfect scale and then
/// stretches it to the box. HitTest checks a point against that box, adding the cached parent's
/// position to the screen position. Alpha, colour and visibility changes go straight to the sprite,
/// and colour changes keep the current alpha.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(tk2dSprite))]
public class JRectangle : JObject {
	private tk2dSprite sprite_;
	private UnityEngine.Transform transform_parent_;
	
	public override void OnInitialize() {
		sprite_ = ((UnityEngine.Component)this).GetComponent<tk2dSprite>();
		if (sprite_ == null)
			UnityEngine.Debug.LogError("JRectangle::Awake() - No tk2dSprite component found on '" + gameObject.name + "' - Parent: '" + gameObject.transform.parent.name);
		else {
			// A sprite without a collection skips alpha setup and the parent cache, so HitTest
			// then uses the screen position alone.
			if (sprite_.Collection == null)
				return;
			if (!IsActiveAndVisible())
				((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().enabled = false;
			float alpha = baseAlpha * alpha_;
			UnityEngine.Color color = sprite_.color;
			color.a = alpha;
			sprite_.color = color;
			if (cachedTransform.parent != null)
				transform_parent_ = cachedTransform.parent;

		}
	}
	
	public override void OnLayoutChanged() {
		UnityEngine.Vector2 dimensions = __n7eddc22b5fb2e3edcb7fbd4f();
		if (dimensions.x * dimensions.y <= 0)
			return;
		ResizeToFit();
	}
	
	public virtual void SetColor(UnityEngine.Color color) {
		color.a = sprite_.color.a;
		sprite_.color = color;
	}
	
	public virtual void ResizeToFit() {
		UnityEngine.Vector2 dimensions = __n7eddc22b5fb2e3edcb7fbd4f();
		if (dimensions.x * dimensions.y <= 0)
			return;
		if (sprite_ == null)
			return;
		if (sprite_.Collection == null)
			return;
		// Resetting to pixel-perfect first makes the factors absolute rather than compounding on
		// earlier resizes. A box of 200 by 50 with native bounds of 100 by 25 gives a factor of 2
		// on each axis.
		sprite_.MakePixelPerfect();
		UnityEngine.Bounds size = sprite_.GetBounds();
		float scale_x_ = 1.0f;
		float scale_y_ = 1.0f;
		if (size.size.x > 0)
			scale_x_ = dimensions.x / size.size.x;
		if (size.size.y > 0)
			scale_y_ = dimensions.y / size.size.y;
		UnityEngine.Vector3 scale = sprite_.scale;
		scale.x = sprite_.scale.x * scale_x_;
		sprite_.scale = scale;
		scale = sprite_.scale;
		scale.y = sprite_.scale.y * scale_y_;
		sprite_.scale = scale;
	}
	
	public override void OnAlphaChanged(float alpha) {
		if (sprite_ == null)
			return;
		UnityEngine.Color color = sprite_.color;
		color.a = alpha;
		sprite_.color = color;
	}
	
	public override void OnVisibilityChanged(bool enabled) {
		if (sprite_ == null)
			return;
		((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().enabled = enabled;
	}
	
	public override bool HitTest(UnityEngine.Vector3 point) {
		UnityEngine.Vector2 position = GetScreenPosition();
		if (transform_parent_ != null) {
			position.x += transform_parent_.position.x;
			position.y += transform_parent_.position.y;
		}
		UnityEngine.Vector2 dimensions = __n7eddc22b5fb2e3edcb7fbd4f();
		// The position is the box's minimum corner, and points on the edges count as hits.
		return (point.x >= position.x && point.x <= position.x + dimensions.x && point.y >= position.y && point.y <= position.y + dimensions.y);
	}
}
