// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A camera draws nothing here; it only projects between world and screen (looking along its own +z).</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float depth;
        float aspectOverride = -1;

        public float aspect { get => aspectOverride > 0 ? aspectOverride : (float)Screen.width / Screen.height; set => aspectOverride = value; }

        bool Usable => enabled && go.activeInHierarchy;

        /// <summary>The first enabled camera, active in hierarchy, whose object is tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.Components())
                    if (c is Camera cam && cam.Usable && cam.go.CompareTag("MainCamera")) return cam;
                return null;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> r = new List<Camera>();
                foreach (Component c in Engine.Components()) if (c is Camera cam && cam.Usable) r.Add(cam);
                return r.ToArray();
            }
        }

        // Half height of the view at distance z in front of the camera.
        float HalfHeight(float z) => z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Transform t = transform;
            Vector3 rel = Quaternion.Inverse(t.rotation) * (p - t.position);
            float hh = HalfHeight(rel.z), hw = hh * aspect;
            float w = Screen.width / 2f, h = Screen.height / 2f;
            return new Vector3(w + rel.x / hw * w, h + rel.y / hh * h, rel.z);
        }

        /// <summary>Inverse of WorldToScreenPoint; p.z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Transform t = transform;
            float hh = HalfHeight(p.z), hw = hh * aspect;
            float w = Screen.width / 2f, h = Screen.height / 2f;
            Vector3 rel = new Vector3((p.x - w) / w * hw, (p.y - h) / h * hh, p.z);
            return t.position + t.rotation * rel;
        }

    }

    public class Renderer : Behaviour
    {
        Material shared;
        bool ownsMaterial;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public Material sharedMaterial { get => shared; set { shared = value; ownsMaterial = false; } }
        /// <summary>This renderer's own material: a copy of the shared one made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial || shared == null)
                {
                    shared = shared != null ? new Material(shared) : new Material(Shader.Find("Standard"));
                    ownsMaterial = true;
                }
                return shared;
            }
            set { shared = value; ownsMaterial = true; }
        }
        internal override void AfterClone() { ownsMaterial = false; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        /// <summary>
        /// Any name gives a shader here, since an unknown name makes and keeps a new one; Unity's
        /// Shader.Find returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!known.TryGetValue(name ?? "", out Shader s)) known[name ?? ""] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; mainTexture = source.mainTexture;
        }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        public virtual int width => 0;
        public virtual int height => 0;
    }

    /// <summary>A real pixel array (row 0 at the bottom). GetPixel clamps to the edges; SetPixel outside is ignored.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        int w, h;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = Math.Max(0, width); h = Math.Max(0, height); this.format = format;
            pixels = new Color[w * h];
        }

        public override int width => w;
        public override int height => h;

        public Color GetPixel(int x, int y)
        {
            if (pixels.Length == 0) return Color.clear;
            return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color;
        }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
                throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, pixels, pixels.Length);
        }
        /// <summary>
        /// Pixels are already the texture's own data here, so Apply has nothing to upload; in Unity
        /// it copies the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) => Apply();
        /// <summary>
        /// makeNoLongerReadable is ignored here, so the pixels stay readable; in Unity, true frees
        /// the CPU copy and later GetPixel calls fail.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) => Apply();

        internal override Object CloneAsset()
        {
            Texture2D t = (Texture2D)base.CloneAsset();
            t.pixels = (Color[])pixels.Clone();
            return t;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
    }

    /// <summary>3D text: setting a different text prints "&lt;object name&gt;: &lt;text&gt;".</summary>
    public sealed class TextMesh : Component
    {
        string value = "";
        public Color color = Color.white;
        public int fontSize;
        public string text
        {
            get => value;
            set
            {
                string v = value ?? "";
                if (v == this.value) return;
                this.value = v;
                EngineHost.Print($"{name}: {v}");
            }
        }
    }
}
