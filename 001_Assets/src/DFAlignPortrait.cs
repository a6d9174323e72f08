/*
 * Lets a user line up a portrait sprite by hand and preview animations on a second sprite. Each
 * tick, while ready, the first held key either nudges the portrait's offset, scales it, or steps a
 * value read through __n7853e8856e95cdad7cea9b99 and written through __ndbe99992560260fee220d8e5.
 * An immediate-mode GUI lists the animation names; picking one loads its sprite collection into
 * the index sprite. OnStarted must run before OnTick, since it finds both child sprites and sets
 * the ready flag. portraitOffset is the running total the movement keys add to, and it is pushed
 * to the sprite after every change.
 */
using UnityEngine;
using Core;

[System.Serializable]
public class DFAlignPortrait : JObject {
  private float moveSpeed;
  private JSprite portrait;
  private JSprite indexSprite;
  /// <summary>
  /// Running offset kept here rather than read back from the sprite, so every move adds to this
  /// value and then overwrites the sprite's offset.
  /// </summary>
  private UnityEngine.Vector2 portraitOffset;
  private bool ready;
  private int loadCount;
  private string[] animationNames;
  private bool showAnimationList;
  private string currentAnimation;
  private float scale;
  /// <summary>
  /// Fills the list OnGUI shows. Both the slot indices and the names come from the resource
  /// loaders, so the displayed order follows whatever those indices give.
  /// </summary>
  public DFAlignPortrait() {
    moveSpeed = EmbeddedResourceLoader.bxn(5897);
    portraitOffset = new UnityEngine.Vector2((float) EmbeddedResourceLoader.bxn(5901), (float) EmbeddedResourceLoader.bxn(5905));
    string[] names = new string[EmbeddedResourceLoader.bxn(5909)];
    names[EmbeddedResourceLoader.bxn(5913)] = SecondaryResourceLoader.bxs(4805);
    names[EmbeddedResourceLoader.bxn(5917)] = SecondaryResourceLoader.bxs(4818);
    names[EmbeddedResourceLoader.bxn(5921)] = SecondaryResourceLoader.bxs(4825);
    names[EmbeddedResourceLoader.bxn(5925)] = SecondaryResourceLoader.bxs(4848);
    names[EmbeddedResourceLoader.bxn(5929)] = SecondaryResourceLoader.bxs(4863);
    names[EmbeddedResourceLoader.bxn(5933)] = SecondaryResourceLoader.bxs(4872);
    names[EmbeddedResourceLoader.bxn(5937)] = SecondaryResourceLoader.bxs(4891);
    names[EmbeddedResourceLoader.bxn(5941)] = SecondaryResourceLoader.bxs(4904);
    names[EmbeddedResourceLoader.bxn(5945)] = SecondaryResourceLoader.bxs(4911);
    animationNames = names;
    currentAnimation = SecondaryResourceLoader.bxs(4938);
  }
  public override void OnStarted() {
    // OnTick and LoadAnimation use both children, so OnStarted must run before either of them.
    portrait = (JSprite) FindChild(SecondaryResourceLoader.bxs(4601));
    indexSprite = (JSprite) FindChild(SecondaryResourceLoader.bxs(1820));
    SetForcedUpdate(EmbeddedResourceLoader.bxn(5813) != 0);
    ready = EmbeddedResourceLoader.bxn(5817) != 0;
  }
  public override void OnTick(float delta) {
    // Nothing happens until OnStarted has set ready.
    if (! ready) {
      return ;
    }
    // The key checks run in a fixed order and each branch returns, so only the first held key acts
    // in a frame. Holding two movement keys moves along one axis only.
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3374)) || Input.GetKey(SecondaryResourceLoader.bxs(3374))) {
      // The step is delta * moveSpeed, so movement speed does not depend on frame rate. At
      // moveSpeed 100 and a 0.02 s frame, the offset changes by 2.
      portraitOffset = portraitOffset + new Vector2((float) EmbeddedResourceLoader.bxn(5821), delta * moveSpeed);
      portrait.SetOffset(portraitOffset);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3377)) || Input.GetKey(SecondaryResourceLoader.bxs(3377))) {
      portraitOffset = portraitOffset + new Vector2((float) EmbeddedResourceLoader.bxn(5825), -delta * moveSpeed);
      portrait.SetOffset(portraitOffset);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3380)) || Input.GetKey(SecondaryResourceLoader.bxs(3380))) {
      portraitOffset = portraitOffset + new Vector2(-delta * moveSpeed, (float) EmbeddedResourceLoader.bxn(5829));
      portrait.SetOffset(portraitOffset);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3383)) || Input.GetKey(SecondaryResourceLoader.bxs(3383))) {
      portraitOffset = portraitOffset + new Vector2(delta * moveSpeed, (float) EmbeddedResourceLoader.bxn(5833));
      portrait.SetOffset(portraitOffset);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3386)) || Input.GetKey(SecondaryResourceLoader.bxs(3386))) {
      // Scaling is relative to the current size. It reads the X scale and adds delta times itself,
      // so scale 2 on a 0.02 s frame becomes 2.04. The new value is applied through
      // __n9ddee67f21f22b7d7795f6f6.
      scale = portrait.GetScaleX();
      scale += delta * scale;
      ((JObject) portrait).__n9ddee67f21f22b7d7795f6f6(scale);
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3389)) || Input.GetKey(SecondaryResourceLoader.bxs(3389))) {
      scale = portrait.GetScaleX();
      // Mirror of the growth branch: scale 2 on a 0.02 s frame becomes 1.96. While delta stays
      // below 1, repeated shrinking approaches zero but never crosses it.
      scale += -delta * scale;
      ((JObject) portrait).__n9ddee67f21f22b7d7795f6f6(scale);
      return ;
    }
    // These two branches step the value behind the __n7853e8856e95cdad7cea9b99 /
    // __ndbe99992560260fee220d8e5 pair by a fixed amount per frame that is not scaled by delta, so
    // how fast it changes depends on frame rate.
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3392)) || Input.GetKey(SecondaryResourceLoader.bxs(3392))) {
      ((JObject) portrait).__ndbe99992560260fee220d8e5(((JObject) portrait).__n7853e8856e95cdad7cea9b99() + EmbeddedResourceLoader.ste(5837));
      return ;
    }
    if (Input.GetKeyDown(SecondaryResourceLoader.bxs(3395)) || Input.GetKey(SecondaryResourceLoader.bxs(3395))) {
      ((JObject) portrait).__ndbe99992560260fee220d8e5(((JObject) portrait).__n7853e8856e95cdad7cea9b99() - EmbeddedResourceLoader.ste(5841));
      return ;
    }
  }
  public virtual void OnGUI() {
    // Button size follows Screen.width every GUI pass, so the layout rescales with the window.
    // Height is a fixed ratio of width, and buttonX is taken from the space left beside one
    // button.
    float buttonWidth = Screen.width * EmbeddedResourceLoader.ste(5845);
    float buttonHeight = buttonWidth * EmbeddedResourceLoader.ste(5849);
    float buttonX = (Screen.width - buttonWidth) * EmbeddedResourceLoader.ste(5853);
    if (GUI.Button(new Rect(buttonX, Screen.height * EmbeddedResourceLoader.ste(5865), buttonWidth, buttonHeight), SecondaryResourceLoader.bxs(4620))) {
      Debug.Log(SecondaryResourceLoader.bxs(4620));
    }
    // The current-animation button sets showAnimationList, and picking an entry below sets it
    // again. The list opens and closes through these two assignments.
    if (GUI.Button(new Rect(buttonX, Screen.height * EmbeddedResourceLoader.ste(5869), buttonWidth, buttonHeight), currentAnimation + SecondaryResourceLoader.bxs(4629))) {
      showAnimationList = EmbeddedResourceLoader.bxn(5873) != 0;
    }
    if (showAnimationList) {
      // List buttons stack downward one buttonHeight per entry, starting one button height below a
      // line placed as a fraction of the screen height.
      for (int i = EmbeddedResourceLoader.bxn(5877); i < animationNames.Length; i += EmbeddedResourceLoader.bxn(5889)) if (GUI.Button(new Rect(buttonX, buttonHeight * i + Screen.height * EmbeddedResourceLoader.ste(5881) + buttonHeight, buttonWidth, buttonHeight), animationNames[i])) {
        currentAnimation = animationNames[i];
        LoadAnimation(animationNames[i]);
        showAnimationList = EmbeddedResourceLoader.bxn(5885) != 0;
      }
    }
  }
  /// <summary>
  /// Builds a Resources path that contains the animation name twice and loads it as a
  /// tk2dSpriteCollectionData. It then sets the index sprite from that collection, using a sprite
  /// name built from the same animation. If the resource is absent, Resources.Load returns null and
  /// that null reaches SetSprite4.
  /// </summary>
  private void LoadAnimation(string animation) {
    tk2dSpriteCollectionData collection = (tk2dSpriteCollectionData) Resources.Load(SecondaryResourceLoader.bxs(4636) + animation + SecondaryResourceLoader.bxs(4749) + animation, typeof(tk2dSpriteCollectionData));
    indexSprite.SetSprite4(collection, SecondaryResourceLoader.bxs(4786) + animation);
    loadCount += EmbeddedResourceLoader.bxn(5893);
  }
}
