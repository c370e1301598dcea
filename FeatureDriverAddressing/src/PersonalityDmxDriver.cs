using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

class PersonalityDmxDriver : DmxAddressingDriver
{
    internal PersonalityDmxDriver(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Gets the memory banks used by this feature.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ValueTable.me(6),
        };
    }

    /// <summary>
    /// Retrieves the DMX Address from the current device.
    /// </summary>
    protected override void ReadDmxAddressBank( NetworkNode node )
    {
        // The DMX address spans two bytes in this bank, and ReadDmxAddressMessage rebuilds them
        // into one value.
        base.ReadMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(4), (byte)ValueTable.me(0), ReadDmxAddressMessage, node );
    }

    /// <summary>
    /// Retrieves the Personality from the current device.
    /// </summary>
    protected override void ReadFeaturePersonality( NetworkNode node )
    {
        base.ReadMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(7), (byte)ValueTable.me(1), ReadPersonalityMessage, node );
    }

    /// <summary>
    /// Retrieves the Group Size & Group Address from the current device.
    /// </summary>
    protected override void ReadGroupingAndDmxBanks( NetworkNode node )
    {
        // The size read is issued before the address read because ReadGroupAddressMessage pairs
        // each address with whatever _groupSize holds when it arrives.
        base.ReadMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(8), (byte)ValueTable.me(1), ReadGroupSizeMessage, node );
        base.ReadMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(9), (byte)ValueTable.me(1), ReadGroupAddressMessage, node );
    }

    /// <summary>
    /// Updates the DMX Address
    /// </summary>
    protected override void WriteDmxAddressState( int dmxAddress, NetworkNode node )
    {
        byte[] mem;
        mem = new byte[ValueTable.me(0)];

        // The high part of the address goes in the first byte, shifted down and masked to one
        // byte. ReadDmxAddressMessage reverses this layout.
        mem[ValueTable.me(2)] = (byte)((dmxAddress >> ValueTable.me(5)) & ValueTable.me(10));

        // The low byte goes second. Any bits above the two bytes are dropped.
        mem[ValueTable.me(1)] = (byte)(dmxAddress & ValueTable.me(10));

        // The bank is unlocked only around the write, so it is left locked again once the write
        // has been issued.
        UnlockMemoryBank( (ushort)ValueTable.me(6), node );

        base.WriteMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(4), mem, node );

        LockMemoryBank( (ushort)ValueTable.me(6), node );

        return;
    }

    /// <summary>
    /// Updates the Personality
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86( byte personality, NetworkNode node )
    {
        // This is the same unlock, write and lock sequence as the DMX address, but for the single
        // personality byte.
        base.UnlockMemoryBank( (ushort)ValueTable.me(6), node );

        byte[] mem = new byte[ValueTable.me(1)];
        // The cast-free byte is stored as is. Every personality value fits, so there is no
        // truncation here.
        mem[ValueTable.me(2)] = personality;
        base.WriteMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(7), mem, node );

        base.LockMemoryBank( (ushort)ValueTable.me(6), node );

        return;
    }

    /// <summary>
    /// Updates the Group Size and Group Address
    /// </summary>
    protected override void WriteGroupAddressing( int groupSize, int groupAddress, NetworkNode node )
    {
        base.UnlockMemoryBank( (ushort)ValueTable.me(6), node );

        byte[] addressMem = new byte[ValueTable.me(1)];
        // The casts keep only the low byte of the group values. Larger ints wrap without any
        // error.
        addressMem[ValueTable.me(2)] = (byte)groupAddress;
        base.WriteMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(9), addressMem, node );

        byte[] sizeMem = new byte[ValueTable.me(1)];
        sizeMem[ValueTable.me(2)] = (byte)groupSize;
        // Both writes share one unlock and lock pair, which keeps the bank open for as short a
        // time as possible.
        base.WriteMemoryBank( (ushort)ValueTable.me(6), (byte)ValueTable.me(8), sizeMem, node );

        LockMemoryBank( (ushort)ValueTable.me(6), node );

        return;
    }


    /// <summary>
    /// Parses the personality and updates the Personality table
    /// </summary>
    protected void ReadPersonalityMessage( CommunicationMessage message )
    {
        // Only the first data byte is used. Each reply adds a new row and never replaces an
        // existing one.
        AddPersonalityRow( message.Data[ValueTable.me(2)] );
    }

    /// <summary>
    /// Updates the Personality table
    /// </summary>
    protected void AddPersonalityRow( byte personality )
    {
        object[] row = new object[ValueTable.me(1)];
        row[ValueTable.me(2)] = personality;
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add( row );
    }
}
