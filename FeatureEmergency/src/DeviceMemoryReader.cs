using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Emergency feature which reads its state from the common emergency memory bank and sets it via runtime commands.
/// </summary>
internal class DeviceMemoryReader : EmergencyFeatureScript
{
    /// <summary>
    /// Initializes the emergency feature.
    /// Delegates construction to the base class.
    /// </summary>
    /// <param name="commManager">Manager through which to send commands.</param>
    internal DeviceMemoryReader(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns a list of Memory Banks which are used in this class.
    /// </summary>
    /// <returns>A list of memory banks which are used in this class.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // The caller gets only the one bank that every read below and every write in the derived
        // classes use.
        List<ushort> usedMemoryBanks = new List<ushort>();

        usedMemoryBanks.Add((ushort)DataRowHelper.mb(5));

        return usedMemoryBanks;
    }

    /// <summary>
    /// Issues a command to the parking device to read the emergency mode state.
    /// </summary>
    /// <param name="node">Node on which the read command will be executed.</param>
    protected override void ApplyResetState(NetworkNode node)
    {
        // Reads one byte at offset mb(4) of bank mb(5). HandleModeStateReport receives the reply
        // and uses only its first byte.
        ReadMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(4), 1, HandleModeStateReport, node);
    }

    /// <summary>
    /// Issues a command to the parking device to read the dimming feature state.
    /// </summary>
    /// <param name="node">Node on which the read command will be executed.</param>
    protected override void ApplyClearState(NetworkNode node)
    {
        // The same bank, read one byte at offset mb(6). The reply goes to
        // HandleDimmingEnabledReport.
        ReadMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(6), 1, HandleDimmingEnabledReport, node);
    }

    /// <summary>
    /// Issues a command to the parking device to read the level change pulse state.
    /// </summary>
    /// <param name="node">Node on which the read command will be executed.</param>
    protected override void ApplyRefreshState(NetworkNode node)
    {
        // The same bank, read one byte at offset mb(7). The reply goes to
        // HandleLevelChangePulseReport.
        ReadMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(7), 1, HandleLevelChangePulseReport, node);
    }

    /// <summary>
    /// Sets the emergency level for the emergency feature for a particular parking device.
    /// The mode state is set through a runtime command.
    /// </summary>
    /// <param name="emergencyLevel">Emergency level to set.</param>
    /// <param name="node">Node on which the emergency level should be set.</param>
    protected override void ApplyLevelUpdate(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[2];
        // Convert.ToByte throws OverflowException for levels outside 0..255, so such a level is
        // never sent.
        data[0] = Convert.ToByte(emergencyLevel);
        // The second byte is the offset of the level inside bank mb(5), the same offset the read
        // in ApplyResetState uses.
        data[1] = (byte)DataRowHelper.mb(4);

        // All three runtime setters send the same command (mb(8), mb(9)). Only the payload tells
        // them apart: two bytes here, one byte in the others.
        WriteCommandEntry((ushort)DataRowHelper.mb(8), (byte)DataRowHelper.mb(9), data, node, true);
    }

    /// <summary>
    /// Sets the dimming feature enabled state on a particular parking device. Dimming is set via a runtime command.
    /// </summary>
    /// <param name="dimmingEnabled">State to set the dimming feature to.</param>
    /// <param name="node">Node on which the dimming feature state should be set.</param>
    protected override void ApplyDimmingUpdate(bool dimmingEnabled, NetworkNode node)
    {
        // A single payload byte: 2 when enabling, mb(10) when disabling.
        byte[] data = new byte[1] { (dimmingEnabled ? (byte)2 : (byte)DataRowHelper.mb(10)) };

        WriteCommandEntry((ushort)DataRowHelper.mb(8), (byte)DataRowHelper.mb(9), data, node, true);
    }

    /// <summary>
    /// Sets the Level Change Pulse feature enabled state on a particular parking device. Level Change Pulse is set via a runtime command.
    /// </summary>
    /// <param name="featureEnabled">State to set the feature to.</param>
    /// <param name="node">Node on which the state should be set.</param>
    protected override void ApplyEnabledUpdate(bool featureEnabled, NetworkNode node)
    {
        // This payload uses 0 for enabled and 1 for disabled.
        byte[] data = new byte[1] { (featureEnabled ? (byte)0 : (byte)1) };

        // The same command as the level and dimming setters, told apart only by this one-byte
        // value.
        WriteCommandEntry((ushort)DataRowHelper.mb(8), (byte)DataRowHelper.mb(9), data, node, true);
    }

    /// <summary>
    /// Handler for the mode state report. Calls the <see cref="EmergencyFeatureScript.AddLevelRow(int)"/> method with the level read from the report message.
    /// </summary>
    /// <param name="message">Report message from the parking device.</param>
    private void HandleModeStateReport(CommunicationMessage message)
    {
        // Only the first byte is used, since each read asks for a length of 1.
        byte data = message.Data[0];

        AddLevelRow(data);
    }

    /// <summary>
    /// Handler for the dimming enabled feature report. Calls the <see cref="EmergencyFeatureScript.AddDimmingRow(bool)"/> method with a boolean representing if dimming is enable or not.
    /// </summary>
    /// <param name="message">Report message from the parking device.</param>
    private void HandleDimmingEnabledReport(CommunicationMessage message)
    {
        // Any value other than 1, including 0 and out-of-range bytes, is reported as disabled.
        byte data = message.Data[0];

        // Put the report byte into a boolean (true if the byte read is 1, false otherwise)
        AddDimmingRow(data == 1);
    }

    /// <summary>
    /// Handler for the level change pulse report. Calls the <see cref="EmergencyFeatureScript.AddEnabledRow(bool)"/> method with a boolean representing if the level change pulse is enabled or not.
    /// </summary>
    /// <param name="message">Report message from the parking device.</param>
    private void HandleLevelChangePulseReport(CommunicationMessage message)
    {
        // Any value other than 1 is reported as disabled.
        byte data = message.Data[0];

        // Put the report byte into a boolean (true if the byte read is 1, false otherwise)
        AddEnabledRow(data == 1);
    }
}
