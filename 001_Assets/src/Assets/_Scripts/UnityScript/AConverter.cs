namespace Core
{
	using System;
	using UnityEngine;
    using Boo.Lang;
    using System.IO;
    [System.Serializable]
	public sealed class CacheCleaner
	{
        [NonSerialized]
        static CacheCleaner instance_;
		public CacheCleaner()
		{
			try
			{
				if (GameVersion.Name.StartsWith("Andromeda"))
				{
					var info = new DirectoryInfo(Application.persistentDataPath) ;
					var files = info.GetFiles("*.cfg") ;
					for (var n=0 ; n<files.Length ; ++n)
					{
						string file_full_path = files[n].FullName + ".Zip" ;
						if (File.Exists(file_full_path)) 
						{
							Debug.Log("Andromeda Version. Delete " + file_full_path) ;
							File.Delete(file_full_path) ;
						}
						Debug.Log("Andromeda Version. Delete " + files[n].FullName) ;
						files[n].Delete() ;
					}
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(ex) ;
			}
		}
	}

	[System.Serializable]
	public sealed class TrajectoryCalculator
	{
		float start_height_ ;
		float end_height_ ;
		float velocity_ ;
		float gravity_ ;
		float duration_ ;
		float apex_time_ ;
		float elapsed_time_ ;
		float delay_ = 0f ;
		float height_ ;
		ICallable callback_ ;
		int state_ ;
		int step_ = 0 ;
		float epsilon_ = 0f ;

		public TrajectoryCalculator(float velocity, float gravity, float height)
		{
			elapsed_time_ = 0f ;
			start_height_ = height ;
			gravity_ = gravity ;
			velocity_ = velocity ;
			end_height_ = 0f ;
			height_ = start_height_ ;
			duration_ = velocity / gravity ;
			apex_time_ = duration_ ;
			duration_ += Mathf.Sqrt(velocity_ * velocity_ / (gravity_ * gravity_) + 2f * start_height_ / gravity_) ;
			step_ = 0 ;
			state_ = 0 ;
		}

		public TrajectoryCalculator(float velocity, float duration, float height, bool by_duration)
		{
			start_height_ = height ;
			velocity_ = velocity ;
			duration_ = duration ;
			gravity_ = 2f * height / (duration * duration) + 2f * velocity / duration ;
			end_height_ = 0f ;
			height_ = height ;
			apex_time_ = velocity_ / gravity_ ;
			step_ = 0 ;
			state_ = 0 ;
		}

		public TrajectoryCalculator(float duration, float height)
		{
			elapsed_time_ = 0f ;
			start_height_ = 0f ;
			duration_ = duration ;
			gravity_ = 2f * height / (duration_ * duration_) ;
			step_ = 0 ;
			state_ = 0 ;
			end_height_ = height ;
			height_ = 0f ;
		}
	}

	[System.Serializable]
	public sealed class DefaultOptions
	{
		public DefaultOptions()
		{
		}
	}
}
