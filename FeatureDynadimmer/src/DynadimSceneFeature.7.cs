/*
 * Stores a dimmer's timed scene schedule, a midnight-line value and two dimming-mode flags in
 * memory banks 92, 93 and 94 of a network node. Each write is framed by unlocking and locking its
 * bank. Reads pass a callback that decodes the reply bytes when it arrives. Scene reads build up
 * results in _scenes and _numberOfScenesRead, which ReadScenes resets before sending its requests
 * and OnSceneReceived fills as replies come in. The dimming-mode byte at address 22 uses the
 * opposite polarity from the one at address 47.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using Export;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimSceneFeature : FeatureBase
{
    #region Constants

    private const ushort SceneMemoryBank = 92;
    private const ushort MidnightLineMemoryBank = 93;
    private const ushort DimmingModeMemoryBank = 94;

    private const byte MidnightLineAddressA = 25;

    private const byte DimmingModeAddress = 22;
    private const byte DimmingModeAddressBc4 = 47;

    private const int MidnightLineSizeA = 2;

    private const int DimmingModeSize = 1;

    /// <summary>
    /// Each scene slot is four bytes wide, but only hour, minute and dim level are filled; the
    /// fourth byte is written as zero.
    /// </summary>
    private const int SceneSize = 4;

    private const int SceneCountCommand = 95;

    #endregion

    #region Overrides

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { SceneMemoryBank, MidnightLineMemoryBank, DimmingModeMemoryBank };
    }

    public override void ScriptScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actionList = new List<Action>();

        // Sorting by hour and then minute puts the slots in time order.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();

        int sceneNumber = 0;

        foreach (DynadimScriptScene scene in sortedScenes)
        {
            if (scene.Hour < 0 || scene.Hour > 23)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    Messages.SceneHour, Messages.TimeHourRange));
            }
            if (scene.Minute < 0 || scene.Minute > 59)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    Messages.SceneMinute, Messages.TimeMinuteRange));
            }
            if (scene.DimLevel < 0 || scene.DimLevel > 100)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    Messages.SceneDimLevel, Messages.DimLevelRange));
            }

            DynadimScriptScene sceneToWrite = scene;
            // Stored level uses half-percent steps: 0–100 becomes 0–200, e.g. 45 is written as 90.
            sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * 2D);

            // The lambda must capture this per-iteration copy; capturing sceneNumber itself would
            // make every queued call see its final value.
            int sceneIndex = sceneNumber;

            actionList.Add(() => hu(sceneToWrite, sceneIndex, node, maxNumberOfScenes));

            sceneNumber++;
        }

        // Unused slots up to maxNumberOfScenes repeat the latest scene. OnSceneReceived later
        // drops these repeats. If scenes is empty and maxNumberOfScenes is positive, Last() throws
        // InvalidOperationException.
        while (sceneNumber < maxNumberOfScenes)
        {
            DynadimScriptScene sceneToWrite = sortedScenes.Last();

            int sceneIdex = sceneNumber;

            actionList.Add(() => hu(sceneToWrite, sceneIdex, node, maxNumberOfScenes));

            sceneNumber++;
        }

        QueueActions(actionList, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
    }

    public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] data = new byte[SceneSize];
        data[0] = (byte)scene.Hour;
        data[1] = (byte)scene.Minute;
        data[2] = (byte)scene.DimLevel;

        // The bank is unlocked before slot 0 and locked after the last slot, so the scene writes
        // must run in slot order from 0 to maxNumberOfScenes - 1 for the bank to be locked again.
        if (sceneNumber == 0)
        {
            UnlockMemoryBank(SceneMemoryBank, node);
        }

        // _sceneAddr is indexed by slot number, so sceneNumber must fall within its length.
        WriteMemoryBank(SceneMemoryBank, _sceneAddr[sceneNumber], data, node);

        if (sceneNumber == (maxNumberOfScenes - 1))
        {
            LockMemoryBank(SceneMemoryBank, node);
        }
    }

    protected override void ReadOverrideCommand(NetworkNode node)
    {
        ReadCommand(SceneCountCommand, message => OnSceneCountRead(message, node), node);
    }

    protected override void ReadSceneTimes(NetworkNode node)
    {
        ReadMemoryBank(MidnightLineMemoryBank, MidnightLineAddressA, MidnightLineSizeA, OnMidnightReceived, node);
    }

    protected override void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank(DimmingModeMemoryBank, DimmingModeAddressBc4, DimmingModeSize, OnOverrideBankReceived, node);
    }

    protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // The counter and list are reset here because every reply callback appends to them. A read
        // started while another is pending would mix the two results.
        _numberOfScenesRead = 0;
        _scenes = new List<DynadimScriptScene>();

        for (int i = 0; i < maxNumberOfScenes; i++)
        {
            byte sceneAddress = _sceneAddr[i];
            ReadMemoryBank(SceneMemoryBank, sceneAddress, SceneSize,
                message => OnSceneReceived(message, maxNumberOfScenes), node);
        }
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // Written big-endian, e.g. 1234 (0x04D2) becomes { 0x04, 0xD2 }.
        byte highByte = (byte)((midnightLine >> 8) & 0xFF);
        byte lowByte = (byte)midnightLine;
        byte[] data = { highByte, lowByte };

        UnlockMemoryBank(MidnightLineMemoryBank, node);
        WriteMemoryBank(MidnightLineMemoryBank, MidnightLineAddressA, data, node);
        LockMemoryBank(MidnightLineMemoryBank, node);
    }

    protected override void WriteTimeBasedMode(bool timeBased, NetworkNode node)
    {
        // At address 47, a 1 means time-based mode. ReadOverrideBank reads the same address and
        // treats 1 as true.
        byte[] data = { (byte)(timeBased ? 1 : 0) };

        UnlockMemoryBank(DimmingModeMemoryBank, node);
        WriteMemoryBank(DimmingModeMemoryBank, DimmingModeAddressBc4, data, node);
        LockMemoryBank(DimmingModeMemoryBank, node);
    }

    protected override void OnSceneCountRead(CommunicationMessage message, NetworkNode node)
    {
        hs((int)message.Data[0]);
    }

    protected override void OnMidnightReceived(CommunicationMessage message)
    {
        // The bytes are swapped so that BitConverter, on a little-endian machine, rebuilds the
        // big-endian value: { 0x04, 0xD2 } gives 1234. Because the result is read as Int16, stored
        // values above 32767 come back negative.
        byte[] data = { message.Data[1], message.Data[0] };
        ht((int)BitConverter.ToInt16(data, 0));
    }

    protected override void OnOverrideBankReceived(CommunicationMessage message)
    {
        hs(message.Data[0] == 1);
    }

    protected override void OnSceneReceived(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Halving reverses the doubling done when writing. Math.Round rounds to even, so a stored
        // 91 gives 45.5 and becomes 46.
        int dimLevel = (int)Math.Round(message.Data[2] / 2D);
        int hour = message.Data[0];
        int minute = message.Data[1];

        // Fade is not stored in the bank, so scenes read back always have fade 0.
        if (_numberOfScenesRead == 0)
        {
            _scenes.Add(new DynadimScriptScene(0, dimLevel, hour, minute));
        }
        else
        {
            DynadimScriptScene scene = new DynadimScriptScene(0, dimLevel, hour, minute);
            // A scene is compared only with the last one added, so consecutive duplicates such as
            // the padding slots are collapsed.
            if (!_scenes[_scenes.Count - 1].Equals(scene))
            {
                _scenes.Add(scene);
            }
        }

        _numberOfScenesRead++;

        // Results are passed on only once all maxNumberOfScenes replies have been counted.
        if (_numberOfScenesRead == maxNumberOfScenes)
        {
            hs(_scenes, true);
        }
    }

    #endregion

    #region Internal Methods

    internal void RefreshOverride(NetworkNode node)
    {
        // Clearing the rows first leaves the table holding just the row that OnDimmingModeReceived
        // adds.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => ReadDimmingMode(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Read, node);
    }

    internal void WriteOverrideState(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => WriteDimmingMode(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
    }

    #endregion

    #region Private Methods

    private void ReadDimmingMode(NetworkNode node)
    {
        ReadMemoryBank(DimmingModeMemoryBank, DimmingModeAddress, DimmingModeSize, OnDimmingModeReceived, node);
    }

    private void WriteDimmingMode(bool enabled, NetworkNode node)
    {
        // Address 22 uses inverted polarity: enabled is written as 0, and OnDimmingModeReceived
        // reads 0 back as enabled.
        byte[] data = { (byte)(enabled ? 0 : 1) };

        UnlockMemoryBank(DimmingModeMemoryBank, node);
        WriteMemoryBank(DimmingModeMemoryBank, DimmingModeAddress, data, node);
        LockMemoryBank(DimmingModeMemoryBank, node);
    }

    private void OnDimmingModeReceived(CommunicationMessage message)
    {
        AddOverrideRow(message.Data[0] == 0);
    }

    private void AddOverrideRow(bool enabled)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
    }

    #endregion
}
