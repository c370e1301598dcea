/*
 * A Windows Forms control holding occupancy, daylight, LED and mode settings as checkboxes, a
 * combo box and sliders. The constructor sets a permission flag, builds the layout, loads the
 * supplied occupancy modes, then wraps ten of those input controls in status decorators. The
 * decorators depend on the controls already existing, so the constructor keeps that order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikFttOsDh : UserControl
    {
        /// <summary>
        /// One decorator per wrapped input control, each assigned once in the constructor. The
        /// prolong-time "infinite" checkbox has no decorator of its own.
        /// </summary>
        private readonly ZentevikStatusDecorator _holdTimeStatusDecorator;
        private readonly ZentevikStatusDecorator _prolongTimeStatusDecorator;
        private readonly ZentevikStatusDecorator _backgroundLightLevelStatusDecorator;
        private readonly ZentevikStatusDecorator _graceFadingStatusDecorator;
        private readonly ZentevikStatusDecorator _occupancyStatusDecorator;
        private readonly ZentevikStatusDecorator _daylightBasedControlStatusDecorator;
        private readonly ZentevikStatusDecorator _ledIndicatorStatusDecorator;
        private readonly ZentevikStatusDecorator _occupancyModeStatusDecorator;
        private readonly ZentevikStatusDecorator _ecoOnLevelStatusDecorator;
        private readonly ZentevikStatusDecorator _fieldTaskLevelDecorator;
        /// <summary>
        /// Set to true before anything else in the constructor, so it already holds true while
        /// InitializeComponent and SetValue run.
        /// </summary>
        private bool _configuringAllowed;

        private TableLayoutPanel tableLayoutPanel;
        private ZentevikCheckBox chkOccupancy;
        private ZentevikCheckBox chkDaylightBasedControl;
        private ZentevikCheckBox chkLedIndicator;
        private ZentevikLabel lblOccupancyMode;
        private ZentevikLabel lblFieldTaskLevel;
        private ZentevikLabel lblEcoOnLevel;
        private ZentevikLabel lblBackgroundLightLevel;
        private ZentevikLabel lblHoldTime;
        private ZentevikLabel lblProlongTime;
        private ZentevikLabel lblGraceFading;
        private ZentevikComboBox cboOccupancyMode;
        private ZentevikSlider slrFieldTaskLevel;
        private ZentevikSlider slrEcoOnLevel;
        private ZentevikSlider slrBackgroundLightLevel;
        private ZentevikSlider slrHoldTime;
        private ZentevikSlider slrProlongTime;
        private ZentevikSlider slrGraceFading;
        private ZentevikCheckBox chkProlongTimeInfinite;

        /// <summary>
        /// These four events line up with the three checkboxes and the combo box; the sliders have
        /// no event declared here.
        /// </summary>
        public event EventHandler OccupancyChanged;
        public event EventHandler DaylightBasedControlChanged;
        public event EventHandler LedIndicatorChanged;
        public event EventHandler OccupancyModeChanged;

        /// <summary>
        /// The keys of occupancyModes are byte codes and the values are strings; the dictionary is
        /// passed straight to SetValue.
        /// </summary>
        public ZentevikFttOsDh(Dictionary<byte, string> occupancyModes)
        {
            _configuringAllowed = true;
            InitializeComponent();
            SetValue(occupancyModes);
            // The decorators are created after InitializeComponent and SetValue, so each one
            // receives the control instance its field holds at that point. Built earlier, they
            // would receive null, because C# fields start as null.
            _holdTimeStatusDecorator = new ZentevikStatusDecorator(slrHoldTime);
            _prolongTimeStatusDecorator = new ZentevikStatusDecorator(slrProlongTime);
            _backgroundLightLevelStatusDecorator = new ZentevikStatusDecorator(slrBackgroundLightLevel);
            _graceFadingStatusDecorator = new ZentevikStatusDecorator(slrGraceFading);
            _occupancyStatusDecorator = new ZentevikStatusDecorator(chkOccupancy);
            _daylightBasedControlStatusDecorator = new ZentevikStatusDecorator(chkDaylightBasedControl);
            _ledIndicatorStatusDecorator = new ZentevikStatusDecorator(chkLedIndicator);
            _occupancyModeStatusDecorator = new ZentevikStatusDecorator(cboOccupancyMode);
            _ecoOnLevelStatusDecorator = new ZentevikStatusDecorator(slrEcoOnLevel);
            _fieldTaskLevelDecorator = new ZentevikStatusDecorator(slrFieldTaskLevel);
        }
    }
}
