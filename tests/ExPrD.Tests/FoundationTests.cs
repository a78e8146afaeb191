using System.Drawing;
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
            try
            {
                Settings.colorFocus = Color.Lime;
                Settings.SaveSettings();
                // a restart: the user settings are read again from where they were saved
                ExPrD.Properties.Settings.Default.Reload();
                Settings.colorFocus = Color.Empty;
                Settings.loadSettings();

                Assert.Equal(Color.Lime, Settings.colorFocus);
                Assert.Equal("ExPrD.RecentFiles.xml", ExPrD.Properties.Settings.Default.RecentFilesSource);
                Assert.True(ExPrD.Properties.Settings.Default.ShowEditor);
            }
            finally
            {
                Settings.colorFocus = focus;
                Settings.SaveSettings();
            }
        }
    }
}
