// The names of the plain skin sprites (fills and shades) of the common UI atlas.
public static class JSkin
{
	/// <summary>
	/// Each value is exactly its field's name. Being static readonly rather than const, the values
	/// are read at run time instead of copied into callers.
	/// </summary>
	public static readonly string Black = "Black";

	public static readonly string White = "White";

	public static readonly string Darkness = "Darkness";

	public static readonly string Darkness_Half = "Darkness_Half";

	public static readonly string Dust = "Dust";

	public static readonly string Dust_Half = "Dust_Half";
}
