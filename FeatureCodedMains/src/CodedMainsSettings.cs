/*
 * Reads and writes feature settings held in a node's memory bank through the communication layer.
 * Each read method issues a ReadMemoryBank request with a handler callback, and that handler turns
 * bytes of the reply into values stored in FeatureData under CodedMains keys. Write paths bracket
 * their WriteMemoryBank calls between UnlockMemoryBank and LockMemoryBank on bank nj(6), and the
 * private setters rely on their caller having unlocked first. Boolean states travel as single
 * bytes, and the override flag uses the opposite encoding from the enabled flag.
 */
using System.Collections;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

internal class CodedMainsSettings : MemoryBankFeature
{
    public CodedMainsSettings(CommLayer.ICommunicationManager commManager) :
        base(commManager) { }

    /// <summary>
    /// Builds a new list on each call and names only bank nj(6), although ReadHasOverrideState
    /// reads bank nj(8).
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ValueProvider.nj(6)
        };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        // Requests a length of nj(1) from address nj(5), the same address ApplyEnabledState
        // writes, and hands the reply to HandleReadEnabled.
        ReadMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(5),
            (byte)ValueProvider.nj(1), HandleReadEnabled, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        bool on = enabled;
        byte t;
        // Enabled is encoded as the nj(1) value and disabled as the nj(0) value, which is the pair
        // HandleReadEnabled tests against.
        if (on)
        {
            t = (byte)ValueProvider.nj(1);
        }
        else
        {
            t = (byte)ValueProvider.nj(0);
        }

        // The unlock must come before the write and the lock after it, all on the same bank id.
        UnlockMemoryBank((ushort)ValueProvider.nj(6), node);
        byte[] values = new byte[ValueProvider.nj(1)];
        values[ValueProvider.nj(0)] = t;
        WriteMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(5), values, node);
        LockMemoryBank((ushort)ValueProvider.nj(6), node);
    }

    protected override void ReadOverrideState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(7),
            (byte)ValueProvider.nj(1), HandleReadOverride, node);
    }

    protected override void ReadHasOverrideState(NetworkNode node)
    {
        // This flag comes from a different bank than the others, and only the first reply byte is
        // used by HandleReadHasOverride.
        ReadMemoryBank((ushort)ValueProvider.nj(8), (byte)ValueProvider.nj(9),
            (byte)ValueProvider.nj(1), HandleReadHasOverride, node);
    }

    protected override void ApplyOverrideState(bool isOverridden, NetworkNode node)
    {
        bool on = isOverridden;
        byte t;
        // The polarity is the reverse of ApplyEnabledState: an overridden state writes the nj(0)
        // value, matching the test in HandleReadOverride.
        if (on)
        {
            t = (byte)ValueProvider.nj(0);
        }
        else
        {
            t = (byte)ValueProvider.nj(1);
        }

        UnlockMemoryBank((ushort)ValueProvider.nj(6), node);
        byte[] values = new byte[ValueProvider.nj(1)];
        values[ValueProvider.nj(0)] = t;
        WriteMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(7), values, node);
        LockMemoryBank((ushort)ValueProvider.nj(6), node);
    }

    protected override void ReadParameters(NetworkNode node)
    {
        // Reads one block of length nj(11) starting at address nj(10), where SetDimmingRate
        // writes, so HandleReadParameters indexes positions within this block.
        ReadMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(10),
            (byte)ValueProvider.nj(11), HandleReadParameters, node);
    }

    protected override void WriteParameters(Dictionary<string, byte> values, NetworkNode node, bool HasFastFadeTime)
    {
        // Unlocks once for the whole batch, and the setters below write without unlocking again. A
        // key missing from values makes the Dictionary indexer throw, and FastFadeTime is needed
        // only when HasFastFadeTime is true.
        UnlockMemoryBank((ushort)ValueProvider.nj(6), node);

        SetDimmingRate(values[CodedMains.FadeTime], node);

        if (HasFastFadeTime)
        {
            SetDimmingFastRate(values[CodedMains.FastFadeTime], node);
        }

        SetFallbackDetectionTime(values[CodedMains.FallbackDetectionTime], node);
        SetPowerOnLevel(values[CodedMains.PowerOnLevel], node);

        // Each scene's address is listed explicitly rather than computed from the scene number, so
        // every line must be kept paired with its own key.
        SetScene(values[CodedMains.Scene0], (byte)ValueProvider.nj(12), node);
        SetScene(values[CodedMains.Scene1], (byte)ValueProvider.nj(13), node);
        SetScene(values[CodedMains.Scene2], (byte)ValueProvider.nj(14), node);
        SetScene(values[CodedMains.Scene3], (byte)ValueProvider.nj(15), node);
        SetScene(values[CodedMains.Scene4], (byte)ValueProvider.nj(16), node);
        SetScene(values[CodedMains.Scene5], (byte)ValueProvider.nj(17), node);
        SetScene(values[CodedMains.Scene6], (byte)ValueProvider.nj(18), node);
        SetScene(values[CodedMains.Scene7], (byte)ValueProvider.nj(11), node);
        SetScene(values[CodedMains.Scene8], (byte)ValueProvider.nj(9), node);
        SetScene(values[CodedMains.Scene9], (byte)ValueProvider.nj(19), node);
        SetScene(values[CodedMains.Scene10], (byte)ValueProvider.nj(20), node);
        SetScene(values[CodedMains.Scene11], (byte)ValueProvider.nj(21), node);
        SetScene(values[CodedMains.Scene12], (byte)ValueProvider.nj(22), node);

        LockMemoryBank((ushort)ValueProvider.nj(6), node);
    }

    #region HANDLERS

    /// <summary>
    /// Writes without unlocking, so it must be called between UnlockMemoryBank and LockMemoryBank,
    /// as WriteParameters does.
    /// </summary>
    private void SetDimmingRate(byte fadeTime, NetworkNode node)
    {
        byte[] values = new byte[ValueProvider.nj(1)];
        values[ValueProvider.nj(0)] = fadeTime;
        WriteMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(10), values, node);
    }

    private void SetDimmingFastRate(byte fastFadeTime, NetworkNode node)
    {
        byte[] values = new byte[ValueProvider.nj(1)];
        values[ValueProvider.nj(0)] = fastFadeTime;
        WriteMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(23), values, node);
    }

    private void SetFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        byte[] values = new byte[ValueProvider.nj(1)];
        values[ValueProvider.nj(0)] = fallbackDetectionTime;
        WriteMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(24), values, node);
    }

    private void SetPowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        byte[] values = new byte[ValueProvider.nj(1)];
        values[ValueProvider.nj(0)] = dimPercentage;
        WriteMemoryBank((ushort)ValueProvider.nj(6), (byte)ValueProvider.nj(25), values, node);
    }

    /// <summary>
    /// Works the same way as the other setters, except that the caller supplies the target address.
    /// </summary>
    private void SetScene(byte dimPercentage, byte address, NetworkNode node)
    {
        byte[] values = new byte[ValueProvider.nj(1)];
        values[ValueProvider.nj(0)] = dimPercentage;
        WriteMemoryBank((ushort)ValueProvider.nj(6), address, values, node);
    }

    #endregion

    #region HandleRead
    /// <summary>
    /// Wraps value as the sole element of a row and adds it to the table under key. FeatureData
    /// must already hold that key, and each call adds another row instead of replacing an earlier
    /// one.
    /// </summary>
    private void AddFeatureValue(string key, object value)
    {
        object[] row = new object[ValueProvider.nj(1)];
        row[ValueProvider.nj(0)] = value;
        FeatureData[key].Rows.Add(row);
    }

    private void HandleReadEnabled(CommunicationMessage message)
    {
        // True only when the byte equals the nj(1) value, so any other byte reads as disabled.
        AddFeatureValue(CodedMains.Enabled, message.Data[ValueProvider.nj(0)] == ValueProvider.nj(1));
    }

    private void HandleReadOverride(CommunicationMessage message)
    {
        // True when the byte equals the nj(0) value, which is the value ApplyOverrideState writes
        // for overridden.
        AddFeatureValue(CodedMains.Override, message.Data[ValueProvider.nj(0)] == ValueProvider.nj(0));
    }

    private void HandleReadHasOverride(CommunicationMessage message)
    {
        // Copies just the first reply byte so that the BitArray covers that byte alone. BitArray
        // numbers the bits of each byte starting from the least significant bit.
        byte[] data = new byte[ValueProvider.nj(1)];
        data[ValueProvider.nj(0)] = message.Data[ValueProvider.nj(0)];
        BitArray bits = new BitArray(data);

        // Only the bit at index nj(0) is reported, and the other bits of the byte are ignored.
        bool cFaultPresent = bits[ValueProvider.nj(0)];

        AddFeatureValue(CodedMains.HasOverride, cFaultPresent);
    }

    private void HandleReadParameters(CommunicationMessage message)
    {
        // Indexes are offsets within the block read from address nj(10). A reply too short for the
        // highest index used makes the lookup fail.
        AddFeatureValue(CodedMains.FadeTime, message.Data[ValueProvider.nj(0)]);
        AddFeatureValue(CodedMains.FastFadeTime, message.Data[ValueProvider.nj(1)]);
        AddFeatureValue(CodedMains.FallbackDetectionTime, message.Data[ValueProvider.nj(4)]);
        AddFeatureValue(CodedMains.PowerOnLevel, message.Data[ValueProvider.nj(26)]);
        AddFeatureValue(CodedMains.Scene0, message.Data[ValueProvider.nj(5)]);
        AddFeatureValue(CodedMains.Scene1, message.Data[ValueProvider.nj(7)]);
        AddFeatureValue(CodedMains.Scene2, message.Data[ValueProvider.nj(10)]);
        AddFeatureValue(CodedMains.Scene3, message.Data[ValueProvider.nj(23)]);
        AddFeatureValue(CodedMains.Scene4, message.Data[ValueProvider.nj(24)]);
        AddFeatureValue(CodedMains.Scene5, message.Data[ValueProvider.nj(25)]);
        AddFeatureValue(CodedMains.Scene6, message.Data[ValueProvider.nj(12)]);
        AddFeatureValue(CodedMains.Scene7, message.Data[ValueProvider.nj(13)]);
        AddFeatureValue(CodedMains.Scene8, message.Data[ValueProvider.nj(14)]);
        AddFeatureValue(CodedMains.Scene9, message.Data[ValueProvider.nj(15)]);
        AddFeatureValue(CodedMains.Scene10, message.Data[ValueProvider.nj(16)]);
        AddFeatureValue(CodedMains.Scene11, message.Data[ValueProvider.nj(17)]);
        AddFeatureValue(CodedMains.Scene12, message.Data[ValueProvider.nj(18)]);
    }
    #endregion
}
