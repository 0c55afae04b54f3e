/*
 * Handles the main window's menu actions for user registration, the IRC connection toggle and the
 * docking layouts. Registration shows a dialog, posts a small JSON body to the configured URL, and
 * on a 200 reply copies the GUID and email into the current user's registry. The JSON holds a
 * stored or newly made GUID, the entered email and the product version. The Abort path writes the
 * registry without sending anything. Each layout handler calls AllWindow_Close to re-dock and hide
 * the tool windows, then shows a chosen subset with WindowShow. LoadConfiguration has every window
 * reload its settings, and form load upgrades settings once, then loads the startup layout.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using Minovel.Properties;

using UDTalk_NetworkLibrary;
using Microsoft.Win32;


namespace Minovel
{
    public  partial class Machan_MainWindow : Form
    {
        /// <summary>
        /// 利用規約・登録「登録」クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnu_UserRegist_Click(object sender, EventArgs e)
        {
            // Creating the request does not contact the server. Nothing is sent unless the dialog
            // returns OK and the request stream is opened further down.
            WebRequest request = WebRequest.Create(Settings.Default.UserRegistURL);
            request.Method = "POST";

            // リクエストのメッセージボディを作成
            Machan_UserRegistDialog regWnd = new Machan_UserRegistDialog();
            // ShowDialog blocks until the dialog closes, and the result is read from
            // regWnd.DialogRet rather than from the ShowDialog return value. OK sends the
            // registration, Abort stores values locally only, and any other result leaves settings
            // and registry untouched.
            regWnd.ShowDialog();

            if (regWnd.DialogRet == DialogResult.OK)
            {
                string guid = Settings.Default.UserRegUniqueIdentifer;

                // An empty UserRegUniqueIdentifer means no identifier exists yet. The new GUID is
                // written back to the settings object so later registrations reuse the same
                // identifier.
                if (guid == "")
                {
                    guid = Guid.NewGuid().ToString();
                    Settings.Default.UserRegUniqueIdentifer = guid;
                }
                string json = String.Format(
                    "{{\"appName\" : \"Machan\", \"uniqueIdentifier\" : \"{0}\", \"email\" : \"{1}\", \"version\" : \"{2}\"}}",
                    guid, regWnd.emailtextbox.Text, Application.ProductVersion.ToString());

                // バイト配列に変更
                byte[] byteArray = Encoding.UTF8.GetBytes(json);

                // Failures while opening or writing the stream or getting the response land in the
                // catch below, which logs and shows the same warning as a non-200 reply.
                // GetResponse throws WebException for error statuses such as 404 or 500.
                try
                {
                    // ストリームにバイナリデータのリクエストメッセージを出力
                    Stream reqStream = request.GetRequestStream();
                    reqStream.Write(byteArray, 0, byteArray.Length);
                    reqStream.Close();

                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                    // Only exactly 200 counts as success. Codes that do not throw, such as 201 or
                    // 204, take the warning branch and store nothing.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // The email is stored only after the server accepted it, so a failed
                        // attempt keeps the earlier registrationEmail.
                        Settings.Default.registrationEmail = regWnd.emailtextbox.Text;

                        string regKey = "Software\\Machan";
                        RegistryKey regkey = null;
                        try
                        {
                            // CreateSubKey opens Software\Machan under HKEY_CURRENT_USER, creating
                            // it if absent, so repeated registrations overwrite the two values
                            // instead of failing.
                            regkey = Registry.CurrentUser.CreateSubKey(regKey);
                            regkey.SetValue("Registed_guid", Settings.Default.UserRegUniqueIdentifer, RegistryValueKind.String);
                            regkey.SetValue("Registed_email", Settings.Default.registrationEmail, RegistryValueKind.String);
                        }
                        finally
                        {
                            // regkey stays null if CreateSubKey threw, and this check keeps
                            // finally from dereferencing it. That exception still reaches the
                            // outer catch, which then reports failure although the server already
                            // accepted the email.
                            if (regkey != null)
                            {
                                regkey.Close();
                            }
                        }

                        MessageBox.Show(this, "メールアドレスを登録しました。", "登録", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this, "登録に失敗しました。インターネットに接続されているか確認してください。", "登録", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    cls_Function.LogRecoder("mnu_UserRegist_Click", "ERROR", "登録時にエラー発生", "cmd", ex);
                    MessageBox.Show(this, "登録に失敗しました。インターネットに接続されているか確認してください。", "登録", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            else if (regWnd.DialogRet == DialogResult.Abort)
            {
                // This branch stays local: it sets a fixed placeholder email, makes sure a GUID
                // exists and writes both to the registry. The request created at the top is never
                // sent, and no message is shown.
                string guid = Settings.Default.UserRegUniqueIdentifer;
                Settings.Default.registrationEmail = "administrator@localhost";

                if (guid == "")
                {
                    guid = Guid.NewGuid().ToString();
                    Settings.Default.UserRegUniqueIdentifer = guid;
                }

                string regKey = "Software\\Machan";
                RegistryKey regkey = null;
                try
                {
                    regkey = Registry.CurrentUser.CreateSubKey(regKey);
                    regkey.SetValue("Registed_guid", Settings.Default.UserRegUniqueIdentifer, RegistryValueKind.String);
                    regkey.SetValue("Registed_email", Settings.Default.registrationEmail, RegistryValueKind.String);
                }
                finally
                {
                    if (regkey != null)
                    {
                        regkey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same sequence as the OK branch of mnu_UserRegist_Click with its own log tag.
        /// Abort and every other dialog result do nothing here. Its event-handler signature lets it
        /// be attached to any EventHandler event.
        /// </summary>
        public void GetSummary(object sender, EventArgs e)
        {
            WebRequest request = WebRequest.Create(Settings.Default.UserRegistURL);
            request.Method = "POST";

            // リクエストのメッセージボディを作成
            Machan_UserRegistDialog regWnd = new Machan_UserRegistDialog();
            regWnd.ShowDialog();
            if (regWnd.DialogRet == DialogResult.OK)
            {
                string guid = Settings.Default.UserRegUniqueIdentifer;
                if (guid == "")
                {
                    guid = Guid.NewGuid().ToString();
                    Settings.Default.UserRegUniqueIdentifer = guid;
                }
                string json = String.Format(
                    "{{\"appName\" : \"Machan\", \"uniqueIdentifier\" : \"{0}\", \"email\" : \"{1}\", \"version\" : \"{2}\"}}",
                    guid, regWnd.emailtextbox.Text, Application.ProductVersion.ToString());

                // バイト配列に変更
                byte[] byteArray = Encoding.UTF8.GetBytes(json);

                try
                {
                    // ストリームにバイナリデータのリクエストメッセージを出力
                    Stream reqStream = request.GetRequestStream();
                    reqStream.Write(byteArray, 0, byteArray.Length);
                    reqStream.Close();

                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                    // As above, only 200 stores the email and writes the registry. Thrown errors,
                    // including error statuses, go to the catch.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        Settings.Default.registrationEmail = regWnd.emailtextbox.Text;

                        string regKey = "Software\\Machan";
                        RegistryKey regkey = null;
                        try
                        {
                            regkey = Registry.CurrentUser.CreateSubKey(regKey);
                            regkey.SetValue("Registed_guid", Settings.Default.UserRegUniqueIdentifer, RegistryValueKind.String);
                            regkey.SetValue("Registed_email", Settings.Default.registrationEmail, RegistryValueKind.String);
                        }
                        finally
                        {
                            if (regkey != null)
                            {
                                regkey.Close();
                            }
                        }

                        MessageBox.Show(this, "メールアドレスを登録しました。", "登録", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this, "登録に失敗しました。インターネットに接続されているか確認してください。", "登録", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    // The distinct method name in the log separates these failures from those of
                    // mnu_UserRegist_Click.
                    cls_Function.LogRecoder("GetSummary", "ERROR", "登録時にエラー発生", "cmd", ex);
                    MessageBox.Show(this, "登録に失敗しました。インターネットに接続されているか確認してください。", "登録", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
        }


        /// <summary>
        /// The menu check mark doubles as the connection state. It flips only after
        /// Machan_Comm_Start or Machan_Comm_Stop returns without throwing, so a failed start leaves
        /// it unchecked and the next click tries to start again.
        /// </summary>
        private void mnu_IRC_Click(object sender, EventArgs e)
        {
            try
            {
                if (mnu_IRC.Checked == false)
                {
                    try
                    {
                        cls_OC_IRC.Machan_Comm_Start();
                        mnu_IRC.Checked = true;
                    }
                    catch (Exception ex)
                    {
                        cls_Function.LogRecoder("mnu_IRC_Click", "ERROR", "通信時にエラー発生", "Open", ex);
                    }
                }
                else
                {
                    try
                    {
                        cls_OC_IRC.Machan_Comm_Stop();
                        mnu_IRC.Checked = false;
                    }
                    catch (Exception ex)
                    {
                        cls_Function.LogRecoder("mnu_IRC_Click", "ERROR", "通信時にエラー発生", "Close", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by exceptions outside the two inner try blocks, since those catch
                // and log their own failures.
                cls_Function.LogRecoder("mnu_IRC_Click", "ERROR", "通信時にエラー発生", "cmd", ex);
            }

        }

        /// <summary>
        /// Shared by several senders. When the sender is mnu_SaveLayoutSetting the user chooses a
        /// file, and cancelling saves and shows nothing. Any other sender saves straight to
        /// Startup.mws under ConfigRoot_Path, overwriting it without asking.
        /// </summary>
        private void mnu_SaveLayoutSetting_Click(object sender, EventArgs e)
        {
            if (sender == mnu_SaveLayoutSetting)
            {
                if (saveMws.ShowDialog() == DialogResult.OK)
                {
                    SaveDockLayout(saveMws.FileName);
                    MessageBox.Show(this, "現在のレイアウトを保存しました。\r\n" + saveMws.FileName, "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
            }
            else
            {

                // The path is plain concatenation with a backslash, so a root of C:\cfg gives
                // C:\cfg\Startup.mws.
                SaveDockLayout(ConfigRoot_Path + @"\Startup.mws");
                MessageBox.Show(this, "現在のレイアウトを保存しました。\r\n" + ConfigRoot_Path + @"\Startup.mws", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Every listed window reloads its own settings in this fixed order, with the main window's
        /// own Setting_Load right after frm_Config's. None of these calls checks for null, so all
        /// those windows must already exist. Filename is used only to find a dictionary file.
        /// </summary>
        private void LoadConfiguration(string Filename)
        {
            frm_Config.Setting_Load();
            Setting_Load();
            frm_Alert.Setting_Load();
            frm_Caption.Setting_Load();
            frm_DisplayWnd.Setting_Load();
            frm_InputWnd.Setting_Load();
            frm_MsgWnd.Setting_Load();
            frm_PartnerWnd.Setting_Load();
            frm_RespeakCorrect.Setting_Load();
            frm_RollEditWnd.Setting_Load();
            frm_Tegaki.Setting_Load();
            frm_TraceLogWnd.Setting_Load();
            frm_VersionWnd.Setting_Load();
            frm_WordList.Setting_Load();
            frm_VoiceControl.Setting_Load();
            frm_ScriptWnd.Setting_Load();
            frm_Playback.Setting_Load();
            frm_VoiceQue.Setting_Load();
            frm_OnelineShow.Setting_Load();
            frm_RollMonIPtalk.Setting_Load();


            if (Filename != "")
            {

                // The dictionary shares the configuration's folder and base name, so
                // C:\cfg\Event.mws gives C:\cfg\Event.dic.
                String DicFileName = Path.GetDirectoryName(Filename) + "\\" + Path.GetFileNameWithoutExtension(Filename) + ".dic";
                if (System.IO.File.Exists(DicFileName))
                {

                    frm_MecabResultFix.Setting_Load(DicFileName);
                }
                else
                {
                    // An empty string is passed when no dictionary sits beside the configuration,
                    // the same as when no file name was given.
                    frm_MecabResultFix.Setting_Load("");
                }
            }
            else
            {
                frm_MecabResultFix.Setting_Load("");
            }


            // This branch only ever enables the server-mode menu, when LicenseKey equals a fixed
            // text. For any other key the item keeps its current Enabled state.
            if (Settings.Default.LicenseKey == "商用利用は契約が必要です")
            {
              mnu_UDtalkServerMode.Enabled = true;
            }

            // InvokeRequired is true when this runs off the thread that created frm_Config. The
            // call is then marshalled through frm_TraceLogWnd.LogList.Invoke, which blocks until
            // it finishes and reaches the UI thread only if LogList was created there.
            if (frm_Config.InvokeRequired)
            {
                frm_TraceLogWnd.LogList.Invoke(new MethodInvoker(() =>
                {
                    // Calling the text-changed handler with null arguments re-applies the author
                    // name just loaded, as if the user had edited it.
                    frm_Config.AuthorName_TextChanged(null, null);
                }));
            }
            else
            {
                frm_Config.AuthorName_TextChanged(null, null);
            }
            // Runs after every window has reloaded, so the display settings sent reflect the
            // loaded configuration.
            frm_DisplayWnd?.DispSetting_Send(true);
        }

        /// <summary>
        /// As with saving, only mnu_LoadWindowSetting opens the file dialog. Any other sender, such
        /// as the form's Load event, calls LoadDockLayout with an empty string, which
        /// LoadDockLayout handles.
        /// </summary>
        private void mnu_LoadWindowSetting_Click(object sender, EventArgs e)
        {
            if (sender == mnu_LoadWindowSetting)
            {
                if (openMws.ShowDialog() == DialogResult.OK)
                {
                    LoadDockLayout(openMws.FileName);
                }
            }
            else
            {
                LoadDockLayout("");
            }


        }



        /// <summary>
        /// Each window is first put back into dockPanel1 at a fixed dock state through WindowShow
        /// and then hidden, so every layout handler starts from the same arrangement.
        /// frm_DisplayWnd's docking handler runs first with null arguments. frm_VersionWnd and
        /// frm_OnelineShow are only hidden, and frm_OnelineShow has no null check, so it must
        /// exist.
        /// </summary>
        private void AllWindow_Close()
        {
            frm_DisplayWnd.mnu_Docking_Click(null, null);
            WindowShow(frm_InputWnd, dockPanel1, DockState.Document, this);
            frm_InputWnd?.Hide();
            WindowShow(frm_PartnerWnd, dockPanel1, DockState.Document, this);
            frm_PartnerWnd?.Hide();
            WindowShow(frm_RollEditWnd, dockPanel1, DockState.Document, this);
            frm_RollEditWnd?.Hide();

            WindowShow(frm_Tegaki, dockPanel1, DockState.Document, this);
            frm_Tegaki?.Hide();
            WindowShow(frm_Alert, dockPanel1, DockState.Document, this);
            frm_Alert?.Hide();
            WindowShow(frm_DataManageWnd, dockPanel1, DockState.Document, this);
            frm_DataManageWnd?.Hide();
            WindowShow(frm_WordList, dockPanel1, DockState.Document, this);
            frm_WordList?.Hide();
            WindowShow(frm_Config, dockPanel1, DockState.Document, this);
            frm_Config?.Hide();
            WindowShow(frm_RespeakCorrect, dockPanel1, DockState.Document, this);
            frm_RespeakCorrect?.Hide();
            WindowShow(frm_VoiceControl, dockPanel1, DockState.Document, this);
            frm_VoiceControl?.Hide();
            frm_VersionWnd?.Hide();
            WindowShow(frm_QRcode, dockPanel1, DockState.Document, this);
            frm_QRcode?.Hide();
            WindowShow(frm_Caption, dockPanel1, DockState.Document, this);
            frm_Caption?.Hide();
            WindowShow(frm_FileList, dockPanel1, DockState.Document, this);
            frm_FileList?.Hide();
            WindowShow(frm_SubDisplayWnd, dockPanel1, DockState.Document, this);
            frm_SubDisplayWnd?.Hide();
            WindowShow(frm_ScriptWnd, dockPanel1, DockState.DockBottom, this);
            frm_ScriptWnd?.Hide();
            WindowShow(frm_MsgWnd, dockPanel1, DockState.DockBottom, this);
            frm_MsgWnd?.Hide();
            WindowShow(frm_MecabResultFix, dockPanel1, DockState.DockRight, this);
            frm_MecabResultFix?.Hide();
            WindowShow(frm_Playback, dockPanel1, DockState.DockRight, this);
            frm_Playback?.Hide();
            WindowShow(frm_TraceLogWnd, dockPanel1, DockState.Document, this);
            frm_TraceLogWnd?.Hide();
            WindowShow(frm_PingForm, dockPanel1, DockState.DockLeftAutoHide, this);
            frm_PingForm?.Hide();
            WindowShow(frm_DisplayWnd, dockPanel1, DockState.Document, this);
            frm_DisplayWnd?.Hide();
            frm_OnelineShow.Hide();
            WindowShow(frm_MediaPlayer, dockPanel1, DockState.DockLeftAutoHide, this);
            frm_MediaPlayer?.Hide();

            WindowShow(frm_RollMonIPtalk, dockPanel1, DockState.DockRightAutoHide, this);
            frm_RollMonIPtalk?.Hide();
        }


        /// <summary>
        /// Applies the same flag to each window's CloseButtonVisible and CloseStatuChange. No
        /// window is null-checked, so all must be constructed. frm_DisplayWnd is set both first and
        /// again near the end with the same value.
        /// </summary>
        private void AllWindow_CloseButtonEnable(bool State)
        {
            frm_DisplayWnd.CloseButtonVisible = State;
            frm_DisplayWnd.CloseStatuChange(State);

            frm_InputWnd.CloseButtonVisible = State;
            frm_InputWnd.CloseStatuChange(State);

            frm_PartnerWnd.CloseButtonVisible = State;
            frm_PartnerWnd.CloseStatuChange(State);

            frm_RollEditWnd.CloseButtonVisible = State;
            frm_RollEditWnd.CloseStatuChange(State);

            frm_Tegaki.CloseButtonVisible = State;
            frm_Tegaki.CloseStatuChange(State);

            frm_Alert.CloseButtonVisible = State;
            frm_Alert.CloseStatuChange(State);

            frm_DataManageWnd.CloseButtonVisible = State;
            frm_DataManageWnd.CloseStatuChange(State);

            frm_WordList.CloseButtonVisible = State;
            frm_WordList.CloseStatuChange(State);

            frm_Config.CloseButtonVisible = State;
            frm_Config.CloseStatuChange(State);

            frm_RespeakCorrect.CloseButtonVisible = State;
            frm_RespeakCorrect.CloseStatuChange(State);

            frm_VoiceControl.CloseButtonVisible = State;
            frm_VoiceControl.CloseStatuChange(State);

            frm_QRcode.CloseButtonVisible = State;
            frm_QRcode.CloseStatuChange(State);

            frm_Caption.CloseButtonVisible = State;
            frm_Caption.CloseStatuChange(State);

            frm_FileList.CloseButtonVisible = State;
            frm_FileList.CloseStatuChange(State);

            frm_SubDisplayWnd.CloseButtonVisible = State;
            frm_SubDisplayWnd.CloseStatuChange(State);

            frm_ScriptWnd.CloseButtonVisible = State;
            frm_ScriptWnd.CloseStatuChange(State);

            frm_MsgWnd.CloseButtonVisible = State;
            frm_MsgWnd.CloseStatuChange(State);

            frm_MecabResultFix.CloseButtonVisible = State;
            frm_MecabResultFix.CloseStatuChange(State);

            frm_Playback.CloseButtonVisible = State;
            frm_Playback.CloseStatuChange(State);

            frm_TraceLogWnd.CloseButtonVisible = State;
            frm_TraceLogWnd.CloseStatuChange(State);

            frm_PingForm.CloseButtonVisible = State;
            frm_PingForm.CloseStatuChange(State);

            frm_DisplayWnd.CloseButtonVisible = State;
            frm_DisplayWnd.CloseStatuChange(State);

            frm_MediaPlayer.CloseButtonVisible = State;
            frm_MediaPlayer.CloseStatuChange(State);
            
            frm_RollMonIPtalk.CloseButtonVisible = State;
            frm_RollMonIPtalk.CloseStatuChange(State);
        }

        /// <summary>
        /// Sets the same background color on each listed window; frm_PingForm, frm_MediaPlayer and
        /// frm_OnelineShow keep their own colors.
        /// </summary>
        private void WindowDrawColor(Color BackColor)
        {
            frm_InputWnd.BackColor = BackColor;
            frm_PartnerWnd.BackColor = BackColor;
            frm_DisplayWnd.BackColor = BackColor;
            frm_RollEditWnd.BackColor = BackColor;
            frm_Tegaki.BackColor = BackColor;
            frm_Alert.BackColor = BackColor;
            frm_TraceLogWnd.BackColor = BackColor;
            frm_DataManageWnd.BackColor = BackColor;
            frm_WordList.BackColor = BackColor;
            frm_Config.BackColor = BackColor;
            frm_RespeakCorrect.BackColor = BackColor;
            frm_VersionWnd.BackColor = BackColor;
            frm_QRcode.BackColor = BackColor;
            frm_Caption.BackColor = BackColor;
            frm_FileList.BackColor = BackColor;
            frm_SubDisplayWnd.BackColor = BackColor;
            frm_ScriptWnd.BackColor = BackColor;
            frm_MsgWnd.BackColor = BackColor;
            frm_MecabResultFix.BackColor = BackColor;
            frm_Playback.BackColor = BackColor;
            frm_VoiceControl.BackColor = BackColor;
            frm_RollMonIPtalk.BackColor = BackColor;
                
        }

        /// <summary>
        /// Each layout handler follows one pattern: mnu_DirectionMode is visible while windows are
        /// rearranged and hidden afterwards, and it stays visible if a step throws. frm_DisplayWnd
        /// is docked as the document first because the later calls split relative to its Pane. The
        /// trailing number goes to WindowShow as the split proportion.
        /// </summary>
        private void mnu_InitLayout_Click(object sender, EventArgs e)
        {
            mnu_DirectionMode.Visible = true;
            AllWindow_Close();
            WindowShow(frm_DisplayWnd, dockPanel1, DockState.Document, this);
            WindowShow(frm_InputWnd, frm_DisplayWnd.Pane, DockAlignment.Bottom, this, 0.2);
            // This split is made on the display pane after the input window, so the order of these
            // two lines decides which of them ends up nearer the display.
            WindowShow(frm_PartnerWnd, frm_DisplayWnd.Pane, DockAlignment.Bottom, this, 0.25);
            WindowShow(frm_Config, frm_DisplayWnd.Pane, DockAlignment.Left, this, 0.25);
            mnu_DirectionMode.Visible = false;
        }


        /// <summary>
        /// frm_RespeakCorrect becomes the document. frm_RollEditWnd is split from frm_InputWnd's
        /// Pane, so the input window must be docked before it.
        /// </summary>
        private void mnu_UDtalkLayout_Click(object sender, EventArgs e)
        {
            mnu_DirectionMode.Visible = true;
            AllWindow_Close();
            WindowShow(frm_RespeakCorrect, dockPanel1, DockState.Document, this);
            WindowShow(frm_Config, frm_RespeakCorrect.Pane, DockAlignment.Left, this, 0.25);
            WindowShow(frm_InputWnd, frm_RespeakCorrect.Pane, DockAlignment.Bottom, this, 0.5);
            // A proportion of 0.75 gives the roll editor three quarters of the input window's
            // former area.
            WindowShow(frm_RollEditWnd, frm_InputWnd.Pane, DockAlignment.Bottom, this, 0.75);
            mnu_DirectionMode.Visible = false;
        }

        /// <summary>
        /// Caption layout: the display is the document, with captions docked to its right and
        /// configuration to its left, each given a quarter.
        /// </summary>
        private void mnu_CaptionLayout_Click(object sender, EventArgs e)
        {
            mnu_DirectionMode.Visible = true;
            AllWindow_Close();
            WindowShow(frm_DisplayWnd, dockPanel1, DockState.Document, this);
            WindowShow(frm_Caption, frm_DisplayWnd.Pane, DockAlignment.Right, this, 0.25);
            WindowShow(frm_Config, frm_DisplayWnd.Pane, DockAlignment.Left, this, 0.25);
            mnu_DirectionMode.Visible = false;
        }

        /// <summary>
        /// Same shape as the UDtalk layout without the roll editor: respeak correction in the
        /// middle, input below and configuration on the left.
        /// </summary>
        private void mnu_BraillLayout_Click(object sender, EventArgs e)
        {
            mnu_DirectionMode.Visible = true;
            AllWindow_Close();
            WindowShow(frm_RespeakCorrect, dockPanel1,  DockState.Document,  this);
            WindowShow(frm_InputWnd, frm_RespeakCorrect.Pane, DockAlignment.Bottom, this, 0.25);
            WindowShow(frm_Config, frm_RespeakCorrect.Pane, DockAlignment.Left, this, 0.25);
            mnu_DirectionMode.Visible = false;
        }

        /// <summary>
        /// Only the roll editor and configuration are shown, with configuration taking the bottom
        /// quarter of the editor's pane.
        /// </summary>
        private void mnu_TextEditLayout_Click(object sender, EventArgs e)
        {
            mnu_DirectionMode.Visible = true;
            AllWindow_Close();
            WindowShow(frm_RollEditWnd, dockPanel1, DockState.Document, this);
            WindowShow(frm_Config, frm_RollEditWnd.Pane, DockAlignment.Bottom, this, 0.25);
            mnu_DirectionMode.Visible = false;
        }

        /// <summary>
        /// The display stays in the middle with the roll editor on the right and configuration on
        /// the left, each a fifth, and input below.
        /// </summary>
        private void mnu_FixedLayout_Click(object sender, EventArgs e)
        {
            mnu_DirectionMode.Visible = true;
            AllWindow_Close();
            WindowShow(frm_DisplayWnd, dockPanel1, DockState.Document, this);
            WindowShow(frm_RollEditWnd, frm_DisplayWnd.Pane, DockAlignment.Right, this, 0.2);
            WindowShow(frm_Config, frm_DisplayWnd.Pane, DockAlignment.Left, this, 0.2);

            WindowShow(frm_InputWnd, frm_DisplayWnd.Pane, DockAlignment.Bottom, this, 0.5);
            // Invoke runs the lambda synchronously on the thread that owns frm_InputWnd, so both
            // items are unchecked before the layout ends. It requires that window's handle to
            // exist.
            frm_InputWnd.Invoke((Action)(() =>
            {
                frm_InputWnd.mnu_RespeakInputMode.Checked = false;
                frm_InputWnd.mnu_ShowNearView.Checked = false;
            }));//入力は音声入力にしない

            mnu_DirectionMode.Visible = false;
        }

        /// <summary>
        /// The partner window splits the respeak pane in half, and input then splits the partner's
        /// pane again.
        /// </summary>
        private void mnu_IPtalkLayout_Click(object sender, EventArgs e)
        {
            mnu_DirectionMode.Visible = true;
            AllWindow_Close();
            WindowShow(frm_RespeakCorrect, dockPanel1, DockState.Document, this);
            WindowShow(frm_Config, frm_RespeakCorrect.Pane, DockAlignment.Left, this, 0.25);
            WindowShow(frm_PartnerWnd, frm_RespeakCorrect.Pane, DockAlignment.Bottom, this, 0.5);

            WindowShow(frm_InputWnd, frm_PartnerWnd.Pane, DockAlignment.Bottom, this, 0.5);
            // The roll editor docks to the right edge of the whole panel instead of splitting a
            // pane, so no proportion is given.
            WindowShow(frm_RollEditWnd, dockPanel1, DockState.DockRight, this);
            mnu_DirectionMode.Visible = false;

        }


        /// <summary>
        /// Settings.Upgrade pulls values saved by an earlier application version into the current
        /// settings. IsUpgrade is saved as true so this happens once. Any failure is swallowed,
        /// leaving the flag false, so the upgrade is tried again on the next start.
        /// </summary>
        private void Machan_MainWindow_Load(object sender, EventArgs e)
        {
            try
            {
                if (Settings.Default.IsUpgrade == false)
                {
                    try
                    {
                        Settings.Default.Upgrade();
                        Settings.Default.IsUpgrade = true;
                        Settings.Default.Save();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Passing Load's own sender makes mnu_LoadWindowSetting_Click skip the dialog and
                // call LoadDockLayout with an empty name. Only when neither Startup.mcs nor
                // Window.config exists is line selection run as if mnu_UDtalk had been chosen. Any
                // exception is swallowed, so the window still opens, and a failure in layout
                // loading also skips the line selection.
                mnu_LoadWindowSetting_Click(sender, e);
                if (File.Exists(ConfigRoot_Path + @"\Startup.mcs") == false
                    && File.Exists(ConfigRoot_Path + @"\Window.config") == false)
                {
                    mnu_CommLineSelect_Click(mnu_UDtalk, e);
                }
            }
            catch
            {
            }
        }
    }
}
