using System;

namespace Core {
	[Serializable]
	public sealed class LegacyMarker {
	}
}
