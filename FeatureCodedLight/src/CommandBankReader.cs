/*
 * Handles an enabled flag through a command entry rather than a listed memory bank, which is why
 * UsedMemoryBanks returns an empty list. Reads pass ProcessMessage to ReadMemoryBank as the
 * callback. Because ProcessMessage is virtual, a derived class's override decodes the reply
 * instead.
 */
using System.Collections.Generic;

internal class CommandBankReader(CommLayer.ICommunicationManager commManager) : MemoryBankHandler(commManager)
{
    public override List<ushort> UsedMemoryBanks()
    {
        return [];
    }


    protected override void ReadStateFromTag(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantProvider.kq(4),
            (byte)ConstantProvider.kq(5),
            (byte)ConstantProvider.kq(0),
            ProcessMessage,
            node
        );
    }

    protected override void SetEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] value;
        var state = (byte)(enabled ? ConstantProvider.kq(0) : ConstantProvider.kq(1));

        value = new byte[ConstantProvider.kq(2)];
        value[ConstantProvider.kq(1)] = state;
        value[ConstantProvider.kq(0)] = (byte)ConstantProvider.kq(2);
        WriteCommandEntry((ushort)ConstantProvider.kq(6), (byte)ConstantProvider.kq(0), value, node, ConstantProvider.kq(0) != 0);
    }

    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Only the bits selected by the kq(3) mask are compared, so other bits in that byte do not
        // affect the result.
        var enabled = (message.Data[ConstantProvider.kq(1)] & ConstantProvider.kq(3)) > ConstantProvider.kq(1);

        ProcessState(enabled);
    }
}
