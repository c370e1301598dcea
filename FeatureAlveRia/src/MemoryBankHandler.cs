using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;

internal class MemoryBankHandler : BankDeviceBase
{
    public MemoryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    //List the memory banks used by this application
    public override List<ushort> UsedMemoryBanks()
    {
        // Every bank call below uses this same id, so the list and the calls must change together.
        return new List<ushort>()
        {
            (ushort)ConstantLookup.le(4)
        };
    }

    /// <summary>
    /// Read from the tag's memory bank
    /// This is an asynchronous call!! The transaction reply arrives in OnMessageReceived
    /// The transaction reply will contain the requested data
    /// The architecture of the result returned depends on the layout of the rfid tag.
    /// For memory banks that are more complex look at available parser methods to assist
    /// in translating the payload as these examples describe 16 bit ints
    /// </summary>
    protected override void ReadFromTag(NetworkNode node)
    {
        // The result is not returned here; it arrives later in OnMessageReceived and is passed to
        // cr there.
        ReadMemoryBank((ushort)ConstantLookup.le(4), (byte)ConstantLookup.le(3), (byte)ConstantLookup.le(2), cr, node);
        //reads memory bank at specified start location with a specified length
    }

    /// <summary>
    /// Write the passed int to the tag
    /// This is an asynchronous call!!
    /// </summary>
    protected override void OnWriteRequested(int value, NetworkNode node)
    {
        //byte array needs to be an even length
        byte[] contentBytes = BitConverter.GetBytes(Convert.ToUInt16(value)); // Data must be in byte array format

        // Tags store the value big-endian, so reverse on little-endian hosts; a big-endian host
        // already has the right order.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(contentBytes); // Reverse the array if the host is little endian
        // Unlock, write and lock run in this order on the same bank, so the bank is only left
        // unlocked for the write.
        UnlockMemoryBank((ushort)ConstantLookup.le(4), node); // Must unlock memory bank before accessing it

        //write the two byte int to the tag into memory bank on specified word (a big endian 16 bit int)
        WriteMemoryBank((ushort)ConstantLookup.le(4), (byte)ConstantLookup.le(3), contentBytes, node);

        LockMemoryBank((ushort)ConstantLookup.le(4), node); // Must remember to always lock memory banks
    }

    /// <summary>
    /// Handle the data returned from the tag in an asynchronous fashion
    /// </summary>
    protected override void OnMessageReceived(CommunicationMessage message)
    {
        byte[] valueBytes = message.Data; // Get the data from the message
        if (BitConverter.IsLittleEndian)
            Array.Reverse(valueBytes);
        // The bytes were reversed on little-endian hosts, so the big-endian value from the tag is
        // converted into host order before it is read as a 16-bit number.
        int value = BitConverter.ToUInt16(valueBytes, ConstantLookup.le(1)); // Ensure proper typecasting
        cr(value);
    }
}
