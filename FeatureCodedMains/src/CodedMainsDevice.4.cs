/*
 * Reads and writes one device's settings in a single memory bank, using the base class's bank
 * read, write, unlock and lock calls. Reads are asynchronous: each request names a callback, and
 * that callback decodes the reply bytes and adds each value as a row to the matching FeatureData
 * table. Both write paths, WriteEnabledState and ApplyFeatureValues, unlock the bank first, write
 * one byte per setting, and lock it last. The enabled flag is read on its own at offset 76, while
 * the other settings come back together as one 19-byte block.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;


class CodedMainsDevice : MemoryBankDevice
{
    public CodedMainsDevice(ICommunicationManager commManager) : base(commManager)
    {
    }
    /// <summary>
    /// Builds a new one-element list on each call, so a caller that changes the returned list does
    /// not change what later calls return.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)GroupMemoryBank.CodedMains };
    }
    /// <summary>
    /// Requests the single byte at offset 76, which is the offset WriteEnabledState writes, and
    /// passes the reply to OnEnabledRead rather than to any fade-time handling.
    /// </summary>
    protected override void ReadFastFadeTime(NetworkNode node)
    {
        ReadMemoryBank((ushort)GroupMemoryBank.CodedMains, (byte)76, (byte)1, OnEnabledRead, node);
    }
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Encodes true as 1 and false as 0, which matches OnEnabledRead, where only a stored 1
        // reads back as enabled.
        byte status = (byte)(enabled ? 1 : 0);
        // The bank is unlocked before the write and locked again straight after it, so the
        // one-byte write sits between the two calls.
        UnlockMemoryBank((ushort)GroupMemoryBank.CodedMains, node);
        WriteMemoryBank((ushort)GroupMemoryBank.CodedMains, (byte)76, new byte[1]{status}, node);
        LockMemoryBank((ushort)GroupMemoryBank.CodedMains, node);
    }
    protected override void ReadFallbackDetectionTime(NetworkNode node)
    {
        // Requests 19 bytes starting at the override offset in one read, and OnSettingsRead
        // decodes them by position: index 0 is the override byte and index 18 is the last scene.
        ReadMemoryBank((ushort)GroupMemoryBank.CodedMains, (byte)TransmitterAddresses.OverrideDimPercentage, (byte)19, OnSettingsRead, node);
    }
    /// <summary>
    /// The values dictionary must hold all 18 keys used below, because its indexer throws on a
    /// missing key. The settings go out as separate one-byte writes, all after the single unlock
    /// and before the single lock.
    /// </summary>
    protected override void ApplyFeatureValues(Dictionary<string, byte> values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)GroupMemoryBank.CodedMains, node);

        WriteOverrideMode(values[Utility.FeatureSet.CodedMains.Override], node);

        WriteFadeTime(values[Utility.FeatureSet.CodedMains.FadeTime], node);
        WriteFastFadeTime(values[Utility.FeatureSet.CodedMains.FastFadeTime], node);
        WriteFallbackDetectionTime(values[Utility.FeatureSet.CodedMains.FallbackDetectionTime], node);

        WritePowerOnLevel(values[Utility.FeatureSet.CodedMains.PowerOnLevel], node);

        // Each scene offset is the CodedMainsScenes value cast to a byte, so WriteScene receives
        // the address directly instead of looking it up.
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene0], (byte)CodedMainsScenes.Scene0, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene1], (byte)CodedMainsScenes.Scene1, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene2], (byte)CodedMainsScenes.Scene2, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene3], (byte)CodedMainsScenes.Scene3, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene4], (byte)CodedMainsScenes.Scene4, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene5], (byte)CodedMainsScenes.Scene5, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene6], (byte)CodedMainsScenes.Scene6, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene7], (byte)CodedMainsScenes.Scene7, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene8], (byte)CodedMainsScenes.Scene8, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene9], (byte)CodedMainsScenes.Scene9, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene10], (byte)CodedMainsScenes.Scene10, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene11], (byte)CodedMainsScenes.Scene11, node);
        WriteScene(values[Utility.FeatureSet.CodedMains.Scene12], (byte)CodedMainsScenes.Scene12, node);

        //Lock the memory bank
        LockMemoryBank((ushort)GroupMemoryBank.CodedMains, node);
    }

    /// <summary>
    /// Writes one byte at the override offset and neither unlocks nor locks the bank, so it depends
    /// on the unlock and lock that ApplyFeatureValues makes around it.
    /// </summary>
    void WriteOverrideMode(byte overrideMode, NetworkNode node)
    {
        int bank = (ushort)GroupMemoryBank.CodedMains;
        byte address = (byte)TransmitterAddresses.OverrideDimPercentage;

        //Zero indexed byte array
        byte[] data = new byte[1];
        data[0] = overrideMode;

        WriteMemoryBank((ushort)bank, (byte)address, data, node);
    }
    void WriteFadeTime(byte fadeTime, NetworkNode node)
    {
        int bank = (ushort)GroupMemoryBank.CodedMains;
        byte address = (byte)TransmitterAddresses.FadeTime;

        //Zero indexed byte array
        byte[] data = new byte[1];
        data[0] = fadeTime;

        WriteMemoryBank((ushort)bank, (byte)address, data, node);
    }
    void WriteFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
        int bank = (ushort)GroupMemoryBank.CodedMains;
        byte address = (byte)TransmitterAddresses.FastFadeTime;

        //Zero indexed byte array
        byte[] data = new byte[1];
        data[0] = fastFadeTime;

        WriteMemoryBank((ushort)bank, (byte)address, data, node);
    }
    void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        int bank = (ushort)GroupMemoryBank.CodedMains;
        byte address = (byte)TransmitterAddresses.FallbackDetectionTime;

        //Zero indexed byte array
        byte[] data = new byte[1];
        data[0] = fallbackDetectionTime;

        WriteMemoryBank((ushort)bank, (byte)address, data, node);
    }
    void WritePowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        int bank = (ushort)GroupMemoryBank.CodedMains;
        byte address = (byte)TransmitterAddresses.PowerOnDimPercentage;

        //Zero indexed byte array
        byte[] data = new byte[1];
        data[0] = dimPercentage;

        WriteMemoryBank((ushort)bank, (byte)address, data, node);
    }
    /// <summary>
    /// Unlike the other write helpers, this one takes its offset from the caller, which lets one
    /// method serve all 13 scenes.
    /// </summary>
    void WriteScene(byte dimPercentage, byte address, NetworkNode node)
    {
        int bank = (ushort)GroupMemoryBank.CodedMains;

        //Zero indexed byte array
        byte[] data = new byte[1];
        data[0] = dimPercentage;

        WriteMemoryBank((ushort)bank, (byte)address, data, node);
    }

    void OnEnabledRead(CommunicationMessage message)
    {
        // A first byte of exactly 1 counts as enabled, while 0 or any other value gives false.
        bool featureEnabled = message.Data[0] == 1;

        FeatureData[Utility.FeatureSet.CodedMains.Enabled].Rows.Add(featureEnabled);
    }
    void OnSettingsRead(CommunicationMessage message)
    {
        bool overrideMode = message.Data[0] == 0;

        FeatureData[Utility.FeatureSet.CodedMains.Override].Rows.Add(overrideMode);
        // Index 2 of the 19-byte block is never stored, so the fast fade time is taken from index
        // 3 and the following settings from the indexes after it.
        FeatureData[Utility.FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[1]);
        FeatureData[Utility.FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[3]);
        FeatureData[Utility.FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[4]);
        FeatureData[Utility.FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[5]);
        // The 13 scene bytes fill indexes 6 through 18. For example, Scene5 comes from 6 + 5 = 11,
        // and Scene12 from 18, the last byte of the 19 requested.
        FeatureData[Utility.FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[6]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[7]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[8]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[9]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[10]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[11]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[12]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[13]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[14]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[15]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[16]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[17]);
        FeatureData[Utility.FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[18]);
    }
}
