using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

internal class DynadimmerSceneController : DynadimmerScheduleFeature
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimmerSceneController"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    internal DynadimmerSceneController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Sets the lumi step feature enabled or disabled.
    /// </summary>
    /// <param name="enabled">A value indicating whether the lumi step feature should be enabled.</param>
    /// <param name="node">The network node for all messages.</param>
    protected override void WriteEnableState(bool enabled, NetworkNode node)
    {
        // The bank is unlocked only around this write and locked again after it. The other writes
        // in this class do not unlock it.
        this.UnlockMemoryBank(
            (ushort)ConstantProvider.oo(26),
            node);
        this.WriteMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)ConstantProvider.oo(3),
            new[] { Convert.ToByte(enabled) },
            node);
        this.LockMemoryBank(
            (ushort)ConstantProvider.oo(26),
            node);
    }

    /// <summary>
    /// Requests reading current lumi step feature enabled.
    /// </summary>
    /// <param name="node">The network node for all messages.</param>
    protected override void ReadSceneCount(NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)ConstantProvider.oo(3),
            1,
            this.HandleReceivedFeatureEnabled,
            node);
    }

    /// <summary>
    /// Sets the midnight line in ms (RTC Time).
    /// </summary>
    /// <param name="midnightLine">Active time at midnight.</param>
    /// <param name="timeReference">The time reference.</param>
    /// <param name="overrideEnabled">The override enabled.</param>
    /// <param name="node">The network node for all messages.</param>
    protected override void WriteMidnightLine(
        int midnightLine,
        bool timeReference,
        bool overrideEnabled,
        NetworkNode node)
    {
        var address = (ushort)ConstantProvider.oo(26);
        var bank = (byte)ConstantProvider.oo(17);
        // A negative midnight line is reinterpreted as a large unsigned value. Bytes are sent most
        // significant first.
        var value = Conversion.ToBigEndianByteArray((ushort)midnightLine);
        this.WriteMemoryBank(address, bank, value, node);

        // Bit 0 carries the time reference. ConstantProvider.oo(2) is added only when override is
        // disabled.
        var enablement = (byte)((timeReference ? 1 : 0)
                                + (overrideEnabled ? 0 : ConstantProvider.oo(2)));
        this.WriteMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)ConstantProvider.oo(15),
            new[] { enablement },
            node);
    }

    /// <summary>
    /// Sets the number of scenes.
    /// </summary>
    /// <param name="scenesCount">The number of scenes.</param>
    /// <param name="node">The network node for all messages.</param>
    protected override void WriteSceneCount(
        int scenesCount,
        NetworkNode node)
    {
        // The cast keeps only the low 8 bits of the count.
        this.WriteMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)ConstantProvider.oo(14),
            new[] { (byte)scenesCount },
            node);
    }

    /// <summary>
    /// Sets the scene.
    /// </summary>
    /// <param name="scene">
    /// The scene.
    /// </param>
    /// <param name="sceneNumber">
    /// The scene number.
    /// </param>
    /// <param name="node">The network node for all messages.</param>
    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Scene n starts ConstantProvider.oo(17) banks after scene n-1. For example, scene 2
        // starts at oo(27) + 2 * oo(17), and ReadSceneAt uses the same layout.
        var sceneIndex = ConstantProvider.oo(27) + (sceneNumber * ConstantProvider.oo(17));

        // The fields sit at fixed offsets from the scene start: hour, minute, dim level, and then
        // the fade, which is sent most significant byte first.
        this.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)sceneIndex, new[] { (byte)scene.Hour }, node);
        this.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(sceneIndex + 1), new[] { (byte)scene.Minute }, node);
        this.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(sceneIndex + ConstantProvider.oo(2)), new[] { (byte)scene.DimLevel }, node);
        this.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(sceneIndex + ConstantProvider.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    /// <summary>
    /// Requests reading the number of scenes and then all scenes.
    /// </summary>
    /// <param name="node">The network node for all messages.</param>
    protected override void GetActuatorScriptInfo(NetworkNode node)
    {
        // The handler captures the node so it can queue the follow-up reads for the same node.
        this.ReadMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)ConstantProvider.oo(14),
            1,
            message => this.HandleReceivedActuatorScriptEnablement(message, node),
            node);
    }

    /// <summary>
    /// Requests reading the midnight line and the enablement flags.
    /// </summary>
    /// <param name="node">The network node for all messages.</param>
    protected override void ReadEnablement(NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)ConstantProvider.oo(17),
            (byte)ConstantProvider.oo(2),
            this.CheckEnabledReply,
            node);
        this.ReadMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)ConstantProvider.oo(15),
            1,
            this.HandleReceivedActuatorEnablement,
            node);
    }

    /// <summary>
    /// Requests reading a scene for a given index.
    /// </summary>
    /// <param name="sceneIndex">Index of the scene to request.</param>
    /// <param name="node">The network node for all messages.</param>
    protected override void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        var startBank = ConstantProvider.oo(27) +
                        (sceneIndex * ConstantProvider.oo(17));
        this.ReadMemoryBank(
            (ushort)ConstantProvider.oo(26),
            (byte)startBank,
            (byte)ConstantProvider.oo(17),
            this.HandleReceivedActuatorScene,
            node);
    }

    /// <summary>
    /// Handles the received feature enabled state.
    /// </summary>
    /// <param name="message">The message.</param>
    private void HandleReceivedFeatureEnabled(CommunicationMessage message)
    {
        // Any non-zero byte counts as enabled.
        this.UpdateScenes(message.Data[0] > 0);
    }

    /// <summary>
    /// Handles the received actuator enablement.
    /// </summary>
    /// <param name="message">The message.</param>
    private void HandleReceivedActuatorEnablement(CommunicationMessage message)
    {
        var timeReference = Convert.ToBoolean(message.Data[0] & 1);
        var overrideEnablement = Convert.ToBoolean(message.Data[0] & ConstantProvider.oo(2));
        // This is an AND with the current value, so a reply can only clear IsEnabled. It stays set
        // only when the time reference bit is clear and the ConstantProvider.oo(2) bit is set.
        this.IsEnabled = this.IsEnabled & !timeReference & overrideEnablement;
    }

    /// <summary>
    /// Handles the received actuator scene.
    /// </summary>
    /// <param name="message">The message.</param>
    private void HandleReceivedActuatorScene(CommunicationMessage message)
    {
        this.ReceivedSceneCount++;

        // The index comes from the reply address, not from arrival order, so replies may come back
        // in any order.
        int sceneIndex = (message.Addr - ConstantProvider.oo(27)) /
                         ConstantProvider.oo(17);

        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[ConstantProvider.oo(2)];
        int fade = (message.Data[ConstantProvider.oo(7)] << ConstantProvider.oo(14)) + message.Data[ConstantProvider.oo(3)];
        this.Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        // Scenes are reported once, when the reply count reaches the expected count. If a reply is
        // missing, they are never reported from here.
        if (this.ReceivedSceneCount == this.ExpectedSceneCount)
        {
            this.UpdateScenes(this.Scenes, this.IsEnabled);
        }
    }

    /// <summary>
    /// Handles the received actuator script enablement.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="node">The network node for all messages.</param>
    private void HandleReceivedActuatorScriptEnablement(CommunicationMessage message, NetworkNode node)
    {
        this.ExpectedSceneCount = message.Data[0];

        // A count above ConstantProvider.oo(2) stops here, and no enablement or scene reads are
        // queued.
        if (this.ExpectedSceneCount > ConstantProvider.oo(2))
        {
            return;
        }

        var tasks = new List<Action>();
        tasks.Add(() => this.ReadEnablement(node));
        var sceneIndex = 0;

        // With an expected count of zero, no scene reads are queued, so
        // HandleReceivedActuatorScene never reports scenes.
        for (; sceneIndex < this.ExpectedSceneCount; sceneIndex++)
        {
            // Each lambda needs its own copy of the index. Capturing the loop variable would make
            // every queued read use its final value.
            var assignedSceneIndex = sceneIndex;
            tasks.Add(() => this.ReadSceneAt(assignedSceneIndex, node));
        }

        this.QueueActionsToExistingSubQueue(tasks, FeatureSet.LumiStep.Scenes, ReadWriteStatus.ReadCurrentValue, node);
    }
}
