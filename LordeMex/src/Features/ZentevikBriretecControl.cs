/*
 * Combines an enable checkbox and two sliders, one for the main value and one for its minimum,
 * into a single control that outside code reads and drives through properties and three events.
 * Range and unit settings are copied onto the child sliders, while the value, status and
 * enable-state setters pass their work to Threading.ExecuteAction together with this control.
 * Moving the minimum slider first raises BriretecMinValueChanged. It then lifts the main slider up
 * to the new minimum if the main value sits below it, and records the minimum on the main slider
 * as InnerMinValue. Every public property accessor throws ObjectDisposedException once the control
 * is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LordeMex.Features;
using Utility;
namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikBriretecControl : UserControl
    {
        /// <summary>
        /// The fields are set before InitializeComponent because the slider setup right after it
        /// copies their values, and _minimum keeps its default of 0. The "Hour" unit that the
        /// generated code puts on both sliders is overwritten here with "%". The decorator is built
        /// last because it takes briretecSlider, which exists only after InitializeComponent.
        /// </summary>
        public ZentevikBriretecControl()
        {
            _maximum = 100;
            _unit = "%";
            _enablingAllowed = true;
            _configuringAllowed = true;

            InitializeComponent();

            briretecSlider.Minimum = _minimum;
            briretecSlider.Maximum = _maximum;
            briretecMinSlider.Minimum = _minimum;
            briretecMinSlider.Maximum = _maximum;
            briretecSlider.Unit = _unit;
            briretecMinSlider.Unit = _unit;
            // The handlers are attached after the initial range and unit assignments, so those
            // assignments cannot reach ValueChangedHandler or BriretecMinValueChangedHandler.
            briretecSlider.ValueChangedEvent += ValueChangedHandler;
            briretecMinSlider.ValueChangedEvent += BriretecMinValueChangedHandler;
            UpdateHasBriretecMin();
            _valueDecorator = new ZentevikStatusDecorator(briretecSlider);
        }

        public event EventHandler ValueChanged;
        public event EventHandler BriretecMinValueChanged;
        public event EventHandler FeatureEnabledChanged;

        [Description("BackColor")]
        [Category("Appearance")]
        public override Color BackColor
        {
            get
            {
                VerifyDisposeStatus();

                // The getter reports the scheme's background colour and ignores whatever was
                // assigned, so the White set in InitializeComponent is never what this property
                // returns.
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        [Description("Minimum")]
        [Category("Behavior")]
        [DefaultValue(0)]
        public int Minimum
        {
            get
            {
                VerifyDisposeStatus();
                return _minimum;
            }
            set
            {
                VerifyDisposeStatus();
                _minimum = value;
                briretecSlider.Minimum = _minimum;
                briretecMinSlider.Minimum = _minimum;
            }
        }

        [Description("Maximum")]
        [Category("Behavior")]
        [DefaultValue(100)]
        public int Maximum
        {
            get
            {
                VerifyDisposeStatus();
                return _maximum;
            }
            set
            {
                VerifyDisposeStatus();
                _maximum = value;
                briretecSlider.Maximum = _maximum;
                briretecMinSlider.Maximum = _maximum;
            }
        }

        [Description("Unit")]
        [Category("Behavior")]
        [DefaultValue("%")]
        public string Unit
        {
            get
            {
                VerifyDisposeStatus();
                return _unit;
            }
            set
            {
                VerifyDisposeStatus();
                _unit = value;
                briretecSlider.Unit = _unit;
            }
        }

        [Description("Briretec Min Enabled")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool HasBriretecMin
        {
            get
            {
                VerifyDisposeStatus();
                return _hasBriretecMin;
            }
            set
            {
                VerifyDisposeStatus();
                // Only a real change schedules UpdateHasBriretecMin, so assigning the same value
                // again does no UI work.
                if(_hasBriretecMin != value)
                {
                    _hasBriretecMin = value;
                    Threading.ExecuteAction(UpdateHasBriretecMin, this);
                }

            }
        }

        public bool IsEnabled
        {
            get
            {
                VerifyDisposeStatus();
                // Reads the checkbox itself rather than a field, so the result reflects the latest
                // tick made by the user or by the setter.
                return enabledCheckBox.Checked;
            }
            set
            {
                VerifyDisposeStatus();
                Threading.ExecuteAction(() =>
                {
                    enabledCheckBox.Checked = value;
                }, this);
            }
        }

        public int Value
        {
            get
            {
                VerifyDisposeStatus();
                return briretecSlider.Value;  
            }
            set
            {
                VerifyDisposeStatus();
                Threading.ExecuteAction(() =>
                {
                    // This does not clamp against the minimum slider; AdjustBriretecSliderValue
                    // runs only when the minimum slider changes.
                    briretecSlider.Value = value;
                }, this);
            }
        }

        public int BriretecMinValue
        {
            get
            {
                VerifyDisposeStatus();
                return briretecMinSlider.Value;  
            }
            set
            {
                VerifyDisposeStatus();
                Threading.ExecuteAction(() =>
                {
                    briretecMinSlider.Value = value;
                }, this);
            }
        }

        public BorderStatus ValueStatus
        {
            get
            {
                VerifyDisposeStatus();
                return briretecSlider.WidgetStatus;
            }
            set
            {
                VerifyDisposeStatus();
                Threading.ExecuteAction(() =>
                {
                    briretecSlider.WidgetStatus = value;
                }, this);
            }
        }

        public string ValueStatusMessage
        {
            get
            {
                VerifyDisposeStatus();
                return _valueDecorator.StatusMessage;
            }
            set
            {
                VerifyDisposeStatus();
                Threading.ExecuteAction(()=>
                {
                    _valueDecorator.StatusMessage = value;
                }, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                VerifyDisposeStatus();
                return _configuringAllowed;
            }
            set
            {
                VerifyDisposeStatus();
                // An unchanged value skips Refresh, the same as in EnablingAllowed.
                if(_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(Refresh, this);
                }
            }
        }

        public bool EnablingAllowed
        {
            get
            {
                VerifyDisposeStatus();
                return _enablingAllowed;
            }
            set
            {
                VerifyDisposeStatus();
                if(_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(Refresh, this);
                }
            }
        }

        /// <summary>
        /// The decorator is created in the constructor and belongs to this control; it is released
        /// before the base tears down the child controls, briretecSlider among them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _valueDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void VerifyDisposeStatus()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Applies both permission flags to the children: EnablingAllowed governs only the
        /// checkbox, and ConfiguringAllowed governs both sliders. Within this class, Refresh refers
        /// to this method and not to the inherited Control.Refresh.
        /// </summary>
        private void Refresh()
        {
            enabledCheckBox.Enabled = _enablingAllowed;
            briretecSlider.Enabled = _configuringAllowed;
            briretecMinSlider.Enabled = _configuringAllowed;
        }

        private void ValueChangedHandler(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        /// <summary>
        /// The order matters: subscribers to BriretecMinValueChanged run before the main slider is
        /// adjusted, so they still see its old value and InnerMinValue.
        /// </summary>
        private void BriretecMinValueChangedHandler(object sender, EventArgs eventArgs)
        {
            OnBriretecMinValueChanged();
            AdjustBriretecSliderValue();
        }

        private void OnValueChanged()
        {
            // Copying the delegate to a local before the null check means a subscriber removed
            // between the check and the call cannot lead to invoking null.
            var handler = ValueChanged;
            if(handler == null)
                return;

            handler(this, new EventArgs());
        }
        private void OnBriretecMinValueChanged()
        {
            var handler = BriretecMinValueChanged;
            if (handler == null)
                return;

            handler(this, new EventArgs());
        }
        private void OnFeatureEnabledChanged()
        {
            var handler = FeatureEnabledChanged;
            if (handler == null)
                return;

            handler(this, new EventArgs());
        }

        /// <summary>
        /// Keeps the main value at or above the minimum slider. For example, if the main value is
        /// 30 and the minimum moves to 45, the main value becomes 45; if the minimum moves to 20,
        /// the main value stays 30. In both cases InnerMinValue takes the minimum slider's value.
        /// </summary>
        private void AdjustBriretecSliderValue()
        {
            var oldValue = briretecSlider.Value;
            var newMinimum = briretecMinSlider.Value;

            if (oldValue < newMinimum)
            {
                briretecSlider.Value = briretecMinSlider.Value;
            }

            briretecSlider.InnerMinValue = briretecMinSlider.Value;
        }

        #region Generated Code

        /// <summary>
        /// Builds a two-column table with the checkbox in row 0, the value label and slider in row
        /// 1, and the minimum label and slider in row 2. The whole setup sits between SuspendLayout
        /// and ResumeLayout, so layout is held back while the children are configured.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            enabledCheckBox = new ZentevikCheckBox();
            lblBriretec = new ZentevikLabel();
            lblBriretecMin = new ZentevikLabel();
            briretecSlider = new ZentevikSlider();
            briretecMinSlider = new ZentevikSlider();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            tableLayoutPanel1.Controls.Add(enabledCheckBox, 0, 0);
            tableLayoutPanel1.Controls.Add(lblBriretec, 0, 1);
            tableLayoutPanel1.Controls.Add(lblBriretecMin, 0, 2);
            tableLayoutPanel1.Controls.Add(briretecSlider, 1, 1);
            tableLayoutPanel1.Controls.Add(briretecMinSlider, 1, 2);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 11;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            tableLayoutPanel1.Size = new System.Drawing.Size(583, 324);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // enabledCheckBox
            // 
            enabledCheckBox.Checked = true;
            enabledCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            enabledCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            enabledCheckBox.LabelText = "Source Aloarm [Enabled]";
            enabledCheckBox.Location = new System.Drawing.Point(10, 10);
            enabledCheckBox.Name = "enabledCheckBox";
            enabledCheckBox.Size = new System.Drawing.Size(37, 83);
            enabledCheckBox.TabIndex = 1;
            enabledCheckBox.WidgetStatus = BorderStatus.Normal;
            enabledCheckBox.CheckChangedEvent += new System.EventHandler(this.enabledCheckBox_CheckChangedEvent);
            // 
            // lblBriretec
            // 
            lblBriretec.AutoSize = true;
            lblBriretec.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblBriretec.Dock = System.Windows.Forms.DockStyle.Fill;
            lblBriretec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            lblBriretec.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblBriretec.Location = new System.Drawing.Point(10, 125);
            lblBriretec.Name = "lblBriretec";
            lblBriretec.Size = new System.Drawing.Size(170, 184);
            lblBriretec.TabIndex = 0;
            lblBriretec.Text = "AL Off";
            lblBriretec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBriretecMin
            // 
            lblBriretecMin.AutoSize = true;
            lblBriretecMin.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            lblBriretecMin.Dock = System.Windows.Forms.DockStyle.Fill;
            lblBriretecMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            lblBriretecMin.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            lblBriretecMin.Location = new System.Drawing.Point(10, 125);
            lblBriretecMin.Name = "lblBriretec";
            lblBriretecMin.Size = new System.Drawing.Size(170, 184);
            lblBriretecMin.TabIndex = 0;
            lblBriretecMin.Text = "PD";
            lblBriretecMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // briretecSlider
            // 
            briretecSlider.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            briretecSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            briretecSlider.Location = new System.Drawing.Point(10, 125);
            briretecSlider.Name = "briretecSlider";
            briretecSlider.Size = new System.Drawing.Size(600, 184);
            briretecSlider.TabIndex = 0;
            briretecSlider.Unit = "Hour";
            briretecSlider.Value = 0;
            briretecSlider.WidgetStatus = BorderStatus.Normal;
            // 
            // briretecMinSlider
            // 
            briretecMinSlider.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
            briretecMinSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            briretecMinSlider.Location = new System.Drawing.Point(10, 125);
            briretecMinSlider.Name = "briretecMinSlider";
            briretecMinSlider.Size = new System.Drawing.Size(600, 184);
            briretecMinSlider.TabIndex = 0;
            briretecMinSlider.Unit = "Hour";
            briretecMinSlider.Value = 0;
            briretecMinSlider.WidgetStatus = BorderStatus.Normal;
            // 
            // ZentevikBriretecControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikBriretecControl";
            Size = new System.Drawing.Size(583, 324);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Each CheckChangedEvent from the checkbox runs UpdateHasBriretecMin before raising
        /// FeatureEnabledChanged, so subscribers run after that update.
        /// </summary>
        private void enabledCheckBox_CheckChangedEvent(object sender, EventArgs e)
        {
            UpdateHasBriretecMin();
            OnFeatureEnabledChanged();
        }

        #endregion

        /// <summary>
        /// Created in the constructor around briretecSlider; ValueStatusMessage reads and writes
        /// its StatusMessage.
        /// </summary>
        private readonly ZentevikStatusDecorator _valueDecorator;
        /// <summary>
        /// _minimum and _maximum hold the range that was last copied onto both sliders, by the
        /// constructor or by the Minimum and Maximum setters.
        /// </summary>
        private int _minimum;
        private int _maximum;
        private string _unit;
        /// <summary>
        /// Starts as false and changes only through HasBriretecMin, whose setter follows each
        /// change with UpdateHasBriretecMin.
        /// </summary>
        private bool _hasBriretecMin;
        private bool _enablingAllowed;
        private bool _configuringAllowed;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblBriretec;
        private ZentevikLabel lblBriretecMin;
        private ZentevikSlider briretecSlider;
        private ZentevikSlider briretecMinSlider;
        private ZentevikCheckBox enabledCheckBox;

    }
}
