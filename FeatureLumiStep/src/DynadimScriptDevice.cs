using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the scene script held in controller memory. One read clears the collected
/// state, asks for the scene count and then queues one read per expected line. One write checks
/// every generated scene before queuing anything.
/// </summary>
internal class DynadimScriptDevice : SceneCommandBase
{
    #region Constructors

    internal DynadimScriptDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }
    #endregion Constructors

    #region Private Member Variables
    protected List<DynadimScriptScene> Scenes
    {
        get;
        set;
    }

    protected int ExpectedSceneCount
    {
        get;
        set;
    }

    protected int ReceivedSceneCount
    {
        get;
        set;
    }

    protected bool AllFlagsValid
    {
        get;
        set;
    }



    #endregion Private Member Variables

    #region Public Functions

    public override List<ushort> UsedMemoryBanks()
    {
        // This is the bank used by the count, flag, override, time and scene line reads. The scene
        // enable read uses a different bank.
        return new List<ushort> { (ushort)AddressMap.oo(8) };
    }

    #endregion Public Functions

    #region Protected Functions

    /// <summary>
    /// Reads the scene enable state from the controller.
    /// </summary>
    /// <param name="node">Network node on which to execute the command.</param>
    protected override void ReadSceneBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.oo(9), (byte)AddressMap.oo(10), (byte)AddressMap.oo(0), HandleSceneEnableResponse, node);
    }

    /// <summary>
    /// Resets the collected scene data and starts reading the scenes from the controller.
    /// </summary>
    /// <param name="node">Network node on which to execute the command.</param>
    protected override void BeginSceneRead(NetworkNode node)
    {
        // Both counters start from the same value, so the completion check in
        // HandleSceneLineResponse only passes after responses have been counted.
        ReceivedSceneCount = AddressMap.oo(1);
        ExpectedSceneCount = AddressMap.oo(1);
        // Every flag response is combined into this with &=. It has to be reset here, or a false
        // result from an earlier read would stick.
        AllFlagsValid = AddressMap.oo(0) != 0;
        // Cleared before the count request so that scenes from an earlier read are not handed on
        // with this one.
        Scenes.Clear();
        RequestSceneCount(node);
    }

    /// <summary>
    /// Builds the scenes for the given dim period and level, checks them and queues the writes.
    /// </summary>
    /// <param name="dimPeriod">Dim period to build the scenes for.</param>
    /// <param name="dimLevel">Dim level to build the scenes for.</param>
    /// <param name="node">Network node on which to execute the command.</param>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);
        List<Action> actions = new List<Action>();

        // All scenes are checked before any action is queued. If one is out of range, the
        // exception leaves nothing written.
        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(31916), ResourceLookup.ok(31931)));
            }
            if (scene.DimLevel > AddressMap.oo(5) || scene.DimLevel < AddressMap.oo(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(31933), ResourceLookup.ok(31881)));
            }
            // The hour must be one of three accepted values, and the minute must be zero.
            if (scene.Hour != AddressMap.oo(11) && scene.Hour != 0 && scene.Hour != AddressMap.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(31875), ResourceLookup.ok(31902)));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(32110), ResourceLookup.ok(31931)));
            }
        }

        // The override, time based and midnight line writes are added ahead of every scene write.
        actions.Add(() => WriteOverride(AddressMap.oo(1) != 0, node));
        actions.Add(() => WriteTimeBased(AddressMap.oo(1) != 0, node));
        actions.Add(() => WriteMidnightLine(AddressMap.oo(1), node));

        // OrderBy is stable, so scenes with the same hour and minute keep their generated order.
        // The sorted position becomes the scene number that is written.
        scenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

        for (int index = AddressMap.oo(1); index < scenes.Count; index += AddressMap.oo(0))
        {
            // The loop variable is copied because every lambda would otherwise see the value it
            // holds when the loop ends, not its own index.
            int sceneIndex = index;
            actions.Add(() => WriteScene(scenes[sceneIndex], sceneIndex, node));
        }

        base.QueueActions(actions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(3), node);
    }

    /// <summary>
    /// Writes the scene enable command.
    /// </summary>
    /// <param name="enabled">
    ///     True to turn on script (functions will be active) 
    ///     False to turn off script
    /// </param>
    /// <param name="node">Network node on which to execute the command.</param>
    protected override void WriteEnableCommand(bool enabled, NetworkNode node)
    {
        byte[] data;
        byte newValue = (byte)(enabled ? AddressMap.oo(0) : AddressMap.oo(1));

        data = new byte[AddressMap.oo(2)];
        data[AddressMap.oo(1)] = newValue;
        data[AddressMap.oo(0)] = (byte)AddressMap.oo(12);

        base.WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(0), data, node, AddressMap.oo(0) != 0);
    }

    /// <summary>
    /// Combines the flag value of a response into the overall flag state.
    /// </summary>
    /// <param name="message">Message received from controller</param>
    protected void UpdateFlagFromData(CommunicationMessage message)
    {
        // Builds one value from two response bytes, shifted and combined the same way WriteScene
        // splits values. Once any response fails the comparison, the flag stays false until the
        // next BeginSceneRead.
        AllFlagsValid &= ((message.Data[AddressMap.oo(1)] << AddressMap.oo(14)) | message.Data[AddressMap.oo(0)]) == AddressMap.oo(1);
    }

    /// <summary>
    /// Combines the override value of a response into the overall flag state.
    /// </summary>
    /// <param name="message">Message received from controller</param>
    protected void ApplyOverrideFlag(CommunicationMessage message)
    {
        bool overrideValue = Convert.ToBoolean(message.Data[AddressMap.oo(1)]);
        AllFlagsValid &= (overrideValue ? 1 : 0) == AddressMap.oo(1);
    }

    /// <summary>
    /// Combines the flag bit of a response into the overall flag state.
    /// </summary>
    /// <param name="message">Message received from controller</param>
    protected void ApplyFlagBit(CommunicationMessage message)
    {
        bool flagValue = (Convert.ToBoolean(message.Data[AddressMap.oo(1)]) ? 1 : 0) == AddressMap.oo(1);
        AllFlagsValid &= (flagValue ? 1 : 0) == AddressMap.oo(1);
    }

    /// <summary>
    /// Writes a single scene to the controller.
    /// </summary>
    /// <param name="scene">Scene to write.</param>
    /// <param name="sceneNumber">Position of the scene in the script.</param>
    /// <param name="node">Network node on which to execute the command.</param>
    private void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] data = new byte[AddressMap.oo(15)];

        // The checks before queuing only allow a fade of zero, so these two bytes always come from
        // a zero fade.
        data[AddressMap.oo(1)] = (byte)((scene.Fade >> AddressMap.oo(14)) & AddressMap.oo(16));
        data[AddressMap.oo(0)] = (byte)(scene.Fade & AddressMap.oo(16));
        // The dim level is scaled before it is split into two bytes. HandleSceneLineResponse
        // divides by the same factor, and that integer division truncates any remainder.
        data[AddressMap.oo(2)] = (byte)(((scene.DimLevel * AddressMap.oo(5)) >> AddressMap.oo(14)) & AddressMap.oo(16));
        data[AddressMap.oo(7)] = (byte)((scene.DimLevel * AddressMap.oo(5)) & AddressMap.oo(16));
        data[AddressMap.oo(3)] = (byte)(scene.Minute & AddressMap.oo(16));
        data[AddressMap.oo(17)] = (byte)(scene.Hour & AddressMap.oo(16));
        // Only the masked part of the scene number is sent.
        data[AddressMap.oo(4)] = (byte)(sceneNumber & AddressMap.oo(16));

        base.WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(18), data, node, AddressMap.oo(0) != 0);
    }

    /// <summary>
    /// Writes the script line representing midnight.
    /// </summary>
    /// <param name="midnightLine">Script line representing midnight</param>
    /// <param name="node">Network node on which to execute the command.</param>
    private void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        byte[] data;
        byte localMidnightLine = (byte)((midnightLine >> AddressMap.oo(14)) & AddressMap.oo(16));
        // The cast keeps only the lowest byte of midnightLine.
        byte lowByte = (byte)midnightLine;

        data = new byte[AddressMap.oo(2)];
        data[AddressMap.oo(1)] = localMidnightLine;
        data[AddressMap.oo(0)] = lowByte;

        base.WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(19), data, node, AddressMap.oo(0) != 0);
    }

    /// <summary>
    /// Writes the time based setting of the script.
    /// </summary>
    /// <param name="timeBased">True to set the time based flag.</param>
    /// <param name="node">Network node on which to execute the command</param>
    private void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] data;

        if (!timeBased)
        {
            data = new byte[AddressMap.oo(0)];
        }
        else
        {
            data = new byte[AddressMap.oo(0)];
            data[AddressMap.oo(1)] = (byte)AddressMap.oo(0);
        }

        base.WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(20), data, node, AddressMap.oo(0) != 0);
    }

    /// <summary>
    /// Writes the scene override setting.
    /// </summary>
    /// <param name="overrideEnabled">Override setting to write.</param>
    /// <param name="node">Network node on which to execute the command.</param>
    private void WriteOverride(bool overrideEnabled, NetworkNode node)
    {
        byte[] data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = (byte)(overrideEnabled ? AddressMap.oo(1) : AddressMap.oo(0));

        base.WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(21), data, node, AddressMap.oo(0) != 0);
    }

    /// <summary>
    /// Requests the flag state from the script.
    /// </summary>
    /// <param name="node">Network node.</param>
    private void RequestFlagState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(22), (byte)AddressMap.oo(0), ApplyFlagBit, node);
    }

    /// <summary>
    /// Requests the override state from the script.
    /// </summary>
    /// <param name="node">Network node.</param>
    private void RequestOverrideState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(23), (byte)AddressMap.oo(0), ApplyOverrideFlag, node);
    }

    /// <summary>
    /// Requests the time state from the script.
    /// </summary>
    /// <param name="node">Network node.</param>
    private void RequestTimeState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(3), (byte)AddressMap.oo(2), UpdateFlagFromData, node);
    }

    /// <summary>
    /// Handler for the scene enable response.
    /// </summary>
    /// <param name="message">Message received from controller</param>
    private void HandleSceneEnableResponse(CommunicationMessage message)
    {
        ds((message.Data[AddressMap.oo(1)] & AddressMap.oo(24)) > AddressMap.oo(1));
    }

    /// <summary>
    /// Handler for the scene count response; queues the reads of the flags and of every scene line.
    /// </summary>
    /// <param name="message">Message received from the Controller.</param>
    /// <param name="node">Network Node to request the information.</param>
    private void HandleSceneCountResponse(CommunicationMessage message, NetworkNode node)
    {
        // The count is stored before the check, so it is updated even when the method returns
        // early. In that case no line reads are queued and the completion handler is never
        // reached.
        ExpectedSceneCount = (int)message.Data[AddressMap.oo(1)];

        if (message.Data[AddressMap.oo(1)] != AddressMap.oo(2))
        {
            return;
        }

        List<Action> queuedActions = new List<Action>();
        queuedActions.Add(() => RequestFlagState(node));
        queuedActions.Add(() => RequestOverrideState(node));
        queuedActions.Add(() => RequestTimeState(node));

        // The read arguments do not depend on the loop variable, so every queued request is
        // identical. Responses are counted, not matched to a line.
        for (int line = AddressMap.oo(1); line < ExpectedSceneCount; line += AddressMap.oo(0))
        {
            queuedActions.Add(() => RequestSceneLine(node));
        }

        // The follow-up reads are added to the existing sub-queue of the Scenes step.
        base.QueueActionsToExistingSubQueue(queuedActions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(2), node);
    }

    /// <summary>
    /// Handler for the response of a single scene line.
    /// </summary>
    /// <param name="message">Message received from the Controller.</param>
    private void HandleSceneLineResponse(CommunicationMessage message)
    {
        // Every response is counted, including lines that the marker check below discards.
        // Completion therefore depends on responses received, not on valid scenes.
        ReceivedSceneCount += AddressMap.oo(0);

        int headerByte = message.Data[AddressMap.oo(1)];
        int firstMarker = message.Data[AddressMap.oo(0)];
        int secondMarker = message.Data[AddressMap.oo(2)];
        // This reverses the scaling done in WriteScene. Any remainder is dropped.
        int level = ((message.Data[AddressMap.oo(7)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(3)]) / AddressMap.oo(5);
        int startValue = (message.Data[AddressMap.oo(17)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(4)];

        // A line is kept only when neither marker holds the value that marks an unused line.
        if (firstMarker != AddressMap.oo(25) && secondMarker != AddressMap.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(startValue, level, firstMarker, secondMarker, headerByte));
        }

        // This is an equality test, so the collected scenes are handed on once, when the last
        // expected response arrives.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            ds(Scenes, AllFlagsValid);
        }
    }

    /// <summary>
    /// Requests a single scene line from the controller.
    /// </summary>
    /// <param name="node">Network node.</param>
    private void RequestSceneLine(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(14), (byte)AddressMap.oo(15), HandleSceneLineResponse, node);
    }

    /// <summary>
    /// Requests the scene count from the controller.
    /// </summary>
    /// <param name="node">Network node.</param>
    private void RequestSceneCount(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(15), (byte)AddressMap.oo(0), message => HandleSceneCountResponse(message, node), node);
    }
    #endregion Protected Functions
}
