/*
 * Bridges COM connection-point events from the container object given to the constructor onto .NET
 * delegates, one sink helper per subscription. Each add_ method advises a new helper carrying a
 * single delegate, and each remove_ method unadvises the first helper whose matching delegate
 * field equals its argument. All add and remove methods share one lock, one helper list and one
 * connection point, which Init fetches lazily on the first subscription. When the last helper of
 * any event kind is removed, the connection point is released and both it and the list are reset
 * to null, so the next subscription starts again with Init. Dispose calls Cleanup and then
 * suppresses finalization.
 */
#pragma warning disable 1591

namespace VINPUT6CTRLLib
{
    using System;

    internal sealed partial class _DVInput6CtrlEvents_EventProvider : _DVInput6CtrlEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never cleared in this class; Init asks it for the
        /// connection point each time one is needed, including after the last removal has released
        /// the previous one.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per successful add call, across every event kind, in the order
        /// they were added. It is null until the first Init and again after the last helper is
        /// removed, and the remove methods treat null as nothing to search.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null until Init runs and again after the last helper is removed. The add methods test it
        /// to decide whether Init must run first, so it and the helper list are set and cleared
        /// together.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the event interface named by the fixed identifier,
        /// keeps it, and starts an empty helper list. Callers run it only under the lock and only
        /// when m_ConnectionPoint is null, which in this class is the state at construction and
        /// right after the list was set to null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            // The Guid byte-array constructor reads the first three groups of these 16 bytes in
            // little-endian order; the resulting identifier must name the outgoing interface the
            // COM object actually exposes, or the lookup below finds no connection point.
            Guid CtlIID = new Guid(new byte[] { 63, 195, 242, 246, 29, 233, 50, 65, 175, 190, 237, 164, 226, 191, 36, 131 });
            // If the lookup throws, nothing has been assigned yet, so m_ConnectionPoint stays null
            // and the next add call tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref CtlIID, out pConnectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pConnectionPoint);
            // A fresh list is created rather than cleared, because the remove methods set this
            // field to null when they release the connection point.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes one delegate by advising a new sink helper on the shared connection point.
        /// Each call is a separate COM subscription with its own cookie, so adding the same
        /// delegate twice yields two helpers that need two remove calls.
        /// </summary>
        public void add_EngineStartCompleted(_DVInput6CtrlEvents_EngineStartCompletedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                // True on the very first subscription and again after a remove call has released
                // the connection point, so Init both reconnects and restarts the helper list.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // Advise returns the cookie that identifies this subscription; if it throws, the
                // helper is never stored, the list is unchanged and the delegate is not
                // registered.
                m_ConnectionPoint.Advise(helper, out cookie);
                // The cookie has to travel with the helper because the matching remove method
                // hands it to Unadvise; nothing else links the helper to its COM subscription.
                helper.m_dwCookie = cookie;
                helper.m_EngineStartCompletedDelegate = eventDelegate;
                // The helper joins the list only after Advise succeeded, so every entry added here
                // carries a cookie from the connection point.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Unsubscribes the first helper whose m_EngineStartCompletedDelegate equals the argument,
        /// under the same lock as every add and remove. A delegate that was never added matches
        /// nothing, and the call then changes no state.
        /// </summary>
        public void remove_EngineStartCompleted(_DVInput6CtrlEvents_EngineStartCompletedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                // Null means no helper has been added since construction or the last one was
                // removed, so there is nothing to search.
                if (!(m_aEventSinkHelpers == null))
                {
                    // The count is read once; the loop stops right after a removal, so this
                    // snapshot never has to follow the shrinking list.
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    // The list can be empty but not null, for example when Init ran and the
                    // following Advise threw, so the do-while body must not run on index 0 then.
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Helpers made by other add methods never get this field set by this
                            // provider and fall out at the null test. Delegate Equals matches on
                            // the same target and method, so a newly built delegate for the same
                            // handler also matches.
                            if (((!(helper.m_EngineStartCompletedDelegate == null)) && helper.m_EngineStartCompletedDelegate.Equals(eventDelegate)))
                            {
                                // The helper leaves the list before Unadvise is called; if
                                // Unadvise throws, the entry is already gone and the release step
                                // below does not run.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // lCount counts helpers of every event kind, so this runs only
                                    // when the removed helper was the last subscription of any
                                    // kind. Example: with one start-completed and one closed
                                    // helper, lCount is 2 and nothing is released; removing the
                                    // other one later sees lCount 1 and releases.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    // The list field is null at this point, so the loop must not
                                    // go on or the next index access would throw.
                                    break;
                                }
                                // Stops after the first match, so a second subscription of the
                                // same delegate stays advised and needs its own remove call.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Same subscription steps as the other add methods; the delegate is stored in
        /// m_ResultAcceptedDelegate, which is the only field remove_ResultAccepted compares
        /// against.
        /// </summary>
        public void add_ResultAccepted(_DVInput6CtrlEvents_ResultAcceptedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                // Testing m_ConnectionPoint alone is enough because Init sets it together with the
                // list and the last removal clears both together.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // The zero written just above is overwritten by Advise through the out parameter
                // before it is read.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ResultAcceptedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Searches helpers in the order they were added and unsubscribes the earliest one holding
        /// an equal m_ResultAcceptedDelegate.
        /// </summary>
        public void remove_ResultAccepted(_DVInput6CtrlEvents_ResultAcceptedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            // Only the add methods insert into this list, and each inserts a sink
                            // helper, so this cast holds for every entry.
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_ResultAcceptedDelegate == null)) && helper.m_ResultAcceptedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            // Reached only when the current helper did not match; the loop
                            // condition ends the search once every index below lCount is checked,
                            // leaving all state untouched.
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a ResultCreated handler with a dedicated helper; because this method sets only
        /// m_ResultCreatedDelegate on it, the helper is found by this event's remove search and
        /// skipped by the others.
        /// </summary>
        public void add_ResultCreated(_DVInput6CtrlEvents_ResultCreatedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // Runs inside the lock, so two threads adding at once cannot both see a null
                    // connection point and run Init twice.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The cookie and delegate are both set before the helper joins the list, and the
                // list is only read under the same lock, so no remove call sees a half-filled
                // helper.
                helper.m_ResultCreatedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Follows the same search and release steps as every other remove method and differs only
        /// in comparing m_ResultCreatedDelegate.
        /// </summary>
        public void remove_ResultCreated(_DVInput6CtrlEvents_ResultCreatedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_ResultCreatedDelegate == null)) && helper.m_ResultCreatedDelegate.Equals(eventDelegate)))
                            {
                                // Removing at i shifts later entries one place left; that does no
                                // harm because the loop breaks before reading another index.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // ReleaseComObject lowers the reference count held by the
                                    // runtime callable wrapper of the connection point; the field
                                    // is nulled right after so no later call touches the released
                                    // wrapper.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a ResultUpdated handler; on a fresh or fully released provider this is also
        /// the call that performs the connection point lookup.
        /// </summary>
        public void add_ResultUpdated(_DVInput6CtrlEvents_ResultUpdatedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // An exception from FindConnectionPoint inside Init surfaces from this add
                    // call, and nothing is added to the list.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ResultUpdatedDelegate = eventDelegate;
                // Entries keep add order across all event kinds, which decides which of several
                // equal subscriptions a remove call finds first.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one ResultUpdated subscription; when it was the only helper of any kind, it also
        /// drops the connection point.
        /// </summary>
        public void remove_ResultUpdated(_DVInput6CtrlEvents_ResultUpdatedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Example: a handler added twice gives two helpers at, say, indexes 1
                            // and 3; this test matches index 1 first, and index 3 stays advised
                            // until a later call.
                            if (((!(helper.m_ResultUpdatedDelegate == null)) && helper.m_ResultUpdatedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    // Clearing this field is what makes the next add call run Init
                                    // and fetch a new connection point from
                                    // m_ConnectionPointContainer, which is kept.
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a ResultRejected handler. A null delegate is advised and stored like any
        /// other, but no remove call can match it because the removal test skips helpers whose
        /// field is null.
        /// </summary>
        public void add_ResultRejected(_DVInput6CtrlEvents_ResultRejectedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // Each Advise call registers this helper object itself as the sink, so the
                // connection point calls back into the helper rather than into this provider.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ResultRejectedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Unsubscribes the first helper whose m_ResultRejectedDelegate equals the argument;
        /// passing null matches nothing, since the test requires a non-null field.
        /// </summary>
        public void remove_ResultRejected(_DVInput6CtrlEvents_ResultRejectedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // The null test comes first so Equals is never called on a missing
                            // delegate.
                            if (((!(helper.m_ResultRejectedDelegate == null)) && helper.m_ResultRejectedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // Only one helper is removed per call, even if more equal
                                // delegates follow later in the list.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes an EngineClosed handler by advising a new helper; it shares the connection
        /// point and lock with all other event kinds.
        /// </summary>
        public void add_EngineClosed(_DVInput6CtrlEvents_EngineClosedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // After a full release this sets up both the connection point and a new, empty
                    // list before the helper is advised.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_EngineClosedDelegate = eventDelegate;
                // With this line the helper becomes visible to every remove method, though only
                // remove_EngineClosed compares its m_EngineClosedDelegate.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one EngineClosed subscription, matched by delegate equality rather than by
        /// reference to the helper.
        /// </summary>
        public void remove_EngineClosed(_DVInput6CtrlEvents_EngineClosedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Helpers of other kinds fail the null check here, so the search walks
                            // past them without touching them.
                            if (((!(helper.m_EngineClosedDelegate == null)) && helper.m_EngineClosedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise takes the cookie saved at add time; the connection
                                // point itself is kept unless this was the only helper left.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            // Example: with 3 helpers and no match, i becomes 1, 2, then 3, the
                            // loop ends, and the list and connection point stay as they were.
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes an EngineStartFailed handler; the helper gets its own cookie even when other
        /// helpers already carry the same delegate.
        /// </summary>
        public void add_EngineStartFailed(_DVInput6CtrlEvents_EngineStartFailedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // If Advise fails here on the first subscription, the connection point stays set
                // and the list stays empty, which the remove methods handle through their count
                // check.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_EngineStartFailedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the earliest EngineStartFailed subscription equal to the argument, and releases
        /// the connection point if no helper of any kind remains.
        /// </summary>
        public void remove_EngineStartFailed(_DVInput6CtrlEvents_EngineStartFailedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_EngineStartFailedDelegate == null)) && helper.m_EngineStartFailedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // A throw from Unadvise leaves the helper out of the list while
                                // the connection point and remaining helpers stay as they were.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // The test uses the count taken before RemoveAt, so lCount 1
                                    // here means the list is now empty.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // Without this break the loop would go on with the stale lCount:
                                // with lCount 3 and a match at index 0, the list now holds 2
                                // entries, and reaching index 2 would throw
                                // ArgumentOutOfRangeException.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Hooks a GrammarLoaded handler. Like every add method it never checks for an existing
        /// subscription of the same delegate, so repeated calls stack up helpers and cookies.
        /// </summary>
        public void add_GrammarLoaded(_DVInput6CtrlEvents_GrammarLoadedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // The connection point receives a new helper object on each call, so each delegate
                // gets its own independent COM subscription.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_GrammarLoadedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Searches for a helper whose m_GrammarLoadedDelegate equals the argument; entries made by
        /// other add methods are passed over.
        /// </summary>
        public void remove_GrammarLoaded(_DVInput6CtrlEvents_GrammarLoadedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // A fresh delegate built from the same method and target as the stored
                            // one compares equal here, so callers need not keep the original
                            // instance.
                            if (((!(helper.m_GrammarLoadedDelegate == null)) && helper.m_GrammarLoadedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // Releasing happens only after Unadvise returned, so the last
                                    // cookie is always unadvised before the connection point is
                                    // dropped.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a WordAdded handler under the shared lock; the lock is this object, the same
        /// one every other add and remove method uses.
        /// </summary>
        public void add_WordAdded(_DVInput6CtrlEvents_WordAddedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // Lazy setup keeps providers that never get a subscriber from asking the
                    // container for a connection point.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_WordAddedDelegate = eventDelegate;
                // The list holds the helper until a remove call matches its delegate; nothing else
                // in this class takes it out one by one.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one WordAdded subscription; a call on a provider with no helpers returns at once
        /// because the list is null.
        /// </summary>
        public void remove_WordAdded(_DVInput6CtrlEvents_WordAddedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // The comparison is on m_WordAddedDelegate only; a helper added for
                            // another event with the same delegate is not matched here.
                            if (((!(helper.m_WordAddedDelegate == null)) && helper.m_WordAddedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // After this the provider holds no COM reference to the
                                    // connection point, but it still holds the container for later
                                    // subscriptions.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // Leaving here keeps the shifted list from being read with an
                                // index based on the old count.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes an EnableRuleResult handler; Init runs first if no connection point is held.
        /// </summary>
        public void add_EnableRuleResult(_DVInput6CtrlEvents_EnableRuleResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // Advise is called while the lock is held, so other subscribers wait until this
                // COM call returns.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_EnableRuleResultDelegate = eventDelegate;
                // Added last, so the list never holds a helper whose Advise failed.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Unsubscribes the first EnableRuleResult helper with an equal delegate; the search holds
        /// the same lock as every add.
        /// </summary>
        public void remove_EnableRuleResult(_DVInput6CtrlEvents_EnableRuleResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    // Zero entries skips the loop, so no index is read on an empty list.
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Helpers for other events are skipped by the null test on
                            // m_EnableRuleResultDelegate before Equals is tried.
                            if (((!(helper.m_EnableRuleResultDelegate == null)) && helper.m_EnableRuleResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // Runs only when this was the sole helper across all events;
                                    // otherwise the connection point stays for the rest.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a ControlActivated handler with its own helper and cookie.
        /// </summary>
        public void add_ControlActivated(_DVInput6CtrlEvents_ControlActivatedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                // The cookie comes from the connection point and is stored as given, so remove can
                // hand the same value back to Unadvise.
                helper.m_dwCookie = cookie;
                helper.m_ControlActivatedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one ControlActivated subscription and, when no helper of any kind remains,
        /// releases the connection point and list.
        /// </summary>
        public void remove_ControlActivated(_DVInput6CtrlEvents_ControlActivatedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            // The list is not modified during the loop until the match, so index i
                            // still refers to the entry counted in lCount.
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_ControlActivatedDelegate == null)) && helper.m_ControlActivatedDelegate.Equals(eventDelegate)))
                            {
                                // From here on the list is one shorter than lCount, which is why
                                // both branches below leave the loop.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    // Exiting here rather than falling through to the outer break
                                    // is required because the list reference is already null.
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a ControlDeactivated handler; the call never replaces an earlier
        /// subscription.
        /// </summary>
        public void add_ControlDeactivated(_DVInput6CtrlEvents_ControlDeactivatedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // Connecting on demand also means a provider emptied by remove calls
                    // reconnects through the same path as a new one.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only this delegate field is assigned by this method; the helper keeps its other
                // fields as the helper type initializes them.
                helper.m_ControlDeactivatedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the earliest ControlDeactivated subscription equal to the argument; later
        /// duplicates stay in place.
        /// </summary>
        public void remove_ControlDeactivated(_DVInput6CtrlEvents_ControlDeactivatedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Example: two helpers exist, the first for another event and the
                            // second for this one; index 0 fails the null test and index 1
                            // matches.
                            if (((!(helper.m_ControlDeactivatedDelegate == null)) && helper.m_ControlDeactivatedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // The cookie passed here is the one Advise issued for exactly this
                                // helper.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            // Only non-matching entries advance the index, because a match always
                            // leaves the loop.
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a GrammarRemoved handler, creating the connection point first if needed.
        /// </summary>
        public void add_GrammarRemoved(_DVInput6CtrlEvents_GrammarRemovedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                // Stored before the list insert so the helper is complete once other calls can see
                // it.
                helper.m_dwCookie = cookie;
                helper.m_GrammarRemovedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one GrammarRemoved subscription, matched by delegate equality.
        /// </summary>
        public void remove_GrammarRemoved(_DVInput6CtrlEvents_GrammarRemovedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    // lCount is the total number of helpers of all kinds, not just GrammarRemoved
                    // ones.
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_GrammarRemovedDelegate == null)) && helper.m_GrammarRemovedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // When this runs, both shared fields go to null together,
                                    // restoring the state right after construction apart from the
                                    // container.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a RecognizerPaused handler as a separate COM subscription.
        /// </summary>
        public void add_RecognizerPaused(_DVInput6CtrlEvents_RecognizerPausedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // Any exception from Init propagates before a helper is made, so no partial
                    // subscription is left behind.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only m_RecognizerPausedDelegate is set here, so this helper is found solely by
                // remove_RecognizerPaused.
                helper.m_RecognizerPausedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one RecognizerPaused subscription under the shared lock.
        /// </summary>
        public void remove_RecognizerPaused(_DVInput6CtrlEvents_RecognizerPausedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Matching uses Equals, so the argument must equal the stored
                            // delegate; a different handler for the same event is not removed.
                            if (((!(helper.m_RecognizerPausedDelegate == null)) && helper.m_RecognizerPausedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise comes after RemoveAt, so the list no longer holds this
                                // helper even if the COM call fails.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // A single removal per call; callers remove duplicates one call at
                                // a time.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a RecognizerResumed handler; each add call results in one Advise call.
        /// </summary>
        public void add_RecognizerResumed(_DVInput6CtrlEvents_RecognizerResumedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // The cookie is received here and never changes for the life of the helper.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_RecognizerResumedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one RecognizerResumed subscription; on a match it always unadvises, and releases
        /// only when it was the last helper.
        /// </summary>
        public void remove_RecognizerResumed(_DVInput6CtrlEvents_RecognizerResumedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // A matched helper must hold a non-null m_RecognizerResumedDelegate;
                            // helpers made by other add methods fail this test.
                            if (((!(helper.m_RecognizerResumedDelegate == null)) && helper.m_RecognizerResumedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // The count check uses the value read before RemoveAt; a list
                                    // that started with 2 entries keeps its connection point here.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes an AddRuleWordResult handler through a dedicated sink helper.
        /// </summary>
        public void add_AddRuleWordResult(_DVInput6CtrlEvents_AddRuleWordResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // On failure the exception leaves the lock and the list unchanged, so the caller
                // can try again.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_AddRuleWordResultDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one AddRuleWordResult subscription, leaving every other helper and the
        /// connection point in place unless the list empties.
        /// </summary>
        public void remove_AddRuleWordResult(_DVInput6CtrlEvents_AddRuleWordResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Example: the list holds helpers for WordAdded and AddRuleWordResult;
                            // index 0 is skipped by the null test and index 1 is compared with
                            // Equals.
                            if (((!(helper.m_AddRuleWordResultDelegate == null)) && helper.m_AddRuleWordResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    // The list is gone, so the loop ends here instead of looking
                                    // for a further match.
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a RemoveRuleWordResult handler; Init runs only if the provider holds no
        /// connection point.
        /// </summary>
        public void add_RemoveRuleWordResult(_DVInput6CtrlEvents_RemoveRuleWordResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_RemoveRuleWordResultDelegate = eventDelegate;
                // The new helper goes to the end of the list, after every earlier subscription of
                // any kind.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one RemoveRuleWordResult subscription whose delegate equals the argument.
        /// </summary>
        public void remove_RemoveRuleWordResult(_DVInput6CtrlEvents_RemoveRuleWordResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_RemoveRuleWordResultDelegate == null)) && helper.m_RemoveRuleWordResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // The matching COM subscription ends here, identified by the
                                // cookie stored on the helper at add time.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            // Example: lCount 2 with no match gives i 1, then 2, and the loop
                            // exits with nothing removed.
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a TerminateResult handler with its own helper and cookie.
        /// </summary>
        public void add_TerminateResult(_DVInput6CtrlEvents_TerminateResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // Because this runs under the lock, the null check and the fields Init sets
                    // cannot interleave with a remove call releasing them.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The field set here decides which remove method can later find this helper.
                helper.m_TerminateResultDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one TerminateResult subscription; with no helpers at all it returns without
        /// touching the connection point.
        /// </summary>
        public void remove_TerminateResult(_DVInput6CtrlEvents_TerminateResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Helpers with an unset m_TerminateResultDelegate cannot match,
                            // including those for every other event.
                            if (((!(helper.m_TerminateResultDelegate == null)) && helper.m_TerminateResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // The release is tied to the last helper overall, not the last
                                    // TerminateResult helper.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a ListAddedRuleWordResult handler as one more COM subscription on the shared
        /// connection point.
        /// </summary>
        public void add_ListAddedRuleWordResult(_DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // Each Advise call is matched by exactly one Unadvise call in a remove method,
                // found through the cookie stored next.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ListAddedRuleWordResultDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first ListAddedRuleWordResult helper with an equal delegate, unadvising it
        /// by cookie.
        /// </summary>
        public void remove_ListAddedRuleWordResult(_DVInput6CtrlEvents_ListAddedRuleWordResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Equality is by delegate value: the same target and method compare
                            // equal even for separately created instances.
                            if (((!(helper.m_ListAddedRuleWordResultDelegate == null)) && helper.m_ListAddedRuleWordResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // The search ends after one removal; the remaining entries keep
                                // their order.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a SpeakerChanged handler, connecting first if no connection point is held.
        /// </summary>
        public void add_SpeakerChanged(_DVInput6CtrlEvents_SpeakerChangedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Set before the list insert so every listed helper already holds its delegate.
                helper.m_SpeakerChangedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one SpeakerChanged subscription and, if it was the only helper, releases the
        /// connection point.
        /// </summary>
        public void remove_SpeakerChanged(_DVInput6CtrlEvents_SpeakerChangedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    // Read before any change so the last-helper test below compares against the
                    // size at entry.
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_SpeakerChangedDelegate == null)) && helper.m_SpeakerChangedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // The released wrapper is not reused: the field is set to null
                                    // on the next line, and the next add fetches a new one through
                                    // Init.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes an ObjectInitialized handler with a dedicated sink helper.
        /// </summary>
        public void add_ObjectInitialized(_DVInput6CtrlEvents_ObjectInitializedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // The helper, not this provider, is what the connection point will call for
                // events.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ObjectInitializedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one ObjectInitialized subscription matched by delegate equality.
        /// </summary>
        public void remove_ObjectInitialized(_DVInput6CtrlEvents_ObjectInitializedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Example: a single ObjectInitialized helper gives lCount 1; it
                            // matches at index 0, is unadvised, and the connection point is then
                            // released.
                            if (((!(helper.m_ObjectInitializedDelegate == null)) && helper.m_ObjectInitializedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // Runs when the list, of every event kind, had exactly one
                                    // helper before this removal.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a GetVolumeResult handler; duplicates are allowed and each keeps its own
        /// cookie.
        /// </summary>
        public void add_GetVolumeResult(_DVInput6CtrlEvents_GetVolumeResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // Reached also after all earlier subscribers were removed, in which case Init
                    // asks the container for the connection point again.
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only this event's delegate field is filled, which keeps the helper out of other
                // remove searches.
                helper.m_GetVolumeResultDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one GetVolumeResult subscription; a delegate that was never added leaves
        /// everything unchanged.
        /// </summary>
        public void remove_GetVolumeResult(_DVInput6CtrlEvents_GetVolumeResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // The non-null test guards Equals and excludes helpers registered for
                            // other events.
                            if (((!(helper.m_GetVolumeResultDelegate == null)) && helper.m_GetVolumeResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // Exiting after one removal also prevents reading past the end of
                                // the now shorter list.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a TaskTrayModeChanged handler as a separate COM subscription.
        /// </summary>
        public void add_TaskTrayModeChanged(_DVInput6CtrlEvents_TaskTrayModeChangedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // If Advise throws while the list is still empty, the connection point stays held
                // with no helpers until a later add succeeds.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_TaskTrayModeChangedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one TaskTrayModeChanged subscription under the shared lock.
        /// </summary>
        public void remove_TaskTrayModeChanged(_DVInput6CtrlEvents_TaskTrayModeChangedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Compares against the stored m_TaskTrayModeChangedDelegate, so only
                            // helpers created by add_TaskTrayModeChanged can match.
                            if (((!(helper.m_TaskTrayModeChangedDelegate == null)) && helper.m_TaskTrayModeChangedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // Only the last helper of any event kind causes the connection
                                    // point to be let go here.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a TemplateAdded handler with a dedicated helper and cookie.
        /// </summary>
        public void add_TemplateAdded(_DVInput6CtrlEvents_TemplateAddedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_TemplateAddedDelegate = eventDelegate;
                // Insertion order across events is what remove methods walk, so earlier
                // subscriptions are found first.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first TemplateAdded helper whose delegate equals the argument.
        /// </summary>
        public void remove_TemplateAdded(_DVInput6CtrlEvents_TemplateAddedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_TemplateAddedDelegate == null)) && helper.m_TemplateAddedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise receives the cookie issued when this helper was
                                // advised.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            // Advances past a non-matching helper; the loop ends once i reaches
                            // the count read at the start.
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a TemplateRemoved handler; the connection point is created lazily if absent.
        /// </summary>
        public void add_TemplateRemoved(_DVInput6CtrlEvents_TemplateRemovedEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Stored on the helper so remove_TemplateRemoved can identify this subscription by
                // delegate.
                helper.m_TemplateRemovedDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one TemplateRemoved subscription, releasing the connection point only if no
        /// helper remains.
        /// </summary>
        public void remove_TemplateRemoved(_DVInput6CtrlEvents_TemplateRemovedEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // A helper for another event carries no delegate in this field and is
                            // skipped.
                            if (((!(helper.m_TemplateRemovedDelegate == null)) && helper.m_TemplateRemovedDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    // Clearing the list together with the connection point is what
                                    // lets the next add call's Init start a fresh list.
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a CreateSpeakerResult handler with its own helper.
        /// </summary>
        public void add_CreateSpeakerResult(_DVInput6CtrlEvents_CreateSpeakerResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                // One Advise per add call; the returned cookie identifies this subscription alone.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CreateSpeakerResultDelegate = eventDelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the earliest CreateSpeakerResult subscription with an equal delegate.
        /// </summary>
        public void remove_CreateSpeakerResult(_DVInput6CtrlEvents_CreateSpeakerResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Example: after adding handler h twice, two helpers hold h; the first
                            // call here removes the earlier one and the second call removes the
                            // other.
                            if (((!(helper.m_CreateSpeakerResultDelegate == null)) && helper.m_CreateSpeakerResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // Releases only when that removal emptied the list of every
                                    // event kind.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes an EngineStartFailedEx handler; this is a separate event from
        /// EngineStartFailed and uses its own delegate field.
        /// </summary>
        public void add_EngineStartFailedEx(_DVInput6CtrlEvents_EngineStartFailedExEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_EngineStartFailedExDelegate = eventDelegate;
                // Listed only after Advise succeeded and both fields were set.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one EngineStartFailedEx subscription; helpers for EngineStartFailed are not
        /// matched because they use a different field.
        /// </summary>
        public void remove_EngineStartFailedEx(_DVInput6CtrlEvents_EngineStartFailedExEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // The comparison uses m_EngineStartFailedExDelegate only.
                            if (((!(helper.m_EngineStartFailedExDelegate == null)) && helper.m_EngineStartFailedExDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // Runs when this was the last helper of any kind; the next add
                                    // reconnects through Init.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a SetParameterResult handler through a new helper and Advise call.
        /// </summary>
        public void add_SetParameterResult(_DVInput6CtrlEvents_SetParameterResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_SetParameterResultDelegate = eventDelegate;
                // Appended at the end, so it is searched after every earlier subscription.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one SetParameterResult subscription matched by delegate equality.
        /// </summary>
        public void remove_SetParameterResult(_DVInput6CtrlEvents_SetParameterResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (((!(helper.m_SetParameterResultDelegate == null)) && helper.m_SetParameterResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // If this throws, the helper is already out of the list and the
                                // connection point is kept.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // Exits after one match so the loop never reads an index beyond
                                // the shortened list.
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a GetParameterResult handler; Init runs first when no connection point is
        /// held.
        /// </summary>
        public void add_GetParameterResult(_DVInput6CtrlEvents_GetParameterResultEventHandler eventDelegate)
        {

            _DVInput6CtrlEvents_SinkHelper helper;
            Int32 cookie;

            // add this delegate to our list
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // setup a new SinkHelper for this sink
                helper = new _DVInput6CtrlEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_GetParameterResultDelegate = eventDelegate;
                // The helper stays listed and advised until remove_GetParameterResult is called
                // with an equal delegate.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one GetParameterResult subscription; with the last helper gone the connection
        /// point is released.
        /// </summary>
        public void remove_GetParameterResult(_DVInput6CtrlEvents_GetParameterResultEventHandler eventDelegate)
        {
            Int32 lCount;
            Int32 i;
            _DVInput6CtrlEvents_SinkHelper helper;

            // distatch from the connection point
            lock (this)
            {
                if (!(m_aEventSinkHelpers == null))
                {
                    lCount = m_aEventSinkHelpers.Count;
                    i = 0;
                    if (0 < lCount)
                    {
                        do
                        {
                            helper = (_DVInput6CtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Only helpers carrying a non-null, equal m_GetParameterResultDelegate
                            // are removed.
                            if (((!(helper.m_GetParameterResultDelegate == null)) && helper.m_GetParameterResultDelegate.Equals(eventDelegate)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);

                                // release our connection point if this is the last delegate
                                if ((lCount == 1))
                                {
                                    // The last helper of any kind was just removed, so the shared
                                    // COM reference is dropped here.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(m_ConnectionPoint));
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < lCount));
                    }
                }
            }
        }

        /// <summary>
        /// Only casts and stores the container; no connection point is requested until the first
        /// add call. An object that does not support IConnectionPointContainer makes this cast
        /// throw InvalidCastException.
        /// </summary>
        public _DVInput6CtrlEvents_EventProvider(object ContainerObj)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(ContainerObj);
        }

        /// <summary>
        /// Deterministic counterpart to finalization; it takes no lock itself, so any coordination
        /// with the add and remove methods is left to Cleanup.
        /// </summary>
        public void Dispose()
        {
            // Runs the cleanup of this object's finalizer directly.
            Cleanup();
            // Placed after Cleanup, so if Cleanup throws, finalization is not suppressed and the
            // finalizer can still run at collection time.
            GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
