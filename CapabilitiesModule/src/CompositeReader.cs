using System;
using System.Collections.Generic;
using System.Threading;
using CommLayer;
using NetworkLayout;
using CapabilitiesModule;

/// <summary>
/// A class that allows for the read of multiple memory banks in one KeyCollector
/// </summary>
/// <param name="readers">A list of Keys to read</param>
class CompositeReader : MemoryBankReaderBase
{
    internal CompositeReader(params MemoryBankReaderBase[] readers)
    {
        _readerList = new List<MemoryBankReaderBase>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
        
        _readerList.AddRange(readers);
        
        // Each reader's completion notification adds exactly one entry to the results.
        _readerList.ForEach(r => r.PropertyChanged += ReaderOnPropertyChange);
    }
    

    internal override ushort BankId => _memoryBanksRead[_readersRead].Item1;
    internal override MemoryBankVersion BankVersion => _memoryBanksRead[_readersRead].Item2;

    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead => _memoryBanksRead;

    internal override void PrepareReads(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        _readersRead = 0;
        _memoryBanksRead.Clear();
        _readerList.ForEach(r => r.PrepareReads(node, commManager, cancellationToken));
    }

    /// <summary>
    /// An event handler for when it is time to read the next memory bank
    /// </summary>
    private void ReaderOnPropertyChange(object sender, EventArgs eventArgs)
    {
        // The entry comes from the sender, so readers may finish in any order.
        var reader = (MemoryBankReaderBase)sender;
        _memoryBanksRead.Add(
            new Tuple<ushort, MemoryBankVersion>(reader.BankId,
                reader.BankVersion));
        
        if (_memoryBanksRead.Count == _readerList.Count)
        {
            base.StartDataCollection();
        }
        // The index is incremented after completion is signalled, so BankId and BankVersion during
        // that signal refer to the last bank read.
        _readersRead++;
    }
}
