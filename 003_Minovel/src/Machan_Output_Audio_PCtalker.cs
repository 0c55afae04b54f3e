/*
 * Speaks the program's input messages through the Pctkusr.dll speech library, which is loaded at
 * run time instead of being bound statically. The nested Um_PCtalkerDll owns the module handle
 * from LoadLibrary and turns named exports into delegates. Machan_Audio_Start uses it to bind
 * SoundMessage and sets the Enabled flag only if the binding succeeds. Machan_Comm_Recv checks
 * that flag for each command and passes either message text or a fixed line announcement to
 * SoundMessage. Machan_Audio_Stop only clears the flag, while Dispose frees the library and drops
 * the delegate.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static Minovel.Machan_Output_Audio_PCtalker.NativeMethods;

namespace Minovel
{
    class Machan_Output_Audio_PCtalker : IDisposable
    {
        internal static class NativeMethods
        {
            /// <summary>
            /// Raw kernel32 loader functions used by Um_PCtalkerDll; GetProcAddress takes an ANSI
            /// export name, hence CharSet.Ansi.
            /// </summary>
            [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern IntPtr LoadLibrary(string lpFileName);

            [DllImport("kernel32", SetLastError = true)]
            internal static extern bool FreeLibrary(IntPtr hModule);

            [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

            //Provide an advanced wrapper to dynamically load dll and using PInvoke in it
            internal class Um_PCtalkerDll : IDisposable
            {
                /// <summary>
                /// Zero when LoadLibrary failed, in which case Dispose skips FreeLibrary.
                /// </summary>
                private readonly IntPtr moduleHandle;

                public Um_PCtalkerDll(string lpFileName)
                {
                    moduleHandle = LoadLibrary(lpFileName);
                }

                public IntPtr ModuleHandle
                {
                    get
                    {
                        return moduleHandle;
                    }
                }

                /// <summary>
                /// Looks up the export by name and wraps its address as a delegate of type T. When
                /// the module or export is missing, GetProcAddress yields IntPtr.Zero and the
                /// marshaler throws, and Machan_Audio_Start catches that.
                /// </summary>
                public T GetProcDelegate<T>(string method) where T : class
                {
                    return Marshal.GetDelegateForFunctionPointer(GetProcAddress(moduleHandle, method), typeof(T)) as T;
                }

                // Finalizer call Dispose
                ~Um_PCtalkerDll()
                {
                    this.Dispose();
                }

                #region IDisposable Members

                public void Dispose()
                {
                    if (moduleHandle != IntPtr.Zero) FreeLibrary(moduleHandle);
                    // After an explicit Dispose, the finalizer is suppressed, so it does not reach
                    // FreeLibrary a second time.
                    GC.SuppressFinalize(this);
                }

                #endregion
            }
        }

        public Machan_MainWindow MainWindow;
        public Machan_Config_Wnd cls_Config;
        private bool Enabled = false;


        /// <summary>
        /// Matches the native SoundMessage signature: the text to speak and a flags word; every
        /// call here passes 0.
        /// </summary>
        private delegate bool SoundMessageDelegate(String lpszString, int flags);
        private Um_PCtalkerDll PCtk = null;
        private SoundMessageDelegate SoundMessage = null;

        public void Machan_Audio_Start()
        {
            Enabled = false; // 継続モードがONだと読み上げの開始が動かないので
            // A new wrapper is created on each start. A failed load still yields an object with a
            // zero handle, and the failure only surfaces when the delegate is bound.
            PCtk = new Um_PCtalkerDll("Pctkusr.dll");
            if (PCtk != null)
            {
                try
                {
                    // Binding happens inside the try block, so a missing DLL or export leaves
                    // Enabled false instead of propagating the exception.
                    SoundMessage = PCtk.GetProcDelegate<SoundMessageDelegate>("SoundMessage");
                    Enabled = PCtk != null && SoundMessage != null;
                }
                catch { Enabled = false; }


                if (Enabled == true)
                {
                    // The connection announcement is spoken only after the binding succeeded.
                    SoundMessage("PCトーカー接続完了。まあちゃんの読み上げを開始しました。", 0);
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
                            // This branch returns directly when speech is disabled; nothing
                            // follows the switch, so the effect equals a break.
                            if (Enabled == false) return;

                            // A non-empty ComStat entry suppresses speech; a missing or empty one
                            // hands MsgTxt straight to SoundMessage with no cancel beforehand.
                            if (Command.ContainsKey("ComStat") && (string)Command.Item["ComStat"] != "") break;
                            SoundMessage((string)Command.Item["MsgTxt"], 0);

                            break;
                        case "FIX":
                            // Checking Enabled first means an instance whose binding failed never
                            // invokes the unbound SoundMessage delegate.
                            if (Enabled && Command.ContainsKey("BraillSubData"))
                            {
                                if ((string)Command.Item["BraillSubData"] == "LASTDATA")
                                {
                                    SoundMessage("一番最後の行です", 0);
                                }
                                if ((string)Command.Item["BraillSubData"] == "TOPDATA")
                                {
                                    SoundMessage("一番古い行です", 0);
                                }
                            }
                            break;
                        default:
                            switch ((string)Command.Item["Action"])
                            {
                                case "NEXT":
                                    if (Enabled && Command.ContainsKey("BraillSubData"))
                                    {
                                        if ((string)Command.Item["BraillSubData"] == "LASTDATA")
                                        {
                                            SoundMessage("一番最後の行です", 0);
                                        }
                                        if ((string)Command.Item["BraillSubData"] == "TOPDATA")
                                        {
                                            SoundMessage("一番古い行です", 0);
                                        }
                                    }
                                    break;
                                case "DIRECT":
                                // DIRECT and FIN both speak the command's MsgTxt as it arrives.
                                case "FIN":
                                    if(Enabled)
                                    {
                                        SoundMessage((string)Command.Item["MsgTxt"], 0);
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
        /// Accepts the mode but does nothing for this back end.
        /// </summary>
        public void Machan_Audio_SetControlMode(bool Enabled)
        {

        }
        /// <summary>
        /// Only closes the gate; the DLL stays loaded and the delegate bound until Dispose, and a
        /// later start creates a fresh wrapper.
        /// </summary>
        public void Machan_Audio_Stop()
        {

            Enabled = false;
        }
        /// <summary>
        /// Frees the library through the wrapper, then clears both references.
        /// </summary>
        public void Dispose()
        {
            if (PCtk != null) PCtk.Dispose();
            PCtk = null;
            SoundMessage = null;
        }

        /// <summary>
        /// Reports true as soon as any process named pctalker exists; only an empty array reaches
        /// false.
        /// </summary>
        public bool AssistProgramRunning()
        {
            Process[] procs = Process.GetProcessesByName("pctalker");
            for (int i = 0; i < procs.Length; i++)
            {
                Process p = procs[i];
                return true;

            }
            return false;
        }

    }

}
