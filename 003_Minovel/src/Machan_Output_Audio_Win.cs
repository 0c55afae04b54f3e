/*
 * Speaks the program's input messages with the Windows SAPI voice engine through the SpeechLib COM
 * interop. Machan_Audio_Start copies voice, speed, pitch and pause settings from the configuration
 * window on its UI thread. It then locks the voice selector and creates the SpVoice.
 * Machan_Comm_Recv routes commands to Say, which applies those settings and queues the text
 * asynchronously. Machan_Audio_Stop, which Dispose also calls, unlocks the selector and drops the
 * voice object, after which Say does nothing. Every Say call from Machan_Comm_Recv holds the
 * SayQue object as its lock.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using SpeechLib;

namespace Minovel
{
    class Machan_Output_Audio_Win : IDisposable
    {
        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;
        /// <summary>
        /// Null before start and after stop; Say and the BRAILLE branch check it so they stay
        /// silent then.
        /// </summary>
        private SpVoice ss;
        private Queue<string> SayQue = new Queue<string>();  //読み上げキュー
        private string SelectVoice = "";                     //speechlib有効時、選択されているボイス
        private int Speed;                                   //速度
        private int Pitch;                                   //ピッチ
        private int Silence;                                 //ポーズ時間
        public void Machan_Audio_Start()
        {
            //読み上げ処理に使うSpeechLibオブジェクトの作成
            if (ss != null)
            {
                // Restarting first stops the existing voice, so the settings are read again into a
                // new SpVoice.
                Machan_Audio_Stop();
            }

            // Invoke runs the block on the configuration window's thread and waits, so the fields
            // below are set before the voice is built from them.
            cls_Config.Invoke(new MethodInvoker(
             delegate ()
             {
                 // The voice selector stays locked while speech is active; Machan_Audio_Stop
                 // unlocks it again.
                 cls_Config.VoiceActorSel.Enabled = false;
                 if (cls_Config.VoiceList.SelectedItem != null)
                 {
                     SelectVoice = cls_Config.VoiceList.SelectedItem.ToString();
                 }

                 // Halves the control values with truncation toward zero, e.g. 7 becomes 3 and -7
                 // becomes -3. Speed goes to SpVoice.Rate, and pitch goes into the XML markup in
                 // Say.
                 Speed = (int)(cls_Config.mnu_VoiceSpeed.Value * 0.5);
                 Pitch = (int)(cls_Config.mnu_VoicePitch.Value * 0.5);
                 Silence = cls_Config.mnu_VoiceSilence.Value;


             }));

            ss = new SpVoice();
            // Takes the first installed voice whose Name attribute equals the selection; with no
            // match or no selection, the engine's default voice stays in place.
            foreach (SpObjectToken tok in ss.GetVoices("", ""))
            {
                if (tok.GetAttribute("Name") == SelectVoice)
                {
                    ss.Voice = tok;
                    break;
                }
            }
        }

        public void Machan_Comm_Recv(TelvaNia.JsonConverter Command)
        {
            switch ((string)Command.Item["Method"])
            {
                case "INPUT":
                    switch ((string)Command.Item["Mode"])
                    {
                        case "BRAILLE":
                            // Skipped when no voice exists or when ComStat is non-empty; a missing
                            // or empty ComStat lets MsgTxt through.
                            if (ss == null || (Command.ContainsKey("ComStat") && (string)Command.Item["ComStat"] != "")) break;
                            // Holding the SayQue lock keeps concurrent callers of Machan_Comm_Recv
                            // from entering Say at the same time.
                            lock (SayQue)
                            {
                                Say((string)Command.Item["MsgTxt"]);
                            }
                            break;
                        case "FIX":
                            // Only the LASTDATA and TOPDATA markers produce an announcement; any
                            // other value or a missing key stays silent.
                            if (Command.ContainsKey("BraillSubData"))
                            {
                                if ((string)Command.Item["BraillSubData"] == "LASTDATA")
                                {
                                    lock (SayQue)
                                    {
                                        Say("一番最後の行です");
                                    }
                                }
                                if ((string)Command.Item["BraillSubData"] == "TOPDATA")
                                {
                                    lock (SayQue)
                                    {
                                        Say("一番古い行です");
                                    }
                                }
                            }
                            break;
                        default:

                            switch ((string)Command.Item["Action"])
                            {
                                case "NEXT":
                                    if (Command.ContainsKey("BraillSubData"))
                                    {
                                        if ((string)Command.Item["BraillSubData"] == "LASTDATA")
                                        {
                                            lock (SayQue)
                                            {
                                                Say("一番最後の行です");
                                            }
                                        }
                                        if ((string)Command.Item["BraillSubData"] == "TOPDATA")
                                        {
                                            lock (SayQue)
                                            {
                                                Say("一番古い行です");
                                            }
                                        }
                                    }
                                    break;
                                case "DIRECT":
                                // DIRECT and FIN speak MsgTxt without the ComStat check used for
                                // BRAILLE.
                                case "FIN":
                                    lock (SayQue)
                                    {
                                        Say((string)Command.Item["MsgTxt"]);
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
        //発声処理
        public void Say(string msg)
        {
            // Rate and priority are applied again on every call, so each message uses the values
            // captured at start.
            if (ss != null)
            {
                ss.Rate = Speed;
                ss.Priority = SpeechVoicePriority.SVPNormal;
                // Only voices whose name contains Microsoft get the pitch and leading pause
                // markup. For example, Pitch 3 and Silence 200 give <xml><pitch
                // middle="3"><silence msec="200"/>text</pitch></xml>.
                if (SelectVoice.IndexOf("Microsoft") >= 0)
                {
                    msg = "<xml><pitch middle=\"" + Pitch + "\"><silence msec=\"" + Silence + "\"/>" + msg + "</pitch></xml>";
                }
                // Waits at most 100 ms for earlier speech before queueing. SVSFIsXML makes SAPI
                // parse tags in every message, wrapped or not, and SVSFlagsAsync returns without
                // waiting for this message to finish.
                ss.WaitUntilDone(100);
                ss.Speak(msg, SpeechVoiceSpeakFlags.SVSFlagsAsync| SpeechVoiceSpeakFlags.SVSFIsXML);
            }
        }




        /// <summary>
        /// Nothing to switch for this back end; the argument is ignored.
        /// </summary>
        public void Machan_Audio_SetControlMode(bool Enabled)
        {

        }
        public void Dispose()
        {
            Machan_Audio_Stop();
        }

        public void Machan_Audio_Stop()
        {
            // BeginInvoke posts the selector unlock to the configuration window's thread without
            // waiting for it.
            cls_Config.BeginInvoke(new MethodInvoker(
             delegate ()
             {
                 cls_Config.VoiceActorSel.Enabled = true;
             }));
            if (ss != null)
            {
                // The voice is paused and the reference dropped; a later start creates a fresh
                // SpVoice.
                ss.Pause();
                ss = null;
            }
        }
    }

}
