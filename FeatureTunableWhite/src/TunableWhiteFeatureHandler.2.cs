/*
 * Reads and writes a node's tunable-white settings, which are held in two memory banks, 0x006A and
 * 0x006B, and turns the returned bytes into rows of the shared FeatureData tables. ReadFeature
 * empties the tables it fills and queues a read of the primary bank. The reply reaches
 * HandleBankMessage, which cuts fixed byte offsets into one row per value plus a list of
 * duty-cycle pairs. The secondary bank holds a single signed value, parsed by
 * HandleTcOffsetMessage. Each write wraps its bank in an unlock, write, lock sequence.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Every member overrides a FeatureDeviceBase member. The constructor only passes the communication
/// manager on to the base class.
/// </summary>
class TunableWhiteFeatureHandler : FeatureDeviceBase {
    public TunableWhiteFeatureHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Lists the two banks that the read and write methods below use, primary 0x006A and secondary
    /// 0x006B. Keep this list in step if a bank number changes there.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 0x006A, 0x006B }; 
    }
    
    internal override void ReadFeature(NetworkNode node) {
        
        // Empties each table that HandleBankMessage fills, so a repeated read replaces earlier
        // rows instead of appending to them. This matters most for DutyCycles, which gains 21 rows
        // per parsed reply. TcOffset, filled by HandleTcOffsetMessage, is not cleared here.
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();

        // The read is not done here. It is queued as a Pending action on Values for this node, and
        // the lambda captures node so the later call reads the same device.
        QueueAction(() => this.ReadPrimaryBank(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.Pending, node);
    }


    /// <summary>
    /// Read the primary memory bank
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadPrimaryBank(NetworkNode node)
    {
         // Requests bank 0x006A with HandleBankMessage as the callback. 0x68 is 104, which matches
         // the highest byte index, 103, that the parser reads, so the parser relies on a reply of
         // at least 104 bytes.
         ReadMemoryBank(0x006A, 0x0B, 0x68, HandleBankMessage, node);
    }


    /// <summary>
    /// Read the secondary memory bank
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadSecondaryBank(NetworkNode node)
    {
         // Requests bank 0x006B with HandleTcOffsetMessage as the callback. 0x02 is 2, the number
         // of bytes that handler combines into one value.
         ReadMemoryBank(0x006B, 0x0B, 0x02, HandleTcOffsetMessage, node);
    }


    /// <summary>
    /// Write the primary memory bank
    /// </summary>
    /// <param name="values"></param>
    /// <param name="node"></param>
    protected override void WritePrimaryBank(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock run in this order for bank 0x006A, so the bank ends up locked
        // again after each write. values is passed on as given, with the same 0x0B argument used
        // by the read.
        UnlockMemoryBank(0x006A, node);
        WriteMemoryBank(0x006A, 0x0B, values, node);
        LockMemoryBank(0x006A, node);
    }


    /// <summary>
    /// Write the secondary memory bank
    /// </summary>
    /// <param name="values"></param>
    /// <param name="node"></param>
    protected override void WriteSecondaryBank(byte[] values, NetworkNode node)
    {
        // Same unlock, write, lock order as the primary bank, applied to 0x006B. The caller
        // supplies values, and the read side parses two bytes from this bank.
        UnlockMemoryBank(0x006B, node);
        WriteMemoryBank(0x006B, 0x0B, values, node);
        LockMemoryBank(0x006B, node);
    }


    /// <summary>
    /// Parses the content of the primary memory bank.
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleBankMessage(CommunicationMessage message)
    {
        // temp is reused for each two-byte field, so each value is added to its table before temp
        // is overwritten. rated_current and rated_lumens hold only the warm rated values.
        ushort temp;
        ushort rated_current;
        ushort rated_lumens;

        // Get behavior flags
        byte behaviorFlags = message.Data[0];
       
        {
            // Configuration Method
            FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(new object[] { behaviorFlags });

            // Set CoolX
            temp = Conversion.ToUShort(new byte[] { message.Data[1], message.Data[2] });
            // Bytes 1 and 2 form CoolX. Bytes 3 to 9 are not parsed, and CoolY starts at byte 10.
            // Every two-byte field in this method passes its bytes to Conversion.ToUShort in
            // ascending offset order.
            FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(new object[] { temp });
        }

        {
            // Read CoolY
            temp =  Conversion.ToUShort(new byte[] { message.Data[10], message.Data[11] });
            // CoolY and the physical coolest value take bytes 10 to 13, and the cool rated pair
            // follows at 14 to 17.
            FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(new object[] { temp });

            // TC Reported Physical Cool Temp
            temp = Conversion.ToUShort(new byte[] { message.Data[12], message.Data[13] });
            FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(new object[] { temp });
        }

        {
            // Set Cool Rated Lumens
            temp = Conversion.ToUShort(new byte[] { message.Data[14], message.Data[15] });
            FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(new object[] { temp });

            // Cool Rated Current
            temp = Conversion.ToUShort(new byte[] { message.Data[16], message.Data[17] });
            FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(new object[] { temp });
        }

        {
            //Warm X
            temp = Conversion.ToUShort(new byte[] { message.Data[18], message.Data[19] });
            // The warm fields mirror the cool ones: chromaticity at bytes 18 to 21, then the
            // physical warmest value at 22 and 23.
            FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(new object[] { temp });

            //Warm Y
            temp = Conversion.ToUShort(new byte[] { message.Data[20], message.Data[21] });
            FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(new object[] { temp });
        }

        {
            // TC Reported Physical Warm Temp
            temp = Conversion.ToUShort(new byte[] { message.Data[22], message.Data[23] });
            FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(new object[] { temp });
        }

        {
            // set the warm rated lumens
            rated_lumens = Conversion.ToUShort(new byte[] { message.Data[24], message.Data[25] });
            // Warm rated lumens at bytes 24 and 25 and warm rated current at bytes 26 and 27 end
            // the warm block.
            FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(new object[] { rated_lumens });
            // set the warm rated current
            rated_current = Conversion.ToUShort(new byte[] { message.Data[26], message.Data[27] });
            FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(new object[] { rated_current });
        }

        {
            // Light Output Over Temperature
            FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(new object[] { message.Data[28] });
            // Byte 28 is stored as a raw byte, while the Power On value spans bytes 29 and 30.
            // Bytes 31 to 36 are parsed near the end of this method.
            temp = Conversion.ToUShort(new byte[] { message.Data[29], message.Data[30] });
            // Power On TC
            FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(new object[] { temp });
        }

        {
            // CoolLANRALIN
            temp = Conversion.ToUShort(new byte[] { message.Data[37], message.Data[38] });
            // The LANRALIN values follow the temperature limits at bytes 37 to 40.
            FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(new object[] { temp });

            // WarmLANRALIN
            temp = Conversion.ToUShort(new byte[] { message.Data[39], message.Data[40] });
            FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(new object[] { temp });
        }
        
        {
            // Duty Cycles
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[41], Conversion.ToUShort(new byte[] { message.Data[42], message.Data[43] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[44], Conversion.ToUShort(new byte[] { message.Data[45], message.Data[46] }) });
        }

        {
            // The brace blocks only group lines and change nothing. Rows are added in ascending
            // byte order, so the row at index i in DutyCycles came from bytes 41 + 3i to 43 + 3i.
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[47], Conversion.ToUShort(new byte[] { message.Data[48], message.Data[49] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[50], Conversion.ToUShort(new byte[] { message.Data[51], message.Data[52] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[53], Conversion.ToUShort(new byte[] { message.Data[54], message.Data[55] }) });
        }

        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[56], Conversion.ToUShort(new byte[] { message.Data[57], message.Data[58] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[59], Conversion.ToUShort(new byte[] { message.Data[60], message.Data[61] }) });
        }
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[62], Conversion.ToUShort(new byte[] { message.Data[63], message.Data[64] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[65], Conversion.ToUShort(new byte[] { message.Data[66], message.Data[67] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[68], Conversion.ToUShort(new byte[] { message.Data[69], message.Data[70] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[71], Conversion.ToUShort(new byte[] { message.Data[72], message.Data[73] }) });
        }

        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[74], Conversion.ToUShort(new byte[] { message.Data[75], message.Data[76] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[77], Conversion.ToUShort(new byte[] { message.Data[78], message.Data[79] }) });
        }

        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[80], Conversion.ToUShort(new byte[] { message.Data[81], message.Data[82] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[83], Conversion.ToUShort(new byte[] { message.Data[84], message.Data[85] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[86], Conversion.ToUShort(new byte[] { message.Data[87], message.Data[88] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[89], Conversion.ToUShort(new byte[] { message.Data[90], message.Data[91] }) });
        }

        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[92], Conversion.ToUShort(new byte[] { message.Data[93], message.Data[94] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[95], Conversion.ToUShort(new byte[] { message.Data[96], message.Data[97] }) });
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[98], Conversion.ToUShort(new byte[] { message.Data[99], message.Data[100] }) });
        }

        {
            // The 21st record, bytes 101 to 103, is the last data read from the primary bank.
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[101], Conversion.ToUShort(new byte[] { message.Data[102], message.Data[103] }) });
        }

        {
            // TC Reported Cool Channel Coolest Temp
            temp = Conversion.ToUShort(new byte[] { message.Data[31], message.Data[32] });
            // This field and the two below sit at bytes 31 to 36, between Power On and the
            // LANRALIN pair, but are parsed last. Each goes to its own table, so parsing them at
            // the end does not change what is stored.
            FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(new object[] { temp });
        }

        {
            // TC Reported Cool Channel Warmest Temp
            temp = Conversion.ToUShort(new byte[] { message.Data[33], message.Data[34] });
            FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(new object[] { temp });
        }

        {
            // System Failure TC
            temp = Conversion.ToUShort(new byte[] { message.Data[35], message.Data[36] });
            // Bytes 35 and 36 complete the coverage of offsets 0 to 103, apart from bytes 3 to 9.
            FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(new object[] { temp });
        }
    }

    /// <summary>
    /// Reads the two bytes of bank 0x006B with ToShort rather than ToUShort, so the stored value is
    /// signed and may be negative. Each call adds one row to TcOffset without removing earlier
    /// ones.
    /// </summary>
    protected override void HandleTcOffsetMessage(CommunicationMessage message)
    {
        // Calculate the threshold
        short threshold = Conversion.ToShort(new byte[] { message.Data[0], message.Data[1] });

        // Add result to the Feature/Featurevalue
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(new object[] { threshold });
    }
}
