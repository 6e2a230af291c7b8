// Stand-in for the maker's library: the host program's configuration and helpers.
// The real host is not in this repository; this keeps the add-on's code running.
using System;
using System.Diagnostics;
using System.IO;

namespace Branevik.Lib.Tra
{
    /// <summary>
    /// The host program's name and folders.
    /// </summary>
    public abstract class TraConfig
    {
        public string ApplicationName
        {
            get { return "Report Host"; }
        }

        /// <summary>
        /// The host program's folder; here the program's own output folder.
        /// </summary>
        public string AppDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public string DataDir
        {
            get { return HostFolder("Data"); }
        }

        public string PrivateDir
        {
            get { return HostFolder("Private"); }
        }

        private string HostFolder(string name)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My " + ApplicationName, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public enum TraComparableType
    {
        Subject,
        SalesComp,
        RentalComp
    }

    public enum TraCompGridItem
    {
        Address,
        Location
    }

    public static class TraUtility
    {
        /// <summary>
        /// The host's process, or null when it is not running. The stand-in host runs in this
        /// process for as long as its report file is there.
        /// </summary>
        public static Process InitCloseWithTra()
        {
            string report = Environment.GetEnvironmentVariable(TraOleNet.TraToolkit.ReportVariable);
            if (string.IsNullOrEmpty(report) || !File.Exists(report))
            {
                return null;
            }
            return Process.GetCurrentProcess();
        }
    }
}
