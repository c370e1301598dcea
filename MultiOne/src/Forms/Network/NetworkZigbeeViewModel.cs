/*
 * Extends the base network view model with one advanced commissioning flag whose changes notify
 * listeners.
 */
using CommLayerInterface;

namespace MultiOne.Forms.Network
{
    class NetworkZigbeeViewModel : NetworkViewModel
    {
        private bool _advancedCommissioning;
        internal NetworkZigbeeViewModel(NetworkLayout.NetworkLayout network,CommType commType):base(network,commType)
        {
        }

        public bool AdvancedCommissioning
        {
            get
            {
                return _advancedCommissioning;
            }
            set
            {
                // Setting the same value again returns early, so InvokeViewModelChanged fires only
                // on a real change.
                if (_advancedCommissioning == value)
                {
                    return;
                }
                _advancedCommissioning = value;
                InvokeViewModelChanged();
            }
        }
    }
}
