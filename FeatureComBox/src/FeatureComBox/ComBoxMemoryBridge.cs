/*
 * Mirrors a device's settings between one memory bank and the int array _values, which has one
 * slot per ComBoxParameters name. Polling resets the slots and requests ten reads from that bank.
 * ProcessMessage then files each reply into a slot chosen by the reply's address, and hands the
 * whole array to InvokeCallback when the reply for the last address arrives. Pushing goes the
 * other way: it takes a caller's array, splits the two multi-byte settings into byte arrays, and
 * writes every address between an unlock and a lock of the bank. Every bank number, address,
 * length, slot index and shift comes from BankAddressTable, so the address-to-slot pairing in
 * PushMemoryBanks must match the one in ProcessMessage.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

namespace FeatureComBox
{
    /// <summary>
    /// Relies on MemoryBankDeviceBase for ReadMemoryBank, WriteMemoryBank, the lock and unlock
    /// calls, and InvokeCallback.
    /// </summary>
    class ComBoxMemoryBridge : MemoryBankDeviceBase
    {

        /// <summary>
        /// Sizes _values from the number of ComBoxParameters names, so adding or removing an enum
        /// member changes the array length, and every slot index taken from BankAddressTable must
        /// stay below it.
        /// </summary>
        public ComBoxMemoryBridge(ICommunicationManager commManager)
            : base(commManager)
        {
            _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
        }

        /// <summary>
        /// Reports one bank, the same one that every read, write, unlock and lock in this class
        /// uses.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>
            {
                (ushort)BankAddressTable.Get(11)
            };
        }


        /// <summary>
        /// Sets each slot the loop visits to -1. A slot whose read gets no reply can then be told
        /// apart from a real reply byte, which is never negative.
        /// </summary>
        private void InitValues(){
            for (int i = BankAddressTable.Get(0); i < _values.Length; i += BankAddressTable.Get(1))
            {
                _values[i] = -1;
            }
        }


        protected override void PollMemoryBanks(NetworkNode node)
        {
            // The reset runs before any read, so values left from an earlier poll cannot pass for
            // fresh ones.
            InitValues();
            //Read all values
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(20), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(21), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(22), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(23), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(24), (byte)BankAddressTable.Get(4), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(25), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(26), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(27), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(28), (byte)BankAddressTable.Get(1), ProcessMessage, node);
            // This read is issued last because its reply is the one that triggers InvokeCallback
            // in ProcessMessage.
            ReadMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(29), (byte)BankAddressTable.Get(3), ProcessMessage, node);
        }

        /// <summary>
        /// Expects values indexed like _values. The (byte) casts keep only the low eight bits of
        /// each shifted value, so this packing cannot throw, unlike the Convert.ToByte calls below.
        /// </summary>
        protected override void PushMemoryBanks(int[] values, NetworkNode node)
        {
            byte[] ratio5 = new byte[BankAddressTable.Get(4)];
            byte[] refClick1 = new byte[BankAddressTable.Get(3)];
            int hotDelayTh = 0, autoDelayTh = 0;

            // Splits the setting into ratio5 using the same shifts and byte positions that
            // ProcessMessage's Get(24) branch uses to put it back together.
            hotDelayTh = values[BankAddressTable.Get(3)];
            ratio5[BankAddressTable.Get(0)] = (byte) (hotDelayTh >> BankAddressTable.Get(14));
            ratio5[BankAddressTable.Get(1)] = (byte) (hotDelayTh >> BankAddressTable.Get(9));
            ratio5[BankAddressTable.Get(3)] = (byte) (hotDelayTh);
            // Splits the second combined setting into refClick1, the inverse of the shift-and-or
            // in ProcessMessage's Get(29) branch.
            autoDelayTh = values[BankAddressTable.Get(5)];
            refClick1[BankAddressTable.Get(0)] = (byte) (autoDelayTh >> BankAddressTable.Get(9));
            refClick1[BankAddressTable.Get(1)] = (byte) (autoDelayTh);

            //Step 1 - Unlock memory bank for writing
            UnlockMemoryBank((ushort)BankAddressTable.Get(11), node);
            // The finally block runs LockMemoryBank even when a write or a Convert.ToByte call
            // throws, so a failed push does not leave the bank unlocked.
            try
            {

            //Step 2 - Write all values
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(20), new[] { Convert.ToByte(values[BankAddressTable.Get(1)]) }, node);
            // Convert.ToByte throws OverflowException for anything outside 0 to 255, including a
            // -1 slot left by an unanswered read, and the exception skips the remaining writes.
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(21), new[] { Convert.ToByte(values[BankAddressTable.Get(10)]) }, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(22), new[] { Convert.ToByte(values[BankAddressTable.Get(9)]) }, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(23), new[] { Convert.ToByte(values[BankAddressTable.Get(8)]) }, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(24), ratio5, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(25), new[] { Convert.ToByte(values[BankAddressTable.Get(0)]) }, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(26), new[] { Convert.ToByte(values[BankAddressTable.Get(6)]) }, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(27), new[] { Convert.ToByte(values[BankAddressTable.Get(7)]) }, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(28), new[] { Convert.ToByte(values[BankAddressTable.Get(4)]) }, node);
            WriteMemoryBank((ushort)BankAddressTable.Get(11), (byte)BankAddressTable.Get(29), refClick1, node);
            }
            finally
            {
            //Step 3 - Lock memory bank for writing
            LockMemoryBank((ushort)BankAddressTable.Get(11), node);
            }

        }



        /// <summary>
        /// Routes each reply by message.Addr to the slot that PushMemoryBanks reads for the same
        /// address. A reply whose address matches no branch is ignored.
        /// </summary>
        protected override void ProcessMessage(CommunicationMessage message)
        {
            byte writeAddr = message.Addr;
            if (writeAddr == BankAddressTable.Get(20))
            {
                _values[BankAddressTable.Get(1)] = message.Data[BankAddressTable.Get(0)];
                return;
            }
            if (writeAddr == BankAddressTable.Get(21))
            {
                _values[BankAddressTable.Get(10)] = message.Data[BankAddressTable.Get(0)];
                return;
            }
            if (writeAddr == BankAddressTable.Get(22))
            {
                _values[BankAddressTable.Get(9)] = message.Data[BankAddressTable.Get(0)];
                return;
            }
            if (writeAddr == BankAddressTable.Get(23))
            {
                _values[BankAddressTable.Get(8)] = message.Data[BankAddressTable.Get(0)];
                return;
            }
            if (writeAddr == BankAddressTable.Get(24))
            {
                // Rebuilds the multi-byte setting by shifting each byte back into place and or-ing
                // the parts, so message.Data must hold the bytes at each index used here.
                _values[BankAddressTable.Get(3)] = message.Data[BankAddressTable.Get(0)] << BankAddressTable.Get(14) | message.Data[BankAddressTable.Get(1)] << BankAddressTable.Get(9) | message.Data[BankAddressTable.Get(3)];
                return;
            }
            if (writeAddr == BankAddressTable.Get(25))
            {
                _values[BankAddressTable.Get(0)] = message.Data[BankAddressTable.Get(0)];
                return;
            }

            if (writeAddr == BankAddressTable.Get(26))
            {
                _values[BankAddressTable.Get(6)] = message.Data[BankAddressTable.Get(0)];
                return;
            }

            if (writeAddr == BankAddressTable.Get(27))
            {
                _values[BankAddressTable.Get(7)] = message.Data[BankAddressTable.Get(0)];
                return;
            }

            if (writeAddr == BankAddressTable.Get(28))
            {
                _values[BankAddressTable.Get(4)] = message.Data[BankAddressTable.Get(0)];
                return;
            }

            if (writeAddr == BankAddressTable.Get(29))
            {
                // Combines two bytes the same way, before the callback, so the array it hands over
                // already includes this setting.
                _values[BankAddressTable.Get(5)] = message.Data[BankAddressTable.Get(0)] << BankAddressTable.Get(9) | message.Data[BankAddressTable.Get(1)];
                // Only this address completes a poll. The array goes to InvokeCallback even if
                // earlier replies never arrived, in which case their slots still hold -1.
                InvokeCallback(_values);
            }
        }


    }
}
