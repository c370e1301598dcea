using System;
using System.Collections.Generic;
using DaliCommunicationModule;
using IOLab.Dali;

/// <summary>
/// One DALI interface as the module drives it (DaliController is the one there is): selection,
/// bus start and stop, commands by short address, commissioning, sniffing and the interface's own
/// readings.
/// </summary>
internal interface DaliIoHandler
{
    event EventHandler<LoggingEventArgs> LoggingEvent;
    event EventHandler<SniffingEventArgs> SniffingDataEvent;
    event EventHandler<CommLayerInterface.DiscoverStatusEventArgs> CommissioningEvent;

    bool IsActive { get; }
    bool IsConnected { get; }
    string SelectedInterface { get; set; }
    bool SniffingAvailable { get; }
    bool PowerSwitchable { get; }

    void SelectInterface();
    Dictionary<string, string> CreateInterfaceMap();
    Dictionary<string, string> GetAvailableInterfaces(string selectedInterface);
    void InitializeBus();
    void ReleaseBus();
    CommLayerInterface.Commands GetAllCommands();

    DaliResults DaliRead(byte shortAddress, IDaliObject cmd, ref byte data);
    DaliResults DaliWrite(byte shortAddress, IDaliObject cmd, byte data);
    List<byte> StartCommissioning(bool keepShortAddress, bool automatic);
    List<byte> GetShortAddresses();

    bool StartSniffing();
    void ResetSniffingState();
    void SwitchPowerSupply(bool on);
    void SetStatusWord(bool on);
    string ReadDeviceString();
    string GetSerialNumber(int? id = null);
    string ReadStringValue();
    byte? ReadOptionalByte();
    bool IsUsbDeviceConnected();
}
