/*
 * Binds one coded-mains-receiver setting, ControlOutput, between its view model and a
 * ZentevikCodedMainsReceiverControl. PutValuesInView copies the value, its border status and its
 * status message into the control, and the control's ControlOutputChanged event writes the user's
 * choice back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureCodedMainsReceiver;
using FeatureGenerics.ViewModel;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    internal class CodedMainsReceiverView : ViewBase
    {
        private readonly CodedMainsReceiverViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikCodedMainsReceiverControl _control;
        private System.ComponentModel.IContainer components = null;

        internal CodedMainsReceiverView(CodedMainsReceiverViewModel viewModel, IPrivilegesAdapter privileges) : base(
            viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikCodedMainsReceiverControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Attached before the initial PutValuesInView, so any change event the control raises
            // while being filled already reaches ControlOutputChanged.
            _control.ControlOutputChanged += ControlOutputChanged;

            PutValuesInView();
            InitializePrivileges();
        }

        protected override bool DisposeControls()
        {
            _control.ControlOutputChanged -= ControlOutputChanged;
            return true;
        }
        protected sealed override void PutValuesInView()
        {
            _control.ControlOutput = _viewModel.ControlOutput.Value;
            // The parameter status is converted to a border status by ViewUtility for display.
            _control.ControlOuputStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ControlOutput.Status);
            _control.ControlOuputStatusMessage = _viewModel.ControlOutput.StatusMessage;
        }

        private void InitializePrivileges()
        {
            if (_control != null)
            {
                // Only the ConfigurationModify right is read, and it sets the control's
                // ConfiguringAllowed.
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.CodedMainsReceiver,
                    FeatureOperation.ConfigurationModify);
            }
        }

        private void ControlOutputChanged(object sender, EventArgs e)
        {
            // Only the value is written back; status and message reach the control only through
            // PutValuesInView.
            _viewModel.ControlOutput.Value = _control.ControlOutput;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
