/*
 * Records mainCamera into a temporary render texture from a coroutine paced by real time, then
 * hands the captured frames to a new thread. That thread builds a looping GIF with ImageSharp and
 * writes it to the given file. Callers follow capture through isRecording and timeLeftAnimating,
 * and encoding through isEncoding and encodingProgressPercent; LastGifFile changes only after a
 * file is written. The two still methods read one of two render textures into a PNG and clear
 * RecordingS even when the write throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing.Processors.Quantization;
using UnityEngine;

namespace LineCut.GifEncoder
{
    /// <summary>
    /// Records frames of mainCamera and encodes them as an animated GIF off the main thread, and
    /// saves single PNG stills from the screenshot render textures.
    /// </summary>
    public class GifRecorder : MonoBehaviour
    {
        public Camera mainCamera;
        public RenderTexture ScreenshotcameraRenderTexture;
        public RenderTexture TshirtScreenShotTexture;
        // Set by the caller before a still is taken; cleared when the still is written.
        public bool RecordingS;
        public string LastGifFile;
        public bool isRecording;
        public float timeLeftAnimating;
        /// <summary>
        /// Written by the encoding thread and read on the main thread.
        /// </summary>
        public volatile bool isEncoding;
        public float encodingProgressPercent;

        /// <summary>
        /// Captures seconds x fps frames at width x height, then encodes them at file. A smaller
        /// quality is better: it lets the colour quantizer keep more colours.
        /// </summary>
        public void StartRecording(string file, int seconds, int fps, int width, int height, int quality)
        {
            isRecording = true;
            timeLeftAnimating = seconds;
            StartCoroutine(Record(file, seconds, fps, width, height, quality));
        }

        IEnumerator Record(string file, int seconds, int fps, int width, int height, int quality)
        {
            RenderTexture previousTarget = mainCamera.targetTexture;
            mainCamera.targetTexture = new RenderTexture(width, height, 24);
            List<Texture2D> frames = new List<Texture2D>();
            float start = Time.realtimeSinceStartup;
            // Seconds 3 and fps 10 give 30 frames, with frame i due at start plus i/10 seconds of
            // real time. A slow frame rate therefore delays frames rather than dropping them.
            for (int i = 0; i < seconds * fps; i++)
            {
                while (Time.realtimeSinceStartup < start + (float)i / fps)
                {
                    yield return null;
                }
                // Reads only after the camera has rendered this frame into its target.
                yield return new WaitForEndOfFrame();
                frames.Add(Capture(mainCamera.targetTexture));
                timeLeftAnimating = Math.Max(0, seconds - (Time.realtimeSinceStartup - start));
            }
            mainCamera.targetTexture = previousTarget;
            encodingProgressPercent = 0;
            isEncoding = true;
            isRecording = false;
            new Thread(() => Encode(file, frames, fps, quality)).Start();
        }

        void Encode(string file, List<Texture2D> frames, int fps, int quality)
        {
            try
            {
                // The canvas takes the first frame's size; with no frames this indexing throws,
                // and the catch logs it.
                using (Image<Rgba32> gif = new Image<Rgba32>(frames[0].width, frames[0].height))
                {
                    // A repeat count of 0 makes the GIF loop without end.
                    gif.Metadata.GetGifMetadata().RepeatCount = 0;
                    for (int i = 0; i < frames.Count; i++)
                    {
                        // The delay is in hundredths of a second: fps 30 gives round(3.33) = 3, so
                        // playback runs slightly faster than capture.
                        gif.Frames.AddFrame(TopRowFirst(frames[i])).Metadata.GetGifMetadata().FrameDelay = (int)Math.Round(100.0 / fps);
                        encodingProgressPercent = 90f * (i + 1) / frames.Count;
                    }
                    // Drops the blank frame the image was created with.
                    gif.Frames.RemoveFrame(0);
                    // Colours fall as quality rises: quality 1 gives 1280, capped to 256; 10 gives
                    // 128; 20 gives 64; zero or below counts as 1.
                    SixLabors.ImageSharp.Formats.Gif.GifEncoder encoder = new SixLabors.ImageSharp.Formats.Gif.GifEncoder { Quantizer = new WuQuantizer(new QuantizerOptions { MaxColors = Math.Min(256, 1280 / Math.Max(1, quality)) }), GlobalPixelSamplingStrategy = new ExtensivePixelSamplingStrategy() };
                    gif.SaveAsGif(file, encoder);
                }
                LastGifFile = file;
                encodingProgressPercent = 100;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            isEncoding = false;
        }

        // Texture rows run bottom to top; the GIF's run top to bottom.
        static Rgba32[] TopRowFirst(Texture2D texture)
        {
            Color32[] pixels = texture.GetPixels32();
            Rgba32[] rows = new Rgba32[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                // With width 4 and height 3, i = 0 reads (3 - 1 - 0) * 4 + 0 = 8, the first pixel
                // of the texture's top row.
                Color32 p = pixels[(texture.height - 1 - i / texture.width) * texture.width + i % texture.width];
                rows[i] = new Rgba32(p.r, p.g, p.b, p.a);
            }
            return rows;
        }

        static Texture2D Capture(RenderTexture source)
        {
            // ReadPixels reads from the active render texture, and the previous one is restored
            // afterwards.
            RenderTexture previous = RenderTexture.active;
            RenderTexture.active = source;
            Texture2D frame = new Texture2D(source.width, source.height, TextureFormat.RGBA32, false);
            frame.ReadPixels(new Rect(0, 0, source.width, source.height), 0, 0);
            frame.Apply();
            RenderTexture.active = previous;
            return frame;
        }

        public void SaveGifScreenshot(string file)
        {
            Save(ScreenshotcameraRenderTexture, file);
        }

        // The T-shirt's still.
        public void SaveGifScreenshot1(string file)
        {
            Save(TshirtScreenShotTexture, file);
        }

        void Save(RenderTexture source, string file)
        {
            try
            {
                File.WriteAllBytes(file, Capture(source).EncodeToPNG());
                LastGifFile = file;
            }
            finally
            {
                RecordingS = false;
            }
        }
    }
}
