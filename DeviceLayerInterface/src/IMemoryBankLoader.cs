using System;
using NetworkLayout;

namespace DeviceLayerInterface {
    /// <summary>
    /// Reads and writes data container fields by name, through the memory bank layout it loaded.
    /// The read and write methods return false when the field is not in the layout.
    /// </summary>
    public interface IMemoryBankLoader {
        event EventHandler MemoryLayoutChanged;

        MbFileSource PreferredMemoryBankSource { get; set; }
        string CustomMemoryBankFileName { get; set; }
        MemoryLayoutSwitch CurrentMemoryLayout { get; set; }
        FileHandler.MemoryMap.MemoryMapper MemoryLayout { get; }

        void LoadMbFileAsPreferred(string fileContent, bool isEncrypted, MbFileSource source, bool fireEvents = true);
        void LoadDefaultMb0();
        void LoadMbFileAsCustom(string filePath, bool isEncrypted);

        bool DataContainerRead(NetworkNode node, string dc, string fieldName, EventHandler<DataChangedEventArgs> handler = null, EventHandler<TransactionIdAssignedEventArgs> transactionAssignedEventHandler = null);
        bool DataContainerWriteArray(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null);
        bool DataContainerWrite(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null);
    }
}
