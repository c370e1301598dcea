/*
 * Reads and writes the amp-dim start and stop voltages and levels in one memory bank of a network
 * node, and exposes read results as rows of a four-column DataTable. ProcessNode and
 * ProcessNodeWithLevels clear the table and queue the actual work. On the read path, OnProcessNode
 * reads 18 bytes from address 3 and ReadAmpDimCompleted decodes them into a row. On the write
 * path, OnProcessNodeWithLevels encodes the values into the same 18-byte layout and writes it
 * between an unlock and a lock of the bank. Levels are stored scaled by Constant.GAIN.
 */
using System.Collections.Generic;
using System;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Data;
using System.Linq;
using Utility;

namespace FeatureAmpDim
{
    internal class AmpDimFeature : AmpDimScriptBase
    {
        /// <summary>
        /// This is the only bank the feature touches, as UsedMemoryBanks reports.
        /// </summary>
        private const UInt16 FEATURE_MB = 52082;
        private const byte VALUES_ADDRESS = 3;

        internal AmpDimFeature(ICommunicationManager commManager) : base(commManager)
        {
            // The values are kept under the AmpDimLed names that the AmpDimLed data handler reads.
            DataTable table = new DataTable(FeatureSet.AmpDimLed.Values);
            table.Columns.Add(FeatureSet.AmpDimLed.StartVoltage, typeof(int));
            table.Columns.Add(FeatureSet.AmpDimLed.StopVoltage, typeof(int));
            table.Columns.Add(FeatureSet.AmpDimLed.StartLevel, typeof(int));
            table.Columns.Add(FeatureSet.AmpDimLed.StopLevel, typeof(int));
            FeatureData.Add(FeatureSet.AmpDimLed.Values, table);
        }

        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16> { FEATURE_MB };
        }

        /// <summary>
        /// The table is cleared before queueing so that a new read result is not appended after
        /// stale rows.
        /// </summary>
        internal override void ProcessNode(NetworkNode node)
        {
            FeatureData[FeatureSet.AmpDimLed.Values].Clear();
            QueueAction(() => OnProcessNode(node), FeatureSet.AmpDimLed.Values, ReadWriteStatus.Read, node);
        }

        protected override void OnProcessNode(NetworkNode node)
        {
            ReadMemoryBank(FEATURE_MB, VALUES_ADDRESS, 18, ReadAmpDimCompleted, node);
        }

        protected override void OnProcessNodeWithLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
        {
            byte[] voltages, normVoltages;
            int norm_startlevel = (int)Math.Round(startlevel * Constant.GAIN);
            int norm_stoplevel = (int)Math.Round(stopLevel * Constant.GAIN);

            // Reversing the BitConverter output puts the high byte at index 0 on a little-endian
            // host.
            normVoltages = BitConverter.GetBytes(Convert.ToInt16(startVoltage));           
            Array.Reverse(normVoltages);
            voltages = BitConverter.GetBytes(Convert.ToInt16(stopVoltage));            
            Array.Reverse(voltages);

            // The start voltage goes high byte first into bytes 0–1 and the stop voltage low byte
            // first into bytes 2–3, mirroring the decode. For a stop voltage of 300 (0x012C),
            // data[2]=0x2C and data[3]=0x01. Bytes 5–12 and 14–17 are written as zero.
            byte[] data = new byte[18];
            data[0] = normVoltages[0];
            data[1] = normVoltages[1];
            data[4] = (byte)norm_startlevel;
            data[3] = voltages[0];
            data[2] = voltages[1];
            data[13] = (byte)norm_stoplevel;

            // The write is issued between an unlock and a lock of the same bank, in that order.
            UnlockMemoryBank(FEATURE_MB, node);
            WriteMemoryBank(FEATURE_MB, VALUES_ADDRESS, data, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// All four range checks run before the table is cleared or anything is queued, so invalid
        /// input throws ArgumentException and leaves the existing rows intact.
        /// </summary>
        internal override void ProcessNodeWithLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
        {
            if (startlevel > Constant.MAX_LEVEL || startlevel < Constant.START_LEVEL)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.AmpDimLed.STARTLEVEL_TEXT, Constant.START_LEVEL));
            }
            if (stopLevel > Constant.MAX_LEVEL || stopLevel < Constant.START_LEVEL)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.AmpDimLed.STOPLEVEL_TEXT, Constant.START_LEVEL));
            }
            if (startVoltage < Constant.MIN_LEVEL_VOLTAGE || startVoltage > Constant.MAX_VOLTAGE)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.AmpDimLed.STARTVOLTAGE_TEXT, Constant.MAX_VOLTAGE));
            }
            if (stopVoltage < Constant.MIN_STOP_VOLTAGE || stopVoltage > Constant.MAX_STOP_VOLTAGE)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.AmpDimLed.STOPVOLTAGE_TEXT, Constant.MAX_VOLTAGE));
            }
            FeatureData[FeatureSet.AmpDimLed.Values].Clear();
            QueueAction(() => OnProcessNodeWithLevels(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDimLed.Values, ReadWriteStatus.Write, node);

        }
        /// <summary>
        /// Inverts the write encoding: bytes 0–1 are read high byte first and bytes 2–3 low byte
        /// first. The levels at bytes 4 and 13 are divided by GAIN and rounded. Each completed read
        /// adds one row.
        /// </summary>
        private void ReadAmpDimCompleted(CommunicationMessage message)
        {
            int startVoltage = (message.Data[0] << 8) + message.Data[1];
            int stopVoltage = (message.Data[3] << 8) + message.Data[2];
            int startlevel = (int)Math.Round(message.Data[4] / Constant.GAIN);
            int stopLevel = (int)Math.Round(message.Data[13] / Constant.GAIN);
            FeatureData[FeatureSet.AmpDimLed.Values].Rows.Add(startVoltage, stopVoltage, startlevel, stopLevel);
        }
    }
}
