/*
 * Builds a dimming schedule editor for two channels and wires up its start state. Each channel has
 * its own group box, grid, and add-scene, delete-scene and new-schedule buttons, and a separate
 * location group box holds a custom calculation button. The constructor creates two schedule
 * tables for the channels and binds each grid to a further table from the same factory, so four
 * distinct tables exist. The tooltip, grid and decorator steps read control fields that this
 * constructor never sets before InitializeComponent runs, so that call has to come first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDynadimmerDualChannelControl : UserControl, IDynadimmerDualChannelCommon
    {
        /// <summary>
        /// Public const values are compiled into any assembly that references them, so changing
        /// these captions, units included, needs those callers rebuilt.
        /// </summary>
        public const string SCENE_TIME = "Time (HH:mm)";
        public const string SCENE_FADE_TIME = "Fade time (s)";
        public const string SCENE_DIM_LEVEL = "Output level (%)";

        /// <summary>
        /// Wraps the channel 1 group box. _tableDecorator2 wraps the channel 2 box and
        /// _locationDecorator wraps the location box.
        /// </summary>
        private readonly ZentevikStatusDecorator _tableDecorator;
        private readonly ZentevikStatusDecorator _tableDecorator2;
        private readonly ZentevikStatusDecorator _locationDecorator;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// Holds the two channel group boxes, with index 0 for channel 1 and index 1 for channel 2.
        /// </summary>
        private readonly List<ZentevikGroupBox> _comboView;
        /// <summary>
        /// Starts empty in the constructor.
        /// </summary>
        private readonly List<ZentevikStatusDecorator> _combodecorators;
        private LocationViewModel _locationVm;
        /// <summary>
        /// Schedule table for channel 1, and _valuesTwo for channel 2. Neither is the grid's data
        /// source, so an edit in a grid does not reach these tables through the binding set up
        /// here.
        /// </summary>
        private DataTable _values;
        private DataTable _valuesTwo;
        private bool _showTimeBased;
        private bool _showFadeTime;
        private bool _showEnabled;
        private bool _dynadimOverride;
        /// <summary>
        /// The constructor never sets this, so it stays false until other code changes it.
        /// </summary>
        private bool _overrideHandledByInterfaceSelection;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        /// <summary>
        /// The constructor never sets this, so it starts at zero.
        /// </summary>
        private int _maxNumberOfScenes;

        private ZentevikCheckBox chkEnabled;
        private ZentevikCheckBox chkOverride;
        private TableLayoutPanel tlpOverrideNote;
        private PictureBox pictureBoxOverrideNote;
        private ZentevikLabel lblOverrideNote;
        private ZentevikCheckBox chkTimeBased;
        private ZentevikGroupBox locationGroupBox;
        private TableLayoutPanel tplLocationGroupBox;
        private ZentevikLabel zentevikLabel1;
        private ZentevikNumericUpDown zentevikNumericUpDown1;
        private ZentevikButton btnCustomCalculation;
        private ZentevikGroupBox zentevikGroupBox1Channel1;
        private ZentevikButton btnAddSceneChannel1;
        private ZentevikButton btnDeleteSceneChannel1;
        private TableLayoutPanel tplChannel1Schedule1;
        private ZentevikDataGridView zentevikDataGridView1Channel1;
        private ZentevikButton btnNewScheduleChannel1;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikGroupBox zentevikGroupBox2Channel2;
        private TableLayoutPanel tplChannel2Schedule2;
        private ZentevikButton btnNewScheduleChannel2;
        private ZentevikButton btnDeleteSceneChannel2;
        private ZentevikButton btnAddSceneChannel2;
        private ZentevikDataGridView zentevikDataGridView2Channel2;

        /// <summary>
        /// Raised for a scene added on channel 1. AddSceneTwoEvent is the channel 2 counterpart.
        /// </summary>
        public event EventHandler AddSceneEvent;

        public event EventHandler AddSceneTwoEvent;

        /// <summary>
        /// This event is occurs when the user adds a new schedule
        /// </summary>
        public event EventHandler NewScheduleEvent;

        /// <summary>
        /// This event is occurs when the user adds a new schedule
        /// </summary>
        public event EventHandler NewScheduleTwoEvent;

        public ZentevikDynadimmerDualChannelControl()
        {
            _toolTip = new ToolTip();
            _values = GetDimmingScheduleTable();
            _valuesTwo = GetDimmingScheduleTable();
            // Convert.ToBoolean(0) gives false, which is each flag's default already. All six
            // flags here start false.
            _showTimeBased = Convert.ToBoolean(0);
            _showFadeTime = Convert.ToBoolean(0);
            _showEnabled = Convert.ToBoolean(0);
            _dynadimOverride = Convert.ToBoolean(0);
            _enablingAllowed = Convert.ToBoolean(0);
            _configuringAllowed = Convert.ToBoolean(0);
            InitializeComponent();
            // The add, delete and new-schedule tooltips use the same strings for both channels, so
            // a text change in ZentevikDynadimmerStrings applies to both.
            _toolTip.SetToolTip(btnAddSceneChannel1, ZentevikDynadimmerStrings.DynadimmerForm_AddBtn);
            _toolTip.SetToolTip(btnDeleteSceneChannel1, ZentevikDynadimmerStrings.DynadimmerForm_DeleteBtn);
            _toolTip.SetToolTip(btnNewScheduleChannel1, ZentevikDynadimmerStrings.DynadimmerForm_New);
            _toolTip.SetToolTip(btnCustomCalculation,
                ZentevikDynadimmerStrings.DynadimmerForm_CustomCalculationBtn);
            _toolTip.SetToolTip(btnAddSceneChannel2, ZentevikDynadimmerStrings.DynadimmerForm_AddBtn);
            _toolTip.SetToolTip(btnDeleteSceneChannel2, ZentevikDynadimmerStrings.DynadimmerForm_DeleteBtn);
            _toolTip.SetToolTip(btnNewScheduleChannel2, ZentevikDynadimmerStrings.DynadimmerForm_New);
            // Each grid gets a new table of its own rather than _values or _valuesTwo, so the two
            // grids share no rows with each other or with the stored tables.
            zentevikDataGridView1Channel1.DataSource = GetDimmingScheduleTable();
            zentevikDataGridView2Channel2.DataSource = GetDimmingScheduleTable();
            // These decorators wrap controls created by InitializeComponent, so they cannot be
            // moved above that call.
            _tableDecorator = new ZentevikStatusDecorator(zentevikGroupBox1Channel1);
            _tableDecorator2 = new ZentevikStatusDecorator(zentevikGroupBox2Channel2);
            _locationDecorator = new ZentevikStatusDecorator(locationGroupBox);
            _locationVm = new LocationViewModel();
            _combodecorators = new List<ZentevikStatusDecorator>();
            _comboView = new List<ZentevikGroupBox>(new[] { zentevikGroupBox1Channel1, zentevikGroupBox2Channel2 });
        }
    }
}
