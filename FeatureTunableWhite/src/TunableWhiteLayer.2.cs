using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using static Utility.FeatureSet.TunableWhite;

internal class TunableWhiteLayer : MemoryLayer
{
    public TunableWhiteLayer(ICommunicationManager commManager) : base(commManager)
    {
    }

    #region properties

    /// <summary>
    /// Specifies the memory banks used by this feature
    /// </summary>
    /// <returns>List<ushort>.  This specifies all the memory banks this feature uses</ushort></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only the calibration and duty-cycle banks are listed, even though the band-A/flex-tune
        // bank is also read here.
        List<ushort> memoryBanks = new List<ushort> {(ushort) CommandCodes.qu(110), (ushort) CommandCodes.qu(111)};
        return memoryBanks;
    }

    #endregion


    #region methods

    /// <summary>
    /// Clear the tunable white configuration data and queue a read of the calibration bank
    /// </summary>
    internal override void ReadFeatureElementData(NetworkNode node)
    {
        FeatureData[WarmX].Clear();
        FeatureData[SystemFailureTc].Clear();
        FeatureData[PowerOnTc].Clear();
        FeatureData[WarmRatedLm].Clear();
        FeatureData[TcPhysicalWarmest].Clear();
        FeatureData[CoolY].Clear();
        FeatureData[CoolLANRALIN].Clear();
        FeatureData[ConfigurationMethod].Clear();
        FeatureData[TcCoolest].Clear();
        FeatureData[TcWarmest].Clear();
        FeatureData[WarmY].Clear();
        FeatureData[TcPhysicalCoolest].Clear();
        FeatureData[CoolRatedCurrent].Clear();
        FeatureData[CoolRatedLm].Clear();
        FeatureData[WarmLANRALIN].Clear();
        FeatureData[WarmRatedCurrent].Clear();
        FeatureData[CoolX].Clear();
        FeatureData[LightOutputOverTc].Clear();
        FeatureData[DutyCycles].Clear();
        // Every table is cleared before the read is queued, so each response leaves exactly one
        // row per value and a fixed set of duty-cycle rows. If a table is left out of this list,
        // rows from earlier reads pile up in it.
        QueueAction(() => ReadCalibrationBank(node), Values, ReadWriteStatus.NoError, node);
    }


    /// <summary>
    /// Read CCT (Band A)
    /// </summary>
    protected override void ReadPrimaryParameters(NetworkNode node)
    {
        // Only one byte of band A is read; ProcessCct decides from it whether a further read is
        // needed.
        ReadMemoryBank((ushort) CommandCodes.qu(112), 0x00, 0x01, ProcessCct, node);
    }

    /// <summary>
    /// Read the Flex Tuning value
    /// </summary>
    /// <param name="node">The device to target</param>
    protected override void ReadSecondaryParameters(NetworkNode node)
    {
        ReadMemoryBank((ushort) CommandCodes.qu(112), (byte) CommandCodes.qu(17), 0x01, ParseFlexTuneValue, node);
    }

    /// <summary>
    /// Read the calibration memory bank
    /// </summary>
    /// <param name="node">The device to target</param>
    protected override void ReadCalibrationBank(NetworkNode node)
    {
        // The reply is handed to ft, not to ParseTuningResponse; the configuration tables are only
        // filled if ft routes there.
        ReadMemoryBank((ushort) CommandCodes.qu(110), (byte) CommandCodes.qu(12), (byte) CommandCodes.qu(10), ParseTuningResponse, node);
    }

    /// <summary>
    /// Read Flex Tuning Properties
    /// </summary>
    /// <param name="node"></param>
    internal override void ClearFlexTuneData(NetworkNode node)
    {
        FeatureData[FlexTuneProperties].Clear();
        QueueAction(() => ReadPrimaryParameters(node), FlexTuneProperties, ReadWriteStatus.NoError, node);
    }

    /// <summary>
    /// Queue a read of the Flex Tuning value
    /// </summary>
    /// <param name="node">The device to target</param>
    internal override void RequeryFlexTuneData(NetworkNode node)
    {
        // This re-reads just the flex-tune value, clearing the table first, so each call leaves
        // one row in FlexTuneProperties.
        FeatureData[FlexTuneProperties].Clear();
        QueueAction(() => ReadSecondaryParameters(node), FlexTuneProperties, ReadWriteStatus.NoError, node);
    }

    /// <summary>
    /// Read the Tc Offset
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadTcOffset(NetworkNode node)
    {
        ReadMemoryBank((ushort) CommandCodes.qu(111), (byte) CommandCodes.qu(12), 0x02, ParseTcOffset, node);
    }

    /// <summary>
    /// Write the calibration memory bank, unlocking it before and locking it after
    /// </summary>
    /// <param name="values">Values to write</param>
    /// <param name="node">The device to target</param>
    protected override void WriteCalibrationBank(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock go to the same bank in this order. If the lock is dropped, the
        // bank stays writable; if the unlock is dropped, the write is issued against a locked
        // bank.
        UnlockMemoryBank((ushort) CommandCodes.qu(110), node);
        WriteMemoryBank((ushort) CommandCodes.qu(110), (byte) CommandCodes.qu(12), values, node);
        LockMemoryBank((ushort) CommandCodes.qu(110), node);
    }

    /// <summary>
    /// Write the duty cycle memory bank, unlocking it before and locking it after
    /// </summary>
    /// <param name="values">Values to write</param>
    /// <param name="node">The device to target</param>
    protected override void WriteDutyCycleBank(byte[] values, NetworkNode node)
    {
        // The same unlock, write, lock order as the calibration bank, applied to the duty-cycle
        // bank; keep the three bank codes identical.
        UnlockMemoryBank((ushort) CommandCodes.qu(111), node);
        // The write starts at the same offset used by ReadTcOffset on this bank, so the TC offset
        // lives at the start of the written block.
        WriteMemoryBank((ushort) CommandCodes.qu(111), (byte) CommandCodes.qu(12), values, node);
        LockMemoryBank((ushort) CommandCodes.qu(111), node);
    }


    /// <summary>
    /// Process tunable white configuration data
    /// </summary>
    /// <param name="message">The message containing the response from the device</param>
    protected override void ParseTuningResponse(CommunicationMessage message)
    {
        /* CONFIGURATION METHOD SELECTOR */
        byte configurationMethodSelectorValue = message.Data[0x00];
        // Each table receives one row per calibration read; consumers rely on
        // ReadFeatureElementData having cleared them first.
        FeatureData[ConfigurationMethod].Rows.Add(configurationMethodSelectorValue);

        /* TC PHYSICAL WARMEST */
        byte[] tWarm = {message.Data[CommandCodes.qu(23)], message.Data[CommandCodes.qu(24)]};
        // Two response bytes form each 16-bit field; their order is decided by
        // Conversion.ToUShort, so the index pairs must stay in the order shown.
        var tWarmest = Conversion.ToUShort(tWarm);
        FeatureData[TcPhysicalWarmest].Rows.Add(tWarmest);

        /* TC COOLEST */
        byte[] cCool = { message.Data[CommandCodes.qu(32)], message.Data[CommandCodes.qu(33)] };
        var cCoolest = Conversion.ToUShort(cCool);
        FeatureData[TcCoolest].Rows.Add(cCoolest);

        /* TC WARMEST */
        byte[] dWarm = { message.Data[CommandCodes.qu(34)], message.Data[CommandCodes.qu(35)] };
        var dWarmest = Conversion.ToUShort(dWarm);
        FeatureData[TcWarmest].Rows.Add(dWarmest); 

        /* TC PHYSICAL COOLEST */
        byte[] dCool = { message.Data[CommandCodes.qu(13)], message.Data[CommandCodes.qu(14)] };
        var dCoolest = Conversion.ToUShort(dCool);
        FeatureData[TcPhysicalCoolest].Rows.Add(dCoolest);

        /* X COORDINATE AT COOLEST CHANNEL */
        byte[] x = {message.Data[0x01], message.Data[0x02]};
        var coolX = Conversion.ToUShort(x);
        FeatureData[CoolX].Rows.Add(coolX);

        /* Y COORDINATE AT COOLEST CHANNEL */
        byte[] cY = {message.Data[CommandCodes.qu(11)], message.Data[CommandCodes.qu(12)]};
        var coolY = Conversion.ToUShort(cY);
        FeatureData[CoolY].Rows.Add(coolY);

        /* X COORDINATE AT WARMEST CHANNEL */
        byte[] wX = {message.Data[CommandCodes.qu(19)], message.Data[CommandCodes.qu(20)]};
        var warmX = Conversion.ToUShort(wX);
        FeatureData[WarmX].Rows.Add(warmX);

        /* Y COORDINATE AT WARMEST CHANNEL */
        byte[] wY = {message.Data[CommandCodes.qu(21)], message.Data[CommandCodes.qu(22)]};
        var warmY = Conversion.ToUShort(wY);
        FeatureData[WarmY].Rows.Add(warmY);

        /* RATED CURRENT AT COOLEST */
        byte[] cRatedCurrent = {message.Data[CommandCodes.qu(17)], message.Data[CommandCodes.qu(18)]};
        var coolerCurrentRated = Conversion.ToUShort(cRatedCurrent);
        FeatureData[CoolRatedCurrent].Rows.Add(coolerCurrentRated);

        /* LOL AT COOLEST RATED CURRENT */
        byte[] cLol = {message.Data[CommandCodes.qu(15)], message.Data[CommandCodes.qu(16)]};
        var coolerLightOutputLmRated = Conversion.ToUShort(cLol);
        FeatureData[CoolRatedLm].Rows.Add(coolerLightOutputLmRated);

        /* RATED CURRENT AT WARMEST */
        byte[] wRatedCurrent = { message.Data[CommandCodes.qu(27)], message.Data[CommandCodes.qu(28)] };
        // This pair is stored as WarmRatedCurrent despite the local name; the table key is what
        // consumers see.
        var warmerLightOutput = Conversion.ToUShort(wRatedCurrent);
        FeatureData[WarmRatedCurrent].Rows.Add(warmerLightOutput);

        /* LOL AT WARMEST RATED CURRENT */
        byte[] wLol = {message.Data[CommandCodes.qu(25)], message.Data[CommandCodes.qu(26)]};
        var warmRatedLm = Conversion.ToUShort(wLol);
        FeatureData[WarmRatedLm].Rows.Add(warmRatedLm);

        /* TC WARMEST POWER ON*/
        byte[] tPowerOn = { message.Data[CommandCodes.qu(30)], message.Data[CommandCodes.qu(31)] };
        var tPower = Conversion.ToUShort(tPowerOn);
        FeatureData[PowerOnTc].Rows.Add(tPower);

        /* TC WARMEST SYSTEM FAILURE */
        byte[] tFailure = { message.Data[CommandCodes.qu(36)], message.Data[CommandCodes.qu(37)] };
        var tFail = Conversion.ToUShort(tFailure);
        FeatureData[SystemFailureTc].Rows.Add(tFail);

        /* LIGHT OUTPUT OVER TC */
        FeatureData[LightOutputOverTc].Rows.Add(message.Data[CommandCodes.qu(29)]);

        /* LANRALIN AT COOLEST */
        byte[] cLanralin = { message.Data[CommandCodes.qu(38)], message.Data[CommandCodes.qu(39)] };
        var coolLanralin = Conversion.ToUShort(cLanralin);
        FeatureData[CoolLANRALIN].Rows.Add(coolLanralin);

        /* LANRALIN AT WARMEST */
        byte[] wLanralin = { message.Data[CommandCodes.qu(40)], message.Data[CommandCodes.qu(41)] };
        var warmLanralin = Conversion.ToUShort(wLanralin);
        FeatureData[WarmLANRALIN].Rows.Add(warmLanralin);

        /* DUTY CYCLES */
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(42)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(43)], message.Data[CommandCodes.qu(44)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(45)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(46)], message.Data[CommandCodes.qu(47)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(48)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(49)], message.Data[CommandCodes.qu(50)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(51)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(52)], message.Data[CommandCodes.qu(53)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(54)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(55)], message.Data[CommandCodes.qu(56)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(57)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(58)], message.Data[CommandCodes.qu(59)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(60)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(61)], message.Data[CommandCodes.qu(62)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(63)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(64)], message.Data[CommandCodes.qu(65)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(66)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(67)], message.Data[CommandCodes.qu(68)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(69)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(70)], message.Data[CommandCodes.qu(71)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(72)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(73)], message.Data[CommandCodes.qu(74)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(75)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(76)], message.Data[CommandCodes.qu(77)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(78)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(79)], message.Data[CommandCodes.qu(80)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(81)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(82)], message.Data[CommandCodes.qu(83)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(84)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(85)], message.Data[CommandCodes.qu(86)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(87)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(88)], message.Data[CommandCodes.qu(89)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(90)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(91)], message.Data[CommandCodes.qu(92)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(93)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(94)], message.Data[CommandCodes.qu(95)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(96)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(97)], message.Data[CommandCodes.qu(98)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(99)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(100)], message.Data[CommandCodes.qu(101)]}));
        FeatureData[DutyCycles].Rows.Add(message.Data[CommandCodes.qu(102)],
            Conversion.ToUShort(new[] {message.Data[CommandCodes.qu(103)], message.Data[CommandCodes.qu(104)]}));
    }

    /// <summary>
    /// Process TC offset data
    /// </summary>
    /// <param name="message">Message data from device</param>
    protected override void ParseTcOffset(CommunicationMessage message)
    {
        // The TC offset is decoded as a signed 16-bit value, unlike the unsigned fields of the
        // calibration bank, so negative offsets survive.
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(Conversion.ToShort(new[] {message.Data[0x00], message.Data[0x01]}));
    }

    /// <summary>
    /// Process Cct (Band A) data
    /// </summary>
    /// <param name="message">Message data from device</param>
    protected override void ProcessCct(CommunicationMessage message)
    {
        // The first byte of band A decides whether a flex-tune value exists. This is checked
        // against the same code used as the flex-tune offset in ReadSecondaryParameters.
        var tag = message.Data[0x00];

        // The second read goes to the node carried on the response, not a captured parameter, so
        // the callback needs nothing beyond the message.
        if (tag == CommandCodes.qu(17))
	        ReadMemoryBank((ushort) CommandCodes.qu(112), (byte) CommandCodes.qu(17), 0x01, ParseFlexTuneValue, message.Node);
        else FeatureData[FlexTuneProperties].Rows.Add(0);
    }

    /// <summary>
    /// Process Flex Tuning Properties
    /// </summary>
    /// <param name="message">Message data from device</param>
    protected override void ParseFlexTuneValue(CommunicationMessage message)
    {
        FeatureData[FlexTuneProperties].Rows.Add(message.Data[0x00]);
    }

    #endregion
}
