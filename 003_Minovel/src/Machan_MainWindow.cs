/*
 * Builds and runs the main window of the Machan application. The constructor reads theme switches
 * from the command line and prepares the user, temp and settings folders. It reads this user's
 * identity from the registry, then creates the tool windows and communication classes and links
 * them to one another. It also loads the MeCab dictionary and starts a loopback HTTP listener
 * before enabling StartupTimer. Most failures along the way are logged or shown and startup
 * carries on; a configuration error instead offers to reset the settings, and a second running
 * instance is detected through a named mutex. Once the window is running, PlayBack_DataAdd appends
 * messages to three record dictionaries and keeps the playback grid in step, RegistMyData
 * re-registers this machine's author and input entries under a user ID, and ProcMsg_OnTrance turns
 * a command string into a message and passes it on unless this user sent it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using HttpServer;
using NMeCab;
using System.Diagnostics;
using System.Runtime.InteropServices;
using TelvaNia;
using TelvaNia.IPC;
using static TelvaNia.Minovel_Components;
using Minovel.Properties;
using SuperWebSocket;
using UDTalk_NetworkLibrary;
using System.Xml.XPath;
using System.Threading;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Web;
using System.Globalization;
using System.Net.Mime;

namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        /// <summary>
        /// Performs the author and input lookups, additions and removals on MachanData that
        /// PlayBack_DataAdd and RegistMyData rely on.
        /// </summary>
        public DataProcedure cls_DS = new DataProcedure();
        Dictionary<string, Stopwatch> CycleCalcTimer = new Dictionary<string, Stopwatch>();
        Dictionary<string, string> FixMecabDix = new Dictionary<string, string>();
        List<Mono.Nat.DeviceEventArgs> UPnPDeviceList = new List<Mono.Nat.DeviceEventArgs>();
        Dictionary<WebSocketSession, string> wsSession = new Dictionary<WebSocketSession, string>();

        /// <summary>
        /// Holds author and input records; RegistMyData removes and re-adds this machine's entries
        /// here, and PlayBack_DataAdd looks up message senders in it.
        /// </summary>
        public MachanDataStorage MachanData = new MachanDataStorage();
        public MachanDataStorage MachanDataAlert = new MachanDataStorage();
        public string HttpDocRoot_Path = "";
        public string HttpJsRoot_Path = "";
        public string ConfigRoot_Path = "";
        public string LoadConfigRoot_Path = "";
        public string OxkRoot_Path = "";
        public string MecabDic_Path = "";
        public string DataTemplate_Path = "";
        public string Log_Path = "";
        public int InputFwdRevLineCount = 10;


        Queue<JsonConverter> MessageQueue = new Queue<JsonConverter>();
        Queue<string> ShowLineQueue = new Queue<string>();
        List<string> ShowedQueue = new List<string>();
        public string MyInputID = "";
        public string SharingUserData = "";

        public string LastAuthorID = "";
        public Dictionary<string, string> LockedID = new Dictionary<string, string>();
        /// <summary>
        /// A new GUID for each window instance; this class neither stores it nor reloads it.
        /// </summary>
        public string CaptionUnitID = Guid.NewGuid().ToString();

        public string MyInputID_1rev = "";
        public string MyAlertID = "";
        public string DrawPictID = "";
        public string DrawPictAuthorID = "";

        /// <summary>
        /// Starts as the machine's DNS host name and is the name under which RegistMyData registers
        /// this user.
        /// </summary>
        public string MyScreenName = System.Net.Dns.GetHostName();
        /// <summary>
        /// Filled in the constructor from the registry value app_guid, or given a new GUID when
        /// that value is absent or empty; RegistMyData then sets it to the ID it is passed.
        /// </summary>
        public string MyUserID = "";
        public string MyUserIDd = "";

        public string InputDataAuthorID = "";
        public string InputDataAuthorName = "";
        public string LoadedFilename = "";

        /// <summary>
        /// Guards creation of the MeCab tagger in the constructor.
        /// </summary>
        public object LockMecab = new object();
        JsonConverter LockSenderData = new JsonConverter();

        /// <summary>
        /// Every recorded message in arrival order, keyed 0, 1, 2, and so on, because each key is
        /// the dictionary's count just before the add.
        /// </summary>
        public Dictionary<int, MemoryData> RecordListDB = new Dictionary<int, MemoryData>();
        /// <summary>
        /// The subset of RecordListDB shown as playback rows; each entry keeps its RecordListDB
        /// key, so keys here can have gaps (for example 0, 3, 4).
        /// </summary>
        public Dictionary<int, MemoryData> RecordListIdx = new Dictionary<int, MemoryData>();
        /// <summary>
        /// Maps a record time in seconds to a position in RecordListIdx; only the first record at a
        /// given exact time is kept.
        /// </summary>
        public Dictionary<double, int> RecordListTime = new Dictionary<double, int>();
        public Dictionary<string, object> HostInformation = new Dictionary<string, object>();
        object syncObject = new object();
        string profileName = "";
        string audioLogPath = "";
        string engineModeName = "";

        List<string> dsrServerArray = new List<string>();
        List<string> httpServerArray = new List<string>();

        /// <summary>
        /// Order matters here: logging is set up before any folder step so that failures can be
        /// recorded, and windows are created before they are cross-linked. RegistMyData runs only
        /// after frm_Config, frm_PartnerWnd and frm_InputWnd exist, because it reads and updates
        /// them. Errors not handled locally fall to the two catches at the end.
        /// </summary>
        public Machan_MainWindow()
        {
            InitializeComponent();
            // Captures the dispatcher of the thread building the form, normally the UI thread.
            _dispacher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            try
            {
                int i;
                #region Args
                string[] args = Environment.GetCommandLineArgs();
                // Index 0 is the program path, so parsing starts at 1; switches match
                // case-insensitively, a later theme switch overrides an earlier one, and unknown
                // arguments are ignored.
                for (i = 1; i < args.Length; i++)
                {
                    switch (args[i].ToLower())
                    {
                        case "-color:dark":
                            dockPanel1.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015DarkTheme();
                            break;
                        case "-color:blue":
                            dockPanel1.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015BlueTheme();
                            break;
                        case "-color:light":
                            dockPanel1.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
                            break;
                    }
                }
                #endregion

                #region SystemPrepare
                cls_Function = new Minovel.MachanFunction();
                cls_Function.LogFilename = "";
                cls_Function.MainWindow = this;

                // Logs and configuration share the same Documents\Machan folder; a failed create
                // is only logged, so later writes there may fail.
                Log_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Machan";
                cls_Function.LogDir = Log_Path;
                // Gives one log file per day and process: the date in yyyyMMdd form, then _pid and
                // the process id, so process 4321 writes a file ending in _pid4321.log.
                cls_Function.LogFilename = DateTime.Now.ToString("yyyyMMdd_'pid'", null).ToString() + Process.GetCurrentProcess().Id + ".log";
                if (!Directory.Exists(Log_Path))
                {
                    try
                    {
                        Directory.CreateDirectory(Log_Path);
                    }
                    catch(Exception ex)
                    {
                        cls_Function.LogRecoder("SystemStartup", "FATAL", "Dir", ex.ToString());
                    }
                }

                ConfigRoot_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Machan";
                if (!Directory.Exists(ConfigRoot_Path))
                {
                    try
                    {
                        Directory.CreateDirectory(ConfigRoot_Path);
                    }
                    catch (Exception ex)
                    {
                        cls_Function.LogRecoder("SystemStartup", "FATAL", "Dir", ex.ToString());
                    }
                }

                // GetTempPath returns a path ending in a separator, so plain concatenation yields
                // a folder directly under the temp directory.
                PictTemplate_Path = System.IO.Path.GetTempPath() + @"MachanPict";
                if (!Directory.Exists(PictTemplate_Path))
                {
                    try
                    {
                        Directory.CreateDirectory(PictTemplate_Path);
                    }
                    catch (Exception ex)
                    {
                        cls_Function.LogRecoder("SystemStartup", "FATAL", "Dir", ex.ToString());
                    }
                }
                // This folder is not created if missing; the preset enumeration below then throws,
                // and the general catch reports a startup failure.
                LoadConfigRoot_Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Setting";

                DataTemplate_Path = System.IO.Path.GetTempPath() + @"Data";
                if (!Directory.Exists(DataTemplate_Path))
                {
                    try
                    {
                        Directory.CreateDirectory(DataTemplate_Path);
                    }
                    catch (Exception ex)
                    {
                        cls_Function.LogRecoder("SystemStartup", "FATAL", "Dir", ex.ToString());
                    }
                }

                string SOFTWARE_NAME = @"Software\Machan";
                Microsoft.Win32.RegistryKey sw = null;
                try
                {
                    // CreateSubKey opens HKCU\Software\Machan or creates it, so on first run the
                    // reads below fall back to their defaults; the finally closes the key even if
                    // a read or cast fails.
                    sw = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SOFTWARE_NAME);

                    Settings.Default.UserRegUniqueIdentifer = (string)sw.GetValue("Registed_guid", "");
                    Settings.Default.registrationEmail = (string)sw.GetValue("Registed_email", "");
                    // The int cast expects a DWORD value; a value stored as another type throws,
                    // and the exception ends in the general startup catch.
                    Settings.Default.mnu_DMmode = (int)sw.GetValue("OperationMode", 2);

                    // MyInputID is still empty at this point, so a missing app_guid yields an
                    // empty string and a fresh GUID is generated; this constructor does not write
                    // that GUID back to the registry.
                    MyUserID = (string)sw.GetValue("app_guid", MyInputID);
                    if (MyUserID == "")
                    {
                        MyUserID = Guid.NewGuid().ToString();
                    }
                    MyUserIDd = MyUserID;
                    SharingUserData = (string)sw.GetValue("app_shid", SharingUserData);
                }
                finally
                {
                    if (sw != null) sw.Close();
                }

                MecabDic_Path = ConfigRoot_Path + @"\Dic\ipadic";

                HttpDocRoot_Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Template\Http";
                HttpJsRoot_Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Template\Http\js";
                OxkRoot_Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Template\oxk";

                mre_InputCusor = new ManualResetEvent(false);

                // Windows are built in dependency order, because several constructors take windows
                // created just before them; frm_Playback, for example, needs frm_PartnerWnd,
                // frm_MediaPlayer and frm_Config.
                cls_NoComm = new Machan_Comm_NoComm(this);
                frm_Config = new Machan_Config_Wnd(this);
                frm_InputWnd = new Machan_InputWnd(this);
                frm_PartnerWnd = new Machan_PartnerWnd(this, frm_InputWnd);
                frm_DisplayWnd = new Machan_DisplayWnd(this, cls_Function);
                frm_RollEditWnd = new Machan_RollEditWnd();
                frm_Tegaki = new Machan_TegakiWnd(this, frm_DisplayWnd, frm_InputWnd);
                frm_Alert = new Machan_AlertMessage();
                frm_PreviewWnd = new Machan_Preview();
                frm_MecabResultFix = new Machan_MecabResultFix(this);
                frm_MediaPlayer = new Machan_MediaPlayer(this);
                frm_Playback = new Machan_Playback(this, cls_Function, frm_PartnerWnd, frm_MediaPlayer, frm_Config);
                frm_OnelineShow = new Machan_OnelineShow(this);
                frm_PingForm = new Machan_PingForm(this);
                frm_WordSenseWnd = new Machan_WordSense(this);
                frm_TraceLogWnd = new Machan_TraceLogWnd(this);
                frm_DataManageWnd = new Machan_DataManage();
                frm_WordList = new Machan_WordList(this, frm_Alert, frm_InputWnd);
                frm_RespeakCorrect = new Machan_Respeak_Correct(this, frm_InputWnd);
                frm_ScriptWnd = new Machan_ScriptWnd(this);
                frm_VoiceControl = new Machan_Input_Audio_Controls(this, frm_RollEditWnd);
                frm_VersionWnd = new Machan_Version(this);
                frm_QRcode = new Machan_QRcode(this, frm_Config);
                frm_Caption = new Machan_Caption(this, frm_Playback);
                frm_SubDisplayWnd = new Machan_SubMonDisp(this, frm_Config);
                frm_VoiceQue = new Machan_VoiceQue(this, frm_Config);
                frm_MsgWnd = new Machan_MessageWnd(this, frm_Config);
                frm_FileList = new Machan_FileListControl(this, frm_Config);
                frm_RollMonIPtalk= new Machan_RollMonIPtalk(this,frm_Config);
                try
                {
                    // If this throws, cls_UDtalk stays null; that is why frm_Config may receive a
                    // null reference and RegistMyData checks it before use.
                    cls_UDtalk = new Machan_Comm_UDtalk(this, frm_Config, frm_InputWnd, frm_QRcode, frm_PartnerWnd, frm_Playback);
                }
                catch
                {
                    MessageBox.Show(this, "UDtalk API初期化に失敗。通信ポートが使用済みの可能性があります。", "UDtalk起動準備エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                cls_MachanWeb = new Machan_Comm_MachanWeb(this, frm_Config, frm_InputWnd);
                cls_Machan2 = new Machan_Comm_Machan2(this, frm_Config, frm_InputWnd, frm_PartnerWnd);
                cls_Machan3 = new Machan_Comm_Machan3(this, frm_Config, frm_InputWnd, frm_PartnerWnd);
                cls_IPtalk = new Machan_Comm_IPtalk(this, frm_Config, frm_InputWnd, frm_PartnerWnd, frm_Playback,frm_RollMonIPtalk,frm_RollEditWnd);
                cls_ExUDP = new Machan_Comm_ExUDP(this, frm_Config);
                cls_MITAVIAWeb = new Machan_Comm_MITAVIAWeb(this, frm_Config, frm_InputWnd);
                cls_LiveTalk = new Machan_Comm_LiveTalk(this, frm_Config, frm_InputWnd, frm_PartnerWnd);
                try
                {
                    // If the first constructor throws, neither field is set; if the second throws,
                    // only cls_IA_Win is set. For that reason both are null-checked when wired
                    // below.
                    cls_IA_Win = new Machan_Input_Audio_Win();
                    cls_OA_Win = new Machan_Output_Audio_Win();
                }
                catch
                {
                    MessageBox.Show(this, "SpeechLib初期化に失敗。SpeechLib v11が適切に導入済みか確認してください", "音声起動準備エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                cls_OA_NVDA = new Machan_Output_Audio_NVDA();
                cls_PD_NVDA = new Machan_PD_Output_NVDA();
                cls_OA_PCTalker = new Machan_Output_Audio_PCtalker();
                cls_OC_IRC = new Machan_Output_Comm_IRC();

                // On first run the bundled dictionary (with its subfolders) is copied into the user's
                // Machan folder, overwriting, before MeCab loads.
                if (!File.Exists(MecabDic_Path + @"\sys.dic"))
                {
                    MessageBox.Show(this, "ルビ用辞書がありません。起動に必要なのでセットアップをします。\r\n\r\n※黒い画面が出た後、初期化処理を行い起動します。\r\n少し時間がかかるのでOKを押してお待ちください。", "辞書の準備", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    string filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Dic\ipadic";
                    try
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(filePath, MecabDic_Path, true);
                    }
                    catch (Exception ex)
                    {
                        cls_Function.LogRecoder("mnu_TransJulius_Click", "ERROR", "起動時にエラー発生", "Open", ex);
                    }
                }

                lock (LockMecab)
                {
                    // The user dictionary is loaded only when user.dic exists. If creating the
                    // tagger fails, it retries with no user dictionary. Only when the retry also
                    // fails does it show an error and return, which skips the rest of the
                    // constructor, including enabling StartupTimer.
                    MecabUnit = new MeCabParam();
                    MecabUnit.DicDir = MecabDic_Path;
                    try
                    {
                        if (File.Exists(MecabUnit.DicDir + @"\user.dic"))
                        {
                            MecabUnit.UserDic = new string[1];
                            MecabUnit.UserDic[0] = @"user.dic";
                        }

                        Mecab_t = MeCabTagger.Create(MecabUnit);
                    }
                    catch
                    {
                        MecabUnit.UserDic = new string[0];
                        try
                        {
                            Mecab_t = MeCabTagger.Create(MecabUnit);
                        }
                        catch
                        {
                            MessageBox.Show(this, "辞書が初期化できませんでした。再インストールしてください。", "初期状態エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        // Reached only when the retry succeeded, so the application runs without
                        // the user correction dictionary.
                        MessageBox.Show(this, "ルビ修正辞書を読み込めません。\r\n使用不可文字などがあるかもしれません。\r\n\r\n再登録してください。", "辞書エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                APIWsServer = new WebSocketServer();
                LastAccess = new Dictionary<string, DateTime>();


                // Routes the trace events of cls_Function to LogAttach_Fn.
                cls_Function.OnTranceAttach += new MachanFunction.LogData_Attach(LogAttach_Fn);

                // Back references are assigned here, once all objects exist, because these windows
                // point at each other and cannot all receive those references in their
                // constructors.
                frm_MediaPlayer.PlaybackWnd = frm_Playback;
                frm_DisplayWnd.MainWindow = this;
                frm_RollEditWnd.MainWindow = this;
                frm_Alert.MainWindow = this;
                frm_PreviewWnd.MainWindow = this;
                frm_InputWnd.PlaybackWnd = frm_Playback;
                frm_Config.cls_UDtalk = cls_UDtalk;
                frm_DataManageWnd.MainWindow = this;
                if (cls_IA_Win != null) cls_IA_Win.MainWindow = this;
                if (cls_OA_Win != null) cls_OA_Win.MainWindow = this;
                cls_OA_NVDA.MainWindow = this;
                cls_PD_NVDA.MainWindow = this;
                cls_OC_IRC.MainWindow = this;
                cls_OA_PCTalker.MainWindow = this;
                frm_DisplayWnd.ConfigWindow = frm_Config;
                frm_VersionWnd.cls_Config = frm_Config;
                if (cls_OA_Win != null) cls_OA_Win.cls_Config = frm_Config;
                cls_OA_NVDA.cls_Config = frm_Config;
                cls_PD_NVDA.cls_Config = frm_Config;
                cls_OC_IRC.cls_Config = frm_Config;
                cls_OA_PCTalker.cls_Config = frm_Config;
                if (cls_IA_Win != null) cls_IA_Win.cls_Config = frm_Config;
                frm_RollEditWnd.InputAudio = cls_IA_Win;
                frm_RollEditWnd.VoiceControler = frm_VoiceControl;
                frm_InputWnd.WordList = frm_WordList;
                frm_Alert.WordList = frm_WordList;
                frm_InputWnd.RollWnd = frm_RollEditWnd;
                frm_InputWnd.RespeakCorrectWnd = frm_RespeakCorrect;

                WebServer1 = new List<HttpServer.HttpListener>();

                // Registers this machine under the ID read from the registry; it is called with
                // the current MyUserID, so it removes and re-adds the same entries.
                RegistMyData(MyUserID);
                #endregion

                FileVersionInfo fv = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                cls_Function.LogRecoder("Startup", "INFO", "起動 :" + Application.ProductName + " ReleaseDate=" + fv.FileVersion, MyUserID);

                this.IsMdiContainer = true;
                _ = Handle; // the windows below post to this form with BeginInvoke, which needs its handle
                AllWindow_Close();



                int TM = System.Environment.TickCount;

                int minWorker, minIOC;
                // Get the current settings.
                ThreadPool.GetMinThreads(out minWorker, out minIOC);

                // Raises the minimum worker threads to 100 so that bursts of queued work start
                // without waiting for the pool's gradual thread injection; the I/O completion
                // setting is left as it was.
                ThreadPool.SetMinThreads(100, minIOC);
                int maxWorker, maxIOC;
                // Get the current settings.
                ThreadPool.GetMaxThreads(out maxWorker, out maxIOC);

                // The worker maximum becomes 1500; the completion-port maximum stays unchanged.
                ThreadPool.SetMaxThreads(1500, maxIOC);

                Thread.Sleep(100);

                #region 内部通信待受初期化
                try
                {
                    // Listens only on the loopback address at port 58080, so only local processes
                    // reach OnRequest; if the port is taken, the error is logged and startup
                    // continues without the listener.
                    WebServer_Inner = HttpServer.HttpListener.Create(IPAddress.Loopback, 58080);
                    WebServer_Inner.RequestReceived += new EventHandler<HttpServer.RequestEventArgs>(this.OnRequest);
                    WebServer_Inner.Start(5);
                }
                catch (Exception ex)
                {
                    cls_Function.LogRecoder("SystemStartup", "FATAL", "InnterWebServer", ex.ToString());
                }
                #endregion

                System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged+=new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);

                // Allows up to 30 concurrent outgoing HTTP connections per host instead of the
                // framework's small default.
                System.Net.ServicePointManager.DefaultConnectionLimit = 30;
                try
                {
                    // Lists only neutral cultures (names without a hyphen), each name once, as
                    // four hex digits of the LCID, then the display name, then the name in
                    // brackets; LCID 17 with name ja, for example, starts with 0011 and ends with
                    // [ja].
                    CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
                    List<string> cultureList = new List<string>();
                    foreach (CultureInfo cultureInfo in cultures)
                    {
                        if (!cultureList.Contains(cultureInfo.Name))
                        {
                            if (cultureInfo.Name.IndexOf("-") < 0)
                            {
                                mnu_SelectLCID.Items.Add(string.Format("{0,4:X4}:{1}[{2}]", cultureInfo.LCID, cultureInfo.DisplayName, cultureInfo.Name));
                                cultureList.Add(cultureInfo.Name);
                            }
                        }
                    }
                    cultureList.Clear();
                    // If 15 or fewer entries were added, this assignment throws and the empty
                    // catch swallows it, leaving nothing selected.
                    mnu_SelectLCID.SelectedIndex = 15;
                }
                catch { }

                // The *.m?s pattern matches both kinds of preset file, .mcs settings and .mws
                // layouts; items are deduplicated by base name, so a preset that has both files
                // gets a single menu item.
                List<string> files = Directory.EnumerateFiles(LoadConfigRoot_Path, "*.m?s", SearchOption.TopDirectoryOnly).ToList();
                {
                    List<string> LayoutsType = new List<string>();
                    foreach (var file in files)
                    {
                        string fname = Path.GetFileNameWithoutExtension(file);
                        if (!LayoutsType.Contains(fname))
                        {
                            ToolStripMenuItem mnu_layout = new ToolStripMenuItem();
                            mnu_layout.Text = fname;
                            mnu_layout.Click += new System.EventHandler(this.mnu_Preset_CustomConfig_Click);
                            mnu_Layout.DropDownItems.Add(mnu_layout);
                            LayoutsType.Add(fname);
                        }
                    }
                    mnu_VersionView.Text = frm_VersionWnd.VersionNumber.Text;

                    bool result = false;

                    try
                    {
                        mutex = new Mutex(false, "machan");
                        // WaitOne(0) tests the named mutex without blocking; an abandoned mutex
                        // counts as acquired, so result is false only when another process
                        // currently owns it.
                        result = mutex.WaitOne(0, false);
                    }
                    catch (AbandonedMutexException)
                    {
                        result = true;
                    }
                    if (result == false)
                    {
                        // Answering yes only sets FunctionCodeAtShowned to -1; the constructor
                        // itself carries on.
                        if (MessageBox.Show(this, "既にまあちゃんが起動しています。\r\n通信がうまくいかないことがあります。\r\n\r\n終了しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            FunctionCodeAtShowned = -1;
                        }
                    }
                }
            }
                    
            catch (System.Configuration.ConfigurationException ConfigEx)
            {
                // Unreadable settings surface as a ConfigurationException whose inner exception
                // names the bad file. On yes, that file is deleted if present,
                // InitConfiguration_Click resets the settings, and FunctionCodeAtShowned is set to
                // 1. The casts assume the inner exception is itself a ConfigurationException.
                if(MessageBox.Show(this, "設定が無効です。初期化して再起動しますか？",
                   "起動準備エラー", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
                {
                    if (File.Exists(((System.Configuration.ConfigurationException)ConfigEx.InnerException).Filename))
                    {
                        try {
                            File.Delete(((System.Configuration.ConfigurationException)ConfigEx.InnerException).Filename);
                        } catch { }        
                    }
                    InitConfiguration_Click(null, null);
                    FunctionCodeAtShowned = 1;
                }
                else
                {
                    cls_Function.LogRecoder("SystemStartup", "FATAL", "initial error", ConfigEx.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any other startup failure shows the stack trace, logs the full exception and
                // sets FunctionCodeAtShowned to -1.
                MessageBox.Show(this, "プログラムの初期化ができなかったため、起動を完了できません\r\n\r\n【トレース】" + ex.StackTrace.ToString(),
                  "起動準備エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                cls_Function.LogRecoder("SystemStartup", "FATAL", "initial error", ex.ToString());
                FunctionCodeAtShowned = -1;
            }

            System.Threading.Thread.Sleep(500);

            // Enabled even after the errors caught above; only the return after the dictionary
            // failure skips it.
            StartupTimer.Enabled = true;
        }

        /// <summary>
        /// The clicked item's text is a preset base name, and its .mcs settings and .mws layout are
        /// loaded independently, so either file may be missing. After the settings load, a dialog
        /// asks for a user name and a class name, which are written into frm_Config. When the
        /// preset is marked local, the leader path calls mnu_CallServerExecute for each checked
        /// protocol only while no server mode is checked. The other path makes those calls only
        /// while some server mode is checked.
        /// </summary>
        private void mnu_Preset_CustomConfig_Click(object sender,EventArgs e)
        {
            string OpenFile = ((ToolStripMenuItem)sender).Text;
            string mcsFile = LoadConfigRoot_Path + "\\" + OpenFile + ".mcs";
            string wslFile = LoadConfigRoot_Path + "\\" + OpenFile + ".mws";
            if (File.Exists(mcsFile))
            {
                openMcs.FileName = mcsFile;
                LoadConfigSetting_Click(null, null);

                Machan_AfterLoadPreset MALP = new Machan_AfterLoadPreset();

                if (MALP.ShowDialog() == DialogResult.OK)
                {
                    // Invoke runs these assignments on the thread that owns frm_Config.
                    frm_Config.Invoke((Action)(() =>
                    {
                        frm_Config.AuthorName.Text = MALP.UserName.Text;
                        frm_Config.UDtalk_ServerRoomName.Text = MALP.ClassName.Text;
                    }));

                    if (MALP.isLocal.Checked)
                    {
                        if (MALP.isLeader.Checked)
                        {
                            if (!(mnu_Machan2015ServerMode.Checked || mnu_UDcastServerMode.Checked || mnu_UDtalkServerMode.Checked))
                            {
                                if(mnu_Machan2015.Checked)
                                {
                                    mnu_CallServerExecute(mnu_Machan2015ServerMode, null);
                                }
                                if (mnu_UDcast.Checked)
                                {
                                    mnu_CallServerExecute(mnu_UDcastServerMode, null);
                                }
                                if(mnu_UDtalk.Checked)
                                {
                                    mnu_CallServerExecute(mnu_UDtalkServerMode, null);
                                }
                            }
                        }
                        else
                        {
                            if (mnu_Machan2015ServerMode.Checked || mnu_UDcastServerMode.Checked || mnu_UDtalkServerMode.Checked)
                            {
                                if (mnu_Machan2015.Checked)
                                {
                                    mnu_CallServerExecute(mnu_Machan2015ServerMode, null);
                                }
                                if (mnu_UDcast.Checked)
                                {
                                    mnu_CallServerExecute(mnu_UDcastServerMode, null);
                                }
                                if (mnu_UDtalk.Checked)
                                {
                                    mnu_CallServerExecute(mnu_UDtalkServerMode, null);
                                }
                            }
                        }
                    }
                }
            }

            if (File.Exists(wslFile))
            {
                LoadDockLayout(wslFile);
            }
        }

        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
        }

        public void PlayBack_DataAdd(JsonConverter msg, TimeSpan sTime, bool ForceUpdate = false,bool ForceAdd=false)
        {
            // Records msg only while playback is recording with its timer enabled, or always when
            // ForceUpdate is set; the non-short-circuit | evaluates both sides.
            if ((frm_Playback.TimeUpdate.Enabled && frm_Playback.NowRecording) | ForceUpdate)
            {
                // A forced update keeps the caller's time. Otherwise the record is stamped with
                // the current time of day plus frm_Playback.OffsetTimer; for example, 10:00:00
                // plus 00:00:05 gives 10:00:05.
                TimeSpan Time = ForceUpdate ? sTime : (DateTime.Now.TimeOfDay+frm_Playback.OffsetTimer);
                AuthorClass AC = null;
                // While recording, the author is looked up only by SenderID and any error is
                // swallowed, so AC may stay null, the record then gets an empty name, and msg is
                // left unchanged.
                if (frm_Playback.NowRecording)
                {
                    try
                    {
                        if (msg.ContainsKey("SenderID"))
                        {
                            AC = cls_DS.DataSearch_Author(MachanData, (string)((Dictionary<string, object>)msg.Item)["SenderID"]);
                        }
                    }
                    catch { }
                }
                else
                {
                    // When not recording, an author is found by SenderID, built from AuthorName or
                    // Name, or left as an empty AuthorClass; a non-empty name is written back into
                    // msg as AuthorName.
                    if (msg.ContainsKey("SenderID"))
                    {
                        AC = cls_DS.DataSearch_Author(MachanData, (string)((Dictionary<string, object>)msg.Item)["SenderID"]);
                    }
                    if (AC == null)
                    {
                        if (msg.ContainsKey("AuthorName"))
                        {
                            AC = new AuthorClass() { Name = (string)((Dictionary<string, object>)msg.Item)["AuthorName"] };
                        }
                        else if (msg.ContainsKey("Name"))
                        {
                            AC = new AuthorClass() { Name = (string)((Dictionary<string, object>)msg.Item)["Name"] };
                        }
                        else
                        {
                            AC = new AuthorClass();
                        }
                    }
                    if (AC.Name != "")
                    {
                        ((Dictionary<string, object>)msg.Item)["AuthorName"] = AC.Name;
                    }
                }
                MemoryData recitem = new MemoryData()
                {
                    Text = msg.ContainsKey("MsgTxt") ? (string)((Dictionary<string, object>)msg.Item)["MsgTxt"] : ""
                    ,
                    InputName=AC!=null ? AC.Name:""
                    ,
                    Time = Time
                    ,
                    Raw = msg.Text,
                };

                // The key is the count before the add, so keys run 0, 1, 2 without gaps as long as
                // nothing is removed.
                RecordListDB.Add(RecordListDB.Count, recitem);
                if (msg.ContainsKey("Action"))
                {
                    // Only FIN and DIRECT actions can become visible rows, and then only when
                    // ForceAdd is set or DataRoute is OUTER; the row keeps its RecordListDB key.
                    if ((string)((Dictionary<string, object>)msg.Item)["Action"] == "FIN" || (string)((Dictionary<string, object>)msg.Item)["Action"] == "DIRECT")
                    {
                        if (ForceAdd || (msg.ContainsKey("DataRoute") && (string)((Dictionary<string, object>)msg.Item)["DataRoute"] == "OUTER"))
                        {
                            RecordListIdx.Add(RecordListDB.Count - 1, recitem);
                        }
                    }
                }
                // Maps the time in seconds to RecordListIdx.Count - 1, the position of the newest
                // visible row. If the first message is not a visible row, its time maps to -1; a
                // later record with the same exact time leaves the first mapping in place.
                if (!RecordListTime.ContainsKey(recitem.Time.TotalSeconds))
                {
                    RecordListTime.Add(recitem.Time.TotalSeconds, RecordListIdx.Count-1);
                }
                // Grid updates run on frm_Playback's thread. Both branches set the row count to
                // the number of visible rows and, unless ForceUpdate is set, scroll to the last
                // row.
                if (frm_Playback.InvokeRequired)
                {
                    frm_Playback.Invoke((Action)(() =>
                     {
                         frm_Playback.ProjectData.RowCount = RecordListIdx.Count > 0 ? RecordListIdx.Count : 0;
                         if (!ForceUpdate)
                         {
                             try
                             {
                                 // Scrolls only when there are at least two rows, because with one
                                 // row the first displayed row is already 0; the empty catch
                                 // swallows any error from setting the scroll index.
                                 if ((frm_Playback.ProjectData.Rows.Count-1) > 0)
                                 {
                                     frm_Playback.ProjectData.FirstDisplayedScrollingRowIndex = frm_Playback.ProjectData.Rows.Count - 1;
                                 }
                             }
                             catch
                             {
                             }
                         }
                     }));
                    
                }
                else
                {
                    frm_Playback.ProjectData.RowCount = RecordListIdx.Count > 0 ? RecordListIdx.Count : 0;
                    if (!ForceUpdate)
                    {
                        try
                        {
                            if ((frm_Playback.ProjectData.Rows.Count - 1) > 0)
                            {
                                frm_Playback.ProjectData.FirstDisplayedScrollingRowIndex = frm_Playback.ProjectData.Rows.Count - 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-registers this machine under ID. The old author and input entries, built with the
        /// current MyUserID, are removed first, so this must happen before MyUserID is replaced.
        /// MyUserID, MyUserIDd and the input author fields then take the new ID, and the entries
        /// are re-added with the config window's IP text and ToolName set to Machan. An empty ID
        /// changes nothing and is logged as FATAL.
        /// </summary>
        public void RegistMyData(string ID)
        {
            if (ID != "")
            {
                AuthorClass AC = new AuthorClass()
                {
                    ID = MyUserID,
                    Name = this.MyScreenName,
                };
                cls_DS.DataDel(this.MachanData, AC, frm_PartnerWnd);

                InputDataClass InDataTmp = new InputDataClass()
                {
                    AuthorID = MyUserID,
                    InputName = MyScreenName,
                    InputID = "",
                    InputText = ""
                };
                cls_DS.DataDel(this.MachanData, InDataTmp, frm_PartnerWnd);

                MyUserID = ID;
                MyUserIDd = MyUserID;
                InputDataAuthorID = MyUserID;
                InputDataAuthorName = MyScreenName;

                AC.IP = frm_Config.IPList.Text;
                AC.ID = MyUserID;
                AC.Name = MyScreenName;
                AC.ToolName = "Machan";

                cls_DS.DataAdd(this.MachanData, AC, frm_PartnerWnd, MyUserID);
                cls_DS.DataAdd(this.MachanData, InDataTmp, frm_InputWnd, frm_PartnerWnd, frm_VoiceQue, MyUserID);

                // Keeps the UDtalk operator's identifier in step with the new ID, but only when
                // UDtalk started and has an operator.
                if (cls_UDtalk != null && cls_UDtalk.roomTalkOperator != null)
                {
                    cls_UDtalk.roomTalkOperator.uniqueIdentifier = MyUserID;
                }
            }
            else
            {
                cls_Function.LogRecoder("RegistMyData", "FATAL", "ID登録時に空文字列を指示された", ID);
            }
        }

        /// <summary>
        /// Parses the command string into a message and passes it to CommandRequest unless its
        /// SenderID equals MyUserID, so this user's own commands coming back are ignored. The
        /// message must contain SenderID, because the dictionary indexer throws
        /// KeyNotFoundException otherwise.
        /// </summary>
        private void ProcMsg_OnTrance(ClassFileInfo.ClassFileInfoEventArg e)
        {
            JsonConverter msg = new JsonConverter();
            msg.Text = e.Command;
            msg.DivideTransact_Message();
            if ((string)((Dictionary<string, object>)msg.Item)["SenderID"] != this.MyUserID)
            {
                CommandRequest(msg, 2);
            }
        }
    }
}
