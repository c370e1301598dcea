using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

class CommandBankAccess : MemoryBankAccess
{

    public CommandBankAccess(ICommunicationManager commManager) : base(commManager) { }

    #region Override Methods
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.MemoryBank.SYNCH_CE_TIME };
    }

    protected override void DoRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.MemoryBank.SYNCH_CE_TIME, (byte)Constants.GenericMemoryEntry.CE_CURRENT_TIME_HIGH, (byte)Constants.SSI.GENERIC, base.OnReadCompleted, node);
    }

    protected override void WriteCommandBank(int value, NetworkNode node)
    {

        byte[] bytesRaw = BitConverter.GetBytes(Convert.ToUInt16(value));
        byte[] bytes;


        switch (CurrentState)
        {
            case (int)State.LOCK:
                LockMemoryBank((ushort)Constants.MemoryBank.SYNCH_CE_TIME, node);
                CurrentState = (int)State.WRITE;
                break;

            case (int)State.WRITE:
                if (ReverseByteOrder)
                {
                    Array.Reverse(bytesRaw); //reverse byte array to get the correct byte order
                }
                
                bytes = new byte[2] {
                    bytesRaw[(int)Constants.Spec.BYTE0],
                    bytesRaw[(int)Constants.Spec.BYTE1]
                };
                
                WriteCommandEntry((ushort)Constants.MemoryBank.SYNCH_CE_TIME, (byte)Constants.SynchronizationCE_PriorityTimeEntry.SET_PRIORITY_TIME, bytes, node);
                CurrentState = (int)State.UNLOCK;
                break;

            case (int)State.UNLOCK:
                UnlockMemoryBank((ushort)Constants.MemoryBank.SYNCH_CE_TIME, node);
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
                ushort timecount = BitConverter.ToUInt16(rxd, (int)Constants.Spec.BYTE0); //Convert byte array to int
                OnDeviceValueReceived(timecount); //Notify BaseFeature about value update.
                CurrentState = (int)State.READ;
                break;
        }
    }
    #endregion Override Methods
}
