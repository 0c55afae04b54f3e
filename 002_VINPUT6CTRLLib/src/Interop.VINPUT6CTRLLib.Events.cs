using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace VINPUT6CTRLLib {
    // The parts of the type-library import beside the other files: the coclass interface, the event interface,
    // the events of the coclass and the event provider's event implementations and finalizer.
    [ComImport, Guid("E090CB1D-5B1F-417E-867F-781BC0A3C7B0"), CoClass(typeof(VInput6CtrlClass))]
    public interface VInput6Ctrl : _DVInput6Ctrl, _DVInput6CtrlEvents_Event {
    }

    [ComEventInterface(typeof(_DVInput6CtrlEvents), typeof(_DVInput6CtrlEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _DVInput6CtrlEvents_Event {
        event _DVInput6CtrlEvents_EngineStartCompletedEventHandler EngineStartCompleted;
        event _DVInput6CtrlEvents_ResultAcceptedEventHandler ResultAccepted;
        event _DVInput6CtrlEvents_ResultCreatedEventHandler ResultCreated;
        event _DVInput6CtrlEvents_ResultUpdatedEventHandler ResultUpdated;
        event _DVInput6CtrlEvents_ResultRejectedEventHandler ResultRejected;
        event _DVInput6CtrlEvents_EngineClosedEventHandler EngineClosed;
        event _DVInput6CtrlEvents_EngineStartFailedEventHandler EngineStartFailed;
        event _DVInput6CtrlEvents_GrammarLoadedEventHandler GrammarLoaded;
        event _DVInput6CtrlEvents_WordAddedEventHandler WordAdded;
        event _DVInput6CtrlEvents_EnableRuleResultEventHandler EnableRuleResult;
        event _DVInput6CtrlEvents_ControlActivatedEventHandler ControlActivated;
        event _DVInput6CtrlEvents_ControlDeactivatedEventHandler ControlDeactivated;
        event _DVInput6CtrlEvents_GrammarRemovedEventHandler GrammarRemoved;
        event _DVInput6CtrlEvents_RecognizerPausedEventHandler RecognizerPaused;
        event _DVInput6CtrlEvents_RecognizerResumedEventHandler RecognizerResumed;
        event _DVInput6CtrlEvents_AddRuleWordResultEventHandler AddRuleWordResult;
        event _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler RemoveRuleWordResult;
        event _DVInput6CtrlEvents_TerminateResultEventHandler TerminateResult;
        event _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler ListAddedRuleWordResult;
        event _DVInput6CtrlEvents_SpeakerChangedEventHandler SpeakerChanged;
        event _DVInput6CtrlEvents_ObjectInitializedEventHandler ObjectInitialized;
        event _DVInput6CtrlEvents_GetVolumeResultEventHandler GetVolumeResult;
        event _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler TaskTrayModeChanged;
        event _DVInput6CtrlEvents_TemplateAddedEventHandler TemplateAdded;
        event _DVInput6CtrlEvents_TemplateRemovedEventHandler TemplateRemoved;
        event _DVInput6CtrlEvents_CreateSpeakerResultEventHandler CreateSpeakerResult;
        event _DVInput6CtrlEvents_EngineStartFailedExEventHandler EngineStartFailedEx;
        event _DVInput6CtrlEvents_SetParameterResultEventHandler SetParameterResult;
        event _DVInput6CtrlEvents_GetParameterResultEventHandler GetParameterResult;
    }

    public partial class VInput6CtrlClass {
        public virtual extern event _DVInput6CtrlEvents_EngineStartCompletedEventHandler EngineStartCompleted;
        public virtual extern event _DVInput6CtrlEvents_ResultAcceptedEventHandler ResultAccepted;
        public virtual extern event _DVInput6CtrlEvents_ResultCreatedEventHandler ResultCreated;
        public virtual extern event _DVInput6CtrlEvents_ResultUpdatedEventHandler ResultUpdated;
        public virtual extern event _DVInput6CtrlEvents_ResultRejectedEventHandler ResultRejected;
        public virtual extern event _DVInput6CtrlEvents_EngineClosedEventHandler EngineClosed;
        public virtual extern event _DVInput6CtrlEvents_EngineStartFailedEventHandler EngineStartFailed;
        public virtual extern event _DVInput6CtrlEvents_GrammarLoadedEventHandler GrammarLoaded;
        public virtual extern event _DVInput6CtrlEvents_WordAddedEventHandler WordAdded;
        public virtual extern event _DVInput6CtrlEvents_EnableRuleResultEventHandler EnableRuleResult;
        public virtual extern event _DVInput6CtrlEvents_ControlActivatedEventHandler ControlActivated;
        public virtual extern event _DVInput6CtrlEvents_ControlDeactivatedEventHandler ControlDeactivated;
        public virtual extern event _DVInput6CtrlEvents_GrammarRemovedEventHandler GrammarRemoved;
        public virtual extern event _DVInput6CtrlEvents_RecognizerPausedEventHandler RecognizerPaused;
        public virtual extern event _DVInput6CtrlEvents_RecognizerResumedEventHandler RecognizerResumed;
        public virtual extern event _DVInput6CtrlEvents_AddRuleWordResultEventHandler AddRuleWordResult;
        public virtual extern event _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler RemoveRuleWordResult;
        public virtual extern event _DVInput6CtrlEvents_TerminateResultEventHandler TerminateResult;
        public virtual extern event _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler ListAddedRuleWordResult;
        public virtual extern event _DVInput6CtrlEvents_SpeakerChangedEventHandler SpeakerChanged;
        public virtual extern event _DVInput6CtrlEvents_ObjectInitializedEventHandler ObjectInitialized;
        public virtual extern event _DVInput6CtrlEvents_GetVolumeResultEventHandler GetVolumeResult;
        public virtual extern event _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler TaskTrayModeChanged;
        public virtual extern event _DVInput6CtrlEvents_TemplateAddedEventHandler TemplateAdded;
        public virtual extern event _DVInput6CtrlEvents_TemplateRemovedEventHandler TemplateRemoved;
        public virtual extern event _DVInput6CtrlEvents_CreateSpeakerResultEventHandler CreateSpeakerResult;
        public virtual extern event _DVInput6CtrlEvents_EngineStartFailedExEventHandler EngineStartFailedEx;
        public virtual extern event _DVInput6CtrlEvents_SetParameterResultEventHandler SetParameterResult;
        public virtual extern event _DVInput6CtrlEvents_GetParameterResultEventHandler GetParameterResult;
    }

    internal sealed partial class _DVInput6CtrlEvents_EventProvider {
        event _DVInput6CtrlEvents_EngineStartCompletedEventHandler _DVInput6CtrlEvents_Event.EngineStartCompleted { add { add_EngineStartCompleted(value); } remove { remove_EngineStartCompleted(value); } }
        event _DVInput6CtrlEvents_ResultAcceptedEventHandler _DVInput6CtrlEvents_Event.ResultAccepted { add { add_ResultAccepted(value); } remove { remove_ResultAccepted(value); } }
        event _DVInput6CtrlEvents_ResultCreatedEventHandler _DVInput6CtrlEvents_Event.ResultCreated { add { add_ResultCreated(value); } remove { remove_ResultCreated(value); } }
        event _DVInput6CtrlEvents_ResultUpdatedEventHandler _DVInput6CtrlEvents_Event.ResultUpdated { add { add_ResultUpdated(value); } remove { remove_ResultUpdated(value); } }
        event _DVInput6CtrlEvents_ResultRejectedEventHandler _DVInput6CtrlEvents_Event.ResultRejected { add { add_ResultRejected(value); } remove { remove_ResultRejected(value); } }
        event _DVInput6CtrlEvents_EngineClosedEventHandler _DVInput6CtrlEvents_Event.EngineClosed { add { add_EngineClosed(value); } remove { remove_EngineClosed(value); } }
        event _DVInput6CtrlEvents_EngineStartFailedEventHandler _DVInput6CtrlEvents_Event.EngineStartFailed { add { add_EngineStartFailed(value); } remove { remove_EngineStartFailed(value); } }
        event _DVInput6CtrlEvents_GrammarLoadedEventHandler _DVInput6CtrlEvents_Event.GrammarLoaded { add { add_GrammarLoaded(value); } remove { remove_GrammarLoaded(value); } }
        event _DVInput6CtrlEvents_WordAddedEventHandler _DVInput6CtrlEvents_Event.WordAdded { add { add_WordAdded(value); } remove { remove_WordAdded(value); } }
        event _DVInput6CtrlEvents_EnableRuleResultEventHandler _DVInput6CtrlEvents_Event.EnableRuleResult { add { add_EnableRuleResult(value); } remove { remove_EnableRuleResult(value); } }
        event _DVInput6CtrlEvents_ControlActivatedEventHandler _DVInput6CtrlEvents_Event.ControlActivated { add { add_ControlActivated(value); } remove { remove_ControlActivated(value); } }
        event _DVInput6CtrlEvents_ControlDeactivatedEventHandler _DVInput6CtrlEvents_Event.ControlDeactivated { add { add_ControlDeactivated(value); } remove { remove_ControlDeactivated(value); } }
        event _DVInput6CtrlEvents_GrammarRemovedEventHandler _DVInput6CtrlEvents_Event.GrammarRemoved { add { add_GrammarRemoved(value); } remove { remove_GrammarRemoved(value); } }
        event _DVInput6CtrlEvents_RecognizerPausedEventHandler _DVInput6CtrlEvents_Event.RecognizerPaused { add { add_RecognizerPaused(value); } remove { remove_RecognizerPaused(value); } }
        event _DVInput6CtrlEvents_RecognizerResumedEventHandler _DVInput6CtrlEvents_Event.RecognizerResumed { add { add_RecognizerResumed(value); } remove { remove_RecognizerResumed(value); } }
        event _DVInput6CtrlEvents_AddRuleWordResultEventHandler _DVInput6CtrlEvents_Event.AddRuleWordResult { add { add_AddRuleWordResult(value); } remove { remove_AddRuleWordResult(value); } }
        event _DVInput6CtrlEvents_RemoveRuleWordResultEventHandler _DVInput6CtrlEvents_Event.RemoveRuleWordResult { add { add_RemoveRuleWordResult(value); } remove { remove_RemoveRuleWordResult(value); } }
        event _DVInput6CtrlEvents_TerminateResultEventHandler _DVInput6CtrlEvents_Event.TerminateResult { add { add_TerminateResult(value); } remove { remove_TerminateResult(value); } }
        event _DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler _DVInput6CtrlEvents_Event.ListAddedRuleWordResult { add { add_ListAddedRuleWordResult(value); } remove { remove_ListAddedRuleWordResult(value); } }
        event _DVInput6CtrlEvents_SpeakerChangedEventHandler _DVInput6CtrlEvents_Event.SpeakerChanged { add { add_SpeakerChanged(value); } remove { remove_SpeakerChanged(value); } }
        event _DVInput6CtrlEvents_ObjectInitializedEventHandler _DVInput6CtrlEvents_Event.ObjectInitialized { add { add_ObjectInitialized(value); } remove { remove_ObjectInitialized(value); } }
        event _DVInput6CtrlEvents_GetVolumeResultEventHandler _DVInput6CtrlEvents_Event.GetVolumeResult { add { add_GetVolumeResult(value); } remove { remove_GetVolumeResult(value); } }
        event _DVInput6CtrlEvents_TaskTrayModeChangedEventHandler _DVInput6CtrlEvents_Event.TaskTrayModeChanged { add { add_TaskTrayModeChanged(value); } remove { remove_TaskTrayModeChanged(value); } }
        event _DVInput6CtrlEvents_TemplateAddedEventHandler _DVInput6CtrlEvents_Event.TemplateAdded { add { add_TemplateAdded(value); } remove { remove_TemplateAdded(value); } }
        event _DVInput6CtrlEvents_TemplateRemovedEventHandler _DVInput6CtrlEvents_Event.TemplateRemoved { add { add_TemplateRemoved(value); } remove { remove_TemplateRemoved(value); } }
        event _DVInput6CtrlEvents_CreateSpeakerResultEventHandler _DVInput6CtrlEvents_Event.CreateSpeakerResult { add { add_CreateSpeakerResult(value); } remove { remove_CreateSpeakerResult(value); } }
        event _DVInput6CtrlEvents_EngineStartFailedExEventHandler _DVInput6CtrlEvents_Event.EngineStartFailedEx { add { add_EngineStartFailedEx(value); } remove { remove_EngineStartFailedEx(value); } }
        event _DVInput6CtrlEvents_SetParameterResultEventHandler _DVInput6CtrlEvents_Event.SetParameterResult { add { add_SetParameterResult(value); } remove { remove_SetParameterResult(value); } }
        event _DVInput6CtrlEvents_GetParameterResultEventHandler _DVInput6CtrlEvents_Event.GetParameterResult { add { add_GetParameterResult(value); } remove { remove_GetParameterResult(value); } }

        // The import's Finalize (C# can't call a finalizer by name, so Dispose calls this): unadvises every sink left and releases the connection point, ignoring failures.
        private void Cleanup() {
            try {
                lock (this) {
                    if (m_ConnectionPoint == null) return;
                    foreach (_DVInput6CtrlEvents_SinkHelper helper in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            } catch (Exception) { }
        }

        ~_DVInput6CtrlEvents_EventProvider() { Cleanup(); }
    }
}
