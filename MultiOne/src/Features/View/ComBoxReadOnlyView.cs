using System.Windows.Forms;
using FeatureComBox;
using LordeMex.Features;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Read-only ComBox identification page: shows the values the view model read from the
    /// device; nothing is written back, so no privileges are needed.
    /// </summary>
    internal class ComBoxReadOnlyView : ViewBase
    {
        private readonly ComBoxReadOnlyViewModel _viewModel;

        private readonly ZentevikComBoxReadOnlyControl _control;

        internal ComBoxReadOnlyView(ComBoxReadOnlyViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _control = new ZentevikComBoxReadOnlyControl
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
            _control.SetCtcId(_viewModel.CtcId.Value);
            _control.SetCommercialDesignation10Nc(_viewModel.CommercialDesignation10Nc.Value);
            _control.SetCommercialDesignationLlc(_viewModel.CommercialDesignationLlc.Value);
            _control.SetSwVersion(_viewModel.SwVersion.Value);
            _control.SetModemHwSwVersion(_viewModel.ModemHwSwVersion.Value);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "ComBoxReadOnlyView";
            ResumeLayout(false);
        }
    }
}
