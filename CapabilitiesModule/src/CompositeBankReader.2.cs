using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using NetworkLayout;

/// <summary>
/// This is a reader class that is used to read the memory bank list from the device.
/// </summary>
internal partial class CompositeBankReader : BankReader
{

    #region Constructor(s)

    /// <summary>
    /// This constructor creates an instance of CompositeBankReader. It constructs a list of BankReader instances
    /// passed in and stores them in the _readerList. Any future API call on this object will be
    /// performed on all of them.
    /// </summary>
    /// <param name="readers">A variable params array of BankReaders that this class should track.</param>
    internal CompositeBankReader(params BankReader[] readers)
    {
        _readerList = new List<BankReader>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();

        _readerList.AddRange(readers);
        // Handlers are attached once here, not in BeginRead, so repeated reads do not add
        // duplicate subscriptions.
        _readerList.ForEach(Reader_OnReadCompleted);

    }
    #endregion
    #region Internal/protected members
    #region ---------------Properties---------------

    internal override ushort MemoryBankId
    {
        // Both properties report the entry at the current _readersRead position, which advances as
        // each completion is recorded.
        get { return _memoryBanksRead[_readersRead].Item1; } // this is a tuple of MemoryBankId and MemoryBankVersion that have been read
    }

    internal override MemoryBankVersion CurrentBankVersion
    {
        get { return _memoryBanksRead[_readersRead].Item2; }
    }

    /// <summary>
    /// A read only list of MemoryBanksId, MemoryBankVersion tuples read. This exists so that gateway can build the MemoryBankList
    /// message easily.
    /// </summary>
    internal List<Tuple<ushort, MemoryBankVersion>> BanksRead
    {
        // The live list is returned, and the next BeginRead clears its contents.
        get { return _memoryBanksRead; }
    }
    #endregion
    #region ---------------Method(s)---------------

    /// <summary>
    /// This method will issue read for all the MBs in the bank at once.
    /// </summary>
    /// <param name="node">The node on which the MB resides.</param>
    /// <param name="commManager">A reference to the central communication manager module.</param>
    /// <param name="cancellationToken">A cancellation token to cancel the current MB read.</param>
    internal override void BeginRead(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        // Reset so a repeated read starts from an empty result list and the first reader.
        _readersRead = 0;
        _memoryBanksRead.Clear();

        // Start Reading
        _readerList.ForEach(reader => reader.BeginRead(node, commManager, cancellationToken));
    }

    #endregion
    #region ---------------Helper(s)-----------------


    /// <summary>
    /// This is an internal helper that helps keep track of which readers
    /// have completed their read. When a reader completes all readers, the
    /// MemoryBankListReader considers itself complete as well.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventArgs"></param>
    private void _MemoryBankList_OnReadCompleted(object sender, EventArgs eventArgs)
    {
        // Each completion is recorded with the id and version of the reader that raised it.
        BankReader completedReader = sender as BankReader ?? _readerList[_readersRead];
        _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(completedReader.MemoryBankId, completedReader.CurrentBankVersion));

        // if we read the last one, the other readers have finished.
        if (_memoryBanksRead.Count.Equals(_readerList.Count))
            base.ReadDataFromMemoryBankAsync();

        // move onto the next memory bank.
        _readersRead += 1;
    }

    /// <summary>
    /// This sets _readerList's Reader_OnReadCompleted to the argument.
    /// </summary>
    /// <param name="r">The BankReader object to hook with the appropriate function in _readerList.</param>
    private void Reader_OnReadCompleted(BankReader r)
    {
        r.Reader_OnReadCompleted += _MemoryBankList_OnReadCompleted;
    }
    #endregion

    #endregion
}
