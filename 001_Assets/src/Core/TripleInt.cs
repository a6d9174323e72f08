/*
 * Bundles three integers into a serializable reference object whose public fields stay writable
 * after construction.
 */
using System;

namespace Core
{
	[global::System.Serializable()]
	public sealed class TripleInt
	{
		public int Primary;
		public int Secondary;
		public int Tertiary;

		public TripleInt(int primary, int secondary, int tertiary)
		{
			this.Primary = primary;
			this.Secondary = secondary;
			this.Tertiary = tertiary;
		}

	}

}
