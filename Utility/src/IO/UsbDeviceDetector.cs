/*
 * Watches system USB plug and unplug notifications and turns those matching one vendor and product
 * into inserted and removed events. The constructor opens a device notifier and routes each
 * notification to OnDeviceNotify. A matching arrival or removal is handed to the subclass, which
 * updates the shared connected-device list and returns the affected device. That device is then
 * raised to subscribers. The list also serves as the lock object for the methods that read or
 * extend it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibUsbDotNet;
using LibUsbDotNet.DeviceNotify;

namespace Utility.IO
{
    public abstract class UsbDeviceDetector : IUsbDeviceDetector, IDisposable
    {
        private readonly ushort _vendorId;
        private readonly ushort _productId;
        private readonly IDeviceNotifier _notifier;
        /// <summary>
        /// Shared by this class and subclasses; it is also the object every lock here synchronizes
        /// on.
        /// </summary>
        private readonly List<UsbDevice> _listOfConnectedUsbDevices;

        public event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceInserted;
        public event EventHandler<UsbDeviceInsertedRemovedEventArgs> UsbDeviceRemoved;
        protected abstract UsbDevice AddUsbDeviceToListOfConnectedUsbDevices(DeviceNotifyEventArgs deviceNotifyEventArguments);
        protected abstract UsbDevice RemoveUsbDeviceFromListOfConnectedUsbDevices(DeviceNotifyEventArgs deviceNotifyEventArguments);
        protected abstract bool UsbDeviceExistsInListOfConnectedUsbDevices(UsbDevice usbDevice);
        protected abstract bool IsVendorAndProductSpecificDevice(DeviceNotifyEventArgs deviceNotifyEventArguments);

        protected UsbDeviceDetector(ushort vendorId, ushort productId)
        {
            _vendorId = vendorId;
            _productId = productId;
            _listOfConnectedUsbDevices = new List<UsbDevice>();
            // Notifications begin flowing to OnDeviceNotify as soon as this handler is attached,
            // possibly before a subclass constructor has finished.
            _notifier = DeviceNotifier.OpenDeviceNotifier();
            _notifier.OnDeviceNotify += OnDeviceNotify;
        }

        public int VendorId
        {
            get { return _vendorId; }
        }

        public int ProductId
        {
            get { return _productId; }
        }

        public string VendorIdAsString
        {
            // Formats as four uppercase hex digits after "0x", so 255 becomes "0x00FF".
            get { return String.Format("0x{0}", _vendorId.ToString("X4")); }
        }

        public string ProductIdAsString
        {
            get { return String.Format("0x{0}", _productId.ToString("X4")); }
        }

        protected List<UsbDevice> ListOfConnectedUsbDevices
        {
            get
            {
                // The lock covers only reading the reference; the same list object is returned,
                // not a copy.
                lock (_listOfConnectedUsbDevices)
                {
                    return _listOfConnectedUsbDevices;
                }
            }
        }

        /// <summary>
        /// Only detaches the notification handler; the list and notifier are left as they are.
        /// </summary>
        public virtual void Dispose()
        {
            _notifier.OnDeviceNotify -= OnDeviceNotify;
        }
        
        public bool IsUsbDeviceConnected(UsbDevice usbDevice)
        {
            List<UsbDevice> listOfConnectedDevices;

            ThrowArgumentExceptionOnNull("usbDevice", usbDevice);

            listOfConnectedDevices = _listOfConnectedUsbDevices;

            lock (listOfConnectedDevices)
            {
                // Matches with the == operator against each stored device; throws
                // ArgumentNullException first when the argument is null.
                return _listOfConnectedUsbDevices.Any(connectedUsbDevice => connectedUsbDevice == usbDevice);
            }
        }

        public virtual void AddConnectedUsbDevices(List<UsbDevice> listOfUsbDevices)
        {
            // The lock is held across the whole loop, so the duplicate checks and adds run as one
            // step relative to the other locked methods.
            lock (_listOfConnectedUsbDevices)
            {
                foreach (UsbDevice usbDevice in listOfUsbDevices)
                {
                    // The subclass decides what counts as a duplicate, so the same device passed
                    // twice is stored once.
                    if (!UsbDeviceExistsInListOfConnectedUsbDevices(usbDevice))
                    {
                        _listOfConnectedUsbDevices.Add(usbDevice);
                    }
                }
            }
        }

        public void InvokeUsbDeviceInserted(UsbDevice usbDevice)
        {
            // With no subscribers the event is null and nothing is raised.
            if (UsbDeviceInserted != null)
            {
                UsbDeviceInserted(this, new UsbDeviceInsertedRemovedEventArgs(usbDevice));
            }
        }

        public void InvokeUsbDeviceRemoved(UsbDevice usbDevice)
        {
            if (UsbDeviceRemoved != null)
            {
                UsbDeviceRemoved(this, new UsbDeviceInsertedRemovedEventArgs(usbDevice));
            }
        }
        
        protected void ThrowArgumentExceptionOnNull(string argumentName, object objectToCheckOnNull)
        {
            if (objectToCheckOnNull == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        private void OnDeviceNotify(object sender, DeviceNotifyEventArgs deviceNotifyEventArguments)
        {
            // Notifications for other devices are ignored, as are event types other than arrival
            // and completed removal.
            if (IsVendorAndProductSpecificDevice(deviceNotifyEventArguments))
            {
                if (deviceNotifyEventArguments.EventType == EventType.DeviceArrival)
                {
                    // The subclass both updates the list and supplies the device instance that
                    // subscribers receive.
                    UsbDevice connectedUsbDevice = AddUsbDeviceToListOfConnectedUsbDevices(deviceNotifyEventArguments);

                    InvokeUsbDeviceInserted(connectedUsbDevice);
                }
                else if (deviceNotifyEventArguments.EventType == EventType.DeviceRemoveComplete)
                {
                    UsbDevice removedUsbDevice = RemoveUsbDeviceFromListOfConnectedUsbDevices(deviceNotifyEventArguments);

                    InvokeUsbDeviceRemoved(removedUsbDevice);
                }
            }
        }
    }
}
