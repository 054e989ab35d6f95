using gartania.forms.controls;
using FreeImageAPI;
using GDIPlusX;
using Ini;
using pViewer;
using SharpCompress.Common;
using SharpCompress.Reader;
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
		public static IniFile ini;

		private int array_position;

		private int startX;

		private int startY;

		private int endX;

		private int endY;

		public Pen cropPen;

		private Image img;

		private Image nextFile;

		private Image thumb;

		private bool isThumb;

		private bool isCrop;

		private bool rectangle;

		private bool redEye;

		private IContainer components;

		private PictureBoxExtended pictureBox1;

		private List<string> files;

		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			if (isThumb)
			{
				e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
				string s = "Loading...";
				SizeF sizeF = e.Graphics.MeasureString(s, new Font("Tahoma", 24f));
				PointF pointF = default(PointF);
				pointF.X = pictureBox1.Width / 2 - sizeF.Width / 2f;
				pointF.Y = (float)pictureBox1.Height - 100f - sizeF.Height / 2f;
				e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
				e.Graphics.InterpolationMode = InterpolationMode.Low;
				e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
				e.Graphics.DrawString(s, new Font("Tahoma", 24f), new SolidBrush(Color.FromArgb(180, Color.White)), pointF);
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
				int num = pictureBox1.Width * Convert.ToInt16(Form1.ini.IniReadValue("settings", "rectPenSize")) / pictureBox1.Image.Width;
				e.Graphics.DrawRectangle(new Pen(Color.FromName(Form1.ini.IniReadValue("settings", "penColor")), (float)num), startX, startY, endX, endY);
				return;
			}
			if (redEye)
			{
				e.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
				e.Graphics.InterpolationMode = InterpolationMode.Low;
				e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
				e.Graphics.DrawRectangle(new Pen(Color.Red, 2f), startX, startY, endX, endY);
			}
		}

		private void imageDispose()
		{
			bool image = pictureBox1.Image != null;
			if (image)
			{
				pictureBox1.Image.Dispose();
			}
			bool flag = img != null;
			if (flag)
			{
				img.Dispose();
			}
			bool flag2 = thumb != null;
			if (flag2)
			{
				thumb.Dispose();
			}
			bool flag3 = nextFile != null;
			if (flag3)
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
			bool flag = !redEye;
			if (flag)
			{
				redEye = true;
				bool flag2 = !Text.Contains(" [Red Eye Correction Mode]");
				if (flag2)
				{
					Text += " [Red Eye Correction Mode]";
				}
			}
			else
			{
				redEye = false;
				bool flag3 = Text.Contains(" [Red Eye Correction Mode]");
				if (flag3)
				{
					Text = Text.Replace(" [Red Eye Correction Mode]", "");
				}
			}
		}

		private Point TranslateZoomMousePosition(Point coordinates)
		{
			bool flag = pictureBox1.Image == null;
			Point result;
			if (flag)
			{
				result = coordinates;
			}
			else
			{
				bool flag2 = pictureBox1.Width == 0 || pictureBox1.Height == 0 || pictureBox1.Image.Width == 0 || pictureBox1.Image.Height == 0;
				if (flag2)
				{
					result = coordinates;
				}
				else
				{
					float num = (float)pictureBox1.Image.Width / (float)pictureBox1.Image.Height;
					float num2 = (float)pictureBox1.Width / (float)pictureBox1.Height;
					float num3 = (float)coordinates.X;
					float num4 = (float)coordinates.Y;
					bool flag3 = num > num2;
					if (flag3)
					{
						float num5 = (float)pictureBox1.Image.Width / (float)pictureBox1.Width;
						num3 *= num5;
						float num6 = (float)pictureBox1.Width / (float)pictureBox1.Image.Width;
						float num7 = num6 * (float)pictureBox1.Image.Height;
						float num8 = (float)pictureBox1.Height - num7;
						num8 /= 2f;
						num4 -= num8;
						num4 /= num6;
					}
					else
					{
						float num9 = (float)pictureBox1.Image.Height / (float)pictureBox1.Height;
						num4 *= num9;
						float num10 = (float)pictureBox1.Height / (float)pictureBox1.Image.Height;
						float num11 = num10 * (float)pictureBox1.Image.Width;
						float num12 = (float)pictureBox1.Width - num11;
						num12 /= 2f;
						num3 -= num12;
						num3 /= num10;
					}
					result = new Point((int)num3, (int)num4);
				}
			}
			return result;
		}

		private void paintToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bool flag = pictureBox1.Image != null;
			if (flag)
			{
				Process.Start(new ProcessStartInfo
				{
					FileName = "mspaint.exe",
					Arguments = "\"" + files[array_position] + "\""
				});
			}
		}

		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && components != null;
			if (flag)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
