/*
 * Enables each of five lighting groups' daylight override checkbox and dim level box only while
 * that group's daylight enable checkbox is checked.
 */
namespace LordeMex.Features {
    public partial class ZentevikActiLumeSceneControl : ZentevikActiLumeParentControl {
        /// <summary>
        /// Only the Enabled flags change; checked states and typed dim levels in disabled controls
        /// are left as they were.
        /// </summary>
        private void UpdateDaylightControlStates() {
            chkGroup1OverrideDaylight.Enabled = chkGroup1EnableDaylight.Checked;
            chkGroup2OverrideDaylight.Enabled = chkGroup2EnableDaylight.Checked;
            chkGroup3OverrideDaylight.Enabled = chkGroup3EnableDaylight.Checked;
            chkGroup4OverrideDaylight.Enabled = chkGroup4EnableDaylight.Checked;
            chkGroup5OverrideDaylight.Enabled = chkGroup5EnableDaylight.Checked;
            // Each dim level box follows the same enable checkbox as its group's override.
            txtGroup1DimLevel.Enabled = chkGroup1EnableDaylight.Checked;
            txtGroup2DimLevel.Enabled = chkGroup2EnableDaylight.Checked;
            txtGroup3DimLevel.Enabled = chkGroup3EnableDaylight.Checked;
            txtGroup4DimLevel.Enabled = chkGroup4EnableDaylight.Checked;
            txtGroup5DimLevel.Enabled = chkGroup5EnableDaylight.Checked;
        }
    }
}
