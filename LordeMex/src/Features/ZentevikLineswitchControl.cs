/*
 * Exposes a fade-on-time setting through a slider and a decorator, and offers three change events
 * whose handler lists are updated without locks. Each property accessor first calls
 * EnsureControlShown. The getters then read the slider or the decorator directly, while the
 * setters pass an update method, along with this control, to Utility.Threading.ExecuteAction.
 * Setting FadeOnTime runs the display update and then the change notification; the min, max,
 * status and message setters only update the display.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Provides a display of lineswitch.
    /// </summary>
    public partial class ZentevikLineswitchControl : UserControl
    { 
        /// <summary>
        /// Triggers when the Level2Enabled has changed.
        /// </summary>
        public event EventHandler LevelTwoEnabledChanged
        {
            add
            {
                // Lock-free subscribe: take a snapshot of the handler field, build a new combined
                // delegate, and publish it with CompareExchange only if the field still holds the
                // snapshot. CompareExchange returns the value it found, so a mismatch means
                // another thread changed the list, and the loop retries from that newer value.
                EventHandler current = levelTwoEnabledChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    // Example: if another thread adds B between the read and this call, the field
                    // holds A+B. The returned A+B differs from previous A, so the next pass
                    // combines onto A+B and neither subscription is lost.
                    current = Interlocked.CompareExchange(ref levelTwoEnabledChangedHandler, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                EventHandler current = levelTwoEnabledChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last matching entry. If value is not subscribed,
                    // it returns the list unchanged, the exchange succeeds and the loop ends.
                    // Removing the only handler leaves null.
                    EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref levelTwoEnabledChangedHandler, remaining, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// Triggers when the Level2Delay has changed.
        /// </summary>
        public event EventHandler LevelTwoDelayChanged
        {
            add
            {
                // Uses the same compare-and-swap loop as LevelTwoEnabledChanged, but its
                // subscribers are stored in levelTwoChangedHandler.
                EventHandler current = levelTwoChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref levelTwoChangedHandler, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                EventHandler current = levelTwoChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref levelTwoChangedHandler, remaining, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// Triggers when the Level2 has changed.
        /// </summary>
        public event EventHandler LevelTwoChanged
        {
            add
            {
                // Uses the same loop, backed by levelTwoChangedHandler2, so these subscribers are
                // kept apart from the LevelTwoDelayChanged list.
                EventHandler current = levelTwoChangedHandler2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref levelTwoChangedHandler2, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                EventHandler current = levelTwoChangedHandler2;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref levelTwoChangedHandler2, remaining, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
         
        /// <summary>
        /// Gets or sets The FadeOnTime
        /// </summary>
        public int FadeOnTime 
        {
            get 
            {
                EnsureControlShown();
                // Reads the slider directly rather than through ExecuteAction.
                return zentevikSliderFadeOnTime.Value;
            }
            set 
            {
                EnsureControlShown();
                // An unchanged value returns early, so neither the display update nor the change
                // notification runs; for example, setting 5 while the slider shows 5 raises
                // nothing.
                if(zentevikSliderFadeOnTime.Value == value)
                    return;

                // Passed before InvokeFadeOnTimeValueChanged, which keeps the display update ahead
                // of the notification.
                Utility.Threading.ExecuteAction(() => UpdateShownData(value), this);
                Utility.Threading.ExecuteAction(new Action(InvokeFadeOnTimeValueChanged), this);
            }
        }

        /// <summary>
        /// Gets or sets the minimum fade on time.
        /// </summary>
        public int MinFadeOnTime
        {
            get
            {
                EnsureControlShown();
                return zentevikSliderFadeOnTime.Minimum;
            }
            set
            {
                EnsureControlShown();
                // Only the slider range changes here; no change event is raised.
                Utility.Threading.ExecuteAction(() => UpdateShownMinFadeOnTime(value), this);
            }
        }

        /// <summary>
        /// Gets or sets the maximum fade on time.
        /// </summary>
        public int MaxFadeOnTime
        {
            get
            {
                EnsureControlShown();
                return zentevikSliderFadeOnTime.Maximum;
            }
            set
            {
                EnsureControlShown();
                Utility.Threading.ExecuteAction(() => UpdateShownMaxFadeOnTime(value), this);
            }
        }
         
        /// <summary>
        /// Gets or sets the status of the Fadeontime
        /// </summary>
        public BorderStatus FadeOnTimeStatus
        {
            get
            {
                EnsureControlShown();
                // The status is read from the same slider that holds the fade-on-time value.
                return zentevikSliderFadeOnTime.WidgetStatus;
            }
            set
            {
                EnsureControlShown();
                Utility.Threading.ExecuteAction(() => UpdateShownFadeOnTimeStatus(value), this);
            }
        }

        /// <summary>
        /// Gets or sets the fadeontime status message
        /// </summary>
        public string FadeOnTimeStatusMessage
        {
            get
            {
                EnsureControlShown();
                // The message is kept on the decorator, not on the slider that holds the value and
                // status.
                return _fadeOnTimeDecorator.StatusMessage;
            }
            set
            {
                EnsureControlShown();
                // Like the status setter, this only updates the display and raises no event.
                Utility.Threading.ExecuteAction(() => UpdateShownFadeOnTimeStatusMessage(value), this);
            }
        }
    }
}
