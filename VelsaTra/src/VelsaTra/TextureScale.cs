using UnityEngine;

namespace VelsaTra
{
    public static class TextureScale
    {
        // Resizes tex in place to width x height, sampling the old pixels bilinearly.
        public static void Bilinear(Texture2D tex, int width, int height)
        {
            Texture2D source = new Texture2D(tex.width, tex.height);
            source.SetPixels32(tex.GetPixels32());
            tex.Resize(width, height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    tex.SetPixel(x, y, source.GetPixelBilinear((x + 0.5f) / width, (y + 0.5f) / height));
                }
            }
        }
    }
}
