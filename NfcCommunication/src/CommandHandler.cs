/*
 * Maps reads and writes, addressed by memory bank and byte address, onto block reads and writes of
 * an NFC tag through a CommAdapter, and uses a MemoryMapper to find where each bank starts. Header
 * addresses at the start of a bank are not read from the tag: length, version and lock values come
 * from the MemoryBank record, and writes to them are refused or, for the lock byte, accepted with
 * no effect. A block of dirty bits is kept in the mapper's Data, plus one parity toggle bit. To
 * change dirty state, the code edits the local copy, recomputes the toggle, writes block 63, then
 * reads it back to verify. Derived classes supply FirstAddress, the mapping from banks to bit
 * indices, and the writing of whole banks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal abstract class CommandHandler : IDisposable
{
    #region Fields

    /// <summary>
    /// Block index, not a byte address: WriteDirtyBlockToTag passes it to WriteBlocks and
    /// ReadBlocks with a count of 1.
    /// </summary>
    private const int MO_DIRTY_BYTES_BLOCK_ADDRESS = 63;

    /// <summary>
    /// Header byte addresses inside a bank. IsAddressOfDaliSpecificRegister treats 0 to 3 as header
    /// for ordinary banks and 0 to 2 for bank 0x100, and reads there never touch the tag.
    /// </summary>
    private const int MEMORYBANK_LENGTH_ADDRESS = 0;

    private const int CHECKSUM_ADDRESS = 1;

    private const int LOCKBYTE_ADDRESS = 2;

    private const int MEMORYBANK_VERSION_ADDRESS = 3;

    /// <summary>
    /// For bank 0x100 the version sits at address 1, where ordinary banks keep the checksum.
    /// </summary>
    private const int DALI_MB_VERSION_ADDRESS = 1;

    /// <summary>
    /// Lock byte value reported by every header read of address 2, whatever the tag holds.
    /// </summary>
    private const byte UNLOCKED_VALUE = 0x55;

    /// <summary>
    /// Bank identifier that gets the shorter header layout; GetBankOffset subtracts 3 for it
    /// instead of FirstAddress.
    /// </summary>
    private const int SPECIAL_MB = 0x100;

    private readonly CommAdapter _adapter;

    /// <summary>
    /// Supplies bank records by identifier, the list of bank identifiers, the index-to-bank
    /// mapping, and Data, the local copy of the dirty bytes that every dirty-bit method rewrites.
    /// </summary>
    private readonly MemoryMapper _nfcDataStructure;

    /// <summary>
    /// First payload byte address of ordinary banks; GetBankOffset turns a bank address into a
    /// payload offset by subtracting it.
    /// </summary>
    private int firstAddress;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// The adapter is initialized here, before any derived constructor body runs, so it is ready
    /// before the first read or write.
    /// </summary>
    protected CommandHandler(CommAdapter adapter, MemoryMapper nfcDataStructure)
    {
        this._adapter = adapter;
        this._nfcDataStructure = nfcDataStructure;
        this._adapter.Initialize();
    }

    #endregion

    #region Events

    public event EventHandler<CommLayerInterface.StatusEventArgs> OwpCapabilitiesRead;

    #endregion

    #region Properties

    protected int FirstAddress
    {
        get
        {
            return this.firstAddress;
        }

        set
        {
            this.firstAddress = value;
        }
    }

    /// <summary>
    /// Gets or sets the number of dirty bit buckets the layout allows.
    /// </summary>
    protected int MaxNumberOfBuckets { get; set; }
    #endregion

    #region Methods

    /// <summary>
    /// Derived classes write the listed banks to the tag.
    /// </summary>
    internal abstract NfcCommunication.CommunicationResult WriteMemoryBanks(List<ushort> memoryBankIds);

    /// <summary>
    /// Must yield at least as many bit indices as banks requested; UpdateDirtyBits returns
    /// NotPossible otherwise and leaves Data unchanged.
    /// </summary>
    internal abstract NfcCommunication.CommunicationResult GetDirtyIndices(IEnumerable<ushort> memoryBankIds, out List<int> indices);

    /// <summary>
    /// Ignores node and status and always raises OwpCapabilitiesRead with the same fixed arguments.
    /// </summary>
    public virtual void HandleNodeStatus(NetworkLayout.NetworkNode node, CommLayerInterface.ReadWriteStatus status)
    {
        this.ReadOwpCapabilities(this, new CommLayerInterface.OwpInitializeEventArgs(true, null, false));
    }

    /// <summary>
    /// Dispose the variable
    /// </summary>
    public virtual void Dispose()
    {
    }

    /// <summary>
    /// Reads all bytes from <paramref name="memoryBankId"/>.
    /// </summary>
    /// <param name="memoryBankId">Memory bank identifier.</param>
    /// <param name="addr">The page address.</param>
    /// <param name="numberOfBytes">The number of bytes to read.</param>
    /// <returns>Reads the byte array from <paramref name="addr"/> with <paramref name="numberOfBytes"/> length.</returns>
    internal NfcCommunication.CommunicationResult ReadMemoryBankBytes(ushort memoryBankId, byte addr, byte numberOfBytes)
    {
        // On every failure path the result carries a zero-filled buffer of the requested length; a
        // request for zero bytes fails with an empty array.
        if (numberOfBytes == 0)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, new byte[numberOfBytes]);
        }

        MemoryBank memoryBankToRead;

        bool isFoundValidMemoryBank = this._nfcDataStructure.TryGetBank(memoryBankId, out memoryBankToRead);
        if (!isFoundValidMemoryBank)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Unsupported, new byte[numberOfBytes]);
        }

        // Header bytes are single registers, so a multi-byte read starting at one of them fails.
        // Bank 0x100 checks only its length and lock addresses.
        if (memoryBankId == CommandHandler.SPECIAL_MB)
        {
            if (addr == CommandHandler.MEMORYBANK_LENGTH_ADDRESS || addr == CommandHandler.LOCKBYTE_ADDRESS)
            {
                if (numberOfBytes > 1)
                {
                    return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, new byte[numberOfBytes]);
                }
            }
        }
        else
        {
            if (addr == CommandHandler.MEMORYBANK_LENGTH_ADDRESS || addr == CommandHandler.CHECKSUM_ADDRESS
                || addr == CommandHandler.LOCKBYTE_ADDRESS || addr == CommandHandler.MEMORYBANK_VERSION_ADDRESS)
            {
                if (numberOfBytes > 1)
                {
                    return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, new byte[numberOfBytes]);
                }
            }
        }

        // Single-byte header reads are answered from the MemoryBank record, not from the tag.
        if (memoryBankId != CommandHandler.SPECIAL_MB)
        {
            if (this.IsAddressOfDaliSpecificRegister(addr))
            {
                return this.ReadFromDaliSpecificMemory(addr, memoryBankToRead);
            }
        }
        else
        {
            if (this.IsAddressOfDaliSpecificRegister(addr, true) && numberOfBytes == 1)
            {
                return this.DaliMbReadFromDaliSpecificMemory(addr, memoryBankToRead);
            }
        }

        // Mode serves as the bank length, the same value a header read of address 0 returns, so a
        // start address beyond it is Unsupported.
        if (memoryBankToRead.Mode < addr)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Unsupported, new byte[numberOfBytes]);
        }

        // Example: FirstAddress 4, addr 6 and bank Address 100 give payload offset 2 and absolute
        // byte address 102.
        byte adjustedAddressToRead = this.GetBankOffset(addr, memoryBankId == CommandHandler.SPECIAL_MB);

        int addressToRead = memoryBankToRead.Address;
        addressToRead += adjustedAddressToRead;

        int offset;
        // The absolute byte address becomes a block index and a byte offset within that block.
        // ComputeByteSpan then sizes the read so that offset plus numberOfBytes fits in the
        // returned buffer.
        int blockIndex = NfcResultExtensions.ToBlockIndex(addressToRead, out offset);
        int byteSpan = NfcResultExtensions.ComputeByteSpan(offset, numberOfBytes);

        byte[] dataRead;

        bool isReadWithSuccess = NfcResultExtensions.ReadBlocks(blockIndex, byteSpan, out dataRead, this._adapter);

        if (!isReadWithSuccess)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, new byte[numberOfBytes]);
        }

        var data = new byte[numberOfBytes];

        // Only the requested slice is returned, cut out of the whole-block buffer at the in-block
        // offset.
        Array.Copy(dataRead, offset, data, 0, numberOfBytes);

        return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, data);
    }

    /// <summary>
    /// Writes the byte <paramref name="data"/> starting at <paramref name="addr"/>;
    /// </summary>
    /// <remarks>
    /// Only the bytes passed are overwritten; if the entire memory bank shall be overwritten, it has to be
    /// ensured that the byte <paramref name="data"/> has the same length as the memory bank.
    /// </remarks>
    /// <param name="memoryBankId">The memory bank identifier.</param>
    /// <param name="addr">The address to where the memory bank shall be written.</param>
    /// <param name="data">The byte data to be written to <paramref name="addr"/>.</param>
    /// <returns>The result of the write operation.</returns>
    internal NfcCommunication.CommunicationResult WriteMemoryBankBytes(ushort memoryBankId, byte addr, byte[] data)
    {
        // Length and version are read-only. For ordinary banks the checksum is read-only too,
        // while bank 0x100 uses address 1 for its version.
        if (memoryBankId == CommandHandler.SPECIAL_MB)
        {
            if (addr == CommandHandler.MEMORYBANK_LENGTH_ADDRESS || addr == CommandHandler.DALI_MB_VERSION_ADDRESS)
            {
                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, data);
            }
        }
        else
        {
            if (addr == CommandHandler.MEMORYBANK_VERSION_ADDRESS || addr == CommandHandler.MEMORYBANK_LENGTH_ADDRESS
                || addr == CommandHandler.CHECKSUM_ADDRESS)
            {
                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, data);
            }
        }

        // Writes to the lock byte report success but send nothing to the tag, and the data is
        // echoed back.
        if (addr == CommandHandler.LOCKBYTE_ADDRESS)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, data);
        }

        MemoryBank memoryBankToWrite;

        bool isFoundValidMemoryBank = this._nfcDataStructure.TryGetBank(memoryBankId, out memoryBankToWrite);

        // An unknown bank gives Failed here, whereas ReadMemoryBankBytes reports Unsupported for
        // the same case.
        if (!isFoundValidMemoryBank)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, data);
        }

        byte adjustedAddressToWrite = this.GetBankOffset(addr, memoryBankId == CommandHandler.SPECIAL_MB);

        int addressToWrite = memoryBankToWrite.Address;
        addressToWrite += adjustedAddressToWrite;

        int offset;
        int blockIndex = NfcResultExtensions.ToBlockIndex(addressToWrite, out offset);
        int byteSpan = NfcResultExtensions.ComputeByteSpan(offset, data.Length);

        byte[] dataRead;

        // Read-modify-write: the covering blocks are read first so that bytes sharing those blocks
        // but outside data are written back unchanged.
        bool isSuccessful = NfcResultExtensions.ReadBlocks(blockIndex, byteSpan, out dataRead, this._adapter);

        if (isSuccessful)
        {
            Array.Copy(data, 0, dataRead, offset, data.Length);

            isSuccessful = NfcResultExtensions.WriteBlocks(blockIndex, byteSpan, dataRead, this._adapter);
        }

        var nfcCommunicationResult = isSuccessful ? NfcCommunication.ResultValue.Succeeded : NfcCommunication.ResultValue.Failed;

        // The result carries the merged block buffer, not just the bytes passed in.
        return new NfcCommunication.CommunicationResult(nfcCommunicationResult, dataRead);
    }

    /// <summary>
    /// Writes false into the dirty bits of the given banks. A cleared bit is what
    /// TryGetInvalidMemoryBanks later reports, so these banks will be listed as invalid.
    /// </summary>
    internal NfcCommunication.CommunicationResult ClearDirtyMemoryBanks(List<ushort> memoryBankIds)
    {
        if (memoryBankIds == null)
        {
            throw new ArgumentNullException(ErrorMessages.Get(26281));
        }

        // An empty list succeeds without touching Data or the tag.
        if (!memoryBankIds.Any())
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, null);
        }

        // The local Data is updated first and goes to the tag only if the bit update succeeded; a
        // failed update leaves the tag unwritten.
        NfcCommunication.CommunicationResult result = this.UpdateDirtyBits(null, memoryBankIds, false);

        if (result.Result == NfcCommunication.ResultValue.Succeeded)
        {
            result = this.WriteDirtyBlockToTag();
        }

        return result;
    }

    /// <summary>
    /// Same flow as ClearDirtyMemoryBanks but writes true. Once every dirty bit is set,
    /// TryGetInvalidMemoryBanks finds no invalid banks.
    /// </summary>
    internal NfcCommunication.CommunicationResult SetDirtyMemoryBanks(List<ushort> allWritableMemoryBanks, List<ushort> memoryBankIds)
    {
        if (memoryBankIds == null)
        {
            throw new ArgumentNullException(ErrorMessages.Get(26271));
        }

        if (!memoryBankIds.Any())
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, null);
        }

        NfcCommunication.CommunicationResult result = this.UpdateDirtyBits(allWritableMemoryBanks, memoryBankIds, true);

        if (result.Result == NfcCommunication.ResultValue.Succeeded)
        {
            result = this.WriteDirtyBlockToTag();
        }

        return result;
    }

    /// <summary>
    /// Works only on the local Data, without reading the tag. A parity mismatch marks every
    /// application bank as invalid. Otherwise only banks with a cleared bit are listed. The method
    /// returns true only when all bits are set and the parity matches.
    /// </summary>
    internal bool TryGetInvalidMemoryBanks(out List<ushort> invalidMemorybankIds)
    {
        invalidMemorybankIds = new List<ushort>();

        Tuple<bool, bool> consistency = this.AreMoDirtyBitsConsistent();

        if (!consistency.Item2)
        {
            invalidMemorybankIds = this.GetApplicationMemoryBankIdentifiers();
        }
        else if (!consistency.Item1)
        {
            invalidMemorybankIds = this.ReadDirtyBits(this._nfcDataStructure.Data);
        }

        return consistency.Item1 && consistency.Item2;
    }

    /// <summary>
    /// Major and minor come from the same Flags and Mode fields that header reads return at the
    /// version and length addresses. Both outputs stay 0 when the bank is not found.
    /// </summary>
    internal NfcCommunication.CommunicationResult GetMemoryBankVersion(ushort memoryBankId, out byte majorVersion, out byte minorVersion)
    {
        majorVersion = 0;
        minorVersion = 0;

        MemoryBank memoryBank;

        if (!this._nfcDataStructure.TryGetBank(memoryBankId, out memoryBank))
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, null);
        }

        majorVersion = memoryBank.Flags;
        minorVersion = memoryBank.Mode;

        return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, null);
    }

    protected virtual void ReadOwpCapabilities(object sender, CommLayerInterface.StatusEventArgs eventArgs)
    {
        // Copying the delegate before the null check keeps a handler removed in between from
        // causing a null reference.
        EventHandler<CommLayerInterface.StatusEventArgs> handler = this.OwpCapabilitiesRead;
        if (handler != null)
        {
            handler(sender, eventArgs);
        }
    }

    /// <summary>
    /// Ordinary banks reject addresses below FirstAddress. Bank 0x100 subtracts 3 with no check, so
    /// an address below 3 wraps around in the byte cast.
    /// </summary>
    protected byte GetBankOffset(byte address, bool isDaliSpecMb)
    {
        if (!isDaliSpecMb && address < this.FirstAddress)
        {
            throw new ArgumentOutOfRangeException(
                "addr",
                string.Format(NfcCommunication.Strings.LocalizedString01, string.Format(ErrorMessages.Get(26245), this.FirstAddress)));
        }

        return isDaliSpecMb ? (byte)(address - CommandHandler.MEMORYBANK_VERSION_ADDRESS) : (byte)(address - this.FirstAddress);
    }

    private NfcCommunication.CommunicationResult UpdateDirtyBits(
        List<ushort> allWritableMemoryBanks,
        IEnumerable<ushort> memoryBanksToWriteForMultiOneDirtyBits,
        bool valueToSet)
    {
        // The input is materialized once, so the sequence passed to GetDirtyIndices and the one
        // counted afterwards are the same.
        var consistentMemoryBanksToWriteForMultiOneDirtyBits = memoryBanksToWriteForMultiOneDirtyBits as IList<ushort>;

        if (!(memoryBanksToWriteForMultiOneDirtyBits is IList<ushort>))
        {
            consistentMemoryBanksToWriteForMultiOneDirtyBits = memoryBanksToWriteForMultiOneDirtyBits.ToList();
        }

        List<int> dirtyBitIndices;

        NfcCommunication.CommunicationResult determinationResult = this.GetDirtyIndices(
            consistentMemoryBanksToWriteForMultiOneDirtyBits,
            out dirtyBitIndices);

        if (determinationResult.Result != NfcCommunication.ResultValue.Succeeded)
        {
            return determinationResult;
        }

        if (dirtyBitIndices.Count < consistentMemoryBanksToWriteForMultiOneDirtyBits.Count())
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.NotPossible, null);
        }

        this.SetBitsInDirtyBytes(
            dirtyBitIndices,
            valueToSet);

        // The toggle must be recomputed after the bits change, or AreMoDirtyBitsConsistent would
        // report a parity mismatch for this Data.
        this.UpdateToggleBit();

        return new NfcCommunication.CommunicationResult(
            NfcCommunication.ResultValue.Succeeded,
            this._nfcDataStructure.Data);
    }

    private NfcCommunication.CommunicationResult WriteDirtyBlockToTag()
    {
        byte[] previousDirtyBytes = this._nfcDataStructure.Data;
        byte[] dirtyBytes;

        const byte DirtyBytesBlockAddress = CommandHandler.MO_DIRTY_BYTES_BLOCK_ADDRESS;

        bool isWrittenWithSuccess =
            NfcResultExtensions.WriteBlocks(DirtyBytesBlockAddress, 1, previousDirtyBytes, this._adapter);

        if (!isWrittenWithSuccess)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, null);
        }

        bool isReadWithSuccess =
            NfcResultExtensions.ReadBlocks(DirtyBytesBlockAddress, 1, out dirtyBytes, this._adapter);

        if (!isReadWithSuccess)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, null);
        }

        // If the read-back differs from what was written, the local Data takes the tag's content
        // so that both agree, and the result is Failed with the bytes actually on the tag.
        bool isStateOfDirtyBytesEqual = dirtyBytes.SequenceEqual(previousDirtyBytes);
        if (isStateOfDirtyBytesEqual)
        {
            return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, previousDirtyBytes);
        }

        this._nfcDataStructure.Data = dirtyBytes;

        return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Failed, dirtyBytes);
    }

    private Tuple<bool, bool> AreMoDirtyBitsConsistent()
    {
        int setBitCounter = 0;
        // Reversing the bytes makes bit index 0 the least significant bit of the last Data byte.
        // The last index, the toggle bit, is then the most significant bit of Data[0]. The same
        // layout is used by every dirty-bit method.
        var dirtyBits = new BitArray(this._nfcDataStructure.Data.Reverse().ToArray());

        for (int indexOfBit = 0; indexOfBit < dirtyBits.Length - 1; indexOfBit++)
        {
            if (dirtyBits.Get(indexOfBit))
            {
                setBitCounter++;
            }
        }

        // Example with four bytes {0x80, 0, 0, 0x03}: dirty bits 0 and 1 are set, so the count is
        // 2, even, and the expected toggle is false. The stored toggle is true, so Item2 is false.
        bool isToggleBitSet = (setBitCounter % 2) == 1;
        bool oldToggleBit = dirtyBits.Get(dirtyBits.Length - 1);

        // Item1 is true only when every dirty bit, excluding the toggle, is set. Item2 is true
        // when the toggle equals the parity of the set bits.
        return new Tuple<bool, bool>(setBitCounter.Equals(dirtyBits.Length - 1), isToggleBitSet.Equals(oldToggleBit));
    }

    private List<ushort> ReadDirtyBits(byte[] dirtyBytes)
    {
        var dirtyIndices = new List<int>();

        var bitArray = new BitArray(dirtyBytes.Reverse().ToArray());

        // Cleared bits are collected; the toggle bit at the last index is excluded.
        for (int indexOfBit = 0; indexOfBit < bitArray.Length - 1; indexOfBit++)
        {
            if (bitArray.Get(indexOfBit))
            {
                continue;
            }

            dirtyIndices.Add(indexOfBit);
        }

        return this.GetMemoryBankIdentifiers(dirtyIndices);
    }

    private List<ushort> GetApplicationMemoryBankIdentifiers()
    {
        return this._nfcDataStructure.GetBankIds();
    }

    private void SetBitsInDirtyBytes(IEnumerable<int> dirtyBitIndices, bool valueToSet)
    {
        // Indices use the reversed layout, so index 0 is the low bit of the last Data byte.
        var dirtyBits = new BitArray(this._nfcDataStructure.Data.Reverse().ToArray());

        foreach (int dirtyBitIndex in dirtyBitIndices)
        {
            dirtyBits.Set(dirtyBitIndex, valueToSet); // Zero is a valid "Dirty" state.
        }

        // CopyTo writes the bytes in reversed order into the existing Data array, and the
        // following reverse restores the tag's byte order. Both steps are needed, or the bytes
        // would be stored swapped.
        dirtyBits.CopyTo(this._nfcDataStructure.Data, 0);

        this._nfcDataStructure.Data =
            this._nfcDataStructure.Data.Reverse().ToArray();
    }

    private void SetAllBitsInDirtyBytes(bool valueToSet)
    {
        var dirtyBits = new BitArray(this._nfcDataStructure.Data.Reverse().ToArray());

        // The toggle bit is set too, and no parity recomputation follows here.
        dirtyBits.SetAll(valueToSet);

        dirtyBits.CopyTo(this._nfcDataStructure.Data, 0);

        this._nfcDataStructure.Data =
            this._nfcDataStructure.Data.Reverse().ToArray();
    }

    private void UpdateToggleBit()
    {
        var dirtyBits = new BitArray(this._nfcDataStructure.Data.Reverse().ToArray());
        int setBitCounter = 0;

        for (int indexOfBit = 0; indexOfBit < dirtyBits.Length - 1; indexOfBit++)
        {
            if (dirtyBits.Get(indexOfBit))
            {
                setBitCounter++;
            }
        }

        // The toggle is true when an odd number of dirty bits are set, so the total count of set
        // bits, toggle included, is always even.
        bool isToggleBitSet = (setBitCounter % 2) == 1;

        dirtyBits.Set(dirtyBits.Length - 1, isToggleBitSet);

        dirtyBits.CopyTo(this._nfcDataStructure.Data, 0);

        this._nfcDataStructure.Data = this._nfcDataStructure.Data.Reverse().ToArray();
    }

    private List<ushort> GetMemoryBankIdentifiers(IEnumerable<int> indices)
    {
        var ids = new List<ushort>();

        foreach (int index in indices)
        {
            ushort id;
            // Bit indices with no bank behind them are skipped, so the result can be shorter than
            // the input.
            bool isFoundValidMemoryBank = this._nfcDataStructure.FindBankId(index, out id);
            if (!isFoundValidMemoryBank)
            {
                continue;
            }

            ids.Add(id);
        }

        return ids;
    }

    private bool IsAddressOfDaliSpecificRegister(byte address, bool isDaliEditionTwoSpecificMb = false)
    {
        // Bank 0x100 has header registers 0 to 2; ordinary banks have 0 to 3.
        return isDaliEditionTwoSpecificMb
                   ? address <= CommandHandler.LOCKBYTE_ADDRESS
                   : address <= CommandHandler.MEMORYBANK_VERSION_ADDRESS;
    }

    private NfcCommunication.CommunicationResult ReadFromDaliSpecificMemory(byte address, MemoryBank memoryBankToRead)
    {
        switch (address)
        {
            // Header values are made up from the MemoryBank record: Mode at address 0, a fixed
            // lock value at address 2 and Flags at address 3. The checksum at address 1 is always
            // Unsupported.
            case CommandHandler.MEMORYBANK_LENGTH_ADDRESS:
                var mode = new byte[1];
                mode[0] = memoryBankToRead.Mode;

                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, mode);

            case CommandHandler.CHECKSUM_ADDRESS:
                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Unsupported, new byte[1]);

            case CommandHandler.LOCKBYTE_ADDRESS:
                var lockByte = new byte[1];
                lockByte[0] = CommandHandler.UNLOCKED_VALUE;

                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, lockByte);

            case CommandHandler.MEMORYBANK_VERSION_ADDRESS:
                var flags = new byte[1];
                flags[0] = memoryBankToRead.Flags;

                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, flags);

            // The shown caller passes only addresses 0 to 3, so this branch is not reached from
            // ReadMemoryBankBytes.
            default:
                throw new ArgumentOutOfRangeException(
                    ErrorMessages.Get(26239),
                    string.Format(NfcCommunication.Strings.LocalizedString01, ErrorMessages.Get(26231)));
        }
    }

    private NfcCommunication.CommunicationResult DaliMbReadFromDaliSpecificMemory(byte address, MemoryBank memoryBankToRead)
    {
        // Bank 0x100 layout: Mode at address 0, Flags at address 1 and the fixed lock value at
        // address 2.
        switch (address)
        {
            case CommandHandler.MEMORYBANK_LENGTH_ADDRESS:
                var mode = new byte[1];
                mode[0] = memoryBankToRead.Mode;

                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, mode);

            case CommandHandler.DALI_MB_VERSION_ADDRESS:
                var flags = new byte[1];
                flags[0] = memoryBankToRead.Flags;

                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, flags);

            case CommandHandler.LOCKBYTE_ADDRESS:
                var lockByte = new byte[1];
                lockByte[0] = CommandHandler.UNLOCKED_VALUE;

                return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Succeeded, lockByte);

            default:
                throw new ArgumentOutOfRangeException(
                    "addr",
                    string.Format(NfcCommunication.Strings.LocalizedString01, ErrorMessages.Get(26213)));
        }
    }

    #endregion
}
