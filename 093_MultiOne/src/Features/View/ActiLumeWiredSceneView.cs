using System.Collections.Generic;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the dim behaviour and dim level of each group in one wired ActiLume scene.
    /// </summary>
    internal class ActiLumeWiredSceneView : ActiLumeTableView
    {
        private readonly ActiLumeWiredSceneViewModel _viewModel;

        internal ActiLumeWiredSceneView(ActiLumeWiredSceneViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, "ActiLumeWiredSceneView")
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
                Table.AddRow("Group " + number + ": Dim behaviour", group.DimBehavior);
                Table.AddRow("Group " + number + ": Dim level", group.DimLevel);
                number++;
            }
            AllowConfiguring();
        }
    }
}
