/*
 * Reads four one-byte registers from memory bank 0 of the DALI device at the node's short address:
 * family type, subtype, major version and minor version. It then writes a device name, a
 * major-dot-minor version string and both family codes onto the node. All four reads run even
 * after one fails, and their outcomes are combined into a single flag. If any read failed, the
 * name is replaced with a communication error and the state is set to Loaded.
 */
using DaliCommunicationModule;
using DaliCommunicationModuleTypes;
using NetworkLayout;
using System;

internal static class NodeInfoLoader
{
    private const ushort DALIMB0 = 0;

    private const byte FAMILY_TYPE_ADDRESS = 25;
    private const byte FAMILY_SUBTYPE_ADDRESS = 26;
    private const byte VERSION_MAJOR_ADDRESS = 9;
    private const byte VERSION_MINOR_ADDRESS = 10;
    
    internal static void LoadNodeInfo(DeviceNode node, IDaliCommunicationModule comm)
    {
        bool readSuccess;
        int familyType;
        int subFamilyType;
        string version;
        byte shortAddress = (node.Address as DaliAddress).Address;
        CommunicationData comData;

        readSuccess = true;
        /*FamilyType*/
        comData = comm.Read(shortAddress, DALIMB0, FAMILY_TYPE_ADDRESS, sizeof(byte));
        // The AND keeps the flag false once any read fails, so later successful reads cannot clear
        // an earlier failure.
        readSuccess &= ((byte)comData.Result == Constants.CHANNEL_SUCCESS_READ);
        familyType = comData.Data[0];
        /*NodeSubType*/
        comData = comm.Read(shortAddress, DALIMB0, FAMILY_SUBTYPE_ADDRESS, sizeof(byte));
        readSuccess &= ((byte)comData.Result == Constants.CHANNEL_SUCCESS_READ);
        subFamilyType = comData.Data[0];

        /*FirmwareVersion*/
        comData = comm.Read(shortAddress, DALIMB0, VERSION_MAJOR_ADDRESS, sizeof(byte));
        readSuccess &= ((byte)comData.Result == Constants.CHANNEL_SUCCESS_READ);
        byte versionMaj = comData.Data[0];
        comData = comm.Read(shortAddress, DALIMB0, VERSION_MINOR_ADDRESS, sizeof(byte));
        readSuccess &= ((byte)comData.Result == Constants.CHANNEL_SUCCESS_READ);
        byte versionMin = comData.Data[0];

        var subDevice = GetSubFamilyType(familyType, subFamilyType);
        // Concatenating a byte with a string yields text, so major 3 and minor 7 give "3", then
        // Constants.DOT, then "7".
        version = versionMaj + Constants.DOT + versionMin;

        node.Name = subDevice;
        node.Version = version;
        ((DaliNodeInfo)node.NodeInfo).FamilyType = familyType;
        ((DaliNodeInfo)node.NodeInfo).SubFamilyType = subFamilyType;

        // Version and the family codes keep whatever was read even on failure; only Name and State
        // are overridden.
        if (!readSuccess)
        {
            node.Name = Constants.COMMUNICATION_ERROR;
            node.State = NetworkState.Loaded;
        }
    }

    /// <summary>
    /// Maps a family/subtype pair to a device name constant, and any pair not listed gives
    /// UNKNOWN_DEVICE; for example, family 2 with subtype 12 gives USB_ETH_DALI_HAT.
    /// </summary>
    private static string GetSubFamilyType(int familyType, int subFamilyType)
    {
        if (familyType == 0 && subFamilyType == 1)
            return Constants.DALI_SPLITTER;
        if (familyType == 0 && subFamilyType == 2)
            return Constants.IBI4DG;
        if (familyType == 0 && subFamilyType == 3)
            return Constants.SD_USB;
        if (familyType == 0 && subFamilyType == 4)
            return Constants.AI_MODULE;

        if (familyType == 2 && subFamilyType == 13)
            return Constants.IMX28_DALI_HAT;

        if (familyType == 2 && subFamilyType == 12)
            return Constants.USB_ETH_DALI_HAT;
        if (familyType == 4 && subFamilyType == 93)
            return Constants.I4JNIOT;
        return Constants.UNKNOWN_DEVICE;
    }

}
