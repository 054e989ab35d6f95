/*
 * Drives the viewer window through its menu items and shortcut keys, then checks what reaches the
 * outside world. The outside effects checked are text the Windows-host handlers write out, a copy
 * placed in a Dropbox public folder, the clipboard, values in the settings ini, dialog texts, and
 * the folder of unpacked archive pages. Each test does its work inside Ui.Run and closes every
 * Form1 it opens. Several tests call Form1.Startup before writing ini values through the static
 * Form1.ini, and the assertions read them back through the same object.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using pViewer;
using Xunit;

namespace pViewer.Tests
{
    /// <summary>Windows hosts, Dropbox, dialogs, the update check and exit: jobs 21 to 25 of the viewer.</summary>
    public class HostTests
    {
        [Fact]
        public void WindowsHostsAreAskedAboutTheShownFile()
        {
            // The same full path must appear in the output of every host item, so one variable
            // serves all four checks.
            string p1 = Path.Combine(Ui.Folder(30), "p1.png");
            Ui.Run(() =>
            {
                var f = Ui.Viewer(p1);
                Assert.Contains(p1, Ui.Stdout(() => Ui.Click(f, "setAsWallpaperToolStripMenuItem")));
                string said = Ui.Stdout(() => Ui.Click(f, "infoToolStripMenuItem"));
                Assert.Contains("properties", said);
                Assert.Contains(p1, said);
                // The Explorer call is expected to carry the "/select, " switch before the path,
                // so Explorer opens the folder with the shown file selected rather than just
                // opening the folder.
                Assert.Contains("/select, " + p1, Ui.Stdout(() => Ui.Click(f, "openDirectoryInExplorerToolStripMenuItem"), 1500));
                Assert.Contains(p1, Ui.Stdout(() => Ui.Click(f, "paintToolStripMenuItem"), 1500));
                f.Close();
            });
        }

        [Fact]
        public void DropboxGetsTheImageInItsPublicFolderAndTheLinkIsCopied()
        {
            string dir = Ui.Folder(30);
            string config = Path.Combine(dir, "config"), dropbox = Path.Combine(dir, "Dropbox folder");
            Directory.CreateDirectory(Path.Combine(config, "Dropbox"));
            Directory.CreateDirectory(Path.Combine(dropbox, "public"));
            // host.db is written as two lines, the second being the Dropbox folder path in Base64.
            // The copy asserted further down lands in that folder's public subfolder, which shows
            // that the viewer reads the path from this line.
            File.WriteAllLines(Path.Combine(config, "Dropbox", "host.db"), new[] { "0", Convert.ToBase64String(Encoding.ASCII.GetBytes(dropbox)) });
            // XDG_CONFIG_HOME is pointed at the test's own config folder, so the host.db above is
            // the one that gets found.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            Ui.Run(() =>
            {
                Form1.Startup();
                // An empty DropboxID is the case that must end in the message asserted below,
                // before any copy is made.
                Form1.ini.IniWriteValue("settings", "DropboxID", "");
                var f = Ui.Viewer(Path.Combine(dir, "p1.png"));
                Ui.OnMessage(DialogResult.OK);
                Ui.Key(f, Keys.Control | Keys.D);
                Assert.Equal("You need to insert your Dropbox user ID in the settings first.", Ui.Messages.Last());

                // With an ID set, the link is built from the ID and the bare file name, as the
                // expected clipboard text shows.
                Form1.ini.IniWriteValue("settings", "DropboxID", "4711");
                Ui.Key(f, Keys.Control | Keys.D);
                Assert.True(File.Exists(Path.Combine(dropbox, "public", "p1.png")));
                Assert.Equal("https://dl.dropbox.com/u/4711/p1.png", Clipboard.GetText());
                f.Close();
            });
        }

        [Fact]
        public void SettingsDialogShowsAndKeepsEverySetting()
        {
            Ui.Run(() =>
            {
                var f = Ui.Viewer();
                // Both values are written before the dialog opens, so the first check inside the
                // handler shows that the dialog loads its fields from the ini.
                Form1.ini.IniWriteValue("settings", "compressionLevel", "55");
                Form1.ini.IniWriteValue("settings", "askSave", "true");
                Ui.On<Settings>(d =>
                {
                    Control level = d.Controls.Find("compressionLevel", true).Single();
                    Assert.Equal("55", level.Text);
                    level.Text = "70";
                    ((CheckBox)d.Controls.Find("askSave", true).Single()).Checked = false;
                    Ui.Ok(d);
                });
                Ui.Click(f, "settingsToolStripMenuItem");
                // Both edits must be in the ini after OK, with the checkbox stored as the
                // lowercase text false.
                Assert.Equal("70", Form1.ini.IniReadValue("settings", "compressionLevel"));
                Assert.Equal("false", Form1.ini.IniReadValue("settings", "askSave"));
                // compressionLevel is put back to 80, the default that the first-start test
                // expects, so later tests start from the default.
                Form1.ini.IniWriteValue("settings", "compressionLevel", "80");

                string about = null, help = null;
                // The text is gathered only from the dialog's direct child controls, joined with
                // spaces, so the version must be in one of them.
                Ui.On<About>(d => { about = string.Join(" ", d.Controls.Cast<Control>().Select(c => c.Text)); d.Close(); });
                Ui.Click(f, "aboutHelpToolStripMenuItem");
                Assert.Contains(Form1.VER, about);
                Ui.On<Help>(d => { help = string.Join(" ", d.Controls.Cast<Control>().Select(c => c.Text)); d.Close(); });
                Ui.Click(f, "keyboardShortcutsToolStripMenuItem");
                Assert.Contains("F11", help);
                f.Close();
            });
        }

        [Fact]
        public void UpdateCheckAsksOncePerDayWhenTheServerHasANewerVersion()
        {
            Ui.Run(() =>
            {
                Form1.Startup();
                Form1.ini.IniWriteValue("settings", "checkUpdate", "true");
                // updateTime holds a yyyyMMdd date; a date far in the past makes today a new day,
                // so the check must run.
                Form1.ini.IniWriteValue("settings", "updateTime", "20000101");
                // The message count is taken before the first window, so the second window can be
                // shown to add nothing.
                int asked = Ui.Messages.Count;
                Ui.OnMessage(DialogResult.No);
                var f = Ui.Viewer();
                string today = DateTime.Now.ToString("yyyyMMdd");
                // updateTime is rewritten to today's date when the check finishes, so that change
                // is the point to wait for before reading the message.
                Ui.WaitFor(() => Form1.ini.IniReadValue("settings", "updateTime") == today);
                Assert.Equal("An update is avaiable! Do you want to download it?", Ui.Messages.Last());
                f.Close();

                // A second window on the same day must not ask again: across both windows the
                // count grows by exactly one.
                f = Ui.Viewer();
                Ui.Pump(1000);
                Assert.Equal(asked + 1, Ui.Messages.Count);
                f.Close();
            });
        }

        [Fact]
        public void EveryWayOutClosesTheWindowAndRemovesTheArchivePages()
        {
            string dir = Ui.Folder(30);
            string book = Path.Combine(dir, "book.zip");
            using (var zip = ZipFile.Open(book, ZipArchiveMode.Create))
                zip.CreateEntryFromFile(Path.Combine(dir, "p1.png"), "p1.png");
            string pages = Path.Combine(dir, "pages");
            Ui.Run(() =>
            {
                Form1.Startup();
                // zip_path sets where archive pages are unpacked; one subfolder per opened archive
                // is expected there.
                Form1.ini.IniWriteValue("settings", "zip_path", pages);
                // Each of the four exits gets a fresh window with the archive dropped again, so
                // every exit is shown to clean up on its own.
                foreach (Action<Form1> exit in new Action<Form1>[] {
                    f => Ui.Key(f, Keys.Control | Keys.Q), f => Ui.Key(f, Keys.Control | Keys.W),
                    f => Ui.Key(f, Keys.Escape), f => Ui.Click(f, "exitToolStripMenuItem") })
                {
                    var f = Ui.Viewer();
                    // Form1_DragDrop is called with a FileDrop data object holding the archive
                    // path, the same payload a real drop carries.
                    Ui.Call(f, "Form1_DragDrop", f, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { book }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    Assert.Single(Directory.GetDirectories(pages));
                    exit(f);
                    Ui.Pump(100);
                    Assert.False(f.Visible);
                    // The unpacked folder must be gone after every way out, not only after the
                    // close button.
                    Assert.Empty(Directory.GetDirectories(pages));
                }
            });
        }
    }
}
