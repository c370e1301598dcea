using System.Collections.Generic;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the dim level and daylight settings of each group in one ActiLume scene.
    /// The ActiLume LordeMex controls do not build, so the view holds a table of LordeMex widgets
    /// itself.
    /// </summary>
    internal class ActiLumeSceneView : ViewBase
    {
        private readonly ActiLumeSceneViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ActiLumeParameterTable _table = new ActiLumeParameterTable();

        internal ActiLumeSceneView(ActiLumeSceneViewModel viewModel, IPrivilegesAdapter privileges)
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
            return _viewModel.GroupData.Parameters;
        }

        private void AddRows()
        {
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters)
            {
                _table.AddRow("Group " + number + ": Dim level", group.DimLevel);
                _table.AddRow("Group " + number + ": Enable daylight", group.EnableDaylight);
                _table.AddRow("Group " + number + ": Override daylight", group.OverrideDaylight);
                number++;
            }
            _table.SetConfiguringAllowed(_privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify));
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "ActiLumeSceneView";
            ResumeLayout(false);
        }
    }
}
