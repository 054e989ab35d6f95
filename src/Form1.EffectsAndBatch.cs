/*
 * Adds effect dialogs and batch commands to the main viewer form. Blur, tint and
 * brightness/contrast each open a new Effects dialog that previews on a copy scaled by ScaleImage
 * to 265 by 216. That copy stays untouched as the preview source: each slider press restores the
 * preview from it, and each release reapplies the effect. OK then applies the same settings to the
 * full image in place. The batch commands loop over the shared files list and write results into a
 * new folder beside files[array_position], refusing to run if that folder exists, and they advance
 * a Progressbar form once per file. Batch rename moves every listed file to a zero-padded numbered
 * name and then reopens the current one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GDIPlusX.GDIPlus11.Effects;

namespace pViewer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Blur uses only the radius slider, so the amount slider and its label are hidden. The
        /// radius bar's value, 0 to 255, becomes BlurEffect.Radius.
        /// </summary>
        void blurToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no image loaded the menu item does nothing, and no dialog is created.
            if (pictureBox1.Image != null)
            {
                // The Effects dialog's controls are named for sharpening. Each command relabels
                // and re-ranges them, so the texts and ranges set here are what the user sees.
                Effects form = new Effects();

                form.sharpenAmountLabel.Visible = false;
                form.sharpenAmountBar.Visible = false;
                form.sharpenRadiusBar.Visible = true;
                form.sharpenRadiusLabel.Visible = true;
                form.Text = "Blur";
                form.sharpenRadiusLabel.Text = "Radius:";

                // Starting at 0 means the preview before any slider move is the plain scaled copy.
                form.sharpenRadiusBar.Maximum = 255;
                form.sharpenRadiusBar.Minimum = 0;
                form.sharpenRadiusBar.Value = 0;

                // mini is the preview source for the whole dialog. The picture box only ever holds
                // clones of it, so effects never touch mini itself, and each release starts from
                // the same pixels instead of stacking on the previous preview.
                Image mini = ImageManipulation.ScaleImage(pictureBox1.Image, 265, 216);
                form.pictureBox1.Image = (Image)mini.Clone();

                form.sharpenAmountBar.MouseDown += new MouseEventHandler((sender1, ev) =>
                {
                    // Pressing a slider discards the already-processed preview and puts in a fresh
                    // clone of mini, so the release handler applies the effect exactly once to
                    // unprocessed pixels. The old image is disposed before its reference is
                    // replaced, freeing its GDI+ resources.
                    form.pictureBox1.Image.Dispose();
                    form.pictureBox1.Image = (Image)mini.Clone();
                    form.pictureBox1.Invalidate();
                });

                form.sharpenAmountBar.MouseUp += new MouseEventHandler((sender1, ev) =>
                {
                    // On release the effect is built from the current slider value and applied in
                    // place to the preview bitmap. The wait cursor covers the time the effect
                    // takes.
                    Cursor.Current = Cursors.WaitCursor;
                    BlurEffect blur = new BlurEffect();

                    blur.Radius = form.sharpenRadiusBar.Value;

                    // The rectangle spans the whole preview bitmap, so the effect reaches every
                    // pixel of it.
                    Rectangle rect = new Rectangle(0, 0, form.pictureBox1.Image.Width, form.pictureBox1.Image.Height);

                    ((Bitmap)form.pictureBox1.Image).ApplyEffect(blur, rect);

                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;

                    form.pictureBox1.Invalidate();
                });

                // This is the same restore-on-press step as on the amount bar. The radius bar is
                // the slider the user can see for blur.
                form.sharpenRadiusBar.MouseDown += new MouseEventHandler((sender1, ev) =>
                {
                    form.pictureBox1.Image.Dispose();
                    form.pictureBox1.Image = (Image)mini.Clone();
                    form.pictureBox1.Invalidate();
                });

                form.sharpenRadiusBar.MouseUp += new MouseEventHandler((sender1, ev) =>
                {
                    Cursor.Current = Cursors.WaitCursor;
                    BlurEffect blur = new BlurEffect();

                    blur.Radius = form.sharpenRadiusBar.Value;

                    Rectangle rect = new Rectangle(0, 0, form.pictureBox1.Image.Width, form.pictureBox1.Image.Height);

                    ((Bitmap)form.pictureBox1.Image).ApplyEffect(blur, rect);

                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;

                    form.pictureBox1.Invalidate();
                });

                // Only OK touches the full-size image: the blur is applied in place to
                // pictureBox1.Image with the slider value left at close. Cancel leaves that image
                // unchanged, and no preview pixels are ever copied back.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    BlurEffect blur = new BlurEffect();

                    blur.Radius = form.sharpenRadiusBar.Value;

                    // The rectangle is taken from the main image, not the preview, so the effect
                    // covers all of its full-size pixels.
                    Rectangle rect = new Rectangle(0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height);

                    ((Bitmap)pictureBox1.Image).ApplyEffect(blur, rect);
                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;
                }

                // Cleanup runs after either dialog result and disposes mini, the last preview
                // clone held by the dialog's picture box, and the dialog itself. Any change to the
                // main image has already been written into its own bitmap, so it does not depend
                // on these objects.
                mini.Dispose();
                form.pictureBox1.Image.Dispose();
                form.Dispose();
            }
        }
        /// <summary>
        /// Tint uses both sliders, and both start at 0. The radius bar, relabelled Hue, runs from
        /// -180 to 180 and feeds TintEffect.Hue. The amount bar runs from -100 to 100 and feeds
        /// TintEffect.Amount.
        /// </summary>
        void tintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                Effects form = new Effects();

                form.sharpenAmountLabel.Visible = true;
                form.sharpenAmountBar.Visible = true;
                form.sharpenRadiusBar.Visible = true;
                form.sharpenRadiusLabel.Visible = true;
                form.Text = "Tint";
                form.sharpenAmountLabel.Text = "Amount:";
                form.sharpenRadiusLabel.Text = "Hue:";

                form.sharpenAmountBar.Maximum = 100;
                form.sharpenAmountBar.Minimum = -100;
                form.sharpenAmountBar.Value = 0;

                form.sharpenRadiusBar.Maximum = 180;
                form.sharpenRadiusBar.Minimum = -180;
                form.sharpenRadiusBar.Value = 0;

                Image mini = ImageManipulation.ScaleImage(pictureBox1.Image, 265, 216);
                form.pictureBox1.Image = (Image)mini.Clone();

                form.sharpenAmountBar.MouseDown += new MouseEventHandler((sender1, ev) =>
                {
                    form.pictureBox1.Image.Dispose();
                    form.pictureBox1.Image = (Image)mini.Clone();
                    form.pictureBox1.Invalidate();
                });

                form.sharpenAmountBar.MouseUp += new MouseEventHandler((sender1, ev) =>
                {
                    Cursor.Current = Cursors.WaitCursor;
                    TintEffect tint = new TintEffect();

                    // Both sliders are read on every release. Moving hue after amount therefore
                    // previews the combination, for example Hue 60 together with the Amount 40
                    // left from the earlier drag.
                    tint.Hue = form.sharpenRadiusBar.Value;
                    tint.Amount = form.sharpenAmountBar.Value;

                    Rectangle rect = new Rectangle(0, 0, form.pictureBox1.Image.Width, form.pictureBox1.Image.Height);

                    ((Bitmap)form.pictureBox1.Image).ApplyEffect(tint, rect);

                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;

                    form.pictureBox1.Invalidate();
                });

                // Releasing either slider recomputes the preview from mini with both current
                // values, so the two bars need the same press and release pair.
                form.sharpenRadiusBar.MouseDown += new MouseEventHandler((sender1, ev) =>
                {
                    form.pictureBox1.Image.Dispose();
                    form.pictureBox1.Image = (Image)mini.Clone();
                    form.pictureBox1.Invalidate();
                });

                form.sharpenRadiusBar.MouseUp += new MouseEventHandler((sender1, ev) =>
                {
                    Cursor.Current = Cursors.WaitCursor;
                    TintEffect tint = new TintEffect();

                    tint.Hue = form.sharpenRadiusBar.Value;
                    tint.Amount = form.sharpenAmountBar.Value;

                    Rectangle rect = new Rectangle(0, 0, form.pictureBox1.Image.Width, form.pictureBox1.Image.Height);

                    ((Bitmap)form.pictureBox1.Image).ApplyEffect(tint, rect);

                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;

                    form.pictureBox1.Invalidate();
                });

                // On OK the same hue and amount are applied in place to the full-size bitmap. The
                // scaled preview pixels are not reused.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    TintEffect tint = new TintEffect();

                    tint.Hue = form.sharpenRadiusBar.Value;
                    tint.Amount = form.sharpenAmountBar.Value;

                    Rectangle rect = new Rectangle(0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height);

                    ((Bitmap)pictureBox1.Image).ApplyEffect(tint, rect);
                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;
                }
                mini.Dispose();
                form.pictureBox1.Image.Dispose();
                form.Dispose();
            }
        }
        /// <summary>
        /// The radius bar, relabelled Brightness, runs from -255 to 255 and drives BrightnessLevel.
        /// The amount bar, relabelled Contrast, runs from -100 to 100 and drives ContrastLevel.
        /// Zero on both is the starting position.
        /// </summary>
        void brightnessContrastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                Effects form = new Effects();

                form.sharpenAmountLabel.Visible = true;
                form.sharpenAmountBar.Visible = true;
                form.sharpenRadiusBar.Visible = true;
                form.sharpenRadiusLabel.Visible = true;
                form.Text = "Brightness/Contrast";
                form.sharpenAmountLabel.Text = "Contrast:";
                form.sharpenRadiusLabel.Text = "Brightness:";

                form.sharpenAmountBar.Maximum = 100;
                form.sharpenAmountBar.Minimum = -100;
                form.sharpenAmountBar.Value = 0;

                form.sharpenRadiusBar.Maximum = 255;
                form.sharpenRadiusBar.Minimum = -255;
                form.sharpenRadiusBar.Value = 0;

                Image mini = ImageManipulation.ScaleImage(pictureBox1.Image, 265, 216);
                form.pictureBox1.Image = (Image)mini.Clone();

                form.sharpenAmountBar.MouseDown += new MouseEventHandler((sender1, ev) =>
                {
                    form.pictureBox1.Image.Dispose();
                    form.pictureBox1.Image = (Image)mini.Clone();
                    form.pictureBox1.Invalidate();
                });

                form.sharpenAmountBar.MouseUp += new MouseEventHandler((sender1, ev) =>
                {
                    Cursor.Current = Cursors.WaitCursor;
                    BrightnessContrastEffect bri = new BrightnessContrastEffect();

                    // Brightness comes from the radius bar and contrast from the amount bar in
                    // both release handlers and in the OK path. Swapping them in only one place
                    // would make the preview differ from the final result.
                    bri.BrightnessLevel = form.sharpenRadiusBar.Value;
                    bri.ContrastLevel = form.sharpenAmountBar.Value;

                    Rectangle rect = new Rectangle(0, 0, form.pictureBox1.Image.Width, form.pictureBox1.Image.Height);

                    ((Bitmap)form.pictureBox1.Image).ApplyEffect(bri, rect);

                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;

                    form.pictureBox1.Invalidate();
                });

                form.sharpenRadiusBar.MouseDown += new MouseEventHandler((sender1, ev) =>
                {
                    form.pictureBox1.Image.Dispose();
                    form.pictureBox1.Image = (Image)mini.Clone();
                    form.pictureBox1.Invalidate();
                });

                form.sharpenRadiusBar.MouseUp += new MouseEventHandler((sender1, ev) =>
                {
                    Cursor.Current = Cursors.WaitCursor;
                    BrightnessContrastEffect bri = new BrightnessContrastEffect();

                    bri.BrightnessLevel = form.sharpenRadiusBar.Value;
                    bri.ContrastLevel = form.sharpenAmountBar.Value;

                    Rectangle rect = new Rectangle(0, 0, form.pictureBox1.Image.Width, form.pictureBox1.Image.Height);

                    ((Bitmap)form.pictureBox1.Image).ApplyEffect(bri, rect);

                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;

                    form.pictureBox1.Invalidate();
                });

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    BrightnessContrastEffect bri = new BrightnessContrastEffect();

                    bri.BrightnessLevel = form.sharpenRadiusBar.Value;
                    bri.ContrastLevel = form.sharpenAmountBar.Value;

                    Rectangle rect = new Rectangle(0, 0, pictureBox1.Image.Width, pictureBox1.Image.Height);

                    ((Bitmap)pictureBox1.Image).ApplyEffect(bri, rect);
                    pictureBox1.Invalidate();
                    Cursor.Current = Cursors.Arrow;
                }
                mini.Dispose();
                form.pictureBox1.Image.Dispose();
                form.Dispose();
            }
        }
        /// <summary>
        /// Dropbox upload is handed entirely to saveImageToDropbox.
        /// </summary>
        void dropboxPublicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveImageToDropbox();
        }
        /// <summary>
        /// Batch resize covers every path in files, and the BatchResize dialog only supplies a
        /// choice. Indices 0 to 2 scale each file to 25, 50 or 75 percent through
        /// resize_percentage, and index 3 asks for an explicit size. With no selection, none of the
        /// branches runs.
        /// </summary>
        void resizeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                BatchResize form = new BatchResize();

                form.radioListBox1.Items.Clear();
                form.radioListBox1.Items.Add("25%");
                form.radioListBox1.Items.Add("50%");
                form.radioListBox1.Items.Add("75%");
                form.radioListBox1.Items.Add("Manual");
                form.Text = "BatchResize";
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Output goes to a Resized folder beside the currently shown file. For
                    // example, if files[array_position] is C:\Pics\a.jpg, the folder is
                    // C:\Pics\Resized.
                    string save = Directory.GetParent(files[array_position]) + Path.DirectorySeparatorChar.ToString() + "Resized";
                    // An existing folder stops the whole job before anything is written, so
                    // earlier results are never overwritten or mixed with new ones.
                    if (Directory.Exists(save))
                    {
                        MessageBox.Show("\"Resized\" folder already exists, delete it before continuing");
                        form.Dispose();
                        return;
                    }
                    else
                    {
                        Directory.CreateDirectory(save);
                        Progressbar prog = new Progressbar();
                        // The maximum allows ten units per file, so 12 files give 120. Each file
                        // calls PerformStep once.
                        prog.progressBar1.Maximum = files.Count * 10;
                        if (form.radioListBox1.SelectedIndex == 0)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                // The output keeps the source file name and extension. Splitting
                                // on the directory separator and taking the last piece gives, for
                                // example, a.jpg, which is written as Resized\a.jpg.
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                // Image.FromFile loads the source and resize_percentage returns
                                // the scaled image. That image is saved through
                                // saveImageToDiskBatch and then disposed, and garbageCollector
                                // runs before the progress step for each file.
                                Image result = ImageManipulation.resize_percentage(Image.FromFile(img), 25);
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 1)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                Image result = ImageManipulation.resize_percentage(Image.FromFile(img), 50);
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 2)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                Image result = ImageManipulation.resize_percentage(Image.FromFile(img), 75);
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        // Manual size asks for an explicit width and height. Cancelling that
                        // second dialog ends the job before any file is processed and removes the
                        // still empty folder.
                        if (form.radioListBox1.SelectedIndex == 3)
                        {
                            int x = 0;
                            int y = 0;

                            Resize res = new Resize();
                            if (res.ShowDialog(this) == DialogResult.OK)
                            {
                                // Convert.ToInt32 throws FormatException for empty or non-numeric
                                // text and OverflowException outside the Int32 range. By this
                                // point the Resized folder has already been created.
                                x = Convert.ToInt32(res.textBox1.Text);
                                y = Convert.ToInt32(res.textBox2.Text);
                            }
                            else
                            {
                                Directory.Delete(save);
                                res.Dispose();
                                prog.Dispose();
                                form.Dispose();
                                return;
                            }
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                // Manual mode passes the same width and height to ScaleImage for
                                // every file, whatever the size of each source.
                                Image result = ImageManipulation.ScaleImage(Image.FromFile(img), x, y);
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            res.Dispose();
                            prog.Dispose();
                        }
                    }
                }
                form.Dispose();
            }
        }
        /// <summary>
        /// Batch rotate/flip follows the same folder, progress and naming rules as batch resize,
        /// but writes to a Rotated folder. Each list index maps to rotateFlip arguments: 0 gives
        /// angle 90 and 1 gives 270, while 2 and 3 give angle 0 with the strings horizontal and
        /// vertical.
        /// </summary>
        void rotateFlipToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                BatchResize form = new BatchResize();

                form.radioListBox1.Items.Clear();
                form.radioListBox1.Items.Add("Rotate Right");
                form.radioListBox1.Items.Add("Rotate Left");
                form.radioListBox1.Items.Add("Flip Horizontal");
                form.radioListBox1.Items.Add("Flip Vertical");
                form.Text = "BatchRotate";
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // As with Resized, the Rotated folder sits beside the currently shown file,
                    // and an existing one aborts the job.
                    string save = Directory.GetParent(files[array_position]) + Path.DirectorySeparatorChar.ToString() + "Rotated";
                    if (Directory.Exists(save))
                    {
                        MessageBox.Show("\"Rotated\" folder already exists, delete it before continuing");
                        form.Dispose();
                        return;
                    }
                    else
                    {
                        Directory.CreateDirectory(save);
                        Progressbar prog = new Progressbar();
                        prog.progressBar1.Maximum = files.Count * 10;
                        if (form.radioListBox1.SelectedIndex == 0)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                // Rotate Right passes angle 90 with an empty flip string.
                                Image result = ImageManipulation.rotateFlip(Image.FromFile(img), 90, "");
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 1)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                // Rotate Left passes angle 270 with an empty flip string.
                                Image result = ImageManipulation.rotateFlip(Image.FromFile(img), 270, "");
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 2)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                // The flip entries pass angle 0 with a direction string; index 3
                                // below passes vertical instead of horizontal.
                                Image result = ImageManipulation.rotateFlip(Image.FromFile(img), 0, "horizontal");
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 3)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                                Image result = ImageManipulation.rotateFlip(Image.FromFile(img), 0, "vertical");
                                saveImageToDiskBatch(get_file, result);
                                result.Dispose();
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                    }
                }
                form.Dispose();
            }
        }
        /// <summary>
        /// Batch format conversion writes into a Converted folder. Unlike resize and rotate, the
        /// output keeps only the base name and takes the chosen format's extension, so a.png
        /// becomes a.jpg, a.png, a.gif or a.bmp. Sources that differ only by extension, such as
        /// a.png and a.bmp, map to the same output name.
        /// </summary>
        void convertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                BatchResize form = new BatchResize();

                form.radioListBox1.Items.Clear();
                form.radioListBox1.Items.Add("Jpeg");
                form.radioListBox1.Items.Add("Png");
                form.radioListBox1.Items.Add("Gif");
                form.radioListBox1.Items.Add("Bmp");
                form.Text = "BatchConvert";
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    string save = Directory.GetParent(files[array_position]) + Path.DirectorySeparatorChar.ToString() + "Converted";
                    if (Directory.Exists(save))
                    {
                        MessageBox.Show("\"Converted\" folder already exists, delete it before continuing");
                        form.Dispose();
                        return;
                    }
                    else
                    {
                        Directory.CreateDirectory(save);
                        Progressbar prog = new Progressbar();
                        prog.progressBar1.Maximum = files.Count * 10;
                        if (form.radioListBox1.SelectedIndex == 0)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(img.Split(Path.DirectorySeparatorChar).Last<string>()) + ".jpg";

                                // The JPEG quality comes from the compressionLevel setting in the
                                // ini file and is read again for every file. Convert.ToInt32
                                // throws if the stored text is not a number. The int is widened to
                                // long because that is the value type handed to the Quality
                                // encoder parameter.
                                long Quality = Convert.ToInt32(ini.IniReadValue("settings", "compressionLevel"));

                                System.Drawing.Imaging.ImageCodecInfo myImageCodecInfo;
                                System.Drawing.Imaging.Encoder myEncoder;
                                System.Drawing.Imaging.EncoderParameter myEncoderParameter;
                                System.Drawing.Imaging.EncoderParameters myEncoderParameters;

                                // GetEncoder supplies the JPEG ImageCodecInfo. The Save overload
                                // that accepts encoder parameters needs it, which is how the
                                // quality setting reaches the encoder.
                                myImageCodecInfo = ImageManipulation.GetEncoder(ImageFormat.Jpeg);

                                // Create an Encoder object for the Quality parameter category.
                                myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                myEncoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                                myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(myEncoder, Quality);
                                myEncoderParameters.Param[0] = myEncoderParameter;

                                // The using block disposes the loaded source as soon as it is
                                // saved, releasing the file that Image.FromFile keeps open before
                                // the next file loads.
                                using (Image image = Image.FromFile(img))
                                    image.Save(get_file, myImageCodecInfo, myEncoderParameters);

                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 1)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(img.Split(Path.DirectorySeparatorChar).Last<string>()) + ".png";
                                // PNG, GIF and BMP are saved with the default encoder settings; no
                                // quality parameter is passed.
                                using (Image image = Image.FromFile(img))
                                    image.Save(get_file, ImageFormat.Png);
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 2)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(img.Split(Path.DirectorySeparatorChar).Last<string>()) + ".gif";
                                using (Image image = Image.FromFile(img))
                                    image.Save(get_file, ImageFormat.Gif);
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                        if (form.radioListBox1.SelectedIndex == 3)
                        {
                            prog.Show();
                            foreach (string img in files)
                            {
                                string get_file = save + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(img.Split(Path.DirectorySeparatorChar).Last<string>()) + ".bmp";
                                using (Image image = Image.FromFile(img))
                                    image.Save(get_file, ImageFormat.Bmp);
                                garbageCollector();
                                prog.progressBar1.PerformStep();
                            }
                            prog.Dispose();
                        }
                    }
                }
                form.Dispose();
            }
        }
        /// <summary>
        /// Single-file rename is handed to renameFile.
        /// </summary>
        void RenametoolStripMenuItem1_Click(object sender, EventArgs e)
        {
            renameFile();
        }
        /// <summary>
        /// Batch rename renames every file in files, not just the current one. It is skipped when
        /// no image is shown or when the manga, comic or zip flag is set.
        /// </summary>
        void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image == null || manga || comic || zip)
            {
                return;
            }

            string newName = "";
            string oldName = fileOpen;

            Rename form = new Rename();

            form.Text = "Batch Rename";
            // The text box starts with the current file's base name fully selected, so typing
            // replaces it.
            form.textBox1.Text = Path.GetFileNameWithoutExtension(oldName.Split(Path.DirectorySeparatorChar).Last<string>());
            form.textBox1.SelectionStart = 0;
            form.textBox1.SelectionLength = form.textBox1.Text.Length;
            // length is the number of digits in the file count and sets the padding width. For
            // example, 120 files give 3 and 9 files give 1.
            Int32 length = files.Count.ToString().Length;

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // The displayed image is released, and finalizers already queued are waited for,
                // before any File.Move touches the files.
                imageDispose();
                GC.WaitForPendingFinalizers();
                Progressbar prog = new Progressbar();
                prog.progressBar1.Maximum = files.Count * 10;
                // The new base is the typed text, in the current file's folder, with the current
                // file's extension. If that equals the old path, no file is moved.
                newName = Directory.GetParent(oldName) + Path.DirectorySeparatorChar.ToString() + form.textBox1.Text + Path.GetExtension(oldName);

                if (newName != oldName)
                {
                    prog.Show();
                    // rename is the current file's new path, padded the same way as in the loop
                    // below so that openFile can reopen it afterwards. With length 3 and
                    // array_position 7 the padding is 00, giving base-007 plus the extension.
                    int n = length - array_position.ToString().Length;
                    string s = "";
                    for (int i = 0; i < n; i++)
                    {
                        s += "0";
                    }

                    string rename = Directory.GetParent(newName) + Path.DirectorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(newName) + "-" + s + array_position.ToString() + Path.GetExtension(newName);

                    // The file at index x moves to base-, the zero-padded x and the extension,
                    // numbered from 0; 120 files become base-000 through base-119. Every target
                    // takes the current file's extension. A file whose target name already exists
                    // keeps its old name.
                    for (int x = 0; x < files.Count; x++)
                    {
                        n = length - x.ToString().Length;
                        s = "";
                        for (int i = 0; i < n; i++)
                        {
                            s += "0";
                        }
                        string rename2 = Directory.GetParent(newName) + Path.DirectorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(newName) + "-" + s + x.ToString() + Path.GetExtension(newName);
                        if (!File.Exists(rename2))
                        {
                            File.Move(files[x], rename2);
                        }
                        prog.progressBar1.PerformStep();
                    }
                    // Reopening by the computed name shows the current image again under its new
                    // numbered name.
                    openFile(rename);
                }
                prog.Dispose();
            }
        }
        /// <summary>
        /// Batch grayscale takes no options. Each file goes through grayScale and is written under
        /// its own name into a Grayscale folder beside the current file, with the same
        /// existing-folder check and progress bar as the other batch commands.
        /// </summary>
        void grayscaleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                string save = Directory.GetParent(files[array_position]) + Path.DirectorySeparatorChar.ToString() + "Grayscale";
                if (Directory.Exists(save))
                {
                    MessageBox.Show("\"Grayscale\" folder already exists, delete it before continuing");
                    return;
                }
                else
                {
                    Directory.CreateDirectory(save);
                    Progressbar prog = new Progressbar();
                    prog.progressBar1.Maximum = files.Count * 10;
                    prog.Show();
                    foreach (string img in files)
                    {
                        string get_file = save + Path.DirectorySeparatorChar + img.Split(Path.DirectorySeparatorChar).Last<string>();
                        // The loaded image is cast to Bitmap because grayScale is passed a Bitmap.
                        // An image that Image.FromFile returns as a Metafile would throw
                        // InvalidCastException at this cast.
                        Image result = ImageManipulation.grayScale((Bitmap)Image.FromFile(img));
                        saveImageToDiskBatch(get_file, result);
                        result.Dispose();
                        garbageCollector();
                        prog.progressBar1.PerformStep();
                    }
                    prog.Dispose();
                }
            }
        }
    }
}
