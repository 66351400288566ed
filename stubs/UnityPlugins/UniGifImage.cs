// Replacement for the UniGif plug-in: loads a GIF from an address, decodes its frames with ImageSharp and
// shows them on the RawImage of its object, playing them in turn when autoPlay is set.
using System.Collections;
using System.Collections.Generic;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;
using UnityEngine.UI;

namespace UniGif
{
    public class UniGifImage : MonoBehaviour
    {
        readonly List<Texture2D> frames = new List<Texture2D>();
        readonly List<float> delays = new List<float>();
        bool playing;
        int frame;
        float nextFrameTime;

        public IEnumerator SetGifFromUrlCoroutine(string url, bool autoPlay = true)
        {
            var www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("GIF not loaded: " + url + ": " + www.error);
                yield break;
            }
            frames.Clear();
            delays.Clear();
            using (var gif = SixLabors.ImageSharp.Image.Load<Rgba32>(www.bytes))
                for (int i = 0; i < gif.Frames.Count; i++)
                    using (var image = gif.Frames.CloneFrame(i))
                    {
                        var pixels = new Color32[image.Width * image.Height];
                        for (int y = 0; y < image.Height; y++)
                            for (int x = 0; x < image.Width; x++)
                            {
                                Rgba32 p = image[x, image.Height - 1 - y];
                                pixels[y * image.Width + x] = new Color32(p.R, p.G, p.B, p.A);
                            }
                        var texture = new Texture2D(image.Width, image.Height) { name = url };
                        texture.SetPixels32(pixels);
                        frames.Add(texture);
                        int delay = gif.Frames[i].Metadata.GetGifMetadata().FrameDelay;
                        delays.Add(delay > 0 ? delay / 100f : 0.1f);
                    }
            frame = 0;
            GetComponent<RawImage>().texture = frames[0];
            nextFrameTime = Time.realtimeSinceStartup + delays[0];
            playing = autoPlay;
        }

        void Update()
        {
            if (!playing || frames.Count < 2 || Time.realtimeSinceStartup < nextFrameTime) return;
            frame = (frame + 1) % frames.Count;
            GetComponent<RawImage>().texture = frames[frame];
            nextFrameTime = Time.realtimeSinceStartup + delays[frame];
        }
    }
}
