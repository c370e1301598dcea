/*
 * Forwards network-building requests (scan, open, add, remove) to the communication handler picked
 * for the manager's current comm type, but only when that handler also implements INetworkBuilder.
 * Before each call, a private handler is subscribed to the builder's matching completion event.
 * When the builder raises that event, the handler unsubscribes itself and re-raises the result
 * from this proxy, with the proxy as sender. If the handler is not a builder, the request reports
 * failure at once through the same proxy event, so callers listen in one place either way.
 */
using System;
using CommLayerInterface;
using Utility.EventArgs;
using INetworkBuilder = CommLayerInterface.INetworkBuilder;
using StringEventArgs = CommLayerInterface.StringEventArgs;

namespace CommLayer.InterfaceProxy
{
    public class NetworkBuilderProxy
    {
        /// <summary>
        /// Kept apart from the builder reference because progress text comes from
        /// ICommHandler.UpdateProgress, not from the builder interface.
        /// </summary>
        private readonly ICommHandler _commHandler;
        /// <summary>
        /// Null when the resolved handler does not implement INetworkBuilder; every request checks
        /// this before touching the builder.
        /// </summary>
        private readonly INetworkBuilder _builder;

        public NetworkBuilderProxy(ICommunicationManager commManager)
        {
            // Resolved once here, so a later change to CurrentCommType does not affect an existing
            // proxy.
            _commHandler = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            _builder = _commHandler as INetworkBuilder;
        }

        public event EventHandler<ResultEventArgs> AreaScanned;
        public event EventHandler<ResultEventArgs> DeviceAdded;
        public event EventHandler<ResultEventArgs> DeviceJoined;
        public event EventHandler<ResultEventArgs> NetworkClosed;
        public event EventHandler<ResultEventArgs> DeviceRemoved;
        public event EventHandler<AddedToNetworkEventArgs> AddedToOpenNetwork;
        public event EventHandler<StringEventArgs> UpdateWaitForm;

        public void ScanArea(NetworkLayout.NetworkNode node)
        {
            if (_builder == null)
            {
                RaiseAreaScanned(new ResultEventArgs(false));
                return;
            }

            // Subscribing before the call means a completion raised synchronously inside ScanArea
            // still reaches the proxy.
            _builder.AreaScanned += OnAreaScanned;
            _builder.ScanArea(node);
        }

        public bool AbortScanAreaSupported()
        {
            // Short-circuits to false when there is no builder, so the builder's own check is
            // never reached on null.
            return _builder != null && _builder.AbortScanAreaSupported();
        }

        public void OpenNetwork(NetworkLayout.NetworkNode node)
        {
            // Unlike ScanArea, a null node throws here before the builder check.
            if (node == null)
            {
                throw new ArgumentNullException(Strings.NodeParameterName);
            }

            if (_builder == null)
            {
                RaiseNetworkClosed(new ResultEventArgs(false));
                return;
            }

            // DeviceJoined may fire several times while the network is open; both subscriptions
            // last until NetworkClosed arrives.
            _builder.DeviceJoined += OnDeviceJoined;
            _builder.NetworkClosed += OnNetworkClosed;
            _builder.OpenNetwork(node);
        }

        public void AddToNewNetwork(NetworkLayout.NetworkNode node)
        {
            if (_builder == null)
            {
                RaiseDeviceAdd(new ResultEventArgs(false));
                return;
            }

            _builder.DeviceAdded += OnDeviceAdded;
            _builder.AddToNewNetwork(node);
        }

        public void AddToOpenNetwork(NetworkLayout.NetworkNode node)
        {
            if (_builder == null)
            {
                // With no builder, failure is reported with step None because no step was reached.
                OnAddedToOpenNetwork(false, AddedToNetworkStep.None);
                return;
            }
            
            _builder.AddedToOpenNetwork += OnAddedToOpenNetwork;
            // Progress text from the handler is relayed to UpdateWaitForm while the add runs.
            _commHandler.UpdateProgress += OnUpdateProgress;
            _builder.AddToOpenNetwork(node);
        }

        public void AddToNetwork(NetworkLayout.NetworkNode node, NetworkLayout.NetworkNode destinationNetwork)
        {
            if (_builder == null)
            {
                RaiseDeviceAdd(new ResultEventArgs(false));
                return;
            }

            // Shares the DeviceAdded event and handler with AddToNewNetwork, so listeners cannot
            // tell which request completed.
            _builder.DeviceAdded += OnDeviceAdded;
            _builder.AddToNetwork(node, destinationNetwork);
        }

        public void RemoveFromNetwork(NetworkLayout.NetworkNode device, NetworkLayout.NetworkNode networkToRemoveFrom)
        {
            if (device == null || networkToRemoveFrom == null)
            {
                // The exception names the device parameter even when only the network argument is
                // null.
                throw new ArgumentNullException(nameof(device), Strings.DeviceOrNetworkNull);
            }

            // A device whose Type differs from the network's is reported as a failed removal
            // without contacting the builder.
            if (device.Type != networkToRemoveFrom.Type)
            {
                RaiseDeviceRemoved(new ResultEventArgs(false));
                return;
            }

            if (_builder == null)
            {
                RaiseDeviceRemoved(new ResultEventArgs(false));
                return;
            }

            _builder.DeviceRemoved += OnDeviceRemoved;
            _builder.RemoveFromNetwork(device, networkToRemoveFrom);
        }


        private void OnAddedToOpenNetwork(object sender, AddedToNetworkEventArgs args)
        {
            // Events from a sender that is not a builder are neither forwarded nor unsubscribed.
            if (!(sender is INetworkBuilder builder))
            {
                return;
            }

            builder.AddedToOpenNetwork -= OnAddedToOpenNetwork;
            // Delegates to the bool overload, which builds fresh args from the result and step.
            OnAddedToOpenNetwork(args.Result, args.CurrentStep);
        }

        private void OnUpdateProgress(object sender, StringEventArgs eventArgs)
        {
            // Copying the delegate to a local keeps the null check and the invoke on the same
            // value if a subscriber leaves in between.
            var handler = UpdateWaitForm;
            handler?.Invoke(this, eventArgs);
        }

        private void OnAreaScanned(object sender, ResultEventArgs args)
        {
            if (!(sender is INetworkBuilder builder))
            {
                return;
            }

            builder.AreaScanned -= OnAreaScanned;
            RaiseAreaScanned(args);
        }

        private void OnDeviceRemoved(object sender, ResultEventArgs args)
        {
            if (!(sender is INetworkBuilder builder))
            {
                return;
            }

            builder.DeviceRemoved -= OnDeviceRemoved;
            RaiseDeviceRemoved(args);
        }

        private void OnDeviceAdded(object sender, ResultEventArgs args)
        {
            if (!(sender is INetworkBuilder builder))
            {
                return;
            }

            builder.DeviceAdded -= OnDeviceAdded;
            RaiseDeviceAdd(args);
        }

        private void OnDeviceJoined(object sender, ResultEventArgs args)
        {
            // Not unsubscribed here, so every join during the open window is forwarded; removal
            // happens in OnNetworkClosed.
            RaiseDeviceJoined(args);
        }

        private void OnNetworkClosed(object sender, ResultEventArgs args)
        {
            var builder = sender as INetworkBuilder;
            if (builder == null)
            {
                return;
            }

            // Both handlers are removed together, ending the open-network session before listeners
            // hear of the close.
            builder.DeviceJoined -= OnDeviceJoined;
            builder.NetworkClosed -= OnNetworkClosed;
            RaiseNetworkClosed(args);
        }


        private void RaiseNetworkClosed(ResultEventArgs args)
        {
            var handler = NetworkClosed;
            handler?.Invoke(this, args);
        }

        private void RaiseDeviceJoined(ResultEventArgs args)
        {
            var handler = DeviceJoined;
            handler?.Invoke(this, args);
        }

        private void RaiseDeviceRemoved(ResultEventArgs args)
        {
            var handler = DeviceRemoved;
            handler?.Invoke(this, args);
        }

        private void RaiseDeviceAdd(ResultEventArgs args)
        {
            var handler = DeviceAdded;
            handler?.Invoke(this, args);
        }

        /// <summary>
        /// Serves both the immediate failure path and the forwarded builder result, raising
        /// AddedToOpenNetwork with the proxy as sender.
        /// </summary>
        private void OnAddedToOpenNetwork(bool result, AddedToNetworkStep step)
        {
            var handler = AddedToOpenNetwork;
            handler?.Invoke(this, new AddedToNetworkEventArgs(result, step));
        }

        private void RaiseAreaScanned(ResultEventArgs args)
        {
            var handler = AreaScanned;
            handler?.Invoke(this, args);
        }
    }
}
