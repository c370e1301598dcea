/// <summary>
/// Builds the memory-bank reads and command writes for one feature on a network node, and decodes
/// the replies. Each read method asks the base ReadMemoryBank for part of one bank and names a
/// callback that converts the first reply bytes and passes the result to dd. Each write method
/// packs a small byte array and sends it through WriteCommandEntry with the same two address
/// arguments. The two notify paths do not read the node at all.
/// </summary>
internal class BurnInCommands : c
{
    public BurnInCommands(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    
    /// <summary>
    /// The memory banks that this feature can use.
    /// </summary>
    /// <returns>The list of memory banks used by this feature.</returns>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // This bank is the one passed to ReadMemoryBank by every read method below.
        return new System.Collections.Generic.List<ushort>()
        {
            (ushort)bo.mo(9)
        };
    }
    
    protected override void ReadFlagState(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)bo.mo(9), (byte)bo.mo(5), (byte)bo.mo(1), this.OnFlagStateRead, node);
    }
    
    protected override void ReadLevelValue(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)bo.mo(9), (byte)bo.mo(2), (byte)bo.mo(1), this.OnLevelValueRead, node);
    }
    
    /// <summary>
    /// Requests the range that OnBurnInTimeRead later rebuilds into one int from two bytes.
    /// </summary>
    protected override void __n8b9794607bbcacfe485db95b(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)bo.mo(9), (byte)bo.mo(10), (byte)bo.mo(3), this.OnBurnInTimeRead, node);
    }
    
    /// <summary>
    /// The node argument is not used; the call only raises the flag notification.
    /// </summary>
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkLayout.NetworkNode node)
    {
        this.NotifyFlagState();
    }
    
    protected override void ProcessLevelValue(NetworkLayout.NetworkNode node)
    {
        this.NotifyLevelValue();
    }
    
    protected override void WriteBurnInLevel(int burnInLevel, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[bo.mo(3)];
        data[bo.mo(1)] = (byte)bo.mo(5);
        // Convert.ToByte throws an OverflowException when burnInLevel is below 0 or above 255.
        data[bo.mo(0)] = System.Convert.ToByte(burnInLevel);
        this.WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), data, node, bo.mo(1) != 0);
    }
    
    protected override void WriteBurnInTime(int burnInTime, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[bo.mo(4)];
        data[bo.mo(3)] = (byte)bo.mo(0);
        // The time is split into a remainder and a quotient by the same divisor that
        // OnBurnInTimeRead multiplies by, so a read reverses a write.
        data[bo.mo(1)] = System.Convert.ToByte((burnInTime % bo.mo(13)));
        // Convert.ToByte throws here if the quotient does not fit in one byte.
        data[bo.mo(0)] = System.Convert.ToByte((burnInTime / bo.mo(13)));
        this.WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), data, node, bo.mo(1) != 0);
    }
    
    protected override void WriteFeatureEnabled(bool featureEnabled, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[bo.mo(1)];
        // The inner test reduces to featureEnabled itself, so true writes bo.mo(3) and false
        // writes bo.mo(4).
        data[bo.mo(0)] = (byte)((featureEnabled ? 0x01 : 0x00) != 0x00 ? bo.mo(3) : bo.mo(4));
        this.WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), data, node, bo.mo(1) != 0);
    }
    
    protected override void WriteFlagValue(bool value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[bo.mo(1)];
        data[bo.mo(0)] = (byte)bo.mo(2);
        this.WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), data, node, bo.mo(1) != 0);
    }
    
    protected override void __nbc07fdc0d074166add6118ab(bool value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[bo.mo(1)];
        data[bo.mo(0)] = (byte)bo.mo(1);
        this.WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), data, node, bo.mo(1) != 0);
    }
    private void OnFlagStateRead(CommLayerInterface.CommunicationMessage message)
    {
        var enabled = message.Data[bo.mo(0)];
        // dd gets true only when the first reply byte equals bo.mo(1); any other value gives
        // false.
        this.dd(enabled == bo.mo(1));
    }
    private void OnLevelValueRead(CommLayerInterface.CommunicationMessage message)
    {
        byte value = message.Data[bo.mo(0)];
        this.dd(value);
    }
    private void OnBurnInTimeRead(CommLayerInterface.CommunicationMessage message)
    {
        // The first byte is the high part, scaled by the divisor used in WriteBurnInTime, and the
        // second byte is added as the remainder.
        int value = (bo.mo(13) * message.Data[bo.mo(0)]) + message.Data[bo.mo(1)];
        this.dd(value);
    }
    private void NotifyFlagState()
    {
        this.de(bo.mo(0) != 0);
    }
    private void NotifyLevelValue()
    {
        this.df(bo.mo(0) != 0);
    }
}
