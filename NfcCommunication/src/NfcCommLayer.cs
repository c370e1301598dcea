/*
 * Adapts an NFC reader and tag to the program's generic communication-layer interfaces. It handles
 * reader selection through a settings tree, connection, the init/finalize handshake with a tag,
 * memory-bank reads and writes, and reading node identity properties. GetSettings detects the
 * attached readers and fills _readers; assigning Settings later picks _selectedReader from that
 * list, and Connect only talks to hardware once a reader is selected. InitializeCommunication
 * polls for a tag and reads its bank layout, and that layout steers Send's bank-number conversion.
 * Bank reads and writes go through INfcMemoryManager, and completed messages are queued until
 * GetLastMessage dequeues them. Discovery and identification are forwarded to DiscoverService,
 * whose completion events are re-raised with Status.Ok.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using NfcCommunication;
using Utility;
using NfcInterop = NfcCommunication.NfcInterop;

internal class NfcCommLayer : CommLayerInterface.ICommHandler, IDisposable, CommLayerInterface.ICommInitialization, CommLayerInterface.IDirtyBytes, CommLayerInterface.IDiscover, CommLayerInterface.INodeProperties
{
     /// <summary>
     /// Bounds the tag-polling loop in InitializeCommunication, where it is compared with
     /// Elapsed.Seconds; discovery itself does not use it.
     /// </summary>
     const int DISCOVER_TIMEOUT_IN_SEC = 20;
     /// <summary>
     /// Window in which Send keeps retrying a read or write that returned Error, measured from
     /// before the bank-number conversion.
     /// </summary>
     const int MAX_RETRY_TIMEOUT_IN_MS = 200;

     /// <summary>
     /// Memory-bank numbers, versions, offset and length used by ReadNodeProperties and the
     /// identifier helpers; the two version bytes are the fallback when the database does not
     /// support the version the tag reports.
     /// </summary>
     const ushort MB_CONTROLS_PRODUCT_IDENTIFICATION = 25655;
     const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 1;
     const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 56;
     const ushort MB_PRODUCT_IDENTIFICATION_MAC_ADDRESS = 13824;
     const byte MAC_ADDRESS_ADDRESS = 4;
     const byte MAC_ADDRESS_LENGTH = 8;
     const ushort MB_CONNECTED_FACTORY_UUID = 48904;

     readonly DatabaseHandler.IMemoryBanksDatabaseHandler
     _memoryBanksDatabaseHandler;
     readonly CommAdapter _adapter;
     readonly DiscoverService _discover;
     readonly INfcMemoryManager _memoryManager;

     readonly bool _useSupportedReadersOnly;
     /// <summary>
     /// Filled by Send and drained by GetLastMessage in first-in, first-out order, so "last
     /// message" is the oldest one not yet fetched.
     /// </summary>
     readonly Queue<CommLayerInterface.CommunicationMessage> _messageQueue;

     /// <summary>
     /// Replaced at the start of every InitializeCommunication, so only a cancel made during the
     /// current polling loop takes effect.
     /// </summary>
     CancellationTokenSource _cancellationSource;
     CancellationToken _cancellationToken;

     /// <summary>
     /// Populated only by GetSettings; CommSettings_SettingsChanged searches it, so it holds the
     /// readers found by the most recent Settings read.
     /// </summary>
     List<NfcInterop.NfcReader> _readers;
     /// <summary>
     /// Null until chosen through the constructor or a Settings assignment; while null, Connect
     /// skips the hardware and GetApplicationUniqueId returns null.
     /// </summary>
     NfcInterop.NfcReader _selectedReader;

    public event EventHandler<CommLayerInterface.ConnectionEventArgs> ConnectionStatusChanged;
    /// <summary>
    /// Initialised with an empty handler so the event is never null and can be raised without a
    /// null check.
    /// </summary>
    public event EventHandler<CommLayerInterface.LogEventArgs> LogMessageEvent =
        (sender, args) => { };
    public event EventHandler MessageReceivedEvent;
    public event EventHandler<CommLayerInterface.StringEventArgs> UpdateProgress =
        (sender, args) => { };

    public event EventHandler<CommLayerInterface.StatusEventArgs>
        CommInitializationDone;
    public event EventHandler<CommLayerInterface.StatusEventArgs>
        CommFinalizationDone;

    internal NfcCommLayer(
        DatabaseHandler.IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler,
        CommAdapter adapter,
        DiscoverService discover,
        INfcMemoryManager memoryManager,
        bool useSupportedReadersOnly,
        NfcInterop.NfcReader selectedReader = null)
    {
        _memoryBanksDatabaseHandler = memoryBanksDatabaseHandler;
        
        _adapter = adapter;
        _useSupportedReadersOnly = useSupportedReadersOnly;
        _selectedReader = selectedReader;

        _messageQueue =
            new Queue<CommLayerInterface.CommunicationMessage>();

        _memoryManager = memoryManager;
        _discover = discover;

        // Creating a source here gives AbortInitialization a valid source to cancel even before
        // the first initialisation.
        CreateCancellationSource();

        // Subscribes to DiscoverService completion events; Dispose removes these subscriptions
        // through Uninitialize.
        Init();
    }

    public CommLayerInterface.CommunicationSetting Settings
    {
        // Each read rebuilds the tree and re-runs reader detection, so callers that read Settings
        // several times detect readers several times.
        get => GetSettings();
        set => CommSettings_SettingsChanged(value);
    }

    public bool SniffingAvailable { get; }
    public bool AbortInitializationSupported => true;

    public bool IsUsbInterfaceDetected()
    {
        // Fixed list of USB id pairs; the method returns true as soon as UsbDetector reports any
        // pair connected, and Any stops at the first hit.
        var legicInterfaces =
            new List<ushort[]>
            {
                new ushort[]
                {
                    0x04B4,
                    0xE674
                },
                new ushort[]
                {
                    0x04B4,
                    0x0101
                },
                new ushort[]
                {
                    0x04B4,
                    0x0102
                }
            };

        return legicInterfaces
            .Any(
                item =>
                {
                    var usbDetector =
                        new Utility.IO.UsbDetector(
                            item[0],
                            item[1]);

                    return usbDetector.IsConnected();
                }
            );
    }

    /// <summary>
    /// Flattens the adapter list into selectable entries: an entry with no children, such as the
    /// auto-connect item, is taken as is. For a reader entry, the unique ids under its single child
    /// are taken. Example: auto-connect plus one reader name with ids A and B gives [auto-connect,
    /// A, B].
    /// </summary>
    public CommLayerInterface.ItemValue[] GetConnectedPorts()
    {
        CommLayerInterface.ItemValue[] result =
            new CommLayerInterface.ItemValue[0];

        int index = 0;
        // Goes through Settings, so this call refreshes _readers as a side effect.
        CommLayerInterface.ItemValue[] settingsGroups =
            Settings.Groups[0].Values[0].Items;
        while (index < settingsGroups.Length)
        {
            var item =
                settingsGroups[index];

            if (item.Items == null)
            {
                result = result.Concat(new CommLayerInterface.ItemValue[]
                {
                    item
                }).ToArray();
            }
            else
            {
                result = result
                    .Concat(
                        item.Items[0].Items).ToArray();
            }

            index += 1;
        }

        return result;
    }

    public bool FindSelectedPort(
        string selectedPort, string selectedInterface)
    {
        // Fails when no adapter entry carries the interface name; an empty port then counts as a
        // match for any existing interface.
        if (Settings.Groups[0].Values[0].Items
                .Any(
                    itemValue =>
                        itemValue.Name.Equals(selectedInterface)) == false)
        {
            return false;
        }

        if (string.IsNullOrEmpty(selectedPort))
        {
            return true;
        }

        // GetConnectedPorts reads Settings again, so reader detection runs a second time in this
        // call.
        return GetConnectedPorts()
            .Any(
                itemValue =>
                    itemValue.Name.Equals(selectedPort));
    }

    public CommLayerInterface.ItemValue GetFirstConnectedInterface()
    {
        // Returns null when no reader was detected; when the auto-connect entry exists it is
        // first, because GetSettings adds it before the named readers.
        return Settings.Groups[0].Values[0].Items.FirstOrDefault();
    }

    public CommLayerInterface.ItemValue GetPortOfFirstConnectedInterface()
    {
        var connectedPorts = GetConnectedPorts();

        // This is the first flattened entry, which is the auto-connect item itself when one is
        // present rather than a reader id.
        return connectedPorts.Any()
            ? connectedPorts[0]
            : null;
    }

    public bool CanCommunicateWithNetworkNode(
        NetworkLayout.NetworkNode node)
    {
        // Any non-null node is accepted; the node type is not checked here.
        return node != null;
    }

    public CommLayerInterface.VirtualDeviceProperties GetVirtualDeviceProperties()
    {
        return new CommLayerInterface.VirtualDeviceProperties(
            true,
            true,
            false,
            true,
            false,
            false);
    }

    /// <summary>
    /// Runs a DcRead or DcWrite synchronously with retries, stores the outcome in the message
    /// itself, queues it and raises MessageReceivedEvent. Any other message type throws
    /// NotImplementedException.
    /// </summary>
    public void Send(CommLayerInterface.CommunicationMessage message)
    {
        var stopwatch = new Stopwatch();
        var convertMemoryBanks = false;

        // Local helpers capture message so each retry overwrites Data and Result in place; the
        // memory manager's result is mapped through ToCommResult.
        void ReadHandling()
        {
            var readResult =
                _memoryManager.ReadMemoryBank(
                    message.Node,
                    message.DC,
                    message.Addr,
                    message.NrOfBytes);

            message.Data = readResult.Data;
            message.Result = NfcResultExtensions.ToCommResult(readResult.Result);
        }

        void WriteHandling()
        {
            var writeResult =
                _memoryManager.WriteMemoryBank(
                    message.Node,
                    message.DC,
                    message.Addr,
                    message.Data);

            message.Result =
                NfcResultExtensions.ToCommResult(writeResult.Result);
        }

        stopwatch.Start();

        // Result is preset to Error so the retry loop runs at least its first attempt.
        message.Result = CommLayerInterface.Result.Error;

        // Bank numbers are translated only for Nfc-type banks; NTag nodes pass DC through
        // unchanged.
        if (message.Node.MemorybankType ==
            NetworkLayout.MemorybankType.Nfc)
        {
            // Records whether the second byte of DC's big-endian form is set; only then is DC
            // converted back after the transfer.
            if (Conversion
                    .ToBigEndianByteArray(message.DC)[1] != 0)
            {
                convertMemoryBanks = true;
            }

            message.DC =
                CommLayerInterface.MemoryBankConverter
                    .ConvertMemorybankNumber(
                        message.DC,
                        true,
                        message.Node.SupportsSubMemoryBanks);
        }

        // Retries while the mapped result is still Error and the window has not passed; any other
        // result, success or not, ends the loop at once.
        while (message.Result ==
                   CommLayerInterface.Result.Error &&
               stopwatch.ElapsedMilliseconds <
               MAX_RETRY_TIMEOUT_IN_MS)
        {
            if (message.Type ==
                CommLayerInterface.MessageType.DcRead)
            {
                ReadHandling();
            }
            else if (message.Type ==
                    CommLayerInterface.MessageType.DcWrite)
            {
                WriteHandling();
            }
            else
            {
                // Thrown inside the loop, so such a message is never queued and no event is raised
                // for it.
                throw new NotImplementedException(
                    "NFC communication layer only supports " +
                    "reading/writing memory banks!");
            }
        }

        // Restores the caller's numbering in the returned message, but only when the flag was set;
        // otherwise DC keeps its converted value.
        if (convertMemoryBanks)
        {
            message.DC =
                CommLayerInterface.MemoryBankConverter
                    .ConvertMemorybankNumber(
                        message.DC,
                        false,
                        message.Node.SupportsSubMemoryBanks);
        }

        message.TimeStamp = DateTime.Now;

        // Queued before the event fires, so a handler can call GetLastMessage to obtain this
        // message.
        _messageQueue.Enqueue(message);

        InvokeMessageReceivedEvent();
    }

    public CommLayerInterface.CommunicationMessage GetLastMessage()
    {
        // Queue.Dequeue throws InvalidOperationException when nothing is queued.
        return _messageQueue.Dequeue();
    }

    public CommLayerInterface.Commands GetCommands()
    {
        return new CommLayerInterface.Commands();
    }

    public List<string> GetDeviceAddresses()
    {
        return new List<string>();
    }

    public string GetApplication()
    {
        // Returns null when the adapter is not connected.
        if (_adapter.IsConnected())
        {
            var application = _adapter.GetApplication();

            // Maps one application string onto another before the suffix check, so that value also
            // receives the suffix below.
            if (application == Strings.LocalizedString18)
            {
                application = Strings.LocalizedString17;
            }

            if (application == Strings.LocalizedString05 ||
                application == Strings.LocalizedString06 ||
                application == Strings.LocalizedString17)
            {
                application +=
                    Strings.LocalizedString12;
            }

            return application;
        }

        return null;
    }

    /// <summary>
    /// Returns the selected reader's unique id only while the adapter is connected and a reader is
    /// selected.
    /// </summary>
    public string GetApplicationUniqueId()
    {
        if (_adapter.IsConnected() && _selectedReader != null)
        {
            return _selectedReader.UniqueId;
        }

        return null;
    }

    public string GetVersion()
    {
        return _adapter.GetVersion();
    }

    public byte? GetHardwareVersion()
    {
        return _adapter.GetHardwareVersion();
    }

    public void ShowSettingsWindow()
    {
    }

    /// <summary>
    /// Connects and configures reader mode only when a reader is selected; otherwise the result
    /// stays NotConnected.
    /// </summary>
    public CommLayerInterface.InterfaceConnectionStatus Connect()
    {
        var result = NfcInterop.NfcResult.NotConnected;

        if (_selectedReader != null)
        {
            _adapter.Connect(_selectedReader);

            result = _adapter.ConfigureReaderMode();
        }

        // The status event fires whether or not the connect succeeded and reports the adapter's
        // live state via GetConnectionStatus.
        InvokeConnectionStatusEvent();

        if (result == NfcInterop.NfcResult.Success)
        {
            return CommLayerInterface.InterfaceConnectionStatus.Connected;
        }

        // NoReaderFound maps to ConnectionFailed; every other non-success result maps to
        // NotConnected.
        return result == NfcInterop.NfcResult.NoReaderFound
            ? CommLayerInterface.InterfaceConnectionStatus.ConnectionFailed
            : CommLayerInterface.InterfaceConnectionStatus.NotConnected;
    }

    public bool Disconnect()
    {
        // The adapter's return value is passed through after subscribers are told the new status.
        var connectionStatus = _adapter.Disconnect();

        InvokeConnectionStatusEvent();

        return connectionStatus;
    }

    public void AbortCommunication()
    {
        // Abort not supported in NFC.
    }

    /// <summary>
    /// With a selected reader, the status carries the application name and reader id, which queries
    /// the adapter again through GetApplication; without one, both strings are empty.
    /// </summary>
    public CommLayerInterface.ConnectionStatus GetConnectionStatus()
    {
        if (_selectedReader != null)
        {
            return new CommLayerInterface.ConnectionStatus(
                _adapter.IsConnected()
                    ? CommLayerInterface.InterfaceConnectionStatus.Connected
                    : CommLayerInterface.InterfaceConnectionStatus.NotConnected,
                GetApplication(),
                _selectedReader.UniqueId);
        }
        
        return new CommLayerInterface.ConnectionStatus(
            _adapter.IsConnected()
                ? CommLayerInterface.InterfaceConnectionStatus.Connected
                : CommLayerInterface.InterfaceConnectionStatus.NotConnected,
            string.Empty,
            string.Empty);
    }

    /// <summary>
    /// Unsubscribes from DiscoverService first, then releases the memory manager and the current
    /// cancellation source.
    /// </summary>
    public void Dispose()
    {
        Uninitialize();

        _memoryManager.Dispose();

        _cancellationSource?.Dispose();
    }

    public bool InitializationRequiresUserAction(
        NetworkLayout.NetworkNode node,
        out string header,
        out string text)
    {
        // Header and text are always set; the return value decides whether the caller shows them.
        header = Strings.LocalizedString23;
        text = Strings.LocalizedString24;

        // True when no tag is in the field, meaning the user must present one before
        // initialisation can proceed.
        return _adapter.IsTagPresent() == false;
    }

    public bool InitializationRequired(
        NetworkLayout.NetworkNode node)
    {
        return true;
    }

    /// <summary>
    /// Initializes the communication with the NFC-tag.
    /// </summary>
    /// <param name="node">The NetworkNode.</param>
    /// <param name="status">The ReadWriteStatus.</param>
    public void InitializeCommunication(
        NetworkLayout.NetworkNode node,
        CommLayerInterface.ReadWriteStatus status,
        bool setFactoryMode = true)
    {
        // Without a ready reader, the failure is reported through the same completion path;
        // because Result is false, CommInitializationDone fires directly.
        if (_adapter.IsReaderReady() == false)
        {
            InvokeCommInitializationDone(
                node,
                new CommLayerInterface.StatusEventArgs(
                    false,
                    false), status);

            return;
        }

        // Times the polling loop below.
        var stopWatch = new Stopwatch();
        stopWatch.Start();

        // A new source discards any cancel made before this call; AbortInitialization now cancels
        // this loop.
        CreateCancellationSource();

        bool layoutRead;

        do
        {
            // The loop ends with layoutRead false on the elapsed-time check against
            // DISCOVER_TIMEOUT_IN_SEC or on a cancel request.
            if (stopWatch.Elapsed.Seconds >
                    DISCOVER_TIMEOUT_IN_SEC ||
                _cancellationToken.IsCancellationRequested)
            {
                layoutRead = false;

                break;
            }

            // Reader mode is reconfigured on every pass, and the layout is read only while a tag
            // is present, so a tag brought in mid-loop is picked up.
            if (_adapter.ConfigureReaderMode() ==
                    NfcInterop.NfcResult.Success &&
                _adapter.IsTagPresent())
            {
                // A null layout counts as a failed read and the loop keeps polling.
                int? readMemoryBankLayout
                    = _memoryManager
                        .ReadMemoryBankLayout();

                layoutRead =
                    readMemoryBankLayout.HasValue;

                if (layoutRead)
                {
                    // Layout values of 5 or more mark the node as having sub-memory-banks; for
                    // example, 4 gives false and 5 gives true.
                    node.SupportsSubMemoryBanks =
                        (readMemoryBankLayout.Value < 5) == false;

                    // Only layout 1 yields an NTag node; every other value yields Nfc, which
                    // enables Send's bank-number conversion.
                    node.MemorybankType =
                        readMemoryBankLayout.Value == 1
                            ? NetworkLayout.MemorybankType.NTag
                            : NetworkLayout.MemorybankType
                                .Nfc;

                    break;
                }
            }

            // Short pause between polls so the loop does not spin without yielding.
            Thread.Sleep(1);
        } while (true);

        stopWatch.Stop();

        // Runs even when the layout was not read or the loop was cancelled.
        _memoryManager.InitializeCommunication();

        // The second flag tells subscribers whether the failure came from AbortInitialization
        // rather than the timeout.
        CommLayerInterface.StatusEventArgs eventArgs =
            new CommLayerInterface.StatusEventArgs(
                layoutRead,
                _cancellationToken.IsCancellationRequested);

        if (layoutRead)
        {
            // Only standalone sessions check the multi-one dirty bytes; a failed check replaces
            // the status with one that carries the factory codes to ignore.
            if (status.Equals(
                    CommLayerInterface.ReadWriteStatus.StandAlone))
            {
                if (_memoryManager
                    .ValidateMultiOneDirtyBytes(
                        node,
                        out var factoryCodesToBeIgnored) == false)
                {
                    eventArgs =
                        new CommLayerInterface
                            .InitializeFinalizeStatusEventArgs(
                                CommLayerInterface.StatusResultValue.MaxOneBytesAreUsed,
                                factoryCodesToBeIgnored,
                                false);
                }
            }
        }

        // On success this chains into ReadOwpCapabilities, and the public event is raised later
        // from that callback.
        InvokeCommInitializationDone(node, eventArgs, status);
    }

    /// <summary>
    /// Writes pending dirty bits, then clears the multi-one dirty bits and reports banks to ignore.
    /// The completion event is raised synchronously before the method returns.
    /// </summary>
    public void FinalizeCommunication(
        NetworkLayout.NetworkNode node)
    {
        CommLayerInterface.StatusEventArgs eventArgs;

        ResultValue resultValue;

        var nfcCommunicationResult =
            _memoryManager.WriteDirtyBits();

        resultValue = nfcCommunicationResult.Result;

        // If the first write fails, this plain status with Result false is what subscribers
        // receive.
        eventArgs = new CommLayerInterface.StatusEventArgs(
            resultValue == ResultValue.Success,
            false);

        if (nfcCommunicationResult.Result == ResultValue.Success)
        {
            nfcCommunicationResult =
                _memoryManager.UnsetMultiOneDirtyBits(node);

            // The validation's return value is not used; only its list of banks to ignore goes
            // into the event.
            _memoryManager.ValidateMultiOneDirtyBytes(
                node,
                out var memoryBanksToIgnore);

            resultValue = nfcCommunicationResult.Result;

            // Success or MaxOneBytesAreUsed here depends on the unset step, not on the validation.
            eventArgs =
                new CommLayerInterface
                    .InitializeFinalizeStatusEventArgs(
                        resultValue == ResultValue.Success
                            ? CommLayerInterface.StatusResultValue.Success
                            : CommLayerInterface.StatusResultValue.MaxOneBytesAreUsed,
                        memoryBanksToIgnore,
                        false);
        }

        InvokeCommFinalizationDone(eventArgs);
    }

    public void AbortInitialization()
    {
        // Cancels the source created by the latest InitializeCommunication or the constructor;
        // this is seen by the polling loop's token check.
        _cancellationSource.Cancel();
    }

    /// <summary>
    /// Builds a new settings tree holding one port entry for the named interface and pre-chooses
    /// the interface's only child and, where possible, the port. An empty CommunicationSetting
    /// comes back when the name is not found.
    /// </summary>
    public CommLayerInterface.CommunicationSetting ChangeInterfaceAndPortInSettings(
        string interfaceStr, string port)
    {
        CommLayerInterface.SettingsGroup[] groups =
            Settings.Groups;

        CommLayerInterface.ItemValue[]
            values = groups[0].Values;

        int i = 0;

        CommLayerInterface.ItemValue[] items;

        int j;

        CommLayerInterface.ItemValue item;

        CommLayerInterface.ItemValue interfaceItem = null;

        // The break only leaves the inner loop, so scanning continues over every value and the
        // last match wins.
        while (i < values.Length)
        {
            item = values[i];
            items = item.XmlItems;

            j = 0;

            while (j < items.Length)
            {
                var itemVal = items[j];

                if (itemVal.Name == interfaceStr)
                {
                    interfaceItem = itemVal;

                    break;
                }

                j++;
            }

            i++;
        }

        CommLayerInterface.CommunicationSetting result =
            new CommLayerInterface.CommunicationSetting();

        // Groups stays unset on this path, so callers get a setting with no groups.
        if (interfaceItem == null)
        {
            return result;
        }

        // The port entry lists only the found interface and already marks it as chosen.
        CommLayerInterface.ItemValue portSettings =
            new CommLayerInterface.ItemValue
            {
                ItemType = CommLayerInterface.SettingsType.SingleValue,
                Name = Strings.Port,
                Value = "User should not select a port.",
                ChosenValue = interfaceItem,
                Items = new CommLayerInterface.ItemValue[]
                {
                    interfaceItem
                }
            };

        // A choice is made only when the interface has exactly one child; otherwise ChosenValue on
        // the interface is left as it was.
        if (interfaceItem.Items != null &&
            interfaceItem.Items.Length == 1)
        {
            interfaceItem.ChosenValue = interfaceItem.Items[0];

            if (interfaceItem.ChosenValue.Items != null)
            {
                // A single port is chosen without comparing names; with several, the first whose
                // name equals port is chosen, and none is chosen if nothing matches.
                if (interfaceItem.ChosenValue.Items.Length == 1)
                {
                    interfaceItem.ChosenValue.ChosenValue =
                        interfaceItem.ChosenValue.Items[0];
                }
                else if (interfaceItem.ChosenValue.Items.Length > 1)
                {
                    foreach (var portItem in
                        interfaceItem.ChosenValue.Items)
                    {
                        if (portItem.Name == port)
                        {
                            interfaceItem.ChosenValue.ChosenValue = portItem;

                            break;
                        }
                    }
                }
            }
        }

        CommLayerInterface.SettingsGroup group = new CommLayerInterface.SettingsGroup
        {
            Name = Strings.ComSettings,
            Values = new CommLayerInterface.ItemValue[]
            {
                portSettings
            }
        };

        result.Groups = new CommLayerInterface.SettingsGroup[]
        {
            group
        };

        return result;
    }

    /// <summary>
    /// Saves the writable list before marking dirty bits, so the memory manager holds it when
    /// SetMultiOneDirtyBits runs.
    /// </summary>
    public CommLayerInterface.Result SetMemorybanksToWrite(
        NetworkLayout.NetworkNode node,
        List<ushort> memorybankIds,
        List<ushort>
            writableMemoryBanks)
    {
        _memoryManager.SaveWritableMemoryBanks(
            writableMemoryBanks);

        var result = _memoryManager
            .SetMultiOneDirtyBits(
                node,
                memorybankIds);

        return NfcResultExtensions.ToCommResult(result.Result);
    }

    public bool DirtyBytesSupported()
    {
        return true;
    }

    /// <summary>
    /// Routes initialisation completion: a successful status starts the capability read and defers
    /// the event; a failed one is raised at once.
    /// </summary>
    void InvokeCommInitializationDone(
        NetworkLayout.NetworkNode node,
        CommLayerInterface.StatusEventArgs eventArgs,
        CommLayerInterface.ReadWriteStatus status)
    {
        if (eventArgs.Result)
        {
            // Removing before adding keeps exactly one subscription, so repeated initialisations
            // do not raise CommInitializationDone more than once per capability read.
            _memoryManager.ReadOwpCapabilitiesDone -=
                InvokeCommInitializationDone;
            _memoryManager.ReadOwpCapabilitiesDone +=
                InvokeCommInitializationDone;

            _memoryManager
                .ReadOwpCapabilities(
                    node,
                    status);

            return;
        }

        InvokeCommInitializationDone(
            this, eventArgs);
    }

    /// <summary>
    /// Handler for ReadOwpCapabilitiesDone as well as the direct path; it always re-raises with
    /// this layer as sender.
    /// </summary>
    void InvokeCommInitializationDone(
        object sender,
        CommLayerInterface.StatusEventArgs eventArgs)
    {
        CommInitializationDone?.Invoke(
            this,
            eventArgs);
    }

    void InvokeCommFinalizationDone(
        CommLayerInterface.StatusEventArgs eventArgs)
    {
        CommFinalizationDone?.Invoke(
            this,
            eventArgs);
    }

    void Init()
    {
        _discover.DiscoverDone += DiscoverService_DiscoverDone;
        _discover.IdentifyDone += DiscoverService_IdentifyDone;
    }

    void Uninitialize()
    {
        _discover.DiscoverDone -= DiscoverService_DiscoverDone;
        _discover.IdentifyDone -= DiscoverService_IdentifyDone;
    }

    void InvokeMessageReceivedEvent()
    {
        MessageReceivedEvent?
            .Invoke(
                this,
                new EventArgs());
    }

    /// <summary>
    /// Builds the reported status from GetConnectionStatus, so raising this event also queries the
    /// adapter.
    /// </summary>
    void InvokeConnectionStatusEvent()
    {
        ConnectionStatusChanged?.Invoke(
            this,
            new CommLayerInterface.ConnectionEventArgs(
                GetConnectionStatus()
                    .InterfaceConnectionStatus));
    }

    /// <summary>
    /// Applies a settings tree by resolving _selectedReader from _readers; the tree layout is the
    /// one GetSettings builds.
    /// </summary>
    void CommSettings_SettingsChanged(
        CommLayerInterface.CommunicationSetting settings)
    {
        // A tree with no groups leaves the current reader untouched; past this point the reader is
        // cleared first, so any early return leaves none selected.
        if (settings.Groups.Any() == false)
        {
            return;
        }

        _selectedReader = null;

        if (settings.Groups[0].
                Values[0].
                ChosenValue == null)
        {
            return;
        }

        // The auto-connect entry stores the enum's integer value as invariant-culture text, and it
        // is matched the same way here.
        if (settings.Groups[0].
                Values[0].
                ChosenValue.
                Value ==
            ((int)NfcInterop.ReaderType.Autoconnect)
                .ToString(CultureInfo.InvariantCulture))
        {
            _selectedReader =
                _readers.FirstOrDefault(x =>
                    x.Type == NfcInterop.ReaderType.Autoconnect);

            return;
        }

        var chosenValue =
            settings.Groups[0].
                Values[0].
                ChosenValue.
                Value;

        if (chosenValue != NfcInterop.NfcMessageStrings.ZentevikLCN9610HardwareName &&
            chosenValue != NfcInterop.NfcMessageStrings.ZentevikLCN9620HardwareName &&
            chosenValue != NfcInterop.NfcMessageStrings.ZentevikLCN9630HardwareName &&
            string.IsNullOrEmpty(chosenValue))
        {
            return;
        }

        // When no port is chosen under the reader entry, the reader is found by name; otherwise it
        // is found by the chosen port's unique id, which distinguishes readers that share a name.
        if (settings.Groups[0].
                Values[0].ChosenValue.Items[0]
                .ChosenValue == null)
        {
            _selectedReader =
                _readers.FirstOrDefault(
                    x =>
                        x.ReaderName ==
                        settings.Groups[0].
                            Values[0].
                            ChosenValue.
                            Value);
        }
        else
        {
            _selectedReader =
                _readers.FirstOrDefault(x =>
                    x.UniqueId.ToString(
                        CultureInfo.InvariantCulture) ==
                    settings.Groups[0].
                        Values[0].
                        ChosenValue.
                        Items[0].
                        ChosenValue.
                        Value);
        }
    }

    /// <summary>
    /// Rebuilds the adapter tree from freshly detected readers. Auto-connect readers add one leaf
    /// entry, and readers of the type checked below are grouped by name, each group holding one "no
    /// ports" child that collects their unique ids. Readers of other types are not listed.
    /// </summary>
    CommLayerInterface.CommunicationSetting GetSettings()
    {
        var result = new CommLayerInterface.CommunicationSetting();

        var itemList =
            new List<CommLayerInterface.ItemValue>();

        // Replaces _readers, which CommSettings_SettingsChanged later searches.
        _readers = NfcInterop.NfcReaderDetection
            .GetConnectedReaders(_useSupportedReadersOnly);

        if (_readers.Any(x =>
                x.Type == NfcInterop.ReaderType.Autoconnect))
        {
            CommLayerInterface.ItemValue autoconnectSettings =
                new CommLayerInterface.ItemValue
                {
                    ItemType = CommLayerInterface.SettingsType.SingleValue,
                    Name = NfcInterop.NfcMessageStrings.CR95HF,
                    Value = ((int)NfcInterop.ReaderType.Autoconnect)
                        .ToString(CultureInfo.InvariantCulture),
                    ChosenValue = null
                };

            // Add [Automatisch erkennen] to the list of NFC readers.
            itemList.Add(
                autoconnectSettings);
        }
        
        // Example: two readers named R with ids A and B produce one entry R whose single child
        // lists [A, B].
        if (_readers.Any(x =>
                x.Type == NfcInterop.ReaderType.CR95HF))
        {
            foreach (var reader in
                _readers.Where(
                    x =>
                        x.Type ==
                        NfcInterop.ReaderType.CR95HF))
            {
                var idItem =
                    new CommLayerInterface.ItemValue
                    {
                        Name =
                            reader.UniqueId,
                        Value =
                            reader.UniqueId
                    };

                // A name-entry is created only once per reader name; later readers with the same
                // name add only their id.
                if (itemList.All(x =>
                        x.Name != reader.ReaderName))
                {
                    var commLayerSetting =
                        new CommLayerInterface.ItemValue
                        {
                            ItemType =
                                CommLayerInterface
                                    .SettingsType
                                    .SingleValue,
                            Name =
                                reader.ReaderName,
                            Value =
                                reader.ReaderName,
                            ChosenValue =
                                null
                        };

                    // The child carries the ids instead of ports, which is what GetConnectedPorts
                    // and CommSettings_SettingsChanged read through Items[0].
                    var itemNoPorts =
                        new
                            CommLayerInterface
                            .ItemValue
                            {
                                ItemType
                                    = CommLayerInterface
                                        .SettingsType
                                        .
                                        SingleValue,
                                Name
                                    = Strings
                                        .NoPorts,
                                Value
                                    = string
                                        .Empty
                            };

                    commLayerSetting.Items
                        = new[]
                        {
                            itemNoPorts
                        };

                    itemList.Add(
                        commLayerSetting);
                }

                // Looks up the name-entry created now or on an earlier pass and appends this
                // reader's id to its child.
                var portItem =
                    itemList.First(x =>
                            x.Name ==
                                reader.ReaderName)
                        .Items.First();

                var itemValueList =
                    portItem.Items == null
                        ? new List<CommLayerInterface.ItemValue>()
                        : portItem.Items.ToList();

                itemValueList.Add(
                    idItem);

                portItem.Items =
                    itemValueList.ToArray();
            }
        }

        // The whole list sits under a single value in a single group, which is why other members
        // index Groups[0].Values[0].
        var settingsGroup =
            new CommLayerInterface.ItemValue
            {
                Name = Strings.ChooseAdapter,
                ItemType =
                    CommLayerInterface.SettingsType.SingleValue,
                Value =
                    NfcInterop.NfcMessageStrings.Autoconnect,
                Items = itemList.ToArray()
            };

        var group =
            new CommLayerInterface.SettingsGroup
            {
                Name = Strings.Adapter,
                Values = new[] {settingsGroup}
            };

        result.Groups = new[] {group};

        return result;
    }

    /// <summary>
    /// Disposes any previous source before replacing it, so only one live source is held; the token
    /// field is refreshed with it.
    /// </summary>
    void CreateCancellationSource()
    {
        if (_cancellationSource != null)
        {
            _cancellationSource.Dispose();
        }

        _cancellationSource =
            new CancellationTokenSource();

        _cancellationToken =
            _cancellationSource.Token;
    }

    public event
        EventHandler<CommLayerInterface.DiscoverResultEventArgs>
        DiscoveryDone;

    public event
        EventHandler<CommLayerInterface.DiscoverStatusEventArgs>
        DiscoverStatusEvent = (sender, args) => { };

    public event
        EventHandler<CommLayerInterface.IdentifyResultEventArgs>
        IdentifyDone;

    public event
        EventHandler<CommLayerInterface.IdentifyStatusEventArgs>
        IdentifyStatusEvent = (sender, args) => { };

    /// <summary>
    /// Both abort calls report that nothing was aborted.
    /// </summary>
    public bool AbortDiscover()
    {
        return false;
    }

    public bool AbortIdentify()
    {
        return false;
    }

    public bool AbortSupported()
    {
        return true;
    }

    /// <summary>
    /// Completion comes back through DiscoverService_DiscoverDone, which the constructor
    /// subscribed.
    /// </summary>
    public void Discover(NetworkLayout.NetworkNode rootNode)
    {
        _discover.Discover(rootNode);
    }

    /// <summary>
    /// The root node is not passed on; DiscoverService identifies without it.
    /// </summary>
    public void Identify(NetworkLayout.NetworkNode rootNode)
    {
        _discover.Identify();
    }

    void DiscoverService_DiscoverDone(object sender, EventArgs e)
    {
        InvokeDiscoveryDone();
    }

    /// <summary>
    /// Always reports Status.Ok; no result from DiscoverService is carried over.
    /// </summary>
    void InvokeDiscoveryDone()
    {
        DiscoveryDone?.Invoke(
            this,
            new CommLayerInterface.DiscoverResultEventArgs(
                CommLayerInterface.Status.Ok));
    }

    void DiscoverService_IdentifyDone(object sender, EventArgs e)
    {
        InvokeIdentifyDone();
    }

    void InvokeIdentifyDone()
    {
        IdentifyDone?.Invoke(
            this,
            new CommLayerInterface.IdentifyResultEventArgs(
                CommLayerInterface.Status.Ok));
    }

    public event EventHandler<EventArgs>
        NodePropertiesChanged;

    /// <summary>
    /// Fills the NfcNodeInfo of a node with serial code, firmware revision, UID type and a device
    /// identifier, then flags it read and raises NodePropertiesChanged. Nodes with other info types
    /// are left untouched.
    /// </summary>
    public void ReadNodeProperties(
        NetworkLayout.NetworkNode node)
    {
        var deviceNode = node.NodeInfo as NetworkLayout.NfcNodeInfo;

        if (deviceNode == null)
        {
            return;
        }

        // Cleared first, so a failed read leaves these as null instead of stale values.
        deviceNode.TwelveNumberedCode = null;
        deviceNode.FirmwareRevision = null;

        byte major;
        byte minor;

        // These local readers capture major and minor, which are assigned by GetMemoryBankVersions
        // before any of them runs.
        void Get12NumberedCode()
        {
            if (GetMemoryBankProperties(
                    out var result,
                    node,
                    MB_CONTROLS_PRODUCT_IDENTIFICATION,
                    major,
                    minor,
                    Strings.SerialNumber))
            {
                deviceNode.TwelveNumberedCode = result.Data;
            }
        }

        void GetFirmwareVersion()
        {
            if (GetMemoryBankProperties(
                    out var result,
                    node,
                    MB_CONTROLS_PRODUCT_IDENTIFICATION,
                    major,
                    minor,
                    Strings.FirmwareVersion))
            {
                // The two bytes form a big-endian 16-bit value; for example, 0x02 and 0x05 give
                // 517.
                deviceNode.FirmwareRevision
                    = new int?(
                        result.Data[0] << 8 |
                            result.Data[1]);
            }
        }

        void ReadUidType()
        {
            if (GetMemoryBankProperties(
                    out var nfcMemoryBankOperationResult,
                    node,
                    MB_CONTROLS_PRODUCT_IDENTIFICATION,
                    major,
                    minor,
                    Strings.UIDType))
            {
                deviceNode.UidType =
                    GetUidType(
                        nfcMemoryBankOperationResult.Data[0]);
            }
        }

        // The three properties are read only when the bank version could be obtained; the
        // identifier below is computed either way.
        if (_memoryManager
            .GetMemoryBankVersions(
                node,
                MB_CONTROLS_PRODUCT_IDENTIFICATION,
                out major,
                out minor).Result ==
            ResultValue.Success)
        {
            // An unsupported version falls back to 1.56, so the property layout of that version is
            // used for the reads.
            if (_memoryBanksDatabaseHandler
                .CheckIfMemoryBankIsSupported(
                    MB_CONTROLS_PRODUCT_IDENTIFICATION,
                    major,
                    minor) == false)
            {
                major = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION;
                minor = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION;
            }

            // All three reads use the same major and minor, as GetMemoryBankProperties requires.
            Get12NumberedCode();

            GetFirmwareVersion();

            ReadUidType();
        }

        // Must follow ReadUidType, because GetDeviceIdentifier chooses its source by UidType.
        deviceNode.DeviceIdentifier =
            GetDeviceIdentifier(
                deviceNode, node);

        // Set even when the version read failed, so callers see the node as processed.
        deviceNode.PropertiesRead = true;

        InvokeNodePropertiesChanged();
    }

    public string GetUniqueChipId(
        NetworkLayout.NetworkNode node)
    {
        return _adapter.GetUniqueChipId();
    }

    public bool SupportsPropertyReading(
        NetworkLayout.NetworkNode node)
    {
        // Only exactly DeviceNode qualifies; a subclass of it returns false because GetType is
        // compared directly.
        return node.GetType() == typeof(NetworkLayout.DeviceNode);
    }

    void InvokeNodePropertiesChanged()
    {
        NodePropertiesChanged?.Invoke(
            this,
            new EventArgs());
    }

    /// <summary>
    /// Chooses the identifier source by UID type: the chip id, the MAC bank, the factory UUID bank,
    /// or for Default and unknown types the MAC bank with the chip id as fallback.
    /// </summary>
    string GetDeviceIdentifier(
        NetworkLayout.NfcNodeInfo deviceNode,
        NetworkLayout.NetworkNode node)
    {
        switch (deviceNode.UidType)
        {
            case NetworkLayout.UidType.ISO15693_Tag_UID:
                return _adapter
                    .GetUniqueChipId();

            case NetworkLayout.UidType.
                Zentevik_Legic_Prime_Tag_specific:
                return GetMacAddressIdentifier(node);

            case NetworkLayout.UidType
                .Zentevik_Advant_Tag:
                return GetFactoryUuidIdentifier(node);

            case NetworkLayout.UidType
                .Default:
            default:
                return GetDeviceIdentifierForOtherTags(node);
        }
    }

    NetworkLayout.UidType GetUidType(byte deviceProperties)
    {
        // Takes bits 7 to 5 of the byte; for example, 0xA0 (1010 0000) gives 5.
        var uidType =
            deviceProperties >> 5 & 0b_00000111;

        // A value with no matching UidType member becomes Unknown.
        return Enum.IsDefined(typeof(
                NetworkLayout.UidType), uidType)
            ? (NetworkLayout.UidType)uidType
            : NetworkLayout.UidType
                .Unknown;
    }

    string GetMacAddressIdentifier(
        NetworkLayout.NetworkNode node)
    {
        // Reads MAC_ADDRESS_LENGTH bytes from MAC_ADDRESS_ADDRESS in the MAC bank and returns them
        // as a hex string.
        var macAddressResult = _memoryManager
            .ReadMemoryBank(
                node,
                MB_PRODUCT_IDENTIFICATION_MAC_ADDRESS,
                MAC_ADDRESS_ADDRESS,
                MAC_ADDRESS_LENGTH);

        if (macAddressResult.Result ==
            ResultValue.Success)
        {
            return Conversion.ParseByteArrayToHexString(
                macAddressResult.Data);
        }

        // Null rather than empty, so GetDeviceIdentifierForOtherTags can fall back with the ??
        // operator.
        return null;
    }

    /// <summary>
    /// Reads the UID property at whatever version the factory UUID bank reports and returns it as
    /// hex; every failure yields an empty string.
    /// </summary>
    string GetFactoryUuidIdentifier(
        NetworkLayout.NetworkNode node)
    {
        var versionResult =
            _memoryManager
                .GetMemoryBankVersions(
                    node,
                    MB_CONNECTED_FACTORY_UUID,
                    out var majorVersion,
                    out var minorVersion);

        if (versionResult.Result ==
            ResultValue.Success)
        {
            // The boolean return is not used; result.Result carries the same success information.
            GetMemoryBankProperties(
                out var result,
                node,
                MB_CONNECTED_FACTORY_UUID,
                majorVersion,
                minorVersion,
                Strings.UID);

            if (result.Result == ResultValue.Success)
            {
                return Conversion
                    .ParseByteArrayToHexString(result.Data);
            }
        }

        return string.Empty;
    }

    string GetDeviceIdentifierForOtherTags(
        NetworkLayout.NetworkNode node)
    {
        // Uses the chip id only when the MAC read failed.
        return GetMacAddressIdentifier(node) ??
            _adapter.GetUniqueChipId();
    }

    /// <summary>
    /// Explicit handling of Memorybanks is needed, because all
    /// read properties must have the same major and minor
    /// memorybank version
    /// </summary>
    bool GetMemoryBankProperties(
        out CommunicationResult result,
        NetworkLayout.NetworkNode node,
        ushort memoryBank,
        int majorVersion,
        int minorVersion,
        string propertyName)
    {
        // The database supplies the offset and length of the named property for this bank version;
        // null means it has no entry.
        var parameterValues =
            _memoryBanksDatabaseHandler.
                GetParameterValues(
                    memoryBank,
                    majorVersion,
                    minorVersion,
                    propertyName);

        if (parameterValues != null)
        {
            // Convert.ToByte throws OverflowException if the offset or length is outside 0 to 255.
            result
                = _memoryManager
                    .ReadMemoryBank(
                        node,
                        memoryBank,
                        Convert.ToByte(
                            parameterValues.Offset),
                        Convert.ToByte(
                            parameterValues.BytesToRead));

            return result.Result == ResultValue.Success;
        }

        // A missing database entry is reported as a CommunicationError with no data, so callers
        // can check the result like a failed read.
        result = new CommunicationResult(
            ResultValue.CommunicationError,
            null);

        return false;
    }
}
