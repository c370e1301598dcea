using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FeatureGenerics;
using Utility;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Implementation of Indoor FENRARA fixture
/// </summary>
class DimmerProfileTwo : FeatureFenraraIndoorBaseImpl
{
    /// <summary>
    /// C'tor
    /// </summary>
    /// <param name="commManager">Communication Manager of the device</param>
    internal DimmerProfileTwo(ICommunicationManager commManager)
        : base(commManager) { }

    /// <summary>
    /// Lists all memory banks the feature uses
    /// </summary>
    /// <returns>List of memory bank addresses</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This is the same single bank as the other profile. Only the byte order differs.
        return new List<ushort> { (ushort)ConstantTable.tb(31) };
    }
    /// <summary>
    /// Read dimming start, stop and switch off values from device
    /// </summary>
    /// <param name="node">Node of the device in the network layout</param>
    protected override void ReadDimRange(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(7),
            (byte)ConstantTable.tb(3),
            HandleDimRangeMessage,
            node);
        ReadMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(32),
            (byte)ConstantTable.tb(3),
            HandleDimRangeMessage,
            node);
        ReadMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(22),
            (byte)ConstantTable.tb(3),
            HandleDimRangeMessage,
            node);
    }
    /// <summary>
    /// Read dimming start and stop value from device
    /// </summary>
    /// <param name="message">Received communication message</param>
    protected override void ParseDimRangeMessage(CommunicationMessage message)
    {
        byte addr = message.Addr;
        if (addr == ConstantTable.tb(7))
        {
            // The byte roles are swapped compared with DimmerProfileOne. Here index tb(2) is the
            // shifted byte and index tb(0) is added.
            _dimStart = (message.Data[ConstantTable.tb(2)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(0)];
        }
        else if (addr == ConstantTable.tb(32))
        {
            _dimStop = (message.Data[ConstantTable.tb(2)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(0)];
        }
        else if (addr == ConstantTable.tb(22))
        {
            _switchOff = (message.Data[ConstantTable.tb(2)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(0)];
            // The three values are reported together only here. This relies on the start and stop
            // replies having been handled earlier, in the order ReadDimRange requests them.
            OnNodeDimValuesRead(_dimStart, _dimStop, _switchOff);
        }
    }
    /// <summary>
    /// Handle dim level message
    /// </summary>
    /// <param name="message">Received communication message</param>
    protected override void OnDimLevelReceived(CommunicationMessage message)
    {
        // Only one byte is used, so the dim level always falls in 0 to 255.
        OnDimLevelRead((int)message.Data[ConstantTable.tb(2)]);
    }
    /// <summary>
    /// Read device dim level
    /// </summary>
    /// <param name="node">Node of the device in the network layout</param>
    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(6),
            (byte)ConstantTable.tb(0),
            OnDimLevelReceived,
            node);
    }
    /// <summary>
    /// Set device dim level
    /// </summary>
    /// <param name="dimLevel">Dim level</param>
    /// <param name="node">Node of the device in the network layout</param>
    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        // Out-of-range levels throw here, before the bank is unlocked.
        byte bDimLevel = Convert.ToByte(dimLevel);
        // The write must sit between this unlock and the lock that follows.
        this.UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
        byte[] data = new byte[ConstantTable.tb(0)];
        data[ConstantTable.tb(2)] = bDimLevel;
        this.WriteMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(6),
            data,
            node);
        this.LockMemoryBank((ushort)ConstantTable.tb(31), node);
    }
    /// <summary>
    /// Set device dim start and stop values
    /// </summary>
    /// <param name="dimStart">Dim start value</param>
    /// <param name="dimStop">Dim stop value</param>
    /// <param name="switchOff">Switch off value</param>
    /// <param name="node">Node of the device in the network layout</param>
    protected override void SetDimValues(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        // Each value must fit 0 to 65535, or Convert.ToUInt16 throws before the bank is unlocked.
        byte[] bDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] bDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        byte[] bSwitchOff = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        // The reversal happens on little-endian hosts, so the high byte always goes first. For
        // example, 300 (0x012C) is sent as {0x01, 0x2C}. This order is the opposite of
        // DimmerProfileOne.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(bDimStart);
            Array.Reverse(bDimStop);
            Array.Reverse(bSwitchOff);
        }
        // All three writes share one unlock window.
        this.UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
        this.WriteMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(7),
            bDimStart,
            node);
        this.WriteMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(32),
            bDimStop,
            node);
        this.WriteMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(22),
            bSwitchOff,
            node);
        this.LockMemoryBank((ushort)ConstantTable.tb(31), node);
    }
    /// <summary>
    /// Set device dim start and stop values
    /// </summary>
    /// <param name="dimStart">Dim start value</param>
    /// <param name="dimStop">Dim stop value</param>
    /// <param name="node">Node of the device in the network layout</param>
    protected override void SetDimValues(int dimStart, int dimStop, NetworkNode node)
    {
        // Two-value variant: the switch-off value on the device is not written.
        byte[] bDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] bDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        // Same as above, high byte first on every host.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(bDimStart);
            Array.Reverse(bDimStop);
        }
        // Both writes share one unlock window.
        this.UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
        this.WriteMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(7),
            bDimStart,
            node);
        this.WriteMemoryBank((ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(32),
            bDimStop,
            node);
        this.LockMemoryBank((ushort)ConstantTable.tb(31), node);
    }
}
