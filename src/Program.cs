/*
 * Starts the Windows Forms application as a single instance guarded by a named mutex. The first
 * instance initializes image handling, clears the temporary image folder and runs a splash screen
 * that builds the main form. The main form then runs only if the splash returns OK and
 * TraUtility.InitCloseWithTra returns a process. A later instance shows an info dialog naming the
 * program and exits. Any instance recreates a missing temporary folder, and any exception that
 * escapes goes to ErrorHandlers.HandleException.
 */
using System;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Forms;
using Branevik.Lib.Util;
using Branevik.Lib.Tra;
using System.Threading;
using System.IO;

namespace Branevik.PhotoManager {
    public static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args) {
            try {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                // Created before the mutex check because both branches read its folder paths, and
                // the second-instance message uses its ProgramName.
                AppraiseItManager appManager = new AppraiseItManager();

                Console.WriteLine("Create Mutex");
                bool createdNew;
                // With initiallyOwned set to true, the thread owns the mutex only when this call
                // created it, so createdNew marks the first instance.
                Mutex m = new Mutex(true, @"896F0009-9856-46fb-AC7F-B6E8AF66F113", out createdNew);

                // Only the first instance clears the optimized and temporary images, so a second
                // launch leaves the running one's images alone.
                if (createdNew)
                    ImageManipulation.Initialize(ref appManager);

                IOUtility.TempFolderPath = appManager.TempBackupImageFolder;

                // A locked file makes the delete throw IOException. That is ignored so startup
                // continues with whatever is left of the folder.
                if (createdNew && Directory.Exists(appManager.TempImageFolder)) {
                    try {
                        ImageManipulation.DeleteFolder(appManager.TempImageFolder);
                    }
                    catch (IOException) {
                    }
                }

                // Runs for every instance, so the folder exists afterwards even for a second
                // instance or after the delete above was skipped.
                if (!Directory.Exists(appManager.TempImageFolder)) {
                    Directory.CreateDirectory(appManager.TempImageFolder);
                }

                try {
                    // Only run once
                    if (!createdNew) {
                        string msg = string.Format("Another instance of {0} is already running.", appManager.ProgramName);
                        GuiUtility.ShowInfoDialog(null, msg);
                    }
                    else {
                        try {
                            Console.WriteLine("Start Splash Screen");

                            System.Windows.Forms.DialogResult splashResult;
                            System.Windows.Forms.Form mainForm;

                            // The splash is disposed when the using block ends, so its result and
                            // the main form it built are copied out first.
                            using (frmSplashScreen splash = new frmSplashScreen()) {
                                // Wire appManager to splash screen
                                splash.Initialize(appManager);
                                System.Windows.Forms.Application.Run(splash);

                                splashResult = splash.DialogResult;
                                // Read whatever the result, so a form built before a failure can
                                // still be disposed in the branch below.
                                mainForm = splash.ApplicationForm;
                            }

                            Console.WriteLine("Run Main Form");
                            if (splashResult == System.Windows.Forms.DialogResult.OK) {
                                // On a null process the main form is disposed without being shown
                                // and the application ends; the returned process object is
                                // disposed after the main form closes.
                                using (System.Diagnostics.Process traProcess = TraUtility.InitCloseWithTra()) {
                                    if (traProcess != null) {
                                        System.Windows.Forms.Application.Run(mainForm);
                                    }
                                    else // Exit
                                    {
                                        mainForm.Dispose();
                                    }
                                }
                            }
                            else if (splashResult != System.Windows.Forms.DialogResult.OK) {
                                // A critical error occured
                                if (mainForm != null) {
                                    mainForm.Dispose();
                                }
                            }
                        }
                        finally {
                            Console.WriteLine("Release Mutex");
                            // In finally so ownership ends even if the splash or main form throws;
                            // only the creating instance owns the mutex, so only it releases it.
                            m.ReleaseMutex();
                        }
                    }
                }
                finally {
                    Console.WriteLine("Close Mutex");
                    // Every instance closes its handle here, whether or not it created the mutex.
                    m.Close();
                }
            }
            catch (Exception ex) {
                // Also catches failures from mutex creation and folder setup, and passes them on
                // with no owner window.
                ErrorHandlers.HandleException(null, ex);
            }
        }
    }
}
