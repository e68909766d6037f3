// Stand-in for VXNFramework.Images (the maker's own framework, which can't be had): fits a picture
// into a box on a new bitmap.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VXNFramework.Images
{
    public class BitmapEditor
    {
        /// <summary>
        /// A new bitmap of size filled with background, with source drawn aspect-kept and centred in
        /// the box at offset whose size is size less padding, turned by angle degrees about its centre.
        /// </summary>
        public Bitmap ResizeImage(Image source, Size size, double angle, Point offset, Size padding, Color background)
        {
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            int boxWidth = size.Width - padding.Width, boxHeight = size.Height - padding.Height;
            float scale = Math.Min((float)boxWidth / source.Width, (float)boxHeight / source.Height);
            float width = source.Width * scale, height = source.Height * scale;
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(background);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(offset.X + boxWidth / 2f, offset.Y + boxHeight / 2f);
                g.RotateTransform((float)angle);
                g.DrawImage(source, -width / 2, -height / 2, width, height);
            }
            return bitmap;
        }
    }
}
