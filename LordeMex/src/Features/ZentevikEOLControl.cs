/*
 * A user control that edits an hours value as a whole number of steps on a slider, with a checkbox
 * that switches the feature on or off. Public properties convert between hours and slider
 * positions by multiplying or dividing by the slider's MultiplyFactor, which StepSize exposes.
 * Writes to child controls go through Threading.ExecuteAction with this control. Changes from the
 * checkbox and the slider are raised again as FeatureEnabledChanged and ValuesChanged.
 */
using System;
using System.Windows.Forms;

using Utility;

using CommonResources.Properties;

namespace LordeMex.Features
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class ZentevikEOLControl : UserControl
    {
        /// <summary>
        /// Wraps the slider and holds the text exposed by ValueStatusMessage; it is disposed
        /// together with this control.
        /// </summary>
        private readonly ZentevikStatusDecorator _valueDecorator;
        private bool _enablingAllowed;
        private bool _configuringAllowed;

        public ZentevikEOLControl()
        {
            // Both flags are set to true before the first UpdateZentevikSlider call.
            _enablingAllowed = true;
            _configuringAllowed = true;

            // InitializeComponent must run first because it creates zentevikSlider1, which the
            // decorator below is built on.
            InitializeComponent();
            UpdateZentevikSlider();
            _valueDecorator = new ZentevikStatusDecorator(zentevikSlider1);
        }

        #region Events
        public event EventHandler FeatureEnabledChanged;
        public event EventHandler ValuesChanged;
        #endregion

        #region Public properties
        public bool FeatureEnabled
        {
            get
            {
                ControlDisposedCheck();
                return enabledCheckBox.Checked;
            }
            set
            {
                ControlDisposedCheck(); 
                Threading.ExecuteAction(() => { enabledCheckBox.Checked = value; }, this);
            }
        }

        public bool EnablingAllowed
        {
            get
            {
                ControlDisposedCheck();
                return _enablingAllowed;
            }
            set
            {
                ControlDisposedCheck();
                
                // Only a real change triggers the slider update; assigning the current value again
                // does nothing.
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(UpdateZentevikSlider, this);
                }
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                ControlDisposedCheck();
                return _configuringAllowed;
            }
            set
            {
                ControlDisposedCheck();
                
                // As with EnablingAllowed, an unchanged value skips the slider update.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateZentevikSlider, this);
                }
            }
        }

        public int MinEOLHours
        {
            get
            {
                ControlDisposedCheck();
                // Hours are the slider position times the step; with the designer's step of 95, a
                // minimum position of 2 reads as 190 hours.
                return zentevikSlider1.Minimum * zentevikSlider1.MultiplyFactor;
            }
            set
            {
                ControlDisposedCheck();
                // Integer division truncates, so hours that are not a multiple of the step are
                // rounded down: 1000 at step 95 stores position 10, which reads back as 950.
                int sliderMin = value / zentevikSlider1.MultiplyFactor;
                Threading.ExecuteAction(() => { zentevikSlider1.Minimum = sliderMin; }, this);
            }
        }

        public int MaxEOLHours
        {
            get
            {
                ControlDisposedCheck();
                return zentevikSlider1.Maximum * zentevikSlider1.MultiplyFactor;
            }
            set
            {
                ControlDisposedCheck();
                // Truncates the same way as MinEOLHours, so the stored maximum can read back lower
                // than the value given.
                int sliderMax = value / zentevikSlider1.MultiplyFactor;
                Threading.ExecuteAction(() => { zentevikSlider1.Maximum = sliderMax; }, this);
            }
        }

        public int StepSize
        {
            get
            {
                ControlDisposedCheck();
                return zentevikSlider1.MultiplyFactor;
            }
            set
            {
                ControlDisposedCheck();
				// Zero is rejected because the hour setters and the Value setter divide by the
				// step.
				if(value == 0)
					throw new ArgumentException(Resources.PctLib_ZentevikEOLControl_Hmm____cant_divide_by_zero_);
					
                int maxEOLHours = MaxEOLHours;
                int minEOLHours = MinEOLHours;
                int eolValue = Value;
                // Compared before the new step is written, because afterwards the two would always
                // match.
                bool stepChanged = zentevikSlider1.MultiplyFactor != value;
                // Both hour limits and the value are read before the step changes and written back
                // after it, so they keep their hour values under the new step. For example, a
                // slider maximum of 10 at step 95 is 950 hours; at step 50 it is reset to 19, which
                // is still 950 hours. Maximum is restored before minimum. The value is written back
                // only when the step really changes, since writing it raises ValuesChanged.
                Threading.ExecuteAction(() => { zentevikSlider1.MultiplyFactor = value; }, this);
                MaxEOLHours = maxEOLHours;
                MinEOLHours = minEOLHours;
                if (stepChanged)
                    Value = eolValue;
            }
        }

        public int Value
        {
            get
            {
                ControlDisposedCheck();
                return zentevikSlider1.Value * zentevikSlider1.MultiplyFactor;
            }
            set
            {
                ControlDisposedCheck();
                int multValue = value;
                // The division runs inside the action, so it uses the step as it stands when the
                // action runs; the result truncates like the hour limits, so 500 hours at step 95
                // becomes position 5, read back as 475.
                Threading.ExecuteAction(() => { zentevikSlider1.Value = multValue / zentevikSlider1.MultiplyFactor; }, this);
            }
        }

        public BorderStatus ValueStatus
        {
            get
            {
                ControlDisposedCheck();
                return zentevikSlider1.WidgetStatus;
            }
            set
            {
                ControlDisposedCheck();
                Threading.ExecuteAction(() => { zentevikSlider1.WidgetStatus = value; }, this);
            }
        }

        public string ValueStatusMessage
        {
            get
            {
                ControlDisposedCheck();
                return _valueDecorator.StatusMessage;
            }
            set
            {
                ControlDisposedCheck();
                Threading.ExecuteAction(() => { _valueDecorator.StatusMessage = value; }, this);
            }
        }
        #endregion

        #region Events handling
        protected override void Dispose(bool disposing)
        {
            // The decorator is disposed before the base control and its child controls.
            _valueDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void ControlDisposedCheck()
        {
            // The exception names the runtime type, so a subclass is reported under its own name.
            if(IsDisposed == true) throw new ObjectDisposedException(GetType().Name);
        }

        private void enabledCheckBox_CheckChangedEvent(object sender, System.EventArgs e)
        {
            // The slider is refreshed before subscribers are notified, so FeatureEnabledChanged
            // handlers run after UpdateZentevikSlider has returned.
            UpdateZentevikSlider();
            OnCheckedChanged();
        }

        private void Control_ValueChangedEvent(object sender, System.EventArgs e)
        {
            // Wired to the slider's ValueChangedEvent in InitializeComponent and passed on
            // unchanged.
            OnValueChanged();
        }

        private void OnCheckedChanged()
        {
            // With no subscribers nothing is raised; otherwise the sender is this control rather
            // than the checkbox, with empty EventArgs.
            if (FeatureEnabledChanged == null) return;

            FeatureEnabledChanged(this, new EventArgs());
        }

        private void OnValueChanged()
        {
            // Follows the same pattern as OnCheckedChanged, so subscribers see this control as the
            // sender instead of the slider.
            if (ValuesChanged == null) return;

            ValuesChanged(this, new EventArgs());
        }
        #endregion
    }
}
