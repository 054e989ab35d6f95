/*
 * Runs the viewer window end to end: first start, opening, browsing with wrap-around and prefetch,
 * archives, manga and comic spreads, view modes, full screen, slideshow, rotation and resizing.
 * Most assertions compare the whole window title against Title, so a single string checks the
 * path, the image size and the position at once. Form1 fields and handlers such as
 * workerNextComplete, files, zipfile and Form1_DragDrop are named here only as strings. A rename
 * in Form1 therefore breaks these tests at run time rather than at compile time.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using pViewer;
using Xunit;

namespace pViewer.Tests
{
    /// <summary>Opening, browsing and viewing: jobs 1 to 10 of the viewer.</summary>
    public class ViewerTests
    {
        /// <summary>
        /// settings.ini is expected beside this assembly, and the command-line test starts the same
        /// file under mono.
        /// </summary>
        static readonly string Exe = typeof(Form1).Assembly.Location;

        /// <summary>
        /// Calls Form1_DragDrop with a FileDrop payload of one path, which may be a file, a folder
        /// or an archive.
        /// </summary>
        static void Drop(Form1 f, string path)
        {
            Ui.Call(f, "Form1_DragDrop", f, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// For example, Title("/d/p2.png", 20, 10, 2, 3) gives "pViewer " + VER + " [/d/p2.png]
        /// [20*10] [2/3]", where 2/3 is the 1-based position among the images of the folder.
        /// </summary>
        static string Title(string path, int w, int h, int n, int count)
        {
            return "pViewer " + Form1.VER + " [" + path + "] [" + w + "*" + h + "] [" + n + "/" + count + "]";
        }

        /// <summary>
        /// Stores each file under its bare name at the archive root, so entries carry no folder
        /// part; returns the archive path for chaining.
        /// </summary>
        static string Zip(string path, params string[] files)
        {
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                foreach (string file in files)
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
            return path;
        }

        [Fact]
        public void FirstStartWritesTheDefaultsAndShowsTheWelcomeOnce()
        {
            string ini = Path.Combine(Path.GetDirectoryName(Exe), "settings.ini");
            // Without settings.ini the next Startup counts as a first start.
            File.Delete(ini);
            Ui.Run(() =>
            {
                Form1.Startup();
                var f = new Form1();
                f.Show();
                Assert.True(File.Exists(ini));
                // The first start must write the defaults, including compressionLevel 80, and set
                // firstTime to false so the second Startup skips the welcome.
                Assert.Equal("80", Form1.ini.IniReadValue("settings", "compressionLevel"));
                Assert.Equal("false", Form1.ini.IniReadValue("settings", "firstTime"));
                // The first window must have something shown and the second must not, which tells
                // the welcome apart from an empty start.
                Assert.NotNull(Ui.Shown(f));
                f.Close();
                Form1.Startup();
                f = new Form1();
                f.Show();
                Assert.Null(Ui.Shown(f));
                f.Close();
            });
        }

        [Fact]
        public void OpenShowsTheImageWithPathSizeAndPosition()
        {
            // The titles below expect p1 at 30*10, p2 at 20*10 and p3 at 10*10.
            string dir = Ui.Folder(30, 20, 10);
            string p1 = Path.Combine(dir, "p1.png"), p2 = Path.Combine(dir, "p2.png"), p3 = Path.Combine(dir, "p3.png");
            Ui.Run(() =>
            {
                var f = Ui.Viewer();
                // Ctrl+O and the Open menu item are each answered with a different file, so the
                // second check proves a new image was opened.
                Ui.OnFile(p2);
                Ui.Key(f, Keys.Control | Keys.O);
                Assert.Equal(Title(p2, 20, 10, 2, 3), f.Text);

                Ui.OnFile(p3);
                Ui.Click(f, "openToolStripMenuItem");
                Assert.Equal(Title(p3, 10, 10, 3, 3), f.Text);

                // Dropping the folder opens its first image, p1, while dropping a file opens that
                // file at its own position.
                Drop(f, dir);
                Assert.Equal(Title(p1, 30, 10, 1, 3), f.Text);
                Drop(f, p2);
                Assert.Equal(Title(p2, 20, 10, 2, 3), f.Text);
                f.Close();

                f = Ui.Viewer();
                Ui.OnFile(p3);
                var box = Ui.Get<PictureBox>(f, "pictureBox1");
                // The centre is converted with PointToScreen because the command takes screen
                // coordinates.
                Point middle = box.PointToScreen(new Point(box.Width / 2, box.Height / 2));
                Ui.X("mousemove " + middle.X + " " + middle.Y + " click --repeat 2 1");
                Ui.WaitFor(() => f.Text.Contains(p3));
                f.Close();
            });
        }

        [Fact]
        public void AnImageOnTheCommandLineIsShown()
        {
            string p1 = Path.Combine(Ui.Folder(30, 20), "p1.png");
            // The viewer runs as its own mono process with the image path as its only argument,
            // quoted so that spaces survive.
            var viewer = Process.Start(new ProcessStartInfo("mono", "\"" + Exe + "\" \"" + p1 + "\"") { UseShellExecute = false });
            try
            {
                string windows = "";
                // The window tree is polled up to 100 times at 200 ms, about 20 s in all. The
                // position 1/2 is expected because the folder holds two images.
                for (int i = 0; i < 100 && !windows.Contains(Title(p1, 30, 10, 1, 2)); i++)
                {
                    System.Threading.Thread.Sleep(200);
                    var x = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                    windows = x.StandardOutput.ReadToEnd();
                }
                Assert.Contains(Title(p1, 30, 10, 1, 2), windows);
            }
            finally
            {
                // The process is killed even when the assertion fails, so no viewer is left
                // running.
                viewer.Kill();
            }
        }

        [Fact]
        public void BrowsingWrapsAtBothEndsAndUsesThePrefetchedImage()
        {
            string dir = Ui.Folder(30, 20, 10);
            string p1 = Path.Combine(dir, "p1.png"), p2 = Path.Combine(dir, "p2.png"), p3 = Path.Combine(dir, "p3.png");
            string photos = Ui.Folder(30), big = Exif.Thumbnailed(Path.Combine(photos, "big.jpg"), 300, 200);
            Ui.Run(() =>
            {
                var f = Ui.Viewer(p2);
                // Right from p2 reaches p3, the last image; Space then wraps to p1, so it moves
                // forward like Right.
                Ui.Key(f, Keys.Right);
                Assert.Equal(Title(p3, 10, 10, 3, 3), f.Text);
                // Waiting for workerNextComplete means the next step can use the image prefetched
                // in the background; the shown width of 30 confirms that p1 was displayed.
                Ui.WaitFor(() => Ui.Get<bool>(f, "workerNextComplete"));
                Ui.Key(f, Keys.Space);
                Assert.Equal(Title(p1, 30, 10, 1, 3), f.Text);
                Assert.Equal(30, Ui.Shown(f).Width);
                // Q goes back, and from p1 it wraps round to p3.
                Ui.Key(f, Keys.Q);
                Assert.Equal(Title(p3, 10, 10, 3, 3), f.Text);
                Image left = Ui.Shown(f);
                Ui.Key(f, Keys.Home);
                Assert.Equal(Title(p1, 30, 10, 1, 3), f.Text);
                // A disposed GDI+ image throws ArgumentException on Width, so this checks that the
                // image left behind by Home was disposed.
                Assert.Throws<ArgumentException>(() => left.Width);
                Ui.Key(f, Keys.End);
                Assert.Equal(Title(p3, 10, 10, 3, 3), f.Text);

                // p3 is rewritten as 12*10 on disk; F5 must reload it from the file, so the title
                // shows the new width.
                Ui.Picture(p3, 12, 10, Color.Red);
                Ui.Key(f, Keys.F5);
                Assert.Equal(Title(p3, 12, 10, 3, 3), f.Text);
                f.Close();

                // A large photo shows its thumbnail and loads in the background; moving on to the
                // prefetched image before the load is shown keeps that image.
                f = Ui.Viewer();
                Drop(f, big);
                // SpinUntil waits up to 5 s and returns false on timeout, which fails the test
                // rather than letting it hang.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => Ui.Get<bool>(f, "workerNextComplete"), 5000));
                Ui.Key(f, Keys.Right);
                Ui.Pump(1000);
                // Position 2/2 with p1's size means the photos folder holds big.jpg and p1.png,
                // and big.jpg sorts first.
                Assert.Equal(Title(Path.Combine(photos, "p1.png"), 30, 10, 2, 2), f.Text);
                Assert.Equal(30, Ui.Shown(f).Width);
                f.Close();
            });
        }

        [Fact]
        public void AnArchiveOpensItsPagesInNaturalOrderAndRemovesThemOnClose()
        {
            string dir = Ui.Folder(30, 20, 10);
            // Renaming p3 to p10 makes natural order differ from plain text order, in which p10
            // would come before p2.
            File.Move(Path.Combine(dir, "p3.png"), Path.Combine(dir, "p10.png"));
            // inner.zip holds p1 and is deleted once packed, so the p1 page can only come from the
            // copy nested in book.cbz.
            string inner = Zip(Path.Combine(dir, "inner.zip"), Path.Combine(dir, "p1.png"));
            string book = Zip(Path.Combine(dir, "book.cbz"), Path.Combine(dir, "p10.png"), Path.Combine(dir, "p2.png"), inner);
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "no images");
            string empty = Zip(Path.Combine(dir, "empty.zip"), Path.Combine(dir, "notes.txt"));
            File.Delete(inner);
            // Without settings.ini, zip_path keeps its default, which the assertions expect to lie
            // under the temp folder of the working directory.
            File.Delete(Path.Combine(Path.GetDirectoryName(Exe), "settings.ini"));
            Ui.Run(() =>
            {
                var f = Ui.Viewer();
                Drop(f, book);
                var files = Ui.Get<System.Collections.Generic.List<string>>(f, "files");
                string pages = Path.GetDirectoryName(files[0]);
                Assert.Equal(new[] { "p1.png", "p2.png", "p10.png" }, files.Select(Path.GetFileName));
                // Each page must start with the full temp path plus a separator, so a sibling
                // folder such as temp2 would not pass.
                Assert.All(files, page => Assert.StartsWith(Path.GetFullPath("temp") + Path.DirectorySeparatorChar, Path.GetFullPath(page)));
                Assert.Equal(Title(files[0], 30, 10, 1, 3), f.Text);
                Assert.True(File.Exists(book));
                Ui.Key(f, Keys.Right);
                Assert.Equal(Title(files[1], 20, 10, 2, 3), f.Text);
                Ui.Key(f, Keys.Right);
                Assert.Equal(Title(files[2], 10, 10, 3, 3), f.Text);
                f.Close();
                // Closing the window must remove the folder the pages were unpacked into, while
                // the archive itself stays.
                Assert.False(Directory.Exists(pages));

                f = Ui.Viewer();
                Ui.OnMessage(DialogResult.OK);
                // An archive holding only a text file must raise the message and leave
                // Form1.tempPath with no entries.
                Drop(f, empty);
                Assert.Equal("this archive doesn't contain image files", Ui.Messages.Last());
                Assert.Empty(Directory.GetFileSystemEntries(Form1.tempPath));
                f.Close();
            });
        }

        [Fact]
        public void MangaModeGoesOnToTheNextArchiveAtTheLastPage()
        {
            string dir = Ui.Folder(30, 20);
            string a = Zip(Path.Combine(dir, "a.cbz"), Path.Combine(dir, "p1.png"), Path.Combine(dir, "p2.png"));
            string b = Zip(Path.Combine(dir, "b.cbz"), Path.Combine(dir, "p2.png"));
            Ui.Run(() =>
            {
                Form1.Startup();
                // Pages go to a folder inside the test directory, and manga mode is assumed for
                // any archive opened while the setting is true.
                Form1.ini.IniWriteValue("settings", "zip_path", Path.Combine(dir, "pages"));
                Form1.ini.IniWriteValue("settings", "archiveAssumeManga", "true");
                var f = Ui.Viewer();
                Drop(f, a);
                // The setting is turned off after the drop, so the checked item shows that the
                // mode stays on for the archive already open.
                Form1.ini.IniWriteValue("settings", "archiveAssumeManga", "false");
                Assert.True(Ui.Get<ToolStripMenuItem>(f, "mangaModeToolStripMenuItem").Checked);
                // a.cbz has two pages, so the first Right stays inside it; the second, past the
                // last page, opens b.cbz at its only page, 1/1.
                Ui.Key(f, Keys.Right);
                Assert.Equal(a, Ui.Get<string>(f, "zipfile"));
                Ui.Key(f, Keys.Right);
                Assert.Equal(b, Ui.Get<string>(f, "zipfile"));
                Assert.Contains("[1/1]", f.Text);
                f.Close();
            });
        }

        [Fact]
        public void MangaAndComicModesStepByWholeSpreads()
        {
            // Eight 10*10 pages; a sample's red value divided by 10, plus 1, gives its page, so
            // for example R 30 is page 4.
            string dir = Ui.Folder(10, 10, 10, 10, 10, 10, 10, 10);
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                foreach (Keys mode in new[] { Keys.M, Keys.C })
                {
                    // The shown pages in reading order (manga from the right), page n being red 10 * (n - 1).
                    Func<string> spread = () =>
                    {
                        var b = (Bitmap)Ui.Shown(f);
                        // The samples come from the outermost columns; a spread puts two pages
                        // there, and a single page gives the same number twice.
                        int left = b.GetPixel(0, 0).R / 10 + 1, right = b.GetPixel(b.Width - 1, 0).R / 10 + 1;
                        return mode == Keys.M ? right + "," + left : left + "," + right;
                    };
                    Func<Keys, int, string> press = (key, wait) =>
                    {
                        Ui.Key(f, key);
                        Ui.Pump(wait);
                        // The part of the title after the last separator and "p" holds the file
                        // name and position. A spread's title has no size part, while a single
                        // page, as asserted further on, shows [10*10].
                        return spread() + " " + f.Text.Substring(f.Text.LastIndexOf(Path.DirectorySeparatorChar + "p") + 1);
                    };
                    Ui.Key(f, Keys.Home);
                    // Entering the mode on page 1 shows pages 1 and 2 and names the second page in
                    // the title; each Right then steps two pages.
                    Assert.Equal("1,2 p2.png] [2/8]", press(mode, 0));
                    Assert.Equal("3,4 p4.png] [4/8]", press(Keys.Right, 0));
                    Assert.Equal("5,6 p6.png] [6/8]", press(Keys.Right, 300));
                    Assert.Equal("7,8 p8.png] [8/8]", press(Keys.Right, 300));
                    // The first F12 leaves 7,8 on screen and Right still wraps to 1,2. After the
                    // second F12, pressed at 1,2, the spread becomes 2,3 and Right steps on to
                    // 4,5.
                    Ui.Key(f, Keys.F12);
                    Assert.Equal("7,8", spread());
                    Assert.Equal("1,2 p2.png] [2/8]", press(Keys.Right, 0));
                    Assert.Equal("3,4 p4.png] [4/8]", press(Keys.Right, 0));
                    Assert.Equal("5,6 p6.png] [6/8]", press(Keys.Right, 0));
                    Assert.Equal("3,4 p4.png] [4/8]", press(Keys.Left, 0));
                    Assert.Equal("1,2 p2.png] [2/8]", press(Keys.Left, 0));
                    Ui.Key(f, Keys.F12);
                    Assert.Equal("2,3", spread());
                    Assert.Equal("4,5 p5.png] [5/8]", press(Keys.Right, 0));
                    // Leaving the mode, jumping to the last page and entering the mode again pairs
                    // page 8 with page 1, titled as p1 at 1/8.
                    Ui.Key(f, mode);
                    Ui.Key(f, Keys.End);
                    Assert.Equal("1,8 p1.png] [1/8]", press(mode, 0));
                    Ui.Key(f, mode);
                    // The spread of the last and first pages stands at page 1 from either side: Left goes back to
                    // the spread before it, the mode's key leaves it for page 1, the other mode's key pairs them.
                    Assert.Equal("1,2 p2.png] [2/8]", press(mode, 0));
                    Assert.Equal("1,8 p1.png] [1/8]", press(Keys.Left, 0));
                    Assert.Equal("6,7 p7.png] [7/8]", press(Keys.Left, 0));
                    Assert.EndsWith(" p1.png] [1/8]", press(Keys.Right, 0));
                    Assert.Equal("6,7 p7.png] [7/8]", press(Keys.Left, 0));
                    Assert.EndsWith(" p1.png] [1/8]", press(Keys.Right, 0));
                    // Outside the mode a single page is shown, so both samples read page 1 and the
                    // title carries the size again.
                    Assert.Equal("1,1 p1.png] [10*10] [1/8]", press(mode, 0));
                    Assert.Equal("1,2 p2.png] [2/8]", press(mode, 0));
                    Assert.Equal("1,8 p1.png] [1/8]", press(Keys.Left, 0));
                    Keys other = mode == Keys.M ? Keys.C : Keys.M;
                    Assert.EndsWith(" p1.png] [1/8]", press(other, 0));
                    Ui.Key(f, other);
                }
                Ui.Pump(100);
                f.Close();
            });
        }

        [Fact]
        public void ViewModesZoomAndPanSizeAndPlaceTheImage()
        {
            // p1 is expected at 200*100, a 2:1 ratio that every fitted size below keeps.
            string dir = Ui.Folder(200);
            Ui.Picture(Path.Combine(dir, "p1.png"), 200, 100, Color.Green);
            Ui.Run(() =>
            {
                var f = Ui.Viewer();
                var box = Ui.Get<PictureBox>(f, "pictureBox1");
                var panel = Ui.Get<Panel>(f, "panel1");
                f.openFile(Path.Combine(dir, "p1.png"));
                Assert.Equal(new Size(200, 100), box.Size);
                Ui.Click(f, "touchWindowsFromInsideToolStripMenuItem");
                // Touching from inside fills the panel's width and halves it for the height;
                // touching from outside fills the height and doubles it for the width.
                Assert.Equal(new Size(panel.Width, panel.Width / 2), box.Size);
                Ui.Click(f, "touchWindowsFromOutsideToolStripMenuItem1");
                Assert.Equal(new Size(panel.Height * 2, panel.Height), box.Size);
                Ui.Click(f, "actualImageSizeToolStripMenuItem");
                Assert.Equal(new Size(200, 100), box.Size);
                Ui.Click(f, "fitToWindowToolStripMenuItem");
                // Fit to window is checked on the width only.
                Assert.Equal(panel.Width, box.Width);
                Ui.Click(f, "restoreToolStripMenuItem");
                Assert.Equal(new Size(200, 100), box.Size);

                Ui.Key(f, Keys.Add);
                // One zoom step scales by 1.25, so 200*100 becomes 250*125, and minus brings it
                // back to 200*100.
                Assert.Equal(new Size(250, 125), box.Size);
                Ui.Key(f, Keys.OemMinus);
                Assert.Equal(new Size(200, 100), box.Size);
                // A wheel delta of 120, one notch, zooms by the same 1.25 step as the Add key.
                Ui.Call(f, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
                Assert.Equal(new Size(250, 125), box.Size);

                Point centred = box.Location;
                // NumPad 6 moves the box 50 pixels right, NumPad 2 moves it 50 pixels down, and
                // NumPad 5 puts it back at the centred location.
                Ui.Key(f, Keys.NumPad6);
                Assert.Equal(centred.X + 50, box.Left);
                Ui.Key(f, Keys.NumPad2);
                Assert.Equal(centred.Y + 50, box.Top);
                Ui.Key(f, Keys.NumPad5);
                Assert.Equal(centred, box.Location);

                // Bounds set before Close must come back exactly in the next window, so the
                // window's position and size outlast the window.
                f.Bounds = new Rectangle(40, 50, 640, 480);
                f.Close();
                f = Ui.Viewer();
                Assert.Equal(new Rectangle(40, 50, 640, 480), f.Bounds);
                f.Close();
            });
        }

        [Fact]
        public void FullScreenCoversTheScreenAndEscapeLeavesIt()
        {
            string dir = Ui.Folder(20);
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Rectangle window = f.Bounds;
                Ui.Key(f, Keys.F11);
                Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
                // Full screen drops the border, covers the screen the window is on and turns the
                // background black. Escape restores the earlier bounds and keeps the window
                // visible, whereas outside full screen Escape closes it.
                Assert.Equal(Screen.FromControl(f).Bounds, f.Bounds);
                Assert.Equal(Color.Black, f.BackColor);
                Ui.Key(f, Keys.Escape);
                Assert.NotEqual(FormBorderStyle.None, f.FormBorderStyle);
                Assert.Equal(window, f.Bounds);
                Assert.True(f.Visible);

                // A middle click on the picture also enters full screen, and F11 leaves it again.
                Ui.Call(f, "pictureBox1_MouseClick", f, new MouseEventArgs(MouseButtons.Middle, 1, 5, 5, 0));
                Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
                Ui.Key(f, Keys.F11);
                Assert.Equal(window, f.Bounds);

                // W switches the background to white, and a second W gives the dark grey (40, 40,
                // 40).
                Ui.Key(f, Keys.W);
                Assert.Equal(Color.White, f.BackColor);
                Ui.Key(f, Keys.W);
                Assert.Equal(Color.FromArgb(40, 40, 40), f.BackColor);
                f.Close();
            });
        }

        [Fact]
        public void SlideshowRunsInFullScreenAndAClickStopsIt()
        {
            string dir = Ui.Folder(30, 20);
            Ui.Run(() =>
            {
                var f = Ui.Viewer();
                var timer = Ui.Get<Timer>(f, "timer1");
                f.openFile(Path.Combine(dir, "p1.png"));
                // Choosing a slideshow speed starts timer1 with that interval and enters full
                // screen; choosing another speed then changes only the interval.
                Ui.Click(f, "threeSecondsToolStripMenuItem");
                Assert.True(timer.Enabled);
                Assert.Equal(3000, timer.Interval);
                Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
                Ui.Click(f, "tenSecondsToolStripMenuItem");
                Assert.Equal(10000, timer.Interval);

                // The manual dialog takes seconds in its only NumericUpDown, so 1 gives 1000 ms,
                // and the title must reach the second image within 3 s.
                Ui.On<Slideshow>(d => { d.Controls.OfType<NumericUpDown>().Single().Value = 1; Ui.Ok(d); });
                Ui.Click(f, "manualSlideshowToolStripMenuItem");
                Assert.Equal(1000, timer.Interval);
                Ui.WaitFor(() => f.Text.Contains("[2/2]"), 3000);

                var box = Ui.Get<PictureBox>(f, "pictureBox1");
                Point middle = box.PointToScreen(new Point(box.Width / 2, box.Height / 2));
                // A real click on the picture must stop the timer; Escape then leaves full screen
                // before Close.
                Ui.X("mousemove " + middle.X + " " + middle.Y + " click 1");
                Assert.False(timer.Enabled);
                Ui.Key(f, Keys.Escape);
                f.Close();
            });
        }

        [Fact]
        public void RotateAndFlipTurnThePixelsOfAJpegAndAnRgbaPngOnScreen()
        {
            string dir = Ui.Folder(2);
            // Each file is 32*16, red on the left half and blue on the right. It is saved once as
            // a 32-bit ARGB PNG and once as a JPEG, so both formats are turned.
            foreach (string name in new[] { "p1.png", "p2.jpg" })
                using (var b = new Bitmap(32, 16))
                {
                    using (var g = Graphics.FromImage(b))
                    {
                        g.Clear(Color.Red);
                        g.FillRectangle(Brushes.Blue, 16, 0, 16, 16);
                    }
                    b.Save(Path.Combine(dir, name), name.EndsWith(".png") ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            Ui.Run(() =>
            {
                var f = Ui.Viewer();
                var box = Ui.Get<PictureBox>(f, "pictureBox1");
                // JPEG shifts colours, so hue names only clearly red or clearly blue pixels and
                // prints any other colour in full.
                Func<Color, string> hue = c => c.R > 150 && c.B < 100 ? "red" : c.B > 150 && c.R < 100 ? "blue" : c.ToString();
                // The colour at the image's pixel (x, y), in the image and on the screen.
                Func<int, int, string> at = (x, y) =>
                {
                    Ui.Pump(100);
                    // The same point is read from the shown image and from the screen, so the
                    // display must match the image data.
                    Color c = ((Bitmap)Ui.Shown(f)).GetPixel(x, y);
                    using (var screen = new Bitmap(1, 1))
                    {
                        using (var g = Graphics.FromImage(screen))
                            g.CopyFromScreen(box.PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
                        return hue(c) + " " + hue(screen.GetPixel(0, 0));
                    }
                };
                foreach (string name in new[] { "p2.jpg", "p1.png" })
                {
                    f.openFile(Path.Combine(dir, name));
                    Assert.Equal("red red", at(1, 1));
                    // Up turns 32*16 into 16*32 with red at the top and blue at the bottom, which
                    // is a clockwise turn.
                    Ui.Key(f, Keys.Up);
                    Assert.Equal(new Size(16, 32), Ui.Shown(f).Size);
                    Assert.Equal("red red", at(1, 1));
                    Assert.Equal("blue blue", at(1, 30));
                    // Down undoes the turn. The horizontal flip then puts blue on the left, and
                    // rotating left lifts the red right half to the top. A vertical flip finally
                    // puts blue on top and red at the bottom.
                    Ui.Key(f, Keys.Down);
                    Ui.Click(f, "flipHorizontalToolStripMenuItem");
                    Assert.Equal(new Size(32, 16), Ui.Shown(f).Size);
                    Assert.Equal("blue blue", at(1, 1));
                    Ui.Click(f, "rotateLeftToolStripMenuItem");
                    Assert.Equal("red red", at(1, 1));
                    Ui.Click(f, "flipVerticalToolStripMenuItem");
                    Assert.Equal("blue blue", at(1, 1));
                    Assert.Equal("red red", at(1, 30));
                }
                f.Close();
            });
        }

        [Fact]
        public void ResizeByPercentOrToAManualSize()
        {
            string dir = Ui.Folder(200);
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                // The title's 100*5 implies the original is 200*10, and 50 percent halves both
                // sides.
                Ui.Click(f, "resize50ToolStripMenuItem");
                Assert.Equal(new Size(100, 5), Ui.Shown(f).Size);
                Assert.Contains("[100*5]", f.Text);
                // The two boxes give the new width and height directly, 40 and 30, and the 40*30
                // result shows that the 20:1 ratio is not kept.
                Ui.On<Resize>(d => { d.textBox1.Text = "40"; d.textBox2.Text = "30"; Ui.Ok(d); });
                Ui.Click(f, "manualResizeToolStripMenuItem");
                Assert.Equal(new Size(40, 30), Ui.Shown(f).Size);
                f.Close();
            });
        }
    }
}
