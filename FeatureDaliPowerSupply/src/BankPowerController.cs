using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Interface to the Dali PSU for SmartLinx.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
internal class BankPowerController : CommandBase
{
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the BankPowerController class.
    /// </summary>
    /// <param name="commManager">Communication manager to use.</param>
    public BankPowerController(ICommunicationManager commManager)
        : base(commManager)
    {
        // The proxy uses the same communication manager as the base class.
        _commInterfaceProxy = new CommLayer.InterfaceProxy.CommunicationInterfaceProxy(commManager);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Get the memory banks used by this device.
    /// </summary>
    /// <returns>list of memory banks used.</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { PowerGroupDefinition.PowerGroupBank };
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Begin a read for the specified node.
    /// </summary>
    /// <param name="node">Node to read from</param>
    protected override void BeginReadStatus(NetworkNode node)
    {
        // Reads the whole block from BaseAddress. The result comes back through HandleReadResult
        // for this node.
        ReadMemoryBank(
            PowerGroupDefinition.PowerGroupBank,
            PowerGroupDefinition.BaseAddress,
            PowerGroupDefinition.BlockSize,
            HandleReadResult,
            node);
    }

    /// <summary>
    /// Handle the messages that contain the current state of the PSU.
    /// </summary>
    /// <param name="message">Message to handle.</param>
    protected override void OnReadCompleted(CommunicationMessage message)
    {
        // Only the State byte is read. Any value other than PowerOn is reported as off, including
        // values that are neither PowerOn nor PowerOff.
        byte state = message.Data[PowerGroupDefinition.State];
        HandleDaliPowerState(state == PowerGroupDefinition.PowerOn);
    }

    /// <summary>
    /// Set the enabled state of the PSU.
    /// </summary>
    /// <param name="enabled">Enable state</param>
    /// <param name="node">Node having its PSU controlled.</param>
    protected override void SetBankPowerState(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        byte state = enabled ? PowerGroupDefinition.PowerOn : PowerGroupDefinition.PowerOff;
        // The bank has to be unlocked before the write and is locked again straight after, so it
        // is only writable while this method runs.
        UnlockMemoryBank(PowerGroupDefinition.PowerGroupBank, node);
        // The buffer covers the whole block, and every byte except State is left at zero, so the
        // write overwrites the rest of the block with zeros.
        byte[] value = new byte[PowerGroupDefinition.BlockSize];
        value[PowerGroupDefinition.State] = state;
        WriteMemoryBank(
            PowerGroupDefinition.PowerGroupBank,
            PowerGroupDefinition.BaseAddress,
            value,
            node);
        LockMemoryBank(PowerGroupDefinition.PowerGroupBank, node);
    }
    #endregion
}
