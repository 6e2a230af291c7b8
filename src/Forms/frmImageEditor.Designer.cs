using Branevik.PhotoManager.Controls;

namespace Branevik.PhotoManager.Forms
{
	partial class frmImageEditor
	{
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImageEditor));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pictureBox = new DoubleBufferedPictureBox();
			this.cropBoxPanel = new DoubleBufferedPanel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnSave = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnTurnLeft = new System.Windows.Forms.ToolStripButton();
			this.btnTurnRight = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnBrightnessContrast = new System.Windows.Forms.ToolStripButton();
			this.btnCrop = new System.Windows.Forms.ToolStripButton();
			this.btnResize = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.btnZoom = new System.Windows.Forms.ToolStripSplitButton();
			this.btn10percent = new System.Windows.Forms.ToolStripMenuItem();
			this.btn25percent = new System.Windows.Forms.ToolStripMenuItem();
			this.btn50percent = new System.Windows.Forms.ToolStripMenuItem();
			this.btn100percent = new System.Windows.Forms.ToolStripMenuItem();
			this.btn200percent = new System.Windows.Forms.ToolStripMenuItem();
			this.btn400percent = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.btnStretchToFit = new System.Windows.Forms.ToolStripMenuItem();
			this.btnCustomZoom = new System.Windows.Forms.ToolStripMenuItem();
			this.btnApplyCropChanges = new System.Windows.Forms.ToolStripButton();
			this.btnCancelCrop = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.btnReset = new System.Windows.Forms.ToolStripButton();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.pictureBox.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.pictureBox);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 55);
			this.pnlMain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(645, 391);
			this.pnlMain.TabIndex = 5;
			this.pnlMain.SizeChanged += new System.EventHandler(this.pnlMain_SizeChanged);
			// 
			// pictureBox
			// 
			this.pictureBox.Controls.Add(this.cropBoxPanel);
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(255, 178);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.SizeChanged += new System.EventHandler(this.pictureBox_SizeChanged);
			// 
			// cropBoxPanel
			// 
			this.cropBoxPanel.BackColor = System.Drawing.Color.DodgerBlue;
			this.cropBoxPanel.Location = new System.Drawing.Point(0, 0);
			this.cropBoxPanel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
			this.cropBoxPanel.Name = "cropBoxPanel";
			this.cropBoxPanel.Size = new System.Drawing.Size(205, 123);
			this.cropBoxPanel.TabIndex = 1;
			this.cropBoxPanel.Visible = false;
			this.cropBoxPanel.SizeChanged += new System.EventHandler(this.cropBoxPanel_SizeChanged);
			this.cropBoxPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.cropBoxPanel_Paint);
			this.cropBoxPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
			this.cropBoxPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cropBoxPanel_MouseDown);
			this.cropBoxPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cropBoxPanel_MouseMove);
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.btnSave,
				this.toolStripSeparator1,
				this.btnTurnLeft,
				this.btnTurnRight,
				this.toolStripSeparator2,
				this.btnBrightnessContrast,
				this.btnCrop,
				this.btnResize,
				this.toolStripSeparator3,
				this.btnZoom,
				this.btnApplyCropChanges,
				this.btnCancelCrop,
				this.toolStripSeparator4,
				this.btnReset});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(645, 55);
			this.toolStrip1.TabIndex = 4;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnSave
			// 
			this.btnSave.AutoSize = false;
			this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnSave.Image = Branevik.PhotoManager.Properties.Resources.Save;
			this.btnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(32, 32);
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 55);
			// 
			// btnTurnLeft
			// 
			this.btnTurnLeft.AutoSize = false;
			this.btnTurnLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnTurnLeft.Image = Branevik.PhotoManager.Properties.Resources.RotateCounterClock;
			this.btnTurnLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnTurnLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnTurnLeft.Name = "btnTurnLeft";
			this.btnTurnLeft.Size = new System.Drawing.Size(32, 32);
			this.btnTurnLeft.Text = "Turn Counter-Clockwise";
			this.btnTurnLeft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnTurnLeft.Click += new System.EventHandler(this.btnTurnLeft_Click);
			// 
			// btnTurnRight
			// 
			this.btnTurnRight.AutoSize = false;
			this.btnTurnRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnTurnRight.Image = Branevik.PhotoManager.Properties.Resources.RotateClock;
			this.btnTurnRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnTurnRight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnTurnRight.Name = "btnTurnRight";
			this.btnTurnRight.Size = new System.Drawing.Size(32, 32);
			this.btnTurnRight.Text = "Turn Clockwise";
			this.btnTurnRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnTurnRight.Click += new System.EventHandler(this.btnTurnRight_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 55);
			// 
			// btnBrightnessContrast
			// 
			this.btnBrightnessContrast.AutoSize = false;
			this.btnBrightnessContrast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnBrightnessContrast.Image = ((System.Drawing.Image)(resources.GetObject("btnBrightnessContrast.Image")));
			this.btnBrightnessContrast.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnBrightnessContrast.Name = "btnBrightnessContrast";
			this.btnBrightnessContrast.Size = new System.Drawing.Size(32, 32);
			this.btnBrightnessContrast.Text = "Brightness/Contrast";
			this.btnBrightnessContrast.Click += new System.EventHandler(this.btnBrightnessContrast_Click);
			// 
			// btnCrop
			// 
			this.btnCrop.AutoSize = false;
			this.btnCrop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCrop.Image = Branevik.PhotoManager.Properties.Resources.Crop;
			this.btnCrop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnCrop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCrop.Name = "btnCrop";
			this.btnCrop.Size = new System.Drawing.Size(32, 32);
			this.btnCrop.Text = "Crop";
			this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
			// 
			// btnResize
			// 
			this.btnResize.AutoSize = false;
			this.btnResize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnResize.Image = Branevik.PhotoManager.Properties.Resources.Resize;
			this.btnResize.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnResize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnResize.Name = "btnResize";
			this.btnResize.Size = new System.Drawing.Size(32, 32);
			this.btnResize.Text = "Resize";
			this.btnResize.Click += new System.EventHandler(this.btnResize_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 55);
			// 
			// btnZoom
			// 
			this.btnZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.btn10percent,
				this.btn25percent,
				this.btn50percent,
				this.btn100percent,
				this.btn200percent,
				this.btn400percent,
				this.toolStripSeparator5,
				this.btnStretchToFit,
				this.btnCustomZoom});
			this.btnZoom.Image = ((System.Drawing.Image)(resources.GetObject("btnZoom.Image")));
			this.btnZoom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnZoom.Name = "btnZoom";
			this.btnZoom.Size = new System.Drawing.Size(65, 52);
			this.btnZoom.Text = "Zoom";
			this.btnZoom.Click += new System.EventHandler(this.btnZoom_Click);
			// 
			// btn10percent
			// 
			this.btn10percent.Name = "btn10percent";
			this.btn10percent.Size = new System.Drawing.Size(152, 24);
			this.btn10percent.Text = "10%";
			this.btn10percent.Click += new System.EventHandler(this.btn10percent_Click);
			// 
			// btn25percent
			// 
			this.btn25percent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btn25percent.Name = "btn25percent";
			this.btn25percent.Size = new System.Drawing.Size(152, 24);
			this.btn25percent.Text = "25%";
			this.btn25percent.Click += new System.EventHandler(this.btn25percent_Click);
			// 
			// btn50percent
			// 
			this.btn50percent.Name = "btn50percent";
			this.btn50percent.Size = new System.Drawing.Size(152, 24);
			this.btn50percent.Text = "50%";
			this.btn50percent.Click += new System.EventHandler(this.btn50percent_Click);
			// 
			// btn100percent
			// 
			this.btn100percent.Name = "btn100percent";
			this.btn100percent.Size = new System.Drawing.Size(152, 24);
			this.btn100percent.Text = "100%";
			this.btn100percent.Click += new System.EventHandler(this.btn100percent_Click);
			// 
			// btn200percent
			// 
			this.btn200percent.Name = "btn200percent";
			this.btn200percent.Size = new System.Drawing.Size(152, 24);
			this.btn200percent.Text = "200%";
			this.btn200percent.Click += new System.EventHandler(this.btn200percent_Click);
			// 
			// btn400percent
			// 
			this.btn400percent.Name = "btn400percent";
			this.btn400percent.Size = new System.Drawing.Size(152, 24);
			this.btn400percent.Text = "400%";
			this.btn400percent.Click += new System.EventHandler(this.btn400percent_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
			// 
			// btnStretchToFit
			// 
			this.btnStretchToFit.Checked = true;
			this.btnStretchToFit.CheckState = System.Windows.Forms.CheckState.Checked;
			this.btnStretchToFit.Name = "btnStretchToFit";
			this.btnStretchToFit.Size = new System.Drawing.Size(152, 24);
			this.btnStretchToFit.Text = "Fit";
			this.btnStretchToFit.CheckedChanged += new System.EventHandler(this.btnStretchToFit_CheckedChanged);
			this.btnStretchToFit.Click += new System.EventHandler(this.btnStretchToFit_Click);
			// 
			// btnCustomZoom
			// 
			this.btnCustomZoom.Name = "btnCustomZoom";
			this.btnCustomZoom.Size = new System.Drawing.Size(152, 24);
			this.btnCustomZoom.Text = "Custom";
			this.btnCustomZoom.Click += new System.EventHandler(this.btnCustomZoom_Click);
			// 
			// btnApplyCropChanges
			// 
			this.btnApplyCropChanges.AutoSize = false;
			this.btnApplyCropChanges.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnApplyCropChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnApplyCropChanges.Image")));
			this.btnApplyCropChanges.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnApplyCropChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnApplyCropChanges.Name = "btnApplyCropChanges";
			this.btnApplyCropChanges.Size = new System.Drawing.Size(32, 32);
			this.btnApplyCropChanges.Text = "Apply Cropping";
			this.btnApplyCropChanges.Visible = false;
			this.btnApplyCropChanges.Click += new System.EventHandler(this.btnApplyCropChanges_Click);
			// 
			// btnCancelCrop
			// 
			this.btnCancelCrop.AutoSize = false;
			this.btnCancelCrop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCancelCrop.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelCrop.Image")));
			this.btnCancelCrop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnCancelCrop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCancelCrop.Name = "btnCancelCrop";
			this.btnCancelCrop.Size = new System.Drawing.Size(32, 32);
			this.btnCancelCrop.Text = "Cancel Cropping";
			this.btnCancelCrop.Visible = false;
			this.btnCancelCrop.Click += new System.EventHandler(this.btnCancelCrop_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 55);
			this.toolStripSeparator4.Visible = false;
			// 
			// btnReset
			// 
			this.btnReset.AutoSize = false;
			this.btnReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnReset.Image = Branevik.PhotoManager.Properties.Resources.revert;
			this.btnReset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnReset.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(32, 32);
			this.btnReset.Text = "Reset All Changes";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// frmImageEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(645, 446);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.toolStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.MinimumSize = new System.Drawing.Size(661, 482);
			this.Name = "frmImageEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Image Editor";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImageEditor_FormClosing);
			this.Load += new System.EventHandler(this.frmImageEditor_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.pictureBox.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnSave;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnTurnRight;
		private System.Windows.Forms.ToolStripButton btnTurnLeft;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton btnBrightnessContrast;
		private System.Windows.Forms.ToolStripButton btnCrop;
		private System.Windows.Forms.ToolStripButton btnResize;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripSplitButton btnZoom;
		private System.Windows.Forms.ToolStripMenuItem btn10percent;
		private System.Windows.Forms.ToolStripMenuItem btn25percent;
		private System.Windows.Forms.ToolStripMenuItem btn50percent;
		private System.Windows.Forms.ToolStripMenuItem btn100percent;
		private System.Windows.Forms.ToolStripMenuItem btn200percent;
		private System.Windows.Forms.ToolStripMenuItem btn400percent;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem btnCustomZoom;
		private System.Windows.Forms.ToolStripButton btnApplyCropChanges;
		private System.Windows.Forms.ToolStripButton btnCancelCrop;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton btnReset;
		private DoubleBufferedPictureBox pictureBox;
		private DoubleBufferedPanel cropBoxPanel;
		private System.Windows.Forms.ToolStripMenuItem btnStretchToFit;

		public string FilePath
		{
			get { return this.filePathValue; }
			set
			{
				using (var fileImage = System.Drawing.Image.FromFile(value))
				{
					if (this.sourceImage != null) this.sourceImage.Dispose();
					this.sourceImage = new System.Drawing.Bitmap(fileImage);
					this.baseWidth = this.sourceImage.Width;
					this.baseHeight = this.sourceImage.Height;
					this.WorkingImage = new System.Drawing.Bitmap(fileImage);

					this.filePathValue = value;
					this.CroppingEnabled = false;
				}
			}
		}

		private System.Drawing.Image WorkingImage
		{
			get { return this.pictureBox.Image; }
			set
			{
				if (this.pictureBox.Image != null) this.pictureBox.Image.Dispose();
				this.pictureBox.Image = value;
				ZoomImage(zoomPercentage);
			}
		}

		private bool CroppingEnabled
		{
			get { return this.btnApplyCropChanges.Visible; }
			set
			{
				var oldValue = this.CroppingEnabled;
				if (value != oldValue)
				{
					if (value)
					{
						this.cropBoxPanel.Location = new System.Drawing.Point(0, 0);
						this.cropBoxPanel.Width = (100 < this.pictureBox.Width ? 100 : this.pictureBox.Width);
						this.cropBoxPanel.Height = (100 < this.pictureBox.Height ? 100 : this.pictureBox.Height);
					}

					this.cropBoxPanel.Visible = value;
					this.btnApplyCropChanges.Visible = value;
					this.btnCancelCrop.Visible = value;
					this.toolStripSeparator4.Visible = value;
				}
			}
		}

		private bool StretchToFit
		{
			get { return this.btnStretchToFit.Checked; }
		}

		private void SaveImage()
		{
			Classes.Utilities.IOUtility.MoveToRecycleBin(this.FilePath);
			this.WorkingImage.Save(this.FilePath, System.Drawing.Imaging.ImageFormat.Jpeg);

			this.sourceImage.Dispose();
			this.sourceImage = new System.Drawing.Bitmap(this.WorkingImage);

			this.changesSaved = true;
		}

		private void CheckZoomMenuItem(System.Windows.Forms.ToolStripMenuItem checkedItem)
		{
			System.Windows.Forms.ToolStripMenuItem[] menuItems = new System.Windows.Forms.ToolStripMenuItem[]
			{
				this.btn10percent, this.btn25percent, this.btn50percent, this.btn100percent,
				this.btn200percent, this.btn400percent, this.btnStretchToFit, this.btnCustomZoom
			};

			foreach (var menuItem in menuItems)
				menuItem.Checked = (menuItem == checkedItem);
		}

		private void ZoomImage(int percentage)
		{
			var factor = percentage / 100.0;
			this.pictureBox.Width = (int)System.Math.Round(this.baseWidth * factor);
			this.pictureBox.Height = (int)System.Math.Round(this.baseHeight * factor);
			this.zoomPercentage = percentage;
		}

		private void RotateHelper(bool clockwise)
		{
			var angle = (clockwise ?
				System.Drawing.RotateFlipType.Rotate90FlipNone : System.Drawing.RotateFlipType.Rotate270FlipNone);

			var oldBaseWidth = this.baseWidth;
			var oldBaseHeight = this.baseHeight;
			this.baseWidth = oldBaseHeight;
			this.baseHeight = oldBaseWidth;

			this.WorkingImage.RotateFlip(angle);
			if (this.StretchToFit)
				this.DoStretchToFit();
			else
				ZoomImage(zoomPercentage);

			this.pictureBox.Invalidate();
			this.changesSaved = false;
			this.CroppingEnabled = false;
		}

		private CropBoxMousePosition GetCropBoxMousePosition(System.Drawing.Point newMousePoint)
		{
			int x = newMousePoint.X;
			int y = newMousePoint.Y;
			int panelWidth = this.cropBoxPanel.Width;
			int panelHeight = this.cropBoxPanel.Height;
			int rightStart = panelWidth - 5;
			int bottomStart = panelHeight - 5;
			bool isTop = y <= 5;
			bool isBottom = y >= bottomStart;
			bool isLeft = x <= 5;
			bool isRight = x >= rightStart;
			bool isTopLeft = isTop && isLeft;
			bool isTopRight = isTop && isRight;
			bool isBottomRight = isBottom && isRight;
			bool isBottomLeft = isBottom && isLeft;

			if (isTopLeft) return CropBoxMousePosition.TopLeft;
			else if (isTopRight) return CropBoxMousePosition.TopRight;
			else if (isBottomRight) return CropBoxMousePosition.BottomRight;
			else if (isBottomLeft) return CropBoxMousePosition.BottomLeft;
			else if (isTop) return CropBoxMousePosition.Top;
			else if (isBottom) return CropBoxMousePosition.Bottom;
			else if (isLeft) return CropBoxMousePosition.Left;
			else if (isRight) return CropBoxMousePosition.Right;
			else return CropBoxMousePosition.Center;
		}

		private void DoStretchToFit()
		{
			if (this.StretchToFit)
			{
				bool isMinimized = this.WindowState == System.Windows.Forms.FormWindowState.Minimized;
				if (!isMinimized)
				{
					var panelWidth = (double)(this.pnlMain.Width);
					var panelHeight = (double)(this.pnlMain.Height);
					var panelRatio = panelWidth / panelHeight;
					var imageWidth = (double)(this.baseWidth);
					var imageHeight = (double)(this.baseHeight);
					var imageRatio = imageWidth / imageHeight;
					double percentage;
					if (panelRatio > imageRatio)
						percentage = (panelHeight / imageHeight) * 100;
					else
						percentage = (panelWidth / imageWidth) * 100;
					var nearestPercent = (int)System.Math.Floor(percentage);
					this.ZoomImage(nearestPercent);
				}
			}
		}

		private enum CropBoxMousePosition
		{
			Center, Top, Bottom, Left, Right, TopLeft, TopRight, BottomRight, BottomLeft
		}
	}
}
