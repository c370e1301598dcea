/// <summary>
/// Reads and writes a node's dimming settings through the base class's memory-bank operations, all
/// on the one bank given by ValueLookup.tb(31). Start, stop and switch-off are stored as 16-bit
/// values, low byte first, each at its own address. The dim level sits in a separate buffer at
/// another address. Writes convert each int, fix the byte order, then run between an unlock and a
/// lock of that bank. Read replies come back through callbacks, and ParseDimMessage rebuilds each
/// value from two bytes.
/// </summary>
internal class DimmingControllerPrimary : p {
    internal DimmingControllerPrimary(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    /// <summary>
    /// The list holds one bank, the same bank every read and write in this class targets.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>(){(ushort)ValueLookup.tb(31)};
    }
    protected override void ReadDimStart(NetworkLayout.NetworkNode node) {
        // Issues three reads of length ValueLookup.tb(3), in the order start, stop, switch-off,
        // each with gi as its callback.
        base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(7), (byte)ValueLookup.tb(3), new System.Action<CommLayerInterface.CommunicationMessage>(gi), node);
            base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(32), (byte)ValueLookup.tb(3), new System.Action<CommLayerInterface.CommunicationMessage>(gi), node);
            base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(22), (byte)ValueLookup.tb(3), new System.Action<CommLayerInterface.CommunicationMessage>(gi), node);
    }
    protected override void ReadDimLevel(NetworkLayout.NetworkNode node) {
        // The level read uses the same length as the buffer WriteDimLevel writes, and its reply
        // goes to ParseLevelMessage.
        base.ReadMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(6), (byte)ValueLookup.tb(0), new System.Action<CommLayerInterface.CommunicationMessage>(ParseLevelMessage), node);
    }
    /// <summary>
    /// Writes all three settings; the overload below writes only start and stop and leaves
    /// switch-off as it is.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkLayout.NetworkNode node) {
        // Convert.ToUInt16 throws OverflowException for any value below 0 or above 65535, so bad
        // input stops the method before the bank is unlocked.
        byte[] dimStartData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStart));
        byte[] dimStopData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStop));
        byte[] switchOffData = System.BitConverter.GetBytes(System.Convert.ToUInt16(switchOff));
        // GetBytes follows host byte order, so reversing only on big-endian hosts gives the same
        // layout everywhere: 300 (0x012C) becomes {0x2C, 0x01}.
        if (!System.BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(dimStartData);
            System.Array.Reverse(dimStopData);
            System.Array.Reverse(switchOffData);
        }
        // The three writes sit between this unlock and the lock below, so the bank is unlocked
        // only while they run.
        base.UnlockMemoryBank((ushort)ValueLookup.tb(31), node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(7), dimStartData, node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(32), dimStopData, node);
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(22), switchOffData, node);
            base.LockMemoryBank((ushort)ValueLookup.tb(31), node);
    }
    /// <summary>
    /// Same conversion, byte order and unlock/write/lock sequence as the three-value overload,
    /// without switch-off.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkLayout.NetworkNode node) {
        byte[] dimStartData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStart));
        byte[] dimStopData = System.BitConverter.GetBytes(System.Convert.ToUInt16(dimStop));
        if (!System.BitConverter.IsLittleEndian)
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
        // Convert.ToByte throws for levels outside 0–255, before the bank is unlocked.
        byte dimLeveldata = System.Convert.ToByte(dimLevel);
        base.UnlockMemoryBank((ushort)ValueLookup.tb(31), node);
            // The level goes at index tb(2), the index ParseLevelMessage reads back, and every
            // other byte of the new array stays zero.
            byte[] dimLevelBuffer = new byte[ValueLookup.tb(0)];
            dimLevelBuffer[ValueLookup.tb(2)] = dimLeveldata;
            base.WriteMemoryBank((ushort)ValueLookup.tb(31), (byte)ValueLookup.tb(6), dimLevelBuffer, node);
            base.LockMemoryBank((ushort)ValueLookup.tb(31), node);
    }
    protected override void ParseDimMessage(CommLayerInterface.CommunicationMessage message) {
            // Picks the setting by reply address and ignores replies for any other address; each
            // value adds the byte at tb(2) to the byte at tb(0) shifted by tb(32).
            if (message.Addr == ValueLookup.tb(7))
                _dimStart = (message.Data[ValueLookup.tb(0)] << ValueLookup.tb(32)) + message.Data[ValueLookup.tb(2)];
            else if (message.Addr == ValueLookup.tb(32))
                _dimStop = (message.Data[ValueLookup.tb(0)] << ValueLookup.tb(32)) + message.Data[ValueLookup.tb(2)];
            else if (message.Addr == ValueLookup.tb(22))
            {
                _switchOff = (message.Data[ValueLookup.tb(0)] << ValueLookup.tb(32)) + message.Data[ValueLookup.tb(2)];
                // Reported only once the switch-off reply arrives, using whatever _dimStart and
                // _dimStop hold then, so the earlier replies must already have been parsed.
                gi(_dimStart, _dimStop, _switchOff);
            }
    }
    protected override void ParseLevelMessage(CommLayerInterface.CommunicationMessage message) {
            // Only the single byte at tb(2) is used; any other bytes in the reply are ignored.
            gi((int)message.Data[ValueLookup.tb(2)]);
    }
}
