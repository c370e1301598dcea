/*
 * Reads and writes a network node's coded-mains settings through one memory bank. Device bytes
 * become single-value rows in FeatureData, and the values passed to the Set methods become device
 * bytes. Each Request method calls ReadMemoryBank with a start address, a length and one of the
 * private Q handlers as the callback, and that handler splits message.Data into rows keyed by
 * FeatureSet.CodedMains names. Each Set method unlocks the bank, writes small buffers through
 * WriteMemoryBank and locks it again. The private Write helpers never unlock on their own, so they
 * rely on SetFadeTimes to bracket them.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

class CodedMainsFeature : FeatureBase
{
    public CodedMainsFeature(ICommunicationManager commManager) 
        : base(commManager)
    {
    }

    /// <summary>
    /// All Device features are based on memory banks so we override this method to specify the memory bank we 
    /// are using.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // The bank returned here is the same ConstantTable.nd(6) value passed first to every read,
        // unlock, write and lock call in this class, so changing it means changing all of them
        // together.
        return new List<ushort>() {(ushort)ConstantTable.nd(6)};
    }

    /// <summary>
    /// override this method to implement Reading Functionality
    /// </summary>
    protected override void RequestPowerOnLevel(NetworkNode node)
    {
        // Reads the block at address ConstantTable.nd(5), the address SetEnabled writes, and sends
        // the reply to QFeatureCodedMainsEnabled, so the result lands in the Enabled table; the
        // stored power-on level arrives with RequestFadeTimes instead.
        ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), (byte)ConstantTable.nd(1), QFeatureCodedMainsEnabled, node);
    }

    /// <summary>
    /// override this method to implement Writing Functionality
    /// </summary>
    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        var on = enabled;

        // The byte written for true is the value QFeatureCodedMainsEnabled compares against to
        // report true, so a write followed by a read gives back the same flag; the cast to byte
        // keeps only the low eight bits of the table value.
        byte data = (byte)(on ? ConstantTable.nd(1) : ConstantTable.nd(0));

        // Unlock, write and lock all name the same bank, and the write has to stay between the
        // other two.
        UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
        var buffer = new byte[ConstantTable.nd(1)];
        buffer[ConstantTable.nd(0)] = data;
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), buffer, node);
        LockMemoryBank((ushort)ConstantTable.nd(6), node);
    }

    /// <summary>
    /// override this method to implement Reading Functionality
    /// </summary>
    protected override void RequestOverrideState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), (byte)ConstantTable.nd(1), QFeatureCodedMainsOverride, node);
    }

    /// <summary>
    /// override this method to implement Writing Functionality
    /// </summary>
    protected override void SetOverride(bool isOverridden, NetworkNode node)
    {
        var on = isOverridden;

        // The encoding is the reverse of SetEnabled: an overridden state is stored as the
        // ConstantTable.nd(0) value and a cleared one as the nd(1) value, which matches
        // QFeatureCodedMainsOverride reporting true when the stored byte equals nd(0).
        byte data = (byte)(on ? ConstantTable.nd(0) : ConstantTable.nd(1));

        UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
        var buffer = new byte[ConstantTable.nd(1)];
        buffer[ConstantTable.nd(0)] = data;
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), buffer, node);
        LockMemoryBank((ushort)ConstantTable.nd(6), node);
    }

    /// <summary>
    /// override this method to implement Reading Functionality
    /// </summary>
    protected override void RequestFadeTimes(NetworkNode node)
    {
        // One read covers fade time, fast fade time, fallback detection time, power-on level and
        // all thirteen scene levels, starting at the address WriteFeatureCodedMainsFadeTime
        // writes; QFeatureCodedMainsFadeTime decodes the whole reply.
        ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), (byte)ConstantTable.nd(9), QFeatureCodedMainsFadeTime, node);
    }

    /// <summary>
    /// override this method to implement Writing Functionality
    /// </summary>
    protected override void SetFadeTimes(Dictionary<string, byte> values, NetworkNode node)
    {
        // Every key read below must be present in values; a missing one throws
        // KeyNotFoundException at its own line, after the unlock and the writes above it have
        // already been issued. Writes go out one at a time, in the order listed.
        UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
        WriteFeatureCodedMainsFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
        WriteFeatureCodedMainsFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
        WriteFeatureCodedMainsFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
        WriteFeatureCodedMainsPowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
        // Scene addresses do not run in step with the scene number (Scene7 takes nd(9), between
        // nd(16) and nd(17)), so keep each address paired with its scene and with the Data index
        // QFeatureCodedMainsFadeTime reads for that scene.
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene0], (byte)ConstantTable.nd(10), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene1], (byte)ConstantTable.nd(11), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene2], (byte)ConstantTable.nd(12), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene3], (byte)ConstantTable.nd(13), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene4], (byte)ConstantTable.nd(14), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene5], (byte)ConstantTable.nd(15), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene6], (byte)ConstantTable.nd(16), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene7], (byte)ConstantTable.nd(9), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene8], (byte)ConstantTable.nd(17), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene9], (byte)ConstantTable.nd(18), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene10], (byte)ConstantTable.nd(19), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene11], (byte)ConstantTable.nd(20), node);
        WriteFeatureCodedMainsSceneLevel(values[FeatureSet.CodedMains.Scene12], (byte)ConstantTable.nd(21), node);
        LockMemoryBank((ushort)ConstantTable.nd(6), node);
    }

    /// <summary>
    /// Writes the fade time to the device.
    /// </summary>
    private void WriteFeatureCodedMainsFadeTime(byte fadeTime, NetworkNode node)
    {
        // Builds a buffer of ConstantTable.nd(1) length with the value at index nd(0), the same
        // shape every writer in this class uses, and writes it without touching the lock.
        var buffer = new byte[ConstantTable.nd(1)];
        buffer[ConstantTable.nd(0)] = fadeTime;
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), buffer, node);
    }

    /// <summary>
    /// Writes the fast fade time to the device.
    /// </summary>
    private void WriteFeatureCodedMainsFastFadeTime(byte fastFadeTime, NetworkNode node)
    {
        var buffer = new byte[ConstantTable.nd(1)];
        buffer[ConstantTable.nd(0)] = fastFadeTime;
        // Like the other private writers, this assumes the caller has already unlocked the bank.
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(22), buffer, node);
    }

    /// <summary>
    /// Writes the fallback detection time to the device.
    /// </summary>
    private void WriteFeatureCodedMainsFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
    {
        var buffer = new byte[ConstantTable.nd(1)];
        buffer[ConstantTable.nd(0)] = fallbackDetectionTime;
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(23), buffer, node);
    }

    /// <summary>
    /// Writes the power on level to the device.
    /// </summary>
    private void WriteFeatureCodedMainsPowerOnLevel(byte dimPercentage, NetworkNode node)
    {
        // The byte is written unchanged: there is no scaling or range check here, so any value
        // from 0 to 255 reaches the device.
        var buffer = new byte[ConstantTable.nd(1)];
        buffer[ConstantTable.nd(0)] = dimPercentage;
        WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(24), buffer, node);
    }

    /// <summary>
    /// Writes a scene level to the given address of the device.
    /// </summary>
    private void WriteFeatureCodedMainsSceneLevel(byte dimPercentage, byte address, NetworkNode node)
    {
        // Shared by all thirteen scenes; the caller supplies the address, and nothing here ties
        // that address to a particular scene.
        var buffer = new byte[ConstantTable.nd(1)];
        buffer[ConstantTable.nd(0)] = dimPercentage;
        WriteMemoryBank((ushort)ConstantTable.nd(6), address, buffer, node);
    }

    /// <summary>
    /// Called when the enabled flag has been read from the device.
    /// </summary>
    private void QFeatureCodedMainsEnabled(CommunicationMessage message)
    {
        var row = new object[ConstantTable.nd(1)];
        // Only an exact match with the nd(1) value gives true; any other byte reads as false. A
        // reply with no data makes this index access throw.
        row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(0)] == ConstantTable.nd(1);
        // Each reply appends a new row, and this handler never clears earlier ones, so repeated
        // reads add more rows to the Enabled table.
        FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Called when the override flag has been read from the device.
    /// </summary>
    private void QFeatureCodedMainsOverride(CommunicationMessage message)
    {
        var row = new object[ConstantTable.nd(1)];
        // True only for the nd(0) byte, the value SetOverride writes for an overridden state; any
        // other byte reads as not overridden.
        row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(0)] == ConstantTable.nd(0);
        FeatureData[FeatureSet.CodedMains.Override].Rows.Add(row);
    }

    /// <summary>
    /// Called when the fade times, power on level and scene levels have been read from the device.
    /// </summary>
    private void QFeatureCodedMainsFadeTime(CommunicationMessage message)
    {
        // Data indices count within the block requested by RequestFadeTimes and do not follow
        // field order: fallback detection time and power-on level come from nd(4) and nd(25), and
        // the scene levels are spread over other indices. Every index must fall inside the
        // returned data, or the access throws and the rows this call has already added stay in
        // place.
        var fadeTimeRow = new object[ConstantTable.nd(1)];
        fadeTimeRow[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(0)];
        FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(fadeTimeRow);

        var fastFadeTimeRow = new object[ConstantTable.nd(1)];
        fastFadeTimeRow[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(1)];
        FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(fastFadeTimeRow);

        var fallbackDetectionTimeRow = new object[ConstantTable.nd(1)];
        fallbackDetectionTimeRow[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(4)];
        FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(fallbackDetectionTimeRow);

        var powerOnLevelRow = new object[ConstantTable.nd(1)];
        powerOnLevelRow[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(25)];
        FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(powerOnLevelRow);

        // Scene rows hold the raw byte from Data, boxed as object, with no conversion to a
        // percentage.
        var scene0Row = new object[ConstantTable.nd(1)];
        scene0Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(5)];
        FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(scene0Row);

        var scene1Row = new object[ConstantTable.nd(1)];
        scene1Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(7)];
        FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(scene1Row);

        var scene2Row = new object[ConstantTable.nd(1)];
        scene2Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(8)];
        FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(scene2Row);

        var scene3Row = new object[ConstantTable.nd(1)];
        scene3Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(22)];
        FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(scene3Row);

        var scene4Row = new object[ConstantTable.nd(1)];
        scene4Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(23)];
        FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(scene4Row);

        var scene5Row = new object[ConstantTable.nd(1)];
        scene5Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(24)];
        FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(scene5Row);

        var scene6Row = new object[ConstantTable.nd(1)];
        scene6Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(10)];
        FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(scene6Row);

        var scene7Row = new object[ConstantTable.nd(1)];
        scene7Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(11)];
        FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(scene7Row);

        var scene8Row = new object[ConstantTable.nd(1)];
        scene8Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(12)];
        FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(scene8Row);

        var scene9Row = new object[ConstantTable.nd(1)];
        scene9Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(13)];
        FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(scene9Row);

        var scene10Row = new object[ConstantTable.nd(1)];
        scene10Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(14)];
        FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(scene10Row);

        var scene11Row = new object[ConstantTable.nd(1)];
        scene11Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(15)];
        FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(scene11Row);

        var scene12Row = new object[ConstantTable.nd(1)];
        scene12Row[ConstantTable.nd(0)] = message.Data[ConstantTable.nd(16)];
        FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(scene12Row);
    }
}
