using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Threading;
using Utility.Constants;
using static MemoryBankIds;

/// <summary>
/// Implementation of the memory bank reader. Keeps track of the data container that needs to be read.
/// Performs the actual data container read operation.
/// </summary>
internal class NetworkMemoryBankReader : MemoryBankReader
{
    #region Constructor
    /// <summary>
    /// Constructs a simple memory bank reader.
    /// </summary>
    internal NetworkMemoryBankReader(int mb, int subMb)
    {
        // The bank id is encoded once here, and both read messages address this same id.
        _memoryBankId = MemoryBankIds.EncodeMemoryBankIDFromParts(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }
    #endregion

    #region MemoryBankReader
    /// <summary>
    /// Memory bank version that is successfully read.
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion
    {
        get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); }
    }

    /// <summary>
    /// The memory bank id.
    /// </summary>
    internal override ushort MemoryBankId
    {
        get { return _memoryBankId; }
    }

    /// <summary>
    /// The memory bank version.
    /// </summary>
    protected int ContentVersion { get { return _memoryBankContentVersion; } }

    /// <summary>
    /// Method to initiate the reading of the capabilities information.
    /// </summary>
    internal override void Start(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        _cancellationToken = cancellationToken;
        _node = node;
        _commManager = commManager;
        // Results are reset so that a restart, a cancelled run or a failed read reports zero
        // rather than values from an earlier run.
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        _keysToRead.Clear();
        // If already cancelled, completion is still reported through the base class, but no read
        // is sent.
        if (_cancellationToken.IsCancellationRequested)
        {
            base.ReadCapability();
            return;
        }

        var versionDCMsg = new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)ContentVersionAddr
        };

        // The boot-loader bank is asked at its own address, and every other bank at the
        // valid-address location.
        var statusDCMsg = (_memoryBankId == (ushort)DCId.BootloaderCapablityMemoryBank) ?
            new CommunicationMessage   { Node = _node, DC = _memoryBankId, Addr = (byte)BootloaderMaxAddress }
          : new CommunicationMessage   { Node = _node, DC = _memoryBankId, Addr = (byte)ValidAddressLocationAddr };

        // Reads go out one at a time, and each reply triggers the next, so queue order is request
        // order.
        _keysToRead.Enqueue(versionDCMsg);
        _keysToRead.Enqueue(statusDCMsg);
        ReadNext();
    }
    #endregion

    #region private methods
    /// <summary>
    /// Read the memory bank version and max addresss location
    /// </summary>
    private void ReadNext()
    {
        // The cancelled path and the empty-queue path each end with a single completion report.
        if (IsCancelled()) return;
        if (_keysToRead.Count <= 0)
        {
            base.ReadCapability();
            return;
        }
        CommunicationMessage nextMessage = _keysToRead.Dequeue();
        // One byte is read per address, and the reply arrives in ReadMBHandler.
        _commManager.DataContainerRead(nextMessage.Node, nextMessage.DC, nextMessage.Addr, 1, ReadMBHandler, null);
    }

    /// <summary>
    /// This method handles the capabilities memory bank version.
    /// </summary>
    private void ReadMBHandler(CommunicationMessage message)
    {
        if (IsCancelled()) return;
        // A result other than 1 leaves the field at zero and still moves on, so one failed read
        // does not stop the other.
        if (message.Result == 1)
        {
            // Replies are matched by their address, not by their position in the queue.
            if (message.Addr == ContentVersionAddr)
            {
                _memoryBankContentVersion = message.Data[0];
            }
            else if (message.Addr == ValidAddressLocationAddr)
            {
                _memoryBankLastAddressableLocation = message.Data[0];
            }
            else if (message.Addr == BootloaderMaxAddress)
            {
                _memoryBankContentVersion = message.Data[0];
            }
        }
        ReadNext();
    }

    /// <summary>
    /// Method to check whether cancellation request has been called or not on token. On cancellation the pending reads
    /// are dropped and the reading is reported as complete.
    /// </summary>
    /// <returns>True if cancellation has been requested. False otherwise.</returns>
    private bool IsCancelled()
    {
        if (!_cancellationToken.IsCancellationRequested) return false;
        // Pending reads are dropped so that no request is sent after completion has been reported.
        _keysToRead.Clear();
        base.ReadCapability();
        return true;
    }
    #endregion
}

/// <summary>
/// An alternate verion of NetworkMemoryBankReader. This does not need to read for the lastlocation.
/// </summary>
internal class CachedMemoryBankReader : NetworkMemoryBankReader
{
    /// <summary>
    /// SImple construct. See parent for expected parameters.
    /// </summary>
    internal CachedMemoryBankReader(int mb, int subMb) : base(mb, subMb) { }
    /// <summary>
    /// MB Version, where last Addressable location is 0.
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion
    {
        // The last-addressable value read by the base class is not used here.
        get { return new MemoryBankVersion(0, ContentVersion); }
    }
}
