/*
 * Watches for one USB device, picked by vendor and product id, and reports its arrival, removal,
 * connection state and serial ports. The constructor subscribes to a LibUsbDotNet notifier. Events
 * that match the device are raised as UsbDeviceInserted or UsbDeviceRemoved. Port and connection
 * checks query WMI on the local machine. They match device ids that contain the VID_/PID_ strings
 * built in the constructor. Dispose only removes the notifier handler.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using LibUsbDotNet.DeviceNotify;
using LibUsbDotNet.DeviceNotify.Info;

namespace Utility.IO
{
    public class UsbDetector : IUsbDetector
    {
        private readonly ushort _vendorId;
        private readonly ushort _productId;
        private readonly string _vendorIdString;
        private readonly string _productIdString;
        private readonly IDeviceNotifier _notifier;

        public UsbDetector(ushort vendorId, ushort productId)
        {
            _vendorId = vendorId;
            _productId = productId;

            // Ids become four uppercase hex digits with zero padding, so vendorId 4660 (0x1234)
            // gives "VID_1234". These strings must match how WMI writes device ids.
            _vendorIdString = $@"VID_{vendorId.ToString("X4")}";
            _productIdString = $@"PID_{productId.ToString("X4")}";

            // Events start to arrive as soon as the constructor returns, and they keep arriving
            // until Dispose detaches the handler.
            _notifier = DeviceNotifier.OpenDeviceNotifier();
            _notifier.OnDeviceNotify += notifier_OnDeviceNotify;
        }


        public event EventHandler UsbDeviceInserted;

        public event EventHandler UsbDeviceRemoved;

        public void Dispose()
        {
            _notifier.OnDeviceNotify -= notifier_OnDeviceNotify;
        }

        public List<string> GetComPortsForUsbDevice()
        {
            return GetAllComPorts();
        }

        /// <summary>
        /// Only NotImplementedException is turned into false. Other failures, such as a WMI connect
        /// error, reach the caller.
        /// </summary>
        public bool IsConnected()
        {
            try
            {
                return CheckUsbDeviceIsConnected();
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI (System.Management), so no USB device can be found through it.
                return false;
            }
        }


        /// <summary>
        /// A port counts only if it is among the system's current serial port names and also among
        /// this device's WMI ports. Both tests use exact string equality.
        /// </summary>
        public bool ComportMatchesDevice(string port)
        {
            return CheckIsComPort(port);
        }


        /// <summary>
        /// Notifications for other devices, and event types other than arrival and remove-complete,
        /// are ignored.
        /// </summary>
        private void notifier_OnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            if (CheckDevice(e))
            {
                if (e.EventType == EventType.DeviceArrival)
                {
                    OnUsbDeviceInserted();
                }
                if (e.EventType == EventType.DeviceRemoveComplete)
                {
                    OnUsbDeviceRemoved();
                }
            }
        }

        /// <summary>
        /// A notification with no Device info gives false. The vendor id and the product id must
        /// both match.
        /// </summary>
        private bool CheckDevice(DeviceNotifyEventArgs args)
        {
            IUsbDeviceNotifyInfo device = args.Device;
            if (device != null && device.IdVendor == _vendorId)
            {
                var usb = device;
                if (usb.IdProduct == _productId)
                {
                    return true;
                }

                return false;
            }
            return false;
        }

        private List<string> GetAllComPorts()
        {
            string query = "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\"";
            // The LIKE pattern has % at both ends, so any DeviceID that contains
            // "VID_xxxx&PID_xxxx" matches, whatever its prefix or suffix.
            query += $"AND DeviceID LIKE \"%{_vendorIdString}&{_productIdString}%\"";

            var comPorts = new List<string>();

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(GetScope(Environment.MachineName, "root\\CIMV2"), new ObjectQuery(query)))
            {
                using (ManagementObjectCollection objectCollection = searcher.Get())
                {
                    foreach (var usbObj in objectCollection)
                    {
                        var usbObject = (ManagementObject) usbObj;
                        var caption = usbObject["Caption"].ToString();
                        // Entities whose caption has no "(COM" add nothing, so the list can be
                        // empty.
                        if (caption.Contains("(COM"))
                        {
                            // Cut off beginning of caption.
                            caption = caption.Substring(caption.LastIndexOf("(COM", StringComparison.Ordinal) + 1);
                            // For example, "USB Serial Device (COM5)" becomes "COM5)" after the
                            // cut, and then "COM5".
                            caption = caption.Replace(")", String.Empty);
                            comPorts.Add(caption);
                        }
                    }
                }
            }

            return comPorts;
        }

        private bool CheckIsComPort(string port)
        {
            // GetPortNames is checked first, so ports that are absent from it never trigger the
            // WMI query.
            var validPorts = SerialPort.GetPortNames().ToList();
            if (validPorts.Contains(port))
            {
                var comPortsForUsb = GetAllComPorts();
                return comPortsForUsb.Contains(port);
            }

            return false;
        }

        private bool CheckUsbDeviceIsConnected()
        {
            // This yields, for example, "USB\VID_1234&PID_5678". Dependent holds the device's full
            // WMI path, so it is matched as a substring.
            var query = string.Format($@"USB\{_vendorIdString}&{_productIdString}");
            var objectQuery = new ObjectQuery("SELECT * FROM Win32_USBControllerDevice where Dependent like '%" + query + "%'");

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(GetScope(Environment.MachineName, "root\\CIMV2"), objectQuery))
            {
                using (ManagementObjectCollection objCollection = searcher.Get())
                {
                    // Any matching record is treated as connected.
                    if (objCollection.Count > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        private void OnUsbDeviceInserted()
        {
            // Copying the delegate to a local means a handler that unsubscribes between the null
            // check and the call cannot cause a null invoke.
            var deviceInserted = UsbDeviceInserted;
            deviceInserted?.Invoke(this, new System.EventArgs());
        }

        private void OnUsbDeviceRemoved()
        {
            var deviceRemoved = UsbDeviceRemoved;
            deviceRemoved?.Invoke(this, new System.EventArgs());
        }


        /// <summary>
        /// Each query builds and connects a fresh scope, for example "\\MYPC\root\CIMV2". If the
        /// connection fails, the exception comes out of the query method that called this one.
        /// </summary>
        private ManagementScope GetScope(string machineName, string path)
        {
            ConnectionOptions options = new ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                Authentication = AuthenticationLevel.PacketPrivacy,
                EnablePrivileges = true
            };

            ManagementScope newScope = new ManagementScope()
            {
                Path = new ManagementPath($@"\\{machineName}\{path}"),
                Options = options
            };

            newScope.Connect();
            return newScope;
        }
    }
}
