/*
 * Reads primary and secondary energy counters through the base reader's memory bank calls, and
 * each read finishes in its own handler. Each handler copies the response bytes, rearranges them
 * into a 64-bit value and stores it. A separate command write sends an eight-byte zero payload.
 */
using System;
using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;
using DeviceLayerInterface;
using NetworkLayout;

class EnergyCounterReader : MemoryBankReader
{
    public EnergyCounterReader(ICommunicationManager commManager)
        : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();//Returning empty list so that base classes do not read any memorybank.
    }

    protected override void ReadPrimaryCounterBank(NetworkNode node)
    {
        ReadMemoryBank(0xB611, (byte)ConstantPool.pp(7), (byte)ConstantPool.pp(8), OnPrimaryBankRead, node);
    }

    protected override void ReadSecondaryCounterBank(NetworkNode node)
    {
        // Both reads target bank 0xB611 and differ only in the second argument: the primary read
        // passes a pooled value where this one passes 0x03.
        ReadMemoryBank(0xB611, 0x03, (byte)ConstantPool.pp(8), OnSecondaryBankRead, node);
    }

    protected override void WriteDecodedCounterCommand(NetworkNode node)
    {
        // The payload is eight bytes, all zero by default.
        Byte[] data = new byte[8];
        WriteCommandEntry((ushort)ConstantPool.pp(11), 0x03, data, node, true);
    }

    protected override void HandlePrimaryMessage(CommLayerInterface.CommunicationMessage message)
    {
        StorePrimaryCounter(ReorderToUInt64(ExtractMessageData(message)));
    }

    protected override void HandleSecondaryMessage(CommLayerInterface.CommunicationMessage message)
    {
        StoreSecondaryCounter(ReorderToUInt64(ExtractMessageData(message)));
    }


    protected ulong ReorderToUInt64(byte[] energyCounters)
    {
        byte[] tempEnergyCounters = new byte[8] {
            0x00,0x00,0x00,0x00,0x00,0x00,0x00, 0x00
        };

        // Six source bytes are scattered into the buffer at pooled positions, and slots left
        // unassigned stay zero; the source must hold enough bytes for every index read here.
        tempEnergyCounters[ConstantPool.pp(5)] = energyCounters[0];
        tempEnergyCounters[ConstantPool.pp(12)] = energyCounters[1];
        tempEnergyCounters[3] = energyCounters[ConstantPool.pp(5)];
        tempEnergyCounters[ConstantPool.pp(13)] = energyCounters[ConstantPool.pp(12)];
        tempEnergyCounters[ConstantPool.pp(8)] = energyCounters[3];
        tempEnergyCounters[ConstantPool.pp(10)] = energyCounters[ConstantPool.pp(13)];

        // Reversing on little-endian hosts makes ToUInt64 treat the buffer's first byte as the
        // most significant.
        if (BitConverter.IsLittleEndian == true)
            Array.Reverse(tempEnergyCounters);

        return BitConverter.ToUInt64(tempEnergyCounters, 0);
    }

    /// <summary>
    /// Copies the data bytes of the raw message into a new array.
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    protected byte[] ExtractMessageData(CommunicationMessage message)
    {
        // An empty Data yields an empty array.
        byte[] data = new byte[message.Data.Length];
        byte[] meterResponse;

        for (int i = 0; i < message.Data.Length; i++)
        {
            data[i] = message.Data[i];
        }
        meterResponse = data;

        return meterResponse;
    }

}
