/*
 * Reads two one-byte values from one memory bank through the communication manager and exposes
 * them as a bank id and version. PrepareReads resets state, queues a read of the last addressable
 * location and a read of the version byte, then starts the chain. Each read's callback stores the
 * byte and issues the next read. An empty queue, or cancellation at any step, ends the run with
 * StartDataCollection on the base class.
 */
using System.Threading;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using DeviceLayerInterface;
using CommLayerInterface.Devices.Sph2;
using Utility.Logging;
using CapabilitiesModule;

/// <summary>
/// A collector for a single memory bank that may contain an MBID, a last addressable location, and a version
/// </summary>
class SingleBankReader : MemoryBankReaderBase
{
    internal SingleBankReader(int memoryBankId, int memoryBankVersionMessageSubFunction)
    {
        _memoryBankId = MemoryBankCatalog.GetMemoryBankId(memoryBankId, memoryBankVersionMessageSubFunction);
        _keysToRead = new Queue<CommunicationMessage>();
    }

    internal override ushort BankId => _memoryBankId;

    /// <summary>
    /// Pairs the last addressable location with the content version; either one stays zero if its
    /// read failed or was cancelled.
    /// </summary>
    internal override MemoryBankVersion BankVersion => new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);

    protected int ContentVersion => _memoryBankContentVersion;

    internal override void PrepareReads(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        _cancellationToken = cancellationToken;
        // Reset values to be retrieved
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        // Clearing the queue drops reads left over from a cancelled earlier run.
        _keysToRead.Clear();
        _commManager = commManager;
        _node = node;
        
        // Already cancelled: finish at once with no reads, leaving both values zero.
        if (_cancellationToken.IsCancellationRequested)
        {
            base.StartDataCollection();
            return;
        }

        var communicationMessage = new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)MemoryBankCatalog.LastAddressableLocation
        };

        // The MyChannel data set takes its version byte from a different address; ReadHandler
        // stores either one as the content version.
        var mbVersionMessage = _memoryBankId != DeviceLayerInterface.DataContainers.SPH2.MyChannelDataSet.Id
            ? new CommunicationMessage
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)MemoryBankCatalog.MemoryBankId
            }
            : new CommunicationMessage //My Channel
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)MemoryBankCatalog.DrpNetLastAddressableLocation
            };
        
        _keysToRead.Enqueue(communicationMessage);
        _keysToRead.Enqueue(mbVersionMessage);
        
        ReadNextKey();
    }

    private void ReadNextKey()
    {
        if(ShouldReturn())
            return;
        
        // Reads run one at a time, because the next one is only issued from the previous read's
        // callback.
        if (_keysToRead.Count > 0)
        {
            var nextMessage = _keysToRead.Dequeue();
            _commManager.DataContainerRead(nextMessage.Node, nextMessage.DC, nextMessage.Addr, (byte)1,
                ReadHandler, null);
        }
        else
        {
            base.StartDataCollection();
        }
    }

    private void ReadHandler(CommunicationMessage message)
    {
        // Finish if cancelled
        if (ShouldReturn())
            return;

        // Only a result of 1 stores the byte; any other result leaves the value unchanged and
        // moves on to the next read.
        if (message.Result == 1)
        {
            if (message.Addr == MemoryBankCatalog.LastAddressableLocation)
            {
                _memoryBankLastAddressableLocation = message.Data[0];
            }
            else if (message.Addr == MemoryBankCatalog.MemoryBankId)
            {
                _memoryBankContentVersion = message.Data[0];
            }
            else if (message.Addr == MemoryBankCatalog.DrpNetLastAddressableLocation)
            {
                _memoryBankContentVersion = message.Data[0];
            }
        }

        ReadNextKey();
    }

    private bool ShouldReturn()
    {
        // On cancellation, drop pending reads and still call StartDataCollection, as a normal
        // finish does.
        var cancelled = _cancellationToken.IsCancellationRequested;
        if (!cancelled)
        {
            return false;
        }
        
        _keysToRead.Clear();
        base.StartDataCollection();
        return true;
    }

}
