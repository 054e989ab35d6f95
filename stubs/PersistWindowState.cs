// Stand-in for the outside library RestoreFormState (PersistWindowState): keeps a form's position,
// size and window state in the registry (HKEY_CURRENT_USER\RegistryPath) between runs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RestoreFormState
{
    public class PersistWindowState
    {
        private Form parent;

        public string RegistryPath { get; set; }

        // Setting the form hooks its Load (restore) and Closing (save).
        public Form Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                parent.Load += OnLoad;
                parent.Closing += OnClosing;
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                if (key == null || key.GetValue("Left") == null)
                    return;
                parent.Location = new Point((int)key.GetValue("Left"), (int)key.GetValue("Top"));
                parent.Size = new Size((int)key.GetValue("Width"), (int)key.GetValue("Height"));
                parent.WindowState = (FormWindowState)(int)key.GetValue("WindowState");
            }
        }

        // A maximized window keeps its normal bounds; a minimized one comes back as normal.
        private void OnClosing(object sender, CancelEventArgs e)
        {
            Rectangle bounds = parent.WindowState == FormWindowState.Normal ? parent.Bounds : parent.RestoreBounds;
            FormWindowState state = parent.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : parent.WindowState;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("Left", bounds.Left);
                key.SetValue("Top", bounds.Top);
                key.SetValue("Width", bounds.Width);
                key.SetValue("Height", bounds.Height);
                key.SetValue("WindowState", (int)state);
            }
        }
    }
}
