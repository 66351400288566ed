// Replacement for the VRCapture plug-in: from StartCapture to StopCapture it takes each frame of the capture
// camera's target texture at the chosen frame size and encodes them with ffmpeg (Debian's) into an MP4.
using System.Collections;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace VRCapture
{
    public static class VRCommonUtils
    {
        public static string MY_DOCUMENTS_PATH = "";
        public static string sFileName = "";
        // The file the capture writes, under the library's own name.
        public static string GIVENFILENAME { get; internal set; }
    }

    public class VRCaptureVideo : MonoBehaviour
    {
        public enum FrameSizeType { _512x512, _1024x1024, _2048x2048 }
        public FrameSizeType frameSize = FrameSizeType._1024x1024;
        public int Size => 512 << (int)frameSize;
    }

    public class VRCapture : MonoBehaviour
    {
        public static VRCapture Instance;
        public VRCaptureVideo[] CaptureVideos;
        Process encoder;
        Coroutine capturing;

        void Awake()
        {
            Instance = this;
        }

        public void StartCapture()
        {
            int size = CaptureVideos[0].Size, fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            VRCommonUtils.GIVENFILENAME = VRCommonUtils.MY_DOCUMENTS_PATH + VRCommonUtils.sFileName + "_VRCapture.mp4";
            encoder = Process.Start(new ProcessStartInfo("ffmpeg",
                $"-y -loglevel error -f rawvideo -pix_fmt rgba -s {size}x{size} -r {fps} -i - -c:v libx264 -pix_fmt yuv420p \"{VRCommonUtils.GIVENFILENAME}\"")
            { UseShellExecute = false, RedirectStandardInput = true });
            capturing = StartCoroutine(Capture(size, CaptureVideos[0].GetComponent<Camera>()));
        }

        public void StopCapture()
        {
            StopCoroutine(capturing);
            encoder.StandardInput.Close();
            encoder.WaitForExit();
        }

        // Samples the target texture to size x size, top row first, after each frame's rendering.
        IEnumerator Capture(int size, Camera camera)
        {
            var frame = new byte[size * size * 4];
            Stream input = encoder.StandardInput.BaseStream;
            while (true)
            {
                yield return new WaitForEndOfFrame();
                RenderTexture previous = RenderTexture.active;
                RenderTexture.active = camera.targetTexture;
                var texture = new Texture2D(camera.targetTexture.width, camera.targetTexture.height);
                texture.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
                RenderTexture.active = previous;
                Color32[] pixels = texture.GetPixels32();
                for (int y = 0; y < size; y++)
                    for (int x = 0; x < size; x++)
                    {
                        Color32 p = pixels[(size - 1 - y) * texture.height / size * texture.width + x * texture.width / size];
                        int i = (y * size + x) * 4;
                        frame[i] = p.r; frame[i + 1] = p.g; frame[i + 2] = p.b; frame[i + 3] = p.a;
                    }
                input.Write(frame, 0, frame.Length);
            }
        }
    }
}
