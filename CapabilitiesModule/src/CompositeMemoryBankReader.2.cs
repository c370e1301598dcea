using CapabilitiesModule;
using CommLayer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Implementation of a specialized memory bank reader that contains a list of one or several MemoryBankReaders.  This class also maintains
/// a list of the memory banks that succesfully read.
/// </summary>
internal class CompositeMemoryBankReader : MemoryBankReader
{
    #region member variables
    /// <summary>
    /// List of the potential capabilities that need to be read.
    /// </summary>
    private List<MemoryBankReader> _readerList;

    /// <summary>
    /// List of the memory banks read with their memory bank revisions
    /// </summary>
    private List<Tuple<ushort, MemoryBankVersion>> _memoryBanksRead;

    /// <summary>
    /// The index of the reader whose result is recorded next.
    /// </summary>
    private int _readersRead;
    #endregion

    #region MemoryBankReader Interface
    /// <summary>
    /// Method to initiate the reading of the capabilities information.
    /// </summary>
    internal override void Start(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        // Counters are reset before any child starts, since an already-cancelled child reports
        // completion inside its own Start.
        _readersRead = 0;
        _memoryBanksRead.Clear();
        _readerList.ForEach(r => r.Start(node, commManager, cancellationToken));
        return;
    }

    /// <summary>
    /// The current memory bank being read.
    /// </summary>
    internal override ushort MemoryBankId
    {
        get { return _memoryBanksRead[_readersRead].Item1; }
    }

    /// <summary>
    /// Memory bank version that is successfully read.
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion
    {
        get { return _memoryBanksRead[_readersRead].Item2; }
    }

    /// <summary>
    /// List of memory banks that have been read by this reader.
    /// </summary>
    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
    {
        get
        {
            // This is the live list, not a copy, and the next Start clears it.
            return _memoryBanksRead;
        }
    }
    #endregion

    #region constructors
    /// <summary>
    /// Constructor for CompositeMemoryBankReader.  This method takes in a list of one or several MemoryBankReaders.  This list
    /// is loaded into the _readerList member variable.
    /// </summary>
    internal CompositeMemoryBankReader(params MemoryBankReader[] readers)
    {
        _readerList = new List<MemoryBankReader>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();

        _readerList.AddRange(readers);
        // Handlers are subscribed only here, so calling Start again does not add duplicate
        // subscriptions.
        _readerList.ForEach(r => r.ReadingComplete += mbReader_StopwatchStop);
    }
    #endregion

    #region private event handlers
    /// <summary>
    /// Event handler for when a MemoryBankReader is done reading and is notifying that it is done.  The memory bank and its version
    /// are recorded.  Once every reader has reported, the reading of this reader is reported as complete.
    /// </summary>
    private void mbReader_StopwatchStop(object sender, EventArgs eventArgs)
    {
        // The result is taken from sender, the reader that finished, so entries follow
        // completion order.
        MemoryBankReader finishedReader = (MemoryBankReader)sender;
        _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(finishedReader.MemoryBankId,
                                                             finishedReader.MemoryBankVersion));

        // Completion is reported once, when the results count reaches the readers count. With no
        // readers, completion is never reported.
        if (_memoryBanksRead.Count.Equals(_readerList.Count)) // if every memory bank reader in the list has reported.
        {
            base.ReadCapability();
        }
        // This is incremented after the completion check, so while listeners run on the last
        // report, _readersRead still indexes the final entry.
        _readersRead++; // process next memory bank reader.
    }
    #endregion
}
