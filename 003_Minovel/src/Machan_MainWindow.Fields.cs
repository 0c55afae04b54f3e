using System;
using System.Collections.Generic;
using System.Threading;

namespace Minovel
{
    // The main window's windows, lines, servers and state flags.
    public partial class Machan_MainWindow
    {
        public Machan_Config_Wnd frm_Config;
        public Machan_InputWnd frm_InputWnd;
        public Machan_PartnerWnd frm_PartnerWnd;
        public Machan_DisplayWnd frm_DisplayWnd;
        public Machan_RollEditWnd frm_RollEditWnd;
        public Machan_TegakiWnd frm_Tegaki;
        public Machan_AlertMessage frm_Alert;
        public Machan_Preview frm_PreviewWnd;
        public Machan_MecabResultFix frm_MecabResultFix;
        public Machan_MediaPlayer frm_MediaPlayer;
        public Machan_Playback frm_Playback;
        public Machan_OnelineShow frm_OnelineShow;
        public Machan_PingForm frm_PingForm;
        public Machan_WordSense frm_WordSenseWnd;
        public Machan_TraceLogWnd frm_TraceLogWnd;
        public Machan_DataManage frm_DataManageWnd;
        public Machan_WordList frm_WordList;
        public Machan_Respeak_Correct frm_RespeakCorrect;
        public Machan_ScriptWnd frm_ScriptWnd;
        public Machan_Input_Audio_Controls frm_VoiceControl;
        public Machan_Version frm_VersionWnd;
        public Machan_QRcode frm_QRcode;
        public Machan_Caption frm_Caption;
        public Machan_SubMonDisp frm_SubDisplayWnd;
        public Machan_VoiceQue frm_VoiceQue;
        public Machan_MessageWnd frm_MsgWnd;
        public Machan_FileListControl frm_FileList;
        public Machan_RollMonIPtalk frm_RollMonIPtalk;

        public MachanFunction cls_Function;
        public Machan_Comm_UDtalk cls_UDtalk;
        public Machan_Comm_MachanWeb cls_MachanWeb;
        public Machan_Comm_MITAVIAWeb cls_MITAVIAWeb;
        public Machan_Input_Audio_Win cls_IA_Win;
        internal Machan_Comm_NoComm cls_NoComm;
        internal Machan_Comm_Machan2 cls_Machan2;
        internal Machan_Comm_Machan3 cls_Machan3;
        internal Machan_Comm_IPtalk cls_IPtalk;
        internal Machan_Comm_ExUDP cls_ExUDP;
        internal Machan_Comm_LiveTalk cls_LiveTalk;
        internal Machan_Output_Audio_Win cls_OA_Win;
        internal Machan_Output_Audio_NVDA cls_OA_NVDA;
        internal Machan_PD_Output_NVDA cls_PD_NVDA;
        internal Machan_Output_Audio_PCtalker cls_OA_PCTalker;
        internal Machan_Output_Comm_IRC cls_OC_IRC;

        NMeCab.MeCabParam MecabUnit;
        NMeCab.MeCabTagger Mecab_t;
        SuperWebSocket.WebSocketServer APIWsServer;
        HttpServer.HttpListener WebServer_Inner;
        List<HttpServer.HttpListener> WebServer1;
        Dictionary<string, DateTime> LastAccess;
        public UDTalk.RoomTalkServer roomTalkServer;
        Mutex mutex;
        ManualResetEvent mre_InputCusor;
        public System.Windows.Threading.Dispatcher _dispacher;

        public string PictTemplate_Path = "";
        public bool ViewOnlyMode, EditNotAllowCh, Position_Fix_at_FIN, ProgramTerminateRequest, DebugMode;
        bool InputUpdateTasked, ModeChanging, UDtalkServiceLogined, ViewStatus_o;
        int FunctionCodeAtShowned, ScrollPos, SendCounter;
    }
}
