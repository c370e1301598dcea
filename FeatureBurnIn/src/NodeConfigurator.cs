/// <summary>
/// Reads and writes a node's burn-in settings: reads go through one memory bank, and writes go
/// through a command entry. Each Read override asks the base class to read part of that bank and
/// names a private handler that turns the reply into an OnRead notification. Each Write override
/// builds a small byte array and passes it to WriteCommandEntry with the same two constant
/// arguments. The Apply overrides send nothing to the node and only raise their start
/// notifications.
/// </summary>
internal class NodeConfigurator : MemoryBankNodeBase {

    public NodeConfigurator(CommLayer.ICommunicationManager commManager)
        : base(commManager) {

    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        // The list holds exactly one entry: the same bank that all three Read overrides pass to
        // ReadMemoryBank.
        return new System.Collections.Generic.List<ushort>()
            {
                (ushort)ProtocolConstants.mo(9)
            };
    }

    protected override void ReadFlagStatus(NetworkLayout.NetworkNode node) {
        // Each read pairs the shared bank with its own pair of constants and a handler that later
        // receives the reply message.
        ReadMemoryBank((ushort)ProtocolConstants.mo(9),
            (byte)ProtocolConstants.mo(5), (byte)ProtocolConstants.mo(1),
            ProcessMemoryReadBurnInActiveState, node);
    }
    protected override void ReadValueStatus(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.mo(9),
            (byte)ProtocolConstants.mo(2), (byte)ProtocolConstants.mo(1),
            ProcessMemoryReadBurnInStatus, node);
    }
    protected override void ReadBurnInTime(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.mo(9),
            (byte)ProtocolConstants.mo(10), (byte)ProtocolConstants.mo(3),
            ProcessMemoryReadBurnInTime, node);
    }
    protected override void ApplyFlagStatus(NetworkLayout.NetworkNode node) {
        OnApplyBurnInActiveStateStarted();
    }
    protected override void ApplyValueStatus(NetworkLayout.NetworkNode node) {
        OnApplyBurnInStatusStarted();
    }
    protected override void WriteBurnInLevel(int burnInLevel, NetworkLayout.NetworkNode node) {
        // Convert.ToByte throws OverflowException when burnInLevel is negative or above 255, so
        // out-of-range levels fail here before anything is sent.
        byte[] commandData = new byte[ProtocolConstants.mo(3)];
        commandData[ProtocolConstants.mo(0)] = System.Convert.ToByte(burnInLevel);
        commandData[ProtocolConstants.mo(1)] = (byte)ProtocolConstants.mo(5);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11),
            (byte)ProtocolConstants.mo(12), commandData, node, ProtocolConstants.mo(1) != 0);
    }
    protected override void WriteBurnInTime(int burnInTime, NetworkLayout.NetworkNode node) {
        byte[] commandData = new byte[ProtocolConstants.mo(4)];
        // With divisor D, a time T is sent as T / D and T % D, and ProcessMemoryReadBurnInTime
        // rebuilds it as D * high + low. If the quotient is above 255, Convert.ToByte throws.
        commandData[ProtocolConstants.mo(0)] = System.Convert.ToByte(burnInTime / ProtocolConstants.mo(13)); //Higher Byte.
        commandData[ProtocolConstants.mo(1)] = System.Convert.ToByte(burnInTime % ProtocolConstants.mo(13)); //Lower Byte.
        commandData[ProtocolConstants.mo(3)] = (byte)ProtocolConstants.mo(0);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11),
            (byte)ProtocolConstants.mo(12), commandData, node, ProtocolConstants.mo(1) != 0);
    }
    protected override void WriteFeatureEnabled(bool featureEnabled, NetworkLayout.NetworkNode node) {
        byte[] commandData = new byte[ProtocolConstants.mo(1)];
        // The flag is sent as one of two constant codes, and the whole command is a single byte.
        commandData[ProtocolConstants.mo(0)] = (byte)(featureEnabled
            ? ProtocolConstants.mo(3)
            : ProtocolConstants.mo(4));
        WriteCommandEntry((ushort)ProtocolConstants.mo(11),
            (byte)ProtocolConstants.mo(12), commandData, node, ProtocolConstants.mo(1) != 0);
    }
    protected override void WriteFlagValue(bool value, NetworkLayout.NetworkNode node) {
        byte[] commandData = new byte[ProtocolConstants.mo(1)];
        // The command is one constant byte, so the bytes sent do not depend on the argument.
        commandData[ProtocolConstants.mo(0)] = (byte)ProtocolConstants.mo(2);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11),
            (byte)ProtocolConstants.mo(12), commandData, node, ProtocolConstants.mo(1) != 0);
    }
    protected override void WriteValueFlag(bool value, NetworkLayout.NetworkNode node) {
        byte[] commandData = new byte[ProtocolConstants.mo(1)];
        commandData[ProtocolConstants.mo(0)] = (byte)ProtocolConstants.mo(1);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11),
            (byte)ProtocolConstants.mo(12), commandData, node, ProtocolConstants.mo(1) != 0);
    }

    private void ProcessMemoryReadBurnInActiveState(CommLayerInterface.CommunicationMessage message) {
        // Only the first byte of the reply is used, and the state is reported as true only when
        // that byte equals the constant it is compared with.
        byte data = message.Data[ProtocolConstants.mo(0)];
        OnReadBurnInActiveState(data == ProtocolConstants.mo(1));
    }
    private void ProcessMemoryReadBurnInStatus(CommLayerInterface.CommunicationMessage message) {
        byte data = message.Data[ProtocolConstants.mo(0)];
        OnReadBurnInStatus(data);
    }
    private void ProcessMemoryReadBurnInTime(CommLayerInterface.CommunicationMessage message) {
        // This undoes the split done in WriteBurnInTime, treating the first data byte as the high
        // part and the second as the low part.
        int status = ProtocolConstants.mo(13) * message.Data[ProtocolConstants.mo(0)] + message.Data[ProtocolConstants.mo(1)];
        OnReadBurnInTime(status);
    }
    private void OnApplyBurnInActiveStateStarted() {
        // The notification receives a bool computed from a constant, not a value read from the
        // node.
        NotifyApplyFeatureEnabledStarted(ProtocolConstants.mo(0) != 0);
    }
    private void OnApplyBurnInStatusStarted() {
        NotifyApplyBurnInStatusStarted(ProtocolConstants.mo(0) != 0);
    }
}
