/// <summary>
/// Reads and writes a node's dimming settings through the base class's memory-bank calls, all on
/// the bank given by ValueLookup.tb(31). It has the same addresses, lengths and call sequence as
/// DimmingControllerPrimary. Its 16-bit values, however, are stored high byte first. Writing
/// reverses the bytes on little-endian hosts, and parsing swaps which reply byte is shifted. The
/// dim level is a single byte in a separate buffer.
/// </summary>
internal class DimmingControllerSecondary : p {
    internal DimmingControllerSecondary(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    /// <summary>
    /// One bank only, matching every read and write below.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>(){(ushort)ValueLookup.tb(31)};
    }
    protected override void ReadDimStart(NetworkLayout.NetworkNode node) {
        // Three reads, one per setting address, all of length tb(3) and all using gi as their
        // callback, issued start, stop, switch-off.
        base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(7), (byte)ValueLookup.tb(3), new System.Action<CommLayerInterface.CommunicationMessage>(gi), node);
            base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(32), (byte)ValueLookup.tb(3), new System.Action<CommLayerInterface.CommunicationMessage>(gi), node);
            base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(22), (byte)ValueLookup.tb(3), new System.Action<CommLayerInterface.CommunicationMessage>(gi), node);
    }
    protected override void ReadDimLevel(NetworkLayout.NetworkNode node) {
        // The reply carries a buffer the size WriteDimLevel writes and is handled by
        // ParseLevelMessage.
        base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(6), (byte)ValueLookup.tb(0), new System.Action<CommLayerInterface.CommunicationMessage>(ParseLevelMessage), node);
    }
    /// <summary>
    /// Writes start, stop and switch-off; the two-argument overload below skips switch-off.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkLayout.NetworkNode node) {
        // Convert.ToUInt16 throws OverflowException below 0 or above 65535, before any bank call.
        byte[] dimStartData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStart));
        byte[] dimStopData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStop));
        byte[] switchOffData = System.BitConverter.GetBytes(System.Convert.ToUInt16(switchOff));
        // Reversing on little-endian hosts puts the high byte first on any host: 300 (0x012C) is
        // written as {0x01, 0x2C}.
        if (System.BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(dimStartData);
            System.Array.Reverse(dimStopData);
            System.Array.Reverse(switchOffData);
        }
        // Unlock comes first and lock last, so all three writes happen while the bank is unlocked.
        base.UnlockMemoryBank((ushort)ValueLookup.tb(31), node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(7), dimStartData, node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(32), dimStopData, node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(22), switchOffData, node);
            base.LockMemoryBank((ushort)ValueLookup.tb(31), node);
    }
    /// <summary>
    /// Like the overload above but for start and stop only.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkLayout.NetworkNode node) {
        byte[] dimStartData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStart));
        byte[] dimStopData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStop));
        if (System.BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(dimStartData);
            System.Array.Reverse(dimStopData);
        }
        base.UnlockMemoryBank((ushort)ValueLookup.tb(31), node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(7), dimStartData, node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(32), dimStopData, node);
            base.LockMemoryBank((ushort)ValueLookup.tb(31), node);
    }
    protected override void WriteDimLevel(int dimLevel, NetworkLayout.NetworkNode node) {
        // Convert.ToByte throws when the level is outside 0–255.
        byte dimLeveldata = System.Convert.ToByte(dimLevel);
        base.UnlockMemoryBank((ushort)ValueLookup.tb(31), node);
            // A fresh zeroed buffer holds the level at index tb(2), where ParseLevelMessage looks
            // for it.
            byte[] dimLevelBuffer = new byte[ValueLookup.tb(0)];
            dimLevelBuffer[ValueLookup.tb(2)] = dimLeveldata;
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(6), dimLevelBuffer, node);
            base.LockMemoryBank((ushort)ValueLookup.tb(31), node);
    }
    protected override void ParseDimMessage(CommLayerInterface.CommunicationMessage message) {
            // Each value shifts the byte at tb(2) by tb(32) and adds the byte at tb(0), the
            // reverse of DimmingControllerPrimary. Replies for unknown addresses change nothing.
            if (message.Addr == ValueLookup.tb(7))
                _dimStart = (message.Data[ValueLookup.tb(2)] << ValueLookup.tb(32)) + message.Data[ValueLookup.tb(0)];
            else if (message.Addr == ValueLookup.tb(32))
                _dimStop = (message.Data[ValueLookup.tb(2)] << ValueLookup.tb(32)) + message.Data[ValueLookup.tb(0)];
            else if (message.Addr == ValueLookup.tb(22))
            {
                _switchOff = (message.Data[ValueLookup.tb(2)] << ValueLookup.tb(32)) + message.Data[ValueLookup.tb(0)];
                // Only the switch-off reply triggers the report, passing the start and stop values
                // stored by earlier replies.
                gi(_dimStart, _dimStop, _switchOff);
            }
    }
    protected override void ParseLevelMessage(CommLayerInterface.CommunicationMessage message) {
            // Reads the level from the same index WriteDimLevel fills; other bytes are ignored.
            gi((int)message.Data[ValueLookup.tb(2)]);
    }
}
