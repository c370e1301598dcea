/// <summary>
/// Mirrors one memory bank of a device into an int array with one slot per ComBoxParameters name,
/// and writes such an array back to the device. PollDeviceState clears the array and requests ten
/// fields of the bank. ApplyMessage then receives each reply and stores the field in its slot,
/// chosen by the reply's address. The reply to the field requested last hands the whole array to
/// di, and any slot not yet filled still holds -1 at that point. PushDeviceState uses the same
/// pairing of address and slot in reverse, packing the two multi-byte fields into buffers first.
/// </summary>
internal class FeatureComBoxLayer : MemoryBankLayer {
    public FeatureComBoxLayer(CommLayer.ICommunicationManager commManager) : base(commManager) {
        // The array length follows the enum, so adding a name to ComBoxParameters grows it.
        _values = new int[System.Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }
    /// <summary>
    /// Reports the single bank this layer uses, which is the bank address passed to every read,
    /// write, unlock and lock below.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>(){(ushort)AddressTable.mq(11)};
    }
    protected override void PollDeviceState(NetworkLayout.NetworkNode node) {
        // Sets every slot to -1 so a slot whose reply has not been applied can be told apart from
        // one that has.
        ResetValues();
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(20), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(21), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(22), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(23), (byte)AddressTable.mq(1), di, node);
        // Unlike the single-byte reads around it, this read and the last one request multi-byte
        // fields, which ApplyMessage combines into one int each.
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(24), (byte)AddressTable.mq(4), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(25), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(26), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(27), (byte)AddressTable.mq(1), di, node);
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(28), (byte)AddressTable.mq(1), di, node);
        // This field is requested last, and its reply in ApplyMessage is the one that passes
        // _values to di.
        ReadMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(29), (byte)AddressTable.mq(3), di, node);
    }
    protected override void PushDeviceState(int[] values, NetworkLayout.NetworkNode node) {
        // Buffers for the two multi-byte fields. The byte positions and shifts match the ones
        // ApplyMessage uses to combine them, and each (byte) cast keeps only the low eight bits of
        // its shifted part.
        var data = new byte[AddressTable.mq(4)];
        var extraData = new byte[AddressTable.mq(3)];
        var value = values[AddressTable.mq(3)];
        data[AddressTable.mq(0)] = (byte)(value >> AddressTable.mq(14));
        data[AddressTable.mq(1)] = (byte)(value >> AddressTable.mq(9));
        data[AddressTable.mq(3)] = (byte)value;
        var extraValue = values[AddressTable.mq(5)];
        extraData[AddressTable.mq(0)] = (byte)(extraValue >> AddressTable.mq(9));
        extraData[AddressTable.mq(1)] = (byte)extraValue;

        // Every write sits between this unlock and the lock below. An exception partway through
        // still reaches the lock in the finally block, so the bank is not left unlocked.
        UnlockMemoryBank((ushort)AddressTable.mq(11), node);
        try {
        // The writes run in the same address order as the reads, and each single-byte field comes
        // from the slot that ApplyMessage fills for that address.
        WriteSingleByte(AddressTable.mq(20), values[AddressTable.mq(1)], node);
        WriteSingleByte(AddressTable.mq(21), values[AddressTable.mq(10)], node);
        WriteSingleByte(AddressTable.mq(22), values[AddressTable.mq(9)], node);
        WriteSingleByte(AddressTable.mq(23), values[AddressTable.mq(8)], node);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(24), data, node);
        WriteSingleByte(AddressTable.mq(25), values[AddressTable.mq(0)], node);
        WriteSingleByte(AddressTable.mq(26), values[AddressTable.mq(6)], node);
        WriteSingleByte(AddressTable.mq(27), values[AddressTable.mq(7)], node);
        WriteSingleByte(AddressTable.mq(28), values[AddressTable.mq(4)], node);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)AddressTable.mq(29), extraData, node);
        } finally {
            LockMemoryBank((ushort)AddressTable.mq(11), node);
        }
    }
    /// <summary>
    /// Wraps one value in a one-byte buffer and writes it to this layer's bank. Convert.ToByte
    /// throws OverflowException outside 0 to 255, for example on a -1 left by ResetValues, and the
    /// caller's finally block still relocks the bank.
    /// </summary>
    private void WriteSingleByte(int address, int value, NetworkLayout.NetworkNode node) {
        var buffer = new byte[AddressTable.mq(1)];
        buffer[AddressTable.mq(0)] = System.Convert.ToByte(value);
        WriteMemoryBank((ushort)AddressTable.mq(11), (byte)address, buffer, node);
    }
    /// <summary>
    /// Matches the reply's address against the ten fields requested in PollDeviceState, and a reply
    /// at any other address changes nothing. Each branch returns, so a message stores at most one
    /// field.
    /// </summary>
    protected override void ApplyMessage(CommLayerInterface.CommunicationMessage message) {
        if (message.Addr == AddressTable.mq(20)) {
            _values[AddressTable.mq(1)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(21)) {
            _values[AddressTable.mq(10)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(22)) {
            _values[AddressTable.mq(9)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(23)) {
            _values[AddressTable.mq(8)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(24)) {
            // Rebuilds the multi-byte field by shifting each byte back to the place
            // PushDeviceState took it from, then OR-ing the parts together.
            _values[AddressTable.mq(3)] = message.Data[AddressTable.mq(0)] << AddressTable.mq(14) | message.Data[AddressTable.mq(1)] << AddressTable.mq(9) | message.Data[AddressTable.mq(3)];
            return;
        }
        if (message.Addr == AddressTable.mq(25)) {
            _values[AddressTable.mq(0)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(26)) {
            _values[AddressTable.mq(6)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(27)) {
            _values[AddressTable.mq(7)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(28)) {
            _values[AddressTable.mq(4)] = message.Data[AddressTable.mq(0)];
            return;
        }
        if (message.Addr == AddressTable.mq(29)) {
            _values[AddressTable.mq(5)] = message.Data[AddressTable.mq(0)] << AddressTable.mq(9) | message.Data[AddressTable.mq(1)];
            // Only this last field triggers the callback. It passes the array itself, so later
            // polls reset and refill the same instance the receiver holds.
            di(_values);
        }
    }
    private void ResetValues() {
        for (int i = AddressTable.mq(0);i < _values.Length;i += AddressTable.mq(1)) {
            _values[i] = -1;
        }
    }
}
