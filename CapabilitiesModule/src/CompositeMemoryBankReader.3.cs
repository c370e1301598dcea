/*
 * Combines several memory bank readers into one. Read starts every wrapped reader with the same
 * node, manager and token. Each reader's Done handler appends that reader's bank id and version to
 * a shared list. Done is raised once the list holds as many entries as there are readers, so
 * entries appear in completion order, not constructor order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CapabilitiesModule;
using NetworkLayout;
using CommLayer;
using Utility;

class CompositeMemoryBankReader : MemoryBankReaderBase
{
    internal CompositeMemoryBankReader(params MemoryBankReaderBase[] readers)
    {
        _readerList = new List<MemoryBankReaderBase>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();

        _readerList.AddRange(readers);
        _readerList.ForEach((r) => { r.Done += Readers_Done; });
    }

    internal override ushort MemoryBankId
    {
        get
        {
            // During Done this index points at the entry just added, because _readersRead is
            // incremented only after RaiseDone returns.
            return _memoryBanksRead[_readersRead].Item1;
        }
    }

    internal override MemoryBankVersion Version
    {
        get
        {
            return _memoryBanksRead[_readersRead].Item2;
        }
    }

    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
    {
        get
        {
            return _memoryBanksRead;
        }
    }

    internal override void Read(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        // Resetting the index and the list lets the same instance be read again, with results from
        // a previous run discarded.
        _readersRead = 0;

        // Clear the ReadList.
        _memoryBanksRead.Clear();

        // Start reading on all readers.
        _readerList.ForEach((r) =>
       {
           r.Read(node, commManager, cancellationToken);
       });
    }

    private void Readers_Done(object sender, EventArgs eventArgs)
    {
        // Input the reader that reported to the list
        // of memory banks read.
        var reader = (MemoryBankReaderBase)sender;
        _memoryBanksRead.Add(
            new Tuple<ushort, MemoryBankVersion>(
                reader.MemoryBankId,
                reader.Version
            ));


        if (_memoryBanksRead.Count.Equals(_readerList.Count))
        {
            RaiseDone();
        }

        // Iterate.
        _readersRead++;
    }
}
