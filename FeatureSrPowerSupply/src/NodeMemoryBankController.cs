/*
 * Controls a node's power state through one memory bank. PerformInitiateSensor reads that bank,
 * VerifyResponseByte turns one byte of a reply into a boolean for Invoke, and ApplyNodePowerState
 * writes the matching byte back, wrapped in an unlock and lock of the same bank.
 */
using System.Collections.Generic;

internal class NodeMemoryBankController : MemoryBankOperationBase
{
	public NodeMemoryBankController(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
        _commInterfaceProxy = new CommLayer.InterfaceProxy.CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> usedMemorybanks = new List<ushort>();
        // Only one bank is listed, and it is the one every read and write in this class uses.
        usedMemorybanks.Add((ushort)BankConstants.lw(5));

        return usedMemorybanks;
    }

    protected override void PerformInitiateSensor(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.lw(5), (byte)BankConstants.lw(3), (byte)BankConstants.lw(0), SensorInitiateResponse, node);
    }

    protected override void VerifyResponseByte(CommLayerInterface.CommunicationMessage message)
    {
        byte response = message.Data[BankConstants.lw(2)];

        // Reports true only when the byte equals the value ApplyNodePowerState writes for the
        // enabled state.
        Invoke(response == BankConstants.lw(0));
    }

    protected override void ApplyNodePowerState(bool enabled, NetworkLayout.NetworkNode node)
    {
        if (!enabled)
        {
            // The proxy call runs only when disabling, before the bank is touched.
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        byte sensorResponseByte = enabled ? (byte)BankConstants.lw(0) : (byte)BankConstants.lw(2);

        // The bank is unlocked before the write and locked again after it, so the write always
        // happens between the two.
        UnlockMemoryBank((ushort)BankConstants.lw(5), node);

        byte[] configData = new byte[BankConstants.lw(0)];
        configData[BankConstants.lw(2)] = sensorResponseByte;
        WriteMemoryBank((ushort)BankConstants.lw(5), (byte)BankConstants.lw(3), configData, node);

        LockMemoryBank((ushort)BankConstants.lw(5), node);
    }
}
