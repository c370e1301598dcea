/*
 * Exposes the control's mode combo box and its active and inactive dim-level sliders as public
 * properties, and provides a custom add/remove pair for the EnableOutputOffChanged event. Every
 * getter and setter first calls EnsureNotDisposed. Getters read the widget or decorator directly
 * on the calling thread. Setters wrap the assignment in a lambda and hand it, together with this
 * control, to Utility.Threading.ExecuteAction. Status messages are stored on separate decorator
 * objects, not on the widgets themselves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikZenmetixControl : System.Windows.Forms.UserControl
    {
        #region Events

        /// <summary>
        /// The accessors subscribe and unsubscribe without a lock. Each one reads the backing
        /// delegate and builds a new combined or reduced delegate. It then swaps that in only if
        /// the field still holds the value it read. Otherwise it retries using the newer value.
        /// </summary>
        public event EventHandler EnableOutputOffChanged
        {
            add
            {
                EventHandler current = enableOutputOffChanged;
                EventHandler original;
                do
                {
                    original = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(original, value);
                    // CompareExchange returns the value the field held before the call. That value
                    // equals original only when the swap succeeded, so a concurrent add or remove
                    // makes the loop repeat instead of losing a handler.
                    current = System.Threading.Interlocked.CompareExchange(ref enableOutputOffChanged, combined, original);
                }
                while (current != original);
            }
            // Delegate.Remove returns null when the last handler is removed, which leaves the
            // backing field null. Removing a handler that was never added yields an unchanged
            // list, and the loop still ends after one successful exchange.
            remove
            {
                EventHandler current = enableOutputOffChanged;
                EventHandler original;
                do
                {
                    original = current;
                    EventHandler reduced = (EventHandler)Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref enableOutputOffChanged, reduced, original);
                }
                while (current != original);
            }
        }
        #endregion
        #region Wrapper Properties

        public int Mode
        {
            get
            {
                // The disposal check runs on the caller's thread before any work is handed off, so
                // a disposed control fails at once for both reads and writes.
                EnsureNotDisposed();
                // Mode is read through a helper rather than from modeComboBox directly, so the int
                // returned is whatever GetModeComboBoxValue maps the selection to.
                return GetModeComboBoxValue();
            }
            set
            {
                EnsureNotDisposed();
                // The lambda captures value, so the assignment uses the caller's value even if
                // ExecuteAction runs it later.
                Utility.Threading.ExecuteAction(() => SetModeComboBoxValue(value), this);
            }
        }

        public BorderStatus ModeStatus
        {
            get
            {
                EnsureNotDisposed();
                return modeComboBox.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => modeComboBox.WidgetStatus = value, this);
            }
        }

        public string ModeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // The message text is kept on _modeDecorator, separate from the combo box's
                // WidgetStatus border state.
                return _modeDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _modeDecorator.StatusMessage = value, this);
            }
        }

        public int ActiveDimLevel
        {
            get
            {
                EnsureNotDisposed();
                return activeDimLevelSlider.Value;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => activeDimLevelSlider.Value = value, this);
            }
        }

        /// <summary>
        /// Minimum and Maximum are passed straight to the slider, so any limit on how they relate
        /// to Value is enforced by the slider itself.
        /// </summary>
        public int MinActiveDimLevel
        {
            get
            {
                EnsureNotDisposed();
                return activeDimLevelSlider.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => activeDimLevelSlider.Minimum = value, this);
            }
        }

        public int MaxActiveDimLevel
        {
            get
            {
                EnsureNotDisposed();
                return activeDimLevelSlider.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => activeDimLevelSlider.Maximum = value, this);
            }
        }

        public BorderStatus ActiveDimLevelStatus
        {
            get
            {
                EnsureNotDisposed();
                return activeDimLevelSlider.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => activeDimLevelSlider.WidgetStatus = value, this);
            }
        }

        public string ActiveDimLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _activeDimLevelDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => _activeDimLevelDecorator.StatusMessage = value, this);
            }
        }

        public int InactiveDimLevel
        {
            get
            {
                EnsureNotDisposed();
                return inactiveDimLevelSlider.Value;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => inactiveDimLevelSlider.Value = value, this);
            }
        }
        #endregion
    }
}
