/*
 * Reads and writes tunable-white settings on a networked device through the memory bank read and
 * write calls inherited from DeviceFeatureBase. Decoded values are stored as rows in FeatureData
 * tables keyed by FeatureSet.TunableWhite entries. Read entry points empty the affected tables at
 * once, then queue the bank read with a Pending status, so the parse callbacks that run later add
 * to empty tables. The flex tune path can first read a header byte, which decides whether a second
 * byte is read or 0 is recorded. Bank writes are wrapped in an unlock, write, lock sequence.
 */
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

internal partial class TunableWhiteFeatures : DeviceFeatureBase {
   public TunableWhiteFeatures(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    
    /// <summary>
    /// Returns a list of memory banks that will be used on this device
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
            // Both entries are passed through ProtocolCodes.qu and cast to ushort. A new list is
            // built on each call, so a caller can change it without affecting later calls.
            return new List<ushort>() { (ushort)ProtocolCodes.qu(110), (ushort)ProtocolCodes.qu(111) };
    }
    #region Reading functions
    /// <summary>
    /// Reads the configuration defining variable values: TC points, LANRALIN curves, lumen values etc.
    /// </summary>
    internal override void readConfigurationValues(NetworkLayout.NetworkNode node) {
        // Every table that ParseFeatureMessage fills is emptied here before the read is queued.
        // Without this, a repeated read would add a second row to each table and push DutyCycles
        // past 21 rows. TcOffset is left untouched because ParseTcOffset fills it through
        // readSpecialValues.
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
            FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
            FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
            FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
            FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
            FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
            FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
            FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
            FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
            FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
            FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
            FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
            FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
            FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
            FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
            FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
            FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
            FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();

        // Only the bank read is deferred through QueueAction, tagged with the Values feature and
        // Pending status for this node. The clearing above has already run by the time the queued
        // read executes.
        QueueAction(() => {
            ReadBank110Values(node);
        }, FeatureSet.TunableWhite.Values, ReadWriteStatus.Pending, node);
    }
    
    /// <summary>
    /// Reads the flex tune properties
    /// </summary>
    internal override void RefreshFlexTune(NetworkLayout.NetworkNode node) {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        
        // Goes through the header read, so Callback_ReadUnlockCode decides whether the flex byte
        // is fetched or 0 is stored.
        QueueAction(() => {
            ReadBank112Header(node);
        }, FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.Pending, node);
    }
    /// <summary>
    /// Clears the stored values and reads the flex tune properties again
    /// </summary>
    internal override void ReloadFlexTune(NetworkLayout.NetworkNode node) {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => {
            // Unlike RefreshFlexTune, this skips the header check and reads the flex byte
            // directly.
            ReadBank112Flex(node);
        }, FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.Pending, node);
    }
    protected override void ReadBank112Header(NetworkLayout.NetworkNode node) {
        // Reads one byte at offset 0, and Callback_ReadUnlockCode receives the response.
        ReadMemoryBank((ushort)ProtocolCodes.qu(112), (byte)0, (byte)1, Callback_ReadUnlockCode, node);
    }
    protected override void ReadBank112Flex(NetworkLayout.NetworkNode node) {
        // Reads one byte at offset qu(17). This is the same read that Callback_ReadUnlockCode
        // issues after its header check.
        ReadMemoryBank((ushort)ProtocolCodes.qu(112), (byte)ProtocolCodes.qu(17), (byte)1, ParseFlexTuneMessage, node);
    }
    protected override void ReadBank110Values(NetworkLayout.NetworkNode node) {
        // Starts at offset qu(12) with length qu(10). WriteConfigSettings writes from the same
        // start offset.
        ReadMemoryBank((ushort)ProtocolCodes.qu(110), (byte)ProtocolCodes.qu(12), (byte)ProtocolCodes.qu(10), ParseFeatureMessage, node);
    }
    /// <summary>
    /// Reads the TC offset
    /// </summary>
    protected override void readSpecialValues(NetworkLayout.NetworkNode node) {
        // Reads two bytes, which ParseTcOffset combines into one signed value.
        ReadMemoryBank((ushort)ProtocolCodes.qu(111), (byte)ProtocolCodes.qu(12), (byte)2, ParseTcOffset, node);
    }
    #endregion
    #region write functions
    /// <summary>
    /// Writes values to the memory bank
    /// </summary>
    protected override void WriteConfigSettings(byte[] values, NetworkLayout.NetworkNode node) {
        // The write is bracketed by unlocking and locking the same bank, so the bank ends up
        // locked again. The data starts at the same offset qu(12) that ReadBank110Values reads
        // from.
        UnlockMemoryBank((ushort)ProtocolCodes.qu(110), node);
        WriteMemoryBank((ushort)ProtocolCodes.qu(110), (byte)ProtocolCodes.qu(12), values, node);
        LockMemoryBank((ushort)ProtocolCodes.qu(110), node);
    }
    /// <summary>
    /// Writes values to the memory bank
    /// </summary>
    protected override void WriteBank111(byte[] values, NetworkLayout.NetworkNode node) {
        // Same unlock, write, lock bracket as WriteConfigSettings. The start offset qu(12) matches
        // the one readSpecialValues reads from.
        UnlockMemoryBank((ushort)ProtocolCodes.qu(111), node);
        WriteMemoryBank((ushort)ProtocolCodes.qu(111), (byte)ProtocolCodes.qu(12), values, node);
        LockMemoryBank((ushort)ProtocolCodes.qu(111), node);
    }
    #endregion
    #region Callback functions
    /// <summary>
    /// Parses the responses from the read configuration values function
    /// </summary>
    protected override void ParseFeatureMessage(CommLayerInterface.CommunicationMessage message) {
        // Decodes one response into one row per table, plus 21 rows in DutyCycles. Byte 0 is the
        // configuration method, and most other values are two consecutive bytes joined by
        // Conversion.ToUShort. A response shorter than the highest index used throws
        // IndexOutOfRangeException, and rows added earlier in this method stay stored.
        byte method = message.Data[0];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(method);

        // cool cx
        ushort idx = Utility.Conversion.ToUShort(new byte[] { message.Data[1], message.Data[2] });
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(idx);

        // cool cy
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(11)], message.Data[ProtocolCodes.qu(12)] });
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(idx);

        // tc physical coolest
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(13)], message.Data[ProtocolCodes.qu(14)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(idx);

        // cool lumen
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(15)], message.Data[ProtocolCodes.qu(16)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(idx);

        // cool current
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(17)], message.Data[ProtocolCodes.qu(18)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(idx);

        // warm cx
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(19)], message.Data[ProtocolCodes.qu(20)] });
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(idx);

        // warm cy
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(21)], message.Data[ProtocolCodes.qu(22)] });
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(idx);

        // tc physical warmest
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(23)], message.Data[ProtocolCodes.qu(24)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(idx);

        // warm lumen
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(25)], message.Data[ProtocolCodes.qu(26)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(idx);

        // warm current
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(27)], message.Data[ProtocolCodes.qu(28)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(idx);

        // lumen value
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[ProtocolCodes.qu(29)]);

        // power on Tc
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(30)], message.Data[ProtocolCodes.qu(31)] });
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(idx);

        // cool lanralin
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(38)], message.Data[ProtocolCodes.qu(39)] });
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(idx);

        // warm lanralin
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(40)], message.Data[ProtocolCodes.qu(41)] });
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(idx);

        // Each pass reads the byte at qu(i) and the pair at qu(i+1) and qu(i+2), and adds them as
        // one two-column row. i takes the values 42, 45, up to 102, giving (102 - 42) / 3 + 1 = 21
        // passes in index order.
        for (int i = 42; i <= 102; i += 3) // 21 duty cycle rows
        {
            idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(i + 1)], message.Data[ProtocolCodes.qu(i + 2)] });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[ProtocolCodes.qu(i)], idx);
        }

        // tc coolest
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(32)], message.Data[ProtocolCodes.qu(33)] });
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(idx);

        // tc warmest
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(34)], message.Data[ProtocolCodes.qu(35)] });
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(idx);

        // system failure Tc
        idx = Utility.Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(36)], message.Data[ProtocolCodes.qu(37)] });
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(idx);
    }
    /// <summary>
    /// Callback for reading the flex tune properties
    /// </summary>
    protected override void ParseFlexTuneMessage(CommLayerInterface.CommunicationMessage message) {
        // Stores the single byte as the only row the flex read adds.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[0]);
    }
    /// <summary>
    /// Stores the TC offset read from the device
    /// </summary>
    protected override void ParseTcOffset(CommLayerInterface.CommunicationMessage message) {
        // ToShort is used rather than ToUShort, so the offset can be negative, unlike the other
        // values.
        short Offset = Utility.Conversion.ToShort(new byte[] { message.Data[0], message.Data[1] });

        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(Offset);
    }
    #endregion
    #region Read callbacks
    protected override void Callback_ReadUnlockCode(CommLayerInterface.CommunicationMessage message) {
        byte bank = message.Data[0];
        // When the header byte equals qu(17), a second one-byte read at offset qu(17) follows and
        // ParseFlexTuneMessage adds the row. message.Node is used because the callback receives no
        // node argument.
        if (bank == ProtocolCodes.qu(17)) {
            ReadMemoryBank((ushort)ProtocolCodes.qu(112), (byte)ProtocolCodes.qu(17), (byte)1, ParseFlexTuneMessage, message.Node);
        } else {
            // With no matching header, 0 is stored directly. Either branch leaves
            // FlexTuneProperties with exactly one row after RefreshFlexTune.
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(0);
        }
    }
    #endregion
}
