/*
 * Reads and writes a line switch's three fade timings, keeping the latest read-back values in a
 * data table. Writes are range-checked, then queued as one timeout command. Reads are queued as
 * three separate memory-bank reads that share one callback. That callback holds fade-on and
 * switch-off delay in fields and adds a table row only when the fade-off response arrives.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using Utility.FeatureParser;
using FeatureExpressionParser;
using DeviceLogics;
using Enums;
using DeviceCommands;
using Devices;
using DeviceScriptInterface;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;
using DeviceLayerInterface;

internal class FadeController : LineSwitchController
{
private int _fadeOnTime;
private int _switchOffDelayTime;
private int _fadeOffTime;

public FadeController(ICommunicationManager commManager) : base(commManager)
{
// Three int columns, in the order AddFadeValuesRow fills them: fade-on, switch-off delay,
// fade-off.
DataTable fadeValues = new DataTable(FeatureSet.LineSwitch.FadeValues);
fadeValues.Columns.Add(FeatureExpressionStrings.fadeOnTime, typeof(int));
fadeValues.Columns.Add(FeatureExpressionStrings.switchOffDelayTime, typeof(int));
fadeValues.Columns.Add(FeatureExpressionStrings.fadeOffTime, typeof(int));

FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadeValues);
}

public override List<ushort> UsedMemoryBanks()
{
return new List<ushort> { (ushort)DeviceMemoryBanks.DeviceManagementParameters };
}

internal void RequestFadeValues(NetworkNode node)
{
// Emptying the table before queuing the read means that, once the fade-off response arrives, it
// holds only the row from this read.
FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
QueueAction(()=>ReadFadeValues(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
}

internal void ApplyFadeSettings(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
{
// The checks run before anything is queued, so an out-of-range value throws in the caller and
// nothing is sent. Fade-on and fade-off allow 0 to 19, and switch-off delay allows 0 to 20.
if (fadeOnTime < 0 || fadeOnTime > 19)
{
throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureExpressionStrings.fadeOnTime, 1));
}
if (switchOffDelayTime < 0 || switchOffDelayTime > 20)
{
throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureExpressionStrings.switchOffDelayTime, 1));
}
if (fadeOffTime < 0 || fadeOffTime > 19)
{
throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureExpressionStrings.fadeOffTime, 1));
}

QueueAction(()=>WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
}

protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
{
// Payload layout: fade-off in byte 0, switch-off delay big-endian in bytes 1 and 2, fade-on in
// byte 3, byte 4 set to 1, and the other bytes left zero. For example, a delay of 20 gives byte 1
// = 0 and byte 2 = 20.
byte[] data = new byte[12];
data[0] = (byte)fadeOffTime;
data[1] = (byte)((switchOffDelayTime >> 8) & 0xFF);
data[2] = (byte)(switchOffDelayTime & 0xFF);
data[3] = (byte)fadeOnTime;
data[4] = 1;
base.WriteCommandEntry((ushort)NetworkCommands.TIME_OUT_PARAMETERS, (byte)NetworkCommandSegment.Time, data, node, true);
}

private void ReadFadeValues(NetworkNode node)
{
ReadMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_TIME_FADE_ON, 1, ReadFadeValueCB, node);
ReadMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_TIME_SWITCH_OFF_DELAY, 2, ReadFadeValueCB, node);
ReadMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_TIME_FADE_OFF, 1, ReadFadeValueCB, node);
}

private void ReadFadeValueCB(CommLayerInterface.CommunicationMessage message)
{
if (message.Addr == (int)AddressLogics.DM_TIME_FADE_ON)
{
_fadeOnTime = message.Data[0];
return;
}
if (message.Addr == (int)AddressLogics.DM_TIME_SWITCH_OFF_DELAY)
{
// Big-endian decode: bytes 0x00 and 0x14 give 0 * 256 + 20 = 20.
_switchOffDelayTime = ((int)(message.Data[0]) << 8) + message.Data[1];
return;
}
if (message.Addr == (int)AddressLogics.DM_TIME_FADE_OFF)
{
_fadeOffTime = message.Data[0];
// The row uses whatever the two fields hold at this point, so it includes the other responses only
// if they were handled first.
AddFadeValuesRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
}
}

private void AddFadeValuesRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
{
DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
object[] row = new object[3];
row[0] = fadeOnTime;
row[1] = switchOffDelayTime;
row[2] = fadeOffTime;

rows.Add(row);
}

}
