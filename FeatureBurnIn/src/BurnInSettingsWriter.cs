using System;
using CommLayer;
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

/// <summary>
/// Reads and writes the burn-in level, time and state of a node
/// </summary>
class BurnInSettingsWriter : MemoryBankAccessor
{
    /// <summary>
    /// The constructor of the Burn-In settings writer.
    /// </summary>
    /// <param name="commManager"></param>
    public BurnInSettingsWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Is overridden to include the Burn In Memory bank in the list of memory banks this service requires
    /// to run.
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // The list holds only one bank, the same bank every read in this class goes through.
        return new List<ushort>() { (ushort)ProtocolConstants.mo(9) };
    }

    /// <summary>
    /// Reads the burn in enable register
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadEnableFlag(NetworkNode node)
    {
        // The result arrives through OnBurnInLevelRead, which turns the first returned byte into a
        // flag.
        base.ReadMemoryBank((ushort)ProtocolConstants.mo(9), (byte)ProtocolConstants.mo(5), (byte)ProtocolConstants.mo(1), OnBurnInLevelRead, node);
    }

    /// <summary>
    /// Reads the burn in level value register
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadLevelValue(NetworkNode node)
    {
        // The result goes to OnBurnInTimeRead, which passes the first returned byte on unchanged.
        base.ReadMemoryBank((ushort)ProtocolConstants.mo(9), (byte)ProtocolConstants.mo(2), (byte)ProtocolConstants.mo(1), OnBurnInTimeRead, node);
    }

    /// <summary>
    /// Reads the burn in time register
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadBurnInFinished(NetworkNode node)
    {
        // This read asks for more than one byte so OnBurnInTimeMessageRead can put together a
        // split value from the first two.
        base.ReadMemoryBank((ushort)ProtocolConstants.mo(9), (byte)ProtocolConstants.mo(10), (byte)ProtocolConstants.mo(3), OnBurnInTimeMessageRead, node);
    }

    /// <summary>
    /// Triggers the OnBurnInLevelMessage
    /// </summary>
    /// <param name="node"></param>
    protected override void SubscribeToBurnInLevel(NetworkNode node)
    {
        // Nothing is read from the node here; the value is made locally from a constant.
        OnBurnInLevelReceived();
    }

    /// <summary>
    /// Triggers the OnBurnInStatusReceived
    /// </summary>
    /// <param name="node"></param>
    protected override void ApplyLevelFlag(NetworkNode node)
    {
        // Like SubscribeToBurnInLevel, this ignores the node and reports a fixed value.
        OnBurnInStatusReceived();
    }

    /// <summary>
    /// Implements the Write Burn In Level Register.
    /// </summary>
    /// <param name="burnInLevel"></param>
    /// <param name="node"></param>
    protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
    {
        var message = new byte[ProtocolConstants.mo(3)];
        message[ProtocolConstants.mo(1)] = (byte)ProtocolConstants.mo(5);
        // Convert.ToByte throws OverflowException for a level below 0 or above 255, so nothing is
        // sent for such a value.
        message[ProtocolConstants.mo(0)] = Convert.ToByte(burnInLevel);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11), (byte)ProtocolConstants.mo(12), message, node, ProtocolConstants.mo(1) != 0);
    }

    /// <summary>
    /// Implements the Write Burn In Time Register
    /// </summary>
    /// <param name="burnInTime"></param>
    /// <param name="node"></param>
    protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
    {
        var message = new byte[ProtocolConstants.mo(4)];
        // The time is split into a quotient and a remainder by the same divisor that
        // OnBurnInTimeMessageRead multiplies by, so a round trip gives back the same time. The
        // quotient must fit in a byte or Convert.ToByte throws OverflowException.
        message[ProtocolConstants.mo(0)] = Convert.ToByte(burnInTime / ProtocolConstants.mo(13));
        message[ProtocolConstants.mo(1)] = Convert.ToByte(burnInTime % ProtocolConstants.mo(13));
        // Bytes not set here stay zero, because a new byte array starts zeroed.
        message[ProtocolConstants.mo(3)] = (byte)ProtocolConstants.mo(0);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11), (byte)ProtocolConstants.mo(12), message, node, ProtocolConstants.mo(1) != 0);
    }

    /// <summary>
    /// Implements the write burn in state register
    /// </summary>
    /// <param name="featureEnabled"></param>
    /// <param name="node"></param>
    protected override void WriteFeatureFlag(bool featureEnabled, NetworkNode node)
    {
        var message = new byte[ProtocolConstants.mo(1)];
        // The enabled and disabled states map to two different fixed byte values.
        message[ProtocolConstants.mo(0)] = (byte)(featureEnabled ? ProtocolConstants.mo(3) : ProtocolConstants.mo(4));
        WriteCommandEntry((ushort)ProtocolConstants.mo(11), (byte)ProtocolConstants.mo(12), message, node, ProtocolConstants.mo(1) != 0);
    }

    /// <summary>
    /// Implements the display burn in state register
    /// </summary>
    /// <param name="value"></param>
    /// <param name="node"></param>
    protected override void WriteStateFlag(bool value, NetworkNode node)
    {
        var message = new byte[ProtocolConstants.mo(1)];
        // The value parameter is not used, so the same payload is sent whatever the caller passes.
        message[ProtocolConstants.mo(0)] = (byte)ProtocolConstants.mo(2);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11), (byte)ProtocolConstants.mo(12), message, node, ProtocolConstants.mo(1) != 0);
    }

    /// <summary>
    /// Implements the display burn in level register
    /// </summary>
    /// <param name="value"></param>
    /// <param name="node"></param>
    protected override void WriteDisplayBurnInLevelEnabled(bool value, NetworkNode node)
    {
        var message = new byte[ProtocolConstants.mo(1)];
        // The value parameter is not used here either, so the payload is fixed.
        message[ProtocolConstants.mo(0)] = (byte)ProtocolConstants.mo(1);
        WriteCommandEntry((ushort)ProtocolConstants.mo(11), (byte)ProtocolConstants.mo(12), message, node, ProtocolConstants.mo(1) != 0);
    }

    private void OnBurnInLevelRead(CommunicationMessage message)
    {
        // Only the first byte is read. An empty Data array throws IndexOutOfRangeException.
        var level = message.Data[ProtocolConstants.mo(0)];
      // Only an exact match with the constant gives true; every other byte value gives false.
      ReceiveBurnInLevel(level == ProtocolConstants.mo(1));
    }

    private void OnBurnInTimeRead(CommunicationMessage message)
    {
        var time = message.Data[ProtocolConstants.mo(0)];
        ReceiveBurnInTime(time);
    }

    private void OnBurnInTimeMessageRead(CommunicationMessage message)
    {
        // This is the reverse of the split in WriteBurnInTime: quotient times the divisor plus the
        // remainder.
        var time = ProtocolConstants.mo(13)*message.Data[ProtocolConstants.mo(0)] + message.Data[ProtocolConstants.mo(1)];
        ReceiveBurnInTime(time);
    }

    private void OnBurnInLevelReceived()
    {
        // The flag comes from a constant, not from the device.
        ReceiveDisplayBurnInLevel(ProtocolConstants.mo(0) != 0);
    }

    private void OnBurnInStatusReceived()
    {
        ReceiveBurninFinished(ProtocolConstants.mo(0) != 0);
    }
}
