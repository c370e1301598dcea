using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankController : MemoryBankCommandBase
{
    public MemoryBankController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    /// <summary>
    /// A new empty list is returned on every call.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }
    protected override void RetainStateForResponse(NetworkNode node)
    {
        ReadMemoryBank(bankNumber: (ushort)ConstantTable.Get(4),
                       memberId: (byte)ConstantTable.Get(5),
                       memberOffset: (byte)ConstantTable.Get(0),
                       action: OnReadConfigResponseReceived,
                       node: node);
    }
    protected override void HandleMessage(CommunicationMessage message)
    {
        var configMask = message.Data[ConstantTable.Get(1)];
        // The masked byte equals the mask only when every bit of the mask is set, so any clear bit
        // in the mask reports false.
        configMask = (byte)(configMask & ConstantTable.Get(2));
        OnReadConfigResponseReceived(configMask == ConstantTable.Get(2));
    }
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] voltageData = new byte[ConstantTable.Get(2)];
        voltageData[ConstantTable.Get(1)] = (byte)ConstantTable.Get(0);
        // Convert.ToByte gives 1 for true and 0 for false.
        voltageData[ConstantTable.Get(0)] = Convert.ToByte(enabled);
        // The reversal runs after both writes, so the indices above refer to the layout before the
        // byte order is flipped.
        Array.Reverse(voltageData);
        WriteCommandEntry(bankNumber: (ushort)ConstantTable.Get(6),
                          methodId: (byte)ConstantTable.Get(0),
                          commandData: voltageData,
                          node: node,
                          isCommandSentToAllDevices: ConstantTable.Get(0) != 0);
    }
    protected override void WriteResetCommand(bool reset, NetworkNode node)
    {
        var commandData = new byte[ConstantTable.Get(0)];
        commandData[ConstantTable.Get(1)] = Convert.ToByte(reset);

        WriteCommandEntry(bankNumber: (ushort)ConstantTable.Get(6),
                          methodId: (byte)ConstantTable.Get(7),
                          commandData: commandData,
                          node: node,
                          isCommandSentToAllDevices: ConstantTable.Get(0) != 0);
    }
}
