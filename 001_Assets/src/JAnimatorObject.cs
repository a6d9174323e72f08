/*
 * Gathers the MeshRenderers of the transform's direct children once at initialization, then
 * toggles them all together when visibility changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Animator))]
public class JAnimatorObject : JObject {

	public List<MeshRenderer> rendereres_;

	// Use this for initialization
	public override void OnInitialize() {
		rendereres_ = new List<MeshRenderer>();
	    foreach (object a in cachedTransform) {
			Transform b;
	        b = a as Transform;
			
			GameObject c;
	        c = b.gameObject;

			MeshRenderer d;
	        d = c.GetComponent<MeshRenderer>();
            
			// Children without a MeshRenderer are skipped, and grandchildren are never visited.
			if (d != null)
	            rendereres_.Add(d);
	    }
	}

	public override void OnVisibilityChanged(bool b) {
		for (int i = 0; i < rendereres_.Count; i+=1) {
            rendereres_[i].enabled = b;
		}
	}
}
