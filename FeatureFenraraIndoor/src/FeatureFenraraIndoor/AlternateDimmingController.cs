/*
 * Reads and writes a fixture's occupancy dimming words and a one-byte level in the FENRARA memory
 * bank, storing each 16-bit word high byte first. ReadDimmingState requests the dim start, dim
 * stop and switch-off words. ParseDimMessage rebuilds each word from its two reply bytes and
 * reports all three once the switch-off reply arrives. The setters convert their values to bytes
 * and write them between an unlock and a lock of that bank.
 */
using System;
using System.Data;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;
using System.Collections.Generic;

namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Memory bank access for dimming and occupancy values stored most significant byte first
    /// </summary>
    internal class AlternateDimmingController : p
    {
        internal AlternateDimmingController(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        /// <summary>
        /// Builds a new list on every call, holding only the FENRARA bank, which is the one bank
        /// this class reads or writes.
        /// </summary>
        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16> { Constants.MemoryBankFenrara };
        }

        /// <summary>
        /// The switch-off read goes last, and ParseDimMessage reports the set only when that
        /// address answers.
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
        /// Reads one byte at the photocell config address, the same byte SetDimLevel writes, and
        /// passes the reply to HandleLevelMessage.
        /// </summary>
        protected override void ReadDimStartBank(NetworkNode node)
        {
            ReadMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorPhotocellConfigAddr, 
                            1, 
                            HandleLevelMessage, node);
        }

        protected override void SetFixtureOccupancy(Int32 dimStart, Int32 dimStop, Int32 switchOff, NetworkNode node)
        {
            // Convert.ToUInt16 throws OverflowException for values outside 0-65535, so bad input
            // stops before the bank is unlocked.
            Byte[] dimStartByte = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            Byte[] dimStopByte = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
            Byte[] switchOffByte = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

            //As BitConverter class in .Net Compact Framework has an issue of returning bytes in reversed 
            //order based on the endian-ness of the system, it is being handled here
            if (BitConverter.IsLittleEndian == true)
            {
                // Example: 300 is 0x012C. GetBytes on a little-endian host gives {0x2C, 0x01},
                // which is reversed to {0x01, 0x2C}. ParseDimMessage reads that back as (0x01 <<
                // 8) + 0x2C = 300.
                Array.Reverse(dimStartByte);
                Array.Reverse(dimStopByte);
                Array.Reverse(switchOffByte);
            }

            // The writes sit between this unlock and the matching lock on the same bank, so any
            // added write belongs inside that pair.
            UnlockMemoryBank(Constants.MemoryBankFenrara, node);

            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStartVarStart, dimStartByte, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccDimStopVarStart, dimStopByte, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorOccSwitchOffVarStart, switchOffByte, node);

            LockMemoryBank(Constants.MemoryBankFenrara, node);
        }

        /// <summary>
        /// Works like the three-value overload but leaves the switch-off word unwritten.
        /// </summary>
        protected override void SetFixtureOccupancy(Int32 dimStart, Int32 dimStop, NetworkNode node)
        {
            Byte[] dimStartByte = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            Byte[] dimStopByte = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

            if (BitConverter.IsLittleEndian == true)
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
            // Convert.ToByte throws OverflowException outside 0-255 before the unlock, so nothing
            // is written in that case.
            Byte data = Convert.ToByte(dimLevel);
            UnlockMemoryBank(Constants.MemoryBankFenrara, node);
            WriteMemoryBank(Constants.MemoryBankFenrara, Constants.FenraraIndoorPhotocellConfigAddr, new Byte[1] { data }, node);
            LockMemoryBank(Constants.MemoryBankFenrara, node);
        }

        protected override void ParseDimMessage(CommunicationMessage message)
        {
            // Replies are matched on their start address, and replies from other addresses are
            // ignored. Data needs at least two bytes, which the 2-byte reads request.
            if (message.Addr == Constants.FenraraIndoorOccDimStartVarStart)
            {
                _dimStart = (message.Data[0] << 8) + (int)message.Data[1];
            }
            else if (message.Addr == Constants.FenraraIndoorOccDimStopVarStart)
            {
                _dimStop = (message.Data[0] << 8) + (int)message.Data[1];
            }
            else if (message.Addr == Constants.FenraraIndoorOccSwitchOffVarStart)
            {
                _switchOff = (message.Data[0] << 8) + (int)message.Data[1];
                // Reports the fields as they stand at this moment, so dim start and stop hold
                // their own reply values only if those replies arrived first.
                OccupancyConfigReceived(_dimStart, _dimStop, _switchOff);
            }
        }

        protected override void HandleLevelMessage(CommunicationMessage message)
        {
            // The single level byte arrives as a value from 0 to 255.
            OnDeviceRead(Convert.ToInt32(message.Data[0]));
        }
    }
}
