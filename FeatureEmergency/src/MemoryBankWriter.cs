using CommLayer;
using NetworkLayout;
using Utility;

/// <summary>
/// Emergency feature which sets its state by writing single bytes into the emergency memory bank.
/// </summary>
internal class MemoryBankWriter : DeviceMemoryReader
{
    /// <summary>
    /// Initializes the emergency feature.
    /// Delegates construction to the base class.
    /// </summary>
    /// <param name="commManager">Manager through which to send commands.</param>
    internal MemoryBankWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Sets the emergency level for the emergency feature for a particular parking device.
    /// The mode state is set via the emergency memory bank.
    /// </summary>
    /// <param name="emergencyLevel">Emergency level to set.</param>
    /// <param name="node">Node on which the emergency level should be set.</param>
    protected override void ApplyLevelUpdate(int emergencyLevel, NetworkNode node)
    {
        // The bank is unlocked, written, then locked again, so it is left locked after each
        // setter.
        UnlockMemoryBank((ushort)DataRowHelper.mb(5), node);
        // In an unchecked context the cast keeps only the low byte, so a level of 257 would be
        // written as 1 rather than throwing.
        WriteMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(4), new byte[1] { (byte)emergencyLevel }, node);
        LockMemoryBank((ushort)DataRowHelper.mb(5), node);
    }

    /// <summary>
    /// Sets the dimming feature enabled state on a particular parking device. Dimming is set via the emergency memory bank.
    /// </summary>
    /// <param name="dimmingEnabled">State to set the dimming feature to.</param>
    /// <param name="node">Node on which the dimming feature state should be set.</param>
    protected override void ApplyDimmingUpdate(bool dimmingEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)DataRowHelper.mb(5), node);
        // Offset mb(6), the offset ApplyClearState reads. The byte comes from Conversion.ToByte.
        WriteMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(6), new byte[1] { Conversion.ToByte(dimmingEnabled) }, node);
        LockMemoryBank((ushort)DataRowHelper.mb(5), node);
    }

    /// <summary>
    /// Sets the Level Change Pulse feature enabled state on a particular parking device. Level Change Pulse is set via the emergency memory bank.
    /// </summary>
    /// <param name="featureEnabled">State to set the feature to.</param>
    /// <param name="node">Node on which the state should be set.</param>
    protected override void ApplyEnabledUpdate(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)DataRowHelper.mb(5), node);
        // Offset mb(7), the offset ApplyRefreshState reads. The report handler counts only a byte
        // of 1 as enabled.
        WriteMemoryBank((ushort)DataRowHelper.mb(5), (byte)DataRowHelper.mb(7), new byte[1] { Conversion.ToByte(featureEnabled) }, node);
        LockMemoryBank((ushort)DataRowHelper.mb(5), node);
    }
}
