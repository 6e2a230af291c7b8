/*
 * Finds report folders in the host's data folder whose names hold the typed address parts, lists
 * them, and hands the chosen report's images to listeners. A click on Search builds a
 * SearchAddress from the trimmed boxes, FindReports scans folder names, and the list box is
 * refilled. The result count then goes to the main form's status text. Choosing a list item calls
 * RefreshSelection, which reads the folder through IOUtility.GetFiles, sorted by name ascending,
 * and raises OnSearchResults_SelectionChanged with the full paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Forms;
using Branevik.PhotoManager.Properties;

namespace Branevik.PhotoManager.Controls.UserControls
{
    /// <summary>
    /// The Search view: finds old reports by the subject's address. Each old report is a folder in
    /// the host's data folder, named by its subject's address, holding the report's photos.
    /// </summary>
    public class uc_Search : UserControl
    {
        /// <summary>
        /// The first argument receives this control; files holds full paths and is empty when the
        /// folder has no matching images.
        /// </summary>
        public delegate void SearchResultsSelectedEventHandler(object e, List<string> files);
        public event SearchResultsSelectedEventHandler OnSearchResults_SelectionChanged;

        private readonly frmMain m_MainForm;
        private readonly AppraiseItManager m_AppraiseItManager;

        private TableLayoutPanel tableLayoutPanel;
        private TextBox txtStreet;
        private TextBox txtCity;
        private TextBox txtState;
        private TextBox txtZip;
        private Button btnSearch;
        private ListBox lstResults;

        public uc_Search(frmMain mainForm, AppraiseItManager manager)
        {
            InitializeComponent();
            m_MainForm = mainForm;
            m_AppraiseItManager = manager;
        }

        /// <summary>
        /// Raises the selection event again for the selected report; does nothing without one.
        /// </summary>
        public void RefreshSelection()
        {
            if (lstResults.SelectedItem == null)
                return;

            // List items are bare folder names, so the full path is rebuilt from DataDir on each
            // selection.
            string folder = Path.Combine(m_AppraiseItManager.DataDir, (string)lstResults.SelectedItem);
            // A folder deleted since the search gives an empty list instead of an error, so
            // listeners are still called.
            List<string> files = IOUtility.GetFiles(folder, Resources.Filter_ImageFileType, IOUtility.FileSortOption.Name, true);
            if (OnSearchResults_SelectionChanged != null)
                OnSearchResults_SelectionChanged(this, files);
        }

        /// <summary>
        /// The names of the report folders whose name holds every part given, ignoring case.
        /// </summary>
        private List<string> FindReports(SearchAddress address)
        {
            List<string> reports = new List<string>();
            // Only direct sub-folders of DataDir are scanned; if DataDir is missing this throws,
            // and btnSearch_Click shows the error dialog.
            foreach (string folder in Directory.GetDirectories(m_AppraiseItManager.DataDir))
            {
                string name = Path.GetFileName(folder);
                bool matches = true;
                // All four parts must match; e.g. Street "ab" and Zip "9" match a folder named
                // "xab-19" but not "xab-1".
                foreach (string part in new string[] { address.Street, address.City, address.State, address.Zip })
                {
                    // An empty part is skipped, so leaving every box empty matches every folder.
                    if (part.Length > 0 && name.IndexOf(part, StringComparison.OrdinalIgnoreCase) < 0)
                        matches = false;
                }
                if (matches)
                    reports.Add(name);
            }
            // Culture-aware, case-insensitive order for display, unlike the ordinal name order
            // GetFiles uses for files.
            reports.Sort(StringComparer.CurrentCultureIgnoreCase);
            return reports;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                SearchAddress address = new SearchAddress();
                address.Street = txtStreet.Text.Trim();
                address.City = txtCity.Text.Trim();
                address.State = txtState.Text.Trim();
                address.Zip = txtZip.Text.Trim();

                // BeginUpdate and EndUpdate stop the list repainting once per added item.
                lstResults.BeginUpdate();
                lstResults.Items.Clear();
                foreach (string report in FindReports(address))
                    lstResults.Items.Add(report);
                lstResults.EndUpdate();

                m_MainForm.StatusText = string.Format("{0} report(s) found.", lstResults.Items.Count);
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void lstResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshSelection();
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Hooked to all four address boxes by AddAddressBox, so pressing Enter in any of them runs
        /// the search.
        /// </summary>
        private void txtAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnSearch.PerformClick();
        }

        /// <summary>
        /// Puts the label in column 0 and the text box in column 1 of the row; rows 1 to 4 hold the
        /// address, row 0 the title, 5 the button and 6 the results.
        /// </summary>
        private TextBox AddAddressBox(string label, string name, int row)
        {
            Label lbl = new Label();
            lbl.Anchor = AnchorStyles.Left;
            lbl.AutoSize = true;
            lbl.Text = label;
            TextBox box = new TextBox();
            box.Dock = DockStyle.Fill;
            box.Name = name;
            box.KeyDown += new KeyEventHandler(this.txtAddress_KeyDown);
            this.tableLayoutPanel.Controls.Add(lbl, 0, row);
            this.tableLayoutPanel.Controls.Add(box, 1, row);
            return box;
        }

        /// <summary>
        /// The layout is built in code: six rows of a fixed 30 pixels, then a last row that takes
        /// the rest for the results, with a 60-pixel label column.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.btnSearch = new Button();
            this.lstResults = new ListBox();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            for (int i = 0; i < 6; i++)
                this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            Label lblTitle = new Label();
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            lblTitle.Text = "Search old reports for images";
            this.tableLayoutPanel.Controls.Add(lblTitle, 0, 0);
            this.tableLayoutPanel.SetColumnSpan(lblTitle, 2);
            this.txtStreet = AddAddressBox("Street:", "txtStreet", 1);
            this.txtCity = AddAddressBox("City:", "txtCity", 2);
            this.txtState = AddAddressBox("State:", "txtState", 3);
            this.txtZip = AddAddressBox("Zip:", "txtZip", 4);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = AnchorStyles.Right;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(90, 25);
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.tableLayoutPanel.Controls.Add(this.btnSearch, 1, 5);
            // 
            // lstResults
            // 
            this.lstResults.Dock = DockStyle.Fill;
            this.lstResults.IntegralHeight = false;
            this.lstResults.Name = "lstResults";
            this.lstResults.SelectedIndexChanged += new EventHandler(this.lstResults_SelectedIndexChanged);
            this.tableLayoutPanel.Controls.Add(this.lstResults, 0, 6);
            this.tableLayoutPanel.SetColumnSpan(this.lstResults, 2);
            // 
            // uc_Search
            // 
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "uc_Search";
            this.Size = new Size(339, 507);
            this.ResumeLayout(false);
        }
    }
}
