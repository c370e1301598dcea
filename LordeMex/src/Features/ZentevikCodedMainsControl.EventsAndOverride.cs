/*
 * Exposes change events and override-related properties for the control. The three events store
 * their handlers through lock-free compare-exchange loops on backing delegate fields. Every
 * property setter calls EnsureNotDisposed and returns early when the new value equals its cached
 * field. ShowOverride and OverrideHandledByInterfaceSelection then call SetOverride. Override,
 * OverrideStatus and OverrideStatusMessage instead wrap the value in a small box object tied to
 * this control and pass the box's apply method to Threading.ExecuteAction.
 */
namespace LordeMex.Features
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using Properties;
    using Utility;

    public partial class ZentevikCodedMainsControl : UserControl
    {
        /// <summary>
        /// Handlers are stored in the configuringAllowedChanged field, so invoking that field is
        /// what notifies subscribers of this event.
        /// </summary>
        public event EventHandler ChangedFallbackDetectionTime
        {
            add
            {
                // The loop reads the current list and builds a combined list. CompareExchange
                // writes it only if the field still holds the list that was read; otherwise it
                // returns the newer list and the loop retries with it. Combining with a null list
                // yields just value.
                var e = configuringAllowedChanged;
                EventHandler lastHandler;
                do
                {
                    lastHandler = e;
                    e = Interlocked.CompareExchange(ref configuringAllowedChanged, (EventHandler) Delegate.Combine(lastHandler, value), lastHandler);
                } while (e != lastHandler);
            }
            remove
            {
                // The same retry loop uses Delegate.Remove. Removing a handler that was never
                // subscribed yields the same list, so the field is written back unchanged.
                var e = configuringAllowedChanged;
                EventHandler lastHandler;
                do
                {
                    lastHandler = e;
                    e = Interlocked.CompareExchange(ref configuringAllowedChanged, (EventHandler) Delegate.Remove(lastHandler, value), lastHandler);
                } while (e != lastHandler);
            }
        }

        /// <summary>
        /// Handlers go into fadeTimeChanged, using the same compare-exchange scheme.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel
        {
            add
            {
                var e = fadeTimeChanged;
                EventHandler lastHandler;
                do
                {
                    lastHandler = e;
                    e = Interlocked.CompareExchange(ref fadeTimeChanged, (EventHandler) Delegate.Combine(lastHandler, value), lastHandler);
                } while (e != lastHandler);
            }
            remove
            {
                var e = fadeTimeChanged;
                EventHandler lastHandler;
                do
                {
                    lastHandler = e;
                    e = Interlocked.CompareExchange(ref fadeTimeChanged, (EventHandler) Delegate.Remove(lastHandler, value), lastHandler);
                } while (e != lastHandler);
            }
        }

        /// <summary>
        /// Handlers go into propertyChanged and receive PropertyEventArgs.
        /// </summary>
        public event EventHandler<PropertyEventArgs> ChangedScenes
        {
            add
            {
                var e = propertyChanged;
                EventHandler<PropertyEventArgs> lastHandler;
                do
                {
                    lastHandler = e;
                    e = Interlocked.CompareExchange(ref propertyChanged, (EventHandler<PropertyEventArgs>) Delegate.Combine(lastHandler, value), lastHandler);
                } while (e != lastHandler);
            }
            remove
            {
                var e = propertyChanged;
                EventHandler<PropertyEventArgs> lastHandler;
                do
                {
                    lastHandler = e;
                    e = Interlocked.CompareExchange(ref propertyChanged, (EventHandler<PropertyEventArgs>) Delegate.Remove(lastHandler, value), lastHandler);
                } while (e != lastHandler);
            }
        }

        public bool ShowOverride
        {
            get
            {
                EnsureNotDisposed();
                return _showOverride;
            }
            set
            {
                EnsureNotDisposed();
                // Assigning the current value returns here, so SetOverride runs only on a real
                // change.
                if (_showOverride == value)
                {
                    return;
                }
                _showOverride = value;
                SetOverride();
            }
        }

        public bool OverrideHandledByInterfaceSelection
        {
            get
            {
                EnsureNotDisposed();
                return _overrideHandledByInterfaceSelection;
            }
            set
            {
                EnsureNotDisposed();
                // This uses the same guard as ShowOverride, and both flags lead to the same
                // SetOverride call.
                if (_overrideHandledByInterfaceSelection == value)
                {
                    return;
                }
                _overrideHandledByInterfaceSelection = value;
                SetOverride();
            }
        }

        public bool Override
        {
            get
            {
                EnsureNotDisposed();
                // The getter reports the check box's state, while the setter's guard compares
                // against the cached _override.
                return overrideCheckBox.Checked;
            }
            set
            {
                // The box carries the value and the owning control, so the apply step can be
                // passed as a parameterless Action.
                var box = new OverrideBox();
                box.Owner = this;
                box.value = value;
                EnsureNotDisposed();
                // The guard checks the last value stored through this setter, not the box. For
                // example, after setting true, if the check box's state differs, setting true
                // again still returns here without reapplying.
                if (_override == box.value)
                {
                    return;
                }
                _override = box.value;
                Threading.ExecuteAction(new Action(box.ApplyChecked), this);
            }
        }

        public BorderStatus OverrideStatus
        {
            get
            {
                EnsureNotDisposed();
                return overrideCheckBox.WidgetStatus;
            }
            set
            {
                var box = new OverrideStatusBox();
                box.Owner = this;
                box.value = value;
                EnsureNotDisposed();
                // As with Override, the getter reads overrideCheckBox.WidgetStatus, but this guard
                // checks the cached _overrideStatus.
                if (_overrideStatus == box.value)
                {
                    return;
                }
                _overrideStatus = box.value;
                Threading.ExecuteAction(new Action(box.ApplyStatus), this);
            }
        }

        public string OverrideStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // The getter reads the message from _decoratorOverride, not from the cached
                // _overrideStatusMessage.
                return _decoratorOverride.StatusMessage;
            }
            set
            {
                var box = new OverrideMessageBox();
                box.Owner = this;
                box.value = value;
                EnsureNotDisposed();
                // String == compares contents, so an equal message in a new string instance, or
                // null after null, returns early.
                if (_overrideStatusMessage == box.value)
                {
                    return;
                }
                _overrideStatusMessage = box.value;
                Threading.ExecuteAction(new Action(box.ApplyMessage), this);
            }
        }
    }
}
