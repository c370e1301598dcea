/*
 * Combines several memory-bank readers into one. Starting a read starts every child, and each
 * child's completion appends its bank id and version to a shared list in finishing order. Once the
 * list holds one entry per child, the composite raises its own completion.
 */
using CommLayer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CapabilitiesModule
{
    internal class CompositeReader : MemoryBankReaderBase
    {
        internal CompositeReader(params MemoryBankReaderBase[] readers)
        {
            _readerList = new List<MemoryBankReaderBase>();
            _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
            _readerList.AddRange(readers);
            _readerList.ForEach(Subscribe);
        }

        internal override ushort MemoryBankId
        {
            get
            {
                return _memoryBanksRead[_readersRead].Item1;
            }
        }

        internal override MemoryBankVersion CurrentVersion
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

        internal override void QueueReads(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            // These are reset before the children start, because a child can complete inside its
            // own QueueReads call, for example when already cancelled, and would otherwise append
            // to old results.
            _readersRead = 0;
            _memoryBanksRead.Clear();
            _readerList.ForEach(r => r.QueueReads(node, commManager, cancellationToken));
        }

        private void OnReaderCompleted(object sender, EventArgs eventArgs)
        {
            // Takes one entry per completion, in completion order, from the child that raised it.
            var reader = (MemoryBankReaderBase)sender;
            _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(reader.MemoryBankId, reader.CurrentVersion));

            if (_memoryBanksRead.Count.Equals(_readerList.Count))
            {
                OnReadCompleted();
            }

            // The index is raised only after completion fires, so during the final event it still
            // points at the newest entry. With two readers it is 1 there, and the second
            // finisher's id and version are reported.
            _readersRead += 1;
        }

        private void Subscribe(MemoryBankReaderBase r)
        {
            r.ReadCompleted += OnReaderCompleted;
        }
    }
}
