/*
 * Keeps the DFBoardMaster handed to SetBoard; the initialize, reset and release hooks are empty
 * virtuals that subclasses may override.
 */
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

	public virtual void SetBoard(DFBoardMaster _df)
	{
		boardMaster = _df;
	}

	public virtual void OnReset2()
	{
	}

	public virtual void Release()
	{
	}
}
