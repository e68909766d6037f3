/*
 * Checks the two sliding panels. The preview is opened by double-clicking a row and stepped
 * through with its next and previous buttons. The settings menu's choices change the following
 * runs and are saved for the next start. The tests poll panel positions and visibility because
 * both panels slide in and out rather than appear at once.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace JPEGmicro.Tests
{
    public class WindowTests
    {
        [Fact]
        public void DoubleClickPreviewsARowItsButtonsStepThroughTheListAndCloseIt()
        {
            using (App app = new App())
            {
                // b.jpg is made with 200 passed to Photo, and its preview is asserted below at 200
                // by 150.
                app.Load(4, app.Photo("a.jpg"), app.Photo("b.jpg", 200), app.Photo("c.jpg"), app.Photo("d.jpg"));
                Control preview = app.Get<Control>("previewPanel");
                PictureBox viewer = app.Get<PictureBox>("imageViewer");
                // The click that comes before a double-click makes the row the current one.
                app.On(() => app.Grid.CurrentCell = app.Grid[2, 1]);

                // Double-clicking cell (2, 1) opens row 1, b.jpg, and a Left of 0 marks the
                // preview as fully slid in.
                app.Raise(app.Grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, 1));
                app.Wait(() => preview.Visible && preview.Left == 0 && app.Text("infoLabel") == "b.jpg");
                Image shown = app.On(() => viewer.Image);
                Assert.Equal(new Size(200, 150), app.On(() => shown.Size));
                Assert.Equal("9177", app.Message);

                // nextRowButton steps forward, previousRowButton back.
                foreach (string step in new[] { "nextRowButton:c", "nextRowButton:d", "previousRowButton:c", "previousRowButton:b", "previousRowButton:a" })
                {
                    // Each step clicks its button and waits for the info label to name the
                    // expected file, walking forward to c and d, then back through c and b to a.
                    app.Click(step.Split(':')[0]);
                    app.Wait(() => app.Text("infoLabel") == step.Split(':')[1] + ".jpg");
                }
                // The photo shown first was let go (disposed) once another took its place.
                Assert.Throws<System.ArgumentException>(() => shown.Size);

                app.Click("closePreviewButton");
                app.Wait(() => !preview.Visible);
                // Closing leaves exactly one row selected, row 0, which was the last photo
                // previewed.
                Assert.Equal(0, app.On(() => app.Grid.SelectedRows[0].Index));
                Assert.Equal(1, app.On(() => app.Grid.SelectedRows.Count));

                dynamic menu = app.Get<object>("slideMenu");
                app.Raise(app.Grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, 1));
                app.Wait(() => preview.Visible && preview.Left == 0);
                // The preview's menu button hides the preview and opens the slide menu in its
                // place.
                app.Click("previewMenuButton");
                app.Wait(() => !preview.Visible && menu.IsMenuShown);
            }
        }

        [Fact]
        public void SettingsChangedInTheMenuChangeTheNextRunAndSurviveARestart()
        {
            using (App app = new App())
            {
                string photo = app.Photo("a.jpg"), copy = Path.Combine(app.Folder, "a-small.jpg");
                byte[] original = File.ReadAllBytes(photo);
                // With UseSufix checked and -small as the text, the run writes a-small.jpg beside
                // the photo and leaves the photo itself untouched.
                app.Load(1, photo);
                dynamic slide = app.Get<object>("slideMenu");
                MenuPanel menu = app.Get<MenuPanel>("menuPanel");

                app.Click("menuButton");
                app.Wait(() => slide.IsMenuShown);
                app.On(() =>
                {
                    ((CheckBox)menu.Controls["UseSufix"]).Checked = true;
                    menu.Controls["SufixText"].Text = "-small";
                });
                // Started with the menu open, the run begins once the menu has closed.
                app.Run();
                Assert.False(app.On(() => (bool)slide.IsMenuShown));
                Assert.Equal(original, File.ReadAllBytes(photo));
                // Only the copy is smaller, and its lossless size is kept to compare with the
                // lossy runs that follow.
                long lossless = new FileInfo(copy).Length;
                Assert.True(lossless < original.Length);

                app.On(() =>
                {
                    ((CheckBox)menu.Controls["EnableLossyModeForJPEG"]).Checked = true;
                    ((NumericUpDown)menu.Controls["Quality"]).Value = 30;
                });
                // The copy exists and isn't the photo: it stays until overwriting is on.
                app.Run();
                Assert.Equal("StatusSkipped", app.Cell(0, 7));
                Assert.Equal(lossless, new FileInfo(copy).Length);
                // With OverwriteFiles on, the copy is rewritten at quality 30 and shrinks below
                // the lossless size.
                app.On(() => ((CheckBox)menu.Controls["OverwriteFiles"]).Checked = true);
                app.Run();
                Assert.True(new FileInfo(copy).Length < lossless);
            }
            // The second App keeps the saved settings, so quality 30, the suffix and
            // OverwriteFiles all come back.
            using (App app = new App(fresh: false))
            {
                MenuPanel menu = app.Get<MenuPanel>("menuPanel");
                Assert.Equal(30, Config.Instance.Quality);
                Assert.Equal("-small", Config.Instance.SufixText);
                dynamic slide = app.Get<object>("slideMenu");
                Control button = app.Get<Control>("menuButton");
                app.Click("menuButton");
                // Opening the menu must show the restored settings in its controls, not only in
                // Config.Instance.
                app.Wait(() => ((CheckBox)menu.Controls["OverwriteFiles"]).Checked && menu.Controls["SufixText"].Text == "-small");
                Control area = app.On(() => menu.Parent);
                // The menu area is fully open once its right edge meets the parent's client edge,
                // and it must not then cover the menu button.
                app.Wait(() => area.Left == area.Parent.ClientSize.Width - area.Width);
                Assert.False(app.On(() => button.RectangleToScreen(button.ClientRectangle).IntersectsWith(area.RectangleToScreen(area.ClientRectangle))));

                // With the list empty the start button does nothing: the menu button closes the menu.
                app.Click("menuButton");
                // When closed, the area sits just past the right edge, with Left equal to the
                // parent's client width.
                app.Wait(() => !slide.IsMenuShown && area.Left == area.Parent.ClientSize.Width);
            }
        }
    }
}
