/*
 * Exposes the switch-off delay slider, the output-off checkbox, the feature-enabled checkbox and
 * their status displays as properties of the control. Every accessor first calls
 * EnsureNotDisposed. Getters then read the child widget, decorator or field directly. Setters wrap
 * the write in a delegate passed to Utility.Threading.ExecuteAction together with this control.
 * The two permission flags, _configuringAllowed and _enablingAllowed, are plain fields. Changing
 * either flag, or setting FeatureEnabled, asks UpdateControlsEnabled to recompute which widgets
 * are usable.
 */
using System.Drawing;
using System.Windows.Forms;
using FeatureGenerics;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Zentevik. Control for managing ZENMETIX/line out.
    /// </summary>   
    public partial class ZentevikZenmetixControl : UserControl
    {
        /// <summary>
        /// User switch-off delay.
        /// </summary>
        public int SwitchOffDelay
        {
            get
            {
                // The getter reads the slider directly rather than through the helper, so the read
                // happens on whichever thread calls it.
                EnsureNotDisposed();
                return switchOffDelaySlider.Value;
            }
            set
            {
                EnsureNotDisposed();
                // The comparison runs on the calling thread before anything is queued. Assigning
                // the current value therefore does no work. Among the slider setters, only this
                // one makes that check.
                if (value != switchOffDelaySlider.Value)
                {
                    Utility.Threading.ExecuteAction(() =>
                    {
                        switchOffDelaySlider.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Minimum switch-off delay.
        /// </summary>
        public int MinSwitchOffDelay
        {
            get
            {
                EnsureNotDisposed();
                return switchOffDelaySlider.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                // There is no equality check here, so every assignment of Minimum goes through the
                // helper, even when the value is unchanged.
                Utility.Threading.ExecuteAction(() =>
                {
                    switchOffDelaySlider.Minimum = value;
                }, this);
            }
        }

        /// <summary>
        /// Maximum switch-off delay.
        /// </summary>
        public int MaxSwitchOffDelay
        {
            get
            {
                EnsureNotDisposed();
                return switchOffDelaySlider.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    // The same unconditional write as for Minimum. Callers decide in which order
                    // Minimum, Maximum and Value are set.
                    switchOffDelaySlider.Maximum = value;
                }, this);
            }
        }

        /// <summary>
        /// Status of the switch-off delay setting.
        /// </summary>
        public BorderStatus SwitchOffDelayStatus
        {
            get
            {
                EnsureNotDisposed();
                // The status is held by the slider itself, while the matching message below comes
                // from a separate decorator object.
                return switchOffDelaySlider.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    switchOffDelaySlider.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Status message of the switch-off delay setting.
        /// </summary>
        public string SwitchOffDelayStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // The text is read from _switchOffDelayDecorator, not from the slider.
                return _switchOffDelayDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    _switchOffDelayDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Enable switch-off delay.
        /// </summary>
        public bool EnableOutputOff
        {
            get
            {
                EnsureNotDisposed();
                return enableOutputOffCheckBox.Checked;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    // There is no change check, so setting the same value still passes an action
                    // to the helper.
                    enableOutputOffCheckBox.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Status of the output-off setting.
        /// </summary>
        public BorderStatus EnableOutputOffStatus
        {
            get
            {
                EnsureNotDisposed();
                // The checkbox holds its own status value, as the slider does.
                return enableOutputOffCheckBox.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    enableOutputOffCheckBox.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Status message of the output-off setting.
        /// </summary>
        public string EnableOutputOffStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // The message lives on _enableOutputOffDecorator, apart from the checkbox status.
                return _enableOutputOffDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    _enableOutputOffDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Enable ZENMETIX feature.
        /// </summary>
        public bool FeatureEnabled
        {
            get
            {
                EnsureNotDisposed();
                return enabledCheckBox.Checked;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    enabledCheckBox.Checked = value;
                }, this);
                // This is a second call, made after the checkbox write has been handed over, so
                // the refresh is requested with the new Checked value in view. Unlike the
                // permission setters, it runs even when the value did not change.
                Utility.Threading.ExecuteAction(() => UpdateControlsEnabled(), this);
            }
        }

        /// <summary>
        /// Gets or sets the allowance to change ZENMETIX status (enable/disable).
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                EnsureNotDisposed();
                return _configuringAllowed;
            }
            set
            {
                EnsureNotDisposed();
                // The field is updated at once on the calling thread, and only the widget refresh
                // goes through the helper. An unchanged value triggers no refresh.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(() => UpdateControlsEnabled(), this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the allowance to change ZENMETIX status (enable/disable).
        /// </summary>
        public bool EnablingAllowed
        {
            get
            {
                EnsureNotDisposed();
                return _enablingAllowed;
            }
            set
            {
                EnsureNotDisposed();
                if (_enablingAllowed != value)
                {
                    // As with ConfiguringAllowed, the getter sees the new value immediately, even
                    // before UpdateControlsEnabled has run.
                    _enablingAllowed = value;
                    Utility.Threading.ExecuteAction(() => UpdateControlsEnabled(), this);
                }
            }
        }

        /// <summary>
        /// Returns the background color to be used.
        /// </summary>
        public override Color BackColor
        {
            // Only the getter is overridden. It always returns
            // ColorScheme.GeneralColors.BackgroundColor1, whatever is assigned through the
            // inherited setter.
            get
            {
                EnsureNotDisposed();
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }
    }
}
