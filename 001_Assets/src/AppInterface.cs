// The game's constants for the native app interface: the result codes that CacheCleaner.DownloadTexture
// hands to its callback (the HTTP status of a fresh download, and of an unchanged file kept from the cache).
public static class AppInterface
{
	public const int HTTP_RESULT_CODE_START = 200;

	/// <summary>
	/// Both are const, so code that reads them gets the numbers built in when it is compiled.
	/// </summary>
	public const int HTTP_RESULT_CODE_FINISH = 304;
}
