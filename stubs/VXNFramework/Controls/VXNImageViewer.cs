// Stand-in for VXNFramework's image viewer control (the maker's own framework, which can't be had): a
// picture box that shows its Image in its SizeMode.
using System.Drawing;
using System.Windows.Forms;

namespace VXNFramework.Controls.FormBasis.Viewer.ImageViewer
{
    /// <summary>Shows Image in SizeMode; the other designer properties are held.</summary>
    public class VXNImageViewer : PictureBox
    {
        public Color BackColorEX { get; set; }
        public PictureBoxSizeMode DefaultSizeMode { get; set; }
        public object Meta1 { get; set; }
        public bool VisibleContextMenu { get; set; }
    }
}
