using System;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Emergency feature which sets its state via the common emergency memory bank.
/// </summary>
internal class EmergencyCommands : DeviceMemoryReader
{
    /// <summary>
    /// Initializes the emergency feature.
    /// Delegates construction to the base class.
    /// </summary>
    /// <param name="commManager">Manager through which to send commands.</param>
    internal EmergencyCommands(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Sets the emergency level for the emergency feature for a particular parking device.
    /// The mode is set via the common emergency memory bank
    /// </summary>
    /// <param name="emergencyLevel">Emergency level to set.</param>
    /// <param name="node">Node on which the emergency level should be set.</param>
    protected override void ApplyLevelUpdate(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[1];
        // Convert.ToByte throws for levels outside 0..255 before the bank is unlocked, so a bad
        // level leaves the bank locked and unchanged.
        data[0] = Convert.ToByte(emergencyLevel);

        // The write must fall between unlock and lock. Each setter relocks the bank, so it stays
        // locked between calls.
        UnlockMemoryBank((ushort)DataRowHelper.mb(5), node);
        // The level goes to offset mb(4), the offset ApplyResetState reads back.
        WriteMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(4), data, node);
        LockMemoryBank((ushort)DataRowHelper.mb(5), node);
    }

    /// <summary>
    /// Sets the dimming feature enabled state on a particular parking device. Dimming is set via the common emergency memory bank.
    /// </summary>
    /// <param name="dimmingEnabled">State to set the dimming feature to.</param>
    /// <param name="node">Node on which the dimming feature state should be set.</param>
    protected override void ApplyDimmingUpdate(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // 1 for enabled and 0 for disabled matches the dimming report handler, which treats only 1
        // as enabled.
        data[0] = (dimmingEnabled ? (byte)1 : (byte)0);

        UnlockMemoryBank((ushort)DataRowHelper.mb(5), node);
        // Offset mb(6), the offset ApplyClearState reads back.
        WriteMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(6), data, node);
        LockMemoryBank((ushort)DataRowHelper.mb(5), node);
    }

    /// <summary>
    /// Sets the Level Change Pulse feature enabled state on a particular parking device. Level Change Pulse is set via the common emergency memory bank.
    /// </summary>
    /// <param name="featureEnabled">State to set the feature to.</param>
    /// <param name="node">Node on which the state should be set.</param>
    protected override void ApplyEnabledUpdate(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // 1 for enabled and 0 for disabled. The level change pulse handler treats only 1 as
        // enabled.
        data[0] = (featureEnabled ? (byte)1 : (byte)0);

        UnlockMemoryBank((ushort)DataRowHelper.mb(5), node);
        // Offset mb(7), the offset ApplyRefreshState reads back.
        WriteMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(7), data, node);
        LockMemoryBank((ushort)DataRowHelper.mb(5), node);
    }
}
