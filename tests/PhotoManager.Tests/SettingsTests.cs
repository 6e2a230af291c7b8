/*
 * This test sets each control of the settings user control and checks that the value lands in
 * Settings.Default and that the matching event fires. Since it uses the shared settings instance
 * without a TestHost, it resets the settings before and after itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Branevik.PhotoManager.Controls.UserControls;
using Branevik.PhotoManager.Properties;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EachSettingIsStoredAndRaisesItsEvent()
        {
            Settings.Default.Reset();
            using (uc_Settings view = new uc_Settings())
            {
                string raised = "";
                Size size = Size.Empty;
                int count = 0;
                // Each handler appends a tag to raised, so both the order and the number of events
                // are checked against one string.
                view.OnThumbnailSizeChanged += (sender, data) => { raised += "size;"; size = data.ThumbnailImageSize; };
                view.OnThumbnailCountChanged += (sender, value) => { raised += "count;"; count = value; };
                view.OnSortByOptionsChanged += sender => raised += "sort;";
                view.OnRecentHistoryCleared += sender => raised += "history;";
                // The history is given content so that clearing it has a visible effect.
                Settings.Default.RecentlyHistoryList = "/photos|/;";

                TestHost.Field<ComboBox>(view, "cbThumbnailSize").SelectedItem = ThumbnailSize.Small;
                TestHost.Field<NumericUpDown>(view, "numThumbnailCount").Value = 12;
                TestHost.Field<ComboBox>(view, "cbSortBy").SelectedItem = "Date Modified";
                // The sort-by box and the ascending box each raise the sort event, which gives the
                // two "sort;" entries.
                TestHost.Field<CheckBox>(view, "chkSortAscending").Checked = false;
                // None of these three checkboxes raises an event, so they add nothing to raised.
                TestHost.Field<CheckBox>(view, "chkOptimizeImages").Checked = false;
                TestHost.Field<CheckBox>(view, "chkRecycleImages").Checked = true;
                TestHost.Field<CheckBox>(view, "chkGroupDescriptions").Checked = true;
                TestHost.Call(view, "btnClearHistory_Click", null, EventArgs.Empty);

                Assert.Equal("size;count;sort;sort;history;", raised);
                // The size carried by the event equals the size that was stored.
                Assert.Equal(size, Settings.Default.ThumbnailSize);
                Assert.True(size.Width < 202);
                Assert.Equal(12, count);
                Assert.Equal(12, Settings.Default.ThumbnailViewMaxCount);
                Assert.Equal("Date Modified", Settings.Default.SortBy_Option);
                Assert.False(Settings.Default.SortBy_Ascending);
                Assert.False(Settings.Default.AutomaticallyOptimizeImages);
                Assert.True(Settings.Default.AutomaticallyRecycleImages);
                Assert.True(Settings.Default.UseGroupPhotoDescriptions);
                Assert.Equal("", Settings.Default.RecentlyHistoryList);
            }
            // Resetting again keeps these values out of later tests.
            Settings.Default.Reset();
        }
    }
}
