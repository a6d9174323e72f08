/*
 * Loads layout data once from a JSON text asset in Resources and answers vector queries for the
 * layout selected by name. A layout has a layout-wide vector and a table of entries keyed by a
 * count written as text. Each entry holds a vector and two vector lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    [Serializable]
    public sealed class SlotTable
    {
        private Dictionary<int, PathSet[]> pathsById;
        private Dictionary<int, PathSet[]> alternatePathsById;
        private Dictionary<int, Vector2> offsetsById;
        private Vector2 defaultOffset;
        private Dictionary<string, PathSet[]> pathsByName;
        private Dictionary<string, PathSet[]> alternatePathsByName;

        private Dictionary<string, object> layouts;

        private string currentName;

        private int currentLevel;

        /// <summary>
        /// A missing asset, or JSON that is not an object, leaves an empty dictionary, so the load
        /// runs only once.
        /// </summary>
        private Dictionary<string, object> Layouts
        {
            get
            {
                if (layouts == null)
                {
                    TextAsset asset = Resources.Load(SecondaryResourceLoader.bxs(20800), typeof(TextAsset)) as TextAsset;
                    layouts = asset == null ? null : JsonFx.Json.JsonReader.Deserialize(asset.text) as Dictionary<string, object>;
                    if (layouts == null) layouts = new Dictionary<string, object>();
                }
                return layouts;
            }
        }

        /// <summary>
        /// Null while no name is set, when the name has no layout, or when the layout's value is
        /// not an object.
        /// </summary>
        private Dictionary<string, object> Current
        {
            get
            {
                object layout;
                return currentName != null && Layouts.TryGetValue(currentName, out layout) ? layout as Dictionary<string, object> : null;
            }
        }

        /// <summary>
        /// Only the first two floats are used; a value with fewer than two gives the fallback.
        /// </summary>
        private static Vector2 ToVector(object value, Vector2 fallback)
        {
            float[] xy = DefaultOptions.stn(value);
            return xy.Length >= 2 ? new Vector2(xy[0], xy[1]) : fallback;
        }

        /// <summary>
        /// A value that is not an array gives an empty array, and a row that cannot form a pair
        /// becomes zero.
        /// </summary>
        private static Vector2[] ToVectors(object value)
        {
            object[] rows = value as object[];
            if (rows == null) return new Vector2[0];
            Vector2[] result = new Vector2[rows.Length];
            for (int i = 0; i < rows.Length; i++) result[i] = ToVector(rows[i], Vector2.zero);
            return result;
        }

        public void __nc555eab45d08845ae9f10d45(string name, object level)
        {
            currentName = name;
            currentLevel = DefaultOptions.ToInt(level);
        }

        public Vector2 __n9652595f37edd08c51dfa265()
        {
            return ToVector(DefaultOptions.Get(Current, SecondaryResourceLoader.bxs(20804)), new Vector2(GameConfig.reg, GameConfig.reg));
        }

        /// <summary>
        /// Count 3 looks up the key "3" in the current layout's count table.
        /// </summary>
        private Dictionary<string, object> ForCount(int count)
        {
            return DefaultOptions.Get(DefaultOptions.Get(Current, SecondaryResourceLoader.bxs(20808)) as Dictionary<string, object>, count.ToString()) as Dictionary<string, object>;
        }

        /// <summary>
        /// The per-count vector falls back to the layout-wide vector, which in turn falls back to
        /// GameConfig.reg on both axes.
        /// </summary>
        public Vector2 __n8f11b05da785e43e713d0377(int count) { return ToVector(DefaultOptions.Get(ForCount(count), SecondaryResourceLoader.bxs(20804)), __n9652595f37edd08c51dfa265()); }

        public Vector2[] __n4bf5122f344554c53bde2ebb(int count) { return ToVectors(DefaultOptions.Get(ForCount(count), SecondaryResourceLoader.bxs(20812))); }

        public Vector2[] __nffe679bb831c95b67dc17819(int count) { return ToVectors(DefaultOptions.Get(ForCount(count), SecondaryResourceLoader.bxs(20816))); }
    }
}
