/*
 * Supplies the device side of the group settings. A read takes the Lcu2070 group values bank at
 * the Phase2 offset and adds its bytes to the four tables. A write unlocks that bank, writes the
 * data at the same offset, sends the store command and then locks the bank again.
 */
using CommLayer;
using CommLayerInterface;
using NumericalControllerFeature.Features;
using System;
using System.Collections.Generic;
using static Utility.FeatureSet;

internal class PbuSettingsFeature : GroupSettingsScript
{
    #region constants
    private const ushort FEATURE_MB = 25669;
    private const byte PBU_SETTINGS_START = 4;
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 25661;//these are controller settings, and belong here, however, they have been missplaced so, we must use them in here.
    private const byte PBU_2070_SETTINGS_CMD = 0x75;
    private const int STORE_PBU_SETTINGS_PARAM = 0x01;
    #endregion

    public PbuSettingsFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBanks.Lcu2070GroupValues };
    }


    protected override void QueueMemBank(NetworkLayout.NetworkNode node)
    {
        // The same Phase2 value is passed for both byte arguments, and MemCallRead handles the
        // reply.
        ReadMemoryBank((ushort)MemoryBanks.Lcu2070GroupValues, (byte)PhaseSelectorOffset.Phase2, (byte)PhaseSelectorOffset.Phase2, MemCallRead, node);
    }

    protected override void WriteGroup(byte[] data, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBanks.Lcu2070GroupValues, node);
        WriteMemoryBank((ushort)MemoryBanks.Lcu2070GroupValues, (byte)PhaseSelectorOffset.Phase2, data, node);
        byte[] storeCommand = new byte[1];
        storeCommand[0] = Convert.ToByte(STORE_PBU_SETTINGS_PARAM);
        // The store parameter 0x01 goes to the first command entry of the controller settings
        // bank, not to the group bank. It is sent while the group bank is still unlocked.
        WriteCommandEntry((ushort)MemoryBanks.ControllerSettings, (byte)ControllerSettingsOffset.Entry1, storeCommand, node, true);
        LockMemoryBank((ushort)MemoryBanks.Lcu2070GroupValues, node);
    }

    private void MemCallRead(CommunicationMessage message)
    {
        // Each reply adds one row per table, taken from bytes 0, 1, 3 and 4 in that order. Byte 2
        // is not read, and the reply must hold at least five bytes.
        FeatureData[Lcu2070.RedGroupSettings].Rows.Add(new object[]{message.Data[0]});
        FeatureData[Lcu2070.PurpleGroupSettings].Rows.Add(new object[]{message.Data[1]});
        FeatureData[Lcu2070.GreenGroupSettings].Rows.Add(new object[]{message.Data[3]});
        FeatureData[Lcu2070.YellowGroupSettings].Rows.Add(new object[]{message.Data[4]});
    }
}
