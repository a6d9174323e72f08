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
    }
}
