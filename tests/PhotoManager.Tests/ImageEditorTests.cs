/*
 * Drives frmImageEditor by calling its handlers through TestHost, with dialogs answered before the
 * click that opens them. The working image is read from the pictureBox field to check sizes and
 * pixels. The tests cover rotating, resetting, resizing, cropping, brightness, saving with a
 * backup, staying open after a failed save, dragging the crop box, and frmResize's pixel mode.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Branevik.PhotoManager.Forms;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class ImageEditorTests
    {
        private static Image WorkingImage(frmImageEditor editor)
        {
            return TestHost.Field<PictureBox>(editor, "pictureBox").Image;
        }

        private static void Click(frmImageEditor editor, string handler)
        {
            TestHost.Call(editor, handler, null, EventArgs.Empty);
        }

        [Fact]
        public void EditsChangeTheWorkingImageAndResetRestoresIt()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            using (frmImageEditor editor = new frmImageEditor())
            {
                // Setting FilePath loads the file as the working image.
                editor.FilePath = host.Image("edit.jpg", 300, 200);
                Assert.Equal(new Size(300, 200), WorkingImage(editor).Size);

                Click(editor, "btnTurnRight_Click");
                // Turning right swaps the sides: 300 by 200 becomes 200 by 300.
                Assert.Equal(new Size(200, 300), WorkingImage(editor).Size);

                Click(editor, "btnReset_Click");
                // Reset returns to the image as loaded, undoing the turn.
                Assert.Equal(new Size(300, 200), WorkingImage(editor).Size);

                // Fifty percent of 300 by 200 gives 150 by 100.
                TestHost.AnswerDialog<frmResize>(dialog =>
                {
                    TestHost.Field<NumericUpDown>(dialog, "widthPercentUpDown").Value = 50;
                    dialog.DialogResult = DialogResult.OK;
                });
                Click(editor, "btnResize_Click");
                Assert.Equal(new Size(150, 100), WorkingImage(editor).Size);

                Click(editor, "btnCrop_Click");
                Click(editor, "btnApplyCropChanges_Click");
                // The crop box starts as a square of 100 screen pixels at the top left.
                Size cropped = WorkingImage(editor).Size;
                Assert.Equal(cropped.Width, cropped.Height);
                Assert.True(cropped.Width < 100);

                // Pixel (5, 5) lies inside the cropped image, whose side is only known to be under
                // 100.
                Color before = ((Bitmap)WorkingImage(editor)).GetPixel(5, 5);
                TestHost.AnswerDialog<frmBrightnessContrastDialog>(dialog =>
                {
                    TestHost.Field<TrackBar>(dialog, "trkBrightness").Value = 50;
                    dialog.DialogResult = DialogResult.OK;
                });
                Click(editor, "btnBrightnessContrast_Click");
                Color after = ((Bitmap)WorkingImage(editor)).GetPixel(5, 5);
                // A brightness of 50 must raise both the red and green values of that pixel.
                Assert.True(after.R > before.R && after.G > before.G);
            }
        }

        [Fact]
        public void SaveWritesAJpegAndKeepsABackup()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            using (frmImageEditor editor = new frmImageEditor())
            {
                string path = host.Image("saved.png", 300, 200);
                // Backups go to IOUtility.TempFolderPath, so it is pointed at a folder under the
                // host's folder first.
                string backupFolder = Path.Combine(host.Folder, "backup");
                Classes.Utilities.IOUtility.TempFolderPath = Directory.CreateDirectory(backupFolder).FullName;
                editor.FilePath = path;
                Click(editor, "btnTurnLeft_Click");

                Click(editor, "btnSave_Click");

                // The file keeps its .png name but is written as JPEG at the turned 200 by 300
                // size, while the backup under the original name keeps the 300 by 200 original.
                using (Image saved = Image.FromFile(path))
                {
                    Assert.Equal(ImageFormat.Jpeg, saved.RawFormat);
                    Assert.Equal(new Size(200, 300), saved.Size);
                }
                using (Image backup = Image.FromFile(Path.Combine(backupFolder, "saved.png")))
                    Assert.Equal(new Size(300, 200), backup.Size);

                Click(editor, "btnTurnLeft_Click");
                Click(editor, "btnReset_Click");
                // After a save, reset returns to the saved image, so it is 200 by 300 again after
                // the second turn.
                Assert.Equal(new Size(200, 300), WorkingImage(editor).Size);

                // A save that fails on closing keeps the editor open with its edits.
                Classes.Utilities.IOUtility.TempFolderPath = Path.Combine(host.Folder, "missing");
                FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                // The message boxes are answered Yes, which asks for the save.
                using (TestHost.AnswerMessageBoxes(DialogResult.Yes))
                    TestHost.Call(editor, "frmImageEditor_FormClosing", null, closing);
                Assert.True(closing.Cancel);
            }
        }

        [Fact]
        public void DraggingACropCornerPastTheMinimumKeepsTheOppositeEdges()
        {
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            using (frmImageEditor editor = new frmImageEditor())
            {
                editor.FilePath = host.Image("crop.jpg", 300, 200);
                Click(editor, "btnCrop_Click");
                Control box = TestHost.Field<Control>(editor, "cropBoxPanel");
                // The box starts at 0, 0 with a size of 100 by 100.
                Assert.Equal(new Rectangle(0, 0, 100, 100), box.Bounds);

                foreach (string handler in new[] { "cropBoxPanel_MouseDown", "cropBoxPanel_MouseMove" })
                    TestHost.Call(editor, handler, box, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                // Dragging the top left corner from (1, 1) to (95, 95) would leave a 6 by 6 box.
                // It stops at 10 by 10, and the right and bottom edges stay at 100, so x and y
                // become 90.
                TestHost.Call(editor, "cropBoxPanel_MouseMove", box, new MouseEventArgs(MouseButtons.Left, 1, 95, 95, 0));

                Assert.Equal(new Rectangle(90, 90, 10, 10), box.Bounds);
            }
        }

        [Fact]
        public void ResizeInPixelsKeepsTheTypedSizeAndTheRatio()
        {
            using (frmResize dialog = new frmResize(800, 600))
            {
                TestHost.Field<RadioButton>(dialog, "radPixel").Checked = true;
                TestHost.Field<NumericUpDown>(dialog, "widthPixelsUpDown").Value = 250;

                Assert.Equal(250, dialog.ImageWidth);
                // Height follows the ratio: 250 × 600 / 800 = 187.5, shown as 188.
                Assert.Equal(188, dialog.ImageHeight);
            }
        }
    }
}
