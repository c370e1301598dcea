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
            _valueStatusDecorator = new ZentevikStatusDecorator(slLightLevel, ps => ps.WidgetStatus);
            _curveSelectionValueStatusDecorator = new ZentevikStatusDecorator(cboCurveSelection, ps => ps.WidgetStatus);
            _fadeOnTimeValueStatusDecorator = new ZentevikStatusDecorator(cboFadeOnTime, ps => ps.WidgetStatus);
            _fadeOffTimeValueStatusDecorator = new ZentevikStatusDecorator(cboFadeOffTime, ps => ps.WidgetStatus);
        }


        #endregion Constructor

    }
}
