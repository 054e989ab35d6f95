using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace pViewer
{
    /// <summary>
    /// The viewer's image operations. The methods that build a new image (invert, grayScale,
    /// the borders and the two resizes) dispose the image they are given, because the batch
    /// callers pass Image.FromFile results straight in and the interactive callers replace
    /// pictureBox1.Image with the result. ScaleImage keeps its source, since the effect previews
    /// scale the image that stays on screen. rotateFlip turns a copy and disposes the given image
    /// too; exifRotation turns the given image in place and returns it.
    /// </summary>
    public static class ImageManipulation
    {
        private const int OrientationId = 0x0112;
        private const int ThumbnailDataId = 0x501B;

        /// <summary>
        /// The JPEG thumbnail stored in the file's EXIF data, or null when there is none or it
        /// cannot be read. The file is closed again before this returns.
        /// </summary>
        public static Image GetThumbnail(string path)
        {
            try
            {
                // Loaded from the path, not a stream: libgdiplus reads the EXIF properties only
                // then. Disposing it releases the file.
                using (Image image = Image.FromFile(path))
                {
                    if (!image.PropertyIdList.Contains(ThumbnailDataId))
                        return null;

                    byte[] data = (byte[])image.GetPropertyItem(ThumbnailDataId).Value.Clone();
                    using (MemoryStream ms = new MemoryStream(data))
                    using (Image thumb = Image.FromStream(ms))
                    {
                        return new Bitmap(thumb);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns and flips the image in place by its EXIF orientation tag so that it shows
        /// upright, and returns it. No tag, or the value 1, leaves it unchanged.
        /// </summary>
        public static Image exifRotation(Image image, string path)
        {
            if (!image.PropertyIdList.Contains(OrientationId))
                return image;

            byte[] value = image.GetPropertyItem(OrientationId).Value;
            if (value == null || value.Length < 2)
                return image;

            // libgdiplus keeps the file's byte order: a big-endian 6 reads as 0x0600 here.
            int orientation = BitConverter.ToUInt16(value, 0);
            if (orientation > 8)
                orientation = (value[0] << 8) | value[1];

            switch (orientation)
            {
                case 2:
                    image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    break;
                case 3:
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 4:
                    image.RotateFlip(RotateFlipType.Rotate180FlipX);
                    break;
                case 5:
                    image.RotateFlip(RotateFlipType.Rotate90FlipX);
                    break;
                case 6:
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 7:
                    image.RotateFlip(RotateFlipType.Rotate270FlipX);
                    break;
                case 8:
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }
            return image;
        }

        /// <summary>
        /// Both files side by side on one new bitmap, the first on the left, as tall as the
        /// taller of the two. Both files are released before this returns.
        /// </summary>
        public static Image manga_join(string first, string second)
        {
            using (Image left = Image.FromFile(first))
            using (Image right = Image.FromFile(second))
            {
                Bitmap joined = new Bitmap(left.Width + right.Width, Math.Max(left.Height, right.Height));
                using (Graphics g = Graphics.FromImage(joined))
                {
                    g.DrawImage(left, new Rectangle(0, 0, left.Width, left.Height));
                    g.DrawImage(right, new Rectangle(left.Width, 0, right.Width, right.Height));
                }
                return joined;
            }
        }

        /// <summary>
        /// A new image with red, green and blue inverted; alpha is kept. The source is disposed.
        /// </summary>
        public static Image invert(Image image)
        {
            return eachPixel(image, (pixels, i) =>
            {
                pixels[i] = (byte)(255 - pixels[i]);
                pixels[i + 1] = (byte)(255 - pixels[i + 1]);
                pixels[i + 2] = (byte)(255 - pixels[i + 2]);
            });
        }

        /// <summary>
        /// A new image in shades of gray (0.299 R + 0.587 G + 0.114 B); alpha is kept. The source
        /// is disposed.
        /// </summary>
        public static Image grayScale(Bitmap image)
        {
            return eachPixel(image, (pixels, i) =>
            {
                byte gray = (byte)(0.114 * pixels[i] + 0.587 * pixels[i + 1] + 0.299 * pixels[i + 2] + 0.5);
                pixels[i] = gray;
                pixels[i + 1] = gray;
                pixels[i + 2] = gray;
            });
        }

        /// <summary>
        /// A new 32 bpp copy whose pixels (blue, green, red, alpha from index i) are changed one
        /// by one. The source is disposed.
        /// </summary>
        private static Image eachPixel(Image image, Action<byte[], int> change)
        {
            Bitmap result = new Bitmap(image);
            image.Dispose();

            Rectangle rect = new Rectangle(0, 0, result.Width, result.Height);
            BitmapData data = result.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);

            for (int y = 0; y < data.Height; y++)
            {
                for (int x = 0; x < data.Width; x++)
                {
                    change(pixels, y * data.Stride + x * 4);
                }
            }

            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            result.UnlockBits(data);
            return result;
        }

        public static Image blackBorder(Image image)
        {
            return border(image, Color.Black);
        }

        public static Image whiteBorder(Image image)
        {
            return border(image, Color.White);
        }

        /// <summary>
        /// A new image grown on every side by a border 2% of the longer side wide (at least one
        /// pixel). The source is disposed.
        /// </summary>
        private static Image border(Image image, Color color)
        {
            int size = Math.Max(1, Math.Max(image.Width, image.Height) / 50);
            Bitmap result = new Bitmap(image.Width + 2 * size, image.Height + 2 * size);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(color);
                g.DrawImage(image, new Rectangle(size, size, image.Width, image.Height));
            }
            image.Dispose();
            return result;
        }

        /// <summary>
        /// A new image fitted inside maxWidth by maxHeight, keeping the aspect ratio. The source
        /// is kept, since the effect previews scale the image still on screen.
        /// </summary>
        public static Image ScaleImage(Image image, int maxWidth, int maxHeight)
        {
            double ratio = Math.Min((double)maxWidth / image.Width, (double)maxHeight / image.Height);
            int width = Math.Max(1, (int)(image.Width * ratio));
            int height = Math.Max(1, (int)(image.Height * ratio));
            return draw(image, width, height);
        }

        /// <summary>
        /// A new image at the given percentage of the source size. The source is disposed.
        /// </summary>
        public static Image resize_percentage(Image image, int percent)
        {
            int width = Math.Max(1, image.Width * percent / 100);
            int height = Math.Max(1, image.Height * percent / 100);
            return resize(image, width, height);
        }

        /// <summary>
        /// A new image of exactly width by height. The source is disposed.
        /// </summary>
        public static Image resize(Image image, int width, int height)
        {
            Image result = draw(image, width, height);
            image.Dispose();
            return result;
        }

        private static Bitmap draw(Image image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                // Tiling the source past its edges keeps the outer pixels from fading into
                // transparency.
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetWrapMode(WrapMode.TileFlipXY);
                    g.DrawImage(image, new Rectangle(0, 0, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
            }
            return result;
        }

        /// <summary>
        /// Turns a copy of the image, 90 to the right and 270 to the left, or with angle 0 flips
        /// it on the "horizontal" or "vertical" axis, disposes the given image and returns the
        /// copy: libgdiplus loses or corrupts the turn of an image that has already been drawn.
        /// </summary>
        public static Image rotateFlip(Image given, int angle, string axis)
        {
            Image image = (Image)given.Clone();
            given.Dispose();
            if (angle == 90)
                image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            else if (angle == 270)
                image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            else if (axis == "horizontal")
                image.RotateFlip(RotateFlipType.RotateNoneFlipX);
            else if (axis == "vertical")
                image.RotateFlip(RotateFlipType.RotateNoneFlipY);
            return image;
        }

        public static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == format.Guid)
                    return codec;
            }
            return null;
        }
    }
}
