/*
 * Hosts two groups of drop-down lists for ballast timings, each group offering a dimming curve and
 * a fast fade time, with the second group holding the "combination mode" values. Callers first
 * fill the lists through FadeTimeConfigurations and DimmingCurveConfigurations, then read and
 * write the selected keys, border statuses and status messages through properties. The property
 * setters skip repeated values and hand the widget update to Utility.Threading.ExecuteAction.
 * Selection changes surface as the four Changed events, which SuspentEvents and ResumeEvents can
 * hold back. Every property and the suspend and resume calls throw once the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace LordeMex.Features
{
    /// <summary>
    /// Provides controls for configuring ballast timings
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikDali207DCControl : UserControl
    {
        /// <summary>
        /// Each decorator wraps one combo box and holds the status message that the matching
        /// ...StatusMessage property reads and writes.
        /// </summary>
        private readonly ZentevikStatusDecorator
            _decoratorFadeTime,
            _decoratorFadeTime2,
            _decoratorDimCurve,
            _decoratorDimCurve2;

        /// <summary>
        /// When true, the OnChanged methods return without raising their events. SuspentEvents sets
        /// it and ResumeEvents clears it.
        /// </summary>
        private bool _holdEvents;

        /// <summary>
        /// Last value passed to the DimmingCurve setter. The setter compares it together with the
        /// combo box's current selection, because the user can change the selection without
        /// touching this field.
        /// </summary>
        private int _dimmingCurve;

        /// <summary>
        /// These status and message fields only let the setters skip repeated assignments. The
        /// getters read the widget and the decorator instead.
        /// </summary>
        private BorderStatus _dimmingCurveStatus;
        private string _dimmingCurveStatusMessage;

        private int _dimmingCurve2;

        private BorderStatus _dimmingCurveStatus2;
        private string _dimmingCurveStatusMessage2;

        private int _fastfadeTime;

        private BorderStatus _fastfadeTimeStatus;
        private string _fastfadeTimeStatusMessage;

        private int _fastfadeTime2;

        private BorderStatus _fastfadeTimeStatus2;
        private string _fastfadeTimeStatusMessage2;

        /// <summary>
        /// Cached enabled state of the two panels holding the combo boxes.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// Only InitializeComponent creates and arranges these. Apart from it, the class touches
        /// just the four combo boxes and the two panels toggled by ConfiguringAllowed.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;
        private ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel zentevikLabel2;
        private ZentevikComboBox cboDimmingCurve;
        private ZentevikComboBox cboFastFadeTime;
        private ZentevikLabel zentevikLabel1;
        private TableLayoutPanel tableLayoutPanel4;
        private ZentevikLabel zentevikLabel3;
        private ZentevikLabel zentevikLabel4;
        private ZentevikGroupBox zentevikGroupBox2;
        private TableLayoutPanel tableLayoutPanel3;
        private ZentevikLabel zentevikLabel6;
        private ZentevikComboBox cboDimmingCurve2;
        private ZentevikComboBox cboFastFadeTime2;
        private ZentevikLabel zentevikLabel8;
        private ZentevikLabel lblNote1;
        private ZentevikLabel lblNote2;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public ZentevikDali207DCControl()
        {
            // Starts true to agree with the panels, which are enabled by default, so a first
            // ConfiguringAllowed = true assignment is skipped.
            _configuringAllowed = true;

            InitializeComponent();

            // The decorators are built after InitializeComponent because the combo boxes they wrap
            // are null until then.
            _decoratorDimCurve2 = new ZentevikStatusDecorator(cboDimmingCurve2);
            _decoratorDimCurve = new ZentevikStatusDecorator(cboDimmingCurve);
            _decoratorFadeTime2 = new ZentevikStatusDecorator(cboFastFadeTime2);
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFastFadeTime);
        }

        /// <summary>
        /// Occurs when the fast fade time has been changed
        /// </summary>
        public event EventHandler ChangedFastFadeTime;

        /// <summary>
        /// Occurs when the dimming curve has been changed
        /// </summary>
        public event EventHandler ChangedDimmingCurve;

        /// <summary>
        /// Occurs when the fast fade time for "combination mode" has been changed
        /// </summary>
        public event EventHandler ChangedFastFadeTime2;

        /// <summary>
        /// Occurs when the dimming curve for "combination mode" has been changed
        /// </summary>
        public event EventHandler ChangedDimmingCurve2;

        /// <summary>
        /// Gets or sets the fast fade time
        /// </summary>
        public int FastFadeTime
        {
            get
            {
                PerformOperationCheck();

                // Unboxing SelectedValue to int throws when nothing is selected, so
                // FadeTimeConfigurations must have filled the list before this getter is read.
                return (int)cboFastFadeTime.SelectedValue;
            }
            set
            {
                PerformOperationCheck();

                // The early return needs both the last value passed to this setter and the
                // current selection of the combo box to match the requested value.
                if (_fastfadeTime == value && Equals(cboFastFadeTime.SelectedValue, value))
                    return;

                _fastfadeTime = value;

                // SetSelection falls back to the first key when value is not in the list. With
                // keys {0,1,2}, setting 9 selects 0 and FastFadeTime then reads 0, while
                // _fastfadeTime keeps 9. A repeated set of 9 is therefore not skipped, because the
                // selection differs.
                Utility.Threading.ExecuteAction(() => SetSelection(cboFastFadeTime, value), this);
            }
        }

        /// <summary>
        /// Gets or sets the dimming curve
        /// </summary>
        public int DimmingCurve
        {
            get
            {
                PerformOperationCheck();

                return (int)cboDimmingCurve.SelectedValue;
            }
            set
            {
                PerformOperationCheck();

                // Example: the cache holds 4 and the user then picks 6. Setting 4 again finds
                // SelectedValue 6, so the selection is restored instead of skipped.
                if (_dimmingCurve == value && Equals(cboDimmingCurve.SelectedValue, value))
                    return;

                _dimmingCurve = value;

                Utility.Threading.ExecuteAction(() => SetSelection(cboDimmingCurve, value), this);
            }
        }

        /// <summary>
        /// Gets or sets the fast fade time for "combination mode"
        /// </summary>
        public int FastFadeTime2
        {
            get
            {
                PerformOperationCheck();

                return (int)cboFastFadeTime2.SelectedValue;
            }
            set
            {
                PerformOperationCheck();

                if (_fastfadeTime2 == value && Equals(cboFastFadeTime2.SelectedValue, value))
                    return;

                _fastfadeTime2 = value;

                Utility.Threading.ExecuteAction(() => SetSelection(cboFastFadeTime2, value), this);
            }
        }

        /// <summary>
        /// Gets or sets the dimming curve for "combination mode"
        /// </summary>
        public int DimmingCurve2
        {
            get
            {
                PerformOperationCheck();

                return (int)cboDimmingCurve2.SelectedValue;
            }
            set
            {
                PerformOperationCheck();

                if (_dimmingCurve2 == value && Equals(cboDimmingCurve2.SelectedValue, value))
                    return;

                _dimmingCurve2 = value;

                Utility.Threading.ExecuteAction(() => SetSelection(cboDimmingCurve2, value), this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether configuring the ballast is allowed
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                PerformOperationCheck();

                return _configuringAllowed;
            }
            set
            {
                PerformOperationCheck();

                if (_configuringAllowed == value)
                    return;

                _configuringAllowed = value;

                // Both panels holding the combo boxes are toggled together, so the normal and
                // combination-mode choices are enabled or disabled as a pair.
                Utility.Threading.ExecuteAction(() => { tableLayoutPanel1.Enabled = value; tableLayoutPanel3.Enabled = value; }, this);
            }
        }

        /// <summary>
        /// Gets or sets the fade time status
        /// </summary>
        public BorderStatus FastFadeTimeStatus
        {
            get
            {
                PerformOperationCheck();

                // The getter reads the combo box's own WidgetStatus, not _fastfadeTimeStatus, so
                // it reflects whatever the widget currently shows.
                return cboFastFadeTime.WidgetStatus;
            }
            set
            {
                PerformOperationCheck();

                if (_fastfadeTimeStatus == value)
                    return;

                _fastfadeTimeStatus = value;

                Utility.Threading.ExecuteAction(() => cboFastFadeTime.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the fade time for "combination mode" status
        /// </summary>
        public BorderStatus FastFadeTimeStatus2
        {
            get
            {
                PerformOperationCheck();

                return cboFastFadeTime2.WidgetStatus;
            }
            set
            {
                PerformOperationCheck();

                if (_fastfadeTimeStatus2 == value)
                    return;

                _fastfadeTimeStatus2 = value;

                Utility.Threading.ExecuteAction(() => cboFastFadeTime2.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the fast fade time status message
        /// </summary>
        public string FadeTimeStatusMessage
        {
            get
            {
                PerformOperationCheck();

                // The getter reads back through the decorator, while the setter's repeat check
                // compares against _fastfadeTimeStatusMessage.
                return _decoratorFadeTime.StatusMessage;
            }
            set
            {
                PerformOperationCheck();

                if (_fastfadeTimeStatusMessage == value)
                    return;

                _fastfadeTimeStatusMessage = value;

                Utility.Threading.ExecuteAction(() => _decoratorFadeTime.StatusMessage = value, this);
            }
        }
        
        /// <summary>
        /// Gets or sets the fast fade time for "combination mode" status message
        /// </summary>
        public string FadeTimeStatusMessage2
        {
            get
            {
                PerformOperationCheck();

                return _decoratorFadeTime2.StatusMessage;
            }
            set
            {
                PerformOperationCheck();

                if (_fastfadeTimeStatusMessage2 == value)
                    return;

                _fastfadeTimeStatusMessage2 = value;

                Utility.Threading.ExecuteAction(() => _decoratorFadeTime2.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the dimming curve status
        /// </summary>
        public BorderStatus DimmingCurveStatus
        {
            get
            {
                PerformOperationCheck();

                return cboDimmingCurve.WidgetStatus;
            }
            set
            {
                PerformOperationCheck();

                if (_dimmingCurveStatus == value)
                    return;

                _dimmingCurveStatus = value;

                Utility.Threading.ExecuteAction(() => cboDimmingCurve.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the dimming curve for "combination mode" status
        /// </summary>
        public BorderStatus DimmingCurveStatus2
        {
            get
            {
                PerformOperationCheck();

                return cboDimmingCurve2.WidgetStatus;
            }
            set
            {
                PerformOperationCheck();

                if (_dimmingCurveStatus2 == value)
                    return;

                _dimmingCurveStatus2 = value;

                Utility.Threading.ExecuteAction(() => cboDimmingCurve2.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the dimming curve status message
        /// </summary>
        public string DimmingCurveStatusMessage
        {
            get
            {
                PerformOperationCheck();

                return _decoratorDimCurve.StatusMessage;
            }
            set
            {
                PerformOperationCheck();

                if (_dimmingCurveStatusMessage == value)
                    return;

                _dimmingCurveStatusMessage = value;

                Utility.Threading.ExecuteAction(() => _decoratorDimCurve.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the dimming curve for "combination mode" status message
        /// </summary>
        public string DimmingCurveStatusMessage2
        {
            get
            {
                PerformOperationCheck();

                return _decoratorDimCurve2.StatusMessage;
            }
            set
            {
                PerformOperationCheck();

                if (_dimmingCurveStatusMessage2 == value)
                    return;

                _dimmingCurveStatusMessage2 = value;

                Utility.Threading.ExecuteAction(() => _decoratorDimCurve2.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Sets the possible fast fade time configurations
        /// </summary>
        /// <param name="configurations">Specified the possible configurations</param>
        public void FadeTimeConfigurations(Dictionary<int, string> configurations)
        {
            // Both fade lists receive the same options. Each Configure call selects the first
            // entry, which can raise ChangedFastFadeTime and ChangedFastFadeTime2 unless events
            // are suspended.
            Configure(cboFastFadeTime, configurations);

            Configure(cboFastFadeTime2, configurations);
        }

        /// <summary>
        /// Sets the possible dimming curve configurations
        /// </summary>
        /// <param name="configurations">Specified the possible configurations</param>
        public void DimmingCurveConfigurations(Dictionary<int, string> configurations)
        {
            // Same as FadeTimeConfigurations, for the two dimming curve lists and their Changed
            // events.
            Configure(cboDimmingCurve, configurations);

            Configure(cboDimmingCurve2, configurations);
        }

        /// <summary>
        /// Suspends raising events until the ResumeEvents method is invoked
        /// </summary>
        public void SuspentEvents()
        {
            // Calls are not counted, so one ResumeEvents undoes any number of SuspentEvents calls.
            PerformOperationCheck();

            _holdEvents = true;
        }

        /// <summary>
        /// Resumes raising events
        /// </summary>
        public void ResumeEvents()
        {
            PerformOperationCheck();

            _holdEvents = false;
        }

        /// <summary>
        /// Releases all resources used by this component.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Decorator cleanup runs before base.Dispose tears down the control.
            _decoratorFadeTime.Dispose();

            _decoratorDimCurve.Dispose();

            base.Dispose(disposing);
        }

        private void PerformOperationCheck()
        {
            // IsDisposed becomes true once Dispose has run. Any later guarded call then fails with
            // ObjectDisposedException carrying the runtime type's name.
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void Configure(ComboBox comboBox, Dictionary<int, string> dataSource)
        {
            // A null or empty dictionary is rejected because the initial selection and the
            // fallback in SetSelection both need at least one key.
            if (dataSource == null)
                throw new ArgumentNullException("dataSource");

            if (dataSource.Count == 0)
                throw new ArgumentOutOfRangeException("dataSource", StringLookup.ltg(19173));

            // ToList yields a List<KeyValuePair<int, string>>, the exact type SetSelection casts
            // DataSource back to. Binding any other list type would make that cast throw.
            var source = dataSource.ToList();

            // ValueMember and DisplayMember name the KeyValuePair properties, so SelectedValue
            // yields the int key while the list shows the string.
            comboBox.ValueMember = "Key";

            comboBox.DisplayMember = "Value";

            comboBox.DataSource = source;

            // Starts on the first pair of the bound list. For example, pairs {2:"a", 5:"b"} select
            // key 2, the same key SetSelection falls back to.
            SetSelection(comboBox, source[0].Key);
        }

        /// <summary>
        /// Any scans the bound pairs, and a missing key falls back to the first pair's key. Before
        /// Configure, DataSource is null, the cast yields null and Any throws, so the setters that
        /// call this need the lists filled first.
        /// </summary>
        private void SetSelection(ComboBox comboBox, int value)
        {
            // find the value
            if (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(x => x.Key == value))
                comboBox.SelectedValue = value;
            else
                comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key; // set to the default
        }

        /// <summary>
        /// The event is raised only when events are not held and at least one handler is attached.
        /// The other three OnChanged methods repeat this pattern.
        /// </summary>
        private void OnChangedFastFadeTime()
        {
            if (_holdEvents)
                return;

            if (ChangedFastFadeTime == null)
                return;

            // send the event
            ChangedFastFadeTime(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wired to cboFastFadeTime.SelectedIndexChanged in InitializeComponent. It therefore runs
        /// for user picks and also for selections made by the setters and Configure, which is why
        /// SuspentEvents exists.
        /// </summary>
        private void ChangedFastFadeTime1(object sender, EventArgs e)
        {
            OnChangedFastFadeTime();
        }

        private void OnChangedFastFadeTime2()
        {
            if (_holdEvents)
                return;

            if (ChangedFastFadeTime2 == null)
                return;

            // send the event
            ChangedFastFadeTime2(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handler for cboFastFadeTime2.SelectedIndexChanged.
        /// </summary>
        private void ChangedFastFadeTime22(object sender, EventArgs e)
        {
            OnChangedFastFadeTime2();
        }

        private void OnChangedDimmingCurve()
        {
            if (_holdEvents)
                return;

            if (ChangedDimmingCurve == null)
                return;

            // send the event
            ChangedDimmingCurve(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handler for cboDimmingCurve.SelectedIndexChanged.
        /// </summary>
        private void ChangedDimmingCurve1(object sender, EventArgs e)
        {
            OnChangedDimmingCurve();
        }

        private void OnChangedDimmingCurve2()
        {
            if (_holdEvents)
                return;

            if (ChangedDimmingCurve2 == null)
                return;

            // send the event
            ChangedDimmingCurve2(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handler for cboDimmingCurve2.SelectedIndexChanged.
        /// </summary>
        private void ChangedDimmingCurve21(object sender, EventArgs e)
        {
            OnChangedDimmingCurve2();
        }

        /// <summary>
        /// Builds the layout. tableLayoutPanel2 fills the control and holds two group boxes. The
        /// first holds lblNote1 and tableLayoutPanel1, which carries the dimming curve and fast
        /// fade time lists with their labels. The second holds lblNote2 and tableLayoutPanel3,
        /// which carries the combination-mode lists. Layout is suspended on the containers while
        /// properties are set and resumed at the end to avoid repeated layout passes. The four
        /// SelectedIndexChanged subscriptions made here drive the Changed events.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel2 = new TableLayoutPanel();
            zentevikGroupBox1 = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            zentevikLabel2 = new ZentevikLabel();
            cboDimmingCurve = new ZentevikComboBox();
            cboFastFadeTime = new ZentevikComboBox();
            zentevikLabel1 = new ZentevikLabel();
            zentevikGroupBox2 = new ZentevikGroupBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            zentevikLabel6 = new ZentevikLabel();
            cboDimmingCurve2 = new ZentevikComboBox();
            cboFastFadeTime2 = new ZentevikComboBox();
            zentevikLabel8 = new ZentevikLabel();
            tableLayoutPanel4 = new TableLayoutPanel();
            zentevikLabel3 = new ZentevikLabel();
            zentevikLabel4 = new ZentevikLabel();
            lblNote1 = new ZentevikLabel();
            lblNote2 = new ZentevikLabel();
            tableLayoutPanel2.SuspendLayout();
            zentevikGroupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            zentevikGroupBox2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = ValueLookup.ltj(3);
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(5)));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(17)));
            tableLayoutPanel2.Controls.Add(zentevikGroupBox1, ValueLookup.ltj(2), ValueLookup.ltj(2));
            tableLayoutPanel2.Controls.Add(zentevikGroupBox2, ValueLookup.ltj(2), ValueLookup.ltj(0));
            tableLayoutPanel2.Dock = (DockStyle)ValueLookup.ltj(1);
            tableLayoutPanel2.Location = new System.Drawing.Point(ValueLookup.ltj(2), ValueLookup.ltj(2));
            tableLayoutPanel2.Name = StringLookup.ltg(19138);
            tableLayoutPanel2.RowCount = ValueLookup.ltj(3);
            tableLayoutPanel2.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(57)));
            tableLayoutPanel2.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(4)));
            tableLayoutPanel2.Size = new System.Drawing.Size(ValueLookup.ltj(216), ValueLookup.ltj(228));
            tableLayoutPanel2.TabIndex = ValueLookup.ltj(12);
            // 
            // zentevikGroupBox1
            // 
            zentevikGroupBox1.Controls.Add(lblNote1);
            zentevikGroupBox1.Controls.Add(tableLayoutPanel1);
            zentevikGroupBox1.Dock = (DockStyle)ValueLookup.ltj(1);
            zentevikGroupBox1.FlatStyle = (FlatStyle)ValueLookup.ltj(10);
            zentevikGroupBox1.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2), (System.Drawing.FontStyle)ValueLookup.ltj(0));
            zentevikGroupBox1.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(10));
            zentevikGroupBox1.Name = StringLookup.ltg(18773);
            zentevikGroupBox1.Size = new System.Drawing.Size(ValueLookup.ltj(229), ValueLookup.ltj(155));
            zentevikGroupBox1.TabIndex = ValueLookup.ltj(1);
            zentevikGroupBox1.TabStop = false;
            zentevikGroupBox1.Text = StringLookup.ltg(18605);
            zentevikGroupBox1.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = ValueLookup.ltj(3);
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(58)));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(59)));
            tableLayoutPanel1.Controls.Add(zentevikLabel2, ValueLookup.ltj(0), ValueLookup.ltj(2));
            tableLayoutPanel1.Controls.Add(cboDimmingCurve, ValueLookup.ltj(0), ValueLookup.ltj(0));
            tableLayoutPanel1.Controls.Add(cboFastFadeTime, ValueLookup.ltj(0), ValueLookup.ltj(2));
            tableLayoutPanel1.Controls.Add(zentevikLabel1, ValueLookup.ltj(2), ValueLookup.ltj(2));
            tableLayoutPanel1.Location = new System.Drawing.Point(ValueLookup.ltj(12), ValueLookup.ltj(230));
            tableLayoutPanel1.Name = StringLookup.ltg(18827);
            tableLayoutPanel1.RowCount = ValueLookup.ltj(3);
            tableLayoutPanel1.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(31)));
            tableLayoutPanel1.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(31)));
            tableLayoutPanel1.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(6)));
            tableLayoutPanel1.Size = new System.Drawing.Size(ValueLookup.ltj(160), ValueLookup.ltj(231));
            tableLayoutPanel1.TabIndex = ValueLookup.ltj(11);
            // 
            // zentevikLabel2
            // 
            zentevikLabel2.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            zentevikLabel2.AutoSize = true;
            zentevikLabel2.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel2.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            zentevikLabel2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel2.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(232));
            zentevikLabel2.Name = StringLookup.ltg(18821);
            zentevikLabel2.Size = new System.Drawing.Size(ValueLookup.ltj(206), ValueLookup.ltj(87));
            zentevikLabel2.TabIndex = ValueLookup.ltj(0);
            zentevikLabel2.Text = StringLookup.ltg(18986);
            zentevikLabel2.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // cboDimmingCurve
            // 
            cboDimmingCurve.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            cboDimmingCurve.BackColor = System.Drawing.Color.White;
            cboDimmingCurve.DropDownStyle = (ComboBoxStyle)ValueLookup.ltj(3);
            cboDimmingCurve.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            cboDimmingCurve.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboDimmingCurve.FormattingEnabled = true;
            cboDimmingCurve.Location = new System.Drawing.Point(ValueLookup.ltj(233), ValueLookup.ltj(97));
            cboDimmingCurve.Name = StringLookup.ltg(18725);
            cboDimmingCurve.Size = new System.Drawing.Size(ValueLookup.ltj(232), ValueLookup.ltj(76));
            cboDimmingCurve.TabIndex = ValueLookup.ltj(10);
            cboDimmingCurve.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            cboDimmingCurve.SelectedIndexChanged += ChangedDimmingCurve1;
            // 
            // cboFastFadeTime
            // 
            cboFastFadeTime.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            cboFastFadeTime.BackColor = System.Drawing.Color.White;
            cboFastFadeTime.DropDownStyle = (ComboBoxStyle)ValueLookup.ltj(3);
            cboFastFadeTime.DropDownWidth = ValueLookup.ltj(183);
            cboFastFadeTime.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            cboFastFadeTime.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboFastFadeTime.FormattingEnabled = true;
            cboFastFadeTime.Location = new System.Drawing.Point(ValueLookup.ltj(233), ValueLookup.ltj(69));
            cboFastFadeTime.Name = StringLookup.ltg(18804);
            cboFastFadeTime.Size = new System.Drawing.Size(ValueLookup.ltj(232), ValueLookup.ltj(76));
            cboFastFadeTime.TabIndex = ValueLookup.ltj(3);
            cboFastFadeTime.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            cboFastFadeTime.SelectedIndexChanged += ChangedFastFadeTime1;
            // 
            // zentevikLabel1
            // 
            zentevikLabel1.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            zentevikLabel1.AutoSize = true;
            zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel1.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel1.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(79));
            zentevikLabel1.Name = StringLookup.ltg(18694);
            zentevikLabel1.Size = new System.Drawing.Size(ValueLookup.ltj(19), ValueLookup.ltj(87));
            zentevikLabel1.TabIndex = ValueLookup.ltj(2);
            zentevikLabel1.Text = StringLookup.ltg(18740);
            zentevikLabel1.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // zentevikGroupBox2
            // 
            zentevikGroupBox2.Controls.Add(lblNote2);
            zentevikGroupBox2.Controls.Add(tableLayoutPanel3);
            zentevikGroupBox2.Dock = (DockStyle)ValueLookup.ltj(1);
            zentevikGroupBox2.FlatStyle = (FlatStyle)ValueLookup.ltj(10);
            zentevikGroupBox2.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2), (System.Drawing.FontStyle)ValueLookup.ltj(0));
            zentevikGroupBox2.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(234));
            zentevikGroupBox2.Name = StringLookup.ltg(18709);
            zentevikGroupBox2.Size = new System.Drawing.Size(ValueLookup.ltj(229), ValueLookup.ltj(54));
            zentevikGroupBox2.TabIndex = ValueLookup.ltj(12);
            zentevikGroupBox2.TabStop = false;
            zentevikGroupBox2.Text = StringLookup.ltg(18758);
            zentevikGroupBox2.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = ValueLookup.ltj(3);
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(58)));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(59)));
            tableLayoutPanel3.Controls.Add(zentevikLabel6, ValueLookup.ltj(0), ValueLookup.ltj(2));
            tableLayoutPanel3.Controls.Add(cboDimmingCurve2, ValueLookup.ltj(0), ValueLookup.ltj(0));
            tableLayoutPanel3.Controls.Add(cboFastFadeTime2, ValueLookup.ltj(0), ValueLookup.ltj(2));
            tableLayoutPanel3.Controls.Add(zentevikLabel8, ValueLookup.ltj(2), ValueLookup.ltj(2));
            tableLayoutPanel3.Location = new System.Drawing.Point(ValueLookup.ltj(12), ValueLookup.ltj(230));
            tableLayoutPanel3.Name = StringLookup.ltg(18762);
            tableLayoutPanel3.RowCount = ValueLookup.ltj(3);
            tableLayoutPanel3.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(31)));
            tableLayoutPanel3.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(60)));
            tableLayoutPanel3.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(6)));
            tableLayoutPanel3.Size = new System.Drawing.Size(ValueLookup.ltj(160), ValueLookup.ltj(205));
            tableLayoutPanel3.TabIndex = ValueLookup.ltj(11);
            // 
            // zentevikLabel6
            // 
            zentevikLabel6.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            zentevikLabel6.AutoSize = true;
            zentevikLabel6.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel6.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            zentevikLabel6.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel6.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(28));
            zentevikLabel6.Name = StringLookup.ltg(18562);
            zentevikLabel6.Size = new System.Drawing.Size(ValueLookup.ltj(206), ValueLookup.ltj(87));
            zentevikLabel6.TabIndex = ValueLookup.ltj(0);
            zentevikLabel6.Text = StringLookup.ltg(18986);
            zentevikLabel6.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // cboDimmingCurve2
            // 
            cboDimmingCurve2.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            cboDimmingCurve2.BackColor = System.Drawing.Color.White;
            cboDimmingCurve2.DropDownStyle = (ComboBoxStyle)ValueLookup.ltj(3);
            cboDimmingCurve2.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            cboDimmingCurve2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboDimmingCurve2.FormattingEnabled = true;
            cboDimmingCurve2.Location = new System.Drawing.Point(ValueLookup.ltj(233), ValueLookup.ltj(235));
            cboDimmingCurve2.Name = StringLookup.ltg(18788);
            cboDimmingCurve2.Size = new System.Drawing.Size(ValueLookup.ltj(232), ValueLookup.ltj(76));
            cboDimmingCurve2.TabIndex = ValueLookup.ltj(10);
            cboDimmingCurve2.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            cboDimmingCurve2.SelectedIndexChanged += ChangedDimmingCurve21;
            // 
            // cboFastFadeTime2
            // 
            cboFastFadeTime2.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            cboFastFadeTime2.BackColor = System.Drawing.Color.White;
            cboFastFadeTime2.DropDownStyle = (ComboBoxStyle)ValueLookup.ltj(3);
            cboFastFadeTime2.DropDownWidth = ValueLookup.ltj(183);
            cboFastFadeTime2.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            cboFastFadeTime2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboFastFadeTime2.FormattingEnabled = true;
            cboFastFadeTime2.Location = new System.Drawing.Point(ValueLookup.ltj(233), ValueLookup.ltj(87));
            cboFastFadeTime2.Name = StringLookup.ltg(18577);
            cboFastFadeTime2.Size = new System.Drawing.Size(ValueLookup.ltj(232), ValueLookup.ltj(76));
            cboFastFadeTime2.TabIndex = ValueLookup.ltj(3);
            cboFastFadeTime2.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            cboFastFadeTime2.SelectedIndexChanged += ChangedFastFadeTime22;
            // 
            // zentevikLabel8
            // 
            zentevikLabel8.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            zentevikLabel8.AutoSize = true;
            zentevikLabel8.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel8.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            zentevikLabel8.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel8.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(78));
            zentevikLabel8.Name = StringLookup.ltg(18886);
            zentevikLabel8.Size = new System.Drawing.Size(ValueLookup.ltj(19), ValueLookup.ltj(87));
            zentevikLabel8.TabIndex = ValueLookup.ltj(2);
            zentevikLabel8.Text = StringLookup.ltg(18740);
            zentevikLabel8.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = ValueLookup.ltj(3);
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(61)));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(62)));
            tableLayoutPanel4.Controls.Add(zentevikLabel3, ValueLookup.ltj(2), ValueLookup.ltj(0));
            tableLayoutPanel4.Controls.Add(zentevikLabel4, ValueLookup.ltj(2), ValueLookup.ltj(2));
            tableLayoutPanel4.Location = new System.Drawing.Point(ValueLookup.ltj(12), ValueLookup.ltj(23));
            tableLayoutPanel4.Name = StringLookup.ltg(18859);
            tableLayoutPanel4.RowCount = ValueLookup.ltj(3);
            tableLayoutPanel4.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(5)));
            tableLayoutPanel4.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(0), ValueLookup.mvf(63)));
            tableLayoutPanel4.Size = new System.Drawing.Size(ValueLookup.ltj(236), ValueLookup.ltj(237));
            tableLayoutPanel4.TabIndex = ValueLookup.ltj(11);
            // 
            // zentevikLabel3
            // 
            zentevikLabel3.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            zentevikLabel3.AutoSize = true;
            zentevikLabel3.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel3.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            zentevikLabel3.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel3.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(40));
            zentevikLabel3.Name = StringLookup.ltg(18980);
            zentevikLabel3.Size = new System.Drawing.Size(ValueLookup.ltj(206), ValueLookup.ltj(87));
            zentevikLabel3.TabIndex = ValueLookup.ltj(0);
            zentevikLabel3.Text = StringLookup.ltg(18986);
            zentevikLabel3.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // zentevikLabel4
            // 
            zentevikLabel4.Anchor = (AnchorStyles)ValueLookup.ltj(11);
            zentevikLabel4.AutoSize = true;
            zentevikLabel4.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel4.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            zentevikLabel4.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel4.Location = new System.Drawing.Point(ValueLookup.ltj(10), ValueLookup.ltj(18));
            zentevikLabel4.Name = StringLookup.ltg(18917);
            zentevikLabel4.Size = new System.Drawing.Size(ValueLookup.ltj(238), ValueLookup.ltj(87));
            zentevikLabel4.TabIndex = ValueLookup.ltj(2);
            zentevikLabel4.Text = StringLookup.ltg(18923);
            zentevikLabel4.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // lblNote1
            // 
            lblNote1.AutoSize = true;
            lblNote1.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblNote1.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            lblNote1.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblNote1.Location = new System.Drawing.Point(ValueLookup.ltj(15), ValueLookup.ltj(30));
            lblNote1.Name = StringLookup.ltg(18596);
            lblNote1.Size = new System.Drawing.Size(ValueLookup.ltj(239), ValueLookup.ltj(87));
            lblNote1.TabIndex = ValueLookup.ltj(1);
            lblNote1.Text = StringLookup.ltg(18947);
            lblNote1.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // lblNote2
            // 
            lblNote2.AutoSize = true;
            lblNote2.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblNote2.Font = new System.Drawing.Font(StringLookup.ltg(19004), ValueLookup.mvf(2));
            lblNote2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblNote2.Location = new System.Drawing.Point(ValueLookup.ltj(15), ValueLookup.ltj(61));
            lblNote2.Name = StringLookup.ltg(18970);
            lblNote2.Size = new System.Drawing.Size(ValueLookup.ltj(239), ValueLookup.ltj(87));
            lblNote2.TabIndex = ValueLookup.ltj(1);
            lblNote2.Text = StringLookup.ltg(18947);
            lblNote2.TextAlign = (System.Drawing.ContentAlignment)ValueLookup.ltj(5);
            // 
            // ZentevikDali207DCControl
            // 
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel2);
            Name = StringLookup.ltg(18867);
            Size = new System.Drawing.Size(ValueLookup.ltj(216), ValueLookup.ltj(228));
            tableLayoutPanel2.ResumeLayout(false);
            zentevikGroupBox1.ResumeLayout(false);
            zentevikGroupBox1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            zentevikGroupBox2.ResumeLayout(false);
            zentevikGroupBox2.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            ResumeLayout(false);
        }
    }
}
