using System;
using System.Data;
using System.Windows.Forms;
using FeatureFenraraIndoor.Outdoor;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the FENRARA outdoor settings: enabled, the selected resistance and the schedule
    /// of start dim and stop dim temperature and dim level, all bound to view model parameters.
    /// </summary>
    internal class FENRARAOutdoorView : ViewBase
    {
        /// <summary>
        /// Rows of the schedule table, in the order the table control lays them out.
        /// </summary>
        private const int START_DIM_ROW = 0;
        private const int STOP_DIM_ROW = 1;
        private const int DIM_LEVEL_ROW = 2;

        private readonly FENRARAOutdoorViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikFENRARATableControl _control;

        internal FENRARAOutdoorView(FENRARAOutdoorViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            if (_control != null)
            {
                _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
                _control.ValuesChanged -= ControlValuesChanged;
                _control.SelectedResistanceChanged -= ControlSelectedResistanceChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            // The outdoor feature only selects a resistance; it has no beta or resistance entry.
            _control.ShowResistanceChars = false;
            _control.ShowNtcComboBox = true;
            // The items go in before the selection, so the selected value is in the list.
            _control.SetNtcItems(_viewModel.GetAvailableResistances());
            _control.SelectedResistanceValueStatus = _viewModel.SelectedResistance.Status.ParameterStatusToBorderStatus();
            _control.SelectedResistanceValueStatusMessage = _viewModel.SelectedResistance.StatusMessage;
            _control.SelectedResistanceValue = _viewModel.SelectedResistance.Value;

            var schedule = _viewModel.Schedule;
            var values = new DataTable();
            values.Columns.Add("Value", typeof(string));
            values.Columns.Add("Temperature", typeof(int));
            values.Rows.Add(schedule.TempStartDim.ReadableName, schedule.TempStartDim.Value);
            values.Rows.Add(schedule.TempStopDim.ReadableName, schedule.TempStopDim.Value);
            values.Rows.Add(schedule.DimLevel.ReadableName, schedule.DimLevel.Value);
            _control.Values = values;
            _control.ValuesStatus = schedule.Status.ParameterStatusToBorderStatus();
            _control.ValuesStatusMessage = schedule.StatusMessage;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikFENRARATableControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
            _control.SelectedResistanceChanged += ControlSelectedResistanceChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.FenraraOutdoor, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.FenraraOutdoor, FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlSelectedResistanceChanged(object sender, EventArgs e)
        {
            _viewModel.SelectedResistance.Value = _control.SelectedResistanceValue;
        }

        /// <summary>
        /// One event covers the whole schedule table, so all three values are written back.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs e)
        {
            var values = _control.Values;
            _viewModel.Schedule.TempStartDim.Value = Convert.ToInt32(values.Rows[START_DIM_ROW][1]);
            _viewModel.Schedule.TempStopDim.Value = Convert.ToInt32(values.Rows[STOP_DIM_ROW][1]);
            _viewModel.Schedule.DimLevel.Value = Convert.ToInt32(values.Rows[DIM_LEVEL_ROW][1]);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FENRARAOutdoorView";
            ResumeLayout(false);
        }
    }
}
