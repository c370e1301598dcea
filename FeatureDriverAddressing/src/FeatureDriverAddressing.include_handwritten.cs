/*
 * Reads and writes a device's DMX address and group settings in the memory bank
 * MemoryLayoutConstants.me(11). Reads issue ReadMemoryBank requests, and their callbacks decode
 * the reply bytes and append rows to FeatureData tables. Writes pack values into byte arrays and
 * send them between UnlockMemoryBank and LockMemoryBank of the same bank. Group reading shares
 * _groupSize between two callbacks, so the size must arrive before the address.
 */
using System;
using System.Collections.Generic;

using NetworkLayout;
using CommLayer;
using CommLayerInterface;

using Utility;

using FeatureGenerics;

class FeatureLayout : DeviceLayoutBase
{
    internal FeatureLayout(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns a one-element list naming the bank every read and write here uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)MemoryLayoutConstants.me(11),
        };
    }

    /// <summary>
    /// Requests the two-byte DMX address field at me(12); ApplyDmxAddressMessage decodes the reply.
    /// </summary>
    protected override void ReadDmxAddressBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryLayoutConstants.me(11),
           (byte)MemoryLayoutConstants.me(12),
           2,
           ApplyDmxAddressMessage, node);
    }

    protected override void ReadGroupSettingBanks(NetworkNode node)
    {
        // The size request is issued first so StoreGroupSize sets _groupSize before
        // ApplyGroupAddressMessage pairs it with the address; swapping them would pair the address
        // with a stale size.
        ReadMemoryBank((ushort)MemoryLayoutConstants.me(11),
           (byte)MemoryLayoutConstants.me(9),
           1,
           StoreGroupSize, node);

        ReadMemoryBank((ushort)MemoryLayoutConstants.me(11),
           (byte)MemoryLayoutConstants.me(7),
           1,
           ApplyGroupAddressMessage, node);
    }

    protected override void WriteDmxAddress(Int32 dmxAddress, NetworkNode node)
    {
        Byte[] buffer = new Byte[2];

        // Stores the address high byte first: 513 (0x0201) gives {0x02, 0x01}, and bits above the
        // low 16 are dropped.
        buffer[0] = (Byte)((dmxAddress >> 8) & 0xff);
        buffer[1] = (Byte)(dmxAddress & 0xff);

        // The write sits between an unlock and a lock of the same bank.
        UnlockMemoryBank((ushort)MemoryLayoutConstants.me(11), node);
        WriteMemoryBank((ushort)MemoryLayoutConstants.me(11), (byte)MemoryLayoutConstants.me(12), buffer, node);
        LockMemoryBank((ushort)MemoryLayoutConstants.me(11), node);
    }

    protected override void WriteGroupSettings(Int32 groupSize, Int32 groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryLayoutConstants.me(11), node);

        // The byte casts keep only the low eight bits, so a group address of 300 is stored as 44;
        // the address is written before the size.
        WriteMemoryBank((ushort)MemoryLayoutConstants.me(11),
                        (byte)MemoryLayoutConstants.me(7),
                        new byte[1] { (byte)groupAddress },
                        node);

        WriteMemoryBank((ushort)MemoryLayoutConstants.me(11),
                        (byte)MemoryLayoutConstants.me(9),
                        new byte[1] { (byte)groupSize },
                        node);

        LockMemoryBank((ushort)MemoryLayoutConstants.me(11), node);
    }

    protected void ApplyDmxAddressMessage(CommunicationMessage message)
    {
        // Rebuilds the address from the high and low bytes: {0x02, 0x01} gives 513, the inverse of
        // WriteDmxAddress.
        AddDmxAddressRow(message.Data[0] << 8 | message.Data[1]);
    }

    protected void StoreGroupSize(CommunicationMessage message)
    {
        // Kept in a field because the group address arrives in a separate message.
        _groupSize = message.Data[0];
    }

    protected void ApplyGroupAddressMessage(CommunicationMessage message)
    {
        AddGroupRow(_groupSize, (Int32)message.Data[0]);
    }

    protected void AddGroupRow(Int32 groupSize, Int32 groupAddress)
    {
        // Each row is an object array holding size then address.
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(new Object[]
        {
            groupSize, groupAddress
        });
    }

    protected void AddDmxAddressRow(Int32 dmxAddress)
    {
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(new Object[]
        {
            dmxAddress
        });
    }
}
