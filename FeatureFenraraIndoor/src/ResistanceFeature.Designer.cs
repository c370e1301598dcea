using System;
using System.Data;
using NetworkLayout;
using CommLayerInterface;
using CommLayerInterface.DeviceLayer.Commands;
using Utility;

internal partial class ResistanceFeature : DimmerNodeRevB
{
    private int _betaValue;

    internal ResistanceFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable resistanceTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);

        resistanceTable.Columns.Add(FeatureSet.FenraraIndoor.ResistanceBeta, typeof(int));
        resistanceTable.Columns.Add(FeatureSet.FenraraIndoor.ResistanceValue, typeof(int));
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, resistanceTable);
    }

    private void ReadResistanceData(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)Parameter.MemorySection.UserMemory,
            (byte)Parameter.ObuUserMemoryAddresses.MNCBeta,
            0x02,
            ResistanceDataReceived,
            node);

        ReadMemoryBank(
            (ushort)Parameter.MemorySection.UserMemory,
            (byte)Parameter.ObuUserMemoryAddresses.ResistanceValue,
            0x02,
            ResistanceDataReceived,
            node);
    }

    private void ResistanceDataReceived(CommunicationMessage commMessage)
    {
        int resistance;

        switch (commMessage.Addr)
        {
            case (byte)Parameter.ObuUserMemoryAddresses.MNCBeta:
                _betaValue = (commMessage.Data[0] << 8) + commMessage.Data[1];
                break;
            case (byte)Parameter.ObuUserMemoryAddresses.ResistanceValue:
                resistance = (commMessage.Data[0] << 8) + commMessage.Data[1];
                FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(new Object[] { _betaValue, resistance });
                break;
            default:
                return;
        }
    }
}
