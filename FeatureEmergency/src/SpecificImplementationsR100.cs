/*
 * Three classes read and set a node's emergency level, dimming state and feature state through an
 * ICommunicationManager. MemoryBankReader reads each value as one byte at its own offset in bank
 * ConstantTable.mb(5). Each read passes the reply to a private parse method that forwards the
 * decoded value, while its setters send command entries instead. BankWriteHandler and
 * BankLockWriter inherit those reads and UsedMemoryBanks but override the setters to write the
 * same bank offsets directly, wrapping each write in an unlock and a lock of that bank.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;
using DeviceLayerInterface;

/// <summary>
/// Each setter writes the offset its inherited Request method reads, so a value set here is the one
/// read back: mb(4) for level, mb(6) for dimming, mb(7) for the feature.
/// </summary>
class BankWriteHandler : MemoryBankReader
{
    #region Constructor
    internal BankWriteHandler(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Protected Methods

    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // Convert.ToByte runs before the unlock and throws OverflowException for a level outside 0
        // to 255, for example 300, so such input leaves the bank untouched.
        byte[] emergencyLevelData = new byte[ConstantTable.mb(1)];
        emergencyLevelData[ConstantTable.mb(0)] = Convert.ToByte(emergencyLevel);
        // Unlock, write, lock in this order leaves the bank locked again after every single-byte
        // write.
        UnlockMemoryBank((ushort)ConstantTable.mb(5), node);
        WriteMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(4), emergencyLevelData, node);
        LockMemoryBank((ushort)ConstantTable.mb(5), node);
    }
    protected override void ApplyDimmingState(bool dimmingEnabled, NetworkNode node)
    {
        byte[] enabledData = new byte[ConstantTable.mb(1)];
        // True is stored as mb(1) and false as mb(0), matching the byte the inherited parse
        // methods test for enabled.
        enabledData[ConstantTable.mb(0)] = (byte)(dimmingEnabled ? ConstantTable.mb(1) : ConstantTable.mb(0));
        UnlockMemoryBank((ushort)ConstantTable.mb(5), node);
        WriteMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(6), enabledData, node);
        LockMemoryBank((ushort)ConstantTable.mb(5), node);
    }
    protected override void ApplyFeatureState(bool featureEnabled, NetworkNode node)
    {
        byte[] enabledData = new byte[ConstantTable.mb(1)];
        enabledData[ConstantTable.mb(0)] = (byte)(featureEnabled ? ConstantTable.mb(1) : ConstantTable.mb(0));
        UnlockMemoryBank((ushort)ConstantTable.mb(5), node);
        WriteMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(7), enabledData, node);
        LockMemoryBank((ushort)ConstantTable.mb(5), node);
    }

    #endregion

}

class MemoryBankReader : CommandBankBase
{
    #region Constructor
    internal MemoryBankReader(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// No derived class overrides this, so all three classes report bank mb(5) as their only bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>{ (ushort)ConstantTable.mb(5)}; }
    #endregion

    #region Protected Methods
    protected override void RequestEmergencyLevel(NetworkNode node)
    {
        // Reads a length of mb(1) bytes at offset mb(4), and the reply goes to
        // GetEmergencyLevelMessage.
        ReadMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(4), (byte)ConstantTable.mb(1), GetEmergencyLevelMessage, node);
    }
    protected override void RequestDimmingState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(6), (byte)ConstantTable.mb(1), GetDimmingEnabledMessage, node);
    }
    protected override void RequestEmergencyLevelBank(NetworkNode node)
    {
        // Reads offset mb(7), the slot the derived ApplyFeatureState writes, and routes the reply
        // to GetFeatureEnabledMessage.
        ReadMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(7), (byte)ConstantTable.mb(1), GetFeatureEnabledMessage, node);
    }

    /// <summary>
    /// Sets the level through a command entry at mb(8)/mb(9), with no unlock or lock. The level
    /// goes in byte mb(0) and the bank offset mb(4) in byte mb(1).
    /// </summary>
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        byte[] commandMessage = new byte[ConstantTable.mb(2)];
        commandMessage[ConstantTable.mb(0)] = Convert.ToByte(emergencyLevel);
        commandMessage[ConstantTable.mb(1)] = (byte)ConstantTable.mb(4);
        WriteCommandEntry((ushort)ConstantTable.mb(8), (byte)ConstantTable.mb(9), commandMessage, node, ConstantTable.mb(1) != 0);
    }
    protected override void ApplyDimmingState(bool dimmingEnabled, NetworkNode node)
    {
        byte[] commandMessage = new byte[ConstantTable.mb(1)];
        // Dimming on sends mb(2) and off sends mb(10), a different byte pair from the bank writes
        // in the derived classes.
        commandMessage[ConstantTable.mb(0)] = (byte)(dimmingEnabled ? ConstantTable.mb(2) : ConstantTable.mb(10));

        WriteCommandEntry((ushort)ConstantTable.mb(8), (byte)ConstantTable.mb(9), commandMessage, node, ConstantTable.mb(1) != 0);

    }
    protected override void ApplyFeatureState(bool featureEnabled, NetworkNode node)
    {
        byte[] commandMessage = new byte[ConstantTable.mb(1)];
        // Enabled maps to mb(0) and disabled to mb(1) in this command byte.
        commandMessage[ConstantTable.mb(0)] = (byte)(featureEnabled ? ConstantTable.mb(0) : ConstantTable.mb(1));

        WriteCommandEntry((ushort)ConstantTable.mb(8), (byte)ConstantTable.mb(9), commandMessage, node, ConstantTable.mb(1) != 0);
    }
    #endregion

    #region Private Methods
    private void GetEmergencyLevelMessage(CommunicationMessage message) {
        // Only the first data byte is used, and its unsigned value is taken as the level.
        int emergencyLevel = (int)message.Data[ConstantTable.mb(0)];
        EmergencyLevelRecieved(emergencyLevel);
    }
    private void GetFeatureEnabledMessage(CommunicationMessage message)
    { 
        // Only a byte equal to mb(1) counts as enabled, and any other value decodes as false.
        bool featureEnabled = message.Data[ConstantTable.mb(0)] == ConstantTable.mb(1);
        FeatureEnabledReceived(featureEnabled);
    }
    private void GetDimmingEnabledMessage(CommunicationMessage message)
    {
        bool dimmingEnabled = message.Data[ConstantTable.mb(0)] == ConstantTable.mb(1);
        EmergencyLevelRecieved(dimmingEnabled);
    }
    #endregion
}

class BankLockWriter : MemoryBankReader
{
    #region Constructor
    internal BankLockWriter(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Protected Methods

    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.mb(5), node);
        byte[] emergencyLevelData = new byte[ConstantTable.mb(1)];
        // A plain cast truncates an out-of-range level instead of throwing. In the default
        // unchecked context, 300 becomes 44 and is still written.
        emergencyLevelData[ConstantTable.mb(0)] = (byte)emergencyLevel;
        WriteMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(4), emergencyLevelData, node);
        LockMemoryBank((ushort)ConstantTable.mb(5), node);
    }
    protected override void ApplyDimmingState(bool dimmingEnabled, NetworkNode node)
    {
        // The bank is unlocked before the data is built, so the unlock has already been sent if a
        // later step throws.
        UnlockMemoryBank((ushort)ConstantTable.mb(5), node);
        byte[] enabledData = new byte[ConstantTable.mb(1)];
        enabledData[ConstantTable.mb(0)] = Conversion.ToByte(dimmingEnabled);
        WriteMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(6), enabledData, node);
        LockMemoryBank((ushort)ConstantTable.mb(5), node);
    }
    protected override void ApplyFeatureState(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.mb(5), node);
        byte[] enabledData = new byte[ConstantTable.mb(1)];
        enabledData[ConstantTable.mb(0)] = Conversion.ToByte(featureEnabled);
        WriteMemoryBank((ushort)ConstantTable.mb(5), (byte)ConstantTable.mb(7), enabledData, node);
        LockMemoryBank((ushort)ConstantTable.mb(5), node);
    }

    #endregion

}
