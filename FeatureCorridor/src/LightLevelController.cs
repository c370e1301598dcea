using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;

/// <summary>
/// Represents the light level and timing settings of the corridor mode feature.
/// </summary>
internal class LightLevelController : CorridorModeScript
{

    /// <summary>
    /// The read addresses index one-byte settings in FEATURE_MB, while writes go as command entries
    /// to CONTROLS_CMD_MB, so a read and a write of the same setting use different numbers (fade
    /// time reads address 6 but writes selector 2).
    /// </summary>
    private const ushort FEATURE_MB = 0x6406; // Feature memory bank
    private const byte NORMAL_LEVEL_ADDR = 4; // Normal level setpoint in CORRIDOR mode
    private const byte BACKGROUND_LEVEL_ADDR = 5; // Background level setpoint in CORRIDOR mode
    private const byte FADE_TIME_ADDR = 6; // Fade time
    private const byte PROLONG_TIME_ADDR = 7; // Prolong time
    private const byte ACTIVATION_TIME_ADDR = 8; // Activation time
    private const byte NORMAL_LVL_CMD = 0; // Command to write normal level
    private const byte BACKGROUND_LVL_CMD = 1; // Command to write background level
    private const byte FADE_TIME_CMD = 2; // Command to write fade time
    private const byte PROLONG_TIME_CMD = 3; // Command to write prolong time
    private const byte ACTIVATION_TIME_CMD = 4; // Command to write activation time
    private const ushort CONTROLS_CMD_MB = 0x6402; // Controls command memory bank
    private const byte VALUES_CMD = 0x6b; // Command to write values

    /// <summary>
    /// Initializes a new instance of the <see cref="LightLevelController"/> class.
    /// Initializes a new instance of feature.
    /// </summary>
    /// <param name="commManager">Communication manager used to send the messages to the devices.</param>
    public LightLevelController(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Gets the used memory banks.
    /// Gets the memory banks used by the feature.
    /// </summary>
    /// <returns>Memory banks used by the feature.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only the feature bank is listed; the controls bank is only written through command
        // entries, not read.
        return new List<ushort>()
        {
            FEATURE_MB,
        };
    }
    /// <summary>
    /// Each Apply method only starts an asynchronous one-byte read; the value reaches FeatureData
    /// later through the matching Received callback.
    /// </summary>
    protected override void ApplyNormalLevel(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, NORMAL_LEVEL_ADDR, 1, ReceivedNormalLevelMemoryBank, node);
    }

    protected override void ApplyProlongTime(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, PROLONG_TIME_ADDR, 1, ReceivedProlongTimeMemoryBank, node);
    }

    protected override void ApplyActivationTime(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ACTIVATION_TIME_ADDR, 1, ReceivedActivationTimeMemoryBank, node);
    }

    protected override void ApplyFadeTime(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, FADE_TIME_ADDR, 1, ReceivedFadeTimeMemoryBank, node);
    }

    protected override void ApplyBackgroundLevel(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, BACKGROUND_LEVEL_ADDR, 1, ReceivedBackgroundLevelMemoryBank, node);
    }

    protected override void ApplyNormalLevelValue(int normalLevel, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException for values outside 0..255, so an out-of-range
        // level fails here before anything is sent; the same holds for every Apply...Value method.
        byte[] payload = new byte[2];
        payload[0] = System.Convert.ToByte(normalLevel);
        // The second payload byte selects which setting the VALUES_CMD entry writes; the first
        // byte is the new value. Level 50 gives payload {50, 0}.
        payload[1] = NORMAL_LVL_CMD;
        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, payload, node, true);
    }

    protected override void ApplyBackgroundLevelValue(int backgroundLevel, NetworkNode node)
    {
        byte[] payload = new byte[2];
        payload[0] = System.Convert.ToByte(backgroundLevel);
        payload[1] = BACKGROUND_LVL_CMD;
        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, payload, node, true);
    }

    protected override void ApplyFadeTimeValue(int fadeTime, NetworkNode node)
    {
        byte[] payload = new byte[2];
        payload[0] = System.Convert.ToByte(fadeTime);
        payload[1] = FADE_TIME_CMD;
        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, payload, node, true);
    }

    protected override void ApplyProlongTimeValue(int prolongTime, NetworkNode node)
    {
        byte[] payload = new byte[2];
        payload[0] = System.Convert.ToByte(prolongTime);
        payload[1] = PROLONG_TIME_CMD;
        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, payload, node, true);
    }

    protected override void ApplyActivationTimeValue(int activationTime, NetworkNode node)
    {
        byte[] payload = new byte[2];
        payload[0] = System.Convert.ToByte(activationTime);
        payload[1] = ACTIVATION_TIME_CMD;
        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, payload, node, true);
    }

    /// <summary>
    /// Only the first data byte is used, matching the length of 1 requested in the read; the byte
    /// becomes an int in 0..255.
    /// </summary>
    private void ReceivedNormalLevelMemoryBank(CommunicationMessage message)
    {
        int normalLevel = message.Data[0];
        AddNormalLevelRow(normalLevel);
    }

    private void ReceivedBackgroundLevelMemoryBank(CommunicationMessage message)
    {
        int backgroundLevel = message.Data[0];
        AddBackgroundLevelRow(backgroundLevel);
    }

    private void ReceivedFadeTimeMemoryBank(CommunicationMessage message)
    {
        int fadeTime = message.Data[0];
        AddFadeTimeRow(fadeTime);
    }

    private void ReceivedProlongTimeMemoryBank(CommunicationMessage message)
    {
        int prolongTime = message.Data[0];
        AddProlongTimeRow(prolongTime);
    }

    private void ReceivedActivationTimeMemoryBank(CommunicationMessage message)
    {
        int activationTime = message.Data[0];
        AddActivationTimeRow(activationTime);
    }

}
