namespace Branevik.PhotoManager.Forms
{
    partial class frmResize
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.radPercentage = new System.Windows.Forms.RadioButton();
            this.radPixel = new System.Windows.Forms.RadioButton();
            this.chkMaintainAspectRatio = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.heightPixelsUpDown = new System.Windows.Forms.NumericUpDown();
            this.widthPixelsUpDown = new System.Windows.Forms.NumericUpDown();
            this.pixelsPanel = new System.Windows.Forms.Panel();
            this.percentPanel = new System.Windows.Forms.Panel();
            this.widthPercentUpDown = new System.Windows.Forms.NumericUpDown();
            this.heightPercentUpDown = new System.Windows.Forms.NumericUpDown();
            System.Windows.Forms.Label heightPixelsLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label widthPixelsLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label heightPercentLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label widthPercentLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel radioButtonPanel = new System.Windows.Forms.Panel();
            radioButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightPixelsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthPixelsUpDown)).BeginInit();
            this.pixelsPanel.SuspendLayout();
            this.percentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.widthPercentUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightPercentUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // heightPixelsLabel
            // 
            heightPixelsLabel.AutoSize = true;
            heightPixelsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            heightPixelsLabel.Location = new System.Drawing.Point(8, 31);
            heightPixelsLabel.Name = "heightPixelsLabel";
            heightPixelsLabel.Size = new System.Drawing.Size(41, 13);
            heightPixelsLabel.TabIndex = 0;
            heightPixelsLabel.Text = "Height:";
            heightPixelsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // widthPixelsLabel
            // 
            widthPixelsLabel.AutoSize = true;
            widthPixelsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            widthPixelsLabel.Location = new System.Drawing.Point(11, 5);
            widthPixelsLabel.Name = "widthPixelsLabel";
            widthPixelsLabel.Size = new System.Drawing.Size(38, 13);
            widthPixelsLabel.TabIndex = 1;
            widthPixelsLabel.Text = "Width:";
            widthPixelsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // heightPercentLabel
            // 
            heightPercentLabel.AutoSize = true;
            heightPercentLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            heightPercentLabel.Location = new System.Drawing.Point(8, 31);
            heightPercentLabel.Name = "heightPercentLabel";
            heightPercentLabel.Size = new System.Drawing.Size(41, 13);
            heightPercentLabel.TabIndex = 0;
            heightPercentLabel.Text = "Height:";
            heightPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // widthPercentLabel
            // 
            widthPercentLabel.AutoSize = true;
            widthPercentLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            widthPercentLabel.Location = new System.Drawing.Point(11, 5);
            widthPercentLabel.Name = "widthPercentLabel";
            widthPercentLabel.Size = new System.Drawing.Size(38, 13);
            widthPercentLabel.TabIndex = 1;
            widthPercentLabel.Text = "Width:";
            widthPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // radioButtonPanel
            // 
            radioButtonPanel.Controls.Add(this.label3);
            radioButtonPanel.Controls.Add(this.radPercentage);
            radioButtonPanel.Controls.Add(this.radPixel);
            radioButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            radioButtonPanel.Location = new System.Drawing.Point(0, 0);
            radioButtonPanel.Name = "radioButtonPanel";
            radioButtonPanel.Size = new System.Drawing.Size(297, 30);
            radioButtonPanel.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(24, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "By: ";
            // 
            // radPercentage
            // 
            this.radPercentage.AutoSize = true;
            this.radPercentage.Checked = true;
            this.radPercentage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radPercentage.Location = new System.Drawing.Point(56, 7);
            this.radPercentage.Name = "radPercentage";
            this.radPercentage.Size = new System.Drawing.Size(86, 18);
            this.radPercentage.TabIndex = 0;
            this.radPercentage.TabStop = true;
            this.radPercentage.Text = "Percentage";
            this.radPercentage.UseVisualStyleBackColor = true;
            this.radPercentage.CheckedChanged += new System.EventHandler(this.radPercentage_CheckedChanged);
            // 
            // radPixel
            // 
            this.radPixel.AutoSize = true;
            this.radPixel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radPixel.Location = new System.Drawing.Point(146, 7);
            this.radPixel.Name = "radPixel";
            this.radPixel.Size = new System.Drawing.Size(58, 18);
            this.radPixel.TabIndex = 1;
            this.radPixel.TabStop = true;
            this.radPixel.Text = "Pixels";
            this.radPixel.UseVisualStyleBackColor = true;
            // 
            // chkMaintainAspectRatio
            // 
            this.chkMaintainAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkMaintainAspectRatio.AutoSize = true;
            this.chkMaintainAspectRatio.Checked = true;
            this.chkMaintainAspectRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMaintainAspectRatio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkMaintainAspectRatio.Location = new System.Drawing.Point(149, 89);
            this.chkMaintainAspectRatio.Name = "chkMaintainAspectRatio";
            this.chkMaintainAspectRatio.Size = new System.Drawing.Size(136, 18);
            this.chkMaintainAspectRatio.TabIndex = 3;
            this.chkMaintainAspectRatio.Text = "Maintain Aspect Ratio";
            this.chkMaintainAspectRatio.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(129, 123);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(210, 123);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // heightPixelsUpDown
            // 
            this.heightPixelsUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.heightPixelsUpDown.Location = new System.Drawing.Point(56, 29);
            this.heightPixelsUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.heightPixelsUpDown.Name = "heightPixelsUpDown";
            this.heightPixelsUpDown.Size = new System.Drawing.Size(229, 20);
            this.heightPixelsUpDown.TabIndex = 1;
            this.heightPixelsUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.heightPixelsUpDown.ValueChanged += new System.EventHandler(this.heightPixelsUpDown_ValueChanged);
            // 
            // widthPixelsUpDown
            // 
            this.widthPixelsUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.widthPixelsUpDown.Location = new System.Drawing.Point(56, 3);
            this.widthPixelsUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthPixelsUpDown.Name = "widthPixelsUpDown";
            this.widthPixelsUpDown.Size = new System.Drawing.Size(229, 20);
            this.widthPixelsUpDown.TabIndex = 0;
            this.widthPixelsUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.widthPixelsUpDown.ValueChanged += new System.EventHandler(this.widthPixelsUpDown_ValueChanged);
            // 
            // pixelsPanel
            // 
            this.pixelsPanel.Controls.Add(this.widthPixelsUpDown);
            this.pixelsPanel.Controls.Add(heightPixelsLabel);
            this.pixelsPanel.Controls.Add(this.heightPixelsUpDown);
            this.pixelsPanel.Controls.Add(widthPixelsLabel);
            this.pixelsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pixelsPanel.Location = new System.Drawing.Point(0, 82);
            this.pixelsPanel.Name = "pixelsPanel";
            this.pixelsPanel.Size = new System.Drawing.Size(297, 52);
            this.pixelsPanel.TabIndex = 2;
            this.pixelsPanel.Visible = false;
            // 
            // percentPanel
            // 
            this.percentPanel.Controls.Add(this.widthPercentUpDown);
            this.percentPanel.Controls.Add(heightPercentLabel);
            this.percentPanel.Controls.Add(this.heightPercentUpDown);
            this.percentPanel.Controls.Add(widthPercentLabel);
            this.percentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.percentPanel.Location = new System.Drawing.Point(0, 30);
            this.percentPanel.Name = "percentPanel";
            this.percentPanel.Size = new System.Drawing.Size(297, 52);
            this.percentPanel.TabIndex = 1;
            // 
            // widthPercentUpDown
            // 
            this.widthPercentUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.widthPercentUpDown.Location = new System.Drawing.Point(56, 3);
            this.widthPercentUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthPercentUpDown.Name = "widthPercentUpDown";
            this.widthPercentUpDown.Size = new System.Drawing.Size(229, 20);
            this.widthPercentUpDown.TabIndex = 0;
            this.widthPercentUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.widthPercentUpDown.ValueChanged += new System.EventHandler(this.widthPercentUpDown_ValueChanged);
            // 
            // heightPercentUpDown
            // 
            this.heightPercentUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.heightPercentUpDown.Location = new System.Drawing.Point(56, 29);
            this.heightPercentUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.heightPercentUpDown.Name = "heightPercentUpDown";
            this.heightPercentUpDown.Size = new System.Drawing.Size(229, 20);
            this.heightPercentUpDown.TabIndex = 1;
            this.heightPercentUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.heightPercentUpDown.ValueChanged += new System.EventHandler(this.heightPercentUpDown_ValueChanged);
            // 
            // frmResize
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(297, 158);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkMaintainAspectRatio);
            this.Controls.Add(this.pixelsPanel);
            this.Controls.Add(this.percentPanel);
            this.Controls.Add(radioButtonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResize";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resize Image";
            radioButtonPanel.ResumeLayout(false);
            radioButtonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightPixelsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthPixelsUpDown)).EndInit();
            this.pixelsPanel.ResumeLayout(false);
            this.pixelsPanel.PerformLayout();
            this.percentPanel.ResumeLayout(false);
            this.percentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.widthPercentUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightPercentUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkMaintainAspectRatio;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.NumericUpDown heightPixelsUpDown;
        private System.Windows.Forms.NumericUpDown widthPixelsUpDown;
        private System.Windows.Forms.Panel pixelsPanel;
        private System.Windows.Forms.Panel percentPanel;
        private System.Windows.Forms.NumericUpDown widthPercentUpDown;
        private System.Windows.Forms.NumericUpDown heightPercentUpDown;
        private System.Windows.Forms.RadioButton radPercentage;
        private System.Windows.Forms.RadioButton radPixel;
        private System.Windows.Forms.Label label3;
    }
}
