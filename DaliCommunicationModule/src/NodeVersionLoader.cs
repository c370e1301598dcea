/*
 * Reads the family type and subtype bytes from memory bank 0, plus a four-byte block at offset 29
 * whose second and third bytes are taken as major and minor version. It builds a prefixed version
 * string and picks a device name from the family, subtype and version. Failure handling matches
 * the info loader: any failed read switches the name to a communication error and sets the state
 * to Loaded.
 */
using DaliCommunicationModule;
using DaliCommunicationModuleTypes;
using NetworkLayout;
using System;

internal static class NodeVersionLoader
{
    private const ushort DALIMB0 = 0;

    private const byte FAMILY_TYPE_ADDRESS = 25;
    private const byte FAMILY_SUBTYPE_ADDRESS = 26;
    private const byte VERSION_ADDRESS = 29;
    internal static void LoadNodeVersion(DeviceNode node, IDaliCommunicationModule comm)
    {
        bool readSuccess;
        int familyType;
        int subFamilyType;
        string version;
        byte shortAddress = (node.Address as DaliAddress).Address;


        /*FamilyType*/
        CommunicationData comData;

        readSuccess = true;
        comData = comm.Read(shortAddress, DALIMB0, FAMILY_TYPE_ADDRESS, sizeof(byte));
        {
            readSuccess &= ((byte)comData.Result == Constants.CHANNEL_SUCCESS_READ);
            familyType = comData.Data[0];
            /*NodeSubType*/
            comData = comm.Read(shortAddress, DALIMB0, FAMILY_SUBTYPE_ADDRESS, sizeof(byte));
            readSuccess &= ((byte)comData.Result == Constants.CHANNEL_SUCCESS_READ);
            subFamilyType = comData.Data[0];
            /*FirmwareVersion*/
            comData = comm.Read(shortAddress, DALIMB0,VERSION_ADDRESS, 4);
            readSuccess &= ((byte)comData.Result == Constants.CHANNEL_SUCCESS_READ);
            // With Data[1] = 2 and Data[2] = 1, the result is VERSION_PREFIX, "2", Constants.DOT,
            // "1".
            version = Constants.VERSION_PREFIX + comData.Data[1] + Constants.DOT + comData.Data[2];
            string subDevice = GetSubFamilyType(familyType, subFamilyType, comData.Data[1], comData.Data[2]);
            node.Name = subDevice; 
            node.Version = version;
            ((DaliNodeInfo)node.NodeInfo).FamilyType = familyType;
            ((DaliNodeInfo)node.NodeInfo).SubFamilyType = subFamilyType;
            if (!readSuccess)
            {
                node.Name = Constants.COMMUNICATION_ERROR;
                node.State = NetworkState.Loaded;
            }
        }
    }

    /// <summary>
    /// Unlike the info loader's mapping, the name here can depend on the firmware version as well
    /// as on the family and subtype.
    /// </summary>
    private static string GetSubFamilyType(int familyType, int subFamilyType, int versionMaj, int versionMin)
    {
        if (familyType == 1 && subFamilyType == 2)
            return Constants.FAMILY1_SUBTYPE2_DEVICE;

        if (familyType == 0 && subFamilyType == 1)
        {
            // Major and minor are compared as one version number, so 2.1 and above give
            // D4I_USB.
            if (versionMaj >= 2)
            {
                // A major version above 2 passes whatever the minor is, so 3.0 gives D4I_USB.
                if (versionMaj > 2 || versionMin >= 1)
                    return Constants.D4I_USB;
            }
        }

        // Reached for family 0 subtype 1 only when the version is below 2.1, such as 2.0 or 1.9.
        if (familyType == 0 && subFamilyType == 1)
            return Constants.D4I;

        return Constants.UNKNOWN_DEVICE;
    }

}
