using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Members the ZentevikActiLumeSceneControl pieces call and no piece holds, written from their
    /// callers: the guard every accessor runs, the dim level reading, the start state and the
    /// handlers the designer attaches, and the override daylight accessors of groups 2 to 5.
    /// </summary>
    public partial class ZentevikActiLumeSceneControl
    {
        private void ValidateState()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// The text box's number; the minimum dim level when it holds none.
        /// </summary>
        private static int GetIntegerFromTextBox(ZentevikTextBox textBox)
        {
            int value;
            return int.TryParse(textBox.Text, out value) ? value : DIM_LEVEL_MIN;
        }

        private void InitializeControls()
        {
            UpdateDaylightControlStates();
        }

        private void CHKEnableDaylightCheckChangedEvent(object sender, EventArgs e)
        {
            UpdateDaylightControlStates();
            InvokeValuesChanged();
        }

        private void CHKOverrideDaylightCheckChangedEvent(object sender, EventArgs e)
        {
            InvokeValuesChanged();
        }

        /// <summary>
        /// Lets digits and the delete key through.
        /// </summary>
        private void TXTPercentKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != DELETE;
        }

        /// <summary>
        /// Clips the dim level to its range and reports the change.
        /// </summary>
        private void TXTPercentValidating(object sender, CancelEventArgs e)
        {
            var textBox = (ZentevikTextBox)sender;
            var value = Validation.Clip(GetIntegerFromTextBox(textBox), DIM_LEVEL_MIN, DIM_LEVEL_MAX);
            textBox.Text = value.ToString(CultureInfo.InvariantCulture);
            InvokeValuesChanged();
        }

        // Groups 2 to 5 override daylight: the pieces hold only group 1's accessors; these follow them.

        public bool Group2OverrideDaylight
        {
            get { ValidateState(); bool enabled = false; Threading.ExecuteAction(() => enabled = chkGroup2OverrideDaylight.Checked, this); return enabled; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup2OverrideDaylight.Checked = value, this); }
        }

        public BorderStatus Group2OverrideDaylightStatus
        {
            get { ValidateState(); return chkGroup2OverrideDaylight.WidgetStatus; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup2OverrideDaylight.WidgetStatus = value, this); }
        }

        public string Group2OverrideDaylightStatusMessage
        {
            get { ValidateState(); return _group2OverrideDaylightDecorator.StatusMessage; }
            set { ValidateState(); Threading.ExecuteAction(() => _group2OverrideDaylightDecorator.StatusMessage = value, this); }
        }

        public bool Group3OverrideDaylight
        {
            get { ValidateState(); bool enabled = false; Threading.ExecuteAction(() => enabled = chkGroup3OverrideDaylight.Checked, this); return enabled; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup3OverrideDaylight.Checked = value, this); }
        }

        public BorderStatus Group3OverrideDaylightStatus
        {
            get { ValidateState(); return chkGroup3OverrideDaylight.WidgetStatus; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup3OverrideDaylight.WidgetStatus = value, this); }
        }

        public string Group3OverrideDaylightStatusMessage
        {
            get { ValidateState(); return _group3OverrideDaylightDecorator.StatusMessage; }
            set { ValidateState(); Threading.ExecuteAction(() => _group3OverrideDaylightDecorator.StatusMessage = value, this); }
        }

        public bool Group4OverrideDaylight
        {
            get { ValidateState(); bool enabled = false; Threading.ExecuteAction(() => enabled = chkGroup4OverrideDaylight.Checked, this); return enabled; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup4OverrideDaylight.Checked = value, this); }
        }

        public BorderStatus Group4OverrideDaylightStatus
        {
            get { ValidateState(); return chkGroup4OverrideDaylight.WidgetStatus; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup4OverrideDaylight.WidgetStatus = value, this); }
        }

        public string Group4OverrideDaylightStatusMessage
        {
            get { ValidateState(); return _group4OverrideDaylightDecorator.StatusMessage; }
            set { ValidateState(); Threading.ExecuteAction(() => _group4OverrideDaylightDecorator.StatusMessage = value, this); }
        }

        public bool Group5OverrideDaylight
        {
            get { ValidateState(); bool enabled = false; Threading.ExecuteAction(() => enabled = chkGroup5OverrideDaylight.Checked, this); return enabled; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup5OverrideDaylight.Checked = value, this); }
        }

        public BorderStatus Group5OverrideDaylightStatus
        {
            get { ValidateState(); return chkGroup5OverrideDaylight.WidgetStatus; }
            set { ValidateState(); Threading.ExecuteAction(() => chkGroup5OverrideDaylight.WidgetStatus = value, this); }
        }

        public string Group5OverrideDaylightStatusMessage
        {
            get { ValidateState(); return _group5OverrideDaylightDecorator.StatusMessage; }
            set { ValidateState(); Threading.ExecuteAction(() => _group5OverrideDaylightDecorator.StatusMessage = value, this); }
        }
    }
}
