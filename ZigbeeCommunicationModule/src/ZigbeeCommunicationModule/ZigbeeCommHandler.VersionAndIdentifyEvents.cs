/*
 * Requests a node's software version from the Zigbee adapter and reports version and device-info
 * replies to subscribers through events. It also supplies the discovery and identify event
 * accessors and the abort stubs. GetSoftwareVersion validates the node and builds an adapter-side
 * node, then either starts an asynchronous read or reports failure at once. The reply arrives on
 * an adapter event whose handler detaches itself before forwarding the result. Subscriber lists
 * live in shared delegate fields that are updated with compare-and-swap loops, and each raise
 * method reads its field once into a local before invoking it.
 */
using NetworkLayout;
using System;
using System.Threading;
using CommLayerInterface;

namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// This is the communications handler for Zigbee.
    /// </summary>
    public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, ICommAbortControl, IRevealing
    {

        #region Public Methods

        /// <summary>
        /// This method would be called to get the firmware version on the device
        /// </summary>
        /// <param name="node"></param>
        public void GetSoftwareVersion(NetworkNode node)
        {
            // Both checks run before any adapter work, so a rejected node never leaves a handler
            // attached to the adapter.
            ValidateNodeNotNull(node, ResourceLookup.GetString(18430));
            ValidateDeviceNode(node);

            ZigbeeNode zigbeeNode = CreateDeviceInfo(node as DeviceNode);

            // A read is sent only when the adapter's network status equals the value returned by
            // ConstantProvider.yj(7). Any other status skips the adapter entirely.
            if ((int)_adapter.NetworkStatus == ConstantProvider.yj(7))
            {
                // The handler is attached before ReadNodeStatus is called, so a reply raised
                // during or right after that call is not missed.
                _adapter.ZoneAdded += HandleVersionResponse;
                _adapter.ReadNodeStatus(zigbeeNode);
                return;
            }

            // On the non-read path, subscribers still get a software-version event synchronously,
            // carrying an empty string and a false result.
            RaiseSoftwareVersion(string.Empty, false);
        }

        private void HandleDeviceInfoResponse(object sender, DeviceInfoEventArgs2 e)
        {
            // Detaching first makes this handler fire only once: a later ZoneRemoved event raises
            // no second device-info event unless the handler is attached again.
            _adapter.ZoneRemoved -= HandleDeviceInfoResponse;

            RaiseDeviceInfo(e.DeviceInfo, BoolConverter.IsSuccess(e.Result), e.ModelIdentifier);
        }

        private void RaiseDeviceInfo(ZigbeeDeviceInfo deviceInfo, bool result, string modelIdentifier)
        {
            // Reading the field once into a local stops a concurrent unsubscribe from making it
            // null between the check and the call. With no subscribers, MapDeviceInfo is never
            // called and nothing is raised.
            EventHandler<DeviceInfoEventArgs> handler = deviceInfoHandler;

            if (handler == null)
                return;

            handler(this, new DeviceInfoEventArgs(MapDeviceInfo(deviceInfo), result, modelIdentifier));
        }

        private void HandleVersionResponse(object sender, SwVersionEventArgs e)
        {
            // Detaching before raising means each attachment forwards at most one reply. The next
            // GetSoftwareVersion call that reaches the adapter attaches the handler again.
            _adapter.ZoneAdded -= HandleVersionResponse;

            // The adapter's result code is reduced to a bool by BoolConverter.IsSuccess, and the
            // version text is passed through unchanged.
            RaiseSoftwareVersion(e.Value, BoolConverter.IsSuccess(e.Result));
        }

        private void RaiseSoftwareVersion(string version, bool result)
        {
            // The same single-read pattern as RaiseDeviceInfo keeps the null check and the
            // invocation on one snapshot of the subscriber list.
            EventHandler<StringEventArgs> handler = softwareVersionHandler;

            if (handler == null)
                return;

            handler(this, new StringEventArgs(version, result));
        }

        #endregion

        #region ICommHandler, IRevealing

        public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent
        {
            add
            {
                // Delegates are immutable, so Combine builds a new list. If another thread swaps
                // in a different list between the read and the exchange, CompareExchange returns
                // that newer list, which no longer equals previous, and the loop combines again
                // against it. No add is lost and no lock is taken.
                EventHandler<DiscoverStatusEventArgs> current = discoverStatusHandler;
                EventHandler<DiscoverStatusEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<DiscoverStatusEventArgs> combined = (EventHandler<DiscoverStatusEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref discoverStatusHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<DiscoverStatusEventArgs> current = discoverStatusHandler;
                EventHandler<DiscoverStatusEventArgs> previous;
                do
                {
                    previous = current;
                    // Delegate.Remove returns a new list without the last occurrence of value. It
                    // returns the same list if value is absent, or null if value was the only
                    // subscriber. The retry rule is the same as for add.
                    EventHandler<DiscoverStatusEventArgs> remaining = (EventHandler<DiscoverStatusEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref discoverStatusHandler, remaining, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap add and remove pattern as DiscoverStatusEvent, on
        /// identifyResultHandler.
        /// </summary>
        public event EventHandler<IdentifyResultEventArgs> IdentifyDone
        {
            add
            {
                EventHandler<IdentifyResultEventArgs> current = identifyResultHandler;
                EventHandler<IdentifyResultEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<IdentifyResultEventArgs> combined = (EventHandler<IdentifyResultEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref identifyResultHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<IdentifyResultEventArgs> current = identifyResultHandler;
                EventHandler<IdentifyResultEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<IdentifyResultEventArgs> remaining = (EventHandler<IdentifyResultEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref identifyResultHandler, remaining, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap pattern, on identifyStatusHandler.
        /// </summary>
        public event EventHandler<IdentifyStatusEventArgs> IdentifyStatusEvent
        {
            add
            {
                EventHandler<IdentifyStatusEventArgs> current = identifyStatusHandler;
                EventHandler<IdentifyStatusEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<IdentifyStatusEventArgs> combined = (EventHandler<IdentifyStatusEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref identifyStatusHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<IdentifyStatusEventArgs> current = identifyStatusHandler;
                EventHandler<IdentifyStatusEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<IdentifyStatusEventArgs> remaining = (EventHandler<IdentifyStatusEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref identifyStatusHandler, remaining, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap pattern, on discoverResultHandler.
        /// </summary>
        public event EventHandler<DiscoverResultEventArgs> DiscoveryDone
        {
            add
            {
                EventHandler<DiscoverResultEventArgs> current = discoverResultHandler;
                EventHandler<DiscoverResultEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<DiscoverResultEventArgs> combined = (EventHandler<DiscoverResultEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref discoverResultHandler, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<DiscoverResultEventArgs> current = discoverResultHandler;
                EventHandler<DiscoverResultEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<DiscoverResultEventArgs> remaining = (EventHandler<DiscoverResultEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref discoverResultHandler, remaining, previous);
                }
                while (current != previous);
            }
        }

        #endregion

        #region IDiscover Members

        /// <summary>
        /// Always returns false, and nothing is cancelled in this method.
        /// </summary>
        public bool AbortDiscover()
        {
            return false;
        }

        #endregion

        #region IRevealing Members

        /// <summary>
        /// Always returns false, and no identify operation is stopped here.
        /// </summary>
        public bool AbortIdentify()
        {
            return false;
        }

        #endregion

        #region IGrouping Members

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool AbortSupported()
        {
            return false;
        }

        #endregion

        #region IRevealing Members

        public void Identify(NetworkNode rootNode)
        {
            // Reports Ok at once and synchronously, without using rootNode and without contacting
            // the adapter in this method.
            RaiseIdentifyResult(CommLayerInterface.Status.Ok);
        }

        #endregion

    }
}
