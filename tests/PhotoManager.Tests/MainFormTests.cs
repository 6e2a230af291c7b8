/*
 * Tests program start and frmMain through TestHost. Start is covered by the splash screen building
 * the main form and a second start beside a running one. The main form is covered by loading a
 * folder into sorted, paged thumbnails, deleting selected photos by menu and by key, dropping an
 * addenda frame on the thumbnail panel, and searching report folders by address. Controls are
 * reached by field name and handlers are called by name, so renaming either breaks these tests.
 * Settings.Default values are set before the main form is made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Controls;
using Branevik.PhotoManager.Controls.UserControls;
using Branevik.PhotoManager.Forms;
using Branevik.PhotoManager.Properties;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Returns the file names of the thumbnails now shown, in display order.
        /// </summary>
        private static List<string> ThumbnailNames(frmMain form)
        {
            WindowsThumbnailPanel panel = TestHost.Field<WindowsThumbnailPanel>(form, "windowsThumbnailPanel1");
            return TestHost.Field<FlowLayoutPanel>(panel, "flowLayoutPanelMain").Controls.Cast<WindowsThumbnail>()
                .Select(thumbnail => Path.GetFileName(thumbnail.ImageLocation)).ToList();
        }

        [Fact]
        public void TheSplashConnectsToTheHostAndBuildsTheMainForm()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda=subphoto"))
            using (frmSplashScreen splash = new frmSplashScreen())
            {
                TestHost.AllowNewDesktopItem();
                splash.Initialize(host.Manager);

                // Run returns when the splash closes. OK means it finished, and ApplicationForm
                // hands the built form to the test, which disposes it.
                Application.Run(splash);

                Assert.Equal(DialogResult.OK, splash.DialogResult);
                using (Form main = splash.ApplicationForm)
                    Assert.IsType<frmMain>(main);
            }
        }

        [Fact]
        public void ASecondStartLeavesTheTempImagesOfTheRunningOne()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            using (Mutex running = new Mutex(true, "896F0009-9856-46fb-AC7F-B6E8AF66F113"))
            {
                string working = Path.Combine(host.Manager.TempImageFolder, "working.jpg");
                // One file in the temp image folder and one at a new temp file path stand for the
                // running instance's images, and both must survive the second start.
                string optimized = ImageManipulation.CreateNewTempFilePath();
                File.WriteAllText(working, "");
                File.WriteAllText(optimized, "");
                try
                {
                    // Message boxes that Main shows are answered OK so that it returns.
                    using (TestHost.AnswerMessageBoxes(DialogResult.OK))
                        Program.Main(new string[0]);

                    Assert.True(File.Exists(working));
                    Assert.True(File.Exists(optimized));
                }
                finally
                {
                    File.Delete(working);
                    File.Delete(optimized);
                    running.ReleaseMutex();
                }
            }
        }

        [Fact]
        public void AFolderLoadsItsImagesInTheChosenOrderAndIntoHistory()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            {
                string folder = Directory.CreateDirectory(Path.Combine(host.Folder, "photos")).FullName;
                File.WriteAllBytes(Path.Combine(folder, "small.jpg"), new byte[10]);
                File.WriteAllBytes(Path.Combine(folder, "large.png"), new byte[90]);
                File.WriteAllBytes(Path.Combine(folder, "notes.txt"), new byte[900]);
                // Sorting by size descending puts large.png (90 bytes) before small.jpg (10).
                // notes.txt, though the largest, is left out as not an image.
                Settings.Default.SortBy_Option = "Size";
                Settings.Default.SortBy_Ascending = false;
                using (frmMain form = host.MainForm())
                {
                    // The second argument is stored after a "|" in LastUsedDirectory, and the
                    // folder is added to the history box.
                    TestHost.Call(form, "ChangeDirectory", folder, "/\\/tmp\\photos");

                    Assert.Equal(new[] { "large.png", "small.jpg" }, ThumbnailNames(form));
                    Assert.Contains(folder, TestHost.Field<ComboBox>(form, "cbRecentHistory").Items.Cast<string>());
                    Assert.Equal(folder + "|/\\/tmp\\photos", Settings.Default.LastUsedDirectory);
                }
            }
        }

        [Fact]
        public void FoldersWithMoreFilesThanAPageArePagedByTheCurrentCount()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            {
                foreach (string name in new[] { "a.jpg", "b.jpg", "c.jpg" })
                    host.Image("photos/" + name, 10, 10);
                // Two per page over three files gives two pages: a and b, then c.
                Settings.Default.ThumbnailViewMaxCount = 2;
                using (frmMain form = host.MainForm())
                {
                    TestHost.Call(form, "ChangeDirectory", Path.Combine(host.Folder, "photos"), "/");
                    WindowsThumbnailPanel panel = TestHost.Field<WindowsThumbnailPanel>(form, "windowsThumbnailPanel1");
                    WindowsThumbnailPanelPageTurner turner = TestHost.Field<WindowsThumbnailPanelPageTurner>(panel, "windowsThumbnailPanelPageTurner1");
                    Assert.Equal(new[] { "a.jpg", "b.jpg" }, ThumbnailNames(form));
                    Assert.Equal(2, turner.TotalPages);

                    TestHost.Call(turner, "btnNext_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "c.jpg" }, ThumbnailNames(form));

                    // Pages are counted from 1, and Next on the last page leaves CurrentPage at 2.
                    TestHost.Call(turner, "btnNext_Click", null, EventArgs.Empty);
                    Assert.Equal(2, turner.CurrentPage);
                    TestHost.Call(turner, "btnPrevious_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "a.jpg", "b.jpg" }, ThumbnailNames(form));

                    // Turning the page disposes the thumbnails of the page before.
                    List<Control> firstPage = TestHost.Field<FlowLayoutPanel>(panel, "flowLayoutPanelMain").Controls.Cast<Control>().ToList();
                    TestHost.Call(turner, "btnNext_Click", null, EventArgs.Empty);
                    Assert.All(firstPage, thumbnail => Assert.True(thumbnail.IsDisposed));
                    // A list of files shown from the second page starts again at the first.
                    panel.LoadFileList(Directory.GetFiles(Path.Combine(host.Folder, "photos")).OrderBy(file => file).ToList());
                    Assert.Equal(new[] { "a.jpg", "b.jpg" }, ThumbnailNames(form));

                    // Raising the count in the Settings view shows the folder on one page, in a
                    // new panel; the old one disposes its thumbnails.
                    List<Control> shown = TestHost.Field<FlowLayoutPanel>(panel, "flowLayoutPanelMain").Controls.Cast<Control>().ToList();
                    uc_Settings settings = TestHost.Field<uc_Settings>(form, "_SettingsControl");
                    TestHost.Field<NumericUpDown>(settings, "numThumbnailCount").Value = 5;
                    Assert.All(shown, thumbnail => Assert.True(thumbnail.IsDisposed));
                    panel = TestHost.Field<WindowsThumbnailPanel>(form, "windowsThumbnailPanel1");
                    Assert.Equal(new[] { "a.jpg", "b.jpg", "c.jpg" }, ThumbnailNames(form));
                    // Five per page fits all three files, so the new panel's page turner is
                    // hidden.
                    Assert.False(TestHost.Field<WindowsThumbnailPanelPageTurner>(panel, "windowsThumbnailPanelPageTurner1").Visible);
                }
            }
        }

        [Fact]
        public void DeleteTakesOnlyTheSelectedPhotosThatAreShown()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            {
                string a = host.Image("photos/a.jpg", 10, 10);
                string b = host.Image("photos/b.jpg", 10, 10);
                using (frmMain form = host.MainForm())
                {
                    form.Show();
                    TestHost.Call(form, "ChangeDirectory", Path.GetDirectoryName(a), "/");
                    WindowsThumbnailPanel panel = TestHost.Field<WindowsThumbnailPanel>(form, "windowsThumbnailPanel1");
                    WindowsThumbnail first = (WindowsThumbnail)TestHost.Field<FlowLayoutPanel>(panel, "flowLayoutPanelMain").Controls[0];
                    // SelectThumbnail selects a, and the menu delete asks through
                    // frmDeleteFileDialog, answered Yes.
                    first.SelectThumbnail();
                    TestHost.AnswerDialog<frmDeleteFileDialog>(dialog => dialog.DialogResult = DialogResult.Yes);
                    TestHost.Call(first, "deleteToolStripMenuItem_Click", null, EventArgs.Empty);
                    Assert.False(File.Exists(a));

                    // The deleted photo's thumbnail is hidden but still selected.
                    bool asked = false;
                    using (TestHost.AnswerDialog<frmDeleteFileDialog>(dialog => { asked = true; dialog.DialogResult = DialogResult.No; }))
                        TestHost.Call(form, "ProcessCmdKey", new Message(), Keys.Delete);
                    Assert.False(asked);

                    // Control+A selects the shown thumbnails, so b is now selected.
                    TestHost.Call(form, "ProcessCmdKey", new Message(), Keys.Control | Keys.A);
                    // Delete typed in the history box edits its text.
                    ComboBox history = TestHost.Field<ComboBox>(form, "cbRecentHistory");
                    using (TestHost.AnswerDialog<frmDeleteFileDialog>(dialog => { asked = true; dialog.DialogResult = DialogResult.No; }))
                        TestHost.Call(form, "ProcessCmdKey", Message.Create(history.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero), Keys.Delete);
                    Assert.False(asked);

                    TestHost.AnswerDialog<frmDeleteFileDialog>(dialog => dialog.DialogResult = DialogResult.Yes);
                    // Without that message, Delete reaches the selected b and removes it.
                    TestHost.Call(form, "ProcessCmdKey", new Message(), Keys.Delete);
                    Assert.False(File.Exists(b));
                }
            }
        }

        [Fact]
        public void AFrameDroppedOnTheFolderAddsItsCopy()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda=addphoto"))
            {
                // The "photos/" prefix puts the file in a subfolder of the host's folder; the
                // frame's photo lies in a separate folder.
                string folder = Path.GetDirectoryName(host.Image("photos/a.jpg", 10, 10));
                string framePhoto = host.Image("frame/dropped.jpg", 10, 10);
                using (frmMain form = host.MainForm())
                using (PhotoAddendaFrameEx frame = new PhotoAddendaFrameEx(host.Manager))
                {
                    TestHost.Call(form, "ChangeDirectory", folder, "/");
                    frame.ImageLocation = framePhoto;
                    WindowsThumbnailPanel panel = TestHost.Field<WindowsThumbnailPanel>(form, "windowsThumbnailPanel1");

                    // Dropping a frame whose photo lies elsewhere copies the file into the shown
                    // folder under its own name and adds its thumbnail at the end.
                    TestHost.Call(panel, "flowLayoutPanelMain_DragDrop", null,
                        new DragEventArgs(new DataObject(frame), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                    WindowsThumbnail added = TestHost.Field<FlowLayoutPanel>(panel, "flowLayoutPanelMain").Controls.Cast<WindowsThumbnail>().Last();
                    Assert.Equal(Path.Combine(folder, "dropped.jpg"), added.ImageLocation);
                    Assert.True(File.Exists(added.ImageLocation));
                }
            }
        }

        [Fact]
        public void SearchFindsOldReportsByAddressAndShowsTheirPhotos()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            {
                // The data folder is the user's, so the test's reports carry a number of their own.
                string number = Guid.NewGuid().ToString("N");
                string elm = Path.Combine(host.Manager.DataDir, number + " Elm Street Springfield IL 62701");
                string oak = Path.Combine(host.Manager.DataDir, number + " Oak Avenue Springfield IL 62702");
                Directory.CreateDirectory(elm);
                Directory.CreateDirectory(oak);
                File.WriteAllText(Path.Combine(elm, "SubjectRear.jpg"), "");
                File.WriteAllText(Path.Combine(elm, "SubjectFront.JPG"), "");
                File.WriteAllText(Path.Combine(elm, "notes.txt"), "");
                try
                {
                    using (frmMain form = host.MainForm())
                    {
                        uc_Search search = TestHost.Field<uc_Search>(form, "_SearchControl");
                        ListBox results = TestHost.Field<ListBox>(search, "lstResults");
                        // Street and city are matched without regard to case, and the Oak folder
                        // differs in its street, so it is not listed.
                        TestHost.Field<TextBox>(search, "txtStreet").Text = number.ToUpper() + " elm street";
                        TestHost.Field<TextBox>(search, "txtCity").Text = "SPRINGFIELD";
                        TestHost.Call(search, "btnSearch_Click", null, EventArgs.Empty);

                        Assert.Equal(new[] { Path.GetFileName(elm) }, results.Items.Cast<string>());

                        // Selecting a result loads that folder's images: the two JPEG names in
                        // name order, without notes.txt.
                        results.SelectedIndex = 0;

                        Assert.Equal(new[] { "SubjectFront.JPG", "SubjectRear.jpg" }, ThumbnailNames(form));
                        WindowsThumbnailPanel panel = TestHost.Field<WindowsThumbnailPanel>(form, "windowsThumbnailPanel1");
                        // The first thumbnail's text is the frame description for its name,
                        // SubjectFront.
                        Assert.Equal("Front of Subject", TestHost.Field<FlowLayoutPanel>(panel, "flowLayoutPanelMain").Controls[0].Text);

                        TestHost.Field<TextBox>(search, "txtStreet").Text = "";
                        TestHost.Field<TextBox>(search, "txtCity").Text = "";
                        // Empty fields match every report folder, so both test folders appear
                        // among any others in the data folder.
                        TestHost.Call(search, "btnSearch_Click", null, EventArgs.Empty);
                        Assert.Contains(Path.GetFileName(oak), results.Items.Cast<string>());
                        Assert.Contains(Path.GetFileName(elm), results.Items.Cast<string>());
                    }
                }
                finally
                {
                    // The folders lie in the user's DataDir, so they are removed whatever the
                    // asserts did.
                    Directory.Delete(elm, true);
                    Directory.Delete(oak, true);
                }
            }
        }
    }
}
