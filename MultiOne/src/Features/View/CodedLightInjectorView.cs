using System;
using System.Windows.Forms;
using FeatureCodedLightInjector;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the coded light injector: ZentevikCodedLightInjectorControl over the view
    /// model's enable switch, CRC and random data switches, CRC preload value, IMI, IPI, symbol
    /// rate, modulation depth, absolute/relative mode, data length and coded light data.
    /// </summary>
    internal class CodedLightInjectorView : ViewBase
    {
        private readonly CodedLightInjectorViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCodedLightInjectorControl _control;

        /// <summary>
        /// True while the values are copied into the control, so those changes are not written back.
        /// </summary>
        private bool _updating;

        internal CodedLightInjectorView(CodedLightInjectorViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_control == null)
            {
                return false;
            }

            _control.FeatureEnabledChanged -= ControlEnableChanged;
            _control.UseCrcChanged -= ControlUseCrcChanged;
            _control.UseRandomDataChanged -= ControlUseRandomDataChanged;
            _control.CrcPreloadValueChanged -= ControlCrcPreloadValueChanged;
            _control.ImiChanged -= ControlImiChanged;
            _control.IpiChanged -= ControlIpiChanged;
            _control.SymbolRateChanged -= ControlSymbolRateChanged;
            _control.ModulationDepthChanged -= ControlModulationDepthChanged;
            _control.AbsRelChanged -= ControlAbsRelChanged;
            _control.DataLengthChanged -= ControlDataLengthChanged;
            _control.CodedLightDataChanged -= ControlCodedLightDataChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _updating = true;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.UseCrc = _viewModel.UseCrc.Value;
            _control.UseCrcStatus = _viewModel.UseCrc.Status.ParameterStatusToBorderStatus();
            _control.UseCrcStatusMessage = _viewModel.UseCrc.StatusMessage;
            _control.UseRandomData = _viewModel.UseRandomData.Value;
            _control.UseRandomDataStatus = _viewModel.UseRandomData.Status.ParameterStatusToBorderStatus();
            _control.UseRandomDataStatusMessage = _viewModel.UseRandomData.StatusMessage;
            _control.CrcPreloadValue = _viewModel.CrcPreloadValue.Value;
            _control.CrcPreloadValueStatus = _viewModel.CrcPreloadValue.Status.ParameterStatusToBorderStatus();
            _control.CrcPreloadValueStatusMessage = _viewModel.CrcPreloadValue.StatusMessage;
            // The ranges go in before the values, so the sliders take the values.
            _control.InitializeLimits(_viewModel.Imi.Min, _viewModel.Imi.Max, _viewModel.Ipi.Min, _viewModel.Ipi.Max,
                _viewModel.SymbolRate.Min, _viewModel.SymbolRate.Max, _viewModel.ModulationDepth.Min, _viewModel.ModulationDepth.Max);
            _control.Imi = _viewModel.Imi.Value;
            _control.ImiStatus = _viewModel.Imi.Status.ParameterStatusToBorderStatus();
            _control.Ipi = _viewModel.Ipi.Value;
            _control.IpiStatus = _viewModel.Ipi.Status.ParameterStatusToBorderStatus();
            _control.SymbolRate = _viewModel.SymbolRate.Value;
            _control.SymbolRateStatus = _viewModel.SymbolRate.Status.ParameterStatusToBorderStatus();
            _control.ModulationDepth = _viewModel.ModulationDepth.Value;
            _control.ModulationDepthStatus = _viewModel.ModulationDepth.Status.ParameterStatusToBorderStatus();
            _control.AbsoluteRelative = _viewModel.AbsRel.Value;
            _control.AbsoluteRelativeStatusMessage = _viewModel.AbsRel.StatusMessage;
            _control.DataLength = _viewModel.DataLength.Value;
            _control.DataLengthStatus = _viewModel.DataLength.Status.ParameterStatusToBorderStatus();
            _control.DataLengthStatusMessage = _viewModel.DataLength.StatusMessage;
            _control.CodedLightData = _viewModel.CodedLightData.Value;
            _control.CodedLightDataStatus = _viewModel.CodedLightData.Status.ParameterStatusToBorderStatus();
            _updating = false;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikCodedLightInjectorControl { Dock = DockStyle.Top };
            _control.DataLengthConfigurations(CodedLightInjectorViewModelDefaults.DataLength.Keys);
            Controls.Add(_control);

            PutValuesInView();

            // Both rights are asked once; the licence does not change while the screen is open.
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.CodedLightInjector, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.CodedLightInjector, FeatureOperation.ConfigurationModify);

            _control.FeatureEnabledChanged += ControlEnableChanged;
            _control.UseCrcChanged += ControlUseCrcChanged;
            _control.UseRandomDataChanged += ControlUseRandomDataChanged;
            _control.CrcPreloadValueChanged += ControlCrcPreloadValueChanged;
            _control.ImiChanged += ControlImiChanged;
            _control.IpiChanged += ControlIpiChanged;
            _control.SymbolRateChanged += ControlSymbolRateChanged;
            _control.ModulationDepthChanged += ControlModulationDepthChanged;
            _control.AbsRelChanged += ControlAbsRelChanged;
            _control.DataLengthChanged += ControlDataLengthChanged;
            _control.CodedLightDataChanged += ControlCodedLightDataChanged;
        }

        /// <summary>
        /// Each change in the control writes its own setting back, unless the values are being
        /// copied in.
        /// </summary>
        private void WriteBack(Action write)
        {
            if (!_updating)
            {
                write();
            }
        }

        private void ControlEnableChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.FeatureEnabled = _control.FeatureEnabled);

        private void ControlUseCrcChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.UseCrc.Value = _control.UseCrc);

        private void ControlUseRandomDataChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.UseRandomData.Value = _control.UseRandomData);

        private void ControlCrcPreloadValueChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.CrcPreloadValue.Value = _control.CrcPreloadValue);

        private void ControlImiChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.Imi.Value = (byte)_control.Imi);

        private void ControlIpiChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.Ipi.Value = (byte)_control.Ipi);

        private void ControlSymbolRateChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.SymbolRate.Value = (ushort)_control.SymbolRate);

        private void ControlModulationDepthChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.ModulationDepth.Value = (byte)_control.ModulationDepth);

        private void ControlAbsRelChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.AbsRel.Value = _control.AbsoluteRelative);

        private void ControlDataLengthChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.DataLength.Value = _control.DataLength);

        private void ControlCodedLightDataChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.CodedLightData.Value = _control.CodedLightData);

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "CodedLightInjectorView";
            ResumeLayout(false);
        }
    }
}
