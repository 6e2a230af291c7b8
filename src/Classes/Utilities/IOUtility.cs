using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace Branevik.PhotoManager.Classes.Utilities
{
    /// <summary>
    /// File helpers for the folders of photos: listing, sorting, unique names and the recycle bin.
    /// </summary>
    internal static class IOUtility
    {
        public enum FileSortOption
        {
            Name,
            DateCreated,
            DateModified,
            Size
        }

        /// <summary>
        /// The folder that keeps a backup copy of every file sent to the recycle bin.
        /// </summary>
        public static string TempFolderPath { get; set; }

        /// <summary>
        /// Copies the file into TempFolderPath, then sends it to the recycle bin. A backup of the
        /// same name already there is kept, and the new one gets a unique name.
        /// </summary>
        public static void MoveToRecycleBin(string path)
        {
            string backup = Path.Combine(TempFolderPath, Path.GetFileName(path));
            if (File.Exists(backup))
            {
                backup = CreateUniqueFilePath(TempFolderPath, Path.GetExtension(path));
            }
            File.Copy(path, backup);
            FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
        }

        public static void DeleteFiles(string path)
        {
            MoveToRecycleBin(path);
        }

        public static void DeleteFiles(List<string> paths)
        {
            foreach (string path in paths)
            {
                MoveToRecycleBin(path);
            }
        }

        /// <summary>
        /// A new path in the folder, with the given extension, that no file uses yet.
        /// </summary>
        public static string CreateUniqueFilePath(string folder, string extension)
        {
            string path;
            do
            {
                path = Path.Combine(folder, Guid.NewGuid().ToString() + extension);
            }
            while (File.Exists(path));
            return path;
        }

        public static void ShowFileProperties(string path)
        {
            FileInfo info = new FileInfo(path);
            string msg = string.Format("Name: {1}{0}Folder: {2}{0}Size: {3:N0} bytes{0}Created: {4}{0}Modified: {5}",
                                       Environment.NewLine,
                                       info.Name,
                                       info.DirectoryName,
                                       info.Length,
                                       info.CreationTime,
                                       info.LastWriteTime);
            MessageBox.Show(msg, "Properties", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The folder's files whose extension is one of the filter's ("text|*.a;*.b"), ignoring
        /// case, in the given order. A folder that does not exist gives an empty list.
        /// </summary>
        public static List<string> GetFiles(string folder, string filter, FileSortOption sortOption, bool ascending)
        {
            List<FileInfo> files = new List<FileInfo>();
            if (Directory.Exists(folder))
            {
                List<string> extensions = new List<string>();
                foreach (string pattern in filter.Substring(filter.IndexOf('|') + 1).Split(';'))
                {
                    extensions.Add(pattern.TrimStart('*').ToLowerInvariant());
                }
                foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
                {
                    if (extensions.Contains(file.Extension.ToLowerInvariant()))
                    {
                        files.Add(file);
                    }
                }
            }

            files.Sort(delegate(FileInfo a, FileInfo b)
            {
                switch (sortOption)
                {
                    case FileSortOption.DateCreated:
                        return a.CreationTime.CompareTo(b.CreationTime);
                    case FileSortOption.DateModified:
                        return a.LastWriteTime.CompareTo(b.LastWriteTime);
                    case FileSortOption.Size:
                        return a.Length.CompareTo(b.Length);
                    default:
                        return StringComparer.OrdinalIgnoreCase.Compare(a.Name, b.Name);
                }
            });
            if (!ascending)
            {
                files.Reverse();
            }

            return files.ConvertAll(file => file.FullName);
        }

        /// <summary>
        /// A new list holding the items in alphabetical order.
        /// </summary>
        public static List<string> SortAlphabetically(List<string> list, bool ascending)
        {
            List<string> sorted = new List<string>(list);
            sorted.Sort(StringComparer.CurrentCultureIgnoreCase);
            if (!ascending)
            {
                sorted.Reverse();
            }
            return sorted;
        }
    }
}
