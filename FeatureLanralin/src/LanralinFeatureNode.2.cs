using System;
using System.Collections;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// LanralinFeatureNode class extends MemoryBankHandler to implement the communication snippets of the LANRALIN feature.
/// </summary>
internal class LanralinFeatureNode : MemoryBankHandler
{
    /// <summary>
    /// Flag read from the discrete configuration which decides how the feature enabled value is interpreted.
    /// </summary>
    private bool _enabledValue;

    /// <summary>
    /// Initializes a new instance of the LanralinFeatureNode class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public LanralinFeatureNode(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// This method returns a list which tells which memory banks have been used by the snippets.
    /// </summary>
    /// <returns>A list of the used memory banks.</returns>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // Only these two banks are listed, although the reads further down also use other bank
        // constants.
        return new System.Collections.Generic.List<ushort>() { (ushort)ConstantTable.ol(6), (ushort)ConstantTable.ol(7) };
    }

    /// <summary>
    /// This method implements the snippet for reading the fields of the feature enabled state.
    /// </summary>
    protected override void ReadLanralinFeatures(NetworkNode node)
    {
        // Queued ahead of the value-field read because its response sets _enabledValue, which the
        // next response is interpreted against.
        base.ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(8), (byte)ConstantTable.ol(0), this.HandleLanralinEnabledMessage, node);
        base.ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), (byte)ConstantTable.ol(3), this.HandleLanralinEnabledMessage, node);
    }

    /// <summary>
    /// This method implements the snippet for reading the value field of the feature.
    /// </summary>
    protected override void GetFeaturesFields(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), (byte)ConstantTable.ol(3), this.HandleLanralinValueMessage, node);
    }

    /// <summary>
    /// This method implements the snippet for reading the PWM fields of the feature.
    /// </summary>
    protected override void GetDeviceVersions(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), (byte)ConstantTable.ol(5), this.HandleLanralinPwmMessage, node);
    }

    /// <summary>
    /// This method implements the snippet for enabling or disabling the feature.
    /// </summary>
    /// <param name="enabled">A flag describing the feature state. Enabled = true, Disabled = false</param>
    /// <param name="node">The currently selected node on the network tree view.</param>
    protected override void EnableDisableFeature(bool enabled, NetworkNode node)
    {
        // The written byte is one of two table constants chosen by the requested state.
        byte wValue = (byte)(enabled ? ConstantTable.ol(3) : ConstantTable.ol(1));

        // The bank is unlocked before the write and locked again afterwards. All three calls
        // target the same bank, and the order must stay unlock, write, lock.
        this.UnlockMemoryBank((ushort)ConstantTable.ol(7), node);

        byte[] data = new byte[ConstantTable.ol(0)];
        data[ConstantTable.ol(1)] = wValue;
        this.WriteMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(8), data, node);

        this.LockMemoryBank((ushort)ConstantTable.ol(7), node);
    }

    /// <summary>
    /// This method implements the write of the value field.
    /// </summary>
    /// <param name="value">The value to write.</param>
    /// <param name="node">The current node.</param>
    protected override void WriteLanralinValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below zero or above 65535, so
        // out-of-range input stops before the bank is unlocked.
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        // Reversing on little-endian hosts puts the high byte first, so the bank receives the same
        // byte order on any host.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(valueBytes);
        }

        byte[] data = new byte[ConstantTable.ol(3)];
        data[ConstantTable.ol(1)] = valueBytes[ConstantTable.ol(1)];
        data[ConstantTable.ol(0)] = valueBytes[ConstantTable.ol(0)];

        // Unlock, write and lock run only after the bytes are fully prepared, so a conversion
        // failure leaves the bank locked.
        this.UnlockMemoryBank((ushort)ConstantTable.ol(7), node);
        this.WriteMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), data, node);
        this.LockMemoryBank((ushort)ConstantTable.ol(7), node);
    }

    /// <summary>
    /// This method implements the write of the PwmCode and PwmDc fields.
    /// </summary>
    /// <param name="featureEnabled">A flag that determines if the feature should be enabled or disabled.</param>
    /// <param name="pwmWidthValue">The desired value for the pwmWidth field.</param>
    /// <param name="node">The current node.</param>
    protected override void WriteLanralinPwm(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        byte[] writeNewPwmCode = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.ol(4)));
        // The reversal runs only on big-endian hosts, the opposite of WriteLanralinValue. The code code
        // and the width therefore go out low byte first.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(writeNewPwmCode);
        }

        // A pwmWidthValue outside 0 to 65535 throws here, before the bank is unlocked.
        byte[] pwmWidthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmWidthBytes);
        }

        byte[] data = new byte[ConstantTable.ol(5)];
        data[ConstantTable.ol(1)] = writeNewPwmCode[ConstantTable.ol(1)];
        data[ConstantTable.ol(0)] = writeNewPwmCode[ConstantTable.ol(0)];
        data[ConstantTable.ol(3)] = pwmWidthBytes[ConstantTable.ol(1)];
        // The enabled flag shares a byte with the pulse width. The OR mask sets the flag bit and
        // the AND mask clears it, leaving the width bits as given.
        data[ConstantTable.ol(10)] = featureEnabled ? (byte)(pwmWidthBytes[ConstantTable.ol(0)] | ConstantTable.ol(12)) : (byte)(pwmWidthBytes[ConstantTable.ol(0)] & ConstantTable.ol(11));

        // Same unlock, write, lock sequence as the other writes, here on the PWM bank.
        this.UnlockMemoryBank((ushort)ConstantTable.ol(6), node);
        this.WriteMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), data, node);
        this.LockMemoryBank((ushort)ConstantTable.ol(6), node);
    }

    /// <summary>
    /// This method intercepts the responses to the read of the feature enabled fields.
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void HandleLanralinEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantTable.ol(7) && message.Addr == ConstantTable.ol(8))
        {
            // This flag is read by the next response handled here, which parses the value field.
            // The enabled-state read must therefore be queued before the value-field read.
            this._enabledValue = message.Data[ConstantTable.ol(1)] == ConstantTable.ol(3);
            return;
        }

        if (message.DC == ConstantTable.ol(7) && message.Addr == ConstantTable.ol(9))
        {
            // The interpretation of the value field depends on the flag stored from the previous
            // response.
            int value = (message.Data[ConstantTable.ol(1)] << 8) | message.Data[ConstantTable.ol(0)];
            bool enabled = this._enabledValue
                ? (value == ConstantTable.ol(2) ? 1 : 0) == ConstantTable.ol(1)
                : ConstantTable.ol(1) != 0;

            System.Data.DataRowCollection rows = this.FeatureData[FeatureSet.Lanralin.Enabled].Rows;
            object[] ds;
            ds = new object[ConstantTable.ol(0)];
            ds[ConstantTable.ol(1)] = enabled;
            rows.Add(ds);
        }
    }

    /// <summary>
    /// This method parses the response to the read of the value field.
    /// </summary>
    /// <param name="message">Response message</param>
    protected override void HandleLanralinValueMessage(CommunicationMessage message)
    {
        // data is the message's own array, so the reversal below changes the message's bytes in
        // place rather than a copy.
        byte[] data = message.Data;

        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        // The offset is applied after the reversal, so it refers to positions in the reversed
        // array.
        int value = BitConverter.ToUInt16(data, ConstantTable.ol(1));

        System.Data.DataRowCollection rows = this.FeatureData[FeatureSet.Lanralin.Value].Rows;
        object[] ds;
        ds = new object[ConstantTable.ol(0)];
        ds[ConstantTable.ol(1)] = value;
        rows.Add(ds);
    }

    /// <summary>
    /// This method parses the response to the read of the PWM fields.
    /// </summary>
    /// <param name="message">Response message</param>
    protected override void HandleLanralinPwmMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] periodBytes = new byte[ConstantTable.ol(3)];
        periodBytes[ConstantTable.ol(1)] = data[ConstantTable.ol(1)];
        periodBytes[ConstantTable.ol(0)] = data[ConstantTable.ol(0)];

        byte[] pulseWidthBytes = new byte[ConstantTable.ol(3)];
        pulseWidthBytes[ConstantTable.ol(1)] = data[ConstantTable.ol(3)];
        pulseWidthBytes[ConstantTable.ol(0)] = data[ConstantTable.ol(10)];

        // Both arrays are in little-endian order after this step, which is the order BitConverter
        // and BitArray below expect on this host.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
            Array.Reverse(pulseWidthBytes);
        }

        // BitArray numbers bits from the least significant bit of each byte. The last index is
        // therefore the top bit of the last byte, which is where WriteLanralinPwm stores the enabled
        // flag.
        BitArray bits = new BitArray(pulseWidthBytes);
        bool enabled = bits[bits.Length - ConstantTable.ol(0)];

        // The flag bit is cleared only after it has been captured above. Otherwise it would be
        // read back as part of the pulse width.
        pulseWidthBytes[ConstantTable.ol(0)] = (byte)(pulseWidthBytes[ConstantTable.ol(0)] & ConstantTable.ol(11));

        System.Data.DataRowCollection pwmPeriodRows = this.FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows;
        object[] ds;
        ds = new object[ConstantTable.ol(0)];
        // The value is stored as a signed Int16, so a period with the top bit set appears
        // negative.
        ds[ConstantTable.ol(1)] = BitConverter.ToInt16(periodBytes, ConstantTable.ol(1));
        pwmPeriodRows.Add(ds);

        System.Data.DataRowCollection pulseWidthRows = this.FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows;
        object[] pulseWidthDs = new object[ConstantTable.ol(0)];
        pulseWidthDs[ConstantTable.ol(1)] = BitConverter.ToInt16(pulseWidthBytes, ConstantTable.ol(1));
        pulseWidthRows.Add(pulseWidthDs);

        System.Data.DataRowCollection enabledRows = this.FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows;
        object[] ds2;
        ds2 = new object[ConstantTable.ol(0)];
        ds2[ConstantTable.ol(1)] = enabled;
        enabledRows.Add(ds2);
    }

    /// <summary>
    /// This method queues the reading of the BRIRETEC enabled state and the BRIRETEC value.
    /// </summary>
    /// <param name="node">Node to read the BRIRETEC fields from</param>
    internal void QueueBriretecFeatures(NetworkNode node)
    {
        // Old rows are cleared before each read is queued, so the table holds only rows from this
        // pass.
        this.FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
        // Each read is queued under the feature it fills. That lets the queue report status per
        // table.
        this.QueueAction(() => this.ReadBriretecEnabled(node), FeatureSet.Lanralin.BriretecEnabled, (ReadWriteStatus)ConstantTable.ol(3), node);

        // The value table is cleared as well because QueueBriretecValue can also fill it independently.
        this.FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        this.QueueAction(() => this.ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantTable.ol(3), node);
    }

    /// <summary>
    /// This method handles the reading of the BRIRETEC enabled state
    /// </summary>
    /// <param name="node">Node to read the BRIRETEC enabled state from</param>
    internal void ReadBriretecEnabled(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.ol(13), (byte)ConstantTable.ol(5), (byte)ConstantTable.ol(0), this.StoreBriretecEnabled, node);
    }

    /// <summary>
    /// BRIRETEC enabled read response parser.
    /// </summary>
    /// <param name="message">Response message.</param>
    internal void StoreBriretecEnabled(CommunicationMessage message)
    {
        byte value = message.Data[ConstantTable.ol(1)];

        System.Data.DataRowCollection rows = this.FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows;
        object[] ds = new object[ConstantTable.ol(0)];
        // True only when the byte equals this one constant. Any other byte is stored as false.
        ds[ConstantTable.ol(1)] = value == ConstantTable.ol(0);
        rows.Add(ds);
    }

    /// <summary>
    /// This method queues the reading of the BRIRETEC value.
    /// </summary>
    /// <param name="node">Node to read the BRIRETEC value from</param>
    internal void QueueBriretecValue(NetworkNode node)
    {
        // Clearing here discards rows from any earlier read of the value table.
        this.FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        this.QueueAction(() => this.ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantTable.ol(3), node);
    }

    /// <summary>
    /// This method handles the reading of the BRIRETEC value
    /// </summary>
    /// <param name="node">Node to read the BRIRETEC value from</param>
    internal void ReadBriretecValue(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.ol(13), (byte)ConstantTable.ol(8), (byte)ConstantTable.ol(0), this.StoreBriretecValue, node);
    }

    /// <summary>
    /// BRIRETEC value read response parser.
    /// </summary>
    /// <param name="message">Response message.</param>
    internal void StoreBriretecValue(CommunicationMessage message)
    {
        // Only the first response byte is kept. The table stores a byte, not an int.
        byte value = message.Data[ConstantTable.ol(1)];

        System.Data.DataRowCollection rows = this.FeatureData[FeatureSet.Lanralin.BriretecValue].Rows;
        object[] ds = new object[ConstantTable.ol(0)];
        ds[ConstantTable.ol(1)] = value;
        rows.Add(ds);
    }

    /// <summary>
    /// This method queues the reading of the BRIRETEC PWM enabled state.
    /// </summary>
    /// <param name="node">Node to read the BRIRETEC PWM enabled state from</param>
    internal void QueueBriretecPwmEnabled(NetworkNode node)
    {
        this.FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        this.QueueAction(() => this.ReadBriretecPwm(node), FeatureSet.Lanralin.BriretecPwmEnabled, (ReadWriteStatus)ConstantTable.ol(3), node);
    }

    /// <summary>
    /// This method handles the reading of the BRIRETEC PWM enabled state
    /// </summary>
    /// <param name="node">Node to read the BRIRETEC PWM enabled state from</param>
    internal void ReadBriretecPwm(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.ol(14), (byte)ConstantTable.ol(15), (byte)ConstantTable.ol(0), this.StoreBriretecPwmEnabled, node);
    }

    /// <summary>
    /// BRIRETEC PWM enable read response parser. When the read value is set the BRIRETEC fields are queued for reading.
    /// </summary>
    /// <param name="message">Response message.</param>
    internal void StoreBriretecPwmEnabled(CommunicationMessage message)
    {
        byte value = message.Data[ConstantTable.ol(1)];
        // enabled compares against a specific constant, while the check below uses any non-zero
        // value. The two can differ for other byte values.
        bool enabled = message.Data[ConstantTable.ol(1)] == ConstantTable.ol(3);

        System.Data.DataRowCollection rows = this.FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows;
        object[] ds = new object[ConstantTable.ol(0)];
        ds[ConstantTable.ol(1)] = enabled;
        rows.Add(ds);

        // The dependent reads are queued only when the device reports a non-zero byte. With zero,
        // the enabled and value tables keep whatever they held before.
        if (value != 0)
        {
            // message.Node is used so the follow-up reads go to the node that answered this read.
            this.QueueBriretecFeatures(message.Node);
        }
    }
}
