/*
 * Reads a DALI node's identity over the bus and stores it on the DeviceNode: its supported DALI
 * version, its device type(s), its memory bank layout, and its name, version, family and
 * sub-family, and fast-address support. ReadDeviceInfo is the only entry point, and the order of
 * its calls matters. ReadVersion sets SupportedDaliVersionMajor, which later steps use to choose
 * memory banks and to decide whether to run fallbacks. ReadDeviceType fills node.DeviceType, which
 * the name reader and the fallback switch both check. Memory bank offsets for the identification
 * fields come from the IMemoryBanksDatabaseHandler, keyed by bank number and properties byte.
 */
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Stateless helper. Every method takes the node and the communication module explicitly, so it can
/// be called for any node in any order, as long as ReadDeviceInfo's own sequence is kept.
/// </summary>
internal static class DeviceInfoReader
{
    private const ushort MB_207_001 = 0xCF01;
    private const ushort MB_0 = 0x0000;
    private const ushort MB_110 = 0x6E00;
    private const ushort SUBMB_IDENTIFICATION = 0x6432;
    private const ushort MB_IDENTIFICATION = 0x3200;

    private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 1;
    private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 69;

    private const byte MB_VERSION_ADDR_MINOR = 0x00;

    private const byte MB_VERSION_ADDR_MAJOR = 0x03;

    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_ADDR = 0x00;
    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_OFFSET = 0x04;
    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_MAJOR_VERSION_POS = 0x03;
    private const byte MB_CONFIGURATION_TOOLING_PROPERTIES_MINOR_VERSION_POS = 0x00;

    #region Query numbers to determine deviceTypes
    /// <summary>
    /// These command codes are sent through CommandSend. The value returned for QUERY_DEVICE_TYPE
    /// drives ReadDeviceType, and the value returned for QUERY_VERSION_NUMBER drives
    /// ReadSupportedDaliVersion.
    /// </summary>
    private const int QUERY_DEVICE_TYPE = 0x99;
    private const int QUERY_TYPE_1 = 0x0100FF;
    private const int QUERY_TYPE_2 = 0x0200FF;
    private const int QUERY_TYPE_6 = 0x0600FF;
    private const int QUERY_TYPE_8 = 0x0800FF;
    private const int QUERY_VERSION_NUMBER = 0x97;
    #endregion Query numbers to determine deviceTypes

    /// <summary>
    /// Fills node.Name, node.Version and the related NodeInfo fields, then marks NameRead and
    /// VersionRead. Those two flags are set even when every read failed, so callers should not
    /// treat them as proof of success.
    /// </summary>
    internal static void ReadDeviceInfo(DeviceNode node, DaliCommunicationModule.IDaliCommunicationModule comm, DatabaseHandler.IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler)
    {
        ushort identificationMemorybank;

        // Must come first, because GetIdentificationMemorybank, SetMemorybankType and the fallback
        // check below all branch on SupportedDaliVersionMajor.
        ReadVersion(node, comm);
        ReadDeviceType(node, comm, memoryBanksDatabaseHandler);

        identificationMemorybank = GetIdentificationMemorybank(node, comm);
        // For pre-2.0 devices, this replaces the memory bank type that ReadVersion derived, using
        // which identification bank actually answered.
        SetMemorybankType(node, identificationMemorybank);

        // A false result means some identification read or database lookup failed. Only then are
        // the type-specific loaders tried.
        if (!ReadNameVersionInformation(node, comm, memoryBanksDatabaseHandler, identificationMemorybank))
        {
            // A major version of 0xFF (uninterpretable) is not below 2, so those devices skip the
            // fallbacks and keep whatever ReadNameVersionInformation wrote.
            if (((DaliNodeInfo)node.NodeInfo).SupportedDaliVersionMajor < 2)
            {
                // A node can hold several device types, so each matching loader runs in list order
                // and later ones can overwrite the name and version set by earlier ones.
                foreach (DeviceType deviceType in node.DeviceType)
                {
                    switch (deviceType)
                    {
                        case DeviceType.CONTROL_GEAR:
                            NodeInfoLoader.LoadNodeInfo(node, comm);
                            break;
                        case DeviceType.CONTROLLER:
                            NodeVersionLoader.LoadNodeVersion(node, comm);
                            break;
                        case DeviceType.CONTROL_DEVICE:
                            DaliDeviceIdentifier.UpdateNodeInfo(node, comm);
                            break;
                        case DeviceType.COMBINATION_DEVICE:
                            DaliDeviceInfoReader.ReadDeviceInfo(node, comm);
                            break;
                        default:
                            node.Name = StringLookup.ta(20217);
                            node.Version = StringLookup.ta(19982);
                            break;
                    }
                }
            }
        }

        node.NameRead = true;
        node.VersionRead = true;
    }

    /// <summary>
    /// Decodes the QUERY_VERSION_NUMBER reply into (major, minor). The reply byte holds the major
    /// version in its upper six bits and the minor in its lower two bits. For example, 0x09 gives
    /// major 2 and minor 1.
    /// </summary>
    internal static Tuple<int?, int?> ReadSupportedDaliVersion(DeviceNode node, DaliCommunicationModule.IDaliCommunicationModule comm)
    {
        int? Major;
        int? Minor;

        DaliCommunicationModule.CommunicationData cd = comm.CommandSend(((DaliAddress)node.Address).Address, QUERY_VERSION_NUMBER, 0x00);
        // Replies of 0x00 and 0x01 are treated as DALI 1.0, and 0xFF is treated as unreadable.
        // Only the values in between are decoded with the bit split.
        if ((cd.Data[0x00] > 0x01) && (cd.Data[0x00] != 0xFF))
        {
            // Dali >= 2.0
            Major = cd.Data[0x00] >> 2;
            Minor = cd.Data[0x00] & 0x03;
        }
        else
        {
            // In the 0xFF case, major is set to 255 and minor stays null, so later checks for
            // major >= 2 treat the device as a 2.x device.
            if (cd.Data[0x00] == 0xFF)
            {
                // Fallback as version cannot be interpreted
                Major = 0xFF;
                Minor = null;
            }
            else
            {
                // Dali 1.0
                Major = 0x01;
                Minor = 0x00;
            }
        }
        return new Tuple<int?, int?>(Major, Minor);
    }

    private static void ReadVersion(DeviceNode node, DaliCommunicationModule.IDaliCommunicationModule comm)
    {
        // Query supported Dali Version
        Tuple<int?, int?> supportedDaliVersion = ReadSupportedDaliVersion(node, comm);
        DaliNodeInfo nodeInfo = (DaliNodeInfo) node.NodeInfo;
        nodeInfo.SupportedDaliVersionMajor = supportedDaliVersion.Item1;
        nodeInfo.SupportedDaliVersionMinor = supportedDaliVersion.Item2;
        // This is a first guess at the bank type. SetMemorybankType may overwrite it for pre-2.0
        // devices once the identification bank has been probed.
        node.MemorybankType = ResultConverter.ToMemorybankType(nodeInfo.SupportedDaliVersionMajor);
    }

    /// <summary>
    /// Picks which memory bank holds identification data. DALI 2.x devices always use td(79). Older
    /// devices are probed with a one-byte read, first at td(22) and then at td(79).
    /// </summary>
    private static ushort GetIdentificationMemorybank(DeviceNode node, DaliCommunicationModule.IDaliCommunicationModule comm)
    {
        if (((DaliNodeInfo) node.NodeInfo).SupportedDaliVersionMajor >= 2)
        {
            return (ushort)ConstantTable.td(79);
        }

        byte addr = ((DaliAddress)node.Address).Address;

        DaliCommunicationModule.CommunicationData cd = comm.Read(addr, (ushort)ConstantTable.td(22), 0x00, 0x01);

        // A framing error counts as proof that the bank exists, just like a clean answer, because
        // something on the bus replied.
        if ((cd.Result == DaliCommunicationModule.CommunicationResult.FRAMING_ERROR) || (cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED))
        {
            return (ushort)ConstantTable.td(22);
        }

        cd = comm.Read(addr, (ushort)ConstantTable.td(79), 0x00, 0x01);

        if ((cd.Result == DaliCommunicationModule.CommunicationResult.FRAMING_ERROR) || (cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED))
        {
            return (ushort)ConstantTable.td(79);
        }

        // If neither probe got a response, td(22) is used as the default.
        return (ushort)ConstantTable.td(22);
    }

    /// <summary>
    /// Has no effect when NodeInfo is not a DaliNodeInfo, or when the major version is 2 or more
    /// (including the 0xFF case). For those nodes, the type set in ReadVersion stays.
    /// </summary>
    private static void SetMemorybankType(DeviceNode node, ushort identificationMemoryBank)
    {
        DaliNodeInfo nodeInfo = node.NodeInfo as DaliNodeInfo;

        if (nodeInfo == null)
        {
            return;
        }

        if (nodeInfo.SupportedDaliVersionMajor >= 2)
        {
            return;
        }

        // The td(22) bank means byte-based layout. Any other bank, in practice td(79) from
        // GetIdentificationMemorybank, means word-based.
        node.MemorybankType = (identificationMemoryBank == (ushort)ConstantTable.td(22)) ? MemorybankType.BYTEBASED : MemorybankType.WORDBASED;
    }

    /// <summary>
    /// Used when QUERY_DEVICE_TYPE gets no reply. A device that answers a one-byte read of bank
    /// td(80) is classed as a control device. Otherwise the type is NOT_AVAILABLE.
    /// </summary>
    private static DeviceType ReadDeviceType(byte address, DaliCommunicationModule.IDaliCommunicationModule comm)
    {
        DaliCommunicationModule.CommunicationData cd;

        cd = comm.Read(address, (ushort)ConstantTable.td(80), 0x00, 0x01);

        if (cd.Result != DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            return DeviceType.NOT_AVAILABLE;
        }

        return DeviceType.CONTROL_DEVICE;
    }

    /// <summary>
    /// Maps a device-type number read from memory: 1 is control gear, 8 is a combination device,
    /// and every other value is NOT_AVAILABLE.
    /// </summary>
    private static DeviceType ReadDeviceType(int value)
    {
        if (value == 0x01)
        {
            return DeviceType.CONTROL_GEAR;
        }

        if (value == 0x08)
        {
            return DeviceType.COMBINATION_DEVICE;
        }
        else
        {
            return DeviceType.NOT_AVAILABLE;
        }
    }

    /// <summary>
    /// Used when QUERY_DEVICE_TYPE returns 0xFF. Sends four queries, and each one that is answered
    /// adds a candidate type. All four are always sent, even after one has been answered.
    /// </summary>
    private static DeviceType ReadDeviceTypeFromData(byte address, DaliCommunicationModule.IDaliCommunicationModule comm)
    {
        List<DeviceType> deviceTypes = new List<DeviceType>();

        if (comm.CommandSend(address, ConstantTable.td(81), 0x00).Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            deviceTypes.Add((DeviceType)ConstantTable.td(12));
        }

        if (comm.CommandSend(address, ConstantTable.td(82), 0x00).Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            deviceTypes.Add(DeviceType.CONTROLLER);
        }

        if (comm.CommandSend(address, ConstantTable.td(83), 0x00).Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            deviceTypes.Add(DeviceType.CONTROL_DEVICE);
        }

        if (comm.CommandSend(address, ConstantTable.td(84), 0x00).Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            deviceTypes.Add((DeviceType)ConstantTable.td(13));
        }

        // Only the first answered query counts, so the order of the four checks sets priority. For
        // example, if the second and fourth queries are answered, the result is CONTROLLER.
        if (deviceTypes.Any())
        {
            return deviceTypes[0x00];
        }
        return DeviceType.NOT_AVAILABLE;
    }

    /// <summary>
    /// Returns true only if every read and every database lookup succeeded. The two early returns
    /// leave the node untouched. Past them, the node fields are written even when the result is
    /// false.
    /// </summary>
    private static bool ReadNameVersionInformation(DeviceNode node, DaliCommunicationModule.IDaliCommunicationModule comm, DatabaseHandler.IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler, ushort identificationMemorybank)
    {
        byte addr = ((DaliAddress)node.Address).Address;

        // Byte 3 of the identification bank gives the bank number and byte 0 gives its properties
        // byte. Together they form the database key for field offsets.
        DaliCommunicationModule.CommunicationData cd = comm.Read(addr, identificationMemorybank, 0x03, 0x01);
        if (cd.Result != DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            return false;
        }

        byte mbNr = cd.Data[0x00];

        cd = comm.Read(addr, identificationMemorybank, 0x00, 0x01);
        if (cd.Result != DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            return false;
        }

        byte propertiesMemoryBankByte = cd.Data[0x00];

        // If the database does not know this bank number and properties byte, lookups fall back to
        // bank number 1 with properties byte td(23).
        if (memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(identificationMemorybank, mbNr, propertiesMemoryBankByte) == false)
        {
            mbNr = 0x01;
            propertiesMemoryBankByte = (byte)ConstantTable.td(23);
        }

        bool valid = true;

        int majorNr;
        int minorNr;

        // The major version is read from bank 0. Data[0] is taken even if the read failed, and the
        // failure is recorded only in valid.
        cd = comm.Read(addr, MB_0, (byte)ConstantTable.td(77), 0x01);
        valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
        majorNr = cd.Data[0x00];

        // A combination device that could not supply the major version from bank 0 instead has its
        // version read as text from another bank.
        if (!valid && node.DeviceType.Contains(DeviceType.COMBINATION_DEVICE))
        {
            string name;

            // Resetting valid here drops the failed bank-0 read from the result, so the text-based
            // version fully replaces it.
            valid = true;
            cd = comm.Read(addr, (ushort)ConstantTable.td(85), (byte)ConstantTable.td(86), 0x01);
            valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
            name = Encoding.Default.GetString(cd.Data);

            if (valid)
            {
                cd = comm.Read(addr, (ushort)ConstantTable.td(85), (byte)ConstantTable.td(89), (byte)ConstantTable.td(24));
                valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
                name += Encoding.Default.GetString(cd.Data);
            }
            else
            {
                // If the td(85) bank does not answer, the same text is read from bank td(87)
                // instead.
                valid = true;
                cd = comm.Read(addr, (ushort)ConstantTable.td(87), (byte)ConstantTable.td(88), 0x01);
                valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
                name = Encoding.Default.GetString(cd.Data);

                if (valid)
                {
                    cd = comm.Read(addr, (ushort)ConstantTable.td(87), (byte)ConstantTable.td(33), (byte)ConstantTable.td(24));
                    valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
                    name += Encoding.Default.GetString(cd.Data);
                }
            }

            // Trailing NUL bytes are padding and must go before the pattern check and the split.
            name = name.TrimEnd('\0');

            // Text that does not match the pattern gives version 0.0. Text that does match is
            // split on '.' and its first two parts are parsed as major and minor.
            if (new Regex(StringLookup.ta(19978)).IsMatch(name) == false)
            {
                majorNr = minorNr = 0x00;
            }
            else
            {
                string[] tmpCode = name.Split('.');
                majorNr = int.Parse(tmpCode[0x00]);
                minorNr = int.Parse(tmpCode[0x01]);
            }
        }
        else
        {
            // Non-combination devices, or combination devices whose major read worked, take the
            // minor version from bank 0 as well.
            cd = comm.Read(addr, MB_0, (byte)ConstantTable.td(10), 0x01);
            valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
            minorNr = cd.Data[0x00];
        }

        int familyType = 0;

        // Each identification field is found by its database offset and length for this bank. A
        // missing database entry clears valid, and the field keeps its default.
        DatabaseHandler.MemoryBanksDatabaseHandler.ParameterValues parameterValues = memoryBanksDatabaseHandler.GetParameterValues(identificationMemorybank, mbNr, propertiesMemoryBankByte, StringLookup.ta(20013));

        if (parameterValues != null)
        {
            cd = comm.Read(addr, identificationMemorybank, Convert.ToByte(parameterValues.Offset), Convert.ToByte(parameterValues.BytesToRead));
            valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
            familyType = cd.Data[0x00];
        }
        else
        {
            valid = false;
        }

        int subFamilyType = 0;

        parameterValues = memoryBanksDatabaseHandler.GetParameterValues(identificationMemorybank, mbNr, propertiesMemoryBankByte, StringLookup.ta(20006));

        if (parameterValues != null)
        {
            cd = comm.Read(addr, identificationMemorybank, Convert.ToByte(parameterValues.Offset), Convert.ToByte(parameterValues.BytesToRead));
            valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
            subFamilyType = cd.Data[0x00];
        }
        else
        {
            valid = false;
        }

        string productName = string.Empty;

        parameterValues = memoryBanksDatabaseHandler.GetParameterValues(identificationMemorybank, mbNr, propertiesMemoryBankByte, StringLookup.ta(20020));

        if (parameterValues != null)
        {
            cd = comm.Read(addr, identificationMemorybank, Convert.ToByte(parameterValues.Offset), Convert.ToByte(parameterValues.BytesToRead));
            valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
            // The product name is decoded with the system default encoding, and trailing NUL
            // padding is removed.
            productName = Encoding.Default.GetString(cd.Data).TrimEnd('\0');
        }
        else
        {
            valid = false;
        }

        bool fastaddress = false;

        // Reads the first four bytes of bank td(90). If it answers, its byte 3 and byte 0 act as
        // bank number and properties byte for the database lookup, just as for the identification
        // bank.
        cd = comm.Read(addr, (ushort)ConstantTable.td(90), 0x00, 0x04);

        if (cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            // Unlike the fields above, a missing database entry here leaves valid unchanged, and
            // fast addressing stays false.
            parameterValues = memoryBanksDatabaseHandler.GetParameterValues(ConstantTable.td(90), cd.Data[0x03], cd.Data[0x00], StringLookup.ta(20041));

            if (parameterValues != null)
            {
                cd = comm.Read(addr, (ushort)ConstantTable.td(90), Convert.ToByte(parameterValues.Offset), Convert.ToByte(parameterValues.BytesToRead));
                valid &= cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED;
                // Only a stored value of exactly 1 turns on SupportsSubMemoryBanks.
                fastaddress = cd.Data[0x00] == 0x01;
            }
        }

        node.Name = productName;
        // The version string is major, then the looked-up separator, then minor. For example,
        // major 2 and minor 5 give "2", separator, "5".
        node.Version = majorNr + StringLookup.ta(20056) + minorNr;
        node.SupportsSubMemoryBanks = fastaddress;
        ((DaliNodeInfo)node.NodeInfo).FamilyType = familyType;
        ((DaliNodeInfo)node.NodeInfo).SubFamilyType = subFamilyType;

        return valid;
    }

    /// <summary>
    /// Adds exactly one DeviceType entry per call, chosen from the reply to QUERY_DEVICE_TYPE. It
    /// falls back to memory bank probes or extra queries when the reply alone is not enough.
    /// </summary>
    private static void ReadDeviceType(DeviceNode node, DaliCommunicationModule.IDaliCommunicationModule comm, DatabaseHandler.IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler)
    {
        byte addr = ((DaliAddress)node.Address).Address;

        DaliCommunicationModule.CommunicationData cd = comm.CommandSend(addr, QUERY_DEVICE_TYPE, 0x00);

        // A framing error is the only case that also marks the node's network state as ERROR.
        if (cd.Result == DaliCommunicationModule.CommunicationResult.FRAMING_ERROR)
        {
            node.State = NetworkState.ERROR;
            node.DeviceType.Add(DeviceType.NOT_AVAILABLE);
            return;
        }

        if (cd.Result == DaliCommunicationModule.CommunicationResult.NO_ANSWER_RECEIVED)
        {
            node.DeviceType.Add(ReadDeviceType(addr, comm));
            return;
        }

        // A reply that is not exactly one byte cannot be interpreted, so the type is
        // NOT_AVAILABLE.
        if (cd.Data.Length != 0x01)
        {
            node.DeviceType.Add(DeviceType.NOT_AVAILABLE);
            return;
        }

        byte deviceTypeValue = cd.Data[0x00];

        // A reply of 0 means the type must be read from memory. A reply of 1 falls through to
        // NOT_AVAILABLE, because only 2 and values above 2 are mapped here.
        if (deviceTypeValue == 0x00)
        {
            node.DeviceType.Add(ReadDeviceTypeFromMemoryBank(addr, comm, memoryBanksDatabaseHandler));
            return;
        }

        if (deviceTypeValue == 0x02)
        {
            node.DeviceType.Add(DeviceType.CONTROLLER);
            return;
        }

        // Replies above 2 are measured from td(12): offsets 0, 2 and 3 each map to a fixed type,
        // and offset 1 ends as NOT_AVAILABLE.
        if (deviceTypeValue > 0x02)
        {
            int deviceTypeOffset = deviceTypeValue - ConstantTable.td(12);

            if (deviceTypeOffset == 0)
            {
                node.DeviceType.Add(DeviceType.CONTROL_DEVICE);
                return;
            }

            if (deviceTypeOffset == 2)
            {
                node.DeviceType.Add((DeviceType)ConstantTable.td(13));
                return;
            }

            if (deviceTypeOffset == 3)
            {
                node.DeviceType.Add((DeviceType)ConstantTable.td(93));
                return;
            }

            if (deviceTypeOffset != 1)
            {
                // The unsigned cast turns values below td(92) into large numbers, so this matches
                // only td(92) and td(92)+1.
                if ((uint)(deviceTypeValue - ConstantTable.td(92)) <= 1)
                {
                    node.DeviceType.Add(DeviceType.COMBINATION_DEVICE);
                    return;
                }

                if (deviceTypeValue == 0xFF)
                {
                    node.DeviceType.Add(ReadDeviceTypeFromData(addr, comm));
                    return;
                }
            }
        }

        // Reached for reply 1, offset 1, and any value above 2 that none of the checks matched.
        node.DeviceType.Add(DeviceType.NOT_AVAILABLE);
    }

    /// <summary>
    /// Reads a two-byte type value from bank 0. If that fails, the offset is taken from the
    /// database for the td(22) bank, and the bytes read there are mapped through
    /// ReadDeviceType(int).
    /// </summary>
    private static DeviceType ReadDeviceTypeFromMemoryBank(byte address, DaliCommunicationModule.IDaliCommunicationModule comm, DatabaseHandler.IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler)
    {
        DaliCommunicationModule.CommunicationData cd = comm.Read(address, MB_0, (byte)ConstantTable.td(69), 0x02);

        if (cd.Result == DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            byte highByte = cd.Data[0x00];
            byte lowByte = cd.Data[0x01];
            // Values are read big-endian first. If the result is above td(7), the bytes are
            // assumed to be swapped. For example, 0x01,0x00 gives 256, and if that exceeds the
            // limit, the swap gives 1, which is control gear.
            int value = (highByte << 8) + lowByte;

            if (value > ConstantTable.td(7))
            {
                value = (lowByte << 8) + highByte;
            }

            return ReadDeviceType(value);
        }

        // Byte 3 of this bank is its bank number and byte 0 is its sub-bank number, as the
        // database key expects. Both are read without checking the result.
        cd = comm.Read(address, (ushort)ConstantTable.td(22), 0x00, 0x04);

        byte mbNr = cd.Data[0x03];
        byte subMbNr = cd.Data[0x00];

        if (memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(ConstantTable.td(22), mbNr, subMbNr) == false)
        {
            mbNr = 0x01;
            subMbNr = (byte)ConstantTable.td(23);
        }

        DatabaseHandler.MemoryBanksDatabaseHandler.ParameterValues parameterValues = memoryBanksDatabaseHandler.GetParameterValues(ConstantTable.td(22), mbNr, subMbNr, StringLookup.ta(20058));

        if (parameterValues == null)
        {
            return DeviceType.NOT_AVAILABLE;
        }

        cd = comm.Read(address, (ushort)ConstantTable.td(22), Convert.ToByte(parameterValues.Offset), Convert.ToByte(parameterValues.BytesToRead));

        if (cd.Result != DaliCommunicationModule.CommunicationResult.ANSWER_RECEIVED)
        {
            return DeviceType.NOT_AVAILABLE;
        }

        // A two-byte field is combined big-endian. Any other length uses only its first byte.
        if (parameterValues.BytesToRead == 0x02)
        {
            return ReadDeviceType((cd.Data[0x00] << 8) + cd.Data[0x01]);
        }

        return ReadDeviceType(cd.Data[0x00]);
    }
}
