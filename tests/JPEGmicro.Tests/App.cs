using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Collections;
using JPEGmicro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JPEGmicro.Tests
{
    /// <summary>
    /// The program started as a user starts it, through Program.Main on its own thread, with the
    /// settings kept in a folder of the test's own. Everything on the window runs on its thread.
    /// </summary>
    public sealed class App : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "jpegmicro-tests-" + Process.GetCurrentProcess().Id);
        public readonly string Folder = Path.Combine(Home, Guid.NewGuid().ToString("N"));
        readonly Thread thread;
        public JpegMForm Form;

        static App()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
        }

        public static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JPEGmicro", "Config.bin"); }
        }

        /// <summary>
        /// Starts the program with the settings given, or else with none saved, or, when fresh is
        /// false, with those the last run saved.
        /// </summary>
        public App(Config settings = null, bool fresh = true)
        {
            Directory.CreateDirectory(Folder);
            if (settings != null)
            {
                VXNFramework.Apps.VXNConfigManagerLegacy.SaveBIN(settings);
            }
            else if (fresh)
            {
                File.Delete(SettingsFile);
            }
            thread = new Thread(Program.Main) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Wait(() => Application.OpenForms.OfType<JpegMForm>().Any(f => f.IsHandleCreated), false);
            Form = Application.OpenForms.OfType<JpegMForm>().First();
            Wait(() => Get<Control>("messageLabel").Visible);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(JpegMForm).GetField(field, Any).GetValue(Form);
        }

        public DataGridView Grid
        {
            get { return Get<DataGridView>("fileGrid"); }
        }

        /// <summary>Runs code on the window's thread.</summary>
        public T On<T>(Func<T> code)
        {
            return (T)Form.Invoke(code);
        }

        public void On(Action code)
        {
            Form.Invoke(code);
        }

        /// <summary>Calls one of the form's own methods on its thread.</summary>
        public object Call(string method, params object[] args)
        {
            return On(() => typeof(JpegMForm).GetMethod(method, Any).Invoke(Form, args));
        }

        /// <summary>Raises a protected On... event method of a control, as the user's action would.</summary>
        public void Raise(object control, string method, EventArgs args)
        {
            On(() => control.GetType().GetMethod(method, Any, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args }));
        }

        public void Click(string button)
        {
            Raise(Get<Control>(button), "OnClick", EventArgs.Empty);
        }

        public void Wait(Func<bool> condition, bool onWindow = true)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!(onWindow ? On(condition) : condition()))
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>Adds photos through the form's own LoadFiles and waits for the rows.</summary>
        public void Load(int rows, params string[] paths)
        {
            Call("LoadFiles", new object[] { paths });
            Wait(() => Grid.Rows.Count == rows);
        }

        public string Text(string control)
        {
            return On(() => Get<Control>(control).Text);
        }

        /// <summary>The status strip's message.</summary>
        public string Message
        {
            get { return On(() => Get<ToolStripItem>("statusLabelFile").Text); }
        }

        /// <summary>
        /// Presses the start button and waits for the run to end: each run makes a new processor,
        /// and the button goes back to idle once it has finished.
        /// </summary>
        public void Run()
        {
            object processor = Get<object>("fileProcessor");
            Click("toggleButton");
            Wait(() => !Running && Get<object>("fileProcessor") != processor);
        }

        public bool Running
        {
            get { return ((dynamic)Get<object>("toggleButton")).ToggleSecondaryImage; }
        }

        public object Cell(int row, int column)
        {
            return On(() => Grid[column, row].Value);
        }

        /// <summary>A noisy photo saved at high quality, with EXIF added by exiftool.</summary>
        public string Photo(string name, int width = 320)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Random random = new Random(name.GetHashCode());
            using (Bitmap bitmap = new Bitmap(width, width * 3 / 4))
            {
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        bitmap.SetPixel(x, y, Color.FromArgb(x % 256, random.Next(256), y % 256));
                EncoderParameters quality = new EncoderParameters(1);
                quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 95L);
                bitmap.Save(path, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), quality);
            }
            Tool("exiftool", "-overwrite_original -Artist=tester \"" + path + "\"");
            return path;
        }

        public static string Tool(string name, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(name, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            On(() => Form.Close());
            thread.Join(TimeSpan.FromSeconds(30));
        }
    }
}
