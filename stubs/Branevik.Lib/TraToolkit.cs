// Stand-in for the maker's library: the connection to the host program and its open report.
// The host can't be had, so the open report is a UTF-8 text file of key=value lines, named by
// the environment variable TRA_REPORT. A key that is not in the file reads as "".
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
        private readonly List<string> m_Keys = new List<string>();
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();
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
            foreach (string line in File.ReadAllLines(m_ReportPath, Encoding.UTF8))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    Set(line.Substring(0, split), line.Substring(split + 1));
                }
            }
        }

        public string DdeRequest(string item)
        {
            string value;
            return m_Values.TryGetValue(item, out value) ? value : "";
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
            Set("Image." + frameId, path);
            Save();
        }

        public string GetCellText(string form, string cellId)
        {
            return DdeRequest("Cell." + form + "." + cellId);
        }

        public void SetCellText(string form, string cellId, string text)
        {
            Set("Cell." + form + "." + cellId, text);
            Save();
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

        private void Set(string key, string value)
        {
            if (!m_Values.ContainsKey(key))
            {
                m_Keys.Add(key);
            }
            m_Values[key] = value;
        }

        private void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (string key in m_Keys)
            {
                text.Append(key).Append('=').Append(m_Values[key]).Append('\n');
            }
            File.WriteAllText(m_ReportPath, text.ToString(), new UTF8Encoding(false));
        }
    }
}
