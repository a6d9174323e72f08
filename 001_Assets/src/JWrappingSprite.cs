/*
 * Drives a tk2dWrappingQuad's UV window so a wrapped texture can slide or stretch over time. The
 * Start*Animation methods record a start range, a target range and a duration, then turn on forced
 * updates. OnTick adds elapsed time, linearly interpolates both corners and pushes the result to
 * the quad. When the duration is reached, OnTick switches forced updates off itself. current_min_
 * and current_max_ hold the last range sent, so a new animation can start from it, and OnStarted
 * applies their inspector values.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(tk2dWrappingQuad))]
public class JWrappingSprite : JObject
{
	/// <summary>
	/// Start corners of the running animation. target_min_ and target_max_ are its end corners.
	/// </summary>
	Vector2 uv_min_ = new Vector2(0, 0) ;
	Vector2 uv_max_ = new Vector2(1, 1) ;
	public Vector2 current_min_ = new Vector2(0, 0) ;
	public Vector2 current_max_ = new Vector2(1, 1) ;
    	Vector2 target_min_ = new Vector2(0, 0) ;
    	Vector2 target_max_ = new Vector2(1, 1) ;
    	/// <summary>
    	/// anim_time_ is the duration in seconds. anim_start_time_ is the time elapsed since the
    	/// animation began, not a start timestamp.
    	/// </summary>
    	float anim_time_ = 1.0f ;
    	float anim_start_time_ = 0.0f ;

	tk2dWrappingQuad ui_wrapping_quad_ ;

	bool anim_running_ ;

	public override void OnInitialize()
	{
		// A missing quad is only logged. OnTick then returns early, but the other methods use the
		// quad directly.
		ui_wrapping_quad_ = gameObject.GetComponent<tk2dWrappingQuad>() ;
		if (ui_wrapping_quad_ == null) Debug.LogError("No wrapping quad") ;
	}

	public override void OnStarted()
	{
		SetUVRange(current_min_, current_max_) ;
    }

	public virtual void StartAnimation(Vector2 uv_min, Vector2 uv_max, Vector2 target_min, Vector2 target_max, float time)
	{
		anim_running_ = true ;
		uv_min_ = uv_min ;
		uv_max_ = uv_max ;
		target_min_ = target_min ;
		target_max_ = target_max ;
		anim_time_ = time ;
		anim_start_time_ = 0 ;
		SetForcedUpdate(true) ;
	}

	public virtual void StartAnimationFromCurrent(Vector2 target_min, Vector2 target_max, float time)
	{
		anim_running_ = true ;
		uv_min_ = current_min_ ;
		uv_max_ = current_max_ ;
		target_min_ = target_min ;
		target_max_ = target_max ;
		anim_time_ = time ;
		anim_start_time_ = 0 ;
		SetForcedUpdate(true) ;
	}

	public virtual void StartOffsetAnimation(Vector2 offset, float time)
	{
		anim_running_ = true ;
		uv_min_ = current_min_ ;
		uv_max_ = current_max_ ;
		// Both corners shift by the same offset, so the window keeps its size. For example, range
		// (0,0)-(1,1) with offset (0.5,0) ends at (0.5,0)-(1.5,1).
		target_min_ = uv_min_ + offset ;
		target_max_ = uv_max_ + offset ;
		anim_time_ = time ;
		anim_start_time_ = 0 ;
		SetForcedUpdate(true) ;
	}

	public virtual void SetUVRange(Vector2 uv_min, Vector2 uv_max)
	{
		current_min_ = uv_min ;
		current_max_ = uv_max ;
		ui_wrapping_quad_.SetUVRange(uv_min, uv_max) ;
	}

	public virtual void StopAnimation()
	{
		anim_running_ = false ;
		SetForcedUpdate(false) ;
	}

	public override void OnTick(float delta)
	{
		if (ui_wrapping_quad_ == null) return ;
		if (!anim_running_) return ;
		anim_start_time_ += delta ;
		float rate = anim_start_time_ / anim_time_ ;
		// Written as !(rate < 1f) so that a zero duration, which yields infinity or NaN, also
		// finishes at once with rate 1.
		if (!(rate < 1f))
		{
			rate = 1f ;
			anim_running_ = false ;
			SetForcedUpdate(false) ;
		}
		Vector2 min_distance = target_min_ - uv_min_ ;
		Vector2 max_distance = target_max_ - uv_max_ ;
		// Example: start min (0,0), target min (1,0), duration 2 s. After 0.5 s the rate is 0.25
		// and current_min_ becomes (0.25,0).
		current_min_ = uv_min_ + min_distance * rate ;
		current_max_ = uv_max_ + max_distance * rate ;
		ui_wrapping_quad_.SetUVRange(current_min_, current_max_) ;
	}

	public virtual void SetColor(Color color)
	{
		// Keeps the quad's current alpha, so only the argument's RGB applies. SetAlphaColor is the
		// counterpart that changes alpha alone.
		color.a = ui_wrapping_quad_.color.a ;
		ui_wrapping_quad_.color = color ;
	}

	public virtual void SetAlphaColor(float alpha)
	{
		float tmp = alpha ;
		Color color = ui_wrapping_quad_.color ;
		color.a = tmp ;
		ui_wrapping_quad_.color = color ;
	}

	public override void OnVisibilityChanged(bool enable)
	{
		ui_wrapping_quad_.GetComponent<Renderer>().enabled = enable ;
    }

	public virtual void SetSpriteByName(string name)
	{
		int id = ui_wrapping_quad_.Collection.GetSpriteIdByName(name) ;
		ui_wrapping_quad_.SetSprite(ui_wrapping_quad_.Collection, id) ;
		ui_wrapping_quad_.ClearCache() ;
	}

	public virtual void SetSpriteFromCollection(tk2dSpriteCollectionData collection, string name) 
	{
		int id = collection.GetSpriteIdByName(name) ;
		ui_wrapping_quad_.SetSprite(collection, id) ;
		ui_wrapping_quad_.ClearCache() ;
	}

	public override void SetScale(Vector3 scale)
	{
		ui_wrapping_quad_.scale = scale ;
	}
	public virtual Vector3 GetScale()
	{
		return ui_wrapping_quad_.scale ;
	}

	/// <summary>
	/// Returns the full width and height of the bounds, that is, twice the extents.
	/// </summary>
	public virtual Vector2 GetHalfExtents()
	{
		var bounds = ui_wrapping_quad_.GetBounds() ;
		return new Vector2(bounds.extents.x * 2f, bounds.extents.y * 2f) ;
	}

	public virtual tk2dSpriteCollectionData GetCollection()
	{
		return ui_wrapping_quad_.Collection ;
	}

	public override void OnDispose()
	{
		// Clearing the flag makes any later OnTick return before touching the UVs.
		anim_running_ = false ;
	}
} ;
