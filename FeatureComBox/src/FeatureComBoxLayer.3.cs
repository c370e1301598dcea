/*
 * Writes the cached parameter array back to memory bank 11 of a node, mirroring ReadNodeBanks: it
 * unlocks the bank, writes addresses 19 through 28, then locks it again. Single-byte addresses
 * each take one array entry, while entries 3 and 5 are split into the multi-byte blocks at
 * addresses 23 and 28.
 */
using System;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

partial class FeatureComBoxLayer {
    /// <summary>
    /// ComBox values
    /// </summary>
    /// <param name="values">values</param>
    protected override void WriteNodeBanks(int[] values, NetworkNode node) {
        // Four-byte block for address 23, sized like the read; index 2 is never assigned, so it is
        // written as zero.
        byte[] test = new byte[4];
        uint config, ballast_2_3_config;
        byte[] config_bytes;
        // Converting every single-byte entry up front makes a value outside 0 to 255 throw
        // OverflowException before the bank is unlocked. Entries 3 and 5 are not checked here and
        // are truncated by the casts below.
        foreach (int index in new int[] { 1, 10, 9, 8, 0, 6, 7, 4 }) Convert.ToByte(values[index]);
        UnlockMemoryBank(11, node);
        WriteMemoryBank(11, 19, new byte[] { Convert.ToByte(values[1]) }, node);
        WriteMemoryBank(11, 20, new byte[] { Convert.ToByte(values[10]) }, node);
        WriteMemoryBank(11, 21, new byte[] { Convert.ToByte(values[9]) }, node);
        WriteMemoryBank(11, 22, new byte[] { Convert.ToByte(values[8]) }, node);
        config = (uint)values[3];
        // Inverse of the read packing: 16896 (66 << 8) gives bytes 0, 66, 0, 0; byte 2 stays zero.
        test[0] = (byte)(config >> 16);
        test[1] = (byte)(config >> 8);
        test[3] = (byte)config;
        WriteMemoryBank(11, 23, test, node);
        ballast_2_3_config = (uint)values[5];
        config_bytes = new byte[3];
        // For 1029 (4 << 8 | 5) this gives bytes 4 and 5; byte 2 stays zero.
        config_bytes[0] = (byte)(ballast_2_3_config >> 8);
        config_bytes[1] = (byte)ballast_2_3_config;
        WriteMemoryBank(11, 24, new byte[] { Convert.ToByte(values[0]) }, node);
        WriteMemoryBank(11, 25, new byte[] { Convert.ToByte(values[6]) }, node);
        WriteMemoryBank(11, 26, new byte[] { Convert.ToByte(values[7]) }, node);
        WriteMemoryBank(11, 27, new byte[] { Convert.ToByte(values[4]) }, node);
        WriteMemoryBank(11, 28, config_bytes, node);
        LockMemoryBank(11, node);
    }
}
