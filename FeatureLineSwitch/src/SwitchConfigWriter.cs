using NetworkLayout;
using System;
using Utility;
using CommLayerInterface;
using CommLayer;

/// <summary>
/// Replaces the single command entry with direct memory bank writes, each group wrapped in an
/// unlock and a lock.
/// </summary>
internal class SwitchConfigWriter : FadeFeature
{
    /// <summary>
    /// Adds no state of its own; the base constructor sets up the fade values table.
    /// </summary>
    internal SwitchConfigWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Handles the transmission of the line switch polarity and the current setup for the brightness levels
    /// (dyn. light intensity control for equipped LEDs). 
    /// </summary>
    /// <param name="activeLevel">on level for the line switch in percent</param>
    /// <param name="inactiveLevel">off level for the line switch in percent</param>
    /// <param name="polarity">the line switch output polarity</param>
    /// <param name="node">the node for which the action should be executed</param>
    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        // unlock memory bank
        this.UnlockMemoryBank((ushort)ConstantResolver.oi(9), node);

        // active brightness
        WriteMemoryBank((ushort)ConstantResolver.oi(9),
                        (byte)ConstantResolver.oi(1), Conversion.ToBigEndianByteArray((ushort)activeLevel), node);

        // inactive brightness
        WriteMemoryBank((ushort)ConstantResolver.oi(9),
                        (byte)ConstantResolver.oi(8), Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);

        // polarity
        WriteMemoryBank((ushort)ConstantResolver.oi(9),
                        (byte)ConstantResolver.oi(7), new byte[] { (byte)polarity }, node);

        // lock memory bank
        this.LockMemoryBank((ushort)ConstantResolver.oi(9), node);
    }

    /// <summary>
    /// Handles the transmission of the fade on time, switch off delay time and fade off time for the Line Switch.
    /// </summary>
    /// <param name="fadeOnTime">the fade on time</param>
    /// <param name="switchOffDelayTime">the switch off delay time</param>
    /// <param name="fadeOffTime">the fade off time</param>
    /// <param name="node">the node for which the action should be executed</param>
    protected override void WriteFadeCommand(int fadeOnTime,
                                                       int switchOffDelayTime,
                                                       int fadeOffTime,
                                                       NetworkNode node)
    {
        // unlock memory bank
        UnlockMemoryBank((ushort)ConstantResolver.oi(9), node);

        // fade on time
        this.WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(22),
                new byte[] { (byte)fadeOnTime }, node);

        // switch off delay time
        this.WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(23),
            Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);

        // fade off time
        this.WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(24),
            new byte[] { (byte)fadeOffTime }, node);

        // lock memory bank
        this.LockMemoryBank((ushort)ConstantResolver.oi(9), node);
    }

    /// <summary>
    /// Enables/disables the line switch fade.
    /// </summary>
    /// <param name="enabled">whether the fade is enabled</param>
    /// <param name="node">the node for which the action should be executed</param>
    protected override void WriteEnabledEntry(bool enabled, NetworkNode node)
    {
        // Unlock
        UnlockMemoryBank((ushort)ConstantResolver.oi(9), node);

        // Write fade enable
        WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(25), new byte[] { Conversion.ToByte(enabled) }, node);

        // Lock
        LockMemoryBank((ushort)ConstantResolver.oi(9), node);
    }

    /// <summary>
    /// Retrieves the current fade state information.
    /// </summary>
    /// <param name="node">the node for which the action should be executed</param>
    protected override void ReadEnabledState(NetworkNode node)
    {
        // read info
        ReadMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(25),
            1, ParseEnabledMessage, node);
    }

    /// <summary>
    /// Retrieves the current level information.
    /// </summary>
    /// <param name="node">the node for which the action should be executed</param>
    protected override void ReadLevels(NetworkNode node)
    {
        // read info
        ReadMemoryBank((ushort)ConstantResolver.oi(26), (byte)ConstantResolver.oi(1),
            1, HandleLevelMessage, node);
    }

    /// <summary> Reads back the current fade state. </summary>
    /// <param name="message">the received message from the drop</param>
    protected override void ParseEnabledMessage(CommunicationMessage message)
    {
        // Any nonzero byte reads as enabled.
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    /// <summary> Reads back the current level information. </summary>
    /// <param name="message">the received message from the drop</param>
    protected void HandleLevelMessage(CommunicationMessage message)
    {
        ee(message.Data[0]);
    } 
}
