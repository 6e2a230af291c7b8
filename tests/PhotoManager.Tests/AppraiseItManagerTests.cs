/*
 * Exercises AppraiseItManager against a report file that TestHost writes from "key=value" lines.
 * Initialization marks the addenda named in ListPhotoAddenda and fills their frames' image paths
 * and caption cells. UpdateReportData rereads the file, and TransferToAppraisal writes edited
 * addenda back, which the tests read again with host.Report(). Each test builds its own host
 * inside a using block, so the report and files it makes go when the block ends. SampleReport is
 * shared, so tests that need a variant clone it and replace entries by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Branevik.Lib.Tra.TraOleNet;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Properties;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class AppraiseItManagerTests
    {
        /// <summary>
        /// Positions matter: entry 1 is the major form line, entry 2 the subject street and entry 7
        /// the only image line, and other tests replace these by index.
        /// </summary>
        private static readonly string[] SampleReport =
        {
            "ListPhotoAddenda=SUBPHOTO;sp_46_13",
            "MajorForm=1004",
            "Cell.1004.SubjectStreetAddress=12 Elm Street",
            "Cell.1004.SubjectSecondLineAddress=Springfield, IL",
            "Comp.SalesComp.2.Address=7 Birch Lane",
            "Comp.SalesComp.2.Location=Chatham, IL",
            "Comp.RentalComp.2.Address=9 Rental Row",
            "Image.SubjectFront=/photos/front.jpg",
        };

        [Fact]
        public void InitMarksOnlyTheListedAddendaAndReadsTheirData()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                // The list holds "SUBPHOTO" in upper case, yet the lower-case name is marked, so
                // addenda names are matched without regard to case.
                Assert.True(host.Addendum("subphoto").IsInReport);
                Assert.True(host.Addendum("sp_46_13").IsInReport);
                // addphoto is not in the list, so it stays unmarked.
                Assert.False(host.Addendum("addphoto").IsInReport);
                Assert.Equal("1004", host.Manager.MajorFormId);

                // Frame 0 of subphoto takes its image from Image.SubjectFront and its two cells
                // from the 1004 subject address lines.
                CAppraisalPhotoFrame front = host.Addendum("subphoto").Frames[0];
                Assert.Equal("/photos/front.jpg", front.CurrentFrameImagePath);
                Assert.Equal("12 Elm Street", front.Cells[0].Text);
                Assert.Equal("Springfield, IL", front.Cells[1].Text);

                // Frame 1 of sp_46_13 is the second comparable, read from the Comp.SalesComp.2
                // lines while the major form is 1004.
                CAppraisalPhotoFrame comp2 = host.Addendum("sp_46_13").Frames[1];
                Assert.Equal("7 Birch Lane", comp2.Cells[0].Text);
                Assert.Equal("Chatham, IL", comp2.Cells[1].Text);
            }
        }

        [Theory]
        [InlineData("ER5")]
        [InlineData("ER6")]
        public void RentalMajorFormsReadComparablesFromTheRentalGrid(string majorForm)
        {
            // Cloning keeps SampleReport unchanged for the other tests; only the form line is
            // replaced.
            string[] report = (string[])SampleReport.Clone();
            report[1] = "MajorForm=" + majorForm;
            using (TestHost host = new TestHost(report))
            {
                CAppraisalPhotoFrame comp2 = host.Addendum("sp_46_13").Frames[1];
                // With ER5 or ER6 the address comes from Comp.RentalComp.2. There is no rental
                // location line, so the second cell is empty rather than taking the sales grid's
                // "Chatham, IL".
                Assert.Equal("9 Rental Row", comp2.Cells[0].Text);
                Assert.Equal("", comp2.Cells[1].Text);
            }
        }

        [Fact]
        public void FrameDescriptionAddendaReadTheirCells()
        {
            // AddPhoto2Caption under Cell.addphoto fills frame 1, cell 0.
            using (TestHost host = new TestHost("ListPhotoAddenda=addphoto", "Cell.addphoto.AddPhoto2Caption=Kitchen"))
            {
                Assert.Equal("Kitchen", host.Addendum("addphoto").Frames[1].Cells[0].Text);
                // This report names neither form 1004 nor sp_46_13 and reads as not 3X5, while
                // SampleReport reads as 3X5.
                Assert.False(host.Manager.IsReport3X5);
            }
        }

        [Fact]
        public void InitThrowsWhenTheDictionaryIsMissing()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                // The dictionary must lie in the manager's AppDir under this name. It is moved
                // aside rather than deleted, so the finally block can put it back for the other
                // tests.
                string dictionary = Path.Combine(host.Manager.AppDir, "PhotoAddenda.xml");
                string moved = dictionary + ".moved";
                File.Move(dictionary, moved);
                try
                {
                    // A fresh manager is used because the host's manager is already initialized.
                    Assert.Throws<FileNotFoundException>(() => new AppraiseItManager().InitAppraiseItManager(host.Toolkit));
                }
                finally
                {
                    File.Move(moved, dictionary);
                }
            }
        }

        [Fact]
        public void RefreshSeesTheReportChangedByHandAndTransferKeepsTheOtherLines()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                string photo = host.Image("other.jpg", 40, 30);
                string[] report = (string[])SampleReport.Clone();
                // Replacing index 2 changes the street to 14. Replacing index 7 drops the
                // Image.SubjectFront line and adds a Comp2 image.
                report[2] = "Cell.1004.SubjectStreetAddress=14 Elm Street";
                report[7] = "Image.Comp2=" + photo;
                File.WriteAllLines(host.ReportPath, report);

                // The file changed on disk after the host started, so the asserts below hold only
                // if this call rereads it.
                host.Manager.UpdateReportData(host.Toolkit);

                // Comp2 maps to frame 1 of sp_46_13.
                Assert.Equal(photo, host.Addendum("sp_46_13").Frames[1].CurrentFrameImagePath);
                Assert.Equal("14 Elm Street", host.Addendum("subphoto").Frames[0].Cells[0].Text);

                host.Addendum("sp_46_13").HasBeenEdited = true;
                // Only edited addenda are written, so the flag is set first; false sends the photo
                // without an optimized copy.
                host.Manager.TransferToAppraisal(host.Toolkit, false);

                Dictionary<string, string> written = host.Report();
                Assert.Equal("14 Elm Street", written["Cell.1004.SubjectStreetAddress"]);
                // Bytes are compared rather than paths, because the written path may point to a
                // copy of the photo.
                Assert.Equal(File.ReadAllBytes(photo), File.ReadAllBytes(written["Image.Comp2"]));
            }
        }

        [Fact]
        public void TransferWritesOnlyEditedAddendaAndTheReportKeepsItsCopyOverARestart()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                string photo = host.Image("comp1.jpg", 40, 30);
                // subphoto frame 1 gets a photo, but subphoto is not marked edited, so no
                // Image.SubjectRear line may appear.
                host.Addendum("subphoto").Frames[1].CurrentFrameImagePath = photo;
                host.Addendum("sp_46_13").Frames[0].CurrentFrameImagePath = photo;
                host.Addendum("sp_46_13").HasBeenEdited = true;

                host.Manager.TransferToAppraisal(host.Toolkit, true);

                Dictionary<string, string> report = host.Report();
                Assert.False(report.ContainsKey("Image.SubjectRear"));
                // Lines of unedited addenda keep their original values.
                Assert.Equal("/photos/front.jpg", report["Image.SubjectFront"]);

                // The next start empties the program's temporary folders, then reads the report.
                AppraiseItManager restarted = new AppraiseItManager();
                ImageManipulation.Initialize(ref restarted);
                ImageManipulation.DeleteFolder(restarted.TempImageFolder);
                using (TraToolkit toolkit = new TraToolkit())
                    restarted.InitAppraiseItManager(toolkit);

                // After a restart the frame's path must equal what the transfer wrote, and the
                // file must still exist, so the written copy lies outside the emptied temp image
                // folder.
                string kept = restarted.AvailablePhotographAddenda.Find(a => a.Formname == "sp_46_13").Frames[0].CurrentFrameImagePath;
                Assert.Equal(report["Image.Comp1"], kept);
                Assert.True(File.Exists(kept));
            }
        }

        [Fact]
        public void TransferSendsA1024WideJpegCopyWhenOptimizing()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                // A 2048 by 1536 image scaled to 1024 wide keeps its 4:3 ratio: 1536 × 1024 / 2048
                // = 768.
                string photo = host.Image("big.png", 2048, 1536);
                CAppraisalPhotoFrame frame = host.Addendum("sp_46_13").Frames[0];
                frame.CurrentFrameImagePath = photo;
                // A GIF is read with a palette.
                host.Addendum("sp_46_13").Frames[1].CurrentFrameImagePath = host.Image("small.gif", 200, 100);
                host.Addendum("sp_46_13").HasBeenEdited = true;

                // true asks for optimized copies.
                host.Manager.TransferToAppraisal(host.Toolkit, true);

                string sent = host.Report()["Image.Comp1"];
                Assert.NotEqual(photo, sent);
                // The report gets a new file, not the PNG, and the frame's current path now holds
                // the same bytes as that file; the original stays on disk.
                Assert.Equal(File.ReadAllBytes(frame.CurrentFrameImagePath), File.ReadAllBytes(sent));
                using (Image image = Image.FromFile(sent))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
                    Assert.Equal(new Size(1024, 768), image.Size);
                }
                using (Image image = Image.FromFile(host.Report()["Image.Comp2"]))
                    Assert.Equal(new Size(1024, 512), image.Size);
                Assert.True(File.Exists(photo));
            }
        }

        [Fact]
        public void TransferClearsTheImageOfAFrameWhoseFileIsMissing()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                // Frame 0 of subphoto still holds /photos/front.jpg, which does not exist on disk.
                host.Addendum("subphoto").HasBeenEdited = true;

                host.Manager.TransferToAppraisal(host.Toolkit, false);

                // A missing file is written as an empty image value, not as the old path.
                Assert.Equal("", host.Report()["Image.SubjectFront"]);
            }
        }

        [Fact]
        public void TransferWritesCaptionsOnlyForComparablesAndSkipsEmptyOnes()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                host.Addendum("subphoto").HasBeenEdited = true;
                host.Addendum("sp_46_13").HasBeenEdited = true;
                // Changing the comparable's first cell changes what is written as Comp1Address.
                host.Addendum("sp_46_13").Frames[0].Cells[0].Text = "40 Oak Avenue";

                host.Manager.TransferToAppraisal(host.Toolkit, false);

                Dictionary<string, string> report = host.Report();
                // Comparable captions go out as Cell.sp_46_13.Comp{n}Address, and Comp2 keeps the
                // address read at start.
                Assert.Equal("40 Oak Avenue", report["Cell.sp_46_13.Comp1Address"]);
                Assert.Equal("7 Birch Lane", report["Cell.sp_46_13.Comp2Address"]);
                // Comp1's location cell is empty, so no line is written for it. subphoto's cells
                // are not written at all, even though that addendum was edited.
                Assert.False(report.ContainsKey("Cell.sp_46_13.Comp1Location"));
                Assert.False(report.ContainsKey("Cell.subphoto.SubjectFrontLine1"));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PhotographDescriptionsAddTheCustomFileSorted(bool group)
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                // The flag lives in the shared Settings.Default and picks the folder of the custom
                // descriptions file.
                Settings.Default.UseGroupPhotoDescriptions = group;
                string file = host.Manager.CustomPhotoDescriptionsFilePath;
                // With the group flag on the file is in the user's DataDir; with it off it is in
                // ADDONS\IMAGEMANAGER under AppDir.
                Assert.Equal(group ? host.Manager.DataDir : Path.Combine(host.Manager.AppDir, "ADDONS", "IMAGEMANAGER"), Path.GetDirectoryName(file));
                // The group file lies in the user's data folder, so what it held is put back after.
                string saved = File.Exists(file) ? File.ReadAllText(file) : null;
                // The blank middle line checks that empty entries are dropped.
                File.WriteAllLines(file, new[] { "Attic", "", "Zoning Map" });
                try
                {
                    // The custom lines are merged with built-in ones such as "Kitchen" and sorted,
                    // so "Attic" comes first and "Zoning Map" last.
                    List<string> descriptions = host.Manager.PhotographDescriptions;

                    Assert.Equal("Attic", descriptions[0]);
                    Assert.Equal("Zoning Map", descriptions[descriptions.Count - 1]);
                    Assert.Contains("Kitchen", descriptions);
                    Assert.DoesNotContain("", descriptions);
                }
                finally
                {
                    // A file that did not exist before is removed rather than left behind.
                    if (saved == null)
                        File.Delete(file);
                    else
                        File.WriteAllText(file, saved);
                }
            }
        }

        [Fact]
        public void FrameDescriptionsAndThe3X5Report()
        {
            using (TestHost host = new TestHost(SampleReport))
            {
                // An unknown frame name yields an empty string.
                Assert.Equal("Rear of Subject", host.Manager.GetPhotographFrameDescription("SubjectRear"));
                Assert.Equal("", host.Manager.GetPhotographFrameDescription("NoSuchFrame"));
                // The form is matched case-insensitively when marking, but exactly here.
                Assert.True(host.Manager.IsReport3X5);
            }
        }
    }
}
