using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    public class Effects : Form
    {
        public Effects()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.sharpenAmountLabel = new System.Windows.Forms.Label();
            this.sharpenAmountBar = new System.Windows.Forms.TrackBar();
            this.sharpenRadiusLabel = new System.Windows.Forms.Label();
            this.sharpenRadiusBar = new System.Windows.Forms.TrackBar();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpenAmountBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpenRadiusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(265, 216);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // sharpenAmountLabel
            // 
            this.sharpenAmountLabel.AutoSize = true;
            this.sharpenAmountLabel.Location = new System.Drawing.Point(12, 244);
            this.sharpenAmountLabel.Name = "sharpenAmountLabel";
            this.sharpenAmountLabel.Text = "Amount:";
            // 
            // sharpenAmountBar
            // 
            this.sharpenAmountBar.Location = new System.Drawing.Point(80, 236);
            this.sharpenAmountBar.Name = "sharpenAmountBar";
            this.sharpenAmountBar.Size = new System.Drawing.Size(197, 45);
            this.sharpenAmountBar.TabIndex = 1;
            this.sharpenAmountBar.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // sharpenRadiusLabel
            // 
            this.sharpenRadiusLabel.AutoSize = true;
            this.sharpenRadiusLabel.Location = new System.Drawing.Point(12, 290);
            this.sharpenRadiusLabel.Name = "sharpenRadiusLabel";
            this.sharpenRadiusLabel.Text = "Radius:";
            // 
            // sharpenRadiusBar
            // 
            this.sharpenRadiusBar.Location = new System.Drawing.Point(80, 282);
            this.sharpenRadiusBar.Name = "sharpenRadiusBar";
            this.sharpenRadiusBar.Size = new System.Drawing.Size(197, 45);
            this.sharpenRadiusBar.TabIndex = 2;
            this.sharpenRadiusBar.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(121, 332);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "OK";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(202, 332);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            // 
            // Effects
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(289, 367);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.sharpenAmountLabel);
            this.Controls.Add(this.sharpenAmountBar);
            this.Controls.Add(this.sharpenRadiusLabel);
            this.Controls.Add(this.sharpenRadiusBar);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Effects";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Effects";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpenAmountBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpenRadiusBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.Label sharpenAmountLabel;
        public System.Windows.Forms.TrackBar sharpenAmountBar;
        public System.Windows.Forms.Label sharpenRadiusLabel;
        public System.Windows.Forms.TrackBar sharpenRadiusBar;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
