/*
 * Handles mouse gestures on pictureBox1 and the file and menu commands that change the shown image
 * or the file behind it. A mouse gesture starts in MouseDown, which sets startX and startY, the
 * image-pixel start points and the mode flags. MouseMove then updates the end offsets and
 * repaints. MouseUp applies the result: a crop, a drawn rectangle, a red-eye fix or the end of
 * panning. A Shift-click builds a movable text overlay whose closures keep their own state until
 * the text is drawn into the image. Methods that rename, delete or overwrite a file release the
 * displayed image first and wait for pending finalizers before touching the disk. The window title
 * is also state: a "[Screenshot]" marker in it decides how the title is rebuilt and how images are
 * named when saved to Dropbox.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Threading;
using SharpCompress.Archives;
using SharpCompress.Archives.Zip;
using SharpCompress.Common;
using Ini;
using pViewer.Classes;
using bambit.forms.controls;
using pViewer;
using ZBobb;
using GDIPlusX;


namespace pViewer
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Dispatches clicks by button. Right opens the context menu at the cursor, middle reuses
        /// the double-click handler, and Shift with left on a loaded image starts a text overlay.
        /// The overlay's handlers are closures that share this click's font size, drag state and
        /// Picker dialog. The form fields fontX and fontY hold the point where the text will be
        /// drawn.
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Show(Cursor.Position);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                pictureBox1_DoubleClick(this, EventArgs.Empty);
            }
            else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift && e.Button == MouseButtons.Left && pictureBox1.Image != null)
            {
                // Only one overlay exists at a time, so an earlier box is disposed before a new
                // one is built.
                if (text != null)
                {
                    text.Dispose();
                }

                // The drawing point is taken in image pixels from MousePositionOnImage. The box
                // itself is placed at e.X, e.Y in pictureBox1's own coordinates, and the two
                // differ whenever the image is shown at another size.
                fontX = pictureBox1.MousePositionOnImage.X;
                fontY = pictureBox1.MousePositionOnImage.Y;

                text = new AlphaBlendTextBox();
                text.Location = new Point(e.X, e.Y);

                // finalFontSize keeps the unscaled setting, and that is the size used when the
                // text is finally drawn into the bitmap. Only the Font/Color handler below
                // replaces it.
                float finalFontSize = Convert.ToInt16(ini.IniReadValue("settings", "textSize"));
                // The font size is scaled from image pixels to on-screen pixels so the preview box
                // matches how the text will look once drawn. For example, with a textSize of 40, a
                // 600 px wide box and a 1200 px wide image, the size is 600 * 40 / 1200 = 20.
                // The division is in floating point, so a box much narrower than the image still
                // gives a size above 0, which the Font constructor needs.
                float size = (pictureBox1.Width * Convert.ToInt16(ini.IniReadValue("settings", "textSize")) / (float)pictureBox1.Image.Width);
                // The font family and the colour are both read as names from the settings file.
                Font f = new Font(ini.IniReadValue("settings", "textFont"), size);

                text.Font = f;
                text.ForeColor = Color.FromName(ini.IniReadValue("settings", "textColor"));


                // Before anything is typed, the box is sized to fit the sample "Place Holder" in
                // the preview font.
                Size proportionalSize = System.Windows.Forms.TextRenderer.MeasureText("Place Holder", f);
                text.Size = proportionalSize;

                text.BackAlpha = 70;
                text.WordWrap = false;
                text.BorderStyle = BorderStyle.None;
                // With WordWrap off, lines break only where the user puts a line break, so the
                // preview lines match the drawn lines.
                text.Multiline = true;
                text.Margin = new Padding(0);

                // The handlers below are attached by index, so the three items must keep this
                // order: 0 opens the font and colour picker, 1 pastes and 2 commits the text.
                ContextMenu tb = new ContextMenu();
                tb.MenuItems.Add("Font/Color");
                tb.MenuItems.Add("Paste");
                tb.MenuItems.Add("Confirm writing on image");

                text.ContextMenu = tb;

                // A single Picker serves every use of the Font/Color item for this overlay. It is
                // disposed when the text is committed.
                Picker pick = new Picker();

                tb.MenuItems[0].Click += delegate  (object sen, EventArgs ev)
                {
                    if (pick.ShowDialog(this) == DialogResult.OK)
                    {
                        // After a pick, the box shows the chosen font and finalFontSize becomes
                        // fo.Size. The committed text is then drawn at that size as it is, with no
                        // box-to-image scaling.
                        Font fo = pick.fontPicker1.Value;
                        text.Font = fo;
                        finalFontSize = fo.Size;
                        text.ForeColor = pick.colorPicker1.Value;

                        // The box is re-measured on the actual text, or on the placeholder while
                        // it is empty, and given 5 extra pixels of width.
                        if (text.Text != "")
                            proportionalSize = System.Windows.Forms.TextRenderer.MeasureText(text.Text, text.Font);
                        else
                            proportionalSize = System.Windows.Forms.TextRenderer.MeasureText("Place Holder", text.Font);

                        text.Width = proportionalSize.Width + 5;
                        text.Height = proportionalSize.Height;
                    }
                };

                tb.MenuItems[1].Click += delegate (object sen, EventArgs ev)
                {
                    // Paste replaces whatever the box holds, and TextChanged then resizes the box.
                    text.Text = Clipboard.GetText();
                };

                tb.MenuItems[2].Click += delegate (object sen, EventArgs ev)
                {
                    // Commit draws the text onto a copy of the current image at fontX, fontY,
                    // which are image coordinates, so the result does not depend on how the image
                    // is zoomed. Only the font family name and finalFontSize are passed on to the
                    // drawing font.
                    Bitmap bm = new Bitmap(pictureBox1.Image);
                    Graphics g = Graphics.FromImage(bm);

                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.CompositingQuality = CompositingQuality.HighQuality;

                    using (SolidBrush myBrush = new SolidBrush(text.ForeColor))
                    using (Font font = new Font(text.Font.Name, finalFontSize))
                        g.DrawString(text.Text, font, myBrush, new PointF(fontX, fontY)); //write text on image
                    
                    // A second copy becomes the displayed image, so bm and its Graphics can be
                    // disposed at once. The overlay and its picker are then removed and disposed,
                    // which ends this overlay.
                    pictureBox1.Image = new Bitmap(bm);
                    bm.Dispose();
                    g.Dispose();
                    pictureBox1.Controls.Remove(text);
                    text.Dispose();
                    pick.Dispose();
                    GC.Collect();

                };

                // These locals are captured by the three mouse handlers below. Each new overlay
                // therefore gets its own drag state.
                bool dragText = false;
                int currentTextX = e.X;
                int currentTextY = e.Y;

                text.KeyDown += delegate (object sen, KeyEventArgs k)
                {
                    // Ctrl+Return commits the text exactly as the third menu item does.
                    if (k.Modifiers == Keys.Control && k.KeyCode == Keys.Return)
                    {
                        Bitmap bm = new Bitmap(pictureBox1.Image);
                        Graphics g = Graphics.FromImage(bm);

                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        g.CompositingQuality = CompositingQuality.HighQuality;

                        using (SolidBrush myBrush = new SolidBrush(text.ForeColor))
                        using (Font font = new Font(text.Font.Name, finalFontSize))
                            g.DrawString(text.Text, font, myBrush, new PointF(fontX, fontY)); //write text on image
                        
                        pictureBox1.Image = new Bitmap(bm);
                        bm.Dispose();
                        g.Dispose();
                        pictureBox1.Controls.Remove(text);
                        text.Dispose();
                        pick.Dispose();
                        GC.Collect();
                    }

                };
                text.MouseDown += delegate (object sen, MouseEventArgs ev)
                {
                    // The grab point is stored in the box's own coordinates.
                    if (ev.Button == MouseButtons.Left)
                    {
                        dragText = true;
                        currentTextX = ev.X;
                        currentTextY = ev.Y;
                        pictureBox1.Invalidate();
                    }
                };

                text.MouseUp += delegate (object sen, MouseEventArgs ev)
                {
                    if (ev.Button == MouseButtons.Left)
                    {
                        dragText = false;

                        // On release, the drawing point is recomputed from the box position, so
                        // dragging the box moves where the text will be drawn. When pictureBox1 is
                        // exactly the image size, box coordinates equal image coordinates.
                        // Otherwise the location is passed through TranslateZoomMousePosition.
                        if (pictureBox1.Size == pictureBox1.Image.Size)
                        {
                            fontX = text.Location.X;
                            fontY = text.Location.Y;
                        }
                        else
                        {
                            Point newPoint = TranslateZoomMousePosition(text.Location);
                            fontX = newPoint.X;
                            fontY = newPoint.Y;
                        }
                    }
                };

                text.MouseMove += delegate (object sen, MouseEventArgs ev)
                {
                    if (dragText && ev.Button == MouseButtons.Left)
                    {
                        Cursor.Current = Cursors.NoMove2D;

                        // Mouse coordinates here are relative to the box, which moves at every
                        // step, so adding the offset from the grab point keeps the grab point
                        // under the cursor. Example: grabbed at (10, 5) with the mouse now at (14,
                        // 5), the box moves 4 px right and the mouse is back at (10, 5) in box
                        // terms.
                        text.Top += ev.Y - currentTextY;
                        text.Left += ev.X - currentTextX;
                        pictureBox1.Refresh();
                    }
                };

                text.TextChanged += delegate (object sen, EventArgs ev)
                {
                    // New sizes are applied only when the measured width exceeds 100 px. The box
                    // can grow for longer text but keeps its current size for short text.
                    proportionalSize = System.Windows.Forms.TextRenderer.MeasureText(text.Text, text.Font);

                    if (proportionalSize.Width > 100)
                    {
                        text.Width = proportionalSize.Width + 5;
                        text.Height = proportionalSize.Height;

                    }
                };

                // Once added here, the box's Location is relative to pictureBox1. MouseUp relies
                // on that when it converts the box position into a drawing point.
                pictureBox1.Controls.Add(text);

                text.Focus();

            }

        }


        /// <summary>
        /// The branch depends on the modifier keys held at this moment, checked in the order Ctrl,
        /// Alt, red-eye mode, then plain drag. Holding Ctrl and Alt together therefore counts as a
        /// crop.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // No mode works without an image, so only the form is repainted.
            if (pictureBox1.Image == null)
            {
                this.Invalidate();
                return;
            }

            // While an overlay exists, every mouse move gives it focus again, so typing keeps
            // going into it.
            if (text != null)
                text.Focus();

            ///Crop
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (e.Button == MouseButtons.Left)
                {
                    try
                    {
                        // endX and endY are the drag offset in pictureBox1 coordinates, while
                        // cropWidth and cropHeight are measured in image pixels from cropX, cropY.
                        // Dragging up or left makes them negative, and crop() then does nothing.
                        endX = e.X - startX;
                        endY = e.Y - startY;


                        cropWidth = pictureBox1.MousePositionOnImage.X - cropX;
                        cropHeight = pictureBox1.MousePositionOnImage.Y - cropY;

                        pictureBox1.Invalidate();
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show(error.Message);
                    }
                }
            }
            ///Rectangle
            else if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Alt and red-eye drags only update the offset and repaint here. The image
                    // itself changes on release.
                    endX = e.X - startX;
                    endY = e.Y - startY;
                    pictureBox1.Invalidate();
                }
            }
            ///RedEye
            else if (redEye)
            {
                if (e.Button == MouseButtons.Left)
                {
                    endX = e.X - startX;
                    endY = e.Y - startY;
                    pictureBox1.Invalidate();
                }
            }
            ///Drag image on screen
            else if (isDragging && e.Button == MouseButtons.Left && pictureBox1.Image != null)
            {
                // Panning moves pictureBox1 itself inside its parent. As with the text box, mouse
                // coordinates are relative to the moving control, so the offset from the grab
                // point is the step to apply.
                panel1.Invalidate();
                Cursor.Current = Cursors.NoMove2D;
                pictureBox1.Top += e.Y - currentY;
                pictureBox1.Left += e.X - currentX;
            }

        }


        /// <summary>
        /// Starts a gesture. Ctrl+left starts a crop, Alt+left a rectangle, left in red-eye mode a
        /// red-eye area, and any other press begins panning. Every gesture keeps its start point in
        /// control coordinates, and all except panning also keep it in image pixels.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.Cursor = Cursors.Cross;

                    startX = e.X;
                    startY = e.Y;

                    cropX = pictureBox1.MousePositionOnImage.X;
                    cropY = pictureBox1.MousePositionOnImage.Y;

                    // Each crop gets a fresh dashed pen in the configured crop colour, and the
                    // previous pen is disposed first.
                    if (cropPen != null)
                        cropPen.Dispose();
                    cropPen = new Pen(Color.FromName(ini.IniReadValue("settings", "cropColor")), 2f);
                    cropPen.DashStyle = DashStyle.Dash;

                    // A crop clears the rectangle and red-eye modes, so only crop stays active.
                    isCrop = true;
                    rectangle = false;
                    redEye = false;
                }
            }
            else if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.Cursor = Cursors.Cross;

                    startX = e.X;
                    startY = e.Y;

                    startOnImageX = pictureBox1.MousePositionOnImage.X;
                    startOnImageY = pictureBox1.MousePositionOnImage.Y;

                    isCrop = false;
                    rectangle = true;
                }
            }
            else if (redEye)
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.Cursor = Cursors.Cross;

                    startX = e.X;
                    startY = e.Y;

                    startOnImageX = pictureBox1.MousePositionOnImage.X;
                    startOnImageY = pictureBox1.MousePositionOnImage.Y;

                    isCrop = false;
                    rectangle = false;
                }
            }
            else
            {
                // There is no button check here, so any button sets isDragging. MouseMove pans
                // only with the left button, and MouseUp clears the flag.
                panel1.Invalidate();
                isDragging = true;
                currentX = e.X;
                currentY = e.Y;
            }

        }

        /// <summary>
        /// Ends a gesture. Any release stops timer1, whose ticks step to the next image, and ends
        /// panning. endX and endY become the release point itself, replacing the offsets MouseMove
        /// stored. The modifier keys are read again here, so letting go of Ctrl or Alt before the
        /// mouse button leaves the crop or rectangle unapplied.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            timer1.Enabled = false;
            isDragging = false;
            endX = e.X;
            endY = e.Y;
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (e.Button == MouseButtons.Left)
                {
                    isCrop = false;
                    crop();
                }
            }
            else if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                if (e.Button == MouseButtons.Left)
                {
                    rectangle = false;

                    // The rectangle's far corner is taken in image pixels and paired with
                    // startOnImageX, startOnImageY from MouseDown.
                    endOnImageX = pictureBox1.MousePositionOnImage.X;
                    endOnImageY = pictureBox1.MousePositionOnImage.Y;

                    if (pictureBox1.Image != null)
                    {

                        // The rectangle is drawn on a copy using the configured pen colour and
                        // rectPenSize. A clone of that copy becomes the displayed image, and the
                        // using blocks dispose the copy and its Graphics.
                        using (Bitmap bm = new Bitmap(pictureBox1.Image))
                        {
                            using (Graphics g = Graphics.FromImage(bm))
                            {
                                // The rectangle is drawn in image coordinates from the MouseDown
                                // and MouseUp points, so it lands where it was dragged at any
                                // zoom. Dragging up or left starts it at the MouseUp point.
                                using (Pen pen = new Pen(Color.FromName(ini.IniReadValue("settings", "penColor")), Convert.ToInt32(ini.IniReadValue("settings", "rectPenSize"))))
                                    g.DrawRectangle(pen, Math.Min(startOnImageX, endOnImageX), Math.Min(startOnImageY, endOnImageY), Math.Abs(endOnImageX - startOnImageX), Math.Abs(endOnImageY - startOnImageY));
                                pictureBox1.Image = (Bitmap)bm.Clone();
                            }
                        }
                    }
                    this.Refresh();
                }
            }
            else if (redEye)
            {
                if (e.Button == MouseButtons.Left)
                {
                    rectangle = false;
                    redEye = false;
                    // Ending red-eye mode cuts the last 26 characters off the title, so the title
                    // must be at least that long here.
                    this.Text = this.Text.Substring(0, this.Text.Length - 26);
                    endOnImageX = pictureBox1.MousePositionOnImage.X;
                    endOnImageY = pictureBox1.MousePositionOnImage.Y;
                    // redEyeCorrection runs only after both corners of the area are known in image
                    // pixels.
                    redEyeCorrection();
                }

            }

        }

        /// <summary>
        /// Crops the displayed image to the selection stored by the mouse handlers. The selection
        /// starts at cropX, cropY in image pixels and is cropWidth by cropHeight in size.
        /// </summary>
        private void crop()
        {

            if (pictureBox1.Image != null)
            {
                this.Cursor = Cursors.Default;

                //Return if no coords to crop
                if (cropWidth < 1 || cropHeight < 1)
                    return;

                // A zero size, or a negative one from an upward or leftward drag, was rejected
                // above. The rectangle therefore runs right and down from the press point, and a 1
                // by 1 selection skips the crop below.
                Rectangle rect = new Rectangle(cropX, cropY, cropWidth, cropHeight);

                Bitmap originalImage = new Bitmap(pictureBox1.Image);

                // The width and height are already at least 1 here.
                if (cropWidth > 1 || cropHeight > 1)
                {
                    // Create bitmap to hold the part of the original image
                    //defined by the rect
                    //the new size is defined by rect.Width and rect.Height
                    Bitmap finalImage = new Bitmap(cropWidth, cropHeight);
                    Graphics g = Graphics.FromImage(finalImage);

                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.CompositingQuality = CompositingQuality.HighQuality;

                    // Draws the rect region of the original at the top-left corner of finalImage.
                    g.DrawImage(originalImage, 0, 0, rect, GraphicsUnit.Pixel);

                    //release resources
                    g.Dispose();
                    originalImage.Dispose();

                    // A copy is shown so finalImage can be disposed straight away.
                    pictureBox1.Image = new Bitmap(finalImage);
                    finalImage.Dispose();

                    // The box is sized to the on-screen drag, not to the cropped pixels. Example:
                    // a press at (100, 50) and a release at (400, 250) give a 300 by 200 box,
                    // whatever size the crop has in image pixels.
                    pictureBox1.Size = new Size(endX - startX, endY - startY);

                    // Screenshot titles carry only the size. File titles also carry the file name
                    // and a 1-based position, so the third of ten files shows [3/10].
                    if (this.Text.Contains("[Screenshot]"))
                        this.Text = "pViewer " + VER + " [Screenshot] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "]";
                    else
                        this.Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "] [" + (array_position + 1) + "/" + files.Count + "]";


                    changeLocation();
                }
            }
        }

        #region Dropdown Events and stuff

        /// <summary>
        /// Any exception here, including one caused by having no image, is reported as "Open an
        /// image first". The title is rebuilt only after the new size is known.
        /// </summary>
        private void resize25ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox1.Image = ImageManipulation.resize_percentage(pictureBox1.Image, 25);
                pictureBox1ResizeAll();

                if (this.Text.Contains("[Screenshot]"))
                    this.Text = "pViewer " + VER + " [Screenshot] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "]";
                else
                    this.Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "] [" + (array_position + 1) + "/" + files.Count + "]";

            }
            catch (Exception)
            {
                MessageBox.Show("Open an image first");
            }
        }


        /// <summary>
        /// Same steps as the 25 percent item, at 50 percent.
        /// </summary>
        private void resize50ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox1.Image = ImageManipulation.resize_percentage(pictureBox1.Image, 50);
                pictureBox1ResizeAll();

                if (this.Text.Contains("[Screenshot]"))
                    this.Text = "pViewer " + VER + " [Screenshot] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "]";
                else
                    this.Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "] [" + (array_position + 1) + "/" + files.Count + "]";

            }

            catch (Exception)
            {
                MessageBox.Show("Open an image first");
            }
        }

        /// <summary>
        /// Same steps as the 25 percent item, at 75 percent.
        /// </summary>
        private void resize75ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox1.Image = ImageManipulation.resize_percentage(pictureBox1.Image, 75);
                pictureBox1ResizeAll();

                if (this.Text.Contains("[Screenshot]"))
                    this.Text = "pViewer " + VER + " [Screenshot] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "]";
                else
                    this.Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "] [" + (array_position + 1) + "/" + files.Count + "]";

            }
            catch (Exception)
            {
                MessageBox.Show("Open an image first");
            }
        }

        /// <summary>
        /// The dialog opens with the current width and height. After OK, its width and height
        /// values are used, and any resize error is shown with its message. Unlike the percentage
        /// items, this title leaves out the position counter, and pictureBox1ResizeAll runs after
        /// the title is set.
        /// </summary>
        private void manualResizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image != null)
            {
                Resize re = new Resize();
                re.textBox1.Text = pictureBox1.Image.Width.ToString();
                re.textBox2.Text = pictureBox1.Image.Height.ToString();

                if (re.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        pictureBox1.Image = ImageManipulation.resize(pictureBox1.Image, re.width, re.height);

                        if (this.Text.Contains("[Screenshot]"))
                            this.Text = "pViewer " + VER + " [Screenshot] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "]";
                        else
                            this.Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "]";

                        pictureBox1ResizeAll();
                    }
                    catch (Exception x)
                    {
                        MessageBox.Show("An Error has occured: \n" + x.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no image is shown.
        /// </summary>
        private void copyImage()
        {
            if (pictureBox1.Image != null)
            {
                Clipboard.SetImage(pictureBox1.Image);
            }
        }

        private void deleteFile()
        {
            if (pictureBox1.Image == null)
                return;

            // The path is kept before the image is released, because the file may only be deleted
            // after imageDispose.
            string toDelete = fileOpen;

            imageDispose();
            // Lets the finalizers of released objects finish before the file is deleted.
            GC.WaitForPendingFinalizers();

            // BinarySearch gives a correct index only if files is sorted with this same
            // NaturalStringComparer.
            int pos = files.BinarySearch(toDelete, new NaturalStringComparer());

            if (files.Count > 1)
            {
                // Deleting any file except the last opens the one after it, and deleting the last
                // wraps around to the first file.
                if (pos != files.Count - 1)
                {
                    string Next = files[pos + 1];
                    File.Delete(toDelete);
                    openFile(Next);

                }
                else if (files.Count > 1)
                {
                    File.Delete(toDelete);
                    openFile(files[0]);
                }
                else
                {
                    File.Delete(toDelete);
                    pictureBox1.Image = null;
                    this.Text = "pViewer " + VER;
                }
            }
            else
            {
                // With a single file in the list there is nothing left to open, so the view is
                // cleared and the title reset.
                File.Delete(toDelete);
                pictureBox1.Image = null;
                this.Text = "pViewer " + VER;
            }


        }



        /// <summary>
        /// Renames the open file on disk within its folder and reopens it under the new name.
        /// </summary>
        private void renameFile()
        {

            // Archive-based views (manga, comic, zip) and an empty view cannot be renamed.
            if (pictureBox1.Image == null || manga || comic || zip)
                return;

            string toRename = fileOpen;

            Rename rename = new Rename();

            // The dialog shows the base name without its extension, fully selected, so typing
            // replaces it.
            rename.textBox1.Text = Path.GetFileNameWithoutExtension(toRename.Split(Path.DirectorySeparatorChar).Last());
            //set selection in textbox from first 0 index letter to last index letter
            rename.textBox1.SelectionStart = 0;
            rename.textBox1.SelectionLength = rename.textBox1.Text.Length;

            string newRenameFile = "";

            if (rename.ShowDialog(this) == DialogResult.OK)
            {
                // Only the base name changes; the folder and the extension are kept. For example,
                // a.png renamed to b becomes b.png in the same folder.
                newRenameFile = Directory.GetParent(toRename) + Path.DirectorySeparatorChar.ToString() + rename.textBox1.Text + Path.GetExtension(toRename);

                if (newRenameFile != "" && newRenameFile != toRename)
                {
                    // The dialog is shown again until an unused name is given. Cancel returns with
                    // nothing renamed, and typing the current name again counts as taken.
                    while (File.Exists(newRenameFile))
                    {
                        MessageBox.Show("A file with this name already exists");

                        if (rename.ShowDialog(this) == DialogResult.OK)
                        {
                            newRenameFile = Directory.GetParent(toRename) + Path.DirectorySeparatorChar.ToString() + rename.textBox1.Text + Path.GetExtension(toRename);
                        }
                        else
                            return;
                    }

                    // The image is released before File.Move and then opened again from its new
                    // path.
                    imageDispose();
                    GC.WaitForPendingFinalizers();

                    File.Move(toRename, newRenameFile);
                    openFile(newRenameFile);
                }

            }

        }


        /// <summary>
        /// Saves over the open file only for a plain file view. Archive views and images with no
        /// file go to Save As. With askSave set to "true", Yes saves over the file, No opens Save
        /// As and Cancel does nothing.
        /// </summary>
        private void saveImage()
        {
            if (fileOpen != null && !manga && !comic && !zip)
            {
                if (ini.IniReadValue("settings", "askSave") == "true")
                {

                    DialogResult dr = MessageBox.Show("Do you really want to save over this file?", "Confirm save", MessageBoxButtons.YesNoCancel);

                    if (dr == System.Windows.Forms.DialogResult.Yes)
                        saveImageToDisk(fileOpen);
                    if (dr == System.Windows.Forms.DialogResult.No)
                        saveAsToolStripMenuItem_Click(this, EventArgs.Empty);
                }
                else
                {
                    saveImageToDisk(fileOpen);
                }
            }
            else
            {
                saveAsToolStripMenuItem_Click(this, EventArgs.Empty);
            }
        }

        private void saveImageToDisk(string path)
        {
            // The pixels are copied before the displayed image and its related fields are
            // released, so the save works from a separate bitmap.
            Bitmap bitmap = new Bitmap(pictureBox1.Image);
            imageDispose();

            GC.WaitForPendingFinalizers();

            pictureBox1.Image = null;
            img = null;
            thumb = null;
            nextFile = null;

            try
            {
                // The format is chosen by extension. .jpg, or no extension at all, gives JPEG with
                // the configured quality, and .png, .bmp, .gif and .tif are compared in lower
                // case. Any other extension, .jpeg included, writes nothing and shows no message.
                if (Path.GetExtension(path).ToLower() == ".jpg" || Path.GetExtension(path) == "")
                {
                    ///change compression level
                    long value = Convert.ToInt32(ini.IniReadValue("settings", "compressionLevel"));

                    ImageCodecInfo jpgEncoder = ImageManipulation.GetEncoder(ImageFormat.Jpeg);
                    System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);

                    // The JPEG quality encoder parameter takes values from 0 to 100.
                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, value);
                    myEncoderParameters.Param[0] = myEncoderParameter;
                    bitmap.Save(path, jpgEncoder, myEncoderParameters);
                }
                else if (Path.GetExtension(path).ToLower() == ".png")
                {
                    bitmap.Save(path, ImageFormat.Png);
                }
                else if (Path.GetExtension(path).ToLower() == ".bmp")
                {
                    bitmap.Save(path, ImageFormat.Bmp);
                }
                else if (Path.GetExtension(path).ToLower() == ".gif")
                {
                    bitmap.Save(path, ImageFormat.Gif);
                }
                else if (Path.GetExtension(path).ToLower() == ".tif")
                {
                    bitmap.Save(path, ImageFormat.Tiff);
                }
            }
            catch (Exception x)
            {
                // Failures, including a non-numeric compressionLevel, are shown as the full
                // exception text.
                MessageBox.Show(x.ToString());
            }
            // The copy is put back whether or not the save worked.
            pictureBox1.Image = (Bitmap)bitmap.Clone();
            bitmap.Dispose();
        }

        /// <summary>
        /// Uses the same extension rules as saveImageToDisk but has no try block, so errors reach
        /// the caller. It takes ownership of image and disposes it after the save, even when no
        /// extension matched.
        /// </summary>
        private void saveImageToDiskBatch(string path, Image image)
        {

            if (Path.GetExtension(path).ToLower() == ".jpg" || Path.GetExtension(path) == "")
            {
                ///change compression level
                long value = Convert.ToInt32(ini.IniReadValue("settings", "compressionLevel"));

                ImageCodecInfo jpgEncoder = ImageManipulation.GetEncoder(ImageFormat.Jpeg);
                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters myEncoderParameters = new EncoderParameters(1);

                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, value);
                myEncoderParameters.Param[0] = myEncoderParameter;
                image.Save(path, jpgEncoder, myEncoderParameters);
            }
            else if (Path.GetExtension(path).ToLower() == ".png")
            {
                image.Save(path, ImageFormat.Png);
            }
            else if (Path.GetExtension(path).ToLower() == ".bmp")
            {
                image.Save(path, ImageFormat.Bmp);
            }
            else if (Path.GetExtension(path).ToLower() == ".gif")
            {
                image.Save(path, ImageFormat.Gif);
            }
            else if (Path.GetExtension(path).ToLower() == ".tif")
            {
                image.Save(path, ImageFormat.Tiff);
            }

            image.Dispose();

        }

        /// <summary>
        /// Saves the shown image into the Dropbox "public" folder and copies its public link to the
        /// clipboard. Every failure is reported by the catch at the end.
        /// </summary>
        private void saveImageToDropbox()
        {

            try
            {
                if (pictureBox1.Image == null)
                    return;

                // The Dropbox folder is found through the host.db file under the user's
                // application data. If that file is missing, the method stops with a message.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dropbox" + Path.DirectorySeparatorChar + "host.db");

                if (!File.Exists(path))
                {
                    MessageBox.Show("Can't find the dropbox directory, are you sure it's installed?");
                    return;
                }

                // The user ID is required because it forms part of the link copied at the end.
                string dropboxId = ini.IniReadValue("settings", "DropboxID");

                if (dropboxId == null || dropboxId == "")
                {
                    MessageBox.Show("You need to insert your Dropbox user ID in the settings first.");
                    return;
                }


                // The second line of host.db is base64-decoded as ASCII and used as the Dropbox
                // folder path. A file with fewer than two lines throws here, and the catch below
                // reports it.
                string[] text = File.ReadAllLines(path);

                var base64EncodedBytes = System.Convert.FromBase64String(text[1]);
                string dropPath = System.Text.Encoding.ASCII.GetString(base64EncodedBytes);

                ///change compression level
                long value = Convert.ToInt32(ini.IniReadValue("settings", "compressionLevel"));

                // The JPEG encoder parameters are built up front but are used only by the JPEG
                // saves.
                ImageCodecInfo jpgEncoder = ImageManipulation.GetEncoder(ImageFormat.Jpeg);
                System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters myEncoderParameters = new EncoderParameters(1);

                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, value);
                myEncoderParameters.Param[0] = myEncoderParameter;

                if (this.Text.Contains("[Screenshot]") || manga || comic || zip)
                {
                    // Screenshots and archive images have no usable file name, so a time-stamped
                    // JPEG name is made. Two saves within the same second get the same name.
                    string imageName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".jpg";

                    pictureBox1.Image.Save(dropPath + Path.DirectorySeparatorChar + "public" + Path.DirectorySeparatorChar + imageName, jpgEncoder, myEncoderParameters);
                    Clipboard.SetText("https://dl.dropbox.com/u/" + dropboxId + "/" + imageName);
                }
                else
                {
                    // Otherwise the image keeps its original file name, and the format follows the
                    // extension. Only .jpg uses the quality setting.
                    if (Path.GetExtension(fileOpen).ToLower() == ".jpg")
                    {
                        pictureBox1.Image.Save(dropPath + Path.DirectorySeparatorChar + "public" + Path.DirectorySeparatorChar + fileOpen.Split(Path.DirectorySeparatorChar).Last(), jpgEncoder, myEncoderParameters);
                    }
                    else if (Path.GetExtension(fileOpen).ToLower() == ".png")
                    {
                        pictureBox1.Image.Save(dropPath + Path.DirectorySeparatorChar + "public" + Path.DirectorySeparatorChar + fileOpen.Split(Path.DirectorySeparatorChar).Last(), ImageFormat.Png);
                    }
                    else if (Path.GetExtension(fileOpen).ToLower() == ".bmp")
                    {
                        pictureBox1.Image.Save(dropPath + Path.DirectorySeparatorChar + "public" + Path.DirectorySeparatorChar + fileOpen.Split(Path.DirectorySeparatorChar).Last(), ImageFormat.Bmp);
                    }
                    else if (Path.GetExtension(fileOpen).ToLower() == ".gif")
                    {
                        pictureBox1.Image.Save(dropPath + Path.DirectorySeparatorChar + "public" + Path.DirectorySeparatorChar + fileOpen.Split(Path.DirectorySeparatorChar).Last(), ImageFormat.Gif);
                    }
                    else if (Path.GetExtension(fileOpen).ToLower() == ".tif")
                    {
                        pictureBox1.Image.Save(dropPath + Path.DirectorySeparatorChar + "public" + Path.DirectorySeparatorChar + fileOpen.Split(Path.DirectorySeparatorChar).Last(), ImageFormat.Tiff);
                    }
                    // The link is built from the user ID and the file name.
                    Clipboard.SetText("https://dl.dropbox.com/u/" + dropboxId + "/" + fileOpen.Split(Path.DirectorySeparatorChar).Last());
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        #region Timer and screenshot
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick shows the next image. Any mouse release on the picture disables timer1.
            nextToolStripMenuItem1_Click(this, EventArgs.Empty);
        }

        private void pasteScreenshot()
        {
            if (Clipboard.ContainsImage())
            {
                // The clipboard image is copied into a new Bitmap, and ImageLocation is cleared so
                // nothing points back to a file.
                pictureBox1.Image = new Bitmap(Clipboard.GetImage());
                pictureBox1.ImageLocation = null;
                // The [Screenshot] marker in the title is what the other methods check with
                // Contains.
                this.Text = "pViewer " + VER + " [Screenshot] [" + pictureBox1.Image.Width + "*" + pictureBox1.Image.Height + "]";
                // Clearing files stops navigation, so lastImage and firstImage return at once.
                files.Clear();
                pictureBox1ResizeAll();
            }
        }

        #endregion

        private void lastImage()
        {
            // An empty list, for example after a pasted screenshot, has no last image.
            if (files.Count == 0)
                return;
            // array_position is set before open, so the position shown in the title matches the
            // file.
            array_position = files.Count - 1;
            open(files[array_position]);
        }


        private void firstImage()
        {
            if (files.Count == 0)
                return;
            // Same as lastImage, but for the first entry.
            array_position = 0;
            open(files[array_position]);
        }




        private static bool isImage(string path)
        {
            // The extension is upper-cased with the invariant culture and looked up in
            // imageExtensions. An entry can only match if it is upper case and includes the dot,
            // in the form ".PNG".
            return -1 != Array.IndexOf(imageExtensions, Path.GetExtension(path).ToUpperInvariant());
        }

        private static bool isArchive(string path)
        {
            // Uses the same lookup as isImage, against archiveExtensions.
            return -1 != Array.IndexOf(archiveExtensions, Path.GetExtension(path).ToUpperInvariant());
        }
    }
}
