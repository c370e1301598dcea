using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class CommandEntryBankHandler : MemoryBankHandlerBase
{
    public CommandEntryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)DeviceConstants.MemoryBanks.APPLICATION_USER };
    }

    override protected void DefaultRead(NetworkNode node)
    {
        ReadMemoryBank((ushort) DeviceConstants.MemoryBanks.APPLICATION_USER,
            (byte)(DeviceConstants.MemoryBanks_Application_Addresses.START_FADEUP_TIME),
            (byte)DeviceConstants.UserReferences.START_FADEUP_TIME,
            CommandMessageReceived, node);
    }

    override protected void ProcessWrite(int value, NetworkNode node)
    {

        byte[] u16Data = BitConverter.GetBytes((UInt16) Convert.ToUInt16(value));
        Array.Reverse(u16Data); // use big endian
        byte[] command = new byte[3] { u16Data[0], u16Data[1], 0x00 };

        WriteCommandEntry((ushort) DeviceConstants.MemoryBanks.APPLICATION_USER,
            (byte) (DeviceConstants.MemoryBanks_Application_Addresses.START_FADEUP_TIME),
            command, node, true);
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
