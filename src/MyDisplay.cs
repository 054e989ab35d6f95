using System.Windows.Forms;

namespace pViewer
{
    /// <summary>
    /// The panel that holds the picture box, double-buffered so that moving and zooming the
    /// image does not flicker.
    /// </summary>
    public class MyDisplay : Panel
    {
        public MyDisplay()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }
    }
}
