/*
 * Reads and writes an occupancy and daylight sensor's settings, which live in two memory banks:
 * SETUP_A holds timing values and SETUP_B holds on/off flags. ClearData replaces the collected
 * settings with an empty holder and requests both banks, passing Handle along with each request.
 * WriteSettingsBanks encodes the values into one buffer per bank and writes each bank between an
 * unlock call and a lock call.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;

internal partial class OccupancySensor : MemoryBankDevice
{
    internal OccupancySensor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryBanks.SETUP_A, (ushort)MemoryBanks.SETUP_B };
    }

    protected override void ClearData(NetworkNode node)
    {
        // A fresh holder resets IsLoaded and IsPending, so values from earlier reads cannot
        // satisfy the completion check in ProcessMessage.
        _occupancyDaylightData = new OccupancyDaylightData();

        ReadMemoryBank((ushort)MemoryBanks.SETUP_A, (byte)_NODE_COMM_PARAMETERS.SIZE, (byte)_NODE_COMM_PARAMETERS.SIZE, Handle, node);
        ReadMemoryBank((ushort)MemoryBanks.SETUP_B, (byte)_NODE_COMM_PARAMETERS.SIZE, (byte)_OCCUPANCY_SETUP_B_PARAMETERS.SIZE, Handle, node);
    }

    protected override void WriteSettingsBanks(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        // Each int is cast to a byte, keeping only its low eight bits. For example, a hold time of
        // 300 is stored as 44.
        byte[] data = new byte[(byte)_NODE_COMM_PARAMETERS.SIZE];

        data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_GRACE_FADING] = (byte)graceFading;
        data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_PROLONG] = (byte)prolongTime;
        data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_HOLD] = (byte)holdTime;
        data[(int)_OCCUPANCY_SETUP_A_PARAMETERS.DIRECTORY_CHANGES_BG_LIGHT_LEVEL] = (byte)backgroundLightLevel;

        UnlockMemoryBank((ushort)MemoryBanks.SETUP_A, node);
        WriteMemoryBank((ushort)MemoryBanks.SETUP_A, (byte)_NODE_COMM_PARAMETERS.SIZE, data, node);
        LockMemoryBank((ushort)MemoryBanks.SETUP_A, node);

        data = new byte[(byte)_OCCUPANCY_SETUP_B_PARAMETERS.SIZE];

        // Each boolean is stored as the ON or OFF serialization value. ProcessMessage reads back
        // true only for ON.
        data[(int)_OCCUPANCY_SETUP_B_PARAMETERS.SWITCH_MUX] = (byte)((ledIndicator)? (byte)_STATE_SERIALIZATION.ON : (byte)_STATE_SERIALIZATION.OFF);
        data[(int)_OCCUPANCY_SETUP_B_PARAMETERS.OCCUPANCY] = (byte)((occupancy) ? (byte)_STATE_SERIALIZATION.ON : (byte)_STATE_SERIALIZATION.OFF);
        data[(int)_OCCUPANCY_SETUP_B_PARAMETERS.DAYLIGHT] = (byte)((daylightBasedControl) ? (byte)_STATE_SERIALIZATION.ON : (byte)_STATE_SERIALIZATION.OFF);

        UnlockMemoryBank((ushort)MemoryBanks.SETUP_B, node);
        WriteMemoryBank((ushort)MemoryBanks.SETUP_B, (byte)_NODE_COMM_PARAMETERS.SIZE, data, node);
        LockMemoryBank((ushort)MemoryBanks.SETUP_B, node);
    }
}
