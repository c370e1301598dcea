/*
 * Exposes the power-on and system-failure CCT values of the control as strings, together with a
 * status message and a border status for each, and lets callers subscribe to change notifications.
 * Each setter checks that the control is not disposed, then hands the update to
 * Threading.ExecuteAction along with this control. Inside that action the widget is updated and
 * the CCT-step handlers are raised, so subscribers hear about text, message and status changes
 * through one event. Both events keep their handler lists in fields that are updated without
 * locks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali209Control : UserControl
    {
        #region - display, set and get parameters -

        /// <summary>
        /// Subscribers are told after any CCT text, status message or border status update, with
        /// null event arguments.
        /// </summary>
        public event EventHandler ChangedCCTStep
        {
            add
            {
                // Reads the current list once, then builds the combined list from that snapshot
                // rather than from the live field.
                EventHandler current = changedCctStepHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    // The swap happens only if the field still holds the snapshot. If another
                    // thread added or removed a handler meanwhile, the returned value differs, and
                    // the loop retries with that newer list.
                    current = System.Threading.Interlocked.CompareExchange(ref changedCctStepHandler, combined, previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler current = changedCctStepHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last matching entry. When the list holds only that
                    // handler, the result is null and the field becomes empty.
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref changedCctStepHandler, reduced, previous);
                } while (current != previous);
            }
        }

        public string PowerOnCCT
        {
            get
            {
                EnsureNotDisposed();//[TV-18915]
                return powerOnCCTTextbox.Text;
            }
            set
            {
                EnsureNotDisposed();
                // The comparison runs before the update is handed off. Assigning the text already
                // shown raises no event.
                if (powerOnCCTTextbox.Text != value)
                    Threading.ExecuteAction(new Action(() =>
                    {
                        powerOnCCTTextbox.Text = value;
                        // The handler field is read at the moment the action runs, so only
                        // handlers subscribed by then are called.
                        if (changedCctStepHandler != null) changedCctStepHandler(this, null);
                    }), this);
            }
        }
        public string PowerOnCCTStatusMessage
        {
            get
            {
                EnsureNotDisposed();//[TV-18915]
                return _decoratorPowerOnCCT.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // Compares against the cached field rather than the decorator's message, which the
                // getter returns.
                if (_powerOnCCTStatusMessage != value)      // avoid duplicated error message updated
                {
                    // The cache is set before the deferred update runs, so a repeated value is
                    // dropped even while the first update is still pending.
                    _powerOnCCTStatusMessage = value;
                    Threading.ExecuteAction(new Action(() =>
                    {
                        _decoratorPowerOnCCT.StatusMessage = value;
                        if (changedCctStepHandler != null) changedCctStepHandler(this, null);
                    }), this);
                }
            }
        }
        
        public BorderStatus PowerOnCCTStatus
        {
            get
            {
                EnsureNotDisposed();//[TV-18915]
                return powerOnCCTTextbox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // There is no equality check here, so every assignment raises the CCT-step event,
                // even when the status is unchanged.
                Threading.ExecuteAction(new Action(() =>
                {
                    powerOnCCTTextbox.WidgetStatus = value;
                    if (changedCctStepHandler != null) changedCctStepHandler(this, null);
                }), this);
            }
        }

        // ------------ System Failure CCT

        public string SystemFailureCCT
        {
            get
            {
                EnsureNotDisposed();//[TV-18915]
                return systemFailureCCTTextbox.Text;
            }
            set
            {
                EnsureNotDisposed();
                // Same early comparison as the power-on text: an identical value triggers neither
                // an update nor an event.
                if (systemFailureCCTTextbox.Text != value)
                    Threading.ExecuteAction(new Action(() =>
                    {
                        systemFailureCCTTextbox.Text = value;
                        if (changedCctStepHandler != null) changedCctStepHandler(this, null);
                    }), this);
            }
        }
        public string SystemFailureCCTStatusMessage
        {
            get
            {
                EnsureNotDisposed();//[TV-18915]
                return _decoratorSystemFailureCCT.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // Uses its own cached field, so repeats of the power-on message do not suppress
                // this one.
                if (_systemFailureCCTStatusMessage != value)      // avoid duplicated error message updated
                {
                    _systemFailureCCTStatusMessage = value;
                    Threading.ExecuteAction(new Action(() =>
                    {
                        _decoratorSystemFailureCCT.StatusMessage = value;
                        if (changedCctStepHandler != null) changedCctStepHandler(this, null);
                    }), this);
                }
            }
        }
        public BorderStatus SystemFailureCCTStatus
        {
            get
            {
                EnsureNotDisposed();//[TV-18915]
                return systemFailureCCTTextbox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // Of these setters, only this one calls _refreshSync after notifying.
                Threading.ExecuteAction(new Action(() =>
                {
                    systemFailureCCTTextbox.WidgetStatus = value;
                    if (changedCctStepHandler != null) changedCctStepHandler(this, null);
                    // This runs after the status and the event, inside the same action.
                    _refreshSync();//[TV-11869]
                }), this);
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap accessor pattern as ChangedCCTStep, on the
        /// changedScenesHandler field.
        /// </summary>
        public event EventHandler<PropertyEventArgs> ChangedScenes
        {
            add
            {
                EventHandler<PropertyEventArgs> current = changedScenesHandler;
                EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
                    // If the field changed between the read and this swap, the loop repeats with
                    // the value just returned.
                    current = System.Threading.Interlocked.CompareExchange(ref changedScenesHandler, combined, previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<PropertyEventArgs> current = changedScenesHandler;
                EventHandler<PropertyEventArgs> previous;
                do
                {
                    previous = current;
                    // A handler that was never added leaves the list unchanged, and the swap still
                    // succeeds on the first pass.
                    EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref changedScenesHandler, reduced, previous);
                } while (current != previous);
            }
        }

        #endregion
    }
}
