/*
 * Maps dimming-schedule operations onto reads and writes at fixed offsets of one memory bank on a
 * network node. Writes send byte arrays straight to the bank. Reads pass a callback that parses
 * the node's reply. Reading all scenes is a chain: the count reply in ReadScene queues a settings
 * read and one read per scene. Each ParseScene reply then adds to the inherited Scenes,
 * CurrentSceneIndex and ValidationPassed state until the counter equals TotalSceneCount.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerSceneController : DynadimmerScheduler
{
    internal DynadimmerSceneController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// The write sits between an unlock and a lock of the same bank. Convert.ToByte turns the flag
    /// into 1 or 0.
    /// </summary>
    protected override void SetSceneEnabled(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.oo(26), node);
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)ConstantTable.oo(3),
            ToSingleByteArray(Convert.ToByte(enabled)), node);
        LockMemoryBank((ushort)ConstantTable.oo(26), node);
    }

    protected override void ReadDimScenesBank(NetworkNode node)
    {
        // The reply is handed to overallState, which judges the first data byte.
        ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(3),
            (byte)ConstantTable.oo(0), overallState, node);
    }

    /// <summary>
    /// The midnight line goes out as a big-endian ushort, so a negative value arrives as a large
    /// unsigned number.
    /// </summary>
    protected override void WriteMidnightSettings(int midnightLine, bool timeReference, bool overrideEnabled,
        NetworkNode node)
    {
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)ConstantTable.oo(17),
            Conversion.ToBigEndianByteArray((ushort)midnightLine),
            node);

        // Each flag picks one of two table values, and the sum is cast to a single byte. Both
        // flags therefore share one bank location.
        byte overridesAndTRData = (byte)((timeReference ? ConstantTable.oo(0) : ConstantTable.oo(1)) +
                                         (overrideEnabled ? ConstantTable.oo(1) : ConstantTable.oo(2)));
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)ConstantTable.oo(15),
            ToSingleByteArray(overridesAndTRData), node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // The byte cast keeps only the low 8 bits, so a count of 256 is written as 0.
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)ConstantTable.oo(14),
            ToSingleByteArray((byte)scenesCount), node);

    }

    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene occupies a fixed-stride block after a base offset. ReadSceneEntry uses the
        // same formula, and ParseScene inverts it from the reply address. The byte cast wraps
        // positions past 255.
        int scenePosition = ConstantTable.oo(27) + sceneNumber * ConstantTable.oo(17);
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)scenePosition,
            ToSingleByteArray((byte)scene.Hour),
            node);
        // Hour, minute, dim level and fade go out as separate writes at offsets inside the scene's
        // block. Fade is a big-endian ushort.
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)(scenePosition + ConstantTable.oo(0)),
            ToSingleByteArray((byte)scene.Minute),
            node);
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)(scenePosition + ConstantTable.oo(2)),
            ToSingleByteArray((byte)scene.DimLevel),
            node);
        WriteMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)(scenePosition + ConstantTable.oo(7)),
            Conversion.ToBigEndianByteArray((ushort)scene.Fade),
            node);
    }

    protected override void ReadScenesCount(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)ConstantTable.oo(14),
            (byte)ConstantTable.oo(0),
            message => ReadScene(message, node), node);
    }

    protected override void ReadSettingsOverridesAndTR(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)ConstantTable.oo(17),
            (byte)ConstantTable.oo(2),
            en, node);
        // Its reply goes to FetchOverridesAndTR, which can only clear ValidationPassed.
        ReadMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)ConstantTable.oo(15),
            (byte)ConstantTable.oo(0),
            FetchOverridesAndTR, node);
    }

    protected override void ReadSceneEntry(int sceneIndex, NetworkNode node)
    {
        int scenePosition = ConstantTable.oo(27) +
                    sceneIndex * ConstantTable.oo(17);
        // One read fetches a whole stride-length block, so every field of the scene arrives in a
        // single reply.
        ReadMemoryBank(
            (ushort)ConstantTable.oo(26),
            (byte)scenePosition,
            (byte)ConstantTable.oo(17),
            ParseScene, node);

    }

    private void ReadScene(CommunicationMessage message, NetworkNode node)
    {
        TotalSceneCount = message.Data[ConstantTable.oo(1)];
        // An out-of-range count returns before anything is queued. No scene reads follow, and the
        // completion check in ParseScene is never reached.
        if (TotalSceneCount > ConstantTable.oo(2))
        {
            return;
        }

        var actions = new List<Action>();
        Action readSettingsAction = () => ReadSettingsOverridesAndTR(node);
        // The settings read is queued ahead of every scene read.
        actions.Add(readSettingsAction);
        for (int index = ConstantTable.oo(1); index < TotalSceneCount; index += ConstantTable.oo(0))
        {
            // The loop variable is copied so each lambda keeps its own index rather than the final
            // one.
            int sceneIndex = index;
            Action readAction = () =>
                ReadSceneEntry(sceneIndex, node);
            actions.Add(readAction);
        }
        // The reads join an existing sub-queue instead of starting a new one.
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(2), node);

    }

    private void FetchOverridesAndTR(CommunicationMessage message)
    {
        // Both flags come from masking the same data byte with different table values.
        bool timeReferenceRead = Convert.ToBoolean(message.Data[ConstantTable.oo(1)] & ConstantTable.oo(0));
        bool overrideReadEnabled =
            (Convert.ToBoolean(message.Data[ConstantTable.oo(1)] & ConstantTable.oo(2)) ? 1 : 0) == ConstantTable.oo(1);

        // ValidationPassed is ANDed in, so once false it stays false for the rest of the read.
        ValidationPassed = ValidationPassed &&
                           (timeReferenceRead
                               ? ConstantTable.oo(1)
                               : ((overrideReadEnabled ? 1 : 0) == ConstantTable.oo(1) ? 1 : 0)) != 0;

    }

    private void ParseScene(CommunicationMessage message)
    {
        CurrentSceneIndex = CurrentSceneIndex + ConstantTable.oo(0);
        // Integer division of the address offset by the stride recovers the scene number the read
        // was issued for.
        int sceneNumber = (message.Addr - ConstantTable.oo(27)) / ConstantTable.oo(17);
        int hour = message.Data[ConstantTable.oo(1)];
        int minute = message.Data[ConstantTable.oo(0)];
        int dimLevel = message.Data[ConstantTable.oo(2)];
        // Fade is rebuilt from two reply bytes, the shifted one forming the high part.
        int fade = (message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)];
        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));

        // The check is equality, so completion fires once, only when the reply count matches
        // TotalSceneCount exactly.
        if (CurrentSceneIndex == TotalSceneCount)
        {
            ds(Scenes, ValidationPassed);
        }
    }

    private void overallState(CommunicationMessage message)
    {
        ds(message.Data[ConstantTable.oo(1)] > ConstantTable.oo(1));
    }

    private static byte[] ToSingleByteArray(byte value)
    {
        // The array length comes from the table, and only one element is set.
        byte[] data = new byte[ConstantTable.oo(0)];
        data[ConstantTable.oo(1)] = value;
        return data;
    }
}
