using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class MainMemoryBankHandler : MemoryBankHandlerBase
{

    public MainMemoryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)DeviceConstants.MemoryBanks.UI };
    }

    override protected void DefaultRead(NetworkNode node)
    {
        ReadMemoryBank((ushort) DeviceConstants.MemoryBanks.UI,
            (byte) (DeviceConstants.MemoryBanks_UI_Addresses.START_FADEUP_TIME),
            (byte) DeviceConstants.UserReferences.START_FADEUP_TIME,
            CommandMessageReceived, node);
    }

    override protected void ProcessWrite(int value, NetworkNode node)
    {

        byte[] data = BitConverter.GetBytes((UInt16) Convert.ToUInt16(value));

        Array.Reverse(data);
        UnlockMemoryBank((ushort) DeviceConstants.MemoryBanks.UI, node);
        WriteMemoryBank((ushort) DeviceConstants.MemoryBanks.UI,
            (byte) (DeviceConstants.MemoryBanks_UI_Addresses.START_FADEUP_TIME),
            data, node);
        LockMemoryBank((ushort) DeviceConstants.MemoryBanks.UI, node);

    }

    protected override void HandleResponse(CommunicationMessage message)
    {
        int val = 0;

        byte[] data = message.Data;

        Array.Reverse(data);
        val = BitConverter.ToUInt16(data, 0);

        SetProgramDone(val);
    }
}
