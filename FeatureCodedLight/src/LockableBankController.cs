/*
 * Controls a node's enabled state through one memory bank. The bank is unlocked, written, then
 * relocked. Status is read from the same bank and start address. Reading and writing reuse the
 * status flow inherited from PrimaryBankController. A node counts as on when the status byte
 * equals the constant used for the enabled setting.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class LockableBankController : PrimaryBankController
{
    public LockableBankController(ICommunicationManager commManager)
        : base(commManager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)Constants.Value(7)
        };
    }

    protected override void ReadStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.Value(7), (byte)Constants.Value(8), (byte)Constants.Value(0), OnStatusRead, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte setting = (byte)(enabled ? Constants.Value(0) : Constants.Value(1));

        // The write sits between unlocking and relocking the bank, so the bank is left locked once
        // the setting is stored.
        UnlockMemoryBank((ushort)Constants.Value(7), node);

        int memoryBank = Constants.Value(7);
        int startAddress = Constants.Value(8);
        byte[] data = new byte[Constants.Value(0)];
        data[Constants.Value(1)] = setting;

        WriteMemoryBank((ushort)memoryBank, (byte)startAddress, data, node);

        LockMemoryBank((ushort)Constants.Value(7), node);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        // This checks the index that ApplyEnabledState writes to.
        bool isOn = message.Data[Constants.Value(1)] == Constants.Value(0);
        OnStatusUpdated(isOn);
    }
}
