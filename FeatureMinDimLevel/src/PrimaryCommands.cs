/*
 * Turns min-dim-level settings into device traffic and turns device replies into rows of output.
 * The enabled flag and the value are sent as command entries at ci(9). They are read back from
 * memory banks and routed through the handlers here. Values are multiplied by ci(2) before sending
 * and divided by ci(2) on readback. Raw arc-power readings are converted to light levels before
 * they are recorded.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class PrimaryCommands : MinDimLevelScriptBase
{
    public PrimaryCommands(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Reports ci(5) as the only memory bank this feature touches.
        return new List<ushort> { (ushort)ConstantTable.ci(5) };
    }

    protected override void HandleDeviceMessage(CommunicationMessage message)
    {
        // Masks the byte with ci(3) and shifts it right by ci(2), so only the selected bits decide
        // whether it is enabled.
        bool val = (((message.Data[ConstantTable.ci(1)] & ConstantTable.ci(3)) >> ConstantTable.ci(2)) == ConstantTable.ci(0));
        AddEnabledRow(val);
    }

    protected override void HandleDeviceAcknowledge(CommunicationMessage message)
    {
        // Integer division undoes the ×ci(2) scaling used when writing. An odd raw byte loses its
        // remainder.
        AddValueRow(message.Data[ConstantTable.ci(1)] / ConstantTable.ci(2));
    }

    protected override void HandleDeviceResponse(CommunicationMessage message, NetworkNode node)
    {
        int value = message.Data[ConstantTable.ci(1)];
        value = Dali.ArcPowerToLightLevel(value);
        AddPhysicalValueRow(value);
    }

    protected override void ResetNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.ci(6), (byte)ConstantTable.ci(7), (byte)ConstantTable.ci(0), HandleDeviceMessage, node);
    }

    protected override void ReadValueFromDevice(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.ci(5), (byte)ConstantTable.ci(3), (byte)ConstantTable.ci(0), HandleDeviceAcknowledge, node);
    }

    protected override void SendEnabledToDevice(bool enabled, NetworkNode node)
    {
        // Picks the command byte from the flag. It is stored at slot ci(1), beside the fixed byte
        // ci(8) at slot ci(0).
        byte cmd = (byte)(enabled ? ConstantTable.ci(0) : ConstantTable.ci(1));
        byte[] data;
        data = new byte[ConstantTable.ci(2)];
        data[ConstantTable.ci(1)] = cmd;
        data[ConstantTable.ci(0)] = (byte)ConstantTable.ci(8);

        // The final argument is the result of comparing ci(0) with zero, not a literal.
        WriteCommandEntry((ushort)ConstantTable.ci(9), (byte)ConstantTable.ci(0), data, node, ConstantTable.ci(0) != 0);
    }


    protected override void SendValueToDevice(int value, NetworkNode node)
    {
        var content = new byte[ConstantTable.ci(2)];
        // The cast to byte keeps only the low 8 bits of value × ci(2).
        content[ConstantTable.ci(1)] = (byte)(value * ConstantTable.ci(2));

        WriteCommandEntry((ushort)ConstantTable.ci(9), (byte)ConstantTable.ci(10), content, node, ConstantTable.ci(0) != 0);
    }

    protected override void ReadPhysicalValueFromDevice(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.ci(11), (byte)ConstantTable.ci(12), (byte)ConstantTable.ci(0), m => HandleDeviceResponse(m, node), node);
    }

    internal static int ParseStatusCode(int value)
    {
        // Maps 64 to 1 and every other code to -1. For example, 64 gives 1, and 0 or 65 give -1.
        if (value == 64)
        {
            return 1;
        }
        return -1;
    }
}
