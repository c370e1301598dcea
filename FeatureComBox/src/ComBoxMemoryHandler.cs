/// <summary>
/// Reads and writes a fixed set of ten parameter fields held in one memory bank of a network node,
/// keeping them in an int array with one slot per ComBoxParameters name. ReadAllBanks clears every
/// slot to -1 and then requests each field address. Replies come back through ProcessMessage, which
/// matches each address to a slot, joins multi-byte fields from their bytes, and hands the array to
/// di when the last address arrives. WriteAllBanks runs the reverse mapping: it unlocks the bank,
/// writes each slot to the address it was read from, and relocks the bank even if a write fails.
/// </summary>
internal class ComBoxMemoryHandler : MemoryBankDriver {
    public ComBoxMemoryHandler(CommLayer.ICommunicationManager commManager) : base(commManager) {
        // Every slot holds 0 until ReadAllBanks clears the array, so values present before the
        // first read are not device data.
        _values = new int[System.Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        // Builds a new list on each call; the single bank it names is the one every read and write
        // in this class targets.
        return new System.Collections.Generic.List<ushort>() { (ushort)ConstantLookup.mq(11) };
    }

    protected override void ReadAllBanks(NetworkLayout.NetworkNode node) {
        // Clearing first means a field whose reply never arrives stays at -1 rather than keeping a
        // value from an earlier read.
        ResetValues();

        // Each call names the bank, a field address and a byte count; the two calls with a
        // different count request the multi-byte fields that ProcessMessage joins from several
        // Data bytes.
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(20), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(21), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(22), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(23), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(24), (byte)ConstantLookup.mq(4), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(25), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(26), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(27), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(28), (byte)ConstantLookup.mq(1), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
        // ProcessMessage treats the reply to this address as the end of a read pass and passes the
        // array on at that point, so this request goes last.
        ReadMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(29), (byte)ConstantLookup.mq(3), new System.Action<CommLayerInterface.CommunicationMessage>(di), node);
    }

    protected override void WriteAllBanks(int[] values, NetworkLayout.NetworkNode node) {
        // Sized to match the byte counts ReadAllBanks requests for the same two addresses.
        byte[] longValueBytes = new byte[ConstantLookup.mq(4)];
        byte[] shortValueBytes = new byte[ConstantLookup.mq(3)];

        // Splits the value with the same shifts and byte positions ProcessMessage uses to join it;
        // the cast keeps only the low eight bits of each shifted value, so no range check applies
        // here, unlike the single-byte fields.
        int longValue = values[ConstantLookup.mq(3)];
        longValueBytes[ConstantLookup.mq(0)] = (byte)(longValue >> ConstantLookup.mq(14));
        longValueBytes[ConstantLookup.mq(1)] = (byte)(longValue >> ConstantLookup.mq(9));
        longValueBytes[ConstantLookup.mq(3)] = (byte)longValue;

        int shortValue = values[ConstantLookup.mq(5)];
        shortValueBytes[ConstantLookup.mq(0)] = (byte)(shortValue >> ConstantLookup.mq(9));
        shortValueBytes[ConstantLookup.mq(1)] = (byte)shortValue;

        // The unlock sits outside the try, so if it throws, no write and no lock is attempted.
        UnlockMemoryBank((ushort)ConstantLookup.mq(11), node);
        try {
        // Convert.ToByte throws OverflowException for anything outside 0 to 255, including the -1
        // "not read" marker. A failure here stops the remaining writes, but LockMemoryBank still runs.
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(20), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(1)]) }, node);
        // Each address writes back the slot ProcessMessage fills from that address, so a read
        // followed by a write returns unchanged values to the same place; for example, a
        // single-byte field read as 200 is stored as 200 and written back as Convert.ToByte(200).
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(21), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(10)]) }, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(22), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(9)]) }, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(23), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(8)]) }, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(24), longValueBytes, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(25), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(0)]) }, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(26), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(6)]) }, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(27), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(7)]) }, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(28), new byte[] { System.Convert.ToByte(values[ConstantLookup.mq(4)]) }, node);
        WriteMemoryBank((ushort)ConstantLookup.mq(11), (byte)ConstantLookup.mq(29), shortValueBytes, node);

        } finally {
            // Runs after the last write or after the first failing one, closing the bank the
            // unlock above opened.
            LockMemoryBank((ushort)ConstantLookup.mq(11), node);
        }
    }

    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message) {
        // Each reply is matched by address to exactly one slot; a message whose address matches
        // none of the ten falls through and changes nothing.
        if (message.Addr == ConstantLookup.mq(20)) {
            _values[ConstantLookup.mq(1)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        if (message.Addr == ConstantLookup.mq(21)) {
            _values[ConstantLookup.mq(10)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        if (message.Addr == ConstantLookup.mq(22)) {
            _values[ConstantLookup.mq(9)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        if (message.Addr == ConstantLookup.mq(23)) {
            _values[ConstantLookup.mq(8)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        if (message.Addr == ConstantLookup.mq(24)) {
            // Shifts each received byte into its position and ORs them together; WriteAllBanks
            // splits the value again with the matching shifts.
            _values[ConstantLookup.mq(3)] = (message.Data[ConstantLookup.mq(0)] << ConstantLookup.mq(14)) | (message.Data[ConstantLookup.mq(1)] << ConstantLookup.mq(9)) | (message.Data[ConstantLookup.mq(3)]);
            return;
        }
        if (message.Addr == ConstantLookup.mq(25)) {
            _values[ConstantLookup.mq(0)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        if (message.Addr == ConstantLookup.mq(26)) {
            _values[ConstantLookup.mq(6)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        if (message.Addr == ConstantLookup.mq(27)) {
            _values[ConstantLookup.mq(7)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        if (message.Addr == ConstantLookup.mq(28)) {
            _values[ConstantLookup.mq(4)] = message.Data[ConstantLookup.mq(0)];
            return;
        }
        // Only this branch passes the array on, so a pass counts as complete when this reply
        // arrives, whether or not the others have; slots still unread hold -1.
        if (message.Addr == ConstantLookup.mq(29)) {
            _values[ConstantLookup.mq(5)] = (message.Data[ConstantLookup.mq(0)] << ConstantLookup.mq(9)) | (message.Data[ConstantLookup.mq(1)]);
            di(_values);
        }
    }

    private void ResetValues() {
        // Walks every slot so that the marker covers the full enum-sized array.
        int index = ConstantLookup.mq(0);
        while (index < _values.Length) {
            _values[index] = -1;
            index += ConstantLookup.mq(1);
        }
    }
}
