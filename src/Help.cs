using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    public class Help : Form
    {
        public Help()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(680, 480);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text =
                "Keyboard\r\n" +
                "Space, Right, E, Page Up, Alt+Right    Next image\r\n" +
                "Q, Left, Page Down, Alt+Left           Previous image\r\n" +
                "Home / End                             First / last image\r\n" +
                "F5                                     Reload the image from disk\r\n" +
                "Ctrl+O                                 Open\r\n" +
                "Ctrl+S                                 Save\r\n" +
                "Ctrl+Alt+S                             Save as\r\n" +
                "Ctrl+C                                 Copy the image\r\n" +
                "Ctrl+V                                 Paste a clipboard image as a screenshot\r\n" +
                "Delete                                 Delete the file\r\n" +
                "F2                                     Rename the file\r\n" +
                "Ctrl+D                                 Send to the Dropbox public folder\r\n" +
                "Up / Down                              Rotate right / left\r\n" +
                "Alt+Up / Alt+Down                      Flip horizontal / vertical\r\n" +
                "+ / -                                  Zoom in / out\r\n" +
                "Numpad 4, 8, 6, 2                      Move the image\r\n" +
                "Numpad 5                               Centre the image\r\n" +
                "A                                      Actual image size\r\n" +
                "Ctrl+I                                 Invert colours\r\n" +
                "Ctrl+G                                 Grayscale\r\n" +
                "R                                      Red-eye correction (then drag over the eye)\r\n" +
                "Tab                                    Fill the last rectangle\r\n" +
                "M                                      Manga mode\r\n" +
                "C                                      Comic mode\r\n" +
                "F12                                    Shift the page pairs by one page (manga / comic)\r\n" +
                "F11                                    Full screen\r\n" +
                "W                                      White background\r\n" +
                "Alt+Enter                              Maximize / restore the window\r\n" +
                "Escape                                 Leave full screen (stops the slideshow), or exit\r\n" +
                "Ctrl+Q, Ctrl+W                         Exit\r\n" +
                "\r\n" +
                "Mouse\r\n" +
                "Wheel                                  Zoom in / out\r\n" +
                "Drag                                   Move the image\r\n" +
                "Double-click, middle click             Full screen (open a file when none is shown)\r\n" +
                "Right click                            Menu\r\n" +
                "Click                                  Stop the slideshow\r\n" +
                "Ctrl+drag                              Crop\r\n" +
                "Alt+drag                               Draw a rectangle\r\n" +
                "Shift+click                            Write text on the image\r\n" +
                "\r\n" +
                "Text box\r\n" +
                "Ctrl+Enter                             Write the text on the image\r\n" +
                "Escape                                 Drop the text\r\n" +
                "Right click                            Font/Color, Paste, Confirm\r\n";
            this.textBox1.WordWrap = false;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(617, 502);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            // 
            // Help
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(704, 537);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.MinimizeBox = false;
            this.Name = "Help";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Keyboard shortcuts";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
    }
}
