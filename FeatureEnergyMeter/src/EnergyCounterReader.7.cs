/*
 * Supplies the base meter's energy-counter hooks. Two bank reads share a bank argument and length
 * but use different offsets, handing their replies to fk and fl. Reply handlers copy the message
 * bytes, decode them into a 64-bit counter and pass the result on. The energy command writes a
 * short payload to a command entry. UsedMemoryBanks reports no banks.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

internal class EnergyCounterReader : NetworkMeterBase
{
    #region Constructor
    public EnergyCounterReader(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Overrides
    public override List<ushort> UsedMemoryBanks()
    {
        // A new empty list is returned on every call, so a caller that changes it cannot affect
        // later calls.
        List<ushort> memoryBanks = new List<ushort>();
        return memoryBanks;
    }

    protected override void ReadEnergyCounterBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(7), (byte)ConstantPool.pp(8), fk, node);
    }
    protected override void ReadTotalCounterBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(3), (byte)ConstantPool.pp(8), fl, node);
    }
    protected override void ExecuteEnergyCommand(NetworkNode node)
    {
        // The payload is zero-filled except for the one byte set below.
        byte[] password = new byte[ConstantPool.pp(9)];
        password[ConstantPool.pp(10)] = (byte)ConstantPool.pp(0);
        WriteCommandEntry((ushort)ConstantPool.pp(11), (byte)ConstantPool.pp(3), password, node, ConstantPool.pp(1) != 0);
    }
    protected override void __n5af0acca57065538ce20fc86(CommunicationMessage message)
    {
        fj(DecodeEnergyCounter(ExtractMessageData(message)));
    }
    protected override void ReceiveCounterBankTwo(CommunicationMessage message)
    {
        fk(DecodeEnergyCounter(ExtractMessageData(message)));
    }
    #endregion

    #region Decoding
    /// <summary>
    /// Six input bytes go into a zero-filled buffer, and unfilled positions stay zero; the input
    /// must be long enough for every index read here, or an IndexOutOfRangeException results.
    /// </summary>
    protected ulong DecodeEnergyCounter(byte[] energyCounters)
    {
        byte[] aux = new byte[ConstantPool.pp(9)];
        aux[ConstantPool.pp(5)] = energyCounters[ConstantPool.pp(0)];
        aux[ConstantPool.pp(12)] = energyCounters[ConstantPool.pp(1)];
        aux[ConstantPool.pp(3)] = energyCounters[ConstantPool.pp(5)];
        aux[ConstantPool.pp(13)] = energyCounters[ConstantPool.pp(12)];
        aux[ConstantPool.pp(8)] = energyCounters[ConstantPool.pp(3)];
        aux[ConstantPool.pp(10)] = energyCounters[ConstantPool.pp(13)];

        // Reversing only on little-endian hosts makes ToUInt64 treat aux[0] as the most
        // significant byte, so any host decodes the same value.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(aux);
        }

        return BitConverter.ToUInt64(aux, ConstantPool.pp(0));
    }
    protected byte[] ExtractMessageData(CommunicationMessage message)
    {
        // Decoding works on this fresh buffer of the same length, never on the message's own
        // array.
        byte[] aux = new byte[message.Data.Length];
        
        for(int i=ConstantPool.pp(0); i < message.Data.Length; i += ConstantPool.pp(1))
        {
            aux[i] = message.Data[i];
        }

        return aux;
    }
    #endregion
}
