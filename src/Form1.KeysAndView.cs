/*
 * Handles the viewer's keyboard shortcuts and how the picture box is sized, placed and zoomed
 * inside panel1. It also writes batch copies of every file with an inversion or a black or white
 * border, toggles full screen, starts the slideshow timer, rotates and flips, and shows manga or
 * comic page pairs. ProcessCmdKey turns key-down messages into calls to the menu handlers and view
 * helpers, so most behaviour can be reached both ways. The methods share form state: files and
 * array_position, the aspect ratio ar and system_ar, the sizing-mode flags, full_screen,
 * whiteColor, formState and timer1. pictureBox1ResizeAll must set ar before any sizing helper
 * reads it, and it finishes by centring the box with changeLocation.
 */
using bambit.forms.controls;
using System;
using Org.Vesic.WinForms;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Media;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Writers;
using System.Threading;
using System.Drawing;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Archives.Tar;
using SharpCompress.Archives.Zip;
using SharpCompress.Archives.SevenZip;
using Ini;
using ZBobb;
namespace pViewer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Win32 message ids for a key press and a system key press (Alt combinations arrive as
        /// WM_SYSKEYDOWN). ProcessCmdKey acts only on these two, so key-up and character messages
        /// pass straight through.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        /// <summary>
        /// Writes an inverted copy of every entry in files into an "Inverted" folder beside the
        /// current file, and does nothing when no image is shown. An existing folder refuses the
        /// whole batch. If any file throws, the loop ends and the copies already written stay in
        /// the new folder, so a rerun is refused until that folder is deleted.
        /// </summary>
        private void invertToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                // Directory.GetParent gives a DirectoryInfo whose string form is the parent path.
                // The folder is placed beside the file at array_position, and every output goes
                // into that one folder.
                string directory = Directory.GetParent(files[array_position]) + Path.DirectorySeparatorChar.ToString() + "Inverted";
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    var p = new Progressbar();
                    // The bar allows ten units per file. How far each PerformStep moves depends on
                    // the bar's Step value.
                    p.progressBar1.Maximum = files.Count * 10;
                    p.Show();
                    // The bar is closed even when a file fails to load or save.
                    try
                    {
                        foreach (var file in files)
                        {
                            // The output keeps only the source's last path segment, so for a
                            // current file in C:\pics the source C:\pics\a.jpg is written as
                            // C:\pics\Inverted\a.jpg with the same name and extension.
                            string imageFile = directory + Path.DirectorySeparatorChar + file.Split(Path.DirectorySeparatorChar).Last();
                            Image invertedImage = ImageManipulation.invert(Image.FromFile(file));
                            saveImageToDiskBatch(imageFile, invertedImage);
                            // The processed image is disposed right after it is saved, before the
                            // next file is loaded.
                            invertedImage.Dispose();
                            garbageCollector();
                            p.progressBar1.PerformStep();
                        }
                    }
                    finally
                    {
                        p.Dispose();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("\"Inverted\" folder already exists, delete it before continuing");
                }
            }
        }

        /// <summary>
        /// Same flow as the invert batch, but each file goes through ImageManipulation.blackBorder
        /// and is written into a "BlackBorder" folder beside the current file. An existing folder
        /// blocks the run, and a failing file stops the rest.
        /// </summary>
        private void addBlackBorderToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                string directory = Directory.GetParent(files[array_position]) + Path.DirectorySeparatorChar.ToString() + "BlackBorder";
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    var p = new Progressbar();
                    p.progressBar1.Maximum = files.Count * 10;
                    p.Show();
                    // The bar is closed even when a file fails to load or save.
                    try
                    {
                        foreach (var file in files)
                        {
                            string imageFile = directory + Path.DirectorySeparatorChar + file.Split(Path.DirectorySeparatorChar).Last();
                            Image borderedImage = ImageManipulation.blackBorder(Image.FromFile(file));
                            saveImageToDiskBatch(imageFile, borderedImage);
                            borderedImage.Dispose();
                            garbageCollector();
                            p.progressBar1.PerformStep();
                        }
                    }
                    finally
                    {
                        p.Dispose();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("\"BlackBorder\" folder already exists, delete it before continuing");
                }
            }
        }

        /// <summary>
        /// Same flow again with ImageManipulation.whiteBorder and a "WhiteBorder" folder. The
        /// folder-exists guard and the stop on the first failing file behave as in the other two
        /// batches.
        /// </summary>
        private void addWhiteBorderToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                string directory = Directory.GetParent(files[array_position]) + Path.DirectorySeparatorChar.ToString() + "WhiteBorder";
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    var p = new Progressbar();
                    p.progressBar1.Maximum = files.Count * 10;
                    p.Show();
                    // The bar is closed even when a file fails to load or save.
                    try
                    {
                        foreach (var file in files)
                        {
                            string imageFile = directory + Path.DirectorySeparatorChar + file.Split(Path.DirectorySeparatorChar).Last();
                            Image borderedImage = ImageManipulation.whiteBorder(Image.FromFile(file));
                            saveImageToDiskBatch(imageFile, borderedImage);
                            borderedImage.Dispose();
                            garbageCollector();
                            p.progressBar1.PerformStep();
                        }
                    }
                    finally
                    {
                        p.Dispose();
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("\"WhiteBorder\" folder already exists, delete it before continuing");
                }
            }
        }

        /// <summary>
        /// keyData carries modifier flags, so Keys.Q and Keys.Q | Keys.Control are different cases,
        /// and a plain key case matches only with no modifier held. Because this method always
        /// returns what the base returns, a key handled here is still passed on to normal
        /// processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                // While the text control has focus, keys are meant for typing and are not treated
                // as shortcuts. Only Escape is handled, in the else branch.
                if (!text.Focused)
                {
                    switch (keyData)
                    {
                        // Forward navigation is on Space, Right, PageUp, E and Alt+Right. Backward
                        // navigation is on Q, Left, PageDown and Alt+Left. Ctrl+Q and Ctrl+W close
                        // the form.
                        case Keys.Space:
                            nextToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Right:
                            nextToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Q:
                            previousToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Q | Keys.Control:
                            Close();
                            break;
                        case Keys.PageUp:
                            nextToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.PageDown:
                            previousToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.E:
                            nextToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Escape:
                            // Outside full screen Escape closes the form. In full screen it sets
                            // the backgrounds to gray 64, restores the saved window state and
                            // stops timer1, which also ends a running slideshow. The F11 path in
                            // fullscreen() uses gray 40 instead and leaves the timer alone.
                            if (!this.full_screen)
                            {
                                Close();
                            }
                            else
                            {
                                this.BackColor = Color.FromArgb(64, 64, 64);
                                this.pictureBox1.BackColor = Color.FromArgb(64, 64, 64);
                                this.panel1.BackColor = Color.FromArgb(64, 64, 64);
                                // restore window state
                                this.formState.Restore(this);
                                this.full_screen = false;
                                this.timer1.Enabled = false;
                            }
                            break;
                        case Keys.Left:
                            previousToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.W | Keys.Control:
                            Close();
                            break;
                        // Up rotates by 90 and Down by 270 through the rotate handlers. With Alt
                        // held, Down flips vertically and Up flips horizontally.
                        case Keys.Up:
                            rotateRightToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        // Ctrl+Alt+S needs its own case apart from Ctrl+S, because the combined
                        // flags make a different keyData value.
                        case Keys.S | Keys.Control | Keys.Alt:
                            saveAsToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.S | Keys.Control:
                            saveToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Down:
                            rotateLeftToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Down | Keys.Alt:
                            flipVerticalToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Up | Keys.Alt:
                            flipHorizontalToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        // Both the main-keyboard and the numeric-keypad plus and minus keys zoom,
                        // around the panel centre, not the cursor.
                        case Keys.Oemplus:
                            ZoomIn();
                            break;
                        case Keys.Add:
                            ZoomIn();
                            break;
                        case Keys.OemMinus:
                            ZoomOut();
                            break;
                        case Keys.Subtract:
                            ZoomOut();
                            break;
                        // NumPad 4, 8, 6 and 2 pan by 50 pixels, and the direction flips with
                        // size. When the box is larger than the panel on that axis, NumPad4 raises
                        // Left, for example from -500 to -450, showing more of the image's left
                        // part. When it is smaller, the same key moves the box left.
                        case Keys.NumPad4:
                            if (this.pictureBox1.Width > panel1.Width)
                            {
                                this.pictureBox1.Left += 50;
                            }
                            else
                            {
                                this.pictureBox1.Left -= 50;
                            }
                            break;
                        case Keys.NumPad8:
                            if (this.pictureBox1.Height > panel1.Height)
                            {
                                this.pictureBox1.Top += 50;
                            }
                            else
                            {
                                this.pictureBox1.Top -= 50;
                            }
                            break;
                        case Keys.NumPad6:
                            if (this.pictureBox1.Width > panel1.Width)
                            {
                                this.pictureBox1.Left -= 50;
                            }
                            else
                            {
                                this.pictureBox1.Left += 50;
                            }
                            break;
                        case Keys.NumPad2:
                            if (this.pictureBox1.Height > panel1.Height)
                            {
                                this.pictureBox1.Top -= 50;
                            }
                            else
                            {
                                this.pictureBox1.Top += 50;
                            }
                            break;
                        // NumPad5 puts the box back in the centre of the panel.
                        case Keys.NumPad5:
                            changeLocation();
                            break;
                        case Keys.I | Keys.Control:
                            garbageCollector();
                            pictureBox1.Image = ImageManipulation.invert(pictureBox1.Image);
                            break;
                        case Keys.G | Keys.Control:
                            garbageCollector();
                            grayscaleToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        // M and C switch page-pair modes through their menu handlers. F12 steps to
                        // the next pair, and F11 toggles full screen.
                        case Keys.M:
                            mangaModeToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.C:
                            comicModeToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.F12:
                            manga_switch();
                            break;
                        case Keys.F11:
                            fullscreen(this, EventArgs.Empty);
                            break;
                        case Keys.Delete:
                            deleteFileFromDriveToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.A:
                            actualImageSizeToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.C | Keys.Control:
                            copyImage();
                            break;
                        case Keys.W:
                            this.whiteBackgroundToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        // The shown image is disposed before openFile reloads fileOpen from disk.
                        // F5 does nothing when no image is shown.
                        case Keys.F5:
                            if (pictureBox1.Image != null)
                            {
                                pictureBox1.Image.Dispose();
                                openFile(this.fileOpen);
                            }
                            break;
                        case Keys.Home:
                            firstImage();
                            break;
                        case Keys.End:
                            lastImage();
                            break;
                        case Keys.D | Keys.Control:
                            saveImageToDropbox();
                            break;
                        case Keys.F2:
                            renameFile();
                            break;
                        // This handler receives null as its EventArgs, not EventArgs.Empty.
                        case Keys.R:
                            RedEyetoolStripMenuItem1_Click(this, null);
                            break;
                        case Keys.Right | Keys.Alt:
                            nextToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        case Keys.Left | Keys.Alt:
                            previousToolStripMenuItem1_Click(this, EventArgs.Empty);
                            break;
                        // Tab fills the rectangle between the stored start and end points on a
                        // copy of the shown image. For example, start (100,50) and end (40,80)
                        // give x 40, y 50, width 60, height 30. The points are used as bitmap
                        // pixel coordinates, exactly as stored.
                        case Keys.Tab:
                            if (pictureBox1.Image != null)
                            {
                                using (Bitmap paste_in = new Bitmap(pictureBox1.Image))
                                {
                                    using (Graphics g = Graphics.FromImage(paste_in))
                                    {
                                        // The fill colour comes from the "penColor" setting by
                                        // colour name. Color.FromName returns a colour with zero
                                        // ARGB for an unknown name.
                                        // The rectangle spans from the start point to the end
                                        // point, in whichever direction it was dragged.
                                        using (var MyBrush = new SolidBrush(System.Drawing.Color.FromName(Form1.ini.IniReadValue("settings", "penColor"))))
                                            g.FillRectangle(MyBrush, Math.Min(this.startOnImageX, this.endOnImageX), Math.Min(this.startOnImageY, this.endOnImageY), Math.Abs(this.endOnImageX - this.startOnImageX), Math.Abs(this.endOnImageY - this.startOnImageY));
                                        // A clone is assigned because paste_in is disposed when
                                        // its using block ends. Assigning paste_in itself would
                                        // leave the picture box holding a disposed bitmap.
                                        pictureBox1.Image = (Bitmap)paste_in.Clone();
                                    }
                                }
                            }
                            this.Refresh();
                            break;
                        case Keys.O | Keys.Control:
                            openToolStripMenuItem_Click(this, EventArgs.Empty);
                            break;
                        case Keys.V | Keys.Control:
                            this.pasteScreenshot();
                            break;
                        // Toggles only between Normal and Maximized, so a Minimized window is left
                        // unchanged.
                        case Keys.Enter | Keys.Alt:
                            if (this.WindowState == FormWindowState.Normal)
                            {
                                this.WindowState = FormWindowState.Maximized;
                            }
                            else
                            {
                                if (this.WindowState == FormWindowState.Maximized)
                                {
                                    this.WindowState = FormWindowState.Normal;
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // While the text control has focus, Escape removes it from pictureBox1 and
                    // disposes it. Every other key goes on to base processing and so reaches the
                    // text control.
                    switch (keyData)
                    {
                        case Keys.Escape:
                            this.pictureBox1.Controls.Remove(text);
                            this.text.Dispose();
                            break;
                    }
                }
            }
            // This method never returns true itself, so the base decides whether the key counts as
            // handled.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Centres the box in panel1 using integer division. When the box is larger than the panel
        /// the offset goes negative: a panel 800 wide and a box 1000 wide give x = 400 - 500 =
        /// -100.
        /// </summary>
        private void changeLocation()
        {
            int x = panel1.Width / 2 - pictureBox1.Width / 2;
            int y = panel1.Height / 2 - pictureBox1.Height / 2;
            pictureBox1.Location = new Point(x, y);
        }

        /// <summary>
        /// Default sizing mode. It reads ar, so pictureBox1ResizeAll must set ar first. An image
        /// larger than the panel both ways is fitted on the side ar and system_ar choose: with ar
        /// 1.5 above a system_ar of 1.25 in a 1200x800 panel, the result is 1200x800. Too wide only
        /// fits the width, too tall only fits the height, and otherwise the native size is used. An
        /// exact equal edge falls into the first or last branch.
        /// </summary>
        private void pictureBox1_Resize()
        {
            try
            {
                if (pictureBox1.Image != null)
                {
                    // The lock is taken on the Image object itself, so it only excludes code that
                    // locks that same instance. Once the image is replaced, a different object is
                    // locked.
                    lock (pictureBox1.Image)
                    {
                        if (pictureBox1.Image.Width >= panel1.Width && pictureBox1.Image.Height >= panel1.Height)
                        {
                            if (ar > system_ar)
                            {
                                pictureBox1.Width = panel1.Width;
                                pictureBox1.Height = (int)(pictureBox1.Width / ar);
                            }
                            else
                            {
                                pictureBox1.Height = panel1.Height;
                                pictureBox1.Width = (int)(pictureBox1.Height * ar);
                            }
                        }
                        else if (pictureBox1.Image.Width > panel1.Width && pictureBox1.Image.Height < panel1.Height)
                        {
                            pictureBox1.Width = panel1.Width;
                            pictureBox1.Height = (int)(pictureBox1.Width / ar);
                        }
                        else if (pictureBox1.Image.Width < panel1.Width && pictureBox1.Image.Height > panel1.Height)
                        {
                            pictureBox1.Height = panel1.Height;
                            pictureBox1.Width = (int)(pictureBox1.Height * ar);
                        }
                        else if (pictureBox1.Image.Width <= panel1.Width && pictureBox1.Image.Height <= panel1.Height)
                        {
                            pictureBox1.Height = pictureBox1.Image.Height;
                            pictureBox1.Width = pictureBox1.Image.Width;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error in sizing is shown as a message, and the box keeps whatever size it
                // had reached.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sizes the box to the image's native pixel size. There is no null check, and lock on null
        /// throws, so callers must make sure an image is set, as pictureBox1ResizeAll does.
        /// </summary>
        private void pictureBox1_adaptToImage()
        {
            lock (pictureBox1.Image)
            {
                pictureBox1.Size = new Size(pictureBox1.Image.Width, pictureBox1.Image.Height);
            }
        }

        /// <summary>
        /// The side to match is chosen by the image's own orientation, not by the panel's shape.
        /// Landscape or square images take the panel width and portrait images take the panel
        /// height, and the other side follows ar without a clamp. For example, ar 2 in a 1000x800
        /// panel gives 1000x500.
        /// </summary>
        private void pictureBox1_Resize_Touch_Inside()
        {
            if (pictureBox1.Image != null)
            {
                lock (pictureBox1.Image)
                {
                    if (pictureBox1.Image.Width >= pictureBox1.Image.Height)
                    {
                        pictureBox1.Width = panel1.Width;
                        pictureBox1.Height = (int)(pictureBox1.Width / ar);
                    }
                    else
                    {
                        pictureBox1.Height = panel1.Height;
                        pictureBox1.Width = (int)(pictureBox1.Height * ar);
                    }
                }
            }
        }

        /// <summary>
        /// The reverse of the inside mode. Portrait or square images take the panel width, so
        /// 600x900 in a 1000x800 panel becomes 1000x1500. Landscape images take the panel height.
        /// </summary>
        private void pictureBox1_Resize_Touch_Outside()
        {
            if (pictureBox1.Image != null)
            {
                lock (pictureBox1.Image)
                {
                    if (pictureBox1.Image.Width <= pictureBox1.Image.Height)
                    {
                        pictureBox1.Width = panel1.Width;
                        pictureBox1.Height = (int)(pictureBox1.Width / ar);
                    }
                    else
                    {
                        pictureBox1.Height = panel1.Height;
                        pictureBox1.Width = (int)(pictureBox1.Height * ar);
                    }
                }
            }
        }

        private void pictureBox1_Fit_Window()
        {
            if (pictureBox1.Image != null)
            {
                lock (pictureBox1.Image)
                {
                    // Portrait images are sized to the panel height, or to its width when that is
                    // narrower. Landscape images use system_ar to decide whether width or height is
                    // the limit.
                    if (pictureBox1.Image.Width <= pictureBox1.Image.Height)
                    {
                        // For example, a portrait 600x900 image (ar about 0.667) in a 300x800
                        // panel first becomes 533x800. That is wider than 300, so it is cut back
                        // to 300x450, keeping ar.
                        pictureBox1.Height = panel1.Height;
                        pictureBox1.Width = (int)(pictureBox1.Height * ar);
                        if (pictureBox1.Width > panel1.Width)
                        {
                            pictureBox1.Width = panel1.Width;
                            pictureBox1.Height = (int)(pictureBox1.Width / ar);
                        }
                    }
                    else
                    {
                        if (ar > system_ar)
                        {
                            pictureBox1.Width = panel1.Width;
                            pictureBox1.Height = (int)(pictureBox1.Width / ar);
                        }
                        else
                        {
                            pictureBox1.Height = panel1.Height;
                            pictureBox1.Width = (int)(pictureBox1.Height * ar);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no image is shown. On entry it paints white or black according to
        /// whiteColor and maximizes through formState. On exit it paints gray 40 or white and
        /// restores formState. full_screen records which way the next call goes, and the slideshow
        /// timer is not touched here.
        /// </summary>
        private void fullscreen(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                if (!this.full_screen)
                {
                    if (this.whiteColor)
                    {
                        this.BackColor = Color.White;
                        this.pictureBox1.BackColor = Color.White;
                        this.panel1.BackColor = Color.White;
                        this.whiteColor = true;
                        this.formState.Maximize(this);
                        this.full_screen = true;
                    }
                    else
                    {
                        this.BackColor = Color.Black;
                        this.pictureBox1.BackColor = Color.Black;
                        this.panel1.BackColor = Color.Black;
                        this.formState.Maximize(this);
                        this.full_screen = true;
                    }
                }
                else
                {
                    if (!this.whiteColor)
                    {
                        this.BackColor = Color.FromArgb(40, 40, 40);
                        this.pictureBox1.BackColor = Color.FromArgb(40, 40, 40);
                        this.panel1.BackColor = Color.FromArgb(40, 40, 40);
                        this.formState.Restore(this);
                        this.full_screen = false;
                    }
                    else
                    {
                        this.BackColor = Color.White;
                        this.pictureBox1.BackColor = Color.White;
                        this.panel1.BackColor = Color.White;
                        this.whiteColor = true;
                        this.formState.Restore(this);
                        this.full_screen = false;
                    }
                }
            }
        }

        /// <summary>
        /// Starts timer1 with the given interval only when an image is shown. Timer.Interval throws
        /// for values below 1, and that error ends up in the message box with the timer unchanged.
        /// </summary>
        private void slideshow(int milliseconds)
        {
            try
            {
                if (pictureBox1.Image != null)
                {
                    timer1.Interval = milliseconds;
                    timer1.Enabled = true;
                    timer1.Start();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Always uses black, whatever whiteColor says, and does not check full_screen, so calling
        /// it while already in full screen just maximizes again.
        /// </summary>
        private void fullscreen_SlideShow(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                this.BackColor = Color.Black;
                this.pictureBox1.BackColor = Color.Black;
                this.panel1.BackColor = Color.Black;
                this.formState.Maximize(this);
                this.full_screen = true;
            }
        }

        /// <summary>
        /// ar is computed with decimal division so that integer sizes keep their fraction:
        /// 1920x1080 gives about 1.7778, where integer division would give 1. The mode flags are
        /// checked in a fixed order and the first true one wins, and if none is set the default
        /// resize runs. SuspendLayout and ResumeLayout wrap the size and position changes so that
        /// layout runs once afterwards.
        /// </summary>
        private void pictureBox1ResizeAll()
        {
            if (pictureBox1.Image != null)
            {
                this.SuspendLayout();
                ar = decimal.Divide(pictureBox1.Image.Width, pictureBox1.Image.Height);
                if (touch_inside)
                {
                    pictureBox1_Resize_Touch_Inside();
                }
                else if (real_image_dimensions)
                {
                    pictureBox1_adaptToImage();
                }
                else if (touch_outside)
                {
                    pictureBox1_Resize_Touch_Outside();
                }
                else if (fit_window)
                {
                    pictureBox1_Fit_Window();
                }
                else
                {
                    pictureBox1_Resize();
                }
                changeLocation();
                this.ResumeLayout();
            }
        }

        private void rotateRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The box is resized afterwards because a 90-degree turn swaps width and height, which
            // changes ar.
            pictureBox1.Image = ImageManipulation.rotateFlip(pictureBox1.Image, 90, "");
            pictureBox1ResizeAll();
            garbageCollector();
        }

        private void rotateLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rotating by 270 turns the image left, and the resize that follows again takes the
            // swapped width and height.
            pictureBox1.Image = ImageManipulation.rotateFlip(pictureBox1.Image, 270, "");
            pictureBox1ResizeAll();
            garbageCollector();
        }

        private void flipHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The angle is 0 and the string picks the flip axis. A flip keeps the dimensions, but
            // the box is still re-sized and re-centred.
            pictureBox1.Image = ImageManipulation.rotateFlip(pictureBox1.Image, 0, "horizontal");
            pictureBox1ResizeAll();
            garbageCollector();
        }

        private void flipVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pictureBox1.Image = ImageManipulation.rotateFlip(pictureBox1.Image, 0, "vertical");
            pictureBox1ResizeAll();
            garbageCollector();
        }

        /// <summary>
        /// Moves on by one page pair: from array_position 2 in five files, manga mode moves to 3
        /// and joins files[3] then files[2]. At the last index no image changes, but nextFile is
        /// still disposed and workerNextComplete is cleared on every call.
        /// </summary>
        private void manga_switch()
        {
            // The displayed image is disposed only when a page pair follows to replace it.
            if ((manga || comic) && array_position < (files.Count - 1))
            {
                pictureBox1.Image.Dispose();
            }
            if (nextFile != null)
            {
                nextFile.Dispose();
            }
            // In manga mode the higher-index file is passed first, so the pair reads right to
            // left; comic mode passes the pages in index order. The index must stay below
            // Count - 1 so that array_position still exists after the increment.
            if (manga && files.Count != 0)
            {
                if (array_position < (files.Count - 1))
                {
                    array_position++;
                    pictureBox1.Image = ImageManipulation.manga_join(files[array_position], files[array_position - 1]);
                }
            }
            else if (comic && files.Count != 0)
            {
                if (array_position < (files.Count - 1))
                {
                    array_position++;
                    pictureBox1.Image = ImageManipulation.manga_join(files[array_position - 1], files[array_position]);
                }
            }
            this.workerNextComplete = false;
        }

        /// <summary>
        /// Zooms with the wheel, limited to MINMAX times the form size on the way up and to the
        /// form size divided by MINMAX on the way down. When the box overflows the panel, it is
        /// repositioned so that the point under the cursor stays about where it was. Otherwise it
        /// is centred.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs mea)
        {
            if (pictureBox1.Image != null)
            {
                panel1.Invalidate();
                if (mea.Delta > 0)
                {
                    if (pictureBox1.Width < MINMAX * this.Width &&
                        pictureBox1.Height < MINMAX * this.Height)
                    {
                        pictureBox1.Width = (int)(pictureBox1.Width * ZOOMFACTOR);
                        pictureBox1.Height = (int)(pictureBox1.Height * ZOOMFACTOR);
                        if (pictureBox1.Width > panel1.Width || pictureBox1.Height > panel1.Height)
                        {
                            // ======================================================================
                            // | Set picture box location: mouse position, considering zoomfactor)  |
                            // ======================================================================
                            pictureBox1.Top = (int)((mea.Y - ZOOMFACTOR * (mea.Y - pictureBox1.Top)));
                            // The new edge is cursor - factor * (cursor - old edge). If ZOOMFACTOR
                            // were 1.25, then Y 300 and Top 100 would give 300 - 1.25 * 200 = 50.
                            pictureBox1.Left = (int)((mea.X - ZOOMFACTOR * (mea.X - pictureBox1.Left)));
                        }
                        else
                        {
                            changeLocation();
                        }
                    }
                }
                else
                {
                    if (pictureBox1.Width > (this.Width / MINMAX) &&
                        pictureBox1.Height > (this.Height / MINMAX))
                    {
                        pictureBox1.Width = (int)(pictureBox1.Width / ZOOMFACTOR);
                        pictureBox1.Height = (int)(pictureBox1.Height / ZOOMFACTOR);
                        if (pictureBox1.Width > panel1.Width || pictureBox1.Height > panel1.Height)
                        {
                            // Zoom-out repositions with a fixed 0.8 factor rather than with
                            // ZOOMFACTOR. Each size cast truncates toward zero.
                            pictureBox1.Top = (int)((mea.Y - 0.8 * (mea.Y - pictureBox1.Top)));
                            pictureBox1.Left = (int)((mea.X - 0.8 * (mea.X - pictureBox1.Left)));
                        }
                        else
                        {
                            changeLocation();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keyboard zoom-in re-centres the box instead of anchoring at the cursor. Convert.ToInt32
        /// rounds half to even, where the wheel path truncates, so the two paths can end one pixel
        /// apart.
        /// </summary>
        private void ZoomIn()
        {
            if (pictureBox1.Width < MINMAX * this.Width && pictureBox1.Height < MINMAX * this.Height)
            {
                pictureBox1.Width = Convert.ToInt32(pictureBox1.Width * ZOOMFACTOR);
                pictureBox1.Height = Convert.ToInt32(pictureBox1.Height * ZOOMFACTOR);
                changeLocation();
            }
        }

        /// <summary>
        /// Keyboard zoom-out stops once either side is no longer larger than the form's size
        /// divided by MINMAX. It re-centres the box after each step.
        /// </summary>
        private void ZoomOut()
        {
            if (pictureBox1.Width > (this.Width / MINMAX) && pictureBox1.Height > (this.Height / MINMAX))
            {
                pictureBox1.Width = Convert.ToInt32(pictureBox1.Width / ZOOMFACTOR);
                pictureBox1.Height = Convert.ToInt32(pictureBox1.Height / ZOOMFACTOR);
                changeLocation();
            }
        }
    }
}
