namespace Core
{
	[global::System.Serializable]
	public sealed class StringTable
	{
		[global::System.NonSerialized]
		public static string[] Names;

		[global::System.NonSerialized]
		public static string[] ExtendedNames;

		[global::System.NonSerialized]
		private static Core.StringTable instance;

		private global::Core.StepTarget[] targets;

		private global::Boo.Lang.ICallable callback;

		public StringTable()
		{
		}

		static StringTable()
		{
			Core.StringTable.Names = new string[]
			{
				Core.SecondaryResourceLoader.bxs(97543),
				Core.SecondaryResourceLoader.bxs(11021),
				Core.SecondaryResourceLoader.bxs(7964),
				Core.SecondaryResourceLoader.bxs(17788),
				Core.SecondaryResourceLoader.bxs(13903)
			};
			Core.StringTable.ExtendedNames = new string[]
			{
				Core.SecondaryResourceLoader.bxs(97543),
				Core.SecondaryResourceLoader.bxs(11021),
				Core.SecondaryResourceLoader.bxs(7964),
				Core.SecondaryResourceLoader.bxs(96118),
				Core.SecondaryResourceLoader.bxs(17788),
				Core.SecondaryResourceLoader.bxs(152834),
				Core.SecondaryResourceLoader.bxs(13903)
			};
		}
	}
}
