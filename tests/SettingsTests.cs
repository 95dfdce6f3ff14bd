/*
 * Round-trips two user settings through Save and Reload on the shared Settings.Default, resetting
 * them afterwards even if an assertion fails.
 */
using Writespace.Dialogs.Properties;
using Xunit;


namespace Writespace.Dialogs.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedValues_ComeBackAfterReload()
        {
            try
            {
                // Stored the way the zoom and the splitter store them.
                Settings.Default.FontSize = 22;
                // Margin is a string setting, and both sides use the same culture-dependent
                // ToString.
                Settings.Default.Margin = 180.5.ToString();
                Settings.Default.Save();
                Settings.Default.Reload();

                Assert.Equal(22, Settings.Default.FontSize);
                Assert.Equal(180.5.ToString(), Settings.Default.Margin);
            }
            finally
            {
                Settings.Default.Reset();
            }
        }
    }
}
