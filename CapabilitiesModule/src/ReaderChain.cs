/*
 * Runs several memory bank readers and raises its own completion event once every inner reader has
 * reported. Read clears the collected results and starts each inner reader in turn. Each
 * completion appends that reader's bank id and version, so entries follow completion order, not
 * construction order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;
using CommLayer;
using NetworkLayout;
using System.Threading;

class ReaderChain : MemoryBankReader
{
    private List<MemoryBankReader> _readerList;
    private List<Tuple<ushort, MemoryBankVersion>> _memoryBanksRead;
    private int _readersRead;

    internal ReaderChain(params MemoryBankReader[] readers)
    {
        _readerList = new List<MemoryBankReader>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>(); 

        _readerList.AddRange(readers);
        _readerList.ForEach(r => r.ReadProcessCompleted += HandleInnerReaderCompleted);
    }

    /// <summary>
    /// Reports the most recently completed reader; with no completion since the last Read the index
    /// is -1 and the list throws.
    /// </summary>
    internal override UInt16 MemoryBankId { get { return _memoryBanksRead[_memoryBanksRead.Count - 1].Item1; } }

    internal override MemoryBankVersion MemoryBankVersion { get { return _memoryBanksRead[_memoryBanksRead.Count - 1].Item2; } }

    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead { get { return _memoryBanksRead; } }

    internal override void Read(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        _readersRead = 0;
        _memoryBanksRead.Clear();

        _readerList.ForEach(r => r.Read(node, commManager, cancellationToken));
    }

    private void HandleInnerReaderCompleted(object sender, EventArgs eventArgs) 
    {
        // The entry is taken from sender: each completion records the reader that completed.
        var reader = (MemoryBankReader)sender;
        _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(reader.MemoryBankId, reader.MemoryBankVersion));

        // Fires when the entry count reaches the reader count, e.g. on the third completion with
        // three readers; Read clears the list, so a chain can be reused.
        if(_memoryBanksRead.Count.Equals(_readerList.Count))
        {
            OnReadProcessCompleted();
        }

        ++_readersRead;
    }
}
