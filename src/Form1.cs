/*
 * Runs the main viewer window: it opens an image, a folder or an archive given on the command
 * line, dropped on the form or picked in the open dialog, and shows it in pictureBox1. An image is
 * listed with the other images of its folder in natural order, so the viewer can step through
 * them. An archive is extracted into a temp folder named after the archive plus a random
 * per-instance seed; any archive found inside is unpacked into the same folder, and the extracted
 * images become the list. A file over 100 KB may show a thumbnail first, while the full image
 * loads on a background worker and is handed back to the UI thread. Settings come from the static
 * ini object, which must be assigned before the form is constructed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using RestoreFormState;
using SharpCompress.Common;
using SharpCompress.Archives;
using Org.Vesic.WinForms;
using System.Security.Cryptography;
using ZBobb;
using pViewer.Classes;


namespace pViewer
{
    public partial class Form1 : Form
    {
        //constants for the file properties dialog
        private const int SW_SHOW = 5;
        /// <summary>
        /// Together with lpVerb "properties", this mask makes ShellExecuteEx open the Shell's
        /// properties dialog instead of running the file.
        /// </summary>
        private const uint SEE_MASK_INVOKEIDLIST = 12;

        //Ini file
        public static Ini.IniFile ini;

        //program version
        public static string VER = "1.6";

        //AR
        public static decimal ar;
        /// <summary>
        /// The form reads and writes no AR or dimension values anywhere in this file.
        /// </summary>
        public static decimal system_ar;
        public static int image_width;
        public static int image_height;

        //constant for setting the wallpaper
        static readonly uint SPI_SETDESKWALLPAPER = 20;
        /// <summary>
        /// The two flags are OR-ed into 3 in SetWallpaper: the new wallpaper is written to the user
        /// profile and the change is broadcast to other windows.
        /// </summary>
        static readonly uint SPIF_UPDATEINIFILE = 0x1;
        static readonly uint SPIF_SENDWININICHANGE = 2;

        
        //windows' state
        PersistWindowState m_windowState;

        // Import SystemParametersInfo
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(uint action, uint uParam, string vParam, uint winIni);

        //show the file properties dialog
        public static void ShowFileProperties(string Filename)
        {
            // ShellExecuteEx rejects the struct unless cbSize holds its marshalled size, so cbSize
            // is filled from Marshal.SizeOf before the call.
            SHELLEXECUTEINFO info = new SHELLEXECUTEINFO();
            info.cbSize = Marshal.SizeOf(info);
            info.lpVerb = "properties";
            info.lpFile = Filename;
            info.nShow = SW_SHOW;
            info.fMask = SEE_MASK_INVOKEIDLIST;
            ShellExecuteEx(ref info);
        }
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern bool ShellExecuteEx(
            ref SHELLEXECUTEINFO lpExecInfo
        );

        /// <summary>
        /// These are indexes into files and archiveFiles. Gen_Array and Gen_Archive_Array set them
        /// from a binary search, and the open paths reset array_position to 0.
        /// </summary>
        private int array_position,archive_array_position;
        /// <summary>
        /// Today's date as an eight-digit yyyyMMdd number, so a later day is always a larger
        /// integer; the update check compares it with the stored updateTime.
        /// </summary>
        int currentDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));

        //	CROP

        private bool isDragging;  // whether or not user is dragging the cropping rectangel
        private int currentX;   // the current X coordinate of the cropping rectangel
        private int currentY;   // the current Y coordinate of the cropping rectangel
        private int cropX;
        private int cropY;
        private int startX;   // the x coordinate of the first click by the user
        private int startY;   // the y coordinate of the first click by the user
        private int endX;   // the x coordinate of the second click by the user
        private int endY;   // the y coordinate of the second click by the user
        private int fontX;   // the x coordinate for the font
        private int fontY;   // the y coordinate for the font
        private int startOnImageX;   // the x coordinate of the first click by the user
        private int startOnImageY;   // the y coordinate of the first click by the user
        private int endOnImageX;   // the x coordinate of the second click by the user
        private int endOnImageY;   // the y coordinate of the second click by the user
        private int cropWidth;   // the width of the cropping rectangel
        private int cropHeight;   // the height of the cropping rectangel
        public Pen cropPen;

        private bool full_screen;   // whether or not the form is currently maximized
        private bool real_image_dimensions;
        private bool touch_inside;
        private bool touch_outside;
        private bool fit_window;
        private bool manga;
        private bool comic;
        private bool zip;
        private bool whiteColor;

        /// <summary>
        /// The image extensions appear both as dotted forms and as "*."-prefixed wildcard forms, in
        /// upper and lower case.
        /// </summary>
        static string[] imageExtensions = {".JPG", ".JPEG", ".JPE", ".BMP", ".GIF", ".PNG", ".TIFF", ".TIF", ".TBN", ".ICO", ".jpg", ".jpeg", ".jpe", ".bmp", ".gif", ".png", ".tiff", ".tbn", ".ico", "*.JPG", "*.JPEG", "*.JPE", "*.BMP", "*.GIF", "*.PNG", "*.TIFF", "*.TBN", "*.ICO", "*.jpg", "*.jpeg", "*.jpe", "*.bmp", "*.gif", "*.png", "*.tiff", "*.tbn", "*.ico" };
        /// <summary>
        /// The archive extensions (rar, zip, cbz, cbr) appear in the same four shapes each: dotted
        /// and wildcard, upper and lower case.
        /// </summary>
        static string[] archiveExtensions = {".rar", ".RAR", "*.rar", "*.RAR",".zip", ".ZIP", "*.zip", "*.ZIP",".cbz",".CBZ","*.cbz", "*.CBZ",".cbr",".CBR","*.cbr","*.CBR"};

        private System.Drawing.Image img;
        private System.Drawing.Image nextFile;
        private System.Drawing.Image thumb;

        /// <summary>
        /// Paths of the images that can be browsed. It is either the folder's images from Gen_Array
        /// or the extracted archive images from populateZip, sorted with NaturalStringComparer in
        /// both cases.
        /// </summary>
        private List<string> files = new List<string>();
        /// <summary>
        /// The archives that sit beside the opened archive, naturally sorted;
        /// archive_array_position is the index of the current archive in this list.
        /// </summary>
        private List<string> archiveFiles = new List<string>();

        /// <summary>
        /// This is the root for extraction folders. Each folder is tempPath + separator + archive
        /// name without extension + seed; for example, tempPath C:\t, archive book.cbz and seed 42
        /// give C:\t\book42.
        /// </summary>
        public static string tempPath;
        /// <summary>
        /// Path of the top-level archive the user opened. openZip compares it with its argument to
        /// tell the first archive from a nested one, so callers set it before calling openZip.
        /// </summary>
        private string zipfile;
        private double ZOOMFACTOR = 1.25;
        private int MINMAX = 15;

        FormState formState = new FormState();

        /// <summary>
        /// Path of the file most recently asked for. workOpenFile checks it on the UI thread, so an
        /// image that finishes loading after another file was chosen is thrown away.
        /// </summary>
        private string fileOpen;
        /// <summary>
        /// Random number from 0 to 9999, drawn once per window, that goes into the temp folder
        /// name. Two windows that open archives with the same name therefore usually extract into
        /// different folders.
        /// </summary>
        private int seed;

        //generate a seed number for tempname
        Random ran = new Random();

        bool workerNextComplete;
        private bool isThumb;
        private bool back;
        private bool next;
        private bool isCrop;
        private bool rectangle = false;
        bool redEye;

        AlphaBlendTextBox text = new AlphaBlendTextBox();

        //controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setAsWallpaperToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem openDirectoryInExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotateRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotateLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flipHorizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem flipVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem resizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resize25ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resize50ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resize75ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualResizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previousToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private MyDisplay panel1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem slideshowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem threeSecondsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fiveSecondsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tenSecondsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualSlideshowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem touchWindowsFromInsideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem actualImageSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mangaModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteFileFromDriveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem touchWindowsFromOutsideToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keyboardShortcutsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem comicModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readEXIFDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem whiteBackgroundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem effectsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem invertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grayscaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addBlackBorderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addWhiteBorderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fitToWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sharpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blurToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem brightnessContrastToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SendStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dropboxPublicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BatchtoolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resizeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem rotateFlipToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertToolStripMenuItem;
        private bambit.forms.controls.PictureBoxExtended pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem RenametoolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grayscaleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem invertToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addBlackBorderToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addWhiteBorderToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem RedEyetoolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem paintToolStripMenuItem;

        /// <summary>
        /// ini is read here before InitializeComponent, so it must already be assigned. The update
        /// check runs only when checkUpdate is "true" and today's yyyyMMdd is strictly greater than
        /// the stored updateTime.
        /// </summary>
        public Form1()
        {
            Text = "pViewer " + VER;

            m_windowState = new PersistWindowState();
            m_windowState.Parent = this;
            m_windowState.RegistryPath = @"Software\Mivelia\pViewer";

            AllowDrop = true;

            //update
            if (ini.IniReadValue("settings", "checkUpdate") == "true")
            {
                if(currentDate > Convert.ToInt32(ini.IniReadValue("settings", "updateTime")))
                {
                    // The update download runs on its own thread so that a slow or unreachable
                    // server does not hold up building the form.
                    Thread td = new Thread(update);
                    td.Start();
                }
            }

            //initialize everything
            InitializeComponent();
            //set pictureBox dimensions
            pictureBox1.Size = panel1.Size;

            //generated seed number for this instance
            seed = ran.Next(0, 10000);
        }

        //	FORM

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Layout is suspended while pictureBox1ResizeAll moves and sizes controls, then
            // applied once in ResumeLayout.
            SuspendLayout();
            pictureBox1ResizeAll();
            ResumeLayout();
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // On the first run, welcome.png from the executable's folder is shown and firstTime is
            // set to "false", so the welcome picture appears only once.
            if (ini.IniReadValue("settings", "firstTime") == "true")
            {
                pictureBox1.Image = Image.FromFile(Directory.GetParent(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar.ToString() + "welcome.png");
                ini.IniWriteValue("settings", "firstTime", "false");

                changeLocation();
            }

            string[] args = Environment.GetCommandLineArgs();

            // args[0] is the program's own path, so the file to open is args[1]. Any further
            // arguments are ignored.
            if (args.Length > 1)
            {
                if (isArchive(args[1]))
                {
                    // zipfile is still null here; Path.GetFileNameWithoutExtension(null) returns
                    // null, so this checks tempPath + separator + seed only.
                    if (Directory.Exists(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString()))
                    {
                        Directory.Delete(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString(), true); 
                    }

                    // zipfile is set before openZip so that openZip treats this archive as the top
                    // level: it clears the list and removes an old extraction folder.
                    zipfile = args[1];
                    openZip(args[1]);
                    Gen_Archive_Array(args[1]);

                    // archiveAssumeManga takes precedence over archiveAssumeComic. If neither is
                    // "true", the current manga and comic flags and menu checks stay as they are.
                    if (ini.IniReadValue("settings", "archiveAssumeManga") == "true")
                    {
                        manga = true;
                        comic = false;
                        mangaModeToolStripMenuItem.Checked = true;
                        comicModeToolStripMenuItem.Checked = false;
                    }
                    else if (ini.IniReadValue("settings", "archiveAssumeComic") == "true")
                    {
                        manga = false;
                        comic = true;
                        mangaModeToolStripMenuItem.Checked = false;
                        comicModeToolStripMenuItem.Checked = true;
                    }
                }
                else if(isImage(args[1]))
                {
                    openFile(args[1]);
                    Thread td = new Thread(workNext);
                    td.Start();
                }
            }
        }

        /// <summary>
        /// The version text is compared with dots removed, so "1.6" becomes 16 and a server reply
        /// of "1.10" becomes 110, which counts as newer. Any failure, such as no network or a reply
        /// that is not a number, is swallowed, and updateTime is written with today's date in every
        /// case, so at most one check happens per day.
        /// </summary>
        private void update()
        {
            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                string html = wc.DownloadString("http://www.updates.example/latest/latest.txt");

                if (Convert.ToInt32(html.Replace(".", "")) > Convert.ToInt32(VER.Replace(".", "")))
                {
                    if(MessageBox.Show("An update is avaiable! Do you want to download it?", "Update", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // Starting a URL opens it in the default browser; when none is
                            // registered the call throws, which the inner catch reports.
                            System.Diagnostics.Process.Start("https://downloads.example/latest/download");
                        }
                        catch (Exception )
                        {
                            MessageBox.Show("No default browser set");
                        }
                    }
                }
            }
            catch(Exception )
            { }
            
            ini.IniWriteValue("settings", "updateTime", currentDate.ToString());
        }

        //Drag&Drop file into the pictureBox's panel

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Only the first dropped item is used. A directory is judged by the first file
        /// Directory.GetFiles returns; an empty directory throws at GetValue(0), and the outer
        /// catch shows that message.
        /// </summary>
        private void Form1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                Array a = (Array)e.Data.GetData(DataFormats.FileDrop);
                if (a != null)
                {
                    // Images loaded with Image.FromFile keep their files open, so imageDispose
                    // runs before the previous extraction folder is deleted.
                    if (Directory.Exists(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString()))
                    {
                        imageDispose();
                        Directory.Delete(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString(), true); 
                    }

                    string path = a.GetValue(0).ToString();

                    FileAttributes attr = File.GetAttributes(path);

                    if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        string firstFile = Directory.GetFiles(path).GetValue(0).ToString();

                        if (isImage(firstFile))
                        {
                            // Gen_Array lists the folder's images, but array_position is then
                            // reset to 0 and files[0] is opened. This is the first image in
                            // natural order, which need not be the firstFile returned by GetFiles.
                            Gen_Array(firstFile);
                            array_position = 0;
                            open(files[0]);
                            Thread td = new Thread(workNext);
                            td.Start();
                        }
                        else if (isArchive(firstFile))
                        {
                            zipfile = firstFile;
                            openZip(firstFile);

                            Gen_Archive_Array(firstFile);

                            if (ini.IniReadValue("settings", "archiveAssumeManga") == "true")
                            {
                                manga = true;
                                comic = false;
                                mangaModeToolStripMenuItem.Checked = true;
                                comicModeToolStripMenuItem.Checked = false;
                            }
                            else if (ini.IniReadValue("settings", "archiveAssumeComic") == "true")
                            {
                                manga = false;
                                comic = true;
                                mangaModeToolStripMenuItem.Checked = false;
                                comicModeToolStripMenuItem.Checked = true;
                            }
                        }
                    }
                    else if (isArchive(path))
                    {
                        zipfile = path;
                        openZip(path);

                        Gen_Archive_Array(path);

                        if (ini.IniReadValue("settings", "archiveAssumeManga") == "true")
                        {
                            manga = true;
                            comic = false;
                            mangaModeToolStripMenuItem.Checked = true;
                            comicModeToolStripMenuItem.Checked = false;
                        }
                        else if (ini.IniReadValue("settings", "archiveAssumeComic") == "true")
                        {
                            manga = false;
                            comic = true;
                            mangaModeToolStripMenuItem.Checked = false;
                            comicModeToolStripMenuItem.Checked = true;
                        }
                    }
                    else if (isImage(path))
                    {
                        openFile(path);
                        Thread td = new Thread(workNext);
                        td.Start();
                    }
                    // Activate brings the viewer to the front, since the drag began in another
                    // window.
                    Activate();
                }
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// The sequence is: release the shown images, wait for finalizers so file handles are
        /// freed, then delete the extraction folder. A failed delete is reported, and the close is
        /// not cancelled.
        /// </summary>
        public void Form_Closing(Object sender, CancelEventArgs cArgs)
        {            
            //dispose of the image so it can be deleted
            imageDispose();

            GC.WaitForPendingFinalizers();
            Dispose();

            if(Directory.Exists(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString()))
            {
                try
                {
                    Directory.Delete(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString(), true);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                } 
            }
        }

        //this will make sure if the .ini file exists, if it doesn't it will create it with default values
        private static string checkINI()
        {
            // settings.ini is expected next to the executable; an existing file is returned
            // without its content being checked.
            string fullname = Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar.ToString() + "settings.ini";

            if(File.Exists(fullname))
            {
                return fullname;
            }

            try
            {
                // updateTime starts at today, so with the strict greater-than test in the
                // constructor, the first update check happens on the next day at the earliest. If
                // writing fails, the exception is shown and the path is still returned.
                string[] lines = { "[settings]", "zip_path=." + Path.DirectorySeparatorChar + "temp", "rectPenSize=5", "penColor=Red", "askDelete=true", "askSave=true"
                , "cropColor=Red","textColor=Red","textFont=Verdana", "textSize=10", "firstTime=true", "compressionLevel=80", 
                  "automaticEXIF=true", "checkUpdate=true", "updateTime=" + DateTime.Now.ToString("yyyyMMdd"),
                  "DropboxID=", "archiveAssumeManga=false", "archiveAssumeComic=false"};
                System.IO.File.WriteAllLines(fullname, lines);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            return fullname;
        }

        private void open(string sFile1)
        {
            nextFile = null;
            fileOpen = sFile1;

            FileInfo info = new FileInfo(fileOpen);

            // The size is in whole kilobytes by integer division: 102400 bytes gives 100 and loads
            // directly, while 103424 bytes gives 101 and tries the thumbnail first.
            if ((info.Length / 1024) > 100)
            {
                thumb = ImageManipulation.GetThumbnail(sFile1);

                if (thumb != null)
                {
                    pictureBox1.Size = panel1.Size;
                    // Thumbnail path: the thumbnail is displayed at once and the full image is
                    // decoded on a BackgroundWorker thread. When no thumbnail is available, or the
                    // file is small, workOpenFile runs on the calling UI thread instead.
                    BackgroundWorker bg = new BackgroundWorker();
                    bg.DoWork += new DoWorkEventHandler(workOpenFile);
                    isThumb = true;

                    // The old image is disposed before the thumbnail replaces it, under a lock on
                    // that image object, the same lock workOpenFile takes when it swaps images.
                    if (pictureBox1.Image != null)
                        lock (pictureBox1.Image)
                        {
                            pictureBox1.Image.Dispose();
                            pictureBox1.Image = thumb;
                            changeLocation();
                        }
                    else
                    {
                        pictureBox1.Image = thumb;
                        changeLocation();
                    }
                    bg.RunWorkerAsync();
                }
                else
                    workOpenFile(this, null);
            }
            else
                workOpenFile(this, null);
        }
        /// <summary>
        /// The image is decoded on whatever thread calls this method. The display work is then
        /// marshalled to the UI thread through Invoke, which also runs synchronously when the
        /// caller is already the UI thread. Errors from decoding or display are shown in a message
        /// box.
        /// </summary>
        void workOpenFile(object sender, DoWorkEventArgs e)
        {
            try
            {
                MethodInvoker openOp = null;

                // The file and its image stay this call's own: the UI thread may open another
                // file while this one loads.
                string file = fileOpen;
                Image image = Image.FromFile(file);

                if (ini.IniReadValue("settings", "automaticEXIF") == "true")
                {
                    // EXIF rotation runs only when automaticEXIF is "true" and the extension is
                    // exactly ".jpg" or ".JPG", so .jpeg or .Jpg files are shown without it.
                    if (Path.GetExtension(file) == ".jpg" || Path.GetExtension(file) == ".JPG")
                    {
                        image = ImageManipulation.exifRotation(image, file);
                    }
                }

                if (openOp == null)
                {
                    openOp = () =>
                    {
                        // Another file opened meanwhile is the one shown; this image is dropped.
                        if (file != fileOpen)
                        {
                            image.Dispose();
                            return;
                        }
                        // img becomes the current image only when this file is still the one
                        // requested.
                        img = image;
                        if (pictureBox1.Image != null)
                            lock (pictureBox1.Image)
                            {
                                // The image replaced is released; nothing shows it any more.
                                pictureBox1.Image.Dispose();
                                pictureBox1.Image = img;
                                pictureBox1ResizeAll();
                                // The title shows version, path, pixel size and a 1-based
                                // position; for example, "pViewer 1.6 [C:\p\a.jpg] [800*600]
                                // [3/10]" for the third of ten files.
                                Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width.ToString() + "*" + pictureBox1.Image.Height.ToString() + "] [" + (array_position + 1).ToString() + "/" + files.Count.ToString() + "]";
                            }
                        else
                        {
                            pictureBox1.Image = img;
                            pictureBox1ResizeAll();
                            Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width.ToString() + "*" + pictureBox1.Image.Height.ToString() + "] [" + (array_position + 1).ToString() + "/" + files.Count.ToString() + "]"; 
                        }
                    };

                }
                this.Invoke(openOp);
                // isThumb is cleared only after the full image has been handed to the UI thread;
                // it is still true while the thumbnail is showing.
                isThumb = false;
            }
            catch (Exception ex)
            { MessageBox.Show(ex.ToString()); }
        }

        /// <summary>
        /// Marks the current content as not coming from an archive, rebuilds the folder list around
        /// the file so array_position points at it, then displays it. An empty path does nothing.
        /// </summary>
        public void openFile(string sFile1)
        {
            zip = false;
            try
            {
                if (sFile1 != "")
                {
                    Gen_Array(sFile1);
                    open(sFile1);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #region archive handler

        /// <summary>
        /// Used for the top-level archive and, through populateZip, for each nested archive. Every
        /// level extracts into the folder named after zipfile, so all contents end up in one tree.
        /// </summary>
        private void openZip(string file)
        {
            try
            {
                //set the zip boolean to true
                zip = true;

                //check to see if we're opening the top-level zip file
                if (zipfile == file)
                {
                    //clear the files in the tab array
                    files.Clear();
                    //set the array position back to the beginning of the files
                    array_position = 0;

                    //check for existence and delete the temp file if it exists
                    if (Directory.Exists(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString()))
                    {
                        Directory.Delete(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString(), true);
                    }
                }
                
                IArchive arch = ArchiveFactory.Open(file);

                Progressbar progress = new Progressbar();
                // ProgressBar.Step defaults to 10, so a maximum of ten times the entry count fills
                // the bar after one PerformStep per entry; 5 entries give a maximum of 50.
                progress.progressBar1.Maximum = arch.Entries.Count() * 10;
                progress.Show();

                string extractFolder = tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString();

                Directory.CreateDirectory(extractFolder);

                // The archive is closed and the bar removed even when an entry fails, so a nested
                // archive can be deleted below.
                try
                {
                    foreach (var entry in arch.Entries)
                    {
                        // Directory entries are skipped, since ExtractFullPath creates folders as
                        // files are written. An entry whose path would resolve outside
                        // extractFolder is not written, but it still advances the bar.
                        if (!entry.IsDirectory && isInsideFolder(extractFolder, entry.Key))
                        {
                            entry.WriteToDirectory(extractFolder,
                                new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                        }
                        progress.progressBar1.PerformStep();
                    }
                }
                finally
                {
                    progress.Dispose();
                    arch.Dispose();
                }

                // A nested archive is deleted after extraction; otherwise the next populateZip
                // scan would find it again and unpack it endlessly.
                if(zipfile != file)
                {
                    File.Delete(file);
                } 
                populateZip();
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Both paths are made absolute, and the root gets exactly one trailing separator. With
        /// folder C:\t\book42, entry "a\p.jpg" resolves inside and is accepted, "..\p.jpg" resolves
        /// to C:\t\p.jpg and is rejected, and a sibling such as C:\t\book42x is not accepted by
        /// prefix alone. The comparison ignores case, and an empty or null entry name returns
        /// false.
        /// </summary>
        private static bool isInsideFolder(string folder, string entryName)
        {
            if (string.IsNullOrEmpty(entryName))
                return false;
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(folder, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The whole extraction tree is scanned recursively. At the first archive found, the
        /// collected list is dropped and that archive is unpacked through openZip, which calls this
        /// method again. The images are still on disk, so the next scan finds them again. Only
        /// FileNotFoundException is caught here; other exceptions pass to the calling openZip's
        /// catch.
        /// </summary>
        private void populateZip()
        {
            try
            {
                string[] f = Directory.GetFiles(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString(),
                    "*.*", SearchOption.AllDirectories);
                foreach (string file in f)
                {
                    if (isArchive(file))
                    {
                        files.Clear();
                        openZip(file);
                        return;
                    }
                    else if (isImage(file))
                    {
                        files.Add(file);
                    }
                }

                // With images found, they are sorted naturally, and the first one becomes fileOpen
                // and is opened. An archive with no images is reported and its extraction folder
                // is removed.
                if (files.Count != 0)
                {
                    //sort the files
                    files.Sort(new NaturalStringComparer());
                    //set the array to the beginning of the array
                    array_position = 0;

                    //set the fileOpen string to the first file in the array
                    fileOpen = files[array_position];

                    //open the first file
                    open(fileOpen);
                }
                else
                {
                    MessageBox.Show("this archive doesn't contain image files");
                    if (Directory.Exists(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString()))
                    {
                        Directory.Delete(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString(), true);
                    }
                }

            }
            catch (System.IO.FileNotFoundException e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #endregion

        /// <summary>
        /// Only the file's own directory is listed, without subfolders. BinarySearch gives a
        /// meaningful index because the list was sorted with an equal NaturalStringComparer just
        /// before.
        /// </summary>
        private void Gen_Array(string file)
        {
            if (file != "")
            {
                files = new List<string>(); //regenerate list
                string dir = Path.GetDirectoryName(file);

                foreach (string item in Directory.EnumerateFiles(dir, "*.*", SearchOption.TopDirectoryOnly).Where(s => isImage(s)))
                {
                    files.Add(item);
                }
                files.Sort(new NaturalStringComparer());
                array_position = files.BinarySearch(file, new NaturalStringComparer());
            }
        }

        /// <summary>
        /// Builds the list of archives sitting beside the given one, by the same method as
        /// Gen_Array, so archive_array_position is the index of that archive among them.
        /// </summary>
        private void Gen_Archive_Array(string file)
        {
            if (file != "")
            {
                archiveFiles = new List<string>(); //regenerate list
                string dir = Path.GetDirectoryName(file);

                foreach (string item in Directory.EnumerateFiles(dir, "*.*", SearchOption.TopDirectoryOnly).Where(s => isArchive(s)))
                {
                    archiveFiles.Add(item);
                }
                archiveFiles.Sort(new NaturalStringComparer());
                archive_array_position = archiveFiles.BinarySearch(file, new NaturalStringComparer());
            }
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Cursor.Position is in screen coordinates, which is what
                // ContextMenuStrip.Show(Point) expects, so the menu appears at the pointer.
                contextMenuStrip1.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// A null path means nothing is loaded, and the user is told to load an image instead.
        /// </summary>
        private void SetWallpaper(string path)
        {
            if (path != null)
            {
                SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, path, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
            }
            else
                MessageBox.Show("Load an image first");
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Open";
            // "All Supported Files" is the first filter and so the default; the other entries let
            // the user narrow the list to one type.
            ofd.Filter = "All Supported Files|*.jpg; *.jpeg; *.png; *.gif; *.bmp; *.ico; *.tif; *.tbn; *.rar; *.zip; *.cbz; *.cbr|jpg|*.jpg|png|*.png|bmp|*.bmp|gif|*.gif|ico|*.ico|tiff|*.tif|tbn|*.tbn|rar|*.rar|zip|*.zip|cbz|*.cbz|cbr|*.cbr";

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                // The previous archive's images are released and its extraction folder removed
                // before anything new is opened, because open images would keep those files
                // locked.
                if (Directory.Exists(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString()))
                {
                    imageDispose();
                    Directory.Delete(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed.ToString(), true);
                }

                if (isArchive(ofd.FileName))
                {
                    // As on the other open paths, zipfile is assigned before openZip so it is
                    // treated as the top-level archive. Gen_Archive_Array then indexes its
                    // siblings.
                    zipfile = ofd.FileName;
                    openZip(ofd.FileName);

                    Gen_Archive_Array(zipfile);

                    if (ini.IniReadValue("settings", "archiveAssumeManga") == "true")
                    {
                        manga = true;
                        comic = false;
                        mangaModeToolStripMenuItem.Checked = true;
                        comicModeToolStripMenuItem.Checked = false;
                    }
                    else if (ini.IniReadValue("settings", "archiveAssumeComic") == "true")
                    {
                        manga = false;
                        comic = true;
                        mangaModeToolStripMenuItem.Checked = false;
                        comicModeToolStripMenuItem.Checked = true;
                    }
                }
                else if (isImage(ofd.FileName))
                {
                    openFile(ofd.FileName);
                }
            }
            // The dialog is created here rather than using the openFileDialog1 field, so it is
            // disposed once the choice has been handled.
            ofd.Dispose();
        }
    }
}
