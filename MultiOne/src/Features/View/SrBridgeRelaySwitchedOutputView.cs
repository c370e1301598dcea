/*
 * Binds the relay behaviour option of the SR bridge relay switched output feature. The constructor
 * loads the fixed option list into the control and listens for its change event to write the
 * choice into the view model. It then copies the current value in and applies the configure
 * privilege.
 */
using System;
using System.Windows.Forms;
using FeatureSrBridgeRelaySwitchedOutput;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    internal class SrBridgeRelaySwitchedOutputView : ViewBase
    {
        private readonly SrBridgeRelaySwitchedOutputViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;
        private readonly ZentevikSrBridgeRelaySwitchedOutputControl _control;
        
        internal SrBridgeRelaySwitchedOutputView(SrBridgeRelaySwitchedOutputViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            _privileges = privileges;

            _control = new ZentevikSrBridgeRelaySwitchedOutputControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);
            
            // The options are loaded before PutValuesInView, so the current behaviour is selected
            // from a filled list.
            _control.InitializeRelayBehaviorOptions(SrBridgeRelaySwitchedOutputViewModelDefaults.RelayBehavior);

            _control.ControlOutputChanged += ControlOutputChanged;

            PutValuesInView();
            InitializePrivileges();
        }

        protected sealed override void PutValuesInView()
        {
            _control.FeatureRelayBehavior = _viewModel.RelayBehavior.Value;
        }

        /// <summary>
        /// Detaches the only handler this view attaches and always reports true.
        /// </summary>
        protected override bool DisposeControls()
        {
            _control.ControlOutputChanged -= ControlOutputChanged;
            return true;
        }
        
        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.SrBridgeRelaySwitchedOutput, FeatureOperation.ConfigurationModify);
            }
        }
        
        private void ControlOutputChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.RelayBehavior.Value = _control.FeatureRelayBehavior;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SrBridgeRelaySwitchedOutputView";
            this.ResumeLayout(false);

        }
    }
}
