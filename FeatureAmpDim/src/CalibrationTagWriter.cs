using System;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// This class writes and reads the amp dim settings in the device memory bank
/// </summary>
internal class CalibrationTagWriter : TagMemoryAccessor
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CalibrationTagWriter"/> class
    /// </summary>
    /// <param name="commManager">Instance of Communication Manager</param>
    internal CalibrationTagWriter(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// This function is used to write the voltage range and the levels
    /// </summary>
    /// <param name="startVoltage">start voltage</param>
    /// <param name="stopVoltage">stop voltage</param>
    /// <param name="startlevel">start level</param>
    /// <param name="stopLevel">stop level</param>
    /// <param name="node">network node</param>
    protected override void WriteVoltageRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        int startLevel = startlevel * TagMemoryMap.mr(6);
        int stopLevelValue = stopLevel * TagMemoryMap.mr(6);

        // Unlock the bank
        base.UnlockMemoryBank((ushort)TagMemoryMap.mr(15), node);

        // Write start voltage
        base.WriteMemoryBank((ushort)TagMemoryMap.mr(15), (byte)TagMemoryMap.mr(2), Utility.Conversion.ToBigEndianByteArray((ushort)startVoltage), node);

        // Write stop voltage
        base.WriteMemoryBank((ushort)TagMemoryMap.mr(15), (byte)TagMemoryMap.mr(12), Utility.Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);

        // Write start level
        base.WriteMemoryBank((ushort)TagMemoryMap.mr(15), (byte)TagMemoryMap.mr(14), Utility.Conversion.ToBigEndianByteArray((ushort)startLevel), node);

        // Write stop level
        base.WriteMemoryBank((ushort)TagMemoryMap.mr(15), (byte)TagMemoryMap.mr(25), Utility.Conversion.ToBigEndianByteArray((ushort)stopLevelValue), node);

        // Lock the bank
        base.LockMemoryBank((ushort)TagMemoryMap.mr(15), node);
    }

    /// <summary>
    /// This function is used to enable/disable amp remapping.
    /// </summary>
    /// <param name="enabled">value indicating whether it is enabled/disabled</param>
    /// <param name="node">network node</param>
    protected override void SetWriteProtection(bool enabled, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)TagMemoryMap.mr(15), node);

        int bank = TagMemoryMap.mr(15);
        int register = TagMemoryMap.mr(26);
        byte[] data = new byte[TagMemoryMap.mr(0)];
        data[TagMemoryMap.mr(1)] = Utility.Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)bank, (byte)register, data, node);

        base.LockMemoryBank((ushort)TagMemoryMap.mr(15), node);
    }

    /// <summary>
    /// This function is used to read the enabled state
    /// </summary>
    /// <param name="node">network node</param>
    protected override void ReadEnabledState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)TagMemoryMap.mr(15), (byte)TagMemoryMap.mr(26), (byte)TagMemoryMap.mr(0), new Action<CommunicationMessage>(this.HandleReadResponse), node);
    }

    /// <summary>
    /// This function is used to handle the read response.
    /// </summary>
    /// <param name="message">Communication Message</param>
    protected override void HandleReadResponse(CommunicationMessage message)
    {
        this.dt(Convert.ToBoolean(message.Data[TagMemoryMap.mr(1)]));
    }
}
