/*
 * Checks how the window starts and shuts down. Settings given to App reach Config.Instance, and
 * the bars and panels are visible. Window bounds are saved at close and restored only when they
 * fit the primary screen. Dragging the bars raises no error, and a crash in a separate mono
 * process is logged as fatal.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace JPEGmicro.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheWindowWithItsBarsAndLoadsTheSettings()
        {
            Config settings = new Config { Quality = 42, WindowsPositionX = 10, WindowsPositionY = 20, WindowsSizeWidth = 700, WindowsSizeHeight = 500 };
            using (App app = new App(settings))
            {
                Assert.Equal(42, Config.Instance.Quality);
                foreach (string name in new[] { "toggleButton", "clearButton", "openButton", "menuButton", "pieGraph", "messageLabel", "statusStrip", "fileGrid", "emptyPanel" })
                {
                    Assert.True(app.On(() => app.Get<Control>(name).Visible), name);
                }
            }
        }

        [Fact]
        public void WindowBoundsAreSavedAtCloseAndRestoredOnlyWhenTheyFitTheScreen()
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            // Default bounds are centred: on a 1920 by 1080 screen the 900 by 600 window sits at
            // (510, 240).
            using (App app = new App())
            {
                // Nothing saved: the default size, centred.
                Assert.Equal(new Rectangle(screen.Width / 2 - 450, screen.Height / 2 - 300, 900, 600), app.On(() => app.Form.Bounds));
                // These bounds are saved when this App is disposed, and the next App, made with
                // fresh: false, reads them back.
                app.On(() => app.Form.Bounds = new Rectangle(30, 40, 640, 480));
            }
            using (App app = new App(fresh: false))
            {
                Assert.Equal(new Rectangle(30, 40, 640, 480), app.On(() => app.Form.Bounds));
            }
            using (App app = new App(new Config { WindowsPositionX = screen.Width - 100, WindowsPositionY = 0, WindowsSizeWidth = 640, WindowsSizeHeight = 480 }))
            {
                // X is the screen width minus 100, so the 640-wide window would reach 540 pixels
                // past the right edge. The saved bounds are refused and the default 900 by 600 is
                // used.
                Assert.Equal(new Size(900, 600), app.On(() => app.Form.Size));
            }
        }

        [Fact]
        public void DraggingTheBarsByTheLeftButtonRaisesNoError()
        {
            using (App app = new App())
            {
                foreach (string bar in new[] { "topBar", "messageLabel", "previewBar" })
                {
                    // The test passes as long as none of these left-button moves throws.
                    app.Raise(app.Get<Control>(bar), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, 5, 0));
                }
            }
        }

        [Fact]
        public void ACrashEscapingTheWindowIsLoggedAsFatal()
        {
            // Without a display the window can't be made: Program.Main logs the crash as fatal.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(JpegMForm).Assembly.Location + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables.Remove("DISPLAY");
            using (Process process = Process.Start(info))
            {
                // Standard output is drained asynchronously so that a full output pipe can't stall
                // the child while standard error is read to the end.
                process.StandardOutput.ReadToEndAsync();
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // The fatal line on standard error must name the TypeInitializationException that
                // escaped.
                Assert.Contains("FATAL Le programme a planté: System.TypeInitializationException", errors);
            }
        }
    }
}
