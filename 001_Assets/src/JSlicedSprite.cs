/// <summary>
/// Drives a tk2dSlicedSprite. On initialize it sets renderer visibility and alpha from the object's
/// state, and later alpha and visibility changes are forwarded to the sprite. Layout changes copy
/// the box size straight into the sliced sprite's dimensions instead of scaling it. Colour changes
/// keep the current alpha, so tint and fade stay independent. Sprite swaps check the name first and
/// report failure instead of changing anything.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(tk2dSlicedSprite))]
public class JSlicedSprite : JObject {
	private tk2dSlicedSprite sprite_;
	
	public override void OnInitialize() {
		sprite_ = ((UnityEngine.Component)this).GetComponent<tk2dSlicedSprite>();
		if (sprite_ == null)
			UnityEngine.Debug.LogError("No sprite found on '" + gameObject.name + "'");
		((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().enabled = IsActiveAndVisible();
		// The starting alpha comes from GetEffectiveAlpha, not from the sprite's own colour.
		float alpha = GetEffectiveAlpha();
		UnityEngine.Color color = sprite_.color;
		color.a = alpha;
		sprite_.color = color;
	}
	
	public override void OnStarted() {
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
	
	public override void OnLayoutChanged() {
		if (sprite_ == null)
			return;
		UnityEngine.Vector2 dimensions = __n7eddc22b5fb2e3edcb7fbd4f();
		sprite_.dimensions = dimensions;
	}
	
	public virtual void SetColor(UnityEngine.Color color) {
		color.a = sprite_.color.a;
		sprite_.color = color;
	}
	
	public virtual UnityEngine.Color GetColor() {
		return sprite_.color;
	}
	
	public virtual tk2dSpriteDefinition GetCurrentSprite() {
		return sprite_.CurrentSprite;
	}
	
	/// <summary>
	/// Checks the name before looking up its id, so an unknown name returns false and leaves the
	/// current sprite in place.
	/// </summary>
	public virtual bool SetSprite3(string sprite_name) {
		if (((tk2dBaseSprite)sprite_).Collection.GetSpriteDefinition(sprite_name) == null)
			return false;
		int sprite_index = ((tk2dBaseSprite)sprite_).Collection.GetSpriteIdByName(sprite_name);
		sprite_.SetSprite(((tk2dBaseSprite)sprite_).Collection, sprite_index);
		return true;
	}
	
	/// <summary>
	/// Same check against a given collection; a null collection also returns false.
	/// </summary>
	public virtual bool SetSprite2(tk2dSpriteCollectionData collection, string sprite_name) {
		if (collection == null)
			return false;
		if (collection.GetSpriteDefinition(sprite_name) == null)
			return false;
		int sprite_index = collection.GetSpriteIdByName(sprite_name);
		sprite_.SetSprite(collection, sprite_index);
		return true;
	}
	
	public override void SetScale(UnityEngine.Vector3 scale) {
		if (sprite_ == null)
			return;
		((tk2dBaseSprite)sprite_).scale = scale;
	}
	
	/// <summary>
	/// With no sprite, unit scale is reported instead of failing.
	/// </summary>
	public virtual UnityEngine.Vector3 GetScale() {
		if (sprite_ == null)
			return new UnityEngine.Vector3(1, 1, 1);
		return ((tk2dBaseSprite)sprite_).scale;
	}
}
