/*
 * Reads and writes one feature's configuration on a network node through general configuration
 * bank 13, using the base class's bank helpers. A read passes StoreFeatureMessage as the handler
 * for the response, which splits the returned bytes into per-parameter tables, and a write is
 * wrapped in an unlock and relock of the same bank.
 */
using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class FccRedMemoryHandler : BankAccessBase
{
    private const ushort GeneralConfigurationBank = 13;
    private const byte DefaultBank = 5;
    private const byte FccRedConfigurationAddress = 6;

    public FccRedMemoryHandler(ICommunicationManager commManager) : base(commManager)
    {

    }
   
    /// <summary>
    /// Only bank 13 is reported as used, matching the single bank that the read and write methods
    /// touch.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { GeneralConfigurationBank });
    }

    // 1. Read the current configuration
    protected override void ReadConfiguration(NetworkNode node)
    {
        ReadMemoryBank(GeneralConfigurationBank, DefaultBank, FccRedConfigurationAddress, StoreFeatureMessage, node);
    }

    //2. Modify the data and send it back
    // Remember to lock and unlock the memory bank before and after write
    protected override void WriteThenRelockBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank(GeneralConfigurationBank, node);

        WriteMemoryBank(GeneralConfigurationBank, DefaultBank, values, node);

        LockMemoryBank(GeneralConfigurationBank, node);

    }

    // 3. Update the parameters when a response is obtained. 
    protected override void StoreFeatureMessage(CommunicationMessage message)
    {
        // Each response appends one row to each of five tables, taken out of byte order: 0
        // execution state, 1 test id, 3 wireless interface, 4 channel, 5 light level; byte 2 is
        // not stored, so Data needs at least six entries.
        FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add((byte)message.Data[0]);
        FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add((byte)message.Data[5]);
        FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add((byte)message.Data[3]);
        FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add((byte)message.Data[1]);
        FeatureData[FeatureSet.FccRed.Channel].Rows.Add((byte)message.Data[4]);


    }
}
