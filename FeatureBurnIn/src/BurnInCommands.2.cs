using System;
using System.Collections.Generic;
using Utility.LocalizationUtility;
using FeatureGenericsInterface.Features;
using FeatureGenericsInterface.Measurements;
using Utility.GeneralUtility;
using DynamicMemoryBank.Utilities;


using DynamicCommandBank.Utilities;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Feature Burn In 
/// </summary>
internal class BurnInCommands : FeatureBurnInTemplate
{
    /// <summary>
    /// Constructor of BurnIn
    /// </summary>
    /// <param name="commManager">Comm manager</param>
    public BurnInCommands(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Gets all memory banks that are used by this feature.
    /// </summary>        
    /// <returns>All used memory banks</returns>        
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)OperationMemoryBanks.BURN_IN_MEMORY_BANK };
    }

    /// <summary>
    /// Initiates the read of the participation flag
    /// </summary>
    /// <param name="node">Node whos participation to find</param>
    protected override void ReadFlagStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)OperationMemoryBanks.BURN_IN_MEMORY_BANK, (byte)BurnInConstants.PARTICIPATION_ENTRY, (byte)BurnInConstants.TimeLength, Callback__GetParticipation, node);
    }
    /// <summary>
    /// Initiates the read of the level duration
    /// </summary>
    /// <param name="node">Node whos level duration to find</param>
    protected override void ReadValueStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)OperationMemoryBanks.BURN_IN_MEMORY_BANK, (byte)BurnInConstants.LEVEL_ENTRY, (byte)BurnInConstants.TimeLength, Callback__GetDurationLevel, node);
    }
    /// <summary>
    /// Initiates the read of the total duration
    /// </summary>
    /// <param name="node">Node whos total duration to find</param>
    protected override void _GetDurationTotal(NetworkNode node)
    {
        ReadMemoryBank((ushort)OperationMemoryBanks.BURN_IN_MEMORY_BANK, (byte)BurnInConstants.DURATION_ENTRY, (byte)BurnInConstants.DurationLength, Callback__GetDurationTotal, node);
    }
    /// <summary>
    /// Initiate the read of the total duration left
    /// </summary>
    /// <param name="node">Node whos total duration left to find</param>
    protected override void _GetDurationTotalLeft(NetworkNode node)
    {
        // Nothing is read from the node. The remaining total time is always reported as
        // unavailable.
        ReportDurationTotalLeft();
    }
    /// <summary>
    /// Initiate the read of the duration left for the level
    /// </summary>
    /// <param name="node">Node whos level duration left to find</param>
    protected override void RefreshValueStatus(NetworkNode node)
    {
        // Nothing is read from the node. The remaining level time is always reported as
        // unavailable.
        ReportDurationLevelLeft();
    }

    /// <summary>
    /// Sets the level duration
    /// </summary>
    /// <param name="burnInLevel">Burn in level</param>
    /// <param name="node">Node to send to</param>
    protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
    {
        /// Entry is the node address then the level
        byte[] entry = new byte[(byte)BurnInConstants.TimeLength];

        // Convert.ToByte throws OverflowException unless burnInLevel is between 0 and 255.
        entry[(byte)BurnInConstants.ADDRESS_OFFSET] = Convert.ToByte(burnInLevel);
        entry[(byte)BurnInConstants.LEVEL_OFFSET] = (byte)BurnInConstants.LEVEL_ENTRY;

        // Every write in this class goes to WRITE_ENTRY of the same command bank.
        WriteCommandEntry((ushort)BurnInCommandBanks.BURN_IN_COMMAND_BANK, (byte)BurnInConstants.WRITE_ENTRY, entry, node, true);
    }

    /// <summary>
    /// Sets the total duration
    /// </summary>
    /// <param name="burnInTime">Duration time in seconds</param>
    /// <param name="node">Node to send to</param>
    protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
    {
        /// Entry is the node address then the minutes and then seconds of the duration
        byte[] entry = new byte[(byte)BurnInConstants.DurationLength];
        entry[(byte)BurnInConstants.ADDRESS_OFFSET] = (byte)BurnInConstants.DURATION_ENTRY;
        // Convert.ToByte throws OverflowException outside 0 to 255, so burnInTime must be
        // non-negative and its minute part must fit in a byte. If SecondsToMinutes is 60, 150
        // seconds becomes 2 minutes and 30 seconds.
        entry[(byte)DurationOffset.SECOND_OFFSET] = Convert.ToByte(burnInTime % (byte)BurnInConstants.SecondsToMinutes);
        entry[(byte)DurationOffset.MINUTE_OFFSET] = Convert.ToByte(burnInTime / (byte)BurnInConstants.SecondsToMinutes);

        WriteCommandEntry((ushort)BurnInCommandBanks.BURN_IN_COMMAND_BANK, (byte)BurnInConstants.WRITE_ENTRY, entry, node, true);
    }

    /// <summary>
    /// Sets the participation 
    /// </summary>
    /// <param name="featureEnabled">Participation value</param>
    /// <param name="node">Node to send to</param>
    protected override void WriteFeatureFlag(bool featureEnabled, NetworkNode node)
    {
        byte[] entry = new byte[(byte)BurnInConstants.ParticipationLength];
        // Only the first byte of the entry is set. Any other bytes stay zero.
        entry[(byte)BurnInConstants.ADDRESS_OFFSET] = Convert.ToByte((featureEnabled) ? (byte)BurnInConstants.PARTICIPATION_ENABLED_VALUE : (byte)BurnInConstants.PARTICIPATION_DISABLED_VALUE);

        WriteCommandEntry((ushort)BurnInCommandBanks.BURN_IN_COMMAND_BANK, (byte)BurnInConstants.WRITE_ENTRY, entry, node, true);
    }
    /// <summary>
    /// Shorts the burn in test
    /// </summary>
    /// <param name="value">Value to set it to</param>
    /// <param name="node">Node to send to</param>
    protected override void WriteDisplayValue(bool value, NetworkNode node)
    {                                   
        // The value argument is never used. This always writes participation as disabled.
        WriteFeatureFlag(false, node);
    }
    /// <summary>
    /// Sets the burn in test for a single level
    /// </summary>
    /// <param name="value">Value to set it to</param>
    /// <param name="node">Node to send to</param>
    protected override void _SetSingleLevelBurn(bool value, NetworkNode node)
    {
        byte[] entry = new byte[(byte)BurnInConstants.ParticipationLength];
        // This uses the participation entry layout, and the value argument is never used.
        entry[(byte)BurnInConstants.ADDRESS_OFFSET] = (byte)BurnInConstants.SINGLE_LEVEL_TRAINING_VALUE;

        WriteCommandEntry((ushort)BurnInCommandBanks.BURN_IN_COMMAND_BANK, (byte)BurnInConstants.WRITE_ENTRY, entry, node, true);
    }

    /// <summary>
    /// Handles the read participation flag
    /// </summary>
    /// <param name="message">Received message</param>
    private void Callback__GetParticipation(CommunicationMessage message)
    {
        byte participation = message.Data[0];
        // Only a byte of exactly 1 counts as participating. Any other byte reports false.
        _OnGetParticipation(participation == 1);
    }

    /// <summary>
    /// Handles the read level duration
    /// </summary>
    /// <param name="message">Received message</param>
    private void Callback__GetDurationLevel(CommunicationMessage message)
    {
        // Only the first byte of the read entry is used as the level duration.
        byte durationLevel = message.Data[0];
        _OnGetDurationLevel(durationLevel);
    }

    /// <summary>
    /// Handles the read total duration, stored as minutes then seconds
    /// </summary>
    /// <param name="message">Received message</param>
    private void Callback__GetDurationTotal(CommunicationMessage message)
    {
        // This reverses the split done in WriteBurnInTime: the first byte holds minutes and the
        // second holds seconds. If SecondsToMinutes is 60, bytes 2 and 30 give 150 seconds.
        int durationTotal = (byte)BurnInConstants.SecondsToMinutes * message.Data[0] + message.Data[1];
        _OnGetDurationTotal(durationTotal);
    }

    /// <summary>
    /// Reports the total duration left
    /// </summary>
    private void ReportDurationTotalLeft()
    {
        _OnGetDurationTotalLeft(false);
    }

    /// <summary>
    /// Reports the duration left for the level
    /// </summary>
    private void ReportDurationLevelLeft()
    {
        _OnGetDurationLevelLeft(false);
    }
}
