namespace Branevik.PhotoManager.Controls
{
	partial class PhotoAddendaPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ComboBox cbPhotoAddendaTitle;
		private System.Windows.Forms.Button btnTransferToAppraisal;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPhotoFrames;
		private System.Windows.Forms.Button btnRefresh;

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbPhotoAddendaTitle = new System.Windows.Forms.ComboBox();
			this.btnTransferToAppraisal = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.flowLayoutPanelPhotoFrames = new System.Windows.Forms.FlowLayoutPanel();
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.ColumnCount = 1;
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel.Controls.Add(this.cbPhotoAddendaTitle, 0, 0);
			tableLayoutPanel.Controls.Add(this.btnTransferToAppraisal, 0, 3);
			tableLayoutPanel.Controls.Add(this.btnRefresh, 0, 2);
			tableLayoutPanel.Controls.Add(this.flowLayoutPanelPhotoFrames, 0, 1);
			tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 4;
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
			tableLayoutPanel.Size = new System.Drawing.Size(315, 770);
			tableLayoutPanel.TabIndex = 4;
			// 
			// cbPhotoAddendaTitle
			// 
			this.cbPhotoAddendaTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbPhotoAddendaTitle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPhotoAddendaTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbPhotoAddendaTitle.FormattingEnabled = true;
			this.cbPhotoAddendaTitle.Location = new System.Drawing.Point(0, 0);
			this.cbPhotoAddendaTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.cbPhotoAddendaTitle.Name = "cbPhotoAddendaTitle";
			this.cbPhotoAddendaTitle.Size = new System.Drawing.Size(315, 24);
			this.cbPhotoAddendaTitle.TabIndex = 0;
			this.cbPhotoAddendaTitle.SelectedIndexChanged += new System.EventHandler(this.cbPhotoAddendaTitle_SelectedIndexChanged);
			// 
			// btnTransferToAppraisal
			// 
			this.btnTransferToAppraisal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnTransferToAppraisal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnTransferToAppraisal.Location = new System.Drawing.Point(0, 725);
			this.btnTransferToAppraisal.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.btnTransferToAppraisal.Name = "btnTransferToAppraisal";
			this.btnTransferToAppraisal.Size = new System.Drawing.Size(315, 45);
			this.btnTransferToAppraisal.TabIndex = 3;
			this.btnTransferToAppraisal.Text = "Transfer to Appraisal";
			this.btnTransferToAppraisal.UseVisualStyleBackColor = true;
			this.btnTransferToAppraisal.Click += new System.EventHandler(this.btnTransferToAppraisal_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRefresh.Location = new System.Drawing.Point(0, 676);
			this.btnRefresh.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(315, 45);
			this.btnRefresh.TabIndex = 2;
			this.btnRefresh.Text = "Refresh from Appraisal";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// flowLayoutPanelPhotoFrames
			// 
			this.flowLayoutPanelPhotoFrames.AutoScroll = true;
			this.flowLayoutPanelPhotoFrames.BackColor = System.Drawing.SystemColors.Control;
			this.flowLayoutPanelPhotoFrames.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.flowLayoutPanelPhotoFrames.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanelPhotoFrames.Location = new System.Drawing.Point(0, 30);
			this.flowLayoutPanelPhotoFrames.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanelPhotoFrames.Name = "flowLayoutPanelPhotoFrames";
			this.flowLayoutPanelPhotoFrames.Size = new System.Drawing.Size(315, 642);
			this.flowLayoutPanelPhotoFrames.TabIndex = 1;
			this.flowLayoutPanelPhotoFrames.ClientSizeChanged += new System.EventHandler(this.flowLayoutPanelPhotoFrames_ClientSizeChanged);
			this.flowLayoutPanelPhotoFrames.Click += new System.EventHandler(this.flowLayoutPanelPhotoFrames_Click);
			// 
			// PhotoAddendaPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(tableLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "PhotoAddendaPanel";
			this.Size = new System.Drawing.Size(315, 770);
			this.Load += new System.EventHandler(this.PhotoAddendaPanel_Load);
			tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
