// Stands in for the Unity engine: Material, Shader, Texture, Texture2D, Font (values kept,
// nothing drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        readonly HashSet<string> m_Keywords = new HashSet<string>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader; m_Name = source.m_Name; renderQueue = source.renderQueue;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
            foreach (string k in source.m_Keywords) m_Keywords.Add(k);
        }
        internal Material() { }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
        public string[] shaderKeywords { get { string[] a = new string[m_Keywords.Count]; m_Keywords.CopyTo(a); return a; } set { m_Keywords.Clear(); if (value != null) foreach (string k in value) m_Keywords.Add(k); } }

        T Get<T>(string n, T d) => m_Props.TryGetValue(n, out object v) && v is T t ? t : d;
        /// <summary>
        /// True for any stored name and always for _Color and _MainTex, whatever the shader; Unity
        /// asks the shader, so a shader without the property gives false.
        /// </summary>
        public bool HasProperty(string name) => m_Props.ContainsKey(name) || name == "_Color" || name == "_MainTex";
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetColor(string name, Color value) => m_Props[name] = value;
        public float GetFloat(string name) => Get(name, 0f);
        public void SetFloat(string name, float value) => m_Props[name] = value;
        public int GetInt(string name) => Get(name, 0);
        public void SetInt(string name, int value) => m_Props[name] = value;
        public Vector4 GetVector(string name) => Get(name, Vector4.zero);
        public void SetVector(string name, Vector4 value) => m_Props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTexture(string name, Texture value) => m_Props[name] = value;
        public Vector2 GetTextureOffset(string name) => Get(name + "_ST_offset", Vector2.zero);
        public void SetTextureOffset(string name, Vector2 value) => m_Props[name + "_ST_offset"] = value;
        public Vector2 GetTextureScale(string name) => Get(name + "_ST_scale", Vector2.one);
        public void SetTextureScale(string name, Vector2 value) => m_Props[name + "_ST_scale"] = value;
        public void EnableKeyword(string keyword) => m_Keywords.Add(keyword);
        public void DisableKeyword(string keyword) => m_Keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => m_Keywords.Contains(keyword);
        public void CopyPropertiesFromMaterial(Material mat) { foreach (var kv in mat.m_Props) m_Props[kv.Key] = kv.Value; }
        public void SetPass(int pass) { }
    }

    public sealed class Shader : Object
    {
        internal Shader(string name) { m_Name = name; }
        /// <summary>
        /// Never null: any name yields a new shader, where Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader(name);
        public static int PropertyToID(string name) => name.GetHashCode();
        public bool isSupported => true;
        public int maximumLOD { get; set; } = -1;
        public static int globalMaximumLOD { get; set; } = -1;
        public static void SetGlobalColor(string name, Color value) { }
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalVector(string name, Vector4 value) { }
        public static void SetGlobalTexture(string name, Texture value) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public Vector2 texelSize => new Vector2(width == 0 ? 0f : 1f / width, height == 0 ? 0f : 1f / height);
        public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height; format = textureFormat;
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        internal Texture2D() { }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        public int mipmapCount => 1;
        /// <summary>
        /// Named white, but its pixels read as Color.clear, since the pixel array starts zeroed;
        /// Unity's texture is white.
        /// </summary>
        public static Texture2D whiteTexture => new Texture2D(4, 4) { name = "white" };
        public static Texture2D blackTexture => new Texture2D(4, 4) { name = "black" };

        Color[] Pixels => m_Pixels ??= new Color[Math.Max(0, width * height)];
        public Color GetPixel(int x, int y) { Color[] p = Pixels; int i = y * width + x; return i >= 0 && i < p.Length ? p[i] : Color.clear; }
        /// <summary>
        /// Picks one pixel with no blending and no wrap, unlike Unity's bilinear filtering.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * width), (int)(v * height));
        public void SetPixel(int x, int y, Color color) { Color[] p = Pixels; int i = y * width + x; if (i >= 0 && i < p.Length) p[i] = color; }
        public Color[] GetPixels() => (Color[])Pixels.Clone();
        public void SetPixels(Color[] colors) { if (colors != null) m_Pixels = (Color[])colors.Clone(); }
        public Color32[] GetPixels32() => Array.ConvertAll(Pixels, c => (Color32)c);
        public void SetPixels32(Color32[] colors) { if (colors != null) m_Pixels = Array.ConvertAll(colors, c => (Color)c); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int width, int height) { this.width = width; this.height = height; m_Pixels = null; return true; }
        /// <summary>
        /// Reports success for any non-empty data without decoding it; size and pixels stay as they
        /// were, where Unity loads the image and resizes.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public bool LoadImage(byte[] data, bool markNonReadable) => LoadImage(data);
        public byte[] EncodeToPNG() => new byte[0];
        public byte[] EncodeToJPG() => new byte[0];
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
    }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { m_Name = name; }
        public Material material { get; set; }
        public bool dynamic => true;
        public int fontSize => 16;
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
    }
}
