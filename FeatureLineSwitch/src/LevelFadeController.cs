/*
 * Writes line-switch settings straight into the device management memory bank instead of sending a
 * command, and reads the enabled state and level back from memory. Each write sequence is
 * bracketed by unlocking the bank first and locking it afterwards, so the writes in between happen
 * while it is unlocked. Multi-byte values are written big-endian, which matches how FadeController
 * decodes the switch-off delay on read. Read responses reach RecordEnabled and RecordLevel through
 * the two handlers.
 */
using System;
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

internal class LevelFadeController : FadeController
{
internal LevelFadeController(ICommunicationManager commManager) : base(commManager)
{
}
protected override void ApplyLevelSettings2(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
{
UnlockMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, node);
// Levels are stored as 16-bit big-endian values, so 300 becomes the bytes 0x01, 0x2C. Polarity
// takes a single byte.
WriteMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_LS_ACTIVE_LEVEL, Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
WriteMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_LS_INACTIVE_LEVEL, Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
byte[] data = new byte[1] {(byte)polarity};
WriteMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_LS_POLARITY, data, node);
LockMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, node);
}
protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
{
// Replaces the base 12-byte command with three memory writes at the same addresses ReadFadeValues
// reads: fade-on as one byte, the delay as two bytes and fade-off as one byte.
UnlockMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, node);
byte[] data = new byte[1] {(byte)fadeOnTime};
WriteMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_TIME_FADE_ON, data, node);
WriteMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_TIME_SWITCH_OFF_DELAY, Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
byte[] data_0 = new byte[1] {(byte)fadeOffTime};
WriteMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_TIME_FADE_OFF, data_0, node);
LockMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, node);
}
protected override void WriteEnabledState(bool enabled, NetworkNode node)
{
UnlockMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, node);
byte[] data = new byte[1];
data[0] = Conversion.ToByte(enabled);
WriteMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_LS_ONOFF_ACTIVATION, data, node);
LockMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, node);
}
protected override void RequestEnabledState(NetworkNode node)
{
// Reads one byte, and HandleStatusMessage turns it into the enabled flag.
ReadMemoryBank((ushort)DeviceMemoryBanks.DeviceManagementParameters, (byte)AddressLogics.DM_LS_ONOFF_ACTIVATION, 1, HandleStatusMessage, node);
}
protected override void RequestLevels(NetworkNode node)
{
ReadMemoryBank((ushort)DeviceMemoryBanks.LineSwitchStatus, (byte)AddressLogics.DM_LS_ACTIVE_LEVEL, 1, HandleLevelResponse, node);
}
protected override void HandleStatusMessage(CommLayerInterface.CommunicationMessage message)
{
// Convert.ToBoolean on a byte returns true for any nonzero value, so 2 counts as enabled just as 1
// does.
RecordEnabled(Convert.ToBoolean(message.Data[0]));
}
protected void HandleLevelResponse(CommLayerInterface.CommunicationMessage message)
{
// The level byte that was read is recorded as it stands.
RecordLevel((int)message.Data[0]);
}
}
