/*
 * Reads two single bytes from one memory bank on a node, its last addressable location and its
 * content version, then finishes through the base ReadMemoryBankCapability. Start resets state and
 * queues both requests. ReadSubmbCapability sends one request at a time, and its handler records
 * the reply before asking for the next, so only one read is outstanding. Emptying the queue and
 * cancellation both end in ReadMemoryBankCapability.
 */
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Threading;

internal class MemoryBankReader : ReaderBase
{
    internal MemoryBankReader(int mb, int subMb)
    {
        // The bank and sub-bank numbers are folded into the single DC identifier that every read
        // message uses.
        _memoryBankId = FormatMemoryBankDestination.ConvertMemoryBankToDc(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }

    internal override ushort MemoryBankId => _memoryBankId;

    /// <summary>
    /// A value that failed to read stays at the zero set by Start.
    /// </summary>
    internal override MemoryBankVersion Version => new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);

    protected int ContentVersion => _memoryBankContentVersion;

    internal override void Start(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        _cancellationToken = cancellationToken;
        _node = node;
        _commManager = commManager;
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        _keysToRead.Clear();
        // If the token is already cancelled, no reads are sent, and the reader completes at once
        // with both values at zero.
        if (_cancellationToken.IsCancellationRequested)
        {
            base.ReadMemoryBankCapability();
            return;
        }
        CommunicationMessage lastLocationMessage = new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)FormatMemoryBankDestination.LastAddressableLocationAddress
        };
        // One bank identifier, matched against a table constant, keeps its content version at the
        // alternate address.
        CommunicationMessage contentVersionMessage = ((_memoryBankId != ConstantTable.Get(129)) ? new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)FormatMemoryBankDestination.ContentVersionAddress
        } : new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)FormatMemoryBankDestination.AlternateContentVersionAddress
        });
        _keysToRead.Enqueue(lastLocationMessage);
        _keysToRead.Enqueue(contentVersionMessage);
        ReadSubmbCapability();
    }

    private void ReadSubmbCapability()
    {
        if (IsCancelled())
        {
            return;
        }
        if (_keysToRead.Count <= 0)
        {
            base.ReadMemoryBankCapability();
            return;
        }
        CommunicationMessage message = _keysToRead.Dequeue();
        // The handler calls back into this method, so the queue drains one request per reply.
        _commManager.DataContainerRead(message.Node, message.DC, message.Addr, (byte)ConstantTable.Get(5), ReadSubmbCapabilityHandler, null);
    }

    private void ReadSubmbCapabilityHandler(CommunicationMessage message)
    {
        if (IsCancelled())
        {
            return;
        }
        // Data is stored only on a matching result; on failure the field keeps zero and the
        // sequence still moves on.
        if ((int)message.Result == ConstantTable.Get(5))
        {
            if (message.Addr == FormatMemoryBankDestination.LastAddressableLocationAddress)
            {
                _memoryBankLastAddressableLocation = message.Data[0];
            }
            else if (message.Addr == FormatMemoryBankDestination.ContentVersionAddress)
            {
                _memoryBankContentVersion = message.Data[0];
            }
            else if (message.Addr == FormatMemoryBankDestination.AlternateContentVersionAddress)
            {
                _memoryBankContentVersion = message.Data[0];
            }
        }
        ReadSubmbCapability();
    }

    private bool IsCancelled()
    {
        if (!_cancellationToken.IsCancellationRequested)
        {
            return false;
        }
        // Pending requests are dropped and the base step still runs, so cancellation ends the
        // sequence.
        _keysToRead.Clear();
        base.ReadMemoryBankCapability();
        return true;
    }
}
