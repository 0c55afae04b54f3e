namespace Minovel.Properties
{
    using System.Configuration;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using D = System.Configuration.DefaultSettingValueAttribute;
    using U = System.Configuration.UserScopedSettingAttribute;

    /// <summary>
    /// 設定 (user scope: the user.config file is what the .mcs settings files copy)
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        private T G<T>([CallerMemberName] string n = null) => (T)this[n];
        private void S(object v, [CallerMemberName] string n = null) => this[n] = v;

        // main window
        [U, D("100, 100, 1024, 768")] public Rectangle Main_Bounds { get => G<Rectangle>(); set => S(value); }
        [U, D("Normal")] public FormWindowState WindowState { get => G<FormWindowState>(); set => S(value); }
        [U, D("False")] public bool mnu_TokenWrite_Recv_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_TokenWrite_Trans_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_AutoScroll_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool TokenWrite_Adv_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool AutoRubi_Mainwnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_PictSendtoPrev_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool SendingEditingText_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_KakuteiSend_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_Emphasis_FixedPoint { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_MSWord_NoRubi { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_ShowMSWord { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_MSWord_Plastic { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_SendingEditingRubi { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool HttpServer_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("0")] public long CommMode_MainWnd { get => G<long>(); set => S(value); }
        [U, D("0")] public int IconViewMode { get => G<int>(); set => S(value); }
        [U, D("True")] public bool mnu_MenuPos_MainWnd { get => G<bool>(); set => S(value); }
        [U, D("2")] public int mnu_DMmode { get => G<int>(); set => S(value); }
        [U, D("")] public string UserRegUniqueIdentifer { get => G<string>(); set => S(value); }
        [U, D("")] public string registrationEmail { get => G<string>(); set => S(value); }
        [U, D("")] public string LicenseKey { get => G<string>(); set => S(value); }
        [U, D("False")] public bool IsUpgrade { get => G<bool>(); set => S(value); }
        [U, D("8080")] public decimal WebExtPort_ConfigWnd { get => G<decimal>(); set => S(value); }

        // settings window
        [U, D("")] public string AuthorName_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string RemoteControlPassword_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string UDtalk_ServerRoomName_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("9999")] public decimal UDtalk_ServerPort_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("LightYellow")] public Color ColorPanel_ConfigWnd { get => G<Color>(); set => S(value); }
        [U, D("")] public string IPList_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("True")] public bool NICAutoSelect_ConfigWnd { get => G<bool>(); set => S(value); }
        [U, D("50100")] public decimal ExUDPPort_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("")] public string MachanWebConnectID_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string MachanWebConnectKey_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("0")] public int IPtalkCh_ConfigWnd { get => G<int>(); set => S(value); }
        [U, D("0")] public int IPtalkGroup_ConfigWnd { get => G<int>(); set => S(value); }
        [U, D("False")] public bool IPtalk_BroadcastFlag_ConfigWnd { get => G<bool>(); set => S(value); }
        [U, D("0")] public int LiveTalkGrp1_ConfigWnd { get => G<int>(); set => S(value); }
        [U, D("0")] public int LiveTalkGrp2_ConfigWnd { get => G<int>(); set => S(value); }
        [U, D("False")] public bool UseTLSSuport_ConfigWnd { get => G<bool>(); set => S(value); }
        [U, D("")] public string certFileName_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("24")] public string WebFontSize_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("White")] public Color WebForeColor_ConfigWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color WebBackColor_ConfigWnd { get => G<Color>(); set => S(value); }
        [U, D("DarkOrange")] public Color WebCorrectColor_ConfigWnd { get => G<Color>(); set => S(value); }
        [U, D("1000")] public int mnu_WebScrollSpeed_ConfigWnd { get => G<int>(); set => S(value); }
        [U, D("False")] public bool chk_ShowOnlyMode_ConfigWnd { get => G<bool>(); set => S(value); }
        [U, D("")] public string IRC_ServerURL_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string SendOwnerBC_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("http://www.serverlist.example/machan.lst")] public string MITAVIAWeb_ServerListURL { get => G<string>(); set => S(value); }
        [U, D("http://subtitle-relay.example/data/send_caption.php")] public string MachanWeb_RelayURL { get => G<string>(); set => S(value); }
        [U, D("http://service.udtalk.jp/api/registration.php")] public string UserRegistURL { get => G<string>(); set => S(value); }
        [U, D("http://downloads.example/ダウンロード/")] public string VersionCheckURL { get => G<string>(); set => S(value); }
        [U, D("6667")] public string IRC_PortNo_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string IRC_RoomName_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string IRC_NickName_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string IRC_UserName_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("")] public string IRC_UserPass_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("0.1")] public decimal DispWordSpaceS_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("0.1")] public decimal DispWordSpaceW_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("1.2")] public decimal DispLineSpaceS_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("1.2")] public decimal DispLineSpaceW_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("3")] public decimal ScrollSpeed_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("100")] public decimal Disp_PictTrans_ConfigWnd { get => G<decimal>(); set => S(value); }
        [U, D("")] public string VoiceList_ConfigWnd { get => G<string>(); set => S(value); }
        [U, D("0")] public int mnu_VoiceSpeed_ConfigWnd { get => G<int>(); set => S(value); }
        [U, D("0")] public int mnu_VoicePitch_ConfigWnd { get => G<int>(); set => S(value); }
        [U, D("0")] public int mnu_VoiceSilence_ConfigWnd { get => G<int>(); set => S(value); }

        // partner window
        [U, D("White")] public Color BackColor_PartnerWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_PartnerWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 14pt")] public Font Font_PartnerWnd { get => G<Font>(); set => S(value); }
        [U, D("False")] public bool mnu_InputListWordrap_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_ViewMine_PartnerWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_View_Status_PartnerWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_View_Name_PartnerWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_View_EditCount_PartnerWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_View_Mic_PartnerWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_View_Input_PartnerWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_TitleHidden_PartnerWnd { get => G<bool>(); set => S(value); }

        // alert window
        [U, D("White")] public Color BackColor_AlertWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_AlertWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 12pt")] public Font Font_AlertWnd { get => G<Font>(); set => S(value); }

        // voice queue
        [U, D("１")] public string Fader01_Name { get => G<string>(); set => S(value); }
        [U, D("２")] public string Fader02_Name { get => G<string>(); set => S(value); }
        [U, D("３")] public string Fader03_Name { get => G<string>(); set => S(value); }
        [U, D("４")] public string Fader04_Name { get => G<string>(); set => S(value); }
        [U, D("５")] public string Fader05_Name { get => G<string>(); set => S(value); }
        [U, D("６")] public string Fader06_Name { get => G<string>(); set => S(value); }
        [U, D("７")] public string Fader07_Name { get => G<string>(); set => S(value); }
        [U, D("８")] public string Fader08_Name { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader01_UserID { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader02_UserID { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader03_UserID { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader04_UserID { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader05_UserID { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader06_UserID { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader07_UserID { get => G<string>(); set => S(value); }
        [U, D("")] public string Fader08_UserID { get => G<string>(); set => S(value); }

        // roll editor
        [U, D("FloralWhite")] public Color BackColor_RollWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_RollWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 14pt")] public Font Font_RollWnd { get => G<Font>(); set => S(value); }
        [U, D("False")] public bool mnu_GetRecvdata_RollWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_SendCRatCRLine_RollWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_Ret_Kuten_RollWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_RejectHarfChar_RollWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_NoRubiSend_RollWnd { get => G<bool>(); set => S(value); }

        // respeak/correct and caption windows
        [U, D("Aquamarine")] public Color BackColor_RespeakWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_RespeakWnd { get => G<Color>(); set => S(value); }
        [U, D("LightCyan")] public Color BackColor_OkEdit_RespeakWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_OkEdit_RespeakWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 14pt")] public Font Font_RespeakWnd { get => G<Font>(); set => S(value); }
        [U, D("True")] public bool mnu_LimitOverLine_CorrectWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_AdjLineHeight_RespeakWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_BraillView_CorrectWnd { get => G<bool>(); set => S(value); }
        [U, D("0")] public int TabWidth1_RespeakWnd { get => G<int>(); set => S(value); }
        [U, D("0")] public int TabWidth2_RespeakWnd { get => G<int>(); set => S(value); }
        [U, D("0")] public int TabWidth3_RespeakWnd { get => G<int>(); set => S(value); }
        [U, D("True")] public bool View_Correct_Respeakwnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool View_Author_Respeakwnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool View_Sended_Respeakwnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool View_Text_Respeakwnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool View_FirstInput_Respeakwnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool View_Transrate_Respeakwnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool View_LastUpdater_Respeakwnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_HideTimeLine_CaptionWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_NomakePict_CaptionWnd { get => G<bool>(); set => S(value); }

        // display window
        [U, D("Black")] public Color BackColor_DisplayWnd { get => G<Color>(); set => S(value); }
        [U, D("White")] public Color ForeColor_DisplayWnd { get => G<Color>(); set => S(value); }
        [U, D("DarkOrange")] public Color CorrectColor_DisplayWnd { get => G<Color>(); set => S(value); }
        [U, D("Yellow")] public Color FixedColor_DisplayWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 14pt")] public Font Font_DisplayWnd { get => G<Font>(); set => S(value); }
        [U, D("False")] public bool mnu_ShowCursor_DispWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_EditView1chOnly_DispWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_ScrollBar_DispWnd { get => G<bool>(); set => S(value); }

        // handwriting window
        [U, D("DarkBlue")] public Color BackColor_Tegaki { get => G<Color>(); set => S(value); }
        [U, D("White")] public Color ForeColor_Tegaki { get => G<Color>(); set => S(value); }
        [U, D("8")] public ushort PenWidth_Tegaki { get => G<ushort>(); set => S(value); }
        [U, D("True")] public bool TransparentBmp { get => G<bool>(); set => S(value); }

        // playback window
        [U, D("White")] public Color BackColor_PlaybackWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_PlaybackWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 12pt")] public Font Font_PlaybackWnd { get => G<Font>(); set => S(value); }
        [U, D("False")] public bool mnu_ClearDispOtherMachine_PlaybackWnd { get => G<bool>(); set => S(value); }

        // input window
        [U, D("White")] public Color BackColor_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("Gray")] public Color BackColor_NoEdit_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("Pink")] public Color BackColor_NoPick_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 14pt")] public Font Font_InputWnd { get => G<Font>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 14pt")] public Font UpperList_Font_InputWnd { get => G<Font>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 14pt")] public Font LowerList_Font_InputWnd { get => G<Font>(); set => S(value); }
        [U, D("White")] public Color UpperList_BackColor_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color UpperList_ForeColor_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("White")] public Color LowerList_BackColor_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color LowerList_ForeColor_InputWnd { get => G<Color>(); set => S(value); }
        [U, D("238")] public int UpperList_Height_InputWnd { get => G<int>(); set => S(value); }
        [U, D("233")] public int LowerList_Height_InputWnd { get => G<int>(); set => S(value); }
        [U, D("100")] public int List_Width_InputWnd { get => G<int>(); set => S(value); }
        [U, D("False")] public bool mnu_Ret_Enter_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_Ret_Kuten_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_RubiExt_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_Rubi_Kana_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_RespeakInputMode_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool SendInputName { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_AdvancedLockEdit_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_Cursor_Top_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_Cursor_Flex_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_Cursor_Bottom_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_RubiReeditDisable_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_RejectRubiNum_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_RejectHarfChar_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("0")] public int Kakko_InputWnd { get => G<int>(); set => S(value); }
        [U, D("0")] public int Rubi_InputWnd { get => G<int>(); set => S(value); }
        [U, D("5")] public int mnu_ViewLine_InputWnd { get => G<int>(); set => S(value); }
        [U, D("False")] public bool mnu_ShowNearView_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_Fixmode_ALL_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_HTMLremoved_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("True")] public bool mnu_NotSendAdviceMsg_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_OneLine_InputWnd { get => G<bool>(); set => S(value); }
        [U, D("False")] public bool mnu_FixSending_InputWnd { get => G<bool>(); set => S(value); }

        // message window
        [U, D("White")] public Color BackColor_MessageWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_MessageWnd { get => G<Color>(); set => S(value); }
        [U, D("Red")] public Color mnu_FlushColor_MessageWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 12pt")] public Font Font_MessageWnd { get => G<Font>(); set => S(value); }
        [U, D("")] public string FixedText_MessageWnd { get => G<string>(); set => S(value); }
        [U, D("35")] public int InputHeight_MessageWnd { get => G<int>(); set => S(value); }

        // word list (function keys: plain, Shift, Ctrl)
        [U, D("White")] public Color BackColor_WordListWnd { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_WordListWnd { get => G<Color>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 12pt")] public Font Font_WordListWnd { get => G<Font>(); set => S(value); }
        [U, D("")] public string Word_F01_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F02_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F03_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F04_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F05_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F06_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F07_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F08_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F09_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F10_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F11_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F12_F { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F01_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F02_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F03_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F04_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F05_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F06_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F07_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F08_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F09_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F10_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F11_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F12_S { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F01_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F02_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F03_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F04_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F05_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F06_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F07_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F08_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F09_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F10_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F11_C { get => G<string>(); set => S(value); }
        [U, D("")] public string Word_F12_C { get => G<string>(); set => S(value); }

        // the trace log, telop line, script and voice control windows
        [U, D("ＭＳ ゴシック, 9pt")] public Font Font_TraceLogWnd { get => G<Font>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 24pt")] public Font Font_OnelineShow { get => G<Font>(); set => S(value); }
        [U, D("White")] public Color ForeColor_OnelineShow { get => G<Color>(); set => S(value); }
        [U, D("Black")] public Color BackColor_OnelineShow { get => G<Color>(); set => S(value); }
        [U, D("0, 0, 0, 0")] public Rectangle Bounds_OnelineShow { get => G<Rectangle>(); set => S(value); }
        [U, D("")] public string ScriptText_ScriptWnd { get => G<string>(); set => S(value); }
        [U, D("ＭＳ ゴシック, 12pt")] public Font Font_VoiceCtrlWnd { get => G<Font>(); set => S(value); }
        [U, D("Black")] public Color ForeColor_VoiceCtrlWnd { get => G<Color>(); set => S(value); }
        [U, D("White")] public Color BackColor_VoiceCtrlWnd { get => G<Color>(); set => S(value); }
        [U, D("True")] public bool mnu_VoiceControlDirect_VoiceCtrlWnd { get => G<bool>(); set => S(value); }

        // outside services: the network-speed window's ping target, the roll editor's summary service
        [U, D("www.ping-target.example")] public string PingTarget_PingForm { get => G<string>(); set => S(value); }
        [U, D("http://api.summary-service.example:40890/summarize")] public string SummaryServiceURL_RollWnd { get => G<string>(); set => S(value); }
        [U, D("https://app.sharedtalk.example")] public string SharingServiceURL { get => G<string>(); set => S(value); }
    }
}
