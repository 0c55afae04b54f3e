namespace AxVINPUT6CTRLLib {
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;

    // The control wrapper as aximp makes it. Where COM can't create the control (Mono: no ActiveX), the first call makes
    // it with VB's CreateObject(ProgId), which there finds a loaded managed class with that [ProgId] (the stand-in).
    [AxHost.Clsid("{42306b5e-9c8f-4ae9-90f8-30e9034128c0}")]
    [System.ComponentModel.DesignTimeVisible(true)]
    public class AxVInput6Ctrl : AxHost {
        public const string ProgId = "VINPUT6CTRLLib.VInput6Ctrl";
        private VINPUT6CTRLLib._DVInput6Ctrl ocx;
        private AxVInput6CtrlEventMulticaster eventMulticaster;
        private IConnectionPoint connectionPoint;
        private int cookie;

        public AxVInput6Ctrl() : base("42306b5e-9c8f-4ae9-90f8-30e9034128c0") {
        }

        public event EventHandler EngineStartCompleted;
        public event _DVInput6CtrlEvents_ResultAcceptedEventHandler ResultAccepted;
        public event EventHandler ResultCreated;
        public event _DVInput6CtrlEvents_ResultUpdatedEventHandler ResultUpdated;
        public event EventHandler ResultRejected;
        public event EventHandler EngineClosed;
        public event _DVInput6CtrlEvents_EngineStartFailedEventHandler EngineStartFailed;
        public event _DVInput6CtrlEvents_GrammarLoadedEventHandler GrammarLoaded;
        public event _DVInput6CtrlEvents_WordAddedEventHandler WordAdded;
        public event _DVInput6CtrlEvents_EnableRuleResultEventHandler EnableRuleResult;
        public event EventHandler ControlActivated;
        public event EventHandler ControlDeactivated;
        public event _DVInput6CtrlEvents_GrammarRemovedEventHandler GrammarRemoved;
        public event EventHandler RecognizerPaused;
        public event EventHandler RecognizerResumed;
        public event _DVInput6CtrlEvents_AddRuleWordResultEventHandler AddRuleWordResult;
        public event _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler RemoveRuleWordResult;
        public event _DVInput6CtrlEvents_TerminateResultEventHandler TerminateResult;
        public event _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler ListAddedRuleWordResult;
        public event _DVInput6CtrlEvents_SpeakerChangedEventHandler SpeakerChanged;
        public event EventHandler ObjectInitialized;
        public event _DVInput6CtrlEvents_GetVolumeResultEventHandler GetVolumeResult;
        public event _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler TaskTrayModeChanged;
        public event _DVInput6CtrlEvents_TemplateAddedEventHandler TemplateAdded;
        public event _DVInput6CtrlEvents_TemplateRemovedEventHandler TemplateRemoved;
        public event _DVInput6CtrlEvents_CreateSpeakerResultEventHandler CreateSpeakerResult;
        public event _DVInput6CtrlEvents_EngineStartFailedExEventHandler EngineStartFailedEx;
        public event _DVInput6CtrlEvents_SetParameterResultEventHandler SetParameterResult;
        public event _DVInput6CtrlEvents_GetParameterResultEventHandler GetParameterResult;

        public virtual void StartEngine(string strEngineMode, string strAdditionalGrammar, string mode) => Ocx("StartEngine").StartEngine(strEngineMode, strAdditionalGrammar, mode);
        public virtual string AddRuleGrammar(string strGrammarFileName) => Ocx("AddRuleGrammar").AddRuleGrammar(strGrammarFileName);
        public virtual void RemoveRuleGrammar(string strGrammarName) => Ocx("RemoveRuleGrammar").RemoveRuleGrammar(strGrammarName);
        public virtual bool AddWord(string strWord, string strWordSpoken) => Ocx("AddWord").AddWord(strWord, strWordSpoken);
        public virtual void SetRuleEnabled(string strGrammarName, string strRuleName, bool enabled) => Ocx("SetRuleEnabled").SetRuleEnabled(strGrammarName, strRuleName, enabled);
        public virtual void ResumeRecognize() => Ocx("ResumeRecognize").ResumeRecognize();
        public virtual void PauseRecognize() => Ocx("PauseRecognize").PauseRecognize();
        public virtual int Activate(bool bActivate) => Ocx("Activate").Activate(bActivate);
        public virtual bool AddRuleWord(string strWritten, string strSpoken) => Ocx("AddRuleWord").AddRuleWord(strWritten, strSpoken);
        public virtual bool RemoveRuleWord(string strWritten, string strSpoken) => Ocx("RemoveRuleWord").RemoveRuleWord(strWritten, strSpoken);
        public virtual bool Terminate() => Ocx("Terminate").Terminate();
        public virtual bool ListAddedRuleWord(string strWritten) => Ocx("ListAddedRuleWord").ListAddedRuleWord(strWritten);
        public virtual bool GetVolume() => Ocx("GetVolume").GetVolume();
        public virtual bool AddTemplate(string strSpoken, string strText, int option) => Ocx("AddTemplate").AddTemplate(strSpoken, strText, option);
        public virtual bool RemoveTemplate(string strSpoken) => Ocx("RemoveTemplate").RemoveTemplate(strSpoken);
        public virtual bool CreateSpeaker(string SpeakerName) => Ocx("CreateSpeaker").CreateSpeaker(SpeakerName);
        public virtual bool CreateSpeakerEx(string strSpeakerName) => Ocx("CreateSpeakerEx").CreateSpeakerEx(strSpeakerName);
        public virtual bool SetParameter(string strSection, string strKey, string strValue) => Ocx("SetParameter").SetParameter(strSection, strKey, strValue);
        public virtual bool GetParameter(string strSection, string strKey) => Ocx("GetParameter").GetParameter(strSection, strKey);

        private VINPUT6CTRLLib._DVInput6Ctrl Ocx(string name) {
            if (ocx == null) {
                try {
                    ocx = (VINPUT6CTRLLib._DVInput6Ctrl)Microsoft.VisualBasic.Interaction.CreateObject(ProgId);
                    CreateSink();
                } catch (Exception) {
                    ocx = null;
                }
            }
            return ocx ?? throw new InvalidActiveXStateException(name, ActiveXInvokeKind.MethodInvoke);
        }

        // Advises the connection point itself: AxHost.ConnectionPointCookie is not implemented under Mono.
        protected override void CreateSink() {
            try {
                eventMulticaster = new AxVInput6CtrlEventMulticaster(this);
                Guid iid = typeof(VINPUT6CTRLLib._DVInput6CtrlEvents).GUID;
                ((IConnectionPointContainer)ocx).FindConnectionPoint(ref iid, out connectionPoint);
                connectionPoint.Advise(eventMulticaster, out cookie);
            } catch (Exception) {
            }
        }

        protected override void DetachSink() {
            try {
                connectionPoint.Unadvise(cookie);
            } catch (Exception) {
            }
        }

        protected override void AttachInterfaces() {
            try {
                ocx = (VINPUT6CTRLLib._DVInput6Ctrl)GetOcx();
            } catch (Exception) {
            }
        }

        internal void RaiseOnEngineStartCompleted(object sender, EventArgs e) => EngineStartCompleted?.Invoke(sender, e);
        internal void RaiseOnResultAccepted(object sender, _DVInput6CtrlEvents_ResultAcceptedEvent e) => ResultAccepted?.Invoke(sender, e);
        internal void RaiseOnResultCreated(object sender, EventArgs e) => ResultCreated?.Invoke(sender, e);
        internal void RaiseOnResultUpdated(object sender, _DVInput6CtrlEvents_ResultUpdatedEvent e) => ResultUpdated?.Invoke(sender, e);
        internal void RaiseOnResultRejected(object sender, EventArgs e) => ResultRejected?.Invoke(sender, e);
        internal void RaiseOnEngineClosed(object sender, EventArgs e) => EngineClosed?.Invoke(sender, e);
        internal void RaiseOnEngineStartFailed(object sender, _DVInput6CtrlEvents_EngineStartFailedEvent e) => EngineStartFailed?.Invoke(sender, e);
        internal void RaiseOnGrammarLoaded(object sender, _DVInput6CtrlEvents_GrammarLoadedEvent e) => GrammarLoaded?.Invoke(sender, e);
        internal void RaiseOnWordAdded(object sender, _DVInput6CtrlEvents_WordAddedEvent e) => WordAdded?.Invoke(sender, e);
        internal void RaiseOnEnableRuleResult(object sender, _DVInput6CtrlEvents_EnableRuleResultEvent e) => EnableRuleResult?.Invoke(sender, e);
        internal void RaiseOnControlActivated(object sender, EventArgs e) => ControlActivated?.Invoke(sender, e);
        internal void RaiseOnControlDeactivated(object sender, EventArgs e) => ControlDeactivated?.Invoke(sender, e);
        internal void RaiseOnGrammarRemoved(object sender, _DVInput6CtrlEvents_GrammarRemovedEvent e) => GrammarRemoved?.Invoke(sender, e);
        internal void RaiseOnRecognizerPaused(object sender, EventArgs e) => RecognizerPaused?.Invoke(sender, e);
        internal void RaiseOnRecognizerResumed(object sender, EventArgs e) => RecognizerResumed?.Invoke(sender, e);
        internal void RaiseOnAddRuleWordResult(object sender, _DVInput6CtrlEvents_AddRuleWordResultEvent e) => AddRuleWordResult?.Invoke(sender, e);
        internal void RaiseOnRemoveRuleWordResult(object sender, _DVInput6CtrlEvents_RemoveRuleWordResultEvent e) => RemoveRuleWordResult?.Invoke(sender, e);
        internal void RaiseOnTerminateResult(object sender, _DVInput6CtrlEvents_TerminateResultEvent e) => TerminateResult?.Invoke(sender, e);
        internal void RaiseOnListAddedRuleWordResult(object sender, _DVInput6CtrlEvents_ListAddedRuleWordResultEvent e) => ListAddedRuleWordResult?.Invoke(sender, e);
        internal void RaiseOnSpeakerChanged(object sender, _DVInput6CtrlEvents_SpeakerChangedEvent e) => SpeakerChanged?.Invoke(sender, e);
        internal void RaiseOnObjectInitialized(object sender, EventArgs e) => ObjectInitialized?.Invoke(sender, e);
        internal void RaiseOnGetVolumeResult(object sender, _DVInput6CtrlEvents_GetVolumeResultEvent e) => GetVolumeResult?.Invoke(sender, e);
        internal void RaiseOnTaskTrayModeChanged(object sender, _DVInput6CtrlEvents_TaskTrayModeChangedEvent e) => TaskTrayModeChanged?.Invoke(sender, e);
        internal void RaiseOnTemplateAdded(object sender, _DVInput6CtrlEvents_TemplateAddedEvent e) => TemplateAdded?.Invoke(sender, e);
        internal void RaiseOnTemplateRemoved(object sender, _DVInput6CtrlEvents_TemplateRemovedEvent e) => TemplateRemoved?.Invoke(sender, e);
        internal void RaiseOnCreateSpeakerResult(object sender, _DVInput6CtrlEvents_CreateSpeakerResultEvent e) => CreateSpeakerResult?.Invoke(sender, e);
        internal void RaiseOnEngineStartFailedEx(object sender, _DVInput6CtrlEvents_EngineStartFailedExEvent e) => EngineStartFailedEx?.Invoke(sender, e);
        internal void RaiseOnSetParameterResult(object sender, _DVInput6CtrlEvents_SetParameterResultEvent e) => SetParameterResult?.Invoke(sender, e);
        internal void RaiseOnGetParameterResult(object sender, _DVInput6CtrlEvents_GetParameterResultEvent e) => GetParameterResult?.Invoke(sender, e);
    }

    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxVInput6CtrlEventMulticaster : VINPUT6CTRLLib._DVInput6CtrlEvents {
        private AxVInput6Ctrl parent;

        public AxVInput6CtrlEventMulticaster(AxVInput6Ctrl parent) {
            this.parent = parent;
        }

        public virtual void EngineStartCompleted() => parent.RaiseOnEngineStartCompleted(parent, EventArgs.Empty);
        public virtual void ResultAccepted(string strWritten, string strSpoken, string strTimeTag, string strTags, string strRuleName, string strOption) => parent.RaiseOnResultAccepted(parent, new _DVInput6CtrlEvents_ResultAcceptedEvent(strWritten, strSpoken, strTimeTag, strTags, strRuleName, strOption));
        public virtual void ResultCreated() => parent.RaiseOnResultCreated(parent, EventArgs.Empty);
        public virtual void ResultUpdated(string strWritten) => parent.RaiseOnResultUpdated(parent, new _DVInput6CtrlEvents_ResultUpdatedEvent(strWritten));
        public virtual void ResultRejected() => parent.RaiseOnResultRejected(parent, EventArgs.Empty);
        public virtual void EngineClosed() => parent.RaiseOnEngineClosed(parent, EventArgs.Empty);
        public virtual void EngineStartFailed(string strMessage) => parent.RaiseOnEngineStartFailed(parent, new _DVInput6CtrlEvents_EngineStartFailedEvent(strMessage));
        public virtual void GrammarLoaded(bool bResult, string strGrammarName) => parent.RaiseOnGrammarLoaded(parent, new _DVInput6CtrlEvents_GrammarLoadedEvent(bResult, strGrammarName));
        public virtual void WordAdded(bool bResult, string strWord, string strSpoken) => parent.RaiseOnWordAdded(parent, new _DVInput6CtrlEvents_WordAddedEvent(bResult, strWord, strSpoken));
        public virtual void EnableRuleResult(bool bResult, string strGrammarName, string strRuleName, bool bEnable) => parent.RaiseOnEnableRuleResult(parent, new _DVInput6CtrlEvents_EnableRuleResultEvent(bResult, strGrammarName, strRuleName, bEnable));
        public virtual void ControlActivated() => parent.RaiseOnControlActivated(parent, EventArgs.Empty);
        public virtual void ControlDeactivated() => parent.RaiseOnControlDeactivated(parent, EventArgs.Empty);
        public virtual void GrammarRemoved(bool bResult, string strGrammarName) => parent.RaiseOnGrammarRemoved(parent, new _DVInput6CtrlEvents_GrammarRemovedEvent(bResult, strGrammarName));
        public virtual void RecognizerPaused() => parent.RaiseOnRecognizerPaused(parent, EventArgs.Empty);
        public virtual void RecognizerResumed() => parent.RaiseOnRecognizerResumed(parent, EventArgs.Empty);
        public virtual void AddRuleWordResult(bool bResult, string strWritten, string strSpoken) => parent.RaiseOnAddRuleWordResult(parent, new _DVInput6CtrlEvents_AddRuleWordResultEvent(bResult, strWritten, strSpoken));
        public virtual void RemoveRuleWordResult(bool bResult, string strWritten, string strSpoken) => parent.RaiseOnRemoveRuleWordResult(parent, new _DVInput6CtrlEvents_RemoveRuleWordResultEvent(bResult, strWritten, strSpoken));
        public virtual void TerminateResult(bool bResult) => parent.RaiseOnTerminateResult(parent, new _DVInput6CtrlEvents_TerminateResultEvent(bResult));
        public virtual void ListAddedRuleWordResult(bool bResult, string strWritten, string strSpoken) => parent.RaiseOnListAddedRuleWordResult(parent, new _DVInput6CtrlEvents_ListAddedRuleWordResultEvent(bResult, strWritten, strSpoken));
        public virtual void SpeakerChanged(bool bResult, string strUserName) => parent.RaiseOnSpeakerChanged(parent, new _DVInput6CtrlEvents_SpeakerChangedEvent(bResult, strUserName));
        public virtual void ObjectInitialized() => parent.RaiseOnObjectInitialized(parent, EventArgs.Empty);
        public virtual void GetVolumeResult(int nVolume) => parent.RaiseOnGetVolumeResult(parent, new _DVInput6CtrlEvents_GetVolumeResultEvent(nVolume));
        public virtual void TaskTrayModeChanged(bool bResult, bool bEnable) => parent.RaiseOnTaskTrayModeChanged(parent, new _DVInput6CtrlEvents_TaskTrayModeChangedEvent(bResult, bEnable));
        public virtual void TemplateAdded(bool bResult, string strSpoken, string strText, int nOption) => parent.RaiseOnTemplateAdded(parent, new _DVInput6CtrlEvents_TemplateAddedEvent(bResult, strSpoken, strText, nOption));
        public virtual void TemplateRemoved(bool bResult, string strSpoken) => parent.RaiseOnTemplateRemoved(parent, new _DVInput6CtrlEvents_TemplateRemovedEvent(bResult, strSpoken));
        public virtual void CreateSpeakerResult(bool bResult, string strSpeakerName, bool bGroup) => parent.RaiseOnCreateSpeakerResult(parent, new _DVInput6CtrlEvents_CreateSpeakerResultEvent(bResult, strSpeakerName, bGroup));
        public virtual void EngineStartFailedEx(int nFailedCode, string strMessage) => parent.RaiseOnEngineStartFailedEx(parent, new _DVInput6CtrlEvents_EngineStartFailedExEvent(nFailedCode, strMessage));
        public virtual void SetParameterResult(bool bResult) => parent.RaiseOnSetParameterResult(parent, new _DVInput6CtrlEvents_SetParameterResultEvent(bResult));
        public virtual void GetParameterResult(bool bResult, string strSection, string strKey, string strValue) => parent.RaiseOnGetParameterResult(parent, new _DVInput6CtrlEvents_GetParameterResultEvent(bResult, strSection, strKey, strValue));
    }
}
