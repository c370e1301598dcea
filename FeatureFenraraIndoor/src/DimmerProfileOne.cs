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
class DimmerProfileOne : FeatureFenraraIndoorBaseImpl
{
    /// <summary>
    /// C'tor
    /// </summary>
    /// <param name="commManager">Communication Manager of the device</param>
    internal DimmerProfileOne(ICommunicationManager commManager)
        : base(commManager) { }

    /// <summary>
    /// Lists all memory banks the feature uses
    /// </summary>
    /// <returns>List of memory bank addresses</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // The feature uses only this one bank. Every read and write below addresses it with the
        // same tb(31) value.
        return new List<ushort> { (ushort)ConstantTable.tb(31) };
    }
    /// <summary>
    /// Read dimming start, stop and switch off values from device
    /// </summary>
    /// <param name="node">Node of the device in the network layout</param>
    protected override void ReadDimRange(NetworkNode node)
    {
        // All three reads share HandleDimRangeMessage. The request order start, stop, switch-off
        // matters, because the switch-off reply is the one that reports all three values.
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
        // The reply is routed by its address. A reply at an address not listed here is ignored.
        if (addr == ConstantTable.tb(7))
        {
            // The value is built from two bytes. The byte at index tb(0) is shifted up by tb(32)
            // and the byte at index tb(2) is added to it.
            _dimStart = (message.Data[ConstantTable.tb(0)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(2)];
        }
        else if (addr == ConstantTable.tb(32))
        {
            _dimStop = (message.Data[ConstantTable.tb(0)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(2)];
        }
        else if (addr == ConstantTable.tb(22))
        {
            _switchOff = (message.Data[ConstantTable.tb(0)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(2)];
            // This reports the cached start and stop values. They are correct only if those
            // replies were parsed before the switch-off reply arrived.
            OnNodeDimValuesRead(_dimStart, _dimStop, _switchOff);
        }
    }
    /// <summary>
    /// Handle dim level message
    /// </summary>
    /// <param name="message">Received communication message</param>
    protected override void OnDimLevelReceived(CommunicationMessage message)
    {
        // Only the byte at index tb(2) is used, so a dim level always falls in 0 to 255.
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
        // Convert.ToByte throws OverflowException for a value below 0 or above 255. It throws
        // before the unlock, so the bank is never unlocked on bad input.
        byte bDimLevel = Convert.ToByte(dimLevel);
        // The bank is unlocked just before the write and locked again just after it. A write made
        // outside that window would be against a locked bank.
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
        // Convert.ToUInt16 throws for a value below 0 or above 65535, so out-of-range input fails
        // before any write.
        byte[] bDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] bDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        byte[] bSwitchOff = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        // This reversal makes the order host-independent: the low byte always goes first. For
        // example, 300 (0x012C) is sent as {0x2C, 0x01}.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(bDimStart);
            Array.Reverse(bDimStop);
            Array.Reverse(bSwitchOff);
        }
        // One unlock and one lock cover all three writes. The writes are never split across
        // separate unlock windows.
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
        // This is the same as the three-value overload without the switch-off write. The
        // switch-off value on the device is left as it is.
        byte[] bDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] bDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        // After this step the low byte goes first on any host.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(bDimStart);
            Array.Reverse(bDimStop);
        }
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
