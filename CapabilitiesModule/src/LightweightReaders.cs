using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayerInterface;

internal class SingleBankReader : MemoryBankReader
{
    internal SingleBankReader(int mb, int subMb)
    {
        _memoryBankId = BankAddressing.CreateMemoryBankId(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }

    // get the actual memory bank id from the reader
    internal override ushort MemoryBankId => _memoryBankId;

    // get the memory bank version from the reader
    internal override MemoryBankVersion MemoryBankVersion => new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);

    protected int ContentVersion => _memoryBankContentVersion;

    internal override void BeginRead(
        NetworkLayout.NetworkNode node,
        CommLayer.ICommunicationManager commManager,
        CancellationToken cancellationToken)
    {
        _cancellationToken = cancellationToken;
        _node = node;
        _commManager = commManager;
        // Reset so a reused reader never reports values from an earlier read.
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        _keysToRead.Clear();

        // A cancelled read still finishes through base.ReadMemoryBank, without sending anything.
        if (_cancellationToken.IsCancellationRequested)
        {
            base.ReadMemoryBank();
            return;
        }

        CommunicationMessage message = new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)BankAddressing.DataContainerCapabilityVersion
        };

        // The bank whose id equals ProtocolConstants.GetValue(138) takes its content version from
        // the architecture address; every other bank uses the feature address.
        CommunicationMessage subMessage = _memoryBankId == ProtocolConstants.GetValue(138)
            ? new CommunicationMessage { Node = _node, DC = _memoryBankId, Addr = (byte)BankAddressing.ModelArchitectureCapabilityVersion }
            : new CommunicationMessage { Node = _node, DC = _memoryBankId, Addr = (byte)BankAddressing.ModelFeatureCapabilityVersion };

        _keysToRead.Enqueue(message);
        _keysToRead.Enqueue(subMessage);

        MemoryBankCapabilities(); // kick off the read
    }

    private void MemoryBankCapabilities()
    {
        if (CancelSignaled()) return;
        if (_keysToRead.Count <= 0) base.ReadMemoryBank();
        else
        {
            CommunicationMessage key = _keysToRead.Dequeue();
            // Each response calls back into the overload below, which requests the next key, so
            // the reads run one at a time in queue order, one byte each.
            _commManager.DataContainerRead(key.Node, key.DC, key.Addr, 1, MemoryBankCapabilities);
        }
    }

    private void MemoryBankCapabilities(CommunicationMessage message)
    {
        if (CancelSignaled()) return;
        // Only a result of 1 stores data; a failed read leaves that value at 0 and moves on to the
        // next key.
        if ((int)message.Result == 1)
        {
            // only accept the data if it belongs to one of the requested capability IDs
            if (message.Addr == BankAddressing.DataContainerCapabilityVersion)
                _memoryBankLastAddressableLocation = message.Data[0];
            else if (message.Addr == BankAddressing.ModelFeatureCapabilityVersion)
                _memoryBankContentVersion = message.Data[0];
            else if (message.Addr == BankAddressing.ModelArchitectureCapabilityVersion)
                _memoryBankContentVersion = message.Data[0];
            // else discard, we will not be using this data
        }
        MemoryBankCapabilities(); // ask for next key
    }

    private bool CancelSignaled()
    {
        // Clearing the queue stops any further requests once cancellation is seen.
        if (!_cancellationToken.IsCancellationRequested) return false;
        _keysToRead.Clear();
        base.ReadMemoryBank();
        return true;
    }
}

internal class VersionedBankReader : SingleBankReader
{
    internal VersionedBankReader(int mb, int subMb) : base(mb, subMb)
    {
    }

    /// <summary>
    /// Reports the content version in the first slot and 0 in the second.
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion => new MemoryBankVersion(ContentVersion, 0);
}

// allows us to read a bunch of memory banks in one go
internal class CompositeReader : MemoryBankReader
{
    internal CompositeReader(params MemoryBankReader[] readers)
    {
        // copy the reader list in
        _readerList = new List<MemoryBankReader>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
        _readerList.AddRange(readers);
        // programmatically subscribe to all read complete EH
        _readerList.ForEach(reader => reader.ReadComplete += ItemReadComplete);
    }

    /// <summary>
    /// Get the memory bank id we are working with
    /// </summary>
    internal override ushort MemoryBankId => _memoryBanksRead[_readersRead].Item1;

    /// <summary>
    /// Get the version number of this memory bank
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion => _memoryBanksRead[_readersRead].Item2;

    /// <summary>
    /// Gets the results from this reader. Each <see cref="Tuple"/> refers to the memory bank id, and its <see cref="MemoryBankVersion"/>
    /// </summary>
    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead => _memoryBanksRead;

    /// <summary>
    /// Runs the read for each reader in the list.
    /// </summary>
    internal override void BeginRead(NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        // Reset so repeated reads start counting from the first reader again.
        _readersRead = 0;
        _memoryBanksRead.Clear();
        _readerList.ForEach(reader => reader.BeginRead(node, commManager, cancellationToken));
    }

    /// <inheritdoc cref="MemoryBankReader.ReadComplete"/>
    private void ItemReadComplete(object sender, EventArgs eventArgs)
    {
        // when the item finishes reading, add a tuple of the memory bank id, and the associated memory bank version
        // of the item that raised the event
        var reader = (MemoryBankReader)sender;
        _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(
            reader.MemoryBankId, reader.MemoryBankVersion));

        // This runs before _readersRead is incremented, so MemoryBankId and MemoryBankVersion,
        // which index by _readersRead, point at the last recorded entry while completion is
        // reported.
        if (_memoryBanksRead.Count.Equals(_readerList.Count))
            ReadMemoryBank();

        _readersRead++;
    }
}
