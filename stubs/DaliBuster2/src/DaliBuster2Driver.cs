// Stands in for the IOLab DaliBuster2 USB driver (namespace IOLab.DaliBuster2Driver): the HID
// device list, the interface's own settings and readings, and the IDali of the interface. The one
// interface here is the simulated one described by the bus data file (SimulatedBus.cs).
using System.Collections.Generic;
using IOLab.Dali;
using IOLab.Generic;

namespace IOLab.DaliBuster2Driver
{
    public static class Commands
    {
        public enum ByteAddress
        {
            LED,
            DALI_CURRENT
        }

        public enum Uint32Address
        {
            DALI_TERMINATION_RESISTOR
        }

        public enum StringAddress
        {
            DEVICE_STATE
        }
    }

    public enum Axis
    {
        AXIS_MAIN
    }

    public enum SettingValueRetention
    {
        Sram
    }

    public enum EDataId
    {
        DALI_SUPPLY_CURRENT
    }

    public enum FrameErrors
    {
        NO_ERROR,
        FRAMING_ERROR
    }

    /// <summary>
    /// The DaliBuster2 interface as an IDali: while started, each command frame goes onto the bus.
    /// </summary>
    public sealed class DaliBuster2Dali : IDali
    {
        private readonly SimulatedBus _bus;

        internal DaliBuster2Dali(SimulatedBus bus, string resourceDescription)
        {
            _bus = bus;
            ResourceDescription = resourceDescription;
        }

        public int DeviceId => _bus.DeviceId;
        public string ResourceDescription { get; }
        public BusStatus BusStatus { get; private set; } = BusStatus.BUS_OFFLINE;

        public BusResults Start()
        {
            BusStatus = BusStatus.BUS_ONLINE;
            _bus.InUse = true;
            Logger.Instance.Log(Severity.Info, "DaliBuster2", "Bus started on " + ResourceDescription);
            return BusResults.OK;
        }

        public BusResults Stop()
        {
            BusStatus = BusStatus.BUS_OFFLINE;
            _bus.InUse = false;
            Logger.Instance.Log(Severity.Info, "DaliBuster2", "Bus stopped on " + ResourceDescription);
            return BusResults.OK;
        }

        /// <summary>The answer to a forward frame; null while the interface is not started.</summary>
        internal BusAnswer? Send(byte[] frame)
        {
            return BusStatus == BusStatus.BUS_ONLINE ? _bus.Send(frame[0], frame[1]) : (BusAnswer?)null;
        }
    }

    /// <summary>
    /// The interface's USB side: its HID listing, serial number, state strings and settings.
    /// </summary>
    public sealed class DaliBuster2CommStack
    {
        private readonly SimulatedBus _bus;

        private DaliBuster2CommStack(SimulatedBus bus)
        {
            _bus = bus;
        }

        /// <summary>Device id and description of each DaliBuster2 on USB; "Not in use" while free.</summary>
        public static Dictionary<int, string> GetHidDevices()
        {
            var devices = new Dictionary<int, string>();
            SimulatedBus bus = SimulatedBus.Find();
            if (bus != null)
                devices.Add(bus.DeviceId, "DaliBuster2 USB DALI interface (" + (bus.InUse ? "In use" : "Not in use") + ")");
            return devices;
        }

        /// <summary>Null when no interface has that device id.</summary>
        public static string GetSerialNumber(int deviceId) => Instance(deviceId)?._bus.Interface.SerialNumber;

        /// <summary>Null when no interface has that device id.</summary>
        public static DaliBuster2CommStack Instance(int deviceId)
        {
            SimulatedBus bus = SimulatedBus.Find();
            return bus != null && bus.DeviceId == deviceId ? new DaliBuster2CommStack(bus) : null;
        }

        public bool WriteByte(byte address, byte axis, byte index, byte value) => Store("byte", address, axis, index, value);

        public bool WriteUInt32(byte address, byte axis, byte retention, uint value) => Store("uint", address, axis, retention, value);

        /// <summary>Device state string: index 0 is the running state, 1 its build.</summary>
        public bool ReadString(byte address, byte axis, byte index, out string value)
        {
            value = null;
            if (address != (byte)Commands.StringAddress.DEVICE_STATE)
                return false;
            value = index == 0 ? _bus.Interface.DeviceState : _bus.Interface.Build;
            return value != null;
        }

        /// <summary>The current the interface supplies to the bus, in mA.</summary>
        public bool ReadByte(byte address, byte axis, byte index, out byte value)
        {
            value = 0;
            if (address != (byte)Commands.ByteAddress.DALI_CURRENT)
                return false;
            value = _bus.Interface.SupplyCurrent;
            return true;
        }

        private bool Store(string kind, byte address, byte axis, byte index, uint value)
        {
            lock (_bus.Settings)
                _bus.Settings[kind + address + "/" + axis + "/" + index] = value;
            return true;
        }
    }
}
