/*
 * Drives one PWM feature on a networked device through two memory banks: a configuration bank
 * holding an enable byte and a 16-bit value, and a status bank holding a 16-bit period and a
 * 16-bit pulse width whose high byte also carries an enable flag. The base MemoryBankDevice calls
 * the Read overrides to request bank contents, and replies reach OnMessageReceived or the handler
 * passed with each read. Handlers decode the bytes and append one row per reading to FeatureData
 * tables. Each write unlocks its bank, writes, then locks it again. The configuration bank stores
 * values high byte first, while the status bank stores them low byte first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class PwmFeatureController : MemoryBankDevice
{
    // Configuration bank
    private static readonly ushort _bank = (ushort)RegisterMap.nm(7);
    private static readonly byte _enabledLocation = (byte)RegisterMap.nm(8);
    private static readonly byte _enabledSize = (byte)RegisterMap.nm(0);
    private static readonly byte _startAddr = (byte)RegisterMap.nm(9);
    /// <summary>
    /// WriteValueBytes fills indexes 0 and 1, so this size must be at least 2.
    /// </summary>
    private static readonly byte _valueSize = (byte)RegisterMap.nm(3);

    // Status bank
    private static readonly ushort _statusBank = (ushort)RegisterMap.nm(6);
    private static readonly byte _statusAddr = (byte)RegisterMap.nm(5);
    /// <summary>
    /// Status reads and writes both span this many bytes from _statusAddr, so it must cover every
    /// index that WritePwmSettings and HandleStatusMessage touch.
    /// </summary>
    private static readonly byte _statusSize = (byte)RegisterMap.nm(5);

    public PwmFeatureController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { _statusBank, _bank };
    }

    #region Memory Reads

    protected override void ReadConfigBanks(NetworkNode node)
    {
        // The enabled byte is requested before the value bytes. OnMessageReceived pairs a value
        // reply with the flag kept from an earlier reply, so its result depends on replies being
        // handled in this order.
        ReadMemoryBank(_bank, _enabledLocation, _enabledSize, dz, node);
        ReadMemoryBank(_bank, _startAddr, _valueSize, dz, node);
    }

    protected override void ReadFeatureValue(NetworkNode node) => ReadMemoryBank(_bank, _startAddr, _valueSize, HandleValueMessage, node);

    protected override void ReadStatusBank(NetworkNode node) => ReadMemoryBank(_statusBank, _statusAddr, _statusSize, HandleStatusMessage, node);

    #endregion

    #region Memory Writes

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte[] buffer = new byte[_enabledSize];

        // Set the feature's ENABLE register and write this value to memory.
        buffer[0] = (byte)(enabled ? RegisterMap.nm(3) : RegisterMap.nm(1));

        // Unlock, write and lock run in this order so the bank is locked again after the write.
        UnlockMemoryBank(_bank, node);
        WriteMemoryBank(_bank, _enabledLocation, buffer, node);
        LockMemoryBank(_bank, node);
    }

    protected override void WriteValueBytes(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException below 0 or above 65535. For example, 0x1234
        // gives {0x34, 0x12} on a little-endian machine and is reversed to {0x12, 0x34}.
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        // The device expects the Most Significant Byte first.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(valueBytes);

        byte[] outputData = new byte[_valueSize];
        outputData[0] = valueBytes[0];
        outputData[1] = valueBytes[1];

        UnlockMemoryBank(_bank, node);
        WriteMemoryBank(_bank, _startAddr, outputData, node);
        LockMemoryBank(_bank, node);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The period is a fixed RegisterMap constant, kept low byte first by reversing only on
        // big-endian machines, which is the opposite order to the configuration bank.
        byte[] periodBytes = BitConverter.GetBytes(Convert.ToUInt16(RegisterMap.nm(4)));

        if (!BitConverter.IsLittleEndian)
            Array.Reverse(periodBytes);

        byte[] pulseWidthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pulseWidthBytes);

        byte[] outputData = new byte[_statusSize];
        outputData[0] = periodBytes[0];
        // Period fills indexes 0 and 1, and the pulse width low and high bytes go to the
        // RegisterMap indexes that HandleStatusMessage reads back.
        outputData[RegisterMap.nm(3)] = pulseWidthBytes[0];
        outputData[1] = periodBytes[1];

        // The enable flag is carried in the high byte of the pulse width.
        outputData[RegisterMap.nm(10)] = featureEnabled
            ? (byte)(pulseWidthBytes[1] | RegisterMap.nm(12))
            : (byte)(pulseWidthBytes[1] & RegisterMap.nm(11));

        // This enable flag lives in the status bank, separate from the one WriteEnabledState
        // writes to the configuration bank.
        UnlockMemoryBank(_statusBank, node);
        WriteMemoryBank(_statusBank, _statusAddr, outputData, node);
        LockMemoryBank(_statusBank, node);
    }

    #endregion

    #region Message Handling

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Replies are matched by bank and address, and any other location is ignored.
        if (message.DC == _bank && message.Addr == _enabledLocation)
        {
            // Any first byte other than this constant counts as disabled.
            _enabledValue = message.Data[0] == RegisterMap.nm(3);
            return;
        }

        if (message.DC == _bank && message.Addr == _startAddr)
        {
            // This decodes high byte first, like HandleValueMessage. The result is only compared
            // with a constant.
            int pwmValue = (message.Data[0] << 8) | message.Data[1];
            // The row reports enabled only when the stored flag is set and the value differs from
            // a RegisterMap constant.
            bool enabled = _enabledValue && pwmValue != RegisterMap.nm(2);

            // Output data.
            DataRowCollection featureDataRows = FeatureData[FeatureSet.Lanralin.Enabled].Rows;
            featureDataRows.Add(new object[] { enabled });
        }
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] dataBytes = message.Data;

        // Re-orient the data read from memory on little endian systems.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(dataBytes);

        // On a little-endian machine, bytes {0x12, 0x34} are reversed to {0x34, 0x12}, and
        // ToUInt16 reads the first two of them as 0x1234.
        int outputValue = BitConverter.ToUInt16(dataBytes, 0);

        // Output data.
        DataRowCollection featureDataRows = FeatureData[FeatureSet.Lanralin.Value].Rows;
        featureDataRows.Add(new object[] { outputValue });
    }

    protected override void HandleStatusMessage(CommunicationMessage message)
    {
        byte[] dataBytes = message.Data;

        // Period is taken from indexes 0 and 1, in the low-byte-first order that WritePwmSettings
        // writes.
        byte[] periodBytes = new byte[RegisterMap.nm(3)];
        periodBytes[1] = dataBytes[1];
        periodBytes[0] = dataBytes[0];

        byte[] pulseWidthBytes = new byte[RegisterMap.nm(3)];
        pulseWidthBytes[0] = dataBytes[RegisterMap.nm(3)];
        pulseWidthBytes[1] = dataBytes[RegisterMap.nm(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
            Array.Reverse(pulseWidthBytes);
        }

        BitArray pulseWidthBits = new BitArray(pulseWidthBytes);
        // BitArray numbers bits from the least significant bit of the first byte. On a
        // little-endian machine the last bit is therefore the top bit of the high pulse-width
        // byte.
        bool pwmEnabled = pulseWidthBits[pulseWidthBits.Length - 1];

        // Strip the enable flag from the high byte of the pulse width.
        int highByteIndex = BitConverter.IsLittleEndian ? 1 : 0;
        // The flag is masked out only after it has been read, so it does not inflate the reported
        // pulse width.
        pulseWidthBytes[highByteIndex] = (byte)(pulseWidthBytes[highByteIndex] & RegisterMap.nm(11));

        // Output data.
        DataRowCollection periodRows = FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows;
        // ToInt16 is signed, so a period with its top bit set is reported as negative.
        periodRows.Add(new object[] { BitConverter.ToInt16(periodBytes, 0) });

        DataRowCollection pulseWidthRows = FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows;
        pulseWidthRows.Add(new object[] { BitConverter.ToInt16(pulseWidthBytes, 0) });

        DataRowCollection enabledRows = FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows;
        enabledRows.Add(new object[] { pwmEnabled });
    }

    #endregion
}
