using GDIPlusX;
using Ini;
using pViewer;
using SharpCompress.Common;
using SharpCompress.Readers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace pViewer
{
	public partial class Form1 : Form
	{
		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			if (isThumb)
			{
				e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
				string s = "Loading...";
				using (Font font = new Font("Tahoma", 24f))
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(180, Color.White)))
				{
					SizeF sizeF = e.Graphics.MeasureString(s, font);
					PointF pointF = default(PointF);
					pointF.X = pictureBox1.Width / 2 - sizeF.Width / 2f;
					pointF.Y = pictureBox1.Height - 100f - sizeF.Height / 2f;
					e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
					e.Graphics.InterpolationMode = InterpolationMode.Low;
					e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
					e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
					e.Graphics.DrawString(s, font, brush, pointF);
				}
			}
			if (isCrop)
			{
				e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
				e.Graphics.InterpolationMode = InterpolationMode.Low;
				e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
				e.Graphics.DrawRectangle(cropPen, startX, startY, endX, endY);
				return;
			}
			if (rectangle)
			{
				e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
				e.Graphics.InterpolationMode = InterpolationMode.Low;
				e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
				int penWidth = pictureBox1.Width * Convert.ToInt16(Form1.ini.IniReadValue("settings", "rectPenSize")) / pictureBox1.Image.Width;
				// endX and endY are the drag's width and height, negative when dragged up or left.
				using (Pen pen = new Pen(Color.FromName(Form1.ini.IniReadValue("settings", "penColor")), penWidth))
					e.Graphics.DrawRectangle(pen, Math.Min(startX, startX + endX), Math.Min(startY, startY + endY), Math.Abs(endX), Math.Abs(endY));
				return;
			}
			if (redEye)
			{
				e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
				e.Graphics.InterpolationMode = InterpolationMode.Low;
				e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
				using (Pen pen = new Pen(Color.Red, 2f))
					e.Graphics.DrawRectangle(pen, startX, startY, endX, endY);
			}
		}

		private void imageDispose()
		{
			if (pictureBox1.Image != null)
			{
				pictureBox1.Image.Dispose();
			}
			if (img != null)
			{
				img.Dispose();
			}
			if (thumb != null)
			{
				thumb.Dispose();
			}
			if (nextFile != null)
			{
				nextFile.Dispose();
			}
			GC.Collect();
		}

		private void pictureBox1_MouseEnter(object sender, EventArgs e)
		{
			pictureBox1.Focus();
		}

		private void garbageCollector()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		private void RedEyetoolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if (!redEye)
			{
				redEye = true;
				if (!Text.Contains(" [Red Eye Correction Mode]"))
				{
					Text += " [Red Eye Correction Mode]";
				}
			}
			else
			{
				redEye = false;
				if (Text.Contains(" [Red Eye Correction Mode]"))
				{
					Text = Text.Replace(" [Red Eye Correction Mode]", "");
				}
			}
		}

		private Point TranslateZoomMousePosition(Point coordinates)
		{
			Point result;
			if (pictureBox1.Image == null)
			{
				result = coordinates;
			}
			else if (pictureBox1.Width == 0 || pictureBox1.Height == 0 || pictureBox1.Image.Width == 0 || pictureBox1.Image.Height == 0)
			{
				result = coordinates;
			}
			else
			{
				float imageRatio = (float)pictureBox1.Image.Width / pictureBox1.Image.Height;
				float boxRatio = (float)pictureBox1.Width / pictureBox1.Height;
				float x = coordinates.X;
				float y = coordinates.Y;
				if (imageRatio > boxRatio)
				{
					float toImage = (float)pictureBox1.Image.Width / pictureBox1.Width;
					x *= toImage;
					float toBox = (float)pictureBox1.Width / pictureBox1.Image.Width;
					float shownHeight = toBox * pictureBox1.Image.Height;
					float margin = pictureBox1.Height - shownHeight;
					margin /= 2f;
					y -= margin;
					y /= toBox;
				}
				else
				{
					float toImage = (float)pictureBox1.Image.Height / pictureBox1.Height;
					y *= toImage;
					float toBox = (float)pictureBox1.Height / pictureBox1.Image.Height;
					float shownWidth = toBox * pictureBox1.Image.Width;
					float margin = pictureBox1.Width - shownWidth;
					margin /= 2f;
					x -= margin;
					x /= toBox;
				}
				result = new Point((int)x, (int)y);
			}
			return result;
		}

		private void paintToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (pictureBox1.Image != null)
			{
				Process.Start(new ProcessStartInfo
				{
					FileName = "mspaint.exe",
					Arguments = "\"" + files[array_position] + "\""
				})?.Dispose();
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RenametoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.nextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.previousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.touchWindowsFromInsideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.touchWindowsFromOutsideToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.fitToWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.actualImageSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mangaModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.comicModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.whiteBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.slideshowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.threeSecondsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fiveSecondsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tenSecondsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.manualSlideshowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotateRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotateLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.flipHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.flipVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resize25ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resize50ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resize75ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.manualResizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.effectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.invertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.grayscaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addBlackBorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addWhiteBorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sharpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.blurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.brightnessContrastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RedEyetoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.BatchtoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.resizeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.rotateFlipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.convertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.grayscaleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.invertToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.addBlackBorderToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.addWhiteBorderToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.setAsWallpaperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openDirectoryInExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.paintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.readEXIFDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SendStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.dropboxPublicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteFileFromDriveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.keyboardShortcutsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1 = new pViewer.MyDisplay();
			this.pictureBox1 = new bambit.forms.controls.PictureBoxExtended();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.openToolStripMenuItem,
			this.saveToolStripMenuItem,
			this.saveAsToolStripMenuItem,
			this.RenametoolStripMenuItem1,
			this.toolStripSeparator1,
			this.nextToolStripMenuItem,
			this.previousToolStripMenuItem,
			this.toolStripSeparator2,
			this.viewToolStripMenuItem,
			this.slideshowToolStripMenuItem,
			this.rotateRightToolStripMenuItem,
			this.rotateLeftToolStripMenuItem,
			this.flipHorizontalToolStripMenuItem,
			this.flipVerticalToolStripMenuItem,
			this.resizeToolStripMenuItem,
			this.effectsToolStripMenuItem,
			this.BatchtoolStripMenuItem1,
			this.toolStripSeparator3,
			this.setAsWallpaperToolStripMenuItem,
			this.openDirectoryInExplorerToolStripMenuItem,
			this.paintToolStripMenuItem,
			this.readEXIFDataToolStripMenuItem,
			this.infoToolStripMenuItem,
			this.SendStripMenuItem1,
			this.deleteFileFromDriveToolStripMenuItem,
			this.toolStripSeparator4,
			this.settingsToolStripMenuItem,
			this.keyboardShortcutsToolStripMenuItem,
			this.aboutHelpToolStripMenuItem,
			this.toolStripSeparator5,
			this.exitToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(269, 606);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+O";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.openToolStripMenuItem.Text = "Open...";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+S";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.saveToolStripMenuItem.Text = "Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Alt+S";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.saveAsToolStripMenuItem.Text = "Save As...";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			// 
			// RenametoolStripMenuItem1
			// 
			this.RenametoolStripMenuItem1.Name = "RenametoolStripMenuItem1";
			this.RenametoolStripMenuItem1.ShortcutKeyDisplayString = "F2";
			this.RenametoolStripMenuItem1.Size = new System.Drawing.Size(265, 22);
			this.RenametoolStripMenuItem1.Text = "Rename...";
			this.RenametoolStripMenuItem1.Click += new System.EventHandler(this.RenametoolStripMenuItem1_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(262, 6);
			// 
			// nextToolStripMenuItem
			// 
			this.nextToolStripMenuItem.Name = "nextToolStripMenuItem";
			this.nextToolStripMenuItem.ShortcutKeyDisplayString = "Right";
			this.nextToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.nextToolStripMenuItem.Text = "Next";
			this.nextToolStripMenuItem.Click += new System.EventHandler(this.nextToolStripMenuItem1_Click);
			// 
			// previousToolStripMenuItem
			// 
			this.previousToolStripMenuItem.Name = "previousToolStripMenuItem";
			this.previousToolStripMenuItem.ShortcutKeyDisplayString = "Left";
			this.previousToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.previousToolStripMenuItem.Text = "Previous";
			this.previousToolStripMenuItem.Click += new System.EventHandler(this.previousToolStripMenuItem1_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(262, 6);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.touchWindowsFromInsideToolStripMenuItem,
			this.touchWindowsFromOutsideToolStripMenuItem1,
			this.fitToWindowToolStripMenuItem,
			this.actualImageSizeToolStripMenuItem,
			this.restoreToolStripMenuItem,
			this.mangaModeToolStripMenuItem,
			this.comicModeToolStripMenuItem,
			this.whiteBackgroundToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.viewToolStripMenuItem.Text = "View";
			// 
			// slideshowToolStripMenuItem
			// 
			this.slideshowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.threeSecondsToolStripMenuItem,
			this.fiveSecondsToolStripMenuItem,
			this.tenSecondsToolStripMenuItem,
			this.manualSlideshowToolStripMenuItem});
			this.slideshowToolStripMenuItem.Name = "slideshowToolStripMenuItem";
			this.slideshowToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.slideshowToolStripMenuItem.Text = "Slideshow";
			// 
			// rotateRightToolStripMenuItem
			// 
			this.rotateRightToolStripMenuItem.Name = "rotateRightToolStripMenuItem";
			this.rotateRightToolStripMenuItem.ShortcutKeyDisplayString = "Up";
			this.rotateRightToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.rotateRightToolStripMenuItem.Text = "Rotate Right";
			this.rotateRightToolStripMenuItem.Click += new System.EventHandler(this.rotateRightToolStripMenuItem_Click);
			// 
			// rotateLeftToolStripMenuItem
			// 
			this.rotateLeftToolStripMenuItem.Name = "rotateLeftToolStripMenuItem";
			this.rotateLeftToolStripMenuItem.ShortcutKeyDisplayString = "Down";
			this.rotateLeftToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.rotateLeftToolStripMenuItem.Text = "Rotate Left";
			this.rotateLeftToolStripMenuItem.Click += new System.EventHandler(this.rotateLeftToolStripMenuItem_Click);
			// 
			// flipHorizontalToolStripMenuItem
			// 
			this.flipHorizontalToolStripMenuItem.Name = "flipHorizontalToolStripMenuItem";
			this.flipHorizontalToolStripMenuItem.ShortcutKeyDisplayString = "Alt+Up";
			this.flipHorizontalToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.flipHorizontalToolStripMenuItem.Text = "Flip Horizontal";
			this.flipHorizontalToolStripMenuItem.Click += new System.EventHandler(this.flipHorizontalToolStripMenuItem_Click);
			// 
			// flipVerticalToolStripMenuItem
			// 
			this.flipVerticalToolStripMenuItem.Name = "flipVerticalToolStripMenuItem";
			this.flipVerticalToolStripMenuItem.ShortcutKeyDisplayString = "Alt+Down";
			this.flipVerticalToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.flipVerticalToolStripMenuItem.Text = "Flip Vertical";
			this.flipVerticalToolStripMenuItem.Click += new System.EventHandler(this.flipVerticalToolStripMenuItem_Click);
			// 
			// resizeToolStripMenuItem
			// 
			this.resizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.resize25ToolStripMenuItem,
			this.resize50ToolStripMenuItem,
			this.resize75ToolStripMenuItem,
			this.manualResizeToolStripMenuItem});
			this.resizeToolStripMenuItem.Name = "resizeToolStripMenuItem";
			this.resizeToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.resizeToolStripMenuItem.Text = "Resize";
			// 
			// effectsToolStripMenuItem
			// 
			this.effectsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.invertToolStripMenuItem,
			this.grayscaleToolStripMenuItem,
			this.addBlackBorderToolStripMenuItem,
			this.addWhiteBorderToolStripMenuItem,
			this.sharpenToolStripMenuItem,
			this.blurToolStripMenuItem,
			this.tintToolStripMenuItem,
			this.brightnessContrastToolStripMenuItem,
			this.RedEyetoolStripMenuItem1});
			this.effectsToolStripMenuItem.Name = "effectsToolStripMenuItem";
			this.effectsToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.effectsToolStripMenuItem.Text = "Effects";
			// 
			// BatchtoolStripMenuItem1
			// 
			this.BatchtoolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.resizeToolStripMenuItem1,
			this.rotateFlipToolStripMenuItem,
			this.convertToolStripMenuItem,
			this.renameToolStripMenuItem,
			this.grayscaleToolStripMenuItem1,
			this.invertToolStripMenuItem1,
			this.addBlackBorderToolStripMenuItem1,
			this.addWhiteBorderToolStripMenuItem1});
			this.BatchtoolStripMenuItem1.Name = "BatchtoolStripMenuItem1";
			this.BatchtoolStripMenuItem1.Size = new System.Drawing.Size(265, 22);
			this.BatchtoolStripMenuItem1.Text = "Batch";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(262, 6);
			// 
			// setAsWallpaperToolStripMenuItem
			// 
			this.setAsWallpaperToolStripMenuItem.Name = "setAsWallpaperToolStripMenuItem";
			this.setAsWallpaperToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.setAsWallpaperToolStripMenuItem.Text = "Set As Wallpaper";
			this.setAsWallpaperToolStripMenuItem.Click += new System.EventHandler(this.setAsWallpaperToolStripMenuItem_Click);
			// 
			// openDirectoryInExplorerToolStripMenuItem
			// 
			this.openDirectoryInExplorerToolStripMenuItem.Name = "openDirectoryInExplorerToolStripMenuItem";
			this.openDirectoryInExplorerToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.openDirectoryInExplorerToolStripMenuItem.Text = "Open Folder In Explorer";
			this.openDirectoryInExplorerToolStripMenuItem.Click += new System.EventHandler(this.openDirectoryInExplorerToolStripMenuItem_Click);
			// 
			// paintToolStripMenuItem
			// 
			this.paintToolStripMenuItem.Name = "paintToolStripMenuItem";
			this.paintToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.paintToolStripMenuItem.Text = "Open In Paint";
			this.paintToolStripMenuItem.Click += new System.EventHandler(this.paintToolStripMenuItem_Click);
			// 
			// readEXIFDataToolStripMenuItem
			// 
			this.readEXIFDataToolStripMenuItem.Name = "readEXIFDataToolStripMenuItem";
			this.readEXIFDataToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.readEXIFDataToolStripMenuItem.Text = "Read EXIF Data";
			this.readEXIFDataToolStripMenuItem.Click += new System.EventHandler(this.readEXIFDataToolStripMenuItem_Click);
			// 
			// infoToolStripMenuItem
			// 
			this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
			this.infoToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.infoToolStripMenuItem.Text = "Properties";
			this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
			// 
			// SendStripMenuItem1
			// 
			this.SendStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.dropboxPublicToolStripMenuItem});
			this.SendStripMenuItem1.Name = "SendStripMenuItem1";
			this.SendStripMenuItem1.Size = new System.Drawing.Size(265, 22);
			this.SendStripMenuItem1.Text = "Send To";
			// 
			// deleteFileFromDriveToolStripMenuItem
			// 
			this.deleteFileFromDriveToolStripMenuItem.Name = "deleteFileFromDriveToolStripMenuItem";
			this.deleteFileFromDriveToolStripMenuItem.ShortcutKeyDisplayString = "Del";
			this.deleteFileFromDriveToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.deleteFileFromDriveToolStripMenuItem.Text = "Delete File From Drive";
			this.deleteFileFromDriveToolStripMenuItem.Click += new System.EventHandler(this.deleteFileFromDriveToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(262, 6);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.settingsToolStripMenuItem.Text = "Settings...";
			this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
			// 
			// keyboardShortcutsToolStripMenuItem
			// 
			this.keyboardShortcutsToolStripMenuItem.Name = "keyboardShortcutsToolStripMenuItem";
			this.keyboardShortcutsToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.keyboardShortcutsToolStripMenuItem.Text = "Keyboard Shortcuts";
			this.keyboardShortcutsToolStripMenuItem.Click += new System.EventHandler(this.keyboardShortcutsToolStripMenuItem_Click);
			// 
			// aboutHelpToolStripMenuItem
			// 
			this.aboutHelpToolStripMenuItem.Name = "aboutHelpToolStripMenuItem";
			this.aboutHelpToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.aboutHelpToolStripMenuItem.Text = "About";
			this.aboutHelpToolStripMenuItem.Click += new System.EventHandler(this.aboutHelpToolStripMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(262, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Q";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// touchWindowsFromInsideToolStripMenuItem
			// 
			this.touchWindowsFromInsideToolStripMenuItem.Name = "touchWindowsFromInsideToolStripMenuItem";
			this.touchWindowsFromInsideToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.touchWindowsFromInsideToolStripMenuItem.Text = "Touch Window From Inside";
			this.touchWindowsFromInsideToolStripMenuItem.Click += new System.EventHandler(this.touchWindowsFromInsideToolStripMenuItem_Click);
			// 
			// touchWindowsFromOutsideToolStripMenuItem1
			// 
			this.touchWindowsFromOutsideToolStripMenuItem1.Name = "touchWindowsFromOutsideToolStripMenuItem1";
			this.touchWindowsFromOutsideToolStripMenuItem1.Size = new System.Drawing.Size(235, 22);
			this.touchWindowsFromOutsideToolStripMenuItem1.Text = "Touch Window From Outside";
			this.touchWindowsFromOutsideToolStripMenuItem1.Click += new System.EventHandler(this.touchWindowsFromOutsideToolStripMenuItem1_Click);
			// 
			// fitToWindowToolStripMenuItem
			// 
			this.fitToWindowToolStripMenuItem.Name = "fitToWindowToolStripMenuItem";
			this.fitToWindowToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.fitToWindowToolStripMenuItem.Text = "Fit To Window";
			this.fitToWindowToolStripMenuItem.Click += new System.EventHandler(this.fitToWindowToolStripMenuItem_Click);
			// 
			// actualImageSizeToolStripMenuItem
			// 
			this.actualImageSizeToolStripMenuItem.Name = "actualImageSizeToolStripMenuItem";
			this.actualImageSizeToolStripMenuItem.ShortcutKeyDisplayString = "A";
			this.actualImageSizeToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.actualImageSizeToolStripMenuItem.Text = "Actual Image Size";
			this.actualImageSizeToolStripMenuItem.Click += new System.EventHandler(this.actualImageSizeToolStripMenuItem_Click);
			// 
			// restoreToolStripMenuItem
			// 
			this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
			this.restoreToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.restoreToolStripMenuItem.Text = "Restore";
			this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
			// 
			// mangaModeToolStripMenuItem
			// 
			this.mangaModeToolStripMenuItem.Name = "mangaModeToolStripMenuItem";
			this.mangaModeToolStripMenuItem.ShortcutKeyDisplayString = "M";
			this.mangaModeToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.mangaModeToolStripMenuItem.Text = "Manga Mode";
			this.mangaModeToolStripMenuItem.Click += new System.EventHandler(this.mangaModeToolStripMenuItem_Click);
			// 
			// comicModeToolStripMenuItem
			// 
			this.comicModeToolStripMenuItem.Name = "comicModeToolStripMenuItem";
			this.comicModeToolStripMenuItem.ShortcutKeyDisplayString = "C";
			this.comicModeToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.comicModeToolStripMenuItem.Text = "Comic Mode";
			this.comicModeToolStripMenuItem.Click += new System.EventHandler(this.comicModeToolStripMenuItem_Click);
			// 
			// whiteBackgroundToolStripMenuItem
			// 
			this.whiteBackgroundToolStripMenuItem.Name = "whiteBackgroundToolStripMenuItem";
			this.whiteBackgroundToolStripMenuItem.ShortcutKeyDisplayString = "W";
			this.whiteBackgroundToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.whiteBackgroundToolStripMenuItem.Text = "White Background";
			this.whiteBackgroundToolStripMenuItem.Click += new System.EventHandler(this.whiteBackgroundToolStripMenuItem_Click);
			// 
			// threeSecondsToolStripMenuItem
			// 
			this.threeSecondsToolStripMenuItem.Name = "threeSecondsToolStripMenuItem";
			this.threeSecondsToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.threeSecondsToolStripMenuItem.Text = "3 seconds";
			this.threeSecondsToolStripMenuItem.Click += new System.EventHandler(this.threeSecondsToolStripMenuItem_Click);
			// 
			// fiveSecondsToolStripMenuItem
			// 
			this.fiveSecondsToolStripMenuItem.Name = "fiveSecondsToolStripMenuItem";
			this.fiveSecondsToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.fiveSecondsToolStripMenuItem.Text = "5 seconds";
			this.fiveSecondsToolStripMenuItem.Click += new System.EventHandler(this.fiveSecondsToolStripMenuItem_Click);
			// 
			// tenSecondsToolStripMenuItem
			// 
			this.tenSecondsToolStripMenuItem.Name = "tenSecondsToolStripMenuItem";
			this.tenSecondsToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.tenSecondsToolStripMenuItem.Text = "10 seconds";
			this.tenSecondsToolStripMenuItem.Click += new System.EventHandler(this.tenSecondsToolStripMenuItem_Click);
			// 
			// manualSlideshowToolStripMenuItem
			// 
			this.manualSlideshowToolStripMenuItem.Name = "manualSlideshowToolStripMenuItem";
			this.manualSlideshowToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.manualSlideshowToolStripMenuItem.Text = "Manual...";
			this.manualSlideshowToolStripMenuItem.Click += new System.EventHandler(this.manualSlideshowToolStripMenuItem_Click);
			// 
			// resize25ToolStripMenuItem
			// 
			this.resize25ToolStripMenuItem.Name = "resize25ToolStripMenuItem";
			this.resize25ToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
			this.resize25ToolStripMenuItem.Text = "25%";
			this.resize25ToolStripMenuItem.Click += new System.EventHandler(this.resize25ToolStripMenuItem_Click);
			// 
			// resize50ToolStripMenuItem
			// 
			this.resize50ToolStripMenuItem.Name = "resize50ToolStripMenuItem";
			this.resize50ToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
			this.resize50ToolStripMenuItem.Text = "50%";
			this.resize50ToolStripMenuItem.Click += new System.EventHandler(this.resize50ToolStripMenuItem_Click);
			// 
			// resize75ToolStripMenuItem
			// 
			this.resize75ToolStripMenuItem.Name = "resize75ToolStripMenuItem";
			this.resize75ToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
			this.resize75ToolStripMenuItem.Text = "75%";
			this.resize75ToolStripMenuItem.Click += new System.EventHandler(this.resize75ToolStripMenuItem_Click);
			// 
			// manualResizeToolStripMenuItem
			// 
			this.manualResizeToolStripMenuItem.Name = "manualResizeToolStripMenuItem";
			this.manualResizeToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
			this.manualResizeToolStripMenuItem.Text = "Manual...";
			this.manualResizeToolStripMenuItem.Click += new System.EventHandler(this.manualResizeToolStripMenuItem_Click);
			// 
			// invertToolStripMenuItem
			// 
			this.invertToolStripMenuItem.Name = "invertToolStripMenuItem";
			this.invertToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+I";
			this.invertToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.invertToolStripMenuItem.Text = "Invert";
			this.invertToolStripMenuItem.Click += new System.EventHandler(this.invertToolStripMenuItem_Click);
			// 
			// grayscaleToolStripMenuItem
			// 
			this.grayscaleToolStripMenuItem.Name = "grayscaleToolStripMenuItem";
			this.grayscaleToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+G";
			this.grayscaleToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.grayscaleToolStripMenuItem.Text = "Grayscale";
			this.grayscaleToolStripMenuItem.Click += new System.EventHandler(this.grayscaleToolStripMenuItem_Click);
			// 
			// addBlackBorderToolStripMenuItem
			// 
			this.addBlackBorderToolStripMenuItem.Name = "addBlackBorderToolStripMenuItem";
			this.addBlackBorderToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.addBlackBorderToolStripMenuItem.Text = "Add Black Border";
			this.addBlackBorderToolStripMenuItem.Click += new System.EventHandler(this.addBlackBorderToolStripMenuItem_Click);
			// 
			// addWhiteBorderToolStripMenuItem
			// 
			this.addWhiteBorderToolStripMenuItem.Name = "addWhiteBorderToolStripMenuItem";
			this.addWhiteBorderToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.addWhiteBorderToolStripMenuItem.Text = "Add White Border";
			this.addWhiteBorderToolStripMenuItem.Click += new System.EventHandler(this.addWhiteBorderToolStripMenuItem_Click);
			// 
			// sharpenToolStripMenuItem
			// 
			this.sharpenToolStripMenuItem.Name = "sharpenToolStripMenuItem";
			this.sharpenToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.sharpenToolStripMenuItem.Text = "Sharpen...";
			this.sharpenToolStripMenuItem.Click += new System.EventHandler(this.sharpenToolStripMenuItem_Click);
			// 
			// blurToolStripMenuItem
			// 
			this.blurToolStripMenuItem.Name = "blurToolStripMenuItem";
			this.blurToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.blurToolStripMenuItem.Text = "Blur...";
			this.blurToolStripMenuItem.Click += new System.EventHandler(this.blurToolStripMenuItem_Click);
			// 
			// tintToolStripMenuItem
			// 
			this.tintToolStripMenuItem.Name = "tintToolStripMenuItem";
			this.tintToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.tintToolStripMenuItem.Text = "Tint...";
			this.tintToolStripMenuItem.Click += new System.EventHandler(this.tintToolStripMenuItem_Click);
			// 
			// brightnessContrastToolStripMenuItem
			// 
			this.brightnessContrastToolStripMenuItem.Name = "brightnessContrastToolStripMenuItem";
			this.brightnessContrastToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.brightnessContrastToolStripMenuItem.Text = "Brightness/Contrast...";
			this.brightnessContrastToolStripMenuItem.Click += new System.EventHandler(this.brightnessContrastToolStripMenuItem_Click);
			// 
			// RedEyetoolStripMenuItem1
			// 
			this.RedEyetoolStripMenuItem1.Name = "RedEyetoolStripMenuItem1";
			this.RedEyetoolStripMenuItem1.ShortcutKeyDisplayString = "R";
			this.RedEyetoolStripMenuItem1.Size = new System.Drawing.Size(223, 22);
			this.RedEyetoolStripMenuItem1.Text = "Red Eye Correction";
			this.RedEyetoolStripMenuItem1.Click += new System.EventHandler(this.RedEyetoolStripMenuItem1_Click);
			// 
			// resizeToolStripMenuItem1
			// 
			this.resizeToolStripMenuItem1.Name = "resizeToolStripMenuItem1";
			this.resizeToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
			this.resizeToolStripMenuItem1.Text = "Resize...";
			this.resizeToolStripMenuItem1.Click += new System.EventHandler(this.resizeToolStripMenuItem1_Click);
			// 
			// rotateFlipToolStripMenuItem
			// 
			this.rotateFlipToolStripMenuItem.Name = "rotateFlipToolStripMenuItem";
			this.rotateFlipToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.rotateFlipToolStripMenuItem.Text = "Rotate/Flip...";
			this.rotateFlipToolStripMenuItem.Click += new System.EventHandler(this.rotateFlipToolStripMenuItem_Click);
			// 
			// convertToolStripMenuItem
			// 
			this.convertToolStripMenuItem.Name = "convertToolStripMenuItem";
			this.convertToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.convertToolStripMenuItem.Text = "Convert...";
			this.convertToolStripMenuItem.Click += new System.EventHandler(this.convertToolStripMenuItem_Click);
			// 
			// renameToolStripMenuItem
			// 
			this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			this.renameToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.renameToolStripMenuItem.Text = "Rename...";
			this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
			// 
			// grayscaleToolStripMenuItem1
			// 
			this.grayscaleToolStripMenuItem1.Name = "grayscaleToolStripMenuItem1";
			this.grayscaleToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
			this.grayscaleToolStripMenuItem1.Text = "Grayscale";
			this.grayscaleToolStripMenuItem1.Click += new System.EventHandler(this.grayscaleToolStripMenuItem1_Click);
			// 
			// invertToolStripMenuItem1
			// 
			this.invertToolStripMenuItem1.Name = "invertToolStripMenuItem1";
			this.invertToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
			this.invertToolStripMenuItem1.Text = "Invert";
			this.invertToolStripMenuItem1.Click += new System.EventHandler(this.invertToolStripMenuItem1_Click);
			// 
			// addBlackBorderToolStripMenuItem1
			// 
			this.addBlackBorderToolStripMenuItem1.Name = "addBlackBorderToolStripMenuItem1";
			this.addBlackBorderToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
			this.addBlackBorderToolStripMenuItem1.Text = "Add Black Border";
			this.addBlackBorderToolStripMenuItem1.Click += new System.EventHandler(this.addBlackBorderToolStripMenuItem1_Click);
			// 
			// addWhiteBorderToolStripMenuItem1
			// 
			this.addWhiteBorderToolStripMenuItem1.Name = "addWhiteBorderToolStripMenuItem1";
			this.addWhiteBorderToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
			this.addWhiteBorderToolStripMenuItem1.Text = "Add White Border";
			this.addWhiteBorderToolStripMenuItem1.Click += new System.EventHandler(this.addWhiteBorderToolStripMenuItem1_Click);
			// 
			// dropboxPublicToolStripMenuItem
			// 
			this.dropboxPublicToolStripMenuItem.Name = "dropboxPublicToolStripMenuItem";
			this.dropboxPublicToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+D";
			this.dropboxPublicToolStripMenuItem.Size = new System.Drawing.Size(279, 22);
			this.dropboxPublicToolStripMenuItem.Text = "Dropbox Public Folder";
			this.dropboxPublicToolStripMenuItem.Click += new System.EventHandler(this.dropboxPublicToolStripMenuItem_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(800, 600);
			this.panel1.TabIndex = 0;
			this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(800, 600);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
			this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.panel1);
			this.Name = "Form1";
			// Text and AllowDrop are set in the constructor before InitializeComponent runs.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.contextMenuStrip1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
