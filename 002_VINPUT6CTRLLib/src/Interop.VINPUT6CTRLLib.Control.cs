/*
 * Declares the managed view of a COM control whose members start and stop an engine, manage
 * grammars, rules, words, templates, speakers and parameters, and report outcomes as events. Calls
 * made on VInput6CtrlClass or through _DVInput6Ctrl are passed by the runtime to the COM object
 * and resolved by DispId through IDispatch, so the DispId numbers, not method names or order, bind
 * each member. Notifications come back through _DVInput6CtrlEvents, which the class names as its
 * event source. Several commands return only a bool while their data, such as a volume or a
 * parameter value, appears solely in the arguments of a matching event, so a caller needing that
 * data must handle the event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace VINPUT6CTRLLib {
    [ComImport, Guid("42306B5E-9C8F-4AE9-90F8-30E9034128C0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("VINPUT6CTRLLib._DVInput6CtrlEvents\0\0")]
    public partial class VInput6CtrlClass : _DVInput6Ctrl, VInput6Ctrl, _DVInput6CtrlEvents_Event {
        
        /// <summary>
        /// The runtime forwards this extern call to the COM object, which looks the member up by
        /// DispId 12; the same number appears on _DVInput6Ctrl and must stay equal in both places.
        /// All three strings are Optional and go across as BSTRs. Nothing is returned; start
        /// outcomes appear only as EngineStartCompleted, EngineStartFailed or EngineStartFailedEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(12)]
        public virtual extern void StartEngine([Optional][MarshalAs(UnmanagedType.BStr)] string strEngineMode, [Optional][MarshalAs(UnmanagedType.BStr)] string strAdditionalGrammar, [Optional][MarshalAs(UnmanagedType.BStr)] string mode);
        
        /// <summary>
        /// This is the only method in the file whose return value is a string, marshalled back from
        /// a BSTR. It takes a file name, while RemoveRuleGrammar and SetRuleEnabled take a grammar
        /// name, and GrammarLoaded reports a bool with a grammar name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(13)]
        public virtual extern string AddRuleGrammar([MarshalAs(UnmanagedType.BStr)] string strGrammarFileName);
        
        /// <summary>
        /// Returns nothing; GrammarRemoved (event DispId 13) carries a bool result together with
        /// the grammar name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(14)]
        public virtual extern void RemoveRuleGrammar([MarshalAs(UnmanagedType.BStr)] string strGrammarName);
        
        /// <summary>
        /// The bool comes back through IDispatch as a VARIANT boolean; WordAdded repeats both
        /// strings with its own bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(15)]
        public virtual extern bool AddWord([MarshalAs(UnmanagedType.BStr)] string strWord, [MarshalAs(UnmanagedType.BStr)] string strWordSpoken);
        
        /// <summary>
        /// The bool enabled flag travels as a VARIANT boolean; EnableRuleResult echoes the grammar
        /// name, the rule name and the requested flag alongside its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(16)]
        public virtual extern void SetRuleEnabled([MarshalAs(UnmanagedType.BStr)] string strGrammarName, [MarshalAs(UnmanagedType.BStr)] string strRuleName, bool enabled);
        
        /// <summary>
        /// Returns nothing; the only matching signal in the events interface is the argument-less
        /// RecognizerResumed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(17)]
        public virtual extern void ResumeRecognize();
        
        /// <summary>
        /// Returns nothing; RecognizerPaused, with no arguments, is its counterpart among the
        /// events.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(18)]
        public virtual extern void PauseRecognize();
        
        /// <summary>
        /// Unlike the bool-returning commands, this returns an int; ControlActivated and
        /// ControlDeactivated carry no values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(19)]
        public virtual extern int Activate(bool bActivate);
        
        /// <summary>
        /// AddRuleWordResult echoes both strings with a bool, and the delegate below has exactly
        /// that signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(20)]
        public virtual extern bool AddRuleWord([MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        /// <summary>
        /// RemoveRuleWordResult reports the outcome with the same written and spoken pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(21)]
        public virtual extern bool RemoveRuleWord([MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        /// <summary>
        /// TerminateResult carries a bool; EngineClosed is a separate argument-less event.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(22)]
        public virtual extern bool Terminate();
        
        /// <summary>
        /// Only the written form is passed in, but ListAddedRuleWordResult returns both a written
        /// and a spoken string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(23)]
        public virtual extern bool ListAddedRuleWord([MarshalAs(UnmanagedType.BStr)] string strWritten);
        
        /// <summary>
        /// The bool return cannot hold a level; the only int volume in this file is nVolume in
        /// GetVolumeResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(26)]
        public virtual extern bool GetVolume();
        
        /// <summary>
        /// The int option is echoed back as nOption in TemplateAdded, together with both strings
        /// and a bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(28)]
        public virtual extern bool AddTemplate([MarshalAs(UnmanagedType.BStr)] string strSpoken, [MarshalAs(UnmanagedType.BStr)] string strText, int option);
        
        /// <summary>
        /// Templates are removed by the spoken string alone, matching the single string in
        /// TemplateRemoved.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(29)]
        public virtual extern bool RemoveTemplate([MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        /// <summary>
        /// CreateSpeakerResult is the event that names a created speaker; it adds a bGroup flag
        /// that neither creation call takes as an argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(30)]
        public virtual extern bool CreateSpeaker([MarshalAs(UnmanagedType.BStr)] string SpeakerName);
        
        /// <summary>
        /// Same one-string signature as CreateSpeaker under a different DispId, 31, so the two are
        /// separate members on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(31)]
        public virtual extern bool CreateSpeakerEx([MarshalAs(UnmanagedType.BStr)] string strSpeakerName);
        
        /// <summary>
        /// SetParameterResult reports only a bool and does not repeat the section, key or value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(33)]
        public virtual extern bool SetParameter([MarshalAs(UnmanagedType.BStr)] string strSection, [MarshalAs(UnmanagedType.BStr)] string strKey, [MarshalAs(UnmanagedType.BStr)] string strValue);
        
        /// <summary>
        /// The bool return holds no value; the value read for a section and key arrives as strValue
        /// in GetParameterResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(34)]
        public virtual extern bool GetParameter([MarshalAs(UnmanagedType.BStr)] string strSection, [MarshalAs(UnmanagedType.BStr)] string strKey);
    }
    
    /// <summary>
    /// ComVisible(false) keeps this delegate from being exposed to COM. Its parameters, a bool and
    /// two BSTR strings, match AddRuleWordResult at event DispId 16, so it can serve as the handler
    /// type for that event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVInput6CtrlEvents_AddRuleWordResultEventHandler(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
    
    /// <summary>
    /// A pure IDispatch interface, so every call is late-bound through Invoke using the DispId.
    /// VInput6CtrlClass implements it and repeats each member with the same DispId, so an edit here
    /// must be mirrored there.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("E090CB1D-5B1F-417E-867F-781BC0A3C7B0")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _DVInput6Ctrl {
        
        /// <summary>
        /// Calls through the interface reach the same COM member as the class method with DispId
        /// 12.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(12)]
        void StartEngine([Optional][MarshalAs(UnmanagedType.BStr)] string strEngineMode, [Optional][MarshalAs(UnmanagedType.BStr)] string strAdditionalGrammar, [Optional][MarshalAs(UnmanagedType.BStr)] string mode);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(13)]
        string AddRuleGrammar([MarshalAs(UnmanagedType.BStr)] string strGrammarFileName);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(14)]
        void RemoveRuleGrammar([MarshalAs(UnmanagedType.BStr)] string strGrammarName);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(15)]
        bool AddWord([MarshalAs(UnmanagedType.BStr)] string strWord, [MarshalAs(UnmanagedType.BStr)] string strWordSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(16)]
        void SetRuleEnabled([MarshalAs(UnmanagedType.BStr)] string strGrammarName, [MarshalAs(UnmanagedType.BStr)] string strRuleName, bool enabled);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(17)]
        void ResumeRecognize();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(18)]
        void PauseRecognize();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(19)]
        int Activate(bool bActivate);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(20)]
        bool AddRuleWord([MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(21)]
        bool RemoveRuleWord([MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(22)]
        bool Terminate();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(23)]
        bool ListAddedRuleWord([MarshalAs(UnmanagedType.BStr)] string strWritten);
        
        /// <summary>
        /// As on the class, the volume is reported only through GetVolumeResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(26)]
        bool GetVolume();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(28)]
        bool AddTemplate([MarshalAs(UnmanagedType.BStr)] string strSpoken, [MarshalAs(UnmanagedType.BStr)] string strText, int option);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(29)]
        bool RemoveTemplate([MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(30)]
        bool CreateSpeaker([MarshalAs(UnmanagedType.BStr)] string SpeakerName);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(31)]
        bool CreateSpeakerEx([MarshalAs(UnmanagedType.BStr)] string strSpeakerName);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(33)]
        bool SetParameter([MarshalAs(UnmanagedType.BStr)] string strSection, [MarshalAs(UnmanagedType.BStr)] string strKey, [MarshalAs(UnmanagedType.BStr)] string strValue);
        
        /// <summary>
        /// The value itself arrives through GetParameterResult, not through this bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(34)]
        bool GetParameter([MarshalAs(UnmanagedType.BStr)] string strSection, [MarshalAs(UnmanagedType.BStr)] string strKey);
    }
    
    /// <summary>
    /// Implemented by an event sink that the COM object calls through IDispatch with DispIds 1 to
    /// 29. These numbers are a separate space from the command DispIds: DispId 12 here is
    /// ControlDeactivated, while DispId 12 on _DVInput6Ctrl is StartEngine.
    /// </summary>
    [ComImport]
    [Guid("F6F2C33F-E91D-4132-AFBE-EDA4E2BF2483")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DVInput6CtrlEvents {
        
        /// <summary>
        /// Argument-less success signal for StartEngine, which returns nothing itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(1)]
        void EngineStartCompleted();
        
        /// <summary>
        /// The richest event here: six BSTR strings covering written text, spoken text, a time tag,
        /// tags, the rule name and an option string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2)]
        void ResultAccepted([MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken, [MarshalAs(UnmanagedType.BStr)] string strTimeTag, [MarshalAs(UnmanagedType.BStr)] string strTags, [MarshalAs(UnmanagedType.BStr)] string strRuleName, [MarshalAs(UnmanagedType.BStr)] string strOption);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        void ResultCreated();
        
        /// <summary>
        /// Carries only the written text, unlike ResultAccepted, which also supplies the spoken
        /// form, tags and rule name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(4)]
        void ResultUpdated([MarshalAs(UnmanagedType.BStr)] string strWritten);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(5)]
        void ResultRejected();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(6)]
        void EngineClosed();
        
        /// <summary>
        /// Reports failure as a message only; EngineStartFailedEx at DispId 27 adds an int failure
        /// code before the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(7)]
        void EngineStartFailed([MarshalAs(UnmanagedType.BStr)] string strMessage);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(8)]
        void GrammarLoaded(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strGrammarName);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(9)]
        void WordAdded(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strWord, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(10)]
        void EnableRuleResult(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strGrammarName, [MarshalAs(UnmanagedType.BStr)] string strRuleName, bool bEnable);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(11)]
        void ControlActivated();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(12)]
        void ControlDeactivated();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(13)]
        void GrammarRemoved(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strGrammarName);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(14)]
        void RecognizerPaused();
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(15)]
        void RecognizerResumed();
        
        /// <summary>
        /// Same signature as the _DVInput6CtrlEvents_AddRuleWordResultEventHandler delegate, which
        /// makes that delegate usable as its handler type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(16)]
        void AddRuleWordResult(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(17)]
        void RemoveRuleWordResult(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(18)]
        void TerminateResult(bool bResult);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(19)]
        void ListAddedRuleWordResult(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strWritten, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        /// <summary>
        /// Carries a bool and a user name; it is separate from CreateSpeakerResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(20)]
        void SpeakerChanged(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strUserName);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(21)]
        void ObjectInitialized();
        
        /// <summary>
        /// Delivers the int level that GetVolume's bool return cannot hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(22)]
        void GetVolumeResult(int nVolume);
        
        /// <summary>
        /// Reports both a result and the resulting enable state as two bools.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(23)]
        void TaskTrayModeChanged(bool bResult, bool bEnable);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(24)]
        void TemplateAdded(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strSpoken, [MarshalAs(UnmanagedType.BStr)] string strText, int nOption);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(25)]
        void TemplateRemoved(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strSpoken);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(26)]
        void CreateSpeakerResult(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strSpeakerName, bool bGroup);
        
        /// <summary>
        /// An extended form of EngineStartFailed with a numeric code; a handler may receive either
        /// form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(27)]
        void EngineStartFailedEx(int nFailedCode, [MarshalAs(UnmanagedType.BStr)] string strMessage);
        
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(28)]
        void SetParameterResult(bool bResult);
        
        /// <summary>
        /// Echoes the requested section and key alongside the value, so a handler can tell which
        /// GetParameter call this answers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(29)]
        void GetParameterResult(bool bResult, [MarshalAs(UnmanagedType.BStr)] string strSection, [MarshalAs(UnmanagedType.BStr)] string strKey, [MarshalAs(UnmanagedType.BStr)] string strValue);
    }
} // VINPUT6CTRLLib
#pragma warning restore 1591
