/*
 * Hands out placeholder images: every public method returns the result of Blank, which builds a
 * new 24 by 24 bitmap filled with gray. All the images look alike, but each call yields a separate
 * object that the caller owns and may dispose.
 */
using System.Drawing;

namespace JPEGmicro.Properties
{
    /// <summary>
    /// The program's art. The pictures are not shipped: each is a blank placeholder, a plain filled
    /// square, made anew on each call.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The Graphics made from the bitmap is disposed by the using block before the bitmap is
        /// returned. The bitmap itself is not disposed, because it is the result.
        /// </summary>
        static Image Blank()
        {
            Bitmap bitmap = new Bitmap(24, 24);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Clear paints every pixel and replaces the fully transparent pixels a new Bitmap
                // starts with, so the whole square is opaque gray.
                graphics.Clear(Color.Gray);
            }
            return bitmap;
        }

        /// <summary>
        /// No image is cached, so disposing one returned image does not affect later calls, because
        /// each call gets its own bitmap.
        /// </summary>
        public static Image fh() { return Blank(); }
        public static Image fi() { return Blank(); }
        public static Image fj() { return Blank(); }
        public static Image fk() { return Blank(); }
        public static Image fl() { return Blank(); }
        public static Image fm() { return Blank(); }
        public static Image fn() { return Blank(); }
        public static Image fo() { return Blank(); }
        public static Image fp() { return Blank(); }
        public static Image fq() { return Blank(); }
        public static Image fr() { return Blank(); }
        public static Image fs() { return Blank(); }
        public static Image ft() { return Blank(); }
        public static Image fu() { return Blank(); }
        public static Image fv() { return Blank(); }
        public static Image fw() { return Blank(); }
        public static Image fx() { return Blank(); }
        public static Image fy() { return Blank(); }
        public static Image fz() { return Blank(); }
        public static Image ga() { return Blank(); }
        public static Image gb() { return Blank(); }
        public static Image gc() { return Blank(); }
        public static Image gd() { return Blank(); }
        public static Image ge() { return Blank(); }
        public static Image tx() { return Blank(); }
    }
}
