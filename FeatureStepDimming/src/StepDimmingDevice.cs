/*
 * Reads and writes a node's step-dimming feature through a single memory bank, using memory-bank
 * helpers inherited from FeatureDeviceBase. Each read request names a callback that gets the reply
 * message and adds the decoded bytes as rows to the matching FeatureData tables. Each write
 * unlocks the bank, writes a byte block at an offset and then locks the bank again.
 */
using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;
using Utility;

internal class StepDimmingDevice : FeatureDeviceBase
{
    public StepDimmingDevice(ICommunicationManager commManager) : base(commManager)
    { }

    /// <summary>
    /// Reports the one bank this device uses, the same bank that every read and write below
    /// addresses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantSource.lq(4) };
    }

    protected override void ReadEnabledState(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.lq(4), (byte)ConstantSource.lq(3), (byte)ConstantSource.lq(1), OnEnabledStateRead, node);
    }

    /// <summary>
    /// Encodes the flag as one byte and writes it between the unlock and lock calls, so the bank
    /// ends up locked again.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkLayout.NetworkNode node)
    {
        ushort bank = (ushort)ConstantSource.lq(4);
        byte enabledValue = (byte)(enabled ? ConstantSource.lq(1) : ConstantSource.lq(0));

        UnlockMemoryBank(bank, node);

        byte[] data = new byte[ConstantSource.lq(1)];
        data[ConstantSource.lq(0)] = enabledValue;
        WriteMemoryBank(bank, (byte)ConstantSource.lq(3), data, node);

        LockMemoryBank(bank, node);
    }

    protected override void ReadDimmingMode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.lq(4), (byte)ConstantSource.lq(5), (byte)ConstantSource.lq(3), OnDimmingSettingsRead, node);
    }

    /// <summary>
    /// Packs the four values in the same index order that OnDimmingSettingsRead decodes, so written
    /// fields read back under the same keys. The Dictionary indexer throws KeyNotFoundException if
    /// any of the four keys is absent from values.
    /// </summary>
    protected override void WriteFeatureValues(Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        byte[] newSchemaValues = new byte[ConstantSource.lq(3)];
        newSchemaValues[ConstantSource.lq(0)] = values[FeatureSet.StepDimming.Mode];
        newSchemaValues[ConstantSource.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        newSchemaValues[ConstantSource.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        newSchemaValues[ConstantSource.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        ushort bank = (ushort)ConstantSource.lq(4);

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConstantSource.lq(5), newSchemaValues, node);
        LockMemoryBank(bank, node);
    }

    private void OnEnabledStateRead(CommunicationMessage message)
    {
        // Any byte at or above lq(1) becomes true. The setter writes lq(1) for true and lq(0) for
        // false, so a written flag reads back unchanged.
        FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(message.Data[ConstantSource.lq(0)] >= ConstantSource.lq(1));
    }

    private void OnDimmingSettingsRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[ConstantSource.lq(0)]);
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(1)]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(2)]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(6)]);
    }
}
