/*
 * Checks that user settings written by Settings.SaveSettings come back through a reload of
 * Properties.Settings.Default and a fresh loadSettings call. The test changes shared static
 * Settings fields, so it keeps their old values first and saves them again in finally, so later
 * tests find the stored settings as they were.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ExPrD;
using Xunit;

namespace ExPrD.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void SavedUserSettingsComeBackAfterARestart()
        {
            Color focus = Settings.colorFocus;
            List<string> borders = new List<string>(Settings.ObjectsWithBorders);
            try
            {
                Settings.colorFocus = Color.Lime;
                Settings.ObjectsWithBorders = new List<string> { "Text", "Image" };
                Settings.SaveSettings();
                // a restart: the user settings are read again from where they were saved
                ExPrD.Properties.Settings.Default.Reload();
                // Clearing the static fields before loading means the asserts below can only pass
                // if loadSettings filled them again from the reloaded store.
                Settings.colorFocus = Color.Empty;
                Settings.ObjectsWithBorders.Clear();
                Settings.loadSettings();

                Assert.Equal(Color.Lime, Settings.colorFocus);
                // OrderBy makes the check independent of the order in which the list was stored
                // and read back.
                Assert.Equal(new[] { "Image", "Text" }, Settings.ObjectsWithBorders.OrderBy(o => o));
                Assert.True(Settings.DrawBorders(GObjectType.Text));
                Assert.Equal("ExPrD.RecentFiles.xml", ExPrD.Properties.Settings.Default.RecentFilesSource);
                Assert.True(ExPrD.Properties.Settings.Default.ShowEditor);
            }
            finally
            {
                Settings.colorFocus = focus;
                Settings.ObjectsWithBorders = borders;
                Settings.SaveSettings();
            }
        }
    }
}
