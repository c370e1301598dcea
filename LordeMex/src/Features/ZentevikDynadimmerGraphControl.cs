/*
 * A dimming schedule is shown and edited in a time plot, with a demo strip whose trackbar scans
 * the day and reports the light level in force at each point. A caller's table with Time and
 * LightLevel columns is copied in through DynadimmerSchedule, turned into hour, minute and level
 * rows for the plot, and plot edits are written back into the copy by row position before
 * ValuesChanged fires. The trackbar counts 655 units per hour. While the demo plays, plot editing
 * is off and a timer steps the trackbar; each step looks up the matching schedule segment and
 * raises DemoPowerLevelChanged when the level differs from the last one reported.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikDynadimmerGraphControl : UserControl, IWidgetStatus
    {
        private const int MIN_LIGHT_LEVEL = 0;
        private const int MAX_LIGHT_LEVEL = 100;

        private readonly ZentevikStatusDecorator _graphDecorator;

        /// <summary>
        /// Rows hold a DateTime "Time" and an int "LightLevel"; UpdateValues writes into them by
        /// position, so their order must match the plot's table row for row.
        /// </summary>
        private DataTable _values;

        private PlotControlTime _plotControl;

        private bool _showDemo;
        private bool _demoPlaying;

        private bool _configuringAllowed;

        /// <summary>
        /// Starts at 100, so the first demo lookup raises DemoPowerLevelChanged only if the
        /// schedule level there is not 100.
        /// </summary>
        private int _currentDimLevel;
        private int _previousDimLevel;

        /// <summary>
        /// When the dynadimmer changes, <see cref="DynadimmerSchedule"/> will also change.
        /// </summary>
        public event EventHandler<System.EventArgs> ValuesChanged;

        /// <summary>
        /// Raised when the light level shown by the demo changes.
        /// </summary>
        public event EventHandler<DemoEventArgs> DemoPowerLevelChanged;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikTrackBar trackBar1;
        private System.Windows.Forms.Panel panel1;
        private ZentevikGroupBox demoGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private ZentevikButton demoPlayButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown demoSpeed;
        private System.Windows.Forms.Timer demoTimer;

        public ZentevikDynadimmerGraphControl(bool limitToMinDimLevel)
        {
            _values = new DataTable();
            _configuringAllowed = true;
            _currentDimLevel = 100;

            // Must run before InitializeDemo and UpdateTrackbar, which add the plot to panel1 and
            // read trackBar1 and demoGroupBox.
            InitializeComponent();

            InitializeDemo(limitToMinDimLevel);

            UpdateTrackbar();

            // Created last because the decorator wraps the plot built by InitializeDemo.
            _graphDecorator = new ZentevikStatusDecorator(_plotControl);
        }

        #region Public Properties

        /// <summary>
        /// Display yellow colour to the latest set value.
        /// </summary>
        [DefaultValue(true)]
        public bool FillStartOfGraph
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.FillStartOfGraph;
            }

            set
            {
                AssertNotDisposed();

                _plotControl.FillStartOfGraph = value;
            }
        }

        /// <summary>
        /// Display the Demo box when true
        /// </summary>
        [DefaultValue(false)]
        public bool ShowDemo
        {
            get
            {
                AssertNotDisposed();

                return _showDemo;
            }

            set
            {
                AssertNotDisposed();

                _showDemo = value;

                UpdateTrackbar();
            }
        }

        /// <summary>
        /// Gets or sets the dynadimmer schedule used for the graph.
        /// </summary>
        /// <remarks>
        /// When setting, a copy of the given table is stored and shown in the graph.
        /// </remarks>
        [Browsable(false)]
        public DataTable DynadimmerSchedule
        {
            // Returns the stored copy itself, which graph edits change in place through
            // UpdateValues.
            get
            {
                AssertNotDisposed();

                return _values;
            }

            set
            {
                AssertNotDisposed();

                // A table equal to the stored one is ignored, so assigning the same schedule again
                // does not rebuild the plot's rows.
                if (Validation.DataTablesEqual(value, _values))
                    return;

                // Storing a copy keeps later changes to the caller's table from reaching the
                // graph.
                _values = value.Copy();

                UpdateValueTable();
            }
        }

        /// <summary>
        /// Determine whether the user will be able to change the dynadimmer values via GUI.
        /// </summary>
        [Description("Can configure")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ConfiguringAllowed
        {
            get
            {
                AssertNotDisposed();

                return _configuringAllowed;
            }

            set
            {
                AssertNotDisposed();

                _configuringAllowed = value;
                // The plot's Enabled flag follows this value; the demo's Play and Stop also touch
                // it, restoring it from this field on Stop.
                Utility.Threading.ExecuteAction(OslovimMusicala, this);
            }
        }

        /// <inheritdoc cref="IWidgetStatus.WidgetStatus"/>
        public BorderStatus DynadimmerScheduleStatus
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.WidgetStatus;
            }

            set
            {
                AssertNotDisposed();

                Utility.Threading.ExecuteAction(() => { _plotControl.WidgetStatus = value; }, this);
            }
        }

        /// <inheritdoc cref="IWidgetStatus.StatusMessage"/>
        public string DynadimmerScheduleStatusMessage
        {
            get
            {
                AssertNotDisposed();

                return _graphDecorator.StatusMessage;
            }

            set
            {
                AssertNotDisposed();

                Utility.Threading.ExecuteAction(() => { _graphDecorator.StatusMessage = value; }, this);
            }
        }

        /// <inheritdoc cref="PlotControlTime.MinDimLevel"/>
        public int MinDimLevel
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.MinDimLevel;
            }

            set
            {
                AssertNotDisposed();

                _plotControl.MinDimLevel = value;
            }
        }

        /// <inheritdoc cref="PlotControlTime.MidnightLine"/>
        public int MidnightLine
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.MidnightLine;
            }

            set
            {
                AssertNotDisposed();

                _plotControl.MidnightLine = value;
            }
        }

        /// <inheritdoc cref="PlotControlTime.MidnightLineEnabled"/>
        public bool MidnightLineEnabled
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.MidnightLineEnabled;
            }

            set
            {
                AssertNotDisposed();

                _plotControl.MidnightLineEnabled = value;
            }
        }

        /// <inheritdoc cref="PlotControlTime.StartHour"/>
        public int StartHour
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.StartHour;
            }

            set
            {
                AssertNotDisposed();

                _plotControl.StartHour = value;
                // The range starts at the new hour and the demo is rewound to it, e.g. StartHour
                // 18 gives Minimum and Value 18 * 655 = 11790, and the label is refreshed to
                // "18:00".
                trackBar1.Minimum = value * 655;
                trackBar1.Value = value * 655;
                changedTrackbar();
            }
        }

        /// <inheritdoc cref="PlotControlTime.EndHour"/>
        public int EndHour
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.EndHour;
            }

            set
            {
                AssertNotDisposed();

                _plotControl.EndHour = value;
                // An end past 24 hours is accepted; the label still reads correctly because
                // changedTrackbar wraps the value modulo one day.
                trackBar1.Maximum = value * 655;
            }
        }

        /// <inheritdoc cref="PlotControlTime.WidgetStatus"/>
        public BorderStatus WidgetStatus
        {
            get
            {
                AssertNotDisposed();

                return _plotControl.WidgetStatus;
            }

            set
            {
                AssertNotDisposed();

                _plotControl.WidgetStatus = value;
            }
        }

        #endregion

        /// <summary>
        /// Suspend repainting of the atom.
        /// </summary>
        public void SuspendRepaint()
        {
            AssertNotDisposed();
            _plotControl.SetSuspendRepaint(true);
        }

        /// <summary>
        /// Resume repainting of the atom.
        /// </summary>
        public void ResumeRepaint()
        {
            AssertNotDisposed();
            _plotControl.SetSuspendRepaint(false);
        }

        /// <inheritdoc cref="Form.Dispose(bool)"/>
        protected override void Dispose(bool disposing)
        {
            // The decorator and plot are disposed before the base call; the plot is also a child
            // of panel1.
            _graphDecorator.Dispose();
            _plotControl.Dispose();
            base.Dispose(disposing);
        }

        #region Displaying

        private void AssertNotDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Builds the plot, passes the limit flag through unchanged, subscribes to its edit events
        /// and docks it to fill panel1.
        /// </summary>
        private void InitializeDemo(bool limitToMinDimLevel)
        {
            // Non-designer initialization
            _plotControl = new PlotControlTime(0, 24, 0, 100, 1, 100, "", ". / : 12 ; < 23", true, true, true, limitToMinDimLevel)
            {
                Name = "plotControl1"
            };

            // SceneChanged drives the write-back into _values; RemoveEvents removes both
            // subscriptions again.
            _plotControl.SceneChanged += UpdateValues;
            _plotControl.SceneEdit += OdpovedniMetoda;

            panel1.Controls.Add(_plotControl);
            _plotControl.Dock = DockStyle.Fill;
        }

        private void OslovimMusicala()
        {
            _plotControl.Enabled = _configuringAllowed;
        }

        /// <summary>
        /// Starts from the plot's schedule table and appends one row per stored entry as hour,
        /// minute and level, dropping the date part of Time; e.g. 21:30 at level 60 becomes the row
        /// (21, 30, 60).
        /// </summary>
        private void UpdateValueTable()
        {
            var result = _plotControl.GetScheduleTable();

            foreach (DataRow row in _values.Rows)
            {
                DateTime time = (DateTime)row["Time"];
                int lightLevel = (int)row["LightLevel"];

                result.Rows.Add(
                                time.Hour,
                                time.Minute,
                                lightLevel
                                );
            }

            _plotControl.DynadimmerSchedule = result;
        }

        /// <summary>
        /// Re-derives the trackbar range from the plot's hours and shows or hides the demo box;
        /// with the demo hidden, panel1 spans both rows of the outer layout and takes the freed
        /// space.
        /// </summary>
        private void UpdateTrackbar()
        {
            trackBar1.Minimum = _plotControl.StartHour * 655;
            trackBar1.Maximum = _plotControl.EndHour * 655;
            changedTrackbar();
            demoGroupBox.Visible = _showDemo;
            demoGroupBox.Enabled = _showDemo;
            tableLayoutPanel1.SetRowSpan(panel1, _showDemo ? 1 : 2);
        }

        /// <summary>
        /// Play enables the trackbar, rewinds it if it sits at Maximum, and turns off plot editing
        /// so the schedule cannot change while it is scanned; Stop returns the plot to the
        /// ConfiguringAllowed setting rather than simply enabling it.
        /// </summary>
        private void DemoPlayButton_Click(object sender, System.EventArgs e)
        {
            if (_demoPlaying == false)
            {
                demoPlayButton.Text = "Stop";
                trackBar1.Enabled = true;
                if (trackBar1.Value == trackBar1.Maximum)
                {
                    trackBar1.Value = trackBar1.Minimum;
                }
                _plotControl.Enabled = false;
                demoTimer.Start();
                _demoPlaying = true;
            }
            else
            {
                demoPlayButton.Text = "Play";
                demoTimer.Stop();
                _demoPlaying = false;
                _plotControl.Enabled = _configuringAllowed;
                trackBar1.Enabled = false;
            }
        }

        /// <summary>
        /// Converts a trackbar value to h:mm with an unpadded hour, e.g. 13426: 13426 % 15720 =
        /// 13426, hour 13426 / 655 = 20, remainder 326, minute floor(60 / 655 * 326) = floor(29.86)
        /// = 29, giving "20:29".
        /// </summary>
        private void changedTrackbar()
        {
            int val = trackBar1.Value % (24 * 655);
            int hour = val / 655;
            int minute = (int)Math.Floor(60.0 / 655 * (val - (hour * 655)));
            Utility.Threading.ExecuteAction(() => this.label1.Text = ((hour).ToString()) + ":" + string.Format("{0:d2}", minute), this);
        }

        private void OdpovedniMetoda(object sender, SceneEditEventArgs e)
        {
        }

        /// <summary>
        /// Each tick moves one unit, about 5.5 minutes of schedule time; when the next step would
        /// reach Maximum the trackbar jumps back to Minimum, so playback loops and ticks never land
        /// on Maximum itself.
        /// </summary>
        private void DemoTimer_Tick(object sender, System.EventArgs e)
        {
            if(trackBar1.Value + 1 >= trackBar1.Maximum)
            {
                trackBar1.Value = trackBar1.Minimum;
                return;
            }

            trackBar1.Value++;
        }

        /// <summary>
        /// Interval in milliseconds is five times the speed box, so the default 5 gives 25 ms per
        /// unit and the allowed 1 to 900 gives 5 to 4500 ms.
        /// </summary>
        private void UpdateDemoSpeedBox(object sender, System.EventArgs e)
        {
            demoTimer.Interval = (int)demoSpeed.Value * 5;
        }

        #endregion

        #region Internal logic

        /// <summary>
        /// Copies the values edited in the graph back into the schedule table.
        /// </summary>
        private void UpdateValues(object sender, System.EventArgs e)
        {
            // Walks the plot's rows in order and pairs row i with stored row i, shifting only hour
            // and minute so each stored Time keeps its date; e.g. 22:15 edited to 23:00 gets
            // AddHours(1) to 23:15, then AddMinutes(-15) to 23:00.
            var table = _plotControl.DynadimmerSchedule;
            int index = 0;

            foreach (DataRow row in table.Rows)
            {
                int hour = (int)row["Hour"];
                int minute = (int)row["Minute"];
                int lightLevel = (int)row["LightLevel"];
                DateTime time = (DateTime)_values.Rows[index]["Time"];

                if (time.Hour != hour || time.Minute != minute)
                {
                    time = time.AddHours(hour - time.Hour);
                    time = time.AddMinutes(minute - time.Minute);
                }

                _values.Rows[index]["LightLevel"] = lightLevel;
                _values.Rows[index]["Time"] = time;
                index++;
            }

            OnValuesChanged();
        }

        /// <summary>
        /// Moving over the dynadimmer, inspecting current value and giving that value to demo box
        /// </summary>
        private void UpdateDemoLight(object sender, System.EventArgs demosettings)
        {
            changedTrackbar();

            if (!_demoPlaying)
                return;

            _plotControl.DrawDemoLine(trackBar1.Value);

            var table = _plotControl.DynadimmerSchedule;

            // Row i covers trackbar values from its own start up to, but not including, the next
            // row's start.
            for (int index = 0; index < table.Rows.Count; index++)
            {
                DateTime time = default(DateTime);
                time = time.AddHours((int)table.Rows[index]["Hour"]);
                time = time.AddMinutes((int)table.Rows[index]["Minute"]);

                int start = (time.Hour * 655) + (int)(time.Minute / 60.0 * 655);
                int end = 0;

                // When the range does not begin at midnight, times before noon are moved to the
                // next day so an evening-to-morning schedule stays increasing; with StartHour 18,
                // a 06:00 row at 3930 becomes 3930 + 15720 = 19650.
                if (start < 12 * 655 && trackBar1.Minimum != 0)
                    start += 24 * 655;

                if (index != table.Rows.Count - 1)
                {
                    DateTime nextTime = default(DateTime);
                    nextTime = nextTime.AddHours((int)table.Rows[index + 1]["Hour"]);
                    nextTime = nextTime.AddMinutes((int)table.Rows[index + 1]["Minute"]);

                    end = (nextTime.Hour * 655) + (int)(nextTime.Minute / 60.0 * 655);
                }

                if (end < 12 * 655 && trackBar1.Minimum != 0)
                    end += 24 * 655;

                // The last row is reached only if no earlier segment held the value, so its level
                // then applies, also before the first row's start.
                if (index == table.Rows.Count - 1)
                {
                    _previousDimLevel = _currentDimLevel;
                    _currentDimLevel = (int)table.Rows[index]["LightLevel"];
                    if (_currentDimLevel != _previousDimLevel)
                        OnPowerLevelChanged();
                    continue;
                }

                // Values outside this row's segment move on to the next row; a match sets the
                // level and stops the search.
                if (trackBar1.Value < start || trackBar1.Value >= end)
                    continue;

                _previousDimLevel = _currentDimLevel;
                _currentDimLevel = (int)table.Rows[index]["LightLevel"];
                if (_currentDimLevel != _previousDimLevel)
                    OnPowerLevelChanged();
                return;
            }
        }

        #endregion

        /// <summary>
        /// Raises <see cref="ValuesChanged"/>.
        /// </summary>
        private void OnValuesChanged()
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave it null.
            var handler = ValuesChanged;
            if (handler == null)
                return;
            handler(this, null);
        }

        /// <summary>
        /// Calls SpecialEditEvent with current dimlevel
        /// </summary>
        private void OnPowerLevelChanged()
        {
            var handler = DemoPowerLevelChanged;
            if (handler == null)
                return;
            // The arguments carry the level just stored in _currentDimLevel, which the next lookup
            // compares against.
            var args = new DemoEventArgs
            {
                LightLevel = _currentDimLevel
            };
            handler(this, args);
        }

        /// <summary>
        /// Removes the event handlers and stops the demo timer if it is running.
        /// </summary>
        private void SaveChoice(object sender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            // If an earlier FormClosing handler has already cancelled the close, the form stays
            // open and the subscriptions and timer are left alone.
            if (eventArgs.Cancel)
                return;
            RemoveEvents();
            if (demoTimer.Enabled)
            {
                demoTimer.Stop();
            }
        }

        /// <summary>
        /// Undoes the subscriptions made in InitializeDemo and InitializeFormClosing; each source
        /// is checked for null first.
        /// </summary>
        private void RemoveEvents()
        {
            var gr = _plotControl;
            if (gr != null)
            {
                _plotControl.SceneChanged -= UpdateValues;
                _plotControl.SceneEdit -= OdpovedniMetoda;
            }
            var form = ParentForm;
            if (form != null)
            {
                form.FormClosing -= SaveChoice;
            }
        }

        /// <summary>
        /// When the control is loaded, set up a form closing event handler that stops the demo.
        /// </summary>
        private void InitializeFormClosing(object sender, System.EventArgs e)
        {
            // Runs on Load, when the parent form can be reached; a control hosted without a form
            // gets no closing hook.
            var form = ParentForm;
            if (form != null)
            {
                form.FormClosing += SaveChoice;
            }
        }

        #region Designer

        /// <summary>
        /// Layout built in code; trackBar1 starts disabled with Maximum 0 until UpdateTrackbar sets
        /// its range, and the handlers wired here for the timer, trackbar, Play button, speed box
        /// and Load drive the demo behaviour above.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.demoTimer = new System.Windows.Forms.Timer();
            this.demoGroupBox = new ZentevikGroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.trackBar1 = new ZentevikTrackBar();
            this.demoPlayButton = new ZentevikButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.demoSpeed = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel1.SuspendLayout();
            this.demoGroupBox.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.demoSpeed)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.demoGroupBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(327, 115);
            this.tableLayoutPanel1.TabIndex = 73;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(539, 538);
            this.panel1.TabIndex = 186;
            // 
            // demoTimer
            // 
            this.demoTimer.Tick += new System.EventHandler(this.DemoTimer_Tick);
            // 
            // demoGroupBox
            // 
            this.demoGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.demoGroupBox.Controls.Add(this.tableLayoutPanel4);
            this.demoGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.demoGroupBox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.demoGroupBox.Location = new System.Drawing.Point(3, 606);
            this.demoGroupBox.Name = "demoGroupBox";
            this.demoGroupBox.Size = new System.Drawing.Size(539, 53);
            this.demoGroupBox.TabIndex = 91;
            this.demoGroupBox.TabStop = false;
            this.demoGroupBox.Text = "Demo";
            this.demoGroupBox.WidgetStatus = LordeMex.BorderStatus.Normal;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel4.ColumnCount = 5;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel4.Controls.Add(this.trackBar1, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.demoPlayButton, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.label6, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.demoSpeed, 3, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 5);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(653, 86);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.trackBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBar1.Enabled = false;
            this.trackBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.trackBar1.Location = new System.Drawing.Point(157, 3);
            this.trackBar1.Maximum = 0;
            this.trackBar1.Name = "trackBar1";
            this.tableLayoutPanel4.SetRowSpan(this.trackBar1, 2);
            this.trackBar1.Size = new System.Drawing.Size(462, 119);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.ValueChangedEvent += new System.EventHandler(this.UpdateDemoLight);
            // 
            // demoPlayButton
            // 
            this.demoPlayButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(88)))), ((int)(((byte)(33)))));
            this.demoPlayButton.BorderColor = System.Drawing.Color.Transparent;
            this.demoPlayButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.demoPlayButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.demoPlayButton.FocusRectangleEnabled = true;
            this.demoPlayButton.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.demoPlayButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(108)))), ((int)(((byte)(109)))));
            this.demoPlayButton.Image = null;
            this.demoPlayButton.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.demoPlayButton.ImageBorderEnabled = true;
            this.demoPlayButton.ImageDropShadow = true;
            this.demoPlayButton.ImageFocused = null;
            this.demoPlayButton.ImageInactive = null;
            this.demoPlayButton.ImageMouseOver = null;
            this.demoPlayButton.ImageNormal = null;
            this.demoPlayButton.ImagePressed = null;
            this.demoPlayButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.demoPlayButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.demoPlayButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.demoPlayButton.Location = new System.Drawing.Point(3, 3);
            this.demoPlayButton.Name = "demoPlayButton";
            this.demoPlayButton.OffsetPressedContent = true;
            this.demoPlayButton.Pressed = false;
            this.tableLayoutPanel4.SetRowSpan(this.demoPlayButton, 2);
            this.demoPlayButton.Size = new System.Drawing.Size(108, 119);
            this.demoPlayButton.StretchImage = false;
            this.demoPlayButton.TabIndex = 2;
            this.demoPlayButton.Text = "Play";
            this.demoPlayButton.TextDropShadow = false;
            this.demoPlayButton.UseVisualStyleBackColor = true;
            this.demoPlayButton.Click += new System.EventHandler(this.DemoPlayButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(654, 69);
            this.label1.Name = "label1";
            this.tableLayoutPanel4.SetRowSpan(this.label1, 2);
            this.label1.Size = new System.Drawing.Size(197, 87);
            this.label1.TabIndex = 3;
            this.label1.Text = "00:00:00";
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(260, 13);
            this.label6.Name = "label6";
            this.tableLayoutPanel4.SetRowSpan(this.label6, 2);
            this.label6.Size = new System.Drawing.Size(94, 186);
            this.label6.TabIndex = 13;
            this.label6.Text = "Speed";
            // 
            // demoSpeed
            // 
            this.demoSpeed.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.demoSpeed.Location = new System.Drawing.Point(655, 16);
            this.demoSpeed.Maximum = 900;
            this.demoSpeed.Minimum = 1;
            this.demoSpeed.Name = "demoSpeed";
            this.tableLayoutPanel4.SetRowSpan(this.demoSpeed, 2);
            this.demoSpeed.Size = new System.Drawing.Size(62, 21);
            this.demoSpeed.TabIndex = 0;
            this.demoSpeed.Value = 5;
            this.demoSpeed.ValueChanged += new System.EventHandler(this.UpdateDemoSpeedBox);
            // 
            // ZentevikDynadimmerGraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikDynadimmerGraphControl";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(610, 607);
            this.Load += new System.EventHandler(this.InitializeFormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.demoGroupBox.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.demoSpeed)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
