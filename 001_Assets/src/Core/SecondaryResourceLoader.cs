/*
 * bxs, GetString and ReadString are one lookup under three names, each returning
 * EmbeddedResourceLoader.Text for the offset unchanged.
 */
namespace Core
{
	// The strings of the project's constant pool (see EmbeddedResourceLoader, which reads the
	// embedded "ConstantPool.txt" for both): the string at an offset, "" where the pool has none.
	public static class SecondaryResourceLoader
	{
		public static string bxs(int offset)
		{
			return EmbeddedResourceLoader.Text(offset);
		}

		public static string GetString(int offset)
		{
			return bxs(offset);
		}

		public static string ReadString(int offset)
		{
			return bxs(offset);
		}
	}
}
