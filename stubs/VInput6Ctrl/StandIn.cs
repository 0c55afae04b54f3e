// Stand-in for the speech-recognizer ActiveX control behind 001/002 (COM/ActiveX can't run under Mono): a plain device
// that "hears" text fed by Hear(text), or line by line from the file or pipe named by VINPUT6CTRL_FEED once the engine
// starts, and raises the control's events for it. Rule words and templates map a heard (spoken) text to its written form.
// Loaded into the process, it is what AxVInput6Ctrl gets from CreateObject(ProgId) under Mono.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using VINPUT6CTRLLib;

namespace VInput6Ctrl
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ProgId("VINPUT6CTRLLib.VInput6Ctrl")]
    public class StandIn : _DVInput6Ctrl, IConnectionPointContainer, IConnectionPoint
    {
        static readonly List<StandIn> started = new List<StandIn>();
        readonly Dictionary<int, _DVInput6CtrlEvents> sinks = new Dictionary<int, _DVInput6CtrlEvents>();
        readonly Dictionary<string, string> written = new Dictionary<string, string>(), parameters = new Dictionary<string, string>();
        int lastCookie;
        bool paused;

        public static void Hear(string text)
        {
            StandIn[] all;
            lock (started) all = started.ToArray();
            foreach (var r in all.Where(r => !r.paused)) {
                r.Raise(s => s.ResultCreated());
                r.Raise(s => s.ResultUpdated(text));
                r.Raise(s => s.ResultAccepted(r.written.TryGetValue(text, out var w) ? w : text, text, "", "", "", ""));
            }
        }

        void Raise(Action<_DVInput6CtrlEvents> e) { _DVInput6CtrlEvents[] all; lock (sinks) all = sinks.Values.ToArray(); foreach (var s in all) e(s); }

        public void StartEngine(string strEngineMode, string strAdditionalGrammar, string mode)
        {
            lock (started) if (!started.Contains(this)) started.Add(this);
            var feed = Environment.GetEnvironmentVariable("VINPUT6CTRL_FEED");
            var ctx = SynchronizationContext.Current;
            if (!string.IsNullOrEmpty(feed)) new Thread(() => {
                foreach (var line in File.ReadLines(feed))
                    if (ctx != null) ctx.Post(_ => Hear(line), null); else Hear(line);
            }) { IsBackground = true }.Start();
            Raise(s => s.EngineStartCompleted());
        }
        public bool Terminate() { lock (started) started.Remove(this); Raise(s => s.TerminateResult(true)); Raise(s => s.EngineClosed()); return true; }
        public string AddRuleGrammar(string strGrammarFileName) { var n = Path.GetFileNameWithoutExtension(strGrammarFileName); Raise(s => s.GrammarLoaded(true, n)); return n; }
        public void RemoveRuleGrammar(string strGrammarName) => Raise(s => s.GrammarRemoved(true, strGrammarName));
        public bool AddWord(string strWord, string strWordSpoken) { written[strWordSpoken] = strWord; Raise(s => s.WordAdded(true, strWord, strWordSpoken)); return true; }
        public void SetRuleEnabled(string strGrammarName, string strRuleName, bool enabled) => Raise(s => s.EnableRuleResult(true, strGrammarName, strRuleName, enabled));
        public void ResumeRecognize() { paused = false; Raise(s => s.RecognizerResumed()); }
        public void PauseRecognize() { paused = true; Raise(s => s.RecognizerPaused()); }
        public int Activate(bool bActivate) { Raise(s => { if (bActivate) s.ControlActivated(); else s.ControlDeactivated(); }); return 0; }
        public bool AddRuleWord(string strWritten, string strSpoken) { written[strSpoken] = strWritten; Raise(s => s.AddRuleWordResult(true, strWritten, strSpoken)); return true; }
        public bool RemoveRuleWord(string strWritten, string strSpoken)
        {
            var ok = written.TryGetValue(strSpoken, out var w) && w == strWritten && written.Remove(strSpoken);
            Raise(s => s.RemoveRuleWordResult(ok, strWritten, strSpoken));
            return ok;
        }
        public bool ListAddedRuleWord(string strWritten)
        {
            var spoken = written.FirstOrDefault(p => p.Value == strWritten).Key;
            Raise(s => s.ListAddedRuleWordResult(spoken != null, strWritten, spoken ?? ""));
            return true;
        }
        public bool GetVolume() { Raise(s => s.GetVolumeResult(0)); return true; }
        public bool AddTemplate(string strSpoken, string strText, int option) { written[strSpoken] = strText; Raise(s => s.TemplateAdded(true, strSpoken, strText, option)); return true; }
        public bool RemoveTemplate(string strSpoken) { var ok = written.Remove(strSpoken); Raise(s => s.TemplateRemoved(ok, strSpoken)); return ok; }
        public bool CreateSpeaker(string SpeakerName) { Raise(s => s.CreateSpeakerResult(true, SpeakerName, false)); return true; }
        public bool CreateSpeakerEx(string strSpeakerName) => CreateSpeaker(strSpeakerName);
        public bool SetParameter(string strSection, string strKey, string strValue) { parameters[strSection + "\n" + strKey] = strValue; Raise(s => s.SetParameterResult(true)); return true; }
        public bool GetParameter(string strSection, string strKey)
        {
            var ok = parameters.TryGetValue(strSection + "\n" + strKey, out var v);
            Raise(s => s.GetParameterResult(ok, strSection, strKey, v ?? ""));
            return ok;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_DVInput6CtrlEvents).GUID) throw new COMException("no such connection point", unchecked((int)0x80040200));
            ppCP = this;
        }
        public void Advise(object pUnkSink, out int pdwCookie) { lock (sinks) sinks[pdwCookie = ++lastCookie] = (_DVInput6CtrlEvents)pUnkSink; }
        public void Unadvise(int dwCookie) { lock (sinks) sinks.Remove(dwCookie); }
        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(_DVInput6CtrlEvents).GUID;
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = this;
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();
    }
}
