/*
 * A partial user control that lets callers set slider bounds, fill and read a switching combo box,
 * and pause or resume a ValuesChanged notification. Each public setter checks for disposal first,
 * then hands the change to Threading.ExecuteAction along with the control. The change handlers
 * raise ValuesChanged only while _fireEvents is true. SuspendEvents clears that flag, and
 * ResumeEvents sets it again and raises once, so listeners can catch up after a batch of edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikComBoxControl : UserControl
    {
        public void SetNumberOfDriversMax(int value)
        {
            // The disposal check runs on the calling thread before the action is handed off, so a
            // disposed control throws ObjectDisposedException straight to the caller.
            ThrowIfDisposed();
            Threading.ExecuteAction(delegate()
            {
                slrNumberOfDrivers.Maximum = value;
            }, this);
        }

        public void SetNumberOfLampsMin(int value)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(delegate()
            {
                slrNumberOfLamps.Minimum = value;
            }, this);
        }

        public void SetNumberOfLampsMax(int value)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(delegate()
            {
                slrNumberOfLamps.Maximum = value;
            }, this);
        }

        public void SetLampTechnologyMin(int value)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(delegate()
            {
                slrLampTechnology.Minimum = value;
            }, this);
        }

        public void SetLampTechnologyMax(int value)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(delegate()
            {
                slrLampTechnology.Maximum = value;
            }, this);
        }

        public void SetLuxLumGainMin(int value)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(delegate()
            {
                slrLuxLumGain.Minimum = value;
            }, this);
        }

        public void SetLuxLumGainMax(int value)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(delegate()
            {
                slrLuxLumGain.Maximum = value;
            }, this);
        }

        public void SuspendEvents()
        {
            ThrowIfDisposed();
            _fireEvents = false;
        }

        public void ResumeEvents()
        {
            ThrowIfDisposed();
            _fireEvents = true;
            // This raises even when nothing changed while suspended, so listeners always re-read
            // the values once after resuming.
            RaiseValueChanged();
        }

        private void UpdateConfiguringState()
        {
            // When configuring is not allowed, the whole table layout and every child control in
            // it is disabled at once.
            tableLayoutPanel1.Enabled = _configuringAllowed;
        }

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// ToList stores the pairs as a List&lt;KeyValuePair&lt;int, string&gt;&gt;, which
        /// SetSwitchingComboBoxValue later casts DataSource back to. An empty dictionary makes
        /// First throw InvalidOperationException.
        /// </summary>
        public void InitializeSwitchingComboBox(Dictionary<int, string> switchingOptions)
        {
            cboSwitching.DataSource = switchingOptions.ToList();
            cboSwitching.ValueMember = "Key";
            cboSwitching.DisplayMember = "Value";
            cboSwitching.SelectedValue = switchingOptions.First().Key;
        }

        protected int GetSwitchingComboBoxValue()
        {
            // SelectedIndex is -1 when nothing is selected. In that case the method throws instead
            // of returning a default key.
            if (cboSwitching.SelectedIndex > -1)
            {
                return (int)cboSwitching.SelectedValue;
            }
            
           throw new IndexOutOfRangeException("Current selection in SwitchingComboBox is empty"); 
        }

        protected void SetSwitchingComboBoxValue(int value)
        {
            // An unknown value falls back to the first entry. For example, with options {1:"A",
            // 2:"B"}, a value of 5 is not found, so key 1 is selected.
            var exists = ((List<KeyValuePair<int, string>>) cboSwitching.DataSource).Any(item => item.Key == value);

            if (exists)
            {
                cboSwitching.SelectedValue = value;
            }
            else
            {
                cboSwitching.SelectedValue =
                    ((List<KeyValuePair<int, string>>) cboSwitching.DataSource).First().Key;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The decorators are released whatever the disposing flag is, and before the base
            // control disposes its children.
            _invalbetoLuminairDecorator.Dispose();
            _switchingDecorator.Dispose();
            _photocellOnLevelDecorator.Dispose();
            _photocellOffLevelDecorator.Dispose();
            _lampLifeTimeDecorator.Dispose();
            _dimmingInterfaceDecorator.Dispose();
            _numberOfDriversDecorator.Dispose();
            _numberOfLampsDecorator.Dispose();
            _lampTechnologyDecorator.Dispose();
            _luxLumGainDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void RaiseValueChanged()
        {
            // Copying the delegate to a local first keeps a handler that unsubscribes after the
            // null check from causing a null invocation.
            var handler = ValuesChanged;

            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// This handler and the switching handler share the same gate, so neither raises while
        /// events are suspended.
        /// </summary>
        private void HandleFireEventsChanged(object sender, EventArgs e)
        {
            if (_fireEvents)
            {
                RaiseValueChanged();
            }
        }

        private void HandleSwitchingOptionChanged(object sender, EventArgs e)
        {
            if (_fireEvents)
            {
                RaiseValueChanged();
            }
        }
    }
}
