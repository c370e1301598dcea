/*
 * Reads four one-byte values from a DALI device through the given communication module: family
 * type, family subtype, major version and minor version. It writes them onto the device node.
 * Every read's result code is folded into one flag. The node is named from the family pair and set
 * to error if any read returned nonzero.
 */
using System;
using Utility;
using DatabaseHandler;
using System.Data.SqlClient;
using DaliCommunicationModule;
using NetworkLayout;
using System.Windows.Forms;
using IOLab.DaliBuster2;
using IOLab.DaliBuster2Driver;

static class DaliDeviceInfoReader
{
    /// <summary>
    /// Zero serves as the memory bank, the data index and the success result code.
    /// </summary>
    private const ushort DALIMB0 = 0;

    private const byte DEVICE_TYPE_ADDRESS = 0x17;
    private const byte DEVICE_FAMILY_TYPE_ADDRESS = 0x19;
    private const byte DEVICE_FAMILY_SUBTYPE_ADDRESS = 0x1A;
    private const byte VERSION_MAJOR_ADDRESS = 0x9;
    private const byte VERSION_MINOR_ADDRESS = 0xA;

    public static void ReadDeviceInfo(DeviceNode node, IDaliCommunicationModule comm)
    {
        byte pbAddress = ((DaliAddress)node.Address).Address;
        CommunicationData cd;
        bool resultsOK = true;

        // Data[0] is taken even when a read fails, so values are stored regardless.
        cd = comm.Read(pbAddress, DALIMB0, DEVICE_FAMILY_TYPE_ADDRESS, 1);
        int deviceFamilyType = cd.Data[DALIMB0];
        resultsOK &= cd.Result == DALIMB0;
        cd = comm.Read(pbAddress, DALIMB0, DEVICE_FAMILY_SUBTYPE_ADDRESS, 1);
        int deviceFamilySubType = cd.Data[DALIMB0];
        resultsOK &= cd.Result == DALIMB0;

        cd = comm.Read(pbAddress, DALIMB0, VERSION_MAJOR_ADDRESS, 1);
        int deviceMajorVersion = cd.Data[DALIMB0];
        resultsOK &= cd.Result == DALIMB0;
        cd = comm.Read(pbAddress, DALIMB0, VERSION_MINOR_ADDRESS, 1);
        int deviceMinorVersion = cd.Data[DALIMB0];
        resultsOK &= cd.Result == DALIMB0;

        ((DaliNodeInfo)node.NodeInfo).FamilyType = deviceFamilyType;
        ((DaliNodeInfo)node.NodeInfo).SubFamilyType = deviceFamilySubType;

        // Family 10 with subtype 10 gives the out-of-box name; 10 with 3 gives "Online Device".
        if ((deviceFamilyType == 10) && (deviceFamilySubType == 10))
            node.Name = @"New Out of Box";
        else
            node.Name = @"Online Device";

        // Major 2 and minor 5 give "2.5".
        node.Version = $"{deviceMajorVersion}.{deviceMinorVersion}";

        // A failed read overrides the name chosen above, but the stored values and version remain.
        if (!resultsOK)
        {
            node.Name = $"Not Opsrational";
            node.State = NetworkState.ERROR;
        }
    }
}
