using System;

namespace Core
{
	[Serializable]
	public sealed class StringTable2
	{
		[NonSerialized]
		public static string[] textKeys;

		static StringTable2()
		{
			string[] keys = new string[EmbeddedResourceLoader.bxn(199361)];
			keys[EmbeddedResourceLoader.bxn(199365)] = SecondaryResourceLoader.bxs(9248);
			keys[EmbeddedResourceLoader.bxn(199369)] = SecondaryResourceLoader.bxs(94377);
			keys[EmbeddedResourceLoader.bxn(199373)] = SecondaryResourceLoader.bxs(213974);
			keys[EmbeddedResourceLoader.bxn(199377)] = SecondaryResourceLoader.bxs(94527);
			keys[EmbeddedResourceLoader.bxn(199381)] = SecondaryResourceLoader.bxs(94435);
			keys[EmbeddedResourceLoader.bxn(199385)] = SecondaryResourceLoader.bxs(9257);
			keys[EmbeddedResourceLoader.bxn(199389)] = SecondaryResourceLoader.bxs(134042);
			keys[EmbeddedResourceLoader.bxn(199393)] = SecondaryResourceLoader.bxs(94140);
			keys[EmbeddedResourceLoader.bxn(199397)] = SecondaryResourceLoader.bxs(3186);
			keys[EmbeddedResourceLoader.bxn(199401)] = SecondaryResourceLoader.bxs(9266);
			keys[EmbeddedResourceLoader.bxn(199405)] = SecondaryResourceLoader.bxs(202780);
			keys[EmbeddedResourceLoader.bxn(199409)] = SecondaryResourceLoader.bxs(212626);
			keys[EmbeddedResourceLoader.bxn(199413)] = SecondaryResourceLoader.bxs(212661);
			keys[EmbeddedResourceLoader.bxn(199417)] = SecondaryResourceLoader.bxs(212696);
			keys[EmbeddedResourceLoader.bxn(199421)] = SecondaryResourceLoader.bxs(212731);
			keys[EmbeddedResourceLoader.bxn(199425)] = SecondaryResourceLoader.bxs(212760);
			keys[EmbeddedResourceLoader.bxn(199429)] = SecondaryResourceLoader.bxs(212789);
			keys[EmbeddedResourceLoader.bxn(199433)] = SecondaryResourceLoader.bxs(212818);
			keys[EmbeddedResourceLoader.bxn(199437)] = SecondaryResourceLoader.bxs(212847);
			keys[EmbeddedResourceLoader.bxn(199441)] = SecondaryResourceLoader.bxs(212876);
			keys[EmbeddedResourceLoader.bxn(199445)] = SecondaryResourceLoader.bxs(212905);
			keys[EmbeddedResourceLoader.bxn(199449)] = SecondaryResourceLoader.bxs(212952);
			keys[EmbeddedResourceLoader.bxn(199453)] = SecondaryResourceLoader.bxs(212999);
			keys[EmbeddedResourceLoader.bxn(199457)] = SecondaryResourceLoader.bxs(213046);
			keys[EmbeddedResourceLoader.bxn(199461)] = SecondaryResourceLoader.bxs(213093);
			keys[EmbeddedResourceLoader.bxn(199465)] = SecondaryResourceLoader.bxs(213140);
			keys[EmbeddedResourceLoader.bxn(199469)] = SecondaryResourceLoader.bxs(213445);
			keys[EmbeddedResourceLoader.bxn(199473)] = SecondaryResourceLoader.bxs(213519);
			keys[EmbeddedResourceLoader.bxn(199477)] = SecondaryResourceLoader.bxs(213597);
			keys[EmbeddedResourceLoader.bxn(199481)] = SecondaryResourceLoader.bxs(213673);
			keys[EmbeddedResourceLoader.bxn(199485)] = SecondaryResourceLoader.bxs(213749);
			keys[EmbeddedResourceLoader.bxn(199489)] = SecondaryResourceLoader.bxs(239553);
			keys[EmbeddedResourceLoader.bxn(199493)] = SecondaryResourceLoader.bxs(112298);
			keys[EmbeddedResourceLoader.bxn(199497)] = SecondaryResourceLoader.bxs(190313);
			keys[EmbeddedResourceLoader.bxn(199501)] = SecondaryResourceLoader.bxs(173750);
			keys[EmbeddedResourceLoader.bxn(199505)] = SecondaryResourceLoader.bxs(109208);
			keys[EmbeddedResourceLoader.bxn(199509)] = SecondaryResourceLoader.bxs(213187);
			keys[EmbeddedResourceLoader.bxn(199513)] = SecondaryResourceLoader.bxs(213230);
			keys[EmbeddedResourceLoader.bxn(199517)] = SecondaryResourceLoader.bxs(213273);
			keys[EmbeddedResourceLoader.bxn(199521)] = SecondaryResourceLoader.bxs(213316);
			keys[EmbeddedResourceLoader.bxn(199525)] = SecondaryResourceLoader.bxs(213359);
			keys[EmbeddedResourceLoader.bxn(199529)] = SecondaryResourceLoader.bxs(213402);
			keys[EmbeddedResourceLoader.bxn(199533)] = SecondaryResourceLoader.bxs(100539);
			keys[EmbeddedResourceLoader.bxn(199537)] = SecondaryResourceLoader.bxs(200031);
			keys[EmbeddedResourceLoader.bxn(199541)] = SecondaryResourceLoader.bxs(200062);
			keys[EmbeddedResourceLoader.bxn(199545)] = SecondaryResourceLoader.bxs(200091);
			keys[EmbeddedResourceLoader.bxn(199549)] = SecondaryResourceLoader.bxs(200120);
			keys[EmbeddedResourceLoader.bxn(199553)] = SecondaryResourceLoader.bxs(200149);
			keys[EmbeddedResourceLoader.bxn(199557)] = SecondaryResourceLoader.bxs(200178);
			keys[EmbeddedResourceLoader.bxn(199561)] = SecondaryResourceLoader.bxs(174334);
			keys[EmbeddedResourceLoader.bxn(199565)] = SecondaryResourceLoader.bxs(130043);
			keys[EmbeddedResourceLoader.bxn(199569)] = SecondaryResourceLoader.bxs(212349);
			keys[EmbeddedResourceLoader.bxn(199573)] = SecondaryResourceLoader.bxs(212562);
			keys[EmbeddedResourceLoader.bxn(199577)] = SecondaryResourceLoader.bxs(213995);
			keys[EmbeddedResourceLoader.bxn(199581)] = SecondaryResourceLoader.bxs(146262);
			keys[EmbeddedResourceLoader.bxn(199585)] = SecondaryResourceLoader.bxs(146227);
			keys[EmbeddedResourceLoader.bxn(199589)] = SecondaryResourceLoader.bxs(146196);
			keys[EmbeddedResourceLoader.bxn(199593)] = SecondaryResourceLoader.bxs(146157);
			keys[EmbeddedResourceLoader.bxn(199597)] = SecondaryResourceLoader.bxs(214349);
			keys[EmbeddedResourceLoader.bxn(199601)] = SecondaryResourceLoader.bxs(212482);
			keys[EmbeddedResourceLoader.bxn(199605)] = SecondaryResourceLoader.bxs(109473);
			textKeys = keys;
		}
	}
}
