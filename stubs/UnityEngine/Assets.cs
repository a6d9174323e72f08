// Stand-in for the Unity engine (UnityEngine): renderers, meshes, materials, shaders, textures, sprites,
// fonts, TextMesh, audio, Camera, colliders, ParticleEmitter and Animator as plain value holders (nothing is
// drawn or heard); the attributes that project classes carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new Shader, unlike Unity, which returns null when no shader has that
        /// name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length != pixels.Length) throw new UnityException("SetPixels32: array size does not match the texture");
            pixels = (Color32[])colors.Clone();
        }

        public bool Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color32[w * h];
            return true;
        }

        public void Apply() { }

        // No image decoder here: a PNG's size is read from its header and the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is taken; Unity's LoadImage also decodes JPG, which returns false
            // here.
            if (data == null || data.Length < 24 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return false;
            return Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;

        public void SetTexture(string property, Texture texture) { textures[property] = texture; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            triangles = new int[0];
        }

        public void MarkDynamic() { }
        public void Optimize() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        private Material shared;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; }
        }

        /// <summary>
        /// Gives the shared material itself, unlike Unity, which copies it for this renderer on
        /// first access, so changes here reach every renderer sharing it.
        /// </summary>
        public Material material
        {
            get { return shared; }
            set { shared = value; }
        }

        // Taken from the MeshFilter's mesh when there is one, placed at the object's position and scale.
        public Bounds bounds
        {
            get
            {
                MeshFilter f = GetComponent<MeshFilter>();
                Bounds local = f != null && f.mesh != null ? f.mesh.bounds : new Bounds();
                Transform t = transform;
                // Rotation is ignored: only position and lossy scale are applied, unlike Unity,
                // whose world bounds enclose the rotated box.
                return t == null ? local : new Bounds(t.TransformPoint(local.center), Vector3.Scale(local.size, t.lossyScale));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object
    {
        public Rect rect { get; set; }
        public Texture2D texture { get; set; }
        public Vector2 pivot { get; set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Font : Object
    {
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAlignment { Left, Center, Right }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Color color { get; set; } = Color.white;
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public bool richText { get; set; } = true;
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public float offsetZ { get; set; }
        public float tabSize { get; set; } = 4f;
    }

    public class AudioClip : Object
    {
    }

    // Play sets isPlaying (and rewinds); nothing is heard and time does not advance.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public AudioClip LastOneShot { get; private set; }

        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
        }

        /// <summary>
        /// The delay is ignored and play starts at once, unlike Unity, which starts after the
        /// delay.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c, float volumeScale) { LastOneShot = c; }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }
    }

    // Camera.main: the first live, enabled camera on an active object tagged "MainCamera" or named "Main Camera".
    public class Camera : Behaviour
    {

        public static Camera main
        {
            get
            {
                foreach (GameObject g in PlayerLoop.Objects)
                {
                    // Unity goes by the "MainCamera" tag alone; this stub also takes an object
                    // named "Main Camera".
                    if (!g.activeInHierarchy || (g.tag != "MainCamera" && g.name != "Main Camera")) continue;
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
    }

    // Nothing is packed in bundles here; the type is only held in a list.
    public class AssetBundle : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    // AddComponent adds the required components first when they are missing, as Unity does.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;

        public RequireComponent(Type type) { types = new[] { type }; }
    }
}
