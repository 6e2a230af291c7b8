using System;
using System.Windows.Forms;

namespace Branevik.PhotoManager.Forms
{
    public partial class frmResize : Form
    {
        /// <summary>
        /// Stored as decimal so the size arithmetic below stays in decimal and can be assigned
        /// straight to the NumericUpDown values.
        /// </summary>
        private readonly decimal originalWidth;
        private readonly decimal originalHeight;

        public int ImageWidth
        {
            get
            {
                decimal widthPx;
                if (this.UsePercentage)
                {
                    // Truncates toward zero: 1000 px at 33% gives 330, and 999 px at 33% gives
                    // 329.67, returned as 329.
                    widthPx = (this.originalWidth * this.widthPercentUpDown.Value) / 100M;
                }
                else
                {
                    widthPx = this.widthPixelsUpDown.Value;
                }
                // The pixel boxes hold whole numbers, so the cast truncates only a percentage size.
                return (int)widthPx;
            }
        }

        public int ImageHeight
        {
            get
            {
                decimal heightPx;
                if (this.UsePercentage)
                {
                    heightPx = (this.originalHeight * this.heightPercentUpDown.Value) / 100M;
                }
                else
                {
                    heightPx = this.heightPixelsUpDown.Value;
                }
                return (int)heightPx;
            }
        }

        private bool UsePercentage
        {
            get { return this.radPercentage.Checked; }
        }

        private decimal AspectRatio
        {
            get
            {
                // Throws DivideByZeroException when the original height is zero; the constructor
                // does not check for this.
                return this.originalWidth / this.originalHeight;
            }
        }

        private bool MaintainAspectRatio
        {
            get { return this.chkMaintainAspectRatio.Checked; }
        }

        private void widthPixelsUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The height is left alone when it already gives this width, as it does when this
                // width was just set from it, so a typed value stays as typed.
                if (this.MaintainAspectRatio && Math.Round(this.heightPixelsUpDown.Value * this.AspectRatio) != this.widthPixelsUpDown.Value)
                {
                    // Setting the other box raises its ValueChanged, which then leaves this box as
                    // it is. The height is rounded to a whole pixel. A value above Maximum throws
                    // ArgumentOutOfRangeException, and the catch reports it.
                    this.heightPixelsUpDown.Value = Math.Round(this.widthPixelsUpDown.Value / this.AspectRatio);
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void heightPixelsUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.MaintainAspectRatio && Math.Round(this.widthPixelsUpDown.Value / this.AspectRatio) != this.heightPixelsUpDown.Value)
                {
                    // Width = height × ratio, rounded. For an 800×600 original, a height of 300
                    // gives 400. A tall image can push the width above Maximum, which throws and is
                    // reported.
                    this.widthPixelsUpDown.Value = Math.Round(this.heightPixelsUpDown.Value * this.AspectRatio);
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void widthPercentUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.MaintainAspectRatio)
                {
                    // Percentages are kept equal rather than scaled, because the same percentage
                    // on both axes keeps the original proportions.
                    this.heightPercentUpDown.Value = this.widthPercentUpDown.Value;
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void heightPercentUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.MaintainAspectRatio)
                {
                    this.widthPercentUpDown.Value = this.heightPercentUpDown.Value;
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void radPercentage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool usePercent = this.UsePercentage;
                // Only one panel is shown at a time. The designer starts with percent visible and
                // pixels hidden, which matches radPercentage being checked.
                this.percentPanel.Visible = usePercent;
                this.pixelsPanel.Visible = !usePercent;
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Callers pass the picture's current size. The pixel boxes start at that size and are
        /// capped at the larger side, so they can shrink the picture but never enlarge it past that
        /// side.
        /// </summary>
        public frmResize(int imageWidth, int imageHeight)
        {
            this.InitializeComponent();
            this.originalWidth = imageWidth;
            this.originalHeight = imageHeight;
            decimal max = this.originalWidth > this.originalHeight
                ? this.originalWidth
                : this.originalHeight;
            // The maximum must be raised before Value is assigned, or a side longer than the
            // designer's default limit throws.
            this.widthPixelsUpDown.Maximum = max;
            this.heightPixelsUpDown.Maximum = max;
            // While the aspect box is checked, setting width first recomputes height from the
            // ratio; the next line then sets height to the exact original.
            this.widthPixelsUpDown.Value = this.originalWidth;
            this.heightPixelsUpDown.Value = this.originalHeight;
        }
    }
}
