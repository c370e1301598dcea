/*
 * Checks and queues writes and reads of a sensor's beta and resistance, each a 16-bit value stored
 * in user memory with the most significant byte first. A write sends beta, then resistance, inside
 * one unlock/lock pair. A read adds one table row when the resistance reply arrives, pairing it
 * with the last beta received.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using FeatureGenerics;
using NetworkLayout;
using CommLayerInterface;
using CommLayerInterface.DeviceLayer.Commands;
using Utility;

internal partial class ResistanceFeature
{
    internal void WriteResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Both checks keep the values within ushort, so Convert.ToUInt16 later cannot overflow;
        // for example, 70000 is rejected here.
        if (resistance < 0 || resistance > ushort.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "resistance", "0 - " + ushort.MaxValue));
        }

        if (betaValue < 0 || betaValue > ushort.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "betaValue", "0 - " + ushort.MaxValue));
        }

        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        QueueAction(() =>
                        {
                            this.SensorResistance(resistance, betaValue, node);
                        },
                          FeatureSet.FenraraIndoor.Resistance,
                          ReadWriteStatus.Write,
                          node);
    }

    internal void ReadResistance(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        // The queued read requests beta before resistance, because the resistance reply adds the
        // row using the stored beta.
        QueueAction(() =>
                        {
                            this.ReadResistanceData(node);
                        },
                          FeatureSet.FenraraIndoor.Resistance,
                          ReadWriteStatus.Read,
                          node);
    }

    private void SensorResistance(int resistance, int betaValue, NetworkNode node)
    {
        byte[] resistanceHex;
        // On a little-endian host, 1000 (0x03E8) gives {0xE8, 0x03}, and reversing yields {0x03,
        // 0xE8}, which the read side decodes as (0x03 << 8) + 0xE8 = 1000.
        byte[] betaHex = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        // Seems that the module OBU program will write from LSB to MSB, instead of from MSB to LSB
        Array.Reverse(betaHex);

        UnlockMemoryBank((ushort)Parameter.MemorySection.UserMemory, node);

        WriteMemoryBank(
            (ushort)Parameter.MemorySection.UserMemory,
            (byte)Parameter.ObuUserMemoryAddresses.MNCBeta,
            betaHex,
            node);

        resistanceHex = BitConverter.GetBytes(Convert.ToUInt16(resistance));

        // Seems that the module OBU program will write from LSB to MSB, instead of from MSB to LSB
        Array.Reverse(resistanceHex);

        WriteMemoryBank(
                    (ushort)Parameter.MemorySection.UserMemory,
                    (byte)Parameter.ObuUserMemoryAddresses.ResistanceValue,
                    resistanceHex,
                    node);

        // Locks again only after both writes, so beta and resistance share one unlocked window.
        LockMemoryBank((ushort)Parameter.MemorySection.UserMemory, node);
    }
}
