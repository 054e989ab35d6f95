// Stand-in for the outside library ZBobb (AlphaBlendTextBox): a TextBox whose background is drawn
// with an alpha over what lies behind it.
using System.Drawing;
using System.Windows.Forms;

namespace ZBobb
{
    public class AlphaBlendTextBox : TextBox
    {
        public AlphaBlendTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        // 0 (clear) to 255 (opaque), applied to the current BackColor.
        public int BackAlpha
        {
            get { return BackColor.A; }
            set { BackColor = Color.FromArgb(value, BackColor); }
        }
    }
}
