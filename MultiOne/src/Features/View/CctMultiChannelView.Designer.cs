namespace MultiOne.Features.View
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using LordeMex.Features;
    using FeatureCctMultiChannel;
    using PrivilegesWrapper;

    /// <summary>
    /// CCT Multi Channel View class
    /// </summary>
    internal class CctMultiChannelView : ViewBase
    {
        /// <summary>
        /// CCT Multi Channel View model
        /// </summary>
        private readonly CctMultiChannelViewModel _viewModel;

        /// <summary>
        /// Privilege Adapter of View
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// The CCT Multi Channel Control
        /// </summary>
        private readonly ZentevikCctMultiChannelControl _control;

        /// <summary>
        /// CCT Multi Channel Constructor
        /// </summary>
        /// <param name="viewModel">ViewModel Object</param>
        /// <param name="privileges">Privilege Adapter of View</param>
        internal CctMultiChannelView(CctMultiChannelViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();

            _control = new ZentevikCctMultiChannelControl
            {
                Dock = System.Windows.Forms.DockStyle.Fill
            };

            Controls.Add(_control);

            SetMinMaxValues();
            PutValuesInView();
            InitializePrivileges();
            SubscribeEvents();
        }

        /// <summary>
        /// Un-subscribe events of graphical controls
        /// </summary>
        /// <returns>True, if success</returns>
        protected override bool DisposeControls()
        {
            _control.MinCctValueChanged -= ControlMinCctValueChanged;
            _control.MaxCctValueChanged -= ControlMaxCctValueChanged;
            _control.CctValueChanged -= ControlCctValueChanged;
            _control.WarmEfficacyValueChanged -= ControlWarmEfficacyChanged;
            _control.ColdEfficacyValueChanged -= ControlColdEfficacyChanged;
            _control.NumberOfCurvesChanged -= ControlNumberOfCurvesChanged;
            _control.CctCurveChanged -= ControlCctCurvesValues;
            return true;
        }

        /// <summary>
        /// Put values in View
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            _control.SuspendEvents();
            _control.MinCctValueInnerMax = _viewModel.MaxCctValue.Value;
            _control.MinCctValue = _viewModel.MinCctValue.Value;
            _control.MaxCctValueInnerMin = _viewModel.MinCctValue.Value;
            _control.MaxCctValue = _viewModel.MaxCctValue.Value;
            _control.CctValueInnerMin = _viewModel.CctValue.Min;
            _control.CctValueInnerMax = _viewModel.CctValue.Max;
            _control.CctValue = _viewModel.CctValue.Value;
            _control.WarmEfficacyValue = (int)_viewModel.WarmEfficacy.Value;
            _control.ColdEfficacyValue = (int)_viewModel.ColdEfficacy.Value;
            _control.MinCctValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinCctValue.Status);
            _control.MinCctValueStatusMessage = _viewModel.MinCctValue.StatusMessage;
            _control.MaxCctValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxCctValue.Status);
            _control.MaxCctValueStatusMessage = _viewModel.MaxCctValue.StatusMessage;
            _control.CctValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CctValue.Status);
            _control.CctValueStatusMessage = _viewModel.CctValue.StatusMessage;
            _control.WarmEfficacyValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.WarmEfficacy.Status);
            _control.WarmEfficacyValueStatusMessage = _viewModel.WarmEfficacy.StatusMessage;
            _control.ColdEfficacyValueStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ColdEfficacy.Status);
            _control.ColdEfficacyValueStatusMessage = _viewModel.ColdEfficacy.StatusMessage;
            _control.NumberOfCurvesValue = _viewModel.NumberOfActiveCurves.Value;
            UpdateCurvesValues();
            UpdateStatusAndMessage();
            _control.ResumeEvents();
        }

        /// <summary>
        /// Update Curves Values
        /// </summary>
        private void UpdateCurvesValues()
        {
            _control.CctValueNumeric01 = _viewModel.CctCurves.Parameters[0].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric01 = _viewModel.CctCurves.Parameters[0].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric01 = _viewModel.CctCurves.Parameters[0].ColdPercentageParameter.Value;
            _control.CctValueNumeric02 = _viewModel.CctCurves.Parameters[1].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric02 = _viewModel.CctCurves.Parameters[1].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric02 = _viewModel.CctCurves.Parameters[1].ColdPercentageParameter.Value;
            _control.CctValueNumeric03 = _viewModel.CctCurves.Parameters[2].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric03 = _viewModel.CctCurves.Parameters[2].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric03 = _viewModel.CctCurves.Parameters[2].ColdPercentageParameter.Value;
            _control.CctValueNumeric04 = _viewModel.CctCurves.Parameters[3].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric04 = _viewModel.CctCurves.Parameters[3].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric04 = _viewModel.CctCurves.Parameters[3].ColdPercentageParameter.Value;
            _control.CctValueNumeric05 = _viewModel.CctCurves.Parameters[4].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric05 = _viewModel.CctCurves.Parameters[4].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric05 = _viewModel.CctCurves.Parameters[4].ColdPercentageParameter.Value;
            _control.CctValueNumeric06 = _viewModel.CctCurves.Parameters[5].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric06 = _viewModel.CctCurves.Parameters[5].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric06 = _viewModel.CctCurves.Parameters[5].ColdPercentageParameter.Value;
            _control.CctValueNumeric07 = _viewModel.CctCurves.Parameters[6].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric07 = _viewModel.CctCurves.Parameters[6].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric07 = _viewModel.CctCurves.Parameters[6].ColdPercentageParameter.Value;
            _control.CctValueNumeric08 = _viewModel.CctCurves.Parameters[7].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric08 = _viewModel.CctCurves.Parameters[7].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric08 = _viewModel.CctCurves.Parameters[7].ColdPercentageParameter.Value;
            _control.CctValueNumeric09 = _viewModel.CctCurves.Parameters[8].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric09 = _viewModel.CctCurves.Parameters[8].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric09 = _viewModel.CctCurves.Parameters[8].ColdPercentageParameter.Value;
            _control.CctValueNumeric10 = _viewModel.CctCurves.Parameters[9].CctCurveValueParameter.Value;
            _control.WarmPercentageNumeric10 = _viewModel.CctCurves.Parameters[9].WarmPercentageParameter.Value;
            _control.ColdPercentageNumeric10 = _viewModel.CctCurves.Parameters[9].ColdPercentageParameter.Value;

            if (_viewModel.CctCurves.Parameters.Count > 10)
            {
                _control.CctValueNumeric11 = _viewModel.CctCurves.Parameters[10].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric11 = _viewModel.CctCurves.Parameters[10].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric11 = _viewModel.CctCurves.Parameters[10].ColdPercentageParameter.Value;
                _control.CctValueNumeric12 = _viewModel.CctCurves.Parameters[11].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric12 = _viewModel.CctCurves.Parameters[11].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric12 = _viewModel.CctCurves.Parameters[11].ColdPercentageParameter.Value;
                _control.CctValueNumeric13 = _viewModel.CctCurves.Parameters[12].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric13 = _viewModel.CctCurves.Parameters[12].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric13 = _viewModel.CctCurves.Parameters[12].ColdPercentageParameter.Value;
                _control.CctValueNumeric14 = _viewModel.CctCurves.Parameters[13].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric14 = _viewModel.CctCurves.Parameters[13].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric14 = _viewModel.CctCurves.Parameters[13].ColdPercentageParameter.Value;
                _control.CctValueNumeric15 = _viewModel.CctCurves.Parameters[14].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric15 = _viewModel.CctCurves.Parameters[14].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric15 = _viewModel.CctCurves.Parameters[14].ColdPercentageParameter.Value;
                _control.CctValueNumeric16 = _viewModel.CctCurves.Parameters[15].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric16 = _viewModel.CctCurves.Parameters[15].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric16 = _viewModel.CctCurves.Parameters[15].ColdPercentageParameter.Value;
                _control.CctValueNumeric17 = _viewModel.CctCurves.Parameters[16].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric17 = _viewModel.CctCurves.Parameters[16].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric17 = _viewModel.CctCurves.Parameters[16].ColdPercentageParameter.Value;
                _control.CctValueNumeric18 = _viewModel.CctCurves.Parameters[17].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric18 = _viewModel.CctCurves.Parameters[17].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric18 = _viewModel.CctCurves.Parameters[17].ColdPercentageParameter.Value;
                _control.CctValueNumeric19 = _viewModel.CctCurves.Parameters[18].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric19 = _viewModel.CctCurves.Parameters[18].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric19 = _viewModel.CctCurves.Parameters[18].ColdPercentageParameter.Value;
                _control.CctValueNumeric20 = _viewModel.CctCurves.Parameters[19].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric20 = _viewModel.CctCurves.Parameters[19].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric20 = _viewModel.CctCurves.Parameters[19].ColdPercentageParameter.Value;
                _control.CctValueNumeric21 = _viewModel.CctCurves.Parameters[20].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric21 = _viewModel.CctCurves.Parameters[20].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric21 = _viewModel.CctCurves.Parameters[20].ColdPercentageParameter.Value;
                _control.CctValueNumeric22 = _viewModel.CctCurves.Parameters[21].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric22 = _viewModel.CctCurves.Parameters[21].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric22 = _viewModel.CctCurves.Parameters[21].ColdPercentageParameter.Value;
                _control.CctValueNumeric23 = _viewModel.CctCurves.Parameters[22].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric23 = _viewModel.CctCurves.Parameters[22].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric23 = _viewModel.CctCurves.Parameters[22].ColdPercentageParameter.Value;
                _control.CctValueNumeric24 = _viewModel.CctCurves.Parameters[23].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric24 = _viewModel.CctCurves.Parameters[23].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric24 = _viewModel.CctCurves.Parameters[23].ColdPercentageParameter.Value;
                _control.CctValueNumeric25 = _viewModel.CctCurves.Parameters[24].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric25 = _viewModel.CctCurves.Parameters[24].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric25 = _viewModel.CctCurves.Parameters[24].ColdPercentageParameter.Value;
                _control.CctValueNumeric26 = _viewModel.CctCurves.Parameters[25].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric26 = _viewModel.CctCurves.Parameters[25].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric26 = _viewModel.CctCurves.Parameters[25].ColdPercentageParameter.Value;
                _control.CctValueNumeric27 = _viewModel.CctCurves.Parameters[26].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric27 = _viewModel.CctCurves.Parameters[26].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric27 = _viewModel.CctCurves.Parameters[26].ColdPercentageParameter.Value;
                _control.CctValueNumeric28 = _viewModel.CctCurves.Parameters[27].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric28 = _viewModel.CctCurves.Parameters[27].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric28 = _viewModel.CctCurves.Parameters[27].ColdPercentageParameter.Value;
                _control.CctValueNumeric29 = _viewModel.CctCurves.Parameters[28].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric29 = _viewModel.CctCurves.Parameters[28].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric29 = _viewModel.CctCurves.Parameters[28].ColdPercentageParameter.Value;
                _control.CctValueNumeric30 = _viewModel.CctCurves.Parameters[29].CctCurveValueParameter.Value;
                _control.WarmPercentageNumeric30 = _viewModel.CctCurves.Parameters[29].WarmPercentageParameter.Value;
                _control.ColdPercentageNumeric30 = _viewModel.CctCurves.Parameters[29].ColdPercentageParameter.Value;
            }

        }

        /// <summary>
        /// Update Status and Message of Curve values
        /// </summary>
        private void UpdateStatusAndMessage()
        {
            List<CctValuesStatus> cctValuesStatus = new List<CctValuesStatus>();
            List<CctValuesStatusMessage> cctValuesStatusMessage = new List<CctValuesStatusMessage>();

            foreach (var curveValue in _viewModel.CctCurves.Parameters)
            {
                cctValuesStatus.Add(new CctValuesStatus(
                    ViewUtility.ParameterStatusToBorderStatus(curveValue.CctCurveValueParameter.Status),
                    ViewUtility.ParameterStatusToBorderStatus(curveValue.WarmPercentageParameter.Status),
                    ViewUtility.ParameterStatusToBorderStatus(curveValue.ColdPercentageParameter.Status)));

                cctValuesStatusMessage.Add(new CctValuesStatusMessage(
                    curveValue.CctCurveValueParameter.StatusMessage,
                    curveValue.WarmPercentageParameter.StatusMessage,
                    curveValue.ColdPercentageParameter.StatusMessage));
            }

            _control.UpdateCctValuesStatusAndMessage(cctValuesStatus, cctValuesStatusMessage);
        }

        /// <summary>
        /// Set Minimum and Maximum values to min max range controls 
        /// </summary>
        private void SetMinMaxValues()
        {
            _control.SuspendEvents();
            _control.MinimumMinCctValue = _viewModel.MinCctValue.Min;
            _control.MaximumMinCctValue = _viewModel.MinCctValue.Max;
            _control.MinimumMaxCctValue = _viewModel.MaxCctValue.Min;
            _control.MaximumMaxCctValue = _viewModel.MaxCctValue.Max;
            _control.MinimumColdEfficacyValue = (int)_viewModel.ColdEfficacy.Min;
            _control.MaximumColdEfficacyValue = (int)_viewModel.ColdEfficacy.Max;
            _control.MinimumWarmEfficacyValue = (int)_viewModel.WarmEfficacy.Min;
            _control.MaximumWarmEfficacyValue = (int)_viewModel.WarmEfficacy.Max;
            UpdateNumberOfCctCurveValueNumericUpDown();
            UpdateCctCurveValuesNumericUpDown();
            UpdateWarmPercentageValuesNumericUpDown();
            UpdateColdPercentageValuesNumericUpDown();
            _control.ResumeEvents();
        }

        /// <summary>
        /// Update the number of Curve Value Numeric Up Down
        /// </summary>
        private void UpdateNumberOfCctCurveValueNumericUpDown()
        {
            _control.SetNumberOfCctCurveValueNumericUpDown(_viewModel.NumberOfActiveCurves.Min,
                _viewModel.NumberOfActiveCurves.Max);
        }

        /// <summary>
        /// Update Warm Percentage Values
        /// </summary>
        private void UpdateWarmPercentageValuesNumericUpDown()
        {
            _control.SetWarmPercentageNumericUpDown(_viewModel.CctCurves.Parameters.First().WarmPercentageParameter.Min,
                _viewModel.CctCurves.Parameters.First().WarmPercentageParameter.Max);
        }

        /// <summary>
        /// Update Cold Percentage Values
        /// </summary>
        private void UpdateColdPercentageValuesNumericUpDown()
        {
            _control.SetColdPercentageNumericUpDown(_viewModel.CctCurves.Parameters.First().ColdPercentageParameter.Min,
                _viewModel.CctCurves.Parameters.First().ColdPercentageParameter.Max);
        }

        /// <summary>
        /// Update Curve values
        /// </summary>
        private void UpdateCctCurveValuesNumericUpDown()
        {
            _control.SetCctCurveValueNumericUpDown(
                _viewModel.CctCurves.Parameters.First().CctCurveValueParameter.Min,
                _viewModel.CctCurves.Parameters.First().CctCurveValueParameter.Max);
        }

        /// <summary>
        /// Subscribe events of graphical controls
        /// </summary>
        private void SubscribeEvents()
        {
            _control.MinCctValueChanged += ControlMinCctValueChanged;
            _control.MaxCctValueChanged += ControlMaxCctValueChanged;
            _control.CctValueChanged += ControlCctValueChanged;
            _control.WarmEfficacyValueChanged += ControlWarmEfficacyChanged;
            _control.ColdEfficacyValueChanged += ControlColdEfficacyChanged;
            _control.NumberOfCurvesChanged += ControlNumberOfCurvesChanged;
            _control.CctCurveChanged += ControlCctCurvesValues;
        }

        /// <summary>
        /// Initialize Control Privileges
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.ConfiguringAllowed =
                    _privileges.OperationAllowedOnFeature(Feature.CctMultiChannel,
                        FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>
        /// Update Minimum Cct Value from control
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void ControlMinCctValueChanged(object sender, EventArgs e)
        {
            _viewModel.MinCctValue.Value = _control.MinCctValue;
        }

        /// <summary>
        /// Update Maximum Cct Value from control
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void ControlMaxCctValueChanged(object sender, EventArgs e)
        {
            _viewModel.MaxCctValue.Value = _control.MaxCctValue;
        }

        /// <summary>
        /// Update CCT Value from control
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void ControlCctValueChanged(object sender, EventArgs e)
        {
            _viewModel.CctValue.Value = _control.CctValue;
        }

        /// <summary>
        /// Update Warm efficacy value from control
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void ControlWarmEfficacyChanged(object sender, EventArgs e)
        {
            _viewModel.WarmEfficacy.Value = (byte)_control.WarmEfficacyValue;
        }

        /// <summary>
        /// Update Cold efficacy value from control
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void ControlColdEfficacyChanged(object sender, EventArgs e)
        {
            _viewModel.ColdEfficacy.Value = (byte)_control.ColdEfficacyValue;
        }

        /// <summary>
        /// Update Number of curves from control
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void ControlNumberOfCurvesChanged(object sender, EventArgs e)
        {
            _viewModel.NumberOfActiveCurves.Value = _control.NumberOfCurvesValue;
        }

        /// <summary>
        /// Update Cct curve values from Control
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="cctCurveArgs">Cct curve values</param>
        private void ControlCctCurvesValues(object sender, PropertyEventArgs cctCurveArgs)
        {
            switch (cctCurveArgs.Name)
            {
                case "nudCctCurveValue01":
                    _viewModel.CctCurves.Parameters[0].CctCurveValueParameter.Value = _control.CctValueNumeric01;
                    break;
                case "nudCctCurveValue02":
                    _viewModel.CctCurves.Parameters[1].CctCurveValueParameter.Value = _control.CctValueNumeric02;
                    break;
                case "nudCctCurveValue03":
                    _viewModel.CctCurves.Parameters[2].CctCurveValueParameter.Value = _control.CctValueNumeric03;
                    break;
                case "nudCctCurveValue04":
                    _viewModel.CctCurves.Parameters[3].CctCurveValueParameter.Value = _control.CctValueNumeric04;
                    break;
                case "nudCctCurveValue05":
                    _viewModel.CctCurves.Parameters[4].CctCurveValueParameter.Value = _control.CctValueNumeric05;
                    break;
                case "nudCctCurveValue06":
                    _viewModel.CctCurves.Parameters[5].CctCurveValueParameter.Value = _control.CctValueNumeric06;
                    break;
                case "nudCctCurveValue07":
                    _viewModel.CctCurves.Parameters[6].CctCurveValueParameter.Value = _control.CctValueNumeric07;
                    break;
                case "nudCctCurveValue08":
                    _viewModel.CctCurves.Parameters[7].CctCurveValueParameter.Value = _control.CctValueNumeric08;
                    break;
                case "nudCctCurveValue09":
                    _viewModel.CctCurves.Parameters[8].CctCurveValueParameter.Value = _control.CctValueNumeric09;
                    break;
                case "nudCctCurveValue10":
                    _viewModel.CctCurves.Parameters[9].CctCurveValueParameter.Value = _control.CctValueNumeric10;
                    break;
                case "nudCctCurveValue11":
                    _viewModel.CctCurves.Parameters[10].CctCurveValueParameter.Value = _control.CctValueNumeric11;
                    break;
                case "nudCctCurveValue12":
                    _viewModel.CctCurves.Parameters[11].CctCurveValueParameter.Value = _control.CctValueNumeric12;
                    break;
                case "nudCctCurveValue13":
                    _viewModel.CctCurves.Parameters[12].CctCurveValueParameter.Value = _control.CctValueNumeric13;
                    break;
                case "nudCctCurveValue14":
                    _viewModel.CctCurves.Parameters[13].CctCurveValueParameter.Value = _control.CctValueNumeric14;
                    break;
                case "nudCctCurveValue15":
                    _viewModel.CctCurves.Parameters[14].CctCurveValueParameter.Value = _control.CctValueNumeric15;
                    break;
                case "nudCctCurveValue16":
                    _viewModel.CctCurves.Parameters[15].CctCurveValueParameter.Value = _control.CctValueNumeric16;
                    break;
                case "nudCctCurveValue17":
                    _viewModel.CctCurves.Parameters[16].CctCurveValueParameter.Value = _control.CctValueNumeric17;
                    break;
                case "nudCctCurveValue18":
                    _viewModel.CctCurves.Parameters[17].CctCurveValueParameter.Value = _control.CctValueNumeric18;
                    break;
                case "nudCctCurveValue19":
                    _viewModel.CctCurves.Parameters[18].CctCurveValueParameter.Value = _control.CctValueNumeric19;
                    break;
                case "nudCctCurveValue20":
                    _viewModel.CctCurves.Parameters[19].CctCurveValueParameter.Value = _control.CctValueNumeric20;
                    break;
                case "nudCctCurveValue21":
                    _viewModel.CctCurves.Parameters[20].CctCurveValueParameter.Value = _control.CctValueNumeric21;
                    break;
                case "nudCctCurveValue22":
                    _viewModel.CctCurves.Parameters[21].CctCurveValueParameter.Value = _control.CctValueNumeric22;
                    break;
                case "nudCctCurveValue23":
                    _viewModel.CctCurves.Parameters[22].CctCurveValueParameter.Value = _control.CctValueNumeric23;
                    break;
                case "nudCctCurveValue24":
                    _viewModel.CctCurves.Parameters[23].CctCurveValueParameter.Value = _control.CctValueNumeric24;
                    break;
                case "nudCctCurveValue25":
                    _viewModel.CctCurves.Parameters[24].CctCurveValueParameter.Value = _control.CctValueNumeric25;
                    break;
                case "nudCctCurveValue26":
                    _viewModel.CctCurves.Parameters[25].CctCurveValueParameter.Value = _control.CctValueNumeric26;
                    break;
                case "nudCctCurveValue27":
                    _viewModel.CctCurves.Parameters[26].CctCurveValueParameter.Value = _control.CctValueNumeric27;
                    break;
                case "nudCctCurveValue28":
                    _viewModel.CctCurves.Parameters[27].CctCurveValueParameter.Value = _control.CctValueNumeric28;
                    break;
                case "nudCctCurveValue29":
                    _viewModel.CctCurves.Parameters[28].CctCurveValueParameter.Value = _control.CctValueNumeric29;
                    break;
                case "nudCctCurveValue30":
                    _viewModel.CctCurves.Parameters[29].CctCurveValueParameter.Value = _control.CctValueNumeric30;
                    break;
                case "nudWarmValue01":
                    _viewModel.CctCurves.Parameters[0].WarmPercentageParameter.Value = _control.WarmPercentageNumeric01;
                    break;
                case "nudWarmValue02":
                    _viewModel.CctCurves.Parameters[1].WarmPercentageParameter.Value = _control.WarmPercentageNumeric02;
                    break;
                case "nudWarmValue03":
                    _viewModel.CctCurves.Parameters[2].WarmPercentageParameter.Value = _control.WarmPercentageNumeric03;
                    break;
                case "nudWarmValue04":
                    _viewModel.CctCurves.Parameters[3].WarmPercentageParameter.Value = _control.WarmPercentageNumeric04;
                    break;
                case "nudWarmValue05":
                    _viewModel.CctCurves.Parameters[4].WarmPercentageParameter.Value = _control.WarmPercentageNumeric05;
                    break;
                case "nudWarmValue06":
                    _viewModel.CctCurves.Parameters[5].WarmPercentageParameter.Value = _control.WarmPercentageNumeric06;
                    break;
                case "nudWarmValue07":
                    _viewModel.CctCurves.Parameters[6].WarmPercentageParameter.Value = _control.WarmPercentageNumeric07;
                    break;
                case "nudWarmValue08":
                    _viewModel.CctCurves.Parameters[7].WarmPercentageParameter.Value = _control.WarmPercentageNumeric08;
                    break;
                case "nudWarmValue09":
                    _viewModel.CctCurves.Parameters[8].WarmPercentageParameter.Value = _control.WarmPercentageNumeric09;
                    break;
                case "nudWarmValue10":
                    _viewModel.CctCurves.Parameters[9].WarmPercentageParameter.Value = _control.WarmPercentageNumeric10;
                    break;
                case "nudWarmValue11":
                    _viewModel.CctCurves.Parameters[10].WarmPercentageParameter.Value = _control.WarmPercentageNumeric11;
                    break;
                case "nudWarmValue12":
                    _viewModel.CctCurves.Parameters[11].WarmPercentageParameter.Value = _control.WarmPercentageNumeric12;
                    break;
                case "nudWarmValue13":
                    _viewModel.CctCurves.Parameters[12].WarmPercentageParameter.Value = _control.WarmPercentageNumeric13;
                    break;
                case "nudWarmValue14":
                    _viewModel.CctCurves.Parameters[13].WarmPercentageParameter.Value = _control.WarmPercentageNumeric14;
                    break;
                case "nudWarmValue15":
                    _viewModel.CctCurves.Parameters[14].WarmPercentageParameter.Value = _control.WarmPercentageNumeric15;
                    break;
                case "nudWarmValue16":
                    _viewModel.CctCurves.Parameters[15].WarmPercentageParameter.Value = _control.WarmPercentageNumeric16;
                    break;
                case "nudWarmValue17":
                    _viewModel.CctCurves.Parameters[16].WarmPercentageParameter.Value = _control.WarmPercentageNumeric17;
                    break;
                case "nudWarmValue18":
                    _viewModel.CctCurves.Parameters[17].WarmPercentageParameter.Value = _control.WarmPercentageNumeric18;
                    break;
                case "nudWarmValue19":
                    _viewModel.CctCurves.Parameters[18].WarmPercentageParameter.Value = _control.WarmPercentageNumeric19;
                    break;
                case "nudWarmValue20":
                    _viewModel.CctCurves.Parameters[19].WarmPercentageParameter.Value = _control.WarmPercentageNumeric20;
                    break;
                case "nudWarmValue21":
                    _viewModel.CctCurves.Parameters[20].WarmPercentageParameter.Value = _control.WarmPercentageNumeric21;
                    break;
                case "nudWarmValue22":
                    _viewModel.CctCurves.Parameters[21].WarmPercentageParameter.Value = _control.WarmPercentageNumeric22;
                    break;
                case "nudWarmValue23":
                    _viewModel.CctCurves.Parameters[22].WarmPercentageParameter.Value = _control.WarmPercentageNumeric23;
                    break;
                case "nudWarmValue24":
                    _viewModel.CctCurves.Parameters[23].WarmPercentageParameter.Value = _control.WarmPercentageNumeric24;
                    break;
                case "nudWarmValue25":
                    _viewModel.CctCurves.Parameters[24].WarmPercentageParameter.Value = _control.WarmPercentageNumeric25;
                    break;
                case "nudWarmValue26":
                    _viewModel.CctCurves.Parameters[25].WarmPercentageParameter.Value = _control.WarmPercentageNumeric26;
                    break;
                case "nudWarmValue27":
                    _viewModel.CctCurves.Parameters[26].WarmPercentageParameter.Value = _control.WarmPercentageNumeric27;
                    break;
                case "nudWarmValue28":
                    _viewModel.CctCurves.Parameters[27].WarmPercentageParameter.Value = _control.WarmPercentageNumeric28;
                    break;
                case "nudWarmValue29":
                    _viewModel.CctCurves.Parameters[28].WarmPercentageParameter.Value = _control.WarmPercentageNumeric29;
                    break;
                case "nudWarmValue30":
                    _viewModel.CctCurves.Parameters[29].WarmPercentageParameter.Value = _control.WarmPercentageNumeric30;
                    break;
                case "nudColdValue01":
                    _viewModel.CctCurves.Parameters[0].ColdPercentageParameter.Value = _control.ColdPercentageNumeric01;
                    break;
                case "nudColdValue02":
                    _viewModel.CctCurves.Parameters[1].ColdPercentageParameter.Value = _control.ColdPercentageNumeric02;
                    break;
                case "nudColdValue03":
                    _viewModel.CctCurves.Parameters[2].ColdPercentageParameter.Value = _control.ColdPercentageNumeric03;
                    break;
                case "nudColdValue04":
                    _viewModel.CctCurves.Parameters[3].ColdPercentageParameter.Value = _control.ColdPercentageNumeric04;
                    break;
                case "nudColdValue05":
                    _viewModel.CctCurves.Parameters[4].ColdPercentageParameter.Value = _control.ColdPercentageNumeric05;
                    break;
                case "nudColdValue06":
                    _viewModel.CctCurves.Parameters[5].ColdPercentageParameter.Value = _control.ColdPercentageNumeric06;
                    break;
                case "nudColdValue07":
                    _viewModel.CctCurves.Parameters[6].ColdPercentageParameter.Value = _control.ColdPercentageNumeric07;
                    break;
                case "nudColdValue08":
                    _viewModel.CctCurves.Parameters[7].ColdPercentageParameter.Value = _control.ColdPercentageNumeric08;
                    break;
                case "nudColdValue09":
                    _viewModel.CctCurves.Parameters[8].ColdPercentageParameter.Value = _control.ColdPercentageNumeric09;
                    break;
                case "nudColdValue10":
                    _viewModel.CctCurves.Parameters[9].ColdPercentageParameter.Value = _control.ColdPercentageNumeric10;
                    break;
                case "nudColdValue11":
                    _viewModel.CctCurves.Parameters[10].ColdPercentageParameter.Value = _control.ColdPercentageNumeric11;
                    break;
                case "nudColdValue12":
                    _viewModel.CctCurves.Parameters[11].ColdPercentageParameter.Value = _control.ColdPercentageNumeric12;
                    break;
                case "nudColdValue13":
                    _viewModel.CctCurves.Parameters[12].ColdPercentageParameter.Value = _control.ColdPercentageNumeric13;
                    break;
                case "nudColdValue14":
                    _viewModel.CctCurves.Parameters[13].ColdPercentageParameter.Value = _control.ColdPercentageNumeric14;
                    break;
                case "nudColdValue15":
                    _viewModel.CctCurves.Parameters[14].ColdPercentageParameter.Value = _control.ColdPercentageNumeric15;
                    break;
                case "nudColdValue16":
                    _viewModel.CctCurves.Parameters[15].ColdPercentageParameter.Value = _control.ColdPercentageNumeric16;
                    break;
                case "nudColdValue17":
                    _viewModel.CctCurves.Parameters[16].ColdPercentageParameter.Value = _control.ColdPercentageNumeric17;
                    break;
                case "nudColdValue18":
                    _viewModel.CctCurves.Parameters[17].ColdPercentageParameter.Value = _control.ColdPercentageNumeric18;
                    break;
                case "nudColdValue19":
                    _viewModel.CctCurves.Parameters[18].ColdPercentageParameter.Value = _control.ColdPercentageNumeric19;
                    break;
                case "nudColdValue20":
                    _viewModel.CctCurves.Parameters[19].ColdPercentageParameter.Value = _control.ColdPercentageNumeric20;
                    break;
                case "nudColdValue21":
                    _viewModel.CctCurves.Parameters[20].ColdPercentageParameter.Value = _control.ColdPercentageNumeric21;
                    break;
                case "nudColdValue22":
                    _viewModel.CctCurves.Parameters[21].ColdPercentageParameter.Value = _control.ColdPercentageNumeric22;
                    break;
                case "nudColdValue23":
                    _viewModel.CctCurves.Parameters[22].ColdPercentageParameter.Value = _control.ColdPercentageNumeric23;
                    break;
                case "nudColdValue24":
                    _viewModel.CctCurves.Parameters[23].ColdPercentageParameter.Value = _control.ColdPercentageNumeric24;
                    break;
                case "nudColdValue25":
                    _viewModel.CctCurves.Parameters[24].ColdPercentageParameter.Value = _control.ColdPercentageNumeric25;
                    break;
                case "nudColdValue26":
                    _viewModel.CctCurves.Parameters[25].ColdPercentageParameter.Value = _control.ColdPercentageNumeric26;
                    break;
                case "nudColdValue27":
                    _viewModel.CctCurves.Parameters[26].ColdPercentageParameter.Value = _control.ColdPercentageNumeric27;
                    break;
                case "nudColdValue28":
                    _viewModel.CctCurves.Parameters[27].ColdPercentageParameter.Value = _control.ColdPercentageNumeric28;
                    break;
                case "nudColdValue29":
                    _viewModel.CctCurves.Parameters[28].ColdPercentageParameter.Value = _control.ColdPercentageNumeric29;
                    break;
                case "nudColdValue30":
                    _viewModel.CctCurves.Parameters[29].ColdPercentageParameter.Value = _control.ColdPercentageNumeric30;
                    break;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CctMultiChannelView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "CctMultiChannelView";
            this.Size = new System.Drawing.Size(208, 153);
            this.ResumeLayout(false);
        }
    }
}
