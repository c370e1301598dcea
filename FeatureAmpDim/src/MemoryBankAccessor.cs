/*
 * Reads and writes amplitude-dimming settings on a network node by queueing work through the base
 * class's QueueAction, which later runs the matching read or write helper. Reads call
 * ReadMemoryBank with a parse callback that turns the response bytes into either a row in the
 * Enabled table or a call to SetFeatureValues. Writes validate their arguments, build a byte
 * payload and send it with WriteCommandEntry. Each public request first clears the FeatureData
 * table it targets, so old results are gone before the queued action fills it again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class MemoryBankAccessor : FeatureBase
{

    /// <summary>
    /// Registers a DataTable named and keyed by FeatureSet.AmpDim.Enabled with one bool column,
    /// which AddEnabledRow fills with one row per parsed response.
    /// </summary>
    internal MemoryBankAccessor(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable tbl = new DataTable(FeatureSet.AmpDim.Enabled);
        this.FeatureData.Add(FeatureSet.AmpDim.Enabled, tbl);
        tbl.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort> { GlobalDataMemoryBanks.AmpDimmer };
    }

    #region Commands

    internal override void GetFeatureValues(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        // The clear runs at once, but the read runs only when the queued lambda, which captures
        // node, is executed.
        QueueAction(() => ReadValueBank(node), FeatureSet.AmpDim.Values, ReadWriteStatus.Read, node);
    }
    internal void ReadEnabledState(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Read, node);
    }
    internal override void WriteVoltageRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Voltage bounds come from RegisterMap.mr lookups. A failing check throws
        // ArgumentException before anything is cleared or queued, so a rejected call leaves
        // FeatureData unchanged.
        if (startVoltage < RegisterMap.mr(16) || startVoltage > RegisterMap.mr(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(8113), StringTable.mo(8098)));
        }
        if (stopVoltage < RegisterMap.mr(18) || stopVoltage > RegisterMap.mr(11))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(8088), StringTable.mo(8076)));
        }
        // Levels accept 0 to 10 inclusive, so 11 or -1 throws.
        if (startlevel > 10 || startlevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(8069), StringTable.mo(8184)));
        }
        if (stopLevel > 10 || stopLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(8176), StringTable.mo(8184)));
        }

        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => WriteVoltageLevelCommand(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.Write, node);
    }
    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Write, node);
    }
    protected override void ReadValueBank(NetworkNode node)
    {
        ReadMemoryBank(GlobalDataMemoryBanks.AmpDimmer, 2, Memory.LED.AmpDim.DimningVoltage, p => ParseValues(p), node);
    }
    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank(GlobalDataMemoryBanks.AmpDimmerThreshold, FeatureSet.Battery.BatterySize, Memory.LED.AmpDim.ThresholdLowVoltage, p => ParseEnabled(p), node);
    }
    protected override void WriteVoltageLevelCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Each voltage and scaled level is cast to ushort and split into a high byte (>> 8) and a
        // low byte, placed at the offsets given by Memory.LED.AmpDim. For example, voltage 600
        // gives high byte 2 and low byte 88, and startlevel 7 gives amp 70, so Amp3 is 0 and Amp1
        // is 70.
        byte[] commandData = new byte[8];

        // Level command arguments are in 0.1A, convert from 10mA.
        int amp = startlevel * 10;
        int amp2 = stopLevel * 10;
        
        commandData[Memory.LED.AmpDim.AdcStopVol2Bit] = (byte)((ushort)stopVoltage >> 8 & 0xff);
        commandData[Memory.LED.AmpDim.AdcStartVol2Bit] = (byte)((ushort)startVoltage >> 8 & 0xFF);
        commandData[Memory.LED.AmpDim.AdcStopVol1Bit] = (byte)((ushort)stopVoltage & 0xFF);
        commandData[Memory.LED.AmpDim.Amp4] = (byte)((ushort)amp2 >> 8 & 0xFF);
        commandData[Memory.LED.AmpDim.AdcStartVol1Bit] = (byte)((ushort)startVoltage & 0xFF);
        commandData[Memory.LED.AmpDim.Amp3] = (byte)((ushort)amp >> 8 & 0xFF);
        commandData[Memory.LED.AmpDim.Amp2] = (byte)((ushort)amp2 & 0xFF);
        commandData[Memory.LED.AmpDim.Amp1] = (byte)((ushort)amp & 0xFF);

        WriteCommandEntry(GlobalCommands.Write, GlobalDataMemoryBanks.AmpDimmerThreshold, commandData, node, true);            
    }
    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The array length is FeatureSet.AmpDim.BatterySize. The WriteByteCount slot carries
        // FeatureSet.Battery.BatterySize, and the Enable slot carries the TrueFalse value. The
        // payload goes to the Battery bank.
        byte[] commandData = new byte[FeatureSet.AmpDim.BatterySize];
        commandData[Memory.Global.WriteByteCount] = (byte)FeatureSet.Battery.BatterySize;

        commandData[Memory.Battery.Enable] = (byte)((enabled == true) ? TrueFalse.True : TrueFalse.False);
        WriteCommandEntry(GlobalCommands.Write, GlobalDataMemoryBanks.Battery, commandData, node, true);
    }

    #endregion //Commands

    #region Handle Response

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
    }

    protected virtual void ParseEnabled(CommunicationMessage message)
    {
        // Enabled is true when any bit of TrueFalse.True is set in the Enable byte, so other bits
        // in that byte are ignored.
        bool enabled = (message.Data[Memory.Battery.Enable] & (byte)TrueFalse.True) > 0;
        AddEnabledRow(enabled);
    }

    private void ParseValues(CommunicationMessage message)
    {
        // Each value is rebuilt big-endian from a byte pair as high << 8 plus low. For example, 2
        // and 88 give 600.
        int startVoltage = (message.Data[Memory.LED.AmpDim.Amp4] << 8) + message.Data[Memory.LED.AmpDim.Amp2];
        int stopVoltage = (message.Data[Memory.LED.AmpDim.Amp3] << 8) + message.Data[Memory.LED.AmpDim.Amp1];
        
        // Levels use integer division by 10, so a raw 73 becomes 7 and the remainder is dropped.
        int startLevel = ((message.Data[Memory.LED.AmpDim.AdcStopVol2Bit] << 8) + message.Data[Memory.LED.AmpDim.AdcStopVol1Bit]) / 10;
        int stopLevel = ((message.Data[Memory.LED.AmpDim.AdcStartVol2Bit] << 8) + message.Data[Memory.LED.AmpDim.AdcStartVol1Bit]) / 10;

        // SetFeatureValues receives the four decoded values in start-voltage, stop-voltage,
        // start-level, stop-level order.
        SetFeatureValues(startVoltage, stopVoltage, startLevel, stopLevel);
    }


    #endregion //Handle Response
}
