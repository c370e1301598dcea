using System;
using System.Windows.Forms;
using FeatureDaliPowerSupply;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for switching the DALI power supply on or off; the view model holds no other
    /// setting than whether the feature is enabled.
    /// </summary>
    internal class DaliPowerSupplyView : ViewBase
    {
        private readonly DaliPowerSupplyViewModel _viewModel;

        private readonly ZentevikDaliPowerSupplyControl _control;

        /// <summary>
        /// PrivilegesWrapper.Feature names no DaliPowerSupply entry, so the licence has nothing to
        /// decide for this view and the privileges are not consulted.
        /// </summary>
        internal DaliPowerSupplyView(DaliPowerSupplyViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _control = new ZentevikDaliPowerSupplyControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();

            // Attached after the initial fill, so setting the value does not echo back into the
            // view model.
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _viewModel.FeatureEnabledChanged += ViewModelFeatureEnabledChanged;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= ViewModelFeatureEnabledChanged;
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
        }

        private void ViewModelFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (Created)
            {
                Threading.ExecuteAction(PutValuesInView, this);
            }
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            // The view model ignores a value equal to its own, so the refresh that a view model
            // change causes is not written back as a new change.
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "DaliPowerSupplyView";
            ResumeLayout(false);
        }
    }
}
