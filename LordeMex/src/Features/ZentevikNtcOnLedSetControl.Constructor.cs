namespace LordeMex.Features
{
    /// <summary>
    /// The constructor and the enabled state of <see cref="ZentevikNtcOnLedSetControl"/>, which no
    /// piece of the control holds.
    /// </summary>
    public partial class ZentevikNtcOnLedSetControl
    {
        public ZentevikNtcOnLedSetControl()
        {
            // The values exist before the sliders are made, whose change handlers compare them.
            _fenraraValues = new FenraraValues(0, 0, 0, 0);
            InitializeComponent();
            _startDimDecorator = new ZentevikStatusDecorator(sliderStartDim);
            _stopDimDecorator = new ZentevikStatusDecorator(sliderStopDim);
            _dimLevelDecorator = new ZentevikStatusDecorator(sliderDimLevel);
            UpdateEnabledState();
        }

        /// <summary>
        /// The enable checkbox follows <see cref="EnablingAllowed"/>; the sliders and the graph
        /// follow <see cref="ConfiguringAllowed"/> while the feature is enabled.
        /// </summary>
        private void UpdateEnabledState()
        {
            var configurable = _configuringAllowed && chkEnable.Checked;
            chkEnable.Enabled = _enablingAllowed;
            sliderStartDim.Enabled = configurable;
            sliderStopDim.Enabled = configurable;
            sliderDimLevel.Enabled = configurable;
            graphNtcOnLedSet.ConfiguringAllowed = configurable;
        }
    }
}
