using CommLayer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CapabilitiesModule
{
    /// <summary>
    /// This class is designed for handling one or more reads operations on the memory banks.
    /// It provides similar interface as MemoryBankReader implementation,
    /// but makes "family" of memory bank readers enabling parallel recognition of all memory banks
    /// on the device.
    /// Every reader class instance could be called to read values from memory banks and saves it.
    /// </summary>
    internal class CompositeMemoryBankReader : ReaderBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="readers">List of all memory bank readers</param>
        internal CompositeMemoryBankReader(params ReaderBase[] readers)
        {
            _readerList = new List<ReaderBase>();
            _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();
            _readerList.AddRange(readers);
            // The handlers are attached once here, so calling Begin again does not add more
            // handlers.
            _readerList.ForEach(reader => reader.MemoryBankReadingFinished += ReadMemoryBankFinishedHandler);
        }

        /// <summary>
        /// Overrided method for getting current memory bank read
        /// </summary>
        internal override ushort BankId
        {
            get
            {
                return _memoryBanksRead[_readersRead].Item1;
            }
        }

        /// <summary>
        /// Overrided method for getting version of the memory bank where reading is finished
        /// </summary>
        internal override MemoryBankVersion BankVersion
        {
            get
            {
                return _memoryBanksRead[_readersRead].Item2;
            }
        }

        /// <summary>
        /// This property will provide us list of all memory banks we read from the device
        /// </summary>
        internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
        {
            get
            {
                return _memoryBanksRead;
            }
        }

        /// <summary>
        /// We invoke this method when we want to start reading a device by structure passed as parameter.
        /// Start reading for all memory banks is called.
        /// </summary>
        /// <param name="node">Structure which contains Id of the device where reading is performed</param>
        /// <param name="commManager">Communication manager interface through which we enable communication where reading is performed</param>
        /// <param name="cancellationToken">Token used to cancel a process of reading</param>
        internal override void Begin(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            // The results and the counter are reset before any reader starts, because readers may
            // report back right away.
            _readersRead = 0;
            _memoryBanksRead.Clear();
            // Each reader sends its first request at once, so the readers run side by side and may
            // finish in any order.
            _readerList.ForEach(reader => reader.Begin(node, commManager, cancellationToken));
        }

        /// <summary>
        /// Event handler for finished memory bank reads. The result is added to the list of results
        /// and reading is finished once every reader has finished.
        /// </summary>
        /// <param name="sender">Component that fired the event</param>
        /// <param name="eventArgs">Used to pass information about the event to the receiver of the event.</param>
        private void ReadMemoryBankFinishedHandler(Object sender, EventArgs eventArgs)
        {
            // The result is taken from the reader that sent the event, and each
            // finished event moves the position on by one.
            ReaderBase finishedReader = (ReaderBase)sender;
            _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(finishedReader.BankId, finishedReader.BankVersion));
            int tempCount = _memoryBanksRead.Count;
            // Reading finishes when there is one result per reader, so with three readers it
            // finishes on the third event. With no readers no event ever arrives.
            if (tempCount.Equals(_readerList.Count))
            {
                base.OnReadingFinished();
            }
            // The counter moves on only after the finished event is raised, so during that event
            // BankId and BankVersion return the last result added.
            _readersRead++;
        }
    }
}
