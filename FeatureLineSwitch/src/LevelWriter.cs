/*
 * Writes active level, inactive level and polarity into memory bank 9 as one 12-byte block
 * starting at address 4, between unlock and lock. It also maps a few level codes to signed values.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class LevelWriter : CommandFeatureBase
{
    public LevelWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { 9 };

    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        var data = new byte[12];

        this.UnlockMemoryBank(9, node);

        // Each level is split into 7-bit parts: active high at 0 and low at 1, inactive high at 2
        // and low at 3, polarity at 4. For example, activeLevel 300 gives data[0] = 2 and data[1]
        // = 44.
        data[1] = (byte)(activeLevel & 0x7f);
        data[4] = (byte)polarity;
        data[0] = (byte)((activeLevel >> 7) & 0x7f);
        data[2] = (byte)((inactiveLevel >> 7) & 0x7f);
        data[3] = (byte)((inactiveLevel) & 0x7f);

        WriteMemoryBank(9, 4, data, node);

        this.LockMemoryBank(9, node);
    }

    /// <summary>
    /// Only four codes are mapped; any other code, such as 140, returns -1.
    /// </summary>
    internal static int LevelCodeToValue(int value)
    {
        switch (value)
        {
            case 139: return -32;
            case 142: return -29;
            case 145: return -25;
            case 156: return -7;
            default: return -1;
        }
    }
}
