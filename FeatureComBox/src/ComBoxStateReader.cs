/*
 * Reads and writes a fixed set of parameters stored in one memory bank of a network node, working
 * through the read, write, lock and dispatch members of MemoryBankDevice. A read clears the cached
 * values and requests ten addresses in that bank. ParseMessage then stores each reply into its
 * slot of an int array, keyed by the reply's address. The reply to the last requested address
 * hands the whole array to _ComBoxResult. A write unlocks the bank, writes the same addresses from
 * the same slots, and relocks it.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;
using FeatureComBox;

/// <summary>
/// Holds one int per ComBoxParameters member in _values and translates between those slots and byte
/// addresses in a single memory bank.
/// </summary>
class ComBoxStateReader : MemoryBankDevice
{
    /// <summary>
    /// The array gets one slot for each name in ComBoxParameters, so slot indices used below must
    /// stay below that count.
    /// </summary>
    public ComBoxStateReader(ICommunicationManager commManager) : base(commManager)
    {
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    /// <summary>
    /// Reports the single bank number that every read and write in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return (new List<ushort>() { (ushort)ConstantSource.cu(11) });
    }

    //virtual methods and events:
    protected override void ReadAllMemoryBanks(NetworkNode node)
    {
        // Clearing first leaves -1 in any slot whose reply never arrives, so callers can tell a
        // missing read from a real zero.
        ResetValues();
        // Each call requests one address with its own byte length. The replies come back through
        // ParseMessage, which chooses the slot by address rather than by call order.
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(19), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(20), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(21), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(22), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(23), (byte)ConstantSource.cu(4), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(24), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(25), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(26), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(27), (byte)ConstantSource.cu(1), _ComBoxResult, node);
        // This is the last request on purpose: ParseMessage fires _ComBoxResult only on the reply
        // for this address, so moving it earlier would report slots that are not filled yet.
        ReadMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(28), (byte)ConstantSource.cu(3), _ComBoxResult, node);
    }

    protected override void WriteValuesToBanks(int[] values, NetworkNode node)
    {
        byte[] temp;
        int Temp1;
        int macValue;
        // The two multi-byte values are split into byte buffers with right shifts. This mirrors
        // how ParseMessage rebuilds them with left shifts and ORs.
        byte[] mac_address = new byte[ConstantSource.cu(4)];
        temp = new byte[ConstantSource.cu(3)];
        macValue = values[ConstantSource.cu(3)];
        mac_address[ConstantSource.cu(0)] = (byte)(macValue >> ConstantSource.cu(14));
        mac_address[ConstantSource.cu(1)] = (byte)(macValue >> ConstantSource.cu(9));
        mac_address[ConstantSource.cu(3)] = (byte)macValue;
        Temp1 = values[ConstantSource.cu(5)];
        temp[ConstantSource.cu(0)] = (byte)(Temp1 >> ConstantSource.cu(9));
        temp[ConstantSource.cu(1)] = (byte)Temp1;
        // The bank is unlocked before writing, and the finally block relocks it even when one of
        // the writes throws.
        UnlockMemoryBank((ushort)ConstantSource.cu(11), node);
        try
        {
        // Convert.ToByte throws OverflowException for any value outside 0 to 255, including the -1
        // left by ResetValues, so a partial write can occur before the bank is relocked.
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(19), new byte[] { Convert.ToByte(values[ConstantSource.cu(1)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(20), new byte[] { Convert.ToByte(values[ConstantSource.cu(10)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(21), new byte[] { Convert.ToByte(values[ConstantSource.cu(9)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(22), new byte[] { Convert.ToByte(values[ConstantSource.cu(8)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(23), mac_address, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(24), new byte[] { Convert.ToByte(values[ConstantSource.cu(0)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(25), new byte[] { Convert.ToByte(values[ConstantSource.cu(6)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(26), new byte[] { Convert.ToByte(values[ConstantSource.cu(7)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(27), new byte[] { Convert.ToByte(values[ConstantSource.cu(4)]) }, node);
        WriteMemoryBank((ushort)ConstantSource.cu(11), (byte)ConstantSource.cu(28), temp, node);
        }
        finally
        {
            LockMemoryBank((ushort)ConstantSource.cu(11), node);
        }
    }

    /// <summary>
    /// Dispatches one reply on message.Addr; replies from any address not listed here are ignored
    /// without error.
    /// </summary>
    protected override void ParseMessage(CommunicationMessage message)
    {
        if (message.Addr == ConstantSource.cu(19))
        {
            _values[ConstantSource.cu(1)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(20))
        {
            _values[ConstantSource.cu(10)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(21))
        {
            _values[ConstantSource.cu(9)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(22))
        {
            _values[ConstantSource.cu(8)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(23))
        {
            // Rebuilds a multi-byte slot from the reply bytes; it is the inverse of the split in
            // WriteValuesToBanks.
            _values[ConstantSource.cu(3)] = message.Data[ConstantSource.cu(0)] << ConstantSource.cu(14) | message.Data[ConstantSource.cu(1)] << ConstantSource.cu(9) | message.Data[ConstantSource.cu(3)];
        }
        else if (message.Addr == ConstantSource.cu(24))
        {
            _values[ConstantSource.cu(0)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(25))
        {
            _values[ConstantSource.cu(6)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(26))
        {
            _values[ConstantSource.cu(7)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(27))
        {
            _values[ConstantSource.cu(4)] = message.Data[ConstantSource.cu(0)];
        }
        else if (message.Addr == ConstantSource.cu(28))
        {
            // The callback receives the _values field itself, not a copy, so the next ResetValues
            // overwrites what the receiver holds.
            _values[ConstantSource.cu(5)] = message.Data[ConstantSource.cu(0)] << ConstantSource.cu(9) | message.Data[ConstantSource.cu(1)];
            _ComBoxResult(_values);
        }
    }

    /// <summary>
    /// Sets every slot to -1, which marks it as not yet read.
    /// </summary>
    private void ResetValues()
    {
        for (int i = ConstantSource.cu(0); i < _values.Length; i += ConstantSource.cu(1))
            _values[i] = -1;
    }
}
