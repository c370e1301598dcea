using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;

using Utility;


/**
 * This script reads and writes the step_dimming features from the special feature memory bank.
 *The following 4 features read and write from that memory bank.

1. Step_Dimming_Mode 
2. Bi_Level_Active_Dim_Level
3. Tri_Level_Line_1_Active_Dim_Level
4. Tri_Level_Line_2_Active_Dim_Level.

**/

internal class StepDimmingFeature : MemoryBankFeatureBase
{
    public StepDimmingFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // Every read and write in this feature goes to this single bank, so it is the only one
        // reported.
        return new List<ushort>() { (ushort)ConstantLookup.lq(4) };
    }
    /// <summary>
    /// This command triggers to query the device attribute for the step dimming mode.
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadEnabledState(NetworkNode node)
    {
        // Reads at the same offset WriteEnabledState writes to, so the value read back is the one
        // last written there. The reply is handled by OnEnabledStateRead.
        ReadMemoryBank((ushort)ConstantLookup.lq(4), (byte)ConstantLookup.lq(3), (byte)ConstantLookup.lq(1), OnEnabledStateRead, node);

    }
    /// <summary>
    /// This method enables or disables the step dimming mode on the device.
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        bool isStepDimmingMode = enabled;
        byte StepDimmingModeCode;
        // The flag is stored as a one-byte code; OnEnabledStateRead maps it back to a bool with a
        // greater-or-equal test against the same enabled code.
        if (isStepDimmingMode == true) StepDimmingModeCode = (byte)ConstantLookup.lq(1);
        else StepDimmingModeCode = (byte)ConstantLookup.lq(0);

        //The below code will open the memory bank for writing any value by unlocking priviliges
        UnlockMemoryBank((ushort)ConstantLookup.lq(4), node);

        //The below code will write the device to step dimming mode.
        byte[] modeBytes = new byte[ConstantLookup.lq(1)];
        // The buffer holds only the mode code, so the write touches a single byte.
        modeBytes[ConstantLookup.lq(0)] = StepDimmingModeCode;
        WriteMemoryBank((ushort)ConstantLookup.lq(4), (byte)ConstantLookup.lq(3), modeBytes, node);

        //The below code will close the memory bank
        LockMemoryBank((ushort)ConstantLookup.lq(4), node);
    }

    
    protected override void ReadMode(NetworkNode node)
    {
        // Uses the same offset and length as the buffer in WriteDimmingValues, so one read returns
        // the whole dimming block. The reply is handled by OnDimmingValuesRead.
        ReadMemoryBank((ushort)ConstantLookup.lq(4), (byte)ConstantLookup.lq(5), (byte)ConstantLookup.lq(3), OnDimmingValuesRead, node);
    }
    protected override void WriteDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        //The below code will initialize the size of the byte array that will
        //written in memory banks.
        
        byte[] byteValue = new byte[ConstantLookup.lq(3)];
        // values must hold all four keys, or the indexer throws KeyNotFoundException. That happens
        // before the bank is unlocked, so nothing is written.
        byteValue[ConstantLookup.lq(0)] = values[FeatureSet.StepDimming.Mode];
        byteValue[ConstantLookup.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        byteValue[ConstantLookup.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        byteValue[ConstantLookup.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];
        
        // The write must sit between unlock and lock so the bank is left locked afterwards.
        UnlockMemoryBank((ushort)ConstantLookup.lq(4), node);
        
        WriteMemoryBank((ushort)ConstantLookup.lq(4), (byte)ConstantLookup.lq(5), byteValue, node);
        
        LockMemoryBank((ushort)ConstantLookup.lq(4), node);
    }
    /// <summary>
    /// Refreshing the controls according the data read from the memory banks.
    /// </summary>
    /// <param name="message"></param>
    private void OnEnabledStateRead(CommunicationMessage message)
    {
        //The below code will fill the controls,the value read from the device.
        FeatureData[Utility.FeatureSet.StepDimming.Enabled].Rows.Add(message.Data[ConstantLookup.lq(0)] >= ConstantLookup.lq(1));
    }
    /// <summary>
    /// Refreshing the controls according the data read from the memory banks.
    /// </summary>
    /// <param name="message"></param>
    private void OnDimmingValuesRead(CommunicationMessage message)
    {
        //The below code will fill the controls,the value read from the device.
        FeatureData[Utility.FeatureSet.StepDimming.Mode].Rows.Add(message.Data[ConstantLookup.lq(0)]);
        // Byte positions mirror the layout built in WriteDimmingValues; change both together.
        FeatureData[Utility.FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[ConstantLookup.lq(1)]);
        FeatureData[Utility.FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[ConstantLookup.lq(2)]);
        FeatureData[Utility.FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[ConstantLookup.lq(6)]);

    }
}
