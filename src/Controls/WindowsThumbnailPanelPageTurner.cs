/*
 * Keeps a current page and a page count and shows them on a label between two buttons. Setting
 * CurrentPage or TotalPages from code only redraws the label and raises nothing. TurnPage also
 * ignores the current page, so OnPageChange fires only for a real move. The owner decides when
 * each button is enabled through the two Enabled properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Branevik.PhotoManager.Controls
{
    /// <summary>
    /// Previous and Next buttons with a "Page X of Y" label. Each button moves one page within
    /// 1..TotalPages and raises OnPageChange with the new page.
    /// </summary>
    public class WindowsThumbnailPanelPageTurner : UserControl
    {
        public delegate void PageChangeEventHandler(object sender, int pageNumber);
        public event PageChangeEventHandler OnPageChange;

        private Button btnPrevious;
        private Button btnNext;
        private Label lblPage;
        /// <summary>
        /// Starts at 1 while the total is 0, so the label first reads "Page 1 of 0" and both
        /// buttons do nothing until TotalPages is set.
        /// </summary>
        private int m_CurrentPage = 1;
        private int m_TotalPages;

        public WindowsThumbnailPanelPageTurner()
        {
            InitializeComponent();
        }

        public int CurrentPage
        {
            get { return m_CurrentPage; }
            // Not checked against TotalPages; the owner keeps it in range.
            set
            {
                m_CurrentPage = value;
                UpdatePageLabel();
            }
        }

        public int TotalPages
        {
            get { return m_TotalPages; }
            set
            {
                m_TotalPages = value;
                UpdatePageLabel();
            }
        }

        public bool NextPageButtonEnabled
        {
            get { return btnNext.Enabled; }
            set { btnNext.Enabled = value; }
        }

        public bool PreviousPageButtonEnabled
        {
            get { return btnPrevious.Enabled; }
            set { btnPrevious.Enabled = value; }
        }

        private void UpdatePageLabel()
        {
            lblPage.Text = string.Format("Page {0} of {1}", m_CurrentPage, m_TotalPages);
        }

        private void TurnPage(int pageNumber)
        {
            // E.g. on page 3 of 3, Next asks for 4 and is ignored; on page 1, Previous asks for 0
            // and is ignored.
            if (pageNumber >= 1 && pageNumber <= m_TotalPages && pageNumber != m_CurrentPage)
            {
                CurrentPage = pageNumber;
                if (OnPageChange != null)
                {
                    OnPageChange(this, pageNumber);
                }
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            TurnPage(m_CurrentPage - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            TurnPage(m_CurrentPage + 1);
        }

        /// <summary>
        /// The label is added before the buttons so that docking places the two side buttons first
        /// and the label fills the space between them; the final UpdatePageLabel gives it text
        /// before any property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.lblPage = new Label();
            this.SuspendLayout();
            // 
            // btnPrevious
            // 
            this.btnPrevious.Dock = DockStyle.Left;
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(90, 32);
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Dock = DockStyle.Right;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(90, 32);
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // lblPage
            // 
            this.lblPage.Dock = DockStyle.Fill;
            this.lblPage.Name = "lblPage";
            this.lblPage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // WindowsThumbnailPanelPageTurner
            // 
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Name = "WindowsThumbnailPanelPageTurner";
            this.Size = new Size(454, 35);
            this.ResumeLayout(false);
            UpdatePageLabel();
        }
    }
}
