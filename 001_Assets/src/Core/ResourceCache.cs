/*
 * Holds a serializable cache with two maps. Both maps are keyed by string: one maps to a Texture2D
 * and the other to a list of callables. The constructor creates both maps empty, and nested
 * CacheEntry and CacheBinding types pair a key with the cache that owns it.
 */
using System;
using System.Collections.Generic;
using ICallable = Boo.Lang.ICallable;

using UnityEngine;

using UnityScript.Lang;
using UnityRuntimeServices = UnityScript.Lang.UnityRuntimeServices;

namespace Core {
	[Serializable]
	public sealed class ResourceCache {
	    [NonSerialized]
		private static ResourceCache instance_;

        Dictionary<string, Texture2D> m_mapUrlTexture_;

        Dictionary<string, List<ICallable>> m_mapUrlReqFunc_;

        public ResourceCache() {
	        m_mapUrlTexture_ = new Dictionary<string, Texture2D>();
	        m_mapUrlReqFunc_ = new Dictionary<string, List<ICallable>>();
	    }

	    [Serializable]
	    internal sealed class CacheEntry {
	        internal string key;
	        public CacheEntry() { }
	    }

	    [Serializable]
	    internal sealed class CacheBinding {
	        internal ResourceCache owner;
	        internal CacheEntry entry;

	        public CacheBinding(ResourceCache _owner, CacheEntry _entry) {
	            owner = _owner; entry = _entry;
	        }
	    }
	}
}
