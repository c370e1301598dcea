using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;
using FeatureDynadimmer;
using NetworkLayout;

/// <summary>
///     Reads and writes the dynadimmer scenes and settings of the LumiStep device.
/// </summary>
internal class DynadimmerSceneController : DynadimmerSceneNode
{
    #region -- Constructors --

    internal DynadimmerSceneController(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion -- Constructors --

    #region -- Feature Method Overrides --

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank is locked again once the state is
        // written.
        UnlockMemoryBank((ushort)ConstantLookup.oo(26), node);
        byte[] enabledData = new byte[ConstantLookup.oo(0)];
        enabledData[ConstantLookup.oo(1)] = Convert.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(3), enabledData, node);
        LockMemoryBank((ushort)ConstantLookup.oo(26), node);
    }

    protected override void ReadDimmingStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(3), (byte)ConstantLookup.oo(0),
                       GetOverrideGetResponse, node);
    }

    /// <summary>Called in response to a Get request for the device dimming status.</summary>
    /// <param name="message">A <see cref="CommunicationMessage" /> object containing the response from the device.</param>
    private void GetOverrideGetResponse(CommunicationMessage message)
    {
        ds(message.Data[ConstantLookup.oo(1)] > ConstantLookup.oo(1));
    }

    /// <summary>Called in response to a read of the OverrideEnabled property from the device.</summary>
    /// <param name="message">A <see cref="CommunicationMessage" /> object containing the returned data.</param>
    private void GetOverrideEnabledCallback(CommunicationMessage message)
    {
        bool overrideEnabled = Convert.ToBoolean(message.Data[ConstantLookup.oo(1)] & ConstantLookup.oo(0));
        bool rgbEnabled =
            (Convert.ToBoolean(message.Data[ConstantLookup.oo(1)] & ConstantLookup.oo(2)) ? 1 : 0) == ConstantLookup.oo(1);
        int settingValid = overrideEnabled
                               ? ConstantLookup.oo(1)
                               : ((rgbEnabled ? 1 : 0) == ConstantLookup.oo(1) ? 1 : 0);
        // This is ANDed into ValidationPassed, so it can only clear the flag. One failing read
        // keeps it false for the scenes reported later.
        ValidationPassed = ((ValidationPassed ? 1 : 0) & settingValid) != 0;
    }

    protected override void ReadScenes(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(14), (byte)ConstantLookup.oo(0),
                       message => GetScenesActionsReadScenesCountCallback(message, node), node);
    }

    /// <summary>Makes the calls necessary to get the midnight line and the OverrideEnabled property value.</summary>
    /// <param name="node">A <see cref="NetworkNode" /> object containing the node to read from.</param>
    protected override void ReadSceneHeaders(NetworkNode node)
    {
        // These two header reads go to different addresses and have separate callbacks.
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(17), (byte)ConstantLookup.oo(2),
                       CheckDataFlag, node);
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(15), (byte)ConstantLookup.oo(0),
                       GetOverrideEnabledCallback, node);
    }

    protected override void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        // The scene address is the base plus the index times a fixed stride. GetSceneCallback
        // reverses this to get the scene number, and WriteSceneEntry uses the same formula, so all
        // three must agree.
        int firstSceneMemAddress = ConstantLookup.oo(27) + sceneIndex * ConstantLookup.oo(17);
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)firstSceneMemAddress, (byte)ConstantLookup.oo(17),
                       GetSceneCallback, node);
    }

    /// <summary>Sets this <see cref="DynadimmerSceneController" />'s current scenes count and queues the scene reads.</summary>
    /// <param name="message">A <see cref="CommunicationMessage" /> object containing the response from the device.</param>
    /// <param name="node">A <see cref="NetworkNode" /> specifying the node that this message came from.</param>
    private void GetScenesActionsReadScenesCountCallback(CommunicationMessage message, NetworkNode node)
    {
        TotalScenes = message.Data[ConstantLookup.oo(1)];
        // A count above the limit queues nothing, so no scenes are read or reported for this
        // request.
        if (TotalScenes > ConstantLookup.oo(2))
            return;

        var actions = new List<Action>();
        // The header reads are queued before the scene reads. This lets ValidationPassed be
        // updated before the last scene reply reports it.
        actions.Add(() => ReadSceneHeaders(node));
        for (int sceneIndex = ConstantLookup.oo(1); sceneIndex < TotalScenes; sceneIndex += ConstantLookup.oo(0))
        {
            // C# shares one for-loop variable across all iterations. The copy gives each lambda
            // its own scene index.
            int index = sceneIndex;
            actions.Add(() => ReadSceneAt(index, node));
        }
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantLookup.oo(2), node);
    }

    /// <summary>Adds a scene to this <see cref="DynadimmerSceneController" />'s current scenes list.</summary>
    /// <param name="message">A <see cref="CommunicationMessage" /> object containing the response from the device.</param>
    private void GetSceneCallback(CommunicationMessage message)
    {
        // SceneIndex counts the replies received. Only the reply that brings it to TotalScenes
        // reports the scenes.
        int index = SceneIndex;
        SceneIndex = index + ConstantLookup.oo(0);
        // The scene number comes from the response address, not from the order replies arrive in.
        int sceneNumber = (message.Addr - ConstantLookup.oo(27)) / ConstantLookup.oo(17);
        int fade = message.Data[ConstantLookup.oo(1)];
        int hour = message.Data[ConstantLookup.oo(0)];
        int dimLevel = message.Data[ConstantLookup.oo(2)];
        // The minute is built from two bytes. One is shifted left and then the other is added.
        int minute = (message.Data[ConstantLookup.oo(7)] << ConstantLookup.oo(14)) + message.Data[ConstantLookup.oo(3)];
        var dynadimScriptScene = new DynadimScriptScene(minute, dimLevel, fade, hour, sceneNumber);
        Scenes.Add(dynadimScriptScene);
        if (SceneIndex != TotalScenes)
            return;
        ds(Scenes, ValidationPassed);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] countData = new byte[ConstantLookup.oo(0)];
        countData[ConstantLookup.oo(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(14), countData, node);
    }

    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        int firstSceneMemAddress = ConstantLookup.oo(27) + sceneNumber * ConstantLookup.oo(17);

        byte[] hourData = new byte[ConstantLookup.oo(0)];
        hourData[ConstantLookup.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)firstSceneMemAddress, hourData, node);

        byte[] minuteData = new byte[ConstantLookup.oo(0)];
        minuteData[ConstantLookup.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)(firstSceneMemAddress + ConstantLookup.oo(0)), minuteData, node);

        byte[] dimLevelData = new byte[ConstantLookup.oo(0)];
        dimLevelData[ConstantLookup.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)(firstSceneMemAddress + ConstantLookup.oo(2)), dimLevelData, node);

        // Fade is written as a big-endian ushort. The other scene fields are one byte each.
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)(firstSceneMemAddress + ConstantLookup.oo(7)),
                        Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected override void WriteMidnightLine(int midnightLine, bool timeReference,
        bool overrideEnabled, NetworkNode node)
    {
        // The midnight line is stored as a big-endian ushort starting at its own address. The
        // setting byte is written separately.
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(17),
                        Conversion.ToBigEndianByteArray((ushort)midnightLine),
                        node);
        // The setting byte combines the two flags. Each flag adds one of two values, one for true
        // and one for false.
        int estimatedTimeSetting =
            timeReference ? ConstantLookup.oo(0)
                          : ConstantLookup.oo(1);
        estimatedTimeSetting +=
            overrideEnabled ? ConstantLookup.oo(1)
                            : ConstantLookup.oo(2);
        byte[] settingData = new byte[ConstantLookup.oo(0)];
        settingData[ConstantLookup.oo(1)] = (byte)estimatedTimeSetting;
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(15),
                        settingData, node);
    }

    #endregion -- Feature Method Overrides --
}
