// Stand-in for VXNFramework's pie graph control (the maker's own framework, which can't be had):
// draws a value out of a maximum as a pie or ring, with eased, fading and loading animations.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using VXNFramework.Animation;
using VXNFramework.Async;

namespace VXNFramework.Controls.FormBasis.Graph
{
    /// <summary>
    /// A pie (or ring) graph. Setters and animations may be used from any thread: they store the
    /// value and ask for a repaint through BeginInvoke, never waiting for the window's thread.
    /// </summary>
    public class VXBPieGraph : Control
    {
        readonly object gate = new object();
        volatile int current, maximum = 100, alpha = 255, angle;
        volatile bool loading;
        int animation, spinner;
        Color foreColor = Color.DodgerBlue, alertColor = Color.Red;

        public VXBPieGraph()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>The value shown; setting it stops a running AnimatePie or Fadeout.</summary>
        public int CurrentValue
        {
            get { return current; }
            set
            {
                lock (gate)
                {
                    Stop();
                    current = value;
                }
                Repaint();
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Repaint(); }
        }

        public Color PieForeColor
        {
            get { return foreColor; }
            set
            {
                lock (gate)
                    foreColor = value;
                Repaint();
            }
        }

        /// <summary>Colour of the pie once CurrentValue reaches Maximum.</summary>
        public Color AlertColor
        {
            get { return alertColor; }
            set
            {
                lock (gate)
                    alertColor = value;
                Repaint();
            }
        }

        public Color PieBackColor { get; set; } = Color.DimGray;
        public Font CounterFont { get; set; } = SystemFonts.DefaultFont;
        public Color CounterFontColor { get; set; } = Color.Gray;
        /// <summary>Draws CurrentValue as text in the middle when true.</summary>
        public bool VisibleCounter { get; set; }
        /// <summary>Moves the counter text from the centre.</summary>
        public Point TextOffset { get; set; }
        /// <summary>Inset of the circle from each edge.</summary>
        public Point InnerDiameterOffset { get; set; }
        /// <summary>Draws a ring NewDesignRingWidth wide instead of a filled pie.</summary>
        public bool NewDesign { get; set; }
        public int NewDesignRingWidth { get; set; } = 4;
        /// <summary>Ease amount of AnimatePie (a 1/amount share of the distance left per step).</summary>
        public int EasingAmount { get; set; } = 8;
        /// <summary>Milliseconds between animation frames.</summary>
        public int EasingSpeed { get; set; } = 15;
        public bool AlreadyShowBackground { get; set; }
        public bool RichShowBackMode { get; set; }
        public bool SyncInOutColor { get; set; }
        public bool IsLoadingAnimation { get; set; }
        public bool InitialVisibled { get; set; }

        /// <summary>Eases CurrentValue to value on a background thread, then calls callback (may be null).</summary>
        public void AnimatePie(int value, Action callback)
        {
            int id;
            lock (gate)
                id = Stop();
            VXNAsync.AsyncExecuter(() =>
            {
                while (true)
                {
                    lock (gate)
                    {
                        if (id != animation)
                            return;
                        if (current == value)
                            break;
                        current = VXNEasingController.EasingOutController(current, value, EasingAmount);
                    }
                    Repaint();
                    Thread.Sleep(EasingSpeed);
                }
                callback?.Invoke();
            });
        }

        /// <summary>Fades the pie out over steps frames, then shows 0 at full opacity and calls callback (may be null).</summary>
        public void Fadeout(int steps, Action callback)
        {
            int id;
            lock (gate)
                id = Stop();
            VXNAsync.AsyncExecuter(() =>
            {
                for (int i = steps - 1; i >= -1; i--)
                {
                    Thread.Sleep(EasingSpeed);
                    lock (gate)
                    {
                        if (id != animation)
                            return;
                        alpha = i < 0 ? 255 : 255 * i / steps;
                        if (i < 0)
                            current = 0;
                    }
                    Repaint();
                }
                callback?.Invoke();
            });
        }

        /// <summary>Sets CurrentValue to 0 and repaints.</summary>
        public void Reset()
        {
            CurrentValue = 0;
        }

        /// <summary>Shows a turning arc instead of the value until LoadingAnimationAbort.</summary>
        public void LoadingAnimationStart()
        {
            int id;
            lock (gate)
                id = ++spinner;
            loading = true;
            VXNAsync.AsyncExecuter(() =>
            {
                while (loading && id == Volatile.Read(ref spinner))
                {
                    angle = (angle + 12) % 360;
                    Repaint();
                    Thread.Sleep(Math.Max(EasingSpeed, 15));
                }
            });
        }

        public void LoadingAnimationAbort()
        {
            loading = false;
            Repaint();
        }

        /// <summary>Ends any running AnimatePie/Fadeout (their callbacks are then not called) and restores opacity; caller holds gate.</summary>
        int Stop()
        {
            alpha = 255;
            return ++animation;
        }

        void Repaint()
        {
            if (!IsHandleCreated)
                return;
            if (!InvokeRequired)
            {
                Invalidate();
                return;
            }
            try
            {
                BeginInvoke((Action)Invalidate);
            }
            catch (InvalidOperationException)
            {
                // The window went away meanwhile; nothing is left to paint.
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int value = current, max = maximum;
            Point inset = InnerDiameterOffset;
            int ring = NewDesign ? Math.Max(NewDesignRingWidth, 1) : 0;
            RectangleF r = new RectangleF(inset.X + ring / 2f, inset.Y + ring / 2f,
                Width - 1 - 2 * inset.X - ring, Height - 1 - 2 * inset.Y - ring);
            if (r.Width <= 0 || r.Height <= 0)
                return;
            Color fore;
            lock (gate)
                fore = value >= max && max > 0 ? alertColor : foreColor;
            fore = Color.FromArgb(fore.A * alpha / 255, fore);
            float start = loading ? angle - 90 : -90;
            float sweep = loading ? 90 : max > 0 ? 360f * Math.Min(Math.Max(value, 0), max) / max : 0;
            using (Brush back = new SolidBrush(PieBackColor), brush = new SolidBrush(fore))
            {
                if (NewDesign)
                {
                    using (Pen backPen = new Pen(back, ring), pen = new Pen(brush, ring))
                    {
                        g.DrawEllipse(backPen, r);
                        if (sweep > 0)
                            g.DrawArc(pen, r, start, sweep);
                    }
                }
                else
                {
                    g.FillEllipse(back, r);
                    if (sweep > 0)
                        g.FillPie(brush, r.X, r.Y, r.Width, r.Height, start, sweep);
                }
            }
            if (!VisibleCounter || loading)
                return;
            using (Brush text = new SolidBrush(CounterFontColor))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                RectangleF t = new RectangleF(TextOffset.X, TextOffset.Y, Width, Height);
                g.DrawString(value.ToString(), CounterFont, text, t, format);
            }
        }
    }
}
