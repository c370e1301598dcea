/*
 * Reads and writes tunable-white calibration and user settings in a node's memory banks, and turns
 * each reply into rows of the FeatureData tables. Each query method first empties its table or
 * tables and then queues a read whose callback parses the reply. QueryProperties leads to
 * ReadCalibrationBank and ParseTuningResponse, while the FlexTune methods go through
 * ReceiveFlexTuneSettings or straight to ParseFlexTuneValue. The parsers append rows rather than
 * replacing them, so the clearing step keeps a repeated query from leaving stale rows. Writes
 * unlock a bank, write at the same start offset its read uses, then lock it again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Builds on TunableWhiteLayer, whose inherited members supply the FeatureData tables, the action
/// queue and the memory-bank read, write and lock calls used below.
/// </summary>
class TunableWhiteSettings : TunableWhiteLayer
{
    #region Constructors

    public TunableWhiteSettings(ICommunicationManager commManager) : base(commManager)
    {
    }

    #endregion

    /// <summary>
    /// Lists the fixed-data and tailored-data banks, the two banks this class writes; the
    /// user-settings bank it only reads is not in the list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { MemoryBank.FixedData, MemoryBank.TailoredData };
    }

    #region Actions

    /// <summary>
    /// Empties every table that ParseTuningResponse fills, because that parser adds one row per
    /// table for each reply. Without this, a second query would leave two rows per value. The read
    /// is queued under the Values key with Read status rather than run here.
    /// </summary>
    internal override void QueryProperties(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
        QueueAction(() => ReadCalibrationBank(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.Read, node);
    }

    internal override void ClearFlexTuneData(NetworkNode node)
    {
        // ClearFlexTuneData and RequeryFlexTuneData both empty the table before their read.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // Starts with the one-byte read at offset 0, and its callback decides whether a second
        // read is needed.
        QueueAction(() => ReadPrimaryParameters(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.Read, node);
    }

    internal override void RequeryFlexTuneData(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // Skips the offset-0 check and reads the value byte directly.
        QueueAction(() => ReadSecondaryParameters(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.Read, node);
    }

    protected override void ReadPrimaryParameters(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank.UserSettings, 0, 1, ReceiveFlexTuneSettings, node);
    }

    protected override void ReadSecondaryParameters(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank.UserSettings, Offset.DH0F2_BankSave, 1, ParseFlexTuneValue, node);
    }

    protected override void ReadCalibrationBank(NetworkNode node)
    {
        // Reads the 103 bytes that ParseTuningResponse parses, starting at the warm X offset of the
        // fixed-data bank.
        ReadMemoryBank(MemoryBank.FixedData, Offset.ChJ4WarmX, 103, ParseTuningResponse, node);
    }

    /// <summary>
    /// Reads the two bytes that ParseTcOffset turns into a signed value; WriteDutyCycleBank writes
    /// from this same start offset.
    /// </summary>
    protected override void ReadTailoredDataBank(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank.TailoredData, Offset.ScjWarmX, 2, ParseTcOffset, node);
    }

    /// <summary>
    /// The values array is written from the offset ReadCalibrationBank reads from, so its bytes
    /// must follow the layout that ParseTuningResponse expects. The write sits between unlocking
    /// and relocking, so the bank is locked again right after it.
    /// </summary>
    protected override void WriteFixedDataBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank.FixedData, node);

        WriteMemoryBank(MemoryBank.FixedData, Offset.ChJ4WarmX, values, node);

        LockMemoryBank(MemoryBank.FixedData, node);
    }
    protected override void WriteDutyCycleBank(byte[] values, NetworkNode node)
    {
        // Follows the same unlock, write, lock order as WriteFixedDataBank, but for the
        // tailored-data bank at the offset ReadTailoredDataBank reads.
        UnlockMemoryBank(MemoryBank.TailoredData, node);

        WriteMemoryBank(MemoryBank.TailoredData, Offset.ScjWarmX, values, node);

        LockMemoryBank(MemoryBank.TailoredData, node);
    }

    #endregion

    #region Receives

    /// <summary>
    /// The reply holds the 103 bytes read from ChJ4WarmX. Positions 0 to 2 are indexed directly,
    /// and every later position goes through CommandCodes.qu. Each table gets one row per reply,
    /// and DutyCycles gets one row per AddDutyCycle call, 21 in all.
    /// </summary>
    protected override void ParseTuningResponse(CommunicationMessage message)
    {
        byte configMethod = message.Data[0];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configMethod);

        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(ReadUShort(message, 1, 2));
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(ReadUShort(message, CommandCodes.qu(11), CommandCodes.qu(12)));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(ReadUShort(message, CommandCodes.qu(13), CommandCodes.qu(14)));
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(ReadUShort(message, CommandCodes.qu(15), CommandCodes.qu(16)));
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(ReadUShort(message, CommandCodes.qu(17), CommandCodes.qu(18)));

        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(ReadUShort(message, CommandCodes.qu(19), CommandCodes.qu(20)));
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(ReadUShort(message, CommandCodes.qu(21), CommandCodes.qu(22)));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(ReadUShort(message, CommandCodes.qu(23), CommandCodes.qu(24)));
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(ReadUShort(message, CommandCodes.qu(25), CommandCodes.qu(26)));
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(ReadUShort(message, CommandCodes.qu(27), CommandCodes.qu(28)));
        // The light-output value is a single byte rather than a two-byte pair.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[CommandCodes.qu(29)]);

        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(ReadUShort(message, CommandCodes.qu(30), CommandCodes.qu(31)));
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(ReadUShort(message, CommandCodes.qu(32), CommandCodes.qu(33)));
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(ReadUShort(message, CommandCodes.qu(34), CommandCodes.qu(35)));
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(ReadUShort(message, CommandCodes.qu(36), CommandCodes.qu(37)));
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(ReadUShort(message, CommandCodes.qu(38), CommandCodes.qu(39)));

        // Each call takes an identifier byte followed by the two bytes of its value.
        AddDutyCycle(message, CommandCodes.qu(40), CommandCodes.qu(41), CommandCodes.qu(42));
        AddDutyCycle(message, CommandCodes.qu(43), CommandCodes.qu(44), CommandCodes.qu(45));
        AddDutyCycle(message, CommandCodes.qu(46), CommandCodes.qu(47), CommandCodes.qu(48));
        AddDutyCycle(message, CommandCodes.qu(49), CommandCodes.qu(50), CommandCodes.qu(51));
        AddDutyCycle(message, CommandCodes.qu(52), CommandCodes.qu(53), CommandCodes.qu(54));
        AddDutyCycle(message, CommandCodes.qu(55), CommandCodes.qu(56), CommandCodes.qu(57));
        AddDutyCycle(message, CommandCodes.qu(58), CommandCodes.qu(59), CommandCodes.qu(60));
        AddDutyCycle(message, CommandCodes.qu(61), CommandCodes.qu(62), CommandCodes.qu(63));
        AddDutyCycle(message, CommandCodes.qu(64), CommandCodes.qu(65), CommandCodes.qu(66));
        AddDutyCycle(message, CommandCodes.qu(67), CommandCodes.qu(68), CommandCodes.qu(69));
        AddDutyCycle(message, CommandCodes.qu(70), CommandCodes.qu(71), CommandCodes.qu(72));
        AddDutyCycle(message, CommandCodes.qu(73), CommandCodes.qu(74), CommandCodes.qu(75));
        AddDutyCycle(message, CommandCodes.qu(76), CommandCodes.qu(77), CommandCodes.qu(78));
        AddDutyCycle(message, CommandCodes.qu(79), CommandCodes.qu(80), CommandCodes.qu(81));
        AddDutyCycle(message, CommandCodes.qu(82), CommandCodes.qu(83), CommandCodes.qu(84));
        AddDutyCycle(message, CommandCodes.qu(85), CommandCodes.qu(86), CommandCodes.qu(87));
        AddDutyCycle(message, CommandCodes.qu(88), CommandCodes.qu(89), CommandCodes.qu(90));
        AddDutyCycle(message, CommandCodes.qu(91), CommandCodes.qu(92), CommandCodes.qu(93));
        AddDutyCycle(message, CommandCodes.qu(94), CommandCodes.qu(95), CommandCodes.qu(96));
        AddDutyCycle(message, CommandCodes.qu(97), CommandCodes.qu(98), CommandCodes.qu(99));
        AddDutyCycle(message, CommandCodes.qu(100), CommandCodes.qu(101), CommandCodes.qu(102));
    }

    protected override void ParseTcOffset(CommunicationMessage message)
    {
        // Read as a signed short, unlike the unsigned calibration fields, so the stored offset can
        // be negative.
        short temp = Conversion.ToShort(new byte[] { message.Data[0], message.Data[1] });
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(temp);
    }

    protected override void ReceiveFlexTuneSettings(CommunicationMessage message)
    {
        // The first user-settings byte is compared with the DH0F2_BankSave constant. On a match,
        // the byte at that offset is read and ParseFlexTuneValue adds the row. Otherwise a zero
        // row is added at once, so either path leaves one row in the table.
        if (message.Data[0] == Offset.DH0F2_BankSave)
        {
            ReadMemoryBank(MemoryBank.UserSettings, Offset.DH0F2_BankSave, 1, ParseFlexTuneValue, message.Node);
        }
        else
        {
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(0x00);
        }
    }

    protected override void ParseFlexTuneValue(CommunicationMessage message)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Joins the bytes in the order first, then second, and Conversion.ToUShort decides which one
    /// is high. An index beyond the reply's data raises the array's range exception.
    /// </summary>
    private static ushort ReadUShort(CommunicationMessage message, int first, int second)
    {
        return Conversion.ToUShort(new byte[] { message.Data[first], message.Data[second] });
    }

    private void AddDutyCycle(CommunicationMessage message, int id, int first, int second)
    {
        // Adds a two-column row holding the identifier byte and its 16-bit value.
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[id], ReadUShort(message, first, second));
    }

    #endregion
}
