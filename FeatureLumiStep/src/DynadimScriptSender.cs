/*
 * Reads and writes a scene schedule on a network node through one memory bank, selected by
 * ParameterMap.ev(26), using the base class's unlock, write, lock and read calls. Writes cover the
 * enabled byte, the midnight line and settings byte, the scene count and each scene record.
 * Reading starts with the scene count; its reply queues a status read and one read per scene as a
 * chain of actions. Scene replies fill SceneList and advance SceneIndex, and once SceneIndex
 * equals SceneCount the list and EnabledFlag are passed to br.
 */
#region
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;
using static Utility.Conversion;
#endregion

internal class DynadimScriptSender : SceneScheduleFeature
{
    #region Construction
    /// <summary>
    /// DynadimScriptSender constructor
    /// </summary>
    /// <param name="commManager">Instantiated communications manager from layer 2</param>
    internal DynadimScriptSender(ICommunicationManager commManager) : base(commManager) { }
    #endregion

    #region Protected Methods
    /// <summary>
    /// The write sits between an unlock and a lock of the same bank, so these three calls must stay
    /// in this order.
    /// </summary>
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        /// <param name="enabled">true or false</param>
        /// <param name="node">NetworkNode to make the Feature compliant</param>
        /// 
        UnlockMemoryBank((ushort)ParameterMap.ev(26), node);
        // Convert.ToByte gives 1 for true and 0 for false.
        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(3), SingleByte(Convert.ToByte(enabled)), node);
        LockMemoryBank((ushort)ParameterMap.ev(26), node);
    }

    protected override void ReadEnabledStatus(NetworkNode node)
    {
        /// <param name="node">NetworkNode to make the Feature compliant</param>
        /// 
        ReadMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(3), (byte)ParameterMap.ev(0), EnabledStatus_ReceivedMessage, node);
    }

    /// <summary>
    /// A midnightLine outside the ushort range is truncated by the unchecked cast; 70000 becomes
    /// 4464.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        /// <param name="midnightLine">Midnight line value</param>
        /// <param name="timeReference">SunData = true, Clock = false</param>
        /// <param name="overrideEnabled">Is Override Enabled?</param>
        /// <param name="node">NetworkNode to make the Feature compliant</param>

        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(17), ToBigEndianByteArray((ushort)midnightLine), node);

        // One term is chosen by timeReference and one by overrideEnabled, and their sum is the
        // settings byte. The byte cast on the next line keeps only the low 8 bits.
        int settings = (timeReference ? ParameterMap.ev(0) : ParameterMap.ev(1)) + (overrideEnabled ? ParameterMap.ev(1) : ParameterMap.ev(2));
        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(15), SingleByte((byte)settings), node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        /// <param name="scenesCount">Number of Scenes</param>
        /// <param name="node">NetworkNode to make the Feature compliant</param>
        /// 
        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(14), SingleByte((byte)scenesCount), node);
    }

    /// <summary>
    /// Writes the scene record one field at a time. Its offsets must match those decoded in
    /// Scene_ReceivedMessage.
    /// </summary>
    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        /// <param name="scene">Scene to write</param>
        /// <param name="sceneNumber">index of the scene from 0</param>
        /// <param name="node">NetworkNode to make the Feature compliant</param>

        int startAddress = ParameterMap.ev(27) + sceneNumber * ParameterMap.ev(17); // Write Scene data - START

        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)startAddress, SingleByte((byte)scene.Hour), node);
        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)(startAddress + ParameterMap.ev(0)), SingleByte((byte)scene.Minute), node);
        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)(startAddress + ParameterMap.ev(2)), SingleByte((byte)scene.DimLevel), node);
        // Fade is stored big-endian. Scene_ReceivedMessage rebuilds it by shifting the byte at
        // ev(7) left by ev(14) and adding the byte at ev(3).
        WriteMemoryBank((ushort)ParameterMap.ev(26), (byte)(startAddress + ParameterMap.ev(7)), ToBigEndianByteArray((ushort)scene.Fade), node);
        // Write Scene data - END
    }

    /// <summary>
    /// Entry point of the read chain. The lambda captures node so that SceneCount_ReceivedMessage
    /// can queue later reads for the same node.
    /// </summary>
    protected override void LoadSceneVariables(NetworkNode node)
    {
        /// <param name="node">NetworkNode to make the Feature compliant</param>
        /// 
        ReadMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(14), (byte)ParameterMap.ev(0), msg => SceneCount_ReceivedMessage(msg, node), node);
    }

    protected override void LoadCurrentLumiStepStatus(NetworkNode node)
    {
        // OverrideStatus_ReceivedMessage ANDs its result into EnabledFlag, so its outcome depends
        // on the value UpdateEnabledFlag has left there when it runs.
        ReadMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(17), (byte)ParameterMap.ev(2), UpdateEnabledFlag, node);
        ReadMemoryBank((ushort)ParameterMap.ev(26), (byte)ParameterMap.ev(15), (byte)ParameterMap.ev(0), OverrideStatus_ReceivedMessage, node);
    }

    protected override void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        #region Read pattern of Scene into { Scenes }
        int startAddress = ParameterMap.ev(27) + sceneIndex * ParameterMap.ev(17);
        // Reads a whole record of ev(17) bytes using the same address formula as WriteSceneEntry.
        ReadMemoryBank((ushort)ParameterMap.ev(26), (byte)startAddress, (byte)ParameterMap.ev(17), Scene_ReceivedMessage, node);
        #endregion
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Builds an array of length ev(0) holding value at index ev(1). Every single-value write in
    /// this class goes through it.
    /// </summary>
    private static byte[] SingleByte(byte value)
    {
        byte[] data = new byte[ParameterMap.ev(0)];
        data[ParameterMap.ev(1)] = value;
        return data;
    }
    #endregion

    #region Event Subscribers
    /// <summary>
    /// Handler of the enabled status read.
    /// </summary>
    /// <param name="message">Message received back from communication layer.</param>
    private void EnabledStatus_ReceivedMessage(CommunicationMessage message)
    {
        // Passes br the result of comparing the reply byte at index ev(1) with ev(1).
        br(message.Data[ParameterMap.ev(1)] > ParameterMap.ev(1));
    }

    /// <summary>
    /// Handler of the settings byte read.
    /// </summary>
    /// <param name="message">Message received back from communication layer.</param>
    private void OverrideStatus_ReceivedMessage(CommunicationMessage message)
    {
        // Two flags are masked out of the settings byte, one with ev(0) and one with ev(2).
        bool timeFlag = Convert.ToBoolean(message.Data[ParameterMap.ev(1)] & ParameterMap.ev(0));
        bool overrideFlag = (Convert.ToBoolean(message.Data[ParameterMap.ev(1)] & ParameterMap.ev(2)) ? 1 : 0) == ParameterMap.ev(1);
        int result = timeFlag ? ParameterMap.ev(1) : ((overrideFlag ? 1 : 0) == ParameterMap.ev(1) ? 1 : 0);
        // Because of the AND, this handler can clear EnabledFlag or leave it unchanged, but can
        // never set it from false to true.
        EnabledFlag = ((EnabledFlag ? 1 : 0) & result) != 0;
    }

    /// <summary>
    /// Handler of a scene read.
    /// </summary>
    /// <param name="message">Message received back from communication layer.</param>
    private void Scene_ReceivedMessage(CommunicationMessage message)
    {
        // Counts replies rather than scene numbers, so completion is detected whatever order the
        // replies arrive in.
        SceneIndex += ParameterMap.ev(0);

        // Inverts the record address formula to recover the scene number from message.Addr.
        int sceneNumber = (message.Addr - ParameterMap.ev(27)) / ParameterMap.ev(17);
        int hour = message.Data[ParameterMap.ev(1)];
        int minute = message.Data[ParameterMap.ev(0)];
        int dimLevel = message.Data[ParameterMap.ev(2)];
        int fade = (message.Data[ParameterMap.ev(7)] << ParameterMap.ev(14)) + message.Data[ParameterMap.ev(3)];

        SceneList.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));

        if (SceneIndex == SceneCount)
        {
            // br receives the collected list only when the reply count exactly equals SceneCount.
            br(SceneList, EnabledFlag);
        }
    }

    private void SceneCount_ReceivedMessage(CommunicationMessage message, NetworkNode node)
    {
        #region Local variables
        int i;
        List<Action> actionQueue;
        #endregion

        SceneCount = message.Data[ParameterMap.ev(1)];

        // Above the limit ev(2), no reads are queued, so this path never reaches the br call in
        // Scene_ReceivedMessage.
        if (SceneCount > ParameterMap.ev(2))
        {
            return;
        }

        actionQueue = new List<Action>();
        // The status read is queued ahead of the scene reads, whose last reply triggers br.
        actionQueue.Add(() => LoadCurrentLumiStepStatus(node));

        #region Add Handle method to actions queue per scene found into memory
        for (i = ParameterMap.ev(1); i < SceneCount; i += ParameterMap.ev(0))
        {
            // A per-iteration copy is needed because i is declared at method scope. Without it,
            // every lambda would see i's final value.
            int sceneIndex = i;
            actionQueue.Add(() => ReadSceneAt(sceneIndex, node));
        }
        #endregion

        #region Start execution of queued actions chain
        // Hands the chain to the base queue under the LumiStep scene feature as a read operation.
        QueueActionsToExistingSubQueue(actionQueue, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
        #endregion
    }
    #endregion
}
