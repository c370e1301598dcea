/*
 * Exposes the Tc warmest and Tc offset change events and the LED string configuration and
 * rated-current fields as public members. Both events keep their handlers in backing delegate
 * fields, updated by a lock-free compare-and-swap loop so that concurrent subscribe and
 * unsubscribe calls do not lose each other's changes. Every property first calls
 * EnsureNotDisposed. Getters then read the child widget or decorator directly, while setters pass
 * the assignment to Threading.ExecuteAction along with this control.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        #region Events

        /// <summary>
        /// Handlers live in tcWarmestChanged, so any code raising this event must read that field.
        /// </summary>
        public event EventHandler ChangedTcWarmest
        {
            add
            {
                // Take a snapshot of the current list, build a new list from it, and install that
                // list only if the field still holds the snapshot.
                EventHandler current = tcWarmestChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    // CompareExchange returns what the field actually held. If another thread
                    // changed it after the snapshot, current differs from previous and the loop
                    // retries on the newer list. For example, if A reads {h1} and B then installs
                    // {h1,h2}, A's exchange fails and A retries to produce {h1,h2,h3}.
                    current = System.Threading.Interlocked.CompareExchange(ref tcWarmestChanged, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                EventHandler current = tcWarmestChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last matching entry, leaves the list unchanged if
                    // value is absent, and yields null when the final handler goes.
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref tcWarmestChanged, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as ChangedTcWarmest, but on tcOffsetChanged.
        /// </summary>
        public event EventHandler ChangedTcOffset
        {
            add
            {
                EventHandler current = tcOffsetChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref tcOffsetChanged, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                EventHandler current = tcOffsetChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref tcOffsetChanged, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        #endregion

        #region Properties

        public int LedStringConfiguration
        {
            get
            {
                EnsureNotDisposed();
                // Read directly from the widget, without ExecuteAction.
                return cbsLedStringConfiguration.SelectedIndex;
            }

            set
            {
                // The state object carries the caller's value, so both actions work on the same
                // number. It is built before the disposal check runs.
                LedStringConfigurationState state = new LedStringConfigurationState { Owner = this, value = value };
                EnsureNotDisposed();
                // The two steps are separate ExecuteAction calls that run in this order: the
                // selected index is set first, then the selection is applied.
                Threading.ExecuteAction(state.SetSelectedIndex, this);
                Threading.ExecuteAction(state.ApplyLedStringSelection, this);
            }
        }

        public BorderStatus LedStringConfigurationStatus
        {
            get
            {
                EnsureNotDisposed();
                return cbsLedStringConfiguration.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { cbsLedStringConfiguration.WidgetStatus = value; }, this);
            }
        }

        public string LedStringConfigurationMessage
        {
            get
            {
                EnsureNotDisposed();
                // The message lives on the decorator while the status lives on the widget, so
                // callers set the two separately.
                return _decoratorLedStringConfiguration.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _decoratorLedStringConfiguration.StatusMessage = value; }, this);
            }
        }

        public string CoolRatedCurrent
        {
            get
            {
                EnsureNotDisposed();
                return tbCoolRatedCurrent.Text;
            }

            set
            {
                EnsureNotDisposed();
                // The text is stored as given, with no parsing or range check here, so empty or
                // non-numeric strings reach the textbox unchanged.
                Threading.ExecuteAction(() => { tbCoolRatedCurrent.Text = value; }, this);
            }
        }

        public BorderStatus CoolRatedCurrentStatus
        {
            get
            {
                EnsureNotDisposed();
                return tbCoolRatedCurrent.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { tbCoolRatedCurrent.WidgetStatus = value; }, this);
            }
        }

        public string CoolRatedCurrentMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorCoolRatedCurrent.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _decoratorCoolRatedCurrent.StatusMessage = value; }, this);
            }
        }

        public string WarmRatedCurrent
        {
            get
            {
                EnsureNotDisposed();
                return tbWarmRatedCurrent.Text;
            }

            set
            {
                EnsureNotDisposed();
                // Like the cool current, the text is passed through without validation.
                Threading.ExecuteAction(() => { tbWarmRatedCurrent.Text = value; }, this);
            }
        }

        #endregion
    }
}
