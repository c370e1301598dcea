/*
 * Adds a one-byte flag, kept in its own memory bank, on top of the small tag layout.
 * ReadUseDeviceUid and WriteUseDeviceUid clear the flag's FeatureData table and then queue the
 * actual bank access for the node. For protocol types whose name matches a table string, the bank
 * number is converted before use. A read adds one boolean row to the table. The UseDeviceUid
 * property only affects which banks UsedMemoryBanks reports.
 */
using CommLayer;
using CommLayerInterface;

using NetworkLayout;

using System;
using System.Collections.Generic;

using Utility;

class OemBankTag : TagLayoutSmall
{
    const int ADD_INFO_LENGTH = 101;

    const byte USE_DEVICE_UID_ADDR = 4;
    const byte USE_DEVICE_UID_LENGTH = 1;

    public OemBankTag(ICommunicationManager commManager) : base(commManager)
    {
    }

    bool useDeviceUid;
    /// <summary>
    /// Bank that holds the flag byte. When the flag is set, UsedMemoryBanks reports this bank next
    /// to the fixed one.
    /// </summary>
    ushort OEM_MB = (ushort)CodeSource.qj(41);

    public bool UseDeviceUid
    {
        // Read results go only to FeatureData, never to this field, so the field holds just what
        // callers set.
        private get { return useDeviceUid; }
        set { useDeviceUid = value; }
    }

    protected override byte BankIndex
    {
        get { return (byte)CodeSource.qj(30); }
    }

    public override List<ushort> UsedMemoryBanks()
    {
        if (!UseDeviceUid)
            return base.UsedMemoryBanks();
        return (new List<ushort>() { (ushort)CodeSource.qj(39), OEM_MB });
    }
    internal void ReadUseDeviceUid(NetworkNode node)
    {
        // Clearing the table before queueing leaves it with only this read's row once
        // OnUseDeviceUidRead runs.
        FeatureData[FeatureSet.OemTraceability.UseDeviceUid].Clear();
        base.QueueAction(() => ReadOemBank(node), FeatureSet.OemTraceability.UseDeviceUid, ReadWriteStatus.Read, node);
    }
    private void ReadOemBank(NetworkNode node)
    {
        NetworkLayout.ProtocolType type = node.Type;
        ushort bank = OEM_MB;
        // The conversion goes to a local copy, so OEM_MB keeps the unconverted number for
        // later calls.
        if (type.ToString().Contains(FormatStringTable.qg(36219)))
            bank = MemoryBankConverter.ConvertMemorybankNumber(OEM_MB, true, node.SupportsSubMemoryBanks);

        base.ReadMemoryBank(bank, USE_DEVICE_UID_ADDR, USE_DEVICE_UID_LENGTH, OnUseDeviceUidRead, node);
    }

    internal void WriteUseDeviceUid(bool value, NetworkNode node)
    {
        FeatureData[FeatureSet.OemTraceability.UseDeviceUid].Clear();
        base.QueueAction(() => WriteOemBank(value, node), FeatureSet.OemTraceability.UseDeviceUid, ReadWriteStatus.Write, node);
    }

    private void WriteOemBank(bool value, NetworkNode node)
    {
        byte[] bytes;
        NetworkLayout.ProtocolType type = node.Type;
        ushort bank = OEM_MB;
        if (type.ToString().Contains(FormatStringTable.qg(36192)))
        {
            bank = MemoryBankConverter.ConvertMemorybankNumber(OEM_MB, true, node.SupportsSubMemoryBanks);
        }
        base.UnlockMemoryBank(bank, node);
        // BitConverter.GetBytes(bool) returns a single byte: 1 for true, 0 for false. That fits
        // the one-byte field and the == 1 test on read.
        bytes = BitConverter.GetBytes(value);
        base.WriteMemoryBank(bank, USE_DEVICE_UID_ADDR, bytes, node);
        // Unlock, write, lock: the bank is locked again after the write.
        base.LockMemoryBank(bank, node);
    }
    private void OnUseDeviceUidRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.OemTraceability.UseDeviceUid].Rows.Add(message.Data[0] == 1);
    }
}
