using System.Collections.Generic;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the dim level and daylight settings of each group in one ActiLume scene.
    /// </summary>
    internal class ActiLumeSceneView : ActiLumeTableView
    {
        private readonly ActiLumeSceneViewModel _viewModel;

        internal ActiLumeSceneView(ActiLumeSceneViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeSceneView")
        {
            _viewModel = viewModel;

            ShowValues();
        }

        /// <summary>
        /// The group parameters the rows are built from.
        /// </summary>
        protected override IEnumerable<Parameter> Groups()
        {
            return _viewModel.GroupData.Parameters;
        }

        protected override void AddRows()
        {
            var number = 1;
            foreach (var group in _viewModel.GroupData.Parameters)
            {
                Table.AddRow("Group " + number + ": Dim level", group.DimLevel);
                Table.AddRow("Group " + number + ": Enable daylight", group.EnableDaylight);
                Table.AddRow("Group " + number + ": Override daylight", group.OverrideDaylight);
                number++;
            }
            AllowConfiguring();
        }
    }
}
