/*
 * Presents the view model's CALVETOValue as a bounded numeric setting in one control that fills
 * the view. Construction creates the control and copies the minimum, maximum, value and status
 * into it. It then applies the configuration privilege and only afterwards attaches ValueChanged,
 * which writes the control's value back into the view model. When the view model is replaced after
 * the view is created, the update goes through Threading.ExecuteAction. It repeats the same copy
 * with the control's events suspended.
 */
using System;
using System.Linq;
using AlveRia;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;
using Threading = Utility.Threading;

namespace MultiOne.Features.View
{
    internal class CALVETOView : ViewBase
    {
        private readonly CALVETOViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCALVETOControl _control;

        internal CALVETOView(CALVETOViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            // Detaches only when the control was added to this view, using the same check that
            // AddControls uses.
            if (Controls.Contains(_control))
            {
                _control.ValueChanged -= ZentevikCalvetoValueChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            int min = _viewModel.CALVETOValue.Min;
            int max = _viewModel.CALVETOValue.Max;
            int value = _viewModel.CALVETOValue.Value;

            // Minimum and Maximum are set before Value, so a value of 30 arriving with a new range
            // of 20 to 50 meets that range rather than a previous one such as 0 to 10.
            _control.Minimum = min;
            _control.Maximum = max;
            _control.Value = value;
            _control.ValueStatus = _viewModel.CALVETOValue.Status.ParameterStatusToBorderStatus();
            _control.ValueStatusMessage = _viewModel.CALVETOValue.StatusMessage;
        }

        protected override void OnViewModelReplaced(object sender, EventArgs e)
        {
            if (Created)
            {
                Threading.ExecuteAction(UpdateOnViewModelReplaced, this);
            }
        }

        private void UpdateOnViewModelReplaced()
        {
            if (_control != null)
            {
                // Unlike the first fill, this call suspends the control's events, because
                // ValueChanged is already attached by now.
                SetUpdateState(true);
                _control.SuspendEvents();
                PutValuesInView();
                _control.ResumeEvents();
                SetUpdateState(false);
                InvokeViewUpdateCompleted();
            }
        }

        private void AddControls()
        {
            if (Controls.Contains(_control) == false)
            {
                _control = new ZentevikCALVETOControl { Dock = System.Windows.Forms.DockStyle.Fill };
                Controls.Add(_control);
                _control.ShowEnabled = true;
                PutValuesInView();
                InitializePrivileges();
                // Attached last, so assigning the initial values above cannot reach
                // ZentevikCalvetoValueChanged.
                _control.ValueChanged += ZentevikCalvetoValueChanged;
            }
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            // Editing is gated by the ConfigurationModify permission on Feature.AlveRia.
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.AlveRia, FeatureOperation.ConfigurationModify);
        }

        private void ZentevikCalvetoValueChanged(object sender, EventArgs e)
        {
            _viewModel.CALVETOValue.Value = _control.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "CALVETOView";
            Size = new System.Drawing.Size(616, 125);
            ResumeLayout(false);
        }
    }
}
