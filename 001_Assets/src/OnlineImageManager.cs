/*
 * Keeps an in-memory table of sprites keyed by image URL, decoded from files the cache layer keeps
 * on disk. LoadImages starts one URL every 0.1 seconds. A URL with a cached file is shown from it
 * at once, while a fresh download still runs, so a refreshed image appears only on a later load.
 * The caller's callback fires once per URL, whether decoding worked or not. The manager owns every
 * texture and sprite it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CompilerGenerated;
using Core;

[System.Serializable]
public partial class OnlineImageManager : MonoBehaviour
{
	[NonSerialized]
	static OnlineImageManager instance_ ;
	Dictionary<string, Sprite> image_list_ ;

	public OnlineImageManager()
	{
		image_list_ = new Dictionary<string, Sprite>() ;
    }

	public virtual void Awake()
	{
		// The last instance to wake becomes the shared one; GetInstance returns null before any
		// Awake.
		instance_ = this ;
	}

	public static OnlineImageManager GetInstance()
	{
		return instance_ ;
	}

	public virtual void LoadImages(List<string> list, Boo.Lang.ICallable callback)
	{
		StartCoroutine(LoadImagesRoutine(list, callback)) ;
	}

	IEnumerator LoadImagesRoutine(List<string> list, Boo.Lang.ICallable callback)
	{
		for (int n=0 ; n<list.Count ; ++n)
		{
			LoadImage(list, n, callback) ;
			yield return new WaitForSeconds(0.1f) ;
		}
	}

	void LoadImage(List<string> list, int n, Boo.Lang.ICallable callback)
	{
		string path = CacheCleaner.MakeFullPath(list[n], true) ;
		var exists_file = 0 ;
		if (File.Exists(path)) 
		{
			exists_file = 1 ;
			StartCoroutine(LoadTexture(list[n], path, new VoidCallback(delegate ()
				{
					if (callback != null) callback.Call(new object[0]) ;
				}
				)
			)) ;
		}
		StartCoroutine(CacheCleaner.DownloadTexture(list[n], true, 60.0f, new ResultThunk(delegate (object www, int ret, string downloadedFile)
			{
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(www))
				{
					Debug.LogError("Error when updating file - " + n + " " + list[n] + ", " + www) ;
				}
				else if (ret != AppInterface.HTTP_RESULT_CODE_START && ret != AppInterface.HTTP_RESULT_CODE_FINISH)
				{
					Debug.LogWarning("Error when updating file - " + n + " " + list[n] + ", " + ret) ;
				}
				// exists_file is 1 when the cached file already went to LoadTexture and the
				// callback, so the download's result is not decoded now and the callback does not
				// fire twice.
				if (exists_file==0) StartCoroutine(LoadTexture(list[n], downloadedFile, new VoidCallback(delegate ()
					{
						if (callback != null) callback.Call(new object[0]) ;
					}
					)
				)) ;
			}
			)
		)) ;
	}

	IEnumerator LoadTexture(string url, string path, Boo.Lang.ICallable callback)
	{
		yield return null ;
		// A failed download can leave the path empty or missing, which skips decoding but still
		// reaches the callback below.
		if (!string.IsNullOrEmpty(path) && File.Exists(path))
		{
			byte[] bytes = File.ReadAllBytes(path) ;
			// The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded image.
			Texture2D texture = new Texture2D(2, 2) ;
			if (texture.LoadImage(bytes))
			{
				if (image_list_.ContainsKey(url))
				{
					// The old sprite and its texture are destroyed before the entry is replaced,
					// so a caller still holding the old sprite sees a destroyed object.
					UnityEngine.Object.Destroy(image_list_[url].texture) ;
					UnityEngine.Object.Destroy(image_list_[url]) ;
				}
				image_list_[url] = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)) ;
			}
			else
			{
				Debug.LogWarning("Cannot decode image - " + url + " " + path) ;
			}
		}
		if (callback != null) callback.Call(new object[0]) ;
	}

	public virtual Sprite GetSprite(string url)
	{
		if (!image_list_.ContainsKey(url)) return null ;
		return image_list_[url] ;
	}
	public virtual void ClearCache()
	{
		int n ;
		List<string> list = new List<string>(image_list_.Keys) ;
		for (n=0 ; n<list.Count ; ++n)
		{
			UnityEngine.Object.Destroy(image_list_[list[n]].texture) ;
			UnityEngine.Object.Destroy(image_list_[list[n]]) ;
		}
		image_list_.Clear() ;
	}
} ;
