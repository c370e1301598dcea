using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the settings of one ActiLume mode, with its groups and linking values.
    /// The ActiLume LordeMex controls do not build, so the view holds a table of LordeMex widgets
    /// itself.
    /// </summary>
    internal class ActiLumeModeView : ViewBase
    {
        private readonly ActiLumeModeViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ActiLumeParameterTable _table = new ActiLumeParameterTable();

        internal ActiLumeModeView(ActiLumeModeViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            Controls.Add(_table);
            PutValuesInView();
        }

        protected override bool DisposeControls()
        {
            _table.DetachWidgets();
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            SetUpdateState(true);
            // A view model copy brings new group parameters; their rows are built again.
            if (!_table.ShowsGroups(Groups()))
            {
                _table.ClearRows(Groups());
                AddRows();
            }
            _table.PutValues();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        /// <summary>
        /// The group parameters the rows are built from.
        /// </summary>
        private IEnumerable<Parameter> Groups()
        {
            return _viewModel.GroupData.Parameters.Cast<Parameter>()
                .Concat(_viewModel.ModeBasedLinkingValues.Parameters)
                .Concat(_viewModel.GroupBasedLinkingValues.Parameters);
        }

        private void AddRows()
        {
            _table.AddRow("Hold timer", _viewModel.HoldTimer);
            _table.AddRow("Prolong timer", _viewModel.ProlongTimer);
            _table.AddRow("Smart timer", _viewModel.SmartTimer);
            _table.AddRow("Grace timer", _viewModel.GraceTimer);
            _table.AddRow("Light status", _viewModel.LightStatus);
            _table.AddRow("Prolong time background level", _viewModel.ProlongTimeBackgroundLevel);
            _table.AddRow("Grace fading", _viewModel.GraceFading);
            _table.AddRow("Retention time", _viewModel.RetentionTime);
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters)
            {
                _table.AddRow("Group " + number + ": Occupancy mode", group.OccupancyMode);
                _table.AddRow("Group " + number + ": Daylight offset", group.DaylightOffset);
                _table.AddRow("Group " + number + ": Daylight override", group.DaylightOverride);
                _table.AddRow("Group " + number + ": Daylight switching", group.DaylightSwitching);
                _table.AddRow("Group " + number + ": Daylight regulation", group.DaylightRegulation);
                _table.AddRow("Group " + number + ": Activate daylight regulation", group.ActivateDaylightRegulation);
                number++;
            }
            for (var index = 0; index < _viewModel.ModeBasedLinkingValues.Parameters.Count; index++)
            {
                var mode = "Mode " + (index + 1);
                _table.AddRow("Mode based linking, " + mode, _viewModel.ModeBasedLinkingValues.Parameters[index]);
            }
            for (var index = 0; index < _viewModel.GroupBasedLinkingValues.Parameters.Count; index++)
            {
                _table.AddRow("Group based linking, group " + (index + 1), _viewModel.GroupBasedLinkingValues.Parameters[index]);
            }
            _table.SetConfiguringAllowed(_privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify));
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "ActiLumeModeView";
            ResumeLayout(false);
        }
    }
}
