/*
 * Keeps, for each comm type, the physical devices found in a network tree, the virtual devices
 * added by hand, and which device is selected; every lookup uses the comm manager's current comm
 * type at the moment of the call. Loading walks the tree from a root node and creates a Device for
 * each identified DeviceNode not already held. It then loads the devices one at a time: each
 * device's initialized event starts the next, and DevicesLoaded is raised when the queue is empty.
 * Selecting a device loads its memory bank content, or the default bank, and raises
 * DeviceSelectedEvent. Address writes go through a DeviceAddressSetter whose completion raises the
 * address-changed and identification-done events.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DatabaseHandler;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

#endregion

namespace DevLayer
{
    public class DeviceLayer : IDeviceLayer
    {
        /// <summary>
        /// The outer key is the comm type and the inner key is the network node. The constructor
        /// creates entries only for Nfc, Dali, Zigbee and ArtNet, so indexing with any other
        /// current comm type throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<CommType, Dictionary<NetworkNode, IDevice>> _physicalDevices;
        private readonly Dictionary<CommType, Dictionary<NetworkNode, IDevice>> _virtualDevices;

        /// <summary>
        /// Holds one selected device per comm type. An entry appears only once a selection is
        /// stored, which is why the SelectedDevice getter checks ContainsKey first.
        /// </summary>
        private readonly Dictionary<CommType, IDevice> _selectedDevice;
        private readonly DeviceAddressSetter _shortAddressHandler;

        private static readonly object _lockObject = new object();
        /// <summary>
        /// Marked volatile so that a thread reading the field outside the lock in GetInstance sees
        /// the reference written inside it.
        /// </summary>
        private static volatile DeviceLayer _devLayer;
        /// <summary>
        /// Rebuilt by each LoadDevices call and drained one device per initialized event.
        /// </summary>
        private Queue<IDevice> _physicalDevicesToLoad;
        private IDevice _previousDevice;
        /// <summary>
        /// Set by AbortLoadDevices and passed to every LoadDeviceValues call made after that. It is
        /// cleared only when the load queue has been drained.
        /// </summary>
        private bool _isAborted;
        // This is only needed until MONE-1609 is fixed.
        private bool _fireEvents;

        public event EventHandler<VirtualDeviceEventArgs> VirtualDeviceAdded;

        public event EventHandler NewIdentificationDoneEvent;

        public event EventHandler<DeviceEventArgs> DeviceSelectedEvent;

        public event EventHandler DevicesLoaded;

        public event EventHandler DevicesCleared;

        public event EventHandler<AddressSetEventArgs> DeviceAddressChanged;

        /// <summary>
        /// Opens the local database first: a database that cannot be opened ends construction with
        /// a DatabaseException. Devices are kept for the Nfc, Dali, Zigbee and ArtNet comm types.
        /// </summary>
        private DeviceLayer()
        {
            try
            {
                SqliteDatabaseHandler.Instance.ValidateDatabaseConnection();
            }
            catch (FileNotFoundException e)
            {
                throw new DatabaseException($"{Localization.StringTable.ErrFailedLoadDeviceDatabase}", e);
            }
            catch (System.Data.Common.DbException e)
            {
                throw new DatabaseException($"{Localization.StringTable.ErrFailedLoadDeviceDatabase}", e);
            }

            CommManager = CommunicationManager.Instance;
            MemBankLoader = new MemoryBankLoader(CommManager);
            _shortAddressHandler = new DeviceAddressSetter(CommManager);
            _physicalDevices = new Dictionary<CommType, Dictionary<NetworkNode, IDevice>>();
            _virtualDevices = new Dictionary<CommType, Dictionary<NetworkNode, IDevice>>();
            _selectedDevice = new Dictionary<CommType, IDevice>();
            foreach (var commType in new[] { CommType.Nfc, CommType.Dali, CommType.Zigbee, CommType.ArtNet })
            {
                _physicalDevices.Add(commType, new Dictionary<NetworkNode, IDevice>());
                _virtualDevices.Add(commType, new Dictionary<NetworkNode, IDevice>());
            }
            _fireEvents = true;
        }

        // Singleton class added with double check lock
        public static DeviceLayer GetInstance
        {
            get
            {
                // The first check avoids taking the lock once the instance exists. The second
                // check, inside the lock, stops two threads that both saw null from each
                // constructing an instance.
                if (_devLayer == null)
                {
                    lock (_lockObject)
                    {
                        if (_devLayer == null)
                        {
                            _devLayer = new DeviceLayer();
                        }
                    }
                }

                return _devLayer;
            }
        }

        public IMemoryBankLoader MemBankLoader { get; }

        /// <summary>
        ///     is the current Device that is selected
        /// </summary>
        public IDevice SelectedDevice
        {
            get
            {
                // Switching the current comm type changes what this returns, even though no
                // selection call was made.
                if (!_selectedDevice.ContainsKey(CommManager.CurrentCommType))
                {
                    return null;
                }

                return _selectedDevice[CommManager.CurrentCommType];
            }

            private set
            {
                // Storing null still creates the entry, so afterwards the getter finds the key and
                // returns null.
                _selectedDevice[CommManager.CurrentCommType] = value;

                if (_selectedDevice[CommManager.CurrentCommType] != null)
                {
                    _selectedDevice[CommManager.CurrentCommType].SetAccessLevelsInAccessControl();
                }
            }
        }

        public CommLayer.ICommunicationManager CommManager { get; }

        [Obsolete("MONE-1609 Patch to prevent events to generate too many user objects")]
        public void SuspendEvents()
        {
            _fireEvents = false;
        }

        [Obsolete("MONE-1609 Patch to prevent events to generate too many user objects")]
        public void ResumeEvents()
        {
            _fireEvents = true;
        }

        public bool ShortAddressExists(byte address)
        {
            // Checks the short address of every physical node of the current comm type, casting
            // each node's address to DaliAddress.
            return _physicalDevices[CommManager.CurrentCommType].Keys.Any(node => ((DaliAddress)node.Address).Address == address);
        }

        public void AbortLoadDevices(bool isInstantlyAborted)
        {
            // The flag affects only devices not yet dequeued. With isInstantlyAborted, each held
            // physical device is also told to abort its own loading.
            _isAborted = true;

            if (isInstantlyAborted)
            {
                foreach (var device in GetPhysicalDevices())
                {
                    device.AbortLoadDevices();
                }
            }
        }

        public void ResetSelectedDevice()
        {
            // Returning early means the default memory bank is not reloaded when nothing is
            // selected.
            if (SelectedDevice == null)
            {
                return;
            }

            SelectedDevice = null;
            LoadDefaultMB();
        }

        public void SetSelectedDevice(NetworkNode node)
        {
            if (node == null)
            {
                return;
            }

            IDevice device = null;
            // Physical devices win over virtual ones for the same node. A node found in neither
            // yields a null selection, which loads the default bank below.
            if (_physicalDevices[CommManager.CurrentCommType].ContainsKey(node))
            {
                device = _physicalDevices[CommManager.CurrentCommType][node];
            }
            else if (_virtualDevices[CommManager.CurrentCommType].ContainsKey(node))
            {
                device = _virtualDevices[CommManager.CurrentCommType][node];
            }

            // The call is skipped only when the device is both the last one handled here and still
            // selected. For example, after ResetSelectedDevice clears the selection, selecting the
            // previous node again proceeds, because SelectedDevice is now null.
            if (device == _previousDevice && device == SelectedDevice)
            {
                return;
            }

            SelectedDevice = device;

            if (SelectedDevice != null)
            {
                SelectedDevice.SetAccessLevelsInAccessControl();

                // An empty MbContent means the device has no stored bank content, so the default
                // bank 0 is loaded instead.
                if (string.IsNullOrEmpty(SelectedDevice.MbContent))
                {
                    MemBankLoader.LoadDefaultMb0();
                }
                else
                {
                    // _fireEvents is passed so the loader's own events are also held back while
                    // events are suspended.
                    MemBankLoader.LoadMbFileAsPreferred(SelectedDevice.MbContent, true, MbFileSource.Database, _fireEvents);
                }
            }
            else
            {
                MemBankLoader.LoadDefaultMb0();
            }


            // Raised before _previousDevice is updated, so handlers receive the device selected
            // before this call as PreviousDevice.
            OnDeviceSelected();

            _previousDevice = device;
        }

        public void ChangeAddress(NetworkNode node, byte newShortAddress)
        {
            // The write may finish later through AddressAssigned, but the commissioned flag is
            // cleared straight away.
            ChangeAddressHelper(node, newShortAddress);
            if (node is DeviceNode deviceNode)
            {
                deviceNode.IsCommissioned = false;
            }
        }

        public void DeviceAddressReset(NetworkNode node)
        {
            // A reset writes the broadcast address as the short address.
            ChangeAddressHelper(node, DaliAddress.BroadCastAddress.Address);
            if (node is DeviceNode deviceNode)
            {
                deviceNode.IsCommissioned = false;
            }
        }

        /// <summary>
        /// Only use RootNode, root node has reference to all child nodes
        /// </summary>
        /// <param name="rootNode"></param>
        public void LoadDevices(NetworkNode rootNode, ApplicationProfile applicationType)
        {
            LoadDevices2(rootNode, applicationType);
        }

        public void ClearDevices()
        {
            // Only physical devices of the current comm type are cleared; virtual devices stay.
            _physicalDevices[CommManager.CurrentCommType].Clear();

            ResetSelectedDevice();

            OnDevicesCleared();
        }

        public void AddVirtualDevice(DeviceNode node, ApplicationProfile applicationType)
        {
            // The true argument creates the device as virtual, and its values are loaded with the
            // abort flag off.
            var device = new Device(node, CommManager, MemBankLoader, applicationType, true, null);

            device.LoadDeviceValues(false);
            // Dictionary.Add throws ArgumentException if this node already has a virtual device.
            _virtualDevices[CommManager.CurrentCommType].Add(node, device);
            OnVirtualDeviceAdded(new VirtualDeviceEventArgs() { VirtualDevice = device });
        }

        public void RemoveVirtualdevice(DeviceNode node)
        {
            if (_virtualDevices[CommManager.CurrentCommType].ContainsKey(node))
            {
                _virtualDevices[CommManager.CurrentCommType].Remove(node);

                // The selection is reset even when the removed device was not the selected one.
                ResetSelectedDevice();
            }
        }

        public void LoadDefaultMB()
        {
            MemBankLoader.LoadDefaultMb0();
        }

        public IList<IDevice> GetVirtualDevices()
        {
            return _virtualDevices[CommManager.CurrentCommType].Values.ToList();
        }

        public List<IDevice> GetPhysicalDevices()
        {
            return _physicalDevices[CommManager.CurrentCommType].Values.ToList();
        }

        public void ResetDevice(NetworkNode selectedNode)
        {
            // Writes a single zero byte to the device reset location of the given node.
            CommManager.CmdWrite(selectedNode, new int[] { (int)DeviceMem.DeviceReset }, new byte[] { 0 });
        }

        private void DeviceAppTypeChanged(object sender, EventArgs eventArgs)
        {
            // Uses the indexer, so an entry must exist for the current comm type; it then runs
            // selection again for the same node.
            if (_selectedDevice[CommManager.CurrentCommType] != null)
            {
                SetSelectedDevice(_selectedDevice[CommManager.CurrentCommType].Node);
            }
        }

        private void ChangeAddressHelper(NetworkNode node, byte shortAddress)
        {
            if (node == null)
            {
                return;
            }

            // The handler is added for each request and removed in ShortAddressFound on the first
            // AddressAssigned.
            _shortAddressHandler.AddressAssigned += ShortAddressFound;
            _shortAddressHandler.WriteShortAddress(node, shortAddress);
        }

        private void ShortAddressFound(object sender, AddressSetEventArgs args)
        {
            _shortAddressHandler.AddressAssigned -= ShortAddressFound;
            OnDeviceAddressChanged(args);
            OnNewIdenticationDoneEvent();
        }

        private void LoadDevices2(NetworkNode rootNode, ApplicationProfile applicationType)
        {
            AddDevicesAndNodesToDictionaries(rootNode, applicationType);

            // The queue is a snapshot of every held physical device, including ones from earlier
            // loads, so all of them are loaded again.
            _physicalDevicesToLoad = new Queue<IDevice>(_physicalDevices[CommManager.CurrentCommType].Values);

            LoadDevice();
        }

        private void LoadDevice()
        {
            var anyDevicetoLoad = _physicalDevicesToLoad.Any();

            if (!anyDevicetoLoad)
            {
                // Clearing the abort flag here lets the next LoadDevices run normally.
                OnDevicesLoaded();
                _isAborted = false;
            }
            else
            {
                var device = _physicalDevicesToLoad.Dequeue();
                // The handler is attached before the load call because the initialized event is
                // what dequeues the next device.
                device.DeviceInitializedEvent += DevInitComplete;
                try
                {
                    device.LoadDeviceValues(_isAborted);
                }
                catch (DatabaseException e)
                {
                    // On a database failure the handler is removed and the chain stops. The
                    // remaining queued devices are not loaded, DevicesLoaded is not raised, and
                    // the inner exception is rethrown in a new DatabaseException.
                    device.DeviceInitializedEvent -= DevInitComplete;
                    throw new DatabaseException($"{Localization.StringTable.ErrFailedLoadDeviceDatabase}", e.InnerException);
                }
            }
        }

        private void OnDeviceSelected()
        {
            if (!_fireEvents)
            {
                return;
            }
            if (DeviceSelectedEvent == null)
            {
                return;
            }
            // The first selection gets empty arguments, since there is no previous device or comm
            // type to report.
            if (_previousDevice == null)
            {
                DeviceSelectedEvent(this,
                    new DeviceEventArgs { });
            }
            else
            {
                DeviceSelectedEvent(this, new DeviceEventArgs
                {
                    PreviousDevice = _previousDevice,
                    CommType = _previousDevice.Node.Type.ToCommDevice()
                });
            }
        }

        private void OnDeviceAddressChanged(AddressSetEventArgs args)
        {
            if (!_fireEvents)
            {
                return;
            }
            if (DeviceAddressChanged == null)
            {
                return;
            }
            DeviceAddressChanged(this, args);
        }

        private void OnDevicesLoaded()
        {
            if (!_fireEvents)
            {
                return;
            }
            if (DevicesLoaded == null)
            {
                return;
            }
            DevicesLoaded(this, new EventArgs());
        }

        private void OnDevicesCleared()
        {
            if (!_fireEvents)
            {
                return;
            }
            if (DevicesCleared == null)
            {
                return;
            }
            DevicesCleared(this, new EventArgs());
        }

        private void OnVirtualDeviceAdded(VirtualDeviceEventArgs e)
        {
            // Unlike the other raisers, this ignores _fireEvents.
            if (VirtualDeviceAdded == null)
            {
                return;
            }
            VirtualDeviceAdded(this, e);
        }

        private void DevInitComplete(object sender, EventArgs e)
        {
            // Only Device senders are unsubscribed, but LoadDevice continues the chain for any
            // sender.
            if (sender is Device device)
            {
                device.DeviceInitializedEvent -= DevInitComplete;
            }

            LoadDevice();
        }

        /// <summary>
        ///     Adding devices with a completed identification to _physicalDevices Dictionary.
        /// </summary>
        private void AddDevicesAndNodesToDictionaries(NetworkNode node, ApplicationProfile applicationType)
        {
            //Create device if it is not a Subnetwork
            if (node is DeviceNode deviceNode)
            {
                // Nodes already held, or not yet identified, are skipped. A node identified later
                // is picked up by the next LoadDevices call.
                if (!_physicalDevices[CommManager.CurrentCommType].ContainsKey(deviceNode) && deviceNode.IsIdentificationDone)
                {
                    Device device = new Device(deviceNode, CommManager, MemBankLoader, applicationType, false, null);
                    _physicalDevices[CommManager.CurrentCommType].Add(deviceNode, device);
                }
            }

            // A node with no children ends the recursion here.
            if (node.Nodes.Count() == 0)
            {
                return;
            }

            foreach (var childNode in node.Nodes)
            {
                try
                {
                    AddDevicesAndNodesToDictionaries(childNode, applicationType);
                }
                catch (FileNotFoundException io)
                {
                    // Rethrown with only the message and file name of the original exception.
                    throw new FileNotFoundException(io.Message, io.FileName);
                }
            }
        }

        private void OnNewIdenticationDoneEvent()
        {
            if (!_fireEvents)
            {
                return;
            }

            // Raised right after the address-changed event, once for each completed address write.
            NewIdentificationDoneEvent?.Invoke(this, new EventArgs());
        }
    }
}
