using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

/// <summary>
/// This is a reader class that is used to retrieve hardware version and SFM pcb version.
/// </summary>
internal partial class MemoryBankReader : BankReader
{
    #region Constructor(s)

    /// <summary>
    /// This constructor creates a MemoryBankReader which reads extended and simple GMBs 
    /// </summary>
    /// <param name="mb">The MB of the GMB this reader is reading from.</param>
    /// <param name="subMb">The subMB of the GMB this reader is reading from.</param>
    internal MemoryBankReader(int mb, int subMb)
    {
        _memoryBankId = MemoryBankCodes.lq(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }
    #endregion

    #region Internal/protected members
    #region ---------------Properties---------------

    /// <summary>
    /// Hardware id is the id of this GMB, which is constant.
    /// </summary>
    internal override ushort MemoryBankId
    {
        get { return _memoryBankId; }
    }

    /// <summary>
    /// Version is a composite of this GMB's last read location and version.
    /// </summary>
    internal override MemoryBankVersion CurrentBankVersion
    {
        get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); }
    }
    protected int ContentVersion
    {
        get { return _memoryBankContentVersion; }
    }
    #endregion
    #region ---------------Method(s)---------------

    /// <summary>
    /// This method starts reading the GMM data.
    /// </summary>
    /// <param name="node">The node on which the MB resides.</param>
    /// <param name="commManager">A reference to CommunicationManager.</param>
    /// <param name="cancellationToken">A cancellation token to cancel the current GMB read.</param>
    internal override void BeginRead(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {

        _cancellationToken = cancellationToken;
        _node = node;
        _commManager = commManager;
        // Reset so a repeated read never reports values from an earlier one; a read that fails or
        // is cancelled leaves its value at 0.
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        _keysToRead.Clear();

        // If already cancelled, finish through the base class at once without sending any request.
        if (_cancellationToken.IsCancellationRequested)
        { base.ReadDataFromMemoryBankAsync(); return; }

        // Control Commands are the messages to read last sensed location
        CommunicationMessage lastSensedLocationKey = new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)MemoryBankCodes.LastSensedLocation
        };

        // Control Commands are the messages to MB contetnt version
        CommunicationMessage ds = new CommunicationMessage();
        ds.Node = _node;
        ds.DC = _memoryBankId;
        // For the bank with this id the version is read from the hardware id address instead; both
        // end up in the content version field.
        if (_memoryBankId != ProtocolValues.aah(122))
            ds.Addr = (byte)MemoryBankCodes.MemoryBankContentVersion;
        else
            ds.Addr = (byte)MemoryBankCodes.HardwareId;
        CommunicationMessage memoryBankContentVersionKey = ds;


        // Control Commands are the messages to read conetntVersion
        _keysToRead.Enqueue(lastSensedLocationKey);
        // Requests go out one at a time in queue order, and the next one is sent only from the
        // reply callback.
        _keysToRead.Enqueue(memoryBankContentVersionKey);

        // Start Reading
        ReadDataFromMemoryBankAsync();
    }

    #endregion
    #region ---------------Helper(s)-----------------

    /// <summary>
    /// This method sends out a message to read the next element of the MB.
    /// </summary>
    private void ReadDataFromMemoryBankAsync()
    {
        bool cancelOpRequested = isCancellationRequested();
        if (cancelOpRequested)
            return;
        // Once every key is handled, the base class finishes the read.
        if (_keysToRead.Count <= 0)
        {
            base.ReadDataFromMemoryBankAsync(); return;
        }

        CommunicationMessage messageToSend = _keysToRead.Dequeue();
        // The length is 1, so each value read is a single byte (0-255).
        _commManager.DataContainerRead(messageToSend.Node, messageToSend.DC, messageToSend.Addr, 1, OnReadComplete, null);
    }

    /// <summary>
    /// This method sets the appropriate data from the communication 
    /// message to this MB.
    /// </summary>
    /// <param name="message"></param>
    private void OnReadComplete(CommunicationMessage message)
    {
        // A reply that arrives after cancellation is dropped without storing its data.
        bool cancelOpRequested = isCancellationRequested();
        if (cancelOpRequested)
            return;
        // A failed read is skipped, not retried. Its value stays 0 and the next key is read.
        if (message.Result != CommunicationManager.Result.Success)
        {
            ReadDataFromMemoryBankAsync();
            return;
        }

        // Check address and set appropriate version
        if (message.Addr == (byte)MemoryBankCodes.LastSensedLocation)
        {
            _memoryBankLastAddressableLocation = message.Data[0];
        }
        else if (message.Addr == (byte)MemoryBankCodes.MemoryBankContentVersion)
        {
            _memoryBankContentVersion = message.Data[0];
        }
        else if (message.Addr == (byte)MemoryBankCodes.HardwareId)
        {
            _memoryBankContentVersion = message.Data[0];
        }

        // Continue Reading
        ReadDataFromMemoryBankAsync();
    }

    /// <summary>
    /// This method checks whether the read was cancelled. If so, the pending
    /// reads are dropped and the read is finished.
    /// </summary>
    /// <returns>True if cancellation was requested.</returns>
    private bool isCancellationRequested()
    {
        if (!_cancellationToken.IsCancellationRequested)
            return false;

        // Emptying the queue stops any further requests from being sent.
        _keysToRead.Clear();
        base.ReadDataFromMemoryBankAsync();
        return true;
    }
    #endregion

    #endregion
}
