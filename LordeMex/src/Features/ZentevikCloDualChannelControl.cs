/*
 * A WinForms user control that edits two separate lists of integer point pairs, one per channel.
 * Each list is shown as a two-column grid with add, delete and new-schedule buttons. Callers push
 * lists through CLOvalues and CLOvalues2; each setter stores a copy under a shared lock, starts a
 * thread that rebuilds the bound DataTable from the stored list, and raises that channel's change
 * event. User edits flow back the other way: a cell whose text is not an integer is reset, and
 * each validated row is written into the same index of the stored list. Button clicks never touch
 * the lists; they only raise events that carry the selected row index. Two flags gate
 * notifications: _suspendEvents mutes the value-change events while a setter runs, and
 * _suspendUpdate, toggled by SuspendEvents and ResumeEvents, mutes the check-box and grid-data
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Languages;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikCloDualChannelControl : UserControl
    {
        /// <summary>
        /// Each decorator wraps one grid and holds its status message. The decorators are built in
        /// the constructor and released in Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _tableDecorator;
        private readonly ZentevikStatusDecorator _tableDecorator2;
        /// <summary>
        /// Guards the two value lists and the _suspendEvents flag, and is shared by both channels.
        /// </summary>
        private readonly object _lockObject = new object();
        private readonly List<ZentevikDataGridView> _dataGridViews;
        /// <summary>
        /// The stored list for channel 1. Grid rows map to list items by index, so row 2 edits item
        /// 2.
        /// </summary>
        private List<PointF> _cloValues = new List<PointF>();
        private List<PointF> _cloValues2 = new List<PointF>();
        /// <summary>
        /// While this is true, OnValuesChanged and OnValues2Changed return without raising
        /// anything.
        /// </summary>
        private bool _suspendEvents;
        /// <summary>
        /// Set by SuspendEvents. It blocks OnChkEnabledChanged and OnShowingDataUpdatedData, but
        /// not the value-change events.
        /// </summary>
        private bool _suspendUpdate;
        /// <summary>
        /// This cap is compared with each list's count to decide whether that channel's add button
        /// is enabled.
        /// </summary>
        private int _maxNumberOfScenes = ValueLookup.ltj(5);
        private bool _enablingAllowed = true;
        private bool _configuringAllowed = true;
        /// <summary>
        /// The value returned by IsEnabled. It is kept separate from chkEnabled.Checked, which
        /// FeatureEnabled reads instead.
        /// </summary>
        private bool _enabledValue;

        private ZentevikCheckBox chkEnabled;
        private ZentevikButton btnAddScene;
        private ZentevikButton btnDeleteScene;
        private ZentevikButton btnNewSchedule;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZentevikGroupBox grpSchedule;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ZentevikDataGridView zentevikDataGridView1;
        private ZentevikGroupBox zentevikGroupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private ZentevikDataGridView zentevikDataGridView2;
        private ZentevikButton btnAddSceneChannel2;
        private ZentevikButton btnDeleteSceneChannel2;
        private ZentevikButton btnNewScheduleChannel2;

        public ZentevikCloDualChannelControl()
        {
            // InitializeComponent must run first, because it creates the grid fields that the
            // lines below use.
            InitializeComponent();
            _dataGridViews = new List<ZentevikDataGridView>
            {
                zentevikDataGridView1, zentevikDataGridView2
            };
            // Both columns are typed int. Cell values therefore reach CellValidated as integers,
            // and row data is built from the point coordinates.
            DataTable tableChannel1 = new DataTable();
            // configure table1
            tableChannel1.Columns.Add(StringLookup.ltg(23291), typeof(int));
            tableChannel1.Columns.Add(StringLookup.ltg(23287), typeof(int));
            zentevikDataGridView1.DataSource = tableChannel1;
            // Sorting is turned off so that each displayed row index keeps matching the list index
            // that CellValidated writes to.
            zentevikDataGridView1.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            zentevikDataGridView1.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            // configure table 2 
            DataTable tableChannel2 = tableChannel1.Clone();
            zentevikDataGridView2.DataSource = tableChannel2;
            zentevikDataGridView2.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            zentevikDataGridView2.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            // The decorators are created after the data sources are bound, each taking the grid it
            // decorates.
            _tableDecorator = new ZentevikStatusDecorator(zentevikDataGridView1);
            _tableDecorator2 = new ZentevikStatusDecorator(zentevikDataGridView2);
        }

        #region Events
        /// <summary>
        /// Raised when channel 1's list changes, either from the CLOvalues setter or after a cell
        /// is validated. Nothing is raised while _suspendEvents is set.
        /// </summary>
        public event EventHandler ValuesChanged;
        public event EventHandler FeatureEnabledChanged;
        /// <summary>
        /// The argument carries the selected row index, or 0 when no row is selected.
        /// </summary>
        public event EventHandler<SceneEventArgs> AddSceneEvent;
        public event EventHandler<SceneEventArgs> RemoveSceneEvent;
        public event EventHandler NewScheduleEvent;
        public event EventHandler Values2Changed;
        public event EventHandler<SceneEventArgs> AddSceneChannel2Event;
        public event EventHandler<SceneEventArgs> RemoveSceneChannel2Event;
        public event EventHandler NewScheduleChannel2Event;
        /// <summary>
        /// Raised when a cell value or a column name changes in either grid, unless SuspendEvents
        /// is in effect.
        /// </summary>
        public event EventHandler ValuesDataGridChangedEvent;
        #endregion

        #region Old Version properties
        public bool FeatureEnabled
        {
            get
            {
                ThrowExceptionIfDisposed();
                return chkEnabled.Checked;
            }
            set
            {
                ThrowExceptionIfDisposed();
                // The event is raised only when the value actually differs from the check box's
                // current state, so repeated sets of the same value stay silent.
                if (FeatureEnabled != value)
                {
                    Threading.ExecuteAction(() => chkEnabled.Checked = value, this);
                    OnFeatureEnabledChanged();
                }
            }
        }

        public List<PointF> CLOvalues
        {
            get
            {
                ThrowExceptionIfDisposed();
                // ToList gives the caller a new list, so changes to it do not reach the stored
                // values without going through the setter.
                return _cloValues.ToList();
            }
            set
            {
                ThrowExceptionIfDisposed();
                lock (_lockObject)
                {
                    // SequenceEqual throws on a null value, so the setter needs a list. An equal
                    // list is a no-op: no grid rebuild and no event.
                    if (!_cloValues.SequenceEqual(value))
                    {
                        _suspendEvents = true;
                        // The copy replaces the stored list before the thread starts, so the
                        // rebuild reads the new points.
                        _cloValues = value.ToList();
                        StartValuesChanngelSynchronizingTask();
                        // With a cap of 5, a list of 5 points disables the add button and a list
                        // of 4 enables it.
                        Threading.ExecuteAction(() => btnAddScene.Enabled = _cloValues.Count < _maxNumberOfScenes, this);
                        // The flag is cleared before the one raise below, so a setter call yields
                        // at most one ValuesChanged.
                        _suspendEvents = false;
                        OnValuesChanged();
                    }
                }
            }
        }

        public BorderStatus CloValuesStatus
        {
            get { ThrowExceptionIfDisposed(); return zentevikDataGridView1.WidgetStatus; }
            set
            {
                ThrowExceptionIfDisposed();
                Threading.ExecuteAction(() => zentevikDataGridView1.WidgetStatus = value, this);
            }
        }
        public string CloValuesStatusMessage
        {
            get { ThrowExceptionIfDisposed(); return _tableDecorator.StatusMessage; }
            set
            {
                ThrowExceptionIfDisposed();
                Threading.ExecuteAction(() => _tableDecorator.StatusMessage = value, this);
            }
        }

        public List<PointF> CLOvalues2
        {
            get
            {
                ThrowExceptionIfDisposed();
                return _cloValues2.ToList();
            }
            set
            {
                ThrowExceptionIfDisposed();
                lock (_lockObject)
                {
                    // The same rules as CLOvalues apply, but for channel 2, its grid and
                    // Values2Changed, under the same lock object.
                    if (!_cloValues2.SequenceEqual(value))
                    {
                        _suspendEvents = true;
                        _cloValues2 = value.ToList();
                        StartValuesChannel2SynchronizingTask();
                        Threading.ExecuteAction(() => btnAddSceneChannel2.Enabled = _cloValues2.Count < _maxNumberOfScenes, this);
                        _suspendEvents = false;
                        OnValues2Changed();
                    }
                }
            }
        }

        public BorderStatus CloValues2Status
        {
            get { ThrowExceptionIfDisposed(); return zentevikDataGridView2.WidgetStatus; }
            set
            {
                ThrowExceptionIfDisposed();
                Threading.ExecuteAction(() => zentevikDataGridView2.WidgetStatus = value, this);
            }
        }
        public string CloValues2StatusMessage
        {
            get { ThrowExceptionIfDisposed(); return _tableDecorator2.StatusMessage; }
            set
            {
                ThrowExceptionIfDisposed();
                Threading.ExecuteAction(() => _tableDecorator2.StatusMessage = value, this);
            }
        }

        public int MaxNumberOfScenes
        {
            get { ThrowExceptionIfDisposed(); return _maxNumberOfScenes; }
            set
            {
                ThrowExceptionIfDisposed();
                // Changing the cap rechecks both add buttons against their current counts right
                // away, instead of waiting for the next list assignment.
                _maxNumberOfScenes = value;
                Threading.ExecuteAction(() => btnAddScene.Enabled = _cloValues.Count < _maxNumberOfScenes,
                                        this);
                Threading.ExecuteAction(() => btnAddSceneChannel2.Enabled = _cloValues2.Count < _maxNumberOfScenes,
                                        this);
            }
        }

        /// <summary>
        /// Sets the stored value and the check box together. Both grids follow
        /// ConfiguringAllowed.
        /// </summary>
        public bool IsEnabled
        {
            get { ThrowExceptionIfDisposed(); return _enabledValue; }
            set
            {
                ThrowExceptionIfDisposed();
                // The stored value is updated before the check box is set, so the getter reflects
                // the new value at once.
                _enabledValue = value;
                Threading.ExecuteAction(() => chkEnabled.Checked = _enabledValue, this);
                // Both grids take _configuringAllowed, not the value being set.
                Threading.ExecuteAction(() => zentevikDataGridView1.Enabled = zentevikDataGridView2.Enabled = _configuringAllowed, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get { ThrowExceptionIfDisposed(); return _configuringAllowed; }
            set
            {
                ThrowExceptionIfDisposed();
                // UpdateEnabling runs only when the flag actually flips.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateEnabling, this);
                }
            }
        }

        public bool EnablingAllowed
        {
            get { ThrowExceptionIfDisposed(); return _enablingAllowed; }
            set
            {
                ThrowExceptionIfDisposed();
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(UpdateEnabling, this);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Both decorators are disposed before the base control, whatever the value of
            // disposing.
            _tableDecorator.Dispose();
            _tableDecorator2.Dispose();
            base.Dispose(disposing);
        }

        private void OnChkEnabledChanged(object sender, EventArgs e)
        {
            // While events are suspended, neither the stored value nor the grids follow the check
            // box.
            if (_suspendUpdate)
            {
                return;
            }
            _enabledValue = chkEnabled.Checked;
            var handler = EnabledChangedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
            // Every check change re-applies _configuringAllowed to both grids, so the check state
            // itself never enables or disables them.
            zentevikDataGridView1.Enabled = zentevikDataGridView2.Enabled = _configuringAllowed;
        }

        /// <summary>
        /// This is the second handler on the check box's change event. It raises
        /// FeatureEnabledChanged and ignores _suspendUpdate.
        /// </summary>
        private void OnEnabledCheckChanged(object sender, EventArgs e)
        {
            OnFeatureEnabledChanged();
        }

        /// <summary>
        /// Applies both flags in one pass: the check box follows _enablingAllowed, and both grids
        /// follow _configuringAllowed.
        /// </summary>
        private void UpdateEnabling()
        {
            chkEnabled.Enabled = _enablingAllowed;
            zentevikDataGridView1.Enabled = _configuringAllowed;
            zentevikDataGridView2.Enabled = _configuringAllowed;
        }

        #endregion


        #region New Interface

        public event EventHandler EnabledChangedEvent;

        /// <summary>
        /// Pairs with ResumeEvents. Calls do not nest; one ResumeEvents clears any number of
        /// SuspendEvents calls.
        /// </summary>
        public void SuspendEvents()
        {
            ThrowExceptionIfDisposed();
            _suspendUpdate = true;
        }

        public void ResumeEvents()
        {
            ThrowExceptionIfDisposed();
            _suspendUpdate = false;
        }

        /// <summary>
        /// Every public member calls this first, so use after disposal throws with the control's
        /// type name.
        /// </summary>
        private void ThrowExceptionIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        //  AUTOMATIC UPDATES OF GRIDS /////

        private void StartValuesChannel2SynchronizingTask()
        {
            // A new thread is started for each assignment. It runs the rebuild through
            // Threading.ExecuteAction with the grid as the target.
            Thread updateThread = new Thread(ThreadExecuteValuesChannel2UpdateTask);
            updateThread.Start();
        }

        private void ThreadExecuteValuesChannel2UpdateTask()
        {
            Threading.ExecuteAction(() => { ExecuteValues2UpdateTask();}, zentevikDataGridView2); 
        }

        /// <summary>
        /// The rebuild is the same as for channel 1, but it reads _cloValues2 into
        /// zentevikDataGridView2's table.
        /// </summary>
        private void ExecuteValues2UpdateTask()
        {
            ZentevikDataGridView table = zentevikDataGridView2;
            DataTable dataTable = (DataTable) table.DataSource;
            DataTable tempDataTable = dataTable.Clone();
            foreach (PointF point in _cloValues2)
            {
                DataRow row = tempDataTable.NewRow();
                row[0] = point.X;
                row[1] = point.Y;
                tempDataTable.Rows.Add(row);
            }
            dataTable.Rows.Clear();
            zentevikDataGridView2.DataSource = dataTable;
            dataTable.Merge(tempDataTable);
        }

        private void StartValuesChanngelSynchronizingTask()
        {
            Thread updateThread = new Thread(ThreadExecuteValuesChannel1UpdateTask);
            updateThread.Start();
        }

        //table for channel 1
        private void ThreadExecuteValuesChannel1UpdateTask()
        {
            Threading.ExecuteAction(() => { ExecuteValuesChannel1UpdateTask(); }, zentevikDataGridView1);
        }
        private void ExecuteValuesChannel1UpdateTask()
        {
            ZentevikDataGridView table = zentevikDataGridView1;
            DataTable dataTable = (DataTable)table.DataSource;
            // Clone gives an empty table with the same two int columns, so the new rows can be
            // built apart from the bound table.
            DataTable tempDataTable = dataTable.Clone();
            // Each point becomes one row, with X in column 0 and Y in column 1. For example,
            // [(1,5),(2,7)] gives rows (1,5) and (2,7).
            foreach (PointF point in _cloValues)
            {
                DataRow row = tempDataTable.NewRow();
                row[0] = point.X;
                row[1] = point.Y;
                tempDataTable.Rows.Add(row);
            }
            // The bound table is emptied and merged with the new rows rather than replaced, so the
            // grid stays bound to the same DataTable object.
            dataTable.Rows.Clear();
            zentevikDataGridView1.DataSource = dataTable;
            dataTable.Merge(tempDataTable);
        }

        //EVENTS HANDLERS

        // TABLE CHANNEL 1

        private void OnZentevikDataGridView1CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int temp;
            // Text that does not parse as an integer, such as "12a", is replaced by the cell's
            // stored value, such as "7".
            if(!Int32.TryParse(Convert.ToString(e.FormattedValue), out temp))
            {
                zentevikDataGridView1.EditingControl.Text = zentevikDataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
            }
        }


        private void OnZentevikDataGridView1CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            int day;
            // Both cells of the row are read again, so the whole point is rewritten even when only
            // one column was edited.
            int val = Convert.ToInt32(zentevikDataGridView1.Rows[e.RowIndex].Cells[0].Value);

            day = Convert.ToInt32(zentevikDataGridView1.Rows[e.RowIndex].Cells[1].Value);
            // The row index doubles as the list index. This relies on unsortable columns and on
            // the grid rows matching the list one to one.
            _cloValues[e.RowIndex] =  new PointF(val, day);
            OnValuesChanged();
            }



         private void OnZentevikDataGridView1EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The handler is attached each time an editing control is shown for channel 1's grid.
            e.Control.KeyPress += OnControlKeyPress;
        }

        void OnControlKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ValueLookup.ltj(87))
                Validate();

            // Digits and backspace (char 8) pass through; any other key is marked handled and so
            // never reaches the text.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != (char) 8;
            // When this key is pressed in an empty text box, the box is filled with a lookup text
            // before the key is processed.
            if (e.KeyChar == ValueLookup.ltj(15))
            {
                TextBox textBox = sender as TextBox;
                if (textBox != null && string.IsNullOrEmpty(textBox.Text))
                    textBox.Text = StringLookup.ltg(23273);
            }
        }

        // TABLE CHANNEL 2
        private void OnZentevikDataGridView2CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int temp;
            if(!Int32.TryParse(Convert.ToString(e.FormattedValue), out temp))
            {
                zentevikDataGridView2.EditingControl.Text = zentevikDataGridView2[e.ColumnIndex, e.RowIndex].Value.ToString();
            }
        }

        private void OnZentevikDataGridView2CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            int day;
            int val = Convert.ToInt32(zentevikDataGridView2.Rows[e.RowIndex].Cells[0].Value);

            day = Convert.ToInt32(zentevikDataGridView2.Rows[e.RowIndex].Cells[1].Value);
            // Same as channel 1: the edited row overwrites the point at the same index of
            // _cloValues2.
            _cloValues2[e.RowIndex] = new PointF(val, day);
            OnValues2Changed();
        }

        private void OnZentevikDataGridView2EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Channel 2 shares the same key filter as channel 1.
            e.Control.KeyPress += OnControlKeyPress;
        }

        //FIRE EVENTS

        private void OnValuesChanged()
        {
            // The handler is copied before the check, so a subscriber removed at the same moment
            // is still called once with the copied delegate.
            EventHandler handler = ValuesChanged;
            bool suspendEvents;
            // The flag is read under the lock that the setters hold while they set and clear it.
            lock (_lockObject)
            {
                suspendEvents = _suspendEvents;
            }
            if (suspendEvents)
            {
                return;
            }
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnValues2Changed()
        {
            EventHandler handler = Values2Changed;
            bool suspendEvents;
            lock (_lockObject)
            {
                suspendEvents = _suspendEvents;
            }
            if (suspendEvents)
            {
                return;
            }
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnFeatureEnabledChanged()
        {
            EventHandler handler = FeatureEnabledChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnAddSceneChannel1Click(object sender, EventArgs e)
        {
            EventHandler<SceneEventArgs> handler = AddSceneEvent;
            if (handler == null)
            {
                return;
            }

            // With row 2 selected, SceneNumber is 2; with no selection, it is 0.
            SceneEventArgs sceneArgument = new SceneEventArgs { SceneNumber = zentevikDataGridView1.SelectedRows.Count != 0 ? zentevikDataGridView1.SelectedRows[0].Index : 0 };
            handler(this, sceneArgument);
        }

        private void OnDeleteSceneChannel1Click(object sender, EventArgs e)
        {
            EventHandler<SceneEventArgs> handler = RemoveSceneEvent;
            if (handler == null)
            {
                return;
            }
            // The delete button starts disabled and is enabled only while a row is selected, so a
            // click normally has a row at index 0 of the selection.
            handler(this, new SceneEventArgs { SceneNumber = zentevikDataGridView1.SelectedRows[0].Index });
        }

        private void OnNewScheduleChannel1Click(object sender, EventArgs e)
        {
            EventHandler handler = NewScheduleEvent;
            if (handler == null)
            {
                return;
            }
            handler(this, new EventArgs());
        }

        private void OnSelectionChannelChangedChannel1(object sender, EventArgs e)
        {
            // The delete button is enabled exactly when at least one row is selected.
            btnDeleteScene.Enabled = zentevikDataGridView1.SelectedRows.Count > 0;
        }

        private void OnAddSceneChannel2Click(object sender, EventArgs e)
        {
            EventHandler<SceneEventArgs> handler = AddSceneChannel2Event;
            if (handler == null)
            {
                return;
            }
            SceneEventArgs sceneArgument = new SceneEventArgs { SceneNumber = zentevikDataGridView2.SelectedRows.Count != 0 ? zentevikDataGridView2.SelectedRows[0].Index : 0 };
            handler(this, sceneArgument);
        }

        private void OnDeleteSceneChannel2Click(object sender, EventArgs e)
        {
            EventHandler<SceneEventArgs> handler = RemoveSceneChannel2Event;
            if (handler == null)
            {
                return;
            }
            handler(this, new SceneEventArgs { SceneNumber = zentevikDataGridView2.SelectedRows[0].Index });
        }

        private void OnNewScheduleChannel2Click(object sender, EventArgs e)
        {
            EventHandler handler = NewScheduleChannel2Event;
            if (handler == null)
            {
                return;
            }
            handler(this, new EventArgs());
        }

        private void OnSelectionChangedChannel2(object sender, EventArgs e)
        {
            btnDeleteSceneChannel2.Enabled = zentevikDataGridView2.SelectedRows.Count > 0;
        }


        /// <summary>
        /// Both grids route their CellValueChanged and ColumnNameChanged events here, so
        /// subscribers cannot tell which grid changed.
        /// </summary>
        private void OnShowingDataUpdatedData(object sender, EventArgs e)
        {
            if (!_suspendUpdate)
            {
                EventHandler handler = ValuesDataGridChangedEvent;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: a check box over two group boxes, each holding three buttons above a
        /// grid. It also wires every grid, button and check-box event to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZentevikCloDualChannelControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkEnabled = new ZentevikCheckBox();
            this.grpSchedule = new ZentevikGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikDataGridView1 = new ZentevikDataGridView();
            this.btnAddScene = new ZentevikButton();
            this.btnDeleteScene = new ZentevikButton();
            this.btnNewSchedule = new ZentevikButton();
            this.zentevikGroupBox1 = new ZentevikGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.zentevikDataGridView2 = new ZentevikDataGridView();
            this.btnAddSceneChannel2 = new ZentevikButton();
            this.btnDeleteSceneChannel2 = new ZentevikButton();
            this.btnNewScheduleChannel2 = new ZentevikButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.grpSchedule.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView1)).BeginInit();
            this.zentevikGroupBox1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, ValueLookup.mvf(36)));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, ValueLookup.mvf(36)));
            this.tableLayoutPanel1.Controls.Add(this.chkEnabled, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grpSchedule, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.zentevikGroupBox1, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = StringLookup.ltg(23079);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, ValueLookup.mvf(23)));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(5)));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(ValueLookup.ltj(148), ValueLookup.ltj(149));
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Checked = false;
            this.chkEnabled.ChildTag = null;
            this.chkEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkEnabled.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2));
            this.chkEnabled.LabelText = StringLookup.ltg(23117);
            this.chkEnabled.Location = new System.Drawing.Point(3, 3);
            this.chkEnabled.Name = StringLookup.ltg(22964);
            this.chkEnabled.ParentTag = null;
            this.chkEnabled.Size = new System.Drawing.Size(ValueLookup.ltj(150), ValueLookup.ltj(83));
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.WidgetStatus = BorderStatus.Normal;
            this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.OnEnabledCheckChanged);
            this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.OnChkEnabledChanged);
            // 
            // grpSchedule
            // 
            this.grpSchedule.Controls.Add(this.tableLayoutPanel2);
            this.grpSchedule.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            this.grpSchedule.Location = new System.Drawing.Point(3, ValueLookup.ltj(125));
            this.grpSchedule.Name = StringLookup.ltg(22975);
            this.grpSchedule.Size = new System.Drawing.Size(ValueLookup.ltj(150), ValueLookup.ltj(151));
            this.grpSchedule.TabIndex = 2;
            this.grpSchedule.TabStop = false;
            this.grpSchedule.Text = StringLookup.ltg(22947);
            this.grpSchedule.WidgetStatus = BorderStatus.Normal;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(37)));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(38)));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(38)));
            this.tableLayoutPanel2.Controls.Add(this.zentevikDataGridView1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.btnAddScene, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnDeleteScene, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnNewSchedule, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, ValueLookup.ltj(5));
            this.tableLayoutPanel2.Name = StringLookup.ltg(22933);
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, ValueLookup.mvf(15)));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(5)));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(ValueLookup.ltj(152), ValueLookup.ltj(153));
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // zentevikDataGridView1
            // 
            this.zentevikDataGridView1.AllowUserToAddRows = false;
            this.zentevikDataGridView1.AllowUserToDeleteRows = false;
            this.zentevikDataGridView1.AllowUserToResizeRows = false;
            this.zentevikDataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(29), ValueLookup.ltj(29), ValueLookup.ltj(29));
            dataGridViewCellStyle1.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(34), ValueLookup.ltj(33), 0);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.zentevikDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel2.SetColumnSpan(this.zentevikDataGridView1, 3);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(31), ValueLookup.ltj(31), ValueLookup.ltj(31));
            dataGridViewCellStyle2.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(34), ValueLookup.ltj(33), 0);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.zentevikDataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.zentevikDataGridView1.GridColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(19), ValueLookup.ltj(19), ValueLookup.ltj(19));
            this.zentevikDataGridView1.Location = new System.Drawing.Point(3, ValueLookup.ltj(154));
            this.zentevikDataGridView1.Name = StringLookup.ltg(23001);
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(29), ValueLookup.ltj(29), ValueLookup.ltj(29));
            dataGridViewCellStyle3.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(34), ValueLookup.ltj(33), 0);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.zentevikDataGridView1.RowHeadersVisible = false;
            this.zentevikDataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.zentevikDataGridView1.RowTemplate.Height = ValueLookup.ltj(89);
            this.zentevikDataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.zentevikDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.zentevikDataGridView1.Size = new System.Drawing.Size(ValueLookup.ltj(155), ValueLookup.ltj(156));
            this.zentevikDataGridView1.TabIndex = ValueLookup.ltj(24);
            this.zentevikDataGridView1.WidgetStatus = BorderStatus.Normal;
            this.zentevikDataGridView1.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnZentevikDataGridView1CellValidated);
            this.zentevikDataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnZentevikDataGridView1CellValidating);
            this.zentevikDataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnShowingDataUpdatedData);
            this.zentevikDataGridView1.ColumnNameChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.OnShowingDataUpdatedData);
            this.zentevikDataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnZentevikDataGridView1EditingControlShowing);
            this.zentevikDataGridView1.SelectionChanged += new System.EventHandler(this.OnSelectionChannelChangedChannel1);
            // 
            // btnAddScene
            // 
            this.btnAddScene.AutoSize = true;
            this.btnAddScene.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(55), ValueLookup.ltj(88), ValueLookup.ltj(33));
            this.btnAddScene.BorderColor = System.Drawing.Color.Transparent;
            this.btnAddScene.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddScene.FocusRectangleEnabled = true;
            this.btnAddScene.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2));
            this.btnAddScene.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(4), ValueLookup.ltj(108), ValueLookup.ltj(109));
            this.btnAddScene.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnAddScene.ImageBorderEnabled = true;
            this.btnAddScene.ImageDropShadow = true;
            this.btnAddScene.ImageFocused = null;
            this.btnAddScene.ImageInactive = null;
            this.btnAddScene.ImageMouseOver = null;
            this.btnAddScene.ImageNormal = null;
            this.btnAddScene.ImagePressed = null;
            this.btnAddScene.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnAddScene.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnAddScene.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnAddScene.Location = new System.Drawing.Point(3, 3);
            this.btnAddScene.Name = StringLookup.ltg(23057);
            this.btnAddScene.OffsetPressedContent = true;
            this.btnAddScene.Pressed = false;
            this.btnAddScene.Size = new System.Drawing.Size(ValueLookup.ltj(108), ValueLookup.ltj(89));
            this.btnAddScene.StretchImage = false;
            this.btnAddScene.TabIndex = 1;
            this.btnAddScene.Text = StringLookup.ltg(23045);
            this.btnAddScene.TextDropShadow = false;
            this.btnAddScene.UseVisualStyleBackColor = true;
            this.btnAddScene.Click += new System.EventHandler(this.OnAddSceneChannel1Click);
            // 
            // btnDeleteScene
            // 
            this.btnDeleteScene.AutoSize = true;
            this.btnDeleteScene.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(55), ValueLookup.ltj(88), ValueLookup.ltj(33));
            this.btnDeleteScene.BorderColor = System.Drawing.Color.Transparent;
            this.btnDeleteScene.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeleteScene.Enabled = false;
            this.btnDeleteScene.FocusRectangleEnabled = true;
            this.btnDeleteScene.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2));
            this.btnDeleteScene.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(4), ValueLookup.ltj(108), ValueLookup.ltj(109));
            this.btnDeleteScene.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDeleteScene.ImageBorderEnabled = true;
            this.btnDeleteScene.ImageDropShadow = true;
            this.btnDeleteScene.ImageFocused = null;
            this.btnDeleteScene.ImageInactive = null;
            this.btnDeleteScene.ImageMouseOver = null;
            this.btnDeleteScene.ImageNormal = null;
            this.btnDeleteScene.ImagePressed = null;
            this.btnDeleteScene.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDeleteScene.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDeleteScene.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDeleteScene.Location = new System.Drawing.Point(ValueLookup.ltj(157), 3);
            this.btnDeleteScene.Name = StringLookup.ltg(22815);
            this.btnDeleteScene.OffsetPressedContent = true;
            this.btnDeleteScene.Pressed = false;
            this.btnDeleteScene.Size = new System.Drawing.Size(ValueLookup.ltj(108), ValueLookup.ltj(89));
            this.btnDeleteScene.StretchImage = false;
            this.btnDeleteScene.TabIndex = 2;
            this.btnDeleteScene.Text = StringLookup.ltg(23077);
            this.btnDeleteScene.TextDropShadow = false;
            this.btnDeleteScene.UseVisualStyleBackColor = true;
            this.btnDeleteScene.Click += new System.EventHandler(this.OnDeleteSceneChannel1Click);
            // 
            // btnNewSchedule
            // 
            this.btnNewSchedule.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(55), ValueLookup.ltj(88), ValueLookup.ltj(33));
            this.btnNewSchedule.BorderColor = System.Drawing.Color.Transparent;
            this.btnNewSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNewSchedule.FocusRectangleEnabled = true;
            this.btnNewSchedule.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2));
            this.btnNewSchedule.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(4), ValueLookup.ltj(108), ValueLookup.ltj(109));
            this.btnNewSchedule.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnNewSchedule.ImageBorderEnabled = false;
            this.btnNewSchedule.ImageDropShadow = false;
            this.btnNewSchedule.ImageFocused = null;
            this.btnNewSchedule.ImageInactive = null;
            this.btnNewSchedule.ImageMouseOver = null;
            this.btnNewSchedule.ImageNormal = ((System.Drawing.Image)(resources.GetObject(StringLookup.ltg(23275))));
            this.btnNewSchedule.ImagePressed = null;
            this.btnNewSchedule.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnNewSchedule.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnNewSchedule.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnNewSchedule.Location = new System.Drawing.Point(ValueLookup.ltj(84), 3);
            this.btnNewSchedule.Name = StringLookup.ltg(23246);
            this.btnNewSchedule.OffsetPressedContent = true;
            this.btnNewSchedule.Pressed = false;
            this.btnNewSchedule.Size = new System.Drawing.Size(ValueLookup.ltj(48), ValueLookup.ltj(89));
            this.btnNewSchedule.StretchImage = false;
            this.btnNewSchedule.TabIndex = 3;
            this.btnNewSchedule.TextDropShadow = false;
            this.btnNewSchedule.UseVisualStyleBackColor = true;
            this.btnNewSchedule.Click += new System.EventHandler(this.OnNewScheduleChannel1Click);
            // 
            // zentevikGroupBox1
            // 
            this.zentevikGroupBox1.Controls.Add(this.tableLayoutPanel3);
            this.zentevikGroupBox1.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox1.Location = new System.Drawing.Point(ValueLookup.ltj(158), ValueLookup.ltj(125));
            this.zentevikGroupBox1.Name = StringLookup.ltg(22798);
            this.zentevikGroupBox1.Size = new System.Drawing.Size(ValueLookup.ltj(150), ValueLookup.ltj(151));
            this.zentevikGroupBox1.TabIndex = 3;
            this.zentevikGroupBox1.TabStop = false;
            this.zentevikGroupBox1.Text = StringLookup.ltg(22911);
            this.zentevikGroupBox1.WidgetStatus = BorderStatus.Normal;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(37)));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(38)));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(38)));
            this.tableLayoutPanel3.Controls.Add(this.zentevikDataGridView2, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.btnAddSceneChannel2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnDeleteSceneChannel2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnNewScheduleChannel2, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, ValueLookup.ltj(5));
            this.tableLayoutPanel3.Name = StringLookup.ltg(23123);
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, ValueLookup.mvf(15)));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, ValueLookup.mvf(5)));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(ValueLookup.ltj(152), ValueLookup.ltj(153));
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // zentevikDataGridView2
            // 
            this.zentevikDataGridView2.AllowUserToAddRows = false;
            this.zentevikDataGridView2.AllowUserToDeleteRows = false;
            this.zentevikDataGridView2.AllowUserToResizeRows = false;
            this.zentevikDataGridView2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(29), ValueLookup.ltj(29), ValueLookup.ltj(29));
            dataGridViewCellStyle4.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(34), ValueLookup.ltj(33), 0);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.zentevikDataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel3.SetColumnSpan(this.zentevikDataGridView2, 3);
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(31), ValueLookup.ltj(31), ValueLookup.ltj(31));
            dataGridViewCellStyle5.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(34), ValueLookup.ltj(33), 0);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.zentevikDataGridView2.DefaultCellStyle = dataGridViewCellStyle5;
            this.zentevikDataGridView2.GridColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(19), ValueLookup.ltj(19), ValueLookup.ltj(19));
            this.zentevikDataGridView2.Location = new System.Drawing.Point(3, ValueLookup.ltj(154));
            this.zentevikDataGridView2.Name = StringLookup.ltg(22838);
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(29), ValueLookup.ltj(29), ValueLookup.ltj(29));
            dataGridViewCellStyle6.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2), System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(34), ValueLookup.ltj(33), 0);
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.zentevikDataGridView2.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.zentevikDataGridView2.RowHeadersVisible = false;
            this.zentevikDataGridView2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.zentevikDataGridView2.RowTemplate.Height = ValueLookup.ltj(89);
            this.zentevikDataGridView2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.zentevikDataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.zentevikDataGridView2.Size = new System.Drawing.Size(ValueLookup.ltj(155), ValueLookup.ltj(156));
            this.zentevikDataGridView2.TabIndex = ValueLookup.ltj(24);
            this.zentevikDataGridView2.WidgetStatus = BorderStatus.Normal;
            this.zentevikDataGridView2.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnZentevikDataGridView2CellValidated);
            this.zentevikDataGridView2.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnZentevikDataGridView2CellValidating);
            this.zentevikDataGridView2.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnShowingDataUpdatedData);
            this.zentevikDataGridView2.ColumnNameChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.OnShowingDataUpdatedData);
            this.zentevikDataGridView2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnZentevikDataGridView2EditingControlShowing);
            this.zentevikDataGridView2.SelectionChanged += new System.EventHandler(this.OnSelectionChangedChannel2);
            // 
            // btnAddSceneChannel2
            // 
            this.btnAddSceneChannel2.AutoSize = true;
            this.btnAddSceneChannel2.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(55), ValueLookup.ltj(88), ValueLookup.ltj(33));
            this.btnAddSceneChannel2.BorderColor = System.Drawing.Color.Transparent;
            this.btnAddSceneChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddSceneChannel2.FocusRectangleEnabled = true;
            this.btnAddSceneChannel2.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2));
            this.btnAddSceneChannel2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(4), ValueLookup.ltj(108), ValueLookup.ltj(109));
            this.btnAddSceneChannel2.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnAddSceneChannel2.ImageBorderEnabled = true;
            this.btnAddSceneChannel2.ImageDropShadow = true;
            this.btnAddSceneChannel2.ImageFocused = null;
            this.btnAddSceneChannel2.ImageInactive = null;
            this.btnAddSceneChannel2.ImageMouseOver = null;
            this.btnAddSceneChannel2.ImageNormal = null;
            this.btnAddSceneChannel2.ImagePressed = null;
            this.btnAddSceneChannel2.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnAddSceneChannel2.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnAddSceneChannel2.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnAddSceneChannel2.Location = new System.Drawing.Point(3, 3);
            this.btnAddSceneChannel2.Name = StringLookup.ltg(22819);
            this.btnAddSceneChannel2.OffsetPressedContent = true;
            this.btnAddSceneChannel2.Pressed = false;
            this.btnAddSceneChannel2.Size = new System.Drawing.Size(ValueLookup.ltj(108), ValueLookup.ltj(89));
            this.btnAddSceneChannel2.StretchImage = false;
            this.btnAddSceneChannel2.TabIndex = 1;
            this.btnAddSceneChannel2.Text = StringLookup.ltg(23045);
            this.btnAddSceneChannel2.TextDropShadow = false;
            this.btnAddSceneChannel2.UseVisualStyleBackColor = true;
            this.btnAddSceneChannel2.Click += new System.EventHandler(this.OnAddSceneChannel2Click);
            // 
            // btnDeleteSceneChannel2
            // 
            this.btnDeleteSceneChannel2.AutoSize = true;
            this.btnDeleteSceneChannel2.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(55), ValueLookup.ltj(88), ValueLookup.ltj(33));
            this.btnDeleteSceneChannel2.BorderColor = System.Drawing.Color.Transparent;
            this.btnDeleteSceneChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeleteSceneChannel2.Enabled = false;
            this.btnDeleteSceneChannel2.FocusRectangleEnabled = true;
            this.btnDeleteSceneChannel2.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2));
            this.btnDeleteSceneChannel2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(4), ValueLookup.ltj(108), ValueLookup.ltj(109));
            this.btnDeleteSceneChannel2.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnDeleteSceneChannel2.ImageBorderEnabled = true;
            this.btnDeleteSceneChannel2.ImageDropShadow = true;
            this.btnDeleteSceneChannel2.ImageFocused = null;
            this.btnDeleteSceneChannel2.ImageInactive = null;
            this.btnDeleteSceneChannel2.ImageMouseOver = null;
            this.btnDeleteSceneChannel2.ImageNormal = null;
            this.btnDeleteSceneChannel2.ImagePressed = null;
            this.btnDeleteSceneChannel2.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnDeleteSceneChannel2.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnDeleteSceneChannel2.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnDeleteSceneChannel2.Location = new System.Drawing.Point(ValueLookup.ltj(157), 3);
            this.btnDeleteSceneChannel2.Name = StringLookup.ltg(23047);
            this.btnDeleteSceneChannel2.OffsetPressedContent = true;
            this.btnDeleteSceneChannel2.Pressed = false;
            this.btnDeleteSceneChannel2.Size = new System.Drawing.Size(ValueLookup.ltj(108), ValueLookup.ltj(89));
            this.btnDeleteSceneChannel2.StretchImage = false;
            this.btnDeleteSceneChannel2.TabIndex = 2;
            this.btnDeleteSceneChannel2.Text = StringLookup.ltg(23077);
            this.btnDeleteSceneChannel2.TextDropShadow = false;
            this.btnDeleteSceneChannel2.UseVisualStyleBackColor = true;
            this.btnDeleteSceneChannel2.Click += new System.EventHandler(this.OnDeleteSceneChannel2Click);
            // 
            // btnNewScheduleChannel2
            // 
            this.btnNewScheduleChannel2.BackColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(55), ValueLookup.ltj(88), ValueLookup.ltj(33));
            this.btnNewScheduleChannel2.BorderColor = System.Drawing.Color.Transparent;
            this.btnNewScheduleChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNewScheduleChannel2.FocusRectangleEnabled = true;
            this.btnNewScheduleChannel2.Font = new System.Drawing.Font(StringLookup.ltg(23101), ValueLookup.mvf(2));
            this.btnNewScheduleChannel2.ForeColor = System.Drawing.Color.FromArgb(ValueLookup.ltj(4), ValueLookup.ltj(108), ValueLookup.ltj(109));
            this.btnNewScheduleChannel2.ImageBorderColor = System.Drawing.Color.DarkBlue;
            this.btnNewScheduleChannel2.ImageBorderEnabled = false;
            this.btnNewScheduleChannel2.ImageDropShadow = false;
            this.btnNewScheduleChannel2.ImageFocused = null;
            this.btnNewScheduleChannel2.ImageInactive = null;
            this.btnNewScheduleChannel2.ImageMouseOver = null;
            this.btnNewScheduleChannel2.ImageNormal = ((System.Drawing.Image)(resources.GetObject(StringLookup.ltg(22919))));
            this.btnNewScheduleChannel2.ImagePressed = null;
            this.btnNewScheduleChannel2.InnerBorderColor = System.Drawing.Color.LightGray;
            this.btnNewScheduleChannel2.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.btnNewScheduleChannel2.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.btnNewScheduleChannel2.Location = new System.Drawing.Point(ValueLookup.ltj(84), 3);
            this.btnNewScheduleChannel2.Name = StringLookup.ltg(23010);
            this.btnNewScheduleChannel2.OffsetPressedContent = true;
            this.btnNewScheduleChannel2.Pressed = false;
            this.btnNewScheduleChannel2.Size = new System.Drawing.Size(ValueLookup.ltj(48), ValueLookup.ltj(89));
            this.btnNewScheduleChannel2.StretchImage = false;
            this.btnNewScheduleChannel2.TabIndex = 3;
            this.btnNewScheduleChannel2.TextDropShadow = false;
            this.btnNewScheduleChannel2.UseVisualStyleBackColor = true;
            this.btnNewScheduleChannel2.Click += new System.EventHandler(this.OnNewScheduleChannel2Click);
            // 
            // ZentevikCloDualChannelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = StringLookup.ltg(23166);
            this.Size = new System.Drawing.Size(ValueLookup.ltj(148), ValueLookup.ltj(149));
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.grpSchedule.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView1)).EndInit();
            this.zentevikGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zentevikDataGridView2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Types
        /// <summary>
        /// Carries the row index for the add and remove scene events of both channels.
        /// </summary>
        public class SceneEventArgs : EventArgs
        {
            public int SceneNumber { get; set; }
        }
        #endregion
    }
}
