/*
 * The form lists image files in a grid bound to fileTable, builds a small rounded thumbnail for
 * each added row in the background, and starts or stops the processing run from a single toggle
 * button. The constructor builds the cell styles, scales the menu and label fonts by screen DPI,
 * and hides the top-bar controls; JpegMForm_Shown makes them visible again. Load reads the saved
 * Config before anything uses it, then restores the window bounds and applies the settings. Files
 * arrive by drag and drop and go to LoadFiles. Taskbar progress calls go through VXNAsync.Invoker
 * and do nothing when taskbarManager is null. ResetFileList clears the rows and listedPaths
 * together and returns the buttons and the pie graph to their startup state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Runtime.InteropServices;

using ComponentFactory.Krypton.Toolkit;

using VXNFramework.Fonts;

using App.Collections;

namespace JPEGmicro
{
    public partial class JpegMForm : KryptonForm
    {
        

        /// <summary>
        /// Created in JpegMForm_Load and passed to slideMenu.ShowMenu by menuButton_Click, so it is
        /// null until Load has run.
        /// </summary>
        MenuPanel menuPanel;

        /// <summary>
        /// volatile, so a write on the UI thread, as in toggleButton_Click or ResetFileList, is
        /// seen by any other thread that reads the flag, without a lock.
        /// </summary>
        volatile bool stopRequested;

        /// <summary>
        /// fileNameColumnIndex and threadCount come from the same resource entry. thumbnailColumnIndex
        /// is the row column that receives the finished thumbnail in OnFileRowChanged.
        /// </summary>
        int threadCount = ResourceArrays.GetInt(3),
            checkColumnIndex,
            thumbnailColumnIndex = ResourceArrays.GetInt(1),
            fileNameColumnIndex = ResourceArrays.GetInt(3),
            pathColumnIndex = ResourceArrays.GetInt(6),
            sizeColumnIndex = ResourceArrays.GetInt(7),
            compressedSizeColumnIndex = ResourceArrays.GetInt(5),
            savingColumnIndex = ResourceArrays.GetInt(12),
            statusColumnIndex = ResourceArrays.GetInt(20),
            sourcePathColumnIndex = ResourceArrays.GetInt(8);

        /// <summary>
        /// Stays null when TaskbarManager.Instance throws PlatformNotSupportedException in the
        /// constructor. Both SetTaskProgress methods test for that and then skip the update.
        /// </summary>
        Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager taskbarManager;

        Image fileIcon = JPEGmicro.Properties.Resources.fw();

        /// <summary>
        /// Text read from the message resources when the form is created. ResetFileList shows
        /// clearedText.
        /// </summary>
        String okCaption = JPEGmicro.Properties.Message.ep(),
               savedPercentText = JPEGmicro.Properties.Message.eo(),
               loadingText = JPEGmicro.Properties.Message.tw(),
               emptyText = JPEGmicro.Properties.Message.en(),
               closeCaption = JPEGmicro.Properties.Message.em(),
               clearedText = JPEGmicro.Properties.Message.eq(),
               savedSizeText = JPEGmicro.Properties.Message.er();

        /// <summary>
        /// accentColor comes from the same three resource entries as the fixed active-border and
        /// selection colour that FrameColor builds.
        /// </summary>
        Color accentColor = Color.FromArgb(ResourceArrays.GetInt(0), ResourceArrays.GetInt(14), ResourceArrays.GetInt(15)),
              secondaryColor = Color.FromArgb(ResourceArrays.GetInt(21), ResourceArrays.GetInt(22), ResourceArrays.GetInt(23));

        /// <summary>
        /// Emptied in ResetFileList at the same moment as fileTable.Rows.
        /// </summary>
        List<String> listedPaths = new List<String>();

        /// <summary>
        /// Built once in the constructor and null before it runs.
        /// </summary>
        DataGridViewCellStyle normalCellStyle, convertingCellStyle, doneCellStyle, errorCellStyle, savedCellStyle;

        String chosenFolder = "";

        Config.SaveToType saveTarget;
        bool overwriteFiles, removeExif, removeColorProfile, lossyMode;

        int doneCount;
        int totalCount;

        /// <summary>
        /// Used with ReleaseCapture in OnMouseDragWindow. The mouse capture is released first, and
        /// the message is then sent to the form's own handle.
        /// </summary>
        [DllImport("user32.dll")]

        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        object syncRoot = new object();



        /// <summary>
        /// Null until a run creates it. toggleButton_Click tests for null before calling Abort, so
        /// a stop request with no run in progress only sets the flag.
        /// </summary>
        VXNFramework.Threads.VXNParallelProcessor<JpegMForm.FileItem> fileProcessor;

        bool isLoaded = false;

        public JpegMForm()
        {
            // Must come first, because every later line reads controls that InitializeComponent
            // creates and that are null before it runs.
            InitializeComponent();

            VXNFramework.Logging.VXNLog.SilentMode = ResourceArrays.GetInt(1) != 0;
            // Paired with ResumeLayout after the DPI block, so the many size, location and
            // visibility changes below cause a single layout pass.
            this.SuspendLayout();

            normalCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            savedCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            convertingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            doneCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            errorCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            savedCellStyle.BackColor = System.Drawing.Color.LightGray;
            savedCellStyle.ForeColor = System.Drawing.Color.Black;
            convertingCellStyle.BackColor = System.Drawing.Color.FromArgb(ResourceArrays.GetInt(13), ResourceArrays.GetInt(25), ResourceArrays.GetInt(26));
            convertingCellStyle.ForeColor = System.Drawing.Color.DodgerBlue;
            doneCellStyle.BackColor = System.Drawing.Color.FromArgb(ResourceArrays.GetInt(9), ResourceArrays.GetInt(9), ResourceArrays.GetInt(27));
            doneCellStyle.ForeColor = System.Drawing.Color.FromArgb(ResourceArrays.GetInt(28), ResourceArrays.GetInt(28), ResourceArrays.GetInt(29));
            errorCellStyle.BackColor = System.Drawing.Color.DarkRed;
            errorCellStyle.ForeColor = System.Drawing.Color.WhiteSmoke;
            palette.FormStyles.FormMain.StateCommon.Border.Draw = (InheritBool)ResourceArrays.GetInt(3);

            toggleButton.Visible = (ResourceArrays.GetInt(2) != 0);
            clearButton.Visible = (ResourceArrays.GetInt(2) != 0);
            openButton.Visible = (ResourceArrays.GetInt(2) != 0);
            overlayPanel.Visible = (ResourceArrays.GetInt(2) != 0);
            messageLabel.Visible = (ResourceArrays.GetInt(2) != 0);
            pieGraph.Size = new System.Drawing.Size(ResourceArrays.GetInt(16), ResourceArrays.GetInt(16));
            pieGraph.Location = new System.Drawing.Point(ResourceArrays.GetInt(18), ResourceArrays.GetInt(2));
            toggleButton.Location = new System.Drawing.Point(ResourceArrays.GetInt(30), ResourceArrays.GetInt(31));
            previewPanel.Visible = (ResourceArrays.GetInt(2) != 0);
            // The slide menu gets menuMainPanel as its main panel before it is docked.
            slideMenu.SetMainPanel(menuMainPanel);
            slideMenu.Dock = (DockStyle)ResourceArrays.GetInt(5);
            pieGraph.InitialVisibled = ResourceArrays.GetInt(2) != 0;

            FrameColor(System.Drawing.Color.FromArgb(ResourceArrays.GetInt(32), ResourceArrays.GetInt(32), ResourceArrays.GetInt(30)));
            VXNFramework.Graphic.VXNAntelopeService.MOZJPEGMODE = ResourceArrays.GetInt(1) != 0;

            // The graphics object is needed only for DpiX, and using disposes it once the scaling
            // is done.
            using (Graphics graphics = this.CreateGraphics())
            {
                // The factor f = (DpiX + GetInt(7)) / GetDouble(0) is computed in floating point,
                // because the int sum is divided by a double. With f = 1.5, an ItemHeight of 40
                // becomes 60; the cast to int truncates any fraction.
                this.slideMenu.ItemHeight = (int)(this.slideMenu.ItemHeight * (((int)graphics.DpiX + ResourceArrays.GetInt(7)) / ResourceArrays.GetDouble(0)));
                Font prevFont = this.statusLabelFile.Font;
                // The font size is multiplied by GetDouble(1) / f, so it divides by the same DPI
                // factor that enlarged the menu items. With f = 1.5, a 12-point font is multiplied
                // by GetDouble(1) / 1.5.
                Font newFont = new System.Drawing.Font(prevFont.Name, (float)(prevFont.Size * (ResourceArrays.GetDouble(1) / (((((int)graphics.DpiX) + ResourceArrays.GetInt(7)) / ResourceArrays.GetDouble(0))))));
                this.statusLabelFile.Font = newFont;
                Font labelFont = this.messageLabel.StateCommon.ShortText.Font;
                // A single Font instance is created here and given to both messageLabel and
                // infoLabel.
                Font scaledLabelFont = new Font(labelFont.Name, (float)(labelFont.Size * (ResourceArrays.GetDouble(1) / (((((int)graphics.DpiX) + ResourceArrays.GetInt(7)) / ResourceArrays.GetDouble(0))))));
                this.messageLabel.StateCommon.ShortText.Font = scaledLabelFont;
                this.infoLabel.StateCommon.ShortText.Font = scaledLabelFont;
            }
            this.ResumeLayout();

            // On a platform where the taskbar manager is unsupported, the exception is swallowed
            // and the form works without taskbar progress.
            try
            {
                this.taskbarManager = Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager.Instance;
            }
            catch (PlatformNotSupportedException)
            {
            }
        }




        /// <summary>
        /// These are static, so every JpegMForm instance in the process shares them.
        /// </summary>
        static bool usePrefix = false, useSufix = false;

        static String prefixText = "",
               sufixText = "";

        /// <summary>
        /// Does nothing when taskbarManager is null. Otherwise the state change is passed to
        /// VXNAsync.Invoker with this form, and not applied directly on the calling thread.
        /// </summary>
        public void SetTaskProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState style)
        {
            
            if (this.taskbarManager != null)
            {
                VXNFramework.Async.VXNAsync.Invoker(this,()=>
                {
                    this.taskbarManager.SetProgressState(style);
                });
                return;
            }
           
        }
        /// <summary>
        /// this.Handle is read inside the lambda, when the invoked delegate runs. So the form's
        /// window handle must exist at that time, and not only when the method is called.
        /// </summary>
        public void SetTaskProgressValue(int currentValue, int maximumValue)
        {
            if (this.taskbarManager != null)
            {
                VXNFramework.Async.VXNAsync.Invoker(this, () =>
                {
                    this.taskbarManager.SetProgressValue(currentValue, maximumValue, this.Handle);
                });
                return;
            }
        }
        object lockObject = new object();

        /// <summary>
        /// An empty colour returns before SuspendLayout, so there is never a suspend without its
        /// ResumeLayout. The argument sets the inactive border, the grip, the tracking and pressed
        /// buttons and the menu highlight. The active border and the grid selection always use the
        /// fixed resource colour, whatever colour is passed.
        /// </summary>
        public void FrameColor(Color color)
        {
            if (color.IsEmpty)
            {
                return;
            }
            this.SuspendLayout();

            // The darker shade is used for pressed button backgrounds, and the lightened shade for
            // the inactive border, the grip and the tracking borders.
            Color darkColor = ControlPaint.Dark(color);
            Color lightColor = VXNFramework.Graphic.VXNColorUtil.Lighten(color, ResourceArrays.GetDouble(5));
            // This is the same resource colour as the accentColor field. It is used for the active
            // border and the grid selection background, with white selection text.
            Color lightfocuscolor = System.Drawing.Color.FromArgb(ResourceArrays.GetInt(0), ResourceArrays.GetInt(14), ResourceArrays.GetInt(15));

            palette.FormStyles.FormCommon.StateActive.Border.Color1 = lightfocuscolor;
            palette.FormStyles.FormCommon.StateActive.Border.Color2 = lightfocuscolor;
            palette.FormStyles.FormCommon.StateInactive.Border.Color1 = lightColor;
            palette.FormStyles.FormCommon.StateInactive.Border.Color2 = lightColor;
            palette.ButtonStyles.ButtonFormClose.StatePressed.Back.Color1 = System.Drawing.Color.LightGray;
            palette.ButtonStyles.ButtonFormClose.StatePressed.Border.Color1 = System.Drawing.Color.LightGray;
            palette.ButtonStyles.ButtonForm.StatePressed.Back.Color1 = System.Drawing.Color.LightGray;
            palette.ButtonStyles.ButtonForm.StatePressed.Border.Color1 = System.Drawing.Color.LightGray;
            palette.ToolMenuStatus.Grip.GripLight = lightColor;
            palette.ButtonStyles.ButtonCommon.StateTracking.Border.Color1 = lightColor;
            palette.ButtonStyles.ButtonCommon.StateTracking.Border.Color2 = lightColor;
            palette.ButtonStyles.ButtonCommon.StatePressed.Back.Color1 = darkColor;
            palette.ButtonStyles.ButtonCommon.StatePressed.Back.Color2 = darkColor;
            this.fileGrid.RowsDefaultCellStyle.SelectionBackColor = lightfocuscolor;
            this.fileGrid.RowsDefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            palette.ContextMenu.StateHighlight.ItemHighlight.Back.Color1 = color;
            palette.ContextMenu.StateHighlight.ItemHighlight.Back.Color2 = color;
            palette.ButtonStyles.ButtonButtonSpec.StatePressed.Back.Color1 = color;
            palette.ButtonStyles.ButtonButtonSpec.StatePressed.Back.Color2 = color;
            palette.ButtonStyles.ButtonInputControl.StatePressed.Back.Color1 = color;
            palette.ButtonStyles.ButtonInputControl.StatePressed.Back.Color2 = color;

            this.ResumeLayout();
        }

        int jpegQuality = ResourceArrays.GetInt(24);
        bool progressive = ResourceArrays.GetInt(1) != 0;

        private void JpegMForm_Load(object sender, System.EventArgs e)
        {
            this.toggleButton.EnabledButton = (ResourceArrays.GetInt(2) != 0);
            this.clearButton.EnabledButton = (ResourceArrays.GetInt(2) != 0);
            // Must come before every Config.Instance read below. If both load attempts throw, the
            // method stops here and nothing after it runs.
            LoadConfig();
            menuPanel = new MenuPanel();
            // The saved position and size are not applied directly. RestoreWindowBounds checks
            // them against the primary screen first.
            RestoreWindowBounds(new System.Drawing.Rectangle(Config.Instance.WindowsPositionX, Config.Instance.WindowsPositionY, Config.Instance.WindowsSizeWidth, Config.Instance.WindowsSizeHeight));
            if (Config.Instance.TransparencyEffect)
            {
                Opacity = ResourceArrays.GetDouble(6);
            }
            else
            {
                Opacity = ResourceArrays.GetDouble(1);
            }
            // Hides the thumbnail column when thumbnails are off. OnFileRowChanged also checks the
            // same setting, so no thumbnail is built for a hidden column.
            this.fileGrid.Columns[thumbnailColumnIndex].Visible = Config.Instance.ShowThumbNail;
            this.openFileDialog.Filter = StringResolver.Lookup(15168);
            this.openFileDialog.FilterIndex = ResourceArrays.GetInt(1);
        }
        /// <summary>
        /// The saved rectangle is used only when it lies entirely within the primary screen's
        /// bounds. A window saved partly off that screen, for example at X = -100 or on a second
        /// monitor, falls back to the default size. Size is set before Location because the
        /// fallback location is computed from the new Size.
        /// </summary>
        private void RestoreWindowBounds(System.Drawing.Rectangle position)
        {
            Rectangle screenBounds = Screen.PrimaryScreen.Bounds;

            if (screenBounds.Contains(position))
            {
                Location = new Point(position.X, position.Y);
                Size = new Size(position.Width, position.Height);
                return;
            }
            Size = new Size(ResourceArrays.GetInt(10), ResourceArrays.GetInt(11));
            Location = new Point((screenBounds.Width / ResourceArrays.GetInt(3)) - (Size.Width / ResourceArrays.GetInt(3)), (screenBounds.Height / ResourceArrays.GetInt(3)) - (Size.Height / ResourceArrays.GetInt(3)));
        }

        /// <summary>
        /// If the first load throws any exception, the overload with an explicit path is tried. An
        /// exception from that second call is not caught here and leaves JpegMForm_Load.
        /// </summary>
        private void LoadConfig()
        {
            try
            {
                Config.Instance = (Config)VXNFramework.Apps.VXNConfigManagerLegacy.LoadBIN(typeof(Config));
            }
            catch (Exception)
            {
                Config.Instance = (Config)VXNFramework.Apps.VXNConfigManagerLegacy.LoadBIN("", typeof(Config));
            }
        }


        private void toggleButton_Click(object sender, System.EventArgs e)
        {
            // An empty list ignores the click in both modes.
            if (this.fileGrid.Rows.Count == 0)
            {
                return;
            }
            // In this branch the stop flag is set and any running file processor is aborted, and
            // nothing new is started.
            if (this.toggleButton.ToggleSecondaryImage)
            {
                this.stopRequested = ResourceArrays.GetInt(1) != 0;
                if (this.fileProcessor != null)
                {
                    this.fileProcessor.Abort();
                }
                return;
            }
            // Commits any cell edit still in progress, so the values read afterwards include the
            // last change the user typed or ticked.
            this.fileGrid.EndEdit();
            // With the menu open, the run is not started here. HideMenu2 is given OnMenuHidden to
            // call back, so any settings changed in the menu take effect before a run begins.
            if (this.slideMenu.IsMenuShown)
            {
                this.slideMenu.HideMenu2(new System.Action(this.OnMenuHidden));
                return;
            }
            StartProcessing();
        }



        /// <summary>
        /// Only the FileDrop format is read, and other dropped data is ignored. OnFileDropOnEmptyPanel
        /// does the same for drops onto the empty-list panel and its label.
        /// </summary>
        private void OnFileDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                LoadFiles((String[])e.Data.GetData(DataFormats.FileDrop));
            }
        }

        private void OnFileRowChanged(object sender, DataRowChangeEventArgs e)
        {
            // The row action is compared with a resource value, so a thumbnail is built only for
            // that one kind of change and not for every edit of the row.
            if ((int)e.Action == ResourceArrays.GetInt(36))
            {
                if (!Config.Instance.ShowThumbNail)
                {
                    return;
                }
                // The thumbnail is built off the calling thread. The lambda captures e, so it uses
                // the row that raised the event; the path is read here, while the row is in the table.
                string path = e.Row[pathColumnIndex] as String;
                VXNFramework.Async.VXNAsync.AsyncExecuter(delegate ()
                {
                    VXNFramework.Images.BitmapEditor bitmapEditor = new VXNFramework.Images.BitmapEditor();
                    Image image;
                    using (Bitmap thumbnail = VXNFramework.Media.Thumbnail.NaturalThumbnail.GetBitmap(path, sizeColumnIndex, sizeColumnIndex))
                    {
                        // The thumbnail from NaturalThumbnail is disposed as soon as the fixed 34
                        // by 34 resized copy exists.
                        image = bitmapEditor.ResizeImage(thumbnail, new Size(34, 34), 0.0, new Point(ResourceArrays.GetInt(3), ResourceArrays.GetInt(3)), new Size(ResourceArrays.GetInt(5), ResourceArrays.GetInt(5)), Color.Transparent);
                    }
                    // The helper and the resized image are disposed by using, and the rounded image
                    // it returns replaces the resized one.
                    using (ConformRoundRectangle conformRoundRectangle = new ConformRoundRectangle())
                    using (Image resized = image)
                    {
                        image = conformRoundRectangle.GetRoundedImageBorder(resized, Color.LightGray, ResourceArrays.GetInt(3), ResourceArrays.GetInt(3));
                    }
                    // The bound row is written on the form's thread, and only while it is still in
                    // the table: a reset list has detached it.
                    VXNFramework.Async.VXNAsync.Invoker(this, delegate ()
                    {
                        if (e.Row.RowState != DataRowState.Detached)
                            e.Row[thumbnailColumnIndex] = image;
                    });
                });
            }
        }

        private void OnDragEnterEffect(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The effect is set for any dragged data without checking its format. The drop
            // handlers do that check and ignore anything that is not a file list.
            e.Effect = (DragDropEffects)ResourceArrays.GetInt(37);
        }

        private void ResetFileList(object sender, System.EventArgs e)
        {
            // The table rows and listedPaths are cleared together so that the list of done
            // paths never refers to rows that have gone.
            this.fileTable.Rows.Clear();
            listedPaths.Clear();
            // The stop flag and the button states use the same resource values as the constructor
            // and Load, which returns the form to its startup state.
            stopRequested = ResourceArrays.GetInt(1) != 0;
            this.toggleButton.EnabledButton = (ResourceArrays.GetInt(2) != 0);
            this.clearButton.EnabledButton = (ResourceArrays.GetInt(2) != 0);
            this.emptyPanel.Visible = ResourceArrays.GetInt(1) != 0;
            // The pie graph is reset together with the rows, so it no longer shows results for
            // files that are gone.
            this.pieGraph.Reset();
            ShowMessage(clearedText);
            ShowStatus(JPEGmicro.Properties.Message.ew());
        }


        private void OnMouseDragWindow(object sender, MouseEventArgs e)
        {
            // Only the mouse button taken from the resource value starts the drag. Other buttons
            // fall through and do nothing.
            if (e.Button == (MouseButtons)ResourceArrays.GetInt(38))
            {
                ReleaseCapture();
                SendMessage(base.Handle, ResourceArrays.GetInt(39), ResourceArrays.GetInt(3), ResourceArrays.GetInt(2));
            }
        }

        private void OnFileDropOnEmptyPanel(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                LoadFiles((String[])e.Data.GetData(DataFormats.FileDrop));
            }
        }

        private void OnDragEnterEmptyPanel(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Does the same as OnDragEnterEffect for the empty-list panel, so drops there are
            // accepted as well.
            e.Effect = (DragDropEffects)ResourceArrays.GetInt(37);
        }

        /// <summary>
        /// The constructor hides the top bar's buttons, its line and the message label; they show
        /// once the window is up.
        /// </summary>
        private void JpegMForm_Shown(object sender, System.EventArgs e)
        {
            toggleButton.Visible = true;
            clearButton.Visible = true;
            openButton.Visible = true;
            overlayPanel.Visible = true;
            messageLabel.Visible = true;
        }

        private void JpegMForm_Resize(object sender, System.EventArgs e)
        {
            // An open preview keeps covering the list, as SlidePreview sized it.
            if (previewPanel.Visible)
            {
                // Only an open preview is resized; a hidden one keeps its last size until
                // SlidePreview shows it again.
                previewPanel.Size = mainPanel.Size;
            }
        }

        private void menuButton_Click(object sender, System.EventArgs e)
        {
            // The menu button toggles the menu. Hiding it here passes no callback, unlike
            // toggleButton_Click, which passes OnMenuHidden.
            if (slideMenu.IsMenuShown)
            {
                slideMenu.HideMenu2(null);
                return;
            }
            slideMenu.ShowMenu(menuPanel);
        }

        private void fileGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The header row has index -1 and previews nothing.
            if (e.RowIndex < 0)
            {
                return;
            }
            // The row is loaded into the viewer before the panel slides in, so the preview does
            // not open empty.
            PreviewFile(e.RowIndex);
            SlidePreview(1, null);
        }

        private void closePreviewButton_Click(object sender, System.EventArgs e)
        {
            // Closes the preview.
            SlidePreview(0, null);
        }

        private void previewMenuButton_Click(object sender, System.EventArgs e)
        {
            // It bears the menu button's art: the preview closes and the settings menu opens.
            SlidePreview(0, () => VXNFramework.Async.VXNAsync.Invoker(this, () => menuButton_Click(sender, e)));
        }

        private void previewBar_Click(object sender, System.EventArgs e)
        {
        }

        private void topBar_Click(object sender, System.EventArgs e)
        {
        }

        private void topBar_MouseHover(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// InitializeComponent fills these fields. thumbnailColumnIndex addresses both
        /// fileGrid.Columns and the bound table row by position, so the grid and table columns must
        /// stay in the same order.
        /// </summary>
        System.ComponentModel.IContainer components;
        System.Windows.Forms.StatusStrip statusStrip;
        System.Windows.Forms.ToolStripStatusLabel statusLabelFile;
        System.Windows.Forms.ToolStripStatusLabel statusLabelSize;
        System.Windows.Forms.ToolStripStatusLabel statusLabelCount;
        System.Windows.Forms.ToolStripStatusLabel statusLabelTime;
        ComponentFactory.Krypton.Toolkit.KryptonManager paletteManager;
        ComponentFactory.Krypton.Toolkit.KryptonPalette palette;
        ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem contextMenuItem;
        ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems contextMenuItems;
        System.Windows.Forms.ColumnHeader nameHeader;
        System.Windows.Forms.ColumnHeader sizeHeader;
        ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems thumbnailMenuItems;
        ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems listMenuItems;
        System.Windows.Forms.ToolStripMenuItem recentMenuItem;
        System.Windows.Forms.ToolStripStatusLabel statusLabelMessage;
        ComponentFactory.Krypton.Toolkit.KryptonPanel mainPanel;
        /// <summary>
        /// This is the table the grid is bound to; OnFileRowChanged writes thumbnails into its
        /// rows, and ResetFileList clears it.
        /// </summary>
        System.Data.DataTable fileTable;
        System.Data.DataColumn fileNameColumn;
        System.Data.DataColumn sizeColumn;
        System.Data.DataColumn compressedSizeColumn;
        System.Data.DataSet fileDataSet;
        ComponentFactory.Krypton.Toolkit.KryptonDataGridView fileGrid;
        ComponentFactory.Krypton.Toolkit.KryptonPanel topBar;
        ComponentFactory.Krypton.Toolkit.KryptonLabel emptyLabel;
        ComponentFactory.Krypton.Toolkit.KryptonPanel emptyPanel;
        ComponentFactory.Krypton.Toolkit.KryptonPanel menuMainPanel;
        VXNFramework.Controls.FormBasis.Panel.VXNSlideMenuPanel slideMenu;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton menuButton;
        System.Data.DataColumn pathColumn;
        System.Data.DataColumn savingColumn;
        System.Data.DataColumn statusColumn;
        System.Data.DataColumn sourcePathColumn;
        VXNFramework.Controls.FormBasis.Graph.VXBPieGraph pieGraph;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton toggleButton;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton clearButton;
        System.Windows.Forms.Panel overlayPanel;
        ComponentFactory.Krypton.Toolkit.KryptonLabel messageLabel;
        System.Windows.Forms.ToolTip toolTip;
        ComponentFactory.Krypton.Toolkit.KryptonPanel previewPanel;
        VXNFramework.Controls.FormBasis.Viewer.ImageViewer.VXNImageViewer imageViewer;
        ComponentFactory.Krypton.Toolkit.KryptonPanel previewBar;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton closePreviewButton;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton previewMenuButton;
        System.Windows.Forms.Panel infoPanel;
        ComponentFactory.Krypton.Toolkit.KryptonLabel infoLabel;
        System.Data.DataColumn pictureColumn;
        System.Windows.Forms.DataGridViewImageColumn imageColumn;
        System.Windows.Forms.DataGridViewImageColumn previewColumn;
        System.Windows.Forms.DataGridViewImageColumn iconColumn;
        System.Data.DataColumn checkedColumn;
        System.Windows.Forms.DataGridViewImageColumn thumbnailImageColumn;
        System.Windows.Forms.DataGridViewImageColumn zoomImageColumn;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton nextRowButton;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton previousRowButton;
        VXNFramework.Controls.FormBasis.Button.VXNImageButton openButton;
        System.Windows.Forms.OpenFileDialog openFileDialog;
        System.Windows.Forms.DataGridViewImageColumn selectImageColumn;
        System.Windows.Forms.DataGridViewCheckBoxColumn selectColumn;
        System.Windows.Forms.DataGridViewImageColumn pictureImageColumn;
        System.Windows.Forms.DataGridViewTextBoxColumn nameTextColumn;
        System.Windows.Forms.DataGridViewTextBoxColumn pathTextColumn;
        System.Windows.Forms.DataGridViewTextBoxColumn sizeTextColumn;
        System.Windows.Forms.DataGridViewTextBoxColumn compressedSizeTextColumn;
        System.Windows.Forms.DataGridViewTextBoxColumn savingTextColumn;
        System.Windows.Forms.DataGridViewTextBoxColumn statusTextColumn;
        System.Windows.Forms.DataGridViewTextBoxColumn sourcePathTextColumn;
    }
}
