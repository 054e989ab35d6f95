/*
 * A fixed dialog with a font picker and a colour picker, both public so the caller can read their
 * Value once OK or Cancel closes it. The constructor seeds both from the [settings] section, but
 * only when Form1.ini has been loaded.
 */
using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    public class Picker : Form
    {
        public Picker()
        {
            InitializeComponent();
            // The text box starts with the font and colour of the settings, so the picker does too.
            if (Form1.ini != null)
            {
                float size;
                string font = Form1.ini.IniReadValue("settings", "textFont");
                // A font is built only when textFont is non-empty and textSize parses to a
                // positive float, so a size of "0" or "abc" leaves the picker's default.
                if (font != "" && float.TryParse(Form1.ini.IniReadValue("settings", "textSize"), out size) && size > 0)
                    fontPicker1.Value = new Font(font, size);
                colorPicker1.Value = Color.FromName(Form1.ini.IniReadValue("settings", "textColor"));
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.fontPicker1 = new pViewer.FontPicker();
            this.label2 = new System.Windows.Forms.Label();
            this.colorPicker1 = new pViewer.ColorPicker();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Font:";
            // 
            // fontPicker1
            // 
            this.fontPicker1.Location = new System.Drawing.Point(60, 12);
            this.fontPicker1.Name = "fontPicker1";
            this.fontPicker1.Size = new System.Drawing.Size(220, 22);
            this.fontPicker1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Color:";
            // 
            // colorPicker1
            // 
            this.colorPicker1.Location = new System.Drawing.Point(60, 42);
            this.colorPicker1.Name = "colorPicker1";
            this.colorPicker1.Size = new System.Drawing.Size(160, 21);
            this.colorPicker1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(124, 78);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(205, 78);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            // 
            // Picker
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(292, 113);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fontPicker1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.colorPicker1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Picker";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Font and color";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        public pViewer.FontPicker fontPicker1;
        private System.Windows.Forms.Label label2;
        public pViewer.ColorPicker colorPicker1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
