#region Using Directives

using System;
using System.Collections.Generic;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.Types;
using Utility.Extensions;

#endregion

// used to handle reading the version of multiple memory banks
internal class CompositeReader : MemoryReader
{
    // create an object of each memory bank type to be read, add them to the collection
    internal CompositeReader(params MemoryReader[] readers)
    {
        // Holds one (BankId, Version) entry per completion, in the order completions arrive.
        _readerList = new List<MemoryReader>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
        _readerList.AddRange(readers);
        _readerList.ForEach(RegisterReader);
    }

    internal override ushort BankId
    {
        // Valid only during the completion event, while _readersRead still indexes the last entry
        // added.
        get { return _memoryBanksRead[_readersRead].Item1; }
    }

    internal override MemoryBankVersion Version
    {
        get { return _memoryBanksRead[_readersRead].Item2; }
    }

    internal List<Tuple<ushort, MemoryBankVersion>> ReadResults
    {
        get { return _memoryBanksRead; }
    }

    internal override void Start(NetworkNode node, ICommunicationManager commManager,
        CancellationToken cancellationToken)
    {
        _readersRead = 0;
        _memoryBanksRead.Clear();
        // All readers start at once; each one reports back through ReaderRead.
        _readerList.ForEach(item => item.Start(node, commManager, cancellationToken));
    }

    private void ReaderRead(object sender, EventArgs eventArgs)
    {
        // Pairs each completion with the reader that raised it, taken from the sender, so
        // completions are matched to readers whatever order they arrive in.
        _memoryBanksRead.Add(
            new Tuple<ushort, MemoryBankVersion>(((MemoryReader)sender).BankId, ((MemoryReader)sender).Version));

        // when all readers complete, raise the event
        if (_memoryBanksRead.Count.Equals(_readerList.Count))
        {
            base.GetMemoryBankInformation();
        }

        // The increment comes after the completion event so that BankId and Version still read the
        // last entry during that event.
        _readersRead++;
    }

    private void RegisterReader(MemoryReader r)
    {
        r.MemoryBankRead += ReaderRead;
    }
}
