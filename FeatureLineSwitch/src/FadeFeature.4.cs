/*
 * Reads and writes three fade timings for a node: fade-on time, switch-off delay and fade-off
 * time. A read queues three memory-bank 9 reads at addresses 22, 23 and 24, all answered by the
 * message overload of ReadFadeValues. That overload caches each reply in a field and adds the
 * FadeValues row only when the address 24 reply comes in, so the row holds whatever the 22 and 23
 * replies left cached. A write checks the ranges first, then queues WriteFadeCommand, which
 * derived classes may override.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class FadeFeature : LineSwitchFeature
{
    /// <summary>
    /// These fields carry values between separate read callbacks; if a 22 or 23 reply has not
    /// arrived before 24, the row gets the value cached from an earlier read, or 0.
    /// </summary>
    private int _fadeOnTime;
    private int _switchOffDelayTime;
    private int _fadeOffTime;

    public FadeFeature(ICommunicationManager commManager) : base(commManager)
    {
        var featureTable = new DataTable(FeatureSet.LineSwitch.FadeValues);
        featureTable.Columns.Add(I18nResource.Loading_FeatureLineSwitchFadeOnTime, typeof(int));
        featureTable.Columns.Add(I18nResource.Loading_FeatureLineSwitchSwitchTime, typeof(int));
        featureTable.Columns.Add(I18nResource.Loading_FeatureLineSwitchFadeTime, typeof(int));
    
        base.FeatureData.Add(FeatureSet.LineSwitch.FadeValues, featureTable);
    }
    
    public override List<ushort> UsedMemoryBanks() => new List<ushort> { 9 };
    
    internal void QueueReadFadeValues(NetworkNode node)
    {
        // Emptying the table first makes the row added by this read's address 24 reply the only
        // row in it.
        this.FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
        this.QueueAction(() => this.ReadFadeValues(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
    }
    
    internal void QueueWriteFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // Allowed ranges are fadeOnTime 0..20, switchOffDelayTime 0..1800 and fadeOffTime 0..20; a
        // bad value throws before anything is queued.
        if (fadeOnTime < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fadeOnTime", "0"));

        if (fadeOnTime > 20)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fadeOnTime", "20"));
        
        if (switchOffDelayTime < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "switchOffDelayTime", "0"));

        if (switchOffDelayTime > 1800)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "switchOffDelayTime", "1800"));
        
        if (fadeOffTime < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fadeOffTime", "0"));
        
        if (fadeOffTime > 20)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fadeOffTime", "20"));
        
        this.QueueAction(() => this.WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
    }
    
    protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        var data = new byte[12];
        
        // The delay is split into two 7-bit parts, high part first: 1800 = 14 * 128 + 8 gives
        // data[1] = 14 and data[2] = 8.
        data[1] = (byte) ((switchOffDelayTime >> 7) & 127);
        data[2] = (byte) (switchOffDelayTime & 127);
        
        data[3] = (byte) fadeOnTime;
        data[4] = 1;

        // Bytes 5..11 stay zero; only bytes 0..4 are filled.
        data[0] = (byte)fadeOffTime;
        
        this.WriteCommandEntry(220, 0x15, data, node, true);
    }

    private void ReadFadeValues(NetworkNode node)
    {
        // Address 23 is read as two bytes because the delay spans two 7-bit bytes; the other two
        // values are one byte each.
        this.ReadMemoryBank(9, 22, 1, this.ReadFadeValues, node);
        this.ReadMemoryBank(9, 23, 2, this.ReadFadeValues, node);
        this.ReadMemoryBank(9, 24, 1, this.ReadFadeValues, node);
    }

    private void ReadFadeValues(CommunicationMessage message)
    {
        switch (message.Addr)
        {
            case 22:
                _fadeOnTime = message.Data[0];
                break;
            case 23:
                // Reverses the 7-bit split made in WriteFadeCommand: bytes [14, 8] give 14 * 128 +
                // 8 = 1800.
                _switchOffDelayTime = (message.Data[0] << 7) + message.Data[1];
                break;
            case 24:
                _fadeOffTime = message.Data[0];

                // The address 24 reply completes the set, so only this case adds a row.
                this.ParseFadeValues(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
                break;
        }
    }

    private void ParseFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        var featureRows = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
        featureRows.Add(new object[] {fadeOnTime, switchOffDelayTime, fadeOffTime});
    }
}
