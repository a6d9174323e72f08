/*
 * Shows a full-screen tip image with a translated caption fading in above it, and a rank and
 * progress line at the bottom. Awake translates tipTexts_ through LocaleSettings. Start runs
 * onTick, which raises displayAlpha_, and OnGUI reads that value on each GUI pass to tint the
 * image and the caption. set_PacketTips parses colon-separated messages into the rank fields that
 * OnGUI formats. tipType_ indexes both tipImgs_ and translatedTexts_, so both arrays need an entry
 * at that index.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;

using System; //Convert类

[System.Serializable]

public class DFTips : MonoBehaviour
{
	/// <summary>
	/// Insets the image on every side; 0 fills the whole screen.
	/// </summary>
	[NonSerialized] static int windowOffset = 0;                                   // 窗口偏移值
	[NonSerialized] static float kSquare =  0.0f;
	
	public Texture2D[] tipImgs_; // 提示关联图片
	public string[] tipTexts_; // 提示文本

    public float time_; // 提示时间
	
	private string[] translatedTexts_;
	
	/// <summary>
	/// Selects the entry shown from both tipImgs_ and translatedTexts_.
	/// </summary>
	private int tipType_;      // 提示类型
	private float displayAlpha_;
	private float labelAlpha_;
	
	private GUIStyle labelStyle00_;
	private GUIStyle labelStyle01_;

	private string finname_;
	private int totalrank_;
	private int nowrank_;
	private int curlap_;
	private int numlap_;
	private string altitudestrB;
	private string altitudestrA;

	private float altitude_;
	private bool display_altitude_;
	
	public DFTips() {
		time_ = 3.0f;
		finname_ = String.Empty;
		altitudestrB = String.Empty;
		altitudestrA = String.Empty;
	}

    // 初始化.
    public void Awake()
    {
        // 翻译文本.
	    translatedTexts_ = new String[tipTexts_.Length];
        for (int i = 0; i < tipTexts_.Length; ++i)
        {
			translatedTexts_[i] = LocaleSettings.getInstance().Interpret(tipTexts_[i]);
        }
    }

	public void Start( ) {
        StartCoroutine(onTick());
	}

    // 逐帧调用.
    public IEnumerator onTick()
    {
        for (; ; )
        {
			// Reaches 1 after about three seconds of frames; GUI.color clamps anything above that
			// when drawing.
			displayAlpha_ += Time.deltaTime / 3.0f;
			if (time_ < tipType_)
			{
				displayAlpha_ = 0.0f;
			}
			labelAlpha_ = displayAlpha_;
			if(displayAlpha_ < 0)
				yield break;
            // Waits roughly one smoothed frame before the next step.
            yield return new WaitForSeconds(Time.smoothDeltaTime);
        }
    }

	// 显示贴图.
	public void OnGUI() {
		GUI.color = new Vector4(1.0f, 1.0f, 1.0f, displayAlpha_);
        GUI.DrawTexture(new Rect(windowOffset, windowOffset, Screen.width - 2 * windowOffset, Screen.height - 2 * windowOffset), tipImgs_[tipType_],
		                ScaleMode.StretchToFill, true, 2.0f);
		// Styles are built lazily here because GUI.skin can only be read inside OnGUI.
		if (labelStyle00_ == null) {
			labelStyle00_ = new GUIStyle(GUI.skin.label);
			labelStyle00_.alignment = TextAnchor.MiddleCenter;
			labelStyle00_.font = LocaleSettings.getInstance().font;
			labelStyle00_.fontSize = 25;

			labelStyle01_ = new GUIStyle(GUI.skin.label);
			labelStyle01_.alignment = TextAnchor.MiddleCenter;
			labelStyle01_.font = LocaleSettings.getInstance().font;
			labelStyle01_.fontSize = 40;

		}

		GUI.color = new Vector4(1.0f, 1.0f, 1.0f, labelAlpha_);
		GUI.Label(new Rect(0, 0, Screen.width, 30), translatedTexts_[tipType_], labelStyle00_);
		GUI.color = Color.white;

		// Places the rank line in a 30-pixel band that is 40 pixels above the bottom edge.
		Rect rankPos = new Rect(0, Screen.height - 40, Screen.width, 30);
        // With finname_ "A", totalrank_ 8 and nowrank_ 3, the rank part reads "A6/8".
        GUI.Label(rankPos, string.Format("{0}{1}/{2}({3}{4}{5}m)",
			finname_,
			totalrank_-nowrank_+1, // 变化后的排名 = 总排名 - 变化前的排名 + 1
			totalrank_,
			altitudestrA,
			altitudestrB,
			(int)altitude_,
			display_altitude_ ? "*" : string.Empty),
		labelStyle01_);
	}

	// 传送消息.
	public void set_PacketTips(string msg) {
		// A RANK message has the form RANK:name:nowrank:totalrank:curlap:numlap, and a missing
		// field throws on indexing.
		string[] tContent = msg.Split(new char[]{':'});
		if(tContent[0] == "ERROR") {
			Debug.LogError(tContent[1]);
		} else if(tContent[0] == "RANK") {
			finname_ = tContent[1];
			totalrank_ = int.Parse(tContent[3]);
			nowrank_ = int.Parse(tContent[2]);
			numlap_ = int.Parse(tContent[5]);
			curlap_ = int.Parse(tContent[4]);
			// The float conversion avoids integer division: numlap_ 50 and curlap_ 200 give (100 -
			// 0.25) * 100 = 9975.
			altitude_ = (100 - numlap_ / Convert.ToSingle(curlap_)) * 100;
			string[] lap_mode = new []{ "圈", "点", "KM" };
			// Divides by 1000 at most twice while the value is over 1000, and lap_index picks the
			// matching unit; 2500000 becomes 2.5 with index 2, while exactly 1000 stays at index
			// 0.
			float remain = curlap_ - numlap_;
			int lap_index = 0;
			if(remain > 1000) {
				remain /= 1000;
				lap_index ++;
			}
			if(remain > 1000) {
				remain /= 1000;
				lap_index ++;
			}
			altitudestrA = string.Format("{0} {1}", remain, lap_mode[lap_index]);
			// Scales the total the same way as remain, starting again from the first unit.
			float total = curlap_;
			lap_index = 0;
			if(total > 1000) {
				total /= 1000;
				lap_index ++;
			}
			if(total > 1000) {
				total /= 1000;
				lap_index ++;
			}
			altitudestrB = string.Format("{0} {1}", total, lap_mode[lap_index]);
		} else if(tContent[0] == "UseProp") {
			display_altitude_ = true;
		} else if(tContent[0] == "MENU") {
			// Loads the scene named Menu_Phase0.
			Application.LoadLevel("Menu_Phase0");

		}
	}
}
