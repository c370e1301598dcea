/*
 * Reads and writes the same FENRARA bank addresses as AlternateDimmingController, but stores each
 * 16-bit dimming word low byte first. ReadDimmingState requests dim start, dim stop and
 * switch-off. ParseDimMessage rebuilds each word with Data[0] as the low byte and Data[1] as the
 * high byte, and reports the set on the switch-off reply. The setters convert their values to
 * bytes and write them between an unlock and a lock of that bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using CommLayer;

namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Memory bank access for dimming and occupancy values stored least significant byte first
    /// </summary>
    internal class LegacyDimmingController : p
    {
        /// <summary>
        /// Every access in this class goes to the FENRARA memory bank, and the bank list below says so.
        /// </summary>
        internal LegacyDimmingController(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        /// <summary>
        /// Builds a new list on every call, holding only the FENRARA bank.
        /// </summary>
        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16> { Constants.MemoryBankFenrara };
        }

        /// <summary>
        /// Makes three 2-byte reads with switch-off last, since ParseDimMessage reports the set
        /// only on that reply.
        /// </summary>
        protected override void ReadDimmingState(NetworkNode node)
        {
            ReadMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStartVarStart, 2,
                    DimMessageReceived, node);

            ReadMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStopVarStart, 2,
                    DimMessageReceived, node);

            ReadMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccSwitchOffVarStart, 2,
                    DimMessageReceived, node);
        }

        /// <summary>
        /// Reads the one-byte level at the photocell config address for HandleLevelMessage;
        /// SetDimLevel writes that same byte.
        /// </summary>
        protected override void ReadDimStartBank(NetworkNode node)
        {
            ReadMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorPhotocellConfigAddr, 
                            1, 
                            HandleLevelMessage, node);
        }

        protected override void SetFixtureOccupancy(Int32 dimStart, Int32 dimStop, Int32 switchOff, NetworkNode node)
        {
            // Convert.ToUInt16 throws OverflowException for values outside 0-65535, before any
            // write takes place.
            Byte[] dimStartByte = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            Byte[] dimStopByte = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
            Byte[] switchOffByte = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

            //As BitConverter class in .Net Compact Framework has an issue of returning bytes in reversed 
            //order based on the endian-ness of the system, it is being handled here
            if (BitConverter.IsLittleEndian == false)
            {
                // Reversal happens only on big-endian hosts. Example: 300 is 0x012C, and GetBytes
                // there gives {0x01, 0x2C}, which is reversed to {0x2C, 0x01}. A little-endian
                // host already yields {0x2C, 0x01} without reversal.
                Array.Reverse(dimStartByte);
                Array.Reverse(dimStopByte);
                Array.Reverse(switchOffByte);
            }

            // The writes are bracketed by this unlock and the lock below on the same bank, so new
            // writes belong inside that pair.
            UnlockMemoryBank(Constants.MemoryBankFenrara, node);

            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStartVarStart, dimStartByte, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStopVarStart, dimStopByte, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccSwitchOffVarStart, switchOffByte, node);

            LockMemoryBank(Constants.MemoryBankFenrara, node);
        }

        /// <summary>
        /// This two-value form does not write the switch-off word.
        /// </summary>
        protected override void SetFixtureOccupancy(Int32 dimStart, Int32 dimStop, NetworkNode node)
        {
            Byte[] dimStartByte = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            Byte[] dimStopByte = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

            if (BitConverter.IsLittleEndian == false)
            {
                Array.Reverse(dimStartByte);
                Array.Reverse(dimStopByte);
            }

            UnlockMemoryBank(Constants.MemoryBankFenrara, node);

            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStartVarStart, dimStartByte, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStopVarStart, dimStopByte, node);

            LockMemoryBank(Constants.MemoryBankFenrara, node);
        }

        protected override void SetDimLevel(Int32 dimLevel, NetworkNode node)
        {
            // Convert.ToByte throws OverflowException outside 0-255, and nothing is written in
            // that case.
            Byte data = Convert.ToByte(dimLevel);
            UnlockMemoryBank(Constants.MemoryBankFenrara, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorPhotocellConfigAddr, new Byte[1] { data }, node);
            LockMemoryBank(Constants.MemoryBankFenrara, node);
        }

        protected override void ParseDimMessage(CommunicationMessage message)
        {
            // Replies from other addresses are ignored, and each matched reply must carry two
            // bytes.
            if (message.Addr == Constants.FenraraIndoorOccDimStartVarStart)
            {
                // Low byte comes first: {0x2C, 0x01} gives (0x01 << 8) + 0x2C = 300.
                _dimStart = (message.Data[1] << 8) + (int)message.Data[0];
            }
            else if (message.Addr == Constants.FenraraIndoorOccDimStopVarStart)
            {
                _dimStop = (message.Data[1] << 8) + (int)message.Data[0];
            }
            else if (message.Addr == Constants.FenraraIndoorOccSwitchOffVarStart)
            {
                _switchOff = (message.Data[1] << 8) + (int)message.Data[0];
                // Uses whatever dim start and stop hold at this moment, so they match the device
                // only if their replies came first.
                OccupancyConfigReceived(_dimStart, _dimStop, _switchOff);
            }
        }

        protected override void HandleLevelMessage(CommunicationMessage message)
        {
            // Passes the level byte on as a value from 0 to 255.
            OnDeviceRead(Convert.ToInt32(message.Data[0]));
        }
    }
}
