/*
 * A Windows Forms user control that groups the inputs for one feature: a mode combo box, dim-level
 * and timing sliders, a two-button polarity choice and checkboxes. The constructor builds the
 * child controls, wraps nine of the inputs in a ZentevikStatusDecorator each, then attaches event
 * handlers and refreshes the enabled state, in that order. Two private flags feed that state, and
 * four public events let a host react to changes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikZenmetixControl : UserControl
    {
        /// <summary>
        /// Each decorator wraps exactly one input control and is fixed for the control's lifetime,
        /// since all nine are readonly and assigned only in the constructor.
        /// </summary>
        private readonly ZentevikStatusDecorator _modeDecorator;
        private readonly ZentevikStatusDecorator _activeDimLevelDecorator;
        private readonly ZentevikStatusDecorator _inactiveDimLevelDecorator;
        private readonly ZentevikStatusDecorator _polarityDecorator;
        private readonly ZentevikStatusDecorator _fadeOnTimeDecorator;
        private readonly ZentevikStatusDecorator _holdOffDelayDecorator;
        private readonly ZentevikStatusDecorator _fadeOffTimeDecorator;
        private readonly ZentevikStatusDecorator _switchOffDelayDecorator;
        private readonly ZentevikStatusDecorator _enableOutputOffDecorator;
        /// <summary>
        /// Both flags start false and the constructor never sets them, so the first
        /// UpdateControlsEnabled call sees them false.
        /// </summary>
        private bool _enablingAllowed = false;
        private bool _configuringAllowed = false;

        private TableLayoutPanel controlLayoutPanel;
        private ZentevikGroupBox polarityGroupBox;
        private TableLayoutPanel polarityLayoutPanel;
        private ZentevikRadioButton activeWhenHighLevelPresentRadioButton;
        private ZentevikRadioButton activeWhenLowLevelPresentRadioButton;
        private ZentevikComboBox modeComboBox;
        private ZentevikSlider holdOffDelaySlider;
        private ZentevikSlider switchOffDelaySlider;
        private ZentevikSlider fadeOffTimeSlider;
        private ZentevikSlider fadeOnTimeSlider;
        private ZentevikSlider activeDimLevelSlider;
        private ZentevikCheckBox enableOutputOffCheckBox;
        private ZentevikLabel switchOffDelayLabel;
        private ZentevikLabel fadeOffTimeLabel;
        private ZentevikCheckBox enabledCheckBox;
        private ZentevikLabel polarityLabel;
        private ZentevikLabel inactiveDimLevelLabel;
        private ZentevikLabel activeDimLevelLabel;
        private ZentevikLabel modeLabel;
        private ZentevikLabel fadeOnTimeLabel;
        private ZentevikLabel holdOffDelayLabel;
        private ZentevikSlider inactiveDimLevelSlider;

        public ZentevikZenmetixControl()
        {

            // This must run first because it creates the controls the decorators wrap; before it
            // those fields are still null.
            InitializeComponent();

            _modeDecorator = new ZentevikStatusDecorator(modeComboBox);
            _activeDimLevelDecorator = new ZentevikStatusDecorator(activeDimLevelSlider);
            _inactiveDimLevelDecorator = new ZentevikStatusDecorator(inactiveDimLevelSlider);
            // Polarity is decorated through the panel that holds both radio buttons, not through
            // either button.
            _polarityDecorator = new ZentevikStatusDecorator(polarityLayoutPanel);
            _fadeOnTimeDecorator = new ZentevikStatusDecorator(fadeOnTimeSlider);
            _holdOffDelayDecorator = new ZentevikStatusDecorator(holdOffDelaySlider);
            _fadeOffTimeDecorator = new ZentevikStatusDecorator(fadeOffTimeSlider);
            _switchOffDelayDecorator = new ZentevikStatusDecorator(switchOffDelaySlider);
            _enableOutputOffDecorator = new ZentevikStatusDecorator(enableOutputOffCheckBox);
            AttachEventHandlers();
            UpdateControlsEnabled();
        }

        /// <summary>
        /// A host can only subscribe after construction, so these events have no listeners while
        /// the constructor runs.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;
        public event EventHandler ModeChanged;
        public event EventHandler ActiveDimLevelChanged;
        public event EventHandler InactiveDimLevelChanged;
    }
}
