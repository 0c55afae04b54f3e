using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_Config_Wnd
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Plain layout: one tab page per area, each a two-column table of label and control.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colorDialog1 = new ColorDialog();
            this.mnu_WindowClose = new ToolStripMenuItem("閉じる", null, this.mnu_WindowClose_Click, "mnu_WindowClose");
            this.PopupMenu = new ContextMenuStrip(this.components);
            this.PopupMenu.Items.Add(this.mnu_WindowClose);
            this.SelectShowPage = new TabControl { Dock = DockStyle.Fill };
            this.UDtalkTab = new TabControl { Dock = DockStyle.Fill };
            this.tp_RoomList = new TabPage("ルーム一覧");
            this.CommStatus = new TextBox { Dock = DockStyle.Bottom, ReadOnly = true };

            // 0: UDトーク (the escort selects this page and the room list by index)
            var udtalk = new TabPage("UDトーク");
            udtalk.Controls.Add(this.UDtalkTab);
            this.SelectShowPage.TabPages.Add(udtalk);
            this.UDtalkTab.TabPages.Add(this.tp_RoomList);
            this.RoomList = new ListBox { Dock = DockStyle.Fill, FormattingEnabled = true, IntegralHeight = false };
            this.RoomList.Format += this.RoomList_Format;
            this.RoomList.DoubleClick += this.JoinRoom_Click;
            this.RoomList.KeyDown += this.RoomList_KeyDown;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(Button("入室", this.JoinRoom_Click));
            buttons.Controls.Add(Button("退室", this.ExitRoom_Click));
            buttons.Controls.Add(Button("リストから削除", this.DelRoom_Click));
            buttons.Controls.Add(Button("起動時に接続", this.AutoConnectSet_Click));
            this.tp_RoomList.Controls.Add(this.RoomList);
            this.tp_RoomList.Controls.Add(buttons);
            var t = Page(this.UDtalkTab, "設定");
            this.UDtalk_ServerRoomName = Row(t, "サーバーのルーム名", new TextBox());
            this.tb_InvitateUserID = Row(t, "招待用ユーザーID", new TextBox { ReadOnly = true });
            this.ColorPanel = Row(t, "吹き出しの色", ColorBox(Color.LightYellow));

            // 1: ユーザー
            t = Page(this.SelectShowPage, "ユーザー");
            this.AuthorName = Row(t, "名前", new TextBox());
            this.AuthorName.TextChanged += this.AuthorName_TextChanged;
            this.RemoteControlPassword = Row(t, "遠隔操作パスワード", new TextBox { UseSystemPasswordChar = true });

            // 2: ネットワーク・回線
            t = Page(this.SelectShowPage, "ネットワーク");
            var server = Group(t, "ネットワークカード・サーバー", this.ServerParam = new GroupBox());
            this.NICAutoSelect = Row(server, "", new CheckBox { Text = "自動で選ぶ", AutoSize = true, Checked = true });
            this.NICAutoSelect.CheckedChanged += this.NICAutoSelect_CheckedChanged;
            this.IPList = Row(server, "IPアドレス", new ComboBox { DropDownStyle = ComboBoxStyle.DropDown });
            this.IPList.TextChanged += this.IPList_TextChanged;
            this.IPList.SelectedIndexChanged += this.IPList_Commit;
            this.IPList.Validated += this.IPList_Commit;
            this.UDtalk_ServerPort = Row(server, "ルームサーバーのポート", Number(1, 65535, 9999));
            this.ExUDPPort = Row(t, "外部UDPポート", Number(1, 65535, 50100));
            this.MachanWebConnectID = Row(t, "まあちゃんWeb ID", new TextBox());
            this.MachanWebConnectKey = Row(t, "まあちゃんWeb キー", new TextBox { UseSystemPasswordChar = true });

            // 3: LiveTalk
            t = Page(this.SelectShowPage, "LiveTalk");
            this.LiveTalkGrp1 = Row(t, "グループ(239.0.x.-)", List(Enumerable.Range(1, 254).Select(i => i.ToString())));
            this.LiveTalkGrp2 = Row(t, "グループ(239.0.-.x)", List(Enumerable.Range(1, 254).Select(i => i.ToString())));

            // 4: Web配信
            t = Page(this.SelectShowPage, "Web配信");
            this.WebIPList = Row(t, "ルーターのIP", List(new string[0]));
            this.WebIPList.SelectedIndexChanged += this.WebIPList_SelectedIndexChanged;
            this.WebPortNo = Row(t, "ポート", Number(1, 65535, 8080));
            this.UseTLSSuport = Row(t, "", new CheckBox { Text = "TLS(https)をつかう", AutoSize = true });
            this.certFileName = Row(t, "証明書ファイル", new TextBox());
            this.WebFontSize = Row(t, "文字サイズ", new TextBox { Text = "24" });
            this.WebForeColor = Row(t, "文字色", ColorBox(Color.White));
            this.WebBackColor = Row(t, "背景色", ColorBox(Color.Black));
            this.WebCorrectColor = Row(t, "修正中の色", ColorBox(Color.DarkOrange));
            this.mnu_WebScrollSpeed = Row(t, "スクロール時間", Track(0, 5000, 1000, 500));
            this.chk_ShowOnlyMode = Row(t, "", new CheckBox { Text = "スクロールバーを隠す", AutoSize = true });
            this.AliveIPList = Row(t, "公開中のURL", new ListBox { Height = 60 });

            // 5: IRC
            t = Page(this.SelectShowPage, "IRC");
            this.IRC_ServerURL = Row(t, "サーバー", new TextBox());
            this.IRC_PortNo = Row(t, "ポート", new TextBox { Text = "6667" });
            this.IRC_RoomName = Row(t, "チャンネル", new TextBox());
            this.IRC_NickName = Row(t, "ニックネーム", new TextBox());
            this.IRC_UserName = Row(t, "ユーザー名", new TextBox());
            this.IRC_UserPass = Row(t, "パスワード", new TextBox { UseSystemPasswordChar = true });
            this.IRC_Status = Row(t, "状態", new TextBox { ReadOnly = true });

            // 6: 表示
            t = Page(this.SelectShowPage, "表示");
            this.DispWordSpaceS = Row(t, "文字間(標準)", Number(0, 10, 0.1m, 1));
            this.DispWordSpaceW = Row(t, "文字間(ワイド)", Number(0, 10, 0.1m, 1));
            this.DispLineSpaceS = Row(t, "行間(標準)", Number(0, 10, 1.2m, 1));
            this.DispLineSpaceW = Row(t, "行間(ワイド)", Number(0, 10, 1.2m, 1));
            this.ScrollSpeed = Row(t, "スクロール速度", Number(1, 100, 3));
            this.Disp_PictTrans = Row(t, "背景画像の透過(%)", Number(0, 100, 100));
            foreach (var n in new[] { this.DispWordSpaceS, this.DispWordSpaceW, this.DispLineSpaceS, this.DispLineSpaceW, this.ScrollSpeed, this.Disp_PictTrans })
                n.ValueChanged += this.Display_ValueChanged;

            // 7: IPtalk (the escort selects this page by index)
            t = Page(this.SelectShowPage, "IPtalk");
            this.IPtalkCh = Row(t, "チャンネル", List(Enumerable.Range(1, 10).Select(i => i.ToString())));
            this.IPtalkGroup = Row(t, "グループ", List(Enumerable.Range(1, 9).Select(i => "グループ" + i)));
            this.IPtalk_BroadcastFlag = Row(t, "", new CheckBox { Text = "全員から受け取る(ブロードキャスト)", AutoSize = true });

            // 8: 音声
            t = Page(this.SelectShowPage, "音声");
            var voice = Group(t, "読み上げ", this.VoiceActorSel = new GroupBox());
            this.VoiceList = Row(voice, "声", List(new string[0]));
            this.mnu_VoiceSpeed = Row(voice, "速さ", Track(-20, 20, 0, 5));
            this.mnu_VoicePitch = Row(voice, "高さ", Track(-20, 20, 0, 5));
            this.mnu_VoiceSilence = Row(voice, "間(ms)", Track(0, 2000, 0, 250));

            this.ClientSize = new Size(380, 520);
            this.Controls.Add(this.SelectShowPage);
            this.Controls.Add(this.CommStatus);
            this.ContextMenuStrip = this.PopupMenu;
            this.Name = "Machan_Config_Wnd";
            this.Text = "設定";
            this.TabText = "設定";
            this.FormClosing += this.Machan_Config_Wnd_FormClosing;
        }

        static TableLayoutPanel Table() => new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };

        static TableLayoutPanel Page(TabControl tabs, string text)
        {
            var page = new TabPage(text) { AutoScroll = true };
            var t = Table();
            page.Controls.Add(t);
            tabs.TabPages.Add(page);
            return t;
        }

        static TableLayoutPanel Group(TableLayoutPanel t, string text, GroupBox g)
        {
            var inner = Table();
            g.Text = text;
            g.AutoSize = true;
            g.Dock = DockStyle.Top;
            g.Controls.Add(inner);
            t.Controls.Add(g);
            t.SetColumnSpan(g, 2);
            return inner;
        }

        static T Row<T>(TableLayoutPanel t, string label, T c) where T : Control
        {
            t.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            if (!(c is CheckBox) && !(c is Panel)) c.Width = 190;
            t.Controls.Add(c);
            return c;
        }

        static Button Button(string text, EventHandler click)
        {
            var b = new Button { Text = text, AutoSize = true };
            b.Click += click;
            return b;
        }

        Panel ColorBox(Color c)
        {
            var p = new Panel { BackColor = c, BorderStyle = BorderStyle.FixedSingle, Size = new Size(60, 20), Cursor = Cursors.Hand };
            p.Click += this.Color_Click;
            return p;
        }

        static NumericUpDown Number(decimal min, decimal max, decimal value, int places = 0) =>
            new NumericUpDown { Minimum = min, Maximum = max, Value = value, DecimalPlaces = places, Increment = places > 0 ? 0.1m : 1 };

        static TrackBar Track(int min, int max, int value, int tick) =>
            new TrackBar { Minimum = min, Maximum = max, Value = value, TickFrequency = tick, LargeChange = tick, SmallChange = Math.Max(1, tick / 5), AutoSize = false, Height = 30 };

        static ComboBox List(System.Collections.Generic.IEnumerable<string> items)
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            c.Items.AddRange(items.Cast<object>().ToArray());
            if (c.Items.Count > 0) c.SelectedIndex = 0;
            return c;
        }

        private ColorDialog colorDialog1;
        private ContextMenuStrip PopupMenu;
        private ToolStripMenuItem mnu_WindowClose;
        public TabControl SelectShowPage, UDtalkTab;
        public TabPage tp_RoomList;
        public ListBox RoomList, AliveIPList;
        public TextBox AuthorName, RemoteControlPassword, tb_InvitateUserID, UDtalk_ServerRoomName, MachanWebConnectID, MachanWebConnectKey,
            IRC_NickName, IRC_PortNo, IRC_RoomName, IRC_ServerURL, IRC_Status, IRC_UserName, IRC_UserPass, certFileName, WebFontSize, CommStatus;
        public ComboBox IPList, WebIPList, IPtalkCh, IPtalkGroup, LiveTalkGrp1, LiveTalkGrp2, VoiceList;
        public NumericUpDown DispLineSpaceS, DispLineSpaceW, DispWordSpaceS, DispWordSpaceW, Disp_PictTrans, ExUDPPort, ScrollSpeed, WebPortNo, UDtalk_ServerPort;
        public TrackBar mnu_WebScrollSpeed, mnu_VoicePitch, mnu_VoiceSilence, mnu_VoiceSpeed;
        public CheckBox IPtalk_BroadcastFlag, NICAutoSelect, UseTLSSuport, chk_ShowOnlyMode;
        public Panel ColorPanel, WebBackColor, WebCorrectColor, WebForeColor;
        public GroupBox ServerParam, VoiceActorSel;
    }
}
