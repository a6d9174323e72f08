/*
 * Floating marker tween. Over its lifetime it shifts the target's offset by a fixed vector, moves
 * its scale from _mScore times the rest scale to the rest scale, and fades it out.
 */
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

        private Vector2 _mStartOffset;

        private Vector3 _mRestScale;

        protected override void OnAttach()
        {
            _mStartOffset = target.offset3;
            // A zero position vector means the target's current local scale is used as the rest
            // scale.
            _mRestScale = _mPosition.sqrMagnitude > 0 ? _mPosition : target.cachedTransform.localScale;
        }

        public override void OnUpdate(float time, float dt)
        {
            float lifetime = GetLifetime();
            // A lifetime of zero or less falls back to 1.
            float progress = Progress(time, lifetime > 0 ? lifetime : 1);
            target.SetOffset(_mStartOffset + _mOffset * progress);
            // Scale settles within the first quarter, so progress 0.125 gives settle 0.5. Alpha
            // stays 1 until halfway and then drops linearly, so progress 0.75 gives alpha 0.5.
            float settle = Mathf.Clamp01(progress * 4);
            target.cachedTransform.localScale = _mRestScale * Mathf.Lerp(_mScore, 1, settle);
            target.SetAlpha(progress < 0.5f ? 1 : Mathf.Clamp01((1 - progress) * 2));
            if (!(progress < 1)) Complete();
        }
    }
}
