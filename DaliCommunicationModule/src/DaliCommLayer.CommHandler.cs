using CommLayerInterface;
using DaliCommunicationModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utility;

/// <summary>
/// This class is the "Master" of the communication module.
/// It handles requests from the rest of the application, for example the read and write requests.
/// It also handles the requests to and results from the commands send.
/// </summary>
internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    #region Events
    /// <summary>
    /// Raised when sniffed data is available.
    /// </summary>
    public event EventHandler<SniffingDataEventArgs> SniffingDataEvent
    {
        add
        {
            // This is a lock-free add. Delegate.Combine builds a new delegate, and CompareExchange
            // stores it only if the field still holds the value that was read. If another thread
            // changed the field in between, the loop retries with the newer value, so no
            // subscription is lost.
            EventHandler<SniffingDataEventArgs> current = sniffingDataHandler;
            EventHandler<SniffingDataEventArgs> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<SniffingDataEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref sniffingDataHandler, combined, previous);
            } while (current != previous);
        }
        remove
        {
            // This uses the same compare-and-retry loop as add, so a concurrent add or remove is
            // never overwritten.
            EventHandler<SniffingDataEventArgs> current = sniffingDataHandler;
            EventHandler<SniffingDataEventArgs> previous;
            do
            {
                previous = current;
                var removed = (EventHandler<SniffingDataEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref sniffingDataHandler, removed, previous);
            } while (current != previous);
        }
    }

    /// <summary>
    /// Raised when the initialization of a device is done.
    /// </summary>
    public event EventHandler DeviceInitDone
    {
        add
        {
            // This uses the same lock-free compare-and-retry pattern as SniffingDataEvent.
            EventHandler current = deviceInitDoneHandler;
            EventHandler previous;
            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref deviceInitDoneHandler, combined, previous);
            } while (current != previous);
        }
        remove
        {
            EventHandler current = deviceInitDoneHandler;
            EventHandler previous;
            do
            {
                previous = current;
                var removed = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref deviceInitDoneHandler, removed, previous);
            } while (current != previous);
        }
    }
    #endregion Events

    #region Interface methods / properties
    #region ICommunicationInterface
    /// <summary>
    /// Handles the communication settings of this interface.
    /// Get returns the current settings of this interface.
    /// Set is used once to set the application parameters.
    /// E.g.: Time between messages, retries, adress, etc.
    /// </summary>
    public CommunicationSetting Settings { get => GetSettings(); set => ApplySettings(value); }

    /// <summary>
    /// Indicates if a HW sniffing is available with the connected HW.
    /// </summary>
    public bool SniffingAvailable { get => _comm.SniffingAvailable; }
    #endregion ICommunicationInterface


    #region ICommHandler
    /// <summary>
    /// Tells if the current communication module supports an abort
    /// of the initialization.
    /// </summary>
    public bool AbortInitializationSupported
    {
        get => false;
    }

    /// <summary>
    /// Indicates if user action is needed to perform the initialization.
    /// E.g User have to build special HW to handle devices that require
    /// additional actions to be started.
    /// </summary>
    /// <param name="header">If user is required, header is used as a possible header to show in a dialog box.</param>
    /// <param name="text">If user is required, text is used as a possible text to show in a dialog box.</param>
    /// <returns>Return true if user action is needed, otherwise false.</returns>
    public bool InitializationRequiresUserAction(NetworkLayout.NetworkNode node, out string header, out string text)
    {
        header = string.Empty;
        text = string.Empty;
        return false;
    }

    /// <summary>
    /// Communication that need initialization must
    /// indicate it here. 
    /// </summary>
    /// <param name="node">Network Node information</param>
    /// <returns>Return true if Initialization is needed.</returns>
    public bool InitializationRequired(NetworkLayout.NetworkNode node)
    {
        // Initialization is always required, so InitializeCommunication runs for every node.
        return true;
    }

    /// <summary>
    /// Initializes the communication with the given device node.
    /// Read back requested information to states of the node object.
    /// Different communication modules might require different initialization.
    /// </summary>
    /// <param name="node"> Node used for initialization. </param>
    /// <param name="setFactoryMode"> If true, the factory mode commands are sent to the device. </param>
    public void InitializeCommunication(NetworkLayout.NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true)
    {
        var daliAddress = node.Address as NetworkLayout.DaliAddress;
        var deviceNode = node as NetworkLayout.DeviceNode;

        // If the node has no DALI address, nothing is sent and initialization is reported as
        // failed.
        if (daliAddress == null)
        {
            SignalDiscoverResult(false);
            return;
        }

        // Nodes that are not DeviceNode take this branch as well. The same command is sent twice
        // in a row.
        if (deviceNode == null || deviceNode.DeviceType.Contains((NetworkLayout.DeviceType)ConstantTable.Get(4)))
        {
            _comm.CommandSend(daliAddress.Address, ConstantTable.Get(5), 0);
            _comm.CommandSend(daliAddress.Address, ConstantTable.Get(5), 0);
        }
        else if (IsLcpDevice(deviceNode))
        {
            _comm.Read(daliAddress.Address, 0, 0, 1);
        }
        if (setFactoryMode)
        {
            _comm.CommandSend(daliAddress.Address, ConstantTable.Get(6), (byte)ConstantTable.Get(7));
            _comm.CommandSend(daliAddress.Address, ConstantTable.Get(8), 0);
        }
        _comm.ResetDtr();

        // The memory-bank type is read from the device only for virtual devices whose type is not
        // yet known. This happens after the DTR reset.
        if (deviceNode != null && deviceNode.IsVirtualDevice && !deviceNode.IsMemorybankTypeKnown)
        {
            deviceNode.MemorybankType = ResultConverter.ToMemorybankType(DeviceInfoReader.ReadSupportedDaliVersion(deviceNode, _comm).Item1);
        }

        SignalDiscoverResult(true);
    }

    /// <summary>
    /// This does nothing, matching AbortInitializationSupported returning false.
    /// </summary>
    public void AbortInitialization()
    {
    }

    /// <summary>
    /// Finalizes the initialization of communication for the
    /// given device node.
    /// </summary>
    /// <param name="node">Node used for finalization.</param>
    public void FinalizeCommunication(NetworkLayout.NetworkNode node)
    {
        var daliAddress = node.Address as NetworkLayout.DaliAddress;
        if (daliAddress == null)
        {
            SignalDiscoverFailed(false);
            return;
        }
        // The same command is sent twice in a row. If the node has no DALI address, nothing is
        // sent and finalization is reported as failed.
        _comm.CommandSend(daliAddress.Address, ConstantTable.Get(9), 0);
        _comm.CommandSend(daliAddress.Address, ConstantTable.Get(9), 0);

        SignalDiscoverFailed(true);
    }

    /// <summary>
    /// Sends a message.
    /// </summary>
    /// <param name="message">The message. Containing all rdl information.</param>
    public void Send(CommunicationMessage message)
    {
        byte devaddr = 0;
        bool newConvert = false;

        /// Convert message.Node.Address (and rest of message) to comm specific types.
        if (message.Type != MessageType.Delay)
        {
            devaddr = ((NetworkLayout.DaliAddress)message.Node.Address).Address;
        }

        // Only device nodes whose memory bank matches have their DC converted before sending.
        // newConvert is set only when the byte at index 1 of DC's big-endian form is non-zero, and
        // only then is DC converted back after sending.
        if (message.Node is NetworkLayout.DeviceNode deviceNode && IsMemoryBankMatch(deviceNode)) // Node is of type DeviceNode
        {
            if (Utility.Conversion.ToBigEndianByteArray(message.DC)[1] != 0)
                newConvert = true;

            message.DC = MemoryBankConverter.ConvertMemorybankNumber(message.DC, true, deviceNode.SupportsSubMemoryBanks);
        }

        MessageType msgType = message.Type;
        DaliCommunicationModule.CommunicationData commData;

        /// Change depending on message type.
        switch (msgType)
        {
            case MessageType.Read:
                {
                    commData = _comm.Read(
                        devaddr, 
                        message.DC, 
                        message.Addr, 
                        message.NrOfBytes);

                    message.Data = commData.Data;

                    message.TimeStamp = DateTime.Now;
                }
                break;
            case MessageType.Write:
                {
                    // Data is not replaced on a write, so the message keeps the bytes that were
                    // written.
                    commData = _comm.Write(
                        devaddr, 
                        message.DC, 
                        message.Addr, 
                        message.Data);
                    message.TimeStamp = DateTime.Now;
                }
                break;

            // A delay is handled locally without bus traffic and is always reported as Success.
            case MessageType.Delay:
                {
                    ProcessCommunicationMessage(message);
                    commData = new DaliCommunicationModule.CommunicationData(
                        CommunicationResult.Success, null);
                }
                break;
            default:
                {
                    // A missing Data payload sends parameter 0, because a new byte[1] is
                    // zero-filled. Only the first byte of Data and of Cmd is used.
                    byte[] parameter = message.Data ?? new byte[1];
                    commData = _comm.CommandSend(
                        devaddr, 
                        message.Cmd[0], 
                        parameter[0]);
                    message.Data = commData.Data;
                    message.TimeStamp = DateTime.Now;
                }
                break;
        }

        // Unimplemented and any result not listed here map to Result.Unknown.
        switch (commData.Result)
        {
            case CommunicationResult.Success:
                message.Result = Result.Success;
                break;
            case CommunicationResult.NoDataAvail:
                message.Result = Result.NoData;
                break;
            case CommunicationResult.Collision:
                message.Result = Result.Collision;
                break;
            case CommunicationResult.Unimplemented:
            default:
                message.Result = Result.Unknown;
                break;
        }

        // This turns DC back into the caller's numbering before the message is queued. If
        // newConvert is false, the converted DC set above stays in the message.
        if (newConvert)
            message.DC = MemoryBankConverter.ConvertMemorybankNumber(message.DC, false, message.Node.SupportsSubMemoryBanks);

        /// Queue the message.
        EnqueueMessage(message);

        /// Tell anyone listening that the status changed.
        RaiseStatusChanged();
    }
    #endregion ICommHandler

    #region IGrouping
    /// <summary>
    /// Gets a list with the commands that the DALI communication module supports.
    /// </summary>
    /// <returns>List of commands.</returns>
    public Commands GetCommands() => _comm.GetCommands();
    #endregion IGrouping

    #region IDaliDiscover
    public bool IsUsbInterfaceDetected()
    {
        return _comm.IsUsbInterfaceDetected();
    }
    #endregion IDaliDiscover

    #region IDaliSettings
    /// <summary>
    /// Gets all the available (physically connected) ports.
    /// </summary>
    /// <returns>ItemValue array containing an item for each port available.</returns>
    public ItemValue[] GetConnectedPorts()
    {
        var result = new ItemValue[0];

        // This fixed path throws if any of these levels is null or empty.
        var configItems = Settings.Groups[0]
                                    .Values[0]
                                    .Items[0]
                                    .Items[0]
                                    .Items;

        for (int config = 0; config < configItems.Length; config++)
        {
            var item = configItems[config];

            // An item without sub-items is added as is. An item with sub-items contributes only
            // the Items of its first sub-item. For example, A (no sub-items) and B (sub-items [X:
            // p1, p2]) give [A, p1, p2]. An empty configItems gives an empty array.
            result =
                    result.Concat(item.Items == null
                                    ? // If there are no sub items, add the item.
                                      new ItemValue[] { item }
                                    : // If there are sub items add them instead.
                                      item.Items[0].Items)
                           .ToArray();
        }

        return result;
    }
    #endregion IDaliSettings
    #endregion Interface methods / properties
}
