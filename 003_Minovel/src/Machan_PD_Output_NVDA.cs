/*
 * Forwards command dictionaries to the NVDA screen reader's braille display through the native
 * controller client DLL. Machan_Audio_Start checks whether NVDA is running and sets a shared
 * Enabled flag. Machan_Comm_Recv then routes each command by its Method, Mode and Action keys to
 * brailleMessage calls, and sends nothing while the flag is false. Machan_Audio_Stop clears the
 * flag and cancels speech. Machan_Audio_SetControlMode toggles NVDA's sleep mode for this app
 * without reading or changing the flag.
 */
using System;
using System.Collections.Generic;

namespace Minovel
{
    // NVDA コントローラークライアント

    class Machan_PD_Output_NVDA
    {
        #region NVDA制御セット

        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;

        /// <summary>
        /// Stays false until Machan_Audio_Start sees NVDA answer, so every braille call in
        /// Machan_Comm_Recv is skipped before start or after stop.
        /// </summary>
        private bool Enabled = false;

        public void Machan_Audio_Start()
        {
            // The controller client returns 0 when NVDA is reachable; any other code leaves output
            // disabled.
            this.Enabled = (NativeMethods.nvdaController_testIfRunning() == 0);
        }

        public void Machan_Comm_Recv(TelvaNia.JsonConverter Command)
        {
            // Each key is read with the dictionary indexer, so a missing Method, Mode, MsgTxt,
            // BraillSubData, Action or MsgID key throws KeyNotFoundException rather than being
            // skipped.
            switch ((string)((Dictionary<string, object>)Command.Item)["Method"])
            {
                case "INPUT":
                    if (Enabled == true)
                    {
                        switch ((string)((Dictionary<string, object>)Command.Item)["Mode"])
                        {
                            case "BRAILLE":
                                // With no ComStat key the text is always shown; with one, it is
                                // shown only when ComStat is the empty string.
                                if (Command.ContainsKey("ComStat"))
                                {
                                    if ((string)((Dictionary<string, object>)Command.Item)["ComStat"] == "")
                                    {
                                        NativeMethods.nvdaController_brailleMessage((string)((Dictionary<string, object>)Command.Item)["MsgTxt"]);
                                    }
                                }
                                else
                                {
                                    NativeMethods.nvdaController_brailleMessage((string)((Dictionary<string, object>)Command.Item)["MsgTxt"]);
                                }
                                break;
                            case "FIX":
                                // 音声部分は通常鳴動が関与 ＋ 点字に出力
                                if ((string)((Dictionary<string, object>)Command.Item)["BraillSubData"] == "LASTDATA")
                                {
                                    NativeMethods.nvdaController_brailleMessage("一番最後の行です");
                                }
                                if ((string)((Dictionary<string, object>)Command.Item)["BraillSubData"] == "TOPDATA")
                                {
                                    NativeMethods.nvdaController_brailleMessage("一番古い行です");
                                }
                                break;
                        }
                    }
                    break;
                default:
                    if (((string)((Dictionary<string, object>)Command.Item)["Action"] == "SET") && (Enabled == true))
                    {
                        // Only messages whose MsgID equals this window's own input ID are shown.
                        if (MainWindow.MyInputID == (string)((Dictionary<string, object>)Command.Item)["MsgID"])
                        {
                            NativeMethods.nvdaController_brailleMessage((string)((Dictionary<string, object>)Command.Item)["MsgTxt"]);
                        }
                    }
                    break;
            }
        }

        public void Machan_Audio_SetControlMode(bool Enabled)
        {
            // The parameter shadows the field, so true maps to 1 and false to 0 without touching
            // output enablement.
            NativeMethods.nvdaController_setAppSleepMode(Enabled ? 1 : 0);
        }

        public void Machan_Audio_Stop()
        {
            // Cleared before cancelling so that commands arriving afterwards are ignored.
            this.Enabled = false;
            NativeMethods.nvdaController_cancelSpeech();
        }

        #endregion NVDA制御セット

        #region NVDAインターフェース

        /// <summary>
        /// P/Invoke bindings with Unicode marshalling; apart from testIfRunning, callers ignore the
        /// returned status codes.
        /// </summary>
        internal static class NativeMethods
        {
            [System.Runtime.InteropServices.DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_testIfRunning", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            internal static extern UInt32 nvdaController_testIfRunning();

            [System.Runtime.InteropServices.DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_brailleMessage", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            internal static extern UInt32 nvdaController_brailleMessage(string lpBuf);

            [System.Runtime.InteropServices.DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_cancelSpeech", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            internal static extern UInt32 nvdaController_cancelSpeech();

            [System.Runtime.InteropServices.DllImport("nvdaControllerClient32.dll", EntryPoint = "nvdaController_setAppSleepMode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            internal static extern UInt32 nvdaController_setAppSleepMode(int mode);
        }

        #endregion NVDAインターフェース
    }
}
