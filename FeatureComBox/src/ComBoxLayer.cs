/// <summary>
/// Maps integer parameters onto addresses 0x14 to 0x1D of memory bank 0x000B on a network node.
/// ReadMemoryBanks resets the array to -1 and then requests each address. Each reply reaches
/// HandleMessage, which stores that address's bytes in a fixed slot of _values. WriteMemoryBanks
/// uses the same slot-to-address mapping, placing its writes between an unlock and a lock of the
/// bank. The array is handed to di only when the reply for 0x1D is handled.
/// </summary>
internal class ComBoxLayer : CommunicationLayerBase {
    public ComBoxLayer(CommLayer.ICommunicationManager commManager) : base(commManager) {
        // One slot per ComBoxParameters name, so every slot index used below must be less than
        // that enum's member count.
        _values = new int[System.Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort> { (ushort)0x000B };
    }

    protected override void ReadMemoryBanks(NetworkLayout.NetworkNode node) {
        // Any address that sends no reply stays at -1, which no single byte read (0 to 255) can
        // produce.
        ResetValues();
        base.ReadMemoryBank(0x000B, 0x14, 1, di, node);
        base.ReadMemoryBank(0x000B, 0x15, 1, di, node);
        base.ReadMemoryBank(0x000B, 0x16, 1, di, node);
        base.ReadMemoryBank(0x000B, 0x17, 1, di, node);
        // Addresses 0x18 and 0x1D are read as 4 and 3 bytes, matching the arrays that
        // WriteMemoryBanks builds for them.
        base.ReadMemoryBank(0x000B, 0x18, 4, di, node);
        base.ReadMemoryBank(0x000B, 0x19, 1, di, node);
        base.ReadMemoryBank(0x000B, 0x1A, 1, di, node);
        base.ReadMemoryBank(0x000B, 0x1B, 1, di, node);
        base.ReadMemoryBank(0x000B, 0x1C, 1, di, node);
        base.ReadMemoryBank(0x000B, 0x1D, 3, di, node);
    }

    protected override void WriteMemoryBanks(int[] values, NetworkLayout.NetworkNode node) {
        byte[] powerBytes = new byte[4];
        byte[] compatibilityBytes = new byte[3];

        // Only the low 24 bits are kept, big-endian: 0x012345 gives byte 0 = 0x01, byte 1 = 0x23
        // and byte 3 = 0x45.
        int power = values[3];
        powerBytes[0] = (byte)(power >> 16);
        powerBytes[1] = (byte)(power >> 8);
        powerBytes[3] = (byte)power;

        int compatibility = values[5];
        compatibilityBytes[0] = (byte)(compatibility >> 8);
        compatibilityBytes[1] = (byte)compatibility;

        base.UnlockMemoryBank(0x000B, node);

        // Convert.ToByte throws OverflowException for values outside 0 to 255, such as a -1 left
        // by ResetValues; the bank is already unlocked by then.
        base.WriteMemoryBank(0x000B, 0x14, new byte[] { System.Convert.ToByte(values[1]) }, node);
        base.WriteMemoryBank(0x000B, 0x15, new byte[] { System.Convert.ToByte(values[10]) }, node);
        base.WriteMemoryBank(0x000B, 0x16, new byte[] { System.Convert.ToByte(values[9]) }, node);
        base.WriteMemoryBank(0x000B, 0x17, new byte[] { System.Convert.ToByte(values[8]) }, node);
        base.WriteMemoryBank(0x000B, 0x18, powerBytes, node);
        base.WriteMemoryBank(0x000B, 0x19, new byte[] { System.Convert.ToByte(values[0]) }, node);
        base.WriteMemoryBank(0x000B, 0x1A, new byte[] { System.Convert.ToByte(values[6]) }, node);
        base.WriteMemoryBank(0x000B, 0x1B, new byte[] { System.Convert.ToByte(values[7]) }, node);
        base.WriteMemoryBank(0x000B, 0x1C, new byte[] { System.Convert.ToByte(values[4]) }, node);
        base.WriteMemoryBank(0x000B, 0x1D, compatibilityBytes, node);

        base.LockMemoryBank(0x000B, node);
    }

    protected override void HandleMessage(CommLayerInterface.CommunicationMessage message) {
        // Each address fills a fixed slot, and addresses outside 0x14 to 0x1D are ignored.
        switch (message.Addr) {
            case 0x14:
                _values[1] = message.Data[0];
                break;
            case 0x15:
                _values[10] = message.Data[0];
                break;
            case 0x16:
                _values[9] = message.Data[0];
                break;
            case 0x17:
                _values[8] = message.Data[0];
                break;
            case 0x18:
                // This reverses the write layout, so bytes 0x01, 0x23 and 0x45 in positions 0, 1
                // and 3 give 0x012345.
                _values[3] = message.Data[0] << 16 | message.Data[1] << 8 | message.Data[3];
                break;
            case 0x19:
                _values[0] = message.Data[0];
                break;
            case 0x1A:
                _values[6] = message.Data[0];
                break;
            case 0x1B:
                _values[7] = message.Data[0];
                break;
            case 0x1C:
                _values[4] = message.Data[0];
                break;
            case 0x1D:
                // Bytes 0x12 and 0x34 give 0x1234.
                _values[5] = message.Data[0] << 8 | message.Data[1];
                di(_values);
                break;
            default:
                break;
        }
    }

    private void ResetValues() {
        for (int i = 0; i < _values.Length; i += 1) {
            _values[i] = -1;
        }
    }
}
