/*
 * Initialize must run before the form is shown, as the Shown handler uses the manager it stores.
 * That handler does all the work on the UI thread: it opens a TraToolkit, lets the manager read
 * from it, builds frmMain with the same toolkit and sets OK, then closes the form in every case.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Lib.Tra.TraOleNet;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Forms;
using Branevik.PhotoManager.Properties;

namespace Branevik.PhotoManager
{
    /// <summary>
    /// Shown while the program connects to the host's open report. It closes with OK and the
    /// main form in ApplicationForm, or with another result when the connection fails.
    /// </summary>
    public class frmSplashScreen : Form
    {
        private PictureBox picIcon;
        private Label lblProgramName;
        private Label lblStatus;
        private AppraiseItManager m_AppraiseItManager;

        public frmSplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The main form, made once the report has been read.
        /// </summary>
        public Form ApplicationForm { get; private set; }

        public void Initialize(AppraiseItManager manager)
        {
            m_AppraiseItManager = manager;
            this.Text = manager.ProgramName;
            this.Icon = manager.ProgramIcon;
            this.picIcon.Image = manager.ProgramIcon.ToBitmap();
            this.lblProgramName.Text = manager.ProgramName;
        }

        private void frmSplashScreen_Shown(object sender, EventArgs e)
        {
            // Abort is set first, so an early return or an exception closes the form with a result
            // other than OK.
            this.DialogResult = DialogResult.Abort;
            // Refresh paints the labels now, as the steps below keep the UI thread busy until
            // Close.
            this.Refresh();
            TraToolkit toolkit = null;
            try
            {
                try
                {
                    toolkit = new TraToolkit();
                }
                catch (Exception)
                {
                    // Any exception from the constructor counts as the host not running. Here
                    // toolkit is still null, so there is nothing to dispose.
                    MessageBox.Show(this, Resources.ErrMsg_AppraiseItNotRunning, m_AppraiseItManager.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                m_AppraiseItManager.InitAppraiseItManager(toolkit);
                this.ApplicationForm = new frmMain(m_AppraiseItManager, toolkit);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // After a later failure the toolkit exists and is disposed. On success it is kept,
                // because frmMain was given it.
                if (toolkit != null)
                {
                    toolkit.Dispose();
                }
                ErrorHandlers.HandleException(this, ex);
            }
            finally
            {
                this.Close();
            }
        }

        private void InitializeComponent()
        {
            this.picIcon = new PictureBox();
            this.lblProgramName = new Label();
            this.lblStatus = new Label();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Location = new Point(20, 28);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new Size(32, 32);
            // 
            // lblProgramName
            // 
            this.lblProgramName.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold);
            this.lblProgramName.Location = new Point(64, 24);
            this.lblProgramName.Name = "lblProgramName";
            this.lblProgramName.Size = new Size(276, 30);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(66, 60);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(274, 20);
            this.lblStatus.Text = "Reading the open report...";
            // 
            // frmSplashScreen
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(360, 110);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblProgramName);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSplashScreen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.frmSplashScreen_Shown);
            this.ResumeLayout(false);
        }
    }
}
