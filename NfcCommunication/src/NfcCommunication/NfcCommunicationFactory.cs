using System.Collections.Generic;
using CommLayerInterface;
using DatabaseHandler;
using NetworkLayout;
using NfcCommunication.NfcInterop;

namespace NfcCommunication
{
    /// <summary>
    /// Allows for the creation and handling of Nfc memory and communication instances.
    /// </summary>
    public static class NfcCommunicationFactory
    {
        /// <summary>
        /// Builds a fresh adapter, memory manager, details populator and discovery service on every
        /// call. Only the database handler is shared, through its singleton Instance.
        /// </summary>
        public static ICommHandler CreateNfcCommunicationModule(
            bool useSupportedReadersOnly = true)
        {
            // This one adapter instance is passed to the memory manager, the discovery service and
            // the comm layer, so all three work through the same adapter.
            CommAdapter utilities = new NfcReaderAdapter();
            INfcMemoryManager memoryModule = new MemoryBankManager(utilities);
            IDeviceDetailsPopulator capabilitiesModule = new DeviceDetailsPopulator(
                MemoryBanksDatabaseHandler.Instance, memoryModule);
            DiscoverService configurationModule = new DeviceDiscovery(
                utilities, capabilitiesModule);

            // No specific reader is passed here.
            return new NfcCommLayer(
                MemoryBanksDatabaseHandler.Instance, utilities, configurationModule,
                memoryModule, useSupportedReadersOnly, null);
        }

        /// <summary>
        /// Create an NFC memory module for use with communicating
        /// with one NFC reader. NFC readers can be retrieved via detection.
        /// </summary>
        /// <param name="node">The NFC node to be communicated with.</param>
        /// <param name="useSupportedReadersOnly">Utilize only supported readers or not, true by default.</param>
        /// <param name="reader">The specific NFC reader.</param>
        /// <returns>An instance of an INfcMemoryManager.</returns>
        public static INfcMemoryManager CreateNfcMemoryModule(NetworkNode node,
            bool useSupportedReadersOnly = true, NfcReader reader = null)
        {
            CommAdapter utilities = new NfcReaderAdapter();
            INfcMemoryManager memoryModule = new MemoryBankManager(utilities);
            IDeviceDetailsPopulator capabilitiesModule = new DeviceDetailsPopulator(
                MemoryBanksDatabaseHandler.Instance, memoryModule);
            DiscoverService configurationModule = new DeviceDiscovery(
                utilities, capabilitiesModule);


            // Only memoryModule leaves this method. The comm layer is disposed when this block
            // ends, after it has connected and initialised the node for reading.
            using (NfcCommLayer module = new NfcCommLayer(
                MemoryBanksDatabaseHandler.Instance, utilities, configurationModule,
                memoryModule, useSupportedReadersOnly, reader))
            {
                ICommHandler comm = module;

                // Connect runs before InitializeCommunication opens the node.
                comm.Connect();
                module.InitializeCommunication(node, ReadWriteStatus.Read);
            }

            return memoryModule;
        }

        /// <summary>
        /// Retrieves all connected physical readers connected to the system.
        /// </summary>
        /// <param name="useSupportedReadersOnly">Indicates if only supported readers
        /// will be returned, true by default.</param>
        public static List<NfcReader> GetConnectedReaders(bool useSupportedReadersOnly = true)
        {
            return NfcReaderDetection.GetConnectedReaders(useSupportedReadersOnly);
        }
    }
}
