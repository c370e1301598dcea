using System.Collections.Generic;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// The member the ZentevikActiLumeWiredSceneControl pieces call and no piece holds, written
    /// from its callers: a group's dim level can be edited while its dim behaviour is the manual
    /// dim level value SetDimBehaviors stores.
    /// </summary>
    public partial class ZentevikActiLumeWiredSceneControl
    {
        private void UpdateDimLevelAvailability()
        {
            UpdateDimLevelAvailability(cboGroup1DimBehavior, tbGroup1DimLevel);
            UpdateDimLevelAvailability(cboGroup2DimBehavior, tbGroup2DimLevel);
            UpdateDimLevelAvailability(cboGroup3DimBehavior, tbGroup3DimLevel);
            UpdateDimLevelAvailability(cboGroup4DimBehavior, tbGroup4DimLevel);
            UpdateDimLevelAvailability(cboGroup5DimBehavior, tbGroup5DimLevel);
        }

        /// <summary>
        /// The selected entry is read as the key/name pair InitializeComboBox lists: while it fills a
        /// combo box, the selection changes before its value member is set. A combo box with nothing
        /// selected leaves its dim level closed.
        /// </summary>
        private void UpdateDimLevelAvailability(ComboBox dimBehavior, Control dimLevel)
        {
            dimLevel.Enabled = dimBehavior.SelectedItem is KeyValuePair<int, string> entry && entry.Key == _manualDimLevelValue;
        }
    }
}
