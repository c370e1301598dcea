using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureControlsInterfaceSelection
{
    public partial class ControlsInterfaceSelectionViewModelData
    {
        /// <summary>
        /// Selects the interface at this index of AvailableInterfaces and fills the override
        /// flags again, one per override interface in the same order: on for each interface named
        /// in overrideInterfaces, off for the others and for all when it is null.
        /// </summary>
        public void SetSelectedInterface(int index, List<string> overrideInterfaces = null)
        {
            SelectedInterface.Value = index;

            OverrideInterfacesEnabled.Parameters.Clear();
            foreach (var overrideInterface in OverrideInterfaces.Parameters)
            {
                OverrideInterfacesEnabled.Parameters.Add(new Parameter<bool>(overrideInterface.Name, overrideInterface.ReadableName)
                {
                    Value = overrideInterfaces != null && overrideInterfaces.Contains(overrideInterface.Name)
                });
            }
        }
    }
}
