/*
 * Handles the main window's settings and layout menu commands. Server-role menu clicks switch the
 * window between member and leader, keeping at most one server mode checked. The escort routine
 * sets up braille and speech output for NVDA or PC Talker, then walks the user through choosing a
 * connection with dialogs. Settings are saved and loaded by copying the per-user .NET
 * configuration file to and from .mcs files, after every docked form has written its own settings.
 * Other handlers reset the installation, sync the Window menu's checks and colours with the dock
 * panel, and cycle how the main menu shows its items.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Net.Sockets;
using WeifenLuo.WinFormsUI.Docking;
using TelvaNia;

namespace Minovel
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class Machan_MainWindow : Form
    {
        /// <summary>
        /// サーバールール設定メニューをクリックしたときの制御
        /// </summary>
        public void mnu_CallServerExecute(object sender, EventArgs e)
        {
            //前回設定を取得
            bool UDtalkFlag_bak = mnu_UDtalkServerMode.Checked;
            // All four checked states are captured before anything changes, because the clearing
            // block below sets every mode to unchecked and the later test needs the states from
            // before the click.
            bool UDcastFlag_bak = mnu_UDcastServerMode.Checked;
            bool MAchanFlag_bak = mnu_UDServerMode.Checked;
            bool MAchan3Flag_bak = mnu_Machan2015ServerMode.Checked;

            // A null sender skips the clearing step, and the leader test below also fails because
            // null equals no menu item, so a call with null changes nothing.
            if (sender != null)
            {
                //サーバー設定のクリアを指示された場合
                if (mnu_UDtalkServerMode.Checked || mnu_UDcastServerMode.Checked || mnu_UDServerMode.Checked || mnu_Machan2015ServerMode.Checked)
                {
                    // If any server mode is already on, every click first drops back to member
                    // role and turns all four modes off. This gives a toggle: clicking the checked
                    // mode only turns it off, and clicking another mode clears the old one before
                    // the block below turns the new one on.
                    this.mnu_isLeader.BackColor = System.Drawing.Color.YellowGreen;
                    this.mnu_isLeader.Text = "役割：メンバー";
                    // mnu_UDtalkServerMode_Click gets a null sender here, so it runs its shutdown
                    // path before the Checked flags are cleared.
                    mnu_UDtalkServerMode_Click(null, e);
                    mnu_UDServerMode.Checked = false;
                    mnu_UDtalkServerMode.Checked = false;
                    mnu_UDcastServerMode.Checked = false;
                    mnu_Machan2015ServerMode.Checked = false;

                    mnu_UDtalkServerMode.BackColor = System.Drawing.SystemColors.Control;
                    mnu_UDServerMode.BackColor = System.Drawing.SystemColors.Control;
                    mnu_UDcastServerMode.BackColor = System.Drawing.SystemColors.Control;
                    mnu_Machan2015ServerMode.BackColor = System.Drawing.SystemColors.Control;

                    //サーバー機能が無効になったのでIPとポート設定のコントロールを有効化
                    frm_Config.ServerParam.Enabled = true;
                }
            }

            // A mode becomes leader only if it was unchecked before this click. Example: UDcast is
            // on and UDtalk is clicked; the block above clears UDcast, UDtalkFlag_bak is false, so
            // UDtalk becomes the only checked mode. Clicking UDtalk again finds UDtalkFlag_bak
            // true, so only the clearing runs.
            if ((UDtalkFlag_bak == false && sender == mnu_UDtalkServerMode) ||
                (UDcastFlag_bak == false && sender == mnu_UDcastServerMode) ||
                (MAchan3Flag_bak == false && sender == mnu_Machan2015ServerMode) ||
                (MAchanFlag_bak == false && sender == mnu_UDServerMode))
            {
                this.mnu_isLeader.BackColor = System.Drawing.Color.Orange;
                this.mnu_isLeader.Text = "役割：リーダー(サーバー機)";
                //サーバー機能が有効になったのでIPとポート設定のコントロールを無効化
                frm_Config.ServerParam.Enabled = false;
                // Only the menu item that raised the event is checked and highlighted, so at most
                // one server mode is on afterwards.
                if (sender == mnu_UDtalkServerMode)
                {
                    this.mnu_UDtalkServerMode.Checked = true;
                    this.mnu_UDtalkServerMode.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
                }
                if (sender == mnu_UDcastServerMode)
                {
                    this.mnu_UDcastServerMode.Checked = true;
                    this.mnu_UDcastServerMode.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
                }
                if (sender == mnu_Machan2015ServerMode)
                {
                    this.mnu_Machan2015ServerMode.Checked = true;
                    this.mnu_Machan2015ServerMode.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
                }
                if (sender == mnu_UDServerMode)
                {
                    this.mnu_UDServerMode.Checked = true;
                    this.mnu_UDServerMode.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
                }
                // The handler gets the real sender this time, after the Checked flag is set, so it
                // can tell which mode to start.
                mnu_UDtalkServerMode_Click(sender, e);
            }
        }
        /// <summary>
        /// Mecab-Julius変換支援ツールを起動するメニューです。
        /// </summary>
        private void mnu_TransJulius_Click(object sender, EventArgs e)
        {
            // The helper executable is looked for next to the running assembly's location, not in
            // the current working directory.
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            string strExePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "UDtalkTransporter_for_Julius.exe");
            startInfo.FileName = strExePath;
            try
            {
                // If the start fails, the error is only logged, and execution continues to the
                // exam-input step below.
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                cls_Function.LogRecoder("mnu_TransJulius_Click","ERROR", "起動時にエラー発生", "Open", ex);
            }
            //認定テスト入力モードチェック
            if (this.mnu_ExamInput.Checked == false)
            {
                // When exam input mode is off, its click handler is called with this method's
                // arguments, so launching the tool also switches that mode.
                this.mnu_ExamInput.Checked = false;
                mnu_ExamInput_Click(sender, e);
            }
        }
        /// <summary>
        /// NVDA/PCトーカー起動時の制御
        /// </summary>
        private void AssistUser_Escort(bool isNVDA)
        {
            // Defaulting to No means the PC Talker branch is the only other place that can set d
            // before the shared setup below.
            DialogResult d = DialogResult.No;
            if (isNVDA) { d = MessageBox.Show(this, "まあちゃんは、NVDAと連動ができます。\r\nNVDAのためのエスコートモードに移行しますか？", "NVDAの起動を検出しました", MessageBoxButtons.YesNo, MessageBoxIcon.Question); }
            if (isNVDA)
            {
                // In the NVDA setup, the braille output (PD) and voice output (VO) menus are both
                // set to their NVDA items. Each item is checked first and then passed as sender to
                // the shared handler, so the handler sees the chosen item as selected.
                if (d == DialogResult.Yes)
                {
                    //文章を全表示に設定
                    this.mnu_DMode(this.mnu_DM_Full, null);
                    //点字・発声設定
                    mnu_BraillLayout.Checked = true;
                    mnu_BraillLayout_Click(mnu_BraillLayout, null);
                    mnu_PD_NVDA.Checked = true;
                    mnu_PD_None_Click(mnu_PD_NVDA, null);
                    mnu_VO_NVDA.Checked = true;
                    mnu_VO_None_Click(mnu_VO_NVDA, null);
                }
            }
            if (!isNVDA) { 
                d = MessageBox.Show(this, "まあちゃんは、PCトーカーと連動ができます。\r\nPCトーカーのためのエスコートモードに移行しますか？", "PCトーカーの起動を検出しました", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (d == DialogResult.Yes)
                {
                    //文章を全表示に設定
                    this.mnu_DMode(this.mnu_DM_Full, null);
                    //点字・発声設定
                    mnu_BraillLayout.Checked = true;
                    mnu_BraillLayout_Click(mnu_BraillLayout, null);
                    // For PC Talker, braille output goes through the None item while voice output
                    // uses the PC Talker item, unlike the NVDA case above.
                    mnu_PD_NVDA.Checked = false;
                    mnu_PD_None_Click(mnu_PD_None, null);
                    mnu_VO_PCtalker.Checked = true;
                    mnu_VO_None_Click(mnu_VO_PCtalker, null);
                }
            }
            // Shared setup runs only if the user answered Yes in whichever branch ran.
            if (d == DialogResult.Yes)
            {
                // Invoke runs the delegate on the thread that owns the target form's handle, so
                // the child form's controls are changed on their own UI thread.
                this.frm_RespeakCorrect.Invoke((MethodInvoker)delegate {
                    //再生訂正パネルの表示ならびに点字文章を出力します
                    this.frm_RespeakCorrect.mnu_BraillView.Checked = true;
                    this.frm_RespeakCorrect.mnu_BraillView_Click(this.frm_RespeakCorrect.mnu_BraillView, null);
                });
                this.frm_InputWnd.Invoke((MethodInvoker)delegate {
                    //文字入力パネルを点字連動し、画面外に出力するモードにします。さらに文字入力バーを最上行、箱の移動を横モードに設定します。
                    this.frm_InputWnd.mnu_BraillAssist.Checked = true;
                    this.frm_InputWnd.mnu_BraillAssist_Click(this.frm_InputWnd.mnu_BraillAssist, null);
                    // Only the PC Talker path moves the input bar's cursor to the top; both paths
                    // turn on the near view.
                    if (!isNVDA) { this.frm_InputWnd.mnu_Cursor_Top.Checked = true; }
                    this.frm_InputWnd.mnu_ShowNearView.Checked = true;
                });
                //ここまででNVDA/PCトーカーの準備は終わりです。次に連携アプリを探して、見つからなかったらコンボボックスで確認してもらいます。
                JsonConverter c = new JsonConverter();
                // Each question in the connection dialog is first sent through CommandRequest as
                // an INPUT/SET message with Mode BRAILLE, carrying the question text under MsgTxt.
                // The same block of keys with a fresh GUID MsgID is rebuilt before each later
                // prompt.
                c.Item["Method"] = "INPUT";
                c.Item["AuthorID"] = MyUserID;
                c.Item["SenderID"] = MyUserID;
                c.Item["Action"] = "SET";
                c.Item["Mode"] = "BRAILLE";
                c.Item["MsgID"] = Guid.NewGuid().ToString();
                c.Item["MsgTxt"] = "本日はUDトークをつかいますか？";
                c.Item["CR"] = false;
                c.Item["X1"] = 0;
                c.Item["X2"] = 0;
                CommandRequest(c, 1);
                //ここからUDトーク
                d = MessageBox.Show(this, "情報ネットワークに接続します。\r\n本日はUDトークをつかいますか？", "接続", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                // The connection choice is a chain of Yes/No prompts: UDtalk first, then IPtalk,
                // then the Machan network. Answering No to all three ends the escort without
                // selecting a line.
                if (d == DialogResult.Yes)
                {
                    this.mnu_CommLineSelect_Click(this.mnu_UDtalk,null);
                    d = MessageBox.Show(this, "UDトークをつかった文字おこしモードを有効にしますか？", "原稿モード", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (d == DialogResult.Yes)
                    {
                        // For transcript mode the roll edit window is docked as a document. Data
                        // receiving is turned on only if it is off, because calling its click
                        // handler when it is already checked would flip it off again.
                        this.WindowShow(this.frm_RollEditWnd, dockPanel1, DockState.Document, this);
                        this.frm_RollEditWnd.Invoke((MethodInvoker)delegate {
                            if (!this.frm_RollEditWnd.mnu_GetRecvdata.Checked) { this.frm_RollEditWnd.mnu_GetRecvdata_Click(null, null); }
                            this.frm_RollEditWnd.RollControl.SelectTab(this.frm_RollEditWnd.Roll4);
                        }
                        );
                    }
                    c.Clear();
                    c.Item["Method"] = "INPUT";
                    c.Item["AuthorID"] = MyUserID;
                    c.Item["SenderID"] = MyUserID;
                    c.Item["Action"] = "SET";
                    c.Item["Mode"] = "BRAILLE";
                    c.Item["MsgID"] = Guid.NewGuid().ToString();
                    c.Item["MsgTxt"] = "接続する準備ができました。\r\nあとはトークルームに参加するのみです。\r\n上下キーで部屋を選び、エンターで入室します。\r\n文章は上下キーで読み返し・進みができます。";
                    c.Item["CR"] = false;
                    c.Item["X1"] = 0;
                    c.Item["X2"] = 0;
                    CommandRequest(c, 1);
                    // Page 0 of the config window is selected and the room list is focused, so
                    // arrow keys and Enter pick a talk room as the message tells the user.
                    this.frm_Config.Invoke((MethodInvoker)delegate {
                        this.frm_Config.Activate();
                        this.frm_Config.SelectShowPage.SelectedIndex = 0;
                        this.frm_Config.UDtalkTab.Show();
                        this.frm_Config.tp_RoomList.Show();
                        this.frm_Config.RoomList.Show();
                        this.frm_Config.RoomList.Focus();
                        this.frm_Config.RoomList.Select();
                    });
                    d = MessageBox.Show(this, "用意ができました。\r\nあとはトークルームに参加するのみです。\r\n上下キーで部屋を選び、エンターで入室します。\r\n文章は上下キーで読み返し・進みができます。", "接続", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    c.Clear();
                    c.Item["Method"] = "INPUT";
                    c.Item["AuthorID"] = MyUserID;
                    c.Item["SenderID"] = MyUserID;
                    c.Item["Action"] = "SET";
                    c.Item["Mode"] = "BRAILLE";
                    c.Item["MsgID"] = Guid.NewGuid().ToString();
                    c.Item["MsgTxt"] = "本日はIPtalkをつかいますか？";
                    c.Item["CR"] = false;
                    c.Item["X1"] = 0;
                    c.Item["X2"] = 0;
                    CommandRequest(c, 1);
                    //----ここからIPtalk
                    d = MessageBox.Show(this, "では、IPtalkをつかいますか？", "接続", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (d == DialogResult.Yes)
                    {
                        this.mnu_CommLineSelect_Click(this.mnu_IPtalk,null);
                        this.frm_Config.Invoke((MethodInvoker)delegate {
                            this.frm_Config.Activate();
                            // IPtalk settings are on config page 7.
                            this.frm_Config.SelectShowPage.SelectedIndex = 7;
                        });
                        c.Clear();
                        c.Item["Method"] = "INPUT";
                        c.Item["AuthorID"] = MyUserID;
                        c.Item["SenderID"] = MyUserID;
                        c.Item["Action"] = "SET";
                        c.Item["Mode"] = "BRAILLE";
                        c.Item["MsgID"] = Guid.NewGuid().ToString();
                        // The ready message is built from the channel and group text currently in
                        // the config window, so it shows whatever values were saved there.
                        c.Item["MsgTxt"] = this.frm_Config.IPtalkCh.Text + "チャンネルの" + this.frm_Config.IPtalkGroup.Text + "に\r\n接続する準備ができました。\r\n文章は上下キーで読み返し・進みができます。";
                        c.Item["CR"] = false;
                        c.Item["X1"] = 0;
                        c.Item["X2"] = 0;
                        CommandRequest(c, 1);
                        d = MessageBox.Show(this, this.frm_Config.IPtalkCh.Text + "チャンネルの" + this.frm_Config.IPtalkGroup.Text + "の設定で\r\n用意ができました。\r\n文章は上下キーで読み返し・進みができます。", "接続", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        c.Clear();
                        c.Item["Method"] = "INPUT";
                        c.Item["AuthorID"] = MyUserID;
                        c.Item["SenderID"] = MyUserID;
                        c.Item["Action"] = "SET";
                        c.Item["Mode"] = "BRAILLE";
                        c.Item["MsgID"] = Guid.NewGuid().ToString();
                        c.Item["MsgTxt"] = "本日はまあちゃんのネットワークをつかいますか？";
                        c.Item["CR"] = false;
                        c.Item["X1"] = 0;
                        c.Item["X2"] = 0;
                        CommandRequest(c, 1);
                        //----ここからまあちゃんのネットワーク
                        d = MessageBox.Show(this, "では、まあちゃんのネットワークをつかいますか？", "接続", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (d == DialogResult.Yes)
                        {
                            this.mnu_CommLineSelect_Click(this.mnu_UDtalk,null);
                            this.frm_Config.Invoke((MethodInvoker)delegate {
                                this.frm_Config.Activate();
                                this.frm_Config.SelectShowPage.SelectedIndex = 0;
                            });
                            c.Clear();
                            c.Item["Method"] = "INPUT";
                            c.Item["AuthorID"] = MyUserID;
                            c.Item["SenderID"] = MyUserID;
                            c.Item["Action"] = "SET";
                            c.Item["Mode"] = "BRAILLE";
                            c.Item["MsgID"] = Guid.NewGuid().ToString();
                            c.Item["MsgTxt"] = "接続する準備ができました。\r\nあとはトークルームに参加するのみです。\r\n上下キーで部屋を選び、エンターで入室します。\r\n文章は上下キーで読み返し・進みができます。";
                            c.Item["CR"] = false;
                            c.Item["X1"] = 0;
                            c.Item["X2"] = 0;
                            CommandRequest(c, 1);
                            d = MessageBox.Show(this, "用意ができました。\r\nあとはトークルームに参加するのみです。\r\n上下キーで部屋を選び、エンターで入室します。\r\n文章は上下キーで読み返し・進みができます。", "接続", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // In this branch the room list is focused only after the OK dialog
                            // closes, while the UDtalk branch focuses it before showing the
                            // dialog.
                            this.frm_Config.Invoke((MethodInvoker)delegate {
                                this.frm_Config.Activate();
                                this.frm_Config.UDtalkTab.Show();
                                this.frm_Config.tp_RoomList.Show();
                                this.frm_Config.RoomList.Show();
                                this.frm_Config.RoomList.Focus();
                                this.frm_Config.RoomList.Select();
                            });
                        }
                        else
                        {
                            d = MessageBox.Show(this, "残念ですが、接続先を特定できないので、エスコートを終了します。\r\nメニューから接続を実施してください。", "接続", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// mcsファイルを読み込み、設定に反映します。
        /// </summary>
        private void LoadConfigSetting_Click(object sender, EventArgs e)
        {
            // The per-user, roaming-and-local configuration file is the one the application's
            // Settings class reads.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            // A null sender skips the open dialog and reuses whatever file name openMcs already
            // holds.
            if ((sender == null) || (openMcs.ShowDialog() == DialogResult.OK))
            {
                // The extension check is case-insensitive, so "A.MCS" is accepted. Any other
                // extension is rejected before anything is written, because the file would replace
                // the user configuration.
                if (System.IO.Path.GetExtension(openMcs.FileName).ToLower() == ".mcs")
                {
                    var sr = new System.IO.StreamReader(openMcs.FileName);
                    string m = sr.ReadToEnd();
                    sr.Close();
                    // The .mcs text is written over the user config file as-is. Reload must follow
                    // this write, so that Settings.Default picks up the new file instead of its
                    // cached values.
                    var sw = new System.IO.StreamWriter(config.FilePath);
                    sw.AutoFlush = true;
                    sw.Write(m);
                    sw.Close();
                    Minovel.Properties.Settings.Default.Reload();
                    try
                    {
                        // LoadConfiguration runs after the config file has already been replaced,
                        // so if it throws, the new config file stays in place and only the error
                        // dialog reports the failure.
                        LoadConfiguration(openMcs.FileName);
                    }
                    catch (Exception t)
                    {
                        MessageBox.Show(this, "設定データの読み込みに失敗しました。" + t.Message + t.StackTrace, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(this, "設定データの拡張子が異なるため、読み込みません。\r\n(起動できなくなる恐れがあります）", "確認", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Writes the settings of every child form and then the main window, in a fixed order.
        /// Filename is the target .mcs path, or an empty string.
        /// </summary>
        private void StoreAllSetting(string Filename)
        {
            this.frm_Alert.Setting_Save();
            this.frm_Caption.Setting_Save();
            this.frm_Config.Setting_Save();
            this.frm_DisplayWnd.Setting_Save();
            this.frm_InputWnd.Setting_Save();
            this.frm_MsgWnd.Setting_Save();
            this.frm_PartnerWnd.Setting_Save();
            this.frm_RespeakCorrect.Setting_Save();
            this.frm_RollEditWnd.Setting_Save();
            this.frm_Tegaki.Setting_Save();
            this.frm_TraceLogWnd.Setting_Save();
            this.frm_VersionWnd.Setting_Save();
            this.frm_WordList.Setting_Save();
            this.frm_VoiceControl.Setting_Save();
            this.frm_ScriptWnd.Setting_Save();
            this.frm_Playback.Setting_Save();
            this.frm_VoiceQue.Setting_Save();
            this.frm_OnelineShow.Setting_Save();
            if (Filename != "")
            {
                // The MeCab fix dictionary is saved next to the .mcs file with the same base name,
                // e.g. "folder\\Startup.mcs" becomes "folder\\Startup.dic". An empty Filename is
                // passed through unchanged instead.
                string Outputfilename = System.IO.Path.GetDirectoryName(Filename) + "\\" + System.IO.Path.GetFileNameWithoutExtension(Filename) + ".dic";
                this.frm_MecabResultFix.Setting_Save(Outputfilename);
            }
            else
            {
                this.frm_MecabResultFix.Setting_Save(Filename);
            }
            // The main window's own settings are saved last, after all child forms.
            this.Setting_Save();
        }
        /// <summary>
        /// 現在の設定をmcsファイルに保存します。
        /// </summary>
        private void SaveConfigSetting_Click(object sender, EventArgs e)
        {
            // SaveConfigSetting_Click is the reverse of LoadConfigSetting_Click: it collects the
            // current settings into the user config file and then copies that file out to the
            // chosen .mcs path.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            // A null sender skips the save dialog, uses the existing saveMcs.FileName, and also
            // suppresses the confirmation message at the end.
            if ((sender == null) || (saveMcs.ShowDialog() == DialogResult.OK))
            {
                StoreAllSetting(saveMcs.FileName);
                // Settings.Default.Save must finish before the config file is read, or the copied
                // .mcs would hold the values from before this save.
                Minovel.Properties.Settings.Default.Save();

                var sr = new System.IO.StreamReader(config.FilePath);
                string m = sr.ReadToEnd();
                sr.Close();
                var sw = new System.IO.StreamWriter(saveMcs.FileName);
                sw.AutoFlush = true;
                sw.Write(m);
                sw.Close();
                if(sender != null) { MessageBox.Show(this, "現在の設定を保存しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information); }
            }
        }

        /// <summary>
        /// 現在のまあちゃんの設定を初期設定にします
        /// </summary>
        private void SaveStartupConfiguration_Click(object sender, EventArgs e)
        {
            // Setting the file name and then calling with a null sender saves to Startup.mcs under
            // ConfigRoot_Path with no dialog and no second confirmation message.
            saveMcs.FileName = ConfigRoot_Path + "\\Startup.mcs";
            SaveConfigSetting_Click(null, e);
            MessageBox.Show(this, "現在の設定を初期設定にしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// まあちゃんの設定を導入時の状態に初期化します。
        /// </summary>
        private void InitConfiguration_Click(object sender, EventArgs e)
        {
            // A null sender resets without asking. The confirmation's default button is the second
            // one (No), so pressing Enter does not reset.
            if ((sender == null) || (MessageBox.Show(this, "設定を導入時の状態に初期化しますか？", "確認", MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button2) == DialogResult.Yes))
            {
                //設定ファイルを削除します
                try
                {
                    // The user config file and the files under ConfigRoot_Path are deleted in
                    // separate try blocks, so a failure on the first does not stop the others.
                    // Within the second block, one failed delete skips the files after it.
                    Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                    if (System.IO.File.Exists(config.FilePath))
                    {
                        System.IO.File.Delete(config.FilePath);
                    }
                }
                catch { }
                try
                {
                    if (System.IO.File.Exists(ConfigRoot_Path + "\\Window.config"))
                    {
                        System.IO.File.Delete(ConfigRoot_Path + "\\Window.config");
                    }
                    if (System.IO.File.Exists(ConfigRoot_Path + "\\Startup.mcs"))
                    {
                        System.IO.File.Delete(ConfigRoot_Path + "\\Startup.mcs");
                    }
                    if (System.IO.File.Exists(ConfigRoot_Path + "\\Startup.mws"))
                    {
                        System.IO.File.Delete(ConfigRoot_Path + "\\Startup.mws");
                    }
                }
                catch { }
                //レジストリ再設定
                Microsoft.Win32.RegistryKey oRegKey = null;
                try
                {
                    //HKEY_CURRENT_USER下のキーを開く
                    string keyName = @"Software\Machan";
                    // CreateSubKey opens the key under HKEY_CURRENT_USER, or creates it if it does
                    // not exist, before app_guid is written as a string value.
                    oRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName);
                    oRegKey.SetValue("app_guid","",Microsoft.Win32.RegistryValueKind.String);
                }
                catch
                {
                    if (oRegKey != null)
                    {
                        oRegKey.Close();
                    }
                }

                // The application restarts right away so that startup runs without the deleted
                // files.
                Application.Restart();
            }
        }

        /// <summary>
        /// ウィンドウメニューを更新します
        /// </summary>
        private void WindowMenuUpdate(ToolStripItemCollection RootItem)
        {
            // The method makes two passes over each menu level. The first unchecks and recolours
            // every item, and recurses into submenus so that each level also gets the second pass.
            // The second pass checks items whose Tag equals the type name of a docked content that
            // is not hidden.
            int i;
            for (i = 0; i < RootItem.Count; i++)
            {
                // Only ToolStripMenuItem entries take part; separators and other item types are
                // skipped because their runtime type name differs.
                if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                {
                    ToolStripMenuItem Sub = (ToolStripMenuItem)RootItem[i];
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                    {
                        Sub.Checked = false;
                        ColorControl(Sub, null);
                    }
                    if (Sub.DropDownItems.Count > 0)
                    {
                        WindowMenuUpdate(Sub.DropDownItems);
                    }
                }
            }
            // This pass must come after the unchecking pass, or the checks it sets would be
            // cleared. An item with a null Tag never matches a form name.
            foreach (IDockContent document in dockPanel1.Contents)
            {
                string FormName = document.GetType().Name;
                for (i = 0; i < RootItem.Count; i++)
                {
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                    {
                        ToolStripMenuItem Sub = (ToolStripMenuItem)RootItem[i];
                        if ((string)Sub.Tag == FormName)
                        {
                            Sub.Checked = !document.DockHandler.IsHidden;
                            ColorControl(Sub, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the given fore and back colours to every menu item at every level, recursing
        /// into submenus. The second pass sets the same colours again on items tagged with a docked
        /// form's type name.
        /// </summary>
        private void WindowMenuColorUpdate(ToolStripItemCollection RootItem, System.Drawing.Color BackColor, System.Drawing.Color ForeColor)
        {
            int i;
            for (i = 0; i < RootItem.Count; i++)
            {
                if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                {
                    ToolStripMenuItem Sub = (ToolStripMenuItem)RootItem[i];
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                    {
                        Sub.ForeColor = ForeColor;
                        Sub.BackColor = BackColor;
                    }
                    if (Sub.DropDownItems.Count > 0)
                    {
                        WindowMenuColorUpdate(Sub.DropDownItems, BackColor, ForeColor);
                    }
                }
            }
            foreach (IDockContent document in dockPanel1.Contents)
            {
                string FormName = document.GetType().Name;
                for (i = 0; i < RootItem.Count; i++)
                {
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                    {
                        ToolStripMenuItem Sub = (ToolStripMenuItem)RootItem[i];
                        if ((string)Sub.Tag == FormName)
                        {
                            Sub.ForeColor = ForeColor;
                            Sub.BackColor = BackColor;
                        }
                    }
                }
            }

        }
        private void mnu_Window_DropDownOpening(object sender, EventArgs e)
        {
            // The Window menu checks are refreshed each time it opens, so they match the dock
            // panel's current contents.
            WindowMenuUpdate(mnu_Window.DropDownItems);
        }
        private void mnu_LockLayout_Click(object sender, EventArgs e)
        {
            // AllowEndUserDocking takes the Checked value from before the toggle on the next line.
            // Example: Checked is true (locked), so docking is allowed and Checked becomes false,
            // giving docking and close buttons exactly when the layout is unlocked.
            if (Type.GetType("Mono.Runtime") == null) dockPanel1.AllowEndUserDocking = mnu_LockLayout.Checked; // DockPanelSuite keeps it false under Mono
            mnu_LockLayout.Checked = !mnu_LockLayout.Checked;
            AllWindow_CloseButtonEnable(!mnu_LockLayout.Checked);
            // While the layout is locked, the Window menu is disabled, so windows can't be shown
            // or hidden from it.
            mnu_Window.Enabled = !mnu_LockLayout.Checked;
        }
        private void mnu_EscortNVDA_Click(object sender, EventArgs e)
        {
            this.AssistUser_Escort(true);
        }

        private void mnu_EscortPCtalker_Click(object sender, EventArgs e)
        {
            this.AssistUser_Escort(false);
        }

        private void mnu_SubMonitor_Click(object sender, EventArgs e)
        {
            // This request has only the Method and Target keys: it asks for the SUBDISPLAYWND
            // window through CommandRequest, with the same second argument 1 as the escort
            // messages.
            JsonConverter c = new JsonConverter();
            c.Item["Method"] = "SHOWWND";
            c.Item["Target"] = "SUBDISPLAYWND";
            CommandRequest(c, 1);
        }

        private void MainMenu_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking steps through the three display styles. Example: Text gives 2, plus
            // 1 is 3; MenuIconViewChanged reduces 3 modulo 3 to 0, which is ImageAndText.
            int Mode = GetIconViewMode() + 1;
            MenuIconViewChanged(Mode);
            // Mode 3 means the cycle has wrapped back to ImageAndText, and only then does the menu
            // bar move between the top and left edges.
            if(Mode == 3)
            {
                if(this.mnu_MainMenu.Dock == DockStyle.Top)
                {
                    this.mnu_MainMenu.Dock = DockStyle.Left;
                }
                else
                {
                    this.mnu_MainMenu.Dock = DockStyle.Top;
                }
            }
        }
        /// <summary>
        /// The mode is read from mnu_File alone, which MenuIconViewChanged keeps in step with the
        /// other top-level items. Any style other than the three listed, such as None, counts as 0.
        /// </summary>
        private int GetIconViewMode()
        {
            int Mode = 0;
            if (this.mnu_File.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText) { Mode = 0; }
            if (this.mnu_File.DisplayStyle == ToolStripItemDisplayStyle.Image) { Mode = 1; }
            if (this.mnu_File.DisplayStyle == ToolStripItemDisplayStyle.Text) { Mode = 2; }

            return Mode;
        }
        private void MenuIconViewChanged(int Mode)
        {
            // Any positive input is reduced to 0–2, so the caller can pass 3 to wrap around.
            // Values not 1 or 2 use ImageAndText.
            Mode = Mode % 3;
            ToolStripItemDisplayStyle DisplayMode = ToolStripItemDisplayStyle.ImageAndText;
            if (Mode == 1) { DisplayMode = ToolStripItemDisplayStyle.Image; }
            if (Mode == 2) { DisplayMode = ToolStripItemDisplayStyle.Text; }
            // Only top-level items of the main menu change; their drop-down items keep their own
            // display style.
            foreach (object Item in this.mnu_MainMenu.Items)
            {
                ((ToolStripItem)Item).DisplayStyle = DisplayMode;
            }
        }
    }
}
