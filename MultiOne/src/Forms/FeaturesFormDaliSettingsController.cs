/*
 * Fills a DaliSettings object for the device selected in the device layer with its DALI short
 * address, the groups it belongs to and a status text. GetDaliSettings first runs a network status
 * check and queries groups only when that check succeeds. Each check and query runs inside a modal
 * waiting dialog. The proxy's completion handler stops that dialog, so the calling method
 * continues once the dialog closes. One DaliSettings instance and one waiting-dialog reference are
 * shared across all calls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.SpecificationInterface;
using NetworkLayout;
using LordeMex;
using Utility.EventArgs;

namespace MultiOne.Forms
{
    internal class FeaturesFormDaliSettingsController
    {
        #region Members & Constructors

        private readonly IDeviceLayer _deviceLayer;
        private readonly Control _mainForm;
        private readonly ICommunicationManager _commManager;
        /// <summary>
        /// Every GetDaliSettings call returns this same instance, and its groups and status are
        /// reset at the start of each call.
        /// </summary>
        private readonly DaliSettings _daliSettings;
        /// <summary>
        /// ShowWaitingForm sets this to the dialog it shows, so the event handlers and
        /// CloseWaitingForm can stop it.
        /// </summary>
        private WaitingForm _waitingForm;
        /// <summary>
        /// True only when the last network status check returned Result.SUCCESS; CheckNetworkStatus
        /// resets it to false first.
        /// </summary>
        private bool _networkStatusValid;

        internal FeaturesFormDaliSettingsController(IDeviceLayer deviceLayer,
            ICommunicationManager commManager, Control mainForm)
        {
            _deviceLayer = deviceLayer;
            _commManager = commManager;
            _mainForm = mainForm;
            _daliSettings = new DaliSettings();
        }

        #endregion

        #region Internal Methods

        internal DaliSettings GetDaliSettings()
        {
            // The selected node's address is cast to DaliAddress, and its numeric address is
            // stored as text.
            _daliSettings.ShortAddress =
                Convert.ToString(((DaliAddress) _deviceLayer.SelectedDevice.Node.Address).Address);
            // Clearing groups and status here keeps results from an earlier call out of this one.
            _daliSettings.Groups.Group.Clear();
            _daliSettings.Groups.Status = null;

            CheckNetworkStatus();

            // On a failed check the status text set by NetworkStatusChecked is kept and no groups
            // are queried.
            if (_networkStatusValid)
            {
                QueryGroups();
            }

            return _daliSettings;
        }

        internal void CheckNetworkStatus()
        {
            _networkStatusValid = false;

            ShowWaitingForm(() => CheckNetworkStatusHandler(_deviceLayer.SelectedDevice.Node));
        }

        internal void QueryGroups()
        {
            // The query runs on a broadcast-addressed root whose only child is the selected node,
            // and root.Groups is read once the dialog returns.
            var root = new NetworkNode(ProtocolType.DALI) {Address = DaliAddress.BroadCastAddress};
            root.AddNode(_deviceLayer.SelectedDevice.Node);

            ShowWaitingForm(() => QueryGroupsHandler(root));

            // Stays true unless at least one group contains the selected node, which leads to
            // "Unassigned".
            var queryingStatus = true;
            foreach (var group in root.Groups)
            {
                if (!group.HasNodes || !group.Nodes.Contains(_deviceLayer.SelectedDevice.Node)) continue;
                // The "Group " prefix is removed, so "Group 3" is stored as "3".
                _daliSettings.Groups.Group.Add(group.Name.Replace("Group ", string.Empty));
                queryingStatus = false;
            }

            if (queryingStatus)
            {
                _daliSettings.Groups.Status = "Unassigned";
            }
        }

        #endregion

        #region Private Methods

        private void CheckNetworkStatusHandler(NetworkNode node)
        {
            var prox = new DaliSettingsProxy(_commManager);
            // A new proxy is made for each check, and the handler detaches itself when the event
            // fires.
            prox.NetworkStatusChecked += NetworkStatusChecked;
            prox.CheckNetworkSatus(node);
        }

        private void QueryGroupsHandler(NetworkNode node)
        {
            var prox = new GroupingProxy(_commManager);
            if (prox.QueryGroupsAllowed(node))
            {
                prox.GroupsQueried += ProxOnGroupsQueried;
                prox.QueryGroups(node);
            }
            else
            {
                // No GroupsQueried handler is attached on this path, so the dialog is stopped here
                // directly.
                CloseWaitingForm();
                ZentevikMessageBox.Show("Querying groups is not allowed");
            }
        }

        private void ProxOnGroupsQueried(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                // Detaching stops this handler from running again if the same proxy raises the
                // event later.
                prox.GroupsQueried -= ProxOnGroupsQueried;
            }

            CloseWaitingForm();
            if (!e.Result)
            {
                ZentevikMessageBox.Show("Failed to query group configuration");
            }
        }

        private void NetworkStatusChecked(object sender, NetworkStatusEventArgs e)
        {
            if (sender is DaliSettingsProxy prox)
            {
                prox.NetworkStatusChecked -= NetworkStatusChecked;
            }

            // The flag is set before the dialog is stopped, so the value is ready when
            // GetDaliSettings continues.
            _networkStatusValid = e.Result == Result.SUCCESS;
            CloseWaitingForm();
            switch (e.Result)
            {
                case Result.DALI_COLLISION:
                    _daliSettings.Groups.Status = "Collision";
                    ZentevikMessageBox.Show("Collision happened, make sure the selected device has a unique short address.", "Error");
                    break;
                case Result.DALI_NO_DATAAVAILABLE:
                    _daliSettings.Groups.Status = "NoDataAvailable";
                    ZentevikMessageBox.Show("No data available, make sure the device is connected.", "Error");
                    break;
                case Result.SUCCESS:
                    _networkStatusValid = true;
                    break;
                default:
                    _daliSettings.Groups.Status = "Failed";
                    ZentevikMessageBox.Show("Checking network status failed.", "Error");
                    break;
            }
        }

        private void ShowWaitingForm(Action actionHandler)
        {
            // ShowDialog is modal and blocks until the dialog closes, and then the using block
            // disposes it.
            using (_waitingForm = new WaitingForm(actionHandler))
            {
                _waitingForm.ShowDialog(_mainForm);
            }
        }

        private void CloseWaitingForm()
        {
            // Depends on ShowWaitingForm having set _waitingForm for the dialog now showing.
            _waitingForm.Stop();
        }

        #endregion
    }
}
