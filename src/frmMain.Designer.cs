namespace Branevik.PhotoManager 
{
	partial class frmMain
{

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.ToolStrip toolStrip1;
	private System.Windows.Forms.ToolStripButton btnBrowse;
	private System.Windows.Forms.ToolStripButton btnSearch;
	private System.Windows.Forms.ToolStripButton btnSettings;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.ComboBox cbRecentHistory;
	private System.Windows.Forms.Panel pnlNavigation;
	private System.Windows.Forms.Panel pnlPhotoAddenda;
	private System.Windows.Forms.ToolStripButton btnHelp;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	private System.Windows.Forms.ToolStripStatusLabel statusLabel;
	private System.Windows.Forms.Panel thumbnailPanel;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
	
	/// <summary>
	/// This method is required for Windows Forms designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent()
	{
		System.Windows.Forms.StatusStrip statusStrip;
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
		this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
		this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
		this.pnlNavigation = new System.Windows.Forms.Panel();
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.btnBrowse = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.btnSearch = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.btnSettings = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		this.btnHelp = new System.Windows.Forms.ToolStripButton();
		this.cbRecentHistory = new System.Windows.Forms.ComboBox();
		this.pnlPhotoAddenda = new System.Windows.Forms.Panel();
		this.thumbnailPanel = new System.Windows.Forms.Panel();
		
		statusStrip = new System.Windows.Forms.StatusStrip();
		statusStrip.SuspendLayout();
		this.tableLayoutPanel.SuspendLayout();
		this.toolStrip1.SuspendLayout();
		this.SuspendLayout();
		
		// 
		// statusStrip
		// 
		statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.statusLabel});
		statusStrip.Location = new System.Drawing.Point(0, 544);
		statusStrip.Name = "statusStrip";
		statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
		statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
		statusStrip.Size = new System.Drawing.Size(1045, 25);
		statusStrip.TabIndex = 5;
		// 
		// statusLabel
		// 
		this.statusLabel.Name = "statusLabel";
		this.statusLabel.Size = new System.Drawing.Size(53, 20);
		this.statusLabel.Text = "Ready.";
		
		// 
		// tableLayoutPanel
		// 
		this.tableLayoutPanel.ColumnCount = 4;
		this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
		this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 347F));
		this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 272F));
		this.tableLayoutPanel.Controls.Add(this.pnlNavigation, 1, 1);
		this.tableLayoutPanel.Controls.Add(this.toolStrip1, 0, 0);
		this.tableLayoutPanel.Controls.Add(this.cbRecentHistory, 1, 0);
		this.tableLayoutPanel.Controls.Add(this.pnlPhotoAddenda, 3, 0);
		this.tableLayoutPanel.Controls.Add(this.thumbnailPanel, 2, 1);
		this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
		this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
		this.tableLayoutPanel.Name = "tableLayoutPanel";
		this.tableLayoutPanel.RowCount = 2;
		this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
		this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel.Size = new System.Drawing.Size(1045, 544);
		this.tableLayoutPanel.TabIndex = 7;
		// 
		// pnlNavigation
		// 
		this.pnlNavigation.BackColor = System.Drawing.SystemColors.Control;
		this.pnlNavigation.Dock = System.Windows.Forms.DockStyle.Fill;
		this.pnlNavigation.Location = new System.Drawing.Point(39, 33);
		this.pnlNavigation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
		this.pnlNavigation.Name = "pnlNavigation";
		this.pnlNavigation.Size = new System.Drawing.Size(339, 507);
		this.pnlNavigation.TabIndex = 2;
		this.pnlNavigation.TabStop = true;
		// 
		// toolStrip1
		// 
		this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Left;
		this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnBrowse,
			this.toolStripSeparator1,
			this.btnSearch,
			this.toolStripSeparator2,
			this.btnSettings,
			this.toolStripSeparator3,
			this.btnHelp});
		this.toolStrip1.Location = new System.Drawing.Point(0, 0);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 62, 1, 0);
		this.tableLayoutPanel.SetRowSpan(this.toolStrip1, 2);
		this.toolStrip1.Size = new System.Drawing.Size(24, 544);
		this.toolStrip1.TabIndex = 1;
		this.toolStrip1.TabStop = true;
		this.toolStrip1.Text = "toolStrip1";
		// 
		// btnBrowse
		// 
		this.btnBrowse.Checked = true;
		this.btnBrowse.CheckState = System.Windows.Forms.CheckState.Checked;
		this.btnBrowse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
		this.btnBrowse.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnBrowse.Name = "btnBrowse";
		this.btnBrowse.Size = new System.Drawing.Size(21, 58);
		this.btnBrowse.Text = "Browse";
		this.btnBrowse.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
		this.btnBrowse.ToolTipText = "Browse folders for photos";
		this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(21, 6);
		// 
		// btnSearch
		// 
		this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
		this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnSearch.Name = "btnSearch";
		this.btnSearch.Size = new System.Drawing.Size(21, 57);
		this.btnSearch.Text = "Search";
		this.btnSearch.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
		this.btnSearch.ToolTipText = "Search old reports for images";
		this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(21, 6);
		// 
		// btnSettings
		// 
		this.btnSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.btnSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
		this.btnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnSettings.Name = "btnSettings";
		this.btnSettings.Size = new System.Drawing.Size(21, 63);
		this.btnSettings.Text = "Settings";
		this.btnSettings.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
		this.btnSettings.ToolTipText = "Modify settings";
		this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
		// 
		// toolStripSeparator3
		// 
		this.toolStripSeparator3.Name = "toolStripSeparator3";
		this.toolStripSeparator3.Size = new System.Drawing.Size(21, 6);
		// 
		// btnHelp
		// 
		this.btnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnHelp.Image = global::Branevik.PhotoManager.Properties.Resources.helpicon;
		this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.btnHelp.Name = "btnHelp";
		this.btnHelp.Size = new System.Drawing.Size(21, 20);
		this.btnHelp.Text = "Help";
		this.btnHelp.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
		this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
		// 
		// cbRecentHistory
		// 
		this.tableLayoutPanel.SetColumnSpan(this.cbRecentHistory, 2);
		this.cbRecentHistory.Dock = System.Windows.Forms.DockStyle.Fill;
		this.cbRecentHistory.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cbRecentHistory.FormattingEnabled = true;
		this.cbRecentHistory.Location = new System.Drawing.Point(39, 4);
		this.cbRecentHistory.Margin = new System.Windows.Forms.Padding(4, 4, 0, 4);
		this.cbRecentHistory.Name = "cbRecentHistory";
		this.cbRecentHistory.Size = new System.Drawing.Size(734, 24);
		this.cbRecentHistory.TabIndex = 0;
		this.cbRecentHistory.SelectedIndexChanged += new System.EventHandler(this.cbRecentHistory_SelectedIndexChanged);
		this.cbRecentHistory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbRecentHistory_KeyDown);
		// 
		// pnlPhotoAddenda
		// 
		this.pnlPhotoAddenda.Dock = System.Windows.Forms.DockStyle.Fill;
		this.pnlPhotoAddenda.Location = new System.Drawing.Point(777, 4);
		this.pnlPhotoAddenda.Margin = new System.Windows.Forms.Padding(4);
		this.pnlPhotoAddenda.Name = "pnlPhotoAddenda";
		this.tableLayoutPanel.SetRowSpan(this.pnlPhotoAddenda, 2);
		this.pnlPhotoAddenda.Size = new System.Drawing.Size(264, 536);
		this.pnlPhotoAddenda.TabIndex = 4;
		this.pnlPhotoAddenda.TabStop = true;
		// 
		// thumbnailPanel
		// 
		this.thumbnailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.thumbnailPanel.Location = new System.Drawing.Point(382, 33);
		this.thumbnailPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
		this.thumbnailPanel.Name = "thumbnailPanel";
		this.thumbnailPanel.Size = new System.Drawing.Size(391, 507);
		this.thumbnailPanel.TabIndex = 3;
		this.thumbnailPanel.TabStop = true;
		// 
		// frmMain
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(1045, 569);
		this.Controls.Add(this.tableLayoutPanel);
		this.Controls.Add(statusStrip);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.KeyPreview = true;
		this.Margin = new System.Windows.Forms.Padding(4);
		this.MinimumSize = new System.Drawing.Size(1061, 605);
		this.Name = "frmMain";
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Image Manager";
		this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
		this.Load += new System.EventHandler(this.frmMain_Load);
		this.Shown += new System.EventHandler(this.frmMain_Shown);
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
		this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
		statusStrip.ResumeLayout(false);
		statusStrip.PerformLayout();
		this.tableLayoutPanel.ResumeLayout(false);
		this.tableLayoutPanel.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	
}
}
