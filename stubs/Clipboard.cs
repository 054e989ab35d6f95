// Stand-in for the Windows clipboard's images: Mono's X11 clipboard takes an image but gives none
// back, so the image copied here is kept in this process; text goes through the real clipboard.
// Form1's calls to Clipboard resolve to this class, since it stands in Form1's own namespace.
using System.Drawing;

namespace pViewer
{
    public static class Clipboard
    {
        static Image image;

        public static void SetImage(Image value)
        {
            image = new Bitmap(value);
            System.Windows.Forms.Clipboard.SetImage(value);
        }

        public static bool ContainsImage()
        {
            return image != null;
        }

        public static Image GetImage()
        {
            return image == null ? null : new Bitmap(image);
        }

        public static void SetText(string text)
        {
            image = null;
            System.Windows.Forms.Clipboard.SetText(text);
        }

        public static string GetText()
        {
            return System.Windows.Forms.Clipboard.GetText();
        }
    }
}
