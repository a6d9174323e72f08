/*
 * Clamps t to [0,1] and returns sin(t·π/2); t = 0.5 gives about 0.707.
 */
using System;

namespace Core {
	[Serializable]
	public sealed class LegacyMarker {
		public static float bxp(float t) {
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			return (float)Math.Sin(t * Math.PI * 0.5);
		}
	}
}
