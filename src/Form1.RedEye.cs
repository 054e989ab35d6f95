using System;
using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Red-eye correction inside the rectangle dragged from (startOnImageX, startOnImageY) to
        /// (endOnImageX, endOnImageY), both corners included. A drag in any direction works, and
        /// the part outside the image is ignored. A pixel whose red is above 1.5 times the average
        /// of its green and blue gets its red lowered to that average; green, blue and alpha stay.
        /// </summary>
        private void redEyeCorrection()
        {
            if (pictureBox1.Image == null)
                return;

            Bitmap bm = new Bitmap(pictureBox1.Image);

            int left = Math.Max(0, Math.Min(startOnImageX, endOnImageX));
            int top = Math.Max(0, Math.Min(startOnImageY, endOnImageY));
            int right = Math.Min(bm.Width - 1, Math.Max(startOnImageX, endOnImageX));
            int bottom = Math.Min(bm.Height - 1, Math.Max(startOnImageY, endOnImageY));

            for (int y = top; y <= bottom; y++)
            {
                for (int x = left; x <= right; x++)
                {
                    Color c = bm.GetPixel(x, y);
                    int average = (c.G + c.B) / 2;
                    if (c.R > 1.5 * average)
                        bm.SetPixel(x, y, Color.FromArgb(c.A, average, c.G, c.B));
                }
            }

            pictureBox1.Image = bm;
            this.Refresh();
        }
    }
}
