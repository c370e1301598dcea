/*
 * Configures and reads back a device's timed dimming schedule by writing and reading fields in the
 * memory bank selected by ConfigValues.oo(26). Writes are synchronous calls that place an enabled
 * flag, the midnight settings, a scene count and fixed-size scene slots at set offsets. Reads are
 * asynchronous: each request passes a callback, and HandleSceneCount queues the midnight read
 * followed by one read per scene into the existing LumiStep scenes sub-queue. The inherited
 * ExpectedSceneCount, SceneCursor, Scenes and StatusOk carry state across these callbacks until
 * the last scene response hands the collected list to ds.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// The LumiStep (Dynadimmer) feature set
/// </summary>
internal class DynadimScriptLoader : DynadimmerFeature
{
    #region Constructor
    /// <summary>
    /// Constructor. Performs the same operations as the base class
    /// </summary>
    /// <param name="commManager">Reference to the communication manager instance provided and used by the controller backend</param>
    internal DynadimScriptLoader(ICommunicationManager commManager) : base(commManager) { }
    #endregion

    #region Base Class Function Overrides

    #region SetScene Function Overrides
    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // The single-byte write is bracketed by an unlock and a lock of the same bank.
        // Convert.ToByte turns true into 1 and false into 0.
        UnlockMemoryBank((ushort)ConfigValues.oo(26), node);
        byte[] buffer = new byte[ConfigValues.oo(0)];
        buffer[ConfigValues.oo(1)] = Convert.ToByte(enabled);
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(3), buffer, node);
        LockMemoryBank((ushort)ConfigValues.oo(26), node);
    }

    protected override void WriteMidnightSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // Negative midnight values wrap when cast to ushort before big-endian encoding.
        byte[] buffer = Conversion.ToBigEndianByteArray((ushort)midnightLine);
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(17), buffer, node);

        // Each flag contributes one term to a single byte, which HandleMidnightFlags later tests
        // with bit masks at the same offset.
        int configByte = timeReference ? ConfigValues.oo(0) : ConfigValues.oo(1);
        configByte += overrideEnabled ? ConfigValues.oo(1) : ConfigValues.oo(2);
        byte[] configBuffer = new byte[ConfigValues.oo(0)];
        configBuffer[ConfigValues.oo(1)] = (byte)configByte;
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(15), configBuffer, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] buffer = new byte[ConfigValues.oo(0)];
        buffer[ConfigValues.oo(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(14), buffer, node);
    }

    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene owns a slot at oo(27) plus sceneNumber times oo(17), with hour, minute, dim
        // level and fade at increasing offsets inside it. ReadSceneEntry uses the same formula,
        // and HandleSceneEntry inverts it from the response address.
        int offset = ConfigValues.oo(27) + (sceneNumber * ConfigValues.oo(17));

        byte[] hourBuffer = new byte[ConfigValues.oo(0)];
        hourBuffer[ConfigValues.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)offset, hourBuffer, node);

        byte[] minuteBuffer = new byte[ConfigValues.oo(0)];
        minuteBuffer[ConfigValues.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)(offset + ConfigValues.oo(0)), minuteBuffer, node);

        byte[] dimLevelBuffer = new byte[ConfigValues.oo(0)];
        dimLevelBuffer[ConfigValues.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)(offset + ConfigValues.oo(2)), dimLevelBuffer, node);

        // Fade is stored as two big-endian bytes, which HandleSceneEntry reassembles with a shift.
        WriteMemoryBank((ushort)ConfigValues.oo(26), (byte)(offset + ConfigValues.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }
    #endregion

    #region PollScene Function Overrides
    protected override void RequestDimmerStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(3), (byte)ConfigValues.oo(0), HandleEnabledResponse, node);
    }

    protected override void RequestSceneCount(NetworkNode node)
    {
        // The lambda captures node so that the count handler can queue follow-up reads for the
        // same device.
        ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(14), (byte)ConfigValues.oo(0), delegate (CommunicationMessage message)
        {
            HandleSceneCount(message, node);
        }, node);
    }

    protected override void RequestMidnightSettings(NetworkNode node)
    {
        // The midnight value and its flag byte are read as two separate requests, each with its
        // own handler.
        ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(17), (byte)ConfigValues.oo(2), en, node);
        ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)ConfigValues.oo(15), (byte)ConfigValues.oo(0), HandleMidnightFlags, node);
    }

    protected override void ReadSceneEntry(int sceneIndex, NetworkNode node)
    {
        int offset = ConfigValues.oo(27) + (sceneIndex * ConfigValues.oo(17));
        // The whole slot is read in one request, so response data indexes are relative to the slot
        // start.
        ReadMemoryBank((ushort)ConfigValues.oo(26), (byte)offset, (byte)ConfigValues.oo(17), HandleSceneEntry, node);
    }
    #endregion

    #region Message Function Overrides
    private void HandleEnabledResponse(CommunicationMessage message)
    {
        ds(message.Data[ConfigValues.oo(1)] > ConfigValues.oo(1));
    }

    private void HandleMidnightFlags(CommunicationMessage message)
    {
        bool timeReference = Convert.ToBoolean(message.Data[ConfigValues.oo(1)] & ConfigValues.oo(0));
        bool overrideEnabled = (Convert.ToBoolean(message.Data[ConfigValues.oo(1)] & ConfigValues.oo(2)) ? 1 : 0) == ConfigValues.oo(1);
        int flagsOk = timeReference ? ConfigValues.oo(1) : ((overrideEnabled ? 1 : 0) == ConfigValues.oo(1) ? 1 : 0);
        // StatusOk is ANDed with this result, so once it is false, this handler cannot set it back
        // to true.
        StatusOk = ((StatusOk ? 1 : 0) & flagsOk) != 0;
    }

    private void HandleSceneEntry(CommunicationMessage message)
    {
        int sceneCursor = SceneCursor;
        // The cursor counts responses, not indices. The stored index comes from message.Addr
        // instead.
        SceneCursor = sceneCursor + ConfigValues.oo(0);

        int sceneIndex = (message.Addr - ConfigValues.oo(27)) / ConfigValues.oo(17);
        int sceneHour = message.Data[ConfigValues.oo(1)];
        int sceneMinute = message.Data[ConfigValues.oo(0)];
        int sceneDimLevel = message.Data[ConfigValues.oo(2)];
        // The high byte is shifted and added to the low byte, mirroring the big-endian write.
        int sceneFade = (message.Data[ConfigValues.oo(7)] << ConfigValues.oo(14)) + message.Data[ConfigValues.oo(3)];

        Scenes.Add(new DynadimScriptScene(sceneFade, sceneDimLevel, sceneHour, sceneMinute, sceneIndex));

        // Equality means the completed list is reported once, when the response count reaches the
        // expected count.
        if (SceneCursor == ExpectedSceneCount)
        {
            ds(Scenes, StatusOk);
        }
    }
    #endregion

    #region ReadQueueActions Function Overrides
    private void HandleSceneCount(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = (int)message.Data[ConfigValues.oo(1)];
        // A count above this bound ends the read without queueing any midnight or scene requests.
        if (ExpectedSceneCount > ConfigValues.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        actions.Add(delegate ()
        {
            RequestMidnightSettings(node);
        });
        for (int sceneIndex = ConfigValues.oo(1); sceneIndex < ExpectedSceneCount; sceneIndex += ConfigValues.oo(0))
        {
            // A loop-local copy gives each delegate its own index. Capturing sceneIndex directly
            // would let every action see its final value.
            int index = sceneIndex;
            actions.Add(delegate ()
            {
                ReadSceneEntry(index, node);
            });
        }
        // Queued actions run later in list order, with the midnight read first and then each scene
        // slot.
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConfigValues.oo(2), node);
    }
    #endregion
    #endregion
}
