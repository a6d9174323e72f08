/*
 * Holds a table of text keys plus static helpers that flatten reward data into one-pair
 * dictionaries, render it as localized text, merge it with a nested response dictionary, fill
 * template placeholders, blend sizes by aspect ratio and look up hero ids and rarity. Most public
 * helpers are aliases: object-taking ones funnel into rkj(object), and text builders into
 * rki(Dictionary). No state is kept beyond textKeys.
 */
using System;

namespace Core
{
	[Serializable]
	public sealed class StringTable2
	{
		/// <summary>
		/// Filled once by the static constructor before any static member is first used; not
		/// serialized with instances.
		/// </summary>
		[NonSerialized]
		public static string[] textKeys;

		/// <summary>
		/// Fills a local array and assigns it to textKeys only after every slot is set; the size,
		/// indices and strings all come from the resource loaders.
		/// </summary>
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

		/// <summary>
		/// Flattens a dictionary into one entry per pair: a value that is itself a string-to-object
		/// dictionary becomes the entry as is (same instance, not a copy), any other value is
		/// wrapped under its key. For example {gold: 100, pack: {gem: 5}} gives [{gold: 100}, {gem:
		/// 5}]. Anything else, null included, goes to DefaultOptions.ToRecords.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object>[] rkj(object rewards)
		{
			System.Collections.Generic.Dictionary<string, object> map = rewards as System.Collections.Generic.Dictionary<string, object>;
			if (map == null) return DefaultOptions.ToRecords(rewards);
			System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> entries = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
			foreach (System.Collections.Generic.KeyValuePair<string, object> pair in map)
			{
				System.Collections.Generic.Dictionary<string, object> entry = pair.Value as System.Collections.Generic.Dictionary<string, object>;
				if (entry == null)
				{
					entry = new System.Collections.Generic.Dictionary<string, object>();
					entry[pair.Key] = pair.Value;
				}
				entries.Add(entry);
			}
			return entries.ToArray();
		}

		/// <summary>
		/// Copies the dictionary before removing two fixed keys, so the caller's dictionary stays
		/// unchanged, then flattens the rest through rkj.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object>[] ToDictArray(object rewards)
		{
			System.Collections.Generic.Dictionary<string, object> row = rewards as System.Collections.Generic.Dictionary<string, object>;
			if (row == null) return rkj(rewards);
			row = new System.Collections.Generic.Dictionary<string, object>(row);
			row.Remove(SecondaryResourceLoader.bxs(199324));
			row.Remove(SecondaryResourceLoader.bxs(199327));
			return rkj(row);
		}

		/// <summary>
		/// ToDictionaryArray, GetRewardEntries and GetCustomRewardsArray are plain aliases of
		/// rkj(object).
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object>[] ToDictionaryArray(object rewards) { return rkj(rewards); }

		public static System.Collections.Generic.Dictionary<string, object>[] GetRewardEntries(object rewards) { return rkj(rewards); }

		public static System.Collections.Generic.Dictionary<string, object>[] GetCustomRewardsArray(object rewards) { return rkj(rewards); }

		/// <summary>
		/// Parses comma-separated key or key:count items: a missing count means 1, blank keys are
		/// skipped, a repeated key keeps its last count, and text after a second colon is ignored.
		/// "a:2, b" becomes [{a: ToInt of "2"}, {b: 1}]. Non-string input goes straight to rkj.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object>[] parseRewards(object rewards)
		{
			string text = rewards as string;
			if (text == null) return rkj(rewards);
			System.Collections.Generic.Dictionary<string, object> map = new System.Collections.Generic.Dictionary<string, object>();
			foreach (string part in text.Split(','))
			{
				string[] kv = part.Split(':');
				if (kv[0].Trim().Length > 0) map[kv[0].Trim()] = kv.Length > 1 ? DefaultOptions.ToInt(kv[1].Trim()) : 1;
			}
			return rkj(map);
		}

		/// <summary>
		/// Looks up one localized string; a literal null argument binds to this overload rather
		/// than rkj(object), since string is the more specific type.
		/// </summary>
		public static string rkj(string key) { return LocaleSettings.ens().GetString(key); }

		/// <summary>
		/// Builds one line of text from the non-empty entries of rkj, joined by a fixed separator;
		/// each contributes its localized key and, when the value is not null, a second separator
		/// and the value formatted as an integer. Null rewards give an empty string.
		/// </summary>
		public static string rki(System.Collections.Generic.Dictionary<string, object> rewards)
		{
			if (rewards == null) return string.Empty;
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			System.Collections.Generic.Dictionary<string, object>[] entries = rkj(rewards);
			for (int i = 0; i < entries.Length; i++)
			{
				if (entries[i] == null || entries[i].Count == 0) continue;
				if (text.Length > 0) text.Append(SecondaryResourceLoader.bxs(199330));
				// Every path through this loop ends in break, so only the first pair of each entry
				// is printed.
				foreach (System.Collections.Generic.KeyValuePair<string, object> pair in entries[i])
				{
					if (pair.Key == SecondaryResourceLoader.bxs(94140))
					{
						// heroes drawn, by template: each one's name and how often it came
						int[] ids = DefaultOptions.ToIntArray(pair.Value);
						for (int j = 0; j < ids.Length; j++)
						{
							// Skips ids already seen, so each prints once with its total; ids [5,
							// 7, 5] print the name of 5 with 2, then the name of 7 with 1.
							if (Array.IndexOf(ids, ids[j]) < j) continue;
							if (j > 0) text.Append(SecondaryResourceLoader.bxs(199330));
							text.Append(DataManager.GetInstance().GetProfile(ids[j]).GetName()).Append(SecondaryResourceLoader.bxs(199333)).Append(Array.FindAll(ids, id => id == ids[j]).Length);
						}
						break;
					}
					text.Append(LocaleSettings.ens().GetString(pair.Key));
					if (pair.Value != null) text.Append(SecondaryResourceLoader.bxs(199333)).Append(DefaultOptions.ToInt(pair.Value).ToString(SecondaryResourceLoader.bxs(199336)));
					break;
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// BuildRewardText and DisplayOption are aliases of rki(Dictionary).
		/// </summary>
		public static string BuildRewardText(System.Collections.Generic.Dictionary<string, object> rewards) { return rki(rewards); }

		public static string DisplayOption(System.Collections.Generic.Dictionary<string, object> option) { return rki(option); }

		/// <summary>
		/// Uses the same format string as reward counts, so standalone numbers match rki's text.
		/// </summary>
		public static string rki(int value) { return value.ToString(SecondaryResourceLoader.bxs(199336)); }

		/// <summary>
		/// Returns a new dictionary holding reward's pairs, overlaid by the dictionary found under
		/// a fixed key in response, which wins on shared keys: {a: 1} with {a: 3, b: 2} gives {a:
		/// 3, b: 2}. Neither input is modified; the overlay is skipped when it is reward itself or
		/// not a dictionary.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object> rki(System.Collections.Generic.Dictionary<string, object> reward, System.Collections.Generic.Dictionary<string, object> response)
		{
			System.Collections.Generic.Dictionary<string, object> merged = new System.Collections.Generic.Dictionary<string, object>();
			if (reward != null) foreach (System.Collections.Generic.KeyValuePair<string, object> pair in reward) merged[pair.Key] = pair.Value;
			System.Collections.Generic.Dictionary<string, object> given = response == null ? null : DefaultOptions.Get(response, SecondaryResourceLoader.bxs(199339)) as System.Collections.Generic.Dictionary<string, object>;
			if (given != null && given != reward) foreach (System.Collections.Generic.KeyValuePair<string, object> pair in given) merged[pair.Key] = pair.Value;
			return merged;
		}

		/// <summary>
		/// Merge, MergeResponse and MergeRewards are aliases of rki(reward, response).
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object> Merge(System.Collections.Generic.Dictionary<string, object> reward, System.Collections.Generic.Dictionary<string, object> response) { return rki(reward, response); }

		public static System.Collections.Generic.Dictionary<string, object> MergeResponse(System.Collections.Generic.Dictionary<string, object> reward, System.Collections.Generic.Dictionary<string, object> response) { return rki(reward, response); }

		public static System.Collections.Generic.Dictionary<string, object> MergeRewards(System.Collections.Generic.Dictionary<string, object> reward, System.Collections.Generic.Dictionary<string, object> response) { return rki(reward, response); }

		public static string Format(object template)
		{
			return LocaleSettings.ens().GetString(Convert.ToString(template));
		}

		/// <summary>
		/// Carries the substitution values plus the finished text under a fixed key; the implicit
		/// conversion reads that key through the indexer, so a result lacking it throws
		/// KeyNotFoundException, while Format always sets it.
		/// </summary>
		[Serializable]
		public sealed class FormattedResult : System.Collections.Generic.Dictionary<string, object>
		{
			public static implicit operator string(FormattedResult result)
			{
				return result == null ? null : result[SecondaryResourceLoader.bxs(199342)] as string;
			}
		}

		/// <summary>
		/// Localizes the template, then for each value replaces every occurrence of its key wrapped
		/// in a fixed prefix and suffix. Replacements run in enumeration order on the
		/// already-replaced text, so a placeholder inside a value can be filled by a later pair.
		/// </summary>
		public static FormattedResult Format(object template, System.Collections.Generic.Dictionary<string, object> values)
		{
			FormattedResult result = new FormattedResult();
			string text = Format(template);
			if (values != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<string, object> pair in values)
				{
					result[pair.Key] = pair.Value;
					text = text.Replace(SecondaryResourceLoader.bxs(199345) + pair.Key + SecondaryResourceLoader.bxs(199348), Convert.ToString(pair.Value));
				}
			}
			// Set after the loop, so a value whose key equals the text key is overwritten by the
			// finished text.
			result[SecondaryResourceLoader.bxs(199342)] = text;
			return result;
		}

		/// <summary>
		/// Another alias of rki(Dictionary), returning display text.
		/// </summary>
		public static string Serialize(System.Collections.Generic.Dictionary<string, object> values) { return rki(values); }

		/// <summary>
		/// The factor is clamped to 0..1, so from 10 to 20 with a factor converting to 0.25 gives
		/// 12.5, and anything above 1 gives 20.
		/// </summary>
		public static float Interpolate(object factor, int from, int to) { return from + (to - from) * UnityEngine.Mathf.Clamp01(DefaultOptions.ToFloat(factor)); }

		/// <summary>
		/// Maps the width-to-height ratio from 4:3..16:9 onto narrow..wide: 1920x1080 gives factor
		/// 1 and so wide, 1024x768 gives narrow. A zero height counts as ratio 1 and clamps to
		/// narrow.
		/// </summary>
		public static float rki(UnityEngine.Vector2 size, float narrow, float wide)
		{
			float aspect = size.y == 0f ? 1f : size.x / size.y;
			return Interpolate((aspect - 4f / 3f) / (16f / 9f - 4f / 3f), 0, 1) * (wide - narrow) + narrow;
		}

		/// <summary>
		/// Looks up a profile by code, then the hero for its kind, and returns that hero's id; a
		/// null lookup or an empty kind returns the code unchanged.
		/// </summary>
		public static int rkl(int code)
		{
			PlayerProfile look = DataManager.fej().__n58f7b0780592032e4d8602a3(code);
			PlayerProfile hero = look == null || string.IsNullOrEmpty(look.GetKind()) ? null : DataManager.fej().GetHero(look.GetKind());
			return hero == null ? code : hero.GetId();
		}

		public static int rkm(object code) { return DefaultOptions.ToInt(code); }

		/// <summary>
		/// Returns the rarity of the profile found for templateId, or 0 when none is found.
		/// </summary>
		public static int rkk(int templateId)
		{
			PlayerProfile profile = DataManager.fej().__n58f7b0780592032e4d8602a3(templateId);
			return profile == null ? 0 : profile.GetRarity();
		}
	}
}
