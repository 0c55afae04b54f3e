using System.Drawing;
using Minovel;
using Xunit;

namespace Machan.Tests
{
    // The settings window (003): what is set in it, kept by Setting_Save, comes back through Setting_Load.
    public class ConfigWindowTests
    {
        [Fact]
        public void SavedValuesComeBackInANewWindow()
        {
            using (var w = new Machan_Config_Wnd(null))
            {
                w.AuthorName.Text = "字幕係";
                w.NICAutoSelect.Checked = false;
                w.IPList.Text = "127.0.0.2";
                w.IPtalkCh.SelectedIndex = 2;
                w.WebPortNo.Value = 8123;
                w.DispLineSpaceS.Value = 1.5m;
                w.mnu_VoiceSpeed.Value = 4;
                w.chk_ShowOnlyMode.Checked = true;
                w.WebBackColor.BackColor = Color.Navy;
                w.Setting_Save();
            }
            using (var w = new Machan_Config_Wnd(null))
            {
                w.Setting_Load();
                Assert.Equal("字幕係", w.AuthorName.Text);
                Assert.False(w.NICAutoSelect.Checked);
                Assert.Equal("127.0.0.2", w.SendOwnerIP);
                Assert.StartsWith("127.", w.SendOwnerBC);
                Assert.Equal(2, w.IPtalkCh.SelectedIndex);
                Assert.Equal(8123, w.WebPortNo.Value);
                Assert.Equal(1.5m, w.DispLineSpaceS.Value);
                Assert.Equal(4, w.mnu_VoiceSpeed.Value);
                Assert.True(w.chk_ShowOnlyMode.Checked);
                Assert.Equal(Color.Navy.ToArgb(), w.WebBackColor.BackColor.ToArgb());
            }
        }
    }
}
