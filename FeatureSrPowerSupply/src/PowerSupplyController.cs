/*
 * Drives a device's power supply through one memory bank, the same bank index that UsedMemoryBanks
 * reports. StartFeature reads that bank with HandleStartReadReply as the callback. Status messages
 * are reduced to an on/off flag for HandlePsuStateChange. ApplyPowerSupplyState writes one state
 * byte into the bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using CommLayer.InterfaceProxy;
using NetworkLayout;

internal partial class PowerSupplyController : DeviceBase
{
    #region Public Methods

    public PowerSupplyController(ICommunicationManager commManager)
        : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.cc(5) };
    }

    #endregion

    #region Protected Methods

    protected override void StartFeature(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.cc(5), (byte)ConstantTable.cc(3), (byte)ConstantTable.cc(0), HandleStartReadReply, node);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        byte data = message.Data[ConstantTable.cc(2)];
        // The flag is true only when the status byte equals the same constant that
        // ApplyPowerSupplyState writes for the enabled state.
        HandlePsuStateChange(data == ConstantTable.cc(0));
    }

    protected override void ApplyPowerSupplyState(bool enabled, NetworkNode node)
    {
        if (!enabled)
            _commInterfaceProxy.EnablePowerSupply(node);

        byte state = enabled ? (byte)ConstantTable.cc(0) : (byte)ConstantTable.cc(2);
        ushort IASMBankid = (ushort)ConstantTable.cc(5);
        byte IASMBytesOffset = (byte)ConstantTable.cc(3);
        byte[] IASMBytes = { state };
        // The single-byte write is bracketed by unlock and lock, so the bank is locked again once
        // the state is stored.
        UnlockMemoryBank(IASMBankid, node);
        WriteMemoryBank(IASMBankid, IASMBytesOffset, IASMBytes, node);
        LockMemoryBank(IASMBankid, node);
    }
    #endregion
}
