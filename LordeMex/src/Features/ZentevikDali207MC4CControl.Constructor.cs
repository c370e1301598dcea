using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali207MC4CControl : UserControl
    {
        /// <summary>
        /// The four-channel layout is the same for every feature version that uses this control.
        /// </summary>
        public ZentevikDali207MC4CControl(int featureVersion)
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
            _decoratorFadeTime4 = new ZentevikStatusDecorator(cboFastFadeTimeMC4);
            _decoratorDimCurve = new ZentevikStatusDecorator(cboDimmingCurve);
            _decoratorDimCurve2 = new ZentevikStatusDecorator(cboDimmingCurve2);
            _decoratorDimCurve3 = new ZentevikStatusDecorator(cboDimmingCurveMC2);
            _decoratorDimCurve4 = new ZentevikStatusDecorator(cboDimmingCurveMC4);

            // The widget setters use Invoke, which needs a window handle, so values stored before
            // the handle exists are shown once it is created.
            HandleCreated += (sender, e) => OnSomePropertyChanged();
        }

        /// <summary>
        /// Shows the values the setters of this kind store (dimming curve 2, channels 3 and 4, the
        /// fast fade time borders and ConfiguringAllowed). The other properties write their widget
        /// themselves.
        /// </summary>
        private void OnSomePropertyChanged()
        {
            if (!IsHandleCreated) return;

            SetcboDimmingCurve2(_dimmingCurve2);
            SetcboFastFadeTimeMC2(_fastfadeTimeMC3);
            SetcboDimmingCurveMC2(_dimmingCurveMC3);
            SetcboFastFadeTimeMC4(_fastfadeTimeMC4);
            SetcboDimmingCurveMC4(_dimmingCurveMC4);
            SetLayoutEnabled(_configuringAllowed);
            SetcboFastFadeTimeBorder(_fastfadeTimeStatus);
            SetcboFastFadeTime2Border(_fastfadeTimeStatus2);
            SetcboFastFadeTimeMC2Border(_fastfadeTimeStatusMC3);
            SetcboFastFadeTimeMC4Border(_fastfadeTimeStatusMC4);
        }

        /// <summary>
        /// Selects the value in the combo box once its list is bound; a value not in the list
        /// selects the first entry.
        /// </summary>
        private void SetComboBoxPropSafe(ComboBox comboBox, int value)
        {
            if (comboBox.DataSource == null) return;
            Utility.Threading.ExecuteAction(() => SelectValue(comboBox, value), this);
        }
    }
}
