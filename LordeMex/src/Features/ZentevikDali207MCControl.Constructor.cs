using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali207MCControl : UserControl
    {
        /// <summary>
        /// The three-channel layout is the same for every feature version that uses this control.
        /// </summary>
        public ZentevikDali207MCControl(int featureVersion)
        {
            // Set before InitializeComponent so the flag matches the table panel, which starts
            // enabled.
            _configuringAllowed = true;

            InitializeComponent();

            // The decorators must be created after InitializeComponent, because the combo boxes
            // are null until it runs.
            _decoratorFadeTime = new ZentevikStatusDecorator(cboFastFadeTime);
            _decoratorFadeTime2 = new ZentevikStatusDecorator(cboFastFadeTime2);
            _decoratorFadeTime3 = new ZentevikStatusDecorator(cboFastFadeTimeMC2);
            _decoratorDimCurve = new ZentevikStatusDecorator(cboDimmingCurve);
            _decoratorDimCurve2 = new ZentevikStatusDecorator(cboDimmingCurve2);
            _decoratorDimCurve3 = new ZentevikStatusDecorator(cboDimmingCurveMC2);
        }
    }
}
