/*
 * An always-on-top window with no control box, holding one public progress bar whose PerformStep
 * advances by 10.
 */
using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    public class Progressbar : Form
    {
        public Progressbar()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(300, 23);
            this.progressBar1.Step = 10;
            this.progressBar1.TabIndex = 0;
            // 
            // Progressbar
            // 
            this.ClientSize = new System.Drawing.Size(324, 47);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Progressbar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Working...";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.ProgressBar progressBar1;
    }
}
