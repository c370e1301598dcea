/*
 * Holds two memory-bank layouts and answers reads and writes from the one the switch selects: a
 * preferred layout, loaded from text or from the built-in resource, and a custom layout, loaded
 * from a file path. Callers name a data container and a field, and the selected layout turns these
 * into a container number, an address and a byte length for the communication manager. When a
 * transaction id is assigned, any caller handler is stored under it. OnDataRead later matches the
 * reply to that id, reorders bytes for big-endian layouts, calls the stored handlers and then
 * drops them. Until the selected layout is loaded, reads and writes return false.
 */
using System;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using DevLayer.Properties;
using FileHandler.MemoryMap;
using NetworkLayout;
using Utility;
using Languages;

namespace DevLayer
{
    public class MemoryBankLoader : IMemoryBankLoader
    {
        #region Members

        /// <summary>
        /// Sends the read and write requests; OnDataRead is passed to it as the reply callback for
        /// every request.
        /// </summary>
        private readonly ICommunicationManager _commManager;

        /// <summary>
        /// Stays null until LoadMbFileAsPreferred or LoadDefaultMb0 runs.
        /// </summary>
        private MemoryMapper _preferredMemoryLayout;
        /// <summary>
        /// Stays null until LoadMbFileAsCustom runs.
        /// </summary>
        private MemoryMapper _customMemoryLayout;
        private MemoryLayoutSwitch _currentMemoryLayout;
        

        #endregion

        #region C'tor

        public MemoryBankLoader(ICommunicationManager commManager)
        {
            _commManager = commManager;
            // Assigning through the property raises MemoryLayoutChanged, but no handler can be
            // attached to it yet.
            CurrentMemoryLayout = MemoryLayoutSwitch.PreferredLayout;
        }

        public event EventHandler MemoryLayoutChanged;

        #endregion

        #region Properties
       
        public MbFileSource PreferredMemoryBankSource { get; set; }

        public string CustomMemoryBankFileName { get; set; }
        
        /// <summary>
        /// Every assignment raises MemoryLayoutChanged, even when the value is the same as before.
        /// </summary>
        public MemoryLayoutSwitch CurrentMemoryLayout
        {
            get { return _currentMemoryLayout; }
            set
            {
                _currentMemoryLayout = value;
                OnMemoryLayoutChanged();
            }
        }

        public MemoryMapper MemoryLayout
        {
            get
            {
                // Gives null if the selected layout has not been loaded, which makes the read and
                // write methods return false.
                return CurrentMemoryLayout == MemoryLayoutSwitch.PreferredLayout ? _preferredMemoryLayout : _customMemoryLayout;
            }
        }

        #endregion

        #region Methods


        /// <summary>
        /// The whole old preferred layout is replaced, and the event fires only when the preferred
        /// layout is the active one and fireEvents is true.
        /// </summary>
        public void LoadMbFileAsPreferred(string fileContent, bool isEncrypted, MbFileSource source, bool fireEvents = true)
        {
            _preferredMemoryLayout = null;
            _preferredMemoryLayout = new MemoryMapper();
            _preferredMemoryLayout.Initialize(fileContent);
            PreferredMemoryBankSource = source;

            if (CurrentMemoryLayout == MemoryLayoutSwitch.PreferredLayout && fireEvents)
            {
                OnMemoryLayoutChanged();
            }
        }
        
        /// <summary>
        /// Uses the embedded resource text as the layout and marks the source as Internal.
        /// </summary>
        public void LoadDefaultMb0()
        {
            _preferredMemoryLayout = null;
            _preferredMemoryLayout = new MemoryMapper();
            _preferredMemoryLayout.Initialize(Resources.ResourceText1);
            PreferredMemoryBankSource = MbFileSource.Internal;
            if(_currentMemoryLayout == MemoryLayoutSwitch.PreferredLayout)
                OnMemoryLayoutChanged();
        }

        /// <summary>
        /// The path and the isEncrypted flag both go to Initialize, and the path is stored as
        /// CustomMemoryBankFileName.
        /// </summary>
        public void LoadMbFileAsCustom(string filePath, bool isEncrypted)
        {
            _customMemoryLayout = null;
            _customMemoryLayout = new MemoryMapper();
            _customMemoryLayout.Initialize(filePath, isEncrypted);
            CustomMemoryBankFileName = filePath;
            if(_currentMemoryLayout == MemoryLayoutSwitch.CustomLayout)
                OnMemoryLayoutChanged();
        }

        /// <summary>
        /// Requests Count times Size bytes from the item's address; for example, Count 4 and Size 2
        /// gives an 8-byte read.
        /// </summary>
        public bool DataContainerRead(NetworkNode node, string dc, string fieldName, EventHandler<DataChangedEventArgs> handler = null, EventHandler<TransactionIdAssignedEventArgs> transactionAssignedEventHandler = null)
        {
            if (MemoryLayout != null &&
                MemoryLayout.ItemExists(dc, fieldName))
            {
                var item = MemoryLayout.GetItem(dc, fieldName);

                if (item != null)
                {
                    _commManager.DataContainerRead(node, (ushort)item.DC, (byte)item.Addr, (byte)(item.Count * item.Size), OnDataRead, transactionId =>
                    {
                        // Only a non-null handler is stored under the transaction id, so a reply
                        // to a read made without one is ignored by OnDataRead.
                        if (handler != null)
                            OnDataChanged(transactionId, handler);
                        // Raised whether or not a data handler was given, so callers can follow
                        // the transaction id.
                        transactionAssignedEventHandler?.Invoke(this, new TransactionIdAssignedEventArgs(transactionId));
                     });
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sends the bytes in the given order with no endian reordering; the length must equal
        /// Count times Size (Count 3, Size 2 needs 6 bytes), or nothing is sent.
        /// </summary>
        public bool DataContainerWriteArray(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null)
        {
            if (MemoryLayout != null &&
                MemoryLayout.ItemExists(dc, fieldName))
            {
                var item = MemoryLayout.GetItem(dc, fieldName);

                if (item != null)
                {
                    if (item.Count * item.Size != data.Count())
                        return false;
                    _commManager.DataContainerWrite(node, (ushort)item.DC, (byte)item.Addr, data, OnDataRead, transactionId =>
                    {
                        if (handler != null)
                            OnDataChanged(transactionId, handler);
                    });
                    return true;
                }
            }

            return false;
        }


        public bool DataContainerWrite(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null)
        {

            if (MemoryLayout != null &&
                MemoryLayout.ItemExists(dc, fieldName))
            {
                var item = MemoryLayout.GetItem(dc, fieldName);

                if (item != null)
                {
                     var  dataList = data;
                    // For an array item whose length matches, each element is reversed on its own:
                    // Count 2, Size 2, bytes [1,2,3,4] become [2,1,4,3].
                    if (MemoryLayout.BigEndian)
                    {
                        if (item.Count > 1 &&
                           (item.Count * item.Size) == dataList.Length)
                        {
                            var  dataArray = new byte[dataList.Length];

                            for (var j = 0; j < item.Count; j++)
                            {
                                var element = new byte[item.Size];

                                System.Array.Copy(dataList, j * item.Size, element, 0, item.Size);

                                System.Array.Reverse(element);

                                System.Array.Copy(element, 0, dataArray, j * item.Size, item.Size);
                            }

                            dataList = dataArray;
                        }
                        else
                        {
                            // Any other length, or a single item, has the whole buffer reversed in
                            // place, so the caller's array is changed: [1,2,3,4] becomes
                            // [4,3,2,1].
                            System.Array.Reverse(dataList);
                        }
                    }
                    // Write replies also go through OnDataRead, so a handler given here receives
                    // the write's reply message.
                    _commManager.DataContainerWrite(node, (ushort)item.DC, (byte)item.Addr, dataList, OnDataRead, transactionId =>
                    {
                        if (handler != null)
                            OnDataChanged(transactionId, handler);
                    });
                    return true;
                }
            }

            return false;
        }

        private void OnDataRead(CommunicationMessage message)
        {
            // Messages whose transaction id has no stored handler are dropped without any
            // reordering.
            if (_handlers.ContainsKey(message.TransactionId))
            {
                // The item is found by container and address taken from the reply, not by name.
                var item = MemoryLayout.GetItem(message.DC, message.Addr);

                if (item != null)
                {
                    if (MemoryLayout.BigEndian)
                    {
                        // Reorders each element of the reply in the same way as DataContainerWrite
                        // does before sending.
                        if (item.Count > 1 &&
                           (item.Count * item.Size) == message.Data.Length)
                        {
                            var dataArray = new byte[message.Data.Length];

                            for (var j = 0; j < item.Count; j++)
                            {
                                var element = new byte[item.Size];

                                System.Array.Copy(message.Data, j * item.Size, element, 0, item.Size);

                                System.Array.Reverse(element);

                                System.Array.Copy(element, 0, dataArray, j * item.Size, item.Size);
                            }

                            // The message is changed in place, so handlers see the reordered
                            // bytes.
                            message.Data = dataArray;
                        }
                        else
                        {
                            System.Array.Reverse(message.Data);
                        }
                    }

                    _handlers[message.TransactionId].Invoke(this, new DataChangedEventArgs(message));
                    if (_handlers[message.TransactionId] != null)
                    {
                        // Taking the combined delegate away from itself leaves null, so the entry
                        // is removed and each handler runs only once per transaction.
                        _handlers[message.TransactionId] -= _handlers[message.TransactionId];
                        if (_handlers[message.TransactionId] == null)
                            _handlers.Remove(message.TransactionId);
                    }
                }
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Several handlers for the same transaction id are combined into one delegate and all of
        /// them run when the reply comes.
        /// </summary>
        private void OnDataChanged(int transactionId, EventHandler<DataChangedEventArgs> handler)
        {
            if (!_handlers.ContainsKey(transactionId))
            {
                _handlers.Add(transactionId, handler);
            } else
            {
                _handlers[transactionId] += handler;
            }
        }

        private void OnMemoryLayoutChanged()
        {
            // The local copy means a handler removed between the null check and the call cannot
            // cause a null reference.
            var handler = MemoryLayoutChanged;
            handler?.Invoke(this, new EventArgs());
        }

        #endregion

        #region Members

        /// <summary>
        /// Maps each transaction id to the handlers waiting for its reply; an entry is added when
        /// the id is assigned and removed once its reply has been handled.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, EventHandler<DataChangedEventArgs>> _handlers = new System.Collections.Generic.Dictionary<int, EventHandler<DataChangedEventArgs>>();

        #endregion
    }
}
