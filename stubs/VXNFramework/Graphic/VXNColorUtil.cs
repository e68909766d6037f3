// Stand-in for VXNFramework.Graphic colour and image-size helpers (the maker's own framework, which
// can't be had).
using System;
using System.Drawing;
using System.IO;

namespace VXNFramework.Graphic
{
    public static class VXNColorUtil
    {
        /// <summary>Mixes the colour toward white by amount (0: unchanged, 1: white), keeping alpha.</summary>
        public static Color Lighten(Color color, double amount)
        {
            return Color.FromArgb(color.A, Mix(color.R, amount), Mix(color.G, amount), Mix(color.B, amount));
        }

        static int Mix(int value, double amount)
        {
            return (int)Math.Round(value + (255 - value) * amount);
        }
    }

    public static class VXNImageLoader
    {
        /// <summary>The picture's pixel size; the file is closed on return.</summary>
        public static Size GetImageSizeReadFromFile(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            using (Image image = Image.FromStream(stream, false, false))
                return image.Size;
        }
    }
}
