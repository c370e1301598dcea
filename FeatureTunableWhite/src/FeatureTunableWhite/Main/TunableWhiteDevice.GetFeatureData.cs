/*
 * Reads and writes tunable-white settings on a network node through numbered memory banks, and
 * stores the parsed results in the shared FeatureData tables, one table per setting. Each request
 * method clears its tables and then queues a read. The read method calls ReadMemoryBank with a
 * parse callback, and that callback adds rows when the reply arrives. The parsers only add rows,
 * so the earlier clears are what stop a new request from piling onto the last result. Flex-tune
 * data takes two steps: a config read whose parser decides whether to read the flex-tune bank.
 * Writes are always done in the order unlock, write, lock.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;
using TunableWhite = Utility.FeatureSet.TunableWhite;

namespace FeatureTunableWhite.Main
{
    internal partial class TunableWhiteDevice : FeatureDeviceBase
    {
        public TunableWhiteDevice(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Lists the two bank arguments that the tuning-value and Tc-offset reads and writes use.
        /// The bank argument used by the config and flex-tune reads is not in this list.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { (ushort)cl.qu(110), (ushort)cl.qu(111) };
        }

        /// <summary>
        /// Clears exactly the 19 tables that ParseFeatureMessage fills, so every one of them is
        /// empty until the reply is parsed. TcOffset is not cleared here, and its bank is not read
        /// here.
        /// </summary>
        internal override void RequestFeatureValues(NetworkNode node)
        {
            FeatureData[TunableWhite.WarmX].Clear();
            FeatureData[TunableWhite.WarmY].Clear();
            FeatureData[TunableWhite.WarmLANRALIN].Clear();
            FeatureData[TunableWhite.CoolX].Clear();
            FeatureData[TunableWhite.CoolY].Clear();
            FeatureData[TunableWhite.CoolLANRALIN].Clear();
            FeatureData[TunableWhite.TcWarmest].Clear();
            FeatureData[TunableWhite.TcCoolest].Clear();
            FeatureData[TunableWhite.WarmRatedLm].Clear();
            FeatureData[TunableWhite.WarmRatedCurrent].Clear();
            FeatureData[TunableWhite.CoolRatedLm].Clear();
            FeatureData[TunableWhite.CoolRatedCurrent].Clear();
            FeatureData[TunableWhite.TcPhysicalWarmest].Clear();
            FeatureData[TunableWhite.TcPhysicalCoolest].Clear();
            FeatureData[TunableWhite.LightOutputOverTc].Clear();
            FeatureData[TunableWhite.PowerOnTc].Clear();
            FeatureData[TunableWhite.SystemFailureTc].Clear();
            FeatureData[TunableWhite.DutyCycles].Clear();
            FeatureData[TunableWhite.ConfigurationMethod].Clear();
            // Only the read is queued; the lambda runs later. The rows come from
            // ParseFeatureMessage when the reply arrives, not when this method returns.
            QueueAction(() => ReadTuningBank110(node), TunableWhite.Values, ReadWriteStatus.readwrite, node);
        }

        /// <summary>
        /// The FlexTuneProperties row only appears after ParseConfigMessage has handled the config
        /// reply. It may also need a second reply if the config value calls for a flex-tune read.
        /// </summary>
        internal override void RequestFlexTuneProperties(NetworkNode node)
        {
            FeatureData[TunableWhite.FlexTuneProperties].Clear();
            QueueAction(() => ReadConfigBank(node), TunableWhite.FlexTuneProperties, ReadWriteStatus.readwrite, node);
        }

        internal override void RefreshFlexTuneProperties(NetworkNode node)
        {
            // Unlike RequestFlexTuneProperties, this skips the config check and reads the
            // flex-tune bank directly. Like it, this clears the table first.
            FeatureData[TunableWhite.FlexTuneProperties].Clear();
            QueueAction(() => ReadFlexTuneBank(node), TunableWhite.FlexTuneProperties, ReadWriteStatus.readwrite, node);
        }

        protected override void ReadConfigBank(NetworkNode node)
        {
            // Uses the same bank argument as ReadFlexTuneBank but a different second argument and
            // a different callback. ParseConfigMessage acts on the reply.
            ReadMemoryBank((ushort)cl.qu(112), (byte)cl.qu(0), (byte)cl.qu(4), ParseConfigMessage, node);
        }

        protected override void ReadFlexTuneBank(NetworkNode node)
        {
            ReadMemoryBank((ushort)cl.qu(112), (byte)cl.qu(17), (byte)cl.qu(4), ParseFlexTuneMessage, node);
        }

        protected override void ReadTuningBank110(NetworkNode node)
        {
            // Reads with the same bank and start arguments that WriteValuesBank writes with. The
            // parsed values therefore reflect what that write stored.
            ReadMemoryBank((ushort)cl.qu(110), (byte)cl.qu(12), (byte)cl.qu(10), ParseFeatureMessage, node);
        }

        protected override void ReadTcOffsetBank(NetworkNode node)
        {
            // Fills only the TcOffset table through ParseTcOffsetMessage. Its bank and start
            // arguments match the ones WriteTuningBank writes with.
            ReadMemoryBank((ushort)cl.qu(111), (byte)cl.qu(12), (byte)cl.qu(3), ParseTcOffsetMessage, node);
        }

        /// <summary>
        /// All three calls name the same bank argument, and the write must sit between the unlock
        /// and the lock. Keep that sequence and that single bank if this is changed.
        /// </summary>
        protected override void WriteValuesBank(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank((ushort)cl.qu(110), node);
            WriteMemoryBank((ushort)cl.qu(110), (byte)cl.qu(12), values, node);
            LockMemoryBank((ushort)cl.qu(110), node);
        }

        protected override void WriteTuningBank(byte[] values, NetworkNode node)
        {
            // Same unlock, write, lock bracket as WriteValuesBank, aimed at the bank that
            // ReadTcOffsetBank reads.
            UnlockMemoryBank((ushort)cl.qu(111), node);
            WriteMemoryBank((ushort)cl.qu(111), (byte)cl.qu(12), values, node);
            LockMemoryBank((ushort)cl.qu(111), node);
        }

        /// <summary>
        /// Each setting becomes one row in its own table. Two-byte values are built by copying two
        /// reply bytes into a buffer and passing it to Conversion.ToUShort, so which byte goes into
        /// which buffer slot sets the result. Every row array holds one value, and its other slots
        /// stay null.
        /// </summary>
        protected override void ParseFeatureMessage(CommunicationMessage message)
        {
            // Stored as the raw byte with no conversion. LightOutputOverTc is the only other
            // single-byte setting handled this way.
            byte configurationMethod = message.Data[cl.qu(0)];
            object[] row = new object[cl.qu(4)];
            row[cl.qu(0)] = configurationMethod;
            FeatureData[TunableWhite.ConfigurationMethod].Rows.Add(row);

            byte[] buffer = new byte[cl.qu(3)];
            // Here the data arguments run 4 then 3, while every later pair runs upward by one.
            // Keep each pair exactly as written when editing, because swapping the two changes the
            // resulting value.
            buffer[cl.qu(0)] = message.Data[cl.qu(4)];
            buffer[cl.qu(4)] = message.Data[cl.qu(3)];
            ushort cool_x = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = cool_x;
            FeatureData[TunableWhite.CoolX].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(11)];
            buffer[cl.qu(4)] = message.Data[cl.qu(12)];
            ushort cool_y = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = cool_y;
            FeatureData[TunableWhite.CoolY].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(13)];
            buffer[cl.qu(4)] = message.Data[cl.qu(14)];
            ushort tc_physical_coolest = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = tc_physical_coolest;
            FeatureData[TunableWhite.TcPhysicalCoolest].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(15)];
            buffer[cl.qu(4)] = message.Data[cl.qu(16)];
            ushort rated_lm_cool = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = rated_lm_cool;
            FeatureData[TunableWhite.CoolRatedLm].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(17)];
            buffer[cl.qu(4)] = message.Data[cl.qu(18)];
            ushort rated_cur_cool = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = rated_cur_cool;
            FeatureData[TunableWhite.CoolRatedCurrent].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(19)];
            buffer[cl.qu(4)] = message.Data[cl.qu(20)];
            ushort warm_x = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = warm_x;
            FeatureData[TunableWhite.WarmX].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(21)];
            buffer[cl.qu(4)] = message.Data[cl.qu(22)];
            ushort warm_y = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = warm_y;
            FeatureData[TunableWhite.WarmY].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(23)];
            buffer[cl.qu(4)] = message.Data[cl.qu(24)];
            ushort tc_physical_warmest = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = tc_physical_warmest;
            FeatureData[TunableWhite.TcPhysicalWarmest].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(25)];
            buffer[cl.qu(4)] = message.Data[cl.qu(26)];
            ushort rated_lm_warm = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = rated_lm_warm;
            FeatureData[TunableWhite.WarmRatedLm].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(27)];
            buffer[cl.qu(4)] = message.Data[cl.qu(28)];
            ushort rated_cur_warm = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = rated_cur_warm;
            FeatureData[TunableWhite.WarmRatedCurrent].Rows.Add(row);

            // Kept as the raw reply byte, unlike the ushort values on either side of it.
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = message.Data[cl.qu(29)];
            FeatureData[TunableWhite.LightOutputOverTc].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(30)];
            buffer[cl.qu(4)] = message.Data[cl.qu(31)];
            ushort power_on_tc = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = power_on_tc;
            FeatureData[TunableWhite.PowerOnTc].Rows.Add(row);

            // The LANRALIN values come from positions after the power-on value. The parse order here
            // does not follow the position order in the reply.
            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(38)];
            buffer[cl.qu(4)] = message.Data[cl.qu(39)];
            ushort cool_lanralin = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = cool_lanralin;
            FeatureData[TunableWhite.CoolLANRALIN].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(40)];
            buffer[cl.qu(4)] = message.Data[cl.qu(41)];
            ushort warm_lanralin = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = warm_lanralin;
            FeatureData[TunableWhite.WarmLANRALIN].Rows.Add(row);

            // The loop runs 21 times, with index at 42, 45, … 102, and adds one DutyCycles row per
            // pass. For example, at index 45 the byte from argument 45 goes in one slot, and
            // arguments 46 and 47 form the ushort in the other. The last pass uses arguments 102
            // to 104. These rows use a row size argument different from the single-value tables.
            for (int index = 42; index <= 102; index += 3)
            {
                buffer = new byte[cl.qu(3)];
                buffer[cl.qu(0)] = message.Data[cl.qu(index + 1)];
                buffer[cl.qu(4)] = message.Data[cl.qu(index + 2)];
                row = new object[cl.qu(3)];
                row[cl.qu(0)] = message.Data[cl.qu(index)];
                row[cl.qu(4)] = Conversion.ToUShort(buffer);
                FeatureData[TunableWhite.DutyCycles].Rows.Add(row);
            }

            // These three values sit in the data between power-on Tc and the LANRALIN pair, yet they
            // are parsed last. Only the table they land in matters, not the order of parsing.
            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(32)];
            buffer[cl.qu(4)] = message.Data[cl.qu(33)];
            ushort tc_coolest = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = tc_coolest;
            FeatureData[TunableWhite.TcCoolest].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(34)];
            buffer[cl.qu(4)] = message.Data[cl.qu(35)];
            ushort tc_warmest = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = tc_warmest;
            FeatureData[TunableWhite.TcWarmest].Rows.Add(row);

            buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(36)];
            buffer[cl.qu(4)] = message.Data[cl.qu(37)];
            ushort sys_fail = Conversion.ToUShort(buffer);
            row = new object[cl.qu(4)];
            row[cl.qu(0)] = sys_fail;
            FeatureData[TunableWhite.SystemFailureTc].Rows.Add(row);
        }

        protected override void ParseTcOffsetMessage(CommunicationMessage message)
        {
            // This is the only value converted with Conversion.ToShort, so the offset is held as a
            // signed short and may be negative. Every other two-byte value here is a ushort.
            byte[] buffer = new byte[cl.qu(3)];
            buffer[cl.qu(0)] = message.Data[cl.qu(0)];
            buffer[cl.qu(4)] = message.Data[cl.qu(4)];
            short offset = (Conversion.ToShort(buffer));
            object[] row = new object[cl.qu(4)];
            row[cl.qu(0)] = offset;
            FeatureData[TunableWhite.TcOffset].Rows.Add(row);
        }

        protected override void ParseConfigMessage(CommunicationMessage message)
        {
            // The first reply byte picks the path. On a match, the row is filled later by
            // ParseFlexTuneMessage after a second read. Otherwise a row is added at once, so
            // FlexTuneProperties never stays empty after the config reply.
            byte configurationMethod = message.Data[cl.qu(0)];
            if (configurationMethod == cl.qu(17))
            {
                // Matches ReadFlexTuneBank but is called directly rather than queued. It targets
                // the node that sent this reply.
                ReadMemoryBank((ushort)cl.qu(112), (byte)cl.qu(17), (byte)cl.qu(4), ParseFlexTuneMessage, message.Node);
            }
            else
            {
                object[] row = new object[cl.qu(4)];
                // Stores the value returned by cl.qu(0) without a byte cast. ParseFlexTuneMessage
                // stores a byte, so code reading this table may see either type.
                row[cl.qu(0)] = cl.qu(0);
                FeatureData[TunableWhite.FlexTuneProperties].Rows.Add(row);
            }
        }

        protected override void ParseFlexTuneMessage(CommunicationMessage message)
        {
            // Reached either straight from RefreshFlexTuneProperties or through
            // ParseConfigMessage. In both cases it adds one row holding the raw reply byte.
            object[] row = new object[cl.qu(4)];
            row[cl.qu(0)] = message.Data[cl.qu(0)];
            FeatureData[TunableWhite.FlexTuneProperties].Rows.Add(row);
        }
    }
}
