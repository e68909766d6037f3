/*
 * Runs batch image compression from a grid of files and reports progress on a pie graph.
 * BatchRunner copies the current settings into the form, writes a status into every row, queues
 * the checked rows as FileItem objects and starts a parallel processor whose before, after and
 * completion events call back into the form. Small holder classes carry one row index, size or
 * text into a parameterless Action, which is passed to VXNAsync.Invoker with the form or used as a
 * fade-out callback. SizeTotalsUpdater adds up the size cells of finished rows and animates the
 * overall saving. FileListProcessor gathers rows for dropped or opened paths and hands them to
 * GridRowLoader.Populate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Collections;
using ComponentFactory.Krypton.Toolkit;
using Microsoft.WindowsAPICodePack.Taskbar;
using VXNFramework.Async;
using VXNFramework.Threads;
using VXNFramework.Utilities;

namespace JPEGmicro
{
    public partial class JpegMForm : KryptonForm
    {
        private sealed partial class BatchRunner
        {
            /// <summary>
            /// Form whose grid, pie graph, counters and settings fields ProcessRows reads and
            /// writes; it must be set before ProcessRows is called.
            /// </summary>
            public JpegMForm Form;
            /// <summary>
            /// Filled only with the checked rows, then handed whole to the processor through
            /// SetProcess, so it must be complete before Start.
            /// </summary>
            public Queue<FileItem> PendingItems = new Queue<FileItem>();

            /// <summary>
            /// Resets the counters and the pie, copies the settings once at the start of the run,
            /// marks each row, then builds and starts the processor. An exception outside the inner
            /// block is caught and the method returns without any message.
            /// </summary>
            public void ProcessRows()
            {
                try
                {
                    // totalCount and the pie maximum count every row, checked or not.
                    Form.totalCount = Form.fileGrid.Rows.Count;
                    Form.doneCount = 0;
                    Form.ShowStatus(Properties.Message.StatusWaiting());

                    Form.pieGraph.Maximum = Form.fileGrid.Rows.Count;
                    Form.pieGraph.CurrentValue = 0;
                    Form.SetTaskProgressValue(Form.pieGraph.CurrentValue, Form.pieGraph.Maximum);
                    Form.pieGraph.PieForeColor = Form.accentColor;
                    Form.pieGraph.AlertColor = Form.accentColor;

                    Form.removeExif = Config.Instance.RemoveExif;
                    Form.removeColorProfile = Config.Instance.RemoveColorProfile;
                    Form.lossyMode = Config.Instance.EnableLossyModeForJPEG;
                    Form.overwriteFiles = Config.Instance.OverwriteFiles;
                    Form.saveTarget = Config.Instance.SaveTo;
                    Form.progressive = Config.Instance.Progress;
                    Form.jpegQuality = Config.Instance.Quality;

                    // These four are static fields of JpegMForm, so every instance of the form
                    // shares them.
                    JpegMForm.usePrefix = Config.Instance.UsePrefix;
                    JpegMForm.useSufix = Config.Instance.UseSufix;
                    JpegMForm.sufixText = Config.Instance.SufixText;
                    JpegMForm.prefixText = Config.Instance.PrefixText;

                    try
                    {
                        // Layout stays suspended while each row's status is written; the finally
                        // block resumes it even when the loop fails.
                        VXNAsync.Invoker(Form, new Action(SuspendGridLayout));

                        foreach (DataGridViewRow row in Form.fileGrid.Rows)
                        {
                            // A new writer is made for each row so that each queued Action keeps
                            // its own row instead of the loop variable.
                            var writer = new RowStatusWriter();
                            writer.Owner = this;
                            writer.Row = row;

                            // The check cell is unboxed to bool, so a null value throws and ends
                            // up in the catch below, which stops the run before any processor is
                            // made.
                            if ((bool)writer.Row.Cells[Form.checkColumnIndex].Value)
                            {
                                var path = (string)writer.Row.Cells[Form.sourcePathColumnIndex].Value;
                                // RowStartHandler and the status callbacks update the grid row at
                                // FileItem.RowIndex.
                                PendingItems.Enqueue(new FileItem { SourcePath = path, RowIndex = writer.Row.Index });
                                VXNAsync.Invoker(Form, new Action(writer.SetProcessingText));
                            }
                            else
                            {
                                VXNAsync.Invoker(Form, new Action(writer.SetWaitingText));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Showing the error and returning skips the processor setup, so nothing is
                        // converted; the finally block still runs first.
                        MessageBox.Show(ex.Message);
                        return;
                    }
                    finally
                    {
                        VXNAsync.Invoker(Form, new Action(ResumeGridLayout));
                    }

                    // A new processor is created on each run, and it calls ProcessFile for each
                    // queued item.
                    Form.fileProcessor = new VXNParallelProcessor<FileItem>(new Action<FileItem>(Form.ProcessFile));
                    Form.fileProcessor.SetProcess(PendingItems);
                    Form.fileProcessor.ThreadNumber = VXNCPUUtil.GetParallelThreads(Form.threadCount);
                    // BeforeProcess runs ShowConverting before an item starts, AfterProcess runs
                    // ShowProgress when it ends, and ThreadCompleted runs ProcessCompleted.
                    Form.fileProcessor.AfterProcess += new EventHandler<VXNParallelProcessor<FileItem>.ProcessEventArg>(Form.ShowProgress);
                    Form.fileProcessor.BeforeProcess += new EventHandler<VXNParallelProcessor<FileItem>.ProcessEventArg>(Form.ShowConverting);
                    Form.fileProcessor.ThreadCompleted += new EventHandler(Form.ProcessCompleted);
                    Form.fileProcessor.CallDuration = ResourceArrays.GetInt(5);

                    Form.SetTaskProgressState(TaskbarProgressBarState.Normal);

                    // Start comes last, after the queue, thread count, handlers and call duration
                    // are all set.
                    Form.fileProcessor.Start();
                }
                catch (Exception)
                {
                }
            }

            private void SuspendGridLayout()
            {
                Form.fileGrid.SuspendLayout();
            }

            private void ResumeGridLayout()
            {
                Form.fileGrid.ResumeLayout();
            }

            /// <summary>
            /// Carries one row into a parameterless Action so its status cell can be written
            /// through VXNAsync.Invoker.
            /// </summary>
            internal sealed class RowStatusWriter
            {
                public BatchRunner Owner;
                public DataGridViewRow Row;

                public void SetProcessingText()
                {
                    // Setting normalCellStyle replaces any done, error or saved style left by an
                    // earlier run.
                    Row.Cells[Owner.Form.statusColumnIndex].Value = StringResolver.Lookup(9196);
                    Row.Cells[Owner.Form.statusColumnIndex].Style = Owner.Form.normalCellStyle;
                }

                public void SetWaitingText()
                {
                    Row.Cells[Owner.Form.statusColumnIndex].Value = StringResolver.Lookup(9189);
                    Row.Cells[Owner.Form.statusColumnIndex].Style = Owner.Form.normalCellStyle;
                }
            }
        }

        /// <summary>
        /// The totals are fields that UpdateTotals adds to without resetting, so each call expects
        /// a fresh instance whose totals start at zero.
        /// </summary>
        private sealed class SizeTotalsUpdater
        {
            /// <summary>
            /// Sum of the original size cells of rows that have a compressed size; ShowTotals also
            /// reads it.
            /// </summary>
            public long OriginalTotal;
            public long CompressedTotal;
            public JpegMForm Form;

            public void UpdateTotals()
            {
                // The animator keeps a link back to this object so ShowTotals can read the totals
                // once the fade-out ends.
                var animator = new PieAnimator();
                animator.Parent = this;

                foreach (DataGridViewRow row in Form.fileGrid.Rows)
                {
                    var compressed = row.Cells[Form.compressedSizeColumnIndex].Value;
                    // A DBNull compressed size marks a row that has no result, so both of its
                    // sizes are left out of the totals.
                    if (compressed is DBNull)
                        continue;

                    OriginalTotal += (long)row.Cells[Form.sizeColumnIndex].Value;
                    CompressedTotal += (long)compressed;
                }

                // A zero total, as when no row has a result, fades to the red full pie and a
                // message instead of dividing by zero.
                if (OriginalTotal == 0)
                {
                    Form.pieGraph.Fadeout(ResourceArrays.GetInt(13), new Action(ShowNothingDone));
                    return;
                }

                // Saving is a double, so the division is floating point. For example, original 1000
                // and compressed 750 give Saving 250 and Percent 0.25 times GetDouble(0). A
                // negative saving fails both threshold tests and is shown unscaled.
                animator.Saving = OriginalTotal - CompressedTotal;
                animator.Percent = animator.Saving / OriginalTotal * ResourceArrays.GetDouble(0);
                animator.UnitText = StringResolver.Lookup(9208);

                // Picks a display unit: a saving in the range above GetDouble(2) and up to
                // GetDouble(3) is divided once by GetDouble(4), a larger one twice, and the
                // looked-up prefix goes in front of the unit text; smaller savings keep the base
                // unit.
                if (animator.Saving > ResourceArrays.GetDouble(2) && animator.Saving <= ResourceArrays.GetDouble(3))
                {
                    animator.Saving = animator.Saving / ResourceArrays.GetDouble(4);
                    animator.UnitText = StringResolver.Lookup(9226) + animator.UnitText;
                }
                else if (animator.Saving > ResourceArrays.GetDouble(3))
                {
                    animator.Saving = animator.Saving / ResourceArrays.GetDouble(4) / ResourceArrays.GetDouble(4);
                    animator.UnitText = StringResolver.Lookup(9228) + animator.UnitText;
                }

                // ShowTotals runs as the fade-out callback, so the pie is redrawn only after the
                // fade-out.
                Form.pieGraph.Fadeout(ResourceArrays.GetInt(13), new Action(animator.ShowTotals));
            }

            /// <summary>
            /// Fills the pie in red to its maximum, clears the status label and shows the
            /// nothing-done message.
            /// </summary>
            private void ShowNothingDone()
            {
                Form.pieGraph.Maximum = ResourceArrays.GetInt(33);
                Form.pieGraph.PieForeColor = Color.Red;
                Form.pieGraph.AlertColor = Color.Red;
                Form.pieGraph.AnimatePie(ResourceArrays.GetInt(33), null);
                Form.ShowStatus("");
                Form.ShowMessage(StringResolver.Lookup(9230));
            }

            /// <summary>
            /// Holds the computed saving, percent and unit for the callbacks that run after the
            /// fade-out.
            /// </summary>
            internal sealed class PieAnimator
            {
                public SizeTotalsUpdater Parent;
                public double Saving;
                public double Percent;
                public string UnitText;

                public void ShowTotals()
                {
                    // Totals past int's range are scaled down together, so the pie keeps their ratio.
                    long scale = Math.Max(Parent.OriginalTotal, Parent.CompressedTotal) / int.MaxValue + 1;
                    // For example, totals of 5,000,000,000 and 4,000,000,000 give scale
                    // 5,000,000,000 / 2,147,483,647 + 1 = 3, so the maximum is 1,666,666,666 and
                    // the value is 1,333,333,333; totals within int range give scale 1.
                    Parent.Form.pieGraph.Maximum = (int)(Parent.OriginalTotal / scale);
                    Parent.Form.pieGraph.PieForeColor = Parent.Form.secondaryColor;
                    Parent.Form.pieGraph.AlertColor = Parent.Form.secondaryColor;
                    Parent.Form.pieGraph.AnimatePie((int)(Parent.CompressedTotal / scale), null);
                    // The text labels are updated through VXNAsync.Invoker after the pie animation
                    // has begun.
                    VXNAsync.Invoker(Parent.Form, new Action(ShowSummary));
                }

                public void ShowSummary()
                {
                    // Joins the saved-size label, the saving in the looked-up number format and
                    // the unit text, each part separated by the same looked-up string.
                    Parent.Form.ShowStatus(Parent.Form.savedSizeText + StringResolver.Lookup(9247) + Saving.ToString(StringResolver.Lookup(9233)) + StringResolver.Lookup(9247) + UnitText);
                    Parent.Form.ShowMessage(Parent.Form.savedPercentText + StringResolver.Lookup(9247) + Percent.ToString(StringResolver.Lookup(9250)) + StringResolver.Lookup(15275));
                }
            }
        }

        /// <summary>
        /// Holds one item's event data so its row can be marked as converting and scrolled to.
        /// </summary>
        private sealed class RowStartHandler
        {
            public int ScrollRowIndex;
            public JpegMForm Form;
            public VXNParallelProcessor<FileItem>.ProcessEventArg Args;

            public void SetConvertingStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, Args.item.RowIndex].Value = Properties.Message.StatusConverting();
                Form.fileGrid[Form.statusColumnIndex, Args.item.RowIndex].Style = Form.convertingCellStyle;

                // An index of zero or less leaves the grid's scroll position unchanged.
                if (ScrollRowIndex > 0)
                    Form.fileGrid.FirstDisplayedScrollingRowIndex = ScrollRowIndex;
            }
        }

        /// <summary>
        /// Carries one grid row index into the status setters below, each used as a parameterless
        /// Action.
        /// </summary>
        private sealed class ProcessCallbacks
        {
            public int RowIndex;
            public JpegMForm Form;

            public void SetSuccessStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusSuccess();
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Style = Form.doneCellStyle;
            }

            public void SetErrorStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusError();
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Style = Form.errorCellStyle;
            }

            /// <summary>
            /// The queued, retry and waiting setters change only the text and keep the cell's
            /// current style.
            /// </summary>
            public void SetQueuedStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusWaiting() + Properties.Message.StatusQueued();
            }

            public void SetRetryStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusWaiting() + Properties.Message.StatusRetry();
            }

            public void SetWaitingStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusWaiting();
            }

            public void SetSkippedStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusSkipped();
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Style = Form.doneCellStyle;
            }

            public void SetFailedStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusFailed();
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Style = Form.errorCellStyle;
            }

            /// <summary>
            /// A canceled row gets the same failed text and error style as a failed one.
            /// </summary>
            public void SetCanceledStatus()
            {
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Value = Properties.Message.StatusFailed();
                Form.fileGrid[Form.statusColumnIndex, RowIndex].Style = Form.errorCellStyle;
            }
        }

        /// <summary>
        /// Sizes of one converted file, written into the row held by Parent.
        /// </summary>
        private sealed class ConversionState
        {
            public ProcessCallbacks Parent;
            public long AfterSize;
            public long OriginalSize;

            /// <summary>
            /// For example, AfterSize 750 and OriginalSize 1000 give the ratio 0.75, which is
            /// subtracted from GetFloat(0), and the result is scaled by GetFloat(1).
            /// </summary>
            public void SetPercentText()
            {
                // The division is float, so a zero OriginalSize gives a non-finite value instead of
                // throwing.
                Parent.Form.fileGrid[Parent.Form.statusColumnIndex, Parent.RowIndex].Value = ((ResourceArrays.GetFloat(0) - (float)AfterSize / OriginalSize) * ResourceArrays.GetFloat(1)).ToString(StringResolver.Lookup(9275)) + StringResolver.Lookup(9266);
                Parent.Form.fileGrid[Parent.Form.statusColumnIndex, Parent.RowIndex].Style = Parent.Form.savedCellStyle;
            }

            public void SetSizeCells()
            {
                // UpdateTotals reads these two cells back as the original and the compressed size.
                // The third cell holds the saving, for example 1000 - 750 = 250.
                Parent.Form.fileGrid[Parent.Form.sizeColumnIndex, Parent.RowIndex].Value = OriginalSize;
                Parent.Form.fileGrid[Parent.Form.compressedSizeColumnIndex, Parent.RowIndex].Value = AfterSize;
                Parent.Form.fileGrid[Parent.Form.savingColumnIndex, Parent.RowIndex].Value = OriginalSize - AfterSize;
            }
        }

        /// <summary>
        /// Carries text into a parameterless Action that sets the file status label.
        /// </summary>
        private sealed class StatusContext
        {
            public JpegMForm Form;
            public string Text;

            public void ApplyText()
            {
                Form.statusLabelFile.Text = Text;
            }
        }

        /// <summary>
        /// Carries text into a parameterless Action that sets the message label.
        /// </summary>
        private sealed class MessageContext
        {
            public JpegMForm Form;
            public string Text;

            public void ApplyText()
            {
                Form.messageLabel.Text = Text;
            }
        }

        private sealed partial class FileListProcessor
        {
            public JpegMForm Form;
            /// <summary>
            /// Paths to scan; each one is passed on its own to CollectImageFiles.
            /// </summary>
            public string[] Files;

            /// <summary>
            /// Starts the loading view, gathers rows for every path into one list, then has the
            /// loader populate the grid once.
            /// </summary>
            public void ProcessFiles()
            {
                var loader = new GridRowLoader();
                loader.Owner = this;

                // The loading animation starts before scanning begins.
                VXNAsync.Invoker(Form, new Action(StartLoadingView));

                // The list is made before the loop and passed by ref, so CollectImageFiles adds to
                // it or replaces it, and the loader sees the result.
                loader.Rows = new List<object[]>();

                foreach (var file in Files)
                {
                    Form.CollectImageFiles(file, ref loader.Rows);
                }

                // Populate is passed to VXNAsync.Invoker only after every path has been scanned,
                // so the grid is filled in one pass.
                VXNAsync.Invoker(Form, new Action(loader.Populate));
            }

            private void StartLoadingView()
            {
                Form.ShowMessage(Form.loadingText);
                Form.pieGraph.PieForeColor = Form.accentColor;
                Form.pieGraph.AlertColor = Form.accentColor;
                Form.pieGraph.LoadingAnimationStart();
            }

            internal sealed partial class GridRowLoader
            {
                /// <summary>
                /// Link back to the processor that owns the form the rows are added to.
                /// </summary>
                public FileListProcessor Owner;
                /// <summary>
                /// Row values gathered by CollectImageFiles and read by Populate.
                /// </summary>
                public List<object[]> Rows;
            }
        }
    }
}
