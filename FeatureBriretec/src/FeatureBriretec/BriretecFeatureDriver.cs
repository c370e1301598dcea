/*
 * Translates Briretec feature reads and writes into memory-bank operations on a network node. Each
 * Read...FromNode method asks the base class to read a bank and address, and names the
 * Handle...Message callback for the reply. That handler decodes the payload bytes and appends a
 * row to the matching FeatureData table. The write methods pack values into little-endian byte
 * buffers, then unlock the bank, write it and lock it again. The two Lanralin state replies share
 * the _LANRALIN_ENABLED_VALUE field, so the order in which they are handled affects the row
 * produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

namespace FeatureBriretec
{
    internal class BriretecFeatureDriver : MemoryBankDeviceBase
    {
        public BriretecFeatureDriver(ICommunicationManager commManager): base(commManager){}
        /// <summary>
        /// Returns the two banks that WritePwmSettings and WriteValueAndEnabled unlock, write and
        /// lock.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return (new List<ushort>
            {
                Convert.ToUInt16(bx.nc(7)), Convert.ToUInt16(bx.nc(8)),
            });
        }
        /// <summary>
        /// Both reads target the same bank and the same handler, which tells the two replies apart
        /// by message.Addr; the bx.nc(10) address is requested first.
        /// </summary>
        protected override void ReadLanralinStateFromNode(NetworkNode node)
        {
            base.ReadMemoryBank(
                Convert.ToUInt16(bx.nc(9)),
                Convert.ToByte(bx.nc(10)),
                Convert.ToByte(bx.nc(0)),
                HandleLanralinStateMessage,
                node);
            base.ReadMemoryBank(
                Convert.ToUInt16(bx.nc(9)),
                Convert.ToByte(bx.nc(11)),
                Convert.ToByte(bx.nc(4)),
                HandleLanralinStateMessage,
                node);
        }
        protected override void HandleLanralinStateMessage(CommunicationMessage message)
        {
            // A reply from any other bank matches neither branch and adds no row.
            if(message.DC == Convert.ToUInt16(bx.nc(9)))
            {
                if (message.Addr == Convert.ToByte(bx.nc(10)))
                {
                    // This stores state on the driver, so the reply for this address must be
                    // handled before the one that adds the LanralinEnabled row.
                    this._LANRALIN_ENABLED_VALUE = message.Data[Convert.ToInt32(bx.nc(1))] ==
                        Convert.ToByte(bx.nc(4));
                }
                if (message.Addr == Convert.ToUInt16(bx.nc(11)))
                {
                    ushort flag = BitConverter.ToUInt16(message.Data, Convert.ToInt32(bx.nc(1)));
                    // When the stored flag is false the result does not depend on the payload.
                    // When it is true, the 16-bit word at offset bx.nc(1) is compared with
                    // bx.nc(12), and that comparison, taken as 0 or 1, is tested against bx.nc(1).
                    bool flag2 = (this._LANRALIN_ENABLED_VALUE ?
                        (Convert.ToInt32(flag == Convert.ToUInt16(bx.nc(12))) == bx.nc(1)) :
                        (bx.nc(1) != 0));
                    // Each matching reply appends a new row rather than replacing one, so repeated
                    // reads accumulate rows in the LanralinEnabled table.
                    base.FeatureData[FeatureSet.Briretec.LanralinEnabled].Rows.Add(flag2);
                }
            }
        }
        protected override void ReadLanralinValueFromNode(NetworkNode node)
        {
            base.ReadMemoryBank(
                Convert.ToUInt16(bx.nc(9)),
                Convert.ToByte(bx.nc(11)),
                Convert.ToByte(bx.nc(4)),
                HandleLanralinValueMessage,
                node);
        }
        protected override void HandleLanralinValueMessage(CommunicationMessage message)
        {
            // The payload is cloned so the reversal below changes only this local copy and leaves
            // message.Data untouched.
            byte[] order = (byte[])message.Data.Clone();
            // The double negation means the reversal happens on little-endian hosts. The whole
            // payload is reversed, so the offset below counts from the end of the original bytes.
            if(!(BitConverter.IsLittleEndian == false))
            {
                Array.Reverse(order);
            }
            // The unsigned 16-bit result is widened to int before it is stored, so it stays
            // between 0 and 65535.
            int lanralinValue = BitConverter.ToUInt16(order, Convert.ToInt32(bx.nc(1)));
            base.FeatureData[FeatureSet.Briretec.LanralinValue].Rows.Add(lanralinValue);
        }
        protected override void WritePwmSettings(bool featureEnabled,
            int pwmWidthValue,
            NetworkNode node)
        {
            // GetBytes yields host order, and the reversal on big-endian hosts makes both the
            // control and width buffers little-endian on any host.
            byte[] base10ControlInBytes = BitConverter.GetBytes(Convert.ToUInt16(bx.nc(3)));
            
            if(BitConverter.IsLittleEndian == false)
            {
                Array.Reverse(base10ControlInBytes);
            }

            byte[] base10PwmWidthInByte = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

            if(BitConverter.IsLittleEndian == false)
            {
                Array.Reverse(base10PwmWidthInByte);
            }

            // The buffer interleaves two words: the control word fills the bx.nc(0) and bx.nc(1)
            // slots, and the width's bytes go to the bx.nc(4) and bx.nc(2) slots.
            // HandlePwmStateMessage reads these same slots back.
            byte[] writeBytesMB8 = new byte[bx.nc(6)];
            writeBytesMB8[bx.nc(4)] = base10PwmWidthInByte[bx.nc(1)];
            writeBytesMB8[bx.nc(0)] = base10ControlInBytes[bx.nc(0)];
            writeBytesMB8[bx.nc(1)] = base10ControlInBytes[bx.nc(1)];
            // The enabled flag travels inside one width byte: it is set with the bx.nc(14) mask or
            // cleared with the bx.nc(13) mask. The read side strips it with the same bx.nc(13)
            // mask.
            writeBytesMB8[bx.nc(2)] = featureEnabled ?
                (byte)(base10PwmWidthInByte[bx.nc(0)]|bx.nc(14)):
                (byte)(base10PwmWidthInByte[bx.nc(0)]&bx.nc(13));
            // WriteValueAndEnabled uses the same unlock, write, lock sequence for its own bank.
            base.UnlockMemoryBank(
                Convert.ToUInt16(bx.nc(7)),
                node);
            base.WriteMemoryBank(
                Convert.ToUInt16(bx.nc(7)),
                Convert.ToByte(bx.nc(6)),
                writeBytesMB8,
                node);
            base. LockMemoryBank(
                Convert.ToUInt16(bx.nc(7)),
                node);
        }
        protected override void HandlePwmStateMessage(CommunicationMessage message)
        {
            byte[] base16Bytes = message.Data;
            byte[] pwmPeriodBytes = new byte[bx.nc(4)];
            byte[] pwmWidthBytes = new byte[bx.nc(4)];
            bool pwmEnabled;
            // The period comes from the slots where WritePwmSettings puts the control word, and
            // the width from the slots holding the width and its flag.
            pwmPeriodBytes[bx.nc(1)] = base16Bytes[bx.nc(1)];
            pwmPeriodBytes[bx.nc(0)] = base16Bytes[bx.nc(0)];
            pwmWidthBytes[bx.nc(1)] = base16Bytes[bx.nc(4)];
            pwmWidthBytes[bx.nc(0)] = base16Bytes[bx.nc(2)];
            if(BitConverter.IsLittleEndian == false)
            {
                Array.Reverse(pwmPeriodBytes);
                Array.Reverse(pwmWidthBytes);
            }
            // The flag bit is read from the width bytes before the mask below clears it, so the
            // enabled state and the clean width come from the same byte.
            BitArray pwmControlBits = new BitArray(pwmWidthBytes);
            pwmEnabled = pwmControlBits[pwmControlBits.Length-bx.nc(0)];

            pwmWidthBytes[bx.nc(0)] &= Convert.ToByte(bx.nc(13));
            // Both words are decoded as signed Int16, unlike the unsigned read in
            // HandleLanralinValueMessage.
            base.FeatureData[FeatureSet.Briretec.PwmPeriod].Rows.Add(
                    BitConverter.ToInt16(pwmPeriodBytes, Convert.ToInt32(bx.nc(1))));
            base.FeatureData[FeatureSet.Briretec.PwmPulseWidth].Rows.Add(
                    BitConverter.ToInt16(pwmWidthBytes, Convert.ToInt32(bx.nc(1))));
            base.FeatureData[FeatureSet.Briretec.PwmEnabled].Rows.Add(
                    pwmEnabled);
        }
        protected override void WriteValueAndEnabled(bool enabled, int value, NetworkNode node)
        {
            // Convert.ToByte turns the flag into 1 or 0, and the cast keeps only the low eight
            // bits of value, so 300 would be written as 44.
            byte[] base10DataWrite = new byte[bx.nc(4)];
            base10DataWrite[bx.nc(1)] = Convert.ToByte(enabled);
            base10DataWrite[bx.nc(0)] = (byte)value;

            base.UnlockMemoryBank(
                Convert.ToUInt16(bx.nc(8)),
                node);
            base.WriteMemoryBank(
                Convert.ToUInt16(bx.nc(8)),
                Convert.ToByte(bx.nc(6)),
                base10DataWrite,
                node);
            base.LockMemoryBank(
                Convert.ToUInt16(bx.nc(8)),
                node);
        }
        protected override void ReadPwmStateFromNode(NetworkNode node)
        {
            base.ReadMemoryBank(
                Convert.ToUInt16(bx.nc(7)),
                Convert.ToByte(bx.nc(6)),
                Convert.ToByte(bx.nc(6)),
                HandlePwmStateMessage,
                node);
        }
        /// <summary>
        /// Value and enabled are read from two different addresses of bank bx.nc(8), the bank that
        /// WriteValueAndEnabled writes.
        /// </summary>
        protected override void ReadValueFromNode(NetworkNode node)
        {
            base.ReadMemoryBank(
                Convert.ToUInt16(bx.nc(8)),
                Convert.ToByte(bx.nc(10)),
                Convert.ToByte(bx.nc(0)),
                HandleValueMessage,
                node);
        }
        protected override void HandleValueMessage(
            CommunicationMessage message)
        {
            byte value = message.Data[Convert.ToInt32(bx.nc(1))];
            base.FeatureData[FeatureSet.Briretec.Value].Rows.Add(value);
        }
        protected override void ReadEnabledFromNode(NetworkNode node)
        {
            base.ReadMemoryBank(
                Convert.ToUInt16(bx.nc(8)),
                Convert.ToByte(bx.nc(6)),
                Convert.ToByte(bx.nc(0)),
                HandleEnabledMessage,
                node);
        }
        protected override void HandleEnabledMessage(
            CommunicationMessage message)
        {
            // The enabled state is true only when the byte at index bx.nc(1) equals bx.nc(0); any
            // other byte gives false.
            byte value = message.Data[Convert.ToInt32(bx.nc(1))];
            base.FeatureData[FeatureSet.Briretec.Enabled].Rows.Add(
                value == Convert.ToByte(bx.nc(0)));
        }
    }
}
