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
            // the rest scale: the one given, else the one the score already has
            _mRestScale = _mPosition.sqrMagnitude > 0 ? _mPosition : target.cachedTransform.localScale;
        }

        // A score popping up: over the effect's lifetime it rises by _mOffset; its scale starts at
        // _mScore times the rest scale (_mPosition) and settles to it in the first quarter; it fades out
        // over the second half.
        public override void OnUpdate(float time, float dt)
        {
            float lifetime = GetLifetime();
            float progress = Progress(time, lifetime > 0 ? lifetime : 1);
            target.SetOffset(_mStartOffset + _mOffset * progress);
            float settle = Mathf.Clamp01(progress * 4);
            target.cachedTransform.localScale = _mRestScale * Mathf.Lerp(_mScore, 1, settle);
            target.SetAlpha(progress < 0.5f ? 1 : Mathf.Clamp01((1 - progress) * 2));
            if (!(progress < 1)) Complete();
        }
    }
}
