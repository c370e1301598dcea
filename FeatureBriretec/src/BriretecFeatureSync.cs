/*
 * Reads and writes a device's feature settings through the base class's memory-bank calls, and
 * turns each reply into a row of the matching FeatureData table. Each Read method requests a bank,
 * address and length, and passes a callback that decodes the reply. Each Write method packs bytes,
 * then unlocks one bank, writes to it and relocks it. _LANRALIN_ENABLED_VALUE carries state from
 * one reply to the next. PWM fields travel little-endian, while the Lanralin value is read
 * big-endian.
 */
using System;
using System.Collections;

internal class BriretecFeatureSync : FeatureBankBase {
    public BriretecFeatureSync(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        // These are the two banks that WritePwmSettings and WriteBriretecSetting unlock and write.
        return new System.Collections.Generic.List<ushort>() {(ushort)bx.nc(7), (ushort)bx.nc(8)};
    }
    protected override void ReadLanralinMemory(NetworkLayout.NetworkNode node) {
        // The one-byte flag read is issued first so that, if replies come back in order, the flag
        // is stored before the value that depends on it.
        base.ReadMemoryBank((ushort)bx.nc(9), (byte)bx.nc(10), 1, dr, node);
        base.ReadMemoryBank((ushort)bx.nc(9), (byte)bx.nc(11), (byte)bx.nc(4), dr, node);
    }
    protected override void HandleLanralinEnabledMessage(CommLayerInterface.CommunicationMessage message) {
        // The flag reply only updates _LANRALIN_ENABLED_VALUE and adds no row, so the later reply
        // uses whatever flag was stored last.
        if (message.DC == bx.nc(9) && message.Addr == bx.nc(10)) {
            _LANRALIN_ENABLED_VALUE = message.Data[0] == bx.nc(4);
            return;
        }
        if (message.DC == bx.nc(9) && message.Addr == bx.nc(11)) {
            // This value is read in host byte order and only compared against a constant; the row
            // is true only when the flag is set and the value differs from that constant.
            int x = BitConverter.ToUInt16(message.Data, 0);
            bool OK = _LANRALIN_ENABLED_VALUE && x != bx.nc(12);
            base.FeatureData[Utility.FeatureSet.Briretec.LanralinEnabled].Rows.Add(OK);
        }
    }
    protected override void ReadLanralinValueBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)bx.nc(9), (byte)bx.nc(11), (byte)bx.nc(4), ds, node);
    }
    protected override void HandleLanralinValueMessage(CommLayerInterface.CommunicationMessage message) {
        byte[] x = new byte[] { message.Data[0], message.Data[1] };
        // The value arrives big-endian in the first two bytes, as in the other versions of this
        // class; a copy of them is reversed, so the message's own buffer is left as received.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(x);
        // For example, bytes 0x01 and 0x2C become 0x012C, so 300 is added.
        int v = BitConverter.ToUInt16(x, 0);
        base.FeatureData[Utility.FeatureSet.Briretec.LanralinValue].Rows.Add(v);
    }
    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkLayout.NetworkNode node) {
        // The period is always this fixed constant; callers choose only the pulse width and the
        // enabled flag.
        byte[] x = BitConverter.GetBytes(Convert.ToUInt16(bx.nc(3)));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(x);
        // Convert.ToUInt16 throws OverflowException for a negative width or one above 65535.
        byte[] pw = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pw);
        // The period's two bytes go first, and the width's bytes go at the offsets
        // HandlePwmMessage reads them from.
        byte[] d = new byte[bx.nc(6)];
        d[0] = x[0];
        d[1] = x[1];
        d[bx.nc(4)] = pw[0];
        // The flag is merged into the width's high byte, and HandlePwmMessage reads the last bit
        // of that byte back as the flag.
        d[bx.nc(2)] = (featureEnabled) ? (byte) (pw[1] | bx.nc(14)) : (byte) (pw[1] & bx.nc(13));
        base.UnlockMemoryBank((ushort)bx.nc(7), node);
        base.WriteMemoryBank((ushort)bx.nc(7), (byte)bx.nc(6), d, node);
        base.LockMemoryBank((ushort)bx.nc(7), node);
    }
    protected override void HandlePwmMessage(CommLayerInterface.CommunicationMessage message) {
        byte[] x = message.Data;
        byte[] uw = new byte[bx.nc(4)];
        uw[0] = x[0];
        uw[1] = x[1];
        byte[] pw = new byte[bx.nc(4)];
        pw[0] = x[bx.nc(4)];
        pw[1] = x[bx.nc(2)];
        // The wire bytes are little-endian, so they are reversed only on big-endian hosts to reach
        // host order.
        if (!BitConverter.IsLittleEndian) {
            Array.Reverse(uw);
            Array.Reverse(pw);
        }
        BitArray major = new BitArray(pw);
        // BitArray numbers bits from the low bit of the first byte, so the last index is the top
        // bit of pw[1].
        bool enabled = major[major.Length - 1];
        // Masking pw[1] after the flag was read leaves enabled unaffected; the masked value feeds
        // the pulse width below.
        pw[1] = (byte)(pw[1] & bx.nc(13));
        // This is a signed read: bytes 0x10 and 0x27 give 10000, and values above 32767 come out
        // negative.
        short period = BitConverter.ToInt16(uw, 0);
        base.FeatureData[Utility.FeatureSet.Briretec.PwmPeriod].Rows.Add(period);
        short pulseWidth = BitConverter.ToInt16(pw, 0);
        base.FeatureData[Utility.FeatureSet.Briretec.PwmPulseWidth].Rows.Add(pulseWidth);
        base.FeatureData[Utility.FeatureSet.Briretec.PwmEnabled].Rows.Add(enabled);
    }
    protected override void WriteBriretecSetting(bool enabled, int value, NetworkLayout.NetworkNode node) {
        byte[] x = new byte[bx.nc(4)];
        // Stored as 1 or 0, which HandleEnabledMessage reads back as true only for 1.
        x[0] = Convert.ToByte(enabled);
        // Only the low byte is kept, so 300 is written as 44.
        x[1] = (byte)value;
        base.UnlockMemoryBank((ushort)bx.nc(8), node);
        base.WriteMemoryBank((ushort)bx.nc(8), (byte)bx.nc(6), x, node);
        base.LockMemoryBank((ushort)bx.nc(8), node);
    }
    protected override void ReadPwmBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)bx.nc(7), (byte)bx.nc(6), (byte)bx.nc(6), HandlePwmMessage, node);
    }
    protected override void ReadValueBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)bx.nc(8), (byte)bx.nc(10), 1, HandleValueMessage, node);
    }
    protected override void HandleValueMessage(CommLayerInterface.CommunicationMessage message) {
        byte v = message.Data[0];
        base.FeatureData[Utility.FeatureSet.Briretec.Value].Rows.Add(v);
    }
    protected override void ReadEnabledBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)bx.nc(8), (byte)bx.nc(6), 1, HandleEnabledMessage, node);
    }
    protected override void HandleEnabledMessage(CommLayerInterface.CommunicationMessage message) {
        byte v = message.Data[0];
        // Any byte other than 1 gives false.
        base.FeatureData[Utility.FeatureSet.Briretec.Enabled].Rows.Add(v == 1);
    }
}
