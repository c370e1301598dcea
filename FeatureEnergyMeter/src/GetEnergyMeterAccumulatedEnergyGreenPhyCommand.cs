/*
 * Reads an energy meter's accumulated energy through the memory-bank base class. The read and
 * write hooks send requests whose addresses and sizes come from ConstantPool. Both response
 * handlers copy the message payload, decode bytes from it into an unsigned 64-bit counter and pass
 * that value to a base callback.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class GetEnergyMeterAccumulatedEnergyGreenPhyCommand : MemoryBankDevice
{
    public GetEnergyMeterAccumulatedEnergyGreenPhyCommand(ICommunicationManager commManager) : base(commManager)
    { }

    public override List<UInt16> UsedMemoryBanks()
    {
        // Returns a new empty list on every call, so this command reports no used memory banks.
        return new List<UInt16>();
    }

    protected override void ReadCounterBankOne(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantPool.Get(6), (byte)ConstantPool.Get(7), (byte)ConstantPool.Get(8), CounterBankOneRead_Callback, node);
    }

    protected override void ReadCounterBankTwo(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantPool.Get(6), (byte)ConstantPool.Get(3), (byte)ConstantPool.Get(8), CounterBankTwoRead_Callback, node);
    }

    protected override void WriteEnergyCommand(NetworkNode node)
    {
        byte[] buffer = new byte[ConstantPool.Get(9)];
        buffer[ConstantPool.Get(10)] = (byte)ConstantPool.Get(0);
        base.WriteCommandEntry((ushort)ConstantPool.Get(11), (byte)ConstantPool.Get(3), buffer, node, ConstantPool.Get(1) != 0);
    }

    protected override void ReceivedEnergyCounters_Callback(CommunicationMessage message)
    { 
        this.EnergyCounter_Callback(this.DecodeEnergyCounter(this.ExtractMessageData(message)));
    }

    protected override void HandleCounterResponse(CommunicationMessage message)
    { 
        // Decoding is the same as in ReceivedEnergyCounters_Callback; only the target callback
        // differs.
        this.EnergyCounterA_Callback(this.DecodeEnergyCounter(this.ExtractMessageData(message)));
    }

    protected ulong DecodeEnergyCounter(byte[] energyCounters)
    {
        byte[] buffer = new byte[ConstantPool.Get(9)];

        // Six payload bytes are copied into the buffer, and any buffer position not assigned here
        // stays zero. The payload must reach every source index, or an IndexOutOfRangeException is
        // thrown.
        buffer[ConstantPool.Get(5)] = energyCounters[ConstantPool.Get(0)];
        buffer[ConstantPool.Get(12)] = energyCounters[ConstantPool.Get(1)];
        buffer[ConstantPool.Get(3)] = energyCounters[ConstantPool.Get(5)];
        buffer[ConstantPool.Get(13)] = energyCounters[ConstantPool.Get(12)];
        buffer[ConstantPool.Get(8)] = energyCounters[ConstantPool.Get(3)];
        buffer[ConstantPool.Get(10)] = energyCounters[ConstantPool.Get(13)];

        //If on a little endian system, reverse, as energyToAccumulate is stored in network(big) endianness
        if (BitConverter.IsLittleEndian)
            Array.Reverse(buffer);

        return BitConverter.ToUInt64(buffer, ConstantPool.Get(0));
    }

    protected byte[] ExtractMessageData(CommunicationMessage message)
    {
        // Copies the payload element by element into a new array of the same length. An empty
        // payload gives an empty array.
        byte[] returnBuffer = new byte[message.Data.Length];
        for (int index = ConstantPool.Get(0); index < message.Data.Length; index += ConstantPool.Get(1))
        {
            returnBuffer[index] = message.Data[index];
        }
        return returnBuffer;
    }
}
