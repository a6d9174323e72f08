/*
 * Reads the Android app's version name and version code once, through Java calls into the package
 * manager, and exposes them as read-only static properties.
 */
using UnityEngine;

public class GameVersion
{
	public static string Name 
	{
		get;
		private set;
	}

	public static int Code
	{
		get;
		private set;
	}
	/// <summary>
	/// Runs before the first access to Name or Code and fills both from this package's PackageInfo,
	/// requested with no extra flags.
	/// </summary>
	static GameVersion()
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			var packageName = currentActivity.Call<string>("getPackageName");
			AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
			AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);	
			
			Code = packageInfo.Get<int>("versionCode");
			Name = packageInfo.Get<string>("versionName");
		}
	}
}
