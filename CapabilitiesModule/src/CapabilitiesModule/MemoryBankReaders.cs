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
    /// Reads the last addressable location and the content version of a memory bank
    /// </summary>
    internal class MemoryBankReader : BankReaderBase
    {
        /// <summary>
        /// Define a generic memory bank reader for instances where the content version or last addressable location are variable
        /// </summary>
        /// <param name="mb">memory bank being read</param>
        /// <param name="subMb">sub memory bank being read</param>
        internal MemoryBankReader(int mb, int subMb)
        {
            _memoryBankId = MemoryBankIds.GetMemoryBankId(mb, subMb);
            _keysToRead = new Queue<CommunicationMessage>();
        }

        /// <summary>
        /// Memory bank read by this reader
        /// </summary>
        internal override ushort MemoryBankId
        {
            get { return _memoryBankId; }
        }

        /// <summary>
        /// Get the version read by this reader
        /// </summary>
        internal override MemoryBankVersion CurrentVersion
        {
            get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); }
        }

        /// <summary>
        /// The content version read from the memory bank
        /// </summary>
        protected int ContentVersion
        {
            get { return _memoryBankContentVersion; }
        }

        /// <summary>
        /// Initialize and start the reader
        /// </summary>
        /// <param name="node">the node to read the memory bank from</param>
        /// <param name="commManager">the communication manager to use to read the memory bank</param>
        /// <param name="cancellationToken">token used for cancellation of all operations</param>
        internal override void QueueReads(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _node = node;
            _commManager = commManager;
            // The results are reset so a repeated run never reports values from an earlier node or
            // run.
            _memoryBankLastAddressableLocation = 0;
            _memoryBankContentVersion = 0;
            _keysToRead.Clear();

            // Completion is still signalled when cancellation is already requested, so the owner
            // is never left waiting for a reader that never started.
            if (_cancellationToken.IsCancellationRequested)
            {
                GoToNextReaderState();
                return;
            }

            CommunicationMessage lastAddressableLocationKey = new CommunicationMessage
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)MemoryBankIds.MemoryBankLastAddressableLocationAddress
            };

            CommunicationMessage contentVersionKey;
            // For this one bank id the content version sits at a second address. Every other bank
            // uses the usual address.
            if (_memoryBankId != ProtocolValues.GetValue(135))
            {
                contentVersionKey = new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)MemoryBankIds.MemoryBankContentVersionAddress
                };
            }
            else
            {
                contentVersionKey = new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)MemoryBankIds.MemoryBankContentVersionAddress2
                };
            }

            _keysToRead.Enqueue(lastAddressableLocationKey);
            _keysToRead.Enqueue(contentVersionKey);
            GoToNextState();
        }

        private void GoToNextState()
        {
            if (CancelIfRequested())
                return;

            if (_keysToRead.Count <= 0)
            {
                // All keys have been read
                GoToNextReaderState();
                return;
            }

            CommunicationMessage key = _keysToRead.Dequeue();
            // Only one key is in flight at a time. Its callback starts the next read, so the two
            // keys are always read in the order they were queued.
            _commManager.DataContainerRead(key.Node, key.DC, key.Addr, 1, new DataCollector.DataChangedHandler(ReadVersionCallback), null);
        }

        private void ReadVersionCallback(CommunicationMessage message)
        {
            if (CancelIfRequested())
                return;

            // Any result other than QUASI_ATOMIC counts as a failed read. The field for that key
            // then keeps the 0 set when the reads were queued, and reading continues with the next
            // key.
            if ((int)message.Result != (int)DataCollector.DcState.QUASI_ATOMIC) // If the read failed, move on to the next key
            {
                GoToNextState();
                return;
            }

            if (message.Addr == MemoryBankIds.MemoryBankLastAddressableLocationAddress)
                _memoryBankLastAddressableLocation = message.Data[0];
            else if (message.Addr == MemoryBankIds.MemoryBankContentVersionAddress)
                _memoryBankContentVersion = message.Data[0];
            else if (message.Addr == MemoryBankIds.MemoryBankContentVersionAddress2)
                _memoryBankContentVersion = message.Data[0];

            GoToNextState();
        }

        private bool CancelIfRequested()
        {
            if (!_cancellationToken.IsCancellationRequested)
                return false;

            // Emptying the queue stops any further reads from being issued.
            _keysToRead.Clear();
            GoToNextReaderState();
            return true;
        }
    }

    /// <summary>
    /// Memory bank reader that reports the content version it reads as the last addressable location
    /// </summary>
    internal class VersionedBankReader : MemoryBankReader
    {
        /// <summary>
        /// Define a memory bank reader whose reported content version is always 0
        /// </summary>
        /// <param name="mb">memory bank being read</param>
        /// <param name="subMb">sub memory bank being read</param>
        internal VersionedBankReader(int mb, int subMb) : base(mb, subMb) { }

        /// <summary>
        /// Get the version read by this reader
        /// </summary>
        internal override MemoryBankVersion CurrentVersion
        {
            // The content version goes into the first slot, which MemoryBankReader fills with the
            // last addressable location. The second slot is always 0.
            get { return new MemoryBankVersion(ContentVersion, 0); }
        }
    }

    /// <summary>
    /// Memory bank reader that combines several individual memory bank readers
    /// </summary>
    internal class CompositeBankReader : BankReaderBase
    {
        /// <summary>
        /// Define a memory bank reader that reads several individual memory banks together
        /// </summary>
        /// <param name="readers">the individual readers that make up this reader</param>
        internal CompositeBankReader(params BankReaderBase[] readers)
        {
            _readerList = new List<BankReaderBase>();
            _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
            _readerList.AddRange(readers);
            // Subscribing once here keeps repeated QueueReads calls from adding duplicate
            // handlers.
            _readerList.ForEach(SubscribeToReader);
        }

        /// <summary>
        /// Memory bank currently being read by this reader
        /// </summary>
        internal override ushort MemoryBankId
        {
            get { return _memoryBanksRead[_readersRead].Item1; }
        }

        /// <summary>
        /// Get the version currently being read by this reader
        /// </summary>
        internal override MemoryBankVersion CurrentVersion
        {
            get { return _memoryBanksRead[_readersRead].Item2; }
        }

        /// <summary>
        /// The versions read by each of the readers that make up this combined reader
        /// </summary>
        internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
        {
            get { return _memoryBanksRead; }
        }

        /// <summary>
        /// Initialize and start the reader
        /// </summary>
        /// <param name="node">the node to read the memory bank from</param>
        /// <param name="commManager">the communication manager to use to read the memory bank</param>
        /// <param name="cancellationToken">token used for cancellation of all operations</param>
        internal override void QueueReads(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            // Resetting the index and the result list lets a new run attribute results from the
            // first reader again.
            _readersRead = 0;
            _memoryBanksRead.Clear();
            // All child readers are started together. Completion comes only through their
            // ReadFinished events, so with no readers it is never signalled.
            _readerList.ForEach(r => r.QueueReads(node, commManager, cancellationToken));
        }

        private void FinishedReadingMemoryBankEventHandler(object sender, EventArgs eventArgs)
        {
            // Each result is credited to the sending reader, so readers may report completion in
            // any order.
            BankReaderBase finishedReader = (BankReaderBase)sender;
            _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(finishedReader.MemoryBankId, finishedReader.CurrentVersion));

            // Completion is signalled before _readersRead advances, so MemoryBankId and
            // CurrentVersion still point at the last entry while the finish is handled.
            if (_memoryBanksRead.Count.Equals(_readerList.Count))
            {
                // Finished reading all memory banks that make up this combined memory bank
                GoToNextReaderState();
            }

            _readersRead += 1;
        }

        private void SubscribeToReader(BankReaderBase r)
        {
            r.ReadFinished += FinishedReadingMemoryBankEventHandler;
        }
    }
}
