/*
 * Checks the image helpers the viewer depends on, without opening a window. It covers
 * NaturalStringComparer ordering, exifRotation for all eight EXIF orientations, manga_join placing
 * two pages side by side, and whiteBorder framing. Colours are compared exactly for PNG-based and
 * in-memory images, and through Nearest for the JPEG photo, whose compression shifts colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using pViewer.Classes;
using Xunit;

namespace pViewer.Tests
{
    /// <summary>The image rules that the jobs rest on.</summary>
    public class RulesTests
    {
        [Fact]
        public void NaturalOrderIsTotalAndBinarySearchFindsEveryFile()
        {
            // The list mixes case, a leading zero, a letter after the digits, and a digit run too
            // long for a long, so the comparer must order numbers of any length.
            var names = new List<string> { "p10.png", "p2.png", "P1.png", "p01.png", "p1.png", "a.png", "p2b.png", "p100000000000000000000.png" };
            var comparer = new NaturalStringComparer();
            names.Sort(comparer);
            // P1, p01 and p1 sit together in the order, so the expected list is compared after
            // lowering the case and turning p01 into p1.
            Assert.Equal(new[] { "a.png", "p1.png", "p1.png", "p1.png", "p2.png", "p2b.png", "p10.png", "p100000000000000000000.png" },
                names.Select(n => n.ToLower().Replace("p01", "p1")));
            for (int i = 0; i < names.Count; i++)
            {
                // BinarySearch returning i for every name needs a strict total order. The inner
                // loop checks that the comparer's sign matches the index order for every pair, so
                // even P1, p01 and p1 must never compare equal.
                Assert.Equal(i, names.BinarySearch(names[i], comparer));
                for (int j = 0; j < names.Count; j++)
                    Assert.Equal(Math.Sign(i.CompareTo(j)), Math.Sign(comparer.Compare(names[i], names[j])));
            }
        }

        /// <summary>
        /// Picks the closest of four pure colours by summed channel distance; for example (250, 10,
        /// 5) is 20 away from Red and 255 away from Yellow.
        /// </summary>
        static string Nearest(Color c)
        {
            var named = new[] { Color.Red, Color.Blue, Color.Lime, Color.Yellow };
            return named.OrderBy(n => Math.Abs(n.R - c.R) + Math.Abs(n.G - c.G) + Math.Abs(n.B - c.B)).First().Name;
        }

        /// <summary>
        /// Each row gives the orientation, the expected size and the colours expected at the two
        /// top corners. The photo is 40*20, so orientations 5 to 8, which swap the axes, give
        /// 20*40.
        /// </summary>
        [Theory]
        [InlineData(1, 40, 20, "Red", "Blue")]
        [InlineData(2, 40, 20, "Blue", "Red")]
        [InlineData(3, 40, 20, "Yellow", "Lime")]
        [InlineData(4, 40, 20, "Lime", "Yellow")]
        [InlineData(5, 20, 40, "Red", "Lime")]
        [InlineData(6, 20, 40, "Lime", "Red")]
        [InlineData(7, 20, 40, "Yellow", "Blue")]
        [InlineData(8, 20, 40, "Blue", "Yellow")]
        public void ExifOrientationTurnsThePhotoUpright(ushort orientation, int width, int height, string topLeft, string topRight)
        {
            string photo = Exif.Photo(Path.Combine(Ui.Folder(), "photo.jpg"), 40, 20, orientation, "TestCam");
            using (var upright = (Bitmap)ImageManipulation.exifRotation(Image.FromFile(photo), photo))
            {
                Assert.Equal(new Size(width, height), upright.Size);
                // Both samples sit two pixels in from their edge, at x 2 and at width - 3.
                Assert.Equal(topLeft, Nearest(upright.GetPixel(2, 2)));
                Assert.Equal(topRight, Nearest(upright.GetPixel(width - 3, 2)));
            }
        }

        [Fact]
        public void JoinPutsTheFirstOnTheLeftAsTallAsTheTaller()
        {
            string dir = Ui.Folder();
            string low = Ui.Picture(Path.Combine(dir, "low.png"), 10, 10, Color.Red);
            string tall = Ui.Picture(Path.Combine(dir, "tall.png"), 20, 30, Color.Blue);
            // The first argument, tall, goes on the left; the result is as wide as both pages (20
            // + 10) and as tall as the taller one (30).
            using (var joined = (Bitmap)ImageManipulation.manga_join(tall, low))
            {
                Assert.Equal(new Size(30, 30), joined.Size);
                // The bottom-left pixel comes from the tall page, and the top-right one is red
                // because the low page starts at the top.
                Assert.Equal(Color.Blue.ToArgb(), joined.GetPixel(0, 29).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), joined.GetPixel(29, 0).ToArgb());
            }
        }

        [Fact]
        public void ABorderGrowsTheImageEquallyOnEverySide()
        {
            using (var image = new Bitmap(30, 20))
            {
                image.SetPixel(0, 0, Color.Red);
                using (var framed = (Bitmap)ImageManipulation.whiteBorder(image))
                {
                    // The border width is taken from the result rather than fixed; for example, a
                    // 40-wide result gives (40 - 30) / 2 = 5.
                    int border = (framed.Width - 30) / 2;
                    Assert.True(border > 0);
                    Assert.Equal(new Size(30 + 2 * border, 20 + 2 * border), framed.Size);
                    // The red corner must move inward by exactly the border, and the pixel just
                    // left of it must be white.
                    Assert.Equal(Color.Red.ToArgb(), framed.GetPixel(border, border).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), framed.GetPixel(border - 1, border).ToArgb());
                }
            }
        }
    }
}
