using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using pViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pViewer.Tests
{
    /// <summary>
    /// Runs test bodies on one long-lived UI thread, answers the modal dialogs they open, and
    /// reaches Form1's private members by name.
    /// </summary>
    static class Ui
    {
        static Control marshal;
        static readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        public static readonly List<string> Messages = new List<string>();

        static Ui()
        {
            string stubs = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "../../../../stubs/bin"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>Starts the UI thread (outside the type initializer, which that thread waits for).</summary>
        static void Start()
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                IntPtr handle = marshal.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += delegate { Answer(); };
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public static void Run(Action body)
        {
            if (marshal == null)
                Start();
            Exception error = null;
            marshal.Invoke((MethodInvoker)(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                finally { answers.Clear(); }
            }));
            if (error != null)
                throw new Exception("on the UI thread: " + error.Message, error);
        }

        /// <summary>The next modal form of type T is handed to act, which must close it.</summary>
        public static void On<T>(Action<T> act) where T : Form
        {
            answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => act((T)f)));
        }

        /// <summary>The next message box is answered with result; its text goes to Messages.</summary>
        public static void OnMessage(DialogResult result)
        {
            answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.DialogResult = result;
            }));
        }

        public static void Ok(Form f) { ((Button)f.AcceptButton).PerformClick(); }

        static void Answer()
        {
            if (answers.Count == 0)
                return;
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f.Visible && f.Modal && answers[0].Key(f))
                {
                    var act = answers[0].Value;
                    answers.RemoveAt(0);
                    act(f);
                    return;
                }
            }
        }

        /// <summary>The next file dialog is answered with path, as a user types it and presses Open or Save.</summary>
        public static void OnFile(string path)
        {
            // Mono's file dialog hangs when it closes while it still makes thumbnails, so the
            // answer waits as a user would.
            DateTime shown = DateTime.MaxValue;
            answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "DialogForm"
                && DateTime.Now > (shown = shown == DateTime.MaxValue ? DateTime.Now : shown).AddMilliseconds(1500), f =>
            {
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }));
        }

        /// <summary>Real keyboard and mouse input through the X server, as a user gives it.</summary>
        public static void X(string args)
        {
            var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false });
            p.WaitForExit();
            Pump(200);
        }

        /// <summary>Moves the mouse onto the point of the picture box that shows the image's pixel (x, y).</summary>
        public static void MouseOnImage(Form1 f, int x, int y)
        {
            var box = Get<PictureBox>(f, "pictureBox1");
            float scale = Math.Min((float)box.Width / box.Image.Width, (float)box.Height / box.Image.Height);
            float left = (box.Width - box.Image.Width * scale) / 2, top = (box.Height - box.Image.Height * scale) / 2;
            Point p = box.PointToScreen(new Point((int)(left + (x + 0.5f) * scale), (int)(top + (y + 0.5f) * scale)));
            X("mousemove " + p.X + " " + p.Y);
        }

        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int fflush(IntPtr stream);

        /// <summary>What the native stand-ins and child processes print while act runs.</summary>
        public static string Stdout(Action act, int waitMs = 0)
        {
            string file = Path.GetTempFileName();
            Console.Out.Flush();
            int saved = dup(1);
            using (var fs = new FileStream(file, FileMode.Create))
            {
                dup2((int)fs.SafeFileHandle.DangerousGetHandle(), 1);
                try { act(); Pump(waitMs); }
                finally { fflush(IntPtr.Zero); dup2(saved, 1); }
            }
            return File.ReadAllText(file);
        }

        /// <summary>Pumps messages until the condition holds (the workers marshal back here).</summary>
        public static void WaitFor(Func<bool> condition, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>A shown viewer, started as Program.Main starts it, showing file when one is given.</summary>
        public static Form1 Viewer(string file = null)
        {
            Form1.Startup();
            Form1.ini.IniWriteValue("settings", "firstTime", "false");
            var f = new Form1();
            f.Show();
            Pump(100);
            if (file != null)
                f.openFile(file);
            return f;
        }

        public static T Get<T>(object o, string name)
        {
            var t = o is Type ? (Type)o : o.GetType();
            var fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (fi != null)
                return (T)fi.GetValue(o is Type ? null : o);
            return (T)t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        public static void Click(Form1 f, string item)
        {
            Get<ToolStripMenuItem>(f, item).PerformClick();
        }

        public static void Key(Form1 f, Keys keys)
        {
            var msg = Message.Create(f.Handle, 0x100, IntPtr.Zero, IntPtr.Zero);
            Call(f, "ProcessCmdKey", msg, keys);
        }

        public static Image Shown(Form1 f) { return Get<PictureBox>(f, "pictureBox1").Image; }

        /// <summary>A new empty folder holding PNG images of the given sizes, named p1.png, p2.png ...</summary>
        public static string Folder(params int[] widths)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pvt" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            for (int i = 0; i < widths.Length; i++)
                Picture(Path.Combine(dir, "p" + (i + 1) + ".png"), widths[i], 10, Color.FromArgb(10 * i, 100, 200));
            return dir;
        }

        public static string Picture(string path, int w, int h, Color c)
        {
            using (var b = new Bitmap(w, h))
            {
                using (var g = Graphics.FromImage(b))
                    g.Clear(c);
                b.Save(path, ImageFormat.Png);
            }
            return path;
        }
    }
}
