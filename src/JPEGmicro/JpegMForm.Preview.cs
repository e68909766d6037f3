/*
 * Fills the file grid from loaded rows, slides the preview panel out of view and back into view,
 * and shows a chosen image in the viewer. The animators loop on the thread that calls RunSlide.
 * They sleep a millisecond per frame and hand each change to a control to VXNAsync.Invoker, with
 * the form as the target. ImageLoadRequest sends its whole display step the same way. A
 * FormContext holds the form and an optional callback, shared by an animator and its step object;
 * the callback runs once the final hide or anchor change has been handed over.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

using App.Collections;
using VXNFramework.Animation;
using VXNFramework.Async;
using VXNFramework.Graphic;

namespace JPEGmicro
{
    public partial class JpegMForm : KryptonForm
    {
        private sealed partial class FileListProcessor
        {
            internal sealed partial class GridRowLoader
            {
                /// <summary>
                /// Adds every row of Rows to fileTable with layout suspended, sorts ascending by
                /// the file name column, and re-enables the toggle and clear buttons before
                /// reporting the row count.
                /// </summary>
                public void Populate()
                {
                    KryptonDataGridView grid = Owner.Form.fileGrid;
                    grid.SuspendLayout();
                    foreach (object[] row in Rows)
                    {
                        Owner.Form.fileTable.Rows.Add(row);
                    }
                    Owner.Form.fileGrid.Sort(Owner.Form.fileGrid.Columns[Owner.Form.fileNameColumnIndex], ListSortDirection.Ascending);
                    Owner.Form.fileGrid.ResumeLayout();
                    Owner.Form.toggleButton.EnabledButton = true;
                    Owner.Form.clearButton.EnabledButton = true;
                    // No rows shows emptyPanel with emptyText; one row and several rows use
                    // different looked-up suffixes after the count, so three rows give "3"
                    // followed by entry 9284.
                    if (Owner.Form.fileGrid.Rows.Count <= 0)
                    {
                        if (Owner.Form.fileGrid.Rows.Count == 0)
                        {
                            Owner.Form.emptyPanel.Visible = true;
                            Owner.Form.ShowMessage(Owner.Form.emptyText);
                        }
                        else
                        {
                            Owner.Form.ShowMessage(Owner.Form.closeCaption);
                        }
                    }
                    else if (Owner.Form.fileGrid.Rows.Count == 1)
                    {
                        Owner.Form.ShowMessage(Owner.Form.fileGrid.RowCount + StringResolver.Lookup(9294));
                    }
                    else
                    {
                        Owner.Form.ShowMessage(Owner.Form.fileGrid.RowCount + StringResolver.Lookup(9284));
                    }
                    // Runs last, so the loading animation stops only once the grid and the message
                    // are in place.
                    Owner.Form.pieGraph.LoadingAnimationAbort();
                }
            }
        }

        /// <summary>
        /// Shared by an animator and its step object so that both reach the same form and the
        /// callback run after the slide.
        /// </summary>
        private sealed class FormContext
        {
            public JpegMForm Form;
            public Action Callback;
        }

        /// <summary>
        /// Position rises from 0 toward Target and the panel sits at x = -Position, so Target is
        /// how far left it ends before being hidden.
        /// </summary>
        private sealed class SlideOutAnimator
        {
            public FormContext Context;
            public int Target;

            /// <summary>
            /// Slides the preview panel left from x = 0; the loop sleeps between frames and hands
            /// each location change to the form through VXNAsync.Invoker.
            /// </summary>
            public void RunSlide()
            {
                SlideStep step = new SlideStep();
                step.Parent = this;
                step.Context = Context;
                step.Position = 0;
                // Built once and reused for every frame; it reads step.Position when it runs, not
                // when it is queued.
                Action update = null;
                while (step.Position < Target)
                {
                    if (update == null)
                    {
                        update = new Action(step.UpdateLocation);
                    }
                    VXNAsync.Invoker(Context.Form, update);
                    Thread.Sleep(1);
                    step.Position = VXNEasingController.EasingOutController(step.Position, Target, 7);
                }
                VXNAsync.Invoker(Context.Form, new Action(HidePanel));
                // Called directly on the loop's thread, not through Invoker, so a callback that
                // touches controls must marshal itself.
                if (Context.Callback != null)
                {
                    Context.Callback();
                }
            }

            private void HidePanel()
            {
                Context.Form.previewPanel.Visible = false;
            }

            internal sealed class SlideStep
            {
                public SlideOutAnimator Parent;
                public FormContext Context;
                public int Position;

                public void UpdateLocation()
                {
                    Context.Form.previewPanel.Location = new Point(-Position, 0);
                }
            }
        }

        private sealed class SlideInAnimator
        {
            public FormContext Context;
            public int Start;

            public void RunSlide()
            {
                // The loop test passes while Position < Start + 1, so a frame at Position ==
                // Start, which puts the panel at x = 0, still gets through; with Start 300 it
                // keeps looping at 300 and stops at 301 or more.
                int end = Start + 1;
                AnchorStep step = new AnchorStep();
                Action update = null;
                step.Parent = this;
                step.Context = Context;
                step.Position = 0;
                while (step.Position < end)
                {
                    if (update == null)
                    {
                        update = new Action(step.ApplyLocation);
                    }
                    VXNAsync.Invoker(Context.Form, update);
                    Thread.Sleep(1);
                    step.Position = VXNEasingController.EasingOutController(step.Position, end, 7);
                }
                VXNAsync.Invoker(Context.Form, new Action(ApplyAnchor));
                if (Context.Callback != null)
                {
                    Context.Callback();
                }
            }

            private void ApplyAnchor()
            {
                // Anchored to both sides only after the last frame is handed over, so later
                // resizes of the form stretch the panel's width.
                Context.Form.previewPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }

            internal sealed class AnchorStep
            {
                public SlideInAnimator Parent;
                public FormContext Context;
                public int Position;

                public void ApplyLocation()
                {
                    // Position 0 gives x = -Start, and the panel moves right toward x = 0 as
                    // Position grows.
                    Context.Form.previewPanel.Location = new Point(-Parent.Start + Position, 0);
                }
            }
        }

        private sealed class ImageLoadRequest
        {
            public string FilePath;
            public JpegMForm Form;

            /// <summary>
            /// Loads nothing itself; ShowImage goes through Invoker because it changes the viewer
            /// and the labels.
            /// </summary>
            public void LoadImage()
            {
                VXNAsync.Invoker(Form, new Action(ShowImage));
            }

            public void ShowImage()
            {
                // Image.FromFile keeps the file open while the image is alive, so the one shown
                // before is disposed once the viewer has let it go.
                Image previous = Form.imageViewer.Image;
                Form.imageViewer.Image = null;
                previous?.Dispose();
                // Reads the size from the file apart from Image.FromFile; the format from entry
                // 9177 takes the width first, then the height.
                Size size = VXNImageLoader.GetImageSizeReadFromFile(FilePath);
                Form.imageViewer.Image = Image.FromFile(FilePath);
                Form.statusLabelFile.Text = string.Format(StringResolver.Lookup(9177), size.Width, size.Height);
                Form.infoLabel.Text = Path.GetFileName(FilePath);
            }
        }

        /// <summary>
        /// A value type, so a copy taken from a collection has to be stored back for changes to its
        /// fields to last.
        /// </summary>
        private struct FileItem
        {
            public string    SourcePath;
            public int       RowIndex;
            public bool      IsSelected;
            public string    TargetPath;
        };
    }
}
