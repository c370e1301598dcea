using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using DeviceLayerInterface;
using Utility;

internal class AddressingDriver : DriverAddressingScript
{
    private int _groupSize;

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the 
    /// <see cref="AddressingDriver"/> class.
    /// </summary>
    /// <param name="commManager">
    /// The Communication Manager.
    /// </param>
    internal AddressingDriver(ICommunicationManager commManager)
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
        return new List<ushort> { (ushort)ConstantTable.me(11) };
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// The read grouping.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ReadGrouping(NetworkNode node)
    {
        // Group size must be requested before group address. ReceiveGroupSize only caches the
        // value, and HandleGroupAddress writes the row using whatever size is cached at that
        // moment.
        ReadMemoryBank(
            (ushort)ConstantTable.me(11), 
            (byte)ConstantTable.me(9), 
            (byte)ConstantTable.me(1), 
            ReceiveGroupSize, 
            node);

        ReadMemoryBank(
            (ushort)ConstantTable.me(11), 
            (byte)ConstantTable.me(7), 
            (byte)ConstantTable.me(1), 
            HandleGroupAddress, 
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
            (ushort)ConstantTable.me(11), 
            (byte)ConstantTable.me(12), 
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
        // The address is split into two bytes, and ReceiveDmxAddress joins them back with the same
        // shift, so the byte order here must match the order used there.
        var data = new byte[ConstantTable.me(0)];
        // The mask keeps each byte to its low bits. Any bits of dmxAddress above the two bytes are
        // lost.
        data[ConstantTable.me(2)] = (byte)((dmxAddress >> ConstantTable.me(5)) & ConstantTable.me(10));
        data[ConstantTable.me(1)] = (byte)(dmxAddress & ConstantTable.me(10));

        // The bank is unlocked before the write and locked again right after it, so it stays
        // locked between operations.
        UnlockMemoryBank((ushort)ConstantTable.me(11), node);
        WriteMemoryBank(
            (ushort)ConstantTable.me(11), 
            (byte)ConstantTable.me(12), 
            data, 
            node);
        LockMemoryBank((ushort)ConstantTable.me(11), node);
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
        // Both grouping fields live in the same bank, so it is unlocked once for the pair of
        // writes and locked once after both.
        var memoryBank = (ushort)ConstantTable.me(11);
        UnlockMemoryBank(memoryBank, node);

        var groupAddressAddress = (byte)ConstantTable.me(7);
        var addressData = new byte[ConstantTable.me(1)];
        // The cast keeps only the low 8 bits of groupAddress.
        addressData[ConstantTable.me(2)] = (byte)groupAddress;
        WriteMemoryBank(memoryBank, groupAddressAddress, addressData, node);

        var groupSizeAddress = (byte)ConstantTable.me(9);
        var sizeData = new byte[ConstantTable.me(1)];
        // The cast keeps only the low 8 bits of groupSize.
        sizeData[ConstantTable.me(2)] = (byte)groupSize;
        WriteMemoryBank(memoryBank, groupSizeAddress, sizeData, node);

        LockMemoryBank(memoryBank, node);
    }

    #endregion

    /// <summary>
    /// The receive dmx address.
    /// </summary>
    /// <param name="message">
    /// The message.
    /// </param>
    protected void ReceiveDmxAddress(CommunicationMessage message)
    {
        // This rebuilds the value split by WriteDmxAddress: the first byte is shifted up and
        // OR-ed with the second.
        this.AddDmxAddressRow(message.Data[ConstantTable.me(2)] << ConstantTable.me(5) | message.Data[ConstantTable.me(1)]);
    }

    /// <summary>
    /// The receive group size.
    /// </summary>
    /// <param name="message">
    /// The message.
    /// </param>
    protected void ReceiveGroupSize(CommunicationMessage message)
    {
        // This value is only cached here. No row is added until the matching group address arrives
        // in HandleGroupAddress.
        this._groupSize = message.Data[ConstantTable.me(2)];
    }

    /// <summary>
    /// The group address.
    /// </summary>
    /// <param name="message">
    /// The message.
    /// </param>
    protected void HandleGroupAddress(CommunicationMessage message)
    {
        // This pairs the address with the last cached group size. If no size has been received
        // yet, the row gets the field's current value.
        this.AddGroupingRow(this._groupSize, message.Data[ConstantTable.me(2)]);
    }

    /// <summary>
    /// The add grouping row.
    /// </summary>
    /// <param name="groupSize">
    /// The group size.
    /// </param>
    /// <param name="groupAddress">
    /// The group address.
    /// </param>
    protected void AddGroupingRow(int groupSize, int groupAddress)
    {
        // The slot order must match the column order of the Grouping table: size first, then
        // address.
        var row = new object[ConstantTable.me(0)];
        row[ConstantTable.me(2)] = groupSize;
        row[ConstantTable.me(1)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(row);
    }

    /// <summary>
    /// The add dmx address row.
    /// </summary>
    /// <param name="groupAddress">
    /// The dmx address.
    /// </param>
    protected void AddDmxAddressRow(int groupAddress)
    {
        // The value stored here is the DMX address joined by ReceiveDmxAddress, despite the
        // parameter name.
        var row = new object[ConstantTable.me(1)];
        row[ConstantTable.me(2)] = groupAddress;
        FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(row);
    }
}
