/*
 * Reads and writes a dimmer's settings in one memory bank of a network node, storing 16-bit values
 * least-significant byte first. ReadDimmerSettings requests three two-byte registers, and
 * ParseDimmerMessage decodes the replies into the inherited _dimStart, _dimStop and _switchOff
 * fields. It raises the limits event only when the switch-off delay reply is decoded. The write
 * methods turn values into bytes and wrap the register writes between an unlock and a lock of the
 * bank. ReadDimmerMode and WriteDimLevel share one single-byte register, and its read reply goes
 * to HandleModeResponse.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerIds;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

internal class DimmerNodeAlpha : MemoryBankDevice
{
   internal DimmerNodeAlpha(ICommunicationManager commManager) : base(commManager)
   {
      
   }

   /// <summary>
   /// Builds a new list on each call, naming only the switch configuration bank, which is the one
   /// bank every read and write here targets.
   /// </summary>
   public override List<ushort> UsedMemoryBanks()
   {
      return new List<ushort>
      {
         (ushort) MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration
      };
   }

   protected override void ReadDimmerSettings(NetworkNode node)
   {
      // All three reads use the same length and callback. The switch-off delay is requested last
      // because ParseDimmerMessage raises the limits event only on that register's reply, using
      // whatever start and stop values it cached earlier.
      ReadMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalCriticalLevelConfiguration, (byte)MemoryBankIds.FENRARAMemoryLengths.DimmingLevelLength, MessageReceiveDimLevelConfiguration, node);
      ReadMemoryBank((ushort) MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalDimmingLevelConfiguration, (byte)MemoryBankIds.FENRARAMemoryLengths.DimmingLevelLength, MessageReceiveDimLevelConfiguration, node);
      ReadMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.SwitchOffDelayTime, (byte)MemoryBankIds.FENRARAMemoryLengths.DimmingLevelLength, MessageReceiveDimLevelConfiguration, node);
   }

   protected override void ReadDimmerMode(NetworkNode node)
   {
      // Reads one byte from the register that WriteDimLevel writes, and routes the reply to
      // HandleModeResponse instead of the settings callback.
      ReadMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ControlRequester, (byte)1, HandleModeResponse, node);
   }

   protected override void WriteDimmerToDevice(int dimStart, int dimStop, int switchOff, NetworkNode node)
   {
      // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, so
      // out-of-range input fails before the bank is unlocked or written.
      byte[] start = System.BitConverter.GetBytes(Convert.ToUInt16(dimStart));
      byte[] stop = System.BitConverter.GetBytes(Convert.ToUInt16(dimStop));
      byte[] delayTime = System.BitConverter.GetBytes(Convert.ToUInt16(switchOff));

      // GetBytes follows host byte order, so only big-endian hosts need reversing to get
      // least-significant byte first; for example 300 (0x012C) is always sent as 0x2C then 0x01.
      if (!BitConverter.IsLittleEndian)
      {
         Array.Reverse(start);
         Array.Reverse(stop);
         Array.Reverse(delayTime);
      }

      // The writes sit between an unlock and a lock of the same bank, in that order.
      UnlockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalCriticalLevelConfiguration, start, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalDimmingLevelConfiguration, stop, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.SwitchOffDelayTime, delayTime, node);
      LockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
   }

   /// <summary>
   /// Works like the three-value overload but leaves the switch-off delay register untouched.
   /// </summary>
   protected override void WriteDimmerToDevice(int dimStart, int dimStop, NetworkNode node)
   {
      byte[] start = System.BitConverter.GetBytes(Convert.ToUInt16(dimStart));
      byte[] stop = System.BitConverter.GetBytes(Convert.ToUInt16(dimStop));

      if (!BitConverter.IsLittleEndian)
      {
         Array.Reverse(start);
         Array.Reverse(stop);
      }

      UnlockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalCriticalLevelConfiguration, start, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalDimmingLevelConfiguration, stop, node);
      LockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
   }

   protected override void WriteDimLevel(int dimLevel, NetworkNode node)
   {
      // Convert.ToByte throws OverflowException for values outside 0 to 255, before any unlock is
      // sent.
      var value = Convert.ToByte(dimLevel);
      
      UnlockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
      WriteMemoryBank((ushort) MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte) MemoryBankIds.SwitchConfigurationRegisters.ControlRequester, new byte[1] {value}, node);
      LockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
   }


   protected override void ParseDimmerMessage(CommunicationMessage message)
   {
      // Each two-byte reply is rebuilt with the byte at Byte1 as the high byte: 0x01 at Byte1 and
      // 0x2C at Byte0 give 256 + 44 = 300. Replies for any other register address are ignored.
      if (message.Addr == (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalCriticalLevelConfiguration)
      {
         _dimStart = (message.Data[MemoryBankIds.DevMemoryDataBytes.Byte1] << 8) + message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0];
      }
      else if (message.Addr == (byte) MemoryBankIds.SwitchConfigurationRegisters.ThermalDimmingLevelConfiguration)
      {
         _dimStop = (message.Data[MemoryBankIds.DevMemoryDataBytes.Byte1] << 8) + message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0];
      }
      else if (message.Addr == (byte) MemoryBankIds.SwitchConfigurationRegisters.SwitchOffDelayTime)
      {
         _switchOff = (message.Data[MemoryBankIds.DevMemoryDataBytes.Byte1] << 8) + message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0];

         // Only this branch raises the event, so the start and stop values it reports are the ones
         // last decoded, or whatever the fields held if their replies have not arrived yet.
         MessageReceiveLimitsDimLevelConfigurationInvoke(_dimStart, _dimStop, _switchOff);
      }
   }

   protected override void HandleModeResponse(CommunicationMessage message)
   {
      // The single mode byte is widened to int, giving a value from 0 to 255.
      MessageReceiveDimmerModeInvoke((int)message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0]);
   }
}
