/*
 * Sizes the attached tk2dUIMask to this object's widget and rebuilds it whenever layout or
 * visibility changes, collapsing it to zero size when hidden.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(tk2dUIMask))]
public class JUIMask : JObject
{
    tk2dUIMask ui_mask_ ;

	public override void OnInitialize()
	{
		ui_mask_ = GetComponent(typeof(tk2dUIMask)) as tk2dUIMask ;
		bounding_box_clickable_ = true ;
    }

	public override float GetDepth()
	{
		return cachedTransform.position.z - ui_mask_.depth ;
	}

	public override void OnLayoutChanged()
	{
		// Uses zero size while inactive or hidden, so a layout pass never re-grows a hidden mask.
		ui_mask_.size = IsActiveAndVisible() ? GetWidget() : Vector2.zero ;
		ui_mask_.Build() ;
	}

	public override void OnVisibilityChanged(bool enable)
	{
		ui_mask_.size = enable ? GetWidget() : Vector2.zero ;
		ui_mask_.Build() ;
	}
} ;
