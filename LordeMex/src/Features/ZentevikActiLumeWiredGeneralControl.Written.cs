using System.Collections.Generic;
using System.Globalization;

namespace LordeMex.Features
{
    /// <summary>
    /// Members the ZentevikActiLumeWiredGeneralControl pieces call and no piece holds, written from
    /// their callers: the Set* methods fill their combo boxes (as the other version,
    /// ZentevikActiLumeWiredGeneralControl.7.cs, does with InitializeComboBox), the settings entry
    /// the constructor reads, and the night mode prolong time initializer.
    /// </summary>
    public partial class ZentevikActiLumeWiredGeneralControl
    {
        private void SetConfigurationValues(Dictionary<int, string> values) { InitializeComboBox(cboConfiguration, values); }

        private void SetModesValues(Dictionary<int, string> values) { InitializeComboBox(cboMode, values); }

        private void SetIrChannelsValues(Dictionary<int, string> values) { InitializeComboBox(cboIrChannel, values); }

        private void SetRegionsValues(Dictionary<int, string> values) { InitializeComboBox(cboRegion, values); }

        private void SetOccupancySharingValuesValues(Dictionary<int, string> values) { InitializeComboBox(cboOccupancySharing, values); }

        private void SetPresenceSensorSensitivityValuesValues(Dictionary<int, string> values) { InitializeComboBox(cboPresenceSensorSensitivity, values); }

        private void SetNightModeHoldTimesValue(Dictionary<int, string> values) { InitializeComboBox(cboNightModeHoldTime, values); }

        private void SetNightModeBackgroundLevelsValues(Dictionary<int, string> values) { InitializeComboBox(cboNightModeBackgroundLevel, values); }

        private void SetDaliOccupancyReportingValues(string statusMessage) { _daliOccupancyReportingDecorator.StatusMessage = statusMessage; }

        private void SetCalibratedSetpointValues(int value) { lblCalibratedSetpoint.Text = value.ToString(CultureInfo.InvariantCulture); }

        /// <summary>
        /// Fills the night mode prolong time combo box for its owner.
        /// </summary>
        private sealed class ProlongTimeComboInitializer
        {
            internal ZentevikActiLumeWiredGeneralControl Owner;

            internal Dictionary<int, string> nightModeProlongTimes;

            internal void InitializeNightModeProlongTimeComboBox()
            {
                Owner.InitializeComboBox(Owner.cboNightModeProlongTime, nightModeProlongTimes);
            }
        }

        /// <summary>
        /// The settings entry the constructor starts ConfiguringAllowed from. No file gives it:
        /// allowed, as the designer lays the panels out enabled, so a licence that denies editing
        /// disables them.
        /// </summary>
        private sealed class Settings
        {
            internal static readonly Settings Default = new Settings();

            internal bool ConfigureActiLume => true;
        }
    }
}
