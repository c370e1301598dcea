/*
 * Adds fade settings (fade on, switch-off delay, fade off) to the line switch feature and keeps
 * them in a three-column DataTable registered in FeatureData under the FadeValues key. Reads and
 * writes are never run directly. They are queued through QueueAction with that key and a read or
 * write status. A refresh clears the table and queues three memory-bank reads that share one
 * callback. That callback caches the first two values in fields and adds a row when the fade-off
 * reply arrives. Writes are range-checked first and then sent as one command entry, unless a
 * subclass overrides the write.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CommLayer;

using NetworkLayout;
using Utility;
using CommLayerInterface;
using FeatureGenerics;

internal class LineSwitchFeature2 : LineSwitchFeature
{
    public LineSwitchFeature2(ICommunicationManager commManager)
        : base(commManager)
    {
        // The column order must match the order of the object array built in AddFadeValues.
        DataTable table = new DataTable(Utility.FeatureSet.LineSwitch.FadeValues);
        table.Columns.Add("Fade On", typeof(int));
        table.Columns.Add("Switch Off Delay", typeof(int));
        table.Columns.Add("Fade Off", typeof(int));

        base.FeatureData.Add(Utility.FeatureSet.LineSwitch.FadeValues, table);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 9 };
    }

    internal void RefreshFadeValues(NetworkNode node)
    {
        // The table stays empty from here until the fade-off reply arrives and a row is added.
        base.FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Clear();

        this.QueueAction(delegate { ReadFadeValues(node); }, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
    }

    internal void SetFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Fade on and fade off must be within 2 to 20 and the delay within 2 to 30. A value
        // outside these ranges throws ArgumentException before anything is queued.
        if (fadeOnTime <= 20 && fadeOnTime >= 2)
        {
        }
        else
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade On", "2 - 20"));
        }

        if (switchOffDelayTime <= 30 && switchOffDelayTime >= 2)
        {
        }
        else
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Switch Off Delay", "0 - 30"));

        }

        if (fadeOffTime >= 2 && fadeOffTime <= 20)
        {
        }
        else
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade Off", "2 - 20"));

        }

        // The delegate captures the arguments and uses them only when the queued action runs.
        this.QueueAction(delegate { WriteFadeValuesCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node); }, Utility.FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node); 
        
    }

    protected virtual void WriteFadeValuesCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Only the first five bytes are set, and the other seven stay zero.
        Byte[] getFadeValues = new byte[12];

        //set the offsets properly
        getFadeValues[0x01] = 0x00;
        getFadeValues[0x04] = (byte)(fadeOnTime);
        getFadeValues[0x02] = (byte)(fadeOffTime);
        getFadeValues[0x03] = (byte)((switchOffDelayTime) & 0xFF);
        // The delay is split so that byte 3 holds its low 8 bits and byte 0 holds it shifted right
        // by 7. For example, 30 gives byte 3 = 30 and byte 0 = 0.
        getFadeValues[0x00] = (byte)((switchOffDelayTime >> 7) & 0xFF);

        base.WriteCommandEntry((ushort)0x0E, 0x15, getFadeValues, node, false);
    }

    /// <summary>
    /// All three reads report to FadeValuesReceived, which tells them apart by the reply address.
    /// </summary>
    private void ReadFadeValues(NetworkNode node)
    {
        //FadeOnTime
        this.ReadMemoryBank(9, 0x06, 0x00, FadeValuesReceived, node);

        //SwitchOffDelayTime
        this.ReadMemoryBank(9, 0x04, 0x03, FadeValuesReceived, node);

        //FadeOffTime
        this.ReadMemoryBank(9, 0x05, 0x00, FadeValuesReceived, node);
    }

    private void FadeValuesReceived(CommLayerInterface.CommunicationMessage message)
    {
        if (message.Addr == 0x06)
        {
            _fadeOnTime = message.Data[2];
            return;
        }

        if (message.Addr == 0x04)
        {
            // The delay is rebuilt as Data[2] shifted left by 7 plus Data[0]. For example, Data[2]
            // = 1 and Data[0] = 3 give 131.
            _switchOffDelayTime = (message.Data[2] << 7) + message.Data[0];
            return;
        }

        if (message.Addr == 0x05)
        {
            _fadeOffTime = message.Data[2];
            // Only the fade-off reply adds a row, and it uses whatever fade-on and delay values
            // are cached at that moment.
            AddFadeValues(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    private void AddFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        //Types: Fade On, Switch Off Delay, Fade Off
        DataRowCollection rows = base.FeatureData[Utility.FeatureSet.LineSwitch.FadeValues].Rows;

        rows.Add(new object[] { fadeOnTime, switchOffDelayTime, fadeOffTime });
    }
}
