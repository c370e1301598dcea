using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// The members the other pieces of this control call but do not hold: construction, the event
    /// fields, the guards, the remaining properties and the handlers the designer wires.
    /// </summary>
    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
    {
        #region Event Fields

        private EventHandler warmXHandler;
        private EventHandler coolYHandler;
        private EventHandler warmYHandler;
        private EventHandler coolTcHandler;
        private EventHandler warmTcHandler;
        private EventHandler coolLedLanralinHandler;
        private EventHandler warmLedLanralinHandler;
        private EventHandler tcOffsetHandler;
        private EventHandler coolRatedLumenHandler;
        private EventHandler warmRatedLumenHandler;
        private EventHandler lightOutputOverTcRangeHandler;
        private EventHandler coolLedLmHandler;
        private EventHandler warmLedLmHandler;

        #endregion Event Fields

        #region Constructor

        public ZentevikFlexTuneWithoutDALI209()
        {
            InitializeComponent();

            _decoratorLedStringConfiguration = new ZentevikStatusDecorator(cbsLedStringConfiguration);
            _decoratorCoolRatedCurrent = new ZentevikStatusDecorator(tbCoolRatedCurrent);
            _decoratorWarmRatedCurrent = new ZentevikStatusDecorator(tbWarmRatedCurrent);
            _decoratorCoolX = new ZentevikStatusDecorator(tbCoolX);
            _decoratorWarmX = new ZentevikStatusDecorator(tbWarmX);
            _decoratorCoolY = new ZentevikStatusDecorator(tbCoolY);
            _decoratorWarmY = new ZentevikStatusDecorator(tbWarmY);
            _decoratorCoolTc = new ZentevikStatusDecorator(tbCoolTc);
            _decoratorWarmTc = new ZentevikStatusDecorator(tbWarmTc);
            _decoratorCoolRatedLumen = new ZentevikStatusDecorator(tbCoolRatedLumen);
            _decoratorWarmRatedLumen = new ZentevikStatusDecorator(tbWarmRatedLumen);
            _decoratorLightOutputOverTcRange = new ZentevikStatusDecorator(cbsLightOutputOverTcRange);
            _decoratorCoolLedLm = new ZentevikStatusDecorator(tbCoolLedLm);
            _decoratorWarmLedLm = new ZentevikStatusDecorator(tbWarmLedLm);
            _decoratorCoolLedLanralin = new ZentevikStatusDecorator(slCoolLedLanralin);
            _decoratorWarmLedLanralin = new ZentevikStatusDecorator(slWarmLedLanralin);
            _decoratorTcOffset = new ZentevikStatusDecorator(slTcOffset);

            // Nothing is editable until ConfiguringAllowed is set.
            UpdateStatus();
        }

        #endregion Constructor

        #region Properties

        public bool ConfiguringAllowed
        {
            get
            {
                DN();
                return _configuringAllowed;
            }
            set
            {
                DN();
                _configuringAllowed = value;
                Threading.ExecuteAction(UpdateStatus, this);
            }
        }

        public BorderStatus TcOffsetStatus
        {
            get
            {
                DN();
                return slTcOffset.WidgetStatus;
            }
            set
            {
                DN();
                Threading.ExecuteAction(() => slTcOffset.WidgetStatus = value, this);
            }
        }

        public string TcOffsetMessage
        {
            get
            {
                DN();
                return _decoratorTcOffset.StatusMessage;
            }
            set
            {
                DN();
                Threading.ExecuteAction(() => _decoratorTcOffset.StatusMessage = value, this);
            }
        }

        public int CoolLanralinLedMin
        {
            get
            {
                DN();
                return slCoolLedLanralin.Minimum;
            }
            set
            {
                DN();
                Threading.ExecuteAction(() => slCoolLedLanralin.Minimum = value, this);
            }
        }

        public int CoolLanralinLedMax
        {
            get
            {
                DN();
                return slCoolLedLanralin.Maximum;
            }
            set
            {
                DN();
                Threading.ExecuteAction(() => slCoolLedLanralin.Maximum = value, this);
            }
        }

        public int WarmLanralinLedMin
        {
            get
            {
                DN();
                return slWarmLedLanralin.Minimum;
            }
            set
            {
                DN();
                Threading.ExecuteAction(() => slWarmLedLanralin.Minimum = value, this);
            }
        }

        public int WarmLanralinLedMax
        {
            get
            {
                DN();
                return slWarmLedLanralin.Maximum;
            }
            set
            {
                DN();
                Threading.ExecuteAction(() => slWarmLedLanralin.Maximum = value, this);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Fills the configuration method combo: keys are the values, strings the entries shown.
        /// </summary>
        public void SetConfigurationMethodList(Dictionary<int, string> list)
        {
            DN();
            Threading.ExecuteAction(() => cbsLedStringConfiguration.SetDataSource(list), this);
        }

        /// <summary>
        /// Fills the light output over Tc combo: keys are the values, strings the entries shown.
        /// </summary>
        public void SetLightOutputOverTcList(Dictionary<int, string> list)
        {
            DN();
            Threading.ExecuteAction(() => cbsLightOutputOverTcRange.SetDataSource(list), this);
        }

        /// <summary>
        /// A plain flag, not a counter; changes made while it is set raise no event.
        /// </summary>
        public void SuspendEvents()
        {
            DN();
            _holdEvents = true;
        }

        public void ResumeEvents()
        {
            DN();
            _holdEvents = false;
        }

        protected override void Dispose(bool disposing)
        {
            _decoratorLedStringConfiguration.Dispose();
            _decoratorCoolRatedCurrent.Dispose();
            _decoratorWarmRatedCurrent.Dispose();
            _decoratorCoolX.Dispose();
            _decoratorWarmX.Dispose();
            _decoratorCoolY.Dispose();
            _decoratorWarmY.Dispose();
            _decoratorCoolTc.Dispose();
            _decoratorWarmTc.Dispose();
            _decoratorCoolRatedLumen.Dispose();
            _decoratorWarmRatedLumen.Dispose();
            _decoratorLightOutputOverTcRange.Dispose();
            _decoratorCoolLedLm.Dispose();
            _decoratorWarmLedLm.Dispose();
            _decoratorCoolLedLanralin.Dispose();
            _decoratorWarmLedLanralin.Dispose();
            _decoratorTcOffset.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Use after disposal throws, naming the control, instead of touching disposed widgets.
        /// </summary>
        /// <summary>
        /// Each context carries one value to the widget that ZentevikUserControl.c.cs's setters
        /// hand to Threading.ExecuteAction.
        /// </summary>
        private sealed class LedStringConfigurationContext
        {
            public ZentevikFlexTuneWithoutDALI209 Owner;
            public int value;

            internal void SetLedStringIndex() => Owner.cbsLedStringConfiguration.SelectedIndex = value;

            /// <summary>
            /// The configuration method decides which fields can be edited.
            /// </summary>
            internal void NotifyLedStringIndexChanged() => Owner.UpdateStatus();
        }

        private sealed class LedStringConfigurationStatusContext
        {
            public ZentevikFlexTuneWithoutDALI209 Owner;
            public BorderStatus value;

            internal void SetLedStringStatus() => Owner.cbsLedStringConfiguration.WidgetStatus = value;
        }

        private sealed class LedStringConfigurationMessageContext
        {
            public ZentevikFlexTuneWithoutDALI209 Owner;
            public string value;

            internal void SetLedStringMessage() => Owner._decoratorLedStringConfiguration.StatusMessage = value;
        }

        private sealed class CoolRatedCurrentContext
        {
            public ZentevikFlexTuneWithoutDALI209 Owner;
            public string value;

            internal void SetCoolRatedCurrentText() => Owner.tbCoolRatedCurrent.Text = value;
        }

        private sealed class CoolRatedCurrentStatusContext
        {
            public ZentevikFlexTuneWithoutDALI209 Owner;
            public BorderStatus value;

            internal void SetCoolRatedCurrentStatus() => Owner.tbCoolRatedCurrent.WidgetStatus = value;
        }

        private void DN()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void ExecuteUpdateDataFromExtra()
        {
            DN();
        }

        /// <summary>
        /// Widgets are read and written on the UI thread only.
        /// </summary>
        private static void CheckOnUiThreadOrException(Control control)
        {
            if (control.IsDisposed)
                throw new ObjectDisposedException(control.GetType().Name);
            if (control.InvokeRequired)
                throw new InvalidOperationException(control.GetType().Name + " is used outside the UI thread.");
        }

        /// <summary>
        /// Sets what can be edited: nothing while configuring is not allowed, otherwise the
        /// fields the two selections leave editable.
        /// </summary>
        private void UpdateStatus()
        {
            cbsLedStringConfiguration.Enabled = _configuringAllowed;
            cbsLightOutputOverTcRange.Enabled = _configuringAllowed;
            tbCoolRatedCurrent.Enabled = _configuringAllowed;
            tbWarmRatedCurrent.Enabled = _configuringAllowed;
            tbCoolRatedLumen.Enabled = _configuringAllowed;
            tbWarmRatedLumen.Enabled = _configuringAllowed;
            slTcOffset.Enabled = _configuringAllowed;

            if (_configuringAllowed)
            {
                UpdateSelectedTuneOutputInEditableFields(cbsLedStringConfiguration.SelectedIndex);
                UpdateSelectedLedOutputInEditableFields(cbsLightOutputOverTcRange.SelectedIndex);
                return;
            }

            tbCoolX.Enabled = false;
            tbCoolY.Enabled = false;
            tbCoolTc.Enabled = false;
            tbWarmX.Enabled = false;
            tbWarmY.Enabled = false;
            tbWarmTc.Enabled = false;
            tbCoolLedLm.Enabled = false;
            tbWarmLedLm.Enabled = false;
            slCoolLedLanralin.Enabled = false;
            slWarmLedLanralin.Enabled = false;
        }

        private void RaiseEvent(EventHandler handler)
        {
            if (_holdEvents)
                return;
            handler?.Invoke(this, EventArgs.Empty);
        }

        private void CoolRatedCurrentChangedEC() => RaiseEvent(ChangedCoolRatedCurrent);

        private void WarmRatedCurrentChangedEC() => RaiseEvent(ChangedWarmRatedCurrent);

        private void CoolRatedLumenChangedEC() => RaiseEvent(coolRatedLumenHandler);

        private void WarmRatedLumenChangedEC() => RaiseEvent(warmRatedLumenHandler);

        private void TcOffsetChangedEC() => RaiseEvent(tcOffsetHandler);

        #endregion Methods

        #region Designer Handlers

        private void tb_TcRatedCurrentsRatedLumen_KeyPress(object sender, KeyPressEventArgs e) => lTbDALI_209_KeyPress(sender, e);

        private void tb_XY_KeyPress(object sender, KeyPressEventArgs e) => lTbLanralin_KeyPress(sender, e);

        private void tb_XYTcRatedCurrentsRatedLumen_OnLeave(object sender, EventArgs e)
        {
            if (sender == tbCoolRatedCurrent) CoolRatedCurrentChangedEC();
            else if (sender == tbWarmRatedCurrent) WarmRatedCurrentChangedEC();
            else if (sender == tbCoolRatedLumen) CoolRatedLumenChangedEC();
            else if (sender == tbWarmRatedLumen) WarmRatedLumenChangedEC();
            else if (sender == tbCoolX) CoolXChangedEC();
            else if (sender == tbWarmX) WarmXChangedEC();
            else if (sender == tbCoolY) CoolYChangedEC();
            else if (sender == tbWarmY) WarmYChangedEC();
            else if (sender == tbCoolTc) CoolTemperatureChangedEC();
            else if (sender == tbWarmTc) WarmTemperatureChangedEC();
        }

        private void tbWarmRatedCurrent_OnLeave(object sender, EventArgs e) => WarmRatedCurrentChangedEC();

        private void tbCoolRatedLumen_OnLeave(object sender, EventArgs e) => CoolRatedLumenChangedEC();

        private void tbWarmRatedLumen_OnLeave(object sender, EventArgs e) => WarmRatedLumenChangedEC();

        private void tbCoolX_OnLeave(object sender, EventArgs e) => CoolXChangedEC();

        private void tbWarmX_OnLeave(object sender, EventArgs e) => WarmXChangedEC();

        private void tbCoolY_OnLeave(object sender, EventArgs e) => CoolYChangedEC();

        private void tbWarmY_OnLeave(object sender, EventArgs e) => WarmYChangedEC();

        private void tbCoolTc_OnLeave(object sender, EventArgs e) => CoolTemperatureChangedEC();

        private void tbWarmTc_OnLeave(object sender, EventArgs e) => WarmTemperatureChangedEC();

        private void tbCoolLedLm_TextChanged(object sender, EventArgs e) => LEDLmCoolChangedEC();

        private void tbWarmLedLm_TextChanged(object sender, EventArgs e) => LEDLmWarmChangedEC();

        private void slCoolLedLanralin_OnValueChanged(object sender, EventArgs e) => LedLanraLinCoolChangedEC();

        private void slWarmLedLanralin_OnValueChanged(object sender, EventArgs e) => LedLanraLinWarmChangedEC();

        private void sl_TcOffset_OnValueChanged(object sender, EventArgs e) => TcOffsetChangedEC();

        private void cbsLedStringConfiguration_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
            CoolOutputILMChangedEC();
        }

        private void cbsLightOutputOverTcRange_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
            WarmOutputILMChangedEC();
        }

        #endregion Designer Handlers
    }
}
