using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>
    /// 設定ウィンドウ: the values every line and window reads (name, network card, lines, web server, display, voice).
    /// </summary>
    public partial class Machan_Config_Wnd : DockContent
    {
        public Machan_MainWindow MainWindow;
        public Machan_Comm_UDtalk cls_UDtalk;
        /// <summary>The chosen network card's IPv4 address and its broadcast address: the UDP lines bind to the one and send to the other.</summary>
        public string SendOwnerIP, SendOwnerBC;
        /// <summary>The address the web server is opened for on the router (WebIPList's selection).</summary>
        public string OpenWebIP;
        bool Loading;
        string NotifiedIP;

        public Machan_Config_Wnd(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
            foreach (var a in V4()) if (!IPList.Items.Contains(a.Address.ToString())) IPList.Items.Add(a.Address.ToString());
            if (!IPList.Items.Contains("127.0.0.1")) IPList.Items.Add("127.0.0.1");
            try { foreach (SpeechLib.SpObjectToken tok in new SpeechLib.SpVoice().GetVoices("", "")) VoiceList.Items.Add(tok.GetAttribute("Name")); } catch { }
            NICAutoSelect_CheckedChanged(null, null);
            NotifiedIP = SendOwnerIP;
        }

        private void Machan_Config_Wnd_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }

        private void MainCommand_Invoke(JsonConverter Command)
        {
            if (MainWindow == null) return;
            if (MainWindow.InvokeRequired)
                MainWindow.Invoke(new MethodInvoker(() => MainWindow.CommandRequest(Command, 1)));
            else
                MainWindow.CommandRequest(Command, 1);
        }

        public void Setting_Load()
        {
            var s = Properties.Settings.Default;
            Loading = true;
            try
            {
                AuthorName.Text = s.AuthorName_ConfigWnd;
                RemoteControlPassword.Text = s.RemoteControlPassword_ConfigWnd;
                UDtalk_ServerRoomName.Text = s.UDtalk_ServerRoomName_ConfigWnd;
                UDtalk_ServerPort.Value = In(UDtalk_ServerPort, s.UDtalk_ServerPort_ConfigWnd);
                ColorPanel.BackColor = s.ColorPanel_ConfigWnd;
                if (s.IPList_ConfigWnd != "" && !IPList.Items.Contains(s.IPList_ConfigWnd)) IPList.Items.Add(s.IPList_ConfigWnd);
                IPList.Text = s.IPList_ConfigWnd;
                NICAutoSelect.Checked = s.NICAutoSelect_ConfigWnd;
                ExUDPPort.Value = In(ExUDPPort, s.ExUDPPort_ConfigWnd);
                MachanWebConnectID.Text = s.MachanWebConnectID_ConfigWnd;
                MachanWebConnectKey.Text = s.MachanWebConnectKey_ConfigWnd;
                IPtalkCh.SelectedIndex = In(IPtalkCh, s.IPtalkCh_ConfigWnd);
                IPtalkGroup.SelectedIndex = In(IPtalkGroup, s.IPtalkGroup_ConfigWnd);
                IPtalk_BroadcastFlag.Checked = s.IPtalk_BroadcastFlag_ConfigWnd;
                LiveTalkGrp1.SelectedIndex = In(LiveTalkGrp1, s.LiveTalkGrp1_ConfigWnd);
                LiveTalkGrp2.SelectedIndex = In(LiveTalkGrp2, s.LiveTalkGrp2_ConfigWnd);
                WebPortNo.Value = In(WebPortNo, s.WebExtPort_ConfigWnd);
                UseTLSSuport.Checked = s.UseTLSSuport_ConfigWnd;
                certFileName.Text = s.certFileName_ConfigWnd;
                WebFontSize.Text = s.WebFontSize_ConfigWnd;
                WebForeColor.BackColor = s.WebForeColor_ConfigWnd;
                WebBackColor.BackColor = s.WebBackColor_ConfigWnd;
                WebCorrectColor.BackColor = s.WebCorrectColor_ConfigWnd;
                mnu_WebScrollSpeed.Value = In(mnu_WebScrollSpeed, s.mnu_WebScrollSpeed_ConfigWnd);
                chk_ShowOnlyMode.Checked = s.chk_ShowOnlyMode_ConfigWnd;
                IRC_ServerURL.Text = s.IRC_ServerURL_ConfigWnd;
                IRC_PortNo.Text = s.IRC_PortNo_ConfigWnd;
                IRC_RoomName.Text = s.IRC_RoomName_ConfigWnd;
                IRC_NickName.Text = s.IRC_NickName_ConfigWnd;
                IRC_UserName.Text = s.IRC_UserName_ConfigWnd;
                IRC_UserPass.Text = s.IRC_UserPass_ConfigWnd;
                DispWordSpaceS.Value = In(DispWordSpaceS, s.DispWordSpaceS_ConfigWnd);
                DispWordSpaceW.Value = In(DispWordSpaceW, s.DispWordSpaceW_ConfigWnd);
                DispLineSpaceS.Value = In(DispLineSpaceS, s.DispLineSpaceS_ConfigWnd);
                DispLineSpaceW.Value = In(DispLineSpaceW, s.DispLineSpaceW_ConfigWnd);
                ScrollSpeed.Value = In(ScrollSpeed, s.ScrollSpeed_ConfigWnd);
                Disp_PictTrans.Value = In(Disp_PictTrans, s.Disp_PictTrans_ConfigWnd);
                if (VoiceList.Items.Contains(s.VoiceList_ConfigWnd)) VoiceList.SelectedItem = s.VoiceList_ConfigWnd;
                mnu_VoiceSpeed.Value = In(mnu_VoiceSpeed, s.mnu_VoiceSpeed_ConfigWnd);
                mnu_VoicePitch.Value = In(mnu_VoicePitch, s.mnu_VoicePitch_ConfigWnd);
                mnu_VoiceSilence.Value = In(mnu_VoiceSilence, s.mnu_VoiceSilence_ConfigWnd);
            }
            catch { }
            finally
            {
                Loading = false;
            }
            NICAutoSelect_CheckedChanged(null, null);
            NotifiedIP = SendOwnerIP;
        }

        /// <summary>
        /// This only assigns Settings.Default values. Nothing here writes them to storage.
        /// </summary>
        public void Setting_Save()
        {
            var s = Properties.Settings.Default;
            s.AuthorName_ConfigWnd = AuthorName.Text;
            s.RemoteControlPassword_ConfigWnd = RemoteControlPassword.Text;
            s.UDtalk_ServerRoomName_ConfigWnd = UDtalk_ServerRoomName.Text;
            s.UDtalk_ServerPort_ConfigWnd = UDtalk_ServerPort.Value;
            s.ColorPanel_ConfigWnd = ColorPanel.BackColor;
            s.IPList_ConfigWnd = IPList.Text;
            s.NICAutoSelect_ConfigWnd = NICAutoSelect.Checked;
            s.ExUDPPort_ConfigWnd = ExUDPPort.Value;
            s.MachanWebConnectID_ConfigWnd = MachanWebConnectID.Text;
            s.MachanWebConnectKey_ConfigWnd = MachanWebConnectKey.Text;
            s.IPtalkCh_ConfigWnd = IPtalkCh.SelectedIndex;
            s.IPtalkGroup_ConfigWnd = IPtalkGroup.SelectedIndex;
            s.IPtalk_BroadcastFlag_ConfigWnd = IPtalk_BroadcastFlag.Checked;
            s.LiveTalkGrp1_ConfigWnd = LiveTalkGrp1.SelectedIndex;
            s.LiveTalkGrp2_ConfigWnd = LiveTalkGrp2.SelectedIndex;
            s.WebExtPort_ConfigWnd = WebPortNo.Value;
            s.UseTLSSuport_ConfigWnd = UseTLSSuport.Checked;
            s.certFileName_ConfigWnd = certFileName.Text;
            s.WebFontSize_ConfigWnd = WebFontSize.Text;
            s.WebForeColor_ConfigWnd = WebForeColor.BackColor;
            s.WebBackColor_ConfigWnd = WebBackColor.BackColor;
            s.WebCorrectColor_ConfigWnd = WebCorrectColor.BackColor;
            s.mnu_WebScrollSpeed_ConfigWnd = mnu_WebScrollSpeed.Value;
            s.chk_ShowOnlyMode_ConfigWnd = chk_ShowOnlyMode.Checked;
            s.IRC_ServerURL_ConfigWnd = IRC_ServerURL.Text;
            s.IRC_PortNo_ConfigWnd = IRC_PortNo.Text;
            s.IRC_RoomName_ConfigWnd = IRC_RoomName.Text;
            s.IRC_NickName_ConfigWnd = IRC_NickName.Text;
            s.IRC_UserName_ConfigWnd = IRC_UserName.Text;
            s.IRC_UserPass_ConfigWnd = IRC_UserPass.Text;
            s.DispWordSpaceS_ConfigWnd = DispWordSpaceS.Value;
            s.DispWordSpaceW_ConfigWnd = DispWordSpaceW.Value;
            s.DispLineSpaceS_ConfigWnd = DispLineSpaceS.Value;
            s.DispLineSpaceW_ConfigWnd = DispLineSpaceW.Value;
            s.ScrollSpeed_ConfigWnd = ScrollSpeed.Value;
            s.Disp_PictTrans_ConfigWnd = Disp_PictTrans.Value;
            s.VoiceList_ConfigWnd = VoiceList.SelectedItem?.ToString() ?? "";
            s.mnu_VoiceSpeed_ConfigWnd = mnu_VoiceSpeed.Value;
            s.mnu_VoicePitch_ConfigWnd = mnu_VoicePitch.Value;
            s.mnu_VoiceSilence_ConfigWnd = mnu_VoiceSilence.Value;
        }

        static decimal In(NumericUpDown c, decimal v) => Math.Max(c.Minimum, Math.Min(c.Maximum, v));
        static int In(TrackBar c, int v) => Math.Max(c.Minimum, Math.Min(c.Maximum, v));
        static int In(ComboBox c, int v) => v >= 0 && v < c.Items.Count ? v : 0;

        /// <summary>
        /// The user's name: the lines and the UDtalk library take it from here, and the other members learn it by REGIST UPDATE USER.
        /// </summary>
        public void AuthorName_TextChanged(object sender, EventArgs e)
        {
            UDTalk_NetworkLibrary.UDTalk_NetworkLib.Name = AuthorName.Text;
            if (Loading || MainWindow == null || MainWindow.MyUserID == "") return;
            var c = new JsonConverter();
            c.Item["Method"] = "REGIST";
            c.Item["Mode"] = "UPDATE";
            c.Item["Target"] = "USER";
            c.Item["AuthorID"] = MainWindow.MyUserID;
            c.Item["SenderID"] = MainWindow.MyUserID;
            c.Item["AuthorName"] = AuthorName.Text;
            c.Item["IP"] = SendOwnerIP;
            c.Item["TName"] = "Machan";
            MainCommand_Invoke(c);
        }

        #region ネットワークカード
        static IEnumerable<UnicastIPAddressInformation> V4()
        {
            var l = new List<UnicastIPAddressInformation>();
            try
            {
                foreach (var n in NetworkInterface.GetAllNetworkInterfaces())
                    if (n.OperationalStatus != OperationalStatus.Down)
                        l.AddRange(n.GetIPProperties().UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork));
            }
            catch { }
            return l;
        }

        /// <summary>The broadcast address of the subnet a local address (e.g. 127.0.0.2 on loopback) belongs to; /24 when no card holds it.</summary>
        static string Broadcast(IPAddress ip)
        {
            byte[] b = ip.GetAddressBytes(), mask = { 255, 255, 255, 0 };
            foreach (var a in V4())
            {
                byte[] m = null, x = a.Address.GetAddressBytes();
                try { m = a.IPv4Mask?.GetAddressBytes(); } catch { }
                if (m != null && m[0] == 255 && Enumerable.Range(0, 4).All(i => (x[i] & m[i]) == (b[i] & m[i]))) { mask = m; break; }
            }
            for (int i = 0; i < 4; i++) b[i] |= (byte)~mask[i];
            return new IPAddress(b).ToString();
        }

        private void IPList_TextChanged(object sender, EventArgs e)
        {
            SendOwnerIP = IPAddress.TryParse(IPList.Text.Trim(), out var ip) && ip.AddressFamily == AddressFamily.InterNetwork ? ip.ToString() : null;
            SendOwnerBC = SendOwnerIP == null ? null : Properties.Settings.Default.SendOwnerBC_ConfigWnd != "" ? Properties.Settings.Default.SendOwnerBC_ConfigWnd : Broadcast(ip);
        }

        private void NICAutoSelect_CheckedChanged(object sender, EventArgs e)
        {
            IPList.Enabled = !NICAutoSelect.Checked;
            if (NICAutoSelect.Checked)
                IPList.Text = V4().Select(a => a.Address).FirstOrDefault(a => !IPAddress.IsLoopback(a))?.ToString() ?? "127.0.0.1";
            IPList_TextChanged(null, null);
            if (sender != null) IPList_Commit(null, null);
        }

        /// <summary>A card chosen by the user restarts the lines on it (NETWORK CHANGE IP).</summary>
        private void IPList_Commit(object sender, EventArgs e)
        {
            IPList_TextChanged(null, null);
            if (Loading || SendOwnerIP == NotifiedIP) return;
            NotifiedIP = SendOwnerIP;
            if (MainWindow == null || !MainWindow.IsHandleCreated) return;
            var c = new JsonConverter();
            c.Item["Method"] = "NETWORK";
            c.Item["Mode"] = "CHANGE";
            c.Item["Target"] = "IP";
            MainCommand_Invoke(c);
        }

        private void WebIPList_SelectedIndexChanged(object sender, EventArgs e)
        {
            OpenWebIP = WebIPList.SelectedItem?.ToString();
        }
        #endregion

        private void Color_Click(object sender, EventArgs e)
        {
            var p = (Panel)sender;
            colorDialog1.Color = p.BackColor;
            if (colorDialog1.ShowDialog(this) == DialogResult.OK) p.BackColor = colorDialog1.Color;
        }

        private void Display_ValueChanged(object sender, EventArgs e)
        {
            if (Loading || MainWindow == null || !MainWindow.IsHandleCreated) return;
            var c = new JsonConverter();
            c.Item["Method"] = "DISPLAY";
            c.Item["Mode"] = "RECONFIG";
            MainCommand_Invoke(c);
        }

        #region トークルーム
        public void RoomListUpdate(List<Machan_Comm_UDtalk.ConnectionInfo> rooms, List<Machan_Comm_UDtalk.ConnectionInfo> shared)
        {
            var all = new List<Machan_Comm_UDtalk.ConnectionInfo>();
            if (rooms != null) lock (rooms) all.AddRange(rooms);
            if (shared != null) lock (shared) all.AddRange(shared);
            var sel = RoomList.SelectedItem;
            RoomList.BeginUpdate();
            RoomList.Items.Clear();
            RoomList.Items.AddRange(all.Where(c => c != null).Cast<object>().ToArray());
            if (sel != null && RoomList.Items.Contains(sel)) RoomList.SelectedItem = sel;
            RoomList.EndUpdate();
        }

        private void RoomList_Format(object sender, ListControlConvertEventArgs e)
        {
            var c = (Machan_Comm_UDtalk.ConnectionInfo)e.ListItem;
            e.Value = (c.Url != null ? "[共有] " : "") + c.Name + (string.IsNullOrEmpty(c.Status) ? "" : " (" + c.Status + ")");
        }

        private void RoomList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) JoinRoom_Click(sender, e);
            if (e.KeyCode == Keys.Delete) DelRoom_Click(sender, e);
        }

        private void JoinRoom_Click(object sender, EventArgs e)
        {
            if (RoomList.SelectedItem is Machan_Comm_UDtalk.ConnectionInfo c) cls_UDtalk?.GoJoinRoom(c);
        }

        private void ExitRoom_Click(object sender, EventArgs e)
        {
            cls_UDtalk?.UDTalk_ExitRoom();
        }

        private void DelRoom_Click(object sender, EventArgs e)
        {
            if (RoomList.SelectedItem is Machan_Comm_UDtalk.ConnectionInfo c) cls_UDtalk?.DelList(c);
        }

        /// <summary>Keeps the selected room (or none) as the one joined at start-up (Software\Machan AutoConnect, read by the main window).</summary>
        private void AutoConnectSet_Click(object sender, EventArgs e)
        {
            var j = new JsonConverter();
            var c = RoomList.SelectedItem as Machan_Comm_UDtalk.ConnectionInfo;
            if (c?.RawInfo != null) foreach (var p in c.RawInfo) j.Item[p.Key] = p.Value;
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Machan")) key.SetValue("AutoConnect", j.ToString());
            CommStatus.Text = j.Item.Count > 0 ? "起動時に接続：" + c.Name : "起動時の接続を解除しました";
        }

        /// <summary>Joins the room kept by AutoConnectSet_Click (its raw information) on the UDtalk line.</summary>
        public void AutoConnect(JsonConverter Connect)
        {
            var raw = new Dictionary<string, object>(Connect.Item);
            string name = (string)(raw.ContainsKey("userName") ? raw["userName"] : raw.ContainsKey("name") ? raw["name"] : "");
            var net = new JsonConverter();
            net.Item["Method"] = "NETWORK";
            net.Item["Mode"] = "MODE";
            net.Item["Target"] = "UDtalk";
            MainCommand_Invoke(net);
            cls_UDtalk?.GoJoinRoom(new Machan_Comm_UDtalk.ConnectionInfo { Name = name, DisplayName = name, Status = "", Url = raw.ContainsKey("URL") ? (string)raw["URL"] : null, RawInfo = raw });
        }

        /// <summary>Joins the room a remote command names (NETWORK CONNECT UDtalk ON): by name, talk ID or URL in the list, else a sharing URL.</summary>
        public void ConnectNetwork(string Token)
        {
            if (cls_UDtalk == null || string.IsNullOrEmpty(Token)) return;
            var c = RoomList.Items.Cast<Machan_Comm_UDtalk.ConnectionInfo>().FirstOrDefault(r => r.Name == Token || r.Url == Token
                || (r.RawInfo != null && r.RawInfo.ContainsKey("talkId") && Convert.ToString(r.RawInfo["talkId"]) == Token));
            if (c == null && Token.Contains("://"))
            {
                try
                {
                    var info = UDTalk.RoomTalkOperator.GetSharingTalkInfoFromURL(Token);
                    info["URL"] = Token;
                    info["addressString"] = Token;
                    info["portNo"] = 80;
                    string name = info.ContainsKey("userName") ? Convert.ToString(info["userName"]) : Token;
                    c = new Machan_Comm_UDtalk.ConnectionInfo { Name = name, DisplayName = name, Status = "", Url = Token, RawInfo = info };
                }
                catch (Exception ex)
                {
                    CommStatus.Text = "接続先を取得できません：" + ex.Message;
                }
            }
            if (c != null) cls_UDtalk.GoJoinRoom(c);
        }

        public void DisConnectNetwork()
        {
            cls_UDtalk?.UDTalk_ExitRoom();
        }
        #endregion
    }
}
