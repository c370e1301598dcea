using System.Windows.Forms;


namespace LordeMex.Features
{
    using Utility;

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikMinDimLevel1To10VControl : UserControl
    {
        private readonly ZentevikStatusDecorator _valueStatusDecorator;
        private readonly ZentevikStatusDecorator _curveSelectionValueStatusDecorator;
        private readonly ZentevikStatusDecorator _fadeOnTimeValueStatusDecorator;
        private readonly ZentevikStatusDecorator _fadeOffTimeValueStatusDecorator;
        private bool _canEnableDisable = false;
        private bool _curveSelection = false;
        /// <summary>
        /// While false, no change event reaches the host; SuspendEvents and ResumeEvents toggle it.
        /// </summary>
        private bool _fireEvents = true;
        private bool _hasDimToOff = false;
        private bool _enablingAllowed = true;
        private bool _configuringAllowed = true;
        #region Constructor

        public ZentevikMinDimLevel1To10VControl()
        {

            InitializeComponent();

            // Runs after InitializeComponent because each decorator wraps a control created there;
            // Dispose disposes all four without null checks, so none may be left unset.
            _valueStatusDecorator = new ZentevikStatusDecorator(slLightLevel);
            _curveSelectionValueStatusDecorator = new ZentevikStatusDecorator(cboCurveSelection);
            _fadeOnTimeValueStatusDecorator = new ZentevikStatusDecorator(cboFadeOnTime);
            _fadeOffTimeValueStatusDecorator = new ZentevikStatusDecorator(cboFadeOffTime);
        }


        #endregion Constructor

        /// <summary>
        /// Shows the enable checkbox, the curve selection row and the dim to off group only when
        /// the feature offers them, then refreshes which widgets may be used.
        /// </summary>
        private void UpdateWidgetVisibility()
        {
            enabledCheckBox.Visible = _canEnableDisable;
            tableLayoutPanel1.RowStyles[0].Height = _canEnableDisable ? DEFAULT_ROW_HEIGHT : HIDE_ROW;
            lblCurveSelection.Visible = _curveSelection;
            cboCurveSelection.Visible = _curveSelection;
            tableLayoutPanel1.RowStyles[2].Height = _curveSelection ? 88 : HIDE_ROW;
            grbDimToOff.Visible = _hasDimToOff;
            tableLayoutPanel1.RowStyles[3].Height = _hasDimToOff ? 173 : HIDE_ROW;
            UpdateWidgetStatus();
        }

        /// <summary>
        /// The enable checkbox follows the enabling right; the settings follow the configuring
        /// right, and the fade times also need dim to off to be checked.
        /// </summary>
        private void UpdateWidgetStatus()
        {
            enabledCheckBox.Enabled = _enablingAllowed;
            slLightLevel.Enabled = _configuringAllowed;
            cboCurveSelection.Enabled = _configuringAllowed;
            enabledDimToOffCheckBox.Enabled = _configuringAllowed;
            cboFadeOnTime.Enabled = _configuringAllowed && enabledDimToOffCheckBox.Checked;
            cboFadeOffTime.Enabled = _configuringAllowed && enabledDimToOffCheckBox.Checked;
        }

    }
}
