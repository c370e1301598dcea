internal partial class MultiReaderAggregator : ReaderBase {
    /// <summary>
    /// Keeps the readers in the given order and attaches OnReaderMemoryBankRead to each one, so
    /// every bank a reader reports is added to one shared list.
    /// </summary>
    internal MultiReaderAggregator(params ReaderBase[] readers) {
        _readerList = new System.Collections.Generic.List<ReaderBase>();
        _memoryBanksRead = new System.Collections.Generic.List<System.Tuple<ushort, CapabilitiesModule.MemoryBankVersion>>();
        _readerList.AddRange((System.Collections.Generic.IEnumerable<ReaderBase>)readers);
        _readerList.ForEach(new System.Action<ReaderBase>(SubscribeToReader));
    }
    internal override ushort CurrentBankNumber {
        get {
            // The index is _readersRead, which StartReading resets and OnReaderMemoryBankRead
            // advances after each report.
            return _memoryBanksRead[_readersRead].Item1;
        }
    }
    internal override CapabilitiesModule.MemoryBankVersion CurrentBankVersion {
        get {
            return _memoryBanksRead[_readersRead].Item2;
        }
    }
    internal System.Collections.Generic.List<System.Tuple<ushort, CapabilitiesModule.MemoryBankVersion>> MemoryBanksRead {
        get {
            return _memoryBanksRead;
        }
    }
    /// <summary>
    /// Puts the arguments into a ReadContext so that the ForEach delegate can pass the same node,
    /// manager and token to each reader.
    /// </summary>
    internal override void StartReading(NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager, System.Threading.CancellationToken cancellationToken) {
        MultiReaderAggregator.ReadContext e = new MultiReaderAggregator.ReadContext();
        e.node = node;
        e.commManager = commManager;
        e.cancellationToken = cancellationToken;
        _readersRead = ConstantTable.aar(2);
        // The list is cleared first because completion is detected by comparing its count with the
        // number of readers, and stale entries would break that comparison.
        _memoryBanksRead.Clear();
        _readerList.ForEach(new System.Action<ReaderBase>(e.ReadFromReader));
    }
    private void OnReaderMemoryBankRead(object sender, System.EventArgs eventArgs) {
        // Entries are taken from the reader that reported, so readers may report in any order.
        ReaderBase reader = (ReaderBase)sender;
        _memoryBanksRead.Add(new System.Tuple<ushort, CapabilitiesModule.MemoryBankVersion>(reader.CurrentBankNumber, reader.CurrentBankVersion));
        int count = _memoryBanksRead.Count;
        // When there is one entry per reader, __nd3bff2f46df9d97c71c9e1e2 runs, and this happens
        // before the counter below advances.
        if (count.Equals(_readerList.Count)) {
            __nd3bff2f46df9d97c71c9e1e2();
        }
        _readersRead += ConstantTable.aar(5);
    }
    private void SubscribeToReader(ReaderBase r) {
        r.aet += new System.EventHandler<System.EventArgs>(OnReaderMemoryBankRead);
    }
    private sealed partial class ReadContext {
        public ReadContext() {
        }
        internal void ReadFromReader(ReaderBase r) {
            // Readers start one after another in list order.
            r.StartReading(node, commManager, cancellationToken);
        }
    }
}
