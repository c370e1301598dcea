using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Driver variant that holds start address and grouping in a single memory bank. Subclasses
/// override the bank and the offsets, but they reuse the message handlers and row builders defined
/// here.
/// </summary>
internal class GroupAddressingDevice : MemoryBankDevice
{
    #region Constructor

    internal GroupAddressingDevice(ICommunicationManager commManager) : base(commManager) { }

    #endregion Constructor

    #region Public Methods

    //*********************************************************************
    /// <summary>
    /// See base class.
    /// </summary>
    //*********************************************************************
    public override List<ushort> UsedMemoryBanks()
    {
        // The bank listed here must be the same bank that every read and write in this class
        // addresses.
        return new List<ushort> { (ushort)ValueTable.me(11) };
    }

    #endregion Public Methods

    #region Protected Methods

    //*********************************************************************
    /// <summary>
    /// Sends the commands for reading the DMX start address of a driver.
    /// </summary>
    /// <param name="node"> Network node to send the commands to. </param>
    //*********************************************************************
    protected override void ReadDmxAddress(NetworkNode node)
    {
        // Reads two bytes at the start address offset. HandleDmxAddressMessage relies on this
        // length.
        ReadMemoryBank((ushort)ValueTable.me(11),
            (byte)ValueTable.me(12),
            (byte)ValueTable.me(0),
            HandleDmxAddressMessage,
            node);
    }

    //*********************************************************************
    /// <summary>
    /// Sends the commands for reading the group size and the group address
    /// of a driver.
    /// </summary>
    /// <param name="node"> Network node to send the commands to. </param>
    //*********************************************************************
    protected override void ReadGrouping(NetworkNode node)
    {
        // The size read must be issued before the address read. HandleGroupAddressMessage uses the
        // size stored in _groupSize, so swapping the order pairs each address with the previous
        // size.
        ReadMemoryBank((ushort)ValueTable.me(11),
            (byte)ValueTable.me(9),
            (byte)ValueTable.me(1),
            HandleGroupSizeMessage,
            node);
        // Here the group address offset is the one that the personality variant uses for the
        // personality, so the offsets are specific to each class.
        ReadMemoryBank((ushort)ValueTable.me(11),
            (byte)ValueTable.me(7),
            (byte)ValueTable.me(1),
            HandleGroupAddressMessage,
            node);
    }

    //*********************************************************************
    /// <summary>
    /// Sends the commands for writing a new start address. The memory bank
    /// is unlocked before writing and locked again afterwards.
    /// </summary>
    /// <param name="dmxAddress"> DMX start address to write to device. </param>
    /// <param name="node"> Network node to send the commands to. </param>
    //*********************************************************************
    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        // The high byte goes into one slot and the low byte into the other, which is the reverse
        // of the reassembly in HandleDmxAddressMessage. The masks drop any bits above the two
        // bytes.
        var data = new byte[ValueTable.me(0)];
        data[ValueTable.me(2)] = (byte)((dmxAddress >> ValueTable.me(5)) & ValueTable.me(10));
        data[ValueTable.me(1)] = (byte)(dmxAddress & ValueTable.me(10));
        // Unlock is sent only after the data is built, so the single write sits between unlock and
        // lock.
        UnlockMemoryBank((ushort)ValueTable.me(11), node);
        WriteMemoryBank((ushort)ValueTable.me(11),
                        (byte)ValueTable.me(12),
                        data,
                        node);
        LockMemoryBank((ushort)ValueTable.me(11), node);
    }

    //*********************************************************************
    /// <summary>
    /// Sends the commands for writing the group address and group size.
    /// The memory bank is unlocked before writing and locked again
    /// afterwards.
    /// </summary>
    /// <param name="groupSize">
    /// Number of additional LED drivers to include in 
    /// the group.
    /// </param>
    /// <param name="groupAddress"> DMX group address. </param>
    /// <param name="node"> Network node to send the commands to. </param>
    //*********************************************************************
    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        // Both writes to the bank happen under one unlock and are followed by one lock.
        UnlockMemoryBank((ushort)ValueTable.me(11), node);
        var addressData = new byte[ValueTable.me(1)];
        // Only the low eight bits of the group address and group size are written.
        addressData[ValueTable.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)ValueTable.me(11),
                        (byte)ValueTable.me(7),
                        addressData,
                        node);
        var sizeData = new byte[ValueTable.me(1)];
        sizeData[ValueTable.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)ValueTable.me(11),
                        (byte)ValueTable.me(9),
                        sizeData,
                        node);
        LockMemoryBank((ushort)ValueTable.me(11), node);
    }

    //**************************************************
    /// <summary>
    /// Adds the DMX start address contained in the message to feature data.
    /// </summary>
    /// <param name="message"> The message containing the start address. </param>
    //**************************************************
    protected void HandleDmxAddressMessage(CommunicationMessage message)
    {
        // The shift binds tighter than the bitwise or, so the high byte is shifted before the low
        // byte is combined into it. The result can never exceed two bytes.
        AddDmxAddressRow(message.Data[ValueTable.me(2)] << ValueTable.me(5) | message.Data[ValueTable.me(1)]);
    }

    //**************************************************
    /// <summary>
    /// Remembers the group size contained in the message.
    /// </summary>
    /// <param name="message"> The message containing the group size. </param>
    //**************************************************
    protected void HandleGroupSizeMessage(CommunicationMessage message)
    {
        // The size is kept only until the next group address reply arrives, and no row is added
        // here. A later size reply overwrites it.
        _groupSize = message.Data[ValueTable.me(2)];
    }

    //**************************************************
    /// <summary>
    /// Adds the previously read group size together with the group address
    /// contained in the message to feature data.
    /// </summary>
    /// <param name="message"> The message containing the group address. </param>
    //**************************************************
    protected void HandleGroupAddressMessage(CommunicationMessage message)
    {
        // If no size reply came before this one, the row carries whatever value _groupSize already
        // held.
        AddGroupingRow(_groupSize, message.Data[ValueTable.me(2)]);
    }

    //**************************************************
    /// <summary>
    /// Adds a new group size and group address to feature data.
    /// </summary>
    /// <param name="groupSize"> Number of additional LED drivers in the group. </param>
    /// <param name="groupAddress"> The group address. </param>
    //**************************************************
    protected void AddGroupingRow(int groupSize, int groupAddress)
    {
        DataRowCollection rows = FeatureData[FeatureSet.DriverAddressing.Grouping].Rows;
        // The array order follows the Grouping table's column order: size first, then address.
        var values = new object[ValueTable.me(0)];
        values[ValueTable.me(2)] = groupSize;
        values[ValueTable.me(1)] = groupAddress;
        rows.Add(values);
    }

    //**************************************************
    /// <summary>
    /// Adds a new DMX start address to feature data.
    /// </summary>
    /// <param name="dmxAddress"> The DMX start address. </param>
    //**************************************************
    protected void AddDmxAddressRow(int dmxAddress)
    {
        DataRowCollection rows = FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows;
        // A single value fills the first column of the DmxAddress table. Any remaining columns
        // receive their defaults from the table.
        var values = new object[ValueTable.me(1)];
        values[ValueTable.me(2)] = dmxAddress;
        rows.Add(values);
    }

    #endregion Protected Methods
}
