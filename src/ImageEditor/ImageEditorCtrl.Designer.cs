namespace Branevik.PhotoManager.ImageEditor
{
    partial class ImageEditorCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageEditorCtrl));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTurnRight = new System.Windows.Forms.ToolStripButton();
            this.btnTurnLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBrightnessContrast = new System.Windows.Forms.ToolStripButton();
            this.btnCrop = new System.Windows.Forms.ToolStripButton();
            this.btnResize = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnApplyCropChanges = new System.Windows.Forms.ToolStripButton();
            this.btnCancelCrop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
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
            this.btnReset = new System.Windows.Forms.ToolStripButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpen,
            this.btnSave,
            this.toolStripSeparator1,
            this.btnTurnRight,
            this.btnTurnLeft,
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
            this.toolStrip1.Size = new System.Drawing.Size(469, 45);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnOpen
            // 
            this.btnOpen.AutoSize = false;
            this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
            this.btnOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(32, 32);
            this.btnOpen.Text = "&Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.AutoSize = false;
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = global::Branevik.PhotoManager.Properties.Resources.Save;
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
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 45);
            // 
            // btnTurnRight
            // 
            this.btnTurnRight.AutoSize = false;
            this.btnTurnRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTurnRight.Image = global::Branevik.PhotoManager.Properties.Resources.RotateClock;
            this.btnTurnRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnTurnRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTurnRight.Name = "btnTurnRight";
            this.btnTurnRight.Size = new System.Drawing.Size(32, 32);
            this.btnTurnRight.Text = "Turn Clockwise";
            this.btnTurnRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTurnRight.Click += new System.EventHandler(this.btnTurnRight_Click);
            // 
            // btnTurnLeft
            // 
            this.btnTurnLeft.AutoSize = false;
            this.btnTurnLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTurnLeft.Image = global::Branevik.PhotoManager.Properties.Resources.RotateCounterClock;
            this.btnTurnLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnTurnLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTurnLeft.Name = "btnTurnLeft";
            this.btnTurnLeft.Size = new System.Drawing.Size(32, 32);
            this.btnTurnLeft.Text = "Turn Counter-Clockwise";
            this.btnTurnLeft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTurnLeft.Click += new System.EventHandler(this.btnTurnLeft_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 45);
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
            this.btnCrop.Image = global::Branevik.PhotoManager.Properties.Resources.Crop;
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
            this.btnResize.Image = global::Branevik.PhotoManager.Properties.Resources.Resize;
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
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 45);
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
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 45);
            this.toolStripSeparator4.Visible = false;
            // 
            // btnZoom
            // 
            this.btnZoom.AutoSize = false;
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
            this.btnZoom.Size = new System.Drawing.Size(55, 32);
            this.btnZoom.Text = "Zoom";
            this.btnZoom.ButtonClick += new System.EventHandler(this.btnZoom_ButtonClick);
            // 
            // btn10percent
            // 
            this.btn10percent.Name = "btn10percent";
            this.btn10percent.Size = new System.Drawing.Size(152, 22);
            this.btn10percent.Text = "10%";
            this.btn10percent.Click += new System.EventHandler(this.btn10percent_Click);
            // 
            // btn25percent
            // 
            this.btn25percent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn25percent.Name = "btn25percent";
            this.btn25percent.Size = new System.Drawing.Size(152, 22);
            this.btn25percent.Text = "25%";
            this.btn25percent.Click += new System.EventHandler(this.btn25percent_Click);
            // 
            // btn50percent
            // 
            this.btn50percent.Name = "btn50percent";
            this.btn50percent.Size = new System.Drawing.Size(152, 22);
            this.btn50percent.Text = "50%";
            this.btn50percent.Click += new System.EventHandler(this.btn50percent_Click);
            // 
            // btn100percent
            // 
            this.btn100percent.Name = "btn100percent";
            this.btn100percent.Size = new System.Drawing.Size(152, 22);
            this.btn100percent.Text = "100%";
            this.btn100percent.Click += new System.EventHandler(this.btn100percent_Click);
            // 
            // btn200percent
            // 
            this.btn200percent.Name = "btn200percent";
            this.btn200percent.Size = new System.Drawing.Size(152, 22);
            this.btn200percent.Text = "200%";
            this.btn200percent.Click += new System.EventHandler(this.btn200percent_Click);
            // 
            // btn400percent
            // 
            this.btn400percent.Name = "btn400percent";
            this.btn400percent.Size = new System.Drawing.Size(152, 22);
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
            this.btnStretchToFit.Name = "btnStretchToFit";
            this.btnStretchToFit.Size = new System.Drawing.Size(152, 22);
            this.btnStretchToFit.Text = "Fit";
            this.btnStretchToFit.Click += new System.EventHandler(this.btnStretchToFit_Click);
            // 
            // btnCustomZoom
            // 
            this.btnCustomZoom.Name = "btnCustomZoom";
            this.btnCustomZoom.Size = new System.Drawing.Size(152, 22);
            this.btnCustomZoom.Text = "Custom";
            this.btnCustomZoom.Click += new System.EventHandler(this.btnCustom_Click);
            // 
            // btnReset
            // 
            this.btnReset.AutoSize = false;
            this.btnReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnReset.Image = global::Branevik.PhotoManager.Properties.Resources.revert;
            this.btnReset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(32, 32);
            this.btnReset.Text = "Reset All Changes";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 45);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(469, 200);
            this.pnlMain.TabIndex = 3;
            // 
            // ImageEditorCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ImageEditorCtrl";
            this.Size = new System.Drawing.Size(469, 245);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImageEditorCtrl_KeyDown);
            this.Resize += new System.EventHandler(this.ImageEditorCtrl_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnOpen;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnTurnRight;
        private System.Windows.Forms.ToolStripButton btnTurnLeft;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnBrightnessContrast;
        private System.Windows.Forms.ToolStripButton btnCrop;
        private System.Windows.Forms.ToolStripButton btnResize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnApplyCropChanges;
        private System.Windows.Forms.ToolStripButton btnCancelCrop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSplitButton btnZoom;
        private System.Windows.Forms.ToolStripMenuItem btn25percent;
        private System.Windows.Forms.ToolStripMenuItem btn50percent;
        private System.Windows.Forms.ToolStripMenuItem btn100percent;
        private System.Windows.Forms.ToolStripMenuItem btn200percent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem btnStretchToFit;
        private System.Windows.Forms.ToolStripMenuItem btnCustomZoom;
        private System.Windows.Forms.ToolStripButton btnReset;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.ToolStripMenuItem btn10percent;
        private System.Windows.Forms.ToolStripMenuItem btn400percent;
    }
}
