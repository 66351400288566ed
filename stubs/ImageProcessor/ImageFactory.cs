// Replacement for ImageProcessor's ImageFactory (not served by NuGet here): Load(path) and Image only.
namespace ImageProcessor
{
    using System.Drawing;
    using System.IO;

    public class ImageFactory
    {
        public Image Image { get; private set; }

        public ImageFactory Load(string imagePath)
        {
            // Read into memory so the file is not kept open while the image lives.
            this.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(imagePath)));
            return this;
        }
    }
}
