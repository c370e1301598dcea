using System.Windows.Forms;
using FeaturePowerBox;
using LordeMex.Features;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Read-only panel showing the power box identification read from the device: serial
    /// number, commercial designations and software version. Nothing is edited here, so the view
    /// takes no privileges and writes nothing back.
    /// </summary>
    internal class PowerBoxView : ViewBase
    {
        private readonly PowerBoxViewModel _viewModel;

        private readonly ZentevikPowerBoxControl _control;

        internal PowerBoxView(PowerBoxViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _control = new ZentevikPowerBoxControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();
        }

        protected override bool DisposeControls()
        {
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.SetSerialNumber(_viewModel.SerialNumber.Value);
            _control.SetCommercialDesignation10Nc(_viewModel.CommercialDesignation10Nc.Value);
            _control.SetCommercialDesignationLlc(_viewModel.CommercialDesignationLlc.Value);
            _control.SetSwVersion(_viewModel.SwVersion.Value);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "PowerBoxView";
            ResumeLayout(false);
        }
    }
}
