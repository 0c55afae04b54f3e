using System;
using System.Windows.Forms;

namespace Minovel
{
    partial class Machan_MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel { Name = "dockPanel1", Dock = DockStyle.Fill, Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme() };
            this.notifyIcon1 = new NotifyIcon(this.components) { Text = "まあちゃん", Icon = System.Drawing.SystemIcons.Application };
            this.notifyIcon1.Click += new EventHandler(this.notifyIcon1_Click);
            this.StartupTimer = new Timer(this.components) { Interval = 500 };
            this.StartupTimer.Tick += new EventHandler(this.StartupTimer_Tick);
            this.HeartbeatUpdate = new Timer(this.components) { Interval = 1000 };
            this.HeartbeatUpdate.Tick += new EventHandler(this.HeartbeatUpdate_Tick);
            this.ScrollTimer = new Timer(this.components) { Interval = 100, Enabled = true };
            this.ScrollTimer.Tick += new EventHandler(this.ScrollTimer_Tick);
            this.ScrollWaitTimer = new Timer(this.components) { Interval = 3000 };
            this.ScrollWaitTimer.Tick += new EventHandler(this.ScrollWaitTimer_Tick);
            this.openLog = new OpenFileDialog { Filter = "テキストファイル(*.txt)|*.txt|すべてのファイル(*.*)|*.*" };
            this.saveLog = new SaveFileDialog { Filter = "テキストファイル(*.txt)|*.txt|すべてのファイル(*.*)|*.*" };
            this.openMcs = new OpenFileDialog { Filter = "設定ファイル(*.mcs)|*.mcs" };
            this.saveMcs = new SaveFileDialog { Filter = "設定ファイル(*.mcs)|*.mcs" };
            this.openMws = new OpenFileDialog { Filter = "レイアウトファイル(*.mws)|*.mws" };
            this.saveMws = new SaveFileDialog { Filter = "レイアウトファイル(*.mws)|*.mws" };
            this.savePDF = new SaveFileDialog { Filter = "PDFファイル(*.pdf)|*.pdf" };
            this.statusStrip1 = new StatusStrip { Name = "statusStrip1" };
            this.mnu_MainMenu = new MenuStrip { Name = "mnu_MainMenu" };
            this.mnu_MainMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();

            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.MemStatus = new ToolStripStatusLabel("メモリ使用") { Name = "MemStatus" },
                this.CommStatus = new ToolStripStatusLabel("未接続") { Name = "CommStatus" },
                this.InputModeLabel = new ToolStripStatusLabel("送信モード：即時表示（通常入力）") { Name = "InputModeLabel" },
                this.StartupConnectLabel = new ToolStripStatusLabel { Name = "StartupConnectLabel" },
                this.TeamRemainTime = new ToolStripStatusLabel { Name = "TeamRemainTime", DoubleClickEnabled = true } });
            this.TeamRemainTime.Click += new EventHandler(this.TeamRemainTime_Click);
            this.TeamRemainTime.DoubleClick += new EventHandler(this.TeamRemainTime_DoubleClick);

            this.mnu_File = new ToolStripMenuItem("ファイル(&F)") { Name = "mnu_File" };
            this.mnu_File.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_Log_New = new ToolStripMenuItem("新規ログ(&N)", null, this.mnu_Log_New_Click, "mnu_Log_New"),
                this.mnu_Log_Open = new ToolStripMenuItem("ログを開く(&O)...", null, this.mnu_Log_Open_Click, "mnu_Log_Open"),
                this.mnu_Log_Save = new ToolStripMenuItem("ログを上書き保存(&S)", null, this.mnu_Log_Save_Click, "mnu_Log_Save"),
                this.mnu_Log_SaveAs = new ToolStripMenuItem("名前を付けてログを保存(&A)...", null, this.mnu_Log_SaveAs_Click, "mnu_Log_SaveAs"),
                this.mnu_SavePDF = new ToolStripMenuItem("PDFで保存...", null, this.mnu_SavePDF_Click, "mnu_SavePDF"),
                this.mnu_SaveWord = new ToolStripMenuItem("Wordへ転送", null, this.mnu_SaveWord_Click, "mnu_SaveWord"),
                this.mnu_ShowMSWord = new ToolStripMenuItem("Word：画面に表示して転送") { Name = "mnu_ShowMSWord", CheckOnClick = true },
                this.mnu_MSWord_NoRubi = new ToolStripMenuItem("Word：ルビを付けない") { Name = "mnu_MSWord_NoRubi", CheckOnClick = true },
                this.mnu_MSWord_Plastic = new ToolStripMenuItem("Word：句点で改行する") { Name = "mnu_MSWord_Plastic", CheckOnClick = true },
                this.mnu_PrintAt = new ToolStripMenuItem("表示を印刷", null, this.mnu_PrintAt_Click, "mnu_PrintAt"),
                new ToolStripSeparator(),
                this.LoadConfigSetting = new ToolStripMenuItem("設定を読み込む...", null, this.LoadConfigSetting_Click, "LoadConfigSetting"),
                this.SaveConfigSetting = new ToolStripMenuItem("設定を保存...", null, this.SaveConfigSetting_Click, "SaveConfigSetting"),
                this.SaveStartupConfiguration = new ToolStripMenuItem("現在の設定を初期設定にする", null, this.SaveStartupConfiguration_Click, "SaveStartupConfiguration"),
                this.InitConfiguration = new ToolStripMenuItem("設定を導入時の状態に戻す", null, this.InitConfiguration_Click, "InitConfiguration"),
                new ToolStripSeparator(),
                this.OpenFolder_Log = new ToolStripMenuItem("ログフォルダを開く", null, this.OpenFolder_Log_Click, "OpenFolder_Log"),
                this.mnu_LogPause = new ToolStripMenuItem("ログ記録を一時停止", null, this.mnu_LogPause_Click, "mnu_LogPause"),
                this.mnu_Cleanup = new ToolStripMenuItem("クリーンアップ（ログ削除）", null, this.mnu_Cleanup_Click, "mnu_Cleanup"),
                new ToolStripSeparator(),
                this.mnu_CloseApp = new ToolStripMenuItem("終了(&X)", null, this.mnu_CloseApp_Click, "mnu_CloseApp") });

            // Tag = the window's class name: WindowMenuUpdate checks the items of the shown windows.
            this.mnu_Window = new ToolStripMenuItem("ウィンドウ(&W)") { Name = "mnu_Window" };
            this.mnu_Window.DropDownOpening += new EventHandler(this.mnu_Window_DropDownOpening);
            this.mnu_Window.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_Config = new ToolStripMenuItem("設定", null, this.mnu_Config_Click, "mnu_Config") { Tag = "Machan_Config_Wnd" },
                this.mnu_DisplayWnd = new ToolStripMenuItem("表示", null, this.mnu_DisplayWnd_Click, "mnu_DisplayWnd") { Tag = "Machan_DisplayWnd" },
                this.mnu_SubMonitor = new ToolStripMenuItem("サブモニタ", null, this.mnu_SubMonitor_Click, "mnu_SubMonitor") { Tag = "Machan_SubMonDisp" },
                this.mnu_InputWnd = new ToolStripMenuItem("入力", null, this.mnu_InputWnd_Click, "mnu_InputWnd") { Tag = "Machan_InputWnd" },
                this.mnu_PartnerWnd = new ToolStripMenuItem("入力者一覧", null, this.mnu_PartnerWnd_Click, "mnu_PartnerWnd") { Tag = "Machan_PartnerWnd" },
                this.mnu_RespeakCorrectWnd = new ToolStripMenuItem("修正", null, this.mnu_RespeakCorrectWnd_Click, "mnu_RespeakCorrectWnd") { Tag = "Machan_Respeak_Correct" },
                this.mnu_Notepad = new ToolStripMenuItem("原稿エディタ", null, this.mnu_Notepad_Click, "mnu_Notepad") { Tag = "Machan_RollEditWnd" },
                this.mnu_Caption = new ToolStripMenuItem("字幕", null, this.mnu_Caption_Click, "mnu_Caption") { Tag = "Machan_Caption" },
                this.mnu_Message = new ToolStripMenuItem("メッセージ", null, this.mnu_Message_Click, "mnu_Message") { Tag = "Machan_MessageWnd" },
                this.mnu_Alert = new ToolStripMenuItem("アラート", null, this.mnu_Alert_Click, "mnu_Alert") { Tag = "Machan_AlertMessage" },
                this.mnu_Wordmap = new ToolStripMenuItem("単語リスト", null, this.mnu_Wordmap_Click, "mnu_Wordmap") { Tag = "Machan_WordList" },
                this.mnu_WordSense = new ToolStripMenuItem("用語の意味", null, this.mnu_WordSense_Click, "mnu_WordSense") { Tag = "Machan_WordSense" },
                this.mnu_Handwrite = new ToolStripMenuItem("手書き", null, this.mnu_Handwrite_Click, "mnu_Handwrite") { Tag = "Machan_TegakiWnd" },
                this.mnu_VoiceControl = new ToolStripMenuItem("音声認識コントロール", null, this.mnu_VoiceControl_Click, "mnu_VoiceControl") { Tag = "Machan_Input_Audio_Controls" },
                this.mnu_VoiceQue = new ToolStripMenuItem("読み上げ待ち", null, this.mnu_VoiceQue_Click, "mnu_VoiceQue") { Tag = "Machan_VoiceQue" },
                this.mnu_Playback = new ToolStripMenuItem("発言再生", null, this.mnu_Playback_Click, "mnu_Playback") { Tag = "Machan_Playback" },
                this.mnu_MediaPlayer = new ToolStripMenuItem("メディアプレイヤー", null, this.mnu_MediaPlayer_Click, "mnu_MediaPlayer") { Tag = "Machan_MediaPlayer" },
                this.mnu_RollMonIPtalk = new ToolStripMenuItem("原稿モニタ（IPtalk）", null, this.mnu_RollMonIPtalk_Click, "mnu_RollMonIPtalk") { Tag = "Machan_RollMonIPtalk" },
                this.mnu_QRcode = new ToolStripMenuItem("QRコード", null, this.mnu_QRcode_Click, "mnu_QRcode") { Tag = "Machan_QRcode" },
                this.mnu_ShowTeropLine = new ToolStripMenuItem("テロップ1行表示", null, this.mnu_ShowTeropLine_Click, "mnu_ShowTeropLine") { Tag = "Machan_OnelineShow" },
                this.mnu_FileListWnd = new ToolStripMenuItem("ファイル一覧", null, this.mnu_FolderList_Click, "mnu_FileListWnd") { Tag = "Machan_FileListControl" },
                this.mnu_FilePreview = new ToolStripMenuItem("ファイルプレビュー", null, this.mnu_FilePreview_Click, "mnu_FilePreview") { Tag = "Machan_Preview" },
                this.mnu_ScriptWnd = new ToolStripMenuItem("スクリプト", null, this.mnu_ScriptWnd_Click, "mnu_ScriptWnd") { Tag = "Machan_ScriptWnd" },
                this.mnu_RubiDicFix = new ToolStripMenuItem("ルビ辞書修正", null, this.mnu_RubiDicFix_Click, "mnu_RubiDicFix") { Tag = "Machan_MecabResultFix" },
                this.mnu_NetworkSpeed = new ToolStripMenuItem("通信速度", null, this.mnu_NetworkSpeed_Click, "mnu_NetworkSpeed") { Tag = "Machan_PingForm" },
                this.mnu_TraceLog = new ToolStripMenuItem("トレースログ", null, this.mnu_TraceLog_Click, "mnu_TraceLog") { Tag = "Machan_TraceLogWnd" },
                this.mnu_Debug = new ToolStripMenuItem("データ管理（デバッグ）", null, this.mnu_Debug_Click, "mnu_Debug") { Tag = "Machan_DataManage" } });

            // The presets found beside the exe are added below these items at start.
            this.mnu_Layout = new ToolStripMenuItem("レイアウト(&L)") { Name = "mnu_Layout" };
            this.mnu_Layout.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_InitLayout = new ToolStripMenuItem("標準", null, this.mnu_InitLayout_Click, "mnu_InitLayout"),
                this.mnu_UDtalkLayout = new ToolStripMenuItem("UDトーク向け", null, this.mnu_UDtalkLayout_Click, "mnu_UDtalkLayout"),
                this.mnu_IPtalkLayout = new ToolStripMenuItem("IPtalk向け", null, this.mnu_IPtalkLayout_Click, "mnu_IPtalkLayout"),
                this.mnu_CaptionLayout = new ToolStripMenuItem("字幕向け", null, this.mnu_CaptionLayout_Click, "mnu_CaptionLayout"),
                this.mnu_BraillLayout = new ToolStripMenuItem("点字向け", null, this.mnu_BraillLayout_Click, "mnu_BraillLayout"),
                this.mnu_TextEditLayout = new ToolStripMenuItem("原稿編集向け", null, this.mnu_TextEditLayout_Click, "mnu_TextEditLayout"),
                this.mnu_FixedLayout = new ToolStripMenuItem("固定表示向け", null, this.mnu_FixedLayout_Click, "mnu_FixedLayout"),
                this.mnu_Preset_UDtalkConfig = new ToolStripMenuItem("UDトーク用プリセット", null, this.mnu_Preset_UDtalkConfig_Click, "mnu_Preset_UDtalkConfig"),
                new ToolStripSeparator(),
                this.mnu_LockLayout = new ToolStripMenuItem("レイアウトを固定", null, this.mnu_LockLayout_Click, "mnu_LockLayout"),
                this.mnu_LoadWindowSetting = new ToolStripMenuItem("レイアウトを読み込む...", null, this.mnu_LoadWindowSetting_Click, "mnu_LoadWindowSetting"),
                this.mnu_SaveLayoutSetting = new ToolStripMenuItem("レイアウトを保存...", null, this.mnu_SaveLayoutSetting_Click, "mnu_SaveLayoutSetting"),
                this.mnu_SaveLayoutStartup = new ToolStripMenuItem("現在のレイアウトを起動時のレイアウトにする", null, this.mnu_SaveLayoutSetting_Click, "mnu_SaveLayoutStartup"),
                new ToolStripSeparator() });

            // The lines: one handler, switching on the item's Name.
            this.mnu_Comm = new ToolStripMenuItem("通信(&C)") { Name = "mnu_Comm" };
            this.mnu_Comm.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_Standalone = new ToolStripMenuItem("スタンドアロン", null, this.mnu_CommLineSelect_Click, "mnu_Standalone"),
                this.mnu_UDtalk = new ToolStripMenuItem("UDトーク", null, this.mnu_CommLineSelect_Click, "mnu_UDtalk"),
                this.mnu_UDcast = new ToolStripMenuItem("UDキャスト", null, this.mnu_CommLineSelect_Click, "mnu_UDcast"),
                this.mnu_Machan2015 = new ToolStripMenuItem("まあちゃん2015", null, this.mnu_CommLineSelect_Click, "mnu_Machan2015"),
                this.mnu_Machan20 = new ToolStripMenuItem("まあちゃん2.0", null, this.mnu_CommLineSelect_Click, "mnu_Machan20"),
                this.mnu_Machan30 = new ToolStripMenuItem("まあちゃん3.0", null, this.mnu_CommLineSelect_Click, "mnu_Machan30"),
                this.mnu_MachanWeb = new ToolStripMenuItem("まあちゃんWeb", null, this.mnu_CommLineSelect_Click, "mnu_MachanWeb"),
                this.mnu_IPtalk = new ToolStripMenuItem("IPtalk", null, this.mnu_CommLineSelect_Click, "mnu_IPtalk"),
                this.mnu_MITAVIAWeb = new ToolStripMenuItem("MITAVIA Web", null, this.mnu_CommLineSelect_Click, "mnu_MITAVIAWeb"),
                this.mnu_LiveTalk = new ToolStripMenuItem("LiveTalk", null, this.mnu_CommLineSelect_Click, "mnu_LiveTalk"),
                new ToolStripSeparator(),
                this.mnu_ExUDP = new ToolStripMenuItem("外部UDP連携", null, this.mnu_ExUDP_Click, "mnu_ExUDP"),
                this.mnu_IRC = new ToolStripMenuItem("IRC出力", null, this.mnu_IRC_Click, "mnu_IRC"),
                this.mnu_HttpServer = new ToolStripMenuItem("Web配信を許可（HTTPサーバー）", null, this.mnu_HttpServer_Click, "mnu_HttpServer"),
                this.mnu_InternetSupport = new ToolStripMenuItem("インターネット配信（UPnP）", null, this.mnu_InternetSupport_Click, "mnu_InternetSupport"),
                this.mnu_ExamInput = new ToolStripMenuItem("ツール用ポート（ws://localhost:50000）", null, this.mnu_ExamInput_Click, "mnu_ExamInput") });

            // The server modes: one handler, comparing the sender with the items.
            this.mnu_Server = new ToolStripMenuItem("サーバー(&S)") { Name = "mnu_Server" };
            this.mnu_Server.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_UDtalkServerMode = new ToolStripMenuItem("UDトーク サーバー", null, this.mnu_CallServerExecute, "mnu_UDtalkServerMode") { Enabled = false },
                this.mnu_UDcastServerMode = new ToolStripMenuItem("UDキャスト サーバー", null, this.mnu_CallServerExecute, "mnu_UDcastServerMode"),
                this.mnu_Machan2015ServerMode = new ToolStripMenuItem("まあちゃん2015 サーバー", null, this.mnu_CallServerExecute, "mnu_Machan2015ServerMode"),
                this.mnu_UDServerMode = new ToolStripMenuItem("まあちゃん サーバー", null, this.mnu_CallServerExecute, "mnu_UDServerMode") });

            this.mnu_TTS = new ToolStripMenuItem("音声(&V)") { Name = "mnu_TTS" };
            this.mnu_TTS.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_VoiceInput = new ToolStripMenuItem("音声入力", null, new ToolStripItem[] {
                    this.mnu_VI_None = new ToolStripMenuItem("なし", null, this.mnu_VI_None_Click, "mnu_VI_None") { Checked = true },
                    this.mnu_VI_Windows = new ToolStripMenuItem("Windows音声認識", null, this.mnu_VI_None_Click, "mnu_VI_Windows"),
                    this.mnu_VI_Amivoice = new ToolStripMenuItem("AmiVoice", null, this.mnu_VI_None_Click, "mnu_VI_Amivoice") }) { Name = "mnu_VoiceInput" },
                this.mnu_VoiceOutput = new ToolStripMenuItem("音声出力", null, new ToolStripItem[] {
                    this.mnu_VO_None = new ToolStripMenuItem("なし", null, this.mnu_VO_None_Click, "mnu_VO_None") { Checked = true },
                    this.mnu_VO_Windows = new ToolStripMenuItem("Windows音声合成", null, this.mnu_VO_None_Click, "mnu_VO_Windows"),
                    this.mnu_VO_NVDA = new ToolStripMenuItem("NVDA", null, this.mnu_VO_None_Click, "mnu_VO_NVDA"),
                    this.mnu_VO_PCtalker = new ToolStripMenuItem("PC-Talker", null, this.mnu_VO_None_Click, "mnu_VO_PCtalker") }) { Name = "mnu_VoiceOutput" },
                this.mnu_BrailleOutput = new ToolStripMenuItem("点字出力", null, new ToolStripItem[] {
                    this.mnu_PD_None = new ToolStripMenuItem("なし", null, this.mnu_PD_None_Click, "mnu_PD_None") { Checked = true },
                    this.mnu_PD_NVDA = new ToolStripMenuItem("NVDA", null, this.mnu_PD_None_Click, "mnu_PD_NVDA") }) { Name = "mnu_BrailleOutput" },
                new ToolStripSeparator(),
                this.mnu_EscortNVDA = new ToolStripMenuItem("NVDAエスコートモード", null, this.mnu_EscortNVDA_Click, "mnu_EscortNVDA"),
                this.mnu_EscortPCtalker = new ToolStripMenuItem("PC-Talkerエスコートモード", null, this.mnu_EscortPCtalker_Click, "mnu_EscortPCtalker") });

            this.mnu_Option = new ToolStripMenuItem("オプション(&O)") { Name = "mnu_Option" };
            this.mnu_Option.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_ViewMode = new ToolStripMenuItem("閲覧モード（編集しない）", null, this.mnu_ViewMode_Click, "mnu_ViewMode") { CheckOnClick = true },
                this.mnu_DisabledPopup = new ToolStripMenuItem("通知ポップアップを出さない", null, this.mnu_DisabledPopup_Click, "mnu_DisabledPopup") { CheckOnClick = true },
                new ToolStripSeparator(),
                this.mnu_KakuteiSend = new ToolStripMenuItem("確定文を送る") { Name = "mnu_KakuteiSend", CheckOnClick = true, Checked = true },
                this.mnu_SendingEditingText = new ToolStripMenuItem("未確定文を送る") { Name = "mnu_SendingEditingText", CheckOnClick = true },
                this.mnu_SendingEditingRubi = new ToolStripMenuItem("未確定文にもルビを付ける") { Name = "mnu_SendingEditingRubi", CheckOnClick = true },
                this.mnu_FixStringOnly = new ToolStripMenuItem("確定文のみ表示", null, this.mnu_FixStringOnly_Click, "mnu_FixStringOnly") { CheckOnClick = true },
                new ToolStripSeparator(),
                this.mnu_AutoRubi = new ToolStripMenuItem("自動ルビ") { Name = "mnu_AutoRubi", CheckOnClick = true },
                this.mnu_RubiPriorityforUDtalk = new ToolStripMenuItem("UDトークのルビを優先") { Name = "mnu_RubiPriorityforUDtalk", CheckOnClick = true },
                this.mnu_Emphasis_FixedPoint = new ToolStripMenuItem("確定箇所を強調") { Name = "mnu_Emphasis_FixedPoint", CheckOnClick = true },
                this.mnu_Emphasis_Kanji = new ToolStripMenuItem("漢字を強調（太字・斜体）") { Name = "mnu_Emphasis_Kanji", CheckOnClick = true },
                this.mnu_TokenWrite_Trans = new ToolStripMenuItem("送信文を分かち書き") { Name = "mnu_TokenWrite_Trans", CheckOnClick = true },
                this.mnu_TokenWrite_Recv = new ToolStripMenuItem("受信文を分かち書き") { Name = "mnu_TokenWrite_Recv", CheckOnClick = true },
                this.mnu_TokenWrite_Adv = new ToolStripMenuItem("分かち書きを単語単位にする") { Name = "mnu_TokenWrite_Adv", CheckOnClick = true },
                this.mnu_PictSendtoPrev = new ToolStripMenuItem("手書き画像をプレビューに送る") { Name = "mnu_PictSendtoPrev", CheckOnClick = true },
                new ToolStripSeparator(),
                this.mnu_OriginLangView = new ToolStripMenuItem("原文を表示", null, this.mnui_OriginLangView_Click, "mnu_OriginLangView") { Checked = true },
                this.mnu_TransrateView = new ToolStripMenuItem("翻訳文を表示", null, this.mnu_TransrateView_Click, "mnu_TransrateView"),
                this.mnu_SelectLCID = new ToolStripComboBox("mnu_SelectLCID") { DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "翻訳言語" } });
            this.mnu_KakuteiSend.CheckedChanged += new EventHandler(this.mnu_KakuteiSend_CheckedChanged);
            this.mnu_Emphasis_FixedPoint.CheckedChanged += new EventHandler(this.ChangeRubiFixedMode);
            this.mnu_Emphasis_Kanji.CheckedChanged += new EventHandler(this.ChangeRubiFixedMode);

            this.mnu_Scroll = new ToolStripMenuItem("スクロール(&R)") { Name = "mnu_Scroll" };
            this.mnu_Scroll.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_AutoScroll = new ToolStripMenuItem("自動スクロール") { Name = "mnu_AutoScroll", CheckOnClick = true },
                this.mnu_ScrollPause = new ToolStripMenuItem("一時停止") { Name = "mnu_ScrollPause", CheckOnClick = true },
                new ToolStripSeparator(),
                this.mnu_Up_Line = new ToolStripMenuItem("1行上へ", null, this.mnu_Up_Line_Click, "mnu_Up_Line"),
                this.mnu_Down_Line = new ToolStripMenuItem("1行下へ", null, this.mnu_Down_Line_Click, "mnu_Down_Line"),
                this.mnu_Up_Page = new ToolStripMenuItem("1頁上へ", null, this.mnu_Up_Page_Click, "mnu_Up_Page"),
                this.mnu_Down_Page = new ToolStripMenuItem("1頁下へ", null, this.mnu_Down_Page_Click, "mnu_Down_Page"),
                new ToolStripSeparator(),
                this.mmu_Flash = new ToolStripMenuItem("表示をフラッシュ", null, this.mmu_Flash_Click, "mmu_Flash") });

            // The launchers of the helper programs beside the exe.
            this.mnu_Extention = new ToolStripMenuItem("拡張(&X)") { Name = "mnu_Extention" };
            this.mnu_Extention.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_AutoSumamry = new ToolStripMenuItem("自動要約", null, this.mnu_AutoSumamry_Click, "mnu_AutoSumamry"),
                this.mnu_DataMining = new ToolStripMenuItem("データマイニング", null, this.mnu_DataMining_Click, "mnu_DataMining"),
                this.mnu_MITAVIAPort = new ToolStripMenuItem("MITAVIAポート", null, this.mnu_MITAVIAPort_Click, "mnu_MITAVIAPort"),
                this.mnu_TransChatwork = new ToolStripMenuItem("Chatwork転送", null, this.mnu_TransChatwork_Click, "mnu_TransChatwork"),
                this.mnu_UDPif = new ToolStripMenuItem("UDPインターフェース", null, this.mnu_UDPif_Click, "mnu_UDPif"),
                this.mnu_VoiceStack = new ToolStripMenuItem("音声スタック", null, this.mnu_VoiceStack_Click, "mnu_VoiceStack"),
                this.mnu_TransJulius = new ToolStripMenuItem("Julius転送", null, this.mnu_TransJulius_Click, "mnu_TransJulius"),
                new ToolStripSeparator(),
                this.mnu_TransGoogleTranslate = new ToolStripMenuItem("Google翻訳転送", null, this.mnu_TransGoogleTranslate_Click, "mnu_TransGoogleTranslate"),
                this.mnu_PostSlack = new ToolStripMenuItem("Slack投稿", null, this.mnu_PostSlack_Click, "mnu_PostSlack"),
                this.mnu_TelnetIF = new ToolStripMenuItem("Telnetインターフェース", null, this.mnu_TelnetIF_Click, "mnu_TelnetIF"),
                this.mnu_SerialCom = new ToolStripMenuItem("シリアルポート", null, this.mnu_SerialCom_Click, "mnu_SerialCom"),
                this.mnu_WSConnect = new ToolStripMenuItem("WebSocket接続", null, this.mnu_WSConnect_Click, "mnu_WSConnect"),
                this.mnu_ClipboardSender = new ToolStripMenuItem("クリップボード送信", null, this.mnu_ClipboardSender_Click, "mnu_ClipboardSender"),
                this.mnu_Osaka = new ToolStripMenuItem("大阪弁変換", null, this.mnu_Osaka_Click, "mnu_Osaka"),
                this.mnu_SoundPlayer = new ToolStripMenuItem("サウンドプレイヤー", null, this.mnu_SoundPlayer_Click, "mnu_SoundPlayer"),
                this.mnu_NicoRTC = new ToolStripMenuItem("NicoRTC", null, this.mnu_NicoRTC_Click, "mnu_NicoRTC"),
                this.mnu_PeerConnect = new ToolStripMenuItem("PeerConnect", null, this.mnu_PeerConnect_Click, "mnu_PeerConnect") });

            this.mnu_DMmenu = new ToolStripMenuItem("動作モード(&M)") { Name = "mnu_DMmenu" };
            this.mnu_DMmenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_DM_Begin = new ToolStripMenuItem("かんたんモード", null, this.mnu_DMode, "mnu_DM_Begin"),
                this.mnu_DM_YHA = new ToolStripMenuItem("IPtalk連携モード", null, this.mnu_DMode, "mnu_DM_YHA"),
                this.mnu_DM_Full = new ToolStripMenuItem("全機能モード", null, this.mnu_DMode, "mnu_DM_Full") });

            this.mnu_Help = new ToolStripMenuItem("ヘルプ(&H)") { Name = "mnu_Help" };
            this.mnu_Help.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnu_ShowManual = new ToolStripMenuItem("マニュアル", null, this.mnu_ShowManual_Click, "mnu_ShowManual"),
                this.mnu_GoHpSite = new ToolStripMenuItem("サポートWebサイト", null, this.mnu_GoHpSite_Click, "mnu_GoHpSite"),
                this.mnu_UserRegist = new ToolStripMenuItem("利用登録...", null, this.mnu_UserRegist_Click, "mnu_UserRegist"),
                this.mnu_ShowVer = new ToolStripMenuItem("バージョン情報", null, this.mnu_ShowVer_Click, "mnu_ShowVer") });

            this.mnu_VersionView = new ToolStripMenuItem("", null, new ToolStripItem[] {
                this.mnu_VersionState = new ToolStripMenuItem { Name = "mnu_VersionState" },
                this.mnu_VersionCurrent = new ToolStripMenuItem("最新：") { Name = "mnu_VersionCurrent" } }) { Name = "mnu_VersionView", Alignment = ToolStripItemAlignment.Right };
            this.mnu_isLeader = new ToolStripMenuItem("役割：メンバー") { Name = "mnu_isLeader", Alignment = ToolStripItemAlignment.Right, BackColor = System.Drawing.Color.YellowGreen };
            this.mnu_DirectionMode = new ToolStripMenuItem("レイアウト調整中…") { Name = "mnu_DirectionMode", Alignment = ToolStripItemAlignment.Right };

            this.mnu_MainMenu.Items.AddRange(new ToolStripItem[] {
                this.mnu_File, this.mnu_Window, this.mnu_Layout, this.mnu_Comm, this.mnu_Server, this.mnu_TTS, this.mnu_Option,
                this.mnu_Scroll, this.mnu_Extention, this.mnu_DMmenu, this.mnu_Help, this.mnu_VersionView, this.mnu_isLeader, this.mnu_DirectionMode });
            this.mnu_MainMenu.DoubleClick += new EventHandler(this.MainMenu_DoubleClick);

            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 720);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mnu_MainMenu);
            this.MainMenuStrip = this.mnu_MainMenu;
            this.Name = "Machan_MainWindow";
            this.Text = "まあちゃん";
            this.Load += new EventHandler(this.Machan_MainWindow_Load);
            this.Shown += new EventHandler(this.Machan_MainWindow_Shown);
            this.FormClosing += new FormClosingEventHandler(this.Machan_MainWindow_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.Machan_MainWindow_FormClosed);
            this.mnu_MainMenu.ResumeLayout(false);
            this.mnu_MainMenu.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        public NotifyIcon notifyIcon1;
        public MenuStrip mnu_MainMenu;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel MemStatus, CommStatus, InputModeLabel, StartupConnectLabel, TeamRemainTime;
        private Timer StartupTimer, HeartbeatUpdate, ScrollTimer, ScrollWaitTimer;
        private OpenFileDialog openLog, openMcs, openMws;
        private SaveFileDialog saveLog, saveMcs, saveMws, savePDF;
        public ToolStripComboBox mnu_SelectLCID;
        public ToolStripMenuItem mnu_File, mnu_Log_New, mnu_Log_Open, mnu_Log_Save, mnu_Log_SaveAs, mnu_SavePDF, mnu_SaveWord, mnu_ShowMSWord,
            mnu_MSWord_NoRubi, mnu_MSWord_Plastic, mnu_PrintAt, LoadConfigSetting, SaveConfigSetting, SaveStartupConfiguration, InitConfiguration,
            OpenFolder_Log, mnu_LogPause, mnu_Cleanup, mnu_CloseApp;
        public ToolStripMenuItem mnu_Window, mnu_Config, mnu_DisplayWnd, mnu_SubMonitor, mnu_InputWnd, mnu_PartnerWnd, mnu_RespeakCorrectWnd,
            mnu_Notepad, mnu_Caption, mnu_Message, mnu_Alert, mnu_Wordmap, mnu_WordSense, mnu_Handwrite, mnu_VoiceControl, mnu_VoiceQue,
            mnu_Playback, mnu_MediaPlayer, mnu_RollMonIPtalk, mnu_QRcode, mnu_ShowTeropLine, mnu_FileListWnd, mnu_FilePreview, mnu_ScriptWnd,
            mnu_RubiDicFix, mnu_NetworkSpeed, mnu_TraceLog, mnu_Debug;
        public ToolStripMenuItem mnu_Layout, mnu_InitLayout, mnu_UDtalkLayout, mnu_IPtalkLayout, mnu_CaptionLayout, mnu_BraillLayout,
            mnu_TextEditLayout, mnu_FixedLayout, mnu_Preset_UDtalkConfig, mnu_LockLayout, mnu_LoadWindowSetting, mnu_SaveLayoutSetting,
            mnu_SaveLayoutStartup;
        public ToolStripMenuItem mnu_Comm, mnu_Standalone, mnu_UDtalk, mnu_UDcast, mnu_Machan2015, mnu_Machan20, mnu_Machan30, mnu_MachanWeb,
            mnu_IPtalk, mnu_MITAVIAWeb, mnu_LiveTalk, mnu_ExUDP, mnu_IRC, mnu_HttpServer, mnu_InternetSupport, mnu_ExamInput;
        public ToolStripMenuItem mnu_Server, mnu_UDtalkServerMode, mnu_UDcastServerMode, mnu_Machan2015ServerMode, mnu_UDServerMode;
        public ToolStripMenuItem mnu_TTS, mnu_VoiceInput, mnu_VI_None, mnu_VI_Windows, mnu_VI_Amivoice, mnu_VoiceOutput, mnu_VO_None,
            mnu_VO_Windows, mnu_VO_NVDA, mnu_VO_PCtalker, mnu_BrailleOutput, mnu_PD_None, mnu_PD_NVDA, mnu_EscortNVDA, mnu_EscortPCtalker;
        public ToolStripMenuItem mnu_Option, mnu_ViewMode, mnu_DisabledPopup, mnu_KakuteiSend, mnu_SendingEditingText, mnu_SendingEditingRubi,
            mnu_FixStringOnly, mnu_AutoRubi, mnu_RubiPriorityforUDtalk, mnu_Emphasis_FixedPoint, mnu_Emphasis_Kanji, mnu_TokenWrite_Trans,
            mnu_TokenWrite_Recv, mnu_TokenWrite_Adv, mnu_PictSendtoPrev, mnu_OriginLangView, mnu_TransrateView;
        public ToolStripMenuItem mnu_Scroll, mnu_AutoScroll, mnu_ScrollPause, mnu_Up_Line, mnu_Down_Line, mnu_Up_Page, mnu_Down_Page, mmu_Flash;
        public ToolStripMenuItem mnu_Extention, mnu_AutoSumamry, mnu_DataMining, mnu_MITAVIAPort, mnu_TransChatwork, mnu_UDPif, mnu_VoiceStack,
            mnu_TransJulius, mnu_TransGoogleTranslate, mnu_PostSlack, mnu_TelnetIF, mnu_SerialCom, mnu_WSConnect, mnu_ClipboardSender, mnu_Osaka,
            mnu_SoundPlayer, mnu_NicoRTC, mnu_PeerConnect;
        public ToolStripMenuItem mnu_DMmenu, mnu_DM_Begin, mnu_DM_YHA, mnu_DM_Full, mnu_Help, mnu_ShowManual, mnu_GoHpSite, mnu_UserRegist,
            mnu_ShowVer, mnu_VersionView, mnu_VersionState, mnu_VersionCurrent, mnu_isLeader, mnu_DirectionMode;
    }
}
