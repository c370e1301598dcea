/*
 * Reads a memory bank's version from a network node as a chain of one-byte data container reads.
 * QueuedMemoryBankReader queues two addresses, the last addressable location and a content major
 * version, and sends them one at a time. Each reply's callback stores the byte and starts the next
 * read, and Complete is raised once the queue is empty. FixedVersionReader reuses that sequence
 * but builds its version differently. CompositeMemoryBankReader starts several readers together,
 * records each one's bank id and version as it completes, and completes itself once all have
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

using Utility;

namespace CapabilitiesModule
{
    /// <summary>
    /// Memory bank reader that reads the MemoryBankVersion from a DataContainer that contains the content version as its major version number.
    /// </summary>
    partial class QueuedMemoryBankReader : MemoryBankReaderBase
    {
        internal QueuedMemoryBankReader(int mb, int subMb)
        {
            _memoryBankId = BankAddressing.MakeDataContainerId(mb, subMb);
            _keysToRead = new Queue<CommunicationMessage>();
        }

        internal override ushort MemoryBankId => _memoryBankId;
        internal override MemoryBankVersion Version => new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);
        protected int ContentVersion => _memoryBankContentVersion;

        internal override void BeginRead(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _node = node;
            _commManager = commManager;
            // Both values are reset to zero, so a read that fails or is cancelled leaves zero in
            // Version rather than a value from an earlier BeginRead.
            _memoryBankLastAddressableLocation = 0;
            _memoryBankContentVersion = 0;
            _keysToRead.Clear();

            // Cancellation before any request completes at once with both values still zero.
            if (_cancellationToken.IsCancellationRequested) { Complete(); return; }

            var lastLocationKey = new CommunicationMessage
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)BankAddressing.LastMemoryLocation
            };
            // HighUtilization banks keep their content version at FullContentMajorVersionId, and
            // every other bank uses ContentMajorVersionId; either way only one version address is
            // read.
            var contentVersionKey = _memoryBankId == DataContainerId.HighUtilization
                ? new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)BankAddressing.FullContentMajorVersionId
                }
                : new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)BankAddressing.ContentMajorVersionId
                };
            // Queue order sets the read order: the last location is requested first, then the
            // version.
            _keysToRead.Enqueue(lastLocationKey);
            _keysToRead.Enqueue(contentVersionKey);
            Iterate();
        }

        private void Iterate()
        {
            // Cancellation empties the queue so no further reads are sent.
            if (_cancellationToken.IsCancellationRequested){ _keysToRead.Clear(); Complete(); return; }
            if (_keysToRead.Count <= 0) { base.Complete(); return; }
            var message = _keysToRead.Dequeue();
            // Only one read is outstanding at a time, because the next one is started from this
            // read's completion callback; each read asks for a single byte.
            _commManager.DataContainerRead(message.Node, message.DC, message.Addr, (byte)1, Iterate, null);
        }

        private void Iterate(CommunicationMessage message)
        {
            if (_cancellationToken.IsCancellationRequested) { _keysToRead.Clear(); Complete(); return; }
            // A failed read is not retried: its value keeps the zero from BeginRead and the loop
            // moves on to the next queued address.
            if (message.Result != CommunicationResult.Success) { Iterate(); return; }

            // Only the first byte of the reply is kept, matching the one-byte request; a reply
            // from any other address stores nothing.
            if (message.Addr == BankAddressing.LastMemoryLocation)
            {
                _memoryBankLastAddressableLocation = message.Data[0];
            }
            else if (message.Addr == BankAddressing.ContentMajorVersionId)
            {
                _memoryBankContentVersion = message.Data[0];
            }
            else if (message.Addr == BankAddressing.FullContentMajorVersionId)
            {
                _memoryBankContentVersion = message.Data[0];
            }

            Iterate();
        }
    }

    /// <summary>
    /// Memory bank reader that reads the MemoryBankVersion from a DataContainer that contains its own content version as its major version number.
    /// </summary>
    class FixedVersionReader : QueuedMemoryBankReader
    {
        internal FixedVersionReader(int mb, int subMb) : base(mb, subMb) { }

        /// <summary>
        /// The same two reads are made, but the last location byte is dropped: the content version
        /// becomes the first value and the second is fixed at zero.
        /// </summary>
        internal override MemoryBankVersion Version => new MemoryBankVersion(ContentVersion, 0);
    }

    /// <summary>
    /// Memory bank reader that holds multiple other memory bank readers.
    /// </summary>
    partial class CompositeMemoryBankReader : MemoryBankReaderBase
    {
        internal CompositeMemoryBankReader(params MemoryBankReaderBase[] readers)
        {
            _readerList = new List<MemoryBankReaderBase>();
            _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
            _readerList.AddRange(readers);
            // The handler is attached once here, so it stays attached across repeated BeginRead
            // calls.
            _readerList.ForEach(r => r.OnComplete += R_OnComplete);
        }

        /// <summary>
        /// Both properties index the collected list by _readersRead, which inside R_OnComplete is
        /// Count - 1 before the increment, so they return the entry just added; with three readers,
        /// when Complete fires they report the entry at index 2.
        /// </summary>
        internal override ushort MemoryBankId => _memoryBanksRead[_readersRead].Item1;
        internal override MemoryBankVersion Version => _memoryBanksRead[_readersRead].Item2;
        internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead => _memoryBanksRead;

        internal override void BeginRead(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            _readersRead = 0;
            _memoryBanksRead.Clear();
            // All child readers start together, and their results arrive through R_OnComplete.
            _readerList.ForEach(r => r.BeginRead(node, commManager, cancellationToken));
        }

        private void R_OnComplete(object sender, EventArgs eventArgs)
        {
            // Each completion is paired with the reader that raised it, so readers may complete in
            // any order.
            var reader = (MemoryBankReaderBase)sender;
            _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(reader.MemoryBankId, reader.Version));
            // Completion is decided by count, so Complete fires on the report that brings the list
            // up to the number of child readers.
            if (_memoryBanksRead.Count.Equals(_readerList.Count))
            {
                Complete();
            }
            // The increment comes after Complete, so handlers of Complete still see the index of
            // the last entry.
            _readersRead++;
        }
    }
}
