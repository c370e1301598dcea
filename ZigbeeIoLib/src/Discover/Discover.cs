using System;
using ZigbeeIoLib.Operations;

namespace ZigbeeIoLib.Discover
{
    /// <summary>
    /// This class represents a Discover interface port. Start errors are raised through the same
    /// event as the result.
    /// </summary>
    internal class Discover : InterfacePort, IDiscover
    {
        private readonly IDiscoverOperations discoverOperations;

        public Discover(IDiscoverOperations discoverOperations)
        {
            this.discoverOperations = discoverOperations;
        }

        public event EventHandler<ZigbeeNodeListEventArgs> NetworkQueried;
        public event EventHandler<ControlAreaQueriedEventArgs> ControlAreaQueryResult;
        public event EventHandler<ResultEventArgs> Identified;

        public void QueryNetwork(ulong extendedPanId)
        {
            CallSafeOperationStart<ZigbeeNodeListEventArgs>(() => discoverOperations.StartQueryNetworkOperation(extendedPanId, OnNetworkQueried), OnNetworkQueried);
        }

        /// <summary>
        /// Lists the nodes of the control area whose capabilities match.
        /// </summary>
        public void QueryControlArea(ulong extendedPanId, ControlAreaProfile controlAreaProfile, uint capabilities)
        {
            CallSafeOperationStart<ControlAreaQueriedEventArgs>(
                () => discoverOperations.StartQueryControlAreaOperation(extendedPanId, controlAreaProfile, capabilities, OnControlAreaQueried),
                OnControlAreaQueried);
        }

        /// <summary>
        /// Makes one node identify over inter-PAN for identifyPeriod seconds.
        /// </summary>
        public void Identify(ZigBeeNode node, ushort? identifyPeriod)
        {
            CallSafeOperationStart<ResultEventArgs>(() => discoverOperations.StartInterpanIdentifyOperation(node, identifyPeriod, OnIdentified), OnIdentified);
        }

        /// <summary>
        /// Makes the group, or without one every device of the network, identify.
        /// </summary>
        public void Identify(ulong extendedPanId, ushort? groupId, ushort? identifyPeriod)
        {
            CallSafeOperationStart<ResultEventArgs>(
                () => discoverOperations.StartZclIdentifyOperation(extendedPanId, groupId, null, identifyPeriod, OnIdentified),
                OnIdentified);
        }

        private void OnNetworkQueried(object sender, ZigbeeNodeListEventArgs e)
        {
            Raise(NetworkQueried, e);
        }

        private void OnControlAreaQueried(object sender, ControlAreaQueriedEventArgs e)
        {
            Raise(ControlAreaQueryResult, e);
        }

        private void OnIdentified(object sender, ResultEventArgs e)
        {
            Raise(Identified, e);
        }

        private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
            {
                BeginAsyncEventHandlerInvoke(handler, e);
            }
        }
    }
}
