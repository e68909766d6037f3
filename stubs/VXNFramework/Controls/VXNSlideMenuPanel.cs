// Stand-in for VXNFramework's slide menu panel (the maker's own framework, which can't be had): holds a
// main panel and slides a menu area in from the right edge, the main panel narrowing to make room.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using VXNFramework.Animation;
using VXNFramework.Async;

namespace VXNFramework.Controls.FormBasis.Panel
{
    /// <summary>A panel holding a main panel, with a menu area MenuWidth wide that slides in from the right.</summary>
    public class VXNSlideMenuPanel : System.Windows.Forms.Panel
    {
        readonly System.Windows.Forms.Panel menu = new System.Windows.Forms.Panel();
        int slide;

        public VXNSlideMenuPanel()
        {
            Controls.Add(menu);
            // The main panel gives the menu area its room, so what lies under it stays in reach.
            menu.LocationChanged += (s, e) => Padding = new Padding(0, 0, Math.Max(0, ClientSize.Width - menu.Left), 0);
        }

        public int MenuWidth { get; set; } = 200;
        /// <summary>Ease amount of each slide step.</summary>
        public int MovingAmount { get; set; } = 4;
        /// <summary>Milliseconds between slide steps.</summary>
        public int SlideTimeSpan { get; set; } = 10;
        public int ItemHeight { get; set; } = 24;
        public bool MenuListAutoScroll { get; set; }
        /// <summary>Back colour of the menu area.</summary>
        public Color BackGroundColor { get; set; } = Color.FromArgb(44, 44, 56);
        public Color NormalBackColor { get; set; }
        /// <summary>Fore colour of the menu area's content.</summary>
        public Color NormalTextColor { get; set; } = Color.LightGray;
        public Color OverBackColor { get; set; }
        public Color OverTextColor { get; set; }
        public Color DownBackColor { get; set; }

        /// <summary>True from ShowMenu until a HideMenu2 has closed the menu.</summary>
        public bool IsMenuShown { get; private set; }

        /// <summary>Takes panel in as the main panel, docked to fill this panel.</summary>
        public void SetMainPanel(Control panel)
        {
            Controls.Add(panel);
            panel.Dock = DockStyle.Fill;
            menu.BringToFront();
        }

        /// <summary>Puts content (docked Fill) into the menu area and slides the area in.</summary>
        public void ShowMenu(Control content)
        {
            menu.Controls.Clear();
            content.Dock = DockStyle.Fill;
            menu.Controls.Add(content);
            menu.BackColor = BackGroundColor;
            menu.ForeColor = NormalTextColor;
            menu.AutoScroll = MenuListAutoScroll;
            menu.SetBounds(menu.Left, 0, MenuWidth, ClientSize.Height);
            menu.BringToFront();
            IsMenuShown = true;
            Slide(ClientSize.Width - MenuWidth, null);
        }

        /// <summary>Slides the menu area out, then calls callback (may be null) on the background thread.</summary>
        public void HideMenu2(Action callback)
        {
            Slide(ClientSize.Width, () =>
            {
                IsMenuShown = false;
                callback?.Invoke();
            });
        }

        /// <summary>Moves the menu area to x in eased steps; a newer slide ends this one without its callback.</summary>
        void Slide(int x, Action done)
        {
            int id = Interlocked.Increment(ref slide), pos = menu.Left;
            VXNAsync.AsyncExecuter(() =>
            {
                while (pos != x)
                {
                    pos = VXNEasingController.EasingOutController(pos, x, MovingAmount);
                    int p = pos;
                    if (id != Volatile.Read(ref slide))
                        return;
                    menu.Invoker(() => menu.Left = p);
                    Thread.Sleep(SlideTimeSpan);
                }
                if (id == Volatile.Read(ref slide))
                    done?.Invoke();
            });
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            menu.SetBounds(IsMenuShown ? ClientSize.Width - MenuWidth : ClientSize.Width, 0, MenuWidth, ClientSize.Height);
        }
    }
}
