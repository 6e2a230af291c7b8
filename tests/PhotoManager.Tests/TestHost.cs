using System;
using System.Collections.Generic;
using System.Drawing;
using Timer = System.Windows.Forms.Timer;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Branevik.Lib.Tra.TraOleNet;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Branevik.PhotoManager.Tests
{
    /// <summary>
    /// The stand-in host with a report file written by the test, and the manager read from it the
    /// way Program and the splash screen set them up.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pm-test-" + Guid.NewGuid().ToString("N"));
        public readonly string ReportPath;
        public AppraiseItManager Manager;
        public TraToolkit Toolkit;

        public TestHost(params string[] reportLines)
        {
            Directory.CreateDirectory(Folder);
            ReportPath = Path.Combine(Folder, "report.txt");
            File.WriteAllLines(ReportPath, reportLines);
            Environment.SetEnvironmentVariable(TraToolkit.ReportVariable, ReportPath);
            Properties.Settings.Default.Reset();
            Manager = new AppraiseItManager();
            ImageManipulation.Initialize(ref Manager);
            IOUtility.TempFolderPath = Manager.TempBackupImageFolder;
            Directory.CreateDirectory(Manager.TempImageFolder);
            Toolkit = new TraToolkit();
            Manager.InitAppraiseItManager(Toolkit);
        }

        /// <summary>
        /// The report as the host holds it now.
        /// </summary>
        public Dictionary<string, string> Report()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(ReportPath))
            {
                int split = line.IndexOf('=');
                values[line.Substring(0, split)] = line.Substring(split + 1);
            }
            return values;
        }

        public CAppraisalPhotoAddendum Addendum(string formName)
        {
            return Manager.AvailablePhotographAddenda.Find(a => a.Formname == formName);
        }

        public string Image(string name, int width, int height)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.CornflowerBlue);
                bitmap.Save(path, path.EndsWith(".png") ? ImageFormat.Png : path.EndsWith(".gif") ? ImageFormat.Gif : ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>
        /// The main window as the splash screen builds it. The program makes one desktop shell
        /// item per run, so the flag that guards it is cleared first.
        /// </summary>
        public frmMain MainForm()
        {
            AllowNewDesktopItem();
            return new frmMain(Manager, Toolkit);
        }

        public static void AllowNewDesktopItem()
        {
            typeof(ShellItem).GetField("m_bHaveRootShell", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>
        /// Answers the next modal dialog of type T from inside its message loop. Disposing the
        /// returned timer stops waiting for it.
        /// </summary>
        public static Timer AnswerDialog<T>(Action<T> answer) where T : Form
        {
            return Answer(form => form is T, form => answer((T)form), true);
        }

        /// <summary>
        /// Answers every message box, which Mono shows as a form of its own, until disposed.
        /// </summary>
        public static Timer AnswerMessageBoxes(DialogResult result)
        {
            return Answer(form => form.GetType().Name == "MessageBoxForm", form => form.DialogResult = result, false);
        }

        private static Timer Answer(Predicate<Form> match, Action<Form> answer, bool once)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (match(form))
                    {
                        if (once)
                            timer.Dispose();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public void Dispose()
        {
            Toolkit.Dispose();
            Properties.Settings.Default.Reset();
            Environment.SetEnvironmentVariable(TraToolkit.ReportVariable, null);
            Directory.Delete(Folder, true);
        }
    }
}
