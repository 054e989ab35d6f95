using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using pViewer;
using Xunit;

namespace pViewer.Tests
{
    /// <summary>Changing, saving and managing images: jobs 11 to 20 of the viewer.</summary>
    public class EditTests
    {
        static Color Pixel(Form1 f, int x, int y)
        {
            return ((Bitmap)Ui.Shown(f)).GetPixel(x, y);
        }

        static void Drag(Form1 f, string key, int x1, int y1, int x2, int y2)
        {
            Ui.MouseOnImage(f, x1, y1);
            if (key != null)
                Ui.X("keydown " + key);
            Ui.X("mousedown 1");
            Ui.MouseOnImage(f, (x1 + x2) / 2, (y1 + y2) / 2);
            Ui.MouseOnImage(f, x2, y2);
            Ui.X("mouseup 1");
            if (key != null)
                Ui.X("keyup " + key);
        }

        [Fact]
        public void CropRectangleAndFillFollowTheDrag()
        {
            string dir = Ui.Folder(1);
            Ui.Picture(Path.Combine(dir, "p1.png"), 200, 100, Color.White);
            Ui.Run(() =>
            {
                Form1.Startup();
                Form1.ini.IniWriteValue("settings", "penColor", "Red");
                Form1.ini.IniWriteValue("settings", "rectPenSize", "5");
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Drag(f, "alt", 40, 20, 140, 70);
                Assert.Equal(Color.Red.ToArgb(), Pixel(f, 40, 45).ToArgb());
                Assert.Equal(Color.White.ToArgb(), Pixel(f, 90, 45).ToArgb());
                Ui.Key(f, Keys.Tab);
                Assert.Equal(Color.Red.ToArgb(), Pixel(f, 90, 45).ToArgb());
                Assert.Equal(Color.White.ToArgb(), Pixel(f, 150, 45).ToArgb());
                Drag(f, "alt", 190, 90, 150, 75);
                Assert.Equal(Color.Red.ToArgb(), Pixel(f, 150, 82).ToArgb());
                Assert.Equal(Color.White.ToArgb(), Pixel(f, 170, 82).ToArgb());
                Ui.Key(f, Keys.Tab);
                Assert.Equal(Color.Red.ToArgb(), Pixel(f, 170, 82).ToArgb());

                Drag(f, "ctrl", 20, 60, 120, 10);
                Assert.Equal(new Size(200, 100), Ui.Shown(f).Size);
                Drag(f, "ctrl", 20, 10, 120, 60);
                Assert.Equal(new Size(100, 50), Ui.Shown(f).Size);
                Assert.Equal(Color.White.ToArgb(), Pixel(f, 10, 5).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), Pixel(f, 70, 35).ToArgb());
                f.Close();
            });
        }

        [Fact]
        public void RedEyeCorrectionLowersRedInsideTheDraggedRectangle()
        {
            string dir = Ui.Folder(1);
            Ui.Picture(Path.Combine(dir, "p1.png"), 200, 100, Color.FromArgb(220, 40, 40));
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                string title = f.Text;
                Ui.Key(f, Keys.R);
                Assert.EndsWith(" [Red Eye Correction Mode]", f.Text);
                Drag(f, null, 10, 10, 60, 60);
                Assert.Equal(title, f.Text);
                Assert.True(Pixel(f, 30, 30).R < 100);
                Assert.Equal(220, Pixel(f, 150, 80).R);
                f.Close();
            });
        }

        static void ShiftClick()
        {
            Ui.X("keydown shift");
            Ui.X("click 1");
            Ui.X("keyup shift");
        }

        [Fact]
        public void TextIsWrittenWhereClickedInThePickedColour()
        {
            string dir = Ui.Folder(1);
            Ui.Picture(Path.Combine(dir, "p1.png"), 200, 100, Color.White);
            Ui.Picture(Path.Combine(dir, "p2.png"), 8000, 1000, Color.White);
            Ui.Run(() =>
            {
                Form1.Startup();
                Form1.ini.IniWriteValue("settings", "textSize", "30");
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                var box = Ui.Get<PictureBox>(f, "pictureBox1");
                Ui.MouseOnImage(f, 10, 10);
                ShiftClick();
                var text = box.Controls.OfType<TextBox>().Single();
                Clipboard.SetText("Hello");
                text.ContextMenu.MenuItems[1].PerformClick();
                Assert.Equal("Hello", text.Text);
                Ui.On<Picker>(d => { d.colorPicker1.Value = Color.Blue; Ui.Ok(d); });
                text.ContextMenu.MenuItems[0].PerformClick();
                Assert.Equal(Color.Blue.ToArgb(), text.ForeColor.ToArgb());
                text.ContextMenu.MenuItems[2].PerformClick();
                Assert.Empty(box.Controls);
                var shown = (Bitmap)Ui.Shown(f);
                bool blue = false;
                for (int x = 10; x < 100 && !blue; x++)
                    for (int y = 10; y < 50 && !blue; y++)
                        blue = shown.GetPixel(x, y).B > shown.GetPixel(x, y).R + 100;
                Assert.True(blue);
                Assert.Equal(Color.White.ToArgb(), shown.GetPixel(5, 5).ToArgb());

                // On an image much wider than the window the box's font is below one point.
                Form1.ini.IniWriteValue("settings", "textSize", "10");
                Ui.Key(f, Keys.Right);
                Ui.MouseOnImage(f, 4000, 500);
                ShiftClick();
                Assert.Single(box.Controls);
                Ui.Key(f, Keys.Escape);
                Assert.Empty(box.Controls);
                Assert.True(f.Visible);
                f.Close();
            });
        }

        [Fact]
        public void EffectsChangeTheShownImage()
        {
            string dir = Ui.Folder(1);
            using (var b = new Bitmap(40, 20))
            {
                using (var g = Graphics.FromImage(b))
                {
                    g.Clear(Color.FromArgb(60, 60, 60));
                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), 20, 0, 20, 20);
                }
                b.Save(Path.Combine(dir, "p1.png"));
            }
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Ui.Key(f, Keys.Control | Keys.I);
                Assert.Equal(Color.FromArgb(195, 195, 195).ToArgb(), Pixel(f, 0, 0).ToArgb());
                Ui.Click(f, "invertToolStripMenuItem");
                Assert.Equal(Color.FromArgb(60, 60, 60).ToArgb(), Pixel(f, 0, 0).ToArgb());

                Ui.On<Effects>(d => { d.sharpenRadiusBar.Value = 100; Ui.Ok(d); });
                Ui.Click(f, "brightnessContrastToolStripMenuItem");
                Assert.True(Pixel(f, 0, 0).R > 100);
                Ui.On<Effects>(d => { d.sharpenRadiusBar.Value = 3; Ui.Ok(d); });
                Ui.Click(f, "blurToolStripMenuItem");
                Assert.True(Pixel(f, 19, 10).R > Pixel(f, 5, 10).R && Pixel(f, 20, 10).R < Pixel(f, 35, 10).R);
                Color before = Pixel(f, 19, 10);
                Ui.On<Effects>(d => { d.sharpenAmountBar.Value = 100; d.sharpenRadiusBar.Value = 5; Ui.Ok(d); });
                Ui.Click(f, "sharpenToolStripMenuItem");
                Assert.NotEqual(before, Pixel(f, 19, 10));
                Ui.On<Effects>(d => { d.sharpenAmountBar.Value = 100; d.sharpenRadiusBar.Value = 0; Ui.Ok(d); });
                Ui.Click(f, "tintToolStripMenuItem");
                Assert.True(Pixel(f, 5, 10).R > Pixel(f, 5, 10).B);
                before = Pixel(f, 5, 10);
                Ui.On<Effects>(d => { d.sharpenRadiusBar.Value = 100; ((Button)d.CancelButton).PerformClick(); });
                Ui.Click(f, "blurToolStripMenuItem");
                Assert.Equal(before, Pixel(f, 5, 10));

                Ui.Key(f, Keys.Control | Keys.G);
                Color gray = Pixel(f, 5, 10);
                Assert.True(gray.R == gray.G && gray.G == gray.B);
                Ui.Click(f, "addBlackBorderToolStripMenuItem");
                Assert.True(Ui.Shown(f).Width > 40);
                Assert.Equal(Color.Black.ToArgb(), Pixel(f, 0, 0).ToArgb());
                int width = Ui.Shown(f).Width;
                Ui.Click(f, "addWhiteBorderToolStripMenuItem");
                Assert.True(Ui.Shown(f).Width > width);
                Assert.Equal(Color.White.ToArgb(), Pixel(f, 0, 0).ToArgb());
                f.Close();
            });
        }

        [Fact]
        public void SaveAsksFirstAndNoGoesToSaveAs()
        {
            string dir = Ui.Folder(30, 20);
            string p1 = Path.Combine(dir, "p1.png");
            Ui.Run(() =>
            {
                Form1.Startup();
                Form1.ini.IniWriteValue("settings", "askSave", "true");
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Ui.Key(f, Keys.Up);
                Ui.OnMessage(DialogResult.Yes);
                Ui.Key(f, Keys.Control | Keys.S);
                Assert.Equal("Do you really want to save over this file?", Ui.Messages.Last());
                using (var saved = Image.FromFile(p1))
                    Assert.Equal(new Size(10, 30), saved.Size);

                string copy = Path.Combine(dir, "copy.jpg");
                Ui.OnMessage(DialogResult.No);
                Ui.OnFile(copy);
                Ui.Key(f, Keys.Control | Keys.S);
                using (var saved = Image.FromFile(copy))
                    Assert.Equal(ImageFormat.Jpeg, saved.RawFormat);

                string gif = Path.Combine(dir, "copy.gif");
                Ui.OnFile(gif);
                Ui.Key(f, Keys.Control | Keys.Alt | Keys.S);
                using (var saved = Image.FromFile(gif))
                    Assert.Equal(ImageFormat.Gif, saved.RawFormat);

                string tif = Path.Combine(dir, "copy.tif");
                Ui.OnFile(tif);
                Ui.Key(f, Keys.Control | Keys.Alt | Keys.S);
                Ui.OnFile(tif);
                Ui.Key(f, Keys.Control | Keys.O);
                Assert.EndsWith("[" + tif + "] [10*30] [3/5]", f.Text);

                // A save that fails keeps the image on screen.
                File.Delete(tif);
                Directory.CreateDirectory(tif);
                Ui.OnMessage(DialogResult.Yes);
                Ui.OnMessage(DialogResult.OK);
                Ui.Key(f, Keys.Control | Keys.S);
                Assert.Equal(new Size(10, 30), Ui.Shown(f).Size);
                f.Close();
            });
        }

        [Fact]
        public void CopyAndPasteGoThroughTheClipboard()
        {
            string dir = Ui.Folder(30, 20);
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Ui.Key(f, Keys.Control | Keys.C);
                Assert.Equal(new Size(30, 10), Clipboard.GetImage().Size);
                Clipboard.SetImage(new Bitmap(7, 5));
                Ui.Key(f, Keys.Control | Keys.V);
                Assert.Equal("pViewer " + Form1.VER + " [Screenshot] [7*5]", f.Text);
                Assert.Empty(Ui.Get<System.Collections.Generic.List<string>>(f, "files"));
                Ui.Key(f, Keys.End);
                Ui.Key(f, Keys.Home);
                Assert.Equal("pViewer " + Form1.VER + " [Screenshot] [7*5]", f.Text);
                f.Close();
            });
        }

        [Fact]
        public void DeleteAsksThenShowsTheNextAndIsRefusedInMangaMode()
        {
            string dir = Ui.Folder(30, 20, 10);
            Ui.Run(() =>
            {
                Form1.Startup();
                Form1.ini.IniWriteValue("settings", "askDelete", "true");
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Ui.OnMessage(DialogResult.Yes);
                Ui.Key(f, Keys.Delete);
                Assert.False(File.Exists(Path.Combine(dir, "p1.png")));
                Assert.Contains("[" + Path.Combine(dir, "p2.png") + "] [20*10] [1/2]", f.Text);

                Ui.Key(f, Keys.M);
                Ui.OnMessage(DialogResult.OK);
                Ui.Key(f, Keys.Delete);
                Assert.StartsWith("You can't delete a file while in Manga Mode", Ui.Messages.Last());
                Assert.Equal(2, Directory.GetFiles(dir).Length);
                f.Close();
            });
        }

        [Fact]
        public void RenameOneFileOrTheWholeFolder()
        {
            string dir = Ui.Folder(30, 20, 10);
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Ui.On<Rename>(d => { Assert.Equal("p1", d.textBox1.Text); d.textBox1.Text = "first"; Ui.Ok(d); });
                Ui.Key(f, Keys.F2);
                Assert.True(File.Exists(Path.Combine(dir, "first.png")));
                Assert.Contains("[" + Path.Combine(dir, "first.png") + "] [30*10]", f.Text);

                Ui.On<Rename>(d => { d.textBox1.Text = "pic"; Ui.Ok(d); });
                Ui.Click(f, "renameToolStripMenuItem");
                Assert.Equal(new[] { "pic-0.png", "pic-1.png", "pic-2.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
                f.Close();
            });
        }

        /// <summary>Runs a batch job with the given choice; then answers the dialogs that follow.</summary>
        static void Batch(Form1 f, string item, int choice, Action then = null)
        {
            Ui.On<BatchResize>(d => { d.radioListBox1.SelectedIndex = choice; Ui.Ok(d); });
            if (then != null)
                then();
            Ui.Click(f, item);
        }

        static Bitmap Output(string dir, string folder, string name)
        {
            using (var file = Image.FromFile(Path.Combine(dir, folder, name)))
                return new Bitmap(file);
        }

        [Fact]
        public void BatchJobsWriteEachFileIntoANewFolder()
        {
            string dir = Ui.Folder(40, 20);
            Ui.Run(() =>
            {
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Batch(f, "resizeToolStripMenuItem1", 1);
                Assert.Equal(new Size(20, 5), Output(dir, "Resized", "p1.png").Size);
                Assert.Equal(new Size(10, 5), Output(dir, "Resized", "p2.png").Size);
                Batch(f, "resizeToolStripMenuItem1", 0, () => Ui.OnMessage(DialogResult.OK));
                Assert.Equal("\"Resized\" folder already exists, delete it before continuing", Ui.Messages.Last());
                Directory.Delete(Path.Combine(dir, "Resized"), true);
                Batch(f, "resizeToolStripMenuItem1", 3, () => Ui.On<Resize>(d => d.Close()));
                Assert.False(Directory.Exists(Path.Combine(dir, "Resized")));
                Batch(f, "resizeToolStripMenuItem1", 3, () => Ui.On<Resize>(d => { d.textBox1.Text = "8"; d.textBox2.Text = "8"; Ui.Ok(d); }));
                Assert.Equal(new Size(8, 2), Output(dir, "Resized", "p1.png").Size);

                Batch(f, "rotateFlipToolStripMenuItem", 0);
                Assert.Equal(new Size(10, 40), Output(dir, "Rotated", "p1.png").Size);
                Batch(f, "convertToolStripMenuItem", 0);
                using (var jpg = Image.FromFile(Path.Combine(dir, "Converted", "p2.jpg")))
                    Assert.Equal(ImageFormat.Jpeg, jpg.RawFormat);
                Ui.Click(f, "grayscaleToolStripMenuItem1");
                Color gray = Output(dir, "Grayscale", "p1.png").GetPixel(0, 0);
                Assert.True(gray.R == gray.G && gray.G == gray.B);
                Ui.Click(f, "invertToolStripMenuItem1");
                Assert.Equal(Color.FromArgb(255, 155, 55).ToArgb(), Output(dir, "Inverted", "p1.png").GetPixel(0, 0).ToArgb());
                Ui.Click(f, "addBlackBorderToolStripMenuItem1");
                Assert.Equal(Color.Black.ToArgb(), Output(dir, "BlackBorder", "p1.png").GetPixel(0, 0).ToArgb());
                Ui.Click(f, "addWhiteBorderToolStripMenuItem1");
                Assert.Equal(Color.White.ToArgb(), Output(dir, "WhiteBorder", "p1.png").GetPixel(0, 0).ToArgb());
                f.Close();
            });
        }

        [Fact]
        public void ExifDataIsListedAndJpgFilesTurnUpright()
        {
            string dir = Ui.Folder(1);
            string photo = Exif.Photo(Path.Combine(dir, "photo.jpg"), 20, 10, 6, "TestCam");
            Ui.Run(() =>
            {
                Form1.Startup();
                Form1.ini.IniWriteValue("settings", "automaticEXIF", "true");
                var f = Ui.Viewer(photo);
                Assert.Equal(new Size(10, 20), Ui.Shown(f).Size);
                string listed = null;
                Ui.On<EXIF>(d => { listed = d.textBox1.Text; d.Close(); });
                Ui.Click(f, "readEXIFDataToolStripMenuItem");
                Assert.Contains("Make: TestCam", listed);
                Assert.Contains("Orientation: 6", listed);
                f.Close();
            });
        }
    }
}
