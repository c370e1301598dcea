/*
 * Combines several memory bank readers into one. The constructor subscribes to each reader's aet,
 * and ReadMemoryBank starts every reader in list order. OnReaderCompleted records one (id,
 * version) pair per completion in _memoryBanksRead. Once the number of pairs matches the reader
 * count, it calls __nd3bff2f46df9d97c71c9e1e2. MemoryBankId and VersionInfo read the entry at
 * _readersRead.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CapabilitiesModule
{
    internal partial class CompositeReader : MemoryBankReaderBase
    {
        internal CompositeReader(params MemoryBankReaderBase[] readers)
        {
            _readerList = new System.Collections.Generic.List<MemoryBankReaderBase>();
            _memoryBanksRead = new System.Collections.Generic.List<System.Tuple<ushort, CapabilitiesModule.MemoryBankVersion>>();
            _readerList.AddRange(readers);
            // Subscribing here, once per reader, means repeated ReadMemoryBank calls reuse the
            // same handlers rather than adding new ones.
            _readerList.ForEach(SubscribeToReader);
        }
        internal override UInt16 MemoryBankId
        {
            get
            {
                // Both properties look up the entry at the completion counter. With three readers,
                // __nd3bff2f46df9d97c71c9e1e2 runs after the third completion while _readersRead
                // is still 2, so they report the third pair.
                return _memoryBanksRead[_readersRead].Item1;
            }
        }
        internal override CapabilitiesModule.MemoryBankVersion VersionInfo
        {
            get
            {
                return _memoryBanksRead[_readersRead].Item2;
            }
        }
        internal System.Collections.Generic.List<System.Tuple<ushort, CapabilitiesModule.MemoryBankVersion>> MemoryBanksRead
        {
            get
            {
                // Returns the live list, which the next ReadMemoryBank call clears.
                return _memoryBanksRead;
            }
        }
        internal override void ReadMemoryBank(NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager, System.Threading.CancellationToken cancellationToken)
        {
            // Resetting the counter and the list before starting the readers keeps entries from an
            // earlier read out of this read's tally.
            _readersRead = Byte.MinValue;
            _memoryBanksRead.Clear();
            _readerList.ForEach(delegate (MemoryBankReaderBase r)
            {
                r.ReadMemoryBank(node, commManager, cancellationToken);
            });
        }
        private void OnReaderCompleted(object sender, System.EventArgs eventArgs)
        {
            // Each completion is credited to the reader that raised it.
            MemoryBankReaderBase completedReader = sender as MemoryBankReaderBase ?? _readerList[_readersRead];
            _memoryBanksRead.Add(new System.Tuple<ushort, CapabilitiesModule.MemoryBankVersion>(completedReader.MemoryBankId, completedReader.VersionInfo));
            int memoryBanksReadCount = _memoryBanksRead.Count;
            if (memoryBanksReadCount.Equals(_readerList.Count))
            {
                __nd3bff2f46df9d97c71c9e1e2();
            }
            _readersRead += 1;
        }
        private void SubscribeToReader(CapabilitiesModule.MemoryBankReaderBase r)
        {
            r.aet += OnReaderCompleted;
        }
    }
}
