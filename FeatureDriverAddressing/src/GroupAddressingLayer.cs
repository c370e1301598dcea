/*
 * Maps driver addressing settings onto one memory bank of a network node, the bank given by
 * me(11). Read methods queue bank reads. Their callbacks decode the returned bytes and add rows to
 * the FeatureData tables for DMX address and grouping. Write methods pack values into byte arrays
 * and write them between an unlock and a lock of that bank. Group size and group address come back
 * in separate callbacks and are joined through the _groupSize field.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class GroupAddressingLayer : MemoryBankLayerBase
{
    internal GroupAddressingLayer(ICommunicationManager commManager)
        : base(commManager) { }


    /// <summary>
    /// Builds a new one-entry list on each call, naming the bank that every read and write in this
    /// class targets.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        List<UInt16> usedMemoryBanks = new List<UInt16>();

        usedMemoryBanks.Add((UInt16)ConstantProvider.me(11));

        return usedMemoryBanks;
    }

    protected override void ReadGroupAddressBank(NetworkNode node)
    {
        // Passes me(0), the same value that sizes the DMX write buffer, and routes the reply to
        // OnDmxAddressMessage.
        ReadMemoryBank((UInt16)ConstantProvider.me(11), (Byte)ConstantProvider.me(12), (Byte)ConstantProvider.me(0), OnDmxAddressMessage, node);
    }

    protected override void ReadGroupBanks(NetworkNode node)
    {
        // The size read is queued before the address read because OnGroupAddressMessage pairs the
        // address with whatever _groupSize holds when it runs.
        ReadMemoryBank((UInt16)ConstantProvider.me(11), (Byte)ConstantProvider.me(9), (Byte)ConstantProvider.me(1), StoreGroupSize, node);
        ReadMemoryBank((UInt16)ConstantProvider.me(11), (Byte)ConstantProvider.me(7), (Byte)ConstantProvider.me(1), OnGroupAddressMessage, node);
    }

    protected override void ApplyDmxAddress(Int32 dmxAddress, NetworkNode node)
    {
        var dataToWrite = new Byte[ConstantProvider.me(0)];

        // Splits the address into two bytes, the value shifted right by me(5) and the masked
        // remainder; OnDmxAddressMessage rebuilds it by shifting the first back and OR-ing in the
        // second.
        dataToWrite[ConstantProvider.me(2)] = (Byte)((dmxAddress >> ConstantProvider.me(5)) & ConstantProvider.me(10));
        dataToWrite[ConstantProvider.me(1)] = (Byte)(dmxAddress & ConstantProvider.me(10));
        // Unlock, write and lock all target the same bank and run in this order.
        UnlockMemoryBank((UInt16)ConstantProvider.me(11), node);
        WriteMemoryBank((UInt16)ConstantProvider.me(11), (Byte)ConstantProvider.me(12), dataToWrite, node);
        LockMemoryBank((UInt16)ConstantProvider.me(11), node);
    }

        
    protected override void WriteGroupSettings(Int32 groupSize, Int32 groupAddress, NetworkNode node)
    {
        Byte[] dataToWrite;

        UnlockMemoryBank((UInt16)ConstantProvider.me(11), node);

        dataToWrite = new Byte[ConstantProvider.me(1)];
        // The Byte cast keeps only the low eight bits, so a group address of 300 would be stored
        // as 44; group size below is cast the same way.
        dataToWrite[ConstantProvider.me(2)] = (Byte)groupAddress;
        WriteMemoryBank((UInt16)ConstantProvider.me(11), (Byte)ConstantProvider.me(7), dataToWrite, node);

        dataToWrite = new Byte[ConstantProvider.me(1)];
        dataToWrite[ConstantProvider.me(2)] = (Byte)groupSize;
        WriteMemoryBank((UInt16)ConstantProvider.me(11), (Byte)ConstantProvider.me(9), dataToWrite, node);

        LockMemoryBank((UInt16)ConstantProvider.me(11), node);
    }


    protected void OnDmxAddressMessage(CommunicationMessage message)
    {
        // Reverses the split done in ApplyDmxAddress; the Byte elements are promoted to Int32
        // before the shift, so the shifted part is not cut off.
        AddDmxAddressRow(message.Data[ConstantProvider.me(2)] << ConstantProvider.me(5) | message.Data[ConstantProvider.me(1)]);
    }

    protected void StoreGroupSize(CommunicationMessage message)
    {
        // Only records the size; no row is added until OnGroupAddressMessage runs and reads this
        // field.
        _groupSize = message.Data[ConstantProvider.me(2)];
    }

    protected void OnGroupAddressMessage(CommunicationMessage message)
    {
        AddGroupingRow(_groupSize, message.Data[ConstantProvider.me(2)]);
    }

    protected void AddGroupingRow(Int32 groupSize, Int32 groupAddress)
    {
        var row = new Object[ConstantProvider.me(0)];
        // Row layout puts group size at index me(2) and group address at me(1), in an array of
        // me(0) slots.
        row[ConstantProvider.me(2)] = groupSize;
        row[ConstantProvider.me(1)] = groupAddress;
        FeatureData[Utility.FeatureSet.DriverAddressing.Grouping].Rows.Add(row);
    }

    protected void AddDmxAddressRow(Int32 groupAddress)
    {
        var row = new Object[ConstantProvider.me(1)];
        // The value stored here is the combined address rebuilt by OnDmxAddressMessage, kept as
        // the row's single column.
        row[ConstantProvider.me(2)] = groupAddress;
        FeatureData[Utility.FeatureSet.DriverAddressing.DmxAddress].Rows.Add(row);
    }
}
