/*
 * Exposes three settings of the wired general control as typed properties: a night mode prolong
 * time drop-down, and check boxes for HVAC messages and DALI occupancy reporting. Each setting is
 * paired with a border status, and the first two also carry a status message held by a decorator.
 * Every accessor calls ThrowIfDisposed before touching a widget. Value getters and all setters
 * pass their widget access to Delay.ExecuteAction along with this control, while status and
 * message getters read the widget or decorator directly.
 */
using Delay = Utility.Threading;
using System.Windows.Forms;
using Languages;


namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {

        /// <summary>
        /// Returns the value from the NightModeProlongTime property
        /// </summary>
        ///
        public int NightModeProlongTime
        {
            get
            {
                ThrowIfDisposed();

                // Starts at -1, so the property returns -1 unless the delegate writes another
                // value into this captured local before ExecuteAction returns.
                int result = -1;
                Delay.ExecuteAction(delegate
                {
                    // The null check runs first so GetComboBoxValue is only asked for a value when
                    // an item is selected. With SelectedItem null, the result is -1.
                    result = cboNightModeProlongTime.SelectedItem == null ? -1 : GetComboBoxValue(cboNightModeProlongTime);
                }, this);
                return result;
            }
            set
            {
                ThrowIfDisposed();


                Delay.ExecuteAction(delegate
                {
                    // The value goes to SetComboBoxValue unchanged, with no range check here.
                    SetComboBoxValue(cboNightModeProlongTime, value);
                }, this);
            }
        }


        /// <summary>
        /// Get the NightModeProlongTime status border
        /// </summary>
        ///
        public BorderStatus NightModeProlongTimeStatus
        {
            get
            {
                ThrowIfDisposed();
                // Read straight from the combo box, unlike the setter, which goes through
                // ExecuteAction.
                return cboNightModeProlongTime.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Delay.ExecuteAction(delegate
                {
                    cboNightModeProlongTime.WidgetStatus = value;
                }, this);
            }
        }


        /// <summary>
        /// Get the NightModeProlongTime status message 
        /// </summary>
        ///
        public string NightModeProlongTimeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // The message is kept on _nightModeProlongTimeDecorator rather than on the combo
                // box, so it and the border status are set independently.
                return _nightModeProlongTimeDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Delay.ExecuteAction(delegate
                {
                    _nightModeProlongTimeDecorator.StatusMessage = value;
                }, this);
            }
        }
//---------------------------------------------------------------------


        /// <summary>
        /// Returns the value from the SendHvacMessages property
        /// </summary>
        ///
        public bool SendHvacMessages
        {
            get
            {
                ThrowIfDisposed();

                // Returns false unless the delegate copies Checked into this captured local before
                // ExecuteAction returns.
                bool result = false;
                Delay.ExecuteAction(delegate
                {
                    result = chkSendHvacMessages.Checked;
                }, this);
                return result;
            }
            set
            {
                ThrowIfDisposed();


                Delay.ExecuteAction(delegate
                {
                    chkSendHvacMessages.Checked = value;
                }, this);
            }
        }


        /// <summary>
        /// Get the SendHvacMessages status border
        /// </summary>
        ///
        public BorderStatus SendHvacMessagesStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkSendHvacMessages.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Delay.ExecuteAction(delegate
                {
                    chkSendHvacMessages.WidgetStatus = value;
                }, this);
            }
        }


        /// <summary>
        /// Get the SendHvacMessages status message 
        /// </summary>
        ///
        public string SendHvacMessagesStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // Same split as the prolong time message: the text lives on
                // _sendHvacMessagesDecorator while the border lives on the check box.
                return _sendHvacMessagesDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Delay.ExecuteAction(delegate
                {
                    _sendHvacMessagesDecorator.StatusMessage = value;
                }, this);
            }
        }
//---------------------------------------------------------------------


        /// <summary>
        /// Returns the value from the DALIOccupancyReporting property
        /// </summary>
        ///
        public bool DaliOccupancyReporting
        {
            get
            {
                ThrowIfDisposed();

                bool result = false;
                Delay.ExecuteAction(delegate
                {
                    // Same capture pattern as SendHvacMessages: the check box state is copied out
                    // inside the delegate.
                    result = chkDaliOccupancyReporting.Checked;
                }, this);
                return result;
            }
            set
            {
                ThrowIfDisposed();


                Delay.ExecuteAction(delegate
                {
                    chkDaliOccupancyReporting.Checked = value;
                }, this);
            }
        }


        /// <summary>
        /// Get the DALIOccupancyReporting status border
        /// </summary>
        ///
        public BorderStatus DaliOccupancyReportingStatus
        {
            get
            {
                ThrowIfDisposed();
                // Unlike the other two settings, DALI occupancy reporting gets no status message
                // property alongside its border status.
                return chkDaliOccupancyReporting.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Delay.ExecuteAction(delegate
                {
                    chkDaliOccupancyReporting.WidgetStatus = value;
                }, this);
            }
        }
    }
}
