/*
 * Declares a Windows Forms user control, split across partial class files, that shows a dimming
 * schedule grid inside location and schedule group boxes. The constructor builds the schedule
 * data, resets its show and permission flags to false, lets the designer code create the child
 * controls, then attaches tooltips, binds the grid and wraps both group boxes in status
 * decorators. The control exposes events for adding a scene, starting a new schedule, changed
 * values and toggling the feature.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using LordeMex;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikTwDynadimmerTableControl : UserControl, IDynadimmerCommon
    {
        #region Table Constants
        /// <summary>
        /// Column captions are public so other code can use the same text; each caption names its
        /// unit in parentheses: HH:mm, seconds, percent and kelvin.
        /// </summary>
        public const string SCENE_TIME = "Time (HH:mm)";
        public const string SCENE_FADE_TIME = "Fade time (s)";
        public const string SCENE_DIM_LEVEL = "Output level (%)";
        public const string SCENE_CCT_POWER = "CCT (K)";
        #endregion // Table Constants

        #region Fields

        /// <summary>
        /// Each decorator wraps one group box; being readonly, they can only be assigned in the
        /// constructor, which does so after the boxes exist.
        /// </summary>
        private readonly ZentevikStatusDecorator _tableDecorator;
        private readonly ZentevikStatusDecorator _locationDecorator;
        private readonly ToolTip _toolTip;
        private LocationViewModel _locationVm;
        private DataTable _values;
        private bool _showTimeBased;
        private bool _showEnabled;
        private bool _showFadeTime;
        private bool _showCctPower;
        private bool _dynadimOverride;
        private bool _overrideHandledByInterfaceSelection;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        private int _maxNumberOfScenes;

        protected ZentevikDataGridView zentevikDataGridView1;
        private TableLayoutPanel tableLayoutPanelOne;
        private ZentevikCheckBox chkEnabled;
        private ZentevikGroupBox locationGroupBox;
        private TableLayoutPanel tableLayoutPanelFive;
        private ZentevikButton btnCustomCalculation;
        private ZentevikGroupBox scheduleGroupBox;
        private TableLayoutPanel tableLayoutPanelTwo;
        private ZentevikButton btnAddScene;
        private ZentevikButton btnDeleteScene;
        private ZentevikButton btnNewSchedule;
        private ZentevikCheckBox chkTimeBased;
        private ZentevikLabel zentevikLabel1;
        private ZentevikNumericUpDown zentevikNumericUpDown1;
        private ZentevikCheckBox chkOverride;
        private TableLayoutPanel tlpOverrideNote;
        private PictureBox pictureBoxOverrideNote;
        private ZentevikLabel lblOverrideNote;

        #endregion // Fields

        #region Constructor

        public ZentevikTwDynadimmerTableControl()
        {
            _toolTip = new ToolTip();
            // the table is built
            _values = GetDimmingScheduleTable();

            // set the default value for the show parameters.
            _showTimeBased = false;
            _showEnabled = false;
            _showFadeTime = false;
            _showCctPower = false;
            _dynadimOverride = false;
            _enablingAllowed = false;
            _configuringAllowed = false;

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Tooltips are attached only after InitializeComponent, since in the designer pattern
            // that call creates these buttons and the fields are still null before it.
            _toolTip.SetToolTip(btnAddScene, ZentevikDynadimmerStrings.mci);
            _toolTip.SetToolTip(btnDeleteScene, ZentevikDynadimmerStrings.mcl);
            _toolTip.SetToolTip(btnNewSchedule, ZentevikDynadimmerStrings.mcj);
            _toolTip.SetToolTip(btnCustomCalculation, ZentevikDynadimmerStrings.mck);

            // The grid's data source comes from its own call to GetDimmingScheduleTable rather
            // than from the _values field, so the two are obtained separately.
            zentevikDataGridView1.DataSource = GetDimmingScheduleTable();

            _tableDecorator = new ZentevikStatusDecorator(scheduleGroupBox);
            _locationDecorator = new ZentevikStatusDecorator(locationGroupBox);

            _locationVm = new LocationViewModel();
        }
        #endregion Constructor

        #region Events

        public event EventHandler AddSceneEvent;

        public event EventHandler NewScheduleEvent;

        public event EventHandler ValuesChanged;

        public event EventHandler FeatureEnabledChanged;

        #endregion
    }
}
