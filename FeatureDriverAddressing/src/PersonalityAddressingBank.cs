/*
 * Overrides the DMX address and grouping reads and writes so they use a different memory bank and
 * different offsets, and adds reading and writing of a personality value. The reply handlers are
 * inherited, so DMX and grouping replies still become rows in the same way. That includes the
 * _groupSize hand-off from the size callback to the address callback. Personality replies become
 * rows in their own table.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class PersonalityAddressingBank : DriverAddressingBank
{
    internal PersonalityAddressingBank(ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// Returns only this bank, so the parent's bank is not included in the list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)MemoryMap.me(6),
        };
    }

    #region Get memory bank values

    protected override void ReadDmxAddress(NetworkNode node)
    {
        // The offset differs from the parent's but the length is the same, so the inherited
        // OnDmxAddressRead reassembles the two bytes unchanged.
        ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(4), (byte)MemoryMap.me(0), message => OnDmxAddressRead(message), node);
    }

    protected override void ReadPersonality(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(7), (byte)MemoryMap.me(1), message => OnPersonalityRead(message), node);
    }

    protected override void ReadGroupingSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(8), (byte)MemoryMap.me(1), message => OnGroupSizeRead(message), node);
        ReadMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(9), (byte)MemoryMap.me(1), message => OnGroupAddressRead(message), node);
    }

    #endregion

    #region Set memory bank values

    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        var data = new byte[MemoryMap.me(0)];
        // This is the same split as in the parent; only the bank and the offset differ.
        data[MemoryMap.me(2)] = (byte)((dmxAddress >> MemoryMap.me(5)) & MemoryMap.me(10));
        data[MemoryMap.me(1)] = (byte)(dmxAddress & MemoryMap.me(10));
        UnlockMemoryBank((ushort)MemoryMap.me(6), node);
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(4), data, node);
        LockMemoryBank((ushort)MemoryMap.me(6), node);
    }

    protected override void WritePersonality(byte personality, NetworkNode node)
    {
        //Unlock - write - lock
        UnlockMemoryBank((ushort)MemoryMap.me(6), node);
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(7), new byte[]
        {
            personality
        }, node);
        LockMemoryBank((ushort)MemoryMap.me(6), node);
    }

    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryMap.me(6), node);
        // Here the size is written before the address, which is the reverse of the parent's order.
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(8), new byte[]
        {
            (byte)groupSize
        }, node);
        WriteMemoryBank((ushort)MemoryMap.me(6), (byte)MemoryMap.me(9), new byte[]
        {
            (byte)groupAddress
        }, node);
        LockMemoryBank((ushort)MemoryMap.me(6), node);
    }

    #endregion

    #region Message Handlers

    protected void OnPersonalityRead(CommunicationMessage message)
    {
        // Only one byte of the reply is taken as the personality value.
        AddPersonalityRow(message.Data[MemoryMap.me(2)]);
    }

    protected void AddPersonalityRow(byte personality)
    {
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(new object[]
        {
            personality
        });
    }

    #endregion
}
