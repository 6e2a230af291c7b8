/*
 * Both sliders feed one handler that re-raises their change as the form's own ValueChanged, and
 * listener errors go to ErrorHandlers. Brightness and Contrast read the slider positions live, and
 * OK or Cancel close the dialog through the buttons' DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Branevik.PhotoManager.Forms
{
    /// <summary>
    /// Two sliders, brightness and contrast, each from -100 to 100. ValueChanged is raised while
    /// either one moves, so the editor can show a preview.
    /// </summary>
    public class frmBrightnessContrastDialog : Form
    {
        private Label lblBrightness;
        private TrackBar trkBrightness;
        private Label lblContrast;
        private TrackBar trkContrast;
        private Button btnOK;
        private Button btnCancel;

        public event EventHandler ValueChanged;

        public frmBrightnessContrastDialog()
        {
            InitializeComponent();
        }

        public int Brightness
        {
            get { return trkBrightness.Value; }
        }

        public int Contrast
        {
            get { return trkContrast.Value; }
        }

        /// <summary>
        /// Both sliders share this handler, so a listener can't tell which one moved and should
        /// read both Brightness and Contrast.
        /// </summary>
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // With no subscriber, a slider move does nothing here.
                if (ValueChanged != null)
                {
                    ValueChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Both sliders get the same range, width and left edge, and only the name and top differ.
        /// A TickFrequency of 10 over the range of 200 draws 21 ticks. Value keeps its default of
        /// 0, the middle of the range.
        /// </summary>
        private static TrackBar CreateTrackBar(string name, int top)
        {
            TrackBar trackBar = new TrackBar();
            trackBar.Location = new Point(100, top);
            trackBar.Maximum = 100;
            trackBar.Minimum = -100;
            trackBar.Name = name;
            trackBar.Size = new Size(260, 45);
            trackBar.TickFrequency = 10;
            return trackBar;
        }

        /// <summary>
        /// Each ValueChanged handler is attached after CreateTrackBar has set the range, so
        /// building the form raises no event.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBrightness = new Label();
            this.trkBrightness = CreateTrackBar("trkBrightness", 12);
            this.lblContrast = new Label();
            this.trkContrast = CreateTrackBar("trkContrast", 63);
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblBrightness
            // 
            this.lblBrightness.Location = new Point(12, 16);
            this.lblBrightness.Name = "lblBrightness";
            this.lblBrightness.Size = new Size(82, 20);
            this.lblBrightness.Text = "Brightness:";
            this.trkBrightness.ValueChanged += new EventHandler(this.trackBar_ValueChanged);
            // 
            // lblContrast
            // 
            this.lblContrast.Location = new Point(12, 67);
            this.lblContrast.Name = "lblContrast";
            this.lblContrast.Size = new Size(82, 20);
            this.lblContrast.Text = "Contrast:";
            this.trkContrast.ValueChanged += new EventHandler(this.trackBar_ValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(204, 118);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(285, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            // 
            // frmBrightnessContrastDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(372, 155);
            this.Controls.Add(this.lblBrightness);
            this.Controls.Add(this.trkBrightness);
            this.Controls.Add(this.lblContrast);
            this.Controls.Add(this.trkContrast);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBrightnessContrastDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Brightness / Contrast";
            this.ResumeLayout(false);
        }
    }
}
