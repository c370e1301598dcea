/*
 * Reads and writes a dimmer's settings in one memory bank of a network node, storing 16-bit values
 * most-significant byte first. ReadDimmerSettings requests three two-byte registers, and
 * ParseDimmerMessage decodes the replies into the inherited _dimStart, _dimStop and _switchOff
 * fields. It raises the limits event once the switch-off delay reply is decoded. Writes are
 * wrapped between an unlock and a lock of the bank. The mode is one byte, read through
 * HandleModeResponse and written by WriteDimLevel.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerIds;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

internal class DimmerNodeBeta : MemoryBankDevice
{
   internal DimmerNodeBeta(ICommunicationManager commManager) : base(commManager)
   {
      
   }

   /// <summary>
   /// Returns a fresh single-entry list with the switch configuration bank, the only bank this
   /// class touches.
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
      // The switch-off delay is read last because its reply is what triggers the limits event in
      // ParseDimmerMessage, which reports the start and stop values cached before it.
      ReadMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalCriticalLevelConfiguration, (byte)MemoryBankIds.FENRARAMemoryLengths.DimmingLevelLength, MessageReceiveDimLevelConfiguration, node);
      ReadMemoryBank((ushort) MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalDimmingLevelConfiguration, (byte)MemoryBankIds.FENRARAMemoryLengths.DimmingLevelLength, MessageReceiveDimLevelConfiguration, node);
      ReadMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.SwitchOffDelayTime, (byte)MemoryBankIds.FENRARAMemoryLengths.DimmingLevelLength, MessageReceiveDimLevelConfiguration, node);
   }

   protected override void ReadDimmerMode(NetworkNode node)
   {
      // Requests one byte from the mode register; the reply goes to HandleModeResponse.
      ReadMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ControlRequester, (byte)1, HandleModeResponse, node);
   }

   protected override void WriteDimmerToDevice(int dimStart, int dimStop, int switchOff, NetworkNode node)
   {
      // Convert.ToUInt16 throws OverflowException for negative values or values above 65535,
      // before anything is sent to the node.
      byte[] start = System.BitConverter.GetBytes(Convert.ToUInt16(dimStart));
      byte[] stop = System.BitConverter.GetBytes(Convert.ToUInt16(dimStop));
      byte[] delayTime = System.BitConverter.GetBytes(Convert.ToUInt16(switchOff));

      // GetBytes gives host order, so little-endian hosts reverse it to get most-significant byte
      // first on every host; for example 300 (0x012C) is sent as 0x01 then 0x2C.
      if (BitConverter.IsLittleEndian)
      {
         Array.Reverse(start);
         Array.Reverse(stop);
         Array.Reverse(delayTime);
      }

      // Unlock comes before the register writes and lock after them.
      UnlockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalCriticalLevelConfiguration, start, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalDimmingLevelConfiguration, stop, node);
      WriteMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte)MemoryBankIds.SwitchConfigurationRegisters.SwitchOffDelayTime, delayTime, node);
      LockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
   }

   /// <summary>
   /// Like the three-value overload, minus the switch-off delay register.
   /// </summary>
   protected override void WriteDimmerToDevice(int dimStart, int dimStop, NetworkNode node)
   {
      byte[] start = System.BitConverter.GetBytes(Convert.ToUInt16(dimStart));
      byte[] stop = System.BitConverter.GetBytes(Convert.ToUInt16(dimStop));
      if (BitConverter.IsLittleEndian)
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
      // Values outside 0 to 255 make Convert.ToByte throw before the bank is unlocked.
      var value = Convert.ToByte(dimLevel);

      UnlockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
      WriteMemoryBank((ushort) MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, (byte) MemoryBankIds.SwitchConfigurationRegisters.ControlRequester, new byte[1] {value}, node);
      LockMemoryBank((ushort)MemoryBankIds.MemoryBankIDs.IoTSwitchConfiguration, node);
   }

   protected override void ParseDimmerMessage(CommunicationMessage message)
   {
      // Replies are rebuilt big-endian, with the byte at Byte0 as the high byte: 0x01 at Byte0 and
      // 0x2C at Byte1 give 256 + 44 = 300. Other register addresses are ignored.
      if (message.Addr == (byte)MemoryBankIds.SwitchConfigurationRegisters.ThermalCriticalLevelConfiguration)
      {
         _dimStart = (message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0] << 8) + message.Data[MemoryBankIds.DevMemoryDataBytes.Byte1];
      }
      else if (message.Addr == (byte) MemoryBankIds.SwitchConfigurationRegisters.ThermalDimmingLevelConfiguration)
      {
         _dimStop = (message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0] << 8) + message.Data[MemoryBankIds.DevMemoryDataBytes.Byte1];
      }
      else if (message.Addr == (byte) MemoryBankIds.SwitchConfigurationRegisters.SwitchOffDelayTime)
      {
         _switchOff = (message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0] << 8) + message.Data[MemoryBankIds.DevMemoryDataBytes.Byte1];

         // Fires only here, so the start and stop values reported are whatever the fields hold
         // when the delay reply is decoded.
         MessageReceiveLimitsDimLevelConfigurationInvoke(_dimStart, _dimStop, _switchOff);
      }
   }

   protected override void HandleModeResponse(CommunicationMessage message)
   {
      // Passes the single mode byte on as an int from 0 to 255.
      MessageReceiveDimmerModeInvoke((int)message.Data[MemoryBankIds.DevMemoryDataBytes.Byte0]);
   }
}
