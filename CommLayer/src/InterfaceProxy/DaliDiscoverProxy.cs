/*
 * Wraps the DALI discovery capability of the communication handler that was current when the proxy
 * was built, and re-raises that handler's events with the proxy as sender. Each start method
 * subscribes to the handler's status and matching completion events, then runs the work through
 * Threading.ThreadedExecution. The completion handler removes both subscriptions and raises the
 * proxy's own event. When the handler lacks IDaliDiscover, a start method raises its completion
 * event at once with an empty or null result and false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace CommLayer.InterfaceProxy
{
    public class DaliDiscoverProxy
    {
        #region Members
        /// <summary>
        /// Default for customAddress in ScanByRandomAddressAndCommission, so callers that pass
        /// nothing send this value through to the handler.
        /// </summary>
        private const byte BROADCAST_ADDRESS = 255;
        private readonly IDaliDiscover _daliDiscover;
        #endregion

        #region Constructor
        public DaliDiscoverProxy(ICommunicationManager commManager)
        {
            ICommHandler commHandler = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            // The as-cast yields null when the handler does not implement IDaliDiscover, and every
            // public method checks for that null. The handler is chosen once here, so a later
            // change of CurrentCommType does not reach this proxy.
            _daliDiscover = commHandler as IDaliDiscover;
        }
        #endregion

        #region Events
        public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;
        public event EventHandler<ScanByShortAddressEventArgs> ScanByShortAddressDone;
        public event EventHandler<ScanByRandomAddressAndCommissionEventArgs> ScanByRandomAddressAndCommissionDone;
        public event EventHandler<ScanSingleDeviceAndCommissionEventArgs> ScanSingleDeviceAndCommissionDone;
        public event EventHandler<BooleanResultEventArgs> CompleteResetDone;
        public event EventHandler DeviceInitDone;
        #endregion

        #region Public
        public void ScanByRandomAddressAndCommission(byte customAddress = BROADCAST_ADDRESS)
        {
            if (_daliDiscover != null)
            {
                // Subscribing before starting the thread means a completion raised quickly by the
                // handler is still caught. These subscriptions are added on each call and removed
                // only by the completion handler.
                _daliDiscover.DiscoverStatusEvent += DaliDiscover_DiscoverStatusEvent;
                _daliDiscover.ScanByRandomAddressAndCommissionDone += DaliDiscover_ScanAndCommissionDone;
                // The lambda captures customAddress. The scan runs off the caller's thread, so the
                // Done event may be raised on another thread.
                Threading.ThreadedExecution(() => _daliDiscover.ScanByRandomAddressAndCommission(customAddress), nameof(_daliDiscover.ScanByRandomAddressAndCommission));
            }
            else
                InvokeScanByRandomAddressAndCommissionDoneEvent(new Dictionary<byte, bool>(), false);
        }

        public void ScanByShortAddress()
        {
            if (_daliDiscover != null)
            {
                _daliDiscover.DiscoverStatusEvent += DaliDiscover_DiscoverStatusEvent;
                _daliDiscover.ScanByShortAddressDone += DaliDiscover_ScanByShortAddressDone;
                Threading.ThreadedExecution(_daliDiscover.ScanByShortAddress, nameof(_daliDiscover.ScanByShortAddress));
            }
            else
                InvokeScanByShortAddressDoneEvent(new DiscoveredDevices(new Dictionary<byte, NumberOfDevices>(), default(NumberOfDevices)), false);
        }

        public void ScanSingleDeviceAndCommission()
        {
            if (_daliDiscover != null)
            {
                _daliDiscover.DiscoverStatusEvent += DaliDiscover_DiscoverStatusEvent;
                _daliDiscover.ScanSingleDeviceAndCommissionDone += DaliDiscover_ScanSingleDeviceAndCommissionDone;
                Threading.ThreadedExecution(_daliDiscover.ScanSingleDeviceAndCommission, nameof(_daliDiscover.ScanSingleDeviceAndCommission));
            }
            else
                InvokeScanSingleDeviceAndCommissionDoneEvent(null, false);
        }

        public void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node)
        {
            if (_daliDiscover != null)
            {
                // Only the completion event is hooked here, so initialization produces no
                // DiscoverStatusEvent progress.
                _daliDiscover.DeviceInitDone += DaliDiscover_DeviceInitDone;
                Threading.ThreadedExecution(() => _daliDiscover.InitAndIdentifyDevices(devices, node), nameof(_daliDiscover.InitAndIdentifyDevices));
            }
            else
                InvokeDeviceInitDoneEvent();
        }

        public bool AbortScan()
        {
            // The local copy is used only for the null check; the calls below read the field
            // again.
            var daliDiscover = _daliDiscover;
            if (daliDiscover == null)
                return false;

            // Only status forwarding is removed. The completion subscription stays, so a Done
            // event the handler still raises after the abort is passed on to listeners.
            _daliDiscover.DiscoverStatusEvent -= DaliDiscover_DiscoverStatusEvent;
            _daliDiscover.AbortScan();
            return true;
        }

        public bool AbortScanSupported()
        {
            if (_daliDiscover != null)
                return _daliDiscover.AbortScanSupported();
            // With no IDaliDiscover handler, aborting is reported as unsupported, which matches
            // AbortScan returning false.
            return false;
        }

        public bool AbortDeviceIdentificationSupported()
        {
            // Returns true no matter which handler is behind the proxy.
            return true;
        }
        #endregion

        #region Private
        #region EventHandlers
        private void DaliDiscover_DiscoverStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            InvokeDiscoverStatusEvent(e);
        }

        private void DaliDiscover_ScanAndCommissionDone(object sender, ScanByRandomAddressAndCommissionEventArgs e)
        {
            // Subscriptions are removed before listeners run. A listener that starts a new scan
            // from this event therefore keeps its fresh subscriptions; if the order were reversed,
            // the removal would strip them.
            _daliDiscover.DiscoverStatusEvent -= DaliDiscover_DiscoverStatusEvent;
            _daliDiscover.ScanByRandomAddressAndCommissionDone -= DaliDiscover_ScanAndCommissionDone;
            InvokeScanByRandomAddressAndCommissionDoneEvent(e.ShortAddresses, e.Success);
        }

        private void DaliDiscover_ScanByShortAddressDone(object sender, ScanByShortAddressEventArgs e)
        {
            // Same removal order as for the random-address scan, so a follow-up ScanByShortAddress
            // started from the listener stays subscribed.
            _daliDiscover.DiscoverStatusEvent -= DaliDiscover_DiscoverStatusEvent;
            _daliDiscover.ScanByShortAddressDone -= DaliDiscover_ScanByShortAddressDone;
            InvokeScanByShortAddressDoneEvent(e.DiscoveredDevices, e.Success);
        }

        private void DaliDiscover_ScanSingleDeviceAndCommissionDone(object sender, ScanSingleDeviceAndCommissionEventArgs e)
        {
            // Removes both subscriptions before raising the event. This keeps the handler one-shot
            // per call, even when a listener starts a new scan from the callback.
            _daliDiscover.DiscoverStatusEvent -= DaliDiscover_DiscoverStatusEvent;
            _daliDiscover.ScanSingleDeviceAndCommissionDone -= DaliDiscover_ScanSingleDeviceAndCommissionDone;
            InvokeScanSingleDeviceAndCommissionDoneEvent(e.ShortAddress, e.Success);
        }

        private void DaliDiscover_CompleteResetDone(object sender, BooleanResultEventArgs e)
        {
            _daliDiscover.CompleteResetDone -= DaliDiscover_CompleteResetDone;
            InvokeCompleteResetDoneEvent(e.Success);
        }

        private void DaliDiscover_DeviceInitDone(object sender, EventArgs eventArgs)
        {
            // Only DeviceInitDone was added by InitAndIdentifyDevices, so it is the only
            // subscription removed here.
            _daliDiscover.DeviceInitDone -= DaliDiscover_DeviceInitDone;
            InvokeDeviceInitDoneEvent();
        }
        #endregion

        #region Invokers
        private void InvokeDiscoverStatusEvent(DiscoverStatusEventArgs e)
        {
            // The null-conditional invoke reads the delegate once, so with no subscribers nothing
            // runs and no exception is thrown.
            DiscoverStatusEvent?.Invoke(this, e);
        }

        private void InvokeScanByShortAddressDoneEvent(DiscoveredDevices discoveredDevices, bool success)
        {
            ScanByShortAddressDone?.Invoke(this, new ScanByShortAddressEventArgs(discoveredDevices, success));
        }

        private void InvokeScanByRandomAddressAndCommissionDoneEvent(Dictionary<byte, bool> shortAddresses, bool success)
        {
            // The shortAddresses dictionary is passed on as received: the handler's own instance,
            // or the empty dictionary from the fallback path.
            ScanByRandomAddressAndCommissionDone?.Invoke(this, new ScanByRandomAddressAndCommissionEventArgs(shortAddresses, success));
        }

        private void InvokeScanSingleDeviceAndCommissionDoneEvent(byte? shortAddress, bool success)
        {
            ScanSingleDeviceAndCommissionDone?.Invoke(this, new ScanSingleDeviceAndCommissionEventArgs(shortAddress, success));
        }

        private void InvokeCompleteResetDoneEvent(bool success)
        {
            CompleteResetDone?.Invoke(this, new BooleanResultEventArgs(success));
        }

        private void InvokeDeviceInitDoneEvent()
        {
            DeviceInitDone?.Invoke(this, new EventArgs());
        }
        #endregion
        #endregion
    }
}
