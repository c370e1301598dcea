/*
 * Exposes the fade-time status message, the HVAC-sending checkbox, the occupancy-sharing combo box
 * and the calibrated-setpoint text box as properties of the partial control. Every accessor first
 * calls ThrowIfDisposed. Value getters read the widget inside Threading.ExecuteAction into a
 * local, then return that local. Setters write through the same call. The status and
 * status-message getters read the widget or decorator directly. Only the calibrated-setpoint
 * setter also calls InvokeValuesChanged.
 */
using System.Windows.Forms;
using Languages;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeGeneralControl : ZentevikActiLumeParentControl
    {
        public string FadeTimeStatusMessage
        {
            get { ThrowIfDisposed(); return _fadeTimeDecorator.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => { _fadeTimeDecorator.StatusMessage = value; }, this); }
        }

        public bool SendHvacMessages
        {
            get
            {
                ThrowIfDisposed();

                // The initial value comes from NumericConstants.ltj(2). It is returned only if the
                // action below has not stored the checkbox state by the time the getter returns.
                bool isChecked = NumericConstants.ltj(2) != 0;
                Threading.ExecuteAction(() => { isChecked = chkSendHvac.Checked; }, this);

                return isChecked;
            }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => { chkSendHvac.Checked = value; }, this); }
        }

        public BorderStatus SendHvacMessagesStatus
        {
            get { ThrowIfDisposed(); return chkSendHvac.WidgetStatus; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => { chkSendHvac.WidgetStatus = value; }, this); }
        }

        public string SendHvacMessagesStatusMessage
        {
            get { ThrowIfDisposed(); return _sendHvacMessagesDecorator.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => { _sendHvacMessagesDecorator.StatusMessage = value; }, this); }
        }

        public int OccupancySharing
        {
            get
            {
                ThrowIfDisposed();

                int selectedValue = NumericConstants.ltj(2);
                Threading.ExecuteAction(() => { selectedValue = GetComboBoxValue(cboOccupancySharing); }, this);

                return selectedValue;
            }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => { SetComboBoxValue(cboOccupancySharing, value); }, this); }
        }

        public BorderStatus OccupancySharingStatus
        {
            get { ThrowIfDisposed(); return cboOccupancySharing.WidgetStatus; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => { cboOccupancySharing.WidgetStatus = value; }, this); }
        }

        public string OccupancySharingStatusMessage
        {
            get { ThrowIfDisposed(); return _occupancySharingDecorator.StatusMessage; }
            set { ThrowIfDisposed(); Threading.ExecuteAction(() => { _occupancySharingDecorator.StatusMessage = value; }, this); }
        }

        public int CalibratedSetpoint
        {
            get
            {
                ThrowIfDisposed();

                string text = string.Empty;
                Threading.ExecuteAction(() => { text = txtCalibratedSetpoint.Text; }, this);

                int numericalValue;
                // TryParse also fails on empty text, non-numeric text and numbers outside the int
                // range. Each of these cases returns the NumericConstants.ltj(2) fallback instead
                // of throwing.
                if (int.TryParse(text, out numericalValue))
                    return numericalValue;

                return NumericConstants.ltj(2);
            }
            set
            {
                ThrowIfDisposed();
                // Clearing the box first means the final assignment is always a real text change,
                // even when the box already shows the same number.
                Threading.ExecuteAction(() => { txtCalibratedSetpoint.Text = string.Empty; txtCalibratedSetpoint.Text = value.ToString(); }, this);
                // This is the only setter here that raises the values-changed notification. It
                // runs after the action, not inside it.
                InvokeValuesChanged();
            }
        }
    }
}
