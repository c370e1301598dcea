/*
 * Wraps an underlying communication object, `_comm`, behind the layer's interfaces. Calls that
 * need a live link first check the connection and return null when it is down. Interface and port
 * choices are read from `Settings`, and `ChangeInterfaceAndPortInSettings` also writes them back
 * into it. Outgoing messages pass through `_messageQueue`. Events from `_comm` for logging,
 * sniffing and discovery are re-raised to this layer's subscribers, with the layer itself as the
 * sender.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CommLayerInterface;
using DaliCommunicationModule;
using NetworkLayout;

internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    /// <summary>
    /// Writes a log line first, then searches only the first group, first value, first interface
    /// and first port entry. It assumes each of those levels has at least one element; indexing an
    /// empty level throws instead of returning false.
    /// </summary>
    public bool FindSelectedPort(string selectedPort, string selectedInterface)
    {
        WriteTempLogFile("dalicommlog.log", string.Format("{0} {1}", "FindSelectedPort: " + selectedPort + " " + selectedInterface, DateTime.Now));
        // search in existing settings if the selected port exists
        return Settings.Groups[0].Values[0].Items[0].Items[0].Items.Any(i => i.Value == selectedPort);
    }

    public static bool WriteTempLogFile(string strFileName, string strMessage)
    {
        // Appends one line to a file in the user's temp folder. Any exception is caught and
        // swallowed, so the only sign of failure is the false result.
        var result = false;
        try
        {
            var fs = new FileStream(Path.GetTempPath() + "\\" + strFileName, FileMode.Append, FileAccess.Write);
            var streamWriter = new StreamWriter(fs);
            streamWriter.WriteLine(strMessage);
            streamWriter.Close();
            fs.Close();
            result = true;
        }
        catch (Exception ex)
        {
            var errMessage = ex.Message;
        }

        return result;
    }

    public ItemValue GetFirstConnectedInterface()
    {
        // Returns the first interface item under the first settings group and value, or null when
        // that value holds no items.
        if (Settings.Groups[0].Values[0].Items.Any())
        {
            return Settings.Groups[0].Values[0].Items.First();
        }

        return null;
    }

    public ItemValue GetPortOfFirstConnectedInterface()
    {
        var validDaliPorts = GetConnectedPorts();

        // Returns the first entry from `GetConnectedPorts`, or null when it found none.
        if (validDaliPorts.Any())
        {
            return validDaliPorts[0];
        }

        return null;
    }

    public List<string> GetDeviceAddresses()
    {
        var addresses = new List<string>();

        // Builds 80 strings: "0" to "63" for the 64 DALI short addresses, then "G0" to "G15" for
        // the 16 DALI groups. Invariant culture keeps the digits the same under any locale.
        addresses.AddRange(Enumerable.Range(0, 64).Select(x => x.ToString(CultureInfo.InvariantCulture)).ToList());
        addresses.AddRange(Enumerable.Range(0, 16).Select(x => "G" + x.ToString(CultureInfo.InvariantCulture)).ToList());
        return addresses;
    }

    public string GetApplication()
    {
        // Gives null rather than calling `_comm` when `CheckIfConnected` reports no connection.
        return !CheckIfConnected() ? null : _comm.GetApplication();
    }

    public string GetApplicationUniqueId()
    {
        return !CheckIfConnected() ? null : _comm.GetApplicationUniqueId();
    }

    public string GetVersion()
    {
        return !CheckIfConnected() ? null : _comm.GetVersion();
    }

    public byte? GetHardwareVersion()
    {
        return CheckIfConnected() ? _comm.GetHardwareVersion() : null;
    }

    public void AbortCommunication()
    {
        // Cancels the shared source that commissioning also uses. `RaiseCommissioningResult` calls
        // `CancellationTokenAllocation` once it has reported the result.
        _cancellationSource.Cancel();
    }

    public void AbortCommissioning()
    {
        _cancellationSource.Cancel();
    }

    public bool AbortCommissioningSupported()
    {
        return true;
    }

    public void ShowSettingsWindow()
    {
        _comm.ShowSettingsWindow();
    }

    public InterfaceConnectionStatus Connect()
    {
        _comm.Connect();
        // Subscribers are notified before the status is read back. The return value reflects
        // `_comm.IsConnected` after the connect attempt, not whether `Connect` itself succeeded.
        RaiseConnectionChanged();

        return _comm.IsConnected ? InterfaceConnectionStatus.Connected : InterfaceConnectionStatus.Disconnected;
    }

    public bool Disconnect()
    {
        _comm.Disconnect();
        RaiseConnectionChanged();

        // Returns the connection state after the disconnect, so true means the link is still up.
        return _comm.IsConnected;
    }

    public ConnectionStatus GetConnectionStatus()
    {
        // `GetApplication` and `GetApplicationUniqueId` return null here when disconnected.
        return new ConnectionStatus(_comm.IsConnected ? InterfaceConnectionStatus.Connected : InterfaceConnectionStatus.Disconnected, GetApplication(), GetApplicationUniqueId());
    }

    public void StartSniffer()
    {
        // Starting is skipped silently when sniffing is unavailable, while stopping is always
        // passed on to `_comm`.
        if (SniffingAvailable)
        {
            _comm.StartSniffing();
        }
    }

    public void StopSniffer()
    {
        _comm.StopSniffing();
    }

    public CommunicationMessage GetLastMessage()
    {
        // An empty queue throws rather than returning null, so callers must check for queued
        // messages first. Each call removes the message it returns.
        if (_messageQueue.Count < 1)
        {
            throw new IndexOutOfRangeException(Resources._noMessageQueued);
        }

        return _messageQueue.Dequeue();
    }

    public void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node)
    {
        // The order matters. Communication is opened in write mode, devices are discovered and
        // then the first child node is initialized. Communication is finalized before the done
        // event fires. `node.Nodes` must contain at least one child, or `First` throws.
        InitializeCommunication(node, ReadWriteStatus.Write, true);

        InitializeDiscover(devices, node);

        Initialize(node.Nodes.First());

        FinalizeCommunication(node);

        OnDeviceInitDone();
    }

    public void Dispose()
    {
    }

    /// <summary>
    ///     Changes the interface and port in the settings to the found values.
    /// </summary>
    /// <param name="interfaceStr">The interface string.</param>
    /// <param name="port">The port to be set as chosen value.</param>
    /// <returns>The new settings.</returns>
    public CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port)
    {
        ItemValue foundItem = null;

        CommunicationSetting csSettingsCopy;
        // The break leaves only the inner loop. When several values hold an item with this name,
        // the match from the last such value wins.
        foreach (var groupValue in Settings.Groups[0].Values)
        {
            foreach (var i in groupValue.XmlItems)
            {
                if (i.Name == interfaceStr)
                {
                    foundItem = i;
                    break;
                }
            }
        }

        csSettingsCopy = new CommunicationSetting();
        // `foundItem` is the same object held in `Settings`, so the `ChosenValue` assignments
        // below also change the live settings, not just the returned copy.
        if (foundItem != null)
        {
            var settingItem = new ItemValue
            {
                Name = Resources.CommunicationInterface,
                ChosenValue = foundItem,
                ItemType = SettingsType.SelectionList,
                Value = Decoder.Ok
            };
            settingItem.Items = new[] { foundItem };

            // Picks the port automatically when the interface has exactly one entry. Under that
            // entry, a single child is chosen directly. With several children, the first one whose
            // `Name` equals `port` is chosen. If none matches, `ChosenValue` is left as it was.
            if (foundItem.Items != null && foundItem.Items.Length == 1)
            {
                foundItem.ChosenValue = foundItem.Items[0];

                if (foundItem.ChosenValue.Items != null)
                {
                    if (foundItem.ChosenValue.Items.Length == 1)
                    {
                        //Selects the interface port if the port has single interface
                        foundItem.ChosenValue.ChosenValue = foundItem.ChosenValue.Items[0];
                    }
                    else if (foundItem.ChosenValue.Items.Length > 1)
                    {
                        foreach (var i in foundItem.ChosenValue.Items)
                        {
                            if (i.Name == port)
                            {
                                foundItem.ChosenValue.ChosenValue = i;
                                break;
                            }
                        }
                    }
                }
            }
            // The returned settings hold one hardware-interface group with one selection item that
            // wraps only the found interface.
            var group = new SettingsGroup {Values = new[] {settingItem}, Name = Resources.HardwareInterface};
            csSettingsCopy.Groups = new[] {group};

            return csSettingsCopy;
        }

        // When no interface matched, the existing `Settings` object itself is returned, not a new
        // one.
        return Settings;
    }

    private bool IsMemoryBankMatch(DeviceNode node)
    {
        return node.MemorybankType == MemorybankType.Type2_Bit;
    }

    private void EnqueueMessage(CommunicationMessage message)
    {
        _messageQueue.Enqueue(message);
    }

    private void RaiseCommissioningResult(List<byte> commissionedDevices, CommissioningStatus success)
    {
        commissioningDoneHandler?.Invoke(this, new CommissioningResultEventArgs(commissionedDevices, success));
        // Called after the result event, so handlers run before the cancellation token is
        // reallocated.
        CancellationTokenAllocation();
    }

    private void RaiseStatusChanged()
    {
        messageReceivedHandler?.Invoke(this, new EventArgs());
    }

    private void RaiseConnectionChanged()
    {
        // Getting the status also queries `_comm` for application details whenever it is
        // connected.
        connectionChangedHandler?.Invoke(this, new ConnectionEventArgs(GetConnectionStatus().InterfaceConnectionStatus));
    }

    private void ProcessCommunicationMessage(CommunicationMessage message)
    {
        // Messages arriving while disconnected are marked `NotProcessed`. Other paths in this
        // method leave `Result` unchanged.
        if (!_comm.IsConnected)
        {
            message.Result = Result.NotProcessed;
            return;
        }

        // The first command value selects the action. Commands other than the two handled below
        // are ignored.
        var cmd = (MsgCommand) message.Cmd[0];

        switch (cmd)
        {
            case MsgCommand.SetPowerSupply:
                if (_comm.PowerSwitchable)
                {
                    _comm.SwitchPowerSupply(Convert.ToBoolean(message.Data[0]));
                }

                break;
            case MsgCommand.SetGlitchFilter:
                // The glitch filter is only sent when the selected interface name contains the
                // given substring. For other interfaces the message is dropped.
                if (_comm.SelectedInterface != null && _comm.SelectedInterface.Contains("EasyRead"))
                {
                    _comm.SetGlitchFilter(Convert.ToBoolean(message.Data[0]));
                }

                break;
        }
    }

    private void OnLogMessage(object sender, LoggingEventArgs e)
    {
        // Without a subscriber the event is discarded. Otherwise its message and timestamp are
        // copied into this layer's log event type.
        if (logMessageHandler == null)
        {
            return;
        }

        var logEvent = new LogEventArgs {Message = e.Message, TimeStamp = e.TimeStamp};

        logMessageHandler.Invoke(this, logEvent);
    }

    private void OnSnifferEvent(object sender, SniffingEventArgs e)
    {
        // Copies every sniffing field one to one, so a new field on the source event args must be
        // added here to reach subscribers.
        var sa = new SniffingDataEventArgs
        {
            Data = e.Data, ErrorCode = e.ErrorCode, ErrorMessage = e.ErrorMessage, TimeStamp = e.TimeStamp, IsAnswer = e.IsAnswer, FrameTimeStamp = e.FrameTimeStamp, CommandId = e.CommandId,
            CommandName = e.CommandName, CommandType = e.CommandType, CommandAddress = e.CommandAddress
        };

        RaiseSniffingData(sa);
    }

    private void OnDiscoverEvent(object sender, DiscoverStatusEventArgs e)
    {
        if (commissioningStatusHandler == null)
        {
            return;
        }

        // Builds new event args from the same status text and device count, so subscribers see
        // this layer as the sender.
        commissioningStatusHandler.Invoke(this, new DiscoverStatusEventArgs(e.StatusMessage, e.NumberOfDevicesFound));
    }

    private void RaiseSniffingData(SniffingDataEventArgs args)
    {
        sniffingDataHandler?.Invoke(this, args);
    }
}
