// The alignment tools (D6 of JOBS.md): DFAligner with its DFAlignerCharacter, DFAlignPortrait and DFAlignAccesory, as the
// player loads their scene on request (PlayerScenes' SceneAligner) and runs them (Start, then each frame's keys; the
// text buttons' clicks).
using System;
using System.IO;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;
using static TestScene;

public class AlignJobTests
{
    /// <summary>
    /// Forwards to StartHost.S, which supplies the strings this test writes to the file and
    /// compares against.
    /// </summary>
    static string S(int offset) => StartHost.S(offset);

    static KeyCode Key(string name)
    {
        // The true argument makes the match ignore case. An unknown name makes Enum.Parse throw,
        // which fails the test at that call.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    static string Clip(DFAlignerCharacter character)
    {
        // If the animator has no current clip this throws, so every call also checks that some
        // clip is playing.
        return character.GetComponent<tk2dAnimatedSprite>().Animator.CurrentClip.name;
    }

    [Fact]
    public void D6_TheAlignerPlaysEachClipAtItsSavedOffsetAndSavesTheOffsetTheKeysMove()
    {
        string file = S(5078);
        string first = S(5161);
        // The file holds one saved line: the first character's attack clip with offset x 3 and y
        // 4. The first clip has no line of its own, so its offset starts at zero.
        File.WriteAllText(file, first + "," + first + "_attack,3,4\n");
        try
        {
            // the player loads the alignment scene as it is asked to (Player --scene SceneAligner)
            PlayerLoop.Reset();
            PlayerLoop.ThrowExceptions = true;
            PlayerScenes.Load(PlayerScenes.AlignerScene);
            PlayerLoop.Tick(TestScene.Frame);
            DFAligner aligner = GameObject.Find("Aligner").GetComponent<DFAligner>();
            DFAlignerCharacter character = (DFAlignerCharacter)aligner.FindChild(S(3186));
            JSprite portrait = (JSprite)GameObject.Find("Portrait").GetComponent<JObject>().FindChild(S(4601));
            DFAlignAccesory accessory = GameObject.Find("Accessory").GetComponent<DFAlignAccesory>();
            JObject slot = accessory.FindChild("AvatarAccAlign");
            JObject attack = aligner.FindChild(S(3351) + 1);
            Assert.Equal(first + S(5067), Clip(character));
            // For this character the clip button at index 1 must show and the one at index 2 must
            // be hidden.
            Assert.True(attack.IsActiveAndVisible());
            Assert.False(aligner.FindChild(S(3351) + 2).IsActiveAndVisible());
            // the second clip's button: that clip plays at the offset read from the file
            PlayerHost.Tap(attack);
            Assert.Equal(first + "_attack", Clip(character));
            Assert.Equal(new Vector2(3f, 4f), character.offset3);
            // the up key held half a second moves the character (and the portrait) up, 100 a second
            // (the accessory's slot with the up arrow)
            Input.HoldKey(Key(S(3374)), true);
            Input.HoldKey(KeyCode.UpArrow, true);
            TestScene.Run(0.5f);
            Input.HoldKey(Key(S(3374)), false);
            Input.HoldKey(KeyCode.UpArrow, false);
            // 0.5 s at 100 a second gives 50. The upper bound allows a little extra movement past
            // the exact time, while the portrait and slot bands sit on both sides of 50.
            Assert.InRange(character.offset3.y, 50f, 58f);
            Assert.InRange(portrait.offset3.y, 46f, 54f);
            Assert.InRange(slot.offset3.y, 46f, 54f);
            // each of the accessory's race tabs tapped shows that race's face with its own (unset) alignment; back on
            // the first race, the slot stands where the keys left it
            foreach (int race in new[] { 2, 1 })
            {
                PlayerHost.Tap(accessory.FindChild("AccesoryTabAlignerText" + race));
                Assert.Equal("Race" + (race + 1) + "_Texture1_1", accessory.FindChild("AvatarFace").GetComponent<tk2dSprite>().CurrentSprite.name);
                // Every other race starts unaligned, so the slot reads zero there and not the
                // value the keys gave the first race.
                Assert.Equal(Vector2.zero, slot.offset3);
            }
            PlayerHost.Tap(accessory.FindChild("AccesoryTabAlignerText0"));
            Assert.InRange(slot.offset3.y, 46f, 54f);
            // back to the first clip: the moved offset is kept for the second one and saved to the file
            PlayerHost.Tap(aligner.FindChild(S(3351) + 0));
            // The first clip has no saved line, so its offset is zero. By this point the attack
            // clip's moved offset has been written to the file.
            Assert.Equal(Vector2.zero, character.offset3);
            // Single fails on no match or on several, so saving must rewrite this line in place
            // and never append a second one.
            string[] saved = File.ReadAllLines(file).Single(l => l.StartsWith(first + "," + first + "_attack,")).Split(',');
            // x is still the file's 3, because only the up keys were held.
            Assert.Equal(3f, float.Parse(saved[2]));
            Assert.InRange(float.Parse(saved[3]), 50f, 58f);
            // another character's button: its own clips play
            PlayerHost.Tap(aligner.FindChild(S(3328) + 1));
            // The same character component now plays the other character's clip with the same
            // suffix as the starting clip.
            Assert.Equal(S(5174) + S(5067), Clip(character));
        }
        finally
        {
            // This runs even when an assertion fails, so the offsets file never outlives the test.
            File.Delete(file);
        }
    }
}
