/*
 * Holds the public setters for the two dim-level sliders' multiply factors, the binding and
 * get/set helpers for the mode combo box, disposal of the decorator fields, and a chain that
 * relays change notifications. Each setter first checks that the control is not disposed, then
 * passes the assignment to Threading.ExecuteAction together with this control.
 * InitializeModesComboBox has to run before the mode value helpers, because they rely on the list
 * it binds. Each private Handle method forwards to a matching Raise method, and that method raises
 * the control's own event with this control as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Represents the ZENMETIX configuration screen.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl"/>
    public partial class ZentevikZenmetixControl : UserControl
    {
        /// <summary>
        /// Sets the multiply factor for the <see cref="activeDimLevelSlider" />.
        /// </summary>
        /// <param name="value">The multiply factor.</param>
        public void SetActiveDimLevelMultiplyFactor(double value)
        {
            // Fails with ObjectDisposedException before the slider is touched, so a late call
            // never reaches a disposed child control.
            EnsureNotDisposed();

            // The assignment is wrapped in a lambda and handed to Threading.ExecuteAction with
            // this control, rather than being done directly.
            Threading.ExecuteAction(() => activeDimLevelSlider.MultiplyFactorDecimal = value, this);
        }

        /// <summary>
        /// Sets the multiply factor for the <see cref="inactiveDimLevelSlider" />.
        /// </summary>
        /// <param name="value">The multiply factor.</param>
        public void SetInactiveDimLevelMultiplyFactor(double value)
        {
            EnsureNotDisposed();

            Threading.ExecuteAction(() => inactiveDimLevelSlider.MultiplyFactorDecimal = value, this);
        }

        /// <summary>
        /// Initializes the <see cref="ModeComboBox" />.
        /// </summary>
        /// <param name="modes">The key-value pair items (modes) to populate the <see cref="ModeComboBox" />.</param>
        public void InitializeModesComboBox(Dictionary<int, string> modes)
        {
            // ToList turns the dictionary into a List of KeyValuePair entries, and
            // SetModeComboBoxValue casts DataSource back to exactly that type, so the binding must
            // stay in this form. For example, {1: "Off", 2: "On"} binds two items that display
            // "Off" and "On".
            modeComboBox.DataSource = modes.ToList();
            modeComboBox.ValueMember = "Key";
            modeComboBox.DisplayMember = "Value";
            // First throws on an empty dictionary, so at least one mode is required, and the
            // initial selection is the first key the dictionary enumerates.
            modeComboBox.SelectedValue = modes.First().Key;
        }

        /// <summary>
        /// Gets the current selected value of the <see cref="ModeComboBox" />.
        /// </summary>
        /// <exception cref="IndexOutOfRangeException">
        /// The <see cref="modeComboBox.SelectedIndex"/> property is negative.
        /// </exception>
        protected int GetModeComboBoxValue()
        {
            // A SelectedIndex of -1 means no item is selected, so there is no value to unbox.
            if (modeComboBox.SelectedIndex > -1)
            {
                // Because ValueMember is "Key", SelectedValue holds the int key and not the
                // display string.
                return (int)modeComboBox.SelectedValue;
            }

            // The exception's message is only the text "SelectedIndex".
            throw new IndexOutOfRangeException(nameof(modeComboBox.SelectedIndex));
        }

        /// <summary>
        /// Sets the current selected value of the <see cref="ModeComboBox" />.
        /// </summary>
        /// <param name="value">The value.</param>
        protected void SetModeComboBoxValue(int value)
        {
            // Only a key that exists in the bound list is selected. With keys 1 and 2, a value of
            // 5 fails this check and falls through to the first key, 1. If DataSource is not the
            // list set by InitializeModesComboBox, the cast throws.
            if (((List<KeyValuePair<int, string>>)modeComboBox.DataSource).Any(item => item.Key == value))
            {
                modeComboBox.SelectedValue = value;
                return;
            }

            // An unknown value falls back to the first bound mode instead of leaving the combo box
            // without a selection.
            modeComboBox.SelectedValue = ((List<KeyValuePair<int, string>>)modeComboBox.DataSource).First().Key;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the Control and its child controls and optionally 
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources; 
        /// <see langword="false"/> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the nine decorator fields before the base class disposes the control and
            // its children, whatever the value of disposing.
            _modeDecorator.Dispose();
            _activeDimLevelDecorator.Dispose();
            _inactiveDimLevelDecorator.Dispose();
            _polarityDecorator.Dispose();
            _fadeOnTimeDecorator.Dispose();
            _holdOffDelayDecorator.Dispose();
            _fadeOffTimeDecorator.Dispose();
            _switchOffDelayDecorator.Dispose();
            _enableOutputOffDecorator.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Checks IsDisposed and throws ObjectDisposedException named after the runtime type, so a
        /// subclass reports its own name.
        /// </summary>
        private void EnsureNotDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Each handler ignores sender and e and only relays to its Raise method, so subscribers
        /// always see this control as the sender.
        /// </summary>
        private void HandleModeDecoratorChanged(object sender, EventArgs e)
        {
            RaiseModeChanged();
        }

        private void HandleActiveDimLevelChanged(object sender, EventArgs e)
        {
            RaiseActiveDimLevelChanged();
        }

        private void HandleInactiveDimLevelChanged(object sender, EventArgs e)
        {
            RaiseInactiveDimLevelChanged();
        }

        private void HandlePolarityChanged(object sender, EventArgs e)
        {
            RaisePolarityChanged();
        }

        private void HandleFadeOnTimeChanged(object sender, EventArgs e)
        {
            RaiseFadeOnTimeChanged();
        }

        private void HandleHoldOffDelayChanged(object sender, EventArgs e)
        {
            RaiseHoldOffDelayChanged();
        }

        private void HandleFadeOffTimeChanged(object sender, EventArgs e)
        {
            RaiseFadeOffTimeChanged();
        }

        private void HandleSwitchOffDelayChanged(object sender, EventArgs e)
        {
            RaiseSwitchOffDelayChanged();
        }

        private void HandleEnableOutputOffChanged(object sender, EventArgs e)
        {
            RaiseEnableOutputOffChanged();
        }

        /// <summary>
        /// Selection changes are relayed to RaiseSelectionChanged, which raises
        /// FeatureEnabledChanged.
        /// </summary>
        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            RaiseSelectionChanged();
        }

        private void RaiseModeChanged()
        {
            // Copies the delegate to a local before the null check, so a subscriber removed
            // between the check and the call cannot cause a NullReferenceException. Every Raise
            // method below uses the same pattern and passes a new EventArgs.
            var handler = ModeChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseActiveDimLevelChanged()
        {
            var handler = ActiveDimLevelChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseInactiveDimLevelChanged()
        {
            var handler = InactiveDimLevelChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaisePolarityChanged()
        {
            // This method and the ones down to RaiseEnableOutputOffChanged read lower-case
            // delegate fields such as polarityChanged, not capitalised event names.
            var handler = polarityChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseFadeOnTimeChanged()
        {
            var handler = fadeOnTimeChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseHoldOffDelayChanged()
        {
            var handler = holdOffDelayChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseFadeOffTimeChanged()
        {
            var handler = fadeOffTimeChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseSwitchOffDelayChanged()
        {
            var handler = switchOffDelayChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseEnableOutputOffChanged()
        {
            var handler = enableOutputOffChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void RaiseSelectionChanged()
        {
            // A selection change surfaces to subscribers as FeatureEnabledChanged; no other Raise
            // method reads this event.
            var handler = FeatureEnabledChanged;

            if (handler is null)
            {
                return;
            }

            handler(this, new EventArgs());
        }
    }
}
