/*
 * Three proxies pass requests from callers to communication handlers taken from an
 * ICommunicationManager, each casting the handler to one capability interface. DaliSettingsProxy
 * picks its handler once, at construction, using the current comm type. DeviceInfoProxy and
 * DirtyBytesProxy pick a handler on every call from the node's type. Asynchronous requests
 * subscribe to the handler's completion event, start the request, then unsubscribe inside the
 * completion handler and raise the result again as the proxy's own event. When a handler lacks the
 * interface, DeviceInfoProxy raises a failure event at once, DirtyBytesProxy returns false or
 * Result.Failed, and DaliSettingsProxy does nothing.
 */
#region Imports

using System;
using System.Collections.Generic;

using CommLayerInterface;
using NetworkLayout;

using Utility;

#endregion

namespace CommLayer.InterfaceProxy
{
    public class DaliSettingsProxy
    {
        #region members

        private readonly IDaliSettings _daliSettings;

        #endregion members

        #region constructor

        public DaliSettingsProxy(ICommunicationManager commManager)
        {
            // If the handler for the current comm type does not implement IDaliSettings, the field
            // stays null for the life of this proxy, and CheckNetworkSatus then never raises
            // NetworkStatusChecked.
            _daliSettings = commManager.GetCommunicationHandler(commManager.CurrentCommType) as IDaliSettings;
        }

        #endregion constructor

        #region methods

        public event EventHandler<NetworkStatusEventArgs> NetworkStatusChecked;

        public void CheckNetworkSatus(NetworkNode node)
        {
            if (_daliSettings != null)
            {
                // Subscribing before starting the check means a completion raised during the
                // CheckNetworkStatus call is still caught; the handler removes itself, so each
                // request adds one subscription.
                _daliSettings.NetworkStatusCheckDone += _daliSettings_NetworkStatusCheckDone;
                _daliSettings.CheckNetworkStatus(node);
            }
        }

        private void _daliSettings_NetworkStatusCheckDone(object sender, NetworkStatusEventArgs e)
        {
            if (_daliSettings != null)
            {
                // Only the Result is passed on; the proxy becomes the sender and builds new event
                // args.
                _daliSettings.NetworkStatusCheckDone -= _daliSettings_NetworkStatusCheckDone;
                NetworkStatusCheckedCaller(e.Result);
            }
        }

        private void NetworkStatusCheckedCaller(Result result)
        {
            // Copying the delegate to a local keeps an unsubscribe on another thread, between the
            // null check and the call, from causing a null reference.
            var handler = this.NetworkStatusChecked;
            if (handler != null)
            {
                handler(this, new NetworkStatusEventArgs(result));
            }
        }



        #endregion methods
    }

    public class DeviceInfoProxy
    {
        #region members

        private readonly ICommunicationManager _commManager;

        /// <summary>
        /// Overwritten by every request, so it holds only the handler of the latest call; the
        /// completion handlers detach through the sender, not through this field.
        /// </summary>
        private IDeviceInfo _deviceInfo;

        #endregion members

        #region constructor

        public DeviceInfoProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        #endregion constructor

        #region methods

        public event EventHandler<StringEventArgs> SwVersionReturned;

        public void GetSoftwareVersion(NetworkNode node)
        {
            // The node's type, mapped to a comm device, chooses the handler, so different nodes
            // may reach different handlers.
            _deviceInfo = _commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as IDeviceInfo;
            if (_deviceInfo == null)
            {
                // The failure is raised synchronously, before GetSoftwareVersion returns, with an
                // empty version and result false.
                SwVersionReturnedCaller(string.Empty, false);
                return;
            }

            _deviceInfo.SwVersionReturned += _deviceInfo_SwVersionReturned;
            _deviceInfo.GetSoftwareVersion(node);
        }

        public event EventHandler<DeviceInfoEventArgs> DeviceInfoReturned;

        public void GetDeviceInfo(NetworkNode node)
        {
            _deviceInfo = _commManager.GetCommunicationHandler(node.Type.ToCommDevice()) as IDeviceInfo;
            if (_deviceInfo == null)
            {
                // Reports Undefined, false and an empty model identifier synchronously when no
                // handler for this node type offers device info.
                DeviceInfoReturnedCaller(DeviceInfo.Undefined, false, string.Empty);
                return;
            }

            _deviceInfo.DeviceInfoReturned += _deviceInfo_DeviceInfoReturned;
            _deviceInfo.GetDeviceInfo(node);
        }

        #endregion methods

        #region event handlers

        private void _deviceInfo_DeviceInfoReturned(object sender, DeviceInfoEventArgs args)
        {
            // A sender that is not an IDeviceInfo is ignored: the subscription stays and no
            // DeviceInfoReturned event is raised.
            var swVersion = sender as IDeviceInfo;
            if (swVersion != null)
            {
                swVersion.DeviceInfoReturned -= _deviceInfo_DeviceInfoReturned;
                DeviceInfoReturnedCaller(args.Type, args.Result, args.ModelIdentifier);
            }
        }

        private void DeviceInfoReturnedCaller(DeviceInfo deviceInfo, bool result, string modelIdentifier)
        {
            var handler = this.DeviceInfoReturned;
            // With no subscribers the result is dropped.
            if (handler == null)
            {
                return;
            }

            handler(this, new DeviceInfoEventArgs(deviceInfo, result, modelIdentifier));
        }

        private void _deviceInfo_SwVersionReturned(object sender, StringEventArgs args)
        {
            var swVersion = sender as IDeviceInfo;
            if (swVersion != null)
            {
                swVersion.SwVersionReturned -= _deviceInfo_SwVersionReturned;
                SwVersionReturnedCaller(args.Value, args.Result);
            }
        }

        private void SwVersionReturnedCaller(string version, bool result)
        {
            var handler = this.SwVersionReturned;
            if (handler == null)
            {
                return;
            }
            handler(this, new StringEventArgs(version, result));
        }

        #endregion event handlers
    }

    #region DirtyBytesProxy

    public class DirtyBytesProxy
    {
        #region members

        private readonly ICommunicationManager _commManager;

        #endregion members

        #region constructor

        public DirtyBytesProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        #endregion constructor

        #region methods

        public bool DirtyBytesSupported(NetworkNode node)
        {
            // The null-conditional makes a null comm manager give a null handler, so the method
            // returns false rather than throwing.
            var dirtyBytes = _commManager?.GetCommunicationHandler(node.Type.ToCommDevice()) as IDirtyBytes;
            if (dirtyBytes != null)
            {
                return dirtyBytes.DirtyBytesSupported();
            }
            return false;
        }

        public Result SetMemorybanksToWrite(NetworkNode node, List<ushort> memorybankIds, List<ushort> writableMemoryBanks)
        {
            var dirtyBytes = _commManager?.GetCommunicationHandler(node.Type.ToCommDevice()) as IDirtyBytes;
            if (dirtyBytes != null)
            {
                return dirtyBytes.SetMemorybanksToWrite(node, memorybankIds, writableMemoryBanks);
            }
            // Reached when the comm manager is null or the node type's handler does not implement
            // IDirtyBytes.
            return Result.Failed;
        }

        #endregion methods
    }

    #endregion DirtyBytesProxy
}
