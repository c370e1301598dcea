/*
 * Exposes the group 3 to 5 dim-level fields and the group 1 daylight checkbox as typed properties
 * of the scene control. Every accessor first calls ValidateState, and each write to a widget or
 * decorator goes through Threading.ExecuteAction with this control. Dim-level setters raise
 * InvokeValuesChanged only when the shown text changes, and the daylight setter follows its write
 * with UpdateDaylightControlStates.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeSceneControl : ZentevikActiLumeParentControl
    {
        #region Level 3

        /// <summary>
        ///     Display message for status of ZentevikActiLumeSceneControl Widget
        /// </summary>
        public string Group3DimLevelStatusMessage
        {
            get { ValidateState(); return _group3DimLevelDecorator.StatusMessage; }
            set
            {
                ValidateState();
                Threading.ExecuteAction(() => _group3DimLevelDecorator.StatusMessage = value, this);
            }
        }
        #endregion Level 3
        #region Level 4
        /// <summary>
        ///     Dim level of group 4.
        /// </summary>
        public int Group4DimLevel
        {
            // The number comes from GetIntegerFromTextBox on the text box; unlike the write, this
            // read is not passed through Threading.ExecuteAction.
            get { ValidateState(); return GetIntegerFromTextBox(txtGroup4DimLevel); }
            set
            {
                ValidateState();
                int parsed;
                // The write and the event are skipped only when the current text parses to the
                // same number. For example, text "040" with value 40 stays "040" and raises no
                // event, while text "abc" or "35" with value 40 becomes "40".
                if (!int.TryParse(txtGroup4DimLevel.Text, out parsed) || parsed != value)
                {
                    Threading.ExecuteAction(() => txtGroup4DimLevel.Text = value.ToString(), this);

                    // Listeners are told only on this path, so assigning an unchanged value raises
                    // nothing.
                    InvokeValuesChanged();
                }
            }
        }

        /// <summary>
        ///     Enable border around the ZentevikTextBox
        /// </summary>
        public BorderStatus Group4DimLevelStatus
        {
            // The border state is kept on the text box's WidgetStatus, and setting it never raises
            // InvokeValuesChanged.
            get { ValidateState(); return txtGroup4DimLevel.WidgetStatus; }
            set
            {
                ValidateState();
                Threading.ExecuteAction(() => txtGroup4DimLevel.WidgetStatus = value, this);
            }
        }

        /// <summary>
        ///     Status Message set on the widgets.
        /// </summary>
        public string Group4DimLevelStatusMessage
        {
            get { ValidateState(); return _group4DimLevelDecorator.StatusMessage; }
            set
            {
                ValidateState();
                Threading.ExecuteAction(() => _group4DimLevelDecorator.StatusMessage = value, this);
            }
        }
        #endregion Level 4

        #region Level 5

        /// <summary>
        ///     Dim level of group 5.
        /// </summary>
        public int Group5DimLevel
        {
            get { ValidateState(); return GetIntegerFromTextBox(txtGroup5DimLevel); }
            set
            {
                ValidateState();
                int parsed;
                // Same rule as group 4: an equal parsed value leaves the text and listeners alone,
                // and any other text is rewritten and InvokeValuesChanged is raised.
                if (!int.TryParse(txtGroup5DimLevel.Text, out parsed) || parsed != value)
                {
                    Threading.ExecuteAction(() => txtGroup5DimLevel.Text = value.ToString(), this);

                    InvokeValuesChanged();
                }
            }
        }

        /// <summary>
        ///     Enable border around the ZentevikTextBox
        /// </summary>
        public BorderStatus Group5DimLevelStatus
        {
            get { ValidateState(); return txtGroup5DimLevel.WidgetStatus; }
            set
            {
                ValidateState();
                Threading.ExecuteAction(() => txtGroup5DimLevel.WidgetStatus = value, this);
            }
        }

        /// <summary>
        ///     Status Message set on the widgets.
        /// </summary>
        public string Group5DimLevelStatusMessage
        {
            get { ValidateState(); return _group5DimLevelDecorator.StatusMessage; }
            set
            {
                ValidateState();
                Threading.ExecuteAction(() => _group5DimLevelDecorator.StatusMessage = value, this);
            }
        }
        #endregion Level 5

        #region Feature properties
        /// <summary>
        ///     Daylight regulation enabled for group 1.
        /// </summary>
        public bool Group1EnableDaylight
        {
            get
            {
                ValidateState();

                bool result = false;
                // The checked state is copied into a captured local inside the action and then
                // returned, and that local starts as false.
                Threading.ExecuteAction(() => result = chkGroup1EnableDaylight.Checked, this);
                return result;
            }
            set
            {
                ValidateState();
                Threading.ExecuteAction(() => chkGroup1EnableDaylight.Checked = value, this);
                // This call comes after the checkbox write so it can work from the new checked
                // state. Unlike the dim levels, this setter writes and updates every time, even
                // when the value is unchanged.
                Threading.ExecuteAction(UpdateDaylightControlStates, this);
            }
        }

        /// <summary>
        ///     Enable border around the ZentevikCheckBox
        /// </summary>
        public BorderStatus Group1EnableDaylightStatus
        {
            get { ValidateState(); return chkGroup1EnableDaylight.WidgetStatus; }
            set
            {
                ValidateState();
                Threading.ExecuteAction(() => chkGroup1EnableDaylight.WidgetStatus = value, this);
            }
        }
        #endregion Feature properties
    }
}
