/*
 * Reads and writes a node's scene-scripted dimming schedule through the communication manager,
 * with every bank, offset, command code and mask taken from ConfigValues. A read starts at
 * RunReadSequence, which resets the shared state and requests the scene count. That count's
 * callback queues three status reads, then one read per scene, and the scene callback validates
 * the feature once SceneCursor reaches ExpectedSceneCount. Status callbacks fold their checks into
 * StatusOk with &=, so a failed check stays failed until the next RunReadSequence. A write first
 * validates every requested scene, then queues disable, time-based and midnight-line writes ahead
 * of the scenes sorted by time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

class DynadimSceneScheduler : DynadimmerBase
{
    #region Construction

    internal DynadimSceneScheduler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }
    #endregion // #region Construction

    #region Variables

    /// <summary>
    /// Filled by scene-read callbacks and cleared at the start of each read; the constructor makes
    /// it non-null.
    /// </summary>
    protected List<DynadimScriptScene> Scenes
    {
        get;
        set;
    }
    /// <summary>
    /// Count reported by the node; the read is complete when SceneCursor reaches it.
    /// </summary>
    protected int ExpectedSceneCount
    {
        get;
        set;
    }
    protected int SceneCursor
    {
        get;
        set;
    }
    /// <summary>
    /// Starts true for each read; the status callbacks can only clear it.
    /// </summary>
    protected bool StatusOk
    {
        get;
        set;
    }

    #endregion // #region Variables

    #region Overrides and Event Handlers

    /// <summary>
    /// Only bank ConfigValues.Get(8), used by the read helpers below, is listed;
    /// RequestDimmerStatus reads bank ConfigValues.Get(9), which is not listed.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConfigValues.Get(8) };
    }

    protected override void RequestDimmerStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigValues.Get(9), (byte)ConfigValues.Get(10), (byte)1, GetPatternAmountAndMidnightLine, node);
    }

    protected override void RunReadSequence(NetworkNode node)
    {
        // The reset must come before ScenesRead, because its callbacks accumulate into these
        // members.
        SceneCursor = 0;
        ExpectedSceneCount = 0;
        StatusOk = true;
        Scenes.Clear();
        ScenesRead(node);
    }

    protected override void ApplyDimSchedule(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var actions = new List<Action>();
        var scenes = GetSceneScripting(dimPeriod, dimLevel);

        // Resend all the scene scripting.
        #region Resend Scene Scene Scripting

        #region Validate the scene scripting.
        foreach (var scene in scenes)
        {
            // Every scene is checked before any action is queued, so one invalid scene throws
            // ArgumentException and nothing is sent. Fade and Minute must be 0, DimLevel must lie
            // in 0..ConfigValues.Get(5), and Hour must be 0, ConfigValues.Get(11) or
            // ConfigValues.Get(4).
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                  StringSource.Get(15330),
                                                  StringSource.Get(15343)));
            }

            if ((scene.DimLevel > ConfigValues.Get(5)) || (scene.DimLevel < 0))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                  StringSource.Get(15249),
                                                  StringSource.Get(15261)));
            }

            if ((scene.Hour != ConfigValues.Get(11)) &&
                ((scene.Hour != 0) &&
                (scene.Hour != ConfigValues.Get(4))))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                  StringSource.Get(15239),
                                                  StringSource.Get(15244)));
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                  StringSource.Get(15292),
                                                  StringSource.Get(15343)));
            }
        }
        #endregion // #region Validate the scene scripting.

        #region Write the Enable/Disable Override action
        // These three setup writes are queued ahead of the scene entries.
        actions.Add(
        () =>
        {
            WriteDimmingEnabled(false, node);
        });
        #endregion // #region Write the Enable/Disable Override action

        #region Write the Enable/Disable time based action
        actions.Add(
        () =>
        {
            WriteTimeBased(false, node);
        });
        #endregion // #region Write the Enable/Disable time based action

        #region Write the midnight line level.
        actions.Add(
        () =>
        {
            WriteMidnightLineLevel(0, node);
        });
        #endregion

        #region Send all the scene scripting.
        // After sorting, a scene's position in the list is the scene number written; e.g. scenes
        // at hours 5 and 0 are written as numbers 1 and 0.
        scenes = scenes.OrderBy(entry => entry.Hour).ThenBy(entry => entry.Minute).ToList();

        for (int j = 0; j < scenes.Count; j++)
        {
            // Each lambda captures its own copy, because capturing j would leave every action
            // indexing scenes[scenes.Count] after the loop and throwing.
            int tempj = j;

            actions.Add(() =>
            {
                WriteSceneScripting(scenes[tempj], tempj, node);
            });
        }
        #endregion // #region Send all the scene scripting.
        #endregion // #region Resend Scene Scene Scripting

        QueueActions(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConfigValues.Get(3), node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // The payload is the enabled flag as 1 or 0, followed by ConfigValues.Get(12).
        WriteCommandEntry((ushort)ConfigValues.Get(13), (byte)1, new byte[] {
            (byte)(enabled ? 1 : 0),
            (byte)ConfigValues.Get(12) }, node, true);
    }
    #endregion // #region Overrides and Event Handlers

    #region Read Methods
    protected void MemoryBankRead(CommunicationMessage message)
    {
        // The two bytes form a big-endian value that must be zero; e.g. 0x00,0x00 keeps StatusOk,
        // while 0x00,0x01 (value 1) clears it.
        StatusOk &= ((message.Data[0] << 8) | message.Data[1]) == 0;
    }

    protected void OverrideReadMessageReceived(CommunicationMessage message)
    {
        bool overrideBit = Convert.ToBoolean(message.Data[0]);

        // The expression is true only when the byte is 0, so any nonzero override byte clears
        // StatusOk.
        StatusOk &= (overrideBit & true) == false ? true : false;
    }

    protected void TimeBasedReadMessageReceived(CommunicationMessage message)
    {
        // overrideBit is true when the byte is 0, so StatusOk survives only when the byte is
        // nonzero.
        bool overrideBit = Convert.ToBoolean(message.Data[0]) == false;

        StatusOk &= overrideBit == false;
    }

    private void GetPatternAmountAndMidnightLine(CommunicationMessage message)
    {
        // The feature state is true when any bit selected by the ConfigValues.Get(24) mask is set.
        ValidateFeatureState((message.Data[0] & ConfigValues.Get(24)) > 0);
    }

    private void ScenesRead(CommunicationMessage message, NetworkNode node)
    {
        // The count is stored before the check, so a count other than 2 is still recorded but
        // queues no further reads and never reaches validation.
        ExpectedSceneCount = message.Data[0];

        if (message.Data[0] != 2)
        {
            return;
        }

        // In queue order the status reads come before the scene reads, so their results are in
        // StatusOk before the last scene reply validates.
        var actions = new List<Action>();

        actions.Add(() =>
        {
            TimeBasedRead(node);
        });

        actions.Add(() =>
        {
            OverrideRead(node);
        });

        actions.Add(() =>
        {
            PatternsRead(node);
        });

        #region Issue individual memory read command for the scene scripting entries.
        // Each reply goes to the single-argument ScenesRead overload.
        for (int i = 0; i < ExpectedSceneCount; i++)
        {
            actions.Add(() =>
            {
                SceneRead(node);
            });
        }
        #endregion
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes,
                                       (ReadWriteStatus)ConfigValues.Get(2), node);
    }

    private void ScenesRead(CommunicationMessage message)
    {
        // The cursor advances before parsing, so every reply counts toward ExpectedSceneCount,
        // whether it is kept or skipped.
        SceneCursor = SceneCursor + 1;

        #region Scene Scripting entry 

        int firstByte = message.Data[0];
        int secondByte = message.Data[1];
        int thirdByte = message.Data[2];
        // Two bytes form a big-endian value that is divided by ConfigValues.Get(5); e.g. high 0x01
        // and low 0x2C give 300 before the division, and integer division drops any remainder.
        int dimLevel = ((message.Data[ConfigValues.Get(7)] << 8) + message.Data[ConfigValues.Get(3)]) / ConfigValues.Get(5);
        int entryValue = (message.Data[ConfigValues.Get(17)] << 8) + message.Data[ConfigValues.Get(4)];

        // The entry is dropped when either the second or third byte equals ConfigValues.Get(25).
        if (secondByte != ConfigValues.Get(25) && thirdByte != ConfigValues.Get(25))
        {
            Scenes.Add(new DynadimScriptScene(entryValue, dimLevel, secondByte, thirdByte, firstByte));
        }
        #endregion // #region Scene Scripting entry       
        #region Validate if all the scene scripting entries were read.   
        // Validate if the scene scripting entry is the last one. 
        if (SceneCursor == ExpectedSceneCount)
        {
            // Runs once, on the reply that brings SceneCursor up to ExpectedSceneCount.
            ValidateFeatureState(Scenes, StatusOk);
        }
        #endregion // #region Validate if all the scene scripting entries were read.   
    }
    #endregion // #region Read Methods   

    #region Write Methods
    private void WriteSceneScripting(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // The buffer length ConfigValues.Get(15) matches the length that SceneRead requests for
        // each entry.
        var data = new byte[ConfigValues.Get(15)];

        data[0] = (byte)(scene.Fade >> 8 & ConfigValues.Get(16));
        data[1] = (byte)(scene.Fade & ConfigValues.Get(16));
        // DimLevel is scaled by ConfigValues.Get(5) and split into a high byte here and a low byte
        // at index ConfigValues.Get(7), each masked with ConfigValues.Get(16).
        data[2] = (byte)(scene.DimLevel * ConfigValues.Get(5) >> 8 & ConfigValues.Get(16));
        data[ConfigValues.Get(3)] = (byte)(scene.Minute & ConfigValues.Get(16));
        // ApplyDimSchedule passes the scene's position in its sorted list as this number.
        data[ConfigValues.Get(4)] = (byte)(sceneNumber & ConfigValues.Get(16));
        data[ConfigValues.Get(7)] = (byte)(scene.DimLevel * ConfigValues.Get(5) & ConfigValues.Get(16));
        data[ConfigValues.Get(17)] = (byte)(scene.Hour & ConfigValues.Get(16));

        WriteCommandEntry((ushort)ConfigValues.Get(13), (byte)ConfigValues.Get(18), data, node, true);
    }

    private void WriteMidnightLineLevel(int midnightLine, NetworkNode node)
    {
        // Write the required data to the node.
        var highByte = (byte)((midnightLine >> 8) & ConfigValues.Get(16));

        var communicationData = new byte[2];

        // The value is stored big-endian; e.g. 0x0123 gives 0x01 then 0x23, and the cast on the
        // low byte drops any higher bits.
        communicationData[0] = highByte;
        communicationData[1] = (byte)midnightLine;

        WriteCommandEntry((ushort)ConfigValues.Get(13), (byte)ConfigValues.Get(19), communicationData, node, true);
    }

    private void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] communicationData;

        if (timeBased)
        {
            communicationData = new byte[1];
            communicationData[0] = 1;
        }
        else
        {
            // A new byte array is zero-filled, so false sends a single 0.
            communicationData = new byte[1];
        }

        WriteCommandEntry((ushort)ConfigValues.Get(13), (byte)ConfigValues.Get(20), communicationData, node, true);
    }

    private void WriteDimmingEnabled(bool overrideEnabled, NetworkNode node)
    {
        var communicationData = new byte[1];
        // The byte is inverted: 1 when overrideEnabled is false and 0 when it is true.
        communicationData[0] = (byte)(overrideEnabled ? 0 : 1);

        WriteCommandEntry((ushort)ConfigValues.Get(13), (byte)ConfigValues.Get(21),
                           communicationData, node, true);
    }

    #endregion // #region Write Methods

    #region Scripting Methods

    private void OverrideRead(NetworkNode node)
    {
        // Reads one byte from bank ConfigValues.Get(8), checked by OverrideReadMessageReceived.
        ReadMemoryBank((ushort)ConfigValues.Get(8), (byte)ConfigValues.Get(23), (byte)1, OverrideReadMessageReceived, node);
    }

    private void TimeBasedRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigValues.Get(8), (byte)ConfigValues.Get(22), (byte)1, TimeBasedReadMessageReceived, node);
    }

    private void PatternsRead(NetworkNode node)
    {
        // Two bytes are requested because MemoryBankRead combines Data[0] and Data[1].
        ReadMemoryBank((ushort)ConfigValues.Get(8), (byte)ConfigValues.Get(3), (byte)2, MemoryBankRead, node);
    }

    private void ScenesRead(NetworkNode node)
    {
        // The lambda carries node into the callback so it can queue the follow-up reads.
        ReadMemoryBank((ushort)ConfigValues.Get(8), (byte)ConfigValues.Get(15), (byte)1, message => ScenesRead(message, node), node);
    }

    private void SceneRead(NetworkNode node)
    {
        // Every scene read uses the same fixed arguments; replies are told apart only by
        // SceneCursor in the callback.
        ReadMemoryBank((ushort)ConfigValues.Get(8), (byte)8, (byte)ConfigValues.Get(15), ScenesRead, node);
    }

    #endregion // #region Scripting Methods
}
