/*
 * Routes Zigbee Actions menu commands to the form controller's NetworkZigbeeController. The
 * constructor takes that controller from FormControl.NetworkControl and subscribes to its view
 * model's ViewModelChanged. That event is re-raised as NetworkViewModelChanged so menu code can
 * refresh.
 */
using System;
using System.Windows.Forms;
using MultiOne.Forms;
using MultiOne.Forms.Network;

namespace MultiOne.MenuStrip
{
    internal class ZigbeeActionMenuController : ActionMenuController
    {
        private readonly NetworkZigbeeController _networkZigbeeController;


        #region Events

        internal event EventHandler NetworkViewModelChanged;

        #endregion Events

        #region Constructors

        internal ZigbeeActionMenuController(Forms.FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
            if(FormControl.NetworkControl is NetworkZigbeeController zigbeeController)
            {
                _networkZigbeeController = zigbeeController;
            }
            _networkZigbeeController.NetworkViewModel.ViewModelChanged += NetworkViewModelOnViewModelChanged;
        }
        #endregion Constructors

        #region Public functions

        internal bool AdvancedCommissioning
        {
            // Reads the flag from the view model cast to NetworkZigbeeViewModel, but writes it
            // through the controller's SetAdvancedCommissioning.
            get { return ((NetworkZigbeeViewModel)_networkZigbeeController.NetworkViewModel).AdvancedCommissioning; }
            set { _networkZigbeeController.SetAdvancedCommissioning(value); }
        }

        /// <summary>
        /// A plain scan connects to the network, the same call as ConnectToNetwork. The area scan
        /// is reached through ScanAdvancedComissioning.
        /// </summary>
        internal override void Scan()
        {
            _networkZigbeeController.ConnectToNetwork();
        }

        internal void ScanAdvancedComissioning()
        {
            _networkZigbeeController.ScanArea();
        }
        internal void ConnectToNetwork()
        {
            _networkZigbeeController.ConnectToNetwork();
        }

        #endregion Public functions

        #region Event handlers

        private void NetworkViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            // Re-raised with this controller as sender and empty event data. Nothing happens when
            // no handler is attached.
            NetworkViewModelChanged?.Invoke(this, new EventArgs());
        }

        #endregion Event handlers
    }
}
