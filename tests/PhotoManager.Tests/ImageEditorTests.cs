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
                editor.FilePath = host.Image("edit.jpg", 300, 200);
                Assert.Equal(new Size(300, 200), WorkingImage(editor).Size);

                Click(editor, "btnTurnRight_Click");
                Assert.Equal(new Size(200, 300), WorkingImage(editor).Size);

                Click(editor, "btnReset_Click");
                Assert.Equal(new Size(300, 200), WorkingImage(editor).Size);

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

                Color before = ((Bitmap)WorkingImage(editor)).GetPixel(5, 5);
                TestHost.AnswerDialog<frmBrightnessContrastDialog>(dialog =>
                {
                    TestHost.Field<TrackBar>(dialog, "trkBrightness").Value = 50;
                    dialog.DialogResult = DialogResult.OK;
                });
                Click(editor, "btnBrightnessContrast_Click");
                Color after = ((Bitmap)WorkingImage(editor)).GetPixel(5, 5);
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
                string backupFolder = Path.Combine(host.Folder, "backup");
                Classes.Utilities.IOUtility.TempFolderPath = Directory.CreateDirectory(backupFolder).FullName;
                editor.FilePath = path;
                Click(editor, "btnTurnLeft_Click");

                Click(editor, "btnSave_Click");

                using (Image saved = Image.FromFile(path))
                {
                    Assert.Equal(ImageFormat.Jpeg, saved.RawFormat);
                    Assert.Equal(new Size(200, 300), saved.Size);
                }
                using (Image backup = Image.FromFile(Path.Combine(backupFolder, "saved.png")))
                    Assert.Equal(new Size(300, 200), backup.Size);

                Click(editor, "btnTurnLeft_Click");
                Click(editor, "btnReset_Click");
                Assert.Equal(new Size(200, 300), WorkingImage(editor).Size);
            }
        }
    }
}
