using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using DeviceLayerInterface;
using Utility;

/// <summary>
/// Same read, write and row-building flow as AddressingDriver, but it uses a different memory bank
/// and its own offsets, and it adds personality.
/// </summary>
internal class PersonalityDriver : AddressingDriver
{
    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the 
    /// <see cref="PersonalityDriver"/> class.
    /// </summary>
    /// <param name="commManager">
    /// The Communication Manager.
    /// </param>
    internal PersonalityDriver(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// The used memory banks.
    /// </summary>
    /// <returns>
    /// The list of used memory banks.
    /// </returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this bank is reported, so the bank used by the base class is never listed for this
        // driver.
        return new List<ushort> { (ushort)ConstantTable.me(6) };
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// The read personality.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ReadPersonality(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantTable.me(6), 
            (byte)ConstantTable.me(7),  
            (byte)ConstantTable.me(1), 
            ReceivePersonality, 
            node); 
    }

    /// <summary>
    /// The read grouping.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ReadGrouping(NetworkNode node)
    {
        // As in the base class, size is requested before address so that HandleGroupAddress picks
        // up this node's cached size. The two offsets differ from the base class, so the pair
        // cannot be copied across between classes.
        ReadMemoryBank(
            (ushort)ConstantTable.me(6), 
            (byte)ConstantTable.me(8), 
            (byte)ConstantTable.me(1), 
            ReceiveGroupSize,
            node); 
        ReadMemoryBank(
            (ushort)ConstantTable.me(6), 
            (byte)ConstantTable.me(9), 
            (byte)ConstantTable.me(1), 
            this.HandleGroupAddress,
            node);  
    }

    /// <summary>
    /// The read dmx address.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ReadDmxAddress(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantTable.me(6), 
            (byte)ConstantTable.me(4), 
            (byte)ConstantTable.me(0),
            ReceiveDmxAddress,
            node); 
    }

    /// <summary>
    /// The write dmx address.
    /// </summary>
    /// <param name="dmxAddress">
    /// The dmx address.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
    {
        var data = new byte[ConstantTable.me(0)];
        // This uses the same two-byte split as the base class, written at this bank's own DMX
        // offset.
        data[ConstantTable.me(2)] = (byte)((dmxAddress >> ConstantTable.me(5)) & ConstantTable.me(10));
        data[ConstantTable.me(1)] = (byte)(dmxAddress & ConstantTable.me(10));

        // Unlock and lock bracket the single write, matching every other write in this bank.
        UnlockMemoryBank((ushort)ConstantTable.me(6), node);
        WriteMemoryBank(
            (ushort)ConstantTable.me(6), 
            (byte)ConstantTable.me(4), 
            data,
            node);
        LockMemoryBank((ushort)ConstantTable.me(6), node);
    }

    /// <summary>
    /// The write personality.
    /// </summary>
    /// <param name="personality">
    /// The personality.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void WritePersonality(byte personality, NetworkNode node)
    {
        // Personality shares the offset that the base class uses for group address, but here it is
        // in a different bank. Offsets only make sense together with their bank.
        UnlockMemoryBank((ushort)ConstantTable.me(6), node);

        var memoryBank = (ushort)ConstantTable.me(6);
        var address = (byte)ConstantTable.me(7);
        var data = new byte[ConstantTable.me(1)];
        // A personality is one byte, stored in the first slot of a one-byte buffer.
        data[ConstantTable.me(2)] = personality;
        WriteMemoryBank(memoryBank, address, data, node);

        LockMemoryBank((ushort)ConstantTable.me(6), node);
    }

    /// <summary>
    /// The write grouping.
    /// </summary>
    /// <param name="groupSize">
    /// The group size.
    /// </param>
    /// <param name="groupAddress">
    /// The group address.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
    {
        var memoryBank = (ushort)ConstantTable.me(6);
        UnlockMemoryBank(memoryBank, node);

        // These offsets match the ones ReadGrouping in this class reads from. Changing one side
        // alone would mix up size and address.
        var groupAddressAddress = (byte)ConstantTable.me(9);
        var addressData = new byte[ConstantTable.me(1)];
        addressData[ConstantTable.me(2)] = (byte)groupAddress;
        WriteMemoryBank(memoryBank, groupAddressAddress, addressData, node);

        var groupSizeAddress = (byte)ConstantTable.me(8);
        var sizeData = new byte[ConstantTable.me(1)];
        sizeData[ConstantTable.me(2)] = (byte)groupSize;
        WriteMemoryBank(memoryBank, groupSizeAddress, sizeData, node);

        LockMemoryBank(memoryBank, node);
    }

    #endregion
    /// <summary>
    /// The receive personality.
    /// </summary>
    /// <param name="message">
    /// The message.
    /// </param>
    protected void ReceivePersonality(CommunicationMessage message)
    {
        // Only the first byte of the reply is used as the personality.
        this.AddPersonalityRow(message.Data[ConstantTable.me(2)]);
    }

    /// <summary>
    /// The add personality row.
    /// </summary>
    /// <param name="personality">
    /// The personality.
    /// </param>
    protected void AddPersonalityRow(byte personality)
    {
        // The row has a single column, holding the personality byte.
        var row = new object[ConstantTable.me(1)];
        row[ConstantTable.me(2)] = personality;
        FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(row);
    }
}
