using System;
using System.Linq;
using System.Windows.Forms;
using FeatureFenraraIndoor;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the FENRARA indoor settings: enabled, the LED light engines option, the NTC
    /// (resistance and beta) and the schedule of start dim, stop dim, turn off and dim level, all
    /// bound to view model parameters.
    /// </summary>
    internal class FENRARAIndoorView : ViewBase
    {
        private readonly FENRARAIndoorViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// The feature whose privileges gate the control; views of derived view models pass their
        /// own.
        /// </summary>
        private readonly Feature _privilegeFeature;

        private ZentevikFenraraControl _control;

        internal FENRARAIndoorView(FENRARAIndoorViewModel viewModel, IPrivilegesAdapter privileges)
            : this(viewModel, privileges, Feature.FenraraIndoor)
        {
        }

        protected FENRARAIndoorView(FENRARAIndoorViewModel viewModel, IPrivilegesAdapter privileges, Feature privilegeFeature)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            _privilegeFeature = privilegeFeature;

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
                _control.ResistanceChanged -= ControlResistanceChanged;
                _control.LedLightEnginesChanged -= ControlLedLightEnginesChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspendEvents();

            _control.HasEnabled = _viewModel.HasEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.HasLedLightEngines = _viewModel.HasLedLightEngines;
            _control.LedLightEnginesEnabled = _viewModel.LightEnginesEnabled.Value;
            _control.HasTurnOffValue = _viewModel.HasTurnOffPoint.Value;
            // The schedule holds resistances; the temperature window and distance bound the graph.
            _control.DimValuesUnit = FenraraValuesUnit.Ohm;
            _control.MinTemp = FENRARAIndoorViewModelData.MIN_TEMP;
            _control.MaxTemp = FENRARAIndoorViewModelData.MAX_TEMP;
            _control.MinDimLevel = _viewModel.Schedule.DimLevel.Min;
            _control.MinValuesDelta = _viewModel.MinValueDistance.Value;

            // The resistances go in before the selection, so the selected one is in the list.
            var resistances = _viewModel.AvailableResistances
                .Select(r => new Resistance(_viewModel.GetDisplayableResistanceName(r.Name), r.BetaValue, r.ResistanceValue, r.ReadOnly, r.SeriesResistor))
                .ToList();
            _control.AvailableResistances = resistances;
            if (_viewModel.SelectedResistanceIndex.Value >= 0 && _viewModel.SelectedResistanceIndex.Value < resistances.Count)
            {
                _control.SelectedResistance = resistances[_viewModel.SelectedResistanceIndex.Value];
            }
            _control.SetResistanceStatus(new ValuesStatus(_viewModel.ResistanceValue.StatusMessage, _viewModel.ResistanceValue.Status.ParameterStatusToBorderStatus()));

            var schedule = _viewModel.Schedule;
            _control.Values = new FenraraValues(schedule.RStartDim.Value, schedule.RStopDim.Value, schedule.RTurnOff.Value, schedule.DimLevel.Value);
            _control.SetValuesStatus(new ValuesStatus(schedule.StatusMessage, schedule.Status.ParameterStatusToBorderStatus()));
            _control.DimLevelValueStatusMessage = schedule.DimLevel.StatusMessage;

            _control.ResumeEvents();
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikFenraraControl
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
            _control.ResistanceChanged += ControlResistanceChanged;
            _control.LedLightEnginesChanged += ControlLedLightEnginesChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(_privilegeFeature, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(_privilegeFeature, FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlLedLightEnginesChanged(object sender, EventArgs e)
        {
            _viewModel.LightEnginesEnabled.Value = _control.LedLightEnginesEnabled;
        }

        /// <summary>
        /// One event covers the four schedule values, so all are written back.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs e)
        {
            var values = _control.Values;
            _viewModel.Schedule.RStartDim.Value = values.StartDim;
            _viewModel.Schedule.RStopDim.Value = values.StopDim;
            _viewModel.Schedule.RTurnOff.Value = values.TurnOff;
            _viewModel.Schedule.DimLevel.Value = values.DimLevel;
        }

        /// <summary>
        /// The selection is found back by its name; an editable (custom) entry also carries its
        /// beta and resistance values.
        /// </summary>
        private void ControlResistanceChanged(object sender, EventArgs e)
        {
            var selected = _control.SelectedResistance;
            var index = _viewModel.AvailableResistances.FindIndex(r => _viewModel.GetDisplayableResistanceName(r.Name) == selected.Name);
            if (index < 0)
            {
                return;
            }

            if (!selected.ReadOnly)
            {
                _viewModel.BetaValue.Value = selected.BetaValue;
                _viewModel.ResistanceValue.Value = selected.ResistanceValue;
            }
            _viewModel.SelectedResistanceIndex.Value = index;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FENRARAIndoorView";
            ResumeLayout(false);
        }
    }
}
