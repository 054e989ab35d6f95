// Stand-in for the outside library bambit.forms.controls (PictureBoxExtended): a PictureBox that
// tells where the mouse is on the image itself, for SizeMode Zoom.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace bambit.forms.controls
{
    public class PictureBoxExtended : PictureBox
    {
        public PictureBoxExtended()
        {
            // libgdiplus leaves a 24-bit image drawn 1:1 into a double-buffered control blank.
            DoubleBuffered = false;
        }

        // The cursor in image pixels: Zoom scales the image to fit and centres it.
        public Point MousePositionOnImage
        {
            get
            {
                Point client = PointToClient(Cursor.Position);
                if (Image == null)
                    return client;
                float scale = Math.Min((float)ClientSize.Width / Image.Width, (float)ClientSize.Height / Image.Height);
                float left = (ClientSize.Width - Image.Width * scale) / 2;
                float top = (ClientSize.Height - Image.Height * scale) / 2;
                return new Point((int)((client.X - left) / scale), (int)((client.Y - top) / scale));
            }
        }
    }
}
