/*
 * Wraps a tk2d scrollable area so the JObject layout system drives it. OnInitialize caches the
 * required tk2d item, scrollable area and box collider, and attaches any scroll callback that was
 * given earlier. Each OnLayoutChanged fits the collider to the widget, then recomputes the area's
 * content length and visible length. The content length is either measured from the visible
 * children of the content container's JObject along the scroll axis, or taken from a fixed length
 * set through SetContentMinLength. Visibility changes shrink the collider to zero size, so a
 * hidden area no longer catches hits.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(tk2dUILayout))]
[RequireComponent(typeof(tk2dUIItem))]
[RequireComponent(typeof(tk2dUIScrollableArea))]
public class JUIScrollableArea : JObject
{
	tk2dUIItem ui_item_ ;
	tk2dUIScrollableArea ui_scrollable_area_ ;
	BoxCollider box_collider_ ;

	/// <summary>
	/// This is a fixed content length. Any value at or below zero, including the default -1, makes
	/// OnLayoutChanged measure the children instead.
	/// </summary>
	float min_content_length_ = -1f ;

	/// <summary>
	/// Padding added to the content length: y is multiplied by the widget height and w is added as
	/// is. x and z are not read.
	/// </summary>
	public Vector4 content_area_ = Vector4.zero ;
	/// <summary>
	/// When left all zero, the visible length is the widget size on the scroll axis, floored at
	/// 100. Otherwise that axis's component (y or x) is multiplied by the widget size, and w or z
	/// is added.
	/// </summary>
	public Vector4 visible_area_ = Vector4.zero ;

	Action<tk2dUIScrollableArea> node_scroll_ ;

	public override void OnInitialize()
	{
		ui_item_ = GetComponent(typeof(tk2dUIItem)) as tk2dUIItem ;
		ui_scrollable_area_ = GetComponent(typeof(tk2dUIScrollableArea)) as tk2dUIScrollableArea ;
		box_collider_ = GetComponent(typeof(BoxCollider)) as BoxCollider ;

		// Attaches a callback that SetOnScroll stored while the tk2d component was not yet cached.
		if (node_scroll_ != null) SetOnScroll(node_scroll_) ;
        }

	public virtual void EnableSwipe()
	{
		ui_scrollable_area_.allowSwipeScrolling = true ;
	}
	
	public virtual void DisableSwipe()
	{
		ui_scrollable_area_.DisableSwipe() ;
	}

	public virtual void SetContentMinLength(float len)
	{
		min_content_length_ = len ;
	}

	public override void OnLayoutChanged()
	{
		var item_size = GetWidget() ;
		if (IsActiveAndVisible()) SetBoxCollider() ;
		else box_collider_.size = Vector3.zero ;

		if (ui_scrollable_area_.contentContainer != null)
		{
			// The container must carry a JObject. Its children list, and each child's visible_
			// flag, screen position and widget size, give the measured extent.
			JObject group = ui_scrollable_area_.contentContainer.GetComponent(typeof(JObject)) as JObject ;
			var max = 0.0f ;
			if (min_content_length_ <= 0f)
			{
				// 계산 - 아직 최소 폭을 안 정함
				float content_min = 0f ;
				if (group.children == null)
				{
					content_min = 0f ;
				}
				else if (ui_scrollable_area_.scrollAxes == tk2dUIScrollableArea.Axes.YAxis)
				{
					// Y-axis example: visible children at y 0 and 120, each 100 high, give max 220
					// and content_min 0, so the span is 220. content_min starts at 0 and only
					// decreases, so a child below the origin widens the span.
					for (int n=0 ; n<group.children.Count ; ++n)
					{
						if (!group.children[n].visible_) continue ;
						var m = group.children[n].GetScreenPosition().y ;
						var l = group.children[n].GetWidget().y ;
						max = Mathf.Max(max, m+l) ;
						content_min = Mathf.Min(content_min, m) ;
					}
				}
				else 
				{
					for (int n=0 ; n<group.children.Count ; ++n)
					{
						if (!group.children[n].visible_) continue ;
						var m = group.children[n].GetScreenPosition().x ;
						var l = group.children[n].GetWidget().x ;
						max = Mathf.Max(max, m+l) ;
						content_min = Mathf.Min(content_min, m) ;
					}
				}
				// Comparing with -0f also matches +0, so either zero becomes +0 before it enters
				// the length.
				if (content_min == -0f) content_min = 0f ;			// -0이 나온다고 카더라
				// Both branches pad with the widget height, whatever the scroll axis.
				ui_scrollable_area_.ContentLength = max-content_min + item_size.y * content_area_.y + content_area_.w ;
			}
			else
			{
				// 설정한 값 사용
				ui_scrollable_area_.ContentLength = min_content_length_ + item_size.y * content_area_.y + content_area_.w ;
			}
			if (visible_area_ != Vector4.zero) 
			{
				if (ui_scrollable_area_.scrollAxes == tk2dUIScrollableArea.Axes.YAxis) ui_scrollable_area_.VisibleAreaLength = visible_area_.y * item_size.y + visible_area_.w ;
				else ui_scrollable_area_.VisibleAreaLength = visible_area_.x * item_size.x + visible_area_.z ;
			}
			else
			{
				if (ui_scrollable_area_.scrollAxes == tk2dUIScrollableArea.Axes.YAxis) ui_scrollable_area_.VisibleAreaLength = Mathf.Max(item_size.y, 100f) ;
				else ui_scrollable_area_.VisibleAreaLength = Mathf.Max(item_size.x, 100f) ;
			}
		}
	}

	public override void OnVisibilityChanged(bool enable)
	{
		if (enable) SetBoxCollider() ;
		else box_collider_.size = Vector3.zero ;
	}

	public virtual void SetScrollValue(float value)
	{
		ui_scrollable_area_.Value = value ;
	}

	public virtual float GetScrollValue()
	{
		return ui_scrollable_area_.Value ;
	}

	public virtual void SetOnScroll(Action<tk2dUIScrollableArea> callback)
	{
		// Before OnInitialize the component is not cached yet, so the callback is only stored here
		// and attached later.
		if (ui_scrollable_area_ == null) node_scroll_ = callback ;
		else
		{
			// The previous handler is detached first so repeated calls do not stack handlers on
			// OnScroll. Passing null just removes it.
			if (node_scroll_ != null) ui_scrollable_area_.OnScroll -= node_scroll_ ;
			node_scroll_ = null ;
			if (callback != null)
			{
				ui_scrollable_area_.OnScroll += callback ;
				node_scroll_ = callback ;
			}
		}
	}


	void SetBoxCollider()
	{
		var wg = GetWidget() ;
		// Centring at half the widget size makes the collider span from the local origin to the
		// widget size. The z of both centre and size is kept.
		box_collider_.center = new Vector3(wg.x/2f, wg.y/2f, box_collider_.center.z) ;
		box_collider_.size = new Vector3(wg.x, wg.y, box_collider_.size.z) ;
	}


	/// <summary>
	/// These three aliases all set the fixed content length.
	/// </summary>
	public virtual void SetContentHeight(float len) { SetContentMinLength(len) ; }
	public virtual void SetContentLength(float len) { SetContentMinLength(len) ; }
	public virtual void RefreshScrollViewSize(float len) { SetContentMinLength(len) ; }
} ;
