/*
 * Reads the NFC tag's memory-bank layout header, then routes per-bank reads, writes, version
 * queries and dirty-bit bookkeeping through a handler built from that header. ReadMemoryBankLayout
 * must succeed first. It reads the 128-byte header from sector 1, follows any indirection to extra
 * header bytes, and picks a session reader by header version to create the handler. Until then,
 * most operations return DeviceGeneralError. Caller bank ids are converted for Arria10 nodes
 * before reaching the handler, and converted back when invalid ids are reported. Two sets track
 * banks touched in the current write session; WriteDirtyBits empties one and
 * UnsetMultiOneDirtyBits empties the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;

namespace NfcCommunication
{
    internal class MemoryBankManager : INfcMemoryManager, IDisposable
    {
        /// <summary>
        /// Sector 1 starts at RF block 32 and spans 32 blocks of 4 bytes, so the header read is 32
        /// × 4 = 128 bytes. Within it, byte 1 holds the version, byte 3 the bank count, and byte 8
        /// the ODM id in versions 4 and 5.
        /// </summary>
        private const int RF_BLOCK_ADDRESS_SECTOR_1 = 32;
        private const int RF_BLOCK_ADDRESS_PER_SECTOR_AMOUNT = 32;
        private const int BYTES_PER_RF_BLOCK = 4;
        private const int BYTES_PER_RF_SECTOR = 128;
        private const int HEADER_VERSION_ADDRESS = 1;
        private const int MAX_NUMBER_OF_MEMORYBANKS_ADDRESS = 3;
        /// <summary>
        /// Version 4 pointer fields: a big-endian indirection address at bytes 120–121 and its
        /// length byte at 122, with 6-byte bank entries.
        /// </summary>
        private const int INDIRECTION_ADDRESS = 120;
        private const int INDIRECTION_BYTES_TO_READ_ADDRESS = 122;
        /// <summary>
        /// The length byte includes 3 bytes of overhead that are not read, so a length of 20 reads
        /// 17 bytes.
        /// </summary>
        private const int MEMORYBANK_HEADER_OVERHEAD = 3;
        /// <summary>
        /// Offsets inside a bank entry where TryGetIndirection finds a chained pointer's address
        /// and length.
        /// </summary>
        private const int MEMORYBANK_INDIRECTION_ADDRESS_OFFSET = 2;
        private const int MEMORYBANK_INDIRECTION_BYTES_TO_READ_OFFSET = 4;
        private const int HEADER_MEMORYBANK_LENGTH = 6;
        private const int MAX_HEADER_LENGTH_SECTOR_1 = 128;
        private const int MAX_HEADER_VERSION = 5;
        private const int MAX_NUMBER_OF_MEMORYBANKS_SECTOR1 = 19;
        /// <summary>
        /// Version 5 moves the pointer fields to bytes 117–118 and 119 and uses 7-byte entries, so
        /// only 16 banks fit in sector 1.
        /// </summary>
        private const int INDIRECTION_ADDRESS_V5 = 117;
        private const int INDIRECTION_BYTES_TO_READ_ADDRESS_V5 = 119;
        private const int MAX_HEADER_LENGTH_SECTOR_1_V5 = 128;
        private const int HEADER_MEMORYBANK_LENGTH_V5 = 7;
        private const int MAX_NUMBER_OF_MEMORYBANKS_SECTOR1_V5 = 16;
        private const int ODM_ID_ADDRESS_V4_V5 = 8;
        private const int SECOND_INDIRECTION_ADDRESS_V5 = 460;
        private const int SPECIAL_MB = 256;
        /// <summary>
        /// Writes at this address are not counted as content changes, except on the one bank id
        /// singled out in WriteMemoryBank.
        /// </summary>
        private const int LOCKBYTE_ADDRESS = 2;

        private readonly CommAdapter _adapter;
        /// <summary>
        /// Converted ids of banks whose content was written; WriteDirtyBits passes them to
        /// WriteMemoryBanks and then empties the set.
        /// </summary>
        private readonly HashSet<ushort> _modifiedMemoryBanksInThisWriteSession;
        /// <summary>
        /// Converted ids of banks whose write succeeded; UnsetMultiOneDirtyBits consumes and
        /// empties the set, and InitializeCommunication resets it.
        /// </summary>
        private readonly HashSet<ushort> _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession;
        /// <summary>
        /// Stored unconverted as given to SaveWritableMemoryBanks and null until then;
        /// ConvertMemoryBankIds turns null into an empty list.
        /// </summary>
        private List<ushort> _writableMemoryBanksOfSelectedDevice;
        /// <summary>
        /// Null until ReadMemoryBankLayout gets through CreateMemoryBankHandler. All public
        /// operations except ReadOwpCapabilities check it before use.
        /// </summary>
        private CommandHandler _nfcMemoryBankHandler;

        internal MemoryBankManager(CommAdapter adapter)
        {
            _adapter = adapter;
            _modifiedMemoryBanksInThisWriteSession = new HashSet<ushort>();
            _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession = new HashSet<ushort>();
        }

        public event EventHandler<StatusEventArgs> ReadOwpCapabilitiesDone;

        public void InitializeCommunication()
        {
            // Only the successful-write set is reset here; the content-change set is emptied only
            // by WriteDirtyBits.
            _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Clear();
        }

        public void ReadOwpCapabilities(NetworkNode node, ReadWriteStatus status)
        {
            // Removing before adding keeps exactly one subscription however often this is called,
            // so ReadOwpCapabilitiesDone fires once per handler event. The handler is used
            // directly, so a layout must already have been read.
            _nfcMemoryBankHandler.OwpCapabilitiesRead -= OnOwpCapabilitiesRead;
            _nfcMemoryBankHandler.OwpCapabilitiesRead += OnOwpCapabilitiesRead;
            _nfcMemoryBankHandler.HandleNodeStatus(node, status);
        }

        private void OnOwpCapabilitiesRead(object sender, StatusEventArgs e)
        {
            ReadOwpCapabilitiesDone?.Invoke(sender, e);
        }

        public int? ReadMemoryBankLayout()
        {
            _adapter.PrepareMemoryRead();

            var headerBuffer = new byte[BYTES_PER_RF_SECTOR];

            // Block i is copied to bytes 4i to 4i+3. For example, block index 5 (RF block 37)
            // fills bytes 20–23. Any failed read, or any block not exactly 4 bytes long, aborts
            // with null.
            for (var blockIndex = 0; blockIndex < RF_BLOCK_ADDRESS_PER_SECTOR_AMOUNT; blockIndex++)
            {
                byte[] blockData;
                var result = _adapter.ReadBlock(blockIndex + RF_BLOCK_ADDRESS_SECTOR_1, out blockData);

                if (result != ResultValue.Success)
                    return null;

                if (blockData.Length != BYTES_PER_RF_BLOCK)
                    return null;

                for (var byteIndex = 0; byteIndex < BYTES_PER_RF_BLOCK; byteIndex++)
                {
                    headerBuffer[blockIndex * BYTES_PER_RF_BLOCK + byteIndex] = blockData[byteIndex];
                }
            }

            int headerVersion = headerBuffer[HEADER_VERSION_ADDRESS];

            // The ODM id goes to the adapter before the version is checked, so even an unsupported
            // header sets it.
            ApplyOdmId(headerVersion, headerBuffer);

            if (headerVersion > MAX_HEADER_VERSION)
                return null;

            // When the bank count exceeds what fits in sector 1 (19 entries in version 4, 16 in
            // version 5), the rest of the header is fetched through the indirection pointer and
            // appended. Versions 3 and below never take this path.
            if (headerVersion == 4 && headerBuffer[MAX_NUMBER_OF_MEMORYBANKS_ADDRESS] > MAX_NUMBER_OF_MEMORYBANKS_SECTOR1)
            {
                if (!ReadIndirectedHeader(ref headerBuffer, INDIRECTION_ADDRESS, INDIRECTION_BYTES_TO_READ_ADDRESS, MAX_HEADER_LENGTH_SECTOR_1, HEADER_MEMORYBANK_LENGTH))
                    return null;
            }
            else if (headerVersion > 4 && headerBuffer[MAX_NUMBER_OF_MEMORYBANKS_ADDRESS] > MAX_NUMBER_OF_MEMORYBANKS_SECTOR1_V5)
            {
                if (!ReadIndirectedHeader(ref headerBuffer, INDIRECTION_ADDRESS_V5, INDIRECTION_BYTES_TO_READ_ADDRESS_V5, MAX_HEADER_LENGTH_SECTOR_1_V5, HEADER_MEMORYBANK_LENGTH_V5))
                    return null;
            }

            // Failures while the session reader builds the handler, and an unlisted version such
            // as 0, surface as these exceptions and are reported as null.
            try
            {
                CreateMemoryBankHandler(headerBuffer);
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (NotSupportedException)
            {
                return null;
            }

            // Null from this method means this call built no handler.
            return headerVersion;
        }

        public CommunicationResult ReadMemoryBank(NetworkNode node, ushort memoryBankId, byte addr, byte numberOfBytes)
        {
            if (_nfcMemoryBankHandler == null)
                return new CommunicationResult(ResultValue.DeviceGeneralError, null);

            var convertedId = ConvertMemoryBankId(node, memoryBankId);

            return _nfcMemoryBankHandler.ReadMemoryBankBytes(convertedId, addr, numberOfBytes);
        }

        public CommunicationResult WriteMemoryBank(NetworkNode node, ushort memoryBankId, byte addr, byte[] data)
        {
            if (_nfcMemoryBankHandler == null)
                return new CommunicationResult(ResultValue.DeviceGeneralError, null);

            var convertedId = ConvertMemoryBankId(node, memoryBankId);

            // A write counts as a content change unless it targets the lock byte address on a bank
            // other than the protocol-constant bank. The check uses the caller's id before
            // conversion. The bank is recorded before the write, so even a failed content write is
            // later passed on by WriteDirtyBits.
            var isContentChange = memoryBankId == ProtocolConstants.Value(35) || addr != LOCKBYTE_ADDRESS;

            if (isContentChange)
                _modifiedMemoryBanksInThisWriteSession.Add(convertedId);

            var result = _nfcMemoryBankHandler.WriteMemoryBankBytes(convertedId, addr, data);

            // Only successful writes enter the set that UnsetMultiOneDirtyBits later hands to the
            // handler.
            if (result.Result.Equals(ResultValue.Success))
                _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Add(convertedId);

            return result;
        }

        public CommunicationResult WriteDirtyBits()
        {
            // With no handler there is nothing to write, yet the set is still emptied and Success
            // returned.
            var result = new CommunicationResult(ResultValue.Success, null);

            if (_nfcMemoryBankHandler != null)
                result = _nfcMemoryBankHandler.WriteMemoryBanks(_modifiedMemoryBanksInThisWriteSession.ToList());

            // The set is emptied whatever the outcome, so a failed write is not repeated by the
            // next call.
            _modifiedMemoryBanksInThisWriteSession.Clear();

            return result;
        }

        public CommunicationResult SetMultiOneDirtyBits(NetworkNode node, List<ushort> memorybankIds)
        {
            if (_nfcMemoryBankHandler == null)
                return new CommunicationResult(ResultValue.DeviceGeneralError, null);

            // Ids are converted first; a null or empty list reaches the handler as an empty list.
            return _nfcMemoryBankHandler.ClearDirtyMemoryBanks(ConvertMemoryBankIds(node, memorybankIds));
        }

        public CommunicationResult UnsetMultiOneDirtyBits(NetworkNode node)
        {
            if (_nfcMemoryBankHandler == null)
                return new CommunicationResult(ResultValue.DeviceGeneralError, null);

            // No successful write since the set was last emptied means nothing to report, so the
            // handler is not called.
            if (!_multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Any())
                return new CommunicationResult(ResultValue.Success, null);

            // The list stored by SaveWritableMemoryBanks is converted here; if none was stored, an
            // empty list is passed.
            var writableMemoryBanks = ConvertMemoryBankIds(node, _writableMemoryBanksOfSelectedDevice);

            var result = _nfcMemoryBankHandler.SetDirtyMemoryBanks(writableMemoryBanks, _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.ToList());

            _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Clear();

            return result;
        }

        public bool ValidateMultiOneDirtyBytes(NetworkNode node, out List<ushort> invalidMemorybankIds)
        {
            // The out list is always assigned, and stays empty when there is no handler or nothing
            // is invalid.
            invalidMemorybankIds = new List<ushort>();

            if (_nfcMemoryBankHandler == null)
                return false;

            List<ushort> invalidIds;
            var isValid = _nfcMemoryBankHandler.TryGetInvalidMemoryBanks(out invalidIds);

            if (!invalidIds.Any())
                return isValid;

            // Arria10 ids are converted back (flag false) to the caller's numbering, the reverse
            // of ConvertMemoryBankId.
            if (node.MemorybankType == MemorybankType.Arria10)
            {
                foreach (var invalidId in invalidIds)
                {
                    invalidMemorybankIds.Add(MemoryBankConverter.ConvertMemorybankNumber(invalidId, false, node.SupportsSubMemoryBanks));
                }
            }
            else
            {
                invalidMemorybankIds.AddRange(invalidIds);
            }

            return isValid;
        }

        public void SaveWritableMemoryBanks(List<ushort> writableMemoryBanks)
        {
            _writableMemoryBanksOfSelectedDevice = writableMemoryBanks;
        }

        public CommunicationResult GetMemoryBankVersions(NetworkNode node, ushort memoryBankId, out byte majorVersion, out byte minorVersion)
        {
            // Both outputs stay zero when there is no handler.
            majorVersion = 0;
            minorVersion = 0;

            if (_nfcMemoryBankHandler == null)
                return new CommunicationResult(ResultValue.DeviceGeneralError, null);

            var convertedId = ConvertMemoryBankId(node, memoryBankId);

            return _nfcMemoryBankHandler.GetMemoryBankVersion(convertedId, out majorVersion, out minorVersion);
        }

        public void Dispose()
        {
            _nfcMemoryBankHandler?.Dispose();
        }

        /// <summary>
        /// Header versions 1–5 each select a session reader, and only version 5 lowers the sector-1
        /// bank limit to 16. ReadTag parses the header buffer, including any appended indirected
        /// bytes, into the handler that replaces the previous one.
        /// </summary>
        private void CreateMemoryBankHandler(byte[] receivedData)
        {
            int headerVersion = receivedData[HEADER_VERSION_ADDRESS];
            var maxNumberOfMemoryBanks = MAX_NUMBER_OF_MEMORYBANKS_SECTOR1;
            SessionBase session;

            switch (headerVersion)
            {
                case 1:
                    session = new ReaderBase();
                    break;
                case 2:
                    session = new MemoryBankVersionReader();
                    break;
                case 3:
                    session = new AlternateMemoryBankReader();
                    break;
                case 4:
                    session = new MemoryBankReaderBase();
                    break;
                case 5:
                    maxNumberOfMemoryBanks = MAX_NUMBER_OF_MEMORYBANKS_SECTOR1_V5;
                    session = new MemoryBankLayoutReader();
                    break;
                default:
                    throw new NotSupportedException();
            }

            _nfcMemoryBankHandler = session.ReadTag(_adapter, receivedData, maxNumberOfMemoryBanks);
        }

        /// <summary>
        /// Maps a byte address to its block and in-block offset, reads enough whole blocks to cover
        /// the range, and slices out the requested bytes. A failed read throws
        /// InvalidDataException, which ReadIndirectedHeader turns into false.
        /// </summary>
        private byte[] ReadBytes(int addressToRead, int numberOfBytesToRead)
        {
            int offsetInBlock;
            var blockIndex = NfcResultExtensions.ToBlockIndex(addressToRead, out offsetInBlock);
            var numberOfBlocks = NfcResultExtensions.ComputeByteSpan(offsetInBlock, numberOfBytesToRead);

            byte[] blockData;
            var isRead = NfcResultExtensions.ReadBlocks(blockIndex, numberOfBlocks, out blockData, _adapter);

            if (!isRead)
                throw new InvalidDataException();

            return blockData.Skip(offsetInBlock).Take(numberOfBytesToRead).ToArray();
        }

        private bool TryGetIndirection(byte[] receivedData, int bytePerMemorybank, out int indirectionAddress, out int bytesToRead)
        {
            // Integer division drops a trailing partial entry: 17 bytes with 7-byte entries gives
            // 2 entries, so the last entry starts at offset 7.
            var numberOfMemorybanks = receivedData.Length / bytePerMemorybank;

            if (numberOfMemorybanks == 0)
            {
                indirectionAddress = -1;
                bytesToRead = -1;
                return false;
            }

            int lastMemorybankId = receivedData[(numberOfMemorybanks - 1) * bytePerMemorybank];

            // Only a last entry whose id byte equals this protocol constant points to more header
            // data; anything else ends the chain.
            if (lastMemorybankId != ProtocolConstants.Value(0))
            {
                indirectionAddress = -1;
                bytesToRead = -1;
                return false;
            }

            var lastMemorybankOffset = (numberOfMemorybanks - 1) * bytePerMemorybank;

            // Here the address is a single byte, and the length sits 4 bytes into the entry.
            indirectionAddress = receivedData[lastMemorybankOffset + MEMORYBANK_INDIRECTION_ADDRESS_OFFSET];
            bytesToRead = receivedData[lastMemorybankOffset + MEMORYBANK_INDIRECTION_BYTES_TO_READ_OFFSET];
            return true;
        }

        private ushort ConvertMemoryBankId(NetworkNode node, ushort memoryBankId)
        {
            var convertedId = memoryBankId;

            // Only Arria10 nodes use different numbering; other ids pass through unchanged.
            if (node.MemorybankType == MemorybankType.Arria10)
                convertedId = MemoryBankConverter.ConvertMemorybankNumber(memoryBankId, true, node.SupportsSubMemoryBanks);

            return convertedId;
        }

        private List<ushort> ConvertMemoryBankIds(NetworkNode node, List<ushort> memorybankIds)
        {
            var convertedIds = new List<ushort>();

            if (memorybankIds == null)
                return convertedIds;

            if (!memorybankIds.Any())
                return convertedIds;

            if (node.MemorybankType == MemorybankType.Arria10)
            {
                foreach (var memorybankId in memorybankIds)
                {
                    convertedIds.Add(MemoryBankConverter.ConvertMemorybankNumber(memorybankId, true, node.SupportsSubMemoryBanks));
                }
            }
            else
            {
                convertedIds.AddRange(memorybankIds);
            }

            return convertedIds;
        }

        /// <summary>
        /// The first pointer's address is two bytes, high byte first: bytes 0x01 and 0xC8 give 256
        /// + 200 = 456.
        /// </summary>
        private bool ReadIndirectedHeader(ref byte[] buffer, int indirectionAddr, int indirectionBytesToReadAddr, int maxHeaderLengthSector1, int headerMemorybankLength)
        {
            var indirectionAddress = buffer[indirectionAddr] << 8 | buffer[indirectionAddr + 1];
            int bytesToRead = buffer[indirectionBytesToReadAddr];

            // A length under the 3-byte overhead would make the read count negative.
            if (bytesToRead < MEMORYBANK_HEADER_OVERHEAD)
                return false;

            // Extended memory access is switched on before reading outside sector 1, and any
            // failure aborts.
            if (_adapter.EnableExtendedMemoryAccess() != ResultValue.Success)
                return false;

            try
            {
                var indirectedData = ReadBytes(indirectionAddress, bytesToRead - MEMORYBANK_HEADER_OVERHEAD);

                // The buffer is cut to the sector-1 header before appending, so the indirected
                // bytes start at offset 128.
                buffer = buffer.Take(maxHeaderLengthSector1).ToArray();
                buffer = buffer.Concat(indirectedData).ToArray();

                // Each chained length may be used only once. A repeat returns false, which keeps a
                // chain that keeps pointing onward from looping forever.
                var readLengths = new HashSet<int>();

                while (TryGetIndirection(indirectedData, headerMemorybankLength, out indirectionAddress, out bytesToRead))
                {
                    if (bytesToRead < MEMORYBANK_HEADER_OVERHEAD || !readLengths.Add(bytesToRead))
                        return false;

                    // Chained reads always start at the fixed second indirection address, with the
                    // entry supplying only the length. Each chunk is appended and then inspected
                    // for a further pointer.
                    indirectedData = ReadBytes(SECOND_INDIRECTION_ADDRESS_V5, bytesToRead - MEMORYBANK_HEADER_OVERHEAD);
                    buffer = buffer.Concat(indirectedData).ToArray();
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }

            return true;
        }

        private void ApplyOdmId(int headerVersion, byte[] bufferedDataStructure)
        {
            var odmId = 0;

            // Versions 4 and 5 carry the ODM id at byte 8, masked by a protocol constant. Earlier
            // versions send 0 to the adapter.
            if (headerVersion > 3 && bufferedDataStructure.Length >= ODM_ID_ADDRESS_V4_V5)
                odmId = bufferedDataStructure[ODM_ID_ADDRESS_V4_V5] & ProtocolConstants.Value(14);

            _adapter.SetOdmId((byte)odmId);
        }
    }
}
