using System.IO;
using Xunit;

namespace Machan.Tests
{
    // The .mcs settings files are copies of the user.config that ConfigurationManager names (Machan_MainWindow.Settings.cs):
    // the settings must be saved to and reloaded from that very file (under Mono too).
    public class SettingsTests
    {
        [Fact]
        public void SettingsLiveInTheFileMcsFilesCopy()
        {
            var s = new Minovel.Properties.Settings();
            s.Fader01_Name = "mcs-save";
            s.Save();
            var path = Minovel.Properties.UserConfigProvider.FilePath; // ConfigurationManager's user.config, seen from Machan
            var text = File.ReadAllText(path);
            Assert.Contains("mcs-save", text);
            File.WriteAllText(path, text.Replace("mcs-save", "mcs-load"));
            s.Reload();
            Assert.Equal("mcs-load", s.Fader01_Name);
        }
    }
}
