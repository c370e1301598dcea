using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

/// <summary>
/// This driver reads and writes DMX address and grouping in a single memory bank.
/// PersonalityDmxDriver reuses its message parsers with different offsets.
/// </summary>
class DmxAddressingDriver : AddressingDriverBase
{
    internal DmxAddressingDriver(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Gets the memory banks used by this feature.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ValueTable.me(11),
        };
    }

    /// <summary>
    /// Retrieves the DMX Address from the current device.
    /// </summary>
    protected override void ReadDmxAddressBank( NetworkNode node )
    {
        // This reads two bytes, in the same order that WriteDmxAddressState lays them out.
        base.ReadMemoryBank( (ushort)ValueTable.me(11), (byte)ValueTable.me(12), (byte)ValueTable.me(0), ReadDmxAddressMessage, node );
    }

    /// <summary>
    /// Retrieves the Group Size & Group Address from the current device.
    /// </summary>
    protected override void ReadGroupingAndDmxBanks( NetworkNode node )
    {
        // The size is requested first so that _groupSize is set before the group address reply
        // builds its row.
        base.ReadMemoryBank( (ushort)ValueTable.me(11), (byte)ValueTable.me(9), (byte)ValueTable.me(1), ReadGroupSizeMessage, node );
        base.ReadMemoryBank( (ushort)ValueTable.me(11), (byte)ValueTable.me(7), (byte)ValueTable.me(1), ReadGroupAddressMessage, node );
    }

    /// <summary>
    /// Updates the DMX Address
    /// </summary>
    protected override void WriteDmxAddressState( int dmxAddress, NetworkNode node )
    {
        byte[] mem;
        mem = new byte[ValueTable.me(0)];

        // The high part goes in the first byte and the low byte second, which matches
        // ReadDmxAddressMessage.
        mem[ValueTable.me(2)] = (byte)((dmxAddress >> ValueTable.me(5)) & ValueTable.me(10));

        mem[ValueTable.me(1)] = (byte)(dmxAddress & ValueTable.me(10));

        // The write is bracketed by unlock and lock. Writes to the bank are only issued while it
        // is unlocked.
        UnlockMemoryBank( (ushort)ValueTable.me(11), node );

        base.WriteMemoryBank( (ushort)ValueTable.me(11), (byte)ValueTable.me(12), mem, node );

        LockMemoryBank( (ushort)ValueTable.me(11), node );

        return;
    }

    /// <summary>
    /// Updates the Group Size and Group Address
    /// </summary>
    protected override void WriteGroupAddressing( int groupSize, int groupAddress, NetworkNode node )
    {
        base.UnlockMemoryBank( (ushort)ValueTable.me(11), node );

        byte[] addressMem = new byte[ValueTable.me(1)];
        // The values are truncated to one byte each by the casts.
        addressMem[ValueTable.me(2)] = (byte)groupAddress;
        base.WriteMemoryBank( (ushort)ValueTable.me(11), (byte)ValueTable.me(7), addressMem, node );

        byte[] sizeMem = new byte[ValueTable.me(1)];
        sizeMem[ValueTable.me(2)] = (byte)groupSize;
        base.WriteMemoryBank( (ushort)ValueTable.me(11), (byte)ValueTable.me(9), sizeMem, node );

        LockMemoryBank( (ushort)ValueTable.me(11), node );

        return;
    }

    /// <summary>
    /// Parses the DMX Address and updates the DMX Address table
    /// </summary>
    protected void ReadDmxAddressMessage( CommunicationMessage message )
    {
        // The first byte is shifted up and ORed with the second, which reverses the split made in
        // WriteDmxAddressState.
        AddDmxAddressRow( ( message.Data[ValueTable.me(2)] << ValueTable.me(5) ) | message.Data[ValueTable.me(1)] );
    }

    /// <summary>
    /// Parses the Group Size and Updates the private member
    /// </summary>
    protected void ReadGroupSizeMessage( CommunicationMessage message )
    {
        // This value is kept between messages, so a group address reply uses the most recently
        // read size.
        _groupSize = message.Data[ValueTable.me(2)];
    }

    /// <summary>
    /// Parses the Group Address and updates the Group table
    /// </summary>
    protected void ReadGroupAddressMessage( CommunicationMessage message )
    {
        // If no size reply has arrived, the row takes the field's current or default value.
        AddGroupingRow( _groupSize, message.Data[ValueTable.me(2)] );
    }

    /// <summary>
    /// Updates the Group table
    /// </summary>
    protected void AddGroupingRow( int groupSize, int groupAddress )
    {
        // Column order is size first and then address, so it must match the Grouping table layout.
        object[] row = new object[ValueTable.me(0)];
        row[ValueTable.me(2)] = groupSize;
        row[ValueTable.me(1)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add( row );
    }

    /// <summary>
    /// Updates the DMX Address table
    /// </summary>
    protected void AddDmxAddressRow( int groupAddress )
    {
        // The parameter holds the DMX address despite its name, and fills the table's only column.
        object[] row = new object[ValueTable.me(1)];
        row[ValueTable.me(2)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add( row );
    }
}
