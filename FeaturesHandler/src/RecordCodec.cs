/*
 * Packs and unpacks the bit fields of traceability record bytes: four version parts, a 40-bit user
 * id and a 24-bit timestamp.
 */
using FeaturesHandler;

internal static class RecordCodec
{
    internal static int[] SplitVersion(byte versionMsb, byte versionLsb)
    {
        // Bits 15-12, 11-7, 6-3 and 2-0 become parts 0, 1, 2 and 3; for 0x12 and 0x34 the value
        // 0x1234 gives [1, 4, 6, 4].
        var version = (versionMsb << 8) + versionLsb;

        var bytes = new int[4];
        bytes[2] = (version & 0b0000000001111000) >> 3;
        bytes[1] = (version & 0b0000111110000000) >> 7;
        bytes[0] = (version & 0b1111000000000000) >> 12;
        bytes[3] = (version & 0b0000000000000111);

        return bytes;
    }

    /// <summary>
    /// Concatenates 5 separated userId bytes to one long userId
    /// </summary>
    internal static long ComposeUserId(byte userIdByte0Msb, byte userIdByte1, byte userIdByte2, byte userIdByte3, byte userIdByte4Lsb)
    {
        // Each byte is cast to long before shifting, since shifting an int by 32 would not move
        // the top byte into bits 32 to 39.
        return ((long)userIdByte0Msb << 32) + ((long)userIdByte1 << 24) + ((long)userIdByte2 << 16) + ((long)userIdByte3 << 8) + userIdByte4Lsb;
    }

    /// <summary>
    /// Splits one timestamp into timeStamp Bytes
    /// </summary>
    internal static void SplitTimeStamp(int timeStamp, out byte timeStampByte2Lsb, out byte timeStampByte1, out byte timeStampByte0Msb)
    {
        // Only the low 24 bits are kept; any higher bits are dropped.
        timeStampByte2Lsb = (byte) (timeStamp & 0b11111111);
        timeStampByte1 = (byte)((timeStamp >> 8) & 0b11111111);
        timeStampByte0Msb = (byte)((timeStamp >> 16) & 0b11111111);
    }

    internal static void ApplyTimeStamp(byte timeStampByte0Msb, byte timeStampByte1, byte timeStampByte2Lsb, TraceabilityRecord record)
    {
        // Reverses SplitTimeStamp, rebuilding the 24-bit value from three bytes, most significant
        // first.
        record.SessionTimeStamp = (timeStampByte0Msb << 16) + (timeStampByte1 << 8) + timeStampByte2Lsb;
    }
}
