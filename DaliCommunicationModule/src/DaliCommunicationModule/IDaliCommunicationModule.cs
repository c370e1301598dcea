using System;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;

namespace DaliCommunicationModule
{
    /// <summary>
    /// The DALI bus as the DALI comm layer uses it: interface selection and connection, commands
    /// and memory bank access by short address, discovery, commissioning and grouping.
    /// </summary>
    public interface IDaliCommunicationModule
    {
        event EventHandler<LoggingEventArgs> OnLoggingEvent;
        event EventHandler<SniffingEventArgs> OnSniffingDataEvent;
        event EventHandler<DiscoverStatusEventArgs> OnDiscoverEvent;
        event EventHandler<DiscoverStatusEventArgs> OnCommissioningEvent;

        string SelectedInterface { get; set; }
        bool IsConnected { get; }
        bool SniffingAvailable { get; }
        bool PowerSwitchable { get; }

        void ShowSettingsWindow();
        Dictionary<string, string> GetAvailableInterfaces();
        Dictionary<string, string> GetAvailablePorts(string daliInterface);
        void Connect();
        void Disconnect();

        CommunicationData CommandSend(byte shortAddress, int cmdId, byte data);
        CommunicationData Read(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes);
        CommunicationData Write(byte shortAddress, ushort memoryBank, byte address, byte[] data);
        void ResetDtr();

        NumberOfDevices ScanByRandomAddress(byte customAddress = 255);
        DiscoveredDevices ScanByShortAddress(CancellationToken cancellationToken);
        byte? ScanSingleDeviceByShortAddress(CancellationToken cancellationToken);
        byte? CommissionSingleDevice();
        List<byte> CommissionAllDevices();
        List<byte> CommissionUncommissionedDevices();
        List<byte> CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses);
        bool CompleteReset();

        Commands GetCommands();
        bool StartSniffing();
        void StopSniffing();
        void SwitchPowerSupply(bool on);
        string GetApplication();
        string GetApplicationUniqueId(int? id = null);
        string GetVersion();
        byte? GetHardwareVersion();
        void Blink(byte shortAddress);
        CommunicationData RemoveFromGroup(byte shortAddress, int groupNumber);
        CommunicationData AddToGroup(byte shortAddress, int groupNumber);
        void SetGlitchFilter(bool enabled);
        bool IsUsbInterfaceDetected();
    }
}
