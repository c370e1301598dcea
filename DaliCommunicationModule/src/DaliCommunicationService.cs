/*
 * Acts as the front end of a DALI communication module. It forwards each request to one of four
 * collaborators: the I/O handler list, the memory-bank module, the bus controller used for
 * discovery and commissioning, or the command sender. Most handler operations go to the first
 * handler whose IsActive is true. Events from the bus controller and from every handler are raised
 * again with this service as the sender. Blinking runs on its own thread, which shares the
 * _blinking and _stopBlinking flags with Blink so that a new blink stops and waits for the
 * previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using DaliCommunicationModule;
using Utility;

class DaliCommunicationService : IDaliCommunicationModule
{
    #region constants
    private const int MAX_LEVEL_COMMAND = 5;
    private const int MIN_LEVEL_COMMAND = 6;
    private const int QUERY_ACTUAL_LEVEL = 160;
    /// <summary>
    /// BlinkThread passes this as the command id when it restores the level it saved before
    /// blinking.
    /// </summary>
    private const int DIRECT_ARC_POWER_CONTROL = -1;
    private const int ADD_TO_GROUP_0_CMD = 96;
    private const int REMOVE_FROM_GROUP_0_CMD = 112;
    /// <summary>
    /// Default target of ScanByRandomAddress when the caller gives no address.
    /// </summary>
    private const byte BROADCAST_ADDRESS = 255;
    #endregion
    #region private fields

    /// <summary>
    /// Most members act on the first handler with IsActive set, while the SelectedInterface setter,
    /// Disconnect, GetAvailableInterfaces and IsUsbInterfaceDetected go over every handler.
    /// </summary>
    private readonly List<DaliIoHandler> _daliIoHandlers;
    private readonly DaliModule _mbModule;
    private readonly DaliBusController _discovery;
    private readonly CommandSender _command;

    /// <summary>
    /// Set and cleared by BlinkThread, and read by Blink to decide whether a running blink must be
    /// stopped first.
    /// </summary>
    private bool _blinking;
    private bool _stopBlinking;
    private Thread _blinkThread;
    #endregion

    #region constructor

    internal DaliCommunicationService(List<DaliIoHandler> daliIoHandlers, DaliModule mbModule, DaliBusController discovery, CommandSender command)
    {
        _daliIoHandlers = daliIoHandlers;
        _mbModule = mbModule;
        _discovery = discovery;
        _command = command;

        // Subscribed once here, so discovery and commissioning progress reaches this service's
        // events for its whole lifetime.
        _discovery.DeviceDiscovered += Command_OnDiscoverEvent;
        _discovery.CommissioningProgressed += Command_OnCommissioningEvent;
        foreach (var daliIoHandler in _daliIoHandlers)
        {
            daliIoHandler.LoggingEvent += OnDaliIoHandler_LoggingEvent;
            daliIoHandler.SniffingDataEvent += OnDaliIoHandler_SniffingEvent;
        }
    }

    #endregion

    #region public events

    public event EventHandler<LoggingEventArgs> OnLoggingEvent;
    public event EventHandler<SniffingEventArgs> OnSniffingDataEvent;

    public event EventHandler<DiscoverStatusEventArgs> OnDiscoverEvent;
    public event EventHandler<DiscoverStatusEventArgs> OnCommissioningEvent;
    #endregion

    #region public properties

    public string SelectedInterface
    {
        // The getter reads only the active handler, but the setter writes to every handler, so
        // each holds the same selection whichever becomes active.
        get => _daliIoHandlers.First(x => x.IsActive)?.SelectedInterface;
        set => _daliIoHandlers.ForEach(x => x.SelectedInterface = value);
    }

    public bool IsConnected => _daliIoHandlers.First(x => x.IsActive).IsConnected;

    public bool SniffingAvailable => _daliIoHandlers.First(x => x.IsActive).SniffingAvailable;

    public bool PowerSwitchable => _daliIoHandlers.First(x => x.IsActive).PowerSwitchable;

    #endregion
    #region public methods

    public void ShowSettingsWindow()
    {
        _daliIoHandlers.First(x => x.IsActive).SelectInterface();
    }

    public Dictionary<string, string> GetAvailableInterfaces()
    {
        var availableInterfaces = new Dictionary<string, string>();
        foreach (var daliIoHandler in _daliIoHandlers)
        {
            var moduleInterfaces = daliIoHandler.CreateInterfaceMap();

            // Union removes only pairs equal in both key and value, so if two handlers report the
            // same key with different values, ToDictionary throws ArgumentException.
            availableInterfaces = availableInterfaces
                .Union(moduleInterfaces)
                .ToDictionary(k => k.Key, v => v.Value);
        }

        return availableInterfaces;
    }

    public Dictionary<string, string> GetAvailablePorts(string daliInterface)
    {
        // Ports come from the first DaliController in the list, even when another handler is the
        // active one.
        return _daliIoHandlers.First(x => x is DaliController).GetAvailableInterfaces(daliInterface);
    }

    public void Connect()
    {
        _daliIoHandlers.First(x => x.IsActive).InitializeBus();
    }

    public void Disconnect()
    {
        // Releases the bus on every handler, not just the active one.
        _daliIoHandlers.ForEach(x => x.ReleaseBus());
    }


    public CommunicationData CommandSend(byte shortAddress, int cmdId, byte data)
    {
        CommunicationData result = _command.CommandSend(shortAddress, cmdId, data);
        return result;
    }

    public CommunicationData Read(byte shortAddress, ushort memoryBank, byte address, byte nrOfBytes)
    {
        CommunicationData result = _mbModule.ReadMemoryLocation(shortAddress, memoryBank, address, nrOfBytes);
        return result;
    }

    public CommunicationData Write(byte shortAddress, ushort memoryBank, byte address, byte[] data)
    {
        CommunicationData result = _mbModule.WriteMemoryLocation(shortAddress, memoryBank, address, data);
        return result;
    }

    public void ResetDtr()
    {
        _mbModule.ResetTransferRegisters();
    }

    public NumberOfDevices ScanByRandomAddress(byte customAddress = BROADCAST_ADDRESS)
    {
        return _discovery.CountDevices(customAddress);
    }

    public DiscoveredDevices ScanByShortAddress(CancellationToken cancellationToken)
    {
        return _discovery.DiscoverDevices(cancellationToken);
    }

    public byte? ScanSingleDeviceByShortAddress(CancellationToken cancellationToken)
    {
        return _discovery.FindFirstShortAddress(cancellationToken);
    }

    public byte? CommissionSingleDevice()
    {
        return _discovery.GetFirstFreeShortAddress();
    }

    public List<byte> CommissionAllDevices()
    {
        return _discovery.GetShortAddresses();
    }

    public List<byte> CommissionUncommissionedDevices()
    {
        return _discovery.GetAllShortAddresses();
    }

    public List<byte> CommissionUncommissionedDevicesAndDevicesOnShortAddress(
        List<byte> shortAddresses)
    {
        return _discovery.ResetShortAddresses(shortAddresses);
    }

    public bool CompleteReset()
    {
        return _discovery.CheckBusReady();
    }

    public Commands GetCommands()
    {
        return _daliIoHandlers.First(x => x.IsActive).GetAllCommands();
    }

    public bool StartSniffing()
    {
        return _daliIoHandlers.First(x => x.IsActive).StartSniffing();
    }

    public void StopSniffing()
    {
        _daliIoHandlers.First(x => x.IsActive).ResetSniffingState();
    }

    public void SwitchPowerSupply(bool on)
    {
        // With no interface selected, or an active handler that is not connected, the call does
        // nothing and reports nothing.
        if (SelectedInterface != null && IsConnected)
        {
            _daliIoHandlers.First(x => x.IsActive).SwitchPowerSupply(on);
        }
    }

    public string GetApplication()
    {
        return _daliIoHandlers.First(x => x.IsActive).ReadDeviceString();
    }

    public string GetApplicationUniqueId(int? id = null)
    {
        return _daliIoHandlers.First(x => x.IsActive).GetSerialNumber(id);
    }

    public string GetVersion()
    {
        return _daliIoHandlers.First(x => x.IsActive).ReadStringValue();
    }

    public byte? GetHardwareVersion()
    {
        return _daliIoHandlers.First(x => x.IsActive).ReadOptionalByte();
    }

    public void Blink(byte shortAddress)
    {
        // A running blink is asked to stop, and Join waits until that thread has restored its
        // device's level before the new thread starts.
        if (_blinking)
        {
            _stopBlinking = ConstantTable.GetNumberFromResource(1) != 0;
            _blinkThread.Join();
        }
        // A new thread is made for each call, so Blink returns at once while the blink sequence
        // runs in the background.
        _blinkThread = new Thread(() => BlinkThread(shortAddress));
        _blinkThread.Start();
    }

    public CommunicationData RemoveFromGroup(byte shortAddress, int groupNumber)
    {
        // Both arguments are range-checked against bounds from ConstantTable before any command is
        // sent on the bus.
        if (shortAddress > ConstantTable.GetNumberFromResource(17)) throw new ArgumentOutOfRangeException(nameof(shortAddress), DaliResources.LocalizedStringFour);
        if (groupNumber < ConstantTable.GetNumberFromResource(2) || groupNumber > ConstantTable.GetNumberFromResource(27)) throw new ArgumentOutOfRangeException(nameof(groupNumber), DaliResources.LocalizedStringThree);

        // The group number is folded into the command id. The data byte sent with it is a fixed
        // value from ConstantTable.
        var daliCommand = GetRemoveFromGroupCommand(groupNumber);
        CommunicationData result =
        CommandSend(shortAddress, daliCommand, (byte)ConstantTable.GetNumberFromResource(2));
        return result;
    }

    public CommunicationData AddToGroup(byte shortAddress, int groupNumber)
    {
        if (shortAddress > ConstantTable.GetNumberFromResource(17)) throw new ArgumentOutOfRangeException(nameof(shortAddress), DaliResources.LocalizedStringFour);
        if (groupNumber < ConstantTable.GetNumberFromResource(2) || groupNumber > ConstantTable.GetNumberFromResource(27)) throw new ArgumentOutOfRangeException(nameof(groupNumber), DaliResources.LocalizedStringThree);

        var daliCommand = GetAddToGroupCommand(groupNumber);
        CommunicationData result =
        CommandSend(shortAddress, daliCommand, (byte)ConstantTable.GetNumberFromResource(2));
        return result;
    }

    public void SetGlitchFilter(bool enabled)
    {
        _daliIoHandlers.First(x => x.IsActive).SetStatusWord(enabled);
    }

    public bool IsUsbInterfaceDetected()
    {
        foreach (var daliIoHandler in _daliIoHandlers)
        {
            // Returns as soon as any handler reports a USB device; the later handlers are not
            // asked.
            if (daliIoHandler.IsUsbDeviceConnected())
            {
                return ConstantTable.GetNumberFromResource(1) != 0;
            }
        }

        return ConstantTable.GetNumberFromResource(2) != 0;
    }

    #endregion

    #region private methods

    /// <summary>
    /// Command id is a base from ConstantTable plus the group number, so group n maps to base + n.
    /// AddToGroup and RemoveFromGroup have already checked that n is in range.
    /// </summary>
    private static int GetAddToGroupCommand(int groupNumber)
    {
        return ConstantTable.GetNumberFromResource(28) + groupNumber;
    }

    private static int GetRemoveFromGroupCommand(int groupNumber)
    {
        return ConstantTable.GetNumberFromResource(29) + groupNumber;
    }

    /// <summary>
    /// Saves the device's current level, then repeatedly sends a pair of commands with a pause
    /// after each until the step count is reached or a stop is requested. It then restores the
    /// saved level through direct arc power control.
    /// </summary>
    private void BlinkThread(byte shortAddress)
    {
        _blinking = ConstantTable.GetNumberFromResource(1) != 0;
        _stopBlinking = ConstantTable.GetNumberFromResource(2) != 0;

        //QUERY TO GET THE INITIAL ACTUAL LEVEL

        int numberOfSteps = ConstantTable.GetNumberFromResource(13);
        // Queries the device before blinking so that the level can be put back afterwards.
        CommunicationData queryLevel = CommandSend(shortAddress, ConstantTable.GetNumberFromResource(30), (byte)ConstantTable.GetNumberFromResource(2));
        // Keeps one byte of the reply's Data, chosen by an index from ConstantTable, as the level
        // to restore.
        byte level = queryLevel.Data[ConstantTable.GetNumberFromResource(2)];

        int i = ConstantTable.GetNumberFromResource(2);
        // The loop counter starts and steps by values from ConstantTable and ends at
        // numberOfSteps.
        while (i < numberOfSteps)
        {
            CommandSend(shortAddress, ConstantTable.GetNumberFromResource(13), (byte)ConstantTable.GetNumberFromResource(2));
            Thread.Sleep(ConstantTable.GetNumberFromResource(31));
            CommandSend(shortAddress, ConstantTable.GetNumberFromResource(12), (byte)ConstantTable.GetNumberFromResource(2));
            Thread.Sleep(ConstantTable.GetNumberFromResource(31));
            // The stop flag is checked only after both commands and both pauses, so a stop request
            // takes effect at the end of a full cycle, and Blink's Join waits that long.
            if (_stopBlinking) break;
            i += ConstantTable.GetNumberFromResource(1);
        }

        //Set back to actual light level
        CommandSend(shortAddress, DIRECT_ARC_POWER_CONTROL, level);
        // Cleared only after the restore command, so a Blink call made before this point still
        // stops and joins this thread.
        _blinking = ConstantTable.GetNumberFromResource(2) != 0;
    }

    private void Command_OnDiscoverEvent(object sender, DiscoverStatusEventArgs args)
    {
        // Sender is replaced with this service. The null-conditional call means no subscriber is
        // needed.
        OnDiscoverEvent?.Invoke(this, args);
    }

    private void Command_OnCommissioningEvent(object sender, DiscoverStatusEventArgs args)
    {
        // Forwards commissioning progress from the bus controller to this service's subscribers,
        // with this service as the sender.
        OnCommissioningEvent?.Invoke(this, args);
    }

    private void OnDaliIoHandler_LoggingEvent(object sender, LoggingEventArgs e)
    {
        // Handler log messages reach subscribers with this service as the sender.
        OnLoggingEvent?.Invoke(this, e);
    }

    private void OnDaliIoHandler_SniffingEvent(object sender, SniffingEventArgs e)
    {
        // Sniffed bus data from any handler is re-raised with this service as the sender.
        OnSniffingDataEvent?.Invoke(this, e);
    }

    private void Blink()
    {
        // Runs the blink sequence on the calling thread, at a short address taken from
        // ConstantTable, and returns only after the level is restored.
        BlinkThread((byte)ConstantTable.GetNumberFromResource(16));
    }

    #endregion
}
