/*
 * Reads two one-byte values from one memory bank through the communication manager, one after the
 * other: the last addressable location, then a content value. Start resets state and queues both
 * requests. Each read's completion callback stores its byte and issues the next queued read. When
 * the queue is empty or cancellation is seen, control passes to the base class's
 * GetMemoryBankInformation. Version pairs the two stored bytes.
 */
#region Using Directives

using System.Collections.Generic;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.Types;

#endregion

// this class is used to handle reading the version of an individual Memory Bank
internal class SingleBankReader : MemoryReader
{
    internal SingleBankReader(int mb, int subMb)
    {
        // Computed once from mb and subMb; it is used as the DC of every read.
        _memoryBankId = MemoryAddresses.Ids(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }

    internal override ushort BankId
    {
        get { return _memoryBankId; }
    }

    internal override MemoryBankVersion Version
    {
        get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); }
    }

    protected int ContentVersion
    {
        get { return _memoryBankContentVersion; }
    }

    internal override void Start(NetworkNode node, ICommunicationManager commManager,
        CancellationToken cancellationToken)
    {
        CommunicationMessage message;
        CommunicationMessage message2;

        _cancellationToken = cancellationToken;
        _node = node;
        _commManager = commManager;
        // Resetting here means a restarted reader never reports bytes from an earlier run.
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        _keysToRead.Clear();

        // If cancellation is already requested, no read is issued and both values stay zero.
        if (_cancellationToken.IsCancellationRequested)
        {
            base.GetMemoryBankInformation();
            return;
        }

        message = new CommunicationMessage()
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte) MemoryAddresses.MaximumLocationId
        };

        // For this one bank id, the second read targets ContentVersionId instead of
        // MaximumContentId.
        if (_memoryBankId == IntConstants.Value(118))
        {
            message2 = new CommunicationMessage()
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte) MemoryAddresses.ContentVersionId
            };
        }
        else
        {
            message2 = new CommunicationMessage()
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte) MemoryAddresses.MaximumContentId
            };
        }

        // The queue order fixes the read order.
        _keysToRead.Enqueue(message);
        _keysToRead.Enqueue(message2);

        GetMemoryBankInformation();
    }

    private void GetMemoryBankInformation()
    {
        bool shouldReturn = ShouldReturn();

        if (shouldReturn)
        {
            return;
        }

        // An empty queue means both reads have been attempted.
        if (_keysToRead.Count > 0)
        {
            CommunicationMessage item = _keysToRead.Dequeue();
            // Reads one byte and continues the chain in the overload that takes the completed
            // message.
            _commManager.DataContainerRead(item.Node, item.DC, item.Addr, sizeof (byte),
                GetMemoryBankInformation, null);
        }
        else
        {
            base.GetMemoryBankInformation();
        }
    }

    private void GetMemoryBankInformation(CommunicationMessage message)
    {
        bool shouldReturn = ShouldReturn();

        if (shouldReturn)
        {
            return;
        }

        // A failed read leaves its field at zero, but the chain still moves on to the next key.
        if (message.Result == CommunicationResult.Success)
        {
            if (message.Addr == MemoryAddresses.MaximumLocationId)
            {
                _memoryBankLastAddressableLocation = message.Data[0];
            }
            else if (message.Addr == MemoryAddresses.MaximumContentId)
            {
                _memoryBankContentVersion = message.Data[0];
            }
            else if (message.Addr == MemoryAddresses.ContentVersionId)
            {
                _memoryBankContentVersion = message.Data[0];
            }
        }

        // Issues the next queued read, or finishes when the queue is empty.
        GetMemoryBankInformation();
    }

    private bool ShouldReturn()
    {
        bool shouldCancel = false;

        if (_cancellationToken.IsCancellationRequested)
        {
            // Emptying the queue stops any further reads before the finish is signalled.
            _keysToRead.Clear();
            base.GetMemoryBankInformation();
            shouldCancel = true;
        }

        return shouldCancel;
    }
}
