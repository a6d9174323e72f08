/*
 * Fills a fixed list of up to 19 stat rows for a StepTarget at a given stage. OnInitialize finds
 * the row texts and icons by numbered child names. Refresh writes one row per positive stat, first
 * from GameConfig.AddKeys as flat values, then from GameConfig.OutKeys as percentages, hides the
 * unused rows and records how many were shown. GetSelfHeight sizes the panel from that count at 21
 * per row.
 */
using System;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;

[Serializable]
public class DFMonsterSoulStat : JObject
{
	private JDynamicText[] mernsoulstatText;

	private JDynamicText[] mernsoulstatValueText;

	private JSprite[] icons;

	private int totalLineCount;

	private Vector4 statTextCutomOffset;

	private bool tooltipMode;

	public override void OnInitialize()
	{
		// Rows are found as text_mernsoulstat1 to text_mernsoulstat19, their value texts with a
		// _Text suffix and the icons as iconSoulStat1 onward; the loop fills the first 19 of the
		// 21 icon slots.
		mernsoulstatText = new JDynamicText[19];
		mernsoulstatValueText = new JDynamicText[19];
		icons = new JSprite[21];
		for (int i = 0; i < mernsoulstatText.Length; i++)
		{
			mernsoulstatText[i] = FindChild(RuntimeServices.op_Addition("text_mernsoulstat", (object)(i + 1))) as JDynamicText;
			mernsoulstatValueText[i] = FindChild(RuntimeServices.op_Addition(RuntimeServices.op_Addition("text_mernsoulstat", (object)(i + 1)), "_Text")) as JDynamicText;
			icons[i] = FindChild(RuntimeServices.op_Addition("iconSoulStat", (object)(i + 1))) as JSprite;
			((JObject)icons[i]).SetVisible(true);
		}
		// The first row's position is saved so that Refresh can put it back each time.
		statTextCutomOffset = ((JObject)mernsoulstatText[0]).GetPosition();
	}

	/// <summary>
	/// Switches later Refresh calls to white text; the default colour is black.
	/// </summary>
	public virtual void ResetFlags()
	{
		tooltipMode = true;
	}

	public virtual void __n341d5a280d9c5b4ee1ddfed4(StepTarget characterData, int stage) => Refresh(characterData, stage);

	public virtual void __n341d5a280d9c5b4ee1ddfed4(StepTarget characterData, int stage, bool isSecret) => Refresh(characterData, stage, isSecret);

	public virtual void Refresh(StepTarget characterData, int stage)
	{
		Refresh(characterData, stage, false);
	}

	public virtual void Refresh(StepTarget characterData, int stage, bool isSecret)
	{
		var num = 0f;
		var num2 = 0f;
		var num3 = 0f;
		var white = new Color(num, num2, num3);
		if (tooltipMode) white = new Color(1f, 1f, 1f);
		// num5 is the next free row; it advances only for stats that are shown.
		var num5 = 0;
		((JObject)mernsoulstatText[0]).SetPosition(statTextCutomOffset);
		mernsoulstatText[0].SetBaseColor(white);
		// At the stage returned by GetMaxSlotID the next-stage difference is always computed,
		// whatever the caller passed.
		if (stage == GameConfig.GetInstance().GetMaxSlotID(characterData.GetId()))
		{
			isSecret = true;
		}

		for (var j = 0; j < GameConfig.AddKeys.Length; j++)
		{
			var num6 = characterData.GetSlotOptionValue(GameConfig.AddKeys[j], stage);
			var num7 = 0f;
			if (isSecret)
			{
				var num8 = characterData.GetSlotOptionValue(GameConfig.AddKeys[j], stage + 1);
				num7 = num8 - num6;
			}

			// This key holds a fraction, which is scaled by 100 and printed with "#0.#": 0.125
			// shows as "12.5", and its difference gets a % suffix.
			if (GameConfig.AddKeys[j] == "dashDamageReduceRate")
			{
				num6 *= 100f;
				num7 *= 100f;
			}

			// Zero or negative stats take no row.
			if (num6 <= 0f) continue;
			// If more stats qualify than the 19 rows allow, an error is logged and the rest are
			// dropped.
			if (num5 >= mernsoulstatText.Length)
			{
				Debug.LogError((object)"UI --------------------------------------------------");
				break;
			}

			mernsoulstatText[num5].SetStringCode(GameConfig.AddKeys[j]);
			((JObject)mernsoulstatText[num5]).SetVisible(true);
			mernsoulstatText[num5].SetBaseColor(white);
			((JObject)icons[num5]).SetVisible(true);
			var text = "+#,##0";
			if (GameConfig.AddKeys[j] == "dashDamageReduceRate") text = "#0.#";
			var text2 = num6.ToString(text);
			// The next-stage difference is appended only when positive: 120 now and 150 next shows
			// "+120 (+30)".
			if (num7 > 0f) text2 = RuntimeServices.op_Addition(text2, RuntimeServices.op_Addition(RuntimeServices.op_Addition(" (+", num7.ToString(text.TrimStart('+'))), GameConfig.AddKeys[j] == "dashDamageReduceRate" ? "%)" : ")"));
			mernsoulstatValueText[num5].SetText(text2);
			((JObject)mernsoulstatValueText[num5]).SetVisible(true);
			num5++;
		}

		for (var k = 0; k < GameConfig.OutKeys.Length; k++)
		{
			var num9 = characterData.GetSlotPercentValue(GameConfig.OutKeys[k], stage);
			var num10 = 0f;
			if (isSecret)
			{
				var num11 = characterData.GetSlotPercentValue(GameConfig.OutKeys[k], stage + 1);
				num10 = num11 - num9;
			}

			if (num9 <= 0)
			{
				continue;
			}

			if (num5 >= mernsoulstatText.Length)
			{
				Debug.LogError((object)"UI --------------------------------------------------");
				break;
			}

			mernsoulstatText[num5].SetStringCode(GameConfig.OutKeys[k]);
			((JObject)mernsoulstatText[num5]).SetVisible(true);
			mernsoulstatText[num5].SetBaseColor(white);
			((JObject)icons[num5]).SetVisible(true);
			// Percent rows also set the icon sprite from the key, with one key mapped to a
			// different sprite name.
			var txtureName = RuntimeServices.op_Addition("Sprite#", GameConfig.OutKeys[k]);
			if (GameConfig.OutKeys[k] == "earthComebackDefense") txtureName = "Sprite#mirrorDefense";
			var item = icons[num5].SetSprite5(txtureName);
			var text2 = num9.ToString("+#,##0");
			// Percent rows append the difference with a % sign, for example "+40 (+5%)".
			if (num10 > 0f) text2 = RuntimeServices.op_Addition(text2, RuntimeServices.op_Addition(RuntimeServices.op_Addition(" (+", num10.ToString("#,##0")), "%)"));
			mernsoulstatValueText[num5].SetText(text2);
			((JObject)mernsoulstatValueText[num5]).SetVisible(true);
			num5++;
		}

		// Every row after the last one used is hidden, so text from an earlier Refresh does not
		// linger.
		for (var i = num5; i < mernsoulstatText.Length; i++)
		{
			((JObject)mernsoulstatText[i]).SetVisible(false);
			((JObject)mernsoulstatValueText[i]).SetVisible(false);
			((JObject)icons[i]).SetVisible(false);
		}

		totalLineCount = num5;
	}

	/// <summary>
	/// Five shown rows give 105.
	/// </summary>
	public virtual float GetSelfHeight()
	{
		return this.totalLineCount * 21;
	}
}
