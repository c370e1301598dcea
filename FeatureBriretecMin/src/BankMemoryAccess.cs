/// <summary>
/// Reads and writes one byte in a single memory bank of a network node, using base-class memory
/// access. Reads hand the reply to co, and writes are wrapped in an unlock and relock of that bank.
/// </summary>
internal class BankMemoryAccess : MemoryBankDevice
{
    public BankMemoryAccess(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reports the same bank id that the read and write methods use.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>() { (ushort)(ConstantValues.kx(5)) };
    }

    protected override void ReadValueFromBank(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)(ConstantValues.kx(5)), (byte)(ConstantValues.kx(4)), (byte)(ConstantValues.kx(0)), new System.Action<CommLayerInterface.CommunicationMessage>(co), node);
    }
    protected override void OnMessageReceived(CommLayerInterface.CommunicationMessage message)
    {
        // Takes one byte at a fixed index in the reply payload.
        byte res = message.Data[ConstantValues.kx(1)];
        co(res);
    }
    protected override void WriteValueToBank(int value, NetworkLayout.NetworkNode node)
    {
        // Unlocks the bank before the write, and the bank is relocked after it.
        base.UnlockMemoryBank((ushort)(ConstantValues.kx(5)), node);
        byte[] data = new byte[ConstantValues.kx(0)];
        // The cast keeps only the low 8 bits, so 300 is stored as 44.
        data[ConstantValues.kx(1)] = (byte)value;
        base.WriteMemoryBank((ushort)(ConstantValues.kx(5)), (byte)(ConstantValues.kx(4)), data, node);
        base.LockMemoryBank((ushort)(ConstantValues.kx(5)), node);
    }
}
