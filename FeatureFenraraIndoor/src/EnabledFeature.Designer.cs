using System;
using System.Data;
using NetworkLayout;
using CommLayerInterface;
using CommLayerInterface.DeviceLayer.Commands;
using Utility;

internal partial class EnabledFeature : ResistanceFeature
{
    internal EnabledFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable enabledTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);

        enabledTable.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(Boolean));
        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, enabledTable);
    }

    private void ReadEnabledData(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)Parameter.MemorySection.UserMemory,
            (byte)Parameter.ObuUserMemoryAddresses.RfcTimeout,
            0x01,
            EnabledDataReceived,
            node);
    }

    private void EnabledDataReceived(CommunicationMessage commMessage)
    {
        Boolean enabled = commMessage.Data[0] == 0x01;

        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(new Object[] { enabled });
    }

    private void SetEnabled(Boolean enabled, NetworkNode node)
    {
        Byte[] enabledFlag = new Byte[] { (Byte)(enabled ? 0x01 : 0x00) };

        UnlockMemoryBank((ushort)Parameter.MemorySection.UserMemory, node);

        WriteMemoryBank(
            (ushort)Parameter.MemorySection.UserMemory,
            (byte)Parameter.ObuUserMemoryAddresses.RfcTimeout,
            enabledFlag,
            node);

        LockMemoryBank((ushort)Parameter.MemorySection.UserMemory, node);
    }
}
