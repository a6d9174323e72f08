/*
 * Holds the chat panel's state in plain fields: one static instance reference, per-message lists,
 * channel and expand controls, input and whisper strings, mini panels, a filter flag and word, and
 * one word array per language suffix.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public partial class DFChattingPanel : JObject
{
	/// <summary>
	/// Static members are not part of an instance's serialized data, so this reference stays
	/// outside the saved object state.
	/// </summary>
	[NonSerialized]
	public static DFChattingPanel instance_;

	private DFLobbyMaster lobbyMaster;

	private JObject chatRoot;

	private DFObjectPool entryPool;
	/// <summary>
	/// Each message's values are spread across these five separate lists rather than kept in one
	/// record.
	/// </summary>
	private List<string> messageTexts;
	private List<string> rawMessages;
	private List<int> messageHeights;
	private List<string> senderNames;
	private List<int> messageKinds;

	private DFButton2 channelButton;
	private JDynamicText channelLabel;
	private JObject inputBar;

	private DFButton2 channelButton2;
	private JDynamicText channelLabel2;

	private DFButton2 expandButton;
	private JDynamicText expandLabel;

	private int selectedChannel;
	private JDynamicText measureText;

	private bool isExpanded;

	private string draftText;
	private List<string> history;
	private string lastWhisperTarget;
	private string pendingBody;
	private string channelName;
	private string lastWhisperTarget2;
	private string inputBuffer;
	private float fadeTime;

	private List<DFChattingMiniPanel> miniPanels;

	private string currentChannel;
	/// <summary>
	/// The type comes from the Boo runtime library.
	/// </summary>
	private Boo.Lang.ICallable closeCallback;
	private DFButton2 firstToggleButton;
	private DFButton2 closeButton;
	private DFButton2 clearButton;
	private JDynamicText counterText;

	private bool firstToggleOn;
	private bool isFiltering;
	private string filterWord;
	
    /// <summary>
    /// Public arrays in a [Serializable] class, so they are saved with the object's serialized
    /// data.
    /// </summary>
    public string[] curse_en_;
    public string[] curse_ko_;
    public string[] curse_ja_;
    public string[] curse_zh_cn_;
    public string[] curse_zh_tw_;
    public string[] curse_es_;
    public string[] curse_pt_;
    public string[] curse_de_;
}
