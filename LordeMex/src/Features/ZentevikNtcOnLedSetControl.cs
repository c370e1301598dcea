/*
 * Lets the user view and edit three NTC-on-LED values (start dim, stop dim and dim level) through
 * three sliders and a graph, and keeps both views in step with a FenraraValues copy. Callers set
 * the ohm and dim level ranges, the minimum start/stop gap and the values through properties. Each
 * setter stores its field and then hands refresh steps such as UpdateMaximumForEachSlider,
 * SetValues and UpdateGraph to Utility.Threading.ExecuteAction. Edits from a slider or the graph
 * are written into _fenraraValues first; slider limits and the graph are refreshed next, and only
 * then is ValuesChanged raised, naming the value that moved. The graph's start/stop axis runs
 * opposite to the sliders, so values pass through _maxOhm minus value in both directions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LordeMex.Features;
using LordeMex.Properties;

namespace LordeMex.Features
{
    /// <summary>
    /// Interface for ZentevikNtcOnLedSetControl. The ZentevikNtcOnLedSetControl enables the user to configure
    /// the Light-on-a-sensor/Automatic-dimming (NTC on LED) values in the product.
    /// Values are provided by the caller in FenraraValues and the values are constrained by boundaries as defined by the properties MinOhm, MaxOhm, MinDimLevel and MaxDimLevel.
    /// The control has two modes: configuration mode and normal mode.
    /// In configuring mode the user can change values, in normal mode the value is fixed and the control is read only, but still visible for the user.
    /// Each of the values can have a certain status, for instance Saved or Modified.
    ///  Also, the entire set of values can have a certain status, indicating whether the
    /// entire set has already been stored or whether changes have taken placed.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikNtcOnLedSetControl : UserControl {
        #region Data members

        /// <summary>
        /// Decorators for the three sliders. Their StatusMessage backs the matching *StatusMessage
        /// properties, while the border status itself lives on each slider's WidgetStatus.
        /// </summary>
        private readonly ZentevikStatusDecorator _startDimDecorator;
        private readonly ZentevikStatusDecorator _stopDimDecorator;
        private readonly ZentevikStatusDecorator _dimLevelDecorator;

        /// <summary>
        /// Ohm range shared by the start and stop sliders. It also feeds the graph's range width
        /// and the axis flip in GetOhmYValue and GetOhmXValue.
        /// </summary>
        private int _minOhm;
        private int _maxOhm;
        /// <summary>
        /// Smallest allowed gap between start dim and stop dim. It is used for the sliders' inner
        /// bounds and to separate coinciding graph points.
        /// </summary>
        private int _minValuesDelta;

        private int _minDimLevel;
        private int _maxDimLevel;

        /// <summary>
        /// Working copy of the three values. Slider and graph handlers compare against it before
        /// writing, which keeps a refresh from raising events again.
        /// </summary>
        private FenraraValues _fenraraValues;

        /// <summary>
        /// A single flag, not a count: one ResumeEvents undoes any number of SuspendEvents, and
        /// SetValues clears it too.
        /// </summary>
        private bool _suspendEvents;
        private bool _warningVisible;
        private bool _configuringAllowed;
        private bool _enablingAllowed;
        /// <summary>
        /// Backing delegates for the two public events, so the raise methods can test for
        /// subscribers and invoke them directly.
        /// </summary>
        private EventHandler FeatureEnabledChangedEvent;
        private EventHandler<NtcValueChangedEventArgs> ValuesChangedEvent;
        #endregion

        #region Control Initialization

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer's component container is disposed only on the disposing path; the base call
        /// then releases the control and its children.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tlpBaseLayout = new System.Windows.Forms.TableLayoutPanel();
            this.chkEnable = new LordeMex.ZentevikCheckBox();
            this.tlpValues = new System.Windows.Forms.TableLayoutPanel();
            this.sliderStartDim = new LordeMex.ZentevikSlider();
            this.sliderStopDim = new LordeMex.ZentevikSlider();
            this.sliderDimLevel = new LordeMex.ZentevikSlider();
            this.lblStartDim = new LordeMex.ZentevikLabel();
            this.lblStopDim = new LordeMex.ZentevikLabel();
            this.lblDimLevel = new LordeMex.ZentevikLabel();
            this.lblWarning = new LordeMex.ZentevikLabel();
            this.warningPictureBox = new System.Windows.Forms.PictureBox();
            this.graphNtcOnLedSet = new LordeMex.Features.ZentevikNtcOnLedSetGraphControl();
            this.tlpBaseLayout.SuspendLayout();
            this.tlpValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpBaseLayout
            // 
            this.tlpBaseLayout.ColumnCount = 3;
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 148F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpBaseLayout.Controls.Add(this.tlpValues, 2, 3);
            this.tlpBaseLayout.Controls.Add(this.graphNtcOnLedSet, 2, 0);
            this.tlpBaseLayout.Controls.Add(this.chkEnable, 2, 2);
            this.tlpBaseLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBaseLayout.Location = new System.Drawing.Point(0, 0);
            this.tlpBaseLayout.Name = "tlpBaseLayout";
            this.tlpBaseLayout.RowCount = 10;
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tlpBaseLayout.Size = new System.Drawing.Size(501, 502);
            this.tlpBaseLayout.TabIndex = 0;
            // 
            // chkEnable
            // 
            this.chkEnable.Checked = false;
            this.chkEnable.ChildTag = null;
            this.chkEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkEnable.Font = new System.Drawing.Font("Arial", 8F);
            this.chkEnable.LabelText = "Light-on-a-sensor";
            this.chkEnable.Location = new System.Drawing.Point(10, 10);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.ParentTag = null;
            this.chkEnable.Size = new System.Drawing.Size(129, 83);
            this.chkEnable.TabIndex = 2;
            this.chkEnable.WidgetStatus = LordeMex.BorderStatus.NotSpecified;
            this.chkEnable.CheckChangedEvent += new System.EventHandler(this.CheckedChangedEvent);
            // 
            // tlpValues
            // 
            this.tlpValues.ColumnCount = 3;
            this.tlpBaseLayout.SetColumnSpan(this.tlpValues, 3);
            this.tlpValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 151F));
            this.tlpValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpValues.Controls.Add(this.sliderStartDim, 0, 0);
            this.tlpValues.Controls.Add(this.sliderStopDim, 0, 3);
            this.tlpValues.Controls.Add(this.sliderDimLevel, 0, 10);
            this.tlpValues.Controls.Add(this.lblStartDim, 2, 0);
            this.tlpValues.Controls.Add(this.lblStopDim, 2, 3);
            this.tlpValues.Controls.Add(this.lblDimLevel, 2, 10);
            this.tlpValues.Controls.Add(this.lblWarning, 0, 11);
            this.tlpValues.Controls.Add(this.warningPictureBox, 2, 11);
            this.tlpValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpValues.Location = new System.Drawing.Point(10, 268);
            this.tlpValues.Name = "tlpValues";
            this.tlpValues.RowCount = 12;
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpValues.Size = new System.Drawing.Size(503, 504);
            this.tlpValues.TabIndex = 3;
            //
            // sliderStartDim
            //
            this.sliderStartDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.sliderStartDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sliderStartDim.Location = new System.Drawing.Point(232, 10);
            this.sliderStartDim.Name = "sliderStartDim";
            this.sliderStartDim.Size = new System.Drawing.Size(505, 184);
            this.sliderStartDim.TabIndex = 1;
            this.sliderStartDim.Unit = "%";
            this.sliderStartDim.WidgetStatus = BorderStatus.NotSpecified;
            this.sliderStartDim.ValueChangedEvent += new System.EventHandler(this.OnStartDimValueChanged);
            //
            // sliderStopDim
            //
            this.sliderStopDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.sliderStopDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sliderStopDim.Location = new System.Drawing.Point(232, 197);
            this.sliderStopDim.Name = "sliderStopDim";
            this.sliderStopDim.Size = new System.Drawing.Size(505, 184);
            this.sliderStopDim.TabIndex = 12;
            this.sliderStopDim.Unit = "%";
            this.sliderStopDim.WidgetStatus = BorderStatus.NotSpecified;
            this.sliderStopDim.ValueChangedEvent += new System.EventHandler(this.OnStopDimValueChanged);
            //
            // sliderDimLevel
            //
            this.sliderDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.sliderDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sliderDimLevel.Location = new System.Drawing.Point(232, 196);
            this.sliderDimLevel.Name = "sliderDimLevel";
            this.sliderDimLevel.Size = new System.Drawing.Size(505, 184);
            this.sliderDimLevel.TabIndex = 14;
            this.sliderDimLevel.Unit = "%";
            this.sliderDimLevel.WidgetStatus = BorderStatus.NotSpecified;
            this.sliderDimLevel.ValueChangedEvent += new System.EventHandler(this.OnDimLevelValueChanged);
            //
            // lblStartDim
            //
            this.lblStartDim.AutoSize = true;
            this.lblStartDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblStartDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStartDim.Font = new System.Drawing.Font("Arial", 8F);
            this.lblStartDim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblStartDim.Location = new System.Drawing.Point(10, 2);
            this.lblStartDim.Name = "lblStartDim";
            this.lblStartDim.Size = new System.Drawing.Size(43, 23);
            this.lblStartDim.TabIndex = 11;
            this.lblStartDim.Text = "Start dim: ";
            this.lblStartDim.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblStopDim
            //
            this.lblStopDim.AutoSize = true;
            this.lblStopDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblStopDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStopDim.Font = new System.Drawing.Font("Arial", 8F);
            this.lblStopDim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblStopDim.Location = new System.Drawing.Point(10, 23);
            this.lblStopDim.Name = "lblStopDim";
            this.lblStopDim.Size = new System.Drawing.Size(43, 23);
            this.lblStopDim.TabIndex = 1;
            this.lblStopDim.Text = "Stop dim: ";
            this.lblStopDim.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblDimLevel
            //
            this.lblDimLevel.AutoSize = true;
            this.lblDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDimLevel.Font = new System.Drawing.Font("Arial", 8F);
            this.lblDimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDimLevel.Location = new System.Drawing.Point(10, 22);
            this.lblDimLevel.Name = "lblDimLevel";
            this.lblDimLevel.Size = new System.Drawing.Size(43, 23);
            this.lblDimLevel.TabIndex = 13;
            this.lblDimLevel.Text = "DimLevel:";
            this.lblDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblWarning
            //
            this.lblWarning.AutoSize = true;
            this.lblWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.Font = new System.Drawing.Font("Arial", 8F);
            this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblWarning.Location = new System.Drawing.Point(232, 138);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(505, 23);
            this.lblWarning.TabIndex = 15;
            this.lblWarning.Text = "NTC values have been changed and require a write to the device.";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWarning.Visible = false;
            //
            // warningPictureBox
            //
            this.warningPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.warningPictureBox.Image = LordeMex.Properties.Resources.warning;
            this.warningPictureBox.Location = new System.Drawing.Point(10, 84);
            this.warningPictureBox.Name = "warningPictureBox";
            this.warningPictureBox.Size = new System.Drawing.Size(43, 184);
            this.warningPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.warningPictureBox.TabIndex = 16;
            this.warningPictureBox.TabStop = false;
            this.warningPictureBox.Visible = false;
            //
            // graphNtcOnLedSet
            //
            this.tlpBaseLayout.SetColumnSpan(this.graphNtcOnLedSet, 3);
            this.graphNtcOnLedSet.ConfiguringAllowed = false;
            this.graphNtcOnLedSet.DimLevelsReadOnly = true;
            this.graphNtcOnLedSet.DimPointsReadOnly = true;
            this.graphNtcOnLedSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphNtcOnLedSet.Location = new System.Drawing.Point(10, 125);
            this.graphNtcOnLedSet.FenraraValuesStatus = LordeMex.BorderStatus.NotSpecified;
            this.graphNtcOnLedSet.FenraraValuesStatusMessage = null;
            this.graphNtcOnLedSet.Name = "graphNtcOnLedSet";
            this.graphNtcOnLedSet.Size = new System.Drawing.Size(503, 295);
            this.graphNtcOnLedSet.TabIndex = 10;
            this.graphNtcOnLedSet.ValuesChanged += new System.EventHandler(this.OnFenraraValuesChanged);
            // 
            // ZentevikNtcOnLedSetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this.tlpBaseLayout);
            this.Name = "ZentevikNtcOnLedSetControl";
            this.Size = new System.Drawing.Size(501, 502);
            this.tlpBaseLayout.ResumeLayout(false);
            this.tlpValues.ResumeLayout(false);
            this.tlpValues.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Child controls built in InitializeComponent. The three sliders and graphNtcOnLedSet
        /// carry the values, while lblWarning and warningPictureBox together form the write
        /// warning.
        /// </summary>
        private TableLayoutPanel tlpBaseLayout;
        private ZentevikCheckBox chkEnable;
        private TableLayoutPanel tlpValues;
        private ZentevikSlider sliderStartDim;
        private ZentevikSlider sliderStopDim;
        private ZentevikSlider sliderDimLevel;
        private ZentevikLabel lblStartDim;
        private ZentevikLabel lblStopDim;
        private ZentevikLabel lblDimLevel;
        private ZentevikNtcOnLedSetGraphControl graphNtcOnLedSet;
        private ZentevikLabel lblWarning;
        private PictureBox warningPictureBox;

        #endregion

        #region Events
        /// <summary>
        /// Event raised when the Feature Enable status changes.
        /// </summary>
        public event EventHandler FeatureEnabledChanged
        {
            add { FeatureEnabledChangedEvent += value; }
            remove { FeatureEnabledChangedEvent -= value; }
        }

        /// <summary>
        /// Event raised when values on graph has changed.
        /// </summary>
        public event EventHandler<NtcValueChangedEventArgs> ValuesChanged
        {
            add { ValuesChangedEvent += value; }
            remove { ValuesChangedEvent -= value; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Indicator if the Feature is checked.
        /// </summary>
        public bool FeatureEnabled
        {
            // The checkbox is the only store of this flag; no separate field holds it.
            get { CheckNotDisposed(); return chkEnable.Checked; }
            set
            {
                CheckNotDisposed();
                // The checkbox is set first and UpdateEnabledState runs after it, so that step
                // runs with the new check state.
                Utility.Threading.ExecuteAction( delegate { chkEnable.Checked = value; }, this);
                Utility.Threading.ExecuteAction(UpdateEnabledState, this);
            }
        }

        /// <summary>
        /// Gets or sets the minimum distance between the start and stop dim values.
        /// </summary>
        [DefaultValue(typeof(int), "5")]
        public int MinValuesDelta
        {
            get { CheckNotDisposed(); return _minValuesDelta; }
            set
            {
                CheckNotDisposed();
                // Only a real change does work. The graph gets the new distance through
                // ChangeMinValueDelta and the inner slider bounds are recomputed; for example
                // StartDim 60, StopDim 30 and delta 10 give a start inner minimum of 40 and a stop
                // inner maximum of 50.
                if (_minValuesDelta != value)
                {
                    _minValuesDelta = value;

                    Utility.Threading.ExecuteAction(ChangeMinValueDelta, this);
                    Utility.Threading.ExecuteAction(UpdateMaximumForEachSlider, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets dim level minimum value.
        /// </summary>
        public int MinDimLevel
        {
            get { CheckNotDisposed(); return _minDimLevel; }
            set
            {
                CheckNotDisposed();
                // MinDimLevel also reaches the graph through ChangeMinDimLevel, whereas
                // MaxDimLevel only changes the slider range.
                if (_minDimLevel != value)
                {
                    _minDimLevel = value;

                    Utility.Threading.ExecuteAction(ChangeMinDimLevel, this);
                    Utility.Threading.ExecuteAction(UpdateMaximumForEachSlider, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets dim level maximum value.
        /// </summary>
        public int MaxDimLevel
        {
            get { CheckNotDisposed(); return _maxDimLevel; }
            set
            {
                CheckNotDisposed();
                if (_maxDimLevel != value)
                {
                    _maxDimLevel = value;

                    Utility.Threading.ExecuteAction(UpdateMaximumForEachSlider, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets min ohm value.
        /// </summary>
        public int MinOhm
        {
            get { CheckNotDisposed(); return _minOhm; }
            set
            {
                CheckNotDisposed();
                // The sliders get the range only on a change, but UpdateMinOhm runs on every set,
                // so the graph width is pushed again even for an equal value.
                if (_minOhm != value)
                {
                    _minOhm = value;

                    Utility.Threading.ExecuteAction(UpdateMaximumForEachSlider, this);
                }

                Utility.Threading.ExecuteAction(UpdateMinOhm, this);
            }
        }

        /// <summary>
        /// Gets or sets max ohm values.
        /// </summary>
        public int MaxOhm
        {
            get { CheckNotDisposed(); return _maxOhm; }
            set
            {
                CheckNotDisposed();
                // As with MinOhm, UpdateMaxOhm gives the graph MaxOhm minus MinOhm; a range of 10
                // to 110 gives 100.
                if (_maxOhm != value)
                {
                    _maxOhm = value;

                    Utility.Threading.ExecuteAction(UpdateMaximumForEachSlider, this);
                }

                Utility.Threading.ExecuteAction(UpdateMaxOhm, this);
            }
        }

        /// <summary>
        /// Gets or sets the status of the widget Start dim.
        /// </summary>
        public BorderStatus StartDimStatus {
            get { CheckNotDisposed(); return sliderStartDim.WidgetStatus; }
            set
            {
                CheckNotDisposed();
                Utility.Threading.ExecuteAction(delegate { sliderStartDim.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the status message of the widget Start dim.
        /// </summary>
        public string StartDimStatusMessage {
            get { CheckNotDisposed(); return _startDimDecorator.StatusMessage; }
            set
            {
                CheckNotDisposed();
                Utility.Threading.ExecuteAction(delegate { _startDimDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the status of the widget Stop dim.
        /// </summary>
        public BorderStatus StopDimStatus {
            get { CheckNotDisposed(); return sliderStopDim.WidgetStatus; }
            set
            {
                CheckNotDisposed();
                Utility.Threading.ExecuteAction(delegate { sliderStopDim.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the status message of the widget Stop dim.
        /// </summary>
        public string StopDimStatusMessage {
            get { CheckNotDisposed(); return _stopDimDecorator.StatusMessage; }
            set
            {
                CheckNotDisposed();
                Utility.Threading.ExecuteAction(delegate { _stopDimDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the status of the widget Dim level.
        /// </summary>
        public BorderStatus DimLevelStatus {
            get { CheckNotDisposed(); return sliderDimLevel.WidgetStatus; }
            set
            {
                CheckNotDisposed();
                Utility.Threading.ExecuteAction(delegate { sliderDimLevel.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the status message of the widget Dim level.
        /// </summary>
        public string DimLevelStatusMessage {
            get { CheckNotDisposed(); return _dimLevelDecorator.StatusMessage; }
            set
            {
                CheckNotDisposed();
                Utility.Threading.ExecuteAction(delegate { _dimLevelDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the Values property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FenraraValues Values
        {
            get { CheckNotDisposed(); return _fenraraValues; }
            set
            {
                CheckNotDisposed();
                // Equals decides whether anything happens, so assigning an equal set refreshes
                // neither the sliders nor the graph.
                if (!_fenraraValues.Equals(value))
                {
                    _fenraraValues = value;

                    // Ranges and inner bounds come first so the sliders already carry the new
                    // limits when SetValues writes the values. The graph is updated last, from the
                    // same copy.
                    Utility.Threading.ExecuteAction(UpdateMaximumForEachSlider, this);
                    Utility.Threading.ExecuteAction(SetValues, this);
                    Utility.Threading.ExecuteAction(UpdateGraph, this);
                }
            }
        }

        /// <summary>
        /// Returns true when the configurable controls are enabled.
        /// </summary>
        public bool EnablingAllowed
        {
            get { CheckNotDisposed(); return _enablingAllowed; }
            set
            {
                CheckNotDisposed();
                // Stored on every set with no change check, and the enabled state is recomputed
                // each time.
                _enablingAllowed = value;
                Utility.Threading.ExecuteAction(UpdateEnabledState, this);
            }
        }

        /// <summary>
        /// Returns true when the configurable controls are enabled.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get { CheckNotDisposed(); return _configuringAllowed; }
            set
            {
                CheckNotDisposed();
                // Same pattern as EnablingAllowed; both flags feed UpdateEnabledState.
                _configuringAllowed = value;
                Utility.Threading.ExecuteAction(UpdateEnabledState, this);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Show or hide the warning that the values should be written to the device.
        /// </summary>
        public void SetShowWarning(bool warningVisible)
        {
            CheckNotDisposed();
            // Stored first so that SetWarningVisible, run through ExecuteAction, shows or hides
            // the label and the icon together.
            _warningVisible = warningVisible;
            Utility.Threading.ExecuteAction(SetWarningVisible, this);
        }

        /// <summary>
        /// This method can be used to disable raising events.
        /// </summary>
        public void SuspendEvents() {
            CheckNotDisposed();
            // Only the flag is set. While it is on, events from both RaiseValueChanged overloads
            // are dropped, not queued.
            _suspendEvents = true;
        }

        /// <summary>
        /// This method resumes the raising of events.
        /// </summary>
        public void ResumeEvents() {
            CheckNotDisposed();
            _suspendEvents = false;
        }

        /// <summary>
        /// Method to set the FenraraValues status.
        /// </summary>
        /// <param name="status">The status to set.</param>
        public void SetValuesStatus(ValuesStatus status)
        {
            CheckNotDisposed();

            // Status and message are passed to the graph in one action, so they change together.
            Utility.Threading.ExecuteAction(delegate
            {
                graphNtcOnLedSet.FenraraValuesStatus = status.Status;
                graphNtcOnLedSet.FenraraValuesStatusMessage = status.StatusMessage;
            }, this);
        }
        #endregion

        #region Private methods

        private void CheckNotDisposed() {
            // Every public member calls this first, so use after disposal fails with
            // ObjectDisposedException carrying the class name instead of touching disposed child
            // controls.
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void SetWarningVisible()
        {
            warningPictureBox.Visible = _warningVisible;
            lblWarning.Visible = _warningVisible;
        }

        /// <summary>
        /// The ohm sliders share one range and the dim slider has another. The inner bounds are
        /// then rebuilt from the current values, so this runs after any change to a range, the
        /// delta, or start/stop.
        /// </summary>
        private void UpdateMaximumForEachSlider() {
            sliderStartDim.Maximum = _maxOhm;
            sliderStartDim.Minimum = _minOhm;
            sliderStopDim.Maximum = _maxOhm;
            sliderStopDim.Minimum = _minOhm;
            sliderDimLevel.Minimum = _minDimLevel;
            sliderDimLevel.Maximum = _maxDimLevel;
            UpdateSlidersInner();
        }

        private void SetValues() {
            // Because _fenraraValues already holds these values, the slider change handlers find no
            // difference and raise nothing. ResumeEvents clears the flag without condition, so a
            // SuspendEvents made by the caller does not survive this call.
            SuspendEvents();
            sliderStartDim.Value = _fenraraValues.StartDim;
            sliderStopDim.Value = _fenraraValues.StopDim;
            sliderDimLevel.Value = _fenraraValues.DimLevel;
            ResumeEvents();
        }

        private void UpdateGraph() {
            // The graph's start/stop axis is reversed, so ohm values are mirrored by GetOhmYValue;
            // dim level passes through unchanged.
            graphNtcOnLedSet.DimStart = GetOhmYValue(_fenraraValues.StartDim);
            graphNtcOnLedSet.DimStop = GetOhmYValue(_fenraraValues.StopDim);
            graphNtcOnLedSet.DimLevel = _fenraraValues.DimLevel;
        }

        private void UpdateSlidersInner() {
            // Start may not go below stop plus the gap, and stop may not go above start minus the
            // gap. With StartDim 60, StopDim 30 and delta 5, these bounds are 35 and 55.
            sliderStartDim.InnerMinValue = _fenraraValues.StopDim + _minValuesDelta;
            sliderStopDim.InnerMaxValue = _fenraraValues.StartDim - _minValuesDelta;
        }

        /// <summary>
        /// This overload raises FeatureEnabledChanged, not ValuesChanged, and only the checkbox
        /// handler calls it.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (_suspendEvents)
                return;

            if (FeatureEnabledChangedEvent != null)
                FeatureEnabledChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Tells listeners which single value moved. Nothing is raised while events are suspended.
        /// </summary>
        private void RaiseValueChanged(NtcValueChangedEventArgs.NtcValueChanged valueChanged) {
            if (_suspendEvents)
                return;

            if (ValuesChangedEvent != null)
                ValuesChangedEvent(this, new NtcValueChangedEventArgs(valueChanged));
        }

        private void OnStartDimValueChanged(object sender, EventArgs e) {
            // When SetValues writes a slider, its value already equals _fenraraValues, so this
            // test stops any rework or event.
            if (_fenraraValues.StartDim != sliderStartDim.Value) {
                _fenraraValues.StartDim = sliderStartDim.Value;

                // A new start value moves the stop slider's inner maximum, so the bounds are
                // rebuilt before the graph refresh and the event.
                UpdateMaximumForEachSlider();
                UpdateGraph();
                RaiseValueChanged(NtcValueChangedEventArgs.NtcValueChanged.StartDim);
            }
        }

        private void OnStopDimValueChanged(object sender, EventArgs e) {
            if (_fenraraValues.StopDim != sliderStopDim.Value) {
                _fenraraValues.StopDim = sliderStopDim.Value;
                UpdateMaximumForEachSlider();
                UpdateGraph();
                RaiseValueChanged(NtcValueChangedEventArgs.NtcValueChanged.StopDim);
            }
        }

        /// <summary>
        /// A CheckChangedEvent from the checkbox reaches FeatureEnabledChanged subscribers through
        /// this handler.
        /// </summary>
        private void CheckedChangedEvent(object sender, EventArgs e)
        {
            RaiseValueChanged();
        }

        private void OnDimLevelValueChanged(object sender, EventArgs e) {
            // Dim level plays no part in the inner bounds, so only the graph is refreshed here.
            if (_fenraraValues.DimLevel != sliderDimLevel.Value) {
                _fenraraValues.DimLevel = sliderDimLevel.Value;
                UpdateGraph();
                RaiseValueChanged(NtcValueChangedEventArgs.NtcValueChanged.DimLevel);
            }
        }

        /// <summary>
        /// Mirrors an ohm value onto the graph axis: with _maxOhm at 100, 70 becomes 30.
        /// </summary>
        private int GetOhmYValue(int ohmValue) {
            return _maxOhm - ohmValue;
        }

        /// <summary>
        /// Applies the same subtraction, so it undoes GetOhmYValue: 30 on the graph becomes 70
        /// again.
        /// </summary>
        private int GetOhmXValue(int graphXValue) {
            return _maxOhm - graphXValue;
        }

        private void ChangeMinValueDelta()
        {
            graphNtcOnLedSet.MinValuesDistance = _minValuesDelta;
        }

        private void ChangeMinDimLevel()
        {
            graphNtcOnLedSet.MinDimLevel = _minDimLevel;
        }

        private void UpdateMinOhm()
        {
            // The graph receives the width of the ohm range, not the upper bound; UpdateMaxOhm
            // computes the same value.
            graphNtcOnLedSet.MaxOhm = _maxOhm - _minOhm;
        }

        private void UpdateMaxOhm()
        {
            graphNtcOnLedSet.MaxOhm = _maxOhm - _minOhm;
        }

        private void OnFenraraValuesChanged(object sender, EventArgs e)
        {
            // Graph positions are mapped back to ohm values before they are compared with the
            // stored copy.
            int startDimValue = GetOhmXValue(graphNtcOnLedSet.DimStart);
            int stopDimValue = GetOhmXValue(graphNtcOnLedSet.DimStop);
            // Coinciding points are split by moving stop below start by the gap; start 40 with
            // delta 5 gives stop 35, which UpdateGraph then writes back to the graph.
            if (startDimValue == stopDimValue)
                stopDimValue = startDimValue - _minValuesDelta;

            // Each value is written at once but its event waits on a flag, so all three are stored
            // before any listener runs.
            bool shouldRaiseStart = false;
            if (_fenraraValues.StartDim != startDimValue)
            {
                _fenraraValues.StartDim = startDimValue;
                shouldRaiseStart = true;
            }

            bool shouldRaiseStop = false;

            if (_fenraraValues.StopDim != stopDimValue)
            {
                _fenraraValues.StopDim = stopDimValue;
                shouldRaiseStop = true;
            }

            bool shouldRaiseDimLevel = false;
            if (_fenraraValues.DimLevel != graphNtcOnLedSet.DimLevel)
            {
                _fenraraValues.DimLevel = graphNtcOnLedSet.DimLevel;
                shouldRaiseDimLevel = true;
            }

            // Slider limits and values are refreshed before any event is raised, so listeners read
            // sliders that already match _fenraraValues.
            UpdateMaximumForEachSlider();
            SetValues();
            UpdateGraph();

            if (shouldRaiseStart)
                RaiseValueChanged(NtcValueChangedEventArgs.NtcValueChanged.StartDim);

            if (shouldRaiseStop)
                RaiseValueChanged(NtcValueChangedEventArgs.NtcValueChanged.StopDim);

            if (shouldRaiseDimLevel)
                RaiseValueChanged(NtcValueChangedEventArgs.NtcValueChanged.DimLevel);

        }

        #endregion
    }
}
