/*
 * Edits per-clip sprite offsets: stored offsets are read from a text file, on-screen labels pick a
 * character and one of its clips, held keys nudge the shown character, and the offsets are written
 * back. OnStarted loads the file into the nested offsets map, sets up the labels, loads each
 * character's tk2dSpriteAnimation and collects its clip names, then calls SelectCharacter. Each
 * selection callback first stores the working offset under the selection being left, then loads
 * the new clip's offset. offset, selectedCharacter and selectedClip are shared by every callback,
 * and SaveOffsets rewrites the whole file from the map.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text.RegularExpressions;
using Regex = System.Text.RegularExpressions.Regex;
using Core;

[System.Serializable]
public class DFAligner : JObject {
  /// <summary>
  /// Path of the offsets file; it is read once in OnStarted and fully overwritten by every
  /// SaveOffsets call.
  /// </summary>
  private string coordinatesFile;
  private string[] characterNames;
  private float moveSpeed;
  private DFAlignerCharacter character;
  private JText[] characterButtons;
  private JText[] animationButtons;
  private tk2dSpriteAnimation[] animations;
  /// <summary>
  /// Clip names per character, in the same order as characterNames and animations, so
  /// clipNames[selectedCharacter][selectedClip] is the clip being edited.
  /// </summary>
  private List<string[]> clipNames;
  private int selectedCharacter;
  private int selectedClip;
  private bool ready;
  /// <summary>
  /// Working offset of the selected clip; OnTick changes it, but it is copied into offsets only
  /// when a selection changes.
  /// </summary>
  private UnityEngine.Vector2 offset;
  /// <summary>
  /// Maps character name to clip name to offset. Every entry of characterNames gets an inner map in
  /// OnStarted, so lookups by the selected character always find one.
  /// </summary>
  private Dictionary<string, Dictionary<string, UnityEngine.Vector2>> offsets;
  /// <summary>
  /// Sets the three character names and the starting values from loader lookups; OnStarted relies
  /// on characterNames being filled here.
  /// </summary>
  public DFAligner() {
    coordinatesFile = SecondaryResourceLoader.bxs(5078);
    string[] names = new string[EmbeddedResourceLoader.bxn(6265)];
    names[EmbeddedResourceLoader.bxn(6269)] = SecondaryResourceLoader.bxs(5161);
    names[EmbeddedResourceLoader.bxn(6273)] = SecondaryResourceLoader.bxs(5174);
    names[EmbeddedResourceLoader.bxn(6277)] = SecondaryResourceLoader.bxs(5193);
    characterNames = names;
    moveSpeed = EmbeddedResourceLoader.bxn(6281);
    selectedCharacter = EmbeddedResourceLoader.bxn(6285);
    selectedClip = EmbeddedResourceLoader.bxn(6289);
    offset = new UnityEngine.Vector2((float) EmbeddedResourceLoader.bxn(6293), (float) EmbeddedResourceLoader.bxn(6297));
  }
  public override void OnStarted() {
    FileStream stream;
    StreamReader reader;
    string line;
    string pattern;
    MatchCollection matches;
    int m;
    string characterName;
    string clipName;
    UnityEngine.Vector2 position;
    UnityEngine.Vector2 size;
    int index;
    tk2dSpriteAnimationClip[] clips;
    string[] names;
    int c;
    offsets = new Dictionary<string, Dictionary<string, UnityEngine.Vector2>>();
    stream = new FileStream(coordinatesFile, (FileMode) EmbeddedResourceLoader.bxn(5949), (FileAccess) EmbeddedResourceLoader.bxn(5953));
    reader = new StreamReader(stream);
    // Inner maps are created before the file is read, so characters missing from the file still
    // have a map for callbacks to store offsets in.
    foreach (string name in characterNames) {
      if (! offsets.ContainsKey(name)) offsets[name] = new Dictionary<string, UnityEngine.Vector2>();
    }
    line = reader.ReadLine();
    // Reading stops at end of file or at the first empty line; any lines after an empty line are
    // not read.
    while (! string.IsNullOrEmpty(line)) {
      pattern = SecondaryResourceLoader.bxs(4951);
      matches = Regex.Matches(line, pattern);
      // One line may hold several matches. Each match gives a character, clip, x and y from its
      // groups, and a repeated character-clip pair overwrites the earlier value.
      for (m = EmbeddedResourceLoader.bxn(5957); m < matches.Count; m += EmbeddedResourceLoader.bxn(5977)) {
        characterName = matches[m].Groups[EmbeddedResourceLoader.bxn(5961)].Value;
        clipName = matches[m].Groups[EmbeddedResourceLoader.bxn(5965)].Value;
        float x = float.Parse(matches[m].Groups[EmbeddedResourceLoader.bxn(5969)].Value);
        float y = float.Parse(matches[m].Groups[EmbeddedResourceLoader.bxn(5973)].Value);
        position = new UnityEngine.Vector2(x, y);
        // Characters found in the file but not in characterNames still get a map, so SaveOffsets
        // writes them back as they were.
        if (! offsets.ContainsKey(characterName)) offsets[characterName] = new Dictionary<string, UnityEngine.Vector2>();
        offsets[characterName][clipName] = position;
      }
      line = reader.ReadLine();
    }
    reader.Close();
    stream.Close();
    JText saveLabel = FindChild(SecondaryResourceLoader.bxs(5044)) as JText;
    size = saveLabel.GetTextDimensions();
    saveLabel.SetSize(new Vector4((float) EmbeddedResourceLoader.bxn(5981), (float) EmbeddedResourceLoader.bxn(5985), size.x, size.y));
    saveLabel.SetBoundingBoxClickable(EmbeddedResourceLoader.bxn(5989) != 0);
    ((JObject) saveLabel).__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(() => {
      // Runs through the callback given to the save label: it restarts the label's tween effect as
      // feedback, then writes the map as it stands. offset is copied into the map only by the
      // selection callbacks.
      saveLabel.ClearEffects();
      saveLabel.AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(6301), EmbeddedResourceLoader.ste(6305)));
      SaveOffsets();
    }));
    character = FindChild(SecondaryResourceLoader.bxs(3186)) as DFAlignerCharacter;
    character.Play();
    characterButtons = new JText[characterNames.Length];
    animations = new tk2dSpriteAnimation[characterNames.Length];
    clipNames = new List<string[]>();
    // For each character this sets the label's text, position, clickable bounds and callback, then
    // loads its animation. Y is a base minus a step times index. With a base of 200 and a step of
    // 30, the label at index 2 sits at 140.
    for (index = EmbeddedResourceLoader.bxn(5993); index < characterButtons.Length; index += EmbeddedResourceLoader.bxn(6057)) {
      characterButtons[index] = FindChild(SecondaryResourceLoader.bxs(3328) + index) as JText;
      characterButtons[index].SetText(characterNames[index]);
      characterButtons[index].SetPosition(new Vector4((float) EmbeddedResourceLoader.bxn(5997), (float) EmbeddedResourceLoader.bxn(6001), (float) EmbeddedResourceLoader.bxn(6005), (float) (EmbeddedResourceLoader.bxn(6009) - EmbeddedResourceLoader.bxn(6013) * index)));
      size = characterButtons[index].GetTextDimensions();
      characterButtons[index].SetSize(new Vector4((float) EmbeddedResourceLoader.bxn(6017), (float) EmbeddedResourceLoader.bxn(6021), size.x, size.y));
      characterButtons[index].SetBoundingBoxClickable(EmbeddedResourceLoader.bxn(6025) != 0);
      BindCharacterButton(index);
      // The animation asset is found from a fixed prefix plus the character name. It must exist,
      // because its clips are read a few lines below.
      animations[index] = (tk2dSpriteAnimation) Resources.Load(SecondaryResourceLoader.bxs(2873) + characterNames[index], typeof(tk2dSpriteAnimation));
      Debug.Log(characterNames[index] + SecondaryResourceLoader.bxs(435) + animations[index]);
      characterButtons[index] = FindChild(SecondaryResourceLoader.bxs(3328) + index) as JText;
      // The label is fetched again by the same child name and positioned again; this later
      // position is the one that stays.
      characterButtons[index].SetPosition(new Vector4((float) EmbeddedResourceLoader.bxn(6029), (float) EmbeddedResourceLoader.bxn(6033), (float) EmbeddedResourceLoader.bxn(6037), (float) (EmbeddedResourceLoader.bxn(6041) - EmbeddedResourceLoader.bxn(6045) * index)));
      clips = animations[index].clips;
      names = new string[clips.Length];
      for (c = EmbeddedResourceLoader.bxn(6049); c < clips.Length; c += EmbeddedResourceLoader.bxn(6053)) names[c] = clips[c].name;
      // Entries are added in index order, so clipNames[index] lines up with characterNames[index].
      clipNames.Add(names);
    }
    // A fixed pool of clip labels is reused for whichever character is selected; SelectCharacter
    // fills and shows as many labels as that character has clips.
    animationButtons = new JText[EmbeddedResourceLoader.bxn(6061)];
    for (index = EmbeddedResourceLoader.bxn(6065); index < animationButtons.Length; index += EmbeddedResourceLoader.bxn(6089)) {
      animationButtons[index] = FindChild(SecondaryResourceLoader.bxs(3351) + index) as JText;
      animationButtons[index].SetPosition(new Vector4((float) EmbeddedResourceLoader.bxn(6069), (float) EmbeddedResourceLoader.bxn(6073), (float) EmbeddedResourceLoader.bxn(6077), (float) (EmbeddedResourceLoader.bxn(6081) - EmbeddedResourceLoader.bxn(6085) * index)));
    }
    SelectCharacter(EmbeddedResourceLoader.bxn(6093));
    // ready is set only after all setup, so OnTick ignores keys until the character, labels and
    // clip lists exist.
    ready = EmbeddedResourceLoader.bxn(6097) != 0;
    SetForcedUpdate(EmbeddedResourceLoader.bxn(6101) != 0);
  }
  /// <summary>
  /// Checks four keys in order and applies only the first one pressed or held, because each branch
  /// returns. The step is delta*moveSpeed, so movement follows time rather than frame count. With
  /// delta 0.02 and moveSpeed 100, one frame moves y by 2. The new offset is passed to the
  /// character at once.
  /// </summary>
  public override void OnTick(float delta) {
    if (! ready) {
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3374)) || Input.GetKey(SecondaryResourceLoader.bxs(3374))) {
      offset = offset + new Vector2((float) EmbeddedResourceLoader.bxn(6105), delta * moveSpeed);
      character.SetOffset(offset);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3377)) || Input.GetKey(SecondaryResourceLoader.bxs(3377))) {
      offset = offset + new Vector2((float) EmbeddedResourceLoader.bxn(6109), -delta * moveSpeed);
      character.SetOffset(offset);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3380)) || Input.GetKey(SecondaryResourceLoader.bxs(3380))) {
      offset = offset + new Vector2(-delta * moveSpeed, (float) EmbeddedResourceLoader.bxn(6113));
      character.SetOffset(offset);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3383)) || Input.GetKey(SecondaryResourceLoader.bxs(3383))) {
      offset = offset + new Vector2(delta * moveSpeed, (float) EmbeddedResourceLoader.bxn(6117));
      character.SetOffset(offset);
      return ;
    }
  }
  /// <summary>
  /// A separate call per index gives each callback its own copy of index. The callback stores the
  /// working offset under the current character and clip before switching, so key edits survive the
  /// switch.
  /// </summary>
  private void BindCharacterButton(int index) {
    ((JObject) characterButtons[index]).__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(() => {
      Dictionary<string, UnityEngine.Vector2> characterOffsets = offsets[characterNames[selectedCharacter]];
      characterOffsets[clipNames[selectedCharacter][selectedClip]] = offset;
      SelectCharacter(index);
    }));
  }
  /// <summary>
  /// Returns early if the index is already selected. Otherwise it highlights the chosen label,
  /// plays the character's base clip from its animation asset, refills the clip labels and selects
  /// a clip.
  /// </summary>
  private void SelectCharacter(int index) {
    if (selectedCharacter == index) return ;
    selectedCharacter = index;
    int b;
    for (b = EmbeddedResourceLoader.bxn(6121); b < characterButtons.Length; b += EmbeddedResourceLoader.bxn(6149)) if (selectedCharacter == b) characterButtons[b].SetColor(new Color((float) EmbeddedResourceLoader.bxn(6125), (float) EmbeddedResourceLoader.bxn(6129), (float) EmbeddedResourceLoader.bxn(6133))); else characterButtons[b].SetColor(new Color((float) EmbeddedResourceLoader.bxn(6137), (float) EmbeddedResourceLoader.bxn(6141), (float) EmbeddedResourceLoader.bxn(6145)));
    character.PlayClip(characterNames[index] + SecondaryResourceLoader.bxs(5067), animations[index], EmbeddedResourceLoader.bxn(6153) != 0);
    UnityEngine.Vector2 size;
    // The character's clip count must not exceed animationButtons.Length, because this loop
    // indexes the label pool by clip number.
    for (b = EmbeddedResourceLoader.bxn(6157); b < clipNames[index].Length; b += EmbeddedResourceLoader.bxn(6189)) {
      animationButtons[b].SetVisible(EmbeddedResourceLoader.bxn(6161) != 0);
      animationButtons[b].SetColor(new Color((float) EmbeddedResourceLoader.bxn(6165), (float) EmbeddedResourceLoader.bxn(6169), (float) EmbeddedResourceLoader.bxn(6173)));
      animationButtons[b].SetText(clipNames[index][b]);
      size = animationButtons[b].GetTextDimensions();
      animationButtons[b].SetSize(new Vector4((float) EmbeddedResourceLoader.bxn(6177), (float) EmbeddedResourceLoader.bxn(6181), size.x, size.y));
      animationButtons[b].SetBoundingBoxClickable(EmbeddedResourceLoader.bxn(6185) != 0);
      BindAnimationButton(b);
    }
    // Unused labels are hidden and their callback is set to null, so a label left over from the
    // previous character cannot change the selection.
    for (b = clipNames[index].Length; b < animationButtons.Length; b += EmbeddedResourceLoader.bxn(6197)) {
      animationButtons[b].SetVisible(EmbeddedResourceLoader.bxn(6193) != 0);
      ((JObject) animationButtons[b]).__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable) null);
    }
    // selectedClip is reset before SelectClip is called, so SelectClip's same-index check compares
    // against the reset value, not the previous character's clip.
    selectedClip = EmbeddedResourceLoader.bxn(6201);
    SelectClip(EmbeddedResourceLoader.bxn(6205));
  }
  /// <summary>
  /// Works like BindCharacterButton: it stores the working offset under the clip being left, then
  /// switches clips.
  /// </summary>
  private void BindAnimationButton(int index) {
    ((JObject) animationButtons[index]).__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(() => {
      Dictionary<string, UnityEngine.Vector2> characterOffsets = offsets[characterNames[selectedCharacter]];
      characterOffsets[clipNames[selectedCharacter][selectedClip]] = offset;
      SelectClip(index);
    }));
  }
  /// <summary>
  /// Selecting the clip that is already selected does nothing. Otherwise it highlights the label,
  /// plays the clip, loads the stored offset or records a default, applies it and saves. Every clip
  /// change therefore rewrites the whole file.
  /// </summary>
  private void SelectClip(int index) {
    if (selectedClip == index) {
      return ;
    }
    selectedClip = index;
    int b;
    for (b = EmbeddedResourceLoader.bxn(6209); b < animationButtons.Length; b += EmbeddedResourceLoader.bxn(6237)) if (selectedClip == b) animationButtons[b].SetColor(new Color((float) EmbeddedResourceLoader.bxn(6213), (float) EmbeddedResourceLoader.bxn(6217), (float) EmbeddedResourceLoader.bxn(6221))); else animationButtons[b].SetColor(new Color((float) EmbeddedResourceLoader.bxn(6225), (float) EmbeddedResourceLoader.bxn(6229), (float) EmbeddedResourceLoader.bxn(6233)));
    character.PlayClip(clipNames[selectedCharacter][index]);
    Dictionary<string, UnityEngine.Vector2> characterOffsets = offsets[characterNames[selectedCharacter]];
    // If the clip has no stored offset, a default is written into the map, so the next save
    // includes an entry for it.
    if (characterOffsets.ContainsKey(clipNames[selectedCharacter][index])) offset = characterOffsets[clipNames[selectedCharacter][index]]; else {
      characterOffsets[clipNames[selectedCharacter][index]] = new UnityEngine.Vector2((float) EmbeddedResourceLoader.bxn(6241), (float) EmbeddedResourceLoader.bxn(6245));
      offset = new UnityEngine.Vector2((float) EmbeddedResourceLoader.bxn(6249), (float) EmbeddedResourceLoader.bxn(6253));
    }
    character.SetOffset(offset);
    SaveOffsets();
  }
  /// <summary>
  /// Overwrites coordinatesFile with one line per character-clip pair: name, clip, x and y joined
  /// by one separator. The pattern in OnStarted must match this layout for the file to load back.
  /// </summary>
  private void SaveOffsets() {
    FileStream stream = new FileStream(coordinatesFile, (FileMode) EmbeddedResourceLoader.bxn(6257), (FileAccess) EmbeddedResourceLoader.bxn(6261));
    StreamWriter writer = new StreamWriter(stream);
    // Lines are written in the map's enumeration order, so the file order is not tied to
    // characterNames.
    foreach (string characterName in offsets.Keys) {
      Dictionary<string, UnityEngine.Vector2> characterOffsets = offsets[characterName];
      foreach (string clipName in characterOffsets.Keys) {
        UnityEngine.Vector2 position = characterOffsets[clipName];
        writer.WriteLine(characterName + SecondaryResourceLoader.bxs(435) + clipName + SecondaryResourceLoader.bxs(435) + position.x + SecondaryResourceLoader.bxs(435) + position.y);
      }
    }
    writer.Close();
    stream.Close();
  }
}
