/*
 * Controls a node's power supply through one memory bank: a status byte read from the bank is
 * reported through ReceivedStatus, and a new power state is written into that bank between unlock
 * and lock calls.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

internal class NodeMemoryBankController : NodeMemoryBankBase
{
    public NodeMemoryBankController(ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { (ushort)ConstantTable.lw(5) };

    #region public interface

    protected override void GetStatus(NetworkNode node) => ReadMemoryBank((ushort)ConstantTable.lw(5), (byte)ConstantTable.lw(3), (byte)ConstantTable.lw(0),
        ReceivedStatus, node);

    protected override void VerifyResponse(CommunicationMessage message)
    {
        byte byteData = message.Data[ConstantTable.lw(2)];
        // Reports true only when the byte equals lw(0), the same value ApplyPowerState writes when
        // enabling.
        ReceivedStatus(byteData == ConstantTable.lw(0));
    }

    protected override void ApplyPowerState(bool enabled, NetworkNode node)
    {
        // When disabling, the proxy's EnablePowerSupply call comes before the memory bank write.
        if (!enabled)
            _commInterfaceProxy.EnablePowerSupply(node);

        var value = enabled ? ConstantTable.lw(0) : ConstantTable.lw(2);

        // The write is enclosed between unlocking and relocking the same bank.
        UnlockMemoryBank((ushort)ConstantTable.lw(5), node);
        var data = new byte[ConstantTable.lw(0)];
        data[ConstantTable.lw(2)] = (byte)value;
        WriteMemoryBank((ushort)ConstantTable.lw(5), (byte)ConstantTable.lw(3), data, node);
        LockMemoryBank((ushort)ConstantTable.lw(5), node);
    }

    #endregion public interface
}
