/*
 * Runs several memory bank readers together and gathers each one's bank id and version into a
 * list. BeginRead clears the list and starts every reader. Each reader's completion event appends
 * one entry, and the composite fires its own completion when the list holds one entry per reader.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class CompositeMemoryBankReader: MemoryBankReaderBase
{
    internal CompositeMemoryBankReader(params MemoryBankReaderBase[] readers)
    {
        _readerList = new List<MemoryBankReaderBase>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
        _readerList.AddRange(readers);
        // Handlers are attached once here rather than in BeginRead, so repeated reads do not
        // subscribe twice.
        _readerList.ForEach(SetReaderHandler);
    }

    internal override ushort MemoryBankId
    {
        get { return _memoryBanksRead[_readersRead].Item1; }
    }

    internal override MemoryBankVersion MemoryBankVersion
    {
        get { return _memoryBanksRead[_readersRead].Item2; }
    }

    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
    {
        get { return _memoryBanksRead; }
    }

    internal override void BeginRead(
        NetworkNode node,
        ICommunicationManager commManager,
        CancellationToken cancellationToken)
    {
        _memoryBanksRead.Clear();
        _readersRead = 0;
        _readerList.ForEach(r => r.BeginRead(node, commManager, cancellationToken));
    }
    private void MemoryBankVersionNumberFound(object sender, EventArgs eventArgs)
    {
        // Each completion is recorded under the reader that raised it.
        var reader = sender as MemoryBankReaderBase ?? _readerList[_readersRead];
        _memoryBanksRead.Add(
            new Tuple<ushort, MemoryBankVersion>(
                reader.MemoryBankId,
                reader.MemoryBankVersion));
        if (_memoryBanksRead.Count.Equals(_readerList.Count) == true)
        {
            FireReadOperationCompleted();
        }
        // This is incremented after firing, so during any completion handler _readersRead still
        // indexes the entry just added, which MemoryBankId and MemoryBankVersion return.
        _readersRead++;
    }
    private void SetReaderHandler(MemoryBankReaderBase r)
    {
        r.ReadOperationCompleted += MemoryBankVersionNumberFound;
    }
}
