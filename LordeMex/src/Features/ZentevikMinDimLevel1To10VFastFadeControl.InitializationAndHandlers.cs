using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
    {
        /// <summary>
        /// Gets or sets the fade on time value status message.
        /// </summary>
        /// <value>
        /// The fade on time value status message.
        /// </value>
        public string FadeOnTimeValueStatusMessage
        {
            get
            {
                // Getters read the decorator directly, while setters go through
                // Threading.ExecuteAction with this control.
                ThrowIfObjectDisposed();
                return _fadeOnTimeValueStatusDecorator.StatusMessage;
            }

            set
            {
                ThrowIfObjectDisposed();
                Threading.ExecuteAction(() => _fadeOnTimeValueStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the fade off time value status.
        /// </summary>
        /// <value>
        /// The fade off time value status.
        /// </value>
        public BorderStatus FadeOffTimeValueStatus
        {
            get
            {
                ThrowIfObjectDisposed();
                return cboFadeOffTime.WidgetStatus;
            }
            set
            {
                ThrowIfObjectDisposed();
                Threading.ExecuteAction(() => cboFadeOffTime.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the fade off time value status message.
        /// </summary>
        /// <value>
        /// The fade off time value status message.
        /// </value>
        public string FadeOffTimeValueStatusMessage
        {
            get
            {
                ThrowIfObjectDisposed();
                return _fadeOffTimeValueStatusDecorator.StatusMessage;
            }
            set
            {
                ThrowIfObjectDisposed();
                Threading.ExecuteAction(() => _fadeOffTimeValueStatusDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [configuring allowed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [configuring allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfObjectDisposed();
                return _configuringAllowed;
            }

            set
            {
                ThrowIfObjectDisposed();
                // Assigning the current value returns early, so UpdateEnabledStates runs only on a real change.
                if (_configuringAllowed == value)
                {
                    return;
                }

                // The field is stored before UpdateEnabledStates is passed to Threading.ExecuteAction.
                _configuringAllowed = value;
                Threading.ExecuteAction(() => UpdateEnabledStates(), this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enabling allowed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enabling allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool EnablingAllowed
        {
            get
            {
                ThrowIfObjectDisposed();
                return _enablingAllowed;
            }

            set
            {
                ThrowIfObjectDisposed();
                // Same rule as ConfiguringAllowed: UpdateEnabledStates runs only when the value changes.
                if (_enablingAllowed == value)
                {
                    return;
                }

                _enablingAllowed = value;
                Threading.ExecuteAction(() => UpdateEnabledStates(), this);
            }
        }

        /// <summary>
        /// Initializes the curve selection.
        /// </summary>
        /// <param name="availableCurves">The available curves.</param>
        /// <exception cref="System.ArgumentNullException">availableCurves</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">availableCurves;Curve could not be initialized.</exception>
        public void InitializeCurveSelection(Dictionary<byte, string> availableCurves)
        {
            ThrowIfObjectDisposed();
            Threading.ExecuteAction(() =>
            {
                InitializeComboBox(cboCurveSelection, availableCurves, cboCurveSelection_SelectedIndexChanged);
            }, this);
        }

        /// <summary>
        /// Initializes the fade times.
        /// </summary>
        /// <param name="availableFadeTime">The available fade time.</param>
        public void InitializeFadeTimes(Dictionary<byte, string> availableFadeTime)
        {
            ThrowIfObjectDisposed();
            Threading.ExecuteAction(() => InitializeComboBox(cboFadeOnTime, availableFadeTime, cboFadeOnTime_SelectedValueChanged), this);
            Threading.ExecuteAction(() => InitializeComboBox(cboFadeOffTime, availableFadeTime, cboFadeOffTime_SelectedValueChanged), this);
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The decorators are released before base.Dispose, whatever the disposing flag.
            _valueStatusDecorator.Dispose();
            _valueStatusDecorator2.Dispose();
            _curveSelectionValueStatusDecorator.Dispose();
            _fadeOnTimeValueStatusDecorator.Dispose();
            _fadeOffTimeValueStatusDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disables events from being processed.
        /// </summary>
        public void SuspendEvents()
        {
            ThrowIfObjectDisposed();
            // A flag, not a counter: one ResumeEvents undoes any number of SuspendEvents calls.
            // Events raised while suspended are dropped, not queued.
            _fireEvents = false;
        }

        /// <summary>
        /// Enables events to be processed.
        /// </summary>
        public void ResumeEvents()
        {
            ThrowIfObjectDisposed();
            _fireEvents = true;
        }

        /// <summary>
        /// Sets the value of a given combo box.
        /// </summary>
        /// <param name="comboBox">The ComboBox control.</param>
        /// <param name="value">The value to be set.</param>
        protected void SetComboBoxValue(ComboBox comboBox, byte value)
        {
            // A value missing from the list falls back to the first entry's key: with keys 1, 3
            // and 5, a value of 4 selects 1. The cast expects the List<KeyValuePair<byte, string>>
            // that InitializeComboBox assigns, and the empty check there means First() finds an
            // entry once the box has been initialized that way.
            comboBox.SelectedValue = ((List<KeyValuePair<byte, string>>)comboBox.DataSource).Any(valueTextPair => valueTextPair.Key == value)
                                   ? value
                                   : ((List<KeyValuePair<byte, string>>)comboBox.DataSource).First().Key;
        }

        /// <summary>
        /// Initializes the combo box with the given name and the respective data source and event handler.
        /// </summary>
        protected void InitializeComboBox(ComboBox comboBox, Dictionary<byte, string> dataSource, EventHandler eventHandler)
        {
            // Null and empty sources are rejected before the combo box is touched, leaving its
            // previous data source in place.
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource));
            }

            if (dataSource.Count == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(dataSource), Strings.ZentevikMinDimLevel1To10VFastFadeControl_InitializeCurveOrInitializeFadetimes_CurveCouldNotBeInitialized);
            }

            // ToList yields the List<KeyValuePair<byte, string>> that SetComboBoxValue casts
            // DataSource back to.
            comboBox.DataSource = dataSource.ToList();
            // Items show the dictionary text, while SelectedValue returns the byte key.
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
            // The handler is attached before the first item is selected, so any change event from
            // that selection still passes through the _fireEvents check.
            comboBox.SelectedValueChanged += eventHandler;
            comboBox.SelectedIndex = 0;
        }

        private void ThrowIfObjectDisposed()
        {
            // Public members call this first, so any use after disposal throws
            // ObjectDisposedException carrying the runtime type name.
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void cboSelStartCurve_SelectedValueChanged(object sender, EventArgs e)
            => OnConfigValueChangedByUser();

        private void cboSelMinCurve_SelectedValueChanged(object sender, EventArgs e)
            => OnConfigValueChangedByUser();

        private void enabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnEnabledChangedByUser();

            // Unchecking disables the slider after the enabled-change event is raised. Checking
            // the box does not re-enable it here.
            if (!enabledCheckBox.Checked)
            {
                slLightLevel.Enabled = false;
            }
        }

        private void cboSelMaxCurve_SelectedValueChanged(object sender, EventArgs e)
            => OnMaxCurveChangedByUser();

        /// <summary>
        /// Fade-on raises two separate events: TextChanged goes to the ByUser handler and
        /// SelectedValueChanged to the other.
        /// </summary>
        private void cboFadeOnTime_TextChanged(object sender, EventArgs e)
            => OnFadeOnTimeChangedByUser();

        private void cboFadeOnTime_SelectedValueChanged(object sender, EventArgs e)
            => OnFadeOnTimeChanged();

        private void cboFadeOffTime_SelectedValueChanged(object sender, EventArgs e)
            => OnFadeOffTimeChanged();

        /// <summary>
        /// Fade-off pairs its events the same way as fade-on.
        /// </summary>
        private void cboFadeOffTime_TextChanged(object sender, EventArgs e)
            => OnFadeOffTimeChangedByUser();

        private void slLightLevel_ValueChanged(object sender, EventArgs e)
            => OnValueChangeByUser();

        private void OnConfigValueChangedByUser()
        {
            // Every change handler checks _fireEvents first, and ?. skips the call when nothing is
            // subscribed.
            if (_fireEvents)
            {
                ValueChanged?.Invoke(this, new EventArgs());
            }
        }

        private void OnEnabledChangedByUser()
        {
            if (_fireEvents)
            {
                EnabledChanged?.Invoke(this, new EventArgs());
            }
        }

        private void OnMaxCurveChangedByUser()
        {
            if (_fireEvents)
            {
                ValueChanged?.Invoke(this, new EventArgs());
            }
        }

        private void OnFadeOnTimeChangedByUser()
        {
            if (_fireEvents)
            {
                FadeOnTimeValueChanged?.Invoke(this, new EventArgs());
            }
        }

        private void OnFadeOnTimeChanged()
        {
            if (_fireEvents)
            {
                FadeOnTimeValueChanged?.Invoke(this, new EventArgs());
            }
        }

        private void OnFadeOffTimeChanged()
        {
            if (_fireEvents)
            {
                FadeOffTimeValueChanged?.Invoke(this, new EventArgs());
            }
        }

        private void OnFadeOffTimeChangedByUser()
        {
            if (_fireEvents)
            {
                FadeOffTimeValueChanged?.Invoke(this, new EventArgs());
            }
        }

        private void OnValueChangeByUser()
        {
            if (_fireEvents)
            {
                ValueChanged?.Invoke(this, new EventArgs());
            }
        }
    }
}
