/*
 * Reads and writes a dimmer's level and its dimming start, dimming stop and switch-off values
 * through one device memory bank. Every write follows the same sequence: unlock the bank, do one
 * or more writes, then lock the same bank. Sixteen-bit values are sent as two bytes, high byte
 * first, whatever the host's byte order. Reads are asynchronous: ReadDimmerConfig issues three
 * reads, and HandleDimmerMessage caches the start and stop replies and reports all three values
 * once the switch-off reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using PRIBEVIO.Omny.CommLayerInterface;
using PRIBEVIO.Omny;
using PRIBEVIO.Omny.NetworkLayout;
using PRIBEVIO.Omny.Status;
using PRIBEVIO.Omny.Framework.DB_Config.Logging;

namespace PRIBEVIO.Omny.FeatureFenraraIndoor
{
    class DimmerBankHandlerAlt : OmnyV3IndoorHS
    {
        internal DimmerBankHandlerAlt(CommLayer.ICommunicationManager commManager) : base(commManager)
        {
        }

        protected override void ReadStatusByte(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(6), (byte)ConstantProvider.tb(0), HandleStatusMessage, node);
        }

        protected override void WriteDimLevel(int dimLevel, NetworkNode node)
        {
            // Convert.ToByte throws OverflowException for values outside 0 to 255, so an
            // out-of-range level fails before the bank is unlocked.
            byte level = Convert.ToByte(dimLevel);

            // Unlock memory bank
            UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);

            // Write dimming level
            byte[] _values = new byte[ConstantProvider.tb(0)];
            // Only the element at index tb(2) carries the level; every other element of the buffer
            // stays zero and is written along with it.
            _values[ConstantProvider.tb(2)] = level;
            WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(6), _values, node);

            // Lock memory bank
            LockMemoryBank((ushort)ConstantProvider.tb(31), node);
        }

        protected override void DoSwitching(int dimStart, int dimStop, int switchOff, NetworkNode node)
        {
            // Convert.ToUInt16 throws for negative values or values above 65535, before anything
            // is written; GetBytes returns the two bytes in host order.
            byte[] start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            byte[] stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
            byte[] off = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
            // Reversing on little-endian hosts makes every buffer big-endian on all hosts; for
            // example, 300 (0x012C) is sent as 0x01 then 0x2C.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(start);
                Array.Reverse(stop);
                Array.Reverse(off);
            }
            // The three writes share one unlock and lock pair, so any added write must stay
            // between them and target the same bank.
            UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);
            WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(7), start, node);
            WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(32), stop, node);
            WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(22), off, node);
            LockMemoryBank((ushort)ConstantProvider.tb(31), node);
        }

        protected override void DoSwitching(int dimStart, int dimStop, NetworkNode node)
        {
            // Uses the same conversion as the three-value overload, but the switch-off value is
            // not written here.
            byte[] start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            byte[] stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(start);
                Array.Reverse(stop);
            }
            UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);
            WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(7), start, node);
            WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(32), stop, node);
            LockMemoryBank((ushort)ConstantProvider.tb(31), node);
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { (ushort)ConstantProvider.tb(31) };
        }


        #region Asynchronous methods

        /// <summary>
        /// Try to read the dimming start, the dimming stop and the switch-off time.
        /// </summary>
        protected override void ReadDimmerConfig(NetworkNode node)
        {
            // The reads are issued in the order start, stop, switch-off, and HandleDimmerMessage
            // reports only on the switch-off reply, so changing this order could report start or
            // stop values left over from an earlier read.
            ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(7), (byte)ConstantProvider.tb(3), OnGetData, node);
            ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(32), (byte)ConstantProvider.tb(3), OnGetData, node);
            ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(22), (byte)ConstantProvider.tb(3), OnGetData, node);
        }

        protected override void HandleDimmerMessage(CommunicationMessage message)
        {
            byte Addr = message.Addr;
            if (Addr == ConstantProvider.tb(7))
            {
                // Builds the value from two data bytes: the byte at index tb(2) is shifted left
                // and the byte at index tb(0) is added to it.
                _dimStart = (message.Data[ConstantProvider.tb(2)] << ConstantProvider.tb(32)) + message.Data[ConstantProvider.tb(0)];
            }
            else if (Addr == ConstantProvider.tb(32))
            {
                _dimStop = (message.Data[ConstantProvider.tb(2)] << ConstantProvider.tb(32)) + message.Data[ConstantProvider.tb(0)];
            }
            else if (message.Addr == ConstantProvider.tb(22))
            {
                _switchOff = (message.Data[ConstantProvider.tb(2)] << ConstantProvider.tb(32)) + message.Data[ConstantProvider.tb(0)];
                // Start and stop come from fields filled by earlier replies; if none has arrived
                // yet, their previous values are reported. Replies at any other address match no
                // branch and are ignored.
                OnGetData(_dimStart, _dimStop, _switchOff);
            }
        }

        protected override void HandleStatusMessage(CommunicationMessage message)
        {
            // Reports the byte at index tb(2) as the level, which is the same index that
            // WriteDimLevel fills.
            OnGetDimmingLevel(message.Data[ConstantProvider.tb(2)]);
        }

        #endregion Asynchronous methods

    }
}
