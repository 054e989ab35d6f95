// Stand-in for the outside library GDIPlusX (GDI+ 1.1 effects): Mono's libgdiplus has none, so
// the pixels are computed here through LockBits.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GDIPlusX.GDIPlus11.Effects
{
    // An effect works on the pixels (32bpp ARGB, row by row) of the region it is applied to.
    public abstract class Effect
    {
        internal abstract void Apply(int[] pixels, int width, int height);

        internal static int Clamp(double v)
        {
            return v <= 0 ? 0 : v >= 255 ? 255 : (int)(v + 0.5);
        }

        internal static int Argb(int a, int r, int g, int b)
        {
            return a << 24 | r << 16 | g << 8 | b;
        }

        // Separable box blur of the given radius, edges repeated.
        internal static int[] BoxBlur(int[] pixels, int width, int height, int radius)
        {
            int[] rows = new int[pixels.Length];
            int[] result = new int[pixels.Length];
            BlurLines(pixels, rows, width, height, 1, width, radius);
            BlurLines(rows, result, height, width, width, 1, radius);
            return result;
        }

        private static void BlurLines(int[] src, int[] dst, int length, int lines, int step, int lineStep, int radius)
        {
            int n = 2 * radius + 1;
            for (int line = 0; line < lines; line++)
            {
                int start = line * lineStep;
                int a = 0, r = 0, g = 0, b = 0;
                for (int i = -radius; i <= radius; i++)
                {
                    int p = src[start + Math.Min(Math.Max(i, 0), length - 1) * step];
                    a += (p >> 24) & 255; r += (p >> 16) & 255; g += (p >> 8) & 255; b += p & 255;
                }
                for (int i = 0; i < length; i++)
                {
                    dst[start + i * step] = Argb((a + n / 2) / n, (r + n / 2) / n, (g + n / 2) / n, (b + n / 2) / n);
                    int pOut = src[start + Math.Max(i - radius, 0) * step];
                    int pIn = src[start + Math.Min(i + radius + 1, length - 1) * step];
                    a += ((pIn >> 24) & 255) - ((pOut >> 24) & 255);
                    r += ((pIn >> 16) & 255) - ((pOut >> 16) & 255);
                    g += ((pIn >> 8) & 255) - ((pOut >> 8) & 255);
                    b += (pIn & 255) - (pOut & 255);
                }
            }
        }
    }

    public class BlurEffect : Effect
    {
        public int Radius { get; set; }

        internal override void Apply(int[] pixels, int width, int height)
        {
            if (Radius <= 0)
                return;
            BoxBlur(pixels, width, height, Radius).CopyTo(pixels, 0);
        }
    }

    // Unsharp mask: original + Amount% * (original - blurred).
    public class SharpenEffect : Effect
    {
        public int Radius { get; set; }
        public int Amount { get; set; }

        internal override void Apply(int[] pixels, int width, int height)
        {
            if (Radius <= 0 || Amount == 0)
                return;
            int[] blurred = BoxBlur(pixels, width, height, Radius);
            double k = Amount / 100.0;
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i], q = blurred[i];
                pixels[i] = Argb((p >> 24) & 255,
                    Clamp(((p >> 16) & 255) + k * (((p >> 16) & 255) - ((q >> 16) & 255))),
                    Clamp(((p >> 8) & 255) + k * (((p >> 8) & 255) - ((q >> 8) & 255))),
                    Clamp((p & 255) + k * ((p & 255) - (q & 255))));
            }
        }
    }

    // Moves each colour's chroma toward the hue's (luminance kept) by Amount%; a negative amount
    // moves it toward the opposite hue.
    public class TintEffect : Effect
    {
        public int Hue { get; set; }
        public int Amount { get; set; }

        internal override void Apply(int[] pixels, int width, int height)
        {
            if (Amount == 0)
                return;
            double hue = Amount < 0 ? Hue + 180 : Hue;
            double k = Math.Abs(Amount) / 100.0;
            double tr = 255 * Ramp(hue + 120), tg = 255 * Ramp(hue), tb = 255 * Ramp(hue - 120);
            double tl = 0.299 * tr + 0.587 * tg + 0.114 * tb;
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                int r = (p >> 16) & 255, g = (p >> 8) & 255, b = p & 255;
                double l = 0.299 * r + 0.587 * g + 0.114 * b;
                pixels[i] = Argb((p >> 24) & 255,
                    Clamp(r + k * (l + tr - tl - r)),
                    Clamp(g + k * (l + tg - tl - g)),
                    Clamp(b + k * (l + tb - tl - b)));
            }
        }

        // The green channel of a fully saturated colour of this hue (0 red, 120 green, 240 blue);
        // shifted by 120 degrees it gives red and blue.
        private static double Ramp(double h)
        {
            h = (h % 360 + 360) % 360;
            return h < 60 ? h / 60 : h < 180 ? 1 : h < 240 ? (240 - h) / 60 : 0;
        }
    }

    // Adds BrightnessLevel, then scales around 128 by (100 + ContrastLevel)%.
    public class BrightnessContrastEffect : Effect
    {
        public int BrightnessLevel { get; set; }
        public int ContrastLevel { get; set; }

        internal override void Apply(int[] pixels, int width, int height)
        {
            int[] map = new int[256];
            for (int v = 0; v < 256; v++)
                map[v] = Clamp((v + BrightnessLevel - 128) * (100 + ContrastLevel) / 100.0 + 128);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                pixels[i] = Argb((p >> 24) & 255, map[(p >> 16) & 255], map[(p >> 8) & 255], map[p & 255]);
            }
        }
    }

    public static class BitmapExtensions
    {
        // Applies the effect to the pixels inside roi (clipped to the bitmap).
        public static void ApplyEffect(this Bitmap bitmap, Effect effect, Rectangle roi)
        {
            roi.Intersect(new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            if (roi.Width == 0 || roi.Height == 0)
                return;
            // The whole bitmap is locked: libgdiplus writes a locked part of a 32bpp bitmap back
            // to the wrong place.
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            IntPtr first = data.Scan0 + roi.Y * data.Stride + roi.X * 4;
            int[] pixels = new int[roi.Width * roi.Height];
            for (int y = 0; y < roi.Height; y++)
                Marshal.Copy(first + y * data.Stride, pixels, y * roi.Width, roi.Width);
            effect.Apply(pixels, roi.Width, roi.Height);
            for (int y = 0; y < roi.Height; y++)
                Marshal.Copy(pixels, y * roi.Width, first + y * data.Stride, roi.Width);
            bitmap.UnlockBits(data);
        }
    }
}
