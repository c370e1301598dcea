/*
 * Implements a burn-in feature node on top of CommandNodeBase. Each read override asks for bytes
 * from the burn-in memory bank and passes the reply to a private handler, which converts it and
 * calls a base-class handler overload. Each write override builds a small zero-filled byte array
 * and sends it with WriteCommandEntry to the write bank under one shared command code. Two
 * overrides skip the device and report false straight away.
 */
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

class BurnInCommand : CommandNodeBase
{
    public BurnInCommand(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Builds a new list on each call, holding only the burn-in bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> memoryBanksUsed = new List<ushort>();
        memoryBanksUsed.Add(ParkingMode.BurnIn.AsUShort());
        return memoryBanksUsed;
    }

    // Reading

    protected override void RequestFlagStatus(NetworkNode node)
    {
        ReadMemoryBank(ParkingMode.BurnIn.AsUShort(), Commands.Read.BurnIn.Level, 1, HandleBurnInLevel, node);
    }

    protected override void RequestValueStatus(NetworkNode node)
    {
        ReadMemoryBank(ParkingMode.BurnIn.AsUShort(), Commands.Read.BurnIn.TimeLSB, 1, HandleBurnInTime, node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads three bytes from the control address, but the handler uses only the two time bytes
        // of the reply.
        ReadMemoryBank(ParkingMode.BurnIn.AsUShort(), Commands.Read.BurnIn.Control, 3, HandleBurnInControl, node);
    }

    protected override void ReadAutoLevelSetting(NetworkNode node)
    {
        // No device read happens here; the setting is always reported as false.
        HandleAutoLevelSetting();
    }

    protected override void ApplyValueStatus(NetworkNode node)
    {
        HandleCurrentBurnInLevel();
    }

    // Writing

    protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
    {
        byte[] data = new byte[3];

        // Slot 1 holds the level's read code and the level goes at BurnInLevelOffset.
        // Convert.ToByte throws OverflowException for levels outside 0 to 255.
        data[1] = (byte)Commands.Read.BurnIn.Level;
        data[Commands.Write.BurnIn.BurnInLevelOffset] = Convert.ToByte(burnInLevel);

        WriteCommandEntry(ParkingMode.Write.AsUShort(), Commands.Write.Command, data, node);

    }

    protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
    {
        byte[] data = new byte[Commands.Write.BurnIn.BytesToWrite];

        // Splits the time into a high and a low byte: 300 gives MSB 1 and LSB 44. Negative times,
        // or times of 65536 or more, make Convert.ToByte throw.
        data[Commands.Write.BurnIn.BurnInTimeMSBOffset] = Convert.ToByte(burnInTime / 256);
        data[Commands.Write.BurnIn.BurnInTimeLSBOffset] = Convert.ToByte(burnInTime % 256);
        data[Commands.Write.BurnIn.BurnInControlOffset] = 0;

        WriteCommandEntry(ParkingMode.Write.AsUShort(), Commands.Write.Command, data, node);
    }

    protected override void WriteFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[Commands.Write.Enabled.BytesToWrite];

        data[Commands.Write.Enabled.EnabledOffset] = (byte)(featureEnabled ? Commands.Write.Enabled.Enabled : Commands.Write.Enabled.Disabled);

        WriteCommandEntry(ParkingMode.Write.AsUShort(), Commands.Write.Command, data, node);
    }

    protected override void WriteFlagState(bool value, NetworkNode node)
    {
        byte[] data = new byte[Commands.Write.BurnIn.AutoBurnInLevelBytesToWrite];

        // Writes the fixed value 2 at the auto-level offset; every other byte stays zero.
        data[Commands.Write.BurnIn.AutoBurnInLevelOffset] = 2;

        WriteCommandEntry(ParkingMode.Write.AsUShort(), Commands.Write.Command, data, node);

        
    }

    protected override void WriteCurrentBurnInLevel(bool value, NetworkNode node)
    {
        byte[] data = new byte[Commands.Write.BurnIn.CurrentBurnInLevelBytesToWrite];

        // Writes the fixed value 1 at the current-level offset.
        data[Commands.Write.BurnIn.CurrentBurnInLevelOffset] = 1;

        WriteCommandEntry(ParkingMode.Write.AsUShort(), Commands.Write.Command, data, node);

    }


    private void HandleBurnInLevel(CommunicationMessage message)
    {
        byte burnInLevel = message.Data[Commands.Read.BurnInLevelDataByteOffset];
        // Only a byte value of 1 counts as true; any other value gives false.
        HandleBurnInLevel(burnInLevel == 1);
    }

    private void HandleBurnInTime(CommunicationMessage message)
    {
        // Passes the single time byte on unchanged, so this path yields only 0 to 255.
        byte burnInTime = message.Data[Commands.Read.BurnInTimeDataByteOffset];
        HandleBurnInTime(burnInTime);
    }

    private void HandleBurnInControl(CommunicationMessage message)
    {
        // This isn't expanded, as we have no use for the data at present
        int burnInTime = (256 * message.Data[Commands.Read.BurnInControlTimeMSBDataByteOffset]) + message.Data[Commands.Read.BurnInControlTimeLSBDataByteOffset];

        // Joins the two bytes high-first: MSB 1 and LSB 44 give 300, up to 65535.
        HandleBurnInTime(burnInTime);
    }


    private void HandleAutoLevelSetting()
    {
        HandleAutoLevelSetting(false);
    }

    private void HandleCurrentBurnInLevel()
    {
        HandleCurrentBurnInLevel(false);
    }

}
