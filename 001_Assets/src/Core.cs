using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
	[Serializable]
	public sealed partial class SpriteCache
	{
		[NonSerialized]
		private static SpriteCache instance;
		
		private Dictionary<string, tk2dSpriteAnimation> animationsByName;
		
		private Dictionary<string, tk2dSpriteCollectionData> collectionsByName;
		
		private bool loaded;
		
		private tk2dSprite[] sprites;
		
		private tk2dWrappingQuad[] wrappingQuads;
		
		private tk2dAnimatedSprite[] animatedSprites;
		
		private tk2dSpriteCollectionData collectionData;
		
		private tk2dSpriteCollectionData secondaryCollectionData;
		
		private tk2dSpriteAnimation spriteAnimation;
		
		private Dictionary<string, GameObject> prefabs;
		
		private List<GameObject> loadedObjects;

		private List<string> loadedNames;
		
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
			}
		}
	}
	
	[Serializable]
	public sealed class PersistentStorage
	{
		[NonSerialized]
		public static List<AssetBundle> LoadedBundles;
		
		[NonSerialized]
		public static string savePath = Boo.Lang.Runtime.RuntimeServices.op_Addition(Application.persistentDataPath, SecondaryResourceLoader.bxs(212260));
	}
}
