/*
 * Reads a block of bytes from one memory bank of a network node, splits the reply into
 * per-parameter feature rows, and writes a block of values back to the same bank. UpdateAllValues
 * starts the read and hands over Response as its callback. Response maps each reply byte by its
 * position to a FeatureData entry, joining two bytes into one group value. HandleValues unlocks
 * the bank, writes from FIRST_ADDRESS, then locks it again.
 */
using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

/// <summary>
/// This class is used to read the DALI parameters specific to a DALI device.
/// </summary>
class Dali102BankSync : Dali102FeatureScript
{
    private const ushort FEATURE_MB = 24320;
    private const byte FIRST_ADDRESS = 0x04;
    private const byte NUMBER_OF_BYTES = 0x1D;

    public Dali102BankSync(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Reports the single bank that both UpdateAllValues and HandleValues use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FEATURE_MB };
    }

    protected override void UpdateAllValues(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, Response, node);          
    }
    
    protected override void HandleValues(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock run in this order, so the bank is left locked once the write is
        // done.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// Each reply adds one row to every listed feature, so repeated reads append rows rather than
    /// replacing earlier ones. Data[2] is not mapped to any feature.
    /// </summary>
    private void Response(CommLayerInterface.CommunicationMessage message)
    {
        byte[] groups = new byte[2];
        groups[0] = message.Data[11];
        groups[1] = message.Data[12];
        // Data[11] is the high byte and Data[12] the low byte. The reverse on little-endian hosts
        // lets ToUInt16 read them big-endian, so 0x01 and 0x80 give 0x0180 = 384 on either host
        // byte order.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(groups);
        }
        UInt16 group = BitConverter.ToUInt16(groups, 0);
        FeatureData[FeatureSet.Dali102.PowerOnLevel].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.Dali102.SystemFailureLevel].Rows.Add(message.Data[1]);
        FeatureData[FeatureSet.Dali102.MinLevel].Rows.Add(message.Data[3]);
        FeatureData[FeatureSet.Dali102.MaxLevel].Rows.Add(message.Data[4]);
        FeatureData[FeatureSet.Dali102.FadeRate].Rows.Add(message.Data[5]);
        FeatureData[FeatureSet.Dali102.FadeTime].Rows.Add(message.Data[6]);
        FeatureData[FeatureSet.Dali102.ExtendedFadeTimeBase].Rows.Add(message.Data[7]);
        FeatureData[FeatureSet.Dali102.ExtendedFadeTimeMultiplier].Rows.Add(message.Data[8]);
        FeatureData[FeatureSet.Dali102.ShortAddress].Rows.Add(message.Data[9]);
        FeatureData[FeatureSet.Dali102.OperatingMode].Rows.Add(message.Data[10]);
        FeatureData[FeatureSet.Dali102.GearGroups].Rows.Add(group);
        FeatureData[FeatureSet.Dali102.Scene0].Rows.Add(message.Data[13]);
        FeatureData[FeatureSet.Dali102.Scene1].Rows.Add(message.Data[14]);
        FeatureData[FeatureSet.Dali102.Scene2].Rows.Add(message.Data[15]);
        FeatureData[FeatureSet.Dali102.Scene3].Rows.Add(message.Data[16]);
        FeatureData[FeatureSet.Dali102.Scene4].Rows.Add(message.Data[17]);
        FeatureData[FeatureSet.Dali102.Scene5].Rows.Add(message.Data[18]);
        FeatureData[FeatureSet.Dali102.Scene6].Rows.Add(message.Data[19]);
        FeatureData[FeatureSet.Dali102.Scene7].Rows.Add(message.Data[20]);
        FeatureData[FeatureSet.Dali102.Scene8].Rows.Add(message.Data[21]);
        FeatureData[FeatureSet.Dali102.Scene9].Rows.Add(message.Data[22]);
        FeatureData[FeatureSet.Dali102.Scene10].Rows.Add(message.Data[23]);
        FeatureData[FeatureSet.Dali102.Scene11].Rows.Add(message.Data[24]);
        FeatureData[FeatureSet.Dali102.Scene12].Rows.Add(message.Data[25]);
        FeatureData[FeatureSet.Dali102.Scene13].Rows.Add(message.Data[26]);
        FeatureData[FeatureSet.Dali102.Scene14].Rows.Add(message.Data[27]);
        // Data[28] is the last of the NUMBER_OF_BYTES (0x1D = 29) bytes, as many as a write sends.
        FeatureData[FeatureSet.Dali102.Scene15].Rows.Add(message.Data[28]);
    }

}
