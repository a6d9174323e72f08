// Stand-in for 2D Toolkit (tk2d, a sprite renderer plug-in): sprite collections and definitions, and the
// sprite components (plain sprite, sliced sprite, wrapping quad) holding what is set on them; a sprite's
// bounds come from its definition's boundsData and its scale.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;

    // [0] centre, [1] size, in sprite units (one unit a texel), as tk2d stores them.
    public Vector3[] boundsData = new Vector3[2];

    public Vector3[] untrimmedBoundsData = new Vector3[2];
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string spriteCollectionName;

    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    // A collection of missing art (a blank placeholder) answers every sprite name with a blank sprite of this size.
    public Vector2 blankSize;

    // The index of the named sprite, or 0 when there is none (tk2d's default).
    public int GetSpriteIdByName(string name)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
        {
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
            {
                return i;
            }
        }
        if (blankSize != Vector2.zero)
        {
            GetSpriteDefinition(name);
            return spriteDefinitions.Length - 1;
        }
        return 0;
    }

    public tk2dSpriteDefinition GetSpriteDefinition(string name)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
        {
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
            {
                return spriteDefinitions[i];
            }
        }
        if (blankSize == Vector2.zero) return null;
        tk2dSpriteDefinition blank = new tk2dSpriteDefinition { name = name };
        blank.boundsData[1] = blank.untrimmedBoundsData[1] = new Vector3(blankSize.x, blankSize.y, 0f);
        Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
        spriteDefinitions[spriteDefinitions.Length - 1] = blank;
        return blank;
    }
}

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dBaseSprite : MonoBehaviour
{
    private Color _color = new Color(1f, 1f, 1f, 1f);

    private Vector3 _scale = new Vector3(1f, 1f, 1f);

    private tk2dSpriteCollectionData collection;

    private int _spriteId;

    /// <summary>
    /// color and scale only store the value in this stub. tk2d's setters also rebuild the mesh's
    /// colours or geometry.
    /// </summary>
    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
        set { collection = value; }
    }

    public tk2dSpriteDefinition CurrentSprite
    {
        get
        {
            if (collection == null || collection.spriteDefinitions == null || _spriteId < 0 || _spriteId >= collection.spriteDefinitions.Length)
            {
                return null;
            }
            return collection.spriteDefinitions[_spriteId];
        }
    }

    public tk2dSpriteDefinition GetCurrentSpriteDef()
    {
        return CurrentSprite;
    }

    /// <summary>
    /// This stub only records the collection and id. tk2d's SetSprite also rebuilds the sprite's
    /// mesh for the new definition.
    /// </summary>
    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        collection = newCollection;
        _spriteId = newSpriteId;
    }

    public Bounds GetBounds()
    {
        tk2dSpriteDefinition def = CurrentSprite;
        return def == null ? new Bounds(Vector3.zero, Vector3.zero) : ScaledBounds(def.boundsData);
    }

    public Bounds GetUntrimmedBounds()
    {
        tk2dSpriteDefinition def = CurrentSprite;
        return def == null ? new Bounds(Vector3.zero, Vector3.zero) : ScaledBounds(def.untrimmedBoundsData);
    }

    private Bounds ScaledBounds(Vector3[] data)
    {
        Vector3 center = data[0];
        Vector3 size = data[1];
        return new Bounds(new Vector3(center.x * _scale.x, center.y * _scale.y, center.z * _scale.z),
            new Vector3(size.x * Math.Abs(_scale.x), size.y * Math.Abs(_scale.y), size.z * Math.Abs(_scale.z)));
    }

    // One texel to one unit: the scale becomes +/-1 on each axis, keeping any flip.
    public void MakePixelPerfect()
    {
        _scale = new Vector3(_scale.x < 0f ? -1f : 1f, _scale.y < 0f ? -1f : 1f, _scale.z < 0f ? -1f : 1f);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(50f, 50f);
}

// A quad showing a sub-range (wrapping) of its sprite's texture. The range is laid over the sprite it was
// first set for (cached); ClearCache() forgets that sprite after SetSprite, so the next range uses the new one.
public class tk2dWrappingQuad : tk2dBaseSprite
{
    private Vector2 uvMin = Vector2.zero;

    private Vector2 uvMax = new Vector2(1f, 1f);

    private tk2dSpriteDefinition cachedSprite;

    public void SetUVRange(Vector2 min, Vector2 max)
    {
        if (cachedSprite == null)
        {
            cachedSprite = CurrentSprite;
        }
        uvMin = min;
        uvMax = max;
    }

    public void ClearCache()
    {
        cachedSprite = null;
    }
}
