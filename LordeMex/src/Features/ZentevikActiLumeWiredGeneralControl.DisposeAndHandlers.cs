/*
 * Fills the night-mode prolong-time combo box, releases the control's decorators on disposal,
 * toggles the main, BMS and night-mode panels from the configuring flag, and forwards value
 * changes. The combo box is filled through a helper object that carries both the data and this
 * control, and its fill method is passed with the control to Utility.Threading.ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FeatureGenerics;
using Languages;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {
        #region methods

        public void SetNightModeProlongTimes(Dictionary<int, string> nightModeProlongTimes)
        {
            // The helper is given the control as Owner and the caller's dictionary before the
            // disposed check runs.
            var initializer = new ProlongTimeComboInitializer();
            initializer.Owner = this;
            initializer.nightModeProlongTimes = nightModeProlongTimes;
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(new Action(initializer.InitializeNightModeProlongTimeComboBox),
                                            this);
        }

        protected override void Dispose(bool disposing)
        {
            // Every decorator is disposed before base.Dispose, whether disposing is true or false.
            _configurationDecorator.Dispose();
            _modeDecorator.Dispose();
            _irChannelDecorator.Dispose();
            _regionDecorator.Dispose();
            _occupancySharingDecorator.Dispose();
            _localDaylightSensingDecorator.Dispose();
            _localPresenceSensingDecorator.Dispose();
            _presenceSensorSensitivityDecorator.Dispose();
            _nightModeHoldTimeDecorator.Dispose();
            _nightModeBackgroundLevelDecorator.Dispose();
            _nightModeProlongTimeDecorator.Dispose();
            _sendHvacMessagesDecorator.Dispose();
            _daliOccupancyReportingDecorator.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region membership

        private void ApplyConfiguringAllowed()
        {
            // A false flag disables each panel, and WinForms then disables every child control
            // too.
            tlpMain.Enabled = _configuringAllowed;
            tlpBms.Enabled = _configuringAllowed;
            tlpNightMode.Enabled = _configuringAllowed;
        }

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        #endregion

        #region event handlers

        private void HandleValuesChanged(object sender, EventArgs e)
        {
            // The sender and event arguments are ignored.
            InvokeValuesChanged();
        }

        #endregion
    }
}
