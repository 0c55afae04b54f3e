/*
 * Relays the program's input messages to the NVDA screen reader through its controller client DLL.
 * Machan_Audio_Start checks whether NVDA answers and sets the private Enabled flag. That flag
 * gates every later speech request in Machan_Comm_Recv until Machan_Audio_Stop clears it.
 * Machan_Comm_Recv dispatches on the Method, Mode and Action entries of a JSON command. It speaks
 * either the message text or a fixed announcement for the first or last line. AssistProgramRunning
 * looks for an nvda process, separately from the DLL check.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Timers;
using static Minovel.Machan_Output_Audio_NVDA.NativeMethods;

namespace Minovel
{
    class Machan_Output_Audio_NVDA
    {
        /// <summary>
        /// P/Invoke entry points of the NVDA controller client, each returning a uint status;
        /// Machan_Audio_Start treats 0 from the running test as success.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_testIfRunning", CharSet = CharSet.Unicode)]
            internal static extern uint nvdaController_testIfRunning();

            [DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_speakText", CharSet = CharSet.Unicode)]
            internal static extern uint nvdaController_speakText(string lpBuf);


            [DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_cancelSpeech", CharSet = CharSet.Unicode)]
            internal static extern uint nvdaController_cancelSpeech();

            [DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_setAppSleepMode", CharSet = CharSet.Unicode)]
            internal static extern uint nvdaController_setAppSleepMode(int mode);
        }

        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;
        /// <summary>
        /// Set only by Machan_Audio_Start and cleared by Machan_Audio_Stop; while it is false,
        /// Machan_Comm_Recv ignores every command.
        /// </summary>
        private bool Enabled = false;
        public void Machan_Audio_Start()
        {

            // Any non-zero status, for example when NVDA is not running, leaves speech disabled.
            Enabled = nvdaController_testIfRunning() == 0 ? true : false;
        }
        public void Machan_Comm_Recv(TelvaNia.JsonConverter Command)
        {
            if (Enabled == false) return;
            switch ((string)Command.Item["Method"])
            {
                case "INPUT":
                    switch ((string)Command.Item["Mode"])
                    {
                        case "BRAILLE":
                            // A non-empty ComStat entry suppresses speech for this braille input;
                            // a missing or empty one lets MsgTxt through.
                            if (Command.ContainsKey("ComStat") && (string)Command.Item["ComStat"] != "") break;
                            // Cancelling first makes the newest braille text interrupt speech
                            // still in progress instead of waiting behind it.
                            nvdaController_cancelSpeech();
                            nvdaController_speakText((string)Command.Item["MsgTxt"]);
                            break;
                        case "FIX":
                            // Only the LASTDATA and TOPDATA markers produce an announcement; any
                            // other value or a missing key stays silent.
                            if (Command.ContainsKey("BraillSubData"))
                            {
                                if ((string)Command.Item["BraillSubData"] == "LASTDATA")
                                {
                                    nvdaController_speakText("一番最後の行です");
                                }
                                if ((string)Command.Item["BraillSubData"] == "TOPDATA")
                                {
                                    nvdaController_speakText("一番古い行です");
                                }
                            }
                            break;
                        default:

                            // Modes other than BRAILLE and FIX are dispatched by their Action
                            // entry instead.
                            switch ((string)Command.Item["Action"])
                            {
                                case "NEXT":
                                    if (Command.ContainsKey("BraillSubData"))
                                    {
                                        if ((string)Command.Item["BraillSubData"] == "LASTDATA")
                                        {
                                            nvdaController_speakText("一番最後の行です");
                                        }
                                        if ((string)Command.Item["BraillSubData"] == "TOPDATA")
                                        {
                                            nvdaController_speakText("一番古い行です");
                                        }
                                    }
                                    break;
                                case "SET":
                                    // Only text whose MsgID matches this window's own input ID is
                                    // spoken, so SET commands for other inputs are ignored.
                                    if (Enabled && MainWindow.MyInputID == (string)Command.Item["MsgID"])
                                    {
                                        nvdaController_cancelSpeech();
                                        nvdaController_speakText((string)Command.Item["MsgTxt"]);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The parameter shadows the field, so this changes NVDA's sleep mode for the application
        /// (1 for true, 0 for false) without touching the speech gate.
        /// </summary>
        public void Machan_Audio_SetControlMode(bool Enabled)
        {
            nvdaController_setAppSleepMode(Enabled ? 1 : 0);
        }
        public void Machan_Audio_Stop()
        {
            // 進行中の発声をキャンセルして発声停止
            nvdaController_cancelSpeech();
            Enabled = false;
        }
        /// <summary>
        /// Returns true as soon as at least one process named nvda exists, because the loop returns
        /// on its first element; only an empty array reaches false.
        /// </summary>
        public bool AssistProgramRunning()
        {
            Process[] procs = Process.GetProcessesByName("nvda");
            for (int i = 0; i < procs.Length; i++)
            {
                Process p = procs[i];
                return true;

            }
            return false;
        }
    }
}
