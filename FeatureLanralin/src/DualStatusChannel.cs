using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

/// <summary>
/// Angle of Ct feature.
/// </summary>
class DualStatusChannel : MemoryBankDevice {

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="commManager"></param>
    public DualStatusChannel(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// used memory banks
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)ConstantSource.Get(7) };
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

        var bank = (ushort)ConstantSource.Get(7);

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConstantSource.Get(9), b, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Read value for Ethernet log
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadValueFromDeviceForEthernetLog(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), this.HandleValueMessage, node);
    }

    /// <summary>
    /// Reading from device
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadStatusBanks(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(8), (byte)ConstantSource.Get(0), this.ValueReceived, node);
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), this.ValueReceived, node);
    }

    /// <summary>
    /// Enable or disable the feature
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected override void ApplyEnabled(bool enabled, NetworkLayout.NetworkNode node) {
        byte state = (byte)(enabled ? ConstantSource.Get(3) : ConstantSource.Get(1));
        var bank = (ushort)ConstantSource.Get(7);

        UnlockMemoryBank(bank, node);

        var data = new byte[ConstantSource.Get(0)];
        data[ConstantSource.Get(1)] = state;
        WriteMemoryBank(bank, (byte)ConstantSource.Get(8), data, node);

        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Callback value from device
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleStatusMessage(CommunicationMessage message) {
        if (message.DC == ConstantSource.Get(7) && message.Addr == ConstantSource.Get(8)) {
            _enabledValue = message.Data[ConstantSource.Get(1)] == ConstantSource.Get(3);
        } else if (message.DC == ConstantSource.Get(7) && message.Addr == ConstantSource.Get(9)) {
            int valueA = BitConverter.ToUInt16(message.Data, ConstantSource.Get(1));
            var value = _enabledValue ? ConstantSource.Get(0) != 0 : valueA == ConstantSource.Get(2);
            ValueReceived(value);
        }
    }

    /// <summary>
    /// Callback value from device
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleValueMessage(CommunicationMessage message) {
        var data = message.Data;

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        int value = BitConverter.ToUInt16(data, ConstantSource.Get(1));
        ValueReceived(value);
    }
}
