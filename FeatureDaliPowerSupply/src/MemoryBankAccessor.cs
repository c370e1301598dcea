using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayer.UtilityLayer;
using CommLayerInterface;
using DeviceLayerInterface.DataTypes;
using DeviceLayerInterface.Enums;
using NetworkLayout;
using Utility;
using Utility.Helper;

/// <summary>
/// Represents the power supply box device.
/// </summary>
internal class MemoryBankAccessor : MemoryBankDeviceBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryBankAccessor"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public MemoryBankAccessor(ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    /// <summary>
    /// Returns the list of memory banks used by the driver.
    /// </summary>
    /// <returns>List of memory banks.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Lists only the enable bank, the one bank GetEnable and ApplyPowerState touch.
        return new List<ushort> { (ushort)DeviceMemoryBank.ENABLE_MEMORY_BANK };
    }

    /// <summary>
    /// Reads the enable state of the power supply.
    /// </summary>
    protected override void GetEnable(NetworkNode node)
    {
        ReadMemoryBank((ushort)DeviceMemoryBank.ENABLE_MEMORY_BANK,
            (byte)EnableLocation.ADDRESS, (byte)PsuConstants.MEMORY_BANK_BYTES, OnStatusReceived, node);
    }

    /// <summary>
    /// Called when the enable memory bank is read.
    /// </summary>
    /// <param name="message">The communication message.</param>
    protected override void OnStatusReceived(CommunicationMessage message)
    {
        // Only the single byte at the data position is used, even though a full bank length was
        // requested.
        byte returnValue = message.Data[(int)MessageLocation.Data];

        // Only TRUE_VALUE reports enabled; FALSE_VALUE or any other byte reports disabled.
        NotifyOfEnableResponse(returnValue == (byte)ByteSpecialValue.TRUE_VALUE); // notify that the response came back.
    }

    /// <summary>
    /// Writes the enable state of the power supply.
    /// </summary>
    /// <param name="enabled">if set to <c>true</c> [enabled].</param>
    /// <param name="node">The network node.</param>
    protected override void ApplyPowerState(bool enabled, NetworkNode node)
    {
        // Only when disabling is the interface proxy called, and it is called before the memory
        // bank write.
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        int val = enabled == true ? (int)ByteSpecialValue.TRUE_VALUE : (int)ByteSpecialValue.FALSE_VALUE;

        // The write sits between unlock and lock, so the bank is relocked after every write this
        // method issues.
        UnlockMemoryBank((ushort)DeviceMemoryBank.ENABLE_MEMORY_BANK, node);
        // Buffer covers the full bank length read by GetEnable; only the FIELD byte is set, the
        // rest stay zero.
        byte[] data = new byte[(int)PsuConstants.MEMORY_BANK_BYTES];

        data[(int)EnableLocation.FIELD] = (byte)val;

        // Same bank and start address as GetEnable, so a later read returns this value.
        WriteMemoryBank((ushort)DeviceMemoryBank.ENABLE_MEMORY_BANK, (byte)EnableLocation.ADDRESS, data, node);

        LockMemoryBank((ushort)DeviceMemoryBank.ENABLE_MEMORY_BANK, node);
    }
}
