/*
 * Each control's Name doubles as its INI key. The constructor fills the text boxes with the raw
 * strings and the check boxes from their values, and OK writes every control back. TextSettings
 * and CheckSettings are the lists that both reading and writing walk, so adding a setting means
 * adding its control to one of them. Form1.ini must already be set, as Form1.Startup does, before
 * this form is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    /// <summary>
    /// Edits the [settings] section of settings.ini. Each control is named after its key.
    /// </summary>
    public class Settings : Form
    {
        public Settings()
        {
            InitializeComponent();
            // Values are read after InitializeComponent, because the Name properties used as keys
            // are only set there.
            foreach (TextBox box in TextSettings())
                box.Text = Form1.ini.IniReadValue("settings", box.Name);
            // Any value other than exactly lowercase "true", such as "True" or "1", leaves the box
            // unchecked.
            foreach (CheckBox box in CheckSettings())
                box.Checked = Form1.ini.IniReadValue("settings", box.Name) == "true";
        }

        private TextBox[] TextSettings()
        {
            return new TextBox[] { zip_path, rectPenSize, penColor, cropColor, textColor, textFont, textSize, compressionLevel, DropboxID };
        }

        private CheckBox[] CheckSettings()
        {
            return new CheckBox[] { askDelete, askSave, automaticEXIF, checkUpdate, archiveAssumeManga, archiveAssumeComic };
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int number;
            // Only these three boxes are checked for whole numbers. An empty box or "12.5" fails,
            // the box gets focus, and the method returns before any write, so nothing is
            // half-saved. No range is checked, so 150 passes for compressionLevel.
            foreach (TextBox box in new TextBox[] { rectPenSize, textSize, compressionLevel })
            {
                if (!int.TryParse(box.Text, out number))
                {
                    MessageBox.Show(this, "Enter a whole number.");
                    box.Focus();
                    return;
                }
            }
            foreach (TextBox box in TextSettings())
                Form1.ini.IniWriteValue("settings", box.Name, box.Text);
            // Check boxes are stored as lowercase "true" or "false" to match the constructor's
            // comparison.
            foreach (CheckBox box in CheckSettings())
                Form1.ini.IniWriteValue("settings", box.Name, box.Checked ? "true" : "false");
            // The dialog closes with OK only after every write. Cancel closes it through button2's
            // DialogResult without writing anything.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.zip_path = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rectPenSize = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.penColor = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cropColor = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textColor = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textFont = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textSize = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.compressionLevel = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.DropboxID = new System.Windows.Forms.TextBox();
            this.askDelete = new System.Windows.Forms.CheckBox();
            this.askSave = new System.Windows.Forms.CheckBox();
            this.automaticEXIF = new System.Windows.Forms.CheckBox();
            this.checkUpdate = new System.Windows.Forms.CheckBox();
            this.archiveAssumeManga = new System.Windows.Forms.CheckBox();
            this.archiveAssumeComic = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Temporary folder for archives:";
            // 
            // zip_path
            // 
            this.zip_path.Location = new System.Drawing.Point(200, 12);
            this.zip_path.Name = "zip_path";
            this.zip_path.Size = new System.Drawing.Size(200, 20);
            this.zip_path.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Rectangle pen size:";
            // 
            // rectPenSize
            // 
            this.rectPenSize.Location = new System.Drawing.Point(200, 38);
            this.rectPenSize.Name = "rectPenSize";
            this.rectPenSize.Size = new System.Drawing.Size(200, 20);
            this.rectPenSize.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Text = "Rectangle color:";
            // 
            // penColor
            // 
            this.penColor.Location = new System.Drawing.Point(200, 64);
            this.penColor.Name = "penColor";
            this.penColor.Size = new System.Drawing.Size(200, 20);
            this.penColor.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Text = "Crop frame color:";
            // 
            // cropColor
            // 
            this.cropColor.Location = new System.Drawing.Point(200, 90);
            this.cropColor.Name = "cropColor";
            this.cropColor.Size = new System.Drawing.Size(200, 20);
            this.cropColor.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Text = "Text color:";
            // 
            // textColor
            // 
            this.textColor.Location = new System.Drawing.Point(200, 116);
            this.textColor.Name = "textColor";
            this.textColor.Size = new System.Drawing.Size(200, 20);
            this.textColor.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 145);
            this.label6.Name = "label6";
            this.label6.Text = "Text font:";
            // 
            // textFont
            // 
            this.textFont.Location = new System.Drawing.Point(200, 142);
            this.textFont.Name = "textFont";
            this.textFont.Size = new System.Drawing.Size(200, 20);
            this.textFont.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 171);
            this.label7.Name = "label7";
            this.label7.Text = "Text size:";
            // 
            // textSize
            // 
            this.textSize.Location = new System.Drawing.Point(200, 168);
            this.textSize.Name = "textSize";
            this.textSize.Size = new System.Drawing.Size(200, 20);
            this.textSize.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 197);
            this.label8.Name = "label8";
            this.label8.Text = "JPEG quality (0-100):";
            // 
            // compressionLevel
            // 
            this.compressionLevel.Location = new System.Drawing.Point(200, 194);
            this.compressionLevel.Name = "compressionLevel";
            this.compressionLevel.Size = new System.Drawing.Size(200, 20);
            this.compressionLevel.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 223);
            this.label9.Name = "label9";
            this.label9.Text = "Dropbox ID:";
            // 
            // DropboxID
            // 
            this.DropboxID.Location = new System.Drawing.Point(200, 220);
            this.DropboxID.Name = "DropboxID";
            this.DropboxID.Size = new System.Drawing.Size(200, 20);
            this.DropboxID.TabIndex = 8;
            // 
            // askDelete
            // 
            this.askDelete.AutoSize = true;
            this.askDelete.Location = new System.Drawing.Point(15, 246);
            this.askDelete.Name = "askDelete";
            this.askDelete.TabIndex = 9;
            this.askDelete.Text = "Ask before deleting a file";
            // 
            // askSave
            // 
            this.askSave.AutoSize = true;
            this.askSave.Location = new System.Drawing.Point(15, 270);
            this.askSave.Name = "askSave";
            this.askSave.TabIndex = 10;
            this.askSave.Text = "Ask before saving over a file";
            // 
            // automaticEXIF
            // 
            this.automaticEXIF.AutoSize = true;
            this.automaticEXIF.Location = new System.Drawing.Point(15, 294);
            this.automaticEXIF.Name = "automaticEXIF";
            this.automaticEXIF.TabIndex = 11;
            this.automaticEXIF.Text = "Rotate JPEG files by their EXIF orientation";
            // 
            // checkUpdate
            // 
            this.checkUpdate.AutoSize = true;
            this.checkUpdate.Location = new System.Drawing.Point(15, 318);
            this.checkUpdate.Name = "checkUpdate";
            this.checkUpdate.TabIndex = 12;
            this.checkUpdate.Text = "Check for updates";
            // 
            // archiveAssumeManga
            // 
            this.archiveAssumeManga.AutoSize = true;
            this.archiveAssumeManga.Location = new System.Drawing.Point(15, 342);
            this.archiveAssumeManga.Name = "archiveAssumeManga";
            this.archiveAssumeManga.TabIndex = 13;
            this.archiveAssumeManga.Text = "Open archives in manga mode";
            // 
            // archiveAssumeComic
            // 
            this.archiveAssumeComic.AutoSize = true;
            this.archiveAssumeComic.Location = new System.Drawing.Point(15, 366);
            this.archiveAssumeComic.Name = "archiveAssumeComic";
            this.archiveAssumeComic.TabIndex = 14;
            this.archiveAssumeComic.Text = "Open archives in comic mode";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(244, 400);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(325, 400);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 16;
            this.button2.Text = "Cancel";
            // 
            // Settings
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(412, 435);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.zip_path);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rectPenSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.penColor);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cropColor);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textColor);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textFont);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textSize);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.compressionLevel);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.DropboxID);
            this.Controls.Add(this.askDelete);
            this.Controls.Add(this.askSave);
            this.Controls.Add(this.automaticEXIF);
            this.Controls.Add(this.checkUpdate);
            this.Controls.Add(this.archiveAssumeManga);
            this.Controls.Add(this.archiveAssumeComic);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox zip_path;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox rectPenSize;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox penColor;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox cropColor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textColor;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textFont;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textSize;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox compressionLevel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox DropboxID;
        private System.Windows.Forms.CheckBox askDelete;
        private System.Windows.Forms.CheckBox askSave;
        private System.Windows.Forms.CheckBox automaticEXIF;
        private System.Windows.Forms.CheckBox checkUpdate;
        private System.Windows.Forms.CheckBox archiveAssumeManga;
        private System.Windows.Forms.CheckBox archiveAssumeComic;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
