/*
 * Reads and writes a node's corridor fade delay time, reusing the memory bank helpers of the light
 * level controller it extends. ResetFadeDelayTime empties the fade delay table, then queues a
 * one-byte read at offset 9 of the feature bank. The reply handler appends that byte as a new row.
 * QueueFadeDelayWrite checks the range, empties the same table and queues a write through the
 * controls command bank.
 */
using System;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;
using Utility;

/// <summary>
/// Represents the fade delay setting of the corridor mode feature.
/// </summary>
internal class FadeDelayController : LightLevelController
{

    private const ushort FEATURE_MB = 0x6406; // Feature memory bank
    private const byte FADE_DELAY_TIME_ADDR = 9; // Fade delay time
    private const byte FADE_DELAY_TIME_CMD = 0x5; // Command to write fade delay time
    private const ushort CONTROLS_CMD_MB = 0x6402; // Controls command memory bank
    private const byte VALUES_CMD = 0x6b; // Command to write values

    public FadeDelayController(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    internal void ResetFadeDelayTime(NetworkNode node)
    {
        base.FeatureData[Utility.FeatureSet.CorridorMode.FadeDelayTime].Clear();
        QueueAction(() => ReadFadeDelayTimeMemoryBank(node), Utility.FeatureSet.CorridorMode.FadeDelayTime, ReadWriteStatus.Read, node);
    }

    protected virtual void ReadFadeDelayTimeMemoryBank(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, FADE_DELAY_TIME_ADDR, 1, ReceivedFadeDelayTimeMemoryBank, node);
    }

    protected virtual void WriteFadeDelayTime(int fadeDelayTime, NetworkNode node)
    {
        // The payload holds the value byte, then the sub-command that picks which setting the
        // values command writes. Convert.ToByte throws for values outside 0 to 255.
        byte[] payload = new byte[2];
        payload[0] = System.Convert.ToByte(fadeDelayTime);
        payload[1] = FADE_DELAY_TIME_CMD;
        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, payload, node, true);
    }

    protected void AddFadeDelayRow(int fadeDelayTime)
    {
        base.FeatureData[Utility.FeatureSet.CorridorMode.FadeDelayTime].Rows.Add(new object[] { fadeDelayTime});
    }
    private void ReceivedFadeDelayTimeMemoryBank(CommunicationMessage message)
    {
        int fadeDelayTime = message.Data[0];
        AddFadeDelayRow(fadeDelayTime);
    }
    internal void QueueFadeDelayWrite(int fadeDelayTime, NetworkNode node)
    {
        // A value below zero or above ValueProvider.oa(5) throws here, so nothing is cleared or
        // queued.
        if (fadeDelayTime < 0 || fadeDelayTime > ValueProvider.oa(5))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.nx(17675), StringTable.nx(17689)));
        }
        // Earlier read rows are removed before the write is queued.
        base.FeatureData[Utility.FeatureSet.CorridorMode.FadeDelayTime].Clear();
        QueueAction(() => WriteFadeDelayTime(fadeDelayTime, node), Utility.FeatureSet.CorridorMode.FadeDelayTime, ReadWriteStatus.Write, node);
    }

}
