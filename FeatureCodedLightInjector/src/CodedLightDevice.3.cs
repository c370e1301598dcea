/*
 * Holds the memory layout that the other CodedLightDevice members use: one user memory bank, byte
 * addresses within it and two read lengths, all taken from ConstantPool.fp. The constructor starts
 * an empty CRC table, and UsedMemoryBanks reports the bank to callers.
 */
using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;

internal partial class CodedLightDevice : MemoryBankDevice
{
    /// <summary>
    /// Every read and write in this class goes to this bank.
    /// </summary>
    private static readonly ushort UserMemoryBank = (ushort)ConstantPool.fp(15);
    private static readonly byte CrcPreloadValueAddress = (byte)ConstantPool.fp(3);
    private static readonly byte UseCrcAddress = (byte)ConstantPool.fp(6);
    private static readonly byte ImiAddress = (byte)ConstantPool.fp(7);
    private static readonly byte IpiAddress = (byte)ConstantPool.fp(8);
    private static readonly byte UseRandomDataAddress = (byte)ConstantPool.fp(9);
    private static readonly byte EnabledAddress = (byte)ConstantPool.fp(10);
    private static readonly byte SymbolRateAddress = (byte)ConstantPool.fp(11);
    private static readonly byte AbsRelAddress = (byte)ConstantPool.fp(16);
    private static readonly byte DataLengthAddress = (byte)ConstantPool.fp(17);
    private static readonly byte CodedLightDataAddress = (byte)ConstantPool.fp(18);
    private static readonly byte ModulationDepthAddress = (byte)ConstantPool.fp(19);
    private static readonly byte CrcAddress = (byte)ConstantPool.fp(20);
    /// <summary>
    /// SymbolRateLength and CodedLightDataLength are the byte counts that are passed to
    /// ReadMemoryBank for the multi-byte values.
    /// </summary>
    private static readonly byte SymbolRateLength = (byte)ConstantPool.fp(1);
    private static readonly byte CodedLightDataLength = (byte)ConstantPool.fp(3);
    /// <summary>
    /// GetSymbolRateCallback shifts the first response byte left by ByteShift before ORing in the
    /// second.
    /// </summary>
    private static readonly int ByteShift = ConstantPool.fp(9);

    public CodedLightDevice(ICommunicationManager commManager) : base(commManager)
    {
        // Starts with nothing recorded, so calling ComputeTableCrc before any Apply call works on
        // empty input.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Returns the memory banks used by this feature.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { UserMemoryBank };
    }
}
