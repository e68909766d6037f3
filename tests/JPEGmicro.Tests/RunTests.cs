/*
 * Checks runs over the list. Only checked photos shrink, and the size columns, pie graph, message
 * and taskbar then report the result. Pressing start again stops a run partway. A vanished photo
 * and an already optimised one each get their own status, and EXIF data stays unless RemoveExif is
 * set. The totals updater is checked for how it words the saving. App.Run drives a whole run, and
 * settings change through Config.Instance between runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;
using Xunit;

namespace JPEGmicro.Tests
{
    public class RunTests
    {
        [Fact]
        public void ARunMakesEachCheckedPhotoSmallerAndShowsTheSizesAndTheTotal()
        {
            using (App app = new App())
            {
                string left = app.Photo("a.jpg"), done = app.Photo("b.jpg");
                byte[] leftBytes = File.ReadAllBytes(left);
                long size = new FileInfo(done).Length;
                app.Load(2, left, done);
                // Unchecking row 0 keeps a.jpg out of the run, and its bytes are compared after
                // the run.
                app.On(() => app.Grid[0, 0].Value = false);

                app.Run();

                long after = new FileInfo(done).Length;
                Assert.True(after < size);
                Assert.Equal(leftBytes, File.ReadAllBytes(left));
                // For b.jpg, column 4 holds the size before, 5 the size after, 6 their difference
                // and 7 the done status.
                Assert.Equal(new object[] { size, after, size - after, "92759266" }, new[] { 4, 5, 6, 7 }.Select(c => app.Cell(1, c)));
                // The unchecked row gets no new size and a status text of its own.
                Assert.Equal(new object[] { DBNull.Value, "9189" }, new[] { 5, 7 }.Select(c => app.Cell(0, c)));
                dynamic pie = app.Get<object>("pieGraph");
                // The pie counts only the checked photo: Maximum is b.jpg's old size and
                // CurrentValue its new one, not sums that include a.jpg.
                app.Wait(() => pie.Maximum == size && pie.CurrentValue == after && app.Text("messageLabel").StartsWith("eo9247"));
                // The saving is a few kilobytes: its number format and unit are hidden texts.
                Assert.Equal("er9247923392479226" + "9208", app.Message);
                Assert.Equal(TaskbarProgressBarState.NoProgress, TaskbarManager.Instance.State);
                // At the end the taskbar shows no progress state and holds Value 1 of Maximum 2,
                // with two rows listed and one of them checked.
                Assert.Equal(1, TaskbarManager.Instance.Value);
                Assert.Equal(2, TaskbarManager.Instance.Maximum);
            }
        }

        [Fact]
        public void PressingStartAgainStopsTheRunAndTheWindowGoesBackToIdle()
        {
            using (App app = new App())
            {
                // Twelve photos give the run enough work that it can be stopped before it ends.
                string[] photos = Enumerable.Range(0, 12).Select(i => app.Photo(i + ".jpg")).ToArray();
                long[] sizes = photos.Select(p => new FileInfo(p).Length).ToArray();
                app.Load(12, app.Folder);

                app.Click("toggleButton");
                // Once a photo is at work or done (its status moved on from the processing text), stop.
                app.Wait(() => Enumerable.Range(0, 12).Any(r => app.Grid[7, r].Value.ToString().StartsWith("Status") || "92759266".Equals(app.Grid[7, r].Value)));
                app.Click("toggleButton");

                app.Wait(() => !app.Running);
                // At least one photo must still have its first size, so the stop came before every
                // photo was rewritten.
                Assert.Contains(photos, p => new FileInfo(p).Length == sizes[Array.IndexOf(photos, p)]);
                // At least one row must also carry the status text checked here.
                Assert.Contains(Enumerable.Range(0, 12), r => "9196".Equals(app.Cell(r, 7)));
            }
        }

        [Fact]
        public void AnOptimisedPhotoIsLeftAsItWasAndExifGoesOnlyWhenAsked()
        {
            using (App app = new App())
            {
                string photo = app.Photo("a.jpg"), missing = app.Photo("b.jpg");
                app.Load(2, photo, missing);
                // b.jpg is deleted after it was listed, so the run meets a row whose file no
                // longer exists.
                File.Delete(missing);

                app.Run();
                byte[] optimised = File.ReadAllBytes(photo);
                Assert.Contains("tester", App.Tool("exiftool", "-Artist \"" + photo + "\""));
                Assert.Equal("StatusError", app.Cell(1, 7));

                // The second run finds a.jpg already optimised, skips it and leaves its bytes as
                // they were.
                app.Run();
                Assert.Equal("StatusSkipped", app.Cell(0, 7));
                Assert.Equal(optimised, File.ReadAllBytes(photo));

                // Only once RemoveExif is set does a third run shrink the file further and drop
                // the Artist tag.
                Config.Instance.RemoveExif = true;
                app.Run();
                Assert.True(new FileInfo(photo).Length < optimised.Length);
                Assert.DoesNotContain("tester", App.Tool("exiftool", "-Artist \"" + photo + "\""));
            }
        }

        [Fact]
        public void TotalsShowTheSavingInItsUnitOrAnErrorWhenNothingFinished()
        {
            using (App app = new App())
            {
                app.Load(1, app.Photo("a.jpg"));
                // SizeTotalsUpdater is a non-public nested type reached by reflection. Its Form
                // field is set before UpdateTotals is invoked, and all of this runs on the window
                // thread.
                Type updater = typeof(JpegMForm).GetNestedType("SizeTotalsUpdater", System.Reflection.BindingFlags.NonPublic);
                Action totals = () => app.On(() =>
                {
                    dynamic instance = Activator.CreateInstance(updater);
                    updater.GetField("Form").SetValue(instance, app.Form);
                    updater.GetMethod("UpdateTotals").Invoke(instance, null);
                });

                totals();
                // With no row finished, the label shows the error text.
                app.Wait(() => app.Text("messageLabel") == "9230");

                app.On(() =>
                {
                    // Setting 3,000,000 bytes before and 500,000 after gives a saving of 2,500,000
                    // bytes, so the message ends in the unit text for that size.
                    app.Grid[4, 0].Value = 3000000L;
                    app.Grid[5, 0].Value = 500000L;
                });
                totals();
                app.Wait(() => app.Message.EndsWith("92289208"));
            }
        }
    }
}
