/*
 * Holds one number box limited to 1 to 3200 and starting at 100. ZoomLevel reads and writes it,
 * and OK or Cancel close the dialog through DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Branevik.PhotoManager.Forms
{
    /// <summary>
    /// Asks for a zoom level in percent.
    /// </summary>
    public class frmCustomZoomScale : Form
    {
        private Label lblZoom;
        private NumericUpDown numZoom;
        private Button btnOK;
        private Button btnCancel;

        public frmCustomZoomScale()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The zoom level in percent. A value outside the box's range is brought to its nearest end.
        /// </summary>
        public int ZoomLevel
        {
            get { return (int)numZoom.Value; }
            // NumericUpDown.Value throws outside Minimum to Maximum, so the value is clamped
            // first: 5000 becomes 3200, and 0 becomes 1.
            set { numZoom.Value = Math.Max(numZoom.Minimum, Math.Min(numZoom.Maximum, value)); }
        }

        private void InitializeComponent()
        {
            this.lblZoom = new Label();
            this.numZoom = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // lblZoom
            // 
            this.lblZoom.Location = new Point(12, 16);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new Size(90, 20);
            this.lblZoom.Text = "Zoom (%):";
            // 
            // numZoom
            // 
            this.numZoom.Location = new Point(108, 12);
            this.numZoom.Maximum = 3200;
            this.numZoom.Minimum = 1;
            this.numZoom.Name = "numZoom";
            this.numZoom.Size = new Size(90, 22);
            this.numZoom.Value = 100;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(42, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(123, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            // 
            // frmCustomZoomScale
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(210, 85);
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.numZoom);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomZoomScale";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Custom Zoom";
            ((System.ComponentModel.ISupportInitialize)(this.numZoom)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
