using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

class SensorBankReader : MemoryBankAccess
{
    public SensorBankReader(ICommunicationManager commManager) : base(commManager) { }

    #region Override Methods
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.MemoryBank.EXECUTE };
    }

    protected override void DoRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.MemoryBank.EXECUTE, (byte)Constants.GenericMemoryEntry.EXECUTE, (byte)Constants.SSI.GENERIC, base.OnReadCompleted, node);
    }

    protected override void WriteCommandBank(int value, NetworkNode node)
    {

        byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        switch (CurrentState)
        {
            case (int)State.LOCK:
                LockMemoryBank((ushort)Constants.MemoryBank.EXECUTE, node);
                CurrentState = (int)State.WRITE;
                break;

            case (int)State.WRITE:
                if (ReverseByteOrder)
                {
                    Array.Reverse(bytes); //reverse byte array to get the correct byte order
                }
                WriteMemoryBank((ushort)Constants.MemoryBank.EXECUTE, (byte)Constants.GenericMemoryEntry.EXECUTE, bytes, node);
                CurrentState = (int)State.UNLOCK;
                break;

            case (int)State.UNLOCK:
                UnlockMemoryBank((ushort)Constants.MemoryBank.EXECUTE, node);
                CurrentState = (int)State.CONFIRM;
                break;

            case (int)State.COMPLETE:
                break;
        }

    }

    protected override void ParseCommandReply(CommunicationMessage message)
    {
        switch (CurrentState)
        {
            case (int)State.READ_CONFIRM:
                byte[] rxd = message.Data; //Extract message payload.
                if (ReverseByteOrder)
                {
                    Array.Reverse(rxd); //reverse byte array to get the correct byte order
                }
                int value = BitConverter.ToUInt16(rxd, (int)Constants.Spec.BYTE0); //Convert byte array to integer.
                OnDeviceValueReceived(value); //Notify BaseFeature about value update.
                CurrentState = (int)State.READ;
                break;
        }
    }
    #endregion Override Methods
}
