/*
 * Reads two one-byte values from a node's memory bank, its last addressable location and its
 * content version, by queueing two read requests and sending them one at a time. BeginRead resets
 * state and fills the queue. ReadVersionNumber sends the next request with DataChanged as the
 * callback, and DataChanged stores the byte and calls ReadVersionNumber again, so each read starts
 * only after the previous one has answered. Completion is signalled once the queue is empty or
 * cancellation is seen.
 */
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class CommMemoryBankReader: MemoryBankReaderBase
{
    internal CommMemoryBankReader(int mb, int subMb)
    {
        // The bank number sits above the low five bits that hold the sub-bank; for example, mb 2
        // and subMb 3 give (2 << 5) | 3 = 67.
        _memoryBankId = (ushort)((mb << 5) | subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }

    internal override ushort MemoryBankId
    {
        get { return _memoryBankId; }
    }

    internal override MemoryBankVersion MemoryBankVersion
    {
        get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); }
    }

    protected int LocalMemoryBankContentVersion
    {
        get { return _memoryBankContentVersion; }
    }

    internal override void BeginRead(
        NetworkNode node,
        ICommunicationManager commManager,
        CancellationToken cancellationToken)
    {
        _cancellationToken = cancellationToken;
        _commManager = commManager;
        // Clearing and zeroing here lets one instance be reused, and a bank whose reads fail or
        // are cancelled reports zeros.
        _keysToRead.Clear();
        _node = node;
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        if (_cancellationToken.IsCancellationRequested == true)
        {
            FireReadOperationCompleted();
            return;
        }
        var readLastAddressableLocationMessage = new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)DataContainer.LastAdressableLocation
        };
        // The content version is at a different address in the parallel communications interface
        // bank, so the address is chosen by bank id.
        var readMemoryBankContentVersionMessage =
            (_memoryBankId != MemoryBank.ParallelCommunicationsInterface) ?
            new CommunicationMessage
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)MemoryBank10.MemoryBankContentVersionNumber
            } :
            new CommunicationMessage
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)PCI10.MemoryBankContentVersionNumber
            };
        _keysToRead.Enqueue(readLastAddressableLocationMessage);
        _keysToRead.Enqueue(readMemoryBankContentVersionMessage);
        ReadVersionNumber();
    }

    private void ReadVersionNumber()
    {
        if (HandleCancellation() == false)
        {
            if (_keysToRead.Count > 0)
            {
                CommunicationMessage message = _keysToRead.Dequeue();
                _commManager.DataContainerRead(
                    message.Node,
                    message.DC,
                    message.Addr,
                    (byte)1,
                    DataChanged,
                    null);
            }
            else
            {
                FireReadOperationCompleted();
            }
        }
    }
    private void DataChanged(CommunicationMessage message)
    {
        if (HandleCancellation() == false)
        {
            // Only a Result of 1 stores the byte; any other result leaves the zero set in
            // BeginRead, and the chain still moves on to the next read.
            if ((int)message.Result == 1)
            {
                switch (message.Addr)
                {
                    case (byte)DataContainer.LastAdressableLocation:
                        _memoryBankLastAddressableLocation = message.Data[0];
                        break;
                    case (byte)MemoryBank10.MemoryBankContentVersionNumber:
                        _memoryBankContentVersion = message.Data[0];
                        break;
                    case (byte)PCI10.MemoryBankContentVersionNumber:
                        _memoryBankContentVersion = message.Data[0];
                        break;
                }
            }
            ReadVersionNumber();
        }
    }

    /// <summary>
    /// Checked before each send and on each reply, so cancellation stops the chain at the next step
    /// and still fires completion from here.
    /// </summary>
    private bool HandleCancellation()
    {
        if (_cancellationToken.IsCancellationRequested == false)
        {
            return false;
        }
        _keysToRead.Clear();
        FireReadOperationCompleted();
        return true;
    }
}
