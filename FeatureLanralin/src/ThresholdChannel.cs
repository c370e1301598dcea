using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

/// <summary>
/// Angle of Ct feature.
/// </summary>
class ThresholdChannel : MemoryBankDevice {

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="commManager"></param>
    public ThresholdChannel(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// used memory banks
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)ConstantSource.Get(18) };
    }

    /// <summary>
    /// Writing to device
    /// </summary>
    /// <param name="value"></param>
    /// <param name="node"></param>
    protected override void ApplyValue(int value, NetworkLayout.NetworkNode node) {
        byte[] b = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian) {
            Array.Reverse(b);
        }

        var bank = (ushort)ConstantSource.Get(18);

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConstantSource.Get(8), b, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Read value for Ethernet log
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadValueFromDeviceForEthernetLog(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ConstantSource.Get(18), (byte)ConstantSource.Get(8), (byte)ConstantSource.Get(3), this.HandleValueMessage, node);
    }

    /// <summary>
    /// Reading value from device
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadStatusBanks(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ConstantSource.Get(18), (byte)ConstantSource.Get(19), (byte)ConstantSource.Get(0), this.ValueReceived, node);
    }

    /// <summary>
    /// Enable or disable the feature
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected override void ApplyEnabled(bool enabled, NetworkLayout.NetworkNode node) {
        byte state = (byte)(enabled ? ConstantSource.Get(0) : ConstantSource.Get(1));
        var bank = (ushort)ConstantSource.Get(18);

        UnlockMemoryBank(bank, node);

        var data = new byte[ConstantSource.Get(0)];
        data[ConstantSource.Get(1)] = state;
        WriteMemoryBank(bank, (byte)ConstantSource.Get(19), data, node);

        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Callback value from device
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleStatusMessage(CommunicationMessage message) {
        byte x = message.Data[ConstantSource.Get(1)];
        ValueReceived(x == ConstantSource.Get(0));
    }

    /// <summary>
    /// Callback value from device
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleValueMessage(CommunicationMessage message) {
        var data = message.Data;

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        int value1 = BitConverter.ToUInt16(data, ConstantSource.Get(1));
        ValueReceived(value1);
    }
}
