/*
 * Plays scripted story conversations in a speech balloon, one speaker line at a time.
 * PlayConversation loads the story script for the current language the first time that language is
 * used, parses it into a cached StoryStore and picks the named conversation's parts into
 * _initialStoryParts. It also preloads character sprite collections and audio, then resets the
 * background, hint arrow, alert and label. Sequence or ShowChoice then walk those parts, running
 * ShowLine for each; ShowLine types the line, waits for the label to finish and then waits for a
 * tap. OnInitialize must run first, because it finds the child widgets and creates the story
 * cache. TakeSpriteCollections and TakeAudioClips hand the preloaded lists to the caller and clear
 * them, so the next PlayConversation starts new ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CompilerGenerated;
using Core;
using UnityEngine;
[Serializable]
public partial class DFStoryConversation : JObject
{
	/// <summary>
	/// Default speaker colour with negative components; ShowSpeakerLine applies a speaker style
	/// only when the x component is zero or more, so this value means the speaker style is left
	/// unchanged.
	/// </summary>
	private Vector4 _inColor;
	private Vector4 _outColor;
	private JSprite background;
	private JSprite skipHintArrow;
	private DFTextBaloon label;
	private JAnimatedSprite labelAlert;
	/// <summary>
	/// Parsed story scripts keyed by language key; LoadStoryScript adds an entry for every language
	/// it tries, including an empty store when nothing loads, so a script is read at most once per
	/// language.
	/// </summary>
	private Dictionary<string, StoryStore> _cachedStoryParts;
	/// <summary>
	/// Parts of the conversation being played. Each part is a dictionary read by the keys
	/// DFEConversationLabelCharacterName, DFEConversationLabelText and, if present,
	/// DFEConversationLabelCommand, and is addressed by _storyPartIndex.
	/// </summary>
	private Dictionary<string, string>[] _initialStoryParts;
	private int _storyPartIndex;
	private List<AudioClip> _uniqueAudios;
	private List<tk2dSpriteCollectionData> _preloadedAssets;
	/// <summary>
	/// Maps a character id to its position in _preloadedAssets; it is created together with that
	/// list.
	/// </summary>
	private Dictionary<string, int> _characterColl;
	private Dictionary<string, Vector4> _allCharacterColor;
	private Dictionary<string, float> _allCharacterLabelBorderSize;
	private Dictionary<string, string> _allCharacterLabelBorderColor;
	/// <summary>
	/// Both flags are cleared by ApplyAudioSettings when a run starts. _isHandlingUserInput is set
	/// while ShowLine waits for a tap, and OnTap clears it.
	/// </summary>
	private bool _skipConversation;
	private bool _isHandlingUserInput;
	private int conversationId;
	public DFStoryConversation()
	{
		_inColor = new Vector4((float)-1.0, (float)-1.0, (float)-1.0, (float)-1.0);
		_outColor = new Vector4((float)0.0, (float)0.0, (float)0.0, (float)0.0);
		conversationId = 11;
	}
	public override void OnInitialize()
	{
		// The children are looked up by name and cast to their widget types; every later method
		// uses these fields, so this must run before PlayConversation or any sequence.
		background = (JSprite)FindChild("DFStoryConversation_Background");
		skipHintArrow = (JSprite)FindChild("DFStoryConversation_SkipHintArrow");
		label = (DFTextBaloon)FindChild("DFStoryConversation_Label");
		labelAlert = (JAnimatedSprite)FindChild("DFStoryConversation_LabelAlert");
		_allCharacterColor = new Dictionary<string, Vector4>();
		_allCharacterLabelBorderSize = new Dictionary<string, float>();
		_allCharacterLabelBorderColor = new Dictionary<string, string>();
		// Per-character balloon styling, keyed by the ids that LoadStoryScript's alias mapping
		// produces. Colours are RGBA on a 0–255 scale, and ShowSpeakerLine divides each by 255.
		// Border size is read as an int. Any id that has a colour here must also have a border
		// size, because ShowSpeakerLine reads both.
		_allCharacterColor["DireWolf"] = new Vector4((float)181, (float)130, (float)244, (float)255);
		_allCharacterLabelBorderSize["DireWolf"] = (float)10;
		_allCharacterLabelBorderColor["DireWolf"] = "white";
		_allCharacterColor["DFGreenSkeleton"] = new Vector4((float)172, (float)253, (float)193, (float)255);
		_allCharacterLabelBorderSize["DFGreenSkeleton"] = (float)20;
		_allCharacterLabelBorderColor["DFGreenSkeleton"] = "white";
		_allCharacterColor["DFBossCyclopsViolet"] = new Vector4((float)230, (float)200, (float)240, (float)255);
		_allCharacterLabelBorderSize["DFBossCyclopsViolet"] = (float)20;
		_allCharacterLabelBorderColor["DFBossCyclopsViolet"] = "white";
		_allCharacterColor["DFBossBearIce"] = new Vector4((float)195, (float)220, (float)254, (float)255);
		_allCharacterLabelBorderSize["DFBossBearIce"] = (float)20;
		_allCharacterLabelBorderColor["DFBossBearIce"] = "white";
		_allCharacterColor["DFBossDogOrange"] = new Vector4((float)244, (float)187, (float)100, (float)255);
		_allCharacterLabelBorderSize["DFBossDogOrange"] = (float)20;
		_allCharacterLabelBorderColor["DFBossDogOrange"] = "white";
		_allCharacterColor["DFGhost"] = new Vector4((float)212, (float)249, (float)253, (float)255);
		_allCharacterLabelBorderSize["DFGhost"] = (float)30;
		_allCharacterLabelBorderColor["DFGhost"] = "white";
		_allCharacterColor["DFBossBatRed"] = new Vector4((float)251, (float)2, (float)2, (float)255);
		_allCharacterLabelBorderSize["DFBossBatRed"] = (float)20;
		_allCharacterLabelBorderColor["DFBossBatRed"] = "white";
		_allCharacterColor["DFGoblinGold"] = new Vector4((float)254, (float)200, (float)20, (float)255);
		_allCharacterLabelBorderSize["DFGoblinGold"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinGold"] = "white";
		_allCharacterColor["DFButcherClown"] = new Vector4((float)254, (float)190, (float)180, (float)255);
		_allCharacterLabelBorderSize["DFButcherClown"] = (float)20;
		_allCharacterLabelBorderColor["DFButcherClown"] = "white";
		_allCharacterColor["DFButcher"] = new Vector4((float)254, (float)200, (float)200, (float)255);
		_allCharacterLabelBorderSize["DFButcher"] = (float)10;
		_allCharacterLabelBorderColor["DFButcher"] = "white";
		_allCharacterColor["DFCaveMan"] = new Vector4((float)220, (float)120, (float)60, (float)255);
		_allCharacterLabelBorderSize["DFCaveMan"] = (float)10;
		_allCharacterLabelBorderColor["DFCaveMan"] = "white";
		_allCharacterColor["DFGoblinGoldGreen"] = new Vector4((float)254, (float)254, (float)20, (float)255);
		_allCharacterLabelBorderSize["DFGoblinGoldGreen"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinGoldGreen"] = "white";
		_allCharacterColor["DFGoblinBrown"] = new Vector4((float)254, (float)170, (float)170, (float)255);
		_allCharacterLabelBorderSize["DFGoblinBrown"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinBrown"] = "white";
		_allCharacterColor["DFBossPenguinIce"] = new Vector4((float)170, (float)200, (float)244, (float)255);
		_allCharacterLabelBorderSize["DFBossPenguinIce"] = (float)20;
		_allCharacterLabelBorderColor["DFBossPenguinIce"] = "white";
		_allCharacterColor["DFGoblinOrange"] = new Vector4((float)254, (float)170, (float)130, (float)255);
		_allCharacterLabelBorderSize["DFGoblinOrange"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinOrange"] = "white";
		_allCharacterColor["DFButcherGreen"] = new Vector4((float)150, (float)250, (float)150, (float)255);
		_allCharacterLabelBorderSize["DFButcherGreen"] = (float)10;
		_allCharacterLabelBorderColor["DFButcherGreen"] = "white";
		_allCharacterColor["DFGoblinRogueSoldierGray"] = new Vector4((float)100, (float)180, (float)100, (float)255);
		_allCharacterLabelBorderSize["DFGoblinRogueSoldierGray"] = (float)20;
		_allCharacterLabelBorderColor["DFGoblinRogueSoldierGray"] = "white";
		_allCharacterColor["DFGoblinGreen"] = new Vector4((float)130, (float)254, (float)130, (float)255);
		_allCharacterLabelBorderSize["DFGoblinGreen"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinGreen"] = "white";
		_allCharacterColor["DFGoblinWhite"] = new Vector4((float)250, (float)250, (float)200, (float)255);
		_allCharacterLabelBorderSize["DFGoblinWhite"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinWhite"] = "white";
		_allCharacterColor["DFCaveWoman"] = new Vector4((float)250, (float)180, (float)133, (float)255);
		_allCharacterLabelBorderSize["DFCaveWoman"] = (float)10;
		_allCharacterLabelBorderColor["DFCaveWoman"] = "white";
		_allCharacterColor["DFGoblinRed"] = new Vector4((float)254, (float)130, (float)130, (float)255);
		_allCharacterLabelBorderSize["DFGoblinRed"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinRed"] = "white";
		_allCharacterColor["DFGoblinYellow"] = new Vector4((float)254, (float)254, (float)130, (float)255);
		_allCharacterLabelBorderSize["DFGoblinYellow"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinYellow"] = "white";
		_allCharacterColor["DFBossDemonCoalRed"] = new Vector4((float)254, (float)160, (float)160, (float)255);
		_allCharacterLabelBorderSize["DFBossDemonCoalRed"] = (float)20;
		_allCharacterLabelBorderColor["DFBossDemonCoalRed"] = "white";
		_allCharacterColor["DFGoblinRed2"] = new Vector4((float)230, (float)130, (float)130, (float)255);
		_allCharacterLabelBorderSize["DFGoblinRed2"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinRed2"] = "white";
		_allCharacterColor["DFGoblinDarkGreen"] = new Vector4((float)130, (float)230, (float)130, (float)255);
		_allCharacterLabelBorderSize["DFGoblinDarkGreen"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinDarkGreen"] = "white";
		_allCharacterColor["DFBossSpiderGreenBlack4Legs"] = new Vector4((float)100, (float)224, (float)100, (float)255);
		_allCharacterLabelBorderSize["DFBossSpiderGreenBlack4Legs"] = (float)20;
		_allCharacterLabelBorderColor["DFBossSpiderGreenBlack4Legs"] = "white";
		_allCharacterColor["DFGoblinBlue"] = new Vector4((float)170, (float)200, (float)254, (float)255);
		_allCharacterLabelBorderSize["DFGoblinBlue"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinBlue"] = "white";
		_allCharacterColor["DFButcherRed"] = new Vector4((float)250, (float)150, (float)150, (float)255);
		_allCharacterLabelBorderSize["DFButcherRed"] = (float)10;
		_allCharacterLabelBorderColor["DFButcherRed"] = "white";
		_allCharacterColor["DFBossMouseOrangeTail"] = new Vector4((float)213, (float)209, (float)74, (float)255);
		_allCharacterLabelBorderSize["DFBossMouseOrangeTail"] = (float)20;
		_allCharacterLabelBorderColor["DFBossMouseOrangeTail"] = "white";
		_allCharacterColor["DFBossMouseWhiteWiredTail"] = new Vector4((float)247, (float)246, (float)213, (float)255);
		_allCharacterLabelBorderSize["DFBossMouseWhiteWiredTail"] = (float)20;
		_allCharacterLabelBorderColor["DFBossMouseWhiteWiredTail"] = "white";
		_allCharacterColor["DFBossChestKing"] = new Vector4((float)250, (float)250, (float)190, (float)255);
		_allCharacterLabelBorderSize["DFBossChestKing"] = (float)20;
		_allCharacterLabelBorderColor["DFBossChestKing"] = "white";
		_allCharacterColor["DFGoblinBlack"] = new Vector4((float)100, (float)100, (float)100, (float)255);
		_allCharacterLabelBorderSize["DFGoblinBlack"] = (float)10;
		_allCharacterLabelBorderColor["DFGoblinBlack"] = "white";
		// Created here and not in the constructor, so PlayConversation throws if OnInitialize has
		// not run.
		_cachedStoryParts = new Dictionary<string, StoryStore>();
		// Makes the whole object tappable and sends taps to OnTap.
		SetTapHandler(new VoidCallback(OnTap));
	}
	public virtual void PlayConversation(string conversationName)
	{
		// Used only to log how long script loading and part lookup took.
		DateTime now = DateTime.Now;
		string text = LocaleSettings.GetInstance().GetLanguageKey();
		// Loads and parses the script only on the first request for this language; later
		// conversations reuse the cached StoryStore.
		if (!_cachedStoryParts.ContainsKey(text))
			LoadStoryScript(text);
		Dictionary<string, string>[] source = _cachedStoryParts[text].LoadStoryPart(conversationName);
		UnityEngine.Debug.Log("DFStory.sec=" + TimeSpan.FromTicks(DateTime.Now.Ticks - now.Ticks).TotalSeconds);
		_initialStoryParts = source;
		// The lists are null again after TakeSpriteCollections hands them off, so they are
		// recreated here. _characterColl is recreated only at the same moment, so its indices
		// always refer to the current list.
		if (_preloadedAssets == null)
		{
			_preloadedAssets = new List<tk2dSpriteCollectionData>();
			_characterColl = new Dictionary<string, int>();
		}
		// After the cache reset, the base character collection is added first, so per-character
		// collections added below start at index 1.
		SpriteCache.GetInstance().Reset();
		_preloadedAssets.Add(SpriteCache.GetInstance().GetCharacterCollection());
		if (_uniqueAudios == null)
			_uniqueAudios = new List<AudioClip>();
		SpriteCache.GetInstance().GetFontAssets("DFLabelShadow");
		SpriteCache.GetInstance().GetFontAssets("DFLabelAvatarName");
		_uniqueAudios.Add(SpriteCache.GetInstance().GetAudioAsset("DFLabelShadow"));
		_uniqueAudios.Add(SpriteCache.GetInstance().GetAudioAsset("DFLabelAvatarName"));
		// Of DFBossBatRed, DireWolf and DFGoblinGold, only the one stored under this preference is
		// preloaded; DireWolf is used when nothing is stored.
		string @string = PlayerPrefs.GetString("DFEConversationCharacterNextToConversation", "DireWolf");
		for (int num = 0; num < source.Length; num += 1)
		{
			string text2 = source[num]["DFEConversationLabelCharacterName"];
			// The script may name DFBossBat, but the styling tables and sprite tables use
			// DFBossBatRed.
			if (text2 == "DFBossBat")
				text2 = "DFBossBatRed";
			// With the preference at "DireWolf", parts spoken by DFBossBatRed or DFGoblinGold are
			// skipped, while DireWolf and every other speaker are still preloaded.
			if ((text2 == "DFBossBatRed" || (text2 == "DireWolf" || text2 == "DFGoblinGold")) && text2 != @string)
				continue;
			// This condition does not change inside the loop, so when it holds, no per-character
			// collection is preloaded at all.
			if (ObjectUtil.IsOnline() && GameConfig.GetInstance().IsPartyActive() && PlayerProgress.GetInstance().HasFlag("DFEConversationCharacterNextToPlayer"))
				continue;
			SpriteCache.GetInstance().ChangeCharacterTable(text2);
			tk2dSpriteCollectionData val = SpriteCache.GetInstance().GetCharacterCollection(text2);
			// The check removes duplicates. If a conversation has parts by DFGhost, DFCaveMan and
			// DFGhost again, and the base collection is at index 0, DFGhost maps to 1 and
			// DFCaveMan to 2, and the second DFGhost adds nothing.
			if (!_preloadedAssets.Contains(val))
			{
				_preloadedAssets.Add(val);
				_characterColl[text2] = _preloadedAssets.Count - 1;
			}
		}
		// Effects are cleared and widgets shown again because the end of a sequence hides them.
		skipHintArrow.ClearEffects();
		skipHintArrow.SetVisible(true);
		background.ClearEffects();
		background.SetVisible(true);
		labelAlert.ClearEffects();
		labelAlert.SetVisible(true);
		label.ClearEffects();
		label.SetVisible(true);
		// Restores the label layout before any line is typed; ClearText removes text left from a
		// previous conversation.
		label.SetPadding(10, 10, 10, 10, 5);
		label.SetMaxTextWidth(255);
		label.ClearText();
	}
	public virtual IEnumerator Sequence()
	{
		return new UpdateSequence(this).GetEnumerator();
	}
	/// <summary>
	/// Hands ownership of the list to the caller and nulls the field, so a second call returns null
	/// until PlayConversation builds a new list.
	/// </summary>
	public virtual List<tk2dSpriteCollectionData> TakeSpriteCollections()
	{
		List<tk2dSpriteCollectionData> result = _preloadedAssets;
		_preloadedAssets = null;
		return result;
	}
	/// <summary>
	/// Same hand-off as TakeSpriteCollections, for the clips gathered in PlayConversation.
	/// </summary>
	public virtual List<AudioClip> TakeAudioClips()
	{
		List<AudioClip> result = _uniqueAudios;
		_uniqueAudios = null;
		return result;
	}
	public virtual IEnumerator ShowLine(string speakerId)
	{
		return new ShowLineGenerator(speakerId, this).GetEnumerator();
	}
	public virtual IEnumerator ShowChoice(string key, int startIndex, int endIndex, Dictionary<int, ChoiceOption> choices)
	{
		return new ShowChoiceGenerator(key, startIndex, endIndex, choices, this).GetEnumerator();
	}
	/// <summary>
	/// Runs CreateStepSequence with the given frames and seconds as a coroutine; the sequences use
	/// it for the short pause before hiding everything.
	/// </summary>
	private IEnumerator Delay(float seconds, int frames)
	{
		return new DelayGenerator(seconds, frames, this).GetEnumerator();
	}
	/// <summary>
	/// A tap while ShowLine waits for input ends that wait. At any other time, such as while text
	/// is still typing, the tap goes to label.ComputeDuration.
	/// </summary>
	private void OnTap()
	{
		if (_isHandlingUserInput)
			_isHandlingUserInput = false;
		else
			label.ComputeDuration();
	}
	/// <summary>
	/// Reads the script for langKey and groups its lines into named sections. A header line in
	/// square brackets starts a section; each later "[speaker] text" line is split into parts and
	/// added to that section's DialogueLog. Lines before the first header are ignored.
	/// </summary>
	private void LoadStoryScript(string langKey)
	{
		string text = "DFEConversationStoryScript_" + langKey;
		string text2 = null;
		// The first source is CacheCleaner; any exception is logged and leaves text2 null, so
		// loading falls back to Resources.
		try
		{
			UnityEngine.Debug.LogWarning("[Addressable]Load from assets");
			text2 = CacheCleaner.GetInstance().GetText(text + ".txt");
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogError(e);
		}
		if (text2 == null)
		{
			UnityEngine.Debug.LogWarning("[Resource]Load from Resources");
			TextAsset val = (TextAsset)Resources.Load("export/" + text, typeof(TextAsset));
			// If the language file is missing, the English export is used instead.
			if (val == null)
				val = (TextAsset)Resources.Load("export/narrative/DFEConversationStoryScript_enUS", typeof(TextAsset));
			if (val == null || val.text == null)
			{
				// An empty store is cached even on failure, so PlayConversation does not retry the
				// load for this language.
				_cachedStoryParts[langKey] = new StoryStore(null);
				return;
			}
			text2 = val.text;
		}
		// Lines are split only on '\n', so a '\r' left at the end of a line becomes part of the
		// text captured from that line.
		string[] array = text2.Split('\n');
		Dictionary<string, DialogueLog> dictionary = new Dictionary<string, DialogueLog>();
		string text3 = null;
		DialogueLog val2 = null;
		// Section header pattern. Tags in the if-chain below get a section name; any other
		// captured tag, such as DARK or one ending in GOAT, is used unchanged as the section name.
		string text4 = "\\[(COLOR|MONOLOGUE|BALLOON|SHOUT|CAVE|DREAM|DARK|ROOM|WARM|.*GOAT)\\]";
		// Dialogue line pattern: a bracketed speaker id made of letters, digits and underscores,
		// then optional spaces, then the rest of the line.
		string pattern = "^\\[([_a-zA-Z0-9]+)\\]\\s*(.*)$";
		// Within a line's text, '|' opens an inline command and '/' closes it.
		char c = "|"[0];
		char c2 = "/"[0];
		string text6 = null;
		for (int num = 0; num < array.Length; num++)
		{
			// The header check runs first on every line, so a line with a header tag anywhere in
			// it starts a new section and is not read as dialogue.
			MatchCollection matchCollection = Regex.Matches(array[num], text4);
			if (matchCollection != null)
				if (matchCollection.Count > 0)
				{
					// The previous section is stored before a new one starts. A later section with
					// the same name replaces the earlier one.
					if (text3 != null)
					{
						dictionary[text3] = val2;
						val2 = null;
						text3 = null;
					}
					text6 = matchCollection[0].Groups[1].Value;
					if (text6 == "COLOR")
						text3 = "Monologue";
					else if (text6 == "MONOLOGUE")
						text3 = "MonologueNew";
					else if (text6 == "BALLOON")
						text3 = "Balloon";
					else if (text6 == "SHOUT")
						text3 = "Shout";
					else if (text6 == "CAVE")
						text3 = "DreamCave";
					else if (text6 == "DREAM")
						text3 = "Dream";
					else if (text6 == "ROOM")
						text3 = "Room";
					else if (text6 == "WARM")
						text3 = "Warm";
					else if (text6 == "MONOLOGUETYPEONLY")
						text3 = "MonologueTypeOnly";
					else if (text6 == "GOALPORT_ShowAvatar")
						text3 = "Goalport_ShowAvatar";
					else if (text6 == "GOALPORT_HideAvatar")
						text3 = "Goalport_HideAvatar";
					else if (text6 == "GOALPORT_Disconnect")
						text3 = "Goalport_Disconnect";
					else if (text6 == "GOALPORT_ReConnect")
						text3 = "Goalport_ReConnect";
					else if (text6 == "GOALPORT_Ban")
						text3 = "Goalport_Ban";
					else if (text6 == "GOALPORT_UnBan")
						text3 = "Goalport_UnBan";
					else if (text6 == "GOALPORT_WhoSkull")
						text3 = "Goalport_WhoSkull";
					else if (text6 == "GOALPORT_WhoGuess")
						text3 = "Goalport_WhoGuess";
					else if (text6 == "GOALPORT_WhoLook")
						text3 = "Goalport_WhoLook";
					else if (text6 == "GOALPORT_WhoSlick")
						text3 = "Goalport_WhoSlick";
					else if (text6 == "GOALPORT_WhoVadar")
						text3 = "Goalport_WhoVadar";
					else
						text3 = matchCollection[0].Groups[1].Value;
					if (text3 != null)
						val2 = new DialogueLog(label);
					continue;
				}
			// Dialogue lines are parsed only inside a section, because parts are added to that
			// section's DialogueLog.
			if (text3 != null)
			{
				matchCollection = Regex.Matches(array[num], pattern);
				if (matchCollection != null && matchCollection.Count > 0)
				{
					string text7 = matchCollection[0].Groups[1].Value;
					string text8 = matchCollection[0].Groups[2].Value;
					// The id is lowercased before aliasing. An id with no alias stays in
					// lowercase, so "Raccoon" becomes "raccoon" and "DFGhost" becomes "dfghost".
					text7 = text7.ToLower();
					if (text7 == "turtle")
						text7 = "DFGhost";
					else if (text7 == "badguy1" || text7 == "lizard")
						text7 = "DFButcherGreen";
					else if (text7 == "butcher1")
						text7 = "DFGoblinWhite";
					else if (text7 == "butcher2")
						text7 = "DFGoblinRed";
					else if (text7 == "cavegirl")
						text7 = "DFCaveWoman";
					else if (text7 == "chestking")
						text7 = "DFGoblinYellow";
					else if (text7 == "DFGoblinBlack" || text7 == "butcher5")
						text7 = "DFBossDemonCoalRed";
					else if (text7 == "dewie")
						text7 = "DireWolf";
					else if (text7 == "otter")
						text7 = "DFGoblinGreen";
					else if (text7 == "caveman")
						text7 = "DFCaveMan";
					else if (text7 == "DFBossBat")
						text7 = "DFBossBatRed";
					else if (text7 == "butcher4")
						text7 = "DFGoblinGreen";
					else if (text7 == "raccoon")
						text7 = "raccoon";
					else if (text7 == "goblinrogueelite")
						text7 = "DFGoblinRogueEliteGray";
					else if (text7 == "grim")
						text7 = "DFGoblinBlack";
					// Scanner state. num2 is where the pending text starts, num3 is the index of
					// an open '|' or -1, and text9/text10 hold the balloon and action found in the
					// last command. Those two attach to the next text piece and are then cleared.
					int num2 = 0;
					int num3 = -1;
					string text9 = null;
					string text10 = null;
					int num4;
					string text15;
					MatchCollection matchCollection3;
					// Text before each '|' becomes a part, and each '|…/' span is read as a
					// command. For "Hi there|…" with the '|' at index 8, "Hi there" is emitted at
					// that point.
					for (num4 = 0; num4 < text8.Length; num4++)
					{
						if (num3 < 0)
						{
							if (text8[num4] == c)
							{
								num3 = num4;
								if (num2 < num4)
								{
									text15 = text8.Substring(num2, num4 - num2);
									// A piece is kept only if it has a letter followed by at least
									// one more character. "Hi" is kept, while "a" or " 1" are
									// dropped, and when a piece is dropped the pending balloon and
									// action carry on to the next piece.
									matchCollection3 = Regex.Matches(text15, "([a-zA-Z].+)");
									if (matchCollection3 != null && matchCollection3.Count > 0)
									{
										val2.AddPart(text7, text15, text9, text10);
										text9 = null;
										text10 = null;
									}
								}
							}
						}
						else if (text8[num4] == c2)
						{
							// The command text starts 7 characters after the '|'. With '|' at
							// index 5 and '/' at index 20, characters 12 to 19 are read; if the
							// '/' is at index 12 or earlier, nothing is read, but the span still
							// closes.
							int num5 = num3 + 7;
							if (num4 > num5)
							{
								string text11 = text8.Substring(num5, num4 - num5);
								string text12 = GetBalloon(text11, text7);
								string text13 = GetAction(text11, text7);
								if (!string.IsNullOrEmpty(text12))
									text9 = text12;
								if (!string.IsNullOrEmpty(text13))
									text10 = text13;
							}
							num3 = -1;
							// Plain text resumes 6 characters after the '/', so with '/' at 20 the
							// next piece starts at 26. If that runs past the end, num2 < num4
							// fails and no trailing piece is emitted.
							num2 = num4 + 6;
						}
					}
					// Emits the text after the last command. If a '|' was never closed, the rest
					// of the line is dropped.
					if (num3 < 0 && num2 < num4)
					{
						text15 = text8.Substring(num2, num4 - num2);
						matchCollection3 = Regex.Matches(text15, "([a-zA-Z].+)");
						if (matchCollection3 != null && matchCollection3.Count > 0)
						{
							val2.AddPart(text7, text15, text9, text10);
							text9 = null;
							text10 = null;
						}
					}
				}
			}
		}
		// The last section has no following header to close it, so it is stored here.
		if (text3 != null)
		{
			dictionary[text3] = val2;
			val2 = null;
			text3 = null;
		}
		_cachedStoryParts[langKey] = new StoryStore(dictionary);
	}
	/// <summary>
	/// Returns the balloon named in a "?BL=speaker,balloon?" command only when the command's
	/// speaker is the current line's speaker. For "?BL=turtle,DFGodRight?" on a DFGhost line,
	/// "turtle" maps to DFGhost and the result is "DFGodRight2"; on any other speaker it is null.
	/// </summary>
	private string GetBalloon(string command, string characer)
	{
		MatchCollection matchCollection = null;
		string pattern = "\\?BL=([_a-zA-Z0-9]+)\\s*,\\s*([_a-zA-Z0-9]+)\\?";
		matchCollection = Regex.Matches(command, pattern);
		if (matchCollection != null)
			if (matchCollection.Count > 0)
			{
				string text = matchCollection[0].Groups[1].Value;
				string text2 = matchCollection[0].Groups[2].Value;
				if (text == "turtle")
					text = "DFGhost";
				if (text2 == "DFGodRight")
					text2 = "DFGodRight2";
				// The compared speaker is the alias-mapped, possibly lowercased id from
				// LoadStoryScript.
				if (text == characer)
					return text2;
			}
		return null;
	}
	/// <summary>
	/// Order of precedence: "STATIC" anywhere in the command wins. Next, "?AC=x?" gives "SCARED_I"
	/// when x is this line's speaker. Otherwise "SHAKETALKHARD" is returned if present, and null if
	/// not. For "?AC=dewie? SHAKETALKHARD" on a DireWolf line, x does not equal "DireWolf", so the
	/// result is "SHAKETALKHARD".
	/// </summary>
	private string GetAction(string command, string characer)
	{
		string pattern = "\\?AC=([_a-zA-Z0-9]+)\\?";
		MatchCollection matchCollection = null;
		if (command.IndexOf("STATIC") >= 0)
		{
			return "STATIC";
		}
		matchCollection = Regex.Matches(command, pattern);
		if (matchCollection != null && matchCollection.Count > 0)
		{
			string text = matchCollection[0].Groups[1].Value;
			if (text == "turtle")
				text = "DFGhost";
			if (text == characer)
			{
				return "SCARED_I";
			}
		}
		return command.IndexOf("SHAKETALKHARD") < 0 ? null : "SHAKETALKHARD";
	}
	/// <summary>
	/// A null callback also makes the bounding box unclickable.
	/// </summary>
	private void SetTapHandler(VoidCallback callback)
	{
		SetBoundingBoxClickable(callback != null);
		SetClickCallback(callback);
	}
	/// <summary>
	/// Styles and starts the line at _storyPartIndex, so callers must set that index first. The
	/// border size is looked up only when a colour was found, so speakerId is then a key in both
	/// tables. For DFGhost, the colour (212,249,253,255) becomes about (0.83,0.98,0.99,1.0) with
	/// border 30.
	/// </summary>
	internal void ShowSpeakerLine(string speakerId)
	{
		Dictionary<string, string> part = _initialStoryParts[_storyPartIndex];
		Vector4 color = _inColor;
		if (speakerId != null && _allCharacterColor.ContainsKey(speakerId))
			color = _allCharacterColor[speakerId];
		if (color.x >= 0f)
			label.SetSpeakerStyle(new Color(color.x / 255f, color.y / 255f, color.z / 255f, color.w / 255f), (int)_allCharacterLabelBorderSize[speakerId]);
		string command = part.ContainsKey("DFEConversationLabelCommand") ? part["DFEConversationLabelCommand"] : null;
		// The alert animation is shown only for parts whose command is SHAKETALKHARD, and is
		// hidden for all others.
		labelAlert.SetVisible(command == "SHAKETALKHARD");
		label.SetVisible(true);
		label.StartLines(new string[] { part["DFEConversationLabelText"] }, 0.03f, null);
	}
	/// <summary>
	/// Runs at the start of every Sequence and ShowChoice run. It sets audio layers 0 and 1 to full
	/// volume and clears the skip and tap-wait flags left from a previous run.
	/// </summary>
	internal void ApplyAudioSettings()
	{
		DFAudioPlayer.GetInstance().SetLayerVolume(0, 1f);
		DFAudioPlayer.GetInstance().SetLayerVolume(1, 1f);
		_skipConversation = false;
		_isHandlingUserInput = false;
	}
	[Serializable]
	internal sealed partial class UpdateSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		/// <summary>
		/// The enumerator created by GetEnumerator gets this owner, so each enumeration plays the
		/// whole conversation from the start.
		/// </summary>
		internal DFStoryConversation owner;

		public UpdateSequence(DFStoryConversation owner)
		{
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new UpdateSequenceEnumerator(owner);
		}

		[Serializable]
		internal sealed partial class UpdateSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Tick id taken when the run starts and passed to IsBeforeTickLimit after every line.
			/// </summary>
			internal int step;

			internal DFStoryConversation conversation;

			public UpdateSequenceEnumerator(DFStoryConversation conversation)
			{
				this.conversation = conversation;
			}

			/// <summary>
			/// State 0 starts the run, 2 resumes after a ShowLine coroutine, 3 resumes after the
			/// closing delay, and 1 means finished.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = conversation.NextTickId();
				conversation.ApplyAudioSettings();
				// Playback always starts at the first part, whatever the last run left in the
				// index.
				conversation._storyPartIndex = 0;
			next:
				if (conversation._initialStoryParts != null && conversation._storyPartIndex < conversation._initialStoryParts.Length && !conversation._skipConversation)
					return Yield(2, conversation.StartCoroutine(conversation.ShowLine(conversation._initialStoryParts[conversation._storyPartIndex]["DFEConversationLabelCharacterName"])));
				// Closing steps: the label is cleared and the alert and arrow hidden before a 0.2
				// second, 1 frame delay; after that the label, background and whole object are
				// hidden.
				conversation.label.ClearText();
				conversation.labelAlert.SetVisible(false);
				conversation.skipHintArrow.SetVisible(false);
				return Yield(3, conversation.StartCoroutine(conversation.Delay(0.2f, 1)));
			resume2:
				if (conversation.IsBeforeTickLimit(step))
					return YieldDefault(1);
				conversation._storyPartIndex = conversation._storyPartIndex + 1;
				goto next;
			resume3:
				conversation.label.SetVisible(false);
				conversation.background.SetVisible(false);
				conversation.SetVisible(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class ShowLineGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string speakerId;

		internal DFStoryConversation conversation;

		public ShowLineGenerator(string speakerId, DFStoryConversation conversation)
		{
			this.speakerId = speakerId;
			this.conversation = conversation;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ShowLineEnumerator(speakerId, conversation);
		}

		[Serializable]
		internal sealed partial class ShowLineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal string speakerId;

			internal DFStoryConversation conversation;

			public ShowLineEnumerator(string speakerId, DFStoryConversation conversation)
			{
				this.speakerId = speakerId;
				this.conversation = conversation;
			}

			/// <summary>
			/// State 0 shows the line, 2 waits for typing to end, 3 waits for a tap, and 1 means
			/// finished.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// After the line starts, control falls straight into the typing check, so a line
				// that finishes at once does not wait a frame.
				conversation.ShowSpeakerLine(speakerId);
			resume2:
				if (conversation.label.IsPlaying() && !conversation._skipConversation)
					return YieldDefault(2);
				// Arms the tap wait; OnTap clears the flag, which releases the loop at resume3.
				conversation._isHandlingUserInput = true;
				conversation.skipHintArrow.SetVisible(true);
			resume3:
				if (conversation._isHandlingUserInput && !conversation._skipConversation)
					return YieldDefault(3);
				conversation.skipHintArrow.SetVisible(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class ShowChoiceGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string key;

		internal int startIndex;

		internal int endIndex;

		internal Dictionary<int, ChoiceOption> choices;

		internal DFStoryConversation conversation;

		public ShowChoiceGenerator(string key, int startIndex, int endIndex, Dictionary<int, ChoiceOption> choices, DFStoryConversation conversation)
		{
			this.key = key;
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			this.choices = choices;
			this.conversation = conversation;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ShowChoiceEnumerator(key, startIndex, endIndex, choices, conversation);
		}

		[Serializable]
		internal sealed partial class ShowChoiceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Tick id from NextTickId, checked after each line like step in UpdateSequence.
			/// </summary>
			internal int state;

			internal string lineKey;

			internal string textValue;

			internal bool flag;

			internal float delay;

			internal string speaker;

			internal int index;

			internal string tag;

			internal int count;

			internal float duration;

			internal Vector4 colour;

			internal string prefix;

			internal string suffix;

			internal string ruleKey;

			internal string key;

			internal int startIndex;

			internal int endIndex;

			internal Dictionary<int, ChoiceOption> choices;

			internal DFStoryConversation conversation;

			public ShowChoiceEnumerator(string key, int startIndex, int endIndex, Dictionary<int, ChoiceOption> choices, DFStoryConversation conversation)
			{
				this.key = key;
				this.startIndex = startIndex;
				this.endIndex = endIndex;
				this.choices = choices;
				this.conversation = conversation;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 4: goto resume4;
					case 1: return false;
				}
				// Plays parts from startIndex to endIndex inclusive. A negative start is clamped
				// to 0, and the range also stops at the part count, which is 0 when no parts are
				// loaded.
				state = conversation.NextTickId();
				conversation.ApplyAudioSettings();
				count = conversation._initialStoryParts == null ? 0 : conversation._initialStoryParts.Length;
				index = startIndex < 0 ? 0 : startIndex;
			next:
				if (index > endIndex || index >= count || conversation._skipConversation)
				{
					conversation.label.ClearText();
					conversation.labelAlert.SetVisible(false);
					conversation.skipHintArrow.SetVisible(false);
					return Yield(4, conversation.StartCoroutine(conversation.Delay(0.2f, 1)));
				}
				// ShowSpeakerLine reads _storyPartIndex, so it is set before ShowLine starts.
				conversation._storyPartIndex = index;
				speaker = conversation._initialStoryParts[index]["DFEConversationLabelCharacterName"];
				return Yield(2, conversation.StartCoroutine(conversation.ShowLine(speaker)));
			resume2:
				if (conversation.IsBeforeTickLimit(state))
					return YieldDefault(1);
				// After a part has been shown, any choice registered under that part's index has
				// its Invoke result run as a coroutine before the next part. Null or missing
				// entries are skipped.
				if (choices != null && choices.ContainsKey(index) && choices[index] != null)
					return Yield(3, conversation.StartCoroutine(choices[index].Invoke()));
			resume3:
				index = index + 1;
				goto next;
			// Same closing steps as UpdateSequence, reached after the 0.2 second delay.
			resume4:
				conversation.label.SetVisible(false);
				conversation.background.SetVisible(false);
				conversation.SetVisible(false);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class DelayGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal float seconds;

		internal int frames;

		internal DFStoryConversation conversation;

		public DelayGenerator(float seconds, int frames, DFStoryConversation conversation)
		{
			this.seconds = seconds;
			this.frames = frames;
			this.conversation = conversation;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DelayEnumerator(seconds, frames, conversation);
		}

		[Serializable]
		internal sealed partial class DelayEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int state;

			internal float seconds;

			internal int frames;

			internal DFStoryConversation conversation;

			public DelayEnumerator(float seconds, int frames, DFStoryConversation conversation)
			{
				this.seconds = seconds;
				this.frames = frames;
				this.conversation = conversation;
			}

			/// <summary>
			/// Runs CreateStepSequence(frames, seconds) as a coroutine and finishes on the step
			/// after it completes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				state = conversation.NextTickId();
				return Yield(2, conversation.StartCoroutine(conversation.CreateStepSequence(frames, seconds)));
			resume2:
				return YieldDefault(1);
			}
		}
	}
}
