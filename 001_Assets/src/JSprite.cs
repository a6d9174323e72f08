/// <summary>
/// Wraps a tk2dSprite with sprite swaps by name, scale get, set, save and restore, colour changes
/// that keep alpha, and size queries from the sprite's bounds. An optional override material is
/// placed on the renderer at initialize and again after every successful swap. RestoreScale puts
/// back the scale captured at initialize or by the latest SaveScale. SetScaleX works on the
/// transform instead, so it applies on top of the sprite's own scale.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(tk2dSprite))]
public class JSprite : JObject {
	/// <summary>
	/// When null, this class never touches the renderer's material.
	/// </summary>
	public UnityEngine.Material override_material_;
	private tk2dSprite sprite_;
	private UnityEngine.Vector3 original_scale_;

	public override void OnInitialize() {
		sprite_ = ((UnityEngine.Component)this).GetComponent<tk2dSprite>();
		if (sprite_ == null)
			UnityEngine.Debug.LogError("No sprite found on '" + gameObject.name + "'");
		// The scale at initialize is the first one RestoreScale returns to.
		original_scale_ = ((tk2dBaseSprite)sprite_).scale;
		if (!IsActiveAndVisible())
			((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().enabled = false;
		if (override_material_ != null)
			((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().sharedMaterial = override_material_;
	}
	
	public override void OnStarted() {
	}
	
	public virtual tk2dSpriteDefinition GetCurrentSprite() {
		if (sprite_ == null)
			return null;
		return ((tk2dBaseSprite)sprite_).CurrentSprite;
	}
	
	/// <summary>
	/// Returns false for a name missing from the current collection, without changing anything.
	/// </summary>
	public virtual bool SetSprite5(string sprite_name) {
		if (((tk2dBaseSprite)sprite_).Collection.GetSpriteDefinition(sprite_name) == null)
			return false;
		int sprite_index = ((tk2dBaseSprite)sprite_).Collection.GetSpriteIdByName(sprite_name);
		((tk2dBaseSprite)sprite_).SetSprite(((tk2dBaseSprite)sprite_).Collection, sprite_index);
		// Reapplied on every swap so the override stays on the renderer for each sprite shown.
		if (override_material_ != null)
			((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().sharedMaterial = override_material_;
		return true;
	}
	
	public virtual bool SetSprite4(tk2dSpriteCollectionData collection, string sprite_name) {
		if (collection == null)
			return false;
		if (collection.GetSpriteDefinition(sprite_name) == null)
			return false;
		int sprite_index = collection.GetSpriteIdByName(sprite_name);
		((tk2dBaseSprite)sprite_).SetSprite(collection, sprite_index);
		if (override_material_ != null)
			((UnityEngine.Component)sprite_).GetComponent<UnityEngine.Renderer>().sharedMaterial = override_material_;
		return true;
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
	
	public override void SetScale(UnityEngine.Vector3 scale) {
		if (sprite_ == null)
			return;
		((tk2dBaseSprite)sprite_).scale = scale;
	}
	
	public virtual UnityEngine.Vector3 GetScale() {
		if (sprite_ == null)
			return new UnityEngine.Vector3(1, 1, 1);
		return ((tk2dBaseSprite)sprite_).scale;
	}
	
	public virtual void SaveScale() {
		if (sprite_ == null)
			return;
		original_scale_ = ((tk2dBaseSprite)sprite_).scale;
	}
	
	public virtual void RestoreScale() {
		if (sprite_ == null)
			return;
		((tk2dBaseSprite)sprite_).scale = original_scale_;
	}
	
	public virtual UnityEngine.Vector2 GetDimensions() {
		if (sprite_ == null)
			return new UnityEngine.Vector2(0.0f, 0.0f);
		UnityEngine.Bounds bounds = sprite_.GetBounds();
		// Extents are half-sizes, so doubling them gives width and height.
		return new UnityEngine.Vector2(bounds.extents.x * 2, bounds.extents.y * 2);
	}
	
	public virtual UnityEngine.Vector2 GetUntrimmedDimensions() {
		if (sprite_ == null)
			return new UnityEngine.Vector2(0.0f, 0.0f);
		// Untrimmed bounds include any area trimmed away in the collection, so they can be larger
		// than GetDimensions.
		UnityEngine.Bounds untrimmed_bounds = sprite_.GetUntrimmedBounds();
		return new UnityEngine.Vector2(untrimmed_bounds.extents.x * 2, untrimmed_bounds.extents.y * 2);
	}
	
	public virtual void SetColor(UnityEngine.Color color) {
		if (sprite_ == null)
			return;
		color.a = sprite_.color.a;
		sprite_.color = color;
	}
	
	public virtual UnityEngine.Color GetColor() {
		// With no sprite the result is opaque black.
		if (sprite_ == null)
			return new UnityEngine.Color(0.0f, 0.0f, 0.0f);
		return sprite_.color;
	}
	
	public virtual bool HasSpriteNamed(string name) {
		if (sprite_ == null)
			return false;
		// Scans the collection's definitions linearly and returns true on the first exact name
		// match.
		foreach (tk2dSpriteDefinition current in ((tk2dBaseSprite)sprite_).Collection.spriteDefinitions) {
			if (current.name == name)
				return true;
		}
		return false;
	}
	
	public virtual tk2dSpriteCollectionData GetCollection() {
		return ((tk2dBaseSprite)sprite_).Collection;
	}
	
	public virtual string GetCollectionName() {
		return ((tk2dBaseSprite)sprite_).Collection.spriteCollectionName;
	}

	public virtual void SetScaleX(float scale_x) {
		// Changes the transform's local scale, not the sprite's scale that SetScale, SaveScale and
		// RestoreScale use.
		UnityEngine.Vector3 scale = cachedTransform.localScale;
		scale.x = scale_x;
		cachedTransform.localScale = scale;
	}
}
