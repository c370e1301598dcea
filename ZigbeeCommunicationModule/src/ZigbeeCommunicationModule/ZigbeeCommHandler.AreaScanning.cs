/*
 * Handles area scanning and network joining for the Zigbee handler. The events pass their
 * subscriptions to private delegate fields. ScanArea records the root node and wipes previous
 * results before asking the adapter to reset the network. AddToNetwork checks its inputs against
 * that root before assigning a device.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// Class to set up and handle zigbee communication among the nodes in the network layout.
    /// </summary>
    public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, ICommAbortControl, IRevealing
    {
        /// <summary>
        /// Each event accessor stores subscribers in a private delegate field rather than in a
        /// field-like event.
        /// </summary>
        public event EventHandler<ResultEventArgs> DeviceAdded
        {
            add { deviceAddedHandler += value; }
            remove { deviceAddedHandler -= value; }
        }

        public event EventHandler<ResultEventArgs> DeviceJoined
        {
            add { deviceJoinedHandler += value; }
            remove { deviceJoinedHandler -= value; }
        }

        public event EventHandler<ResultEventArgs> NetworkClosed
        {
            add { firmwareCompleteHandler += value; }
            remove { firmwareCompleteHandler -= value; }
        }

        public event EventHandler<AddedToNetworkEventArgs> AddedToOpenNetwork
        {
            add { addedToNetworkHandler += value; }
            remove { addedToNetworkHandler -= value; }
        }

        public void ScanArea(NetworkNode node)
        {
            ValidateNodeNotNull(node, "ScanArea");
            _rootNode = node;
            // Previous scan results are cleared before the adapter check, so a failed scan still
            // leaves the root with no child nodes.
            _rootNode.ClearNodes();
            _networkNodes.Clear();
            if (_adapter.NetworkStatus != AdapterInfo.Ready)
            {
                RaiseDiscoverResult(false);
                return;
            }
            _adapter.ResetNetwork();
        }

        public bool AbortScanAreaSupported()
        {
            // Callers learn that a started scan cannot be aborted.
            return false;
        }

        public void AddToNetwork(NetworkNode node, NetworkNode destinationNode)
        {
            ValidateNodeNotNull(node, "AddToNetwork");
            ValidateNodeNotNull(destinationNode, "AddToNetwork");
            ValidateDeviceNode(node);
            ValidateNetworkAddress(destinationNode);
            // Only direct children of the root node assigned by ScanArea are accepted as
            // destinations.
            if (!_rootNode.Nodes.Contains(destinationNode))
                throw new ArgumentException(ExceptionStrings.abx);
            AssignDeviceToNetwork(node as DeviceNode, destinationNode);
        }
    }
}
