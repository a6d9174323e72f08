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
	}
}
