/*
 * DaliCommLayer puts one IDaliCommunicationModule behind a wide set of comm-layer interfaces. The
 * constructor stores the module and memory-bank handler, subscribes to four of the module's events
 * and allocates the first cancellation source. Each commissioning method makes one blocking call
 * to the module, then raises a single result whose status is Done or Aborted, depending on whether
 * the shared cancellation token was signalled by the time that call returned. The public events
 * keep their handlers in private delegate fields and use lock-free compare-and-swap loops, so
 * subscribers can be added or removed from several threads without a lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using DaliCommunicationModule;
using DatabaseHandler;
using NetworkLayout;
using CommissioningStatus = CommLayerInterface.CommissioningStatus;

internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    #region Fields

    /// <summary>
    /// Backing delegate for CommissioningDone; it is changed only through that event's
    /// compare-and-swap accessors.
    /// </summary>
    EventHandler<CommLayerInterface.CommissioningResultEventArgs> commissioningDoneHandler;
    EventHandler<CommLayerInterface.DiscoverStatusEventArgs> commissioningStatusHandler;

    const string DALI_BUSTER2 = "DALI_BUSTER2";
    /// <summary>
    /// Fixed integer codes and limits used by the class; the values are kept exactly as listed.
    /// </summary>
    const int INITIALISE = 258;
    const int TERMINATE = 256;
    const int SET_OPERATING_MODE = 35;
    const int SET_DTR = 257;
    const byte BROADCAST_ADDRESS = 255;
    const int MAX_CHANNELS = 64;
    const int MAX_GROUPS = 16;

    /// <summary>
    /// Set once in the constructor to ten device names; readonly fixes the reference, not the list
    /// contents.
    /// </summary>
    readonly List<string> _lcpDevices;
    readonly IMemoryBanksDatabaseHandler _memoryBanksDatabaseHandler;
    readonly IDaliCommunicationModule _comm;
    readonly Queue<CommunicationMessage> _messageQueue;
    /// <summary>
    /// The source and the token taken from it are kept together; the commissioning methods read
    /// only the token, after their module call has returned.
    /// </summary>
    CancellationTokenSource _cancellationSource;
    CancellationToken _cancellationToken;

    /// <summary>
    /// Backing delegate for CommInitializationDone, despite its name.
    /// </summary>
    EventHandler<CommLayerInterface.StatusEventArgs> StatusReported;
    EventHandler<CommLayerInterface.StatusEventArgs> StatusCompleted;
    EventHandler messageReceivedHandler;
    EventHandler<CommLayerInterface.StringEventArgs> progressHandler;
    EventHandler<CommLayerInterface.ConnectionEventArgs> connectionChangedHandler;
    EventHandler<CommLayerInterface.LogEventArgs> logMessageHandler;
    EventHandler<CommLayerInterface.SniffingDataEventArgs> sniffingDataHandler;
    EventHandler deviceInitDoneHandler;
    EventHandler<Utility.EventArgs.ResultEventArgs> allAddressesResetHandler;
    EventHandler<Utility.EventArgs.ResultEventArgs> addressResetHandler;
    EventHandler<Utility.EventArgs.ResultEventArgs> addressSetHandler;
    EventHandler<CommLayerInterface.DiscoverStatusEventArgs> discoverStatusHandler;
    EventHandler<CommLayerInterface.ScanByShortAddressEventArgs> scanShortAddressHandler;
    EventHandler<CommLayerInterface.ScanByRandomAddressAndCommissionEventArgs> scanByRandomAddressDone;
    EventHandler<CommLayerInterface.ScanSingleDeviceAndCommissionEventArgs> scanSingleDeviceCommissionHandler;
    EventHandler<CommLayerInterface.BooleanResultEventArgs> booleanResultHandler;
    EventHandler<CommLayerInterface.NetworkStatusEventArgs> networkStatusHandler;

    #endregion Fields

    #region Grouping Members

    /// <summary>
    /// Group membership is read with two queries that each cover eight groups, giving the sixteen
    /// groups in NUMBER_OF_GROUPS.
    /// </summary>
    const int QUERY_GROUPS_0_7 = 0xC0;
    const int QUERY_GROUPS_8_15 = 0xC1;
    const int QUERY_CONTROL_GEAR = 0x91;
    const int NUMBER_OF_GROUPS = 16;
    /// <summary>
    /// Group addresses run in sequence from 64 to 79, which is 79 - 64 + 1 = 16 addresses, one for
    /// each group.
    /// </summary>
    const byte GROUP_0_ADDRESS = 64;
    const byte GROUP_15_ADDRESS = 79;

    EventHandler<Utility.EventArgs.ResultEventArgs> groupsQueriedHandler;
    EventHandler<Utility.EventArgs.ResultEventArgs> deviceAddedToGroupHandler;
    EventHandler<Utility.EventArgs.ResultEventArgs> deviceRemovedFromGroupHandler;
    EventHandler<Utility.EventArgs.ResultEventArgs> groupRemovedHandler;

    #endregion Grouping Members

    #region INodeProperties Members

    /// <summary>
    /// Memory bank 0 offsets and field lengths; the serial number has two lengths, 4 bytes or 8
    /// bytes for the ED2 case.
    /// </summary>
    const byte MB0 = 0;
    const byte MB_ADDRESS_SERIALNUMBER = 0x0B;
    const byte MB_ADDRESS_HARDWAREVERSION = 0x13;
    const byte HARDWAREVERSION_LENGTH = 2;
    const byte SERIALNUMBER_LENGTH = 4;
    const byte SERIALNUMBER_LENGTH_DALI_ED2 = 8;
    const ushort MB_CONTROLS_PRODUCT_IDENTIFICATION = 0x6432;
    const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 1;
    const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 0x45; //dec 69

    EventHandler<EventArgs> nodePropertiesChanged;

    #endregion INodeProperties Members

    #region Commissioning

    public event EventHandler<CommLayerInterface.CommissioningResultEventArgs> CommissioningDone
    {
        // Reads the current list, builds a new combined delegate and stores it only if the field
        // still holds the value that was read. If another thread changed it in between,
        // CompareExchange returns the newer value and the loop retries with it, so no subscription
        // is lost.
        add
        {
            EventHandler<CommLayerInterface.CommissioningResultEventArgs> current = this.commissioningDoneHandler;
            EventHandler<CommLayerInterface.CommissioningResultEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<CommLayerInterface.CommissioningResultEventArgs> combined = (EventHandler<CommLayerInterface.CommissioningResultEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange<EventHandler<CommLayerInterface.CommissioningResultEventArgs>>(ref this.commissioningDoneHandler, combined, previous);
            }
            while (current != previous);
        }
        // Same loop as add. Delegate.Remove drops the last matching entry, returns the list
        // unchanged if the handler is absent, and yields null once the last handler is gone.
        remove
        {
            EventHandler<CommLayerInterface.CommissioningResultEventArgs> current = this.commissioningDoneHandler;
            EventHandler<CommLayerInterface.CommissioningResultEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<CommLayerInterface.CommissioningResultEventArgs> reduced = (EventHandler<CommLayerInterface.CommissioningResultEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange<EventHandler<CommLayerInterface.CommissioningResultEventArgs>>(ref this.commissioningDoneHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Same lock-free pattern as CommissioningDone, applied to the commissioningStatusHandler
    /// field.
    /// </summary>
    public event EventHandler<CommLayerInterface.DiscoverStatusEventArgs> CommissioningStatusEvent
    {
        add
        {
            EventHandler<CommLayerInterface.DiscoverStatusEventArgs> current = this.commissioningStatusHandler;
            EventHandler<CommLayerInterface.DiscoverStatusEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<CommLayerInterface.DiscoverStatusEventArgs> combined = (EventHandler<CommLayerInterface.DiscoverStatusEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange<EventHandler<CommLayerInterface.DiscoverStatusEventArgs>>(ref this.commissioningStatusHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<CommLayerInterface.DiscoverStatusEventArgs> current = this.commissioningStatusHandler;
            EventHandler<CommLayerInterface.DiscoverStatusEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<CommLayerInterface.DiscoverStatusEventArgs> reduced = (EventHandler<CommLayerInterface.DiscoverStatusEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange<EventHandler<CommLayerInterface.DiscoverStatusEventArgs>>(ref this.commissioningStatusHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Commissions one device. A null return from the module still produces a result, with an empty
    /// address list; otherwise the list holds the single returned address cast to byte.
    /// </summary>
    public void CommissionSingleDevice()
    {
        var addresses = new List<byte>();
        var random16BitAddress = _comm.CommissionSingleDevice();
        if (random16BitAddress != null)
        {
            addresses.Add((byte) random16BitAddress);
        }

        // The token is checked only after the module call has finished, so a cancellation during
        // the call reports Aborted while still passing on any address already gathered.
        if (!_cancellationToken.IsCancellationRequested)
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Done);
        }
        else
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Aborted);
        }
    }

    /// <summary>
    /// Raises whatever address list the module returns, under Done or Aborted according to the same
    /// after-call token check.
    /// </summary>
    public void CommissionAllDevices()
    {
        var addresses = _comm.CommissionAllDevices();
        if (!_cancellationToken.IsCancellationRequested)
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Done);
        }
        else
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Aborted);
        }
    }

    /// <summary>
    /// Same pattern as CommissionAllDevices; the choice of which devices to handle rests entirely
    /// with the module.
    /// </summary>
    public void CommissionUncommissionedDevices()
    {
        var addresses = _comm.CommissionUncommissionedDevices();
        if (!_cancellationToken.IsCancellationRequested)
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Done);
        }
        else
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Aborted);
        }
    }

    /// <summary>
    /// The caller's shortAddresses list is passed to the module unchanged, and the module's
    /// returned list is what gets raised.
    /// </summary>
    public void CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses)
    {
        var addresses = _comm.CommissionUncommissionedDevicesAndDevicesOnShortAddress(shortAddresses);
        if (!_cancellationToken.IsCancellationRequested)
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Done);
        }
        else
        {
            RaiseCommissioningResult(addresses, CommissioningStatus.Aborted);
        }
    }

    #endregion Commissioning

    #region ICommunicationInterface implementation

    /// <summary>
    /// Forwards directly to the module; there is no state check or cancellation check here.
    /// </summary>
    public void SwitchPowerSupply(bool powerSupplyOn)
    {
        _comm.SwitchPowerSupply(powerSupplyOn);
    }

    /// <summary>
    /// Only tests for null, so every non-null node is accepted whatever its kind.
    /// </summary>
    public bool CanCommunicateWithNetworkNode(NetworkNode node)
    {
        return node != null;
    }

    /// <summary>
    /// A new instance is built on every call, with all six flags set to true.
    /// </summary>
    public VirtualDeviceProperties GetVirtualDeviceProperties()
    {
        return new VirtualDeviceProperties(true, true, true, true, true, true);
    }

    #endregion ICommunicationInterface implementation

    #region Constructor

    /// <summary>
    /// Fields are assigned before the event subscriptions, so _comm and the queue already exist
    /// when the module first raises an event.
    /// </summary>
    public DaliCommLayer(IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler, IDaliCommunicationModule commModule)
    {
        _lcpDevices = new List<string>
        {
            "SoftStep", "SS", "INT12Me", "INT24Me", "INTPush", "INT-Me", "INT-Me DALI AV", "EXOne",
            "EXS10", "EXS25"
        };
        _messageQueue = new Queue<CommunicationMessage>();

        // Attaches the shared string handler at construction, so progress reports have a listener
        // before any caller subscribes.
        progressHandler += DelegateCache.Instance.OnStringEvent;

        _memoryBanksDatabaseHandler = memoryBanksDatabaseHandler;

        _comm = commModule;
        // Discovery events from the module reach DiscoverStatusEvent; the first cancellation source
        // is allocated once the handlers are attached.
        _comm.OnDiscoverEvent += CommHandler_DiscoverStatus;
        // The module's sniffing data is routed to OnSnifferEvent.
        _comm.OnSniffingDataEvent += OnSnifferEvent;
        // The module's commissioning event is routed to OnDiscoverEvent, not to a
        // commissioning-named handler.
        _comm.OnCommissioningEvent += OnDiscoverEvent;
        _comm.OnLoggingEvent += OnLogMessage;
        // Called last, so the first token exists before any commissioning method can read it.
        CancellationTokenAllocation();
    }

    #endregion Constructor

    #region ICommInitialization Members

    /// <summary>
    /// Subscriptions for this event are stored in StatusReported through the same compare-and-swap
    /// loops used by the commissioning events.
    /// </summary>
    public event EventHandler<CommLayerInterface.StatusEventArgs> CommInitializationDone
    {
        add
        {
            EventHandler<CommLayerInterface.StatusEventArgs> current = this.StatusReported;
            EventHandler<CommLayerInterface.StatusEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<CommLayerInterface.StatusEventArgs> combined = (EventHandler<CommLayerInterface.StatusEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange<EventHandler<CommLayerInterface.StatusEventArgs>>(ref this.StatusReported, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler<CommLayerInterface.StatusEventArgs> current = this.StatusReported;
            EventHandler<CommLayerInterface.StatusEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<CommLayerInterface.StatusEventArgs> reduced = (EventHandler<CommLayerInterface.StatusEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange<EventHandler<CommLayerInterface.StatusEventArgs>>(ref this.StatusReported, reduced, previous);
            }
            while (current != previous);
        }
    }

    #endregion ICommInitialization Members
}
