/*
 * Reads and writes a device's on/off state, override state, fade times, power-on level and scene
 * levels, all held in one memory bank. Each Read method asks for a byte range of that bank and
 * hands the reply to a Parse callback. Each Set or Write path wraps single-byte writes between an
 * unlock and a lock of the same bank. The Parse callbacks add one-value rows to FeatureData tables
 * keyed by Constants names, and WriteSettings takes its input from a dictionary keyed by those
 * same names. Every bank number, address and length comes from NumberSource.nd.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Constants = Utility.FeatureSet.CodedMains;

internal class CodedMainsDevice : MemoryBankDevice
{
    public CodedMainsDevice(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// The list has one entry, the bank that every read and write in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)NumberSource.nd(6) };
    }

    protected override void ReadEnabledState(NetworkLayout.NetworkNode node)
    {
        // Reads the single byte holding the enabled flag; the reply is passed to
        // ParseEnabledState, not returned.
        ReadMemoryBank((ushort)NumberSource.nd(6), (byte)NumberSource.nd(5), (byte)NumberSource.nd(1),
            ParseEnabledState, node);
    }

    protected override void SetEnabledState(bool enabled, NetworkLayout.NetworkNode node)
    {
        // Enabled writes nd(1) and disabled writes nd(0); ParseEnabledState reports true only for
        // nd(1), so a state written here reads back unchanged.
        byte status = (byte)(enabled ? NumberSource.nd(1) : NumberSource.nd(0));
        // The write is sent between an unlock and a lock of the same bank, in that order;
        // SetOverrideState and WriteSettings follow the same pattern.
        UnlockMemoryBank((ushort)NumberSource.nd(6), node);
        WriteMemoryBank((ushort)NumberSource.nd(6), (byte)NumberSource.nd(5), new[] { status }, node);
        LockMemoryBank((ushort)NumberSource.nd(6), node);
    }

    protected override void ReadOverrideState(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumberSource.nd(6), (byte)NumberSource.nd(7), (byte)NumberSource.nd(1),
            ParseOverrideState, node);
    }

    protected override void SetOverrideState(bool isOverridden, NetworkLayout.NetworkNode node)
    {
        // The mapping is inverted here: overridden writes nd(0). ParseOverrideState treats nd(0)
        // as overridden, so the value still reads back as it was set.
        byte status = (byte)(isOverridden ? NumberSource.nd(0) : NumberSource.nd(1));
        UnlockMemoryBank((ushort)NumberSource.nd(6), node);
        WriteMemoryBank((ushort)NumberSource.nd(6), (byte)NumberSource.nd(7), new[] { status }, node);
        LockMemoryBank((ushort)NumberSource.nd(6), node);
    }

    protected override void ReadFadeTime(NetworkLayout.NetworkNode node)
    {
        // One read covers the fade times, fallback detection time, power-on level and all scene
        // levels, and ParseFadeTime splits the reply. The indices it reads from message.Data
        // differ from the addresses that the Write helpers use.
        ReadMemoryBank((ushort)NumberSource.nd(6), (byte)NumberSource.nd(8), (byte)NumberSource.nd(9),
            ParseFadeTime, node);
    }

    protected override void WriteSettings(Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        // The bank is unlocked once before all the writes and locked once after them, rather than
        // once per field.
        UnlockMemoryBank((ushort)NumberSource.nd(6), node);

        // The Dictionary indexer throws KeyNotFoundException for a missing key. By then the unlock
        // has been sent and earlier fields written, and the lock below is not reached.
        WriteFadeTime(values[Constants.FadeTime], node);
        WriteFastFadeTime(values[Constants.FastFadeTime], node);
        WriteFallbackDetectionTime(values[Constants.FallbackDetectionTime], node);
        WritePowerOnLevel(values[Constants.PowerOnLevel], node);
        // WriteSceneLevel is shared by all thirteen scenes, so each call passes the scene's
        // address explicitly.
        WriteSceneLevel(values[Constants.Scene0], (byte)NumberSource.nd(10), node);
        WriteSceneLevel(values[Constants.Scene1], (byte)NumberSource.nd(11), node);
        WriteSceneLevel(values[Constants.Scene2], (byte)NumberSource.nd(12), node);
        WriteSceneLevel(values[Constants.Scene3], (byte)NumberSource.nd(13), node);
        WriteSceneLevel(values[Constants.Scene4], (byte)NumberSource.nd(14), node);
        WriteSceneLevel(values[Constants.Scene5], (byte)NumberSource.nd(15), node);
        WriteSceneLevel(values[Constants.Scene6], (byte)NumberSource.nd(16), node);
        WriteSceneLevel(values[Constants.Scene7], (byte)NumberSource.nd(9), node);
        WriteSceneLevel(values[Constants.Scene8], (byte)NumberSource.nd(17), node);
        WriteSceneLevel(values[Constants.Scene9], (byte)NumberSource.nd(18), node);
        WriteSceneLevel(values[Constants.Scene10], (byte)NumberSource.nd(19), node);
        WriteSceneLevel(values[Constants.Scene11], (byte)NumberSource.nd(20), node);
        WriteSceneLevel(values[Constants.Scene12], (byte)NumberSource.nd(21), node);

        LockMemoryBank((ushort)NumberSource.nd(6), node);
    }

    /// <summary>
    /// The helpers below each write a one-byte array at a fixed address in the bank. They do not
    /// unlock or lock the bank themselves, so they depend on the caller doing so, as WriteSettings
    /// does.
    /// </summary>
    private void WriteFadeTime(byte fadeTime, NetworkLayout.NetworkNode node)
    {
        int mA = NumberSource.nd(6);
        int data2 = NumberSource.nd(8);
        var data = new byte[NumberSource.nd(1)];
        data[NumberSource.nd(0)] = fadeTime;
        WriteMemoryBank((ushort)mA, (byte)data2, data, node);
    }

    private void WriteFastFadeTime(byte fastFadeTime, NetworkLayout.NetworkNode node)
    {
        int mA = NumberSource.nd(6);
        int data2 = NumberSource.nd(22);
        var data = new byte[NumberSource.nd(1)];
        data[NumberSource.nd(0)] = fastFadeTime;
        WriteMemoryBank((ushort)mA, (byte)data2, data, node);
    }

    private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkLayout.NetworkNode node)
    {
        int mA = NumberSource.nd(6);
        int data2 = NumberSource.nd(23);
        var data = new byte[NumberSource.nd(1)];
        data[NumberSource.nd(0)] = fallbackDetectionTime;
        WriteMemoryBank((ushort)mA, (byte)data2, data, node);
    }

    private void WritePowerOnLevel(byte dimPercentage, NetworkLayout.NetworkNode node)
    {
        int mA = NumberSource.nd(6);
        int data2 = NumberSource.nd(24);
        var data = new byte[NumberSource.nd(1)];
        data[NumberSource.nd(0)] = dimPercentage;
        WriteMemoryBank((ushort)mA, (byte)data2, data, node);
    }

    private void WriteSceneLevel(byte dimPercentage, byte address, NetworkLayout.NetworkNode node)
    {
        int mA = NumberSource.nd(6);
        byte data2 = address;
        var data = new byte[NumberSource.nd(1)];
        data[NumberSource.nd(0)] = dimPercentage;
        WriteMemoryBank((ushort)mA, data2, data, node);
    }

    private void ParseEnabledState(CommunicationMessage message)
    {
        // The row is appended, not replaced, so the Enabled table gains one row per read.
        var rowCollection = FeatureData[Constants.Enabled].Rows;
        object[] variable2 = new object[NumberSource.nd(1)];
        // The stored value is a bool, true only when the first reply byte equals nd(1).
        variable2[NumberSource.nd(0)] = message.Data[NumberSource.nd(0)] == NumberSource.nd(1);
        rowCollection.Add(variable2);
    }

    private void ParseOverrideState(CommunicationMessage message)
    {
        var rowCollection = FeatureData[Constants.Override].Rows;
        object[] variable2 = new object[NumberSource.nd(1)];
        // The stored value is true when the first reply byte equals nd(0), matching the inverted
        // write in SetOverrideState.
        variable2[NumberSource.nd(0)] = message.Data[NumberSource.nd(0)] == NumberSource.nd(0);
        rowCollection.Add(variable2);
    }

    private void ParseFadeTime(CommunicationMessage message)
    {
        // Each field goes into its own table as a raw byte. The reply must be long enough for the
        // highest index used, or indexing message.Data fails.
        AddValue(Constants.FadeTime, message.Data[NumberSource.nd(0)]);
        AddValue(Constants.FastFadeTime, message.Data[NumberSource.nd(1)]);
        AddValue(Constants.FallbackDetectionTime, message.Data[NumberSource.nd(4)]);
        AddValue(Constants.PowerOnLevel, message.Data[NumberSource.nd(25)]);
        AddValue(Constants.Scene0, message.Data[NumberSource.nd(5)]);
        AddValue(Constants.Scene1, message.Data[NumberSource.nd(7)]);
        AddValue(Constants.Scene2, message.Data[NumberSource.nd(8)]);
        AddValue(Constants.Scene3, message.Data[NumberSource.nd(22)]);
        AddValue(Constants.Scene4, message.Data[NumberSource.nd(23)]);
        AddValue(Constants.Scene5, message.Data[NumberSource.nd(24)]);
        AddValue(Constants.Scene6, message.Data[NumberSource.nd(10)]);
        AddValue(Constants.Scene7, message.Data[NumberSource.nd(11)]);
        AddValue(Constants.Scene8, message.Data[NumberSource.nd(12)]);
        AddValue(Constants.Scene9, message.Data[NumberSource.nd(13)]);
        AddValue(Constants.Scene10, message.Data[NumberSource.nd(14)]);
        AddValue(Constants.Scene11, message.Data[NumberSource.nd(15)]);
        AddValue(Constants.Scene12, message.Data[NumberSource.nd(16)]);
    }

    /// <summary>
    /// Appends a one-column row holding the byte unchanged to the named table. Repeated reads add
    /// further rows.
    /// </summary>
    private void AddValue(string tableName, byte value)
    {
        var rowCollection = FeatureData[tableName].Rows;
        object[] row = new object[NumberSource.nd(1)];
        row[NumberSource.nd(0)] = value;
        rowCollection.Add(row);
    }
}
