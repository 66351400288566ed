// Stand-in for the Unity engine: textures with real pixels (decoded and encoded by ImageSharp), materials
// as property bags, cameras that fill their target texture with the background colour, and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, DXT1 = 10 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        // Rows run bottom to top, as in Unity.
        internal Color32[] pixels;
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode;

        internal void Allocate(int w, int h) { width = w; height = h; pixels = new Color32[w * h]; }
        public override string ToString() => $"{name} {width}x{height}";
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// mipChain is ignored here and no mipmaps are made, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { format = textureFormat; Allocate(width, height); }

        // Decodes PNG, JPEG or GIF data and takes its size.
        public bool LoadImage(byte[] data)
        {
            try
            {
                using (var image = Image.Load<Rgba32>(data)) SetImage(image);
                return true;
            }
            catch (Exception) { return false; }
        }

        internal void SetImage(Image<Rgba32> image)
        {
            Allocate(image.Width, image.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Rgba32 p = image[x, height - 1 - y];
                    pixels[y * width + x] = new Color32(p.R, p.G, p.B, p.A);
                }
        }

        internal Image<Rgba32> ToImage()
        {
            var image = new Image<Rgba32>(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[y * width + x];
                    image[x, height - 1 - y] = new Rgba32(p.r, p.g, p.b, p.a);
                }
            return image;
        }

        public byte[] EncodeToPNG()
        {
            using (var image = ToImage())
            using (var stream = new MemoryStream())
            {
                image.SaveAsPng(stream);
                return stream.ToArray();
            }
        }

        // Copies the source rectangle of RenderTexture.active to (destX, destY), clipped to this texture.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height && destY + y < height && (int)source.y + y < from.height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width && (int)source.x + x < from.width; x++)
                    pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
        }

        /// <summary>
        /// Does nothing in this stub, because pixels are always read from memory; in Unity, Apply
        /// uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        /// <summary>
        /// Out-of-range coordinates are always clamped and wrapMode is ignored, which
        /// GetPixelBilinear inherits; Unity clamps or repeats according to the wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public Color32[] GetPixels32() => (Color32[])pixels.Clone();
        public void SetPixels32(Color32[] colors) => pixels = (Color32[])colors.Clone();

        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x = (int)Math.Floor(fx), y = (int)Math.Floor(fy);
            float tx = fx - x, ty = fy - y;
            Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            return Lerp(Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx), Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx), ty);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        /// <summary>
        /// depth is ignored here; in Unity it sets the bits of the depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { Allocate(width, height); }
        internal void Fill(Color32 color) { for (int i = 0; i < pixels.Length; i++) pixels[i] = color; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// rect, pivot and pixelsPerUnit are ignored and the sprite keeps only the texture and its
        /// name; Unity uses them to cut the sprite from the texture and place it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { texture = texture, name = texture.name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object> { ["_Color"] = Color.white };
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetTexture(string property, Texture texture) => properties[property] = texture;
        public Texture GetTexture(string property) => properties.TryGetValue(property, out object t) ? t as Texture : null;
        public void SetColor(string property, Color color) => properties[property] = color;
        public Color GetColor(string property) => properties.TryGetValue(property, out object c) && c is Color color ? color : Color.clear;

        public void CopyPropertiesFromMaterial(Material source)
        {
            properties.Clear();
            foreach (var p in source.properties) properties[p.Key] = p.Value;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = Color.black;
        public RenderTexture targetTexture;
        public float fieldOfView = 60;

        // The camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Behaviour b in EngineLoop.ActiveBehaviours()) if (b is Camera c && c.tag == "MainCamera") return c;
                return null;
            }
        }

        // No geometry is drawn: the target texture takes the background colour.
        internal void Render() => targetTexture?.Fill(backgroundColor);

        // Perspective projection of a screen point at depth z, the camera looking along its forward axis.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float unit = halfHeight / (Screen.height / 2f);
            var local = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    // Reads file:// and http:// addresses on a worker thread; a coroutine can wait for it.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        volatile bool done;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public override bool keepWaiting => !done;

        public WWW(string url)
        {
            new Thread(() =>
            {
                try
                {
                    var uri = new Uri(url);
                    if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                    else using (var client = new WebClient()) bytes = client.DownloadData(uri);
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            }) { IsBackground = true }.Start();
        }

        public Texture2D texture
        {
            get
            {
                var texture = new Texture2D(2, 2);
                LoadImageIntoTexture(texture);
                return texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes != null) texture.LoadImage(bytes);
        }

        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
        /// <summary>
        /// Does nothing, so a download still running goes on; Unity's Dispose aborts it.
        /// </summary>
        public void Dispose() { }
    }
}
