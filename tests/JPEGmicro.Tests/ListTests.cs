/*
 * Checks how the photo list fills and empties. Each test builds an App with its own photo folder,
 * drives the window through Load, Click and Raise, and reads cells and labels back on the window's
 * thread. The list is filled from paths and folders, from a drop on the empty-list panel, again
 * after clearing, and with thumbnails shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace JPEGmicro.Tests
{
    public class ListTests
    {
        [Fact]
        public void AddingAFolderTakesEachJpegOnceSortedByName()
        {
            using (App app = new App())
            {
                string b = app.Photo("b.jpg");
                string a = app.Photo("sub/a.JPEG");
                // c.png sits in the scanned folder so the list can be seen to leave out a file
                // that isn't a JPEG.
                File.WriteAllText(Path.Combine(app.Folder, "c.png"), "not a photo");

                // b.jpg is named twice: by itself and through its folder.
                app.Load(2, b, app.Folder);

                // Rows are sorted by file name, so a.JPEG from the subfolder comes before b.jpg,
                // and the upper-case extension still counts.
                Assert.Equal(new object[] { "a.JPEG", "b.jpg" }, new[] { app.Cell(0, 2), app.Cell(1, 2) });
                // Row 0 in full: column 0 is checked, 3 holds the path, 4 the size on disk, 5
                // stays empty because no run has set a new size, 7 holds the waiting status and 8
                // the path again.
                Assert.Equal(new object[] { true, a, new FileInfo(a).Length, DBNull.Value, "WAITING", a }, new[] { 0, 3, 4, 5, 7, 8 }.Select(c => app.Cell(0, c)));
                Assert.Equal("29284", app.Text("messageLabel"));
                Assert.False(app.On(() => app.Get<Control>("emptyPanel").Visible));
            }
        }

        [Fact]
        public void AFolderDroppedOnTheEmptyListPanelFillsTheList()
        {
            using (App app = new App())
            {
                app.Photo("a.jpg");
                Control panel = app.Get<Control>("emptyPanel");
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { app.Folder });
                DragEventArgs enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);

                // The same enter args are read back below: DragEnter must set their Effect to
                // Copy.
                app.Raise(panel, "OnDragEnter", enter);
                app.Raise(panel, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));

                Assert.Equal(DragDropEffects.Copy, enter.Effect);
                app.Wait(() => app.Grid.Rows.Count == 1);
                Assert.Equal("19294", app.Text("messageLabel"));
            }
        }

        [Fact]
        public void ClearingEmptiesTheListAndShowsTheEmptyListPanel()
        {
            using (App app = new App())
            {
                string photo = app.Photo("a.jpg");
                app.Load(1, photo);

                app.Click("clearButton");

                Assert.Equal(0, app.On(() => app.Grid.Rows.Count));
                Assert.True(app.On(() => app.Get<Control>("emptyPanel").Visible));
                // The same photo can be added again.
                app.Load(1, photo);
            }
        }

        [Fact]
        public void WithThumbnailsOnEachRowGetsItsOwnRoundedPicture()
        {
            using (App app = new App(new Config { ShowThumbNail = true }))
            {
                // Every ColumnChanged of the bound table overwrites writer, so it ends up holding
                // the thread of the last write.
                int window = app.On(() => Thread.CurrentThread.ManagedThreadId), writer = 0;
                app.Get<DataTable>("fileTable").ColumnChanged += (sender, e) => writer = Thread.CurrentThread.ManagedThreadId;
                app.Load(1, app.Photo("a.jpg"));

                Assert.True(app.On(() => app.Grid.Columns[1].Visible));
                // The thumbnail only appears some time after loading, so the test polls until
                // column 1 holds a 34 by 34 Image.
                app.Wait(() => app.Grid[1, 0].Value is Image && ((Image)app.Grid[1, 0].Value).Size == new Size(34, 34));
                Bitmap thumbnail = app.On(() => (Bitmap)app.Grid[1, 0].Value);
                // A fully transparent top-left pixel (alpha 0) shows that the corners are cut
                // away.
                Assert.Equal(0, app.On(() => thumbnail.GetPixel(0, 0).A));
                // The picture goes into the bound row on the window's thread.
                Assert.Equal(window, writer);
            }
        }
    }
}
