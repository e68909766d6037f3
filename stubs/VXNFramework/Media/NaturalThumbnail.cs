// Stand-in for VXNFramework.Media.Thumbnail (the maker's own framework, which can't be had): a
// reduced copy of a picture file.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace VXNFramework.Media.Thumbnail
{
    public static class NaturalThumbnail
    {
        /// <summary>The picture at 1/xReduction of its width and 1/yReduction of its height; the file is closed on return.</summary>
        public static Bitmap GetBitmap(string path, int xReduction, int yReduction)
        {
            using (FileStream stream = File.OpenRead(path))
            using (Image image = Image.FromStream(stream))
            {
                Bitmap bitmap = new Bitmap(Math.Max(1, image.Width / xReduction), Math.Max(1, image.Height / yReduction));
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                }
                return bitmap;
            }
        }
    }
}
