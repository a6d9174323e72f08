/*
 * Provides an on-screen editing tool for lining up an accessory sprite with each frame of the
 * avatar face sprites, per race and texture. OnStarted counts the frames each race and texture has
 * by probing sprite names. It fills raceTextureAligner with one offset, rotation and scale vector
 * per frame, then overlays any vectors saved earlier in the aligners text file. OnTick moves,
 * scales and rotates the accessory from the keyboard and writes the result back into the current
 * frame's vector. The tabs and the OnGUI buttons pick race, texture and frame through
 * UpdateAligners and UpdateSettings, and Export rewrites the file from the table.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[System.Serializable]
public class DFAlignAccesory : JObject
{
	/// <summary>
	/// Steps passed to UpdateAccessIndex by the "&lt;" and "&gt;" buttons.
	/// </summary>
	private int previousStep;
	private int nextStep;
	/// <summary>
	/// A relative path, so FileStream resolves it against the process's working directory for both
	/// loading and export.
	/// </summary>
	private string textAllignersFile;
	/// <summary>
	/// For each race and texture, one Vector4 per face frame, holding x offset, y offset, rotation
	/// and scale.
	/// </summary>
	private Dictionary<string, Dictionary<string, Vector4[]>> raceTextureAligner;
	private bool isAvatarTabActive;
	private string[] avatarRaces;
	private string[] avatarTextures;
	private string[] avatarAccessTypes;
	private string[] avatarAccessories;
	/// <summary>
	/// Frame count for each "race_texture" key, found by GetRacialIndex. It sizes the arrays in
	/// raceTextureAligner and bounds frame stepping, per-tick copying and export.
	/// </summary>
	private Dictionary<string, int> raceGenderFactor;
	private DFAlignerCharacter imgAccesoryAligner;
	private JSprite avatarFaceSpr;
	private JSprite sprAccAligner;
	private string avatarRaceTex;
	private string avatarFaceTex;
	private JText[] avatarAccTabText;
	private JText[] avatarAccessTexts;
	private tk2dSpriteAnimation[] avatarHeadSpriteColl;
	private List<string[]> animNames;
	private Vector2 offsetVector;
	private float size;
	/// <summary>
	/// avatarRaceIndex and avatarTextureIndex select the tabs; avatarTexIndex is the zero-based
	/// frame, which sprite names show as avatarTexIndex + 1.
	/// </summary>
	private int avatarRaceIndex;
	private int avatarTextureIndex;
	private int avatarTexIndex;
	private float speed;
	/// <summary>
	/// OnTick stores the accessory's scale in vectorField and its rotation in vectorEditorField,
	/// and OnGUI shows both.
	/// </summary>
	private string vectorField;
	private string vectorEditorField;
	private string avatarAnimSetter;
	private string doEveryRaceSetter;
	private string vectorTemplate;
	private bool isPlayIdle;
	private bool isEveryRaceUpdated;

	#region Constructor

	public DFAlignAccesory()
	{
		previousStep = -1;
		nextStep = 1;
		textAllignersFile = "accessory_aligners.txt";

		avatarRaces = new string[] { "Race1", "Race2", "Race3" };
		avatarTextures = new string[] { "Texture1", "Texture2", "Texture3", "Texture4", "Texture5", "Texture6", "Full" };
		avatarAccessTypes = new string[] { "Anim1", "Anim2", "Anim3", "Anim4", "Anim5", "Anim6", "Full" };
		avatarAccessories = new string[] { "Accessory1" };

		avatarRaceTex = avatarRaces[0];
		avatarFaceTex = avatarTextures[0];

		offsetVector = new Vector2(0f, 0f);
		// Arrow-key movement in units per second.
		speed = 100f;

		avatarAnimSetter = "Play Animation";
		// Label of the every-frame toggle. It shows this text until the first click, then "Yes" or
		// "No".
		doEveryRaceSetter = "Vector4(1660, 200, 56.0f, 2.11f),";
		vectorTemplate = "Vector4(1660, 200, 56.0f, 2.11f),";
	}

	#endregion	

	#region Overrides

	public override void OnStarted()
	{
		avatarFaceSpr = (JSprite)FindChild("AvatarFace");

		// Load previous position and parameters, if there is any
		raceGenderFactor = new Dictionary<string, int>();
		int i = 0;
		string race;
		while (i < avatarRaces.Length)
		{
			race = avatarRaces[i];
			// Loads the race's atlas onto the face sprite so GetRacialIndex can probe its sprite
			// names. A count of 0 means no frames were found for that texture and is logged.
			UpdateAligners(race, avatarTextures[0]);
			foreach (string tex in avatarTextures)
			{
				raceGenderFactor[race + "_" + tex] = GetRacialIndex(race, tex);
				if (raceGenderFactor[race + "_" + tex] == 0) Debug.LogError(race + " has no index for " + tex);
			}

			++i;
		}

		raceTextureAligner = new Dictionary<string, Dictionary<string, Vector4[]>>();

		avatarHeadSpriteColl = new tk2dSpriteAnimation[avatarRaces.Length];
		animNames = new List<string[]>();
		i = 0;
		while (i < avatarRaces.Length)
		{
			race = avatarRaces[i];
			// Loads this race's head animation asset by path; its clip names are gathered per race
			// below.
			avatarHeadSpriteColl[i] = (tk2dSpriteAnimation)Resources.Load("SpriteAnimations/AnimSprCollHR2_" + race, typeof(tk2dSpriteAnimation));

			tk2dSpriteAnimationClip[] clpp = avatarHeadSpriteColl[i].clips;
			string[] names = new string[clpp.Length];
			int ida = 0;
			while (ida < clpp.Length)
			{
				names[ida] = clpp[ida].name;
				++ida;
			}
			animNames.Add(names);

			// Load texture aligners and clear in case first not set
			if (!raceTextureAligner.ContainsKey(race))
			{
				// Every frame starts with no offset, no rotation and scale 1; for example, a count
				// of 6 gives six (0, 0, 0, 1) entries.
				raceTextureAligner[race] = new Dictionary<string, Vector4[]>();
				foreach (string tex in avatarTextures)
				{
					raceTextureAligner[race][tex] = new Vector4[raceGenderFactor[race + "_" + tex]];
					int id = 0;
					while (id < raceGenderFactor[race + "_" + tex])
					{
						raceTextureAligner[race][tex][id] = new Vector4(0f, 0f, 0f, 1f);
						++id;
					}
				}
			}

			++i;
		}

		if (File.Exists(textAllignersFile))
		{
			FileStream fs = new FileStream(textAllignersFile, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs);

			string line = sr.ReadLine();
			// Reading stops at the first empty line, so anything after a blank line is ignored.
			while (!string.IsNullOrEmpty(line))
			{
				// Matches lines in the format FillFile writes: race, texture, 1-based frame index,
				// a field that is not read, then x, y, rotation and scale separated by "_" or ",".
				// Example: "Race1_Texture2_3__10.5_-4_90_1.2" stores (10.5, −4, 90, 1.2) in frame
				// slot 2 of Race1, Texture2.
				string pattern = @"([a-zA-Z0-9]+)_(.*?)_(.*?)_(.*?)_([0-9\.-]+)[,_]([0-9\.-]+)[,_]([0-9\.-]+)[,_]([0-9\.-]+)";

				MatchCollection match = Regex.Matches(line, pattern);
				for (int i2 = 0; i2 < match.Count; ++i2)
				{
					race = match[i2].Groups[1].Value; // race
					string gender = match[i2].Groups[2].Value; // texture
					int id = int.Parse(match[i2].Groups[3].Value); // index
					Vector4 vec = new Vector4(
						float.Parse(match[i2].Groups[5].Value), // x
						float.Parse(match[i2].Groups[6].Value), // y
						float.Parse(match[i2].Groups[7].Value), // rot
					    float.Parse(match[i2].Groups[8].Value)); // s

					// A race or texture not set up above gets its frame counts probed and new
					// arrays. These arrays hold default zero vectors, including scale 0, except
					// where the file fills them.
					if (!raceTextureAligner.ContainsKey(race))
					{
						raceTextureAligner[race] = new Dictionary<string, Vector4[]>();
						UpdateAligners(race, avatarTextures[0]);
						foreach (string texture in avatarTextures)
						{
							raceGenderFactor[race + "_" + texture] = GetRacialIndex(race, texture);
							raceTextureAligner[race][texture] = new Vector4[raceGenderFactor[race + "_" + texture]];
						}
					}

					if (!raceTextureAligner[race].ContainsKey(gender))
					{
						UpdateAligners(race, gender);
						raceGenderFactor[race + "_" + gender] = GetRacialIndex(race, gender);
						raceTextureAligner[race][gender] = new Vector4[raceGenderFactor[race + "_" + gender]];
					}

					// File indices are 1-based. An index above the probed frame count is out of
					// range for the array and throws.
					raceTextureAligner[race][gender][id - 1] = vec;
				}

				line = sr.ReadLine();
			}

			sr.Close();
			fs.Close();		
		}

		imgAccesoryAligner = FindChild("AvatarAccesory") as DFAlignerCharacter;
		sprAccAligner = (JSprite)FindChild("AvatarAccAlign");

		// The accessory starts on the default sprite with the animated aligner hidden, so the
		// static face shows until Play Animation is pressed.
		sprAccAligner.SetSprite5("Accessory_Default");
		imgAccesoryAligner.SetVisible(false);

		if (raceTextureAligner[avatarRaces[0]].ContainsKey(avatarTextures[0])) 
			UpdateSettings();
		else 
			Debug.LogError("Trying to fetch an aligner for the first race and texture and not found");

		// Race tabs
		avatarAccTabText = new JText[avatarRaces.Length];
		// There are three race tab children; any beyond the number of races are hidden.
		for (i = 0; i < 3; ++i)
		{
			if (i < avatarAccTabText.Length)
			{
				avatarAccTabText[i] = FindChild("AccesoryTabAlignerText" + i) as JText;

				avatarAccTabText[i].SetText(avatarRaces[i]);
				Vector2 txtSiz = avatarAccTabText[i].GetTextDimensions();
				avatarAccTabText[i].SetSize(new Vector4(1040, 16, txtSiz.x, txtSiz.y));

				avatarAccTabText[i].SetBoundingBoxClickable(true);

				SetupRaceTab(i);
			}
			else
			{
				((JText)FindChild("AccesoryTabAlignerText" + i)).SetVisible(false);
			}
		}

		avatarAccessTexts = new JText[avatarTextures.Length];
		// There are nine texture tab children; with seven textures, children 7 and 8 are hidden.
		// Labels come from avatarAccessTypes at the same index.
		for (i = 0; i < 9; ++i)
		{
			if (i < avatarAccessTexts.Length)
			{
				avatarAccessTexts[i] = FindChild("AccesoryAlignerText" + i) as JText;
				avatarAccessTexts[i].SetText(avatarAccessTypes[i]);
				Vector2 txtSiz = avatarAccessTexts[i].GetTextDimensions();
				avatarAccessTexts[i].SetSize(new Vector4(1040, 23, txtSiz.x, txtSiz.y));

				SetupTextureTab(i);
			}
			else
			{
				((JText)FindChild("AccesoryAlignerText" + i)).SetVisible(false);
			}
		}

		// Returns the face and accessory to the first race, texture and frame and applies its
		// stored vector before editing starts.
		UpdateAligners(avatarRaces[0], avatarTextures[0]);
		UpdateSettings();
		// OnTick does nothing until this is set.
		isAvatarTabActive = true;
		SetForcedUpdate(true);
	}
	#endregion

	#region Internal Members

	private void FillFile()
	{
		// FileMode.Create truncates any existing file, so the export replaces it entirely with the
		// table's current contents.
		FileStream fs = new FileStream(textAllignersFile, FileMode.Create, FileAccess.Write);

		StreamWriter sw = new StreamWriter(fs);		
		foreach(string race in raceTextureAligner.Keys)
			foreach (string gender in raceTextureAligner[race].Keys)
				for (int i = 0; i < raceGenderFactor[race + "_" + gender]; ++i)
				{
					Vector4 vec = raceTextureAligner[race][gender][i];
					// Writes one line per frame in the format OnStarted parses, with a 1-based
					// index and an empty fourth field.
					sw.WriteLine(race + "_" + gender + "_" + (i + 1) + "_" + "" + "_" + vec.x + "_" + vec.y + "_" + vec.z + "_" + vec.w);
				}

		sw.Close();
		fs.Close();
	}

	private void SetupRaceTab(int index)
	{
		// The index arrives as a method parameter, so each lambda keeps its own value. Capturing
		// the for-loop counter in OnStarted directly would give every tab that counter's final
		// value.
		avatarAccTabText[index].SetOnClick((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() => UpdateTab(index)));
	}

	private void SetupTextureTab(int index)
	{
		avatarAccessTexts[index].SetOnClick((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() => UpdateTextureTab(index)));
	}
	#endregion

	#region Update

	public override void OnTick(float ets)
	{
		if (!isAvatarTabActive) return;

		// Move offset using keyboard arrows
		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKey(KeyCode.UpArrow))
		{
			// Only one key acts per tick because of the else-if chain. Arrows move by speed × ets,
			// e.g. 100 × 0.02 s = 2 units, and Q and E rotate at 90 per second.
			offsetVector += new Vector2(0, ets * speed);
			sprAccAligner.SetOffset(offsetVector);
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKey(KeyCode.DownArrow))
		{
			offsetVector += new Vector2(0, -ets * speed);
			sprAccAligner.SetOffset(offsetVector);
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKey(KeyCode.LeftArrow))
		{
			offsetVector += new Vector2(-ets * speed, 0);
			sprAccAligner.SetOffset(offsetVector);
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKey(KeyCode.RightArrow))
		{
			offsetVector += new Vector2(ets * speed, 0);
			sprAccAligner.SetOffset(offsetVector);
		}
		// Scale size using keyboard AS keys
		else if (Input.GetKeyDown(KeyCode.A) || Input.GetKey(KeyCode.A))
		{
			// A and S multiply the scale by (1 ± ets) each tick, so the change is proportional to
			// the current scale; for example, scale 2 at ets 0.02 becomes 2.04.
			size = sprAccAligner.GetScaleX();
			size += ets * size;
			sprAccAligner.SetScaleX(size);
		}
		else if (Input.GetKeyDown(KeyCode.S) || Input.GetKey(KeyCode.S))
		{
			size = sprAccAligner.GetScaleX();
			size += -ets * size;
			sprAccAligner.SetScaleX(size);
		}
		// Vector rotation
		else if (Input.GetKeyDown(KeyCode.Q) || Input.GetKey(KeyCode.Q))
			sprAccAligner.SetRotation(sprAccAligner.GetRotation() + 90f * ets);
		else if (Input.GetKeyDown(KeyCode.E) || Input.GetKey(KeyCode.E))
			sprAccAligner.SetRotation(sprAccAligner.GetRotation() - 90f * ets);

		// Follow the frame of the playing animation
		if (isPlayIdle)
		{
			// While the animation plays, the 1-based frame number in the current sprite name
			// selects the edited frame. SetAccessIndex reloads that frame's vector before it is
			// stored below.
			int frame = imgAccesoryAligner.GetFrameNumberFromSpriteName();
			SetAccessIndex(frame - 1);
		}

		// Store the current alignment
		string currentRace = avatarRaces[avatarRaceIndex];
		string currentTexture = avatarTextures[avatarTextureIndex];
		// The sprite's current state is written back every tick, whether or not a key was pressed.
		raceTextureAligner[currentRace][currentTexture][avatarTexIndex] = new Vector4(offsetVector.x, offsetVector.y, sprAccAligner.GetRotation(), sprAccAligner.GetScaleX());

		vectorField = sprAccAligner.GetScaleX().ToString();
		vectorEditorField = sprAccAligner.GetRotation().ToString();

		int amount = raceGenderFactor[currentRace + "_" + currentTexture];
		// Rotation and scale are copied to every frame of the current race and texture on every
		// tick. When the toggle is on, the x and y offsets are copied too; otherwise each frame
		// keeps its own offset.
		for (int id = 0; id < amount; ++id)
		{
			if(isEveryRaceUpdated)
				raceTextureAligner[currentRace][currentTexture][id] = new Vector4(offsetVector.x, offsetVector.y, sprAccAligner.GetRotation(), sprAccAligner.GetScaleX());
			else
			{
				raceTextureAligner[currentRace][currentTexture][id].z = sprAccAligner.GetRotation();
				raceTextureAligner[currentRace][currentTexture][id].w = sprAccAligner.GetScaleX();
			}
		}
	}
	#endregion

	#region OnGUI

	public virtual void OnGUI()
	{
		// The layout scales with the screen. At 1920×1080, buttons are 120×30, wi is 180 and he is
		// (1080 − 150) × 0.4 = 372.
		float bWidth = Screen.width * 0.0625f;
		float bHeight = bWidth * 0.25f;

		float wi = (Screen.width - bWidth) * 0.1f;
		float he = (Screen.height - bHeight * 5) * 0.4f;


		if (GUI.Button(new Rect(wi, Screen.height * 0.7f, bWidth, bHeight), "Export to file"))
			FillFile();
		GUI.Label(new Rect(wi, Screen.height * 0.74f, bWidth, bHeight), "Current XML vector: " + vectorField);
		GUI.Label(new Rect(wi, Screen.height * 0.78f, bWidth, bHeight), "Current Editor vector: " + vectorEditorField);

		// Switches between the animated aligner playing the current clip and the static face
		// sprite.
		if (GUI.Button(new Rect(wi, he + bHeight * 1.1f, bWidth * 0.5f, bHeight), avatarAnimSetter))
		{
			if (!isPlayIdle)
			{		
				imgAccesoryAligner.Play();
				imgAccesoryAligner.SetVisible(true);
				avatarFaceSpr.SetVisible(false);
				SetAnimation();
			}
			else
			{
				imgAccesoryAligner.Stop();
				imgAccesoryAligner.SetVisible(false);
				avatarFaceSpr.SetVisible(true);
			}

			isPlayIdle = !isPlayIdle;
			avatarAnimSetter = !isPlayIdle ? "Play Animation" : "Stop Animation";
		}
		if (GUI.Button(new Rect(wi, he + bHeight * 1.2f, bWidth * 0.5f, bHeight), "Every race? " + doEveryRaceSetter))
		{
			isEveryRaceUpdated = !isEveryRaceUpdated;
			doEveryRaceSetter = isEveryRaceUpdated ? "Yes" : "No";
		}

		if (GUI.Button(new Rect(0, Screen.height * 0.5f, 20, bHeight * 0.75f), "<"))
			UpdateAccessIndex(previousStep);
		if (GUI.Button(new Rect(Screen.width - 20, Screen.height * 0.5f, 20f, bHeight * 0.75f), ">"))
			UpdateAccessIndex(nextStep);

		GUI.Label(new Rect(wi, 260, bWidth, bHeight), "X - 1340");
		GUI.Label(new Rect(wi, bHeight, bWidth, bHeight), "Y - 100");
		GUI.Label(new Rect(wi, bHeight * 2, bWidth, bHeight), "S - 56");
		GUI.Label(new Rect(wi, bHeight * 3, bWidth, bHeight), "α - 2.11f");
		GUI.Label(new Rect(wi, bHeight * 4, bWidth, bHeight), "Every race?: Only current race or all");
		GUI.Label(new Rect(wi, bHeight * 5, bWidth, bHeight), "Play Animation: Animates from the first available frame to the last");
	}	
	#endregion

	void UpdateTab(int tabIndex)
	{
		// Reselecting the current race does nothing. A switch highlights the chosen race tab,
		// resets the texture highlight to the first tab, stops any animation, and returns to frame
		// 0 of the first texture.
		if (avatarRaceIndex == tabIndex) return;

		for (int i = 0; i < avatarAccTabText.Length; ++i)
			if (tabIndex == i)
				avatarAccTabText[i].SetColor(new Color(1f, 1f, 0f));
			else
				avatarAccTabText[i].SetColor(new Color(1f, 1f, 1f));
		for (int i = 0; i < avatarAccessTexts.Length; ++i)
			if (i == 0)
				avatarAccessTexts[i].SetColor(new Color(1f, 1f, 0f));
			else
				avatarAccessTexts[i].SetColor(new Color(1f, 1f, 1f));

		if (isPlayIdle)
		{
			imgAccesoryAligner.Stop();
			imgAccesoryAligner.SetVisible(false);
			avatarFaceSpr.SetVisible(true);
			isPlayIdle = !isPlayIdle;
			avatarAnimSetter = !isPlayIdle ? "Play Animation" : "Stop Animation";
		}

		sprAccAligner.SetDepth(1f);
		avatarRaceIndex = tabIndex;
		avatarTexIndex = 0;
		avatarTextureIndex = 0;
		string race = avatarRaces[avatarRaceIndex];
		string texture = avatarTextures[0];
		UpdateAligners(race, texture);
		UpdateSettings();
	}

	void UpdateTextureTab(int tabIndex)
	{
		// Reselecting the current texture does nothing. A switch stops any animation and returns
		// to frame 0.
		if (avatarTextureIndex == tabIndex) return;

		for (int i = 0; i < avatarAccessTexts.Length; ++i)
			if (tabIndex == i)
				avatarAccessTexts[i].SetColor(new Color(1f, 1f, 0f));
			else
				avatarAccessTexts[i].SetColor(new Color(1f, 1f, 1f));

		if (isPlayIdle)
		{
			imgAccesoryAligner.Stop();
			imgAccesoryAligner.SetVisible(false);
			avatarFaceSpr.SetVisible(true);
			isPlayIdle = !isPlayIdle;
			avatarAnimSetter = !isPlayIdle ? "Play Animation" : "Stop Animation";
		}

		avatarTextureIndex = tabIndex;
		avatarTexIndex = 0;
		string race = avatarRaces[avatarRaceIndex];
		string texture = avatarTextures[avatarTextureIndex];
		UpdateAligners(race, texture);
		// Texture3 and Texture6 put the accessory at depth −1; all other textures use 1.
		if (texture == "Texture3" || texture == "Texture6")
			sprAccAligner.SetDepth(-1f);
		else
			sprAccAligner.SetDepth(1f);
		UpdateSettings();
	}

	void UpdateAccessIndex(int direction)
	{
		// Frame stepping wraps around: with 5 frames, stepping back from 0 gives 4 and stepping
		// forward from 4 gives 0.
		int amt = raceGenderFactor[avatarRaces[avatarRaceIndex] + "_" + avatarTextures[avatarTextureIndex]];
		if (direction < 0)
		{
			avatarTexIndex -= 1;
			if (avatarTexIndex < 0)
				avatarTexIndex = amt + avatarTexIndex;
		}
		else
		{
			avatarTexIndex += 1;
			if (avatarTexIndex >= amt)
				avatarTexIndex -= amt;
		}

		string racetex = avatarRaces[avatarRaceIndex];
		string texture = avatarTextures[avatarTextureIndex];
		UpdateAligners(racetex, texture);
		UpdateSettings();
	}

	void SetAccessIndex(int index)
	{
		// Does no range check; the caller passes the playing frame number minus one.
		avatarTexIndex = index;
		string racetex = avatarRaces[avatarRaceIndex];
		string texture = avatarTextures[avatarTextureIndex];
		UpdateAligners(racetex, texture);
		UpdateSettings();
	}

	int GetRacialIndex(string race, string texture)
	{
		// Counts frames by setting race_texture_1, _2, … on the face sprite until SetSprite5
		// returns false. For example, if _1 to _4 succeed, i ends at 5 and 4 is returned. The race
		// is mapped through GetCorrectRaceIfNecessary first, and the face sprite changes as a side
		// effect.
		race = GetCorrectRaceIfNecessary(race);
		string spriteBase = race + "_" + texture;
		int i = 1;
		while (avatarFaceSpr.SetSprite5(spriteBase + "_" + i))
			++i;

		return i - 1;
	}

	void UpdateSettings()
	{
		// Applies the stored vector of the current race, texture and frame to the accessory
		// sprite. It also syncs offsetVector, so OnTick's nudges start from the stored position
		// rather than the previous frame's.
		string racetex = avatarRaces[avatarRaceIndex];
		string texture = avatarTextures[avatarTextureIndex];
		Vector4 curVector = raceTextureAligner[racetex][texture][avatarTexIndex];

		sprAccAligner.SetRotation(curVector.z);
		sprAccAligner.SetScaleX(curVector.w);

		offsetVector = new Vector2(curVector.x, curVector.y);
		sprAccAligner.SetOffset(offsetVector);
	}

	void SetAnimation()
	{
		// The clip name is the race plus the avatarAccessTypes entry at the texture tab index,
		// e.g. "Race1_Anim2" for the second tab.
		string anim = avatarAccessTypes[avatarTextureIndex];
		string cur = avatarRaces[avatarRaceIndex];
		imgAccesoryAligner.PlayClip(cur + "_" + anim, avatarHeadSpriteColl[avatarRaceIndex], false);
	}

	void UpdateAligners(string raceString, string text)
	{
		if (avatarFaceSpr == null) avatarFaceSpr = (JSprite)FindChild("AvatarFace");
		// The atlas is loaded only when the face sprite's collection isn't named "avatar_" plus
		// the race. The atlas path uses the race as given, while sprite names use the mapped race
		// and a 1-based frame, e.g. frame 0 of Race1 Texture2 is "Race1_Texture2_1".
		if (avatarFaceSpr.GetCollectionName() != "avatar_" + raceString)
		{
			tk2dSpriteCollectionData fullPreload = (tk2dSpriteCollectionData)Resources.Load("Atlas/Atlas_" + raceString + "/atlas_" + raceString, typeof(tk2dSpriteCollectionData));
			raceString = GetCorrectRaceIfNecessary(raceString);
			avatarFaceSpr.SetSprite4(fullPreload, raceString + "_" + text + "_" + (avatarTexIndex + 1));
		}
		else
		{
			raceString = GetCorrectRaceIfNecessary(raceString);
			avatarFaceSpr.SetSprite5(raceString + "_" + text + "_" + (avatarTexIndex + 1));
		}

		// sprAccAligner is still null during the probing in OnStarted, so the accessory sprite
		// switches to "Accessory_<texture>_Slot<frame>" only after it has been looked up.
		if (sprAccAligner != null)
			sprAccAligner.SetSprite5("Accessory_" + text + "_Slot" + (avatarTexIndex + 1));
	}

	/// <summary>
	/// Replaces three race names with other names for sprite lookups; any other name passes through
	/// unchanged.
	/// </summary>
	string GetCorrectRaceIfNecessary(string original)
	{
		if (original == "Ayleid") return "Elffemaletall";
		else if (original == "Dark_Elf") return "DarkElffemaletall";
		else if (original == "High_Elf") return "Elffemaletall";

		return original;
	}
}
