/*
 * Reads and writes a node's feature memory banks, decodes the replies and adds the results as rows
 * to the FeatureData tables. Each read passes ReadMemoryBank a callback that decodes the reply
 * bytes into a row. Each write builds a byte array and places it between UnlockMemoryBank and
 * LockMemoryBank on the target bank. The mirror value is sent and decoded high byte first. The PWM
 * period and pulse width are kept low byte first, with an enable flag in the pulse width high
 * byte. ProcessEnabledMessage keeps the enable reply in _enabledValue for the value reply that
 * follows, and a nonzero BRIRETEC PWM enable reply queues a fresh read of the BRIRETEC enable and
 * value.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Feature LANRALIN
/// </summary>
partial class LanralinFeatureSync : BankFeatureHandler
{
    #region .. Memory Map ..

    /// <summary>
    /// Every address, length, mask and state comes from a ConstantSource.ol lookup that runs again
    /// each time a property is read. The casts to ushort and byte narrow the returned int, so a
    /// result outside that range would wrap.
    /// </summary>
    private static class MemoryMap
    {
        /// <summary>
        /// ProcessEnabledMessage acts only on replies whose DC equals this command.
        /// </summary>
        public static int ReadReplyCommand => ConstantSource.ol(7);
        public static ReadWriteStatus QueueStatus => (ReadWriteStatus)ConstantSource.ol(3);

        /// <summary>
        /// PWM config block layout: the period sits in bytes 0 and 1, and the pulse width sits at
        /// PulseWidthLow and PulseWidthHigh, both low byte first. The enable flag lives in the
        /// pulse width high byte and is set or cleared with the two masks.
        /// </summary>
        public static class Pwm
        {
            public static ushort BankIndex => (ushort)ConstantSource.ol(6);
            public static byte Config => (byte)ConstantSource.ol(5);
            public static byte ConfigLength => (byte)ConstantSource.ol(5);
            public static int DefaultPeriod => ConstantSource.ol(4);
            public static int FieldLength => ConstantSource.ol(3);
            public static int PulseWidthLow => ConstantSource.ol(3);
            public static int PulseWidthHigh => ConstantSource.ol(10);
            public static int EnableSetMask => ConstantSource.ol(12);
            public static int EnableClearMask => ConstantSource.ol(11);
        }

        /// <summary>
        /// The mirror bank holds one enable byte at Enable and a two-byte value, high byte first,
        /// at Value.
        /// </summary>
        public static class Mirror
        {
            public static ushort BankIndex => (ushort)ConstantSource.ol(7);
            public static byte Enable => (byte)ConstantSource.ol(8);
            public static byte Value => (byte)ConstantSource.ol(9);
            public static byte ValueLength => (byte)ConstantSource.ol(3);
            public static int EnabledState => ConstantSource.ol(3);
            public static int InactiveValue => ConstantSource.ol(2);
        }

        /// <summary>
        /// Only the BRIRETEC methods read the Aloc and Aopm banks.
        /// </summary>
        public static class Aloc
        {
            public static ushort BankIndex => (ushort)ConstantSource.ol(13);
            public static byte Enable => (byte)ConstantSource.ol(5);
            public static byte Value => (byte)ConstantSource.ol(8);
        }

        public static class Aopm
        {
            public static ushort BankIndex => (ushort)ConstantSource.ol(14);
            public static byte Enable => (byte)ConstantSource.ol(15);
            public static int EnabledState => ConstantSource.ol(3);
        }
    }

    #endregion

    #region .. Constructor ..

    public LanralinFeatureSync(ICommunicationManager commManager)
        : base(commManager)
    {
        // Empty
    }

    #endregion

    #region .. Methods ..

    /// <summary>
    /// Returns only the Pwm and Mirror bank indexes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
                MemoryMap.Pwm.BankIndex,
                MemoryMap.Mirror.BankIndex
        };
    }

    protected override void ReadAllFeatureBanks(NetworkNode node)
    {
        // Both reads share ProcessEnabledMessage, which tells the two replies apart by their Addr.
        ReadMemoryBank(MemoryMap.Mirror.BankIndex, MemoryMap.Mirror.Enable, sizeof(byte),
                       ProcessEnabledMessage, node);

        ReadMemoryBank(MemoryMap.Mirror.BankIndex, MemoryMap.Mirror.Value, MemoryMap.Mirror.ValueLength,
                       ProcessEnabledMessage, node);
    }

    protected override void FeatureFetchWriteImplementation(NetworkNode node)
    {
        ReadMemoryBank(MemoryMap.Mirror.BankIndex, MemoryMap.Mirror.Value, MemoryMap.Mirror.ValueLength,
                       ProcessValueMessage, node);
    }

    protected override void FeatureMirrorImplementation(NetworkNode node)
    {
        ReadMemoryBank(MemoryMap.Pwm.BankIndex, MemoryMap.Pwm.Config, MemoryMap.Pwm.ConfigLength,
                       ProcessPwmMessage, node);
    }

    protected override void MirrorSetImplementation(bool enabled, NetworkNode node)
    {
        bool fEnabled = enabled;
        int RawStateOfEndable;
        if (fEnabled)
        {
            RawStateOfEndable = 1;
        }
        else
        {
            RawStateOfEndable = 0;
        }
        // Maps the flag to one byte: true sends Mirror.EnabledState and false sends 0.
        byte ValueToSend = (byte)(RawStateOfEndable != 0 ? MemoryMap.Mirror.EnabledState : 0);

        // Same unlock, write, lock order as WriteValue and WritePwmConfig.
        UnlockMemoryBank(MemoryMap.Mirror.BankIndex, node);

        WriteMemoryBank(MemoryMap.Mirror.BankIndex,
                        MemoryMap.Mirror.Enable,
                        new byte[] { ValueToSend }, node);

        LockMemoryBank(MemoryMap.Mirror.BankIndex, node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535.
        ushort Value = Convert.ToUInt16(value);
        byte[] ByteValue = BitConverter.GetBytes(Value);
        // Example: 0x1234 gives {0x34, 0x12} on a little-endian host, which is reversed to {0x12,
        // 0x34}. A big-endian host already yields the high byte first.
        if (BitConverter.IsLittleEndian == true)
        {
            // Send the value high byte first
            Array.Reverse(ByteValue);
        }

        // Only indexes 0 and 1 are filled, so ValueLength must be at least 2 or the next lines
        // throw.
        byte[] TempArray = new byte[MemoryMap.Mirror.ValueLength];
        TempArray[0] = ByteValue[0];
        TempArray[1] = ByteValue[1];

        UnlockMemoryBank(MemoryMap.Mirror.BankIndex, node);       // Unlock Mirror Memory
        WriteMemoryBank(MemoryMap.Mirror.BankIndex, MemoryMap.Mirror.Value, TempArray, node);       // Write Mirror Memory
        LockMemoryBank(MemoryMap.Mirror.BankIndex, node);     // Lock Mirror Memory
    }

    /// <summary>
    /// Period and width are stored low byte first, the reverse of WriteValue's order. Example: a
    /// width of 300 (0x012C) gives the bytes {0x2C, 0x01}.
    /// </summary>
    protected override void WritePwmConfig(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The period is always the default from the memory map, and only the width comes from the
        // caller.
        ushort PwmPeriod = Convert.ToUInt16(MemoryMap.Pwm.DefaultPeriod);
        byte[] PwmPeriodByte = BitConverter.GetBytes(PwmPeriod);
        if (!BitConverter.IsLittleEndian)
        {
            // Keep PwmPeriod Bytes low byte first
            Array.Reverse(PwmPeriodByte);
        }

        ushort PwmWidthValue = Convert.ToUInt16(pwmWidthValue);
        byte[] PwmWidthValueByte = BitConverter.GetBytes(PwmWidthValue);
        if (!BitConverter.IsLittleEndian)
        {
            // Keep PwmWidthValue Bytes low byte first
            Array.Reverse(PwmWidthValueByte);
        }

        // Bytes not set below stay zero in the block that is written.
        byte[] tempPwmControlByteArray = new byte[MemoryMap.Pwm.ConfigLength];
        tempPwmControlByteArray[0] = PwmPeriodByte[0];
        tempPwmControlByteArray[1] = PwmPeriodByte[1];
        tempPwmControlByteArray[MemoryMap.Pwm.PulseWidthLow] = PwmWidthValueByte[0];
        if (featureEnabled)
        {
            // Sets the enable bit over the width's high byte. A width large enough to reach that
            // bit would be merged with the flag.
            tempPwmControlByteArray[MemoryMap.Pwm.PulseWidthHigh] = (byte)(PwmWidthValueByte[1] | MemoryMap.Pwm.EnableSetMask);
        }
        else
        {
            // Clears the enable bit and keeps the rest of the high byte.
            tempPwmControlByteArray[MemoryMap.Pwm.PulseWidthHigh] = (byte)(PwmWidthValueByte[1] & MemoryMap.Pwm.EnableClearMask);
        }

        UnlockMemoryBank(MemoryMap.Pwm.BankIndex, node);

        WriteMemoryBank(MemoryMap.Pwm.BankIndex, MemoryMap.Pwm.Config,
                        tempPwmControlByteArray, node);

        LockMemoryBank(MemoryMap.Pwm.BankIndex, node);
    }

    protected override void ProcessEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == MemoryMap.ReadReplyCommand)
        {
            if (message.Addr == MemoryMap.Mirror.Enable)
            {
                // True only when the enable byte equals Mirror.EnabledState exactly.
                _enabledValue = message.Data[0] == MemoryMap.Mirror.EnabledState;
                return;
            }
        }
        if (message.DC == MemoryMap.ReadReplyCommand)
        {
            if (message.Addr == MemoryMap.Mirror.Value)
            {
                // The value reply is decoded high byte first, like ProcessValueMessage, and
                // its row depends on _enabledValue, so the enable reply must be handled first.
                // ReadAllFeatureBanks issues the enable read before the value read for this
                // reason.
                ushort value = (ushort)((message.Data[0] << 8) | message.Data[1]);

                bool state;
                if (_enabledValue == true)
                {
                    // A row is true only if the last enable reply was enabled and the value
                    // differs from Mirror.InactiveValue.
                    state = value != MemoryMap.Mirror.InactiveValue;
                }
                else
                {
                    state = false;
                }

                FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(state);
            }
        }
    }

    protected override void ProcessValueMessage(CommunicationMessage message)
    {
        byte[] bytes = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            // Reverses message.Data in place, so after this call the message's own Data array is
            // byte-swapped on little-endian hosts. Example: {0x12, 0x34} becomes 0x1234, which is
            // 4660.
            Array.Reverse(bytes);
        }
        int value = BitConverter.ToUInt16(bytes, 0);

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
    }

    protected override void ProcessPwmMessage(CommunicationMessage message)
    {
        byte[] bytes = message.Data;

        // Copies each field into its own two-byte array, low byte first, as laid out in the block.
        byte[] periodBytes = new byte[MemoryMap.Pwm.FieldLength];
        periodBytes[0] = bytes[0];
        periodBytes[1] = bytes[1];

        byte[] pulseWidthBytes = new byte[MemoryMap.Pwm.FieldLength];
        pulseWidthBytes[0] = bytes[MemoryMap.Pwm.PulseWidthLow];
        pulseWidthBytes[1] = bytes[MemoryMap.Pwm.PulseWidthHigh];

        // On a big-endian host the reversal puts each field into native order for BitConverter.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
            Array.Reverse(pulseWidthBytes);
        }

        BitArray pulseWidthBits = new BitArray(pulseWidthBytes);
        // BitArray numbers bits from the least significant bit of byte 0. On a little-endian host
        // the last bit is therefore the top bit of the high byte, which is read as the enable
        // flag.
        bool pwmEnabled = pulseWidthBits[pulseWidthBits.Length - 1];
        // Removes the enable flag from the high byte, which is at index 1 on little-endian hosts
        // and index 0 after the reversal. This keeps the flag out of the stored width.
        pulseWidthBytes[BitConverter.IsLittleEndian ? 1 : 0] = (byte)(pulseWidthBytes[BitConverter.IsLittleEndian ? 1 : 0] & MemoryMap.Pwm.EnableClearMask);

        // ToInt16 is signed, so a field of 0x8000 or above is stored as a negative number.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(periodBytes, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pulseWidthBytes, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
    }

    internal void RefreshBriretecFeatures(NetworkNode node)
    {
        // Each table is cleared before its read is queued, so it holds only the rows from the new
        // reply.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
        QueueAction(() => ReadBriretecEnabled(node), FeatureSet.Lanralin.BriretecEnabled, MemoryMap.QueueStatus, node);

        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, MemoryMap.QueueStatus, node);
    }

    internal void ReadBriretecEnabled(NetworkNode node)
    {
        ReadMemoryBank(MemoryMap.Aloc.BankIndex, MemoryMap.Aloc.Enable, sizeof(byte),
                       StoreBriretecEnabled, node);
    }

    internal void StoreBriretecEnabled(CommunicationMessage message)
    {
        byte value = message.Data[0];

        // Only a byte of exactly 1 counts as enabled. Any other value, including 2, stores false.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(value == 1);
    }

    internal void RefreshBriretecValue(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        // This is the value-only part of RefreshBriretecFeatures, with the same clear-then-queue order.
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, MemoryMap.QueueStatus, node);
    }

    internal void ReadBriretecValue(NetworkNode node)
    {
        ReadMemoryBank(MemoryMap.Aloc.BankIndex, MemoryMap.Aloc.Value, sizeof(byte),
                       StoreBriretecValue, node);
    }

    internal void StoreBriretecValue(CommunicationMessage message)
    {
        byte value = message.Data[0];

        // Stores the raw byte, 0 to 255, with no decoding.
        FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(value);
    }

    internal void RefreshBriretecPwmEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        QueueAction(() => ReadBriretecPwmEnabled(node), FeatureSet.Lanralin.BriretecPwmEnabled, MemoryMap.QueueStatus, node);
    }

    internal void ReadBriretecPwmEnabled(NetworkNode node)
    {
        ReadMemoryBank(MemoryMap.Aopm.BankIndex, MemoryMap.Aopm.Enable, sizeof(byte),
                       ProcessBriretecPwmEnabledMessage, node);
    }

    internal void ProcessBriretecPwmEnabledMessage(CommunicationMessage message)
    {
        byte value = message.Data[0];
        // The row records a match with Aopm.EnabledState, but the refresh below tests for any
        // nonzero byte. A nonzero byte that does not match therefore stores false and still
        // triggers the refresh.
        bool enabled = message.Data[0] == MemoryMap.Aopm.EnabledState;

        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(enabled);

        // A nonzero PWM enable byte triggers a re-read of the BRIRETEC enable and value, using the node
        // the reply came from.
        if (value != 0)
        {
            RefreshBriretecFeatures(message.Node);
        }
    }

    #endregion
}
