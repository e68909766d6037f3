// Stand-in for VXNFramework's image button control (the maker's own framework, which can't be had):
// a control that draws one of six state images and can be disabled and greyed.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace VXNFramework.Controls.FormBasis.Button
{
    /// <summary>A button drawn from a normal, mouse-over and mouse-down image, with a second set of three.</summary>
    public class VXNImageButton : Control
    {
        static readonly ColorMatrix Gray = new ColorMatrix(new[]
        {
            new[] { .3f, .3f, .3f, 0, 0 },
            new[] { .59f, .59f, .59f, 0, 0 },
            new[] { .11f, .11f, .11f, 0, 0 },
            new[] { 0f, 0, 0, 1, 0 },
            new[] { 0f, 0, 0, 0, 1 },
        });

        bool over, down, toggle, enabled = true;

        public VXNImageButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Image MouseNormalStateImage { get; set; }
        public Image MouseOverStateImage { get; set; }
        public Image MouseDownStateImage { get; set; }
        public Image MouseNormalStateImage2ND { get; set; }
        public Image MouseOverStateImage2ND { get; set; }
        public Image MouseDownStateImage2ND { get; set; }

        /// <summary>Draws the image greyed while EnabledButton is false.</summary>
        public bool EnableAutoGrayScale { get; set; }

        /// <summary>Uses the *2ND images while true.</summary>
        public bool ToggleSecondaryImage
        {
            get { return toggle; }
            set { toggle = value; Invalidate(); }
        }

        /// <summary>When false the button raises no Click and shows its normal image.</summary>
        public bool EnabledButton
        {
            get { return enabled; }
            set { enabled = value; Invalidate(); }
        }

        Image Pick(Image normal, Image overImage, Image downImage)
        {
            return (enabled && down ? downImage : enabled && over ? overImage : normal) ?? normal;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = Pick(MouseNormalStateImage, MouseOverStateImage, MouseDownStateImage);
            if (toggle)
                image = Pick(MouseNormalStateImage2ND, MouseOverStateImage2ND, MouseDownStateImage2ND) ?? image;
            if (image == null)
                return;
            Rectangle r = ClientRectangle;
            if (enabled || !EnableAutoGrayScale)
            {
                e.Graphics.DrawImage(image, r);
                return;
            }
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(Gray);
                e.Graphics.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (enabled)
                base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            over = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            over = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            down = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            down = false;
            Invalidate();
            base.OnMouseUp(e);
        }
    }
}
