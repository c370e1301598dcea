using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal partial class LineSwitchFeature2 : LineSwitchFeature
{
    public LineSwitchFeature2(CommLayer.ICommunicationManager commManager) :
        base(commManager)
    {
        // One table keyed by the fade-values name, with columns in the same order as the row built
        // in AddFadeValues.
        DataTable fadeValues = new DataTable(FeatureSet.LineSwitch.FadeValues);
        fadeValues.Columns.Add(FeatureParam.LampFadeOnTime, typeof(int));
        fadeValues.Columns.Add(FeatureParam.LampSwitchOffDelayTime, typeof(int));
        fadeValues.Columns.Add(FeatureParam.LampFadeOffTime, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadeValues);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { (ushort)BankName.LineSwitch });
    }

    #region Feature Call

    /// <summary>
    /// Queues a read of the fade values.
    /// </summary>
    /// <param name="node">	Optional parameter to specify which device within a network.</param>
    internal void QueueFadeRead(NetworkNode node)
    {
        // Cleared before queuing so the table holds only the row from this read; a read that never
        // gets its offset 27 reply leaves it empty.
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
        QueueAction(() => ReadFadeValues(node),
            FeatureSet.LineSwitch.FadeValues,
            ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queues a write of the fade values.
    /// </summary>
    /// <param name="fadeOnTime">Fade On Time</param>
    /// <param name="switchOffDelayTime">Switch Off Delay Time</param>
    /// <param name="fadeOffTime">Fade Off Time</param>
    /// <param name="node">Optional parameter to specify which device within a network</param>
    internal void QueueFadeWrite(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Fade times fit in seven bits (0 to 127) and the switch-off delay in ten bits (0 to
        // 1023); the check runs before queuing, so a bad value throws and nothing is sent.
        if (fadeOnTime < 0 || fadeOnTime > 127)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureParam.LampFadeOnTime, BitPatterns.SevenBits));
        }
        if (switchOffDelayTime < 0 || switchOffDelayTime > 1023)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureParam.LampSwitchOffDelayTime, BitPatterns.TenBits));
        }
        if (fadeOffTime < 0 || fadeOffTime > 127)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureParam.LampFadeOffTime, BitPatterns.SevenBits));
        }
        QueueAction(() => WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node),
            FeatureSet.LineSwitch.FadeValues,
            ReadWriteStatus.Write, node);
    }

    #endregion // Feature Call

    protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Payload order is fade-off, delay high byte, delay low byte, fade-on, then a trailing
        // zero byte; delay 1000 gives 0x03, 0xE8.
        byte[] data = new byte[5];
        data[0] = (byte)fadeOffTime;
        data[1] = (byte)((switchOffDelayTime >> 8) & 0xFF);
        data[2] = (byte)(switchOffDelayTime & 0xFF);
        data[3] = (byte)fadeOnTime;
        data[4] = 0;
        WriteCommandEntry((ushort)BankName.LineSwitch, (byte)FeatureCmd.LampFadeValues, data, node, true);
    }

    #region Privates

    /// <summary>
    /// Issues three reads at offsets 24, 25 and 27; each reply goes to the message overload below,
    /// which tells them apart by address.
    /// </summary>
    private void ReadFadeValues(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_4 + (int)Bits.BIT_3), 1, ReadFadeValues, node);
        ReadMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_4 + (int)Bits.BIT_3 + (int)Bits.BIT_0), 2, ReadFadeValues, node);
        ReadMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_4 + (int)Bits.BIT_3 + (int)Bits.BIT_1 + (int)Bits.BIT_0), 1, ReadFadeValues, node);
    }

    /// <summary>
    /// A row is added only when the offset 27 reply arrives, so the fields held from the offset 24
    /// and 25 replies must already be set by then, or the row carries values left from an earlier
    /// read.
    /// </summary>
    private void ReadFadeValues(CommunicationMessage message)
    {
        byte addr1 = message.Addr;
        if (addr1 == (int)(Bits.BIT_4) + (int)(Bits.BIT_3))
        {
            _fadeOnTime = message.Data[0];
        }
        else
        {
            byte addr2 = message.Addr;
            if (addr2 == (int)(Bits.BIT_4) + (int)(Bits.BIT_3) + (int)(Bits.BIT_0))
            {
                // Big-endian 16-bit value: bytes 0x03, 0xE8 give 3 * 256 + 232 = 1000.
                _switchOffDelayTime = (message.Data[0] << 8) + message.Data[1];
            }
            else if (message.Addr == (int)(Bits.BIT_4) + (int)(Bits.BIT_3) + (int)(Bits.BIT_1) + (int)(Bits.BIT_0))
            {
                _fadeOffTime = message.Data[0];
                AddFadeValues(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
            }
        }
    }

    private void AddFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;

        // Element order must match the column order set in the constructor: fade-on, delay,
        // fade-off.
        object[] aryItem = new object[3];
        aryItem[0] = fadeOnTime;
        aryItem[1] = switchOffDelayTime;
        aryItem[2] = fadeOffTime;

        rows.Add(aryItem);
    }

    #endregion // Privates
}
