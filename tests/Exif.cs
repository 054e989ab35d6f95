using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace pViewer.Tests
{
    /// <summary>Makes a JPEG photo of four coloured quadrants carrying an EXIF block with a camera make and an orientation.</summary>
    static class Exif
    {
        public static string Photo(string path, int width, int height, ushort orientation, string make)
        {
            byte[] jpeg;
            using (var b = new Bitmap(width, height))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(b))
                {
                    // Quadrants: red, blue above; green, yellow below.
                    g.FillRectangle(Brushes.Red, 0, 0, width / 2, height / 2);
                    g.FillRectangle(Brushes.Blue, width / 2, 0, width, height / 2);
                    g.FillRectangle(Brushes.Lime, 0, height / 2, width / 2, height);
                    g.FillRectangle(Brushes.Yellow, width / 2, height / 2, width, height);
                }
                b.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            // TIFF header (little endian), IFD0 with two entries: Make (ASCII) and Orientation (SHORT).
            byte[] text = Encoding.ASCII.GetBytes(make + "\0");
            var tiff = new MemoryStream();
            var w = new BinaryWriter(tiff);
            w.Write(new byte[] { 0x49, 0x49, 0x2A, 0x00 });
            w.Write(8);
            w.Write((ushort)2);
            w.Write((ushort)0x010F); w.Write((ushort)2); w.Write(text.Length); w.Write(8 + 2 + 2 * 12 + 4);
            w.Write((ushort)0x0112); w.Write((ushort)3); w.Write(1); w.Write((int)orientation);
            w.Write(0);
            w.Write(text);
            return Write(path, jpeg, tiff, 0);
        }

        /// <summary>A photo of over 100 KB (padded with comments) whose EXIF block carries a 16x16 thumbnail in IFD1.</summary>
        public static string Thumbnailed(string path, int width, int height)
        {
            byte[] photo = Jpeg(width, height), thumb = Jpeg(16, 16);
            var tiff = new MemoryStream();
            var w = new BinaryWriter(tiff);
            w.Write(new byte[] { 0x49, 0x49, 0x2A, 0x00 });
            w.Write(8);
            // An empty IFD0 pointing on to IFD1: JPEGInterchangeFormat and its length (LONG).
            w.Write((ushort)0); w.Write(14);
            w.Write((ushort)2);
            w.Write((ushort)0x0201); w.Write((ushort)4); w.Write(1); w.Write(14 + 2 + 2 * 12 + 4);
            w.Write((ushort)0x0202); w.Write((ushort)4); w.Write(1); w.Write(thumb.Length);
            w.Write(0);
            w.Write(thumb);
            return Write(path, photo, tiff, 2);
        }

        static byte[] Jpeg(int width, int height)
        {
            using (var b = new Bitmap(width, height))
            using (var ms = new MemoryStream())
            {
                b.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>The JPEG with the TIFF block as its APP1 segment, then the given number of 60,000-byte comments.</summary>
        static string Write(string path, byte[] jpeg, MemoryStream tiff, int comments)
        {
            byte[] exif = Encoding.ASCII.GetBytes("Exif\0\0");
            int length = 2 + exif.Length + (int)tiff.Length;
            using (var file = new FileStream(path, FileMode.Create))
            {
                file.Write(jpeg, 0, 2);
                file.Write(new byte[] { 0xFF, 0xE1, (byte)(length >> 8), (byte)length }, 0, 4);
                file.Write(exif, 0, exif.Length);
                tiff.WriteTo(file);
                for (int i = 0; i < comments; i++)
                {
                    file.Write(new byte[] { 0xFF, 0xFE, 0xEA, 0x62 }, 0, 4);
                    file.Write(new byte[60000], 0, 60000);
                }
                file.Write(jpeg, 2, jpeg.Length - 2);
            }
            return path;
        }
    }
}
