/*
 * Sprite that DFAligner finds as a child and drives; adds nothing to JAnimatedSprite.
 */
using UnityEngine;

[System.Serializable]
public class DFAlignerCharacter : JAnimatedSprite {
  public DFAlignerCharacter() {
  }
}
