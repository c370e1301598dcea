/*
 * Writes a node's working-hours value (0–3) into the User memory bank and reads it back as a table
 * row. ApplyWorkingHours checks the range, clears the cached feature data and queues
 * WriteNodeValue. WriteNodeValue then writes four bytes in reverse BitConverter order between an
 * unlock and a lock of the bank. HandleGetWorkingHours reads the same region, and HandleMessage
 * undoes the reversal before adding the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

using FeatureGenerics;

class WorkingHoursWriter : WorkingHoursScript
{        
    public WorkingHoursWriter(ICommunicationManager commManager)
        : base(commManager) { }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {

        // Any value outside 0–3 throws before the cache is cleared or anything is queued.
        if (workingHours < 0 || workingHours > 3)
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Working hours", "0-3"));
        }

        // Stale rows for this feature are dropped so later reads show only fresh results.
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        QueueAction(() => WriteNodeValue(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Write, node);
    }

    protected override void WriteNodeValue(int workingHours, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        // On a little-endian host, 3 becomes {00,00,00,03}, most significant byte first.
        Array.Reverse(data);

        // The write sits between unlock and lock of the same bank.
        UnlockMemoryBank(User, node);
        WriteMemoryBank(User, MemoryWorkingHoursStart, data, node);
        LockMemoryBank(User, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { User };
    }

    protected override void HandleGetWorkingHours(NetworkNode node)
    {
        ReadMemoryBank(User, MemoryWorkingHoursStart, DataLenWorkingHours, HandleMessage, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
                    
        // This reverses the received bytes in place so that ToInt32 sees them in BitConverter
        // order again.
        Array.Reverse(data);
        AddWorkingHoursRow(BitConverter.ToInt32(data, 0));
    }
}
