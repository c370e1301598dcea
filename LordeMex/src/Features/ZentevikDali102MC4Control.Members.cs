using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Members of ZentevikDali102MC4Control that the other pieces call but none of them holds.
    /// </summary>
    public partial class ZentevikDali102MC4Control
    {
        // Backing delegates of the events that .OperatingMode2ToPowerOnLevel3Events,
        // .GearGroups3ToMaxLevel4Events, .FadeTime4ToOperatingMode4Events and
        // .ShortAddress4EventsAndPowerOnLevel declare with their own add and remove; the raisers of
        // .Methods and .Handlers read them.
        private EventHandler _changedOperatingMode2, _changedShortAddress2, _changedPowerOnLevel3, _changedPowerOnLevel4, _changedSystemFailureLevel4, _changedMinLevel4, _changedMaxLevel4, _changedFadeTime4, _changedFadeRate4, _changedExtendedFadeTimeBase4, _changedExtendedFadeTimeMultiplier4, _changedOperatingMode4, _changedShortAddress4;
        private EventHandler<PropertyEventArgs> _changedScenes2, _changedGearGroups2, _changedGearGroups3, _changedScenes4, _changedGearGroups4;

        // Each piece guards its properties with a check of its own name; all of them refuse a
        // disposed control, as VerifyObjectIsNotDisposed of .Methods does.
        private void AssertNotDisposed() => VerifyObjectIsNotDisposed();
        private void CheckDisposed() => VerifyObjectIsNotDisposed();
        private void EnforceNotDisposed() => VerifyObjectIsNotDisposed();
        private void ValidateInitialized() => VerifyObjectIsNotDisposed();
        private void VerifyNotDisposed() => VerifyObjectIsNotDisposed();

        private void ExecuteAction(Action action) => Utility.Threading.ExecuteAction(action, this);
            // The slider and numeric handlers of .Handlers tell the host through the raisers of .Methods: a
        // change (Update*) and a committed edit (Apply*) alike.
        private void UpdatePowerOnLevel() => OnPowerOnLevelChangeRequested();
        private void UpdatePowerOnLevel2() => OnPowerOnLevelChangeRequested_2();
        private void UpdatePowerOnLevel3() => OnPowerOnLevelChangeRequested_3();
        private void UpdatePowerOnLevel4() => OnPowerOnLevelChangeRequested_4();
        private void UpdateSystemFailureLevel() => OnSystemFailureLevelChangeRequested();
        private void UpdateSystemFailureLevel2() => OnSystemFailureLevelChangeRequested_2();
        private void UpdateSystemFailureLevel3() => OnSystemFailureLevelChangeRequested_3();
        private void UpdateSystemFailureLevel4() => OnSystemFailureLevelChangeRequested_4();
        private void UpdateOperatingMode() => OnOperatingModeChangeRequested();
        private void UpdateOperatingMode2() => OnOperatingModeChangeRequested_2();
        private void UpdateOperatingMode3() => OnOperatingModeChangeRequested_3();
        private void UpdateOperatingMode4() => OnOperatingModeChangeRequested_4();
        private void UpdateShortAddress() => OnShortAddressChangeRequested();
        private void UpdateShortAddress2() => OnShortAddressChangeRequested_2();
        private void UpdateShortAddress3() => OnShortAddressChangeRequested_3();
        private void UpdateShortAddress4() => OnShortAddressChangeRequested_4();
        private void ApplyPowerOnLevel() => OnPowerOnLevelChangeRequested();
        private void ApplyPowerOnLevel2() => OnPowerOnLevelChangeRequested_2();
        private void ApplyPowerOnLevel3() => OnPowerOnLevelChangeRequested_3();
        private void ApplyPowerOnLevel4() => OnPowerOnLevelChangeRequested_4();
        private void ApplySystemFailureLevel() => OnSystemFailureLevelChangeRequested();
        private void ApplySystemFailureLevel2() => OnSystemFailureLevelChangeRequested_2();
        private void ApplySystemFailureLevel3() => OnSystemFailureLevelChangeRequested_3();
        private void ApplySystemFailureLevel4() => OnSystemFailureLevelChangeRequested_4();
        private void ApplyOperatingMode() => OnOperatingModeChangeRequested();
        private void ApplyOperatingMode2() => OnOperatingModeChangeRequested_2();
        private void ApplyOperatingMode3() => OnOperatingModeChangeRequested_3();
        private void ApplyOperatingMode4() => OnOperatingModeChangeRequested_4();
        private void ApplyShortAddress() => OnShortAddressChangeRequested();
        private void ApplyShortAddress2() => OnShortAddressChangeRequested_2();
        private void ApplyShortAddress3() => OnShortAddressChangeRequested_3();
        private void ApplyShortAddress4() => OnShortAddressChangeRequested_4();
        private void OperatingModeValueChange() => OnOperatingModeChangeRequested();
        private void OperatingModeValueChange2() => OnOperatingModeChangeRequested_2();
        private void OperatingModeValueChange3() => OnOperatingModeChangeRequested_3();
        private void OperatingModeValueChange4() => OnOperatingModeChangeRequested_4();
        private void ShortAddressValueChange() => OnShortAddressChangeRequested();
        private void ShortAddressValueChange2() => OnShortAddressChangeRequested_2();
        private void ShortAddressValueChange3() => OnShortAddressChangeRequested_3();
        private void ShortAddressValueChange4() => OnShortAddressChangeRequested_4();
        private void OnNumericValueChanged(PropertyEventArgs e) => OnScenesChangeRequested(e);
        private void OnNumericValueChanged2(PropertyEventArgs e) => OnScenesChangeRequested_2(e);

        /// <summary>
        /// A level slider with a MASK box can be moved only while its box is clear.
        /// </summary>
        private void ChangeControlsEnabledState()
        {
            slPowerOnLevel.Enabled = !chkPowerOnLevel.Checked;
            slPowerOnSlider2.Enabled = !chkPowerOnLevel2.Checked;
            slPowerOnSlider3.Enabled = !chkPowerOnLevel3.Checked;
            slPowerOnSlider4.Enabled = !chkPowerOnLevel4.Checked;
            slSystemFailureLevel.Enabled = !chkSystemFailureLevel.Checked;
            slSystemFailureLevel2.Enabled = !chkSystemFailureLevel2.Checked;
            slSystemFailureLevel3.Enabled = !chkSystemFailureLevel3.Checked;
            slSystemFailureLevel4.Enabled = !chkSystemFailureLevel4.Checked;
        }

        // The setters of .ShortAddressStatusAndFadeTime store the value, then apply the stored value here.
        private void ApplyFadeTime() => SetComboBoxValue(cboFadeTime, _fadeTime);
        private void ApplyFadeTime2() => SetComboBoxValue(cboFadeTime2, _fadeTime2);
        private void ApplyFadeTime3() => SetComboBoxValue(cboFadeTime3, _fadeTime3);
        private void ApplyShortAddressStatus2() => nudShortAddress2.WidgetStatus = _shortAddressStatus2;
        private void ApplyShortAddressStatus3() => nudShortAddress3.WidgetStatus = _shortAddressStatus3;
        private void ApplyShortAddressStatus4() => nudShortAddress4.WidgetStatus = _shortAddressStatus4;
        private void ApplyShortAddressStatusMessage() => _decoratorShortAddress.StatusMessage = _shortAddressStatusMessage;
        private void ApplyShortAddressStatusMessage2() => _decoratorShortAddress_2.StatusMessage = _shortAddressStatusMessage2;
        private void ApplyShortAddressStatusMessage3() => _decoratorShortAddress_3.StatusMessage = _shortAddressStatusMessage3;
        private void ApplyShortAddressStatusMessage4() => _decoratorShortAddress_4.StatusMessage = _shortAddressStatusMessage4;
    }
}
