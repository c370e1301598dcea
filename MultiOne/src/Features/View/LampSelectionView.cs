using System;
using System.Linq;
using System.Windows.Forms;
using FeatureLampSelection;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for choosing the lamp: the list shows the lamp types the device offers, and the
    /// selection is the view model's SelectedLampIndex.
    /// </summary>
    internal class LampSelectionView : ViewBase
    {
        private readonly LampSelectionViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikLampSelectionControl _control;

        internal LampSelectionView(LampSelectionViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikLampSelectionControl
            {
                Dock = DockStyle.Top
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();

            // Attached after the initial fill, so filling the list does not echo the index back
            // into the view model.
            _control.SelectionChanged += ControlSelectionChanged;
        }

        protected override bool DisposeControls()
        {
            _control.SelectionChanged -= ControlSelectionChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // The list is set before the index, so the index points into the current list.
            _control.Values = _viewModel.SelectableLamps.Parameters.Select(lamp => lamp.Type).ToList();
            _control.SelectedIndex = _viewModel.SelectedLampIndex.Value;
            _control.SelectedIndexStatus = _viewModel.SelectedLampIndex.Status.ParameterStatusToBorderStatus();
            _control.SelectedIndexStatusMessage = _viewModel.SelectedLampIndex.StatusMessage;
        }

        private void InitializePrivileges()
        {
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.LampSelection,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlSelectionChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.SelectedLampIndex.Value = _control.SelectedIndex;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "LampSelectionView";
            ResumeLayout(false);
        }
    }
}
