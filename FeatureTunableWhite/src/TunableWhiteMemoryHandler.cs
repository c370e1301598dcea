using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the Tunable White memory banks of a node.
/// </summary>
internal class TunableWhiteMemoryHandler : Common
{
    /// <summary>
    /// The constructor for objects of type <see cref="TunableWhiteMemoryHandler"/>.
    /// </summary>
    /// <param name="commManager">The communications manager associated with this network.</param>
    public TunableWhiteMemoryHandler(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// This method provides a list of memory banks used in the corresponding feature.
    /// </summary>
    /// <returns>A list of UInt16 memory banks used in the corresponding feature.</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // These are the two banks this handler reads and writes for its values and TC offset.
        return new List<UInt16>() { (UInt16)ConstantTable.Get(110), (UInt16)ConstantTable.Get(111) };
    }

    /// <summary>
    /// This method clears the Tunable White value tables and queues the read of the values.
    /// </summary>
    /// <param name="node">The node whose feature is to be read.</param>
    internal override void ReadValues(NetworkNode node)
    {
        // Every table is cleared before the read is queued because the parse handlers only ever
        // add rows. Without the clears, a second read would leave the old and new values side by
        // side.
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

        // One queued read fills all of the tables below. When it returns, it is parsed into one
        // row per scalar table plus the full set of duty-cycle rows.
        QueueAction(() => ReadDutyCycleBank(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)ConstantTable.Get(3), node);
    }

    /// <summary>
    /// This method clears the flex tune properties and queues the read of the flex tune bank.
    /// </summary>
    /// <param name="node">The node whose feature is to be read.</param>
    internal override void ResetFlexTuneProperties(NetworkNode node)
    {
        // The table is cleared here but not in QueueFlexTuneRead. Reads queued through that method
        // therefore add to whatever rows are already present.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneBank(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)ConstantTable.Get(3), node);
    }

    /// <summary>
    /// This method queues the read of the flex tune property field.
    /// </summary>
    /// <param name="node">The node whose feature is to be read.</param>
    internal override void QueueFlexTuneRead(NetworkNode node)
    {
        // This skips the check at the start of the bank and reads the property field directly,
        // after clearing the table.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneAltBank(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)ConstantTable.Get(3), node);
    }

    /// <summary>
    /// This method reads the start of the flex tune memory bank.
    /// </summary>
    /// <param name="node">The node whose feature is to be read.</param>
    protected override void ReadFlexTuneBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.Get(112), (Byte)ConstantTable.Get(0), (Byte)ConstantTable.Get(4), HandleFlexTuneBankRead, node);
    }

    /// <summary>
    /// This method reads the flex tune property field of the flex tune memory bank.
    /// </summary>
    /// <param name="node">The node whose feature is to be read.</param>
    protected override void ReadFlexTuneAltBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.Get(112), (Byte)ConstantTable.Get(17), (Byte)ConstantTable.Get(4), ParseFlexTuneProperty, node);
    }

    /// <summary>
    /// This method reads the Tunable White values from the product memory bank.
    /// </summary>
    /// <param name="node">The node whose feature is to be read.</param>
    protected override void ReadDutyCycleBank(NetworkNode node)
    {
        // This reads the product bank starting at the key-12 offset. ReadValuesReceivedHandler
        // receives the reply.
        ReadMemoryBank((UInt16)ConstantTable.Get(110), (Byte)ConstantTable.Get(12), (Byte)ConstantTable.Get(10), ReadValuesReceivedHandler, node);
    }

    /// <summary>
    /// This method reads the TC offset.
    /// </summary>
    /// <param name="node">The node whose feature is to be read.</param>
    protected override void ReadTcOffset(NetworkNode node)
    {
        // The TC offset comes from the second bank at the same starting key that the writes to
        // that bank use.
        ReadMemoryBank((UInt16)ConstantTable.Get(111), (Byte)ConstantTable.Get(12), (Byte)ConstantTable.Get(3), ParseTcOffset, node);
    }

    /// <summary>
    /// This method writes the Tunable White values to the product memory bank.
    /// </summary>
    /// <param name="values">The bytes to be written.</param>
    /// <param name="node">The node whose feature is to be written.</param>
    protected override void WriteMixingTable(Byte[] values, NetworkNode node)
    {
        // The order is unlock, write, then lock, and it must stay that way. The write has to come
        // after the unlock, and the relock leaves the bank locked again once the write is done.
        UnlockMemoryBank((UInt16)ConstantTable.Get(110), node);
        WriteMemoryBank((UInt16)ConstantTable.Get(110), (Byte)ConstantTable.Get(12), values, node);
        LockMemoryBank((UInt16)ConstantTable.Get(110), node);
    }

    /// <summary>
    /// This method writes the given values to the second memory bank.
    /// </summary>
    /// <param name="values">The bytes to be written.</param>
    /// <param name="node">The node whose feature is to be written.</param>
    protected override void HandleBank111Unlock(Byte[] values, NetworkNode node)
    {
        // This follows the same unlock, write, lock order as the mixing table write, but for the
        // second bank.
        UnlockMemoryBank((UInt16)ConstantTable.Get(111), node);
        WriteMemoryBank((UInt16)ConstantTable.Get(111), (Byte)ConstantTable.Get(12), values, node);
        LockMemoryBank((UInt16)ConstantTable.Get(111), node);
    }

    /// <summary>
    /// This method handles the Tunable White memory fields reads that have returned a value.
    /// </summary>
    /// <param name="message">The information regarding which node sent the message and to which memory bank is being read.</param>
    protected override void ParseTunableWhiteMessage(CommunicationMessage message)
    {
        Byte configurationMethod;
        UInt16 coolX, coolY, tcPhysicalCoolest, coolRatedLm, coolRatedCurrent;
        UInt16 warmX, warmY, tcPhysicalWarmest, warmRatedLm, warmRatedCurrent;
        UInt16 powerOnTc, coolLANRALIN, warmLANRALIN, tcCoolest, tcWarmest, systemFailureTc;

        // The configuration method is a single byte. Every field in this handler expects
        // message.Data to be long enough for all the keys used here.
        configurationMethod = message.Data[ConstantTable.Get(0)];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(new Object[] { configurationMethod });

        coolX = ReadUShort(message, 4, 3);
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(new Object[] { coolX });

        coolY = ReadUShort(message, 11, 12);
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(new Object[] { coolY });

        tcPhysicalCoolest = ReadUShort(message, 13, 14);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(new Object[] { tcPhysicalCoolest });

        coolRatedLm = ReadUShort(message, 15, 16);
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(new Object[] { coolRatedLm });

        coolRatedCurrent = ReadUShort(message, 17, 18);
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(new Object[] { coolRatedCurrent });

        warmX = ReadUShort(message, 19, 20);
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(new Object[] { warmX });

        warmY = ReadUShort(message, 21, 22);
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(new Object[] { warmY });

        tcPhysicalWarmest = ReadUShort(message, 23, 24);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(new Object[] { tcPhysicalWarmest });

        warmRatedLm = ReadUShort(message, 25, 26);
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(new Object[] { warmRatedLm });

        warmRatedCurrent = ReadUShort(message, 27, 28);
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(new Object[] { warmRatedCurrent });

        // Light output over TC is stored as a single raw byte and is not combined into a UInt16.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(new Object[] { message.Data[ConstantTable.Get(29)] });

        powerOnTc = ReadUShort(message, 30, 31);
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(new Object[] { powerOnTc });

        coolLANRALIN = ReadUShort(message, 38, 39);
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(new Object[] { coolLANRALIN });

        warmLANRALIN = ReadUShort(message, 40, 41);
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(new Object[] { warmLANRALIN });

        // The keys run 42, 45, …, 102, which gives 21 duty-cycle rows. Each row holds the byte
        // under the key itself and a UInt16 built from the next two keys, so key 42 uses keys 43
        // and 44.
        for (Int32 key = 42; key <= 102; key = key + 3)
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new Object[] { message.Data[ConstantTable.Get(key)], ReadUShort(message, key + 1, key + 2) });
        }

        // These three values are parsed after the duty cycles. Each still goes into its own table,
        // so this ordering has no effect on the stored rows.
        tcCoolest = ReadUShort(message, 32, 33);
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(new Object[] { tcCoolest });

        tcWarmest = ReadUShort(message, 34, 35);
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(new Object[] { tcWarmest });

        systemFailureTc = ReadUShort(message, 36, 37);
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(new Object[] { systemFailureTc });
    }

    /// <summary>
    /// This method handles the TC Offset memory bank reads that have returned a value.
    /// </summary>
    /// <param name="message">The information regarding which node sent the message and to which memory bank is being read.</param>
    protected override void ParseTcOffset(CommunicationMessage message)
    {
        Byte[] data;
        Int16 tcOffset;

        // The TC offset is read as a signed Int16, unlike the other values, which are unsigned.
        // Its byte order is set by Conversion.ToShort.
        data = new Byte[]
        {
            message.Data[ ConstantTable.Get(0) ], message.Data[ ConstantTable.Get(4) ]
        };
        tcOffset = Conversion.ToShort(data);
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(new Object[] { tcOffset });
    }

    /// <summary>
    /// This method handles the read of the start of the flex tune memory bank. Depending on the
    /// returned value, the flex tune property field is read or a default property is stored.
    /// </summary>
    /// <param name="message">The information regarding which node sent the message and to which memory bank is being read.</param>
    protected override void HandleFlexTuneBankRead(CommunicationMessage message)
    {
        Byte value;

        value = message.Data[ConstantTable.Get(0)];
        // Only this value leads to a second read of the property field. Any other value stores a
        // default row at once, so the table never stays empty after a successful bank read.
        if (value == ConstantTable.Get(17))
        {
            // The property row is added later by ParseFlexTuneProperty when this nested read
            // returns. Nothing is added here, which is why the method returns straight away.
            ReadMemoryBank((UInt16)ConstantTable.Get(112), (Byte)ConstantTable.Get(17), (Byte)ConstantTable.Get(4), ParseFlexTuneProperty, message.Node);
            return;
        }

        // This default row stands in for the property field when the start of the bank does not
        // hold the expected value.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new Object[] { ConstantTable.Get(0) });
    }

    /// <summary>
    /// This method handles the Flex Tune properties memory bank reads that have returned a value.
    /// </summary>
    /// <param name="message">The information regarding which node sent the message and to which memory bank is being read.</param>
    protected override void ParseFlexTuneProperty(CommunicationMessage message)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new Object[] { message.Data[ConstantTable.Get(0)] });
    }

    /// <summary>
    /// This method combines two bytes of the message into a UInt16.
    /// </summary>
    /// <param name="message">The message holding the bytes.</param>
    /// <param name="firstKey">The key of the position of the first byte.</param>
    /// <param name="secondKey">The key of the position of the second byte.</param>
    /// <returns>The combined UInt16.</returns>
    private static UInt16 ReadUShort(CommunicationMessage message, Int32 firstKey, Int32 secondKey)
    {
        // The byte under firstKey becomes element 0 and the byte under secondKey becomes element
        // 1. Which of the two is the high byte is decided by Conversion.ToUShort, so swapping the
        // arguments changes the value.
        return Conversion.ToUShort(new Byte[] { message.Data[ConstantTable.Get(firstKey)], message.Data[ConstantTable.Get(secondKey)] });
    }
}
