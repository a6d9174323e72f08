/*
 * Records dialogue parts as four parallel lists (speaker, text, balloon kind and command) and
 * turns them into one dictionary per part, keyed by strings from SecondaryResourceLoader.bxs.
 */
namespace Core
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[Serializable]
	public sealed class DialogueLog
	{

		private List<string> firstList;

		private List<string> secondList;

		private List<string> thirdList;

		private List<string> fourthList;

		private DFTextBaloon balloon;

		public DialogueLog(DFTextBaloon balloon)
		{
			firstList = new List<string>();
			secondList = new List<string>();
			thirdList = new List<string>();
			fourthList = new List<string>();
			this.balloon = balloon;
		}

		public void AddPart(string speaker, string text, string balloonKind, string command)
		{
			// AddPart is the only writer and adds to all four lists, so index i names one part in
			// each and the lengths stay equal, which ToLines relies on.
			firstList.Add(speaker);
			secondList.Add(text);
			thirdList.Add(balloonKind);
			fourthList.Add(command);
		}

		public Dictionary<string, string>[] ToLines()
		{
			Dictionary<string, string>[] lines = new Dictionary<string, string>[firstList.Count];
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = new Dictionary<string, string>();
				lines[i][SecondaryResourceLoader.bxs(200656)] = firstList[i];
				lines[i][SecondaryResourceLoader.bxs(200660)] = secondList[i];
				lines[i][SecondaryResourceLoader.bxs(200664)] = thirdList[i];
				lines[i][SecondaryResourceLoader.bxs(200668)] = fourthList[i];
			}
			return lines;
		}
	}
}
