using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using FeatureGenerics;
using Utility;
using FeatureDynadimmer;
using CommLayerInterface;

/// <summary>
/// Script featured for Dynadimmer LED driver only.
/// </summary>
internal class DynadimLedFeature : DynadimFeatureBase
{

    /// <inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FeatureMemoryBankAddresses.SCENES_MEMBANK, FeatureMemoryBankAddresses.ANALOG_AND_SENSOR_MEMBANK, FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C };
    }

    /// <inheritdoc/>
    public override void WriteScheduledScenesToNodeMemory(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actions = new List<System.Action>();

        //Need to ensure LED Dimming % always gets converted and that out of range values are not written to the controller
        var orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();

        // Slots are numbered in time order, so slot 0 holds the earliest scene of the day.
        int sceneIndex = 0;

        // Validation runs while the actions are being built, so one bad scene throws before
        // anything is queued and nothing is written.
        foreach(var s in orderedScenes)
        {
            if (s.Hour < 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "hours", "0 and 23"));
            else if(s.Hour > 23)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "hours", "0 and 23"));

            if(s.Minute < 0 || s.Minute > 59)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "minutes", "0 and 59"));

            if (s.DimLevel < 0 || s.DimLevel > 9999)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "dimming level", "0 and 9999"));

            DynadimScriptScene sceneToWrite = s; //Scene needs to be modified, do not modify the original object in memory!
            sceneToWrite.DimLevel = (int)Math.Round(s.DimLevel * 10.0);
            // The lambda captures this copy, not sceneIndex, so each queued write keeps the index
            // it had in this pass rather than the final count.
            int sIndex = sceneIndex;

            actions.Add(() => WriteSceneVariablesToNode(sceneToWrite, sIndex, node, maxNumberOfScenes)); 

            sceneIndex++;
        }

        // The driver always gets four slots. Unused slots are filled with the latest scene, and
        // ApplySceneMessage folds such repeats back into one scene on read. An empty list fails at
        // Last() here, because the loop above adds nothing.
        while(sceneIndex < 4)
        {
            // This fill takes the last scene from orderedScenes, already scaled in the first
            // loop.
            DynadimScriptScene sceneToWrite = orderedScenes.Last();
            int sceneIdex = sceneIndex;

            actions.Add(() => WriteSceneVariablesToNode(sceneToWrite, sceneIdex, node, maxNumberOfScenes));
            sceneIndex++;
        }

        //Queue actions to be performed
        QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
    }

    /// <inheritdoc/>
    public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] data = new byte[6];
        data[0] = (byte)(scene.Hour); //Write hour as a Dec9/hex value
        data[1] = (byte)(scene.Minute);//Write minute as a Dec9/hex value
        data[2] = (byte)(scene.DimLevel); //Value written here should be pre-scaled 10x as this feature communicates in 0.01% resolution in scenes memory bank

        // The bank is unlocked on slot 0 and locked on slot 3. The writes must therefore run as
        // one ordered batch covering slots 0 to 3.
        if (sceneNumber == 0)
            UnlockMemoryBank(FeatureMemoryBankAddresses.SCENES_MEMBANK, node);

        // Any number above 3 is ignored after the unlock check, since _sceneAddr has only four
        // entries.
        if (sceneNumber > 3)
            return;

        WriteMemoryBank(FeatureMemoryBankAddresses.SCENES_MEMBANK, _sceneAddr[sceneNumber], data, node);

        if (sceneNumber == 3)
            LockMemoryBank(FeatureMemoryBankAddresses.SCENES_MEMBANK, node);
    }

    #region Overrides

    internal void QueueOverrideRead(NetworkNode node)
    {
        // Old rows are cleared before queueing, so after the read completes the table holds only
        // the value just read.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => ReadOverride(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Read, node);
    }


    internal void QueueOverrideWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => WriteOverride(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
    }

    private void ReadOverride(NetworkNode node)
    {
        ReadMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, 0x17, 0, OnOverrideRead, node);
    }

    private void WriteOverride(bool enabled, NetworkNode node)
    {
        // The override is stored as one byte, 1 for enabled and 0 for disabled.
        byte[] enableData = new byte[] { (byte)(enabled ? 1 : 0) };

        UnlockMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, node);

        WriteMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, 0x17, enableData, node);

        LockMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, node);
    }

    private void OnOverrideRead(CommunicationMessage message)
    {
        // Only a value of exactly 1 counts as enabled. Any other byte reads as disabled.
        AddOverrideRow(message.Data[0] == 1);
    }

    private void AddOverrideRow(bool enabled)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
    }

    #endregion

    #region ReadMemoryBank Actions

    /// <inheritdoc/>
    protected override void ReadOverrideStatus(NetworkNode node)
    {
        ReadCommand(FeatureCommands.GET_MIDPOINT_SHIFT_ADJUST_POINT_CMD, (CommunicationMessage message) => ApplyStatusMessage(message, node), node);
    }

    /// <inheritdoc/>
    protected override void ApplyStatusMessage(CommunicationMessage message, NetworkNode node)
    {
        OnMidpointShiftAdjustValueRead(message.Data[0]);
    }

    /// <inheritdoc/>
    protected override void ReadTimeOffset(NetworkNode node)
    {
        ReadMemoryBank(FeatureMemoryBankAddresses.ANALOG_AND_SENSOR_MEMBANK, 0x1A, 0x2, ApplyTimeOffsetMessage, node);
    }

    /// <inheritdoc/>
    protected override void ApplyTimeOffsetMessage(CommunicationMessage message)
    {
        // The driver sends the high byte first, while BitConverter reads the low byte first on
        // little-endian hosts, so the bytes are swapped here. For example, Data {0x01, 0x2C} gives
        // 0x012C, which is 300.
        byte[] toInt16 = new byte[2];
        toInt16[1] = message.Data[0];
        toInt16[0] = message.Data[1];

        OnMinDimPercentRead((int)BitConverter.ToInt16(toInt16, 0));
    }

    /// <inheritdoc/>
    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, 0x30, 0x00, ApplyEnabledFlagMessage, node);
    }

    /// <inheritdoc/>
    protected override void ApplyEnabledFlagMessage(CommunicationMessage message)
    {
        // Only a value of exactly 1 counts as active.
        OnSchedulingActiveStatusRead(message.Data[0] == 1);
    }

    /// <inheritdoc/>
    protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // The counter and list are reset before the four reads are issued, because
        // ApplySceneMessage builds on both.
        _numberOfScenesRead = 0;

        _scenes = new List<DynadimScriptScene>();

        //Read memory bank with core data
        for (int sceneIndex = 0; sceneIndex < 4; sceneIndex++)
        {
            // Each of the four replies is passed to ApplySceneMessage in turn. Results are
            // reported only after the fourth one arrives.
            ReadMemoryBank(FeatureMemoryBankAddresses.SCENES_MEMBANK, _sceneAddr[sceneIndex], 6, (CommunicationMessage message) => ApplySceneMessage(message, maxNumberOfScenes), node);
        }
    }

    /// <inheritdoc/>
    protected override void ApplySceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        //Divide the dim level by 10 to undo the scaling applied when writing
        int dimLevel = (int)Math.Round(message.Data[2] / 10.0);

        int minute = message.Data[1];
        int hour = message.Data[0];


        //Test to see if duplicate scene and continue if so (i.e. only one scene present initially)
        if (_numberOfScenesRead == 0)
        {
            // The first reply is always kept, since there is nothing yet to compare it with.
            _scenes.Add(new DynadimScriptScene(0, dimLevel, hour, minute));
        }
        else
        {
            DynadimScriptScene newDynadimScene = new DynadimScriptScene(0, dimLevel, hour, minute); // set sceneIndex to 0 since they all have it as of now.
            // A scene is compared only with the last one kept, so consecutive repeats from the
            // padding collapse, while equal scenes that are not next to each other are both kept.
            bool equals = _scenes[_scenes.Count - 1].Equals(newDynadimScene); // get the last scene in the list (not the one newly read) and compare it to the newly read sceneData

            if (!equals)
            {
                _scenes.Add(newDynadimScene);
            }
        }

        // Every reply is counted, including dropped duplicates, so the completion check still
        // fires after four replies.
        _numberOfScenesRead++;

        if (_numberOfScenesRead == 4)
            OnScheduledScenesRead(_scenes, true);

    }

    #endregion

    #region WriteMemoryBank Actions

    /// <inheritdoc/>
    protected override void WriteMidnightLineRegister(int midnightLine, NetworkNode node)
    {
        byte first = (byte)((midnightLine >> 8) & 0xFF);
        byte second = (byte)(midnightLine);
        byte[] completeValueArray = { first, second };
        UnlockMemoryBank(FeatureMemoryBankAddresses.ANALOG_AND_SENSOR_MEMBANK, node);

        WriteMemoryBank(FeatureMemoryBankAddresses.ANALOG_AND_SENSOR_MEMBANK, 0x1A, completeValueArray, node);
        LockMemoryBank(FeatureMemoryBankAddresses.ANALOG_AND_SENSOR_MEMBANK, node);
    }

    /// <inheritdoc/>
    protected override void WriteMinDimPercent(bool timeBased, NetworkNode node)
    {
        // Writes the one-byte flag at 0x30, which is the same location ReadEnabledFlag reads.
        byte[] setTimeBased = new byte[] { (byte)((timeBased) ? 0x01 : 0x00) };

        UnlockMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, node);

        WriteMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, 0x30, setTimeBased, node);

        LockMemoryBank(FeatureMemoryBankAddresses.CUSTOMER_SPECIFIC_MEMBANK_C, node);
    }

    #endregion
}
