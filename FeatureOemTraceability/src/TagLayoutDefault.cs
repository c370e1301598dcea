/*
 * Maps OEM traceability fields onto fixed byte ranges of one memory bank. WriteGtin,
 * WriteIdentificationNumber and WriteFormatIdentifier issue bank reads. Their callbacks decode the
 * bytes and add one row to the matching FeatureData table. The Write*Value methods encode a value
 * and write it between an unlock and a lock of the same bank. Values are stored most significant
 * byte first, so the BitConverter-based conversions reverse bytes on little-endian hosts.
 */
using CommLayer;
using CommLayerInterface;

using FeatureGenerics;

using NetworkLayout;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Utility;

class TagLayoutDefault : OemTraceabilityScript
{
    /// <summary>
    /// The fields are back to back: GTIN covers bytes 3–8, the identification number 9–16 and the
    /// format identifier 17–18.
    /// </summary>
    const byte GTIN_START_ADDR = 3;
    const byte ID_NUM_START_ADDR = 9;
    const byte CONTENT_ID_START_ADDR = 17;

    const int GTIN_LENGTH = 6;
    const int ID_NUM_LENGTH = 8;
    const int CONTENT_ID_LENGTH = 2;
    const int ADD_INFO_LENGTH = 42;

    /// <summary>
    /// Equals ulong.MaxValue, the value eight 0xFF bytes decode to. It is reported when the number
    /// is in its all-0xFF empty state.
    /// </summary>
    const string MASK_IDENTIFICATION_VALUE = "18446744073709551615";

    public TagLayoutDefault(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override byte BankIndex
    {
        get { return (byte)CodeSource.qj(40); }
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return (new List<ushort>() { (ushort)CodeSource.qj(39) });
    }

    protected override void WriteGtin(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)CodeSource.qj(39), GTIN_START_ADDR, GTIN_LENGTH, this.OnGtinRead, node);
    }

    protected override void WriteIdentificationNumber(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)CodeSource.qj(39), ID_NUM_START_ADDR, ID_NUM_LENGTH, this.OnIdentificationNumberRead, node);
    }

    protected override void WriteFormatIdentifier(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)CodeSource.qj(39), CONTENT_ID_START_ADDR, CONTENT_ID_LENGTH, this.OnFormatIdentifierRead, node);
    }

    protected override void WriteGtinValue(string value, NetworkNode node)
    {
        byte[] bytes = BitConverter.GetBytes(Convert.ToInt64(value));
        // On a little-endian host the first six bytes are the low-order ones, so trimming drops
        // the top two. For example, 258 gives 02 01 00 00 00 00, which is then reversed to 00 00
        // 00 00 01 02.
        Array.Resize(ref bytes, GTIN_LENGTH);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }
        base.UnlockMemoryBank((ushort)CodeSource.qj(39), node);
        base.WriteMemoryBank((ushort)CodeSource.qj(39), GTIN_START_ADDR, bytes, node);
        base.LockMemoryBank((ushort)CodeSource.qj(39), node);
    }
    protected override void WriteIdentificationNumberValue(string value, NetworkNode node)
    {
        byte[] bytes = new byte[ID_NUM_LENGTH];
        bool isStringEmpty = string.IsNullOrEmpty(value);
        // A null or empty value stores eight 0xFF bytes, which OnIdentificationNumberRead reports
        // as MASK_IDENTIFICATION_VALUE. Non-numeric or out-of-range text makes Convert.ToUInt64
        // throw before the bank is unlocked.
        if (isStringEmpty)
            FillWithMaskBytes(bytes);
        else
        {
            bytes = BitConverter.GetBytes(Convert.ToUInt64(value));
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
        }
        base.UnlockMemoryBank((ushort)CodeSource.qj(39), node);
        base.WriteMemoryBank((ushort)CodeSource.qj(39), ID_NUM_START_ADDR, bytes, node);
        base.LockMemoryBank((ushort)CodeSource.qj(39), node);
    }

    protected override void WriteFormatIdentifierValue(ushort value, NetworkNode node)
    {
        byte[] bytes = BitConverter.GetBytes(value);
        if (BitConverter.IsLittleEndian)
            Array.Reverse(bytes);
        base.UnlockMemoryBank((ushort)CodeSource.qj(39), node);
        base.WriteMemoryBank((ushort)CodeSource.qj(39), CONTENT_ID_START_ADDR, bytes, node);
        base.LockMemoryBank((ushort)CodeSource.qj(39), node);
    }

    protected override void WriteAdditionalInfoValue(byte[] value, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)CodeSource.qj(39), node);
        // The bytes are written as passed in, so their count sets how much of the bank is written.
        base.WriteMemoryBank((ushort)CodeSource.qj(39), (byte)CodeSource.qj(20), value, node);
        base.LockMemoryBank((ushort)CodeSource.qj(39), node);
    }

    static void FillWithMaskBytes(byte[] value)
    {
        for (int i = 0; i < value.Length; i += 1)
            value[i] = 0xFF;
    }
    void OnGtinRead(CommunicationMessage message)
    {
        // Two leading zero bytes pad the six GTIN bytes to the eight that ToInt64 needs. For
        // example, 00 00 00 00 01 02 becomes 00 00 00 00 00 00 01 02, which is reversed and read
        // as 258.
        List<byte> l = new List<byte>() { 0, 0 };
        byte[] w;
        string id;
        long tempLong;
        l.AddRange(message.Data);
        w = l.ToArray();
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(w);
        }
        tempLong = BitConverter.ToInt64(w, 0);
        id = tempLong.ToString().PadLeft(CodeSource.qj(7), (char)CodeSource.qj(8));
        FeatureData[FeatureSet.OemTraceability.OemGtin].Rows.Add(id);
    }

    void OnIdentificationNumberRead(CommunicationMessage message)
    {
        // Checked before any conversion, so the empty state shows as the fixed string rather than
        // a parsed number.
        if (message.Data.All(x => x == 0xFF))
        {
            FeatureData[FeatureSet.OemTraceability.OemIdentificationNumber].Rows.Add(MASK_IDENTIFICATION_VALUE);
            return;
        }
        byte[] tmp = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(tmp);
        }

        ulong value = BitConverter.ToUInt64(tmp, 0);
        FeatureData[FeatureSet.OemTraceability.OemIdentificationNumber].Rows.Add(value.ToString());
    }

    void OnFormatIdentifierRead(CommunicationMessage message)
    {
        // Combines the two bytes explicitly as big-endian, independent of host byte order. For
        // example, 01 02 gives 0x0102 = 258.
        ushort contentId = (ushort)((message.Data[1] << 0) | (message.Data[0] << 8));
        FeatureData[FeatureSet.OemTraceability.FormatIdentifier].Rows.Add(contentId);
    }
}
