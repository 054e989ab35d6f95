using System;
using System.Windows.Forms;
using Ini;

namespace pViewer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1.Startup();
            Application.Run(new Form1());
        }
    }

    public partial class Form1
    {
        /// <summary>
        /// Sets what Form1 reads before its constructor runs: the settings, the archives' temp
        /// folder and the screen's aspect ratio.
        /// </summary>
        public static void Startup()
        {
            ini = new IniFile(checkINI());
            tempPath = ini.IniReadValue("settings", "zip_path");
            system_ar = decimal.Divide(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        }
    }
}
