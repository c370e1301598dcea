/*
 * Reads and writes a set of configuration values kept in one memory bank of a network node,
 * storing them in the inherited _values array, which has one slot per ComBoxParameters name.
 * ReadMemoryBanks resets every slot to -1 and then requests ten addresses in that bank, passing di
 * as the callback. Each reply comes back through StoreMessageValues, which picks the target slot
 * by the reply's address. Two of the addresses hold multi-byte values that are split or rebuilt
 * with shifts, using the same byte positions in both directions. WriteMemoryBanks sends the same
 * ten entries between an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using FeatureComBox;

class ComBoxDevice : MemoryBankDevice
{

    public ComBoxDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Enum.GetNames counts names rather than distinct values, so two names that share a value
        // still get separate slots.
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Every read and write below uses this same bank expression, so this list names the only
        // bank the class touches.
        return new List<ushort>() { (ushort)AddressTable.mq(11) };
    }

    protected override void ReadMemoryBanks(NetworkNode node)
    {
        // Slots are reset before any request goes out, so a slot whose reply never arrives is
        // still -1 when observers are called.
        __PopulateInitValues();

        // The reply to the last request, at mq(29), is what calls di in StoreMessageValues. The
        // other slots hold data at that moment only if their replies have already been stored.
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(20), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(21), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(22), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(23), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(24), (byte)AddressTable.mq(4), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(25), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(26), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(27), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(28), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(29), (byte)AddressTable.mq(3), di, node);
    }

    protected override void WriteMemoryBanks(int[] values, NetworkNode node)
    {
        // Each buffer has the same length as the read request for its address: mq(4) for mq(24)
        // and mq(3) for mq(29).
        byte[] tempShort = new byte[AddressTable.mq(4)];
        byte[] tempData = new byte[AddressTable.mq(3)];
        byte[] dataPacket;

        // The shifts and byte positions here are the reverse of the reassembly in
        // StoreMessageValues for address mq(24). Each cast to byte keeps only the low eight bits
        // of the shifted value.
        int tempFullShort = values[AddressTable.mq(3)];
        tempShort[AddressTable.mq(0)] = (byte)(tempFullShort >> AddressTable.mq(14));
        tempShort[AddressTable.mq(1)] = (byte)(tempFullShort >> AddressTable.mq(9));
        tempShort[AddressTable.mq(3)] = (byte)tempFullShort;

        // This is the reverse of the two-byte reassembly for address mq(29) in StoreMessageValues.
        int tempMute = values[AddressTable.mq(5)];
        tempData[AddressTable.mq(0)] = (byte)(tempMute >> AddressTable.mq(9));
        tempData[AddressTable.mq(1)] = (byte)tempMute;

        // From here on, the finally block locks the bank again even if a write or a byte
        // conversion throws.
        UnlockMemoryBank((ushort)AddressTable.mq(11), node);
        try
        {

        dataPacket = new byte[AddressTable.mq(1)];
        // Convert.ToByte throws OverflowException for any value outside 0 to 255, including the -1
        // placeholder. If that happens, the writes before it have already been sent, and the bank
        // is still locked again.
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(1)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(20), dataPacket, node);

        dataPacket = new byte[AddressTable.mq(1)];
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(10)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(21), dataPacket, node);

        dataPacket = new byte[AddressTable.mq(1)];
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(9)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(22), dataPacket, node);

        dataPacket = new byte[AddressTable.mq(1)];
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(8)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(23), dataPacket, node);

        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(24), tempShort, node);

        dataPacket = new byte[AddressTable.mq(1)];
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(0)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(25), dataPacket, node);

        dataPacket = new byte[AddressTable.mq(1)];
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(6)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(26), dataPacket, node);

        dataPacket = new byte[AddressTable.mq(1)];
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(7)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(27), dataPacket, node);

        dataPacket = new byte[AddressTable.mq(1)];
        dataPacket[AddressTable.mq(0)] = Convert.ToByte(values[AddressTable.mq(4)]);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(28), dataPacket, node);

        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(29), tempData, node);

        // The bank is locked again after the last write, and also in the finally block when an
        // earlier write throws.
        }
        finally
        {
            LockMemoryBank((ushort)AddressTable.mq(11), node);
        }
    }

    protected override void StoreMessageValues(CommunicationMessage message)
    {
        // The branches are checked by reply address, and each one returns after filling its slot,
        // so a message sets at most one slot. A reply with any other address is ignored.
        if (message.Addr == AddressTable.mq(20))
        {
            _values[AddressTable.mq(1)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(21))
        {
            _values[AddressTable.mq(10)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(22))
        {
            _values[AddressTable.mq(9)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(23))
        {
            _values[AddressTable.mq(8)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(24))
        {
            // Three bytes of the reply are shifted into place and OR-ed into one int, which
            // matches how WriteMemoryBanks splits this value.
            _values[AddressTable.mq(3)] = message.Data[AddressTable.mq(0)] << AddressTable.mq(14) | message.Data[AddressTable.mq(1)] << AddressTable.mq(9) | message.Data[AddressTable.mq(3)];
            return;
        }
        if (message.Addr == AddressTable.mq(25))
        {
            _values[AddressTable.mq(0)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(26))
        {
            _values[AddressTable.mq(6)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(27))
        {
            _values[AddressTable.mq(7)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(28))
        {
            _values[AddressTable.mq(4)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(29))
        {
            // Only this address notifies observers, and it passes the whole array, including any
            // slots still at -1.
            _values[AddressTable.mq(5)] = message.Data[AddressTable.mq(0)] << AddressTable.mq(9) | message.Data[AddressTable.mq(1)];
            //Invoke Observers
            di(_values);
        }
    }
    /// <summary>
    /// Helper method
    /// </summary>
    private void __PopulateInitValues()
    {
        // Sets -1 in every slot as the marker for a value that has not been read yet.
        for (int i = AddressTable.mq(0); i < _values.Length; i += AddressTable.mq(1))
            _values[i] = -1;

    }
}
