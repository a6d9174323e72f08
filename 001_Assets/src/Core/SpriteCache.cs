/*
 * Name-keyed caches of sprite collections, sprite animations, audio clips and prefabs loaded
 * through Resources, plus a pool that reuses spawned GameObjects. The loaders never return null: a
 * missing collection, animation or clip is replaced by a blank placeholder, cached under the
 * requested name. The many short methods forward to LoadSpriteCollection, LoadAnimation,
 * LoadSoundResource, LoadPrefab, Spawn or Release. Spawn hands objects out and records them,
 * Release deactivates and pools them by name, and Reset destroys what is handed out and empties
 * every cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

namespace Core
{
	[Serializable]
	public sealed partial class SpriteCache
	{
		/// <summary>
		/// Created by pub on first use; GetInstance and Instance return the same object.
		/// </summary>
		[NonSerialized]
		private static SpriteCache instance;
		
		/// <summary>
		/// Keyed by the requested name, except for entries added by the LoadSprites enumerator,
		/// which uses the animation's object name.
		/// </summary>
		private Dictionary<string, tk2dSpriteAnimation> animationsByName;
		
		/// <summary>
		/// Keyed by the requested name; the LoadSprites enumerator adds entries under
		/// spriteCollectionName, or under the object name when that is null.
		/// </summary>
		private Dictionary<string, tk2dSpriteCollectionData> collectionsByName;
		
		/// <summary>
		/// Set by __n9652595f37edd08c51dfa265 and at the end of the LoadSprites enumerator; cleared
		/// only by __nc555eab45d08845ae9f10d45.
		/// </summary>
		private bool loaded;
		
		private tk2dSprite[] sprites;
		
		private tk2dWrappingQuad[] wrappingQuads;
		
		private tk2dAnimatedSprite[] animatedSprites;
		
		/// <summary>
		/// The default collection, filled either directly by __n9652595f37edd08c51dfa265 or lazily
		/// by GetDefaultCollection. secondaryCollectionData and spriteAnimation follow the same
		/// pattern through GetExtraCollection and GetAnimationLibrary.
		/// </summary>
		private tk2dSpriteCollectionData collectionData;
		
		private tk2dSpriteCollectionData secondaryCollectionData;
		
		private tk2dSpriteAnimation spriteAnimation;
		
		/// <summary>
		/// May hold null for a name Resources could not find. Because LoadPrefab checks
		/// ContainsKey, such a name is not looked up again until Reset.
		/// </summary>
		private Dictionary<string, GameObject> prefabs;
		
		/// <summary>
		/// Objects currently out of the pool: Spawn adds them, Release removes them, and Reset
		/// destroys them.
		/// </summary>
		private List<GameObject> loadedObjects;

		/// <summary>
		/// Every name passed to LoadPrefab, each recorded once, in the order first loaded.
		/// </summary>
		private List<string> loadedNames;
		
		/// <summary>
		/// Keyed by the requested name; after __n835870d4c625c7e60f9122c4, two keys can share one
		/// clip.
		/// </summary>
		private Dictionary<string, AudioClip> audioClips;
		
		public SpriteCache()
		{
			animationsByName = new System.Collections.Generic.Dictionary<string, tk2dSpriteAnimation>();
			collectionsByName = new System.Collections.Generic.Dictionary<string, tk2dSpriteCollectionData>();
			prefabs = new Dictionary<string, UnityEngine.GameObject>();
			loadedObjects = new System.Collections.Generic.List<UnityEngine.GameObject>();
			loadedNames = new System.Collections.Generic.List<string>();
			audioClips = new Dictionary<string, UnityEngine.AudioClip>();
		}

		/// <summary>
		/// Inactive pooled objects keyed by GameObject name. Spawn takes from the end of each list,
		/// so the most recently released object is reused first.
		/// </summary>
		private Dictionary<string, List<GameObject>> freeObjects = new Dictionary<string, List<GameObject>>();

		/// <summary>
		/// Empty means no character table is chosen, so GetCharacterCollection falls back to the
		/// default collection.
		/// </summary>
		private string characterTable = string.Empty;

		/// <summary>
		/// Set only through __ne227583c5361db25dfb8999e and read only through IsBusy; nothing here
		/// acts on it.
		/// </summary>
		private bool busy;

		/// <summary>
		/// Created on the first call, with no locking.
		/// </summary>
		public static SpriteCache pub()
		{
			if (instance == null)
			{
				instance = new SpriteCache();
			}
			return instance;
		}

		public static SpriteCache GetInstance() { return pub(); }

		public static SpriteCache Instance() { return pub(); }

		/// <summary>
		/// Placeholder that adds a new GameObject to the scene, carrying an empty collection named
		/// after the request with an 80 by 80 blank size.
		/// </summary>
		private static tk2dSpriteCollectionData BlankCollection(string name)
		{
			tk2dSpriteCollectionData data = new GameObject(name).AddComponent<tk2dSpriteCollectionData>();
			data.spriteCollectionName = name;
			data.blankSize = new Vector2(80f, 80f);
			return data;
		}

		private static tk2dSpriteAnimation BlankAnimation(string name)
		{
			return new GameObject(name).AddComponent<tk2dSpriteAnimation>();
		}

		/// <summary>
		/// A null name becomes the empty key. A cached value that compares equal to null, as a
		/// destroyed Unity object does, is loaded again. The lookup tries the name as a collection
		/// asset, then as a prefab carrying one, and finally builds a blank. Whichever it gets is
		/// cached, so the result is never null and a later miss for the same name reuses the blank.
		/// </summary>
		public tk2dSpriteCollectionData LoadSpriteCollection(string name)
		{
			name = name != null ? name : string.Empty;
			tk2dSpriteCollectionData data;
			if (!collectionsByName.TryGetValue(name, out data) || data == null)
			{
				data = Resources.Load(name, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
				if (data == null)
				{
					GameObject holder = Resources.Load(name, typeof(GameObject)) as GameObject;
					if (holder != null)
					{
						data = holder.GetComponent<tk2dSpriteCollectionData>();
					}
				}
				if (data == null)
				{
					data = BlankCollection(name);
				}
				collectionsByName[name] = data;
			}
			return data;
		}

		public void LoadCollection(string name) { LoadSpriteCollection(name); }

		public void LoadAtlas(string name) { LoadSpriteCollection(name); }

		public void LoadCollectionAsset(string name) { LoadSpriteCollection(name); }

		public void LoadImageSetAsset(string name) { LoadSpriteCollection(name); }

		public void LoadMapAsset(string name) { LoadSpriteCollection(name); }

		public void LoadPictureAsset(string name) { LoadSpriteCollection(name); }

		public void __n2b4c342f5433ebe591a1da77(string name) { LoadSpriteCollection(name); }

		public void __nbd4fc42a21f1f860a1030e6e(string name) { LoadSpriteCollection(name); }

		public void __n7cb7c4547cf2653590d7a9ac(string name) { LoadSpriteCollection(name); }

		public void __n67586e98fad27da0b9968bc0(string name) { LoadSpriteCollection(name); }

		/// <summary>
		/// Names that are not strings go through Convert.ToString, so 7 looks up "7" and null looks
		/// up the empty key.
		/// </summary>
		public tk2dSpriteCollectionData GetCollection(object name)
		{
			return LoadSpriteCollection((name as string) != null ? (name as string) : Convert.ToString(name));
		}

		public tk2dSpriteCollectionData GetCollection() { return GetDefaultCollection(); }

		public tk2dSpriteCollectionData GetAtlas(string name) { return LoadSpriteCollection(name); }

		public tk2dSpriteCollectionData getCollection(string name) { return LoadSpriteCollection(name); }

		public tk2dSpriteCollectionData __n02f4d0509942c6181f37f081(string name) { return LoadSpriteCollection(name); }

		public tk2dSpriteCollectionData __n084fed08b978af4d7d196a74(string name) { return LoadSpriteCollection(name); }

		public tk2dSpriteCollectionData __nca358758f6d27e6cf4527293(string name) { return LoadSpriteCollection(name); }

		public tk2dSpriteCollectionData __ne52d9c508c502347344d8c07(string name) { return LoadSpriteCollection(name); }

		public tk2dSpriteCollectionData __nef6cbd2161eaea7943ce8693(string name) { return LoadSpriteCollection(name); }

		/// <summary>
		/// Loading here makes sure collectionsByName holds the new table name, which
		/// GetCharacterCollection(string) then indexes directly.
		/// </summary>
		public void ChangeCharacterTable(string name)
		{
			characterTable = name != null ? name : string.Empty;
			LoadSpriteCollection(characterTable);
		}

		public tk2dSpriteCollectionData GetCharacterCollection(string name)
		{
			ChangeCharacterTable(name);
			// Reads the key ChangeCharacterTable has just stored, so this lookup cannot miss; a
			// null name reads the empty key.
			return collectionsByName[characterTable];
		}

		public tk2dSpriteCollectionData GetCharacterCollection()
		{
			// Uses the chosen character table if there is one, and the default collection
			// otherwise.
			return characterTable.Length != 0 ? LoadSpriteCollection(characterTable) : GetDefaultCollection();
		}

		/// <summary>
		/// Installs the given collections and animation as the defaults and marks the cache loaded.
		/// A null argument leaves that default to be loaded lazily by its getter.
		/// </summary>
		public void __n9652595f37edd08c51dfa265(tk2dSpriteCollectionData baseCollection, tk2dSpriteCollectionData extraCollection, tk2dSpriteAnimation baseAnimation)
		{
			collectionData = baseCollection;
			secondaryCollectionData = extraCollection;
			spriteAnimation = baseAnimation;
			loaded = true;
		}

		/// <summary>
		/// A null default, including one destroyed since it was set, is replaced by loading a name
		/// taken from SecondaryResourceLoader.
		/// </summary>
		public tk2dSpriteCollectionData GetDefaultCollection()
		{
			if (collectionData == null)
			{
				collectionData = LoadSpriteCollection(SecondaryResourceLoader.bxs(212262));
			}
			return collectionData;
		}

		public tk2dSpriteCollectionData GetExtraCollection()
		{
			if (secondaryCollectionData == null)
			{
				secondaryCollectionData = LoadSpriteCollection(SecondaryResourceLoader.bxs(212263));
			}
			return secondaryCollectionData;
		}

		public tk2dSpriteCollectionData GetSpriteCollection() { return GetDefaultCollection(); }

		public tk2dSpriteCollectionData GetCommonCollection() { return GetDefaultCollection(); }

		public tk2dSpriteCollectionData __n8f11b05da785e43e713d0377() { return GetDefaultCollection(); }

		public tk2dSpriteCollectionData __ne7cf46a078fed4fafd0b5e3a() { return GetDefaultCollection(); }

		public tk2dSpriteCollectionData getAssetCollection() { return GetExtraCollection(); }

		public tk2dSpriteCollectionData getLocalizedCollection() { return GetExtraCollection(); }

		public tk2dSpriteCollectionData __n4bf5122f344554c53bde2ebb() { return GetExtraCollection(); }

		public tk2dSpriteCollectionData __ne1f45a611e007e297bc0ed3e() { return GetExtraCollection(); }

		/// <summary>
		/// Warms the default collection, and the extra one only when asked.
		/// </summary>
		public void LoadCommonCollection(bool extra)
		{
			GetDefaultCollection();
			if (extra)
			{
				GetExtraCollection();
			}
		}

		/// <summary>
		/// Same three-step lookup as LoadSpriteCollection: an animation asset, then a prefab
		/// carrying one, then a blank placeholder, cached under the name. Keys that are not strings
		/// are converted with Convert.ToString, and a null key gives the empty name.
		/// </summary>
		public tk2dSpriteAnimation LoadAnimation(object key)
		{
			string name = (key as string) != null ? (key as string) : Convert.ToString(key) != null ? Convert.ToString(key) : string.Empty;
			tk2dSpriteAnimation anim;
			if (!animationsByName.TryGetValue(name, out anim) || anim == null)
			{
				anim = Resources.Load(name, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
				if (anim == null)
				{
					GameObject holder = Resources.Load(name, typeof(GameObject)) as GameObject;
					if (holder != null)
					{
						anim = holder.GetComponent<tk2dSpriteAnimation>();
					}
				}
				if (anim == null)
				{
					anim = BlankAnimation(name);
				}
				animationsByName[name] = anim;
			}
			return anim;
		}

		public tk2dSpriteAnimation GetAnimation(object name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation GetSharedAnimation(string name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation LoadImageSetAnim(string name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation LoadPictureAnim(string name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation __n36a9e7f1c95b82ffb99743e0(string name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation __n4d7b3ef7300acf70c892d832(string name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation __n92de4f26e58b78f2326b1093(string name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation __ndc0e9c3658a1a3ed1ec94274(string name) { return LoadAnimation(name); }

		public tk2dSpriteAnimation __nf299791cddd3d6664f667084(object name) { return LoadAnimation(name); }

		public void __n01ba4719c80b6fe911b091a7(string name) { LoadAnimation(name); }

		public void __n452ba1ddef80246c48be7690(object name) { LoadAnimation(name); }

		public void __n77adfc95029e73b173f60e55(string name) { LoadAnimation(name); }

		public void __n1f18d650d205d71d934c3646(string name) { LoadAnimation(name); }

		/// <summary>
		/// The default animation library, loaded lazily like the default collection.
		/// </summary>
		public tk2dSpriteAnimation GetAnimationLibrary()
		{
			if (spriteAnimation == null)
			{
				spriteAnimation = LoadAnimation(SecondaryResourceLoader.bxs(212264));
			}
			return spriteAnimation;
		}

		public tk2dSpriteAnimation GetDefaultAnimation() { return GetAnimationLibrary(); }

		public tk2dSpriteAnimation __n2f0fd1e89b8de1d57292742e() { return GetAnimationLibrary(); }

		/// <summary>
		/// Warms the default collection and the default animation library together.
		/// </summary>
		public void __n83891d7fe85c33e52c8b4e58()
		{
			GetDefaultCollection();
			GetAnimationLibrary();
		}

		/// <summary>
		/// Not kept in a field; each call goes through the animation cache, so only the first call
		/// loads from Resources.
		/// </summary>
		public tk2dSpriteAnimation GetEffectAnimation() { return LoadAnimation(SecondaryResourceLoader.bxs(212266)); }

		public tk2dSpriteAnimation __n5df7504bc193ee4c3deadede() { return GetEffectAnimation(); }

		public void LoadEffectAnimation() { GetEffectAnimation(); }

		public void __n471c3cec4a5849072570e14a() { GetEffectAnimation(); }

		public void __nf0d945d170deefb36bf8b325() { GetEffectAnimation(); }

		public void __n1bcee686893caf3ffcff659a() { GetExtraCollection(); }

		/// <summary>
		/// Loads the base animation and, when a variant is given, a second one named by joining the
		/// base name with the variant's text, so "a" and 2 give "a2".
		/// </summary>
		public void __n0b427acd4088d248408e38b3(string name, object variant)
		{
			LoadAnimation(name);
			if (variant != null)
			{
				LoadAnimation(RuntimeServices.op_Addition(name, Convert.ToString(variant)));
			}
		}

		/// <summary>
		/// A missing clip becomes an empty AudioClip named after the request and is cached like a
		/// real one. A cached clip that compares equal to null is loaded again.
		/// </summary>
		public AudioClip LoadSoundResource(string name)
		{
			name = name != null ? name : string.Empty;
			AudioClip clip;
			if (!audioClips.TryGetValue(name, out clip) || clip == null)
			{
				clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
				if (clip == null)
				{
					clip = new AudioClip();
					clip.name = name;
				}
				audioClips[name] = clip;
			}
			return clip;
		}

		public void LoadSound(string name) { LoadSoundResource(name); }

		public void LoadAudioClip(string name) { LoadSoundResource(name); }

		public void LoadSoundAsset(string name) { LoadSoundResource(name); }

		public void LoadSoundEffect(string name) { LoadSoundResource(name); }

		public void LoadMusicAsset(string name) { LoadSoundResource(name); }

		/// <summary>
		/// Despite its name, this loads and caches an audio clip, and so does GetFontAssets.
		/// </summary>
		public void AddKey(string name) { LoadSoundResource(name); }

		public void Preload(object name) { LoadSoundResource((name as string) != null ? (name as string) : Convert.ToString(name)); }

		public void GetFontAssets(string name) { LoadSoundResource(name); }

		public void __n080b7f877def42fe90731289(string name) { LoadSoundResource(name); }

		public void __ncf9727309c457cc9ea76b82f(string name) { LoadSoundResource(name); }

		/// <summary>
		/// Caches the clip under path first and then also under name, so both keys share one clip;
		/// an existing entry for name is overwritten, and a null name makes the dictionary throw.
		/// </summary>
		public void __n835870d4c625c7e60f9122c4(string name, string path)
		{
			audioClips[name] = LoadSoundResource(path);
		}

		/// <summary>
		/// Caches the collection under the name and the animation under the name joined with the
		/// variant's text; a null variant adds no text, so both use the same name.
		/// </summary>
		public void PreloadCostume(object name, object variant)
		{
			string key = Convert.ToString(name);
			LoadSpriteCollection(key);
			LoadAnimation(RuntimeServices.op_Addition(key, Convert.ToString(variant)));
		}

		public AudioClip GetSound(string name) { return LoadSoundResource(name); }

		public AudioClip GetSoundEffect(string name) { return LoadSoundResource(name); }

		public AudioClip GetAudioAsset(string name) { return LoadSoundResource(name); }

		public AudioClip GetAudioClip(string name) { return LoadSoundResource(name); }

		public AudioClip LoadMusicResource(string name) { return LoadSoundResource(name); }

		public AudioClip GetClip(object name) { return LoadSoundResource((name as string) != null ? (name as string) : Convert.ToString(name)); }

		public AudioClip __n12200e3db252eac7e87be072(string name) { return LoadSoundResource(name); }

		public AudioClip __nd841846d6188b78e06fc16db(string name) { return LoadSoundResource(name); }

		/// <summary>
		/// Removes every cache entry whose clip is not in keep, and a null keep empties the cache.
		/// The keys are copied first, because removing entries while enumerating the dictionary's
		/// Keys would throw. Only the entries are removed; the clips themselves are not destroyed.
		/// </summary>
		public void __n4d0ee73ed74e8041e76e8998(List<AudioClip> keep)
		{
			List<string> names = new List<string>(audioClips.Keys);
			for (int i = 0; i < names.Count; i++)
			{
				if (keep == null || !keep.Contains(audioClips[names[i]]))
				{
					audioClips.Remove(names[i]);
				}
			}
		}

		/// <summary>
		/// A failed load stores null so it is not retried, and the name is added to loadedNames
		/// only once.
		/// </summary>
		public void LoadPrefab(string name)
		{
			name = name != null ? name : string.Empty;
			if (!prefabs.ContainsKey(name))
			{
				prefabs[name] = Resources.Load(name, typeof(GameObject)) as GameObject;
			}
			if (!loadedNames.Contains(name))
			{
				loadedNames.Add(name);
			}
		}

		public void preload(string name) { LoadPrefab(name); }

		public void __nc9fa0f374b0817113c811bd1(string name) { LoadPrefab(name); }

		public void __necb43e37e6d9a1fe4ea61cb8(string name) { LoadPrefab(name); }

		public void __n7c755af07bf07d49e6e2361b(string name) { LoadPrefab(name); }

		/// <summary>
		/// Pops pooled objects from the end of the free list, discarding null entries such as
		/// destroyed objects, until one is found. If none is found, it instantiates the prefab, or
		/// makes an empty GameObject when no prefab loaded.
		/// </summary>
		public GameObject Spawn(string name, Transform parent)
		{
			name = name != null ? name : string.Empty;
			LoadPrefab(name);
			GameObject obj = null;
			List<GameObject> free;
			if (freeObjects.TryGetValue(name, out free))
			{
				while (free.Count > 0 && obj == null)
				{
					obj = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
				}
			}
			if (obj == null)
			{
				GameObject template;
				prefabs.TryGetValue(name, out template);
				obj = template != null ? (GameObject)UnityEngine.Object.Instantiate(template) : new GameObject(name);
				// The rename matters because Instantiate gives the copy a suffixed name and
				// Release pools by obj.name. Without it, the object would return under a different
				// pool key.
				obj.name = name;
			}
			// Every spawned object, new or reused, is re-parented, placed at the parent's origin,
			// activated and recorded as handed out.
			obj.transform.parent = parent;
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(true);
			loadedObjects.Add(obj);
			return obj;
		}

		public GameObject Acquire(string name, Transform parent) { return Spawn(name, parent); }

		public GameObject CreateObject(string name, Transform parent) { return Spawn(name, parent); }

		public GameObject InstantiatePrefab(string name, Transform parent) { return Spawn(name, parent); }

		public GameObject SpawnPrefab(string name, Transform parent) { return Spawn(name, parent); }

		public GameObject obtain(string name, Transform parent) { return Spawn(name, parent); }

		public GameObject __na5b4ea356459799e7a686f0e(string name, Transform parent) { return Spawn(name, parent); }

		public GameObject __nb9540e7f07b10cab6fdfd23c(string name, Transform parent) { return Spawn(name, parent); }

		public GameObject __ne422890f83df8359158dde7b(string name, Transform parent) { return Spawn(name, parent); }

		/// <summary>
		/// Spawns a fixed prefab whose name comes from SecondaryResourceLoader.
		/// </summary>
		public GameObject __n7bbf3d30ce40a6175e078d7e(Transform parent) { return Spawn(SecondaryResourceLoader.bxs(212267), parent); }

		/// <summary>
		/// Null is ignored. Otherwise the object is deactivated, moved under the given parent,
		/// dropped from the handed-out list and added once to the pool for its current name, so
		/// releasing it twice does not pool it twice.
		/// </summary>
		public void Release(GameObject obj, Transform parent)
		{
			if (obj == null)
			{
				return;
			}
			obj.SetActive(false);
			obj.transform.parent = parent;
			loadedObjects.Remove(obj);
			List<GameObject> free;
			if (!freeObjects.TryGetValue(obj.name, out free))
			{
				free = new List<GameObject>();
				freeObjects[obj.name] = free;
			}
			if (!free.Contains(obj))
			{
				free.Add(obj);
			}
		}

		public void Despawn(GameObject obj, Transform parent) { Release(obj, parent); }

		public void ReleaseObject(GameObject obj, Transform parent) { Release(obj, parent); }

		public void ReleasePrefab(GameObject obj, Transform parent) { Release(obj, parent); }

		public void dispose(GameObject obj, Transform parent) { Release(obj, parent); }

		public void __n843c31b0edd6b40adaecd13c(GameObject obj, Transform parent) { Release(obj, parent); }

		public void __ne227583c5361db25dfb8999e(bool value) { busy = value; }

		public bool IsBusy() { return busy; }

		/// <summary>
		/// Destroys only the objects still handed out; pooled objects are dropped from the pool
		/// without Destroy. All name caches and the character table are cleared, but the default
		/// collection, the extra collection, the animation library and the loaded flag remain.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < loadedObjects.Count; i++)
			{
				if (loadedObjects[i] != null)
				{
					UnityEngine.Object.Destroy(loadedObjects[i]);
				}
			}
			loadedObjects.Clear();
			freeObjects.Clear();
			loadedNames.Clear();
			prefabs.Clear();
			audioClips.Clear();
			animationsByName.Clear();
			collectionsByName.Clear();
			characterTable = string.Empty;
		}

		/// <summary>
		/// A full reset: after Reset, it also forgets the defaults and the loaded flag, so the next
		/// default getter loads again.
		/// </summary>
		public void __nc555eab45d08845ae9f10d45()
		{
			Reset();
			collectionData = null;
			secondaryCollectionData = null;
			spriteAnimation = null;
			loaded = false;
		}

		/// <summary>
		/// Returns a fresh enumerator on each call. It yields null after each collection and each
		/// animation it registers, so whoever steps it spreads the work over that many steps.
		/// </summary>
		public IEnumerator LoadSprites(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			return new LoadSpritesGenerator(collections, animations, this).GetEnumerator();
		}

		[Serializable]
		internal sealed partial class LoadSpritesGenerator : Boo.Lang.GenericGenerator<AsyncOperation>
		{
			internal List<tk2dSpriteCollectionData> collections;
			
			internal List<tk2dSpriteAnimation> animations;
			
			internal SpriteCache cache;
			
			public LoadSpritesGenerator(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations, SpriteCache cache)
			{
				this.collections = collections;
				this.animations = animations;
				this.cache = cache;
			}
			
			public override System.Collections.Generic.IEnumerator<AsyncOperation> GetEnumerator()
			{
				return new LoadSpritesEnumerator(collections, animations, cache);
			}
			
			[Serializable]
			internal sealed partial class LoadSpritesEnumerator : Boo.Lang.GenericGeneratorEnumerator<AsyncOperation>, IEnumerator
			{
				internal List<string> names;
				
				internal string currentName;
				
				internal IEnumerator nameEnumerator;
				
				internal List<string> collectionNames;
				
				internal string collectionName;
				
				internal IEnumerator collectionEnumerator;
				
				internal tk2dSprite sprite;
				
				internal tk2dWrappingQuad wrappingQuad;
				
				internal tk2dAnimatedSprite animatedSprite;
				
				internal int spriteIndex;
				
				internal tk2dSprite[] spriteArray;
				
				internal int spriteCount;
				
				internal int spriteStep;
				
				internal tk2dWrappingQuad[] quadArray;
				
				internal int quadIndex;
				
				internal int quadCount;
				
				internal tk2dAnimatedSprite[] animatedSpriteArray;
				
				internal int animatedSpriteIndex;
				
				internal List<tk2dSpriteCollectionData> collectionList;
				
				internal List<tk2dSpriteAnimation> animationList;
				
				internal SpriteCache cache;
				
				public LoadSpritesEnumerator(List<tk2dSpriteCollectionData> collectionList, List<tk2dSpriteAnimation> animationList, SpriteCache cache)
				{
					this.collectionList = collectionList;
					this.animationList = animationList;
					this.cache = cache;
				}

				/// <summary>
				/// A generator state machine. States 2 and 3 resume after a collection yield or an
				/// animation yield, state 1 means finished, and any other state starts from the
				/// beginning. Yield(n, null) records n as the state to resume at.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 2: goto resume2;
						case 3: goto resume3;
						case 1: return false;
					}
					spriteIndex = 0;
					// A null collection list counts as empty.
					spriteCount = collectionList != null ? collectionList.Count : 0;
				loop2:
					if (spriteIndex >= spriteCount)
					{
						goto animations;
					}
					// A null entry is skipped but still takes one step.
					if (collectionList[spriteIndex] != null)
					{
						// Registered under its collection name, or under its object name when that
						// is null, replacing any cached entry.
						collectionName = collectionList[spriteIndex].spriteCollectionName != null ? collectionList[spriteIndex].spriteCollectionName : collectionList[spriteIndex].name;
						cache.collectionsByName[collectionName] = collectionList[spriteIndex];
					}
					return Yield(2, null);
				resume2:
					spriteIndex++;
					goto loop2;
				animations:
					animatedSpriteIndex = 0;
				loop3:
					if (animationList == null || animatedSpriteIndex >= animationList.Count)
					{
						cache.loaded = true;
						return YieldDefault(1);
					}
					if (animationList[animatedSpriteIndex] != null)
					{
						currentName = animationList[animatedSpriteIndex].name;
						cache.animationsByName[currentName] = animationList[animatedSpriteIndex];
					}
					return Yield(3, null);
				resume3:
					animatedSpriteIndex++;
					goto loop3;
				}
			}
		}
	}
	
	/// <summary>
	/// LoadedBundles starts null, since it is not created here. savePath joins
	/// Application.persistentDataPath with a suffix from SecondaryResourceLoader and is evaluated
	/// once, during static initialization.
	/// </summary>
	[Serializable]
	public sealed class PersistentStorage
	{
		[NonSerialized]
		public static List<AssetBundle> LoadedBundles;
		
		[NonSerialized]
		public static string savePath = Boo.Lang.Runtime.RuntimeServices.op_Addition(Application.persistentDataPath, SecondaryResourceLoader.bxs(212260));
	}
}
