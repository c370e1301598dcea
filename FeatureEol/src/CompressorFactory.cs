using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;

#region PrimaryMemoryDevice

/// <summary>
/// Implementation of PrimaryMemoryDevice class.
/// </summary>
internal class PrimaryMemoryDevice : EolFeatureScript
{
    /// <summary>
    /// Class Constructor
    /// </summary>
    public PrimaryMemoryDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Get the memory banks being used
    /// </summary>
    /// <returns>List of memory banks being used</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)NumericConstants.lt(6),
            (ushort)NumericConstants.lt(7)
        };
    }

    /// <summary>
    /// Reads the enable flag from its memory bank
    /// </summary>
    protected override void ResetEnabledNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.lt(6), (byte)NumericConstants.lt(8), (byte)NumericConstants.lt(0), ProcessMessage, node);
    }

    /// <summary>
    /// Reads the value from its memory bank
    /// </summary>
    protected override void ResetValueNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.lt(7), (byte)NumericConstants.lt(9), (byte)NumericConstants.lt(0), ProcessStatusMessage, node);
    }

    /// <summary>
    /// Writes the enable flag to its memory bank
    /// </summary>
    protected override void ApplyEnabledNode(bool enabled, NetworkLayout.NetworkNode node)
    {
        bool enableValue = enabled;
        byte enableValueByte = (byte)(enableValue ? NumericConstants.lt(0) : NumericConstants.lt(1));
        byte[] data = new byte[NumericConstants.lt(0)];
        data[NumericConstants.lt(1)] = enableValueByte;

        UnlockMemoryBank((ushort)NumericConstants.lt(6), node);
        WriteMemoryBank((ushort)NumericConstants.lt(6), (byte)NumericConstants.lt(8), data, node);
        LockMemoryBank((ushort)NumericConstants.lt(6), node);
    }

    /// <summary>
    /// Writes the scaled value to its memory bank
    /// </summary>
    protected override void ApplyValueNode(int value, NetworkLayout.NetworkNode node)
    {
        byte[] command = new byte[NumericConstants.lt(0)];
        command[NumericConstants.lt(1)] = (byte)(value / StepSize);

        UnlockMemoryBank((ushort)NumericConstants.lt(7), node);
        WriteMemoryBank((ushort)NumericConstants.lt(7), (byte)NumericConstants.lt(9), command, node);
        LockMemoryBank((ushort)NumericConstants.lt(7), node);
    }

    /// <summary>
    /// Handles the enable flag response
    /// </summary>
    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message)
    {
        var value = message.Data[NumericConstants.lt(1)] == NumericConstants.lt(0);

        AddEnabledRow(value);
    }

    /// <summary>
    /// Handles the value response
    /// </summary>
    protected override void ProcessStatusMessage(CommLayerInterface.CommunicationMessage message)
    {
        var value = message.Data[NumericConstants.lt(1)] * StepSize;

        AddValueRow(value);
    }
}
#endregion

#region SecondaryMemoryDevice

/// <summary>
/// Implementation of SecondaryMemoryDevice class.
/// </summary>
internal class SecondaryMemoryDevice : EolFeatureScript
{
    /// <summary>
    /// Class Constructor
    /// </summary>
    public SecondaryMemoryDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Get the memory banks being used
    /// </summary>
    /// <returns>List of memory banks being used</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)NumericConstants.lt(10)
        };
    }

    /// <summary>
    /// Reads the enable flag from its memory bank
    /// </summary>
    protected override void ResetEnabledNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.lt(11), (byte)NumericConstants.lt(12), (byte)NumericConstants.lt(0), ProcessMessage, node);
    }

    /// <summary>
    /// Reads the value from its memory bank
    /// </summary>
    protected override void ResetValueNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.lt(10), (byte)NumericConstants.lt(4), (byte)NumericConstants.lt(0), ProcessStatusMessage, node);
    }

    /// <summary>
    /// Sends the enable flag as a command entry
    /// </summary>
    protected override void ApplyEnabledNode(bool enabled, NetworkLayout.NetworkNode node)
    {
        bool enableValue = enabled;
        byte enableValueByte = (byte)(enableValue ? NumericConstants.lt(0) : NumericConstants.lt(1));
        byte[] value = new byte[NumericConstants.lt(2)];
        value[NumericConstants.lt(1)] = enableValueByte;
        value[NumericConstants.lt(0)] = (byte)NumericConstants.lt(13);

        WriteCommandEntry((ushort)NumericConstants.lt(14), (byte)NumericConstants.lt(0), value, node, NumericConstants.lt(0) != 0);
    }

    /// <summary>
    /// Sends the scaled value as a command entry
    /// </summary>
    protected override void ApplyValueNode(int value, NetworkLayout.NetworkNode node)
    {
        byte[] command = new byte[NumericConstants.lt(2)];
        command[NumericConstants.lt(1)] = (byte)(value / StepSize);

        WriteCommandEntry((ushort)NumericConstants.lt(14), (byte)NumericConstants.lt(15), command, node, NumericConstants.lt(0) != 0);
    }

    /// <summary>
    /// Handles the enable flag response
    /// </summary>
    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message)
    {
        var value = (message.Data[NumericConstants.lt(1)] & NumericConstants.lt(0)) == NumericConstants.lt(0);

        AddEnabledRow(value);
    }

    /// <summary>
    /// Handles the value response
    /// </summary>
    protected override void ProcessStatusMessage(CommLayerInterface.CommunicationMessage message)
    {
        var value = message.Data[NumericConstants.lt(1)] * StepSize;

        AddValueRow(value);
    }
}
#endregion

#region ExtendedMemoryDevice

/// <summary>
/// Implementation of ExtendedMemoryDevice class.
/// </summary>
internal class ExtendedMemoryDevice : SecondaryMemoryDevice
{
    /// <summary>
    /// Class Constructor
    /// </summary>
    public ExtendedMemoryDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reads the enable flag from its memory bank
    /// </summary>
    protected override void ResetEnabledNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.lt(10), (byte)NumericConstants.lt(16), (byte)NumericConstants.lt(0), ProcessMessage, node);
    }

    /// <summary>
    /// Writes the enable flag to its memory bank
    /// </summary>
    protected override void ApplyEnabledNode(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] value = new byte[NumericConstants.lt(0)];
        value[NumericConstants.lt(1)] = (byte)(enabled ? NumericConstants.lt(0) : NumericConstants.lt(1));

        UnlockMemoryBank((ushort)NumericConstants.lt(10), node);
        WriteMemoryBank((ushort)NumericConstants.lt(10), (byte)NumericConstants.lt(16), value, node);
        LockMemoryBank((ushort)NumericConstants.lt(10), node);
    }

    /// <summary>
    /// Writes the scaled value to its memory bank
    /// </summary>
    protected override void ApplyValueNode(int value, NetworkLayout.NetworkNode node)
    {
        byte[] command = new byte[NumericConstants.lt(0)];
        command[NumericConstants.lt(1)] = (byte)(value / StepSize);

        UnlockMemoryBank((ushort)NumericConstants.lt(10), node);
        WriteMemoryBank((ushort)NumericConstants.lt(10), (byte)NumericConstants.lt(4), command, node);
        LockMemoryBank((ushort)NumericConstants.lt(10), node);
    }
}
#endregion
