/*
 * Tests IOUtility's file listing, deleting and unique path helpers. Each test gets a new folder
 * under the system temp path, made by the constructor and removed with its contents by Dispose.
 * Write gives each file zero bytes of a chosen size and sets both its creation and write times, so
 * the size and date orders are known beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Properties;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class IOUtilityTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "pm-io-" + Guid.NewGuid().ToString("N"));

        public IOUtilityTests()
        {
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        private string Write(string name, int size, int minutesAgo)
        {
            string path = Path.Combine(m_Folder, name);
            File.WriteAllBytes(path, new byte[size]);
            // Both times are set because the date sorts tested below read them separately.
            File.SetCreationTime(path, DateTime.Now.AddMinutes(-minutesAgo));
            File.SetLastWriteTime(path, DateTime.Now.AddMinutes(-minutesAgo));
            return path;
        }

        private List<string> Names(IOUtility.FileSortOption option, bool ascending)
        {
            return IOUtility.GetFiles(m_Folder, Resources.Filter_ImageFileType, option, ascending).ConvertAll(Path.GetFileName);
        }

        [Fact]
        public void GetFilesKeepsImageExtensionsIgnoringCaseInEachOrder()
        {
            Write("b.JPG", 30, 10);
            Write("a.png", 20, 5);
            Write("c.tiff", 10, 20);
            Write("notes.txt", 5, 1);
            Write("d.jpgx", 5, 1);

            // Only image extensions pass, in any case: b.JPG stays, while notes.txt and d.jpgx are
            // left out. Given b at 30 bytes and 10 minutes old, a at 20 and 5, and c at 10 and 20:
            // newest modified first gives a, b, c; smallest first gives c, a, b; oldest created
            // first gives c, b, a.
            Assert.Equal(new[] { "a.png", "b.JPG", "c.tiff" }, Names(IOUtility.FileSortOption.Name, true));
            Assert.Equal(new[] { "c.tiff", "b.JPG", "a.png" }, Names(IOUtility.FileSortOption.Name, false));
            Assert.Equal(new[] { "a.png", "b.JPG", "c.tiff" }, Names(IOUtility.FileSortOption.DateModified, false));
            Assert.Equal(new[] { "c.tiff", "a.png", "b.JPG" }, Names(IOUtility.FileSortOption.Size, true));
            Assert.Equal(new[] { "c.tiff", "b.JPG", "a.png" }, Names(IOUtility.FileSortOption.DateCreated, true));
        }

        [Fact]
        public void GetFilesOfAMissingFolderIsEmpty()
        {
            Assert.Empty(IOUtility.GetFiles(Path.Combine(m_Folder, "gone"), Resources.Filter_ImageFileType, IOUtility.FileSortOption.Name, true));
        }

        [Fact]
        public void RecycledFilesLeaveABackupCopy()
        {
            string backups = Directory.CreateDirectory(Path.Combine(m_Folder, "backup")).FullName;
            // TempFolderPath is static, so this backup folder stays set for any later use of
            // IOUtility.
            IOUtility.TempFolderPath = backups;
            string first = Write("photo.jpg", 7, 0);
            IOUtility.DeleteFiles(first);
            string second = Write("photo.jpg", 9, 0);
            string other = Write("other.jpg", 3, 0);

            IOUtility.DeleteFiles(new List<string> { second, other });

            Assert.False(File.Exists(first));
            Assert.False(File.Exists(other));
            // The first photo.jpg backup keeps its 7 bytes and the folder holds three files, so
            // the second photo.jpg is backed up under another name instead of overwriting it.
            Assert.Equal(7, new FileInfo(Path.Combine(backups, "photo.jpg")).Length);
            Assert.Equal(3, Directory.GetFiles(backups).Length);
        }

        [Fact]
        public void UniqueFilePathsAreNewAndInTheFolder()
        {
            // With or without a trailing separator the path lands directly in the folder, and two
            // calls give different paths.
            string path = IOUtility.CreateUniqueFilePath(m_Folder + Path.DirectorySeparatorChar, ".jpg");

            Assert.Equal(m_Folder, Path.GetDirectoryName(path));
            Assert.Equal(".jpg", Path.GetExtension(path));
            Assert.False(File.Exists(path));
            Assert.NotEqual(path, IOUtility.CreateUniqueFilePath(m_Folder, ".jpg"));
        }
    }
}
