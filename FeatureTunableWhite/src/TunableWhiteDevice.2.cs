using System.Collections.Generic;

using Utility;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

internal class TunableWhiteDevice : DeviceBase
{
    #region Constructors
    public TunableWhiteDevice(ICommunicationManager commManager) : base(commManager) { }
    #endregion

    #region Overrides
    /// <summary>
    /// Lists only banks 110 and 111, even though this class also reads bank 112.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            110,
            111
        };
    }

    /// <summary>
    /// Clears the stored Tunable White values and queues a read of memory bank 110
    /// </summary>
    /// <param name="node">The unique ID of the node</param>
    internal override void ReadTunableWhiteData(NetworkNode node)
    {
        // Each table is cleared before the read is queued because the parse step only appends
        // rows. Without this, repeated reads would stack old rows under new ones.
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

        // The tables stay empty from here until the queued read returns. Callers reading them in
        // between see no rows rather than stale values.
        QueueAction(() => ReadBank110Values(node),
                    FeatureSet.TunableWhite.Values,
                    ReadWriteStatus.Read,
                    node);
    }

    /// <summary>
    /// Clears the stored flex tune properties and queues a read of memory bank 112
    /// </summary>
    /// <param name="node">The unique ID of the node</param>
    internal override void ClearFlexTuneFeature(NetworkNode node)
    {
        // Only this table is cleared. The header read then adds exactly one row, either the data
        // byte or 0.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        QueueAction(() => ReadBank112Header(node),
                    FeatureSet.TunableWhite.FlexTuneProperties,
                    ReadWriteStatus.Read,
                    node);
    }

    /// <summary>
    /// Queues a read of the flex tune properties from memory bank 112
    /// </summary>
    /// <param name="node">The unique ID of the node</param>
    internal override void RefreshFlexTuneProperties(NetworkNode node)
    {
        // Like ClearFlexTuneFeature, this clears the table first, so each refresh leaves one row.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadBank112FlexData(node),
                    FeatureSet.TunableWhite.FlexTuneProperties,
                    ReadWriteStatus.Read,
                    node);
    }

    #region Read Memory Bank Functions
    protected override void ReadBank112Header(NetworkNode node)
    {
        ReadMemoryBank(112, 0x00, 0x01, ProcessFlexTuneProperties, node);
    }

    protected override void ReadBank112FlexData(NetworkNode node)
    {
        ReadMemoryBank(112, 0x11, 0x01, AddFlexTuneRow, node);
    }

    protected override void ReadBank110Values(NetworkNode node)
    {
        // Reads start at offset 0x0C, the same offset WriteBank110Values writes to.
        ReadMemoryBank(110, 0x0C, 0x0A, Process110MB, node);
    }

    protected override void ReadBank111Values(NetworkNode node)
    {
        // Reads start at offset 0x0C, matching WriteBank111Values, with 0x02 as the third
        // argument, the same width as the two-byte offset that StoreTcOffset parses.
        ReadMemoryBank(111, 0x0C, 0x02, StoreTcOffset, node);
    }
    #endregion

    #region Write Memory Bank Functions
    /// <summary>
    /// Unlocks memory bank 110, writes the values and locks the bank again
    /// </summary>
    /// <param name="values">The values to write</param>
    /// <param name="node">The unique ID of the node</param>
    protected override void WriteBank110Values(byte[] values, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank(110, node);
        // Write config values in bank 110
        WriteMemoryBank(110, 0x0C, values, node);
        // Lock the bank
        LockMemoryBank(110, node);
    }

    /// <summary>
    /// Unlocks memory bank 111, writes the values and locks the bank again
    /// </summary>
    /// <param name="values">The values to write</param>
    /// <param name="node">The unique ID of the node</param>
    protected override void WriteBank111Values(byte[] values, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank(111, node);
        // Write config values in bank 111
        WriteMemoryBank(111, 0x0C, values, node);
        // Lock the bank
        LockMemoryBank(111, node);
    }
    #endregion

    #region Process Methods
    /// <summary>
    /// Processes a returned message contaning values from Memory Bank 110
    /// </summary>
    /// <param name="message">The message returned</param>
    protected override void ParseFeatureMessage(CommunicationMessage message)
    {
        // Data must hold at least 0x69 bytes, because the highest index read is 0x68. A shorter
        // reply throws part way through, leaving the earlier tables filled and the later ones
        // empty.
        byte configMethod = message.Data[0x00];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configMethod);

        ushort coolX = Conversion.ToUShort(new byte[] { message.Data[0x01], message.Data[0x02] });
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolX);

        // Bytes 0x03 to 0x0A are skipped; no table takes them.
        ushort coolY = Conversion.ToUShort(new byte[] { message.Data[0x0B], message.Data[0x0C] });
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolY);

        // Get Physical TC for coolest point
        ushort tcpPhysicalCool = Conversion.ToUShort(new byte[] { message.Data[0x0D], message.Data[0x0E] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(tcpPhysicalCool);

        // Get rated LM for Cool White channel
        ushort coolRatedLm = Conversion.ToUShort(new byte[] { message.Data[0x0F], message.Data[0x10] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolRatedLm);

        // Get rated Amps for Cool White channel
        ushort coolRatedCurrent = Conversion.ToUShort(new byte[] { message.Data[0x11], message.Data[0x12] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolRatedCurrent);

        ushort warmX = Conversion.ToUShort(new byte[] { message.Data[0x13], message.Data[0x14] });
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmX);

        ushort warmY = Conversion.ToUShort(new byte[] { message.Data[0x15], message.Data[0x16] });
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmY);

        // Get Physical TC for warmest point
        ushort tcpPhysicalWarm = Conversion.ToUShort(new byte[] { message.Data[0x17], message.Data[0x18] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(tcpPhysicalWarm);

        // Get rated LM for Warm White channel
        ushort warmRatedLm = Conversion.ToUShort(new byte[] { message.Data[0x19], message.Data[0x1A] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmRatedLm);

        // Get rated Amps for Warm White channel
        ushort warmRatedCurrent = Conversion.ToUShort(new byte[] { message.Data[0x1B], message.Data[0x1C] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmRatedCurrent);

        // Get light output value when valid temperature not available
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[0x1D]);

        // Get Power On TC setting
        ushort powerOnTc = Conversion.ToUShort(new byte[] { message.Data[0x1E], message.Data[0x1F] });
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(powerOnTc);

        // Get LANRALIN
        ushort coolLANRALIN = Conversion.ToUShort(new byte[] { message.Data[0x26], message.Data[0x27] });
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLANRALIN);

        ushort warmLANRALIN = Conversion.ToUShort(new byte[] { message.Data[0x28], message.Data[0x29] });
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLANRALIN);

        // Get duty cycles
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x2A], Conversion.ToUShort(new byte[] { message.Data[0x2B], message.Data[0x2C] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x2D], Conversion.ToUShort(new byte[] { message.Data[0x2E], message.Data[0x2F] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x30], Conversion.ToUShort(new byte[] { message.Data[0x31], message.Data[0x32] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x33], Conversion.ToUShort(new byte[] { message.Data[0x34], message.Data[0x35] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x36], Conversion.ToUShort(new byte[] { message.Data[0x37], message.Data[0x38] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x39], Conversion.ToUShort(new byte[] { message.Data[0x3A], message.Data[0x3B] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x3C], Conversion.ToUShort(new byte[] { message.Data[0x3D], message.Data[0x3E] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x3F], Conversion.ToUShort(new byte[] { message.Data[0x40], message.Data[0x41] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x42], Conversion.ToUShort(new byte[] { message.Data[0x43], message.Data[0x44] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x45], Conversion.ToUShort(new byte[] { message.Data[0x46], message.Data[0x47] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x48], Conversion.ToUShort(new byte[] { message.Data[0x49], message.Data[0x4A] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x4B], Conversion.ToUShort(new byte[] { message.Data[0x4C], message.Data[0x4D] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x4E], Conversion.ToUShort(new byte[] { message.Data[0x4F], message.Data[0x50] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x51], Conversion.ToUShort(new byte[] { message.Data[0x52], message.Data[0x53] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x54], Conversion.ToUShort(new byte[] { message.Data[0x55], message.Data[0x56] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x57], Conversion.ToUShort(new byte[] { message.Data[0x58], message.Data[0x59] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x5A], Conversion.ToUShort(new byte[] { message.Data[0x5B], message.Data[0x5C] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x5D], Conversion.ToUShort(new byte[] { message.Data[0x5E], message.Data[0x5F] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x60], Conversion.ToUShort(new byte[] { message.Data[0x61], message.Data[0x62] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x63], Conversion.ToUShort(new byte[] { message.Data[0x64], message.Data[0x65] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[0x66], Conversion.ToUShort(new byte[] { message.Data[0x67], message.Data[0x68] }));

        // Get factory packaged TC for coolest point
        ushort tcpFactoryCool = Conversion.ToUShort(new byte[] { message.Data[0x20], message.Data[0x21] });
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(tcpFactoryCool);

        // Get factory packaged TC for warmest point
        ushort tcpfactoryWarm = Conversion.ToUShort(new byte[] { message.Data[0x22], message.Data[0x23] });
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(tcpfactoryWarm);

        // Get System Failure TC setting
        ushort systemFailureTc = Conversion.ToUShort(new byte[] { message.Data[0x24], message.Data[0x25] });
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(systemFailureTc);
    }

    /// <summary>
    /// Processes a returned message contaning the Tc offset from Memory Bank 111
    /// </summary>
    /// <param name="message">The message returned</param>
    protected override void StoreTcOffset(CommunicationMessage message)
    {
        // Tc offset values is 2's compliment
        short tempOfffset = Conversion.ToShort(new byte[] { message.Data[0x00], message.Data[0x01] });
        // TcOffset is not among the tables cleared in ReadTunableWhiteData, so each call here adds
        // another row.
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(tempOfffset);
    }

    /// <summary>
    /// Processes a returned message contaning values from Memory Bank 112
    /// </summary>
    /// <param name="message">The message returned</param>
    protected override void ProcessFlexTuneProperties(CommunicationMessage message)
    {
        byte type = message.Data[0x00];
        // Type 0x11 in the header means flex tune data follows, so a second one-byte read at
        // offset 0x11 is chained. The row is added when that read returns.
        if (type == 0x11)
        {
            ReadMemoryBank(112, 0x11, 0x01, AddFlexTuneRow, message.Node);
        }
        else
        {
            // Any other type still adds a single 0 row. This way the table always ends with one
            // row after a header read.
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(0);
        }
    }

    /// <summary>
    /// Processes a returned message contaning values from Memory Bank 112
    /// </summary>
    /// <param name="message">The message returned</param>
    protected override void AddFlexTuneRow(CommunicationMessage message)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[0x00]);
    }
    #endregion
    #endregion
}
