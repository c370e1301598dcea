using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Gets or sets the maximum value for the Cool Lanralin LED slider
        /// </summary>
        public int CoolLanralinLedMax
        {
            get
            {
                // The getter reads the slider directly, while the setter goes through
                // Threading.ExecuteAction.
                EnsureNotDisposed();
                return slCoolLedLanralin.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                // The new maximum is applied to the slider itself, so the slider's own rules apply
                // to it relative to the current minimum and value.
                Threading.ExecuteAction(() => slCoolLedLanralin.Maximum = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the minimum value for the Warm Lanralin LED slider
        /// </summary>
        public int WarmLanralinLedMin
        {
            get
            {
                EnsureNotDisposed();
                return slWarmLedLanralin.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                // The new minimum is applied to the slider itself, so the slider's own rules apply
                // to it relative to the current maximum and value.
                Threading.ExecuteAction(() => slWarmLedLanralin.Minimum = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for the Warm Lanralin LED slider
        /// </summary>
        public int WarmLanralinLedMax
        {
            get
            {
                EnsureNotDisposed();
                return slWarmLedLanralin.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => slWarmLedLanralin.Maximum = value, this);
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Sets the List of integer and string pair for the Configuration Method combo
        /// </summary>
        /// <param name="list">List of values used to fully populate the Configuration Method combo</param>
        public void SetConfigurationMethodList(Dictionary<int, string> list)
        {
            EnsureNotDisposed();
            // The whole dictionary is handed over in one assignment. Keys are the integer values
            // and the strings are the entries shown in the combo.
            Threading.ExecuteAction(() => { ConfigurationMethodList = list; }, this);
        }

        /// <summary>
        /// Sets the List of integer and string pair for the Light Output Over TC method combo
        /// </summary>
        /// <param name="list">List of values used to fully populate the Light Output Over TC method combo</param>
        public void SetLightOutputOverTcList(Dictionary<int, string> list)
        {
            EnsureNotDisposed();
            // The whole dictionary is handed over in one assignment. Keys are the integer values
            // and the strings are the entries shown in the combo.
            Threading.ExecuteAction(() => { LightOutputOverTcRangeList = list; }, this);
        }

        /// <summary>
        /// Stops the incoming events from being processed
        /// </summary>
        public void SuspendEvents()
        {
            EnsureNotDisposed();
            // This is a plain flag, not a counter: two SuspendEvents calls are undone by a single
            // ResumeEvents.
            _holdEvents = true;
        }

        /// <summary>
        /// Resume event procesing
        /// </summary>
        public void ResumeEvents()
        {
            EnsureNotDisposed();
            // Events missed while suspended are not replayed, so callers that need the current
            // state must read it themselves after resuming.
            _holdEvents = false;
            Threading.ExecuteAction(() => UpdateDerivedValues(), this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The decorators are released whether disposing is true or false, and before
            // base.Dispose runs.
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
            _decoratorPowerOnTc.Dispose();
            _decoratorSystemFailureTc.Dispose();
            _decoratorTcCoolest.Dispose();
            _decoratorTcWarmest.Dispose();
            _decoratorTcOffset.Dispose();

            // Runs last; once it has run, IsDisposed is true and every public member throws
            // through EnsureNotDisposed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes sure the object has not been disposed
        /// </summary>
        private void EnsureNotDisposed()
        {
            // This relies on the base control's IsDisposed, which only becomes true inside
            // base.Dispose. The exception carries the runtime type name, so a derived control
            // reports its own name.
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Private method that fires the LedStringConfigurationChanged event
        /// </summary>
        private void RaiseLedStringConfigurationChanged()
        {
            // The flag only skips the event; nothing queues it, so a change made while events are
            // held is never raised later, even after ResumeEvents.
            if (_holdEvents) return;
            // The handler is copied to a local so a subscriber removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var handler = ChangedLedStringConfiguration;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the CoolRatedCurrentChanged event
        /// </summary>
        private void RaiseCoolRatedCurrentChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedCoolRatedCurrent;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the WarmRatedCurrentChanged event
        /// </summary>
        private void RaiseWarmRatedCurrentChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedWarmRatedCurrent;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the CoolXChanged event
        /// </summary>
        private void RaiseCoolXChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedCoolX;
            handler?.Invoke(this, EventArgs.Empty);
            // Derived values are recomputed only after subscribers have run, so handlers still see
            // the previous derived values. Because of the early return, derived values are also
            // not refreshed while events are held.
            UpdateDerivedValues();
        }

        /// <summary>
        /// Private method that fires the WarmXChanged event
        /// </summary>
        private void RaiseWarmXChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedWarmX;
            handler?.Invoke(this, EventArgs.Empty);
            // Same order as for Cool X: notify first, then recompute derived values, both skipped
            // while events are held.
            UpdateDerivedValues();
        }

        /// <summary>
        /// Private method that fires the CoolYChanged event
        /// </summary>
        private void RaiseCoolYChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedCoolY;
            handler?.Invoke(this, EventArgs.Empty);
            // Same order as for Cool X: notify first, then recompute derived values, both skipped
            // while events are held.
            UpdateDerivedValues();
        }

        /// <summary>
        /// Private method that fires the WarmYChanged event
        /// </summary>
        private void RaiseWarmYChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedWarmY;
            handler?.Invoke(this, EventArgs.Empty);
            // Same order as for Cool X: notify first, then recompute derived values, both skipped
            // while events are held.
            UpdateDerivedValues();
        }

        /// <summary>
        /// Private method that fires the CoolTcChanged event
        /// </summary>
        private void RaiseCoolTcChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedCoolTc;
            handler?.Invoke(this, EventArgs.Empty);
            // Same order as for Cool X: notify first, then recompute derived values, both skipped
            // while events are held.
            UpdateDerivedValues();
        }

        /// <summary>
        /// Private method that fires the WarmTcChanged event
        /// </summary>
        private void RaiseWarmTcChanged()
        {
            if (_holdEvents) return;
            var handler = ChangedWarmTc;
            handler?.Invoke(this, EventArgs.Empty);
            // Same order as for Cool X: notify first, then recompute derived values, both skipped
            // while events are held.
            UpdateDerivedValues();
        }

        /// <summary>
        /// Private method that fires the CoolRatedLumenChanged event
        /// </summary>
        private void RaiseCoolRatedLumenChanged()
        {
            if (_holdEvents) return;
            var handler = coolRatedLumenChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the WarmRatedLumenChanged event
        /// </summary>
        private void RaiseWarmRatedLumenChanged()
        {
            if (_holdEvents) return;
            var handler = warmRatedLumenChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the LightOutputOverTcRangeChanged event
        /// </summary>
        private void RaiseLightOutputOverTcRangeChanged()
        {
            if (_holdEvents) return;
            var handler = lightOutputOverTcRangeChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the CoolLedLmChanged event
        /// </summary>
        private void RaiseCoolLedLmChanged()
        {
            if (_holdEvents) return;
            var handler = coolLedLmChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the WarmLedLmChanged event
        /// </summary>
        private void RaiseWarmLedLmChanged()
        {
            if (_holdEvents) return;
            var handler = warmLedLmChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the CoolLedLanralinChanged event
        /// </summary>
        private void RaiseCoolLedLanralinChanged()
        {
            if (_holdEvents) return;
            var handler = coolLedLanralinChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the WarmLedLanralinChanged event
        /// </summary>
        private void RaiseWarmLedLanralinChanged()
        {
            if (_holdEvents) return;
            var handler = warmLedLanralinChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the PowerOnTcChanged event
        /// </summary>
        private void RaisePowerOnTcChanged()
        {
            if (_holdEvents) return;
            var handler = powerOnTcChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the SystemFailureTcChanged event
        /// </summary>
        private void RaiseSystemFailureTcChanged()
        {
            if (_holdEvents) return;
            var handler = systemFailureTcChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the TcCoolestChanged event
        /// </summary>
        private void RaiseTcCoolestChanged()
        {
            if (_holdEvents) return;
            var handler = tcCoolestChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the TcWarmestChanged event
        /// </summary>
        private void RaiseTcWarmestChanged()
        {
            if (_holdEvents) return;
            var handler = tcWarmestChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Private method that fires the TcOffsetChanged event
        /// </summary>
        private void RaiseTcOffsetChanged()
        {
            if (_holdEvents) return;
            var handler = tcOffsetChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        private void OnLedStringConfigurationChanged(object sender, EventArgs e)
        {
            RaiseLedStringConfigurationChanged();
        }

        private void OnCoolRatedCurrentChanged(object sender, EventArgs e)
        {
            RaiseCoolRatedCurrentChanged();
        }

        private void OnWarmRatedCurrentChanged(object sender, EventArgs e)
        {
            RaiseWarmRatedCurrentChanged();
        }

        private void OnCoolXChanged(object sender, EventArgs e)
        {
            RaiseCoolXChanged();
        }

        private void OnWarmXChanged(object sender, EventArgs e)
        {
            RaiseWarmXChanged();
        }

        private void OnCoolYChanged(object sender, EventArgs e)
        {
            RaiseCoolYChanged();
        }

        private void OnWarmYChanged(object sender, EventArgs e)
        {
            RaiseWarmYChanged();
        }

        private void OnCoolTcChanged(object sender, EventArgs e)
        {
            RaiseCoolTcChanged();
        }

        private void OnWarmTcChanged(object sender, EventArgs e)
        {
            RaiseWarmTcChanged();
        }

        private void OnCoolRatedLumenChanged(object sender, EventArgs e)
        {
            RaiseCoolRatedLumenChanged();
        }

        private void OnWarmRatedLumenChanged(object sender, EventArgs e)
        {
            RaiseWarmRatedLumenChanged();
        }

        private void OnLightOutputOverTcRangeChanged(object sender, EventArgs e)
        {
            RaiseLightOutputOverTcRangeChanged();
        }

        private void OnCoolLedLmChanged(object sender, EventArgs e)
        {
            RaiseCoolLedLmChanged();
        }

        private void OnWarmLedLmChanged(object sender, EventArgs e)
        {
            RaiseWarmLedLmChanged();
        }

        private void OnCoolLedLanralinChanged(object sender, EventArgs e)
        {
            RaiseCoolLedLanralinChanged();
        }

        private void OnWarmLedLanralinChanged(object sender, EventArgs e)
        {
            RaiseWarmLedLanralinChanged();
        }

        private void OnTcWarmestChanged(object sender, EventArgs e)
        {
            RaiseTcWarmestChanged();
        }

        private void OnPowerOnTcChanged(object sender, EventArgs e)
        {
            RaisePowerOnTcChanged();
        }

        private void OnSystemFailureTcChanged(object sender, EventArgs e)
        {
            RaiseSystemFailureTcChanged();
        }

        private void OnTcOffsetChanged(object sender, EventArgs e)
        {
            RaiseTcOffsetChanged();
        }

        private void OnTcCoolestChanged(object sender, EventArgs e)
        {
            RaiseTcCoolestChanged();
        }

        /// <summary>
        /// Control characters are let through so Backspace and clipboard shortcuts keep working.
        /// char.IsDigit accepts any Unicode decimal digit, not only 0 to 9, and pasted text never
        /// passes through KeyPress, so the box can still receive non-digits that way.
        /// </summary>
        private void FilterDigitKeyPress(object sender, KeyPressEventArgs e)
        {
            // Ignore key unless it is a control key or a number
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        private void FilterTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // If the sender is not a ZentevikTextBox, the key is left unhandled and therefore
            // accepted.
            ZentevikTextBox textBox = sender as ZentevikTextBox;
            if (textBox == null) return;
            // The whole Text is checked, not the selection. For "1.5" with ".5" selected, typing
            // '.' is refused even though it would replace the existing point.
            bool hasDecimalPoint = textBox.Text.Contains(".");

            // Ignore key unless it is a control key or a digit or a decimal point
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || (!hasDecimalPoint && (e.KeyChar == '.')));
        }

        #endregion //Methods
    }
}
