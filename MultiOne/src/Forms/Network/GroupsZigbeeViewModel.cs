/*
 * Mirrors the network view model's advanced commissioning setting into SupportsGroups: it is set
 * at construction and refreshed on every ViewModelChanged event.
 */
namespace MultiOne.Forms.Network
{
    internal class GroupsZigbeeViewModel : GroupsViewModel
    {
        private readonly NetworkZigbeeViewModel _viewModel;
        internal GroupsZigbeeViewModel(NetworkZigbeeViewModel networkViewModel) : base(networkViewModel, true)
        {
            _viewModel = networkViewModel;
            networkViewModel.ViewModelChanged += NetworkViewModelOnViewModelChanged;
            // This is set here because the handler only runs on later changes.
            SupportsGroups = networkViewModel.AdvancedCommissioning;
        }

        private void NetworkViewModelOnViewModelChanged(object sender, System.EventArgs eventArgs)
        {
            SupportsGroups = _viewModel.AdvancedCommissioning;
        }
    }
}
