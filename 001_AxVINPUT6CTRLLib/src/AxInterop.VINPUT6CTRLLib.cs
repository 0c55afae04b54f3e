/*
 * Defines twenty event-data classes, each with a delegate of the same name plus "Handler" declared
 * near the end, whose signature takes the sender as object and an instance of that class as e.
 * Each class has one constructor, which copies its arguments into public fields in parameter order
 * and does nothing else: no validation, no null checks, no derived values. A subscriber gets the
 * instance through the matching delegate and reads the fields directly. The fields are writable,
 * so any code holding the instance can change what later readers of that same object see.
 */
namespace AxVINPUT6CTRLLib {
    using System.Windows.Forms;
    using System.Security.Permissions;
    
    /// <summary>
    /// _DVInput6CtrlEvents_ResultAcceptedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_ResultAcceptedEvent {
        
        /// <summary>
        /// The first of six string fields. Nothing separates them but their order, so a caller who
        /// swaps two string arguments still compiles and silently fills the wrong fields.
        /// </summary>
        public string strWritten;
        
        public string strSpoken;
        
        public string strTimeTag;
        
        public string strTags;
        
        public string strRuleName;
        
        public string strOption;
        
        /// <summary>
        /// The parameter names match the field names, so each parameter hides its field inside the
        /// body; the "this." prefix is what makes each assignment reach the field.
        /// </summary>
        public _DVInput6CtrlEvents_ResultAcceptedEvent(string strWritten, string strSpoken, string strTimeTag, string strTags, string strRuleName, string strOption) {
            // Without "this.", this line would assign the parameter to itself and strWritten would
            // stay null. The same holds for every assignment in these constructors.
            this.strWritten = strWritten;
            this.strSpoken = strSpoken;
            this.strTimeTag = strTimeTag;
            this.strTags = strTags;
            this.strRuleName = strRuleName;
            this.strOption = strOption;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_ResultUpdatedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_ResultUpdatedEvent {
        
        /// <summary>
        /// The class's only field, and the one string any handler of the matching delegate
        /// receives.
        /// </summary>
        public string strWritten;
        
        /// <summary>
        /// No parameterless constructor is declared, so every instance has to be created through
        /// this one, with its value supplied.
        /// </summary>
        public _DVInput6CtrlEvents_ResultUpdatedEvent(string strWritten) {
            this.strWritten = strWritten;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_EngineStartFailedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_EngineStartFailedEvent {
        
        /// <summary>
        /// A null or empty message passes straight through, because the constructor does not check
        /// it.
        /// </summary>
        public string strMessage;
        
        /// <summary>
        /// The constructor only assigns. It logs nothing and throws nothing of its own, so building
        /// one of these has no side effects.
        /// </summary>
        public _DVInput6CtrlEvents_EngineStartFailedEvent(string strMessage) {
            this.strMessage = strMessage;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_GrammarLoadedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_GrammarLoadedEvent {
        
        /// <summary>
        /// A plain bool set from the first constructor argument. Its meaning comes from whoever
        /// raises the event, not from this class.
        /// </summary>
        public bool bResult;
        
        public string strGrammarName;
        
        /// <summary>
        /// The bool comes first and the name second. Positional callers must keep that order,
        /// although named arguments would let them reorder it.
        /// </summary>
        public _DVInput6CtrlEvents_GrammarLoadedEvent(bool bResult, string strGrammarName) {
            this.bResult = bResult;
            this.strGrammarName = strGrammarName;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_WordAddedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_WordAddedEvent {
        
        /// <summary>
        /// The field order is bResult, strWord, strSpoken, and the constructor takes its arguments
        /// in the same order.
        /// </summary>
        public bool bResult;
        
        public string strWord;
        
        public string strSpoken;
        
        /// <summary>
        /// strWord and strSpoken are both strings, so passing them in reverse is not a compile
        /// error and gives a reversed result.
        /// </summary>
        public _DVInput6CtrlEvents_WordAddedEvent(bool bResult, string strWord, string strSpoken) {
            this.bResult = bResult;
            this.strWord = strWord;
            this.strSpoken = strSpoken;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_EnableRuleResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_EnableRuleResultEvent {
        
        /// <summary>
        /// One of two bools here. bResult is the first constructor argument and bEnable the last,
        /// so they cannot be swapped without also moving the two strings.
        /// </summary>
        public bool bResult;
        
        public string strGrammarName;
        
        public string strRuleName;
        
        /// <summary>
        /// bEnable is stored as given and never compared with bResult in this class.
        /// </summary>
        public bool bEnable;
        
        /// <summary>
        /// Four assignments in declaration order. Adding a field means adding both a parameter and
        /// an assignment here, or the new field stays at its default.
        /// </summary>
        public _DVInput6CtrlEvents_EnableRuleResultEvent(bool bResult, string strGrammarName, string strRuleName, bool bEnable) {
            this.bResult = bResult;
            this.strGrammarName = strGrammarName;
            this.strRuleName = strRuleName;
            this.bEnable = bEnable;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_GrammarRemovedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_GrammarRemovedEvent {
        
        /// <summary>
        /// bResult and strGrammarName have the same layout as in the class above, but the two are
        /// distinct types and cannot be converted into each other.
        /// </summary>
        public bool bResult;
        
        public string strGrammarName;
        
        /// <summary>
        /// Stores both values unchanged. Assigning a string copies only the reference, and since
        /// strings are immutable the caller cannot change the stored text afterwards.
        /// </summary>
        public _DVInput6CtrlEvents_GrammarRemovedEvent(bool bResult, string strGrammarName) {
            this.bResult = bResult;
            this.strGrammarName = strGrammarName;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_AddRuleWordResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_AddRuleWordResultEvent {
        
        /// <summary>
        /// This class has the same three fields in the same order as the rule-word remove and
        /// list-added classes below. Only the type name tells them apart.
        /// </summary>
        public bool bResult;
        
        public string strWritten;

        public string strSpoken;
        
        /// <summary>
        /// The written text comes before the spoken text here, which is the reverse of the
        /// word-first order used in the word-added class above.
        /// </summary>
        public _DVInput6CtrlEvents_AddRuleWordResultEvent(bool bResult, string strWritten, string strSpoken) {
            this.bResult = bResult;
            this.strWritten = strWritten;
            this.strSpoken = strSpoken;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_RemoveRuleWordResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_RemoveRuleWordResultEvent {
        
        /// <summary>
        /// Same layout as the add result above. A handler for the wrong delegate cannot be wired
        /// here, because each delegate names its own class.
        /// </summary>
        public bool bResult;
        
        public string strWritten;
        
        public string strSpoken;
        
        /// <summary>
        /// Copies the three arguments without checking them. An empty or null strWritten reaches
        /// subscribers unchanged.
        /// </summary>
        public _DVInput6CtrlEvents_RemoveRuleWordResultEvent(bool bResult, string strWritten, string strSpoken) {
            this.bResult = bResult;
            this.strWritten = strWritten;
            this.strSpoken = strSpoken;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_TerminateResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_TerminateResultEvent {
        
        /// <summary>
        /// The only field. Its default, false, never shows up uninitialised, because the
        /// constructor always assigns it.
        /// </summary>
        public bool bResult;
        
        /// <summary>
        /// Single-argument constructor, so there is no ordering risk here.
        /// </summary>
        public _DVInput6CtrlEvents_TerminateResultEvent(bool bResult) {
            this.bResult = bResult;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_ListAddedRuleWordResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_ListAddedRuleWordResultEvent {
        
        /// <summary>
        /// A third class with bResult, strWritten and strSpoken in that order, kept separate so
        /// that it pairs with its own delegate.
        /// </summary>
        public bool bResult;
        
        public string strWritten;
        
        public string strSpoken;
        
        /// <summary>
        /// Assigns exactly as the two rule-word constructors above do.
        /// </summary>
        public _DVInput6CtrlEvents_ListAddedRuleWordResultEvent(bool bResult, string strWritten, string strSpoken) {
            this.bResult = bResult;
            this.strWritten = strWritten;
            this.strSpoken = strSpoken;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_SpeakerChangedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_SpeakerChangedEvent {
        
        /// <summary>
        /// bResult is stored next to the user name, and either value can be read without the other.
        /// </summary>
        public bool bResult;
        
        public string strUserName;
        
        /// <summary>
        /// strUserName is stored as given, null included.
        /// </summary>
        public _DVInput6CtrlEvents_SpeakerChangedEvent(bool bResult, string strUserName) {
            this.bResult = bResult;
            this.strUserName = strUserName;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_GetVolumeResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_GetVolumeResultEvent {
        
        /// <summary>
        /// A signed int with no range check. Negative or very large values are kept exactly as
        /// passed.
        /// </summary>
        public int nVolume;
        
        /// <summary>
        /// No clamping or scaling happens here. A value of 150, for example, is stored as 150.
        /// </summary>
        public _DVInput6CtrlEvents_GetVolumeResultEvent(int nVolume) {
            this.nVolume = nVolume;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_TaskTrayModeChangedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_TaskTrayModeChangedEvent {
        
        /// <summary>
        /// Two bools in a row. A positional call such as (true, false) sets bResult to true and
        /// bEnable to false, and reversing them compiles without warning.
        /// </summary>
        public bool bResult;
        
        public bool bEnable;
        
        /// <summary>
        /// Both bools are assigned directly. Nothing ties bEnable to bResult.
        /// </summary>
        public _DVInput6CtrlEvents_TaskTrayModeChangedEvent(bool bResult, bool bEnable) {
            this.bResult = bResult;
            this.bEnable = bEnable;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_TemplateAddedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_TemplateAddedEvent {
        
        /// <summary>
        /// Four fields: a bool, two strings, then an int.
        /// </summary>
        public bool bResult;
        
        public string strSpoken;
        
        public string strText;
        
        /// <summary>
        /// nOption is an int with no checks, so any value, including zero or a negative number, is
        /// stored unchanged.
        /// </summary>
        public int nOption;
        
        /// <summary>
        /// strSpoken comes before strText, and both are strings, so their order is the only guard
        /// against mixing them up.
        /// </summary>
        public _DVInput6CtrlEvents_TemplateAddedEvent(bool bResult, string strSpoken, string strText, int nOption) {
            this.bResult = bResult;
            this.strSpoken = strSpoken;
            this.strText = strText;
            this.nOption = nOption;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_TemplateRemovedEvent
    /// </summary>
    public class _DVInput6CtrlEvents_TemplateRemovedEvent {
        
        /// <summary>
        /// The same bool-then-string pattern as the grammar-removed class, keyed here by strSpoken.
        /// </summary>
        public bool bResult;
        
        public string strSpoken;
        
        /// <summary>
        /// Plain assignment with no lookup or validation of strSpoken.
        /// </summary>
        public _DVInput6CtrlEvents_TemplateRemovedEvent(bool bResult, string strSpoken) {
            this.bResult = bResult;
            this.strSpoken = strSpoken;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_CreateSpeakerResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_CreateSpeakerResultEvent {
        
        /// <summary>
        /// bGroup is a separate flag, placed after the name rather than next to bResult.
        /// </summary>
        public bool bResult;
        
        public string strSpeakerName;
        
        public bool bGroup;
        
        /// <summary>
        /// The two bools sit at either end of the parameter list, so swapping them would also
        /// require moving the string, and the compiler would catch that.
        /// </summary>
        public _DVInput6CtrlEvents_CreateSpeakerResultEvent(bool bResult, string strSpeakerName, bool bGroup) {
            this.bResult = bResult;
            this.strSpeakerName = strSpeakerName;
            this.bGroup = bGroup;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_EngineStartFailedExEvent
    /// </summary>
    public class _DVInput6CtrlEvents_EngineStartFailedExEvent {
        
        /// <summary>
        /// An int code kept exactly as given. This class attaches no meaning to any particular
        /// value.
        /// </summary>
        public int nFailedCode;
        
        public string strMessage;
        
        /// <summary>
        /// Code first, message second. It carries the same message field as the plain start-failed
        /// class, plus the int.
        /// </summary>
        public _DVInput6CtrlEvents_EngineStartFailedExEvent(int nFailedCode, string strMessage) {
            this.nFailedCode = nFailedCode;
            this.strMessage = strMessage;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_SetParameterResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_SetParameterResultEvent {
        
        /// <summary>
        /// The only field here. Unlike the get-parameter class below, nothing records which setting
        /// was involved.
        /// </summary>
        public bool bResult;
        
        /// <summary>
        /// Stores the single bool and returns.
        /// </summary>
        public _DVInput6CtrlEvents_SetParameterResultEvent(bool bResult) {
            this.bResult = bResult;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_GetParameterResultEvent
    /// </summary>
    public class _DVInput6CtrlEvents_GetParameterResultEvent {
        
        /// <summary>
        /// Section, key and value follow bResult in that order, as three adjacent strings.
        /// </summary>
        public bool bResult;
        
        public string strSection;
        
        public string strKey;
        
        public string strValue;
        
        /// <summary>
        /// Three string parameters in a row are easy to misorder. For example, passing ("A", "B",
        /// "C") stores "A" as strSection, "B" as strKey and "C" as strValue.
        /// </summary>
        public _DVInput6CtrlEvents_GetParameterResultEvent(bool bResult, string strSection, string strKey, string strValue) {
            this.bResult = bResult;
            this.strSection = strSection;
            this.strKey = strKey;
            this.strValue = strValue;
        }
    }
    
    /// <summary>
    /// _DVInput6CtrlEvents_ResultAcceptedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_ResultAcceptedEventHandler(object sender, _DVInput6CtrlEvents_ResultAcceptedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_ResultUpdatedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_ResultUpdatedEventHandler(object sender, _DVInput6CtrlEvents_ResultUpdatedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_EngineStartFailedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_EngineStartFailedEventHandler(object sender, _DVInput6CtrlEvents_EngineStartFailedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_GrammarLoadedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_GrammarLoadedEventHandler(object sender, _DVInput6CtrlEvents_GrammarLoadedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_WordAddedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_WordAddedEventHandler(object sender, _DVInput6CtrlEvents_WordAddedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_EnableRuleResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_EnableRuleResultEventHandler(object sender, _DVInput6CtrlEvents_EnableRuleResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_GrammarRemovedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_GrammarRemovedEventHandler(object sender, _DVInput6CtrlEvents_GrammarRemovedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_AddRuleWordResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_AddRuleWordResultEventHandler(object sender, _DVInput6CtrlEvents_AddRuleWordResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler(object sender, _DVInput6CtrlEvents_RemoveRuleWordResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_TerminateResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_TerminateResultEventHandler(object sender, _DVInput6CtrlEvents_TerminateResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler(object sender, _DVInput6CtrlEvents_ListAddedRuleWordResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_SpeakerChangedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_SpeakerChangedEventHandler(object sender, _DVInput6CtrlEvents_SpeakerChangedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_GetVolumeResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_GetVolumeResultEventHandler(object sender, _DVInput6CtrlEvents_GetVolumeResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler(object sender, _DVInput6CtrlEvents_TaskTrayModeChangedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_TemplateAddedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_TemplateAddedEventHandler(object sender, _DVInput6CtrlEvents_TemplateAddedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_TemplateRemovedEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_TemplateRemovedEventHandler(object sender, _DVInput6CtrlEvents_TemplateRemovedEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_CreateSpeakerResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_CreateSpeakerResultEventHandler(object sender, _DVInput6CtrlEvents_CreateSpeakerResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_EngineStartFailedExEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_EngineStartFailedExEventHandler(object sender, _DVInput6CtrlEvents_EngineStartFailedExEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_SetParameterResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_SetParameterResultEventHandler(object sender, _DVInput6CtrlEvents_SetParameterResultEvent e);
    
    /// <summary>
    /// _DVInput6CtrlEvents_GetParameterResultEventHandler
    /// </summary>
    public delegate void _DVInput6CtrlEvents_GetParameterResultEventHandler(object sender, _DVInput6CtrlEvents_GetParameterResultEvent e);
}
