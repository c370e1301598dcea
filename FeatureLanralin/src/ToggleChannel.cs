using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

/// <summary>
/// Angle of Ct feature.
/// </summary>
class ToggleChannel : MemoryBankDevice {

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="commManager"></param>
    public ToggleChannel(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// used memory banks
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)ConstantSource.Get(7) };
    }

    /// <summary>
    /// Write to device
    /// </summary>
    /// <param name="value"></param>
    /// <param name="node"></param>
    protected override void ApplyValue(int value, NetworkLayout.NetworkNode node) {
        var b = Utility.Conversion.ToLittleEndianByteArray((ushort)value);
        var bank = (ushort)ConstantSource.Get(7);

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConstantSource.Get(9), b, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Reading from device
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadStatusBanks(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), this.ValueReceived, node);
    }

    /// <summary>
    /// Reading value for Ethernet log
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadValueFromDeviceForEthernetLog(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), this.HandleValueMessage, node);
    }

    /// <summary>
    /// Enable or disable the feature
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected override void ApplyEnabled(bool enabled, NetworkLayout.NetworkNode node) {
        var data = new byte[ConstantSource.Get(3)];

        if (!enabled) {
            data[ConstantSource.Get(1)] = (byte)ConstantSource.Get(17);
            data[ConstantSource.Get(0)] = (byte)ConstantSource.Get(17);
        }

        var bank = (ushort)ConstantSource.Get(7);

        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, (byte)ConstantSource.Get(9), data, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Callback Value from device
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleStatusMessage(CommunicationMessage message) {
        var e = ConstantSource.Get(2);
        int x = BitConverter.ToUInt16(message.Data, ConstantSource.Get(1));
        var en = (x == e ? 1 : 0) == ConstantSource.Get(1);
        ValueReceived(en);
    }

    /// <summary>
    /// Callback value from device
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleValueMessage(CommunicationMessage message) {
        int value = BitConverter.ToUInt16(message.Data, ConstantSource.Get(1));
        ValueReceived(value);
    }
}
