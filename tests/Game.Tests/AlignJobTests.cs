// The alignment tools (D6 of JOBS.md): DFAligner with its DFAlignerCharacter, DFAlignPortrait and DFAlignAccesory, as the
// host runs them on the alignment scene (Start, then each frame's keys; the text buttons' clicks), with the children they look up.
using System;
using System.IO;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;
using static TestScene;

public class AlignJobTests
{
    static string S(int offset) => StartHost.S(offset);

    static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    static string Clip(DFAlignerCharacter character)
    {
        return character.GetComponent<tk2dAnimatedSprite>().Animator.CurrentClip.name;
    }

    static tk2dSpriteCollectionData Sprites(tk2dSpriteCollectionData collection, params string[] names)
    {
        collection.spriteDefinitions = names.Select(n => new tk2dSpriteDefinition { name = n }).ToArray();
        return collection;
    }

    // the accessory aligner with its children; each race's face atlas with two faces a texture, as the resources hold them
    static DFAlignAccesory Accessory(GameObject map)
    {
        DFAlignAccesory accessory = TestScene.Add<DFAlignAccesory>(map, "Accessory");
        foreach (string race in new[] { "Race1", "Race2", "Race3" })
            Sprites((tk2dSpriteCollectionData)Resources.Load("Atlas/Atlas_" + race + "/atlas_" + race, typeof(tk2dSpriteCollectionData)),
                new[] { "Texture1", "Texture2", "Texture3", "Texture4", "Texture5", "Texture6", "Full" }.SelectMany(t => new[] { race + "_" + t + "_1", race + "_" + t + "_2" }).ToArray());
        At<JSprite>(accessory, "AvatarFace").GetComponent<tk2dSprite>().Collection = Sprites(new GameObject("face").AddComponent<tk2dSpriteCollectionData>());
        At<DFAlignerCharacter>(accessory, "AvatarAccesory");
        At<JSprite>(accessory, "AvatarAccAlign").GetComponent<tk2dSprite>().Collection = Sprites(new GameObject("acc").AddComponent<tk2dSpriteCollectionData>(), "Accessory_Default");
        for (int i = 0; i < 3; i++) At<JText>(accessory, "AccesoryTabAlignerText" + i);
        for (int i = 0; i < 9; i++) At<JText>(accessory, "AccesoryAlignerText" + i);
        return accessory;
    }

    [Fact]
    public void D6_TheAlignerPlaysEachClipAtItsSavedOffsetAndSavesTheOffsetTheKeysMove()
    {
        string file = S(5078);
        string first = S(5161);
        File.WriteAllText(file, first + "," + first + "_attack,3,4\n");
        try
        {
            DFAligner aligner = null;
            DFAlignerCharacter character = null;
            JSprite portrait = null;
            DFAlignAccesory accessory = null;
            TestScene.Build(map =>
            {
                aligner = TestScene.Add<DFAligner>(map, "Aligner");
                At<JText>(aligner, S(5044));
                character = At<DFAlignerCharacter>(aligner, S(3186));
                for (int i = 0; i < 3; i++)
                {
                    At<JText>(aligner, S(3328) + i);
                    // the character's clips, as its animation resource holds them
                    string name = S(new[] { 5161, 5174, 5193 }[i]);
                    tk2dSpriteAnimation clips = (tk2dSpriteAnimation)Resources.Load(S(2873) + name, typeof(tk2dSpriteAnimation));
                    clips.clips = new[] { new tk2dSpriteAnimationClip { name = name + S(5067) }, new tk2dSpriteAnimationClip { name = name + "_attack" } };
                }
                for (int i = 0; i < EmbeddedResourceLoader.bxn(6061); i++) At<JText>(aligner, S(3351) + i);
                DFAlignPortrait portraits = TestScene.Add<DFAlignPortrait>(map, "Portrait");
                portrait = At<JSprite>(portraits, S(4601));
                At<JSprite>(portraits, S(1820));
                accessory = Accessory(map);
            });
            JObject slot = accessory.FindChild("AvatarAccAlign");
            JObject attack = aligner.FindChild(S(3351) + 1);
            Assert.Equal(first + S(5067), Clip(character));
            Assert.True(attack.IsActiveAndVisible());
            Assert.False(aligner.FindChild(S(3351) + 2).IsActiveAndVisible());
            // the second clip's button: that clip plays at the offset read from the file
            attack.InvokeFrameCallback();
            Assert.Equal(first + "_attack", Clip(character));
            Assert.Equal(new Vector2(3f, 4f), character.offset3);
            // the up key held half a second moves the character (and the portrait) up, 100 a second
            // (the accessory's slot with the up arrow)
            Input.HoldKey(Key(S(3374)), true);
            Input.HoldKey(KeyCode.UpArrow, true);
            TestScene.Run(0.5f);
            Input.HoldKey(Key(S(3374)), false);
            Input.HoldKey(KeyCode.UpArrow, false);
            Assert.InRange(character.offset3.y, 50f, 58f);
            Assert.InRange(portrait.offset3.y, 46f, 54f);
            Assert.InRange(slot.offset3.y, 46f, 54f);
            // the accessory's second race tab shows that race's face with its own (unset) alignment; back on the
            // first race, the slot stands where the keys left it
            accessory.FindChild("AccesoryTabAlignerText1").InvokeFrameCallback();
            Assert.Equal("Race2_Texture1_1", accessory.FindChild("AvatarFace").GetComponent<tk2dSprite>().CurrentSprite.name);
            Assert.Equal(Vector2.zero, slot.offset3);
            accessory.FindChild("AccesoryTabAlignerText0").InvokeFrameCallback();
            Assert.InRange(slot.offset3.y, 46f, 54f);
            // back to the first clip: the moved offset is kept for the second one and saved to the file
            aligner.FindChild(S(3351) + 0).InvokeFrameCallback();
            Assert.Equal(Vector2.zero, character.offset3);
            string[] saved = File.ReadAllLines(file).Single(l => l.StartsWith(first + "," + first + "_attack,")).Split(',');
            Assert.Equal(3f, float.Parse(saved[2]));
            Assert.InRange(float.Parse(saved[3]), 50f, 58f);
            // another character's button: its own clips play
            aligner.FindChild(S(3328) + 1).InvokeFrameCallback();
            Assert.Equal(S(5174) + S(5067), Clip(character));
        }
        finally
        {
            File.Delete(file);
        }
    }
}
