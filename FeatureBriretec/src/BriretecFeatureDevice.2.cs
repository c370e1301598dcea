/// <summary>
/// Reads and writes a node's feature settings in memory banks 7, 8 and 9. Each read passes
/// ReadMemoryBank a handler callback, and each write is an unlock, write, lock sequence. Every
/// handler decodes bytes from the reply's Data and adds one row to the FeatureData table for a
/// Briretec feature set entry. The LanralinEnabled row depends on _LANRALIN_ENABLED_VALUE, which
/// the address-10 reply stores and the address-11 reply reads. That row therefore shows the flag
/// only if the address-10 reply is handled first.
/// </summary>
internal class BriretecFeatureDevice : MemoryBankFeature {
public BriretecFeatureDevice(global::CommLayer.ICommunicationManager commManager) :
        base(commManager) {
    }
    /// <summary>
    /// Lists the two banks that this class unlocks and writes; bank 9 is only read.
    /// </summary>
    public override global::System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new global::System.Collections.Generic.List<ushort>() {
            ((ushort)(7)),
            ((ushort)(8))};
    }
    protected override void ReadLanralinStatusBanks(global::NetworkLayout.NetworkNode node) {
        // Both reads share one handler, which tells the replies apart by their Addr.
        this.ReadMemoryBank(((ushort)(9)), ((byte)(10)), ((byte)(0)), new global::System.Action<global::CommLayerInterface.CommunicationMessage>(this.HandleLanralinEnabledMessage), node);
        this.ReadMemoryBank(((ushort)(9)), ((byte)(11)), ((byte)(4)), new global::System.Action<global::CommLayerInterface.CommunicationMessage>(this.HandleLanralinEnabledMessage), node);
    }
    protected override void HandleLanralinEnabledMessage(global::CommLayerInterface.CommunicationMessage message) {
        // A reply from any bank other than 9 is ignored and adds no row.
        if ((message.DC != ((ushort)(9)))) {
            return;
        }
        if ((message.Addr == ((byte)(10)))) {
            // The address-10 reply adds no row itself. It only stores the flag that the address-11
            // reply folds into the LanralinEnabled row.
            this._LANRALIN_ENABLED_VALUE = (message.Data[1] == 4);
            return;
        }
        if ((message.Addr == ((byte)(11)))) {
            // Takes Data[1] and Data[2] in the machine's byte order, so on little-endian hardware
            // Data[1]=12 and Data[2]=0 give 12.
            int value = global::System.BitConverter.ToUInt16(message.Data, 1);
            // The row is true only when the stored flag is true and the value is not 12; a true
            // flag with value 12 gives false.
            bool lanralinEnabled = ((this._LANRALIN_ENABLED_VALUE == true) 
                        && (value != 12));
            base.FeatureData[Utility.FeatureSet.Briretec.LanralinEnabled].Rows.Add(new object[] {
                        lanralinEnabled});
        }
    }
    protected override void ReadLanralinValueBank(global::NetworkLayout.NetworkNode node) {
        this.ReadMemoryBank(((ushort)(9)), ((byte)(11)), ((byte)(4)), new global::System.Action<global::CommLayerInterface.CommunicationMessage>(this.HandleLanralinValueMessage), node);
    }
    protected override void HandleLanralinValueMessage(global::CommLayerInterface.CommunicationMessage message) {
        // The clone lets the reversal below leave the message's own Data array unchanged.
        byte[] bytesValue = ((byte[])(message.Data.Clone()));
        if ((global::System.BitConverter.IsLittleEndian == true)) {
            global::System.Array.Reverse(bytesValue);
        }
        // Reads two bytes starting at index 1 of the copied reply, after any reversal.
        int value = global::System.BitConverter.ToUInt16(bytesValue, 1);
        base.FeatureData[Utility.FeatureSet.Briretec.LanralinValue].Rows.Add(new object[] {
                    value});
    }
    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, global::NetworkLayout.NetworkNode node) {
        // The fixed value 3 becomes two bytes, reversed on big-endian hardware so that index 0
        // always holds the low byte.
        byte[] bytesRange = global::System.BitConverter.GetBytes(global::System.Convert.ToUInt16(3));
        if ((global::System.BitConverter.IsLittleEndian == false)) {
            global::System.Array.Reverse(bytesRange);
        }
        byte[] bytesUpperLimit = global::System.BitConverter.GetBytes(global::System.Convert.ToUInt16(pwmWidthValue));
        if ((global::System.BitConverter.IsLittleEndian == false)) {
            global::System.Array.Reverse(bytesUpperLimit);
        }
        // Example: an enabled write with width 0x0105 builds {3, 0, 0x0F, 0, 0x01, 0}, and a
        // disabled one puts 0x05 in byte 2. Bytes 3 and 5 stay zero.
        byte[] bytes = new byte[6];
        bytes[4] = bytesUpperLimit[1];
        bytes[0] = bytesRange[0];
        bytes[1] = bytesRange[1];
        // Byte 2 carries both the width's low byte and the flag. The mask 13 clears bit 1 and bits
        // 4 to 7, and the mask 14 sets bits 1 to 3.
        bytes[2] = ((featureEnabled == false) 
                    ? ((byte)(bytesUpperLimit[0] & 13)) : ((byte)(bytesUpperLimit[0] | 14)));
        // Each bank write runs in the order unlock, write, lock.
        this.UnlockMemoryBank(((ushort)(7)), node);
        this.WriteMemoryBank(((ushort)(7)), ((byte)(6)), bytes, node);
        this.LockMemoryBank(((ushort)(7)), node);
    }
    protected override void HandlePwmSettingsMessage(global::CommLayerInterface.CommunicationMessage message) {
        byte[] bytesUpperLimit;
        byte[] bytesLowerLimit;
        bool featureEnabled;
        byte[] bytes = message.Data;
        bytesUpperLimit = new byte[4];
        // Bytes 0 and 1 form the period, and bytes 2 and 4 form the pulse width, each low byte
        // first as in the write layout.
        bytesUpperLimit[0] = bytes[0];
        bytesLowerLimit = new byte[4];
        bytesUpperLimit[1] = bytes[1];
        bytesLowerLimit[0] = bytes[2];
        bytesLowerLimit[1] = bytes[4];
        if ((global::System.BitConverter.IsLittleEndian == false)) {
            global::System.Array.Reverse(bytesUpperLimit);
            global::System.Array.Reverse(bytesLowerLimit);
        }
        global::System.Collections.BitArray bits = new global::System.Collections.BitArray(new byte[] { bytes[2] });
        // The enable flag is bit 1 of byte 2, the bit that an enabled write sets and a disabled
        // write clears.
        featureEnabled = bits[1];
        base.FeatureData[Utility.FeatureSet.Briretec.PwmEnabled].Rows.Add(new object[] {
                    featureEnabled});
        // On big-endian hardware the arrays were reversed, which moves the two bytes to indexes 2
        // and 3. Example: Data[0]=3 and Data[1]=0 give a period of 3.
        base.FeatureData[Utility.FeatureSet.Briretec.PwmPeriod].Rows.Add(new object[] {
                    global::System.BitConverter.ToInt16(bytesUpperLimit, (global::System.BitConverter.IsLittleEndian ? 0 : 2))});
        // The mask clears bit 1, the enable flag, and bits 4 to 7 of the width's low byte before
        // the width is decoded.
        bytesLowerLimit[0] = ((byte)(bytesLowerLimit[0] & 13));
        base.FeatureData[Utility.FeatureSet.Briretec.PwmPulseWidth].Rows.Add(new object[] {
                    global::System.BitConverter.ToInt16(bytesLowerLimit, (global::System.BitConverter.IsLittleEndian ? 0 : 2))});
    }
    protected override void WriteBriretecValue(bool enabled, int value, global::NetworkLayout.NetworkNode node) {
        // enabled becomes 0 or 1. The cast keeps only the low 8 bits of value, so 300 becomes 44,
        // and the last two bytes stay zero.
        byte[] bytes = new byte[4] {
                global::System.Convert.ToByte(enabled),
                ((byte)(value)),
                ((byte)(0)),
                ((byte)(0))};
        this.UnlockMemoryBank(((ushort)(8)), node);
        this.WriteMemoryBank(((ushort)(8)), ((byte)(6)), bytes, node);
        this.LockMemoryBank(((ushort)(8)), node);
    }
    protected override void ReadPwmSettingsBank(global::NetworkLayout.NetworkNode node) {
        this.ReadMemoryBank(((ushort)(7)), ((byte)(6)), ((byte)(6)), new global::System.Action<global::CommLayerInterface.CommunicationMessage>(this.HandlePwmSettingsMessage), node);
    }
    protected override void ReadValueBank(global::NetworkLayout.NetworkNode node) {
        this.ReadMemoryBank(((ushort)(8)), ((byte)(10)), ((byte)(0)), new global::System.Action<global::CommLayerInterface.CommunicationMessage>(this.HandleValueMessage), node);
    }
    protected override void HandleValueMessage(global::CommLayerInterface.CommunicationMessage message) {
        // Only Data[1] is used for the row.
        byte value = message.Data[1];
        base.FeatureData[Utility.FeatureSet.Briretec.Value].Rows.Add(new object[] {
                    value});
    }
    protected override void ReadEnabledBank(global::NetworkLayout.NetworkNode node) {
        this.ReadMemoryBank(((ushort)(8)), ((byte)(6)), ((byte)(0)), new global::System.Action<global::CommLayerInterface.CommunicationMessage>(this.HandleEnabledMessage), node);
    }
    protected override void HandleEnabledMessage(global::CommLayerInterface.CommunicationMessage message) {
        byte value = message.Data[1];
        // Any non-zero byte counts as enabled.
        base.FeatureData[Utility.FeatureSet.Briretec.Enabled].Rows.Add(new object[] {
                    (value != 0)});
    }
}
