using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature representing the coded mains configuration implementation.
/// </summary>
internal class CodedMainsSync : MemoryBankDevice
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CodedMainsSync"/> class.
    /// </summary>
    /// <param name="commManager">Communication manager used for sending the message.</param>
    public CodedMainsSync(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Returns a list of ushort values representing used memory banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Lists the only bank that every read and write in this class targets; keep it the same as
        // the bank used below.
        return new List<ushort>
        {
            (ushort)ValueSource.nd(6),
        };
    }

    #region Queries

    /// <summary>
    /// Queries the status of all configuration data in this feature.
    /// </summary>
    /// <param name="node">Network node.</param>
    protected override void ReadFadeTime(NetworkNode node)
    {
        // A single read covers the whole configuration block, so one response carries all fields
        // that HandleCodedMainsStatus splits into separate tables.
        this.ReadMemoryBank(
        (ushort)ValueSource.nd(6),
        (byte)ValueSource.nd(8),
        (byte)ValueSource.nd(9),
        this.HandleCodedMainsStatus,
        node);
    }

    /// <summary>
    /// Queries the status of coded mains enable status.
    /// </summary>
    /// <param name="node">Network node.</param>
    protected override void ReadEnabledStatus(NetworkNode node)
    {
        // Reads one byte; only the first byte of the response is parsed by HandleEnabledStatus.
        this.ReadMemoryBank(
        (ushort)ValueSource.nd(6),
        (byte)ValueSource.nd(5),
        (byte)1,
        this.HandleEnabledStatus,
        node);
    }

    /// <summary>
    /// Queries the status of coded mains override status.
    /// </summary>
    /// <param name="node">Network node.</param>
    protected override void ReadOverrideStatus(NetworkNode node)
    {
        // Reads one byte; only the first byte of the response is parsed by HandleOverrideStatus.
        this.ReadMemoryBank(
        (ushort)ValueSource.nd(6),
        (byte)ValueSource.nd(7),
        (byte)1,
        this.HandleOverrideStatus,
        node);
    }

    #endregion

    #region Command Handlers

    /// <summary>
    /// Used for generating the messages for enabling or disabling coded mains.
    /// </summary>
    /// <param name="enabled">True to enable coded mains.</param>
    /// <param name="node">Network node.</param>
    protected override void SetEnabledState(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte value = enabled ? (byte)1 : (byte)0;
        // Unlock, write and lock must stay in this order; the write is only meant to happen while
        // the bank is unlocked.
        this.UnlockMemoryBank((ushort)ValueSource.nd(6), node);
        ushort bank = (ushort)ValueSource.nd(6);
        byte offset = (byte)ValueSource.nd(5);
        byte[] data = new byte[] { value };
        this.WriteMemoryBank(bank, offset, data, node);
        this.LockMemoryBank((ushort)ValueSource.nd(6), node);
    }

    /// <summary>
    /// Used for generating the messages for setting the coded mains override.
    /// </summary>
    /// <param name="isOverridden">True to override coded mains.</param>
    /// <param name="node">Network node.</param>
    protected override void SetOverrideState(bool isOverridden, NetworkLayout.NetworkNode node)
    {
        // The byte stored on the device is the inverse of the flag, so true writes 0 and false
        // writes 1. HandleOverrideStatus reads it back with the same inversion, so both must
        // change together.
        byte value = isOverridden ? (byte)0 : (byte)1;
        this.UnlockMemoryBank((ushort)ValueSource.nd(6), node);
        ushort bank = (ushort)ValueSource.nd(6);
        byte offset = (byte)ValueSource.nd(7);
        byte[] data = new byte[] { value };
        this.WriteMemoryBank(bank, offset, data, node);
        this.LockMemoryBank((ushort)ValueSource.nd(6), node);
    }

    /// <summary>
    /// Used for generating the messages for sending coded mains configuration(all features in this feature).
    /// </summary>
    /// <param name="features">Dictionary of values that need to be sent.</param>
    /// <param name="node">Network node.</param>
    protected override void HandleConfigureCodedMains(Dictionary<string, byte> features, NetworkLayout.NetworkNode node)
    {
        // One unlock covers all the single-byte writes below. The helpers never unlock or lock on
        // their own, so calling them outside this method writes to a locked bank.
        this.UnlockMemoryBank((ushort)ValueSource.nd(6), node);
        // Every key must be present in the dictionary; a missing entry throws KeyNotFoundException
        // after the bank has been unlocked and before it is locked again.
        this.HandleFadeTimeSet(features[FeatureSet.CodedMains.FadeTime], node);
        this.HandleFastFadeTimeSet(features[FeatureSet.CodedMains.FastFadeTime], node);
        this.HandleDetectionFallbackTimeSet(features[FeatureSet.CodedMains.FallbackDetectionTime], node);
        this.HandlePowerOnLevelSet(features[FeatureSet.CodedMains.PowerOnLevel], node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene0], (byte)ValueSource.nd(10), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene1], (byte)ValueSource.nd(11), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene2], (byte)ValueSource.nd(12), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene3], (byte)ValueSource.nd(13), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene4], (byte)ValueSource.nd(14), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene5], (byte)ValueSource.nd(15), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene6], (byte)ValueSource.nd(16), node);
        // Scene7 uses a different offset source than the pattern of its neighbours. Keep each
        // scene paired with its own offset when reordering these lines.
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene7], (byte)ValueSource.nd(9), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene8], (byte)ValueSource.nd(17), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene9], (byte)ValueSource.nd(18), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene10], (byte)ValueSource.nd(19), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene11], (byte)ValueSource.nd(20), node);
        this.HandleSceneLevelSet(features[FeatureSet.CodedMains.Scene12], (byte)ValueSource.nd(21), node);
        // Re-locks the bank only after the last scene write. If an earlier write throws, this line
        // is not reached and the bank stays unlocked.
        this.LockMemoryBank((ushort)ValueSource.nd(6), node);
    }

    /// <summary>
    /// Used for generating the 'set in memory' message.
    /// </summary>
    /// <param name="fadeTime">Fade time data.</param>
    /// <param name="node">Network node.</param>
    private void HandleFadeTimeSet(byte fadeTime, NetworkLayout.NetworkNode node)
    {
        // Writes a single byte. The fade time is stored at the same offset where the configuration
        // read starts, so it arrives as the first byte of that response.
        ushort bank = (ushort)ValueSource.nd(6);
        byte offset = (byte)ValueSource.nd(8);
        byte[] data = new byte[] { fadeTime };
        this.WriteMemoryBank(bank, offset, data, node);
    }

    /// <summary>
    /// Used for generating the 'set in memory' message.
    /// </summary>
    /// <param name="fastFadeTime">Fast fade time data.</param>
    /// <param name="node">Network node.</param>
    private void HandleFastFadeTimeSet(byte fastFadeTime, NetworkLayout.NetworkNode node)
    {
        ushort bank = (ushort)ValueSource.nd(6);
        byte offset = (byte)ValueSource.nd(22);
        byte[] data = new byte[] { fastFadeTime };
        this.WriteMemoryBank(bank, offset, data, node);
    }

    /// <summary>
    /// Used for generating the 'set in memory' message.
    /// </summary>
    /// <param name="detectionFallbackTime">Detection fallback time data.</param>
    /// <param name="node">Network node.</param>
    private void HandleDetectionFallbackTimeSet(byte detectionFallbackTime, NetworkLayout.NetworkNode node)
    {
        ushort bank = (ushort)ValueSource.nd(6);
        byte offset = (byte)ValueSource.nd(23);
        byte[] data = new byte[] { detectionFallbackTime };
        this.WriteMemoryBank(bank, offset, data, node);
    }

    /// <summary>
    /// Used for generating the 'set in memory' message.
    /// </summary>
    /// <param name="dimPercentage">Power on level dim percentage.</param>
    /// <param name="node">Network node.</param>
    private void HandlePowerOnLevelSet(byte dimPercentage, NetworkLayout.NetworkNode node)
    {
        ushort bank = (ushort)ValueSource.nd(6);
        byte offset = (byte)ValueSource.nd(24);
        byte[] data = new byte[] { dimPercentage };
        this.WriteMemoryBank(bank, offset, data, node);
    }

    /// <summary>
    /// Used for generating the message for dim percentage setting.
    /// </summary>
    /// <param name="dimPercentage">Brightness dim percentage.</param>
    /// <param name="address">Scene address.</param>
    /// <param name="node">Network node.</param>
    private void HandleSceneLevelSet(byte dimPercentage, byte address, NetworkLayout.NetworkNode node)
    {
        // The scene address is used directly as the byte offset inside the bank. The caller is
        // responsible for passing a valid scene offset.
        ushort bank = (ushort)ValueSource.nd(6);
        byte offset = address;
        byte[] data = new byte[] { dimPercentage };
        this.WriteMemoryBank(bank, offset, data, node);
    }
    #endregion
    #region Parsing Command
    /// <summary>
    /// Callback for the status of coded mains enable.
    /// </summary>
    /// <param name="message">Response message.</param>
    private void HandleEnabledStatus(CommunicationMessage message)
    {
        // Only a first data byte of exactly 0x01 counts as enabled; any other value is recorded as
        // disabled.
        this.FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[0] == 0x01);
    }

    /// <summary>
    /// Callback for the status of coded mains override.
    /// </summary>
    /// <param name="message">Response message.</param>
    private void HandleOverrideStatus(CommunicationMessage message)
    {
        // Inverted flag: a stored 0x00 means coded mains is overridden, matching SetOverrideState,
        // which writes 0 for an override.
        this.FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[0] == 0x00);
    }

    /// <summary>
    /// Callback for the status of coded mains configurations(all features in this feature).
    /// </summary>
    /// <param name="message">Response message.</param>
    private void HandleCodedMainsStatus(CommunicationMessage message)
    {
        // Fields are taken by their position in the response, not by their memory bank offsets
        // used when writing. Offsets here are relative to the start offset passed in ReadFadeTime,
        // so changing that start offset shifts every index below.
        this.FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[0]);
        this.FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[1]);
        this.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[ValueSource.nd(4)]);
        this.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[ValueSource.nd(25)]);
        // Scene indices do not run in order with scene numbers, so each scene must stay paired
        // with its own index rather than being rewritten as a loop.
        this.FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[ValueSource.nd(5)]);
        this.FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[ValueSource.nd(7)]);
        this.FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[ValueSource.nd(8)]);
        this.FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[ValueSource.nd(22)]);
        this.FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[ValueSource.nd(23)]);
        this.FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[ValueSource.nd(24)]);
        this.FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[ValueSource.nd(10)]);
        this.FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[ValueSource.nd(11)]);
        this.FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[ValueSource.nd(12)]);
        this.FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[ValueSource.nd(13)]);
        this.FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[ValueSource.nd(14)]);
        this.FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[ValueSource.nd(15)]);
        this.FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[ValueSource.nd(16)]);
    }
    #endregion
}
