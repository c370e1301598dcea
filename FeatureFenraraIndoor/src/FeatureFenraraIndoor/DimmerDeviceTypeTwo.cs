/*
 * Drives a dimmer whose settings live in the Engineering memory bank, with every two-byte value
 * stored high byte first. ReadDimmerValues asks for dim start, dim stop and switch-off.
 * ParseDimmerMessage stores each reply in the inherited _dimStart, _dimStop and _switchOff fields
 * and reports all three once the switch-off reply arrives. Each write sequence unlocks the bank,
 * writes, then locks it again. The direct dim level is the third byte of a three-byte block, which
 * WriteDimLevel writes and ReadSwitchState reads back.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;

namespace FeatureFenraraIndoor
{
    internal class DimmerDeviceTypeTwo : MemoryBankDevice
    {
        internal DimmerDeviceTypeTwo(ICommunicationManager commManager) :
            base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>(new ushort[]
                                     {
                                         (ushort) MemoryBank.Engineering
                                     });
        }

        /// <summary>
        /// The switch-off read is issued last because ParseDimmerMessage reports on that reply,
        /// taking dim start and stop from whatever the fields hold at that moment.
        /// </summary>
        protected override void ReadDimmerValues(NetworkNode node)
        {
            ReadMemoryBank((ushort) MemoryBank.Engineering, (byte) EngineeringAddresses.DimMin, 2, OnDimmerValuesReceived, node);
            ReadMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.DimMax, 2, OnDimmerValuesReceived, node);
            ReadMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.CustomerApplicationExtendedVersionNumber, 2, OnDimmerValuesReceived, node);
        }

        protected override void ReadSwitchState(NetworkNode node)
        {
            // Reads the same three bytes that WriteDimLevel writes; HandleSingleByteReply keeps
            // only the third.
            ReadMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.CustomerApplicationVersionNumber, 3, HandleSingleByteReply, node);
        }

        protected override void InternalSetCurveDimMinMax(Int32 dimStart, Int32 dimStop, Int32 switchOff, NetworkNode node)
        {
            // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, and it
            // does so before the bank is unlocked.
            byte[] dimStartByte = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            byte[] dimStopByte = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
            byte[] switchOffByte = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

            // GetBytes uses machine order, so a little-endian host reverses the bytes to send high
            // byte first. Example: 300 goes out as 01 2C.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(dimStartByte);
                Array.Reverse(dimStopByte);
                Array.Reverse(switchOffByte);
            }

            // The three writes sit between unlock and lock, in the same address order that the
            // reads use.
            UnlockMemoryBank((ushort)MemoryBank.Engineering, node);
            WriteMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.DimMin, dimStartByte, node);
            WriteMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.DimMax, dimStopByte, node);
            WriteMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.CustomerApplicationExtendedVersionNumber, switchOffByte, node);
            LockMemoryBank((ushort)MemoryBank.Engineering, node);
        }

        /// <summary>
        /// Leaves the switch-off value on the device unchanged.
        /// </summary>
        protected override void InternalSetCurveDimMinMax(Int32 dimStart, Int32 dimStop, NetworkNode node)
        {
            byte[] dimStartByte = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
            byte[] dimStopByte = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(dimStartByte);
                Array.Reverse(dimStopByte);
            }

            UnlockMemoryBank((ushort)MemoryBank.Engineering, node);
            WriteMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.DimMin, dimStartByte, node);
            WriteMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.DimMax, dimStopByte, node);
            LockMemoryBank((ushort)MemoryBank.Engineering, node);
        }

        protected override void WriteDimLevel(Int32 dimLevel, NetworkNode node)
        {
            // Convert.ToByte throws OverflowException unless dimLevel is between 0 and 255.
            byte dim = Convert.ToByte(dimLevel);

            UnlockMemoryBank((ushort)MemoryBank.Engineering, node);
            // Example: 128 is written as 00 00 80 and read back by HandleSingleByteReply as 128.
            WriteMemoryBank((ushort)MemoryBank.Engineering, (byte)EngineeringAddresses.CustomerApplicationVersionNumber, new byte[3] {0, 0, dim}, node);
            LockMemoryBank((ushort)MemoryBank.Engineering, node);
        }

        protected override void ParseDimmerMessage(CommunicationMessage message)
        {
            const byte readAddress = (byte) EngineeringAddresses.DimMin;

            // Replies from any other address match no case and are ignored.
            switch (message.Addr)
            {
                case readAddress:
                    // Payload bytes 0 and 1 hold the value high byte first. Example: 01 2C gives
                    // 0x012C = 300.
                    _dimStart = (message.Data[0] << 8) + message.Data[1];
                    break;

                case (byte)EngineeringAddresses.DimMax:
                    _dimStop = (message.Data[0] << 8) + message.Data[1];
                    break;

                // Only this reply raises OnCurveDimMinFinished; the replies for dim start and dim
                // stop just store their values.
                case (byte)EngineeringAddresses.CustomerApplicationExtendedVersionNumber:
                    _switchOff = (message.Data[0] << 8) + message.Data[1];

                    OnCurveDimMinFinished(_dimStart, _dimStop, _switchOff);
                    break;
            }
        }

        protected override void HandleSingleByteReply(CommunicationMessage message)
        {
            // Data[2] is the byte where WriteDimLevel puts the level; the two leading bytes are
            // not used.
            OnBallastDirectDimLevelFinished((Int32) message.Data[2]);
        }
    }
}
