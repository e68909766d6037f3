/*
 * Loads JPEG rows into the file grid from opened or dropped paths, runs the checked rows through
 * JPEG optimisation in the background, and reports each row's status, sizes and overall progress
 * back to the window. One file's work goes through ProcessFile, which works out the target path,
 * and then OptimizeFile, which processes temporary copies and writes the result. The run shares
 * form fields: stopRequested, chosenFolder, doneCount under syncRoot, and listedPaths for
 * duplicate checks. The file also saves the window bounds and settings on close, slides the
 * preview panel in and out, and moves the preview between rows.
 */
namespace JPEGmicro;
using VXNFramework.Async;
using VXNFramework.Graphic;
using VXNFramework.Apps;

using ComponentFactory.Krypton.Toolkit;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VXNFramework.Controls.FormBasis.Button;
using VXNFramework.Utilities;
using VXNFramework.Logging;
using VXNFramework.Threads;
using Microsoft.WindowsAPICodePack.Taskbar;

public partial class JpegMForm : KryptonForm
{
    /// <summary>
    /// Uses two temporary copies: sourceTempPath is stripped and optimised in place, and
    /// destTempPath keeps the unprocessed bytes in case the optimiser falls back. Every status
    /// change goes through a ProcessCallbacks object for the item's row, passed to this.Invoker.
    /// </summary>
    private void OptimizeFile(FileItem item)
    {
        ProcessCallbacks callbacks = new ProcessCallbacks();
        callbacks.RowIndex = item.RowIndex;
        callbacks.Form = this;

        string jobSourcePath = item.SourcePath;

        // 処理が必要なファイルか事前に判定する
        if (stopRequested)
        {
            // On a stop request the method returns before any temporary file exists, and the row
            // gets the status set by SetSuccessStatus.
            this.Invoker(callbacks.SetSuccessStatus);
            return;
        }

        if (File.Exists(jobSourcePath) == false)
        {
            // This also returns before the try block, so there is nothing for the finally block to
            // delete.
            this.Invoker(callbacks.SetErrorStatus);
            return;
        }

        #region Init

        // Each path gets its own random name, so two files processed at once never share a
        // temporary file.
        string sourceTempPath = Path.Combine(VXNPath.getApplicationTempPathWithCreateDir(), Path.GetRandomFileName());
        string destTempPath = Path.Combine(VXNPath.getApplicationTempPathWithCreateDir(), Path.GetRandomFileName());

        #endregion

        try
        {
            ConversionState state = new ConversionState();
            state.Parent = callbacks;

            // ファイルサイズ取得
            state.OriginalSize = new FileInfo(jobSourcePath).Length;

            // 処理後のファイルサイズ
            state.AfterSize = 0;

            // テンポラリにコピー
            File.Copy(jobSourcePath, sourceTempPath, true);
            // This copy is made before the metadata removal below, so destTempPath still holds the
            // source's exact bytes with its metadata.
            File.Copy(sourceTempPath, destTempPath, true);

            // Exif or CCI メタデータ除去
            VXNAntelopeService.RemoveExifOrCCIWithExifTools(sourceTempPath, removeExif, removeColorProfile, removeExif);

            // Every branch below assigns this before the switch reads it.
            AntelopeResult antelopeResult;

            // 画像最適化を行う場合
            if (lossyMode == true)
            {
                // Lossy mode makes two passes: ConvertJPEG at jpegQuality, then OptimizeJPEG on
                // the same file. The second result replaces the first, so the switch sees the last
                // pass that ran.
                this.Invoker(callbacks.SetQueuedStatus);

                // Anelopeで画像補正
                antelopeResult = VXNAntelopeService.ConvertJPEG(sourceTempPath, jpegQuality, progressive,
                    false, true, state.OriginalSize);

                // If the first pass ends in any other status, the second pass is skipped and that
                // status goes to the switch.
                if (antelopeResult.Status == ProcessStatus.Success || antelopeResult.Status == ProcessStatus.OriginalFallback)
                {
                    this.Invoker(callbacks.SetRetryStatus);

                    antelopeResult = VXNAntelopeService.OptimizeJPEG(sourceTempPath, progressive,
                        false, true, state.OriginalSize);
                }
            }
            else
            {
                this.Invoker(callbacks.SetWaitingStatus);

                // Anelopeで最適化
                antelopeResult = VXNAntelopeService.OptimizeJPEG(sourceTempPath, progressive,
                    false, true, state.OriginalSize);

            }

            // Anelope後のサイズを取得
            switch (antelopeResult.Status)
            {
                // 成功したら、Optimize後のデータを利用
                case ProcessStatus.Success:
                    // This is the only branch where AfterSize differs from OriginalSize. Both other
                    // branches set them equal, so their shown saving is zero.
                    state.AfterSize = antelopeResult.AfterFileSize;

                    // ファイルサイズ表示を更新
                    this.Invoker(state.SetPercentText);

                    // The processed working copy replaces the file at item.TargetPath. The default
                    // branch copies nothing, so that file is left untouched.
                    File.Copy(sourceTempPath, item.TargetPath, true);

                    break;

                // 失敗した場合Resizeする前のファイルを利用
                case ProcessStatus.OriginalFallback:
                    // The fallback writes destTempPath rather than the stripped working copy, so
                    // the target receives the source unchanged.
                    state.AfterSize = state.OriginalSize;

                    this.Invoker(callbacks.SetSkippedStatus);

                    File.Copy(destTempPath, item.TargetPath, true);

                    break;

                default:
                    state.AfterSize = state.OriginalSize;

                    // A failed file leaves item.TargetPath as it was, but the size cells are still
                    // updated below.
                    this.Invoker(callbacks.SetFailedStatus);
                    break;
            }

            // 進捗状況を更新
            this.Invoker(state.SetSizeCells);
        }
        catch (Exception ex)
        {
            // Any exception, including a failed copy or a missing target folder, is logged. The
            // row then gets the cancelled status without its size cells being filled.
            VXNLog.Error(ex);

            // 進捗状況を更新
            this.Invoker(callbacks.SetCanceledStatus);
        }
        finally
        {
            // Runs on every exit from the try block, so neither temporary file is left behind.
            VXNFileUtil.Delete(sourceTempPath);
            VXNFileUtil.Delete(destTempPath);
        }
    }

    /// <summary>
    /// Starts a run over the checked rows in the background. Where the settings save to a folder of
    /// the user's choice, it is asked for first, and cancelling it starts nothing.
    /// </summary>
    private void StartProcessing()
    {
        if (Config.Instance.SaveTo == Config.SaveToType.Choose)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                chosenFolder = dialog.SelectedPath;
            }
        }

        // Clears a stop left over from an earlier run, which would otherwise make OptimizeFile
        // skip every row.
        stopRequested = false;
        toggleButton.ToggleSecondaryImage = true;

        BatchRunner runner = new BatchRunner();
        runner.Form = this;

        // Runs the batch asynchronously, so this method returns at once and the run finishes
        // through the event handlers below.
        VXNAsync.AsyncExecuter(runner.ProcessRows);
    }

    private void OnMenuHidden()
    {
        // Starts processing through this.Invoker rather than calling StartProcessing directly.
        this.Invoker(StartProcessing);
    }

    /// <summary>
    /// Works out where the smaller file goes from the settings copied for the run, then optimises
    /// the photo. An existing file other than the photo itself is replaced only when overwriting is
    /// on; otherwise the row is marked skipped.
    /// </summary>
    private void ProcessFile(FileItem item)
    {
        // For example, with prefix "s_", suffix "_min", source C:\a\b.jpg and neither Desktop nor
        // Choose set, the target is C:\a\s_b_min.jpg.
        string folder = saveTarget == Config.SaveToType.Desktop ? Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
            : saveTarget == Config.SaveToType.Choose ? chosenFolder
            : Path.GetDirectoryName(item.SourcePath);
        string fileName = (usePrefix ? prefixText : "") + Path.GetFileNameWithoutExtension(item.SourcePath)
            + (useSufix ? sufixText : "") + Path.GetExtension(item.SourcePath);
        item.TargetPath = Path.Combine(folder, fileName);

        // A target equal to the source path is never skipped, so a run without prefix or suffix
        // into the source folder rewrites the photo in place. The comparison is an ordinal string
        // compare, so paths differing only in letter case count as different.
        if (!overwriteFiles && item.TargetPath != item.SourcePath && File.Exists(item.TargetPath))
        {
            ProcessCallbacks callbacks = new ProcessCallbacks();
            callbacks.RowIndex = item.RowIndex;
            callbacks.Form = this;
            this.Invoker(callbacks.SetSkippedStatus);
            return;
        }

        OptimizeFile(item);
    }

    private void ShowConverting(object sender, VXNParallelProcessor<FileItem>.ProcessEventArg e)
    {
        // The handler carries the row index, so the grid can scroll to the row being converted.
        RowStartHandler handler = new RowStartHandler();
        handler.Form = this;
        handler.Args = e;
        handler.ScrollRowIndex = e.item.RowIndex;

        this.Invoker(handler.SetConvertingStatus);
    }

    private void ShowProgress(object sender, VXNParallelProcessor<FileItem>.ProcessEventArg e)
    {
        int done;
        lock (syncRoot)
        {
            // The increment is done under syncRoot so that concurrent calls never lose a count.
            // The local copy gives each call the value its own increment produced.
            done = ++doneCount;
        }

        pieGraph.CurrentValue = done;
        SetTaskProgressValue(done, totalCount);
    }

    /// <summary>
    /// Raised once the workers have finished, after a stop too: the window goes back to idle and
    /// shows the totals of the finished rows.
    /// </summary>
    private void ProcessCompleted(object sender, EventArgs e)
    {
        SizeTotalsUpdater updater = new SizeTotalsUpdater();
        updater.Form = this;

        this.Invoker(() => toggleButton.ToggleSecondaryImage = false);
        // The taskbar progress is cleared directly, while the button image and the totals go
        // through this.Invoker.
        SetTaskProgressState(TaskbarProgressBarState.NoProgress);
        this.Invoker(updater.UpdateTotals);
    }

    private void ShowStatus(string text)
    {
        // The text is wrapped in a context object, so the Invoker can run a parameterless method.
        StatusContext context = new StatusContext();
        context.Form = this;
        context.Text = text;

        this.Invoker(context.ApplyText);
    }

    private void ShowMessage(string text)
    {
        MessageContext context = new MessageContext();
        context.Form = this;
        context.Text = text;

        this.Invoker(context.ApplyText);
    }

    private void LoadFiles(string[] files)
    {
        FileListProcessor processor = new FileListProcessor();
        processor.Form = this;
        processor.Files = files;

        // Hiding the empty-list panel first reveals the grid before any rows arrive.
        emptyPanel.Visible = false;

        if (Config.Instance.ShowThumbNail)
        {
            // Removing the handler before adding it keeps it attached once, however often files
            // are loaded.
            this.fileTable.RowChanged -= OnFileRowChanged;
            this.fileTable.RowChanged += OnFileRowChanged;
        }

        VXNAsync.AsyncExecuter(processor.ProcessFiles);
    }

    /// <summary>
    /// Walks a path recursively and appends one row per new JPEG file to fileList. In each folder,
    /// subfolders are visited before the folder's own files. A path that is neither a folder nor a
    /// file adds nothing.
    /// </summary>
    private void CollectImageFiles(string path, ref List<object[]> fileList)
    {
        // Directory
        if (Directory.Exists(path) == true)
        {
            string[] dirs = Directory.GetDirectories(path);

            for (int i = 0; i < dirs.Length; i++)
            {
                //エクスプローラーの順番で追加する
                CollectImageFiles(dirs[i], ref fileList);
            }

            string[] files = Directory.GetFiles(path);

            for (int i = 0; i < files.Length; i++)
            {
                //エクスプローラーの順番で追加する
                CollectImageFiles(files[i], ref fileList);
            }

            return;
        }

        // File
        if (File.Exists(path) == true)
        {
            // ToUpper makes the check ignore case, so "photo.Jpeg" passes while ".jpe" or ".png"
            // files are ignored.
            string extension = Path.GetExtension(path).ToUpper();

            // 処理対象拡張子チェック
            if (!".JPG".Equals(extension) && !".JPEG".Equals(extension))
            {
                return;
            }

            // 二重追加禁止対応
            if (listedPaths.Contains(path) == false)
            {
                // The row values, in column order, are a true flag, the icon, the file name, the full
                // path (the thumbnail's source), the size in bytes, the compressed size and the saving
                // (empty until the file is done), the initial status text and the full path.
                fileList.Add(new object[]
                {
                    true,
                    fileIcon,
                    Path.GetFileName(path),
                    path,
                    new FileInfo(path).Length,
                    null,
                    null,
                    "WAITING",
                    path,
                });

                // Recording the path makes a second drop of the same file, or of a folder
                // containing it, add no row whenever listedPaths.Contains finds it.
                listedPaths.Add(path);
            }
        }
    }

    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        // 終了時にウィンドウ情報を保存する
        Config.Instance.WindowsPositionX = this.Left;
        // The bounds are stored in Config.Instance before saving, so they are included in the file
        // SaveSettings writes.
        Config.Instance.WindowsPositionY = this.Top;
        Config.Instance.WindowsSizeWidth = this.Width;
        Config.Instance.WindowsSizeHeight = this.Height;

        SaveSettings();
    }

    private void SaveSettings()
    {
        VXNConfigManagerLegacy.SaveBIN(Config.Instance);
    }

    /// <summary>
    /// An index of 0 slides the preview out, and any other value slides it in. finishAction is
    /// handed to the animator through the FormContext.
    /// </summary>
    private void SlidePreview(int selectIndex, System.Action finishAction)
    {
        FormContext context = new FormContext();
        context.Callback = finishAction;
        context.Form = this;

        if (selectIndex == 0)
        {
            SlideOutAnimator layout = new SlideOutAnimator();
            layout.Context = context;

            // Layout is suspended while the panel is moved and resized, then resumed before the
            // animation starts.
            this.SuspendLayout();

            previewPanel.Location = new Point(0, 0);
            previewPanel.Size = mainPanel.Size;
            // With no anchors, the panel keeps the size set here rather than following the form's
            // layout during the slide.
            previewPanel.Anchor = AnchorStyles.None;

            // The slide-out target is one pixel past the main panel's width.
            layout.Target = this.mainPanel.Width + 1;

            this.ResumeLayout();

            VXNAsync.AsyncExecuter(layout.RunSlide);
        }

        //=========================================
        // アニメーション
        //=========================================
        else
        {
            SlideInAnimator animator = new SlideInAnimator();
            animator.Context = context;

            // 表示状態にする
            previewPanel.Visible = true;
            previewPanel.BringToFront();
            previewPanel.Size = mainPanel.Size;

            // スムーズアニメーションのための事前準備
            //***************
            animator.Start = this.mainPanel.Width;

            // The slide-in starts with the panel one full width to the left of the main panel's
            // edge.
            previewPanel.Location = new Point(-animator.Start, 0);
            //***************

            VXNAsync.AsyncExecuter(animator.RunSlide);
        }
    }

    private void PreviewFile(int selectedIndex)
    {
        try
        {
            ImageLoadRequest request = new ImageLoadRequest();
            request.Form = this;
            // The path is read from the sourcePathColumnIndex cell. If the index or cell is bad,
            // the exception goes to the catch block and is only logged.
            request.FilePath = (string)fileGrid.Rows[selectedIndex].Cells[sourcePathColumnIndex].Value;

            if (File.Exists(request.FilePath) == false)
            {
                return;
            }

            VXNAsync.AsyncExecuter(request.LoadImage);
        }
        catch (Exception ex)
        {
            VXNLog.Error(ex);
        }

    }

    private void previousRowButton_Click(object? sender, EventArgs e)
    {
        // Reads the first selected row, so at least one row must be selected.
        int selectedRow = fileGrid.SelectedRows[0].Index;

        //===============================
        // 番号の取得
        //===============================
        int num = selectedRow - 1;

        // 選択行を選択状態にする
        if (0 <= num && fileGrid.Rows.Count > 0)
        {
            fileGrid.ClearSelection();
            fileGrid.Rows[num].Selected = true;

            PreviewFile(num);
        }

        // 先頭だったら前へボタンを無効化する
        {
            // ToggleSecondaryImage serves as the disabled flag for both buttons, and it is copied
            // inverted into EnabledButton below. For example, moving from row 1 to row 0 gives num
            // - 1 = -1, which disables the previous button.
            nextRowButton.ToggleSecondaryImage = !(fileGrid.Rows.Count > selectedRow);
            previousRowButton.ToggleSecondaryImage = fileGrid.Rows.Count <= 0 || num - 1 < 0;
        }

        nextRowButton.EnabledButton = !nextRowButton.ToggleSecondaryImage;
        previousRowButton.EnabledButton = !previousRowButton.ToggleSecondaryImage;
    }

    private void nextRowButton_Click(object sender, EventArgs e)
    {
        int selectedRow = fileGrid.SelectedRows[0].Index;

        //===============================
        // 番号の取得
        //===============================
        int num = selectedRow + 1;

        // 選択行を選択状態にする
        if (fileGrid.Rows.Count > num)
        {
            fileGrid.ClearSelection();
            fileGrid.Rows[num].Selected = true;

            this.PreviewFile(num);
        }

        // 最後だったら次へボタンを無効化する
        {
            // For example, with 5 rows, moving from row 3 to row 4 makes 5 > 5 false, which
            // disables the next button. From row 4, nothing is selected and the button also stays
            // disabled.
            nextRowButton.ToggleSecondaryImage = !(fileGrid.Rows.Count > num + 1);
            previousRowButton.ToggleSecondaryImage = fileGrid.Rows.Count <= 0 || selectedRow < 0;
        }

        previousRowButton.EnabledButton = !previousRowButton.ToggleSecondaryImage;
        nextRowButton.EnabledButton = !nextRowButton.ToggleSecondaryImage;
    }

    private void OnOpenFileClicked(object? sender, EventArgs e)
    {
        // The selected files go to LoadFiles only when the dialog is confirmed.
        if (this.openFileDialog.ShowDialog() == DialogResult.OK)
        {
            this.LoadFiles(this.openFileDialog.FileNames);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The components container is disposed only on an explicit Dispose, not during
        // finalisation.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
