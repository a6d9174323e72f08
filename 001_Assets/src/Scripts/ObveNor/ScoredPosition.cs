using System;
using UnityEngine;

namespace Core
{
    [Serializable]
    public sealed class ScoredPosition : TweenBase
    {
        private float _mScore;

        private Vector2 _mOffset;

        private Vector3 _mPosition;

        public ScoredPosition(float score, Vector3 position)
        {
            _mScore = score;
            _mOffset = new Vector2(EmbeddedResourceLoader.bxn(121822),
                EmbeddedResourceLoader.bxn(121826));
            _mPosition = position;
        }
    }
}
