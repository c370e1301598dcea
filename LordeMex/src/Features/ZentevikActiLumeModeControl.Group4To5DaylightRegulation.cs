/*
 * Exposes the daylight-regulation checkboxes for groups 3 to 5 as properties: border status,
 * status message and, for groups 4 and 5, checked state. Every accessor calls ThrowIfDisposed
 * first. Every setter passes its write through Threading.ExecuteAction with this control. The
 * group 4 and 5 checked setters then run UpdateDaylightOffsetEnabled as a separate ExecuteAction
 * call, after the checkbox has changed.
 */
using System.Windows.Forms;
using Utility;
using System.Diagnostics.CodeAnalysis;
namespace LordeMex.Features {
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl {
        /// <summary>
        /// The getter reads WidgetStatus directly, not through ExecuteAction, unlike the checked
        /// getters below, which capture the value inside an ExecuteAction lambda.
        /// </summary>
        public BorderStatus Group3DaylightRegulationStatus { get { ThrowIfDisposed(); return chkGroup3DaylightRegulation.WidgetStatus; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => chkGroup3DaylightRegulation.WidgetStatus = value, this); } }
        /// <summary>
        /// The message is kept on the group's decorator field, not on the checkbox.
        /// </summary>
        public string Group3DaylightRegulationStatusMessage { get { ThrowIfDisposed(); return _group3DaylightRegulationDecorator.StatusMessage; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => _group3DaylightRegulationDecorator.StatusMessage = value, this); } }
        /// <summary>
        /// The setter refreshes
        /// daylight offset editability after changing the checkbox, because group 4 affects it.
        /// </summary>
        public bool Group4DaylightRegulation { get { ThrowIfDisposed(); bool isChecked = false; Threading.ExecuteAction(() => isChecked = chkGroup4DaylightRegulation.Checked, this); return isChecked; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => chkGroup4DaylightRegulation.Checked = value, this); Threading.ExecuteAction(UpdateDaylightOffsetEnabled, this); } }
        /// <summary>
        /// Changing the border status does not call UpdateDaylightOffsetEnabled; only the checked
        /// setter does.
        /// </summary>
        public BorderStatus Group4DaylightRegulationStatus { get { ThrowIfDisposed(); return chkGroup4DaylightRegulation.WidgetStatus; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => chkGroup4DaylightRegulation.WidgetStatus = value, this); } }
        /// <summary>
        /// Reads and writes the group 4 decorator, which is separate from the group 3 and 5
        /// decorators.
        /// </summary>
        public string Group4DaylightRegulationStatusMessage { get { ThrowIfDisposed(); return _group4DaylightRegulationDecorator.StatusMessage; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => _group4DaylightRegulationDecorator.StatusMessage = value, this); } }
        /// <summary>
        /// As with group 4, setting it refreshes whether
        /// the daylight offset can be edited.
        /// </summary>
        public bool Group5DaylightRegulation { get { ThrowIfDisposed(); bool isChecked = false; Threading.ExecuteAction(() => isChecked = chkGroup5DaylightRegulation.Checked, this); return isChecked; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => chkGroup5DaylightRegulation.Checked = value, this); Threading.ExecuteAction(UpdateDaylightOffsetEnabled, this); } }
        /// <summary>
        /// Follows the same pattern as group 4.
        /// </summary>
        public BorderStatus Group5DaylightRegulationStatus { get { ThrowIfDisposed(); return chkGroup5DaylightRegulation.WidgetStatus; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => chkGroup5DaylightRegulation.WidgetStatus = value, this); } }
        /// <summary>
        /// Follows the same pattern as group 4.
        /// </summary>
        public string Group5DaylightRegulationStatusMessage { get { ThrowIfDisposed(); return _group5DaylightRegulationDecorator.StatusMessage; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => _group5DaylightRegulationDecorator.StatusMessage = value, this); } }
    }
}
