// Stand-in for the outside library Org.Vesic.WinForms (FormState): puts a form in full screen and
// back.
using System.Windows.Forms;
using System.Drawing;

namespace Org.Vesic.WinForms
{
    public class FormState
    {
        private bool maximized;
        private FormWindowState windowState;
        private FormBorderStyle borderStyle;
        private bool topMost;
        private Rectangle bounds;

        // Saves the form's state, then makes it borderless, on top and covering its screen.
        public void Maximize(Form form)
        {
            if (maximized)
                return;
            maximized = true;
            windowState = form.WindowState;
            borderStyle = form.FormBorderStyle;
            topMost = form.TopMost;
            bounds = form.Bounds;

            form.WindowState = FormWindowState.Normal;
            form.FormBorderStyle = FormBorderStyle.None;
            form.TopMost = true;
            form.Bounds = Screen.FromControl(form).Bounds;
        }

        // Puts back what Maximize saved.
        public void Restore(Form form)
        {
            if (!maximized)
                return;
            maximized = false;
            form.FormBorderStyle = borderStyle;
            form.TopMost = topMost;
            form.Bounds = bounds;
            form.WindowState = windowState;
        }
    }
}
