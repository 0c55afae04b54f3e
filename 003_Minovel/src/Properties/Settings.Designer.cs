namespace Minovel.Properties
{
    using System.Configuration;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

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

        private T Get<T>([CallerMemberName] string name = null) => (T)this[name];
        private void Set(object value, [CallerMemberName] string name = null) => this[name] = value;

        // main window
        [UserScopedSetting, DefaultSettingValue("100, 100, 1024, 768")] public Rectangle Main_Bounds { get => Get<Rectangle>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Normal")] public FormWindowState WindowState { get => Get<FormWindowState>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_TokenWrite_Recv_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_TokenWrite_Trans_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_AutoScroll_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool TokenWrite_Adv_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool AutoRubi_Mainwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_PictSendtoPrev_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool SendingEditingText_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_KakuteiSend_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_Emphasis_FixedPoint { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_MSWord_NoRubi { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_ShowMSWord { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_MSWord_Plastic { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_SendingEditingRubi { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HttpServer_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public long CommMode_MainWnd { get => Get<long>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int IconViewMode { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_MenuPos_MainWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("2")] public int mnu_DMmode { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string UserRegUniqueIdentifer { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string registrationEmail { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string LicenseKey { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool IsUpgrade { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("8080")] public decimal WebExtPort_ConfigWnd { get => Get<decimal>(); set => Set(value); }

        // settings window
        [UserScopedSetting, DefaultSettingValue("")] public string AuthorName_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string RemoteControlPassword_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string UDtalk_ServerRoomName_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("9999")] public decimal UDtalk_ServerPort_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("LightYellow")] public Color ColorPanel_ConfigWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string IPList_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool NICAutoSelect_ConfigWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("50100")] public decimal ExUDPPort_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string MachanWebConnectID_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string MachanWebConnectKey_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int IPtalkCh_ConfigWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int IPtalkGroup_ConfigWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool IPtalk_BroadcastFlag_ConfigWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int LiveTalkGrp1_ConfigWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int LiveTalkGrp2_ConfigWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool UseTLSSuport_ConfigWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string certFileName_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("24")] public string WebFontSize_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("White")] public Color WebForeColor_ConfigWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color WebBackColor_ConfigWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("DarkOrange")] public Color WebCorrectColor_ConfigWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("1000")] public int mnu_WebScrollSpeed_ConfigWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool chk_ShowOnlyMode_ConfigWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string IRC_ServerURL_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string SendOwnerBC_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("http://www.serverlist.example/machan.lst")] public string MITAVIAWeb_ServerListURL { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("http://subtitle-relay.example/data/send_caption.php")] public string MachanWeb_RelayURL { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("http://service.udtalk.jp/api/registration.php")] public string UserRegistURL { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("http://downloads.example/ダウンロード/")] public string VersionCheckURL { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("6667")] public string IRC_PortNo_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string IRC_RoomName_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string IRC_NickName_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string IRC_UserName_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string IRC_UserPass_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0.1")] public decimal DispWordSpaceS_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0.1")] public decimal DispWordSpaceW_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("1.2")] public decimal DispLineSpaceS_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("1.2")] public decimal DispLineSpaceW_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("3")] public decimal ScrollSpeed_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("100")] public decimal Disp_PictTrans_ConfigWnd { get => Get<decimal>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string VoiceList_ConfigWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int mnu_VoiceSpeed_ConfigWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int mnu_VoicePitch_ConfigWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int mnu_VoiceSilence_ConfigWnd { get => Get<int>(); set => Set(value); }

        // partner window
        [UserScopedSetting, DefaultSettingValue("White")] public Color BackColor_PartnerWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_PartnerWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 14pt")] public Font Font_PartnerWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_InputListWordrap_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_ViewMine_PartnerWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_View_Status_PartnerWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_View_Name_PartnerWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_View_EditCount_PartnerWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_View_Mic_PartnerWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_View_Input_PartnerWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_TitleHidden_PartnerWnd { get => Get<bool>(); set => Set(value); }

        // alert window
        [UserScopedSetting, DefaultSettingValue("White")] public Color BackColor_AlertWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_AlertWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 12pt")] public Font Font_AlertWnd { get => Get<Font>(); set => Set(value); }

        // voice queue
        [UserScopedSetting, DefaultSettingValue("１")] public string Fader01_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("２")] public string Fader02_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("３")] public string Fader03_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("４")] public string Fader04_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("５")] public string Fader05_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("６")] public string Fader06_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("７")] public string Fader07_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("８")] public string Fader08_Name { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader01_UserID { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader02_UserID { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader03_UserID { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader04_UserID { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader05_UserID { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader06_UserID { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader07_UserID { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Fader08_UserID { get => Get<string>(); set => Set(value); }

        // roll editor
        [UserScopedSetting, DefaultSettingValue("FloralWhite")] public Color BackColor_RollWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_RollWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 14pt")] public Font Font_RollWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_GetRecvdata_RollWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_SendCRatCRLine_RollWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_Ret_Kuten_RollWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_RejectHarfChar_RollWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_NoRubiSend_RollWnd { get => Get<bool>(); set => Set(value); }

        // respeak/correct and caption windows
        [UserScopedSetting, DefaultSettingValue("Aquamarine")] public Color BackColor_RespeakWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_RespeakWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("LightCyan")] public Color BackColor_OkEdit_RespeakWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_OkEdit_RespeakWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 14pt")] public Font Font_RespeakWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_LimitOverLine_CorrectWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_AdjLineHeight_RespeakWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_BraillView_CorrectWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int TabWidth1_RespeakWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int TabWidth2_RespeakWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int TabWidth3_RespeakWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool View_Correct_Respeakwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool View_Author_Respeakwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool View_Sended_Respeakwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool View_Text_Respeakwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool View_FirstInput_Respeakwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool View_Transrate_Respeakwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool View_LastUpdater_Respeakwnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_HideTimeLine_CaptionWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_NomakePict_CaptionWnd { get => Get<bool>(); set => Set(value); }

        // display window
        [UserScopedSetting, DefaultSettingValue("Black")] public Color BackColor_DisplayWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("White")] public Color ForeColor_DisplayWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("DarkOrange")] public Color CorrectColor_DisplayWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Yellow")] public Color FixedColor_DisplayWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 14pt")] public Font Font_DisplayWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_ShowCursor_DispWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_EditView1chOnly_DispWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_ScrollBar_DispWnd { get => Get<bool>(); set => Set(value); }

        // handwriting window
        [UserScopedSetting, DefaultSettingValue("DarkBlue")] public Color BackColor_Tegaki { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("White")] public Color ForeColor_Tegaki { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("8")] public ushort PenWidth_Tegaki { get => Get<ushort>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool TransparentBmp { get => Get<bool>(); set => Set(value); }

        // playback window
        [UserScopedSetting, DefaultSettingValue("White")] public Color BackColor_PlaybackWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_PlaybackWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 12pt")] public Font Font_PlaybackWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_ClearDispOtherMachine_PlaybackWnd { get => Get<bool>(); set => Set(value); }

        // input window
        [UserScopedSetting, DefaultSettingValue("White")] public Color BackColor_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Gray")] public Color BackColor_NoEdit_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Pink")] public Color BackColor_NoPick_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 14pt")] public Font Font_InputWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 14pt")] public Font UpperList_Font_InputWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 14pt")] public Font LowerList_Font_InputWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("White")] public Color UpperList_BackColor_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color UpperList_ForeColor_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("White")] public Color LowerList_BackColor_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color LowerList_ForeColor_InputWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("238")] public int UpperList_Height_InputWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("233")] public int LowerList_Height_InputWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("100")] public int List_Width_InputWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_Ret_Enter_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_Ret_Kuten_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_RubiExt_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_Rubi_Kana_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_RespeakInputMode_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool SendInputName { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_AdvancedLockEdit_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_Cursor_Top_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_Cursor_Flex_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_Cursor_Bottom_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_RubiReeditDisable_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_RejectRubiNum_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_RejectHarfChar_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int Kakko_InputWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0")] public int Rubi_InputWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("5")] public int mnu_ViewLine_InputWnd { get => Get<int>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_ShowNearView_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_Fixmode_ALL_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_HTMLremoved_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_NotSendAdviceMsg_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_OneLine_InputWnd { get => Get<bool>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("False")] public bool mnu_FixSending_InputWnd { get => Get<bool>(); set => Set(value); }

        // message window
        [UserScopedSetting, DefaultSettingValue("White")] public Color BackColor_MessageWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_MessageWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Red")] public Color mnu_FlushColor_MessageWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 12pt")] public Font Font_MessageWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string FixedText_MessageWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("35")] public int InputHeight_MessageWnd { get => Get<int>(); set => Set(value); }

        // word list (function keys: plain, Shift, Ctrl)
        [UserScopedSetting, DefaultSettingValue("White")] public Color BackColor_WordListWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_WordListWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 12pt")] public Font Font_WordListWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F01_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F02_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F03_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F04_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F05_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F06_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F07_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F08_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F09_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F10_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F11_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F12_F { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F01_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F02_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F03_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F04_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F05_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F06_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F07_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F08_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F09_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F10_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F11_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F12_S { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F01_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F02_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F03_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F04_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F05_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F06_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F07_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F08_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F09_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F10_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F11_C { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string Word_F12_C { get => Get<string>(); set => Set(value); }

        // the trace log, telop line, script and voice control windows
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 9pt")] public Font Font_TraceLogWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 24pt")] public Font Font_OnelineShow { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("White")] public Color ForeColor_OnelineShow { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color BackColor_OnelineShow { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("0, 0, 0, 0")] public Rectangle Bounds_OnelineShow { get => Get<Rectangle>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("")] public string ScriptText_ScriptWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("ＭＳ ゴシック, 12pt")] public Font Font_VoiceCtrlWnd { get => Get<Font>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color ForeColor_VoiceCtrlWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("White")] public Color BackColor_VoiceCtrlWnd { get => Get<Color>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("True")] public bool mnu_VoiceControlDirect_VoiceCtrlWnd { get => Get<bool>(); set => Set(value); }

        // outside services: the network-speed window's ping target, the roll editor's summary service
        [UserScopedSetting, DefaultSettingValue("www.ping-target.example")] public string PingTarget_PingForm { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("http://api.summary-service.example:40890/summarize")] public string SummaryServiceURL_RollWnd { get => Get<string>(); set => Set(value); }
        [UserScopedSetting, DefaultSettingValue("https://app.sharedtalk.example")] public string SharingServiceURL { get => Get<string>(); set => Set(value); }
    }
}
