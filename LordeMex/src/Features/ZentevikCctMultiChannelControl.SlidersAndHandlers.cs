/*
 * Code in this part drives the control's CCT and efficacy sliders and its per-curve numeric
 * up-downs, and turns their value changes into the control's events. The warm and cold percentage
 * properties keep the last value set in a cached field and hand the update of the up-down and the
 * repaint to Utility.Threading.ExecuteAction. The range setters configure the up-downs, and the
 * curve-count handler shows or hides curve rows. The _suspendEvents flag, set by SuspendEvents and
 * cleared by ResumeEvents, silences only the curve-count and curve-property events. The slider
 * events are raised regardless of that flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        #region [ Constructor / Destructor ]

        protected override void Dispose(bool disposing)
        {
            #region [ Dispose of Decorators ]

            // The five status decorators are disposed before base.Dispose runs, whatever the
            // disposing argument.
            _sliderMinCctStatusDecorator.Dispose();
            _sliderMaxCctStatusDecorator.Dispose();
            _sliderCctValueStatusDecorator.Dispose();
            
            _sliderWarmEfficacyStatusDecorator.Dispose();
            _sliderColdEfficacyStatusDecorator.Dispose();

            #endregion

            base.Dispose(disposing);
        }
        #endregion

        #region [ Properties ]

        #region [ Public ]

        /// <summary>
        /// The getter reads nudWarmValue30 itself, while the setter compares against the cached
        /// _numericUpDownWarmPercentageValue30. So if 40 is set, the user then moves the up-down to
        /// 50, and 40 is set again, the cache still holds 40 and nothing is written.
        /// </summary>
        public byte WarmPercentageNumeric30
        { 
            get
            {
                EnsureNotDisposed();
            
                return (byte)nudWarmValue30.Value;
            }
            set
            {
                EnsureNotDisposed();

                if (_numericUpDownWarmPercentageValue30 != value)
                {
                    _numericUpDownWarmPercentageValue30 = value;

                    // The up-down's Value must lie within its Minimum and Maximum, or
                    // NumericUpDown throws ArgumentOutOfRangeException. The cached field is
                    // updated before this action runs.
                    Utility.Threading.ExecuteAction(() => { nudWarmValue30.Value = value; this.Invalidate(); }, this);
                }
            }
        }

        public byte ColdPercentageNumeric30
        { 
            get
            {
                EnsureNotDisposed();
                
                return (byte)nudColdValue30.Value;
            }
            set
            {
                EnsureNotDisposed();

                // The comparison is against the cached value, not the up-down's current value,
                // just as in WarmPercentageNumeric30.
                if (_numericUpDownColdPercentageValue30 != value)
                {
                    _numericUpDownColdPercentageValue30 = value;

                    Utility.Threading.ExecuteAction(() => { nudColdValue30.Value = value; this.Invalidate(); }, this);
                }
            }
        }
        #endregion

        #endregion

        #region [ Operations ]

        #region [ Public ]

        /// <summary>
        /// The flag is a plain boolean, not a counter. One ResumeEvents call clears it however many
        /// SuspendEvents calls came before.
        /// </summary>
        public void SuspendEvents()
        {
            EnsureNotDisposed();
            {
                _suspendEvents = true;
            }        
        }

        public void ResumeEvents()
        {
            EnsureNotDisposed();
            {
                _suspendEvents = false;
            }
        } 

        /// <summary>
        /// maxValue also becomes the number of rows UpdateCurveRowVisibility walks. The CCT, warm
        /// and cold up-down collections therefore need at least maxValue entries each.
        /// </summary>
        public void SetNumberOfCctCurveValueNumericUpDown(int minValue, int maxValue)
        {
            nudNumberOfCurves.Minimum = minValue;
            nudNumberOfCurves.Maximum = maxValue;

            _maxNumberOfActiveCurves = maxValue;

            UpdateCurveRowVisibility();
        }

        /// <summary>
        /// The range is applied to every CCT up-down, including rows currently hidden. Unlike the
        /// properties above, this method does not check for disposal.
        /// </summary>
        public void SetCctCurveValueNumericUpDown(int minValue, int maxValue)
        {
            foreach (ZentevikNumericUpDown item in _numericUpDownCctValue)
            {
                item.Minimum = minValue;
                item.Maximum = maxValue;
            }
        }

        public void SetWarmPercentageNumericUpDown(byte minValue, byte maxValue)
        {
            foreach (ZentevikNumericUpDown item in _numericUpDownWarmPercentage)
            {
                item.Minimum = minValue;
                item.Maximum = maxValue;   
            }
        }

        public void SetColdPercentageNumericUpDown(byte minValue, byte maxValue)
        {
            foreach (ZentevikNumericUpDown item in _numericUpDownColdPercentage)
            {
                item.Minimum = minValue;
                item.Maximum = maxValue;
            }
        }
        #endregion

        #region Operations

        /// <summary>
        /// Both lists are stored, and SetValuesStatuses is applied, inside the action passed to
        /// ExecuteAction. The stored pair stays available for
        /// UpdateCctValuesStatusAndMessageIteration to apply again.
        /// </summary>
        public void UpdateCctValuesStatusAndMessage(List<CctValuesStatus> valuesStatuses, List<CctValuesStatusMessage> valuesStatusMessages)
        {
            Utility.Threading.ExecuteAction(() =>
            {
                this.valuesStatusMessages = valuesStatusMessages;
                this.valuesStatuses = valuesStatuses;
                UpdateCctValuesStatusAndMessageIteration();
            }, this);
        }
        #endregion

        #region [ Private ]

        private void SyncInnerMinValue(ZentevikSlider sliderCctValue)
        {
            sliderCctValue.InnerMinValue = sldMinCctValue.Value;
        }

        private void SyncInnerMaxValue(ZentevikSlider sliderCctValue)
        {
            sliderCctValue.InnerMaxValue = sldMaxCctValue.Value;
        }

        /// <summary>
        /// Last statuses and messages handed to UpdateCctValuesStatusAndMessage.
        /// </summary>
        private List<CctValuesStatus> valuesStatuses;
        private List<CctValuesStatusMessage> valuesStatusMessages;

        /// <summary>
        /// The last stored lists are reapplied as they are; no new statuses are fetched.
        /// </summary>
        private void UpdateCctValuesStatusAndMessageIteration()
        {
            SetValuesStatuses(valuesStatuses, valuesStatusMessages);
        }

        /// <summary>
        /// The slider's inner range follows the minimum and maximum CCT sliders.
        /// </summary>
        private void InitSlider(ZentevikSlider slider)
        {
            SyncInnerMinValue(slider);
            SyncInnerMaxValue(slider);
        }

        /// <summary>
        /// A slider is editable only while _configuringAllowed is true.
        /// </summary>
        private void InitSliderState(ZentevikSlider slider)
        {
            slider.Enabled = _configuringAllowed;
        }

        /// <summary>
        /// This copies the minimum slider's current value into the CCT slider's inner minimum. For
        /// example, if sldMinCctValue is at 2700, sldCctValue.InnerMinValue becomes 2700.
        /// </summary>
        private void OnCctValueInnerMinChanged()
        {
            SyncInnerMinValue(sldCctValue);
        }

        /// <summary>
        /// This is the matching step for the upper bound, taken from sldMaxCctValue.
        /// </summary>
        private void OnCctValueInnerMaxChanged()
        {
            SyncInnerMaxValue(sldCctValue);
        }

        /// <summary>
        /// The exception names the runtime type, so a derived control reports its own name.
        /// </summary>
        private void EnsureNotDisposed()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// All five sliders share the single _configuringAllowed flag.
        /// </summary>
        private void UpdateSliderEnabledState()
        {
            sldMinCctValue.Enabled = _configuringAllowed;
            sldMaxCctValue.Enabled = _configuringAllowed;
            sldCctValue.Enabled = _configuringAllowed;

            sldWarmEfficacy.Enabled = _configuringAllowed;
            sldColdEfficacy.Enabled = _configuringAllowed;            
        }
        #endregion

        #endregion

        #region [ Events / Delegates ]

        // Backing delegates of the events declared with explicit add/remove accessors.
        private EventHandler maxCctChanged;
        private EventHandler cctValueChanged;
        private EventHandler warmEfficacyValueChangedHandler;
        private EventHandler coldEfficacyValueChangedHandler;
        private EventHandler curvesCountChanged;
        private EventHandler<PropertyEventArgs> cctCurveChangedHandler;

        #region [ CctValueChanged ]        

        private void ZentevikSlider_ValueChangedEvent(object sender, EventArgs e)
        {
            RaiseCctValueChanged();
        }

        /// <summary>
        /// This raise does not check _suspendEvents, and the same is true of the warm, cold, min
        /// and max slider events.
        /// </summary>
        private void RaiseCctValueChanged()
        {
            cctValueChanged?.Invoke(this, new EventArgs());
        }
        #endregion    

        #region [ WarmPercentageChanged ]

        private void ZentevikSlider_ValueChangedEvent4(object sender, EventArgs e)
        {
            RaiseWarmPercentageChanged();
        }

        private void RaiseWarmPercentageChanged()
        {
            warmEfficacyValueChangedHandler?.Invoke(this, new EventArgs());
        }
        #endregion

        #region [ ColdPercentageChanged ]

        private void ZentevikSlider_ValueChangedEvent1(object sender, EventArgs e)
        {
            RaiseColdPercentageChanged();
        }

        private void RaiseColdPercentageChanged()
        {
            coldEfficacyValueChangedHandler?.Invoke(this, new EventArgs());
        }
        #endregion
        
        #region [ MinCctChanged ]

        private void ZentevikSlider_ValueChangedEvent3(object sender, EventArgs e)
        {
            RaiseMinCctChanged();
        }

        private void RaiseMinCctChanged()
        {
            // MinCctValueChanged is invoked directly, whereas the other raisers use the private
            // backing delegates declared above.
            MinCctValueChanged?.Invoke(this, new EventArgs());
        }
        #endregion

        #region [ MaxCctChanged ]

        private void ZentevikSlider_ValueChangedEvent2(object sender, EventArgs e)
        {
            RaiseMaxCctChanged();
        }

        private void RaiseMaxCctChanged()
        {
            maxCctChanged?.Invoke(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// Only indexes below _maxNumberOfActiveCurves are touched. For example, with a maximum of
        /// 5 and NumberOfCurvesValue 3, rows 0 to 2 are shown and rows 3 and 4 are hidden.
        /// </summary>
        private void UpdateCurveRowVisibility()
        {
            for (int index = 0; index < _maxNumberOfActiveCurves; index++)
            {
                bool visibleOrNot = (index < NumberOfCurvesValue);

                _numericUpDownCctValue[index].Visible = visibleOrNot;
                _numericUpDownWarmPercentage[index].Visible = visibleOrNot;
                _numericUpDownColdPercentage[index].Visible = visibleOrNot;
            }
        }
        #region [ nudNumberOfCurves Events ]

        /// <summary>
        /// While NumberOfCurvesValue is assigned, any RaiseCurvesCountChanged or
        /// RaisePropertyChanged reached returns early. ResumeEvents then clears the flag even if a
        /// caller had suspended events beforehand, so the curve-count event below still fires once.
        /// </summary>
        private void ZentevikNumericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            {
                NumberOfCurvesValue = (int)nudNumberOfCurves.Value;                    

                ResumeEvents();
            }

            RaiseCurvesCountChanged();
        }

        private void RaiseCurvesCountChanged()
        {
            // While suspended, the notification is dropped, not queued.
            if (_suspendEvents)            
                return;
            
            curvesCountChanged?.Invoke(this, new EventArgs());
        }
        #endregion

        #region [ nud Percentages and CCT category ]

        /// <summary>
        /// The sender's Name becomes the property name in the event arguments. Senders that are not
        /// ZentevikNumericUpDown are ignored.
        /// </summary>
        private void ZentevikNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ZentevikNumericUpDown numericUpDown = sender as ZentevikNumericUpDown;

            if (numericUpDown is null)
                return;

            RaisePropertyChanged(new PropertyEventArgs(numericUpDown.Name));
        }

        private void RaisePropertyChanged(PropertyEventArgs e)
        {
            // As with the curve count, property changes arriving while suspended are discarded.
            if (_suspendEvents)            
                return;
            
            cctCurveChangedHandler?.Invoke(this, e);
        }
        #endregion       
        #endregion
    }
}
