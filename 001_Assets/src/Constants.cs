// Values shared by the network callbacks.
public static class Constants
{
	// the status of an answer that succeeded
	public const int _REPLY_OK = 200;
}
