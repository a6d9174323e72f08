namespace Core
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public sealed class GameConfig
	{
		[NonSerialized]
		public static float MoveSpeed;

		[NonSerialized]
		public static float FloatSetting1;

		[NonSerialized]
		public static float FloatSetting2;

		[NonSerialized]
		public static int MaxLives;

		[NonSerialized]
		public static int IntSetting1;

		[NonSerialized]
		public static float Gravity;

		[NonSerialized]
		public static float Friction;

		[NonSerialized]
		public static float Drag;

		[NonSerialized]
		public static int Difficulty;

		[NonSerialized]
		public static string[] SpriteNames;

		[NonSerialized]
		public static float FloatSetting3;

		[NonSerialized]
		public static int RetryCount;

		[NonSerialized]
		public static string[] AddKeys;

		[NonSerialized]
		public static string[] OutKeys;

		[NonSerialized]
		public static string[] CombinedKeys;

		[NonSerialized]
		public static string[] TableKeys;

		[NonSerialized]
		public static int Mode;

		[NonSerialized]
		private static GameConfig instance;

		private int[,] intGrid1;

		private int intValue1;

		private int intValue2;

		private int intValue3;

		private int intValue4;

		private int intValue5;

		private int[,] intGrid2;

		private int intValue6;

		private int intValue7;

		private int intValue8;

		private int intValue9;

		private int intValue10;

		private int intValue11;

		private float[,] floatGrid1;

		private int[,] intGrid3;

		private float[] floatArray1;

		private int[] intArray1;

		private int[] intArray2;

		private float floatValue1;

		private float floatValue2;

		private float[] floatArray2;

		private float[] floatArray3;

		private float[] floatArray4;

		private int intValue12;

		private int[] intArray3;

		private float[] floatArray5;

		private float[] floatArray6;

		private Dictionary<string, object> dataMap1;

		private Dictionary<string, object> dataMap2;

		private Dictionary<string, object> dataMap3;

		private int[] intArray4;

		private int intValue13;

		private int intValue14;

		private List<float[]> floatRows1;

		private List<float[]> floatRows2;

		private List<int[]> intRows1;

		private int[] intArray5;

		private int intValue15;

		private int[] intArray6;

		private int intValue16;

		private int intValue17;

		private int intValue18;

		private int intValue19;

		private int intValue20;

		private int intValue21;

		private bool flag1;

		private int intValue22;

		private int intValue23;

		private Dictionary<string, object>[] dataMaps1;

		private Dictionary<string, object>[] dataMaps2;

		private float floatValue3;

		private float[] floatArray7;

		private float floatValue4;

		private float[] floatArray8;

		private float floatValue5;

		private float[] floatArray9;

		private float floatValue6;

		private float floatValue7;

		private float[] floatArray10;

		private float floatValue8;

		private float floatValue9;

		private int intValue24;

		private float floatValue10;

		private int intValue25;

		private int intValue26;

		private float[] floatArray11;

		private float floatValue11;

		private float[] floatArray12;

		private float[] floatArray13;

		private float floatValue12;

		private Dictionary<string, int> intMap1;

		private int intValue27;

		private float floatValue13;

		private int intValue28;

		private float[] floatArray14;

		private float floatValue14;

		private int intValue29;

		private int intValue30;

		private int intValue31;

		private int intValue32;

		private int intValue33;

		private int intValue34;

		private int intValue35;

		private int intValue36;

		private int intValue37;

		private int intValue38;

		private float floatValue15;

		private float[,] floatGrid2;

		private Dictionary<string, object> dataMap4;

		private int intValue39;

		private int[] intArray7;

		private int[] intArray8;

		private Dictionary<string, float> floatMap1;

		private Dictionary<string, int> intMap2;

		private int intValue40;

		private int[] intArray9;

		private float[] floatArray15;

		private int[] intArray10;

		private int intValue41;

		private int intValue42;

		private int[] intArray11;

		private string[] textArray1;

		private string text1;

		private int[] intArray12;

		private int intValue43;

		private int[] intArray13;

		private int[] intArray14;

		private string text2;

		private string text3;

		private string text4;

		private float floatValue16;

		private Dictionary<string, object>[] dataMaps3;

		private bool flag2;

		private bool flag3;

		private bool flag4;

		private bool flag5;

		private bool flag6;

		private bool flag7;

		private bool flag8;

		private bool flag9;

		private bool flag10;

		private bool flag11;

		private bool flag12;

		private bool flag13;

		private bool flag14;

		private bool flag15;

		private bool flag16;

		private bool flag17;

		private bool flag18;

		private bool flag19;

		private bool flag20;

		private bool flag21;

		private bool flag22;

		private int intValue44;

		private int[] intArray15;

		private int intValue45;

		public GameConfig()
		{
			intValue36 = EmbeddedResourceLoader.bxn(198341);
			intValue37 = EmbeddedResourceLoader.bxn(198345);
			text2 = SecondaryResourceLoader.bxs(237360);
			text4 = SecondaryResourceLoader.bxs(237564);
			flag2 = (EmbeddedResourceLoader.bxn(198349) != 0);
			flag3 = (EmbeddedResourceLoader.bxn(198353) != 0);
			flag4 = (EmbeddedResourceLoader.bxn(198357) != 0);
			flag5 = (EmbeddedResourceLoader.bxn(198361) != 0);
			flag6 = (EmbeddedResourceLoader.bxn(198365) != 0);
			flag7 = (EmbeddedResourceLoader.bxn(198369) != 0);
			flag8 = (EmbeddedResourceLoader.bxn(198373) != 0);
			flag9 = (EmbeddedResourceLoader.bxn(198377) != 0);
			flag10 = (EmbeddedResourceLoader.bxn(198381) != 0);
			flag11 = (EmbeddedResourceLoader.bxn(198385) != 0);
			flag13 = (EmbeddedResourceLoader.bxn(198389) != 0);
			flag14 = (EmbeddedResourceLoader.bxn(198393) != 0);
			flag15 = (EmbeddedResourceLoader.bxn(198397) != 0);
			flag16 = (EmbeddedResourceLoader.bxn(198401) != 0);
			flag18 = (EmbeddedResourceLoader.bxn(198405) != 0);
			flag19 = (EmbeddedResourceLoader.bxn(198409) != 0);
			flag20 = (EmbeddedResourceLoader.bxn(198413) != 0);
		}

		static GameConfig()
		{
			MoveSpeed = EmbeddedResourceLoader.bxn(198417);
			FloatSetting1 = EmbeddedResourceLoader.bxn(198421);
			MaxLives = EmbeddedResourceLoader.bxn(198425);
			IntSetting1 = EmbeddedResourceLoader.bxn(198429);
			Gravity = EmbeddedResourceLoader.ste(198433);
			Friction = EmbeddedResourceLoader.ste(198437);
			Drag = EmbeddedResourceLoader.ste(198441);
			Difficulty = EmbeddedResourceLoader.bxn(198445);

			string[] spriteNames = new string[EmbeddedResourceLoader.bxn(198449)];
			spriteNames[EmbeddedResourceLoader.bxn(198453)] = SecondaryResourceLoader.bxs(96147);
			spriteNames[EmbeddedResourceLoader.bxn(198457)] = SecondaryResourceLoader.bxs(96147);
			spriteNames[EmbeddedResourceLoader.bxn(198461)] = SecondaryResourceLoader.bxs(237633);
			spriteNames[EmbeddedResourceLoader.bxn(198465)] = SecondaryResourceLoader.bxs(237636);
			spriteNames[EmbeddedResourceLoader.bxn(198469)] = SecondaryResourceLoader.bxs(237639);
			spriteNames[EmbeddedResourceLoader.bxn(198473)] = SecondaryResourceLoader.bxs(197845);
			spriteNames[EmbeddedResourceLoader.bxn(198477)] = SecondaryResourceLoader.bxs(237642);
			spriteNames[EmbeddedResourceLoader.bxn(198481)] = SecondaryResourceLoader.bxs(237645);
			spriteNames[EmbeddedResourceLoader.bxn(198485)] = SecondaryResourceLoader.bxs(237650);
			SpriteNames = spriteNames;

			FloatSetting3 = EmbeddedResourceLoader.bxn(198489);
			RetryCount = EmbeddedResourceLoader.bxn(198493);

			string[] addKeys = new string[EmbeddedResourceLoader.bxn(198497)];
			addKeys[EmbeddedResourceLoader.bxn(198501)] = SecondaryResourceLoader.bxs(11021);
			addKeys[EmbeddedResourceLoader.bxn(198505)] = SecondaryResourceLoader.bxs(17788);
			addKeys[EmbeddedResourceLoader.bxn(198509)] = SecondaryResourceLoader.bxs(7964);
			addKeys[EmbeddedResourceLoader.bxn(198513)] = SecondaryResourceLoader.bxs(156081);
			addKeys[EmbeddedResourceLoader.bxn(198517)] = SecondaryResourceLoader.bxs(15049);
			AddKeys = addKeys;

			string[] outKeys = new string[EmbeddedResourceLoader.bxn(198521)];
			outKeys[EmbeddedResourceLoader.bxn(198525)] = SecondaryResourceLoader.bxs(11058);
			outKeys[EmbeddedResourceLoader.bxn(198529)] = SecondaryResourceLoader.bxs(14782);
			outKeys[EmbeddedResourceLoader.bxn(198533)] = SecondaryResourceLoader.bxs(11080);
			OutKeys = outKeys;

			string[] combinedKeys = new string[EmbeddedResourceLoader.bxn(198537)];
			combinedKeys[EmbeddedResourceLoader.bxn(198541)] = SecondaryResourceLoader.bxs(11021);
			combinedKeys[EmbeddedResourceLoader.bxn(198545)] = SecondaryResourceLoader.bxs(17788);
			combinedKeys[EmbeddedResourceLoader.bxn(198549)] = SecondaryResourceLoader.bxs(156081);
			combinedKeys[EmbeddedResourceLoader.bxn(198553)] = SecondaryResourceLoader.bxs(15049);
			combinedKeys[EmbeddedResourceLoader.bxn(198557)] = SecondaryResourceLoader.bxs(11058);
			combinedKeys[EmbeddedResourceLoader.bxn(198561)] = SecondaryResourceLoader.bxs(14782);
			combinedKeys[EmbeddedResourceLoader.bxn(198565)] = SecondaryResourceLoader.bxs(11080);
			CombinedKeys = combinedKeys;

			string[] tableKeys = new string[EmbeddedResourceLoader.bxn(198569)];
			tableKeys[EmbeddedResourceLoader.bxn(198573)] = SecondaryResourceLoader.bxs(213445);
			tableKeys[EmbeddedResourceLoader.bxn(198577)] = SecondaryResourceLoader.bxs(213519);
			tableKeys[EmbeddedResourceLoader.bxn(198581)] = SecondaryResourceLoader.bxs(213597);
			tableKeys[EmbeddedResourceLoader.bxn(198585)] = SecondaryResourceLoader.bxs(213673);
			tableKeys[EmbeddedResourceLoader.bxn(198589)] = SecondaryResourceLoader.bxs(213749);
			TableKeys = tableKeys;

			Mode = EmbeddedResourceLoader.bxn(198593);
		}

		[Serializable]
		internal sealed class SaveBuffer
		{
			internal Dictionary<string, object> values;
		}

		[Serializable]
		internal sealed class SaveBufferHolder
		{
			internal SaveBuffer buffer;

			public SaveBufferHolder(SaveBuffer buffer)
			{
				this.buffer = buffer;
			}
		}
	}
}
