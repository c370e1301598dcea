using CommLayer;
using NetworkLayout;
using Utility;

class ValueBankWriter : CommandBankAccess
{

    internal ValueBankWriter(ICommunicationManager commManager) : base(commManager) { }

    #region Override Methods
    protected override void WriteCommandBank(int value, NetworkNode node)
    {

        switch (CurrentState)
        {
            case (int)State.LOCK:
                LockMemoryBank((ushort)Constants.MemoryBank.SYNCH_CE_TIME, node);
                CurrentState = (int)State.WRITE;
                break;

            case (int)State.WRITE:
                WriteMemoryBank((ushort)Constants.MemoryBank.SYNCH_CE_TIME, (byte)Constants.GenericMemoryEntry.CE_CURRENT_TIME_HIGH, Conversion.ToBigEndianByteArray((ushort)value), node);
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
    #endregion Override Methods
}
