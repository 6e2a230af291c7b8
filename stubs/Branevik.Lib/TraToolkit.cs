// Stand-in for the maker's library: the connection to the host program and its open report.
// The host can't be had, so the open report is a UTF-8 text file of key=value lines, named by
// the environment variable TRA_REPORT. A key that is not in the file reads as "". The file is read
// again for every request and before every write, so a change made to it while the program runs
// is seen, and a write changes only its own line. As the host keeps a photo once it is set into a
// frame, SetImage copies the file into the folder "<report name>_photos" beside the report file
// and the Image.<frame> line names that copy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Branevik.Lib.Tra.TraOleNet
{
    public class TraToolkit : IDisposable
    {
        public const string ReportVariable = "TRA_REPORT";

        private readonly string m_ReportPath;
        private Mutex m_Mutex = new Mutex();

        /// <summary>
        /// Connects to the host. Throws when the host is not running: the variable is unset or its
        /// report file is missing.
        /// </summary>
        public TraToolkit()
        {
            m_ReportPath = Environment.GetEnvironmentVariable(ReportVariable);
            if (string.IsNullOrEmpty(m_ReportPath) || !File.Exists(m_ReportPath))
            {
                throw new InvalidOperationException("The report host is not running.");
            }
        }

        public string DdeRequest(string item)
        {
            string[] lines = File.ReadAllLines(m_ReportPath, Encoding.UTF8);
            int index = Find(lines, item);
            return index < 0 ? "" : lines[index].Substring(item.Length + 1);
        }

        public string GetMajorForm()
        {
            return DdeRequest("MajorForm");
        }

        public string GetImage(string frameId)
        {
            return DdeRequest("Image." + frameId);
        }

        public void SetImage(string frameId, string path)
        {
            if (File.Exists(path))
            {
                string folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(m_ReportPath)),
                    Path.GetFileNameWithoutExtension(m_ReportPath) + "_photos");
                string copy = Path.Combine(folder, frameId + Path.GetExtension(path));
                if (Path.GetFullPath(path) != copy)
                {
                    Directory.CreateDirectory(folder);
                    File.Copy(path, copy, true);
                }
                path = copy;
            }
            Set("Image." + frameId, path);
        }

        public string GetCellText(string form, string cellId)
        {
            return DdeRequest("Cell." + form + "." + cellId);
        }

        public void SetCellText(string form, string cellId, string text)
        {
            Set("Cell." + form + "." + cellId, text);
        }

        public string GetCompGridData(TraComparableType type, int index, TraCompGridItem item)
        {
            return DdeRequest(string.Format("Comp.{0}.{1}.{2}", type, index, item));
        }

        public void WaitMutex()
        {
            m_Mutex.WaitOne();
        }

        public void ReleaseMutex()
        {
            m_Mutex.ReleaseMutex();
        }

        public void Dispose()
        {
            if (m_Mutex != null)
            {
                m_Mutex.Close();
                m_Mutex = null;
            }
        }

        private static int Find(IList<string> lines, string key)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].StartsWith(key + "=", StringComparison.Ordinal))
                {
                    return i;
                }
            }
            return -1;
        }

        private void Set(string key, string value)
        {
            List<string> lines = new List<string>(File.ReadAllLines(m_ReportPath, Encoding.UTF8));
            int index = Find(lines, key);
            if (index < 0)
            {
                lines.Add(key + "=" + value);
            }
            else
            {
                lines[index] = key + "=" + value;
            }
            File.WriteAllLines(m_ReportPath, lines, new UTF8Encoding(false));
        }
    }
}
