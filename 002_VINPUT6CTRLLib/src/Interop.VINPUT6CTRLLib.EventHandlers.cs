#pragma warning disable CS1591 // Ignore "Missing XML Comment" warning
#pragma warning disable CS0108 // hides inherited member

namespace VINPUT6CTRLLib
{

/// <summary>
/// ComVisible(false) keeps each delegate type out of any COM type export, so these signatures are
/// only for managed subscribers. Handlers with no parameters, like this one, carry no data; the
/// only information is that the call happened.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ControlActivatedEventHandler();

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ControlDeactivatedEventHandler();

/// <summary>
/// The leading bool reports success or failure, and the two trailing arguments describe what was
/// created. With no request identifier in the signature, a handler that has several requests
/// pending can tell them apart only by the name and the flag.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_CreateSpeakerResultEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSpeakerName, bool bGroup);

/// <summary>
/// The trailing bEnable is separate from bResult, so a handler must check both: bResult for whether
/// the call succeeded and bEnable for which state was requested.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_EnableRuleResultEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strGrammarName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strRuleName, bool bEnable);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_EngineClosedEventHandler();

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_EngineStartCompletedEventHandler();

/// <summary>
/// UnmanagedType.BStr tells the marshaler to convert the COM BSTR into a managed string for each
/// call, so the handler receives an ordinary string and does not free the BSTR itself.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_EngineStartFailedEventHandler([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strMessage);

/// <summary>
/// Unlike the single-string failure handler above, this signature adds an int failure code ahead of
/// the message, so a handler can branch on the number instead of parsing text.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_EngineStartFailedExEventHandler(int nFailedCode, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strMessage);

/// <summary>
/// Four arguments arrive in a fixed order: the success flag, then section, key and value as BSTR
/// strings. A handler should read strValue only after checking bResult.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_GetParameterResultEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSection, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strKey, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strValue);

/// <summary>
/// The volume arrives as a plain int with no range stated here, so a handler should not assume any
/// bounds.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_GetVolumeResultEventHandler(int nVolume);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_GrammarLoadedEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strGrammarName);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_GrammarRemovedEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strGrammarName);

/// <summary>
/// The written and spoken strings are passed together, so a handler receives both forms of the
/// entry in one call.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strWritten, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSpoken);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ObjectInitializedEventHandler();

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_RecognizerPausedEventHandler();

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_RecognizerResumedEventHandler();

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strWritten, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSpoken);

/// <summary>
/// This is the widest signature in the file, with six BSTR strings in a fixed positional order.
/// Because every argument has the same type, swapping two parameters in a handler still compiles,
/// so keep the order exactly as declared.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ResultAcceptedEventHandler([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strWritten, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSpoken, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strTimeTag, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strTags, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strRuleName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strOption);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ResultCreatedEventHandler();

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ResultRejectedEventHandler();

/// <summary>
/// Only the written form is passed here, unlike the accepted-result handler, which also supplies
/// spoken form, tags and rule name.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_ResultUpdatedEventHandler([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strWritten);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_SetParameterResultEventHandler(bool bResult);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_SpeakerChangedEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strUserName);

/// <summary>
/// Both arguments are bool: bResult gives the outcome and bEnable the state that was asked for, so
/// the two must not be confused.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler(bool bResult, bool bEnable);

/// <summary>
/// nOption is a plain int whose values are not defined in this file, so treat it as opaque unless
/// its meaning is documented elsewhere.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_TemplateAddedEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSpoken, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strText, int nOption);

[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_TemplateRemovedEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSpoken);

/// <summary>
/// A lone bool reports whether termination succeeded; there is no message, so a false value carries
/// no further detail.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_TerminateResultEventHandler(bool bResult);

/// <summary>
/// The last delegate follows the same pattern as the others: a success flag first, then the strings
/// the result refers to.
/// </summary>
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public delegate void _DVInput6CtrlEvents_WordAddedEventHandler(bool bResult, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strWord, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string strSpoken);
}
