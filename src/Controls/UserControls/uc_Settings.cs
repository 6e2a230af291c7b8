/*
 * Shows the saved user settings in plain controls, writes each change straight back to
 * Settings.Default, and raises a matching event so other views can react. The constructor loads
 * the values first, clamping or defaulting any that fall out of range. The thumbnail size is
 * stored in pixels and mapped to and from the ThumbnailSize choices through GetThumbnailImageSize.
 * The sort option is stored as its display text from _SortByOptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Branevik.PhotoManager.Forms;
using Branevik.PhotoManager.Properties;

namespace Branevik.PhotoManager.Controls.UserControls
{
    /// <summary>
    /// The Settings view. Each control shows its value from Settings.Default and writes it back
    /// when the user changes it; the main form saves the settings on close.
    /// </summary>
    public class uc_Settings : UserControl
    {
        /// <summary>
        /// Only the thumbnail events carry the new value; the sort and history events carry none,
        /// so their listeners read Settings.Default.
        /// </summary>
        public delegate void RecentHistoryClearedHandler(object sender);
        public delegate void ThumbnailSizeChangedHandler(object sender, ThumbnailSizeEventArgs data);
        public delegate void ThumbnailCountPerPageChangedHandler(object sender, int count);
        public delegate void SortByOptionChangedHandler(object sender);

        public event RecentHistoryClearedHandler OnRecentHistoryCleared;
        public event ThumbnailSizeChangedHandler OnThumbnailSizeChanged;
        public event ThumbnailCountPerPageChangedHandler OnThumbnailCountChanged;
        public event SortByOptionChangedHandler OnSortByOptionsChanged;

        /// <summary>
        /// Used both as the combo's items and as the stored SortBy_Option text, so renaming an
        /// entry makes a saved value unknown and the constructor falls back to the first entry.
        /// </summary>
        private static readonly string[] _SortByOptions = { "Name", "Date Created", "Date Modified", "Size" };

        private FlowLayoutPanel flowLayoutPanel;
        private ComboBox cbThumbnailSize;
        private NumericUpDown numThumbnailCount;
        private ComboBox cbSortBy;
        private CheckBox chkSortAscending;
        private CheckBox chkOptimizeImages;
        private CheckBox chkRecycleImages;
        private CheckBox chkGroupDescriptions;
        private Button btnClearHistory;

        public uc_Settings()
        {
            InitializeComponent();

            Settings settings = Settings.Default;
            // The default when the saved size matches no choice, e.g. a saved 150x150 shows Large.
            cbThumbnailSize.SelectedItem = ThumbnailSize.Large;
            // Reverse lookup that compares each choice's pixel size with the saved one; the three
            // sizes differ, so at most one matches.
            foreach (ThumbnailSize size in Enum.GetValues(typeof(ThumbnailSize)))
            {
                if (GetThumbnailImageSize(size) == settings.ThumbnailSize)
                    cbThumbnailSize.SelectedItem = size;
            }
            // Clamped into the control's 1..1000, since setting Value outside Minimum..Maximum
            // throws; a saved 0 shows as 1 and a saved 5000 as 1000, and the setting itself keeps
            // the old value until the user changes it.
            numThumbnailCount.Value = Math.Max(numThumbnailCount.Minimum, Math.Min(numThumbnailCount.Maximum, settings.ThumbnailViewMaxCount));
            // IndexOf gives -1 for an unknown or empty saved text, and Max turns that into 0, the
            // Name entry.
            cbSortBy.SelectedIndex = Math.Max(0, Array.IndexOf(_SortByOptions, settings.SortBy_Option));
            chkSortAscending.Checked = settings.SortBy_Ascending;
            chkOptimizeImages.Checked = settings.AutomaticallyOptimizeImages;
            chkRecycleImages.Checked = settings.AutomaticallyRecycleImages;
            chkGroupDescriptions.Checked = settings.UseGroupPhotoDescriptions;

            // Hooked after the values are shown, so showing them raises nothing.
            cbThumbnailSize.SelectedIndexChanged += new EventHandler(cbThumbnailSize_SelectedIndexChanged);
            numThumbnailCount.ValueChanged += new EventHandler(numThumbnailCount_ValueChanged);
            cbSortBy.SelectedIndexChanged += new EventHandler(SortBy_Changed);
            chkSortAscending.CheckedChanged += new EventHandler(SortBy_Changed);
            chkOptimizeImages.CheckedChanged += new EventHandler(CheckBox_CheckedChanged);
            chkRecycleImages.CheckedChanged += new EventHandler(CheckBox_CheckedChanged);
            chkGroupDescriptions.CheckedChanged += new EventHandler(CheckBox_CheckedChanged);
            btnClearHistory.Click += new EventHandler(btnClearHistory_Click);
        }

        /// <summary>
        /// The tile size of each choice; Large is the tile's designed size.
        /// </summary>
        private static Size GetThumbnailImageSize(ThumbnailSize size)
        {
            // Small and Medium are 40-pixel steps below Large; any other value, Large included,
            // gives 202x202.
            switch (size)
            {
                case ThumbnailSize.Small:
                    return new Size(122, 122);
                case ThumbnailSize.Medium:
                    return new Size(162, 162);
                default:
                    return new Size(202, 202);
            }
        }

        private void cbThumbnailSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The cast holds because the combo is a drop-down list filled only with
                // ThumbnailSize values.
                Size size = GetThumbnailImageSize((ThumbnailSize)cbThumbnailSize.SelectedItem);
                // Stored as pixels, not as the enum, which is why the constructor maps it back.
                Settings.Default.ThumbnailSize = size;
                if (OnThumbnailSizeChanged != null)
                    OnThumbnailSizeChanged(this, new ThumbnailSizeEventArgs(size));
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void numThumbnailCount_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Minimum and Maximum keep this within 1..1000.
                Settings.Default.ThumbnailViewMaxCount = (int)numThumbnailCount.Value;
                if (OnThumbnailCountChanged != null)
                    OnThumbnailCountChanged(this, Settings.Default.ThumbnailViewMaxCount);
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Shared by the sort combo and the ascending box, so both settings are written together
        /// whichever one changed.
        /// </summary>
        private void SortBy_Changed(object sender, EventArgs e)
        {
            try
            {
                Settings.Default.SortBy_Option = (string)cbSortBy.SelectedItem;
                Settings.Default.SortBy_Ascending = chkSortAscending.Checked;
                if (OnSortByOptionsChanged != null)
                    OnSortByOptionsChanged(this);
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Shared by the three checkboxes; it rewrites all three settings each time, so it need not
        /// know which box changed, and it raises no event.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.AutomaticallyOptimizeImages = chkOptimizeImages.Checked;
            Settings.Default.AutomaticallyRecycleImages = chkRecycleImages.Checked;
            Settings.Default.UseGroupPhotoDescriptions = chkGroupDescriptions.Checked;
        }

        private void btnClearHistory_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty text means no recent history; listeners are told so they can drop what
                // they already show.
                Settings.Default.RecentlyHistoryList = string.Empty;
                if (OnRecentHistoryCleared != null)
                    OnRecentHistoryCleared(this);
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// The top margin of 8 pulls each label away from the control above it in the top-down
        /// flow.
        /// </summary>
        private void AddLabel(string text)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Margin = new Padding(3, 8, 3, 0);
            label.Text = text;
            flowLayoutPanel.Controls.Add(label);
        }

        /// <summary>
        /// Sets the name, text and a fixed 250-pixel width, appends the control to the flow in call
        /// order, and returns it typed as T so InitializeComponent can go on setting its own
        /// properties.
        /// </summary>
        private T AddControl<T>(T control, string name, string text) where T : Control
        {
            control.Name = name;
            control.Text = text;
            control.Width = 250;
            flowLayoutPanel.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Controls appear top to bottom in the order they are added; the panel does not wrap and
        /// scrolls when the view is too short.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.Dock = DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Padding = new Padding(6);
            this.flowLayoutPanel.WrapContents = false;
            AddLabel("Thumbnail size:");
            this.cbThumbnailSize = AddControl(new ComboBox(), "cbThumbnailSize", "");
            this.cbThumbnailSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbThumbnailSize.Items.AddRange(new object[] { ThumbnailSize.Small, ThumbnailSize.Medium, ThumbnailSize.Large });
            AddLabel("Thumbnails per page:");
            this.numThumbnailCount = AddControl(new NumericUpDown(), "numThumbnailCount", "");
            this.numThumbnailCount.Minimum = 1;
            this.numThumbnailCount.Maximum = 1000;
            AddLabel("Sort by:");
            this.cbSortBy = AddControl(new ComboBox(), "cbSortBy", "");
            this.cbSortBy.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSortBy.Items.AddRange(_SortByOptions);
            this.chkSortAscending = AddControl(new CheckBox(), "chkSortAscending", "Ascending");
            this.chkOptimizeImages = AddControl(new CheckBox(), "chkOptimizeImages", "Automatically optimize images");
            this.chkRecycleImages = AddControl(new CheckBox(), "chkRecycleImages", "Automatically recycle used images");
            this.chkGroupDescriptions = AddControl(new CheckBox(), "chkGroupDescriptions", "Use group photo descriptions");
            this.btnClearHistory = AddControl(new Button(), "btnClearHistory", "Clear recent history");
            // 
            // uc_Settings
            // 
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "uc_Settings";
            this.Size = new Size(339, 507);
            this.ResumeLayout(false);
        }
    }
}
