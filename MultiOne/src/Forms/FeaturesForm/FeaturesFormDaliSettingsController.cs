/*
 * Reads the DALI settings of the device currently selected in the device layer: its short address,
 * a status and the groups it belongs to. GetDaliSettings first runs a network status check and
 * queries groups only when that check succeeds. Each proxy call runs inside a modal waiting form,
 * so the public methods block until a proxy callback or a refusal path calls CloseWaitingForm. The
 * callbacks record their outcome in the shared _networkStatusValid flag and in the Groups.Status
 * string of the single DaliSettings instance, which every call reuses and returns.
 */
using System;
using System.Linq;
using CommLayer;
using NetworkLayout;
using LordeMex;
using Utility;
using Utility.EventArgs;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;

namespace MultiOne.Forms.FeaturesForm
{
    class FeaturesFormDaliSettingsController
    {
        private readonly IDeviceLayer _deviceLayer;
        private readonly System.Windows.Forms.Control _mainForm;
        private readonly ICommunicationManager _commManager;
        private readonly DaliSettings _daliSettings;
        private WaitingForm _waitingForm;
        private bool _networkStatusValid;

        internal FeaturesFormDaliSettingsController(IDeviceLayer deviceLayer, ICommunicationManager commManager, System.Windows.Forms.Control mainForm)
        {
            _deviceLayer = deviceLayer;
            _commManager = commManager;
            _mainForm = mainForm;
            this._daliSettings = new DaliSettings();
        }

        internal DaliSettings GetDaliSettings()
        {
            // The cast throws InvalidCastException if the selected node's address is not a
            // DaliAddress.
            this._daliSettings.ShortAddress = Convert.ToString(((DaliAddress)_deviceLayer.SelectedDevice.Node.Address).Address);
            // A null status means no error was recorded; it is cleared so a status left by an
            // earlier call does not carry over.
            this._daliSettings.Groups.Status = null;
            CheckNetworkStatus();
            if (_networkStatusValid)
            {
                QueryGroups();
            }
            return this._daliSettings;
        }

        internal void CheckNetworkStatus()
        {
            // Starts as false so that any result other than Success, or no callback at all, leaves
            // the query step skipped.
            _networkStatusValid = false;
            this.ShowWaitingForm(() => CheckNetworkStatusHandler(_deviceLayer.SelectedDevice.Node));
        }

        internal void QueryGroups()
        {
            // The selected node is attached under a temporary broadcast-addressed root, which the
            // grouping proxy is given in place of the node itself.
            NetworkNode root = new NetworkNode(ProtocolType.Dali)
            {
                Address = DaliAddress.BroadCastAddress
            };
            root.AddNode(_deviceLayer.SelectedDevice.Node);
            this.ShowWaitingForm(() => this.QueryGroupsHandler(root));
            // The group list is rebuilt only after the modal query has returned, from whatever
            // groups the proxy placed under the root.
            _daliSettings.Groups.Group.Clear();
            bool unassigned = true;
            foreach (NetworkNode network in root.Groups)
            {
                if (network.HasNodes && network.Nodes.Contains(_deviceLayer.SelectedDevice.Node))
                {
                    // A group named "Group 3" is stored as "3".
                    _daliSettings.Groups.Group.Add(network.Name.Replace("Group ", string.Empty));
                    unassigned = false;
                }
            }
            // The status is also "Unassigned" when the query was refused or failed and so no group
            // under the root lists the node.
            if (unassigned)
            {
                _daliSettings.Groups.Status = "Unassigned";
            }
        }

        private void CheckNetworkStatusHandler(NetworkNode node)
        {
            DaliSettingsProxy proxy = new DaliSettingsProxy(_commManager);
            proxy.NetworkStatusChecked += NetworkStatusChecked;
            proxy.CheckNetworkSatus(node);
        }

        private void QueryGroupsHandler(NetworkNode node)
        {
            GroupingProxy proxy = new GroupingProxy(_commManager);
            // When the query is refused, no GroupsQueried callback will come, so this path must
            // stop the waiting form itself or the modal dialog stays open.
            if (proxy.QueryGroupsAllowed(node))
            {
                proxy.GroupsQueried += new EventHandler<ResultEventArgs>(ProxOnGroupsQueried);
                proxy.QueryGroups(node);
            }
            else
            {
                this.CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, "Querying groups is not allowed."), _mainForm);
            }
        }

        private void ProxOnGroupsQueried(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy proxy)
            {
                // The handler is removed after it fires, so a later query on a new proxy gets
                // exactly one notification.
                proxy.GroupsQueried -= ProxOnGroupsQueried;
            }
            CloseWaitingForm();
            if (!e.Result)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, "Failed to query group configuration."), _mainForm);
            }
        }

        private void NetworkStatusChecked(object sender, NetworkStatusEventArgs e)
        {
            if (sender is DaliSettingsProxy proxy)
            {
                proxy.NetworkStatusChecked -= new EventHandler<NetworkStatusEventArgs>(NetworkStatusChecked);
            }
            // The flag is set before the waiting form stops, so GetDaliSettings sees the final
            // value once ShowDialog returns.
            _networkStatusValid = e.Result == Result.Success;
            CloseWaitingForm();
            // Each failure result maps to its own status string plus a message shown on the main
            // form's thread; Success only marks the status as valid.
            switch (e.Result)
            {
                case Result.Collision:
                    _daliSettings.Groups.Status = "Collision";
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, "Collision happened, make sure the selected device has a unique short address."), _mainForm);
                    break;
                case Result.NoData:
                    _daliSettings.Groups.Status = "NoDataAvailable";
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, "No data available, make sure the device is connected."), _mainForm);
                    break;
                case Result.Success:
                    _networkStatusValid = true;
                    break;
                default:
                    _daliSettings.Groups.Status = "Failed";
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, "Checking network status failed."), _mainForm);
                    break;
            }
        }

        private void ShowWaitingForm(Action actionHandler)
        {
            using WaitingForm waitingForm = this._waitingForm = new WaitingForm(actionHandler);
            this._waitingForm.ShowDialog(_mainForm);
        }

        private void CloseWaitingForm()
        {
            // Uses the most recently shown waiting form; calling this before any form was shown
            // throws a NullReferenceException.
            this._waitingForm.Stop();
        }
    }
}
