/*
 * Maps a node's two tunable white memory banks to feature tables. Reads go through ReadMemoryBank
 * with a callback for each bank, and writes unlock the bank, write it and then relock it. Replies
 * are parsed field by field. Each value is taken from message.Data at positions looked up through
 * ProtocolConstants.Get and combined by Conversion into a 16-bit number. That number is then
 * appended as a row to the matching FeatureData table. Every data position, buffer size and row
 * cell index comes from ProtocolConstants.Get.
 */
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the two tunable white memory banks of a device and fills the feature data from the replies.
/// </summary>
internal class TunableWhiteDataMapper : MemoryBankDeviceBase
{
    public TunableWhiteDataMapper(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns a new list on each call holding bank keys 105 and 106, the same keys the read and
    /// write methods below use, so the three must change together.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ProtocolConstants.Get(105),
            (ushort)ProtocolConstants.Get(106)
        };
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
        // Both reads pass the same Get(10) argument and differ only in the bank key, the third
        // argument and the callback that receives the reply.
        ReadMemoryBank((ushort)ProtocolConstants.Get(105), (byte)ProtocolConstants.Get(10), (byte)ProtocolConstants.Get(8), OnPrimaryBankRead, node);
    }

    protected override void ReadSecondaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.Get(106), (byte)ProtocolConstants.Get(10), (byte)ProtocolConstants.Get(3), OnSecondaryBankRead, node);
    }

    protected override void WritePrimaryBank(byte[] values, NetworkNode node)
    {
        // The unlock must come before the write and the lock after it. There is no try/finally, so
        // the bank is relocked only if WriteMemoryBank returns normally.
        ushort bank = (ushort)ProtocolConstants.Get(105);
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ProtocolConstants.Get(10), values, node);
        LockMemoryBank(bank, node);
    }

    protected override void WriteSecondaryBank(byte[] values, NetworkNode node)
    {
        // Same unlock, write and lock sequence as the primary bank, applied to bank key 106.
        ushort bank = (ushort)ProtocolConstants.Get(106);
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ProtocolConstants.Get(10), values, node);
        LockMemoryBank(bank, node);
    }

    protected override void ParseFeatureMessage(CommunicationMessage message)
    {
        // Every field is appended as a new row, so parsing a second reply adds rows rather than
        // replacing earlier values. A reply shorter than the highest looked-up position throws
        // IndexOutOfRangeException partway through, leaving the tables partly filled.
        byte configurationMethod = message.Data[ProtocolConstants.Get(0)];
        AddValue(FeatureData[FeatureSet.TunableWhite.ConfigurationMethod], configurationMethod);

        // Argument order matters: the first index lands in buffer slot Get(0) and the second in
        // slot Get(4), and Conversion decides which slot is the high byte.
        ushort coolX = ReadUShort(message, ProtocolConstants.Get(4), ProtocolConstants.Get(3));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolX], coolX);

        ushort coolY = ReadUShort(message, ProtocolConstants.Get(9), ProtocolConstants.Get(10));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolY], coolY);

        ushort tcPhysicalCoolest = ReadUShort(message, ProtocolConstants.Get(11), ProtocolConstants.Get(12));
        AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest], tcPhysicalCoolest);

        ushort coolRatedLm = ReadUShort(message, ProtocolConstants.Get(13), ProtocolConstants.Get(14));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedLm], coolRatedLm);

        ushort coolRatedCurrent = ReadUShort(message, ProtocolConstants.Get(15), ProtocolConstants.Get(16));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent], coolRatedCurrent);

        ushort warmX = ReadUShort(message, ProtocolConstants.Get(17), ProtocolConstants.Get(18));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmX], warmX);

        ushort warmY = ReadUShort(message, ProtocolConstants.Get(19), ProtocolConstants.Get(20));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmY], warmY);

        ushort tcPhysicalWarmest = ReadUShort(message, ProtocolConstants.Get(21), ProtocolConstants.Get(22));
        AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest], tcPhysicalWarmest);

        ushort warmRatedLm = ReadUShort(message, ProtocolConstants.Get(23), ProtocolConstants.Get(24));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedLm], warmRatedLm);

        ushort warmRatedCurrent = ReadUShort(message, ProtocolConstants.Get(25), ProtocolConstants.Get(26));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent], warmRatedCurrent);

        AddValue(FeatureData[FeatureSet.TunableWhite.LightOutputOverTc], message.Data[ProtocolConstants.Get(27)]);

        ushort powerOnTc = ReadUShort(message, ProtocolConstants.Get(28), ProtocolConstants.Get(29));
        AddValue(FeatureData[FeatureSet.TunableWhite.PowerOnTc], powerOnTc);

        ushort coolLanralin = ReadUShort(message, ProtocolConstants.Get(30), ProtocolConstants.Get(31));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolLANRALIN], coolLanralin);

        ushort warmLanralin = ReadUShort(message, ProtocolConstants.Get(32), ProtocolConstants.Get(33));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmLANRALIN], warmLanralin);

        // 21 duty cycle entries, each a step byte followed by a two byte value
        for (int index = 34; index <= 94; index += 3)
        {
            // The loop literals are keys into ProtocolConstants, not data offsets. The last pass,
            // at index 94, uses keys 94, 95 and 96, which is why the fields after the loop start
            // at key 97.
            AddDutyCycle(message, ProtocolConstants.Get(index), ProtocolConstants.Get(index + 1), ProtocolConstants.Get(index + 2));
        }

        ushort tcCoolest = ReadUShort(message, ProtocolConstants.Get(97), ProtocolConstants.Get(98));
        AddValue(FeatureData[FeatureSet.TunableWhite.TcCoolest], tcCoolest);

        ushort tcWarmest = ReadUShort(message, ProtocolConstants.Get(99), ProtocolConstants.Get(100));
        AddValue(FeatureData[FeatureSet.TunableWhite.TcWarmest], tcWarmest);

        ushort systemFailureTc = ReadUShort(message, ProtocolConstants.Get(101), ProtocolConstants.Get(102));
        AddValue(FeatureData[FeatureSet.TunableWhite.SystemFailureTc], systemFailureTc);
    }

    protected override void ParseOffsetMessage(CommunicationMessage message)
    {
        // This builds the same two-byte buffer as ReadUShort but converts it with
        // Conversion.ToShort, so the offset keeps its sign instead of being read as unsigned.
        byte[] bytes = new byte[ProtocolConstants.Get(3)];
        bytes[ProtocolConstants.Get(0)] = message.Data[ProtocolConstants.Get(0)];
        bytes[ProtocolConstants.Get(4)] = message.Data[ProtocolConstants.Get(4)];
        short tcOffset = Conversion.ToShort(bytes);
        AddValue(FeatureData[FeatureSet.TunableWhite.TcOffset], tcOffset);
    }

    private static ushort ReadUShort(CommunicationMessage message, int firstIndex, int secondIndex)
    {
        // The buffer is Get(3) bytes long and only slots Get(0) and Get(4) are filled; any other
        // slots stay zero before Conversion reads the buffer.
        byte[] bytes = new byte[ProtocolConstants.Get(3)];
        bytes[ProtocolConstants.Get(0)] = message.Data[firstIndex];
        bytes[ProtocolConstants.Get(4)] = message.Data[secondIndex];
        return Conversion.ToUShort(bytes);
    }

    private static void AddValue(DataTable table, object value)
    {
        // Only the first cell is set and the rest stay null. DataRowCollection.Add throws
        // ArgumentException if the array has more entries than the table has columns.
        object[] row = new object[ProtocolConstants.Get(4)];
        row[ProtocolConstants.Get(0)] = value;
        table.Rows.Add(row);
    }

    private void AddDutyCycle(CommunicationMessage message, int stepIndex, int firstIndex, int secondIndex)
    {
        // Each call appends one row: the step byte in cell Get(0) and its 16-bit value in cell
        // Get(4). A full feature parse therefore adds 21 rows to the DutyCycles table.
        object[] row = new object[ProtocolConstants.Get(3)];
        row[ProtocolConstants.Get(0)] = message.Data[stepIndex];
        row[ProtocolConstants.Get(4)] = ReadUShort(message, firstIndex, secondIndex);
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(row);
    }
}
