/*
 * Writes a traceability session record to a network node and reads the stored records back.
 * RecordTraceability checks its arguments and then passes ConfigureTracingByNode to QueueAction
 * for the node. That method packs the user id and version into bytes with the top bit clear and
 * writes two parameter blocks. Each block is followed by a command byte and a checksum, and both
 * blocks are written between an unlock and a lock of the control bank. ReadTraceabilityData
 * replaces _traceabilityData with a new object and queues seventeen reads of the ZENTEVIK bank,
 * all sent to one callback that picks the field to fill by the reply's start address.
 */
#pragma warning disable S101, S103, S107, S1066, S109, S1067, S1450, S1104, S3060, S1199, S1200, S1117, S1192, S1309, S1121, S1226, S134, S125, S927, S2257, S2302, S2278, S1125, S4728, S4913
internal class TraceabilityFeature : TraceabilityScript
{
    /// <summary>
    /// Control bank layout used by ConfigureTracingByNode: a parameter block starts at byte 4
    /// (seven bytes) or byte 6 (six bytes), the command goes to byte 12 and its checksum to byte
    /// 13.
    /// </summary>
    private const ushort CONTROL_COMMAND_ENTRY_MB = 25602;
    private const byte PARAMETER_7_ADDRESS = 4;
    private const byte PARAMETER_5_ADDRESS = 6;
    private const byte COMMAND_ADDRESS = 12;
    private const byte CHECKSUM_ADDR = 13;
    private const byte WRITE_SESSION_DATA_PART_1 = 0;
    private const byte WRITE_SESSION_DATA_PART_2 = 1;
    private const byte START_CONFIGURING_SESSION_CMD = 0x7D;

    /// <summary>
    /// Start addresses within the ZENTEVIK bank. The three records begin 12 addresses apart (9, 21,
    /// 33), and each holds a five-byte user id, a two-byte version and a three-byte timestamp. The
    /// case labels in ReadProgrammerTypeAndInterfaceId repeat these values.
    /// </summary>
    private const ushort ZENTEVIK_TRACEABILITY_MB = 25651;
    private const byte SESSION_COUNT_ADDRESS = 4;
    private const byte INTERNAL_TIME_CODE_ADDRESS = 6;
    private const byte RECORD0_PROGRAMMER_ID_ADDRESS = 9;
    private const byte RECORD0_INTERFACE_ID_ADDRESS = 10;
    private const byte RECORD0_USER_ID_ADDRESS = 11;
    private const byte RECORD0_PROGRAMMER_VERSION_ADDRESS = 16;
    private const byte RECORD0_SESSION_TIMESTAMP_ADDRESS = 18;
    private const byte RECORD1_PROGRAMMER_ID_ADDRESS = 21;
    private const byte RECORD1_INTERFACE_ID_ADDRESS = 22;
    private const byte RECORD1_USER_ID_ADDRESS = 23;
    private const byte RECORD1_PROGRAMMER_VERSION_ADDRESS = 28;
    private const byte RECORD1_SESSION_TIMESTAMP_ADDRESS = 30;
    private const byte RECORD2_PROGRAMMER_ID_ADDRESS = 33;
    private const byte RECORD2_INTERFACE_ID_ADDRESS = 34;
    private const byte RECORD2_USER_ID_ADDRESS = 35;
    private const byte RECORD2_PROGRAMMER_VERSION_ADDRESS = 40;
    private const byte RECORD2_SESSION_TIMESTAMP_ADDRESS = 42;

    private const string FEATURE_NAME = "Traceability";
    /// <summary>
    /// Every read reply is written into this object. ReadTraceabilityData replaces it before
    /// queueing its reads, so values from an earlier read are not carried over.
    /// </summary>
    private FeaturesHandler.TraceabilityData _traceabilityData;

    internal TraceabilityFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager) { }

    internal override FeaturesHandler.TraceabilityData Traceability
    {
        get
        {
            return _traceabilityData;
        }
    }

    /// <summary>
    /// Lists only the control command bank, which is the one ConfigureTracingByNode unlocks, writes
    /// and locks.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort> { CONTROL_COMMAND_ENTRY_MB };
    }

    /// <summary>
    /// All checks run before QueueAction is called, so an out-of-range argument throws straight to
    /// the caller and nothing is queued for the node.
    /// </summary>
    internal override void RecordTraceability(int programmerType, int interfaceType, long userId, Utility.SimpleVersion programmerVersion, int timeStamp, NetworkLayout.NetworkNode node)
    {
        // Both enum bounds are inclusive, so VT_SMSC_MODEM and VT_UNDEFINED are themselves
        // accepted. The same holds for IT_CABLE and IT_UNSPECIFIED below.
        if (programmerType < (int)ProgrammerTypes.VT_SMSC_MODEM || programmerType > (int)ProgrammerTypes.VT_UNDEFINED)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "programmerType", programmerType), "programmerType");
        }

        if (interfaceType < (int)InterfaceTypes.IT_CABLE || interfaceType > (int)InterfaceTypes.IT_UNSPECIFIED)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "interfaceType", interfaceType), "interfaceType");
        }

        // The accepted range is 1 to 0x3BFFF (245759). Such an id fits in 18 bits, so of the five
        // 7-bit segments built in ConfigureTracingByNode, segments 3 and 4 are always 0.
        if (userId > 0x3BFFF || userId < 1)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "userId", userId), "userId");
        }

        // Each version part has its own inclusive range: major 0-99, minor 0-13, micro 0-99,
        // update 0-59.
        if (programmerVersion.Major > 99 || programmerVersion.Major < 0)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "programmerVersion.Major", programmerVersion.Major), "programmerVersion");
        }

        if (programmerVersion.Minor > 13 || programmerVersion.Minor < 0)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "programmerVersion.Minor", programmerVersion.Minor), "programmerVersion");
        }

        if (programmerVersion.Micro > 99 || programmerVersion.Micro < 0)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "programmerVersion.Micro", programmerVersion.Micro), "programmerVersion");
        }

        if (programmerVersion.Update > 59 || programmerVersion.Update < 0)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "programmerVersion.Update", programmerVersion.Update), "programmerVersion");
        }

        // Only an upper limit of 0xFFFF (65535) is enforced on the timestamp.
        if (timeStamp > 0xFFFF)
        {
            throw new System.ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.DefaultText, "timeStamp", timeStamp), "timeStamp");
        }

        // The lambda captures the checked values, with programmerType and interfaceType narrowed
        // to byte here. QueueAction also receives the feature name, a Write status and the target
        // node.
        QueueAction(() =>
        {
            ConfigureTracingByNode(node, userId, (byte)programmerType, (byte)interfaceType, programmerVersion.Major, programmerVersion.Minor, programmerVersion.Micro, programmerVersion.Update, timeStamp);
        }, FEATURE_NAME, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal override void ReadTraceabilityData(NetworkLayout.NetworkNode node)
    {
        // Because this runs before queueing, the callback always has an object to fill. The
        // Traceability property returns this same instance while the replies come in.
        _traceabilityData = new FeaturesHandler.TraceabilityData();

        QueueAction(() =>
        {
            ReadTraceabilityDataByNode(node);
        }, FEATURE_NAME, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    private void ConfigureTracingByNode(NetworkLayout.NetworkNode node, long userId, byte programmerType, byte interfaceType, int versionMajor, int versionMinor, int versionMicro, int versionUpdate, int timeStamp)
    {
        // Each user-id byte keeps only its low 7 bits (mask 0x7F), so every byte sent has its top
        // bit clear. The shifts pick out segments 0, 7, 14, 21 and 28 bits up, and segment 4 is
        // sent first.
        byte userIdSegment0 = (byte)(userId & 0x7F);
        byte userIdSegment1 = (byte)((userId >> 7) & 0x7F);
        byte userIdSegment2 = (byte)((userId >> 14) & 0x7F);
        byte userIdSegment3 = (byte)((userId >> 21) & 0x7F);
        byte userIdSegment4 = (byte)((userId >> 28) & 0x7F);

        ushort part = (byte)versionMajor;
        part = (ushort)(part << 5 | (byte)versionMinor);
        part = (ushort)(part << 4 | (byte)versionMicro);
        part = (ushort)(part << 3 | (byte)versionUpdate);
        byte lowVersionSegment = (byte)(part & 0x7F);
        byte highVersionSegment = (byte)((part >> 7) & 0x7F);

        // RecordCodec splits the timestamp into three bytes, which the second block writes in the
        // order high, mid, low.
        RecordCodec.SplitTimeStamp(timeStamp, out byte lowTimeStampByte, out byte midTimeStampByte, out byte highTimeStampByte);

        // The bank stays unlocked across both command sequences and is locked only after the
        // second checksum. If a write in between throws, LockMemoryBank is not reached.
        UnlockMemoryBank(CONTROL_COMMAND_ENTRY_MB, node);

        // The user-id segments are written most significant first. For userId 300 the first five
        // bytes are 0, 0, 0, 2, 44 (300 >> 7 = 2 and 300 & 0x7F = 44), followed by the interface
        // type and the programmer type.
        byte[] mbWriteCommand = new byte[7]
        {
            userIdSegment4,
            userIdSegment3,
            userIdSegment2,
            userIdSegment1,
            userIdSegment0,
            interfaceType,
            programmerType
        };
        // First sequence: the seven parameter bytes go to addresses 4-10, the command byte to 12,
        // and to 13 a checksum computed over those same seven bytes plus the command byte. If
        // either array changes, the checksum must change with it.
        WriteMemoryBank(CONTROL_COMMAND_ENTRY_MB, PARAMETER_7_ADDRESS, mbWriteCommand, node);
        WriteMemoryBank(CONTROL_COMMAND_ENTRY_MB, COMMAND_ADDRESS, new byte[] { START_CONFIGURING_SESSION_CMD }, node);
        byte checkSum = Utility.Calculation.CalculateCheckSum(mbWriteCommand, new byte[] { START_CONFIGURING_SESSION_CMD });
        WriteMemoryBank(CONTROL_COMMAND_ENTRY_MB, CHECKSUM_ADDR, new byte[] { checkSum }, node);

        // Second block: three timestamp bytes, two version segments and a final 1. Written at
        // address 6, it covers 6-11 and so overlaps bytes 6-10 of the first block. The first
        // block's command and checksum are written before these bytes replace it.
        byte[] mbWriteCommand3 = new byte[6]
        {
            highTimeStampByte,
            midTimeStampByte,
            lowTimeStampByte,
            highVersionSegment,
            lowVersionSegment,
            1
        };
        WriteMemoryBank(CONTROL_COMMAND_ENTRY_MB, PARAMETER_5_ADDRESS, mbWriteCommand3, node);
        WriteMemoryBank(CONTROL_COMMAND_ENTRY_MB, COMMAND_ADDRESS, new byte[] { START_CONFIGURING_SESSION_CMD }, node);
        byte checkSum3 = Utility.Calculation.CalculateCheckSum(mbWriteCommand3, new byte[] { START_CONFIGURING_SESSION_CMD });
        WriteMemoryBank(CONTROL_COMMAND_ENTRY_MB, CHECKSUM_ADDR, new byte[] { checkSum3 }, node);

        LockMemoryBank(CONTROL_COMMAND_ENTRY_MB, node);
    }

    private void ReadTraceabilityDataByNode(NetworkLayout.NetworkNode node)
    {
        // Seventeen reads, one per field: the session count, the internal time code, then five
        // reads for each record. The callback tells replies apart only by their start address, so
        // every read here starts at a different address.
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, SESSION_COUNT_ADDRESS, 2, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, INTERNAL_TIME_CODE_ADDRESS, 3, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_PROGRAMMER_ID_ADDRESS, 1, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_INTERFACE_ID_ADDRESS, 1, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_USER_ID_ADDRESS, 5, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_PROGRAMMER_VERSION_ADDRESS, 2, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_SESSION_TIMESTAMP_ADDRESS, 3, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_PROGRAMMER_ID_ADDRESS, 1, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_INTERFACE_ID_ADDRESS, 1, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_USER_ID_ADDRESS, 5, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_PROGRAMMER_VERSION_ADDRESS, 2, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_SESSION_TIMESTAMP_ADDRESS, 3, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_PROGRAMMER_ID_ADDRESS, 1, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_INTERFACE_ID_ADDRESS, 1, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_USER_ID_ADDRESS, 5, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_PROGRAMMER_VERSION_ADDRESS, 2, ReadProgrammerTypeAndInterfaceId, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_SESSION_TIMESTAMP_ADDRESS, 3, ReadProgrammerTypeAndInterfaceId, node);
    }

    /// <summary>
    /// Dispatches a read reply by its start address into _traceabilityData. The case labels repeat
    /// the values of the ZENTEVIK address constants and must be kept in step with them. Replies
    /// with any other address are ignored.
    /// </summary>
    private void ReadProgrammerTypeAndInterfaceId(CommLayerInterface.CommunicationMessage message)
    {
        byte address = message.Addr;

        switch (address)
        {
            case 4:
                // Each byte adds 7 bits: Data[0] = 1 and Data[1] = 5 give 1 * 128 + 5 = 133.
                _traceabilityData.SessionCount = (message.Data[0] << 7) + message.Data[1];
                break;
            case 6:
                // The first byte is shifted by 16 and the second by 7, so bytes 1, 2, 3 give 65536
                // + 256 + 3 = 65795.
                _traceabilityData.InternalTimeCode = (message.Data[0] << 16) + (message.Data[1] << 7) + message.Data[2];
                break;
            case 9:
                // Cases 9-18, 21-30 and 33-42 fill records 0, 1 and 2 with the same five
                // decodings. The lengths requested in ReadTraceabilityDataByNode (1, 1, 5, 2, 3)
                // match how many Data bytes each case reads.
                _traceabilityData.TraceabilityRecords[0].ProgrammerId = message.Data[0];
                break;
            case 10:
                _traceabilityData.TraceabilityRecords[0].InterfaceId = message.Data[0];
                break;
            case 11:
                // ComposeUserId is given the five reply bytes in the order they were received.
                _traceabilityData.TraceabilityRecords[0].UserId = RecordCodec.ComposeUserId(message.Data[0], message.Data[1], message.Data[2], message.Data[3], message.Data[4]);
                break;
            case 16:
            {
                // SplitVersion returns four values, which are taken in order as major, minor,
                // micro and update.
                int[] programmerVersionSegments = RecordCodec.SplitVersion(message.Data[0], message.Data[1]);
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionMajor = programmerVersionSegments[0];
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionMinor = programmerVersionSegments[1];
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionMicro = programmerVersionSegments[2];
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionUpdate = programmerVersionSegments[3];
                break;
            }
            case 18:
                // ApplyTimeStamp is passed the three reply bytes together with the record it
                // updates.
                RecordCodec.ApplyTimeStamp(message.Data[0], message.Data[1], message.Data[2], _traceabilityData.TraceabilityRecords[0]);
                break;
            case 21:
                _traceabilityData.TraceabilityRecords[1].ProgrammerId = message.Data[0];
                break;
            case 22:
                _traceabilityData.TraceabilityRecords[1].InterfaceId = message.Data[0];
                break;
            case 23:
                _traceabilityData.TraceabilityRecords[1].UserId = RecordCodec.ComposeUserId(message.Data[0], message.Data[1], message.Data[2], message.Data[3], message.Data[4]);
                break;
            case 28:
            {
                int[] programmerVersionSegments = RecordCodec.SplitVersion(message.Data[0], message.Data[1]);
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionMajor = programmerVersionSegments[0];
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionMinor = programmerVersionSegments[1];
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionMicro = programmerVersionSegments[2];
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionUpdate = programmerVersionSegments[3];
                break;
            }
            case 30:
                RecordCodec.ApplyTimeStamp(message.Data[0], message.Data[1], message.Data[2], _traceabilityData.TraceabilityRecords[1]);
                break;
            case 33:
                _traceabilityData.TraceabilityRecords[2].ProgrammerId = message.Data[0];
                break;
            case 34:
                _traceabilityData.TraceabilityRecords[2].InterfaceId = message.Data[0];
                break;
            case 35:
                _traceabilityData.TraceabilityRecords[2].UserId = RecordCodec.ComposeUserId(message.Data[0], message.Data[1], message.Data[2], message.Data[3], message.Data[4]);
                break;
            case 40:
            {
                int[] programmerVersionSegments = RecordCodec.SplitVersion(message.Data[0], message.Data[1]);
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionMajor = programmerVersionSegments[0];
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionMinor = programmerVersionSegments[1];
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionMicro = programmerVersionSegments[2];
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionUpdate = programmerVersionSegments[3];
            }

                break;
            case 42:
                RecordCodec.ApplyTimeStamp(message.Data[0], message.Data[1], message.Data[2], _traceabilityData.TraceabilityRecords[2]);
                break;

        }
    }
}
#pragma warning restore S101, S103, S107, S1066, S109, S1067, S1450, S1104, S3060, S1199, S1200, S1117, S1192, S1309, S1121, S1226, S134, S125, S927, S2257, S2302, S2278, S1125, S4728, S4913
