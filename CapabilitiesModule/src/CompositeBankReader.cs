/*
 * Runs several memory bank readers as one. Start resets the shared results and starts every
 * wrapped reader. Each reader's completion event appends that reader's bank id and version to a
 * list. Once the list holds one entry per wrapped reader, the composite raises its own completion,
 * so callers see a single read-complete for the whole set. MemoryBankId and Version return the
 * list entry at the running completion index.
 */
using System;
using System.Collections.Generic;

using NetworkLayout;

using CapabilitiesModule;

class CompositeBankReader : MemoryBankReaderBase
{
    internal CompositeBankReader( params MemoryBankReaderBase[] readers )
    {
        _readerList = new List<MemoryBankReaderBase>();
        _memoryBanksRead = new List<System.Tuple<ushort, MemoryBankVersion>>();
        _readerList.AddRange( readers );
        // Handlers are attached once here, so later Start calls reuse the same subscriptions.
        _readerList.ForEach( RegisterReadEvent);
    }

    internal override ushort MemoryBankId
    {
        get
        {
            return _memoryBanksRead[_readersRead].Item1;
        }
    }

    /// <summary>
    /// This read will return both the last addressable spot as well as the current
    /// version on the bank in one MemoryBankVersion structure
    /// </summary>
    internal override MemoryBankVersion Version
    {
        get
        {
            return _memoryBanksRead[_readersRead].Item2;
        }
    }

    internal List<System.Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
    {
        get
        {
            return _memoryBanksRead;
        }
    }

#region IReader

    internal override void Start( NetworkNode node, CommLayer.ICommunicationManager commManager, System.Threading.CancellationToken cancellationToken )
    {
        _readersRead = 0;
        _memoryBanksRead.Clear();
        _readerList.ForEach( (r) => r.Start( node, commManager, cancellationToken ));
    }

    private void RegisterReadEvent(object sender, System.EventArgs eventArgs)
    {
        // Each completion is recorded against the reader that raised it.
        _memoryBanksRead.Add
        (
          new System.Tuple<ushort, MemoryBankVersion>
          (
            ( (MemoryBankReaderBase)sender ).MemoryBankId,
            ( (MemoryBankReaderBase)sender ).Version
          )
        );

        // Completion is raised before the index is incremented, so completion handlers get the
        // entry just added from MemoryBankId and Version. For example, with three readers the
        // third event adds entry 2 while _readersRead is still 2.
        if( _memoryBanksRead.Count.Equals( _readerList.Count ) )
        {
            base.OnReadComplete( );
        }

        ++_readersRead;
    }

    private void RegisterReadEvent( MemoryBankReaderBase r )
    {
        r.ReadCompleteEvent += RegisterReadEvent;
    }
#endregion
}
