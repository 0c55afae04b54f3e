/*
 * Forwards notifications that arrive through the _DVInput6CtrlEvents interface to delegates stored
 * on one helper object. Each interface method checks its own public delegate field and, when one
 * is set, calls it with the arguments exactly as received; otherwise it returns and the
 * notification is dropped. All delegate fields start as null, so nothing reaches user code until a
 * delegate is assigned. The object holds no other state besides an int field that the constructor
 * sets to zero. Because the fields are public, code can attach, swap or clear handlers at any
 * time, and each later call uses whatever delegate the field holds then.
 */
namespace VINPUT6CTRLLib {
    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so COM clients
    /// see this object only through the interfaces it implements. The FHidden flag marks the type
    /// as hidden in a type library, so browsers and tools need not list it.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DVInput6CtrlEvents_SinkHelper : _DVInput6CtrlEvents {
        /// <summary>
        /// One delegate per interface method, each typed to match that method's signature. A field
        /// holds a single delegate reference, but a combined (multicast) delegate stored here would
        /// run all of its handlers in turn. Leaving a field null is how a caller opts out of that
        /// notification.
        /// </summary>
        public _DVInput6CtrlEvents_EngineStartCompletedEventHandler m_EngineStartCompletedDelegate;
        public _DVInput6CtrlEvents_ResultAcceptedEventHandler m_ResultAcceptedDelegate;
        public _DVInput6CtrlEvents_ResultCreatedEventHandler m_ResultCreatedDelegate;
        public _DVInput6CtrlEvents_ResultUpdatedEventHandler m_ResultUpdatedDelegate;
        public _DVInput6CtrlEvents_ResultRejectedEventHandler m_ResultRejectedDelegate;
        public _DVInput6CtrlEvents_EngineClosedEventHandler m_EngineClosedDelegate;
        public _DVInput6CtrlEvents_EngineStartFailedEventHandler m_EngineStartFailedDelegate;
        public _DVInput6CtrlEvents_GrammarLoadedEventHandler m_GrammarLoadedDelegate;
        public _DVInput6CtrlEvents_WordAddedEventHandler m_WordAddedDelegate;
        public _DVInput6CtrlEvents_EnableRuleResultEventHandler m_EnableRuleResultDelegate;
        public _DVInput6CtrlEvents_ControlActivatedEventHandler m_ControlActivatedDelegate;
        public _DVInput6CtrlEvents_ControlDeactivatedEventHandler m_ControlDeactivatedDelegate;
        public _DVInput6CtrlEvents_GrammarRemovedEventHandler m_GrammarRemovedDelegate;
        public _DVInput6CtrlEvents_RecognizerPausedEventHandler m_RecognizerPausedDelegate;
        public _DVInput6CtrlEvents_RecognizerResumedEventHandler m_RecognizerResumedDelegate;
        public _DVInput6CtrlEvents_AddRuleWordResultEventHandler m_AddRuleWordResultDelegate;
        public _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler m_RemoveRuleWordResultDelegate;
        public _DVInput6CtrlEvents_TerminateResultEventHandler m_TerminateResultDelegate;
        public _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler m_ListAddedRuleWordResultDelegate;
        public _DVInput6CtrlEvents_SpeakerChangedEventHandler m_SpeakerChangedDelegate;
        public _DVInput6CtrlEvents_ObjectInitializedEventHandler m_ObjectInitializedDelegate;
        public _DVInput6CtrlEvents_GetVolumeResultEventHandler m_GetVolumeResultDelegate;
        public _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler m_TaskTrayModeChangedDelegate;
        public _DVInput6CtrlEvents_TemplateAddedEventHandler m_TemplateAddedDelegate;
        public _DVInput6CtrlEvents_TemplateRemovedEventHandler m_TemplateRemovedDelegate;
        public _DVInput6CtrlEvents_CreateSpeakerResultEventHandler m_CreateSpeakerResultDelegate;
        public _DVInput6CtrlEvents_EngineStartFailedExEventHandler m_EngineStartFailedExDelegate;
        public _DVInput6CtrlEvents_SetParameterResultEventHandler m_SetParameterResultDelegate;
        public _DVInput6CtrlEvents_GetParameterResultEventHandler m_GetParameterResultDelegate;
        
        /// <summary>
        /// Set to zero by the constructor; no method in this class reads or changes it, so any
        /// other value is assigned from outside.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Pattern shared by every method below: test the matching field for null, invoke it if
        /// present, otherwise return. An exception thrown by the delegate is not caught here and
        /// passes back to whoever called the interface method.
        /// </summary>
        public void EngineStartCompleted() {
            if ((this.m_EngineStartCompletedDelegate != null)) {
                this.m_EngineStartCompletedDelegate();
            }
            else {
                // With no delegate attached the call simply ends, and the caller gets no sign that
                // nobody listened.
                return;
            }
        }
        
        /// <summary>
        /// Forwards all six strings unchanged and in the same order; a null or empty string passes
        /// straight through with no checks.
        /// </summary>
        public void ResultAccepted(string a, string b, string c, string d, string e, string f) {
            if ((this.m_ResultAcceptedDelegate != null)) {
                this.m_ResultAcceptedDelegate(a, b, c, d, e, f);
            }
            else {
                return;
            }
        }
        
        public void ResultCreated() {
            if ((this.m_ResultCreatedDelegate != null)) {
                this.m_ResultCreatedDelegate();
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// The single string is handed over without checks, so the handler must cope with null or
        /// empty text itself.
        /// </summary>
        public void ResultUpdated(string a) {
            if ((this.m_ResultUpdatedDelegate != null)) {
                this.m_ResultUpdatedDelegate(a);
            }
            else {
                return;
            }
        }
        
        public void ResultRejected() {
            if ((this.m_ResultRejectedDelegate != null)) {
                this.m_ResultRejectedDelegate();
            }
            else {
                return;
            }
        }
        
        public void EngineClosed() {
            if ((this.m_EngineClosedDelegate != null)) {
                this.m_EngineClosedDelegate();
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Forwards the one string argument as is; nothing here reads or changes it.
        /// </summary>
        public void EngineStartFailed(string a) {
            if ((this.m_EngineStartFailedDelegate != null)) {
                this.m_EngineStartFailedDelegate(a);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// The bool and string are passed on in the order received, so the handler's parameters
        /// must follow the same order.
        /// </summary>
        public void GrammarLoaded(bool a, string b) {
            if ((this.m_GrammarLoadedDelegate != null)) {
                this.m_GrammarLoadedDelegate(a, b);
            }
            else {
                return;
            }
        }
        
        public void WordAdded(bool a, string b, string c) {
            if ((this.m_WordAddedDelegate != null)) {
                this.m_WordAddedDelegate(a, b, c);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Four arguments, two bools and two strings, are forwarded in their original positions;
        /// swapping them in the delegate type would silently change their meaning.
        /// </summary>
        public void EnableRuleResult(bool a, string b, string c, bool d) {
            if ((this.m_EnableRuleResultDelegate != null)) {
                this.m_EnableRuleResultDelegate(a, b, c, d);
            }
            else {
                return;
            }
        }
        
        public void ControlActivated() {
            if ((this.m_ControlActivatedDelegate != null)) {
                this.m_ControlActivatedDelegate();
            }
            else {
                return;
            }
        }
        
        public void ControlDeactivated() {
            if ((this.m_ControlDeactivatedDelegate != null)) {
                this.m_ControlDeactivatedDelegate();
            }
            else {
                return;
            }
        }
        
        public void GrammarRemoved(bool a, string b) {
            if ((this.m_GrammarRemovedDelegate != null)) {
                this.m_GrammarRemovedDelegate(a, b);
            }
            else {
                return;
            }
        }
        
        public void RecognizerPaused() {
            if ((this.m_RecognizerPausedDelegate != null)) {
                this.m_RecognizerPausedDelegate();
            }
            else {
                return;
            }
        }
        
        public void RecognizerResumed() {
            if ((this.m_RecognizerResumedDelegate != null)) {
                this.m_RecognizerResumedDelegate();
            }
            else {
                return;
            }
        }
        
        public void AddRuleWordResult(bool a, string b, string c) {
            if ((this.m_AddRuleWordResultDelegate != null)) {
                this.m_AddRuleWordResultDelegate(a, b, c);
            }
            else {
                return;
            }
        }
        
        public void RemoveRuleWordResult(bool a, string b, string c) {
            if ((this.m_RemoveRuleWordResultDelegate != null)) {
                this.m_RemoveRuleWordResultDelegate(a, b, c);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Only a bool is forwarded; when no delegate is attached, that value is discarded.
        /// </summary>
        public void TerminateResult(bool a) {
            if ((this.m_TerminateResultDelegate != null)) {
                this.m_TerminateResultDelegate(a);
            }
            else {
                return;
            }
        }
        
        public void ListAddedRuleWordResult(bool a, string b, string c) {
            if ((this.m_ListAddedRuleWordResultDelegate != null)) {
                this.m_ListAddedRuleWordResultDelegate(a, b, c);
            }
            else {
                return;
            }
        }
        
        public void SpeakerChanged(bool a, string b) {
            if ((this.m_SpeakerChangedDelegate != null)) {
                this.m_SpeakerChangedDelegate(a, b);
            }
            else {
                return;
            }
        }
        
        public void ObjectInitialized() {
            if ((this.m_ObjectInitializedDelegate != null)) {
                this.m_ObjectInitializedDelegate();
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// The int goes to the handler as received; this class checks no range and clamps nothing.
        /// </summary>
        public void GetVolumeResult(int a) {
            if ((this.m_GetVolumeResultDelegate != null)) {
                this.m_GetVolumeResultDelegate(a);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Both bools are forwarded in order; the method sees them only as values to pass on.
        /// </summary>
        public void TaskTrayModeChanged(bool a, bool b) {
            if ((this.m_TaskTrayModeChangedDelegate != null)) {
                this.m_TaskTrayModeChangedDelegate(a, b);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Forwards a bool, two strings and an int unchanged; argument order here matches the
        /// delegate type's parameter order.
        /// </summary>
        public void TemplateAdded(bool a, string b, string c, int d) {
            if ((this.m_TemplateAddedDelegate != null)) {
                this.m_TemplateAddedDelegate(a, b, c, d);
            }
            else {
                return;
            }
        }
        
        public void TemplateRemoved(bool a, string b) {
            if ((this.m_TemplateRemovedDelegate != null)) {
                this.m_TemplateRemovedDelegate(a, b);
            }
            else {
                return;
            }
        }
        
        public void CreateSpeakerResult(bool a, string b, bool c) {
            if ((this.m_CreateSpeakerResultDelegate != null)) {
                this.m_CreateSpeakerResultDelegate(a, b, c);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// An int comes before the string here, as this delegate type requires, and both are passed
        /// through unchanged.
        /// </summary>
        public void EngineStartFailedEx(int a, string b) {
            if ((this.m_EngineStartFailedExDelegate != null)) {
                this.m_EngineStartFailedExDelegate(a, b);
            }
            else {
                return;
            }
        }
        
        public void SetParameterResult(bool a) {
            if ((this.m_SetParameterResultDelegate != null)) {
                this.m_SetParameterResultDelegate(a);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// One bool and three strings go on to the handler in the received order; there is no
        /// return value, so the handler cannot send anything back through this call.
        /// </summary>
        public void GetParameterResult(bool a, string b, string c, string d) {
            if ((this.m_GetParameterResultDelegate != null)) {
                this.m_GetParameterResultDelegate(a, b, c, d);
            }
            else {
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create the helper, and only from here are
        /// its initial values set.
        /// </summary>
        internal _DVInput6CtrlEvents_SinkHelper() {
            // Zero is the starting value; the class itself never changes it afterwards.
            this.m_dwCookie = 0;
            // Every delegate starts null, so before anything is assigned each interface method
            // takes its early-return branch and does nothing.
            this.m_EngineStartCompletedDelegate = null;
            this.m_ResultAcceptedDelegate = null;
            this.m_ResultCreatedDelegate = null;
            this.m_ResultUpdatedDelegate = null;
            this.m_ResultRejectedDelegate = null;
            this.m_EngineClosedDelegate = null;
            this.m_EngineStartFailedDelegate = null;
            this.m_GrammarLoadedDelegate = null;
            this.m_WordAddedDelegate = null;
            this.m_EnableRuleResultDelegate = null;
            this.m_ControlActivatedDelegate = null;
            this.m_ControlDeactivatedDelegate = null;
            this.m_GrammarRemovedDelegate = null;
            this.m_RecognizerPausedDelegate = null;
            this.m_RecognizerResumedDelegate = null;
            this.m_AddRuleWordResultDelegate = null;
            this.m_RemoveRuleWordResultDelegate = null;
            this.m_TerminateResultDelegate = null;
            this.m_ListAddedRuleWordResultDelegate = null;
            this.m_SpeakerChangedDelegate = null;
            this.m_ObjectInitializedDelegate = null;
            this.m_GetVolumeResultDelegate = null;
            this.m_TaskTrayModeChangedDelegate = null;
            this.m_TemplateAddedDelegate = null;
            this.m_TemplateRemovedDelegate = null;
            this.m_CreateSpeakerResultDelegate = null;
            this.m_EngineStartFailedExDelegate = null;
            this.m_SetParameterResultDelegate = null;
            this.m_GetParameterResultDelegate = null;
        }
    }
}
