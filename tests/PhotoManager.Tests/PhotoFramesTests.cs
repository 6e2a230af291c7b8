/*
 * These tests drive the photo addenda panel of the main form by reflection through TestHost.
 * ShowAddendum runs the panel's load handler, picks an addendum by its title and returns the flow
 * panel that holds that addendum's frames. Each test then calls a private handler of a frame
 * directly: the drop handler, the clear handler or the add-description handler. Afterwards it
 * checks both the frame control and the CAppraisalPhotoAddendum held by the host's manager. The
 * asserts show that the frame at index n in the panel matches Frames[n] in the addendum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Controls;
using Branevik.PhotoManager.Properties;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class PhotoFramesTests
    {
        /// <summary>
        /// The photo addenda panel of the main form, showing the addendum with that title.
        /// </summary>
        private static FlowLayoutPanel ShowAddendum(frmMain form, string title)
        {
            PhotoAddendaPanel panel = TestHost.Field<PhotoAddendaPanel>(form, "_PhotoFrames");
            // The load handler is called by reflection, and before the title is chosen, because
            // most of these tests never show the form.
            TestHost.Call(panel, "PhotoAddendaPanel_Load", null, EventArgs.Empty);
            TestHost.Field<ComboBox>(panel, "cbPhotoAddendaTitle").SelectedItem = title;
            return TestHost.Field<FlowLayoutPanel>(panel, "flowLayoutPanelPhotoFrames");
        }

        private static DragEventArgs Drop(object data)
        {
            // The given object is wrapped in a DataObject, with zero key state and coordinates,
            // and Copy as both the allowed and the chosen effect.
            return new DragEventArgs(new DataObject(data), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        }

        /// <summary>
        /// The test runs once per row, pairing an addendum form name with the recycle setting that
        /// the asserts depend on.
        /// </summary>
        [Theory]
        [InlineData("sp_46_13", false)]
        [InlineData("addphoto", true)]
        public void ADroppedThumbnailIsCopiedIntoTempImagesAndReachesTheAddendum(string formName, bool recycle)
        {
            using (TestHost host = new TestHost("ListPhotoAddenda=sp_46_13;addphoto"))
            using (frmMain form = host.MainForm())
            using (WindowsThumbnail thumbnail = new WindowsThumbnail())
            {
                Settings.Default.AutomaticallyRecycleImages = recycle;
                // This writes a 20 by 10 JPEG under the host folder, and its length is read before
                // the drop so the copy can be compared by size.
                string photo = host.Image("photos/house.jpg", 20, 10);
                long length = new FileInfo(photo).Length;
                thumbnail.SetImage(photo);
                CAppraisalPhotoAddendum addendum = host.Addendum(formName);
                // The second frame, Controls[1], is checked against Frames[1] of the same addendum
                // at the end.
                Control frame = ShowAddendum(form, addendum.Title).Controls[1];

                // The handler gets the frame as sender and the thumbnail wrapped in a DataObject.
                TestHost.Call(frame, "Control_DragDrop", frame, Drop(thumbnail));

                string copy = ((IPhotoAddendaFrame)frame).ImageLocation;
                Assert.Equal(host.Manager.TempImageFolder, Path.GetDirectoryName(copy));
                Assert.Equal(length, new FileInfo(copy).Length);
                Assert.Equal(copy, addendum.Frames[1].CurrentFrameImagePath);
                Assert.True(addendum.HasBeenEdited);
                // Editing the addendum marks it as edited but does not set HasSavedChanges.
                Assert.False(Settings.Default.HasSavedChanges);
                // With recycle true the source photo is gone and the thumbnail is not marked as
                // used; with false both remain.
                Assert.Equal(!recycle, File.Exists(photo));
                Assert.Equal(!recycle, thumbnail.HasThumbnailBeenUsed);
            }
        }
    
        [Fact]
        public void ClearingAFrameEmptiesItsPhotoInTheAddendum()
        {
            // The second report line gives the rear subject photo, which the asserts find in frame
            // 1 of the addendum titled "Subject Photos".
            using (TestHost host = new TestHost("ListPhotoAddenda=subphoto;addphoto", "Image.SubjectRear=/photos/rear.jpg"))
            using (frmMain form = host.MainForm())
            {
                form.Show();
                FlowLayoutPanel frames = ShowAddendum(form, "Subject Photos");
                PhotoAddendaFrame frame = (PhotoAddendaFrame)frames.Controls[1];
                Assert.Equal("/photos/rear.jpg", frame.ImageLocation);

                // The clear handler runs by reflection with no sender.
                TestHost.Call(frame, "clearPhotoToolStripMenuItem_Click", null, EventArgs.Empty);

                // A cleared frame holds an empty string, not null.
                Assert.Equal("", host.Addendum("subphoto").Frames[1].CurrentFrameImagePath);
                Assert.True(host.Addendum("subphoto").HasBeenEdited);

                // Emptied captions show again once they have text.
                frame.Line1 = "";
                frame.Line1 = "Back yard";
                frame.Line2 = "";
                frame.Line2 = "From the north";
                Assert.True(TestHost.Field<Label>(frame, "lblLine1").Visible);
                Assert.True(TestHost.Field<Label>(frame, "lblLine2").Visible);

                // Showing another addendum disposes the frames of this one.
                List<Control> shown = frames.Controls.Cast<Control>().ToList();
                // The controls were copied into a list first, so they can still be checked after
                // they leave the panel.
                ShowAddendum(form, "Additional Photos");
                Assert.All(shown, control => Assert.True(control.IsDisposed));
            }
        }

        [Fact]
        public void SavingACaptionAddsItToEveryFramesList()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda=addphoto"))
            using (frmMain form = host.MainForm())
            {
                FlowLayoutPanel frames = ShowAddendum(form, "Additional Photos");
                // For this addendum the frames are PhotoAddendaFrameEx, whose second line also
                // edits the first cell of its frame.
                PhotoAddendaFrameEx first = (PhotoAddendaFrameEx)frames.Controls[0];
                // The descriptions file is deleted in the finally block so a saved caption does
                // not carry into later runs.
                string file = host.Manager.CustomPhotoDescriptionsFilePath;
                try
                {
                    first.Line2 = "Basement";
                    Assert.Equal("Basement", host.Addendum("addphoto").Frames[0].Cells[0].Text);

                    TestHost.Call(first, "btnAddPhotoDescription_Click", null, EventArgs.Empty);

                    // The file holds just the one saved caption.
                    Assert.Equal(new[] { "Basement" }, File.ReadAllLines(file));
                    // Frame 2 is checked to show that the caption reaches the lists of frames
                    // other than the one that saved it.
                    ComboBox otherList = TestHost.Field<ComboBox>(frames.Controls[2], "ddlLine2");
                    Assert.Contains("Basement", otherList.Items.Cast<string>());
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
