using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Minovel;
using Xunit;

namespace Machan.Tests
{
    // Settings files (.mcs), dock layouts (.mws) and the presets beside the exe, through the main window's own handlers.
    public class SettingsFileTests : IClassFixture<MainProgramFixture>
    {
        readonly MainProgramFixture app;
        Machan_MainWindow Main => app.Main;
        public SettingsFileTests(MainProgramFixture f) { app = f; }

        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        void Call(string handler, object sender = null) => app.OnUi(() => typeof(Machan_MainWindow).GetMethod(handler, Any).Invoke(Main, new[] { sender, EventArgs.Empty }));
        void Do(Action a) => app.OnUi(() => { a(); return 0; });
        void FileName(string dialog, string path) => ((FileDialog)typeof(Machan_MainWindow).GetField(dialog, Any).GetValue(Main)).FileName = path;
        string Layout() => app.OnUi(() => string.Join(",", Main.dockPanel1.Contents.Where(c => !c.DockHandler.IsHidden)
            .Select(c => c.GetType().Name + ":" + c.DockHandler.DockState).OrderBy(s => s)));
        static string Tmp(string name) => Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "settingsfile")).FullName, name);

        [Fact]
        public void SettingsFileSavedChangedAndLoadedComesBack()
        {
            var mcs = Tmp("talk.mcs");
            void MoveMenu() { for (int i = 0; i < 3; i++) Call("MainMenu_DoubleClick"); } // every third double-click moves the menu
            MoveMenu();
            Do(() => Main.frm_Config.AuthorName.Text = "保存係");
            var dock = app.OnUi(() => Main.mnu_MainMenu.Dock);
            FileName("saveMcs", mcs);
            Call("SaveConfigSetting_Click");
            Assert.True(File.Exists(Path.ChangeExtension(mcs, ".dic")));
            MoveMenu();
            Do(() => Main.frm_Config.AuthorName.Text = "変更");
            Assert.NotEqual(dock, app.OnUi(() => Main.mnu_MainMenu.Dock));
            FileName("openMcs", mcs);
            Call("LoadConfigSetting_Click");
            Assert.Equal("保存係", app.OnUi(() => Main.frm_Config.AuthorName.Text));
            Assert.Equal(dock, app.OnUi(() => Main.mnu_MainMenu.Dock));
        }

        [Fact]
        public void LayoutSavedChangedAndLoadedComesBack()
        {
            var mws = Tmp("caption.mws");
            Call("mnu_CaptionLayout_Click");
            var saved = Layout();
            Do(() => Main.SaveDockLayout(mws));
            Call("mnu_TextEditLayout_Click");
            Assert.NotEqual(saved, Layout());
            Do(() => Main.LoadDockLayout(mws));
            Assert.Equal(saved, Layout());
        }

        [Fact]
        public void ShippedPresetAppliesItsSettingsAndLayout()
        {
            var item = app.OnUi(() => Main.mnu_Layout.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Standalone"));
            Call("mnu_TextEditLayout_Click");
            Do(() => Main.mnu_AutoScroll.Checked = false);
            Call("mnu_Preset_CustomConfig_Click", item);
            Assert.Equal("True True", app.OnUi(() => Main.mnu_Standalone.Checked + " " + Main.mnu_AutoScroll.Checked));
            Assert.Equal("Machan_Config_Wnd:Document,Machan_DisplayWnd:Document,Machan_InputWnd:Document,Machan_PartnerWnd:Document", Layout());
        }

        [Fact]
        public void WindowMenuAndLockFollowTheLayout()
        {
            Call("mnu_InitLayout_Click");
            Call("mnu_Window_DropDownOpening");
            Assert.Equal("True False", app.OnUi(() => Main.mnu_InputWnd.Checked + " " + Main.mnu_Caption.Checked));
            Call("mnu_LockLayout_Click");
            Assert.Equal("True False False", app.OnUi(() => Main.mnu_LockLayout.Checked + " " + Main.mnu_Window.Enabled + " " + Main.frm_InputWnd.CloseButtonVisible));
            Call("mnu_LockLayout_Click");
            Assert.Equal("False True True", app.OnUi(() => Main.mnu_LockLayout.Checked + " " + Main.mnu_Window.Enabled + " " + Main.frm_InputWnd.CloseButtonVisible));
        }
    }
}
