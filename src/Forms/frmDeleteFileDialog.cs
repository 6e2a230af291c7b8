/*
 * Yes is the Enter button and No the Escape button, and each closes the dialog with its own
 * DialogResult.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Branevik.PhotoManager.Properties;

namespace Branevik.PhotoManager.Forms
{
    /// <summary>
    /// Asks whether to move one file to the Recycle Bin; answers Yes or No.
    /// </summary>
    public class frmDeleteFileDialog : Form
    {
        private Label lblMessage;
        private Button btnYes;
        private Button btnNo;

        public frmDeleteFileDialog(string filePath)
        {
            InitializeComponent();
            // Only the file name is shown, so "C:\x\a.jpg" reads as "a.jpg".
            lblMessage.Text = string.Format("Are you sure you want to move '{0}' to the Recycle Bin?", Path.GetFileName(filePath));
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(356, 52);
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Location = new Point(212, 72);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 25);
            this.btnYes.Text = "&Yes";
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.Location = new Point(293, 72);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(75, 25);
            this.btnNo.Text = "&No";
            // 
            // frmDeleteFileDialog
            // 
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnNo;
            this.ClientSize = new Size(380, 109);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeleteFileDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.MsgBoxTitle_Delete;
            this.ResumeLayout(false);
        }
    }
}
