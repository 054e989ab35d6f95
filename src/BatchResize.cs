using System;
using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    public class BatchResize : Form
    {
        public BatchResize()
        {
            InitializeComponent();
        }

        // The callers fill the list after construction; like a radio group, one choice is
        // selected when the dialog opens.
        private void BatchResize_Load(object sender, EventArgs e)
        {
            if (radioListBox1.SelectedIndex < 0 && radioListBox1.Items.Count > 0)
                radioListBox1.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.radioListBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioListBox1
            // 
            this.radioListBox1.IntegralHeight = false;
            this.radioListBox1.Location = new System.Drawing.Point(12, 12);
            this.radioListBox1.Name = "radioListBox1";
            this.radioListBox1.Size = new System.Drawing.Size(180, 90);
            this.radioListBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(36, 112);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(117, 112);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            // 
            // BatchResize
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(204, 147);
            this.Controls.Add(this.radioListBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchResize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BatchResize";
            this.Load += new System.EventHandler(this.BatchResize_Load);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.ListBox radioListBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
