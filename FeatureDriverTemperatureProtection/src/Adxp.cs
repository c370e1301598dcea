/*
 * Two drivers read and write a node's driver temperature protection settings through memory bank
 * messages. Reads pass a callback that parses the reply bytes and adds each value as a row to the
 * FeatureData table for that setting. Writes unlock the bank, write a byte array at a fixed
 * address and lock the bank again. The second class derives from the first but overrides every
 * protocol method to use different banks, offsets and lengths, and it also reads temperature
 * limits from a third bank.
 */
using System.Collections.Generic;

using CommLayerInterface;

using CommLayer;

using Utility;

using NetworkLayout;

/// <summary>
/// Keeps every setting in BankNWK: the on/off flag at one address and the dimming block at another.
/// </summary>
internal class DriverTemperatureProtectionBank6 : FeatureDriverAdxp_N {
    internal DriverTemperatureProtectionBank6(ICommunicationManager manager) : base(manager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { InterfaceMessageFields.BankNWK };

    protected override void ReadEnabled(NetworkNode node) {

        // Reads a single byte; the callback turns it into the Enabled row.
        ReadMemoryBank(InterfaceMessageFields.BankNWK, InterfaceMessageFields.AddressNWK_BaiDTP_DTPO, 1, message => Evaluate_Enabled_Nwk_Get(message), node);
    }

    protected override void Enable_Nwk_Write(bool enabled, NetworkNode node) {

        // The write is placed between unlock and lock, so the bank is left locked when the method
        // returns.
        UnlockMemoryBank(InterfaceMessageFields.BankNWK, node);
        // True maps to StateOfFeature_ON and false to StateOfFeature_OFF; the result is the one
        // byte written.
        var value = (byte)(enabled ? InterfaceMessageFields.StateOfFeature_ON : InterfaceMessageFields.StateOfFeature_OFF);

        WriteMemoryBank(InterfaceMessageFields.BankNWK, InterfaceMessageFields.AddressNWK_BaiDTP_DTPO, new byte[] { value }, node);

        LockMemoryBank(InterfaceMessageFields.BankNWK, node);
    }

    protected override void ReadDimLevel(NetworkNode node) {

        // Reads _73_83 bytes, the same length that WriteThresholds builds, so read and write
        // offsets refer to the same block.
        ReadMemoryBank(InterfaceMessageFields.BankNWK, InterfaceMessageFields.AddressNWK_BaiDTP_DTP_73, InterfaceMessageFields._73_83, message => Evaluate_Dimming_Onset_Temperature_Nwk_Get(message), node);
    }

    /// <summary>
    /// Left empty, so this bank adds no TMax rows.
    /// </summary>
    protected override void ReadThresholds(NetworkNode node) { }

    protected override void WriteThresholds(Dictionary<string, byte> values, NetworkNode node) {
        // Slots that are never assigned stay zero, so every write overwrites them with zero.
        var bankValue = new byte[InterfaceMessageFields._73_83];

        // The scenario-named constants are used only as offsets. The four values go to Value_Zero,
        // AddressScenario_00_ElState, AddressScenario_05 and AddressScenario_09, the same indices
        // the parser reads. A missing dictionary key throws KeyNotFoundException.
        bankValue[InterfaceMessageFields.Value_Zero] = values[FeatureSet.DriverTemperatureProtection.DimLevel];    //Dimming Level 
        bankValue[InterfaceMessageFields.AddressScenario_01_CmdOn] = (byte)InterfaceMessageFields.Value_Zero;
        bankValue[InterfaceMessageFields.AddressScenario_00_ElState] = values[FeatureSet.DriverTemperatureProtection.StartDim];  //StartDimming 
        bankValue[InterfaceMessageFields.AddressScenario_08] = (byte)InterfaceMessageFields.Value_Zero;
        bankValue[InterfaceMessageFields.AddressScenario_05] = values[FeatureSet.DriverTemperatureProtection.StopDim];         //StopDimming
        bankValue[InterfaceMessageFields.AddressScenario_04] = (byte)InterfaceMessageFields.Value_Zero;
        bankValue[InterfaceMessageFields.AddressScenario_09] = values[FeatureSet.DriverTemperatureProtection.ShutDown];          //ShutDown 

        UnlockMemoryBank(InterfaceMessageFields.BankNWK, node);

        WriteMemoryBank(InterfaceMessageFields.BankNWK, InterfaceMessageFields.AddressNWK_BaiDTP_DTP_73, bankValue, node);

        LockMemoryBank(InterfaceMessageFields.BankNWK, node);
    }

    #region private

    /// <summary>
    /// The flag is true only when the first byte equals _01; any other byte gives false.
    /// </summary>
    private void Evaluate_Enabled_Nwk_Get(CommunicationMessage message) => FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[InterfaceMessageFields.Value_Zero] == InterfaceMessageFields._01);

    /// <summary>
    /// Reads the same four offsets that WriteThresholds fills. A reply shorter than the highest
    /// offset throws IndexOutOfRangeException.
    /// </summary>
    private void Evaluate_Dimming_Onset_Temperature_Nwk_Get(CommunicationMessage message) {

        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[InterfaceMessageFields.Value_Zero]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[InterfaceMessageFields.AddressScenario_00_ElState]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[InterfaceMessageFields.AddressScenario_05]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[InterfaceMessageFields.AddressScenario_09]);
    }

    #endregion private
}

#region ADX3+

/// <summary>
/// Same feature stored in BankNWK2, with the dimming block at the DTP_OT address and ByteSize5_9
/// bytes long.
/// </summary>
internal class DriverTemperatureProtectionBank10 : DriverTemperatureProtectionBank6 {

    public DriverTemperatureProtectionBank10(ICommunicationManager manager) : base(manager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { InterfaceMessageFields.BankNWK2 };

    protected override void ReadEnabled(NetworkNode node) {

        ReadMemoryBank(InterfaceMessageFields.BankNWK2, InterfaceMessageFields.AddressNWK_BaiDTP_DTPO, InterfaceMessageFields._01, message => Evaluate_Enabled_Nwk_Get(message), node);
    }

    protected override void Enable_Nwk_Write(bool enabled, NetworkNode node) {

        UnlockMemoryBank(InterfaceMessageFields.BankNWK2, node);

        var value = (byte)(enabled ? InterfaceMessageFields.StateOfFeature_ON : InterfaceMessageFields.StateOfFeature_OFF);

        WriteMemoryBank(InterfaceMessageFields.BankNWK2, InterfaceMessageFields.AddressNWK_BaiDTP_DTPO, new byte[] { value }, node);

        LockMemoryBank(InterfaceMessageFields.BankNWK2, node);
    }

    protected override void ReadDimLevel(NetworkNode node) {

        // The block length matches the buffer that WriteThresholds builds for this bank.
        ReadMemoryBank(InterfaceMessageFields.BankNWK2, InterfaceMessageFields.AddressNWK_BaiDTP_DTP_OT, InterfaceMessageFields.ByteSize5_9, message => Evaluate_Dimming_Onset_Temperature_Nwk_Get(message), node);
    }

    protected override void ReadThresholds(NetworkNode node) {

        // Limits come from BankNWK21, which UsedMemoryBanks does not list. ByteSize0_10 bytes are
        // read, and the parser fills the TMax tables.
        ReadMemoryBank(InterfaceMessageFields.BankNWK21, InterfaceMessageFields.AddressNWK_BaiDTP_DTP_Conf, InterfaceMessageFields.ByteSize0_10, message => Evaluate_List_of_Configurations(message), node);
    }

    protected override void WriteThresholds(Dictionary<string, byte> values, NetworkNode node) {

        // Unassigned positions in the buffer stay zero and are written as zero.
        var bankValue = new byte[InterfaceMessageFields.ByteSize5_9];

        // Values go to _02_00_StartDim, _02_01_StopDim, _02_03_StopDim and _02_08_ShutDown. The
        // parser reads back at Value_Zero, _01, Value_3 and _02_08_ShutDown.
        bankValue[InterfaceMessageFields._02_00_StartDim] = values[FeatureSet.DriverTemperatureProtection.DimLevel];    //Dimming Level 
        bankValue[InterfaceMessageFields._02_01_StopDim] = values[FeatureSet.DriverTemperatureProtection.StartDim];     //StartDimming 
        bankValue[InterfaceMessageFields._02_03_StopDim] = values[FeatureSet.DriverTemperatureProtection.StopDim];      //StopDimming
        bankValue[InterfaceMessageFields._02_08_ShutDown] = values[FeatureSet.DriverTemperatureProtection.ShutDown];    //ShutDown 

        UnlockMemoryBank(InterfaceMessageFields.BankNWK2, node);

        WriteMemoryBank(InterfaceMessageFields.BankNWK2, InterfaceMessageFields.AddressNWK_BaiDTP_DTP_OT, bankValue, node);

        LockMemoryBank(InterfaceMessageFields.BankNWK2, node);
    }

    /// <summary>
    /// The base class's parsers are private and cannot be reached here, so this class declares its
    /// own. The lambdas above bind to these copies.
    /// </summary>
    private void Evaluate_Enabled_Nwk_Get(CommunicationMessage message) => FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[InterfaceMessageFields.Value_Zero] == InterfaceMessageFields._01);

    /// <summary>
    /// Indices follow the layout of the smaller BankNWK2 block rather than the scenario constants
    /// the base class uses.
    /// </summary>
    private void Evaluate_Dimming_Onset_Temperature_Nwk_Get(CommunicationMessage message) {

        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[InterfaceMessageFields.Value_Zero]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[InterfaceMessageFields._01]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[InterfaceMessageFields.Value_3]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[InterfaceMessageFields._02_08_ShutDown]);
    }

    private void Evaluate_List_of_Configurations(CommunicationMessage message) {

        // Only three bytes are used, at 0, _01 and Value_3; the other bytes of the block are
        // ignored.
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(message.Data[InterfaceMessageFields._01]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(message.Data[InterfaceMessageFields.Value_3]);
    }
}
#endregion ADX3+
