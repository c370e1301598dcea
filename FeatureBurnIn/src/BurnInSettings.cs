using System;
using System.Collections.Generic;

class BurnInSettings : MemoryBankCommandBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">The board's communication manager</param>
    public BurnInSettings(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Override the UsedMemoryBanks
    /// </summary>
    /// <returns>UsedMemoryBanks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            0x0227
        };
    }

    /// <summary>
    /// Reads the feature flag.
    /// </summary>
    /// <param name="node">Network node where the feature is being read from.</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void RequestFeatureFlag(NetworkLayout.NetworkNode node)
    {
        // All reads use bank 0x0227, which must stay listed in UsedMemoryBanks. Offset 0x05 holds
        // the flag, 0x02 holds the level and 0x0a holds the remaining time.
        ReadMemoryBank(0x0227, 0x05, 1, ReadFeatureFlagCompletion, node);
    }

    /// <summary>
    /// Reads the burn-in level.
    /// </summary>
    /// <param name="node">Network node where the feature is being read from.</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void RequestBurnInLevel(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(0x0227, 0x02, 1, ReadBurnInLevelCompletion, node);
    }

    /// <summary>
    /// Reads the burn-in time remaining.
    /// </summary>
    /// <param name="node">Network node where the burn-in time remaining is being read from.</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void DoReadBurnInTimeRemaining(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(0x0227, 0x0a, 3, ReadBurnInTimeRemainingCompletion, node);
    }

    /// <summary>
    /// Helper method for invoking a get event.
    /// </summary>
    /// <param name="node">Network node where the feature flag is defined</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void DoInvokeFeatureFlagGetEvent(NetworkLayout.NetworkNode node)
    {
        // Skips the bank read and raises the get event locally with false.
        ReadFeatureFlagCompletion();
    }

    /// <summary>
    /// Helper method for invoking a get event.
    /// </summary>
    /// <param name="node">Network node where the burn-in level is defined</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void ApplyBurnInFlagOnNode(NetworkLayout.NetworkNode node)
    {
        // Raises the burn-in level get event with false rather than applying anything to the node.
        ReadBurnInLevelCompletion();
    }

    /// <summary>
    /// Helper method for invoking a set event of the burn-in level
    /// </summary>
    /// <param name="burnInLevel">The burn-in level</param>
    /// <param name="node">Network node where the burn-in level is defined</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void WriteBurnInLevel(Int32 burnInLevel, NetworkLayout.NetworkNode node)
    {
        byte[] sendData = new byte[3];

        // Byte 1 carries 0x05, which the level write sends alongside the level value in byte 0.
        sendData[1] = 0x05;
        // Convert.ToByte throws OverflowException for levels outside 0 to 255 rather than
        // truncating them. Byte 2 stays 0.
        sendData[0] = Convert.ToByte(burnInLevel);

        // Level, time, feature flag and the two single-byte commands all go to the same command
        // entry, 0x04d3 with 0x0c. The board tells them apart only by payload length and contents.
        WriteCommandEntry(0x04d3, 0x0c, sendData, node, true);
    }

    /// <summary>
    /// Helper method for invoking a set event of the burn-in length of time
    /// </summary>
    /// <param name="burnInTime">The burn-in length of time</param>
    /// <param name="node">Network node where the burn-in time is defined</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void WriteBurnInTime(Int32 burnInTime, NetworkLayout.NetworkNode node)
    {
        byte[] sendData = new byte[4];

        sendData[3] = 0x00;
        // Splits the total into minutes and seconds, e.g. 125 gives Data[0]=2 and Data[1]=5.
        // Convert.ToByte throws OverflowException when the minutes exceed 255, which is any value
        // of 15360 or more. It also throws when a negative input makes either part negative.
        sendData[1] = Convert.ToByte(burnInTime % 60);
        sendData[0] = Convert.ToByte(burnInTime / 60);

        WriteCommandEntry(0x04d3, 0x0c, sendData, node, true);
    }

    /// <summary>
    /// Helper method for invoking get and set events of the feature status
    /// </summary>
    /// <param name="featureEnabled">Feature status</param>
    /// <param name="node">Network node where the feature burn-in is being set</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void WriteFeatureFlag(Boolean featureEnabled, NetworkLayout.NetworkNode node)
    {
        byte[] dataGM = new byte[1];
        // 0x03 turns the feature on and 0x04 turns it off. These are one-byte commands on the
        // shared entry and are not written to the flag's memory bank location.
        dataGM[0] = featureEnabled ? (byte)0x03 : (byte)0x04;
        WriteCommandEntry(0x04d3, 0x0c, dataGM, node, true);
    }

    /// <summary>
    /// Helper method for invoking a set event.
    /// </summary>
    /// <param name="value">The value that was defined by the user trough the UI</param>
    /// <param name="node">Network node where the burn-in is being set</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void WriteDisplayEnabled(Boolean value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[1];

        // The value parameter is ignored, so this always sends the same 0x02 command whether the
        // UI value is true or false.
        data[0] = 0x02;

        WriteCommandEntry(0x04d3, 0x0c, data, node, true);
    }

    /// <summary>
    /// Helper method for invoking a set event.
    /// </summary>
    /// <param name="value">The value that was defined by the user trough the UI</param>
    /// <param name="node">Network node where the burn-in is being set</param>
    /// <remarks>Overridden by different boards</remarks>
    protected override void DoInvokeBlueLightGetSetEvent(Boolean value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[1];

        // The value parameter is ignored, so this always sends the same 0x01 command.
        data[0] = 0x01;

        WriteCommandEntry(0x04d3, 0x0c, data, node, true);
    }

    /// <summary>
    /// Handles the read result of the feature flag.
    /// </summary>
    /// <param name="message">Message holding the result</param>
    private void ReadFeatureFlagCompletion(CommLayerInterface.CommunicationMessage message)
    {
        byte status = message.Data[0];
        // Only 0x01 counts as enabled, and any other byte reads as disabled.
        OnValueRead(status == 0x01);
    }

    /// <summary>
    /// Handles the read result of the burn-in level.
    /// </summary>
    /// <param name="message">Message holding the result</param>
    private void ReadBurnInLevelCompletion(CommLayerInterface.CommunicationMessage message)
    {
        byte status = message.Data[0];
        OnValueRead(status);
    }

    /// <summary>
    /// Handles the read result of the burn-in time remaining.
    /// </summary>
    /// <param name="message">Message holding the result</param>
    private void ReadBurnInTimeRemainingCompletion(CommLayerInterface.CommunicationMessage message)
    {
        // Combines two bytes as minutes and seconds, e.g. Data[0]=2, Data[1]=5 gives 125; this is
        // the reverse of the split in WriteBurnInTime. The read asks for 3 bytes, but only the
        // first two are used here.
        Int32 results = (message.Data[0] * 60) + message.Data[1];
        OnValueRead(results);
    }

    /// <summary>
    /// Helper method for handling get event completion
    /// </summary>
    private void ReadFeatureFlagCompletion()
    {
        DoFeatureFlagGetEvent(false);
    }

    /// <summary>
    /// Helper method for handling get event completion
    /// </summary>
    private void ReadBurnInLevelCompletion()
    {
        DoBurnInLevelGetEvent(false);
    }
}
