/*
 * Combines several bank readers into one. Poll clears the collected results and polls every child
 * with the same node, manager and token. Each child's OnMemBankRead event appends that child's
 * bank ID and version to a list. Once the list holds one entry per child, the base CleanUp is
 * called. MemoryBankId and BankVersion return the entry at the count of events handled so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using NetworkLayout;
using Utility.Types;
using Utility;

namespace CapabilitiesModule
{
    /// <summary>
    /// Takes a set of capability readers and creates a new one which can read all of them.
    /// </summary>
    class CompositeBankReader : BankReaderBase
    {
        internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead { get { return _memoryBanksRead; } }

        internal override ushort MemoryBankId
        {
            get
            {
                // _readersRead is incremented only after an event is handled. While the Nth event
                // is being handled, counting from 1, it therefore selects entry N-1, which is the
                // entry just added.
                return _memoryBanksRead[_readersRead].Item1;
            }
        }

        internal override MemoryBankVersion BankVersion
        {
            get
            {
                return _memoryBanksRead[_readersRead].Item2;
            }
        }

        internal CompositeBankReader(params BankReaderBase[] readers)
        {
            _readerList = new List<BankReaderBase>();
            _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
            _readerList.AddRange(readers);
            // Subscription happens once, at construction, so repeated Poll calls reuse the same
            // handlers.
            _readerList.ForEach(SubscribeToCapabilityRead);
        }

        internal override void Poll(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            // Both are reset so that a second Poll counts from zero again; otherwise the count
            // check in the handler could not match again.
            _readersRead = 0;
            _memoryBanksRead.Clear();
            _readerList.ForEach(r => r.Poll(node, commManager, cancellationToken));
        }

        private void MemoryBankReader_MemBankRead(object sender, EventArgs eventArgs)
        {
            // Results are taken from the sender, so readers may complete in any order.
            var reader = (BankReaderBase)sender;
            _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(reader.MemoryBankId, reader.BankVersion));

            // For example, with three readers the third event makes Count 3 and triggers CleanUp,
            // while _readersRead is still 2.
            if (_memoryBanksRead.Count.Equals(_readerList.Count))
            {
                CleanUp();
            }

            _readersRead += 1;
        }

        private void SubscribeToCapabilityRead(BankReaderBase r)
        {
            r.OnMemBankRead += MemoryBankReader_MemBankRead;
        }
    }
}
