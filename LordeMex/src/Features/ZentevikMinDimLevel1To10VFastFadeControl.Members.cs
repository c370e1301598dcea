using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
    {
        #region Constructor

        public ZentevikMinDimLevel1To10VFastFadeControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent because each decorator wraps a control created there;
            // Dispose disposes all five without null checks, so none may be left unset.
            _valueStatusDecorator = new ZentevikStatusDecorator(slLightLevel);
            _valueStatusDecorator2 = new ZentevikStatusDecorator(slCurrentLevel2);
            _curveSelectionValueStatusDecorator = new ZentevikStatusDecorator(cboCurveSelection);
            _fadeOnTimeValueStatusDecorator = new ZentevikStatusDecorator(cboFadeOnTime);
            _fadeOffTimeValueStatusDecorator = new ZentevikStatusDecorator(cboFadeOffTime);
            _fireEvents = true;
            _enablingAllowed = true;
            _configuringAllowed = true;
            UpdateEnabledStates();
        }

        #endregion Constructor

        /// <summary>
        /// Shows only the options the driver offers (the Has... flags) and lets the user change
        /// them as the enabling and configuring rights allow; the dim to off sub-options also need
        /// dim to off to be checked.
        /// </summary>
        private void UpdateEnabledStates()
        {
            bool hasMinCurrentLevel = _dimCurrentLevel || _hasDimCurrentLevel == 1;
            bool configure = _configuringAllowed && enabledCheckBox.Checked;
            bool dimToOffSettings = configure && enabledDimToOffCheckBox.Checked;

            lblEnabled.Visible = _canEnableDisable;
            enabledCheckBox.Visible = _canEnableDisable;
            enabledCheckBox.Enabled = _enablingAllowed;
            lblCurveSelection.Visible = _curveSelection;
            cboCurveSelection.Visible = _curveSelection;
            cboCurveSelection.Enabled = configure;
            chkMinDimLevel.Visible = hasMinCurrentLevel;
            lblMinCurrentLevel.Visible = hasMinCurrentLevel;
            chkMinCurrentLevel.Visible = hasMinCurrentLevel;
            slCurrentLevel2.Visible = hasMinCurrentLevel;
            chkMinDimLevel.Enabled = configure;
            chkMinCurrentLevel.Enabled = configure;
            slLightLevel.Enabled = configure && !(hasMinCurrentLevel && _enableSliderDC == 1);
            slCurrentLevel2.Enabled = configure && _enableSliderDC == 1;

            grbDimToOff.Visible = _hasDimToOff || _hasFastFade || _hasDimOffThreshold || _hasFadeOnFadeOff;
            enabledDimToOffCheckBox.Visible = _hasDimToOff;
            enabledDimToOffCheckBox.Enabled = configure;
            enabledFastFadeCheckBox.Visible = _hasFastFade;
            enabledFastFadeCheckBox.Enabled = configure;
            enabled05DimToOffCheckBox.Visible = _hasDimOffThreshold;
            enabled10DimToOffCheckBox.Visible = _hasDimOffThreshold;
            enabled05DimToOffCheckBox.Enabled = dimToOffSettings;
            enabled10DimToOffCheckBox.Enabled = dimToOffSettings;
            lblFadeOnTime.Visible = lblFadeOnTimeUnit.Visible = cboFadeOnTime.Visible = _hasFadeOnFadeOff;
            lblFadeOffTime.Visible = lblFadeOffTimeUnit.Visible = cboFadeOffTime.Visible = _hasFadeOnFadeOff;
            cboFadeOnTime.Enabled = dimToOffSettings;
            cboFadeOffTime.Enabled = dimToOffSettings;
        }

        #region Designer event handlers

        private void EnabledCheckBox_CheckChangedEvent(object sender, EventArgs e)
            => enabledCheckBox_CheckedChanged(sender, e);

        private void SlLightLevelValueChangedEvent(object sender, EventArgs e)
            => slLightLevel_ValueChanged(sender, e);

        private void SlCurrentLevel2ValueChangedEvent(object sender, EventArgs e)
            => OnValueChangeByUser();

        private void chkMinDimLevel_Click(object sender, EventArgs e)
            => slLightLevel_SettingsChanged(sender, e);

        private void chkMinCurrentLevel_Click(object sender, EventArgs e)
            => slMinLevel_SettingsChanged(sender, e);

        private void EnabledDimToOffCheckBox_CheckChangedEvent(object sender, EventArgs e)
            => Raise(EnabledDimToOffChanged);

        private void FastFadeCheckBox_CheckChangedEvent(object sender, EventArgs e)
            => Raise(EnabledFastFadeChanged);

        private void Enabled05DimToOffCheckBox_CheckChangedEvent(object sender, EventArgs e)
            => Raise(Enabled05SwitchOffThresholdChanged);

        private void Enabled10DimToOffCheckBox_CheckChangedEvent(object sender, EventArgs e)
            => Raise(Enabled10SwitchOffThresholdChanged);

        private void MinCurrentLevelCheckBox_CheckChangedEvent(object sender, EventArgs e)
            => Raise(EnableMinDimCurrenntLevel);

        private void MinDimLevelCheckBox_CheckChangedEvent(object sender, EventArgs e)
            => Raise(DisableMinDimCurrenntLevel);

        /// <summary>
        /// Raises the given event unless events are suspended.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (_fireEvents)
            {
                handler?.Invoke(this, new EventArgs());
            }
        }

        #endregion Designer event handlers
    }
}
