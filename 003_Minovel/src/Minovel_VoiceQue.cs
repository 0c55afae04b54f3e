/*
 * Drives an eight-channel voice board shown as a dockable window, where each channel has a select
 * button, a mode button and an on/off button. The select button opens a dialog to bind the channel
 * to a user, kept by index in SenderList. The on/off button sends a VOICE/CONTROL/SWITCH command
 * for that user through the main window, and can also switch off every other channel. FaderUpdate
 * and UpdateVoiceStatus redraw every channel bound to a user from the main window's data.
 * Setting_Save and Setting_Load keep the channel labels and user IDs in application settings.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Minovel.Properties;
using TelvaNia;
using System.Threading;
using System.Drawing;

namespace Minovel
{
    public partial class Machan_VoiceQue : DockContent
    {
        /// <summary>
        /// Owner window that sends the commands and holds the user data searched by FaderUpdate and
        /// the select dialog; it must be non-null before any button is used.
        /// </summary>
        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;

        // =============================================================================

        // 音声卓のチャネル数
        private const int Count_ListItem = 8;

        // 送信先
        private string[] SenderList = new string[Count_ListItem];
        // フリッカー
        private bool[] FlickerList = new bool[Count_ListItem];

        /// <summary>
        /// Both arguments are stored as given; InitializeComponent runs first so the buttons exist
        /// before any handler can run.
        /// </summary>
        public Machan_VoiceQue(Machan_MainWindow tWindow, Machan_Config_Wnd tConfig)
        {
            InitializeComponent();

            MainWindow = tWindow;
            cls_Config = tConfig;

            // An empty string marks a channel with no user, and the handlers test for "" rather
            // than null, so every slot starts as "".
            for (int i = 0; i < Count_ListItem; i++)
            {
                SenderList[i] = "";
                FlickerList[i] = false;
            }
        }

        /// <summary>
        /// Only a user close is turned into a hide, so the same instance and its channel bindings
        /// survive and can be shown again; other close reasons let the form close.
        /// </summary>
        private void Minovel_VoiceQue_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 閉じる(X)が押された時
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        // イベント直接的に他のフォームから実行できないので、マスターから呼び出す。
        private void MainCommand_Invoke(JsonConverter Command)
        {
            // The check is made on MainWindow rather than this form, and either branch passes the
            // command with the same second argument.
            if (MainWindow.InvokeRequired)
            {
                // 処理タイミングがぶつかった。
                MainWindow.Invoke(
                    new MethodInvoker(delegate ()
                    {
                        MainWindow.CommandRequest(Command, 1);
                    }), new object[0]);
            }
            else
            {
                // 正常な送信
                MainWindow.CommandRequest(Command, 1);
            }
        }

        private void Minovel_VoiceQue_Load(object sender, EventArgs e)
        {

        }

        // フェーダーのON / OFF
        private void F1_Flip_Click(object sender, EventArgs e)
        {
            // 操作させるチャネル
            Button[] BrButton = {F1_Flip, F2_Flip, F3_Flip, F4_Flip, F5_Flip, F6_Flip, F7_Flip, F8_Flip };
            // 出力済みのターゲット
            List<string> OutputList = new List<string>();

            // 指定したチャネルの次の値を投げる
            // MAチャネルの選択時に合わせて、他のフェーダーはOFFにする
            string SelectedUserID = "";
            // Finds the channel whose Flip button raised the click, because all eight Flip buttons
            // share this handler.
            for (int i = 0; i < Count_ListItem; i++)
            {
                if (BrButton[i] == sender)
                {
                    // 対象のユーザーを検知
                    SelectedUserID = SenderList[i];

                    if (SenderList[i] != "")
                    {
                        JsonConverter Json = new JsonConverter();

                        Json.Item["Method"] = "VOICE";
                        Json.Item["Mode"] = "CONTROL";
                        Json.Item["Action"] = "SWITCH";
                        Json.Item["SenderID"] = MainWindow.MyUserID;
                        Json.Item["Target"] = SenderList[i];
                        MainCommand_Invoke(Json);
                        // Blocks the handler for 250 ms after each command, so several commands in
                        // one click go out at least that far apart.
                        Thread.Sleep(250);
                    }
                    break;
                }
            }

            // The second pass runs only when the clicked channel has a user and the
            // one-channel-only menu item is checked.
            if (SelectedUserID != "" && mnu_SelectOneOnly.Checked == true)
            {
                // 前回分の情報をクリア
                OutputList.Clear();

                // A button's "ON" text comes from the last UpdateVoiceStatus call, not from this
                // click. Example: channels 1–3 bound to A, B, B with channels 2 and 3 showing ON;
                // clicking channel 1 sends SWITCH for A, then one SWITCH for B at channel 2, and
                // channel 3 is skipped because B is already in OutputList.
                for (int i = 0; i < Count_ListItem; i++)
                {
                    // 操作済みのユーザーなどに対して二度操作しない。
                    // 音声途切れの防止。
                    if (BrButton[i].Text == "ON" &&
                        SenderList[i] != SelectedUserID &&
                        OutputList.Contains(SenderList[i]) == false &&
                        SenderList[i] != "")
                    {
                        // 処理が生きていて、ユーザーが違ったら処理して問題無いはず
                        // 操作したユーザーをページしておく。
                        OutputList.Add(SenderList[i]);

                        JsonConverter Json = new JsonConverter();

                        Json.Item["Method"] = "VOICE";
                        Json.Item["Mode"] = "CONTROL";
                        Json.Item["Action"] = "SWITCH";
                        Json.Item["SenderID"] = MainWindow.MyUserID;
                        Json.Item["Target"] = SenderList[i];
                        MainCommand_Invoke(Json);
                        Thread.Sleep(250);
                    }
                }

            }
        }



        // 表示色の反転
        private void F1_Mode_Click(object sender, EventArgs e)
        {
            // Swaps the clicked mode button's back and fore colours and flips its FlickerList
            // flag; a second click restores both.
            Button[] BrButton = { F1_Mode, F2_Mode, F3_Mode, F4_Mode, F5_Mode, F6_Mode, F7_Mode, F8_Mode, };
            List<string> OutputList = new List<string>();

            for (int i = 0; i < Count_ListItem; i++)
            {
                Button clsActive = BrButton[i];

                if (clsActive == sender)
                {
                    string tActive = SenderList[i];

                    // 操作は反転
                    FlickerList[i] = !FlickerList[i];

                    // 背景色変更
                    Color tBlink = clsActive.BackColor;
                    clsActive.BackColor = clsActive.ForeColor;
                    clsActive.ForeColor = tBlink;

                    break;
                }
            }

            
        }

        // 番号選択
        private void F1_Sel_Click(object sender, EventArgs e)
        {
            // ボタン３点セットを取りだす。
            Button[] BrNumber = {F1_Sel, F2_Sel, F3_Sel, F4_Sel, F5_Sel, F6_Sel, F7_Sel, F8_Sel };
            // Mode and status buttons share index i with the number buttons, so a cleared channel
            // can be reset as a whole.
            Button[] BrType = { F1_Mode, F2_Mode, F3_Mode, F4_Mode, F5_Mode, F6_Mode, F7_Mode, F8_Mode, };
            Button[] BrStatus = { F1_Flip, F2_Flip, F3_Flip, F4_Flip, F5_Flip, F6_Flip, F7_Flip, F8_Flip };

            for (int i = 0; i < Count_ListItem; i++)
            {
                Button clsSelect = BrNumber[i];

                if (clsSelect == sender)
                {
                    // A new dialog is created and disposed on each click, so it keeps no state
                    // between clicks.
                    Machan_VoiceSourceSel wnd = new Machan_VoiceSourceSel(MainWindow);

                    // ターゲットのユーザーIDから名前に変換
                    string tAuthorName = SenderList[i];

                    // ターゲットの著者名を画面上の表示名に変換する。
                    TelvaNia.Minovel_Components.AuthorClass clsAuthor = 
                        MainWindow.cls_DS.DataSearch_Author(MainWindow.MachanData, tAuthorName);
                    // The stored user ID is looked up as an author to preselect that name in the
                    // dialog; when no author is found, the first list entry is selected instead.
                    if (clsAuthor != null) {
                        wnd.VoiceSource.Text = clsAuthor.Name;
                    }
                    else
                    {
                        wnd.VoiceSource.SelectedIndex = 0;
                    }

                    wnd.ViewName.Text = clsSelect.Text;

                    wnd.ShowDialog();

                    // Cancelling the dialog leaves the channel unchanged; only OK either binds or
                    // clears it.
                    if (wnd.DialogResult == DialogResult.OK)
                    {
                        // 出演者を取得した時は情報をコピー
                        if (wnd.VoiceSource.SelectedItem != null &&
                            ((TelvaNia.Minovel_Components.InputDataClass)wnd.VoiceSource.SelectedItem).AuthorID != "")
                        {
                            clsSelect.Text = wnd.ViewName.Text;
                            // The selected item is cast to InputDataClass, and its AuthorID
                            // becomes the channel's stored user ID.
                            SenderList[i] = ((TelvaNia.Minovel_Components.InputDataClass)wnd.VoiceSource.SelectedItem).AuthorID;

                            FaderUpdate(SenderList[i]);
                        }
                        else
                        {
                            // 何も入力されていない場合
                            BrNumber[i].Text = i.ToString();

                            // Clearing puts the mode and status buttons back to the same text and
                            // colours the designer gives them.
                            BrType[i].Text = "なし";
                            BrType[i].BackColor = Color.Silver;

                            BrStatus[i].Text = "OFF";
                            BrStatus[i].BackColor = Color.LightGray;

                            SenderList[i] = "";
                        }
                    }
                    wnd.Dispose();
                }
            }
        }


        // 対象ボタンの表示を更新する。
        public void FaderUpdate(string UserID)
        {
            // ユーザー統合情報から取得する
            TelvaNia.Minovel_Components.InputDataClass clsInput = 
                MainWindow.cls_DS.DataSearch_Input(MainWindow.MachanData, UserID); 

            // A found record paints its own status and input type. With no record,
            // UpdateVoiceStatus("", "OFF", "なし") runs: it touches only channels whose ID is "",
            // sets their status button to OFF and light grey, and leaves their mode button
            // unchanged, since "なし" matches no case and the status is not empty.
            if (clsInput != null)
            {
                UpdateVoiceStatus(clsInput.AuthorID, clsInput.VoiceStatus, clsInput.VoiceType);
            }
            else
            {
                // 値が無い場合は初期状態
                UpdateVoiceStatus("", "OFF", "なし");
            }
        }

        // 音声卓制御の設定を保存
        public void Setting_Save()
        {
            // The eight label and ID pairs are written one by one, so a change to Count_ListItem
            // needs a matching change here and in Setting_Load.
            Settings.Default.Fader01_Name = F1_Sel.Text;
            Settings.Default.Fader02_Name = F2_Sel.Text;
            Settings.Default.Fader03_Name = F3_Sel.Text;
            Settings.Default.Fader04_Name = F4_Sel.Text;
            Settings.Default.Fader05_Name = F5_Sel.Text;
            Settings.Default.Fader06_Name = F6_Sel.Text;
            Settings.Default.Fader07_Name = F7_Sel.Text;
            Settings.Default.Fader08_Name = F8_Sel.Text;

            Settings.Default.Fader01_UserID = SenderList[0];
            Settings.Default.Fader02_UserID = SenderList[1];
            Settings.Default.Fader03_UserID = SenderList[2];
            Settings.Default.Fader04_UserID = SenderList[3];
            Settings.Default.Fader05_UserID = SenderList[4];
            Settings.Default.Fader06_UserID = SenderList[5];
            Settings.Default.Fader07_UserID = SenderList[6];
            Settings.Default.Fader08_UserID = SenderList[7];

            // フェーダー状況を更新
            for (int i = 0; i < Count_ListItem ; i++)
            {
                // Each bound channel is redrawn from current data after the values are copied;
                // this changes only the buttons.
                FaderUpdate(SenderList[i]);
            }
        }

        /// <summary>
        /// 設定の読み込みを行います
        /// </summary>
        public void Setting_Load()
        {
            // If reading a setting throws, the exception is dropped and the remaining assignments
            // are skipped, so channels assigned before the failure keep their loaded values.
            try {
                F1_Sel.Text = Settings.Default.Fader01_Name;
                F2_Sel.Text = Settings.Default.Fader02_Name;
                F3_Sel.Text = Settings.Default.Fader03_Name;
                F4_Sel.Text = Settings.Default.Fader04_Name;
                F5_Sel.Text = Settings.Default.Fader05_Name;
                F6_Sel.Text = Settings.Default.Fader06_Name;
                F7_Sel.Text = Settings.Default.Fader07_Name;
                F8_Sel.Text = Settings.Default.Fader08_Name;

                SenderList[0] = Settings.Default.Fader01_UserID;
                SenderList[1] = Settings.Default.Fader02_UserID;
                SenderList[2] = Settings.Default.Fader03_UserID;
                SenderList[3] = Settings.Default.Fader04_UserID;
                SenderList[4] = Settings.Default.Fader05_UserID;
                SenderList[5] = Settings.Default.Fader06_UserID;
                SenderList[6] = Settings.Default.Fader07_UserID;
                SenderList[7] = Settings.Default.Fader08_UserID;
            }
            catch
            {
            }
        }
        
        // ボード状態更新
        public void UpdateVoiceStatus(string UserID, string Status, string InputType)
        {
            // 操作させるチャネル
            Button[] BrMode = { F1_Mode, F2_Mode, F3_Mode, F4_Mode, F5_Mode, F6_Mode, F7_Mode, F8_Mode, };
            Button[] BrButton = {F1_Flip, F2_Flip, F3_Flip, F4_Flip, F5_Flip, F6_Flip, F7_Flip, F8_Flip };


            // 指定したチャネルの次の値を投げる
            for (int i = 0; i < Count_ListItem; i++)
            {
                // Every channel bound to UserID is updated, so a user placed on several channels
                // shows the same state on each.
                if (SenderList[i] == UserID)
                {
                    Button WorkMode = BrMode[i];
                    Button WorkButton = BrButton[i];

                    // Only these three input types set a label and colour; any other value leaves
                    // the mode button as it was, unless the check below resets it.
                    switch (InputType)
                    {
                        case "internal":
                            WorkMode.Text = "本体";
                            WorkMode.BackColor = Color.Pink;
                            break;

                        case "bluetooth":
                            WorkMode.Text = "無線";
                            WorkMode.BackColor = Color.CadetBlue;
                            break;

                        case "line":
                            WorkMode.Text = "外部";
                            WorkMode.BackColor = Color.LawnGreen;
                            break;
                    }
                    // "none" or an empty status resets the mode button even when a known input
                    // type was painted just above.
                    if (InputType == "none" || Status == "")
                    {
                        WorkMode.Text = "なし";
                        WorkMode.BackColor = Color.Silver;
                    }

                    // 状態表示更新
                    WorkButton.Text = Status;
                    // Any status other than exactly "ON" is drawn light grey, while its text is
                    // still shown as received.
                    if (Status == "ON")
                    {
                        WorkButton.BackColor = Color.DarkOrange;
                    }
                    else
                    {
                        WorkButton.BackColor = Color.LightGray;
                    }
                }
            }
        }

        // 表示モードを切り替える。
        private void menuStrip1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the menu toggles between a top bar with icons and text and a
            // left-docked bar with icons only.
            if (this.menuStrip1.Dock == DockStyle.Top)
            {
                // 表示を切り替える(アイコン表示に切り替える
                this.menuStrip1.Dock = DockStyle.Left;
                foreach (var Item in this.menuStrip1.Items)
                {
                    ((ToolStripItem)Item).DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
            else
            {
                // 横にする
                this.menuStrip1.Dock = DockStyle.Top;
                foreach (var Item in this.menuStrip1.Items)
                {
                    ((ToolStripItem)Item).DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
            }
        }

        /// <summary>
        /// Shows or hides the close item in the menu; it does not change whether the window is
        /// open.
        /// </summary>
        public void CloseStatuChange(bool State)
        {
            this.mnu_WindowClose.Visible = State;
        }
    }
}
