using System;
using UnityEngine;

[Serializable]
public class DFMonsterSkill : JObject
{
	private DFBoardMaster boardMaster;

	public DFMonsterSkill()
	{
	}

	public override void OnInitialize()
	{
	}

	public override void SetBoard(DFBoardMaster _df)
	{
		boardMaster = _df;
	}

	public override void OnReset2()
	{
	}

	public override void Release()
	{
	}
}
