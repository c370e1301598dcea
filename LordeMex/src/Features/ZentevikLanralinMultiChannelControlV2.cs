/*
 * Shows up to two channels, each a label beside a slider, and keeps the sum of the active
 * channels' values between MinSumValue and MaxSumValue by narrowing each slider's inner range.
 * Setting NumberOfActiveChannels shows the first that many channel rows, hides the rest and
 * recomputes those inner bounds. A slider value change does the same and then raises
 * SliderValueChanged. Per-channel lists passed in are read by index, so entry i goes to channel i
 * + 1. SuspendEvents and ResumeEvents share one flag that silences both forwarded events, and most
 * public members throw once the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikLanralinMultiChannelControlV2 : UserControl
    {
        private readonly List<ZentevikLabel> _labels;
        private readonly List<ZentevikSlider> _sliders;
        /// <summary>
        /// One decorator per slider, built in slider order so status messages line up by channel;
        /// they are disposed in Dispose.
        /// </summary>
        private readonly List<ZentevikStatusDecorator> _decorators;

        /// <summary>
        /// Set by SuspendEvents and cleared by ResumeEvents; both event handlers return early while
        /// it is true.
        /// </summary>
        private bool _suspendUpdate;

        /// <summary>
        /// Collects the two channels' labels and sliders, in channel order, so index i of every
        /// list is channel i + 1.
        /// </summary>
        public ZentevikLanralinMultiChannelControlV2()
        {
            _enablingAllowed = true;
            _configuringAllowed = true;

            InitializeComponent();

            _labels = new List<ZentevikLabel> { lblChannel1, lblChannel2 };
            _sliders = new List<ZentevikSlider> { slrChannel1, slrChannel2 };
            _decorators = _sliders.Select(x => new ZentevikStatusDecorator(x)).ToList();
            EnabledChanged += ZentevikLanralinMultiChannelControl_EnabledChanged;
        }

        #region Feature Control fields and properties (Values)

        private bool _enabledValue;
        public bool EnabledValue
        {
            get
            {
                CheckDisposed();
                return _enabledValue;
            }
            set
            {
                CheckDisposed();
                _enabledValue = value;
                // Re-applies the combined rule in UpdateSliderEnabled to every slider, hidden ones
                // included.
                Threading.ExecuteAction(() => _sliders.ForEach(UpdateSliderEnabled), this);
            }
        }

        #endregion

        #region Feature Control fields and properties (State: enabled, hidden)

        private bool _hide;
        public bool EnableHide
        {
            get
            {
                CheckDisposed();
                return _hide;
            }
            set
            {
                CheckDisposed();
                _hide = value;
            }
        }

        private int _numberOfActiveChannels;
        public int NumberOfActiveChannels
        {
            get
            {
                CheckDisposed();
                return _numberOfActiveChannels;
            }
            set
            {
                CheckDisposed();
                _numberOfActiveChannels = value;
                // Visibility is updated before the bounds, and the bounds cover only the first
                // NumberOfActiveChannels sliders. The value must not exceed the slider count,
                // because both helpers index _sliders directly.
                Threading.ExecuteAction(() => ActivateHideChannels(), this);
                Threading.ExecuteAction(() => UpdateMaxMinValue(), this);
            }
        }

        private int _maxNumberOfChannels;
        public int MaxNumberOfChannels
        {
            get
            {
                CheckDisposed();
                return _maxNumberOfChannels;
            }
            set
            {
                CheckDisposed();
                _maxNumberOfChannels = value;
                // Clamps through the property so the rows and bounds are refreshed. For example,
                // with 2 active channels, setting the maximum to 1 makes 1 active and hides
                // channel 2.
                if (NumberOfActiveChannels > _maxNumberOfChannels)
                {
                    NumberOfActiveChannels = _maxNumberOfChannels;
                }
            }
        }
        private int _minNumberOfChannels;
        public int MinNumberOfChannels
        {
            get
            {
                CheckDisposed();
                return _minNumberOfChannels;
            }
            set
            {
                CheckDisposed();
                _minNumberOfChannels = value;
            }
        }

        /// <summary>
        /// Read only when UpdateMaxMinValue runs, so changing them takes effect at the next
        /// channel-count, value or LanralinChannelValues update.
        /// </summary>
        public int MinSumValue { get; set; }
        public int MaxSumValue { get; set; }
        public List<int> LanralinChannelValues
        {
            get
            {
                CheckDisposed();
                // Returns a new list holding every slider's value, hidden channels included, so
                // editing it does not move the sliders.
                return _sliders.Select(x => x.Value).ToList();
            }
            set
            {
                CheckDisposed();
                // The list needs at least as many entries as there are sliders, and the bounds are
                // recomputed after the values are written.
                Threading.ExecuteAction(() => UpdateSlidersUi(value), this);
            }
        }

        private string _unit;

        
        #endregion

        #region CheckBox events and event control
        private bool _enablingAllowed;
        public bool EnablingAllowed
        {
            get
            {
                CheckDisposed();
                return _enablingAllowed;
            }
            set
            {
                CheckDisposed();
                if (_enablingAllowed != value)
                    _enablingAllowed = value;
            }
        }

        private bool _configuringAllowed;
        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposed();
                return _configuringAllowed;
            }
            set
            {
                CheckDisposed();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    // Sets Enabled straight from this flag, without EnabledValue, so whichever of
                    // the two setters ran last decides the sliders' state.
                    Threading.ExecuteAction(() =>
                    {
                        _labels.ForEach(x => x.Enabled = _configuringAllowed);
                        _sliders.ForEach(x => x.Enabled = _configuringAllowed);
                    }, this);
                }
            }
        }

        public void SetBorderStatus(List<BorderStatus> borderStatus)
        {
            CheckDisposed();
            Threading.ExecuteAction(() => UpdateBorderStatusUI(borderStatus), this);
        }

        public void SetStatusMessage(List<string> statusMessage)
        {
            CheckDisposed();
            Threading.ExecuteAction(() => UpdateStatusMessageUI(statusMessage),this);
        }

        /// <summary>
        /// Does not check disposal, does not go through Threading.ExecuteAction and does not
        /// recompute the inner bounds. Both lists need an entry for each slider.
        /// </summary>
        public void SetSliderMinMax(List<int> sliderMin, List<int> sliderMax)
        {
            for (int i = 0; i < _sliders.Count; i++)
            {
                _sliders[i].Minimum = sliderMin[i];
                _sliders[i].Maximum = sliderMax[i];
            }
        }

        /// <summary>
        /// Entry i goes to slider i, so the list needs at least one entry per slider and any extra
        /// entries are ignored.
        /// </summary>
        private void UpdateBorderStatusUI(List<BorderStatus> status)
        {
            for (int i = 0; i < _sliders.Count; i++)
            {
                _sliders[i].WidgetStatus = status[i];
            }
        }

        private void UpdateStatusMessageUI(List<string> statusMessage)
        {
            for (int i = 0; i < _decorators.Count; i++)
            {
                _decorators[i].StatusMessage = statusMessage[i];
            }
        }


        /// <summary>
        /// While suspended, slider moves neither recompute the inner bounds nor raise
        /// SliderValueChanged, and EnabledChanged is not forwarded. The LanralinChannelValues
        /// setter still recomputes.
        /// </summary>
        public void SuspendEvents()
        {
            CheckDisposed();
            _suspendUpdate = true;
        }

        public void ResumeEvents()
        {
            CheckDisposed();
            _suspendUpdate = false;
        }

        public event EventHandler SliderValueChanged;

        public event EventHandler FeatureEnabledChanged;

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The decorators are disposed before the base control and the list is cleared, so a
            // second Dispose call finds none to dispose.
            _decorators.ForEach(x => x.Dispose());
            _decorators.Clear();
            base.Dispose(disposing);
        }

        #region Helper functions

        #region Utils

        private void CheckDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void UpdateSlidersUi(List<int> lanralinChannelValues)
        {
            for (int i = 0; i < _sliders.Count; i++)
            {
                _sliders[i].Value = lanralinChannelValues[i];
            }

            UpdateMaxMinValue();
        }

        /// <summary>
        /// A channel can be set only while the feature is enabled and configuring is allowed.
        /// </summary>
        private void UpdateSliderEnabled(ZentevikSlider slider)
        {
            slider.Enabled = _enabledValue && _configuringAllowed;
        }

        private void ActivateHideChannels()
        {
            for (int i = 0; i < _sliders.Count; i++)
            {
                // With NumberOfActiveChannels = 1, index 0 stays visible and index 1 is hidden; 0
                // or less hides both rows.
                var y = i >= _numberOfActiveChannels;
                _sliders[i].Visible = !y;
                _labels[i].Visible = !y;
            }
        }

        private void ZentevikLanralinMultiChannelControl_EnabledChanged(object sender, EventArgs e)
        {
            if (_suspendUpdate)
                return;
            if (FeatureEnabledChanged == null)
                return;
            FeatureEnabledChanged(this, e);
        }

        /// <summary>
        /// Wired to ValueChangedEvent of both sliders, so moving either one refreshes visibility
        /// and bounds for all active channels.
        /// </summary>
        private void CheckBox_EnableChangedUiUpdate(object sender, EventArgs e)
        {
            if (_suspendUpdate)
                return;
            Threading.ExecuteAction(() => ActivateHideChannels(), this);
            UpdateMaxMinValue();
            if (SliderValueChanged == null)
                return;
            // The sender is this control rather than the moved slider, so listeners read the new
            // values through LanralinChannelValues.
            SliderValueChanged(this, e);
        }

        /// <summary>
        /// First sums the active values, then gives each slider the range that keeps the total
        /// within the sum limits, clamped to its own Minimum and Maximum. For example, with
        /// MinSumValue 10, MaxSumValue 100, values 30 and 50 and slider limits 0..100, slider 1
        /// gets 10-50 = -40, clamped to 0, as its minimum and 100-50 = 50 as its maximum. Slider 2
        /// gets 0 and 70.
        /// </summary>
        private void UpdateMaxMinValue()
        {
            var i = 0;
            for (int j = 0; j < NumberOfActiveChannels; j += 1)
                i += _sliders[j].Value;

            for (var x = 0; x < NumberOfActiveChannels; x += 1)
            {
                int value = _sliders[x].Value;
                _sliders[x].InnerMinValue = MinSumValue - (i - value) < _sliders[x].Minimum ? _sliders[x].Minimum : MinSumValue - (i - value);
                _sliders[x].InnerMaxValue = MaxSumValue - (i - value) > _sliders[x].Maximum ? _sliders[x].Maximum : MaxSumValue - (i - value);
            }
        }
        #endregion

        #endregion

        #region Windows Component Designer generated code

        #region Controls

        private System.Windows.Forms.TableLayoutPanel tlpLanralinDualChannel;
        private ZentevikSlider slrChannel1;
        private ZentevikSlider slrChannel2;
        private ZentevikLabel lblChannel2;
        private ZentevikLabel lblChannel1;

        #endregion

        /// <summary>
        /// Puts the labels in column 0 and the sliders in column 1 of rows 1 and 2, and hooks both
        /// sliders to the shared value-changed handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpLanralinDualChannel = new System.Windows.Forms.TableLayoutPanel();
            this.slrChannel1 = new LordeMex.ZentevikSlider();
            this.slrChannel2 = new LordeMex.ZentevikSlider();
            this.lblChannel1 = new LordeMex.ZentevikLabel();
            this.lblChannel2 = new LordeMex.ZentevikLabel();
            this.tlpLanralinDualChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpLanralinDualChannel
            // 
            this.tlpLanralinDualChannel.BackColor = System.Drawing.Color.White;
            this.tlpLanralinDualChannel.ColumnCount = 3;
            this.tlpLanralinDualChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpLanralinDualChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tlpLanralinDualChannel.Controls.Add(this.slrChannel1, 1, 1);
            this.tlpLanralinDualChannel.Controls.Add(this.slrChannel2, 1, 2);
            this.tlpLanralinDualChannel.Controls.Add(this.lblChannel1, 0, 1);
            this.tlpLanralinDualChannel.Controls.Add(this.lblChannel2, 0, 2);
            this.tlpLanralinDualChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLanralinDualChannel.Location = new System.Drawing.Point(2, 2);
            this.tlpLanralinDualChannel.Name = "tlpLanralinDualChannel";
            this.tlpLanralinDualChannel.RowCount = 1;
            this.tlpLanralinDualChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpLanralinDualChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLanralinDualChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tlpLanralinDualChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tlpLanralinDualChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpLanralinDualChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tlpLanralinDualChannel.Size = new System.Drawing.Size(140, 58);
            this.tlpLanralinDualChannel.TabIndex = 1;
            // 
            // slrChannel1
            // 
            this.slrChannel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.slrChannel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slrChannel1.Location = new System.Drawing.Point(142, 42);
            this.slrChannel1.Name = "slrChannel1";
            this.slrChannel1.Size = new System.Drawing.Size(133, 1);
            this.slrChannel1.TabIndex = 11;
            this.slrChannel1.Unit = "";
            this.slrChannel1.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.slrChannel1.ValueChangedEvent += new System.EventHandler(this.CheckBox_EnableChangedUiUpdate);
            // 
            // slrChannel2
            // 
            this.slrChannel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.slrChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slrChannel2.Location = new System.Drawing.Point(142, 57);
            this.slrChannel2.Name = "slrChannel2";
            this.slrChannel2.Size = new System.Drawing.Size(133, 1);
            this.slrChannel2.TabIndex = 12;
            this.slrChannel2.Unit = "";
            this.slrChannel2.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.slrChannel2.ValueChangedEvent += new System.EventHandler(this.CheckBox_EnableChangedUiUpdate);
            // 
            // lblChannel1
            // 
            this.lblChannel1.AutoSize = true;
            this.lblChannel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblChannel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblChannel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.lblChannel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblChannel1.Location = new System.Drawing.Point(10, 23);
            this.lblChannel1.Name = "lblChannel1";
            this.lblChannel1.Size = new System.Drawing.Size(126, 6);
            this.lblChannel1.TabIndex = 1;
            this.lblChannel1.Text = "ine";
            this.lblChannel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblChannel2
            // 
            this.lblChannel2.AutoSize = true;
            this.lblChannel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblChannel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.lblChannel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblChannel2.Location = new System.Drawing.Point(10, 29);
            this.lblChannel2.Name = "lblChannel2";
            this.lblChannel2.Size = new System.Drawing.Size(126, 119);
            this.lblChannel2.TabIndex = 13;
            this.lblChannel2.Text = "label2";
            this.lblChannel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ZentevikLanralinMultiChannelControlV2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpLanralinDualChannel);
            this.Name = "ZentevikLanralinMultiChannelControlV2";
            this.Size = new System.Drawing.Size(140, 58);
            this.tlpLanralinDualChannel.ResumeLayout(false);
            this.tlpLanralinDualChannel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
