using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Driver variant that keeps start address, personality and grouping in its own memory bank, with
/// offsets that differ from the base class. Reads and writes here must keep using the same bank and
/// offsets as each other.
/// </summary>
internal class PersonalityAddressingDevice : GroupAddressingDevice
{
    #region Constructor

    internal PersonalityAddressingDevice(ICommunicationManager commManager) : base(commManager) { }

    #endregion Constructor

    #region Public Methods

    //*********************************************************************
    /// <summary>
    /// See base class.
    /// </summary>
    //*********************************************************************
    public override List<ushort> UsedMemoryBanks()
    {
        // Replaces the base list rather than extending it, so this device reports only its own
        // bank.
        return new List<ushort> { (ushort)ValueTable.me(6) };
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
        // The byte count and the slot order in the buffer must match what HandleDmxAddressMessage
        // expects when it reassembles the address.
        ReadMemoryBank((ushort)ValueTable.me(6),
            (byte)ValueTable.me(4),
            (byte)ValueTable.me(0),
            HandleDmxAddressMessage,
            node);
    }

    //*********************************************************************
    /// <summary>
    /// Sends the commands for reading the driver's personality.
    /// </summary>
    /// <param name="node"> Network node to send the commands to. </param>
    //*********************************************************************
    protected override void ReadPersonality(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.me(6),
            (byte)ValueTable.me(7),
            (byte)ValueTable.me(1),
            HandlePersonalityMessage,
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
        // The group size read is issued before the group address read. HandleGroupAddressMessage
        // pairs the address with the size stored by HandleGroupSizeMessage, so swapping the two
        // reads would pair each address with a stale size.
        ReadMemoryBank((ushort)ValueTable.me(6),
            (byte)ValueTable.me(8),
            (byte)ValueTable.me(1),
            HandleGroupSizeMessage,
            node);
        ReadMemoryBank((ushort)ValueTable.me(6),
            (byte)ValueTable.me(9),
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
        // The buffer holds the address in two bytes, with the high part in one slot and the low
        // part in the other. This layout must stay the mirror image of HandleDmxAddressMessage, or
        // a value read back will not equal the value written. Bits outside the two masked bytes
        // are dropped.
        var data = new byte[ValueTable.me(0)];
        data[ValueTable.me(2)] = (byte)((dmxAddress >> ValueTable.me(5)) & ValueTable.me(10));
        data[ValueTable.me(1)] = (byte)(dmxAddress & ValueTable.me(10));
        // Unlock comes after the buffer is built, so only the write itself sits between unlock and
        // lock. Any new write to this bank must also stay inside that pair.
        UnlockMemoryBank((ushort)ValueTable.me(6), node);
        WriteMemoryBank((ushort)ValueTable.me(6),
                        (byte)ValueTable.me(4),
                        data,
                        node);
        LockMemoryBank((ushort)ValueTable.me(6), node);
    }

    //*********************************************************************
    /// <summary>
    /// Sends the commands for writing the personality on a device. The
    /// memory bank is unlocked before writing and locked again afterwards.
    /// </summary>
    /// <param name="personality"> Personality of the device to set. </param>
    /// <param name="node"> Network node to send the commands to. </param>
    //*********************************************************************
    protected override void WritePersonality(byte personality, NetworkNode node)
    {
        // Every write to the bank is issued between this unlock and the lock below.
        UnlockMemoryBank((ushort)ValueTable.me(6), node);
        var data = new byte[ValueTable.me(1)];
        // Only the low eight bits of the personality are sent, since the value is already a byte.
        data[ValueTable.me(2)] = personality;
        WriteMemoryBank((ushort)ValueTable.me(6),
                        (byte)ValueTable.me(7),
                        data,
                        node);
        LockMemoryBank((ushort)ValueTable.me(6), node);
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
        // Both grouping writes share a single unlock/lock pair instead of locking after each one.
        UnlockMemoryBank((ushort)ValueTable.me(6), node);
        var addressData = new byte[ValueTable.me(1)];
        // The cast keeps only the low eight bits, so larger group addresses are silently
        // truncated. The same applies to the group size below.
        addressData[ValueTable.me(2)] = (byte)groupAddress;
        WriteMemoryBank((ushort)ValueTable.me(6),
                        (byte)ValueTable.me(9),
                        addressData,
                        node);
        var sizeData = new byte[ValueTable.me(1)];
        sizeData[ValueTable.me(2)] = (byte)groupSize;
        WriteMemoryBank((ushort)ValueTable.me(6),
                        (byte)ValueTable.me(8),
                        sizeData,
                        node);
        LockMemoryBank((ushort)ValueTable.me(6), node);
    }

    //**************************************************
    /// <summary>
    /// Adds a new personality to feature data.
    /// </summary>
    /// <param name="message"> The message containing the personality. </param>
    //**************************************************
    protected void HandlePersonalityMessage(CommunicationMessage message)
    {
        // Only the first byte of the reply is used. Any extra bytes are ignored.
        AddPersonalityRow(message.Data[ValueTable.me(2)]);
    }

    //**************************************************
    /// <summary>
    /// Adds a new personality to feature data.
    /// </summary>
    /// <param name="personality"> The personality. </param>
    //**************************************************
    protected void AddPersonalityRow(byte personality)
    {
        DataRowCollection rows = FeatureData[FeatureSet.DriverAddressing.Personality].Rows;
        // DataRowCollection.Add maps the values to columns in order and throws if there are more
        // values than the Personality table has columns.
        var values = new object[ValueTable.me(1)];
        values[ValueTable.me(2)] = personality;
        rows.Add(values);
    }

    #endregion Protected Methods
}
