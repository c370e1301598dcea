/*
 * Maps a node's step dimming memory bank onto feature data tables. Reads call ReadMemoryBank with
 * a callback that copies reply bytes into FeatureData rows. Writes put WriteMemoryBank between
 * UnlockMemoryBank and LockMemoryBank. The enable state is a single mode byte. The mode read and
 * the mode write share one layout starting at Mode_Address: mode at offset 0, dim levels at
 * offsets 1, 2 and 6.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using System.Timers;

internal class StepDimmingFeature : MemoryBankFeature
{
    //------------------------------------------------------------------------------------------------------------------
    //Constructor
    public StepDimmingFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    //------------------------------------------------------------------------------------------------------------------

    //------------------------------------------------------------------------------------------------------------------
    //Get all memory banks used by feature
    public override List<UInt16> UsedMemoryBanks()
    {
        // A new list is built on each call and holds only the step dimming bank.
        List<UInt16> banks = new List<UInt16>();
        banks.Add(Definitions.STEP_DIMMING_MEMORY_BANK);
        return banks;
    }
    //------------------------------------------------------------------------------------------------------------------

    //------------------------------------------------------------------------------------------------------------------
    //Get enable status
    protected override void ReadEnabledState(NetworkNode node)
    {
        // Nothing is returned here; the enabled value is stored by ProcessMessageSetEnable when it
        // handles the reply.
        ReadMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, Convert.ToByte(DeviceLayerInterface.Definitions.Minor_Version), Convert.ToByte(DeviceLayerInterface.Definitions.Major_Version), ProcessMessageSetEnable, node); 
    }
    private void ProcessMessageSetEnable(CommunicationMessage message)
    {
        // A first byte at or above StepDimmingMode.SOFTWARE counts as enabled and lower values as
        // disabled, so a reply byte equal to SOFTWARE adds true. Each reply appends a row rather
        // than replacing one.
        FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(((message.Data[0] < Definitions.StepDimmingMode.SOFTWARE) == false));
    }
    //------------------------------------------------------------------------------------------------------------------

    //------------------------------------------------------------------------------------------------------------------
    //Set enable status
    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        byte enByte;

        //Convert from bool to byte
        if (enabled)
        {
            enByte = Definitions.StepDimmingMode.SOFTWARE;
        }
        else
        {
            enByte = Definitions.StepDimmingMode.DISABLED;
        }

        //Unlock module configuration memory bank, write enable register with requested mode, lock memory bank
        UnlockMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, node);
        // Writes one byte at the same offset ReadEnabledState reads. After SetEnabled(true), a
        // read yields true because SOFTWARE is not below itself.
        WriteMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, Convert.ToByte(DeviceLayerInterface.Definitions.Minor_Version), new byte[] { enByte }, node);
        LockMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, node);
    }

    private void ProcessMessageProgramMode(CommunicationMessage message)
    {
        FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[1]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[2]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[6]);
    }
    //------------------------------------------------------------------------------------------------------------------

    //------------------------------------------------------------------------------------------------------------------
    //Apply all configuration register values
    protected override void WriteStepDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        //Load array with register values to be written
        byte[] vals = new byte[Convert.ToByte(DeviceLayerInterface.Definitions.Minor_Version)];
        // The dictionary must hold all four keys, or indexing throws KeyNotFoundException before
        // the bank is unlocked.
        vals[0] = values[FeatureSet.StepDimming.Mode];
        vals[1] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        vals[2] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        // Needs an array of at least seven bytes. Offsets 3 to 5 keep their default zero and are
        // written as zero over whatever the device held there.
        vals[6] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        //Unlock module configuration memory bank, write mode register with requested mode, lock memory bank
        UnlockMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, node);
        // Writes the whole array from Mode_Address in the same layout that
        // ProcessMessageProgramMode parses.
        WriteMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, Definitions.Mode_Address, vals, node);
        LockMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, node);
    }
    //------------------------------------------------------------------------------------------------------------------

    //------------------------------------------------------------------------------------------------------------------
    //Read all configuration register values
    protected override void ReadModeState(NetworkNode node)
    {
        //Read mode register and step dimming active dim level registers
        ReadMemoryBank(Definitions.STEP_DIMMING_MEMORY_BANK, Definitions.Mode_Address, Convert.ToByte(DeviceLayerInterface.Definitions.Minor_Version), ProcessMessageProgramMode, node);
    }
    //------------------------------------------------------------------------------------------------------------------

}
