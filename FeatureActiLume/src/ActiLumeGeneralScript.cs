/*
 * Reads and writes a node's general lighting-control settings, which live at fixed addresses in
 * one memory bank, and presents them as a one-row DataTable. A read queues seven single-address
 * reads, and each response fills a shared buffer field. The row is added only when the DALI port
 * configuration response arrives, so that address is read last. A write checks value ranges and,
 * without full functionality, first reads the node's fade time so it can be kept. It then unlocks
 * the bank, writes every address, sends a settings command and locks the bank again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal class ActiLumeGeneralScript : FeatureScript
{
   private const ushort FEATURE_MB = 0x640B;
   private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x6402;
   private const byte AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD = 0x6F;
   private const byte REGION = 0x04;
   private const byte APPLICATION_MODE = 0x05;
   private const byte CALIBRATED_SETPOINT = 0x06;
   private const byte OUTPUT_CONFIGURATION = 0x08;
   private const byte IR_GROUP_ADDR = 0x09;
   private const byte OCCUPANCY_SHARING = 0x0A;
   private const byte DALI_PORT_CONFIGURATION = 0x0B;
   /// <summary>
   /// When false, the caller's FadeTime is neither checked nor written; the fade time already on
   /// the node is written back instead, through _fadeTimeBuffer.
   /// </summary>
   private readonly bool _fullFunctionality;
   /// <summary>
   /// Filled by HandleFadeTimeMessage from the read queued before a write, then shifted back into
   /// bits 1 to 6 of the output configuration byte.
   /// </summary>
   private byte _fadeTimeBuffer;

   /// <summary>
   /// Replaced by a fresh instance on each queued read; the response handlers fill it field by
   /// field until the last address completes it.
   /// </summary>
   private ActiLumeGeneralData _generalDataReadBuffer;



   internal ActiLumeGeneralScript(ICommunicationManager commManager, bool fullFunctionality) : base(commManager)
   {
      _fullFunctionality = fullFunctionality;

      // Rows are added by position in AddDataRow, so this column order must match that object
      // array.
      DataTable table = new DataTable(FeatureSet.ActiLumeGeneral.Values);
      table.Columns.Add(FeatureSet.ActiLumeGeneral.Region, typeof(int));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.Mode, typeof(int));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.CalibratedSetpoint, typeof(int));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.DaliConfig, typeof(int));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.OccupancySharing, typeof(int));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.IrChannel, typeof(int));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.BurnIn, typeof(bool));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.WalkTest, typeof(bool));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.FadeTime, typeof(int));
      table.Columns.Add(FeatureSet.ActiLumeGeneral.SendHvacMessages, typeof(bool));
      FeatureData.Add(FeatureSet.ActiLumeGeneral.Values, table);
   }



   public override List<ushort> UsedMemoryBanks()
   {
      return new List<ushort> {FEATURE_MB};
   }



   internal void QueueGeneralRead(NetworkNode node)
   {
      // Clears earlier rows so the table holds only this read's result once the DALI port
      // configuration response arrives.
      FeatureData[FeatureSet.ActiLumeGeneral.Values].Clear();
      _generalDataReadBuffer = new ActiLumeGeneralData();
      QueueAction(() => ReadMemoryBanks(node), FeatureSet.ActiLumeGeneral.Values, ReadWriteStatus.Read, node);
   }



   internal void ValidateAndQueueWrite(ActiLumeGeneralData actiLumeGeneralData, NetworkNode node)
   {
      if (actiLumeGeneralData == null)
      {
         throw new ArgumentNullException(nameof(actiLumeGeneralData));
      }

      // All range checks run before the table is cleared or anything is queued.
      FeatureActiLumeUtility.ValidateValueIsWithinRange("Region value", actiLumeGeneralData.Region, 0, 1);
      FeatureActiLumeUtility.ValidateValueIsWithinRange("Mode value", actiLumeGeneralData.Mode, 1, 4);
      FeatureActiLumeUtility.ValidateValueIsWithinRange("CalibratedSetpoint value", actiLumeGeneralData.CalibratedSetpoint, 0, 65535);
      FeatureActiLumeUtility.ValidateValueIsWithinRange("DaliConfig value", actiLumeGeneralData.DaliConfig, 0, 2);
      FeatureActiLumeUtility.ValidateValueIsWithinRange("IrChannel value", actiLumeGeneralData.IrChannel, 0, 7);
      FeatureActiLumeUtility.ValidateValueIsWithinRange("OccupancySharing value", actiLumeGeneralData.OccupancySharing, 0, 2);
      if (_fullFunctionality)
      {
         FeatureActiLumeUtility.ValidateValueIsWithinRange("FadeTime value", actiLumeGeneralData.FadeTime, 0, 17);
      }

      FeatureData[FeatureSet.ActiLumeGeneral.Values].Clear();

      // ReadFadeTime goes ahead of the write in the list so _fadeTimeBuffer holds the node's value
      // when WriteMemoryBanks packs the output configuration byte.
      List<Action> list = new List<Action>();
      if (_fullFunctionality == false)
      {
         list.Add(() => ReadFadeTime(node));
      }

      list.Add(() => WriteMemoryBanks(actiLumeGeneralData, node));
      QueueActions(list, FeatureSet.ActiLumeGeneral.Values, ReadWriteStatus.Write, node);
   }



   protected void AddDataRow(ActiLumeGeneralData actiLumeGeneralData)
   {
      DataRowCollection currentRows = FeatureData[FeatureSet.ActiLumeGeneral.Values].Rows;

      // Element order must match the column order set up in the constructor.
      object[] row =
      {
         actiLumeGeneralData.Region, actiLumeGeneralData.Mode, actiLumeGeneralData.CalibratedSetpoint, actiLumeGeneralData.DaliConfig,
         actiLumeGeneralData.OccupancySharing, actiLumeGeneralData.IrChannel, actiLumeGeneralData.BurnIn, actiLumeGeneralData.WalkTest,
         actiLumeGeneralData.FadeTime, actiLumeGeneralData.SendHVACMessages
      };
      currentRows.Add(row);
   }



   protected void ReadMemoryBanks(NetworkNode node)
   {
      // DALI_PORT_CONFIGURATION stays last because its response handler adds the finished row.
      ReadMemoryBank(FEATURE_MB, REGION, 1, HandleGeneralDataResponse, node);
      ReadMemoryBank(FEATURE_MB, APPLICATION_MODE, 1, HandleGeneralDataResponse, node);
      ReadMemoryBank(FEATURE_MB, CALIBRATED_SETPOINT, 2, HandleGeneralDataResponse, node);
      ReadMemoryBank(FEATURE_MB, OUTPUT_CONFIGURATION, 1, HandleGeneralDataResponse, node);
      ReadMemoryBank(FEATURE_MB, IR_GROUP_ADDR, 1, HandleGeneralDataResponse, node);
      ReadMemoryBank(FEATURE_MB, OCCUPANCY_SHARING, 1, HandleGeneralDataResponse, node);
      ReadMemoryBank(FEATURE_MB, DALI_PORT_CONFIGURATION, 1, HandleGeneralDataResponse, node);
   }



   protected void WriteMemoryBanks(ActiLumeGeneralData actiLumeGeneralData, NetworkNode node)
   {
      // DaliConfig uses bits 0 and 1, burn-in bit 2 and walk test bit 3; for example DaliConfig 2
      // with burn-in on and walk test off gives 0x02 | 0x04 = 0x06.
      byte burnInBit = (byte)(actiLumeGeneralData.BurnIn ? 1 << 2 : 0);
      byte walkTestBit = (byte)(actiLumeGeneralData.WalkTest ? 1 << 3 : 0);
      byte daliPortConfig = (byte)((byte)actiLumeGeneralData.DaliConfig | burnInBit | walkTestBit);
      byte sendHvacMessagesValue = (byte)(actiLumeGeneralData.SendHVACMessages ? 1 : 0);
      // Fade time takes bits 1 and up, above the HVAC flag in bit 0; FadeTime 5 with HVAC messages
      // on gives (5 << 1) | 1 = 0x0B.
      byte fadeTimeValue = _fullFunctionality
         ? (byte)(actiLumeGeneralData.FadeTime << 1)
         : (byte)(_fadeTimeBuffer << 1);
      byte outputConfiguration = (byte)(sendHvacMessagesValue | fadeTimeValue);

      // Every write sits between this unlock and the lock at the end, and the settings command is
      // sent before the lock.
      UnlockMemoryBank(FEATURE_MB, node);
      WriteMemoryBank(
         FEATURE_MB,
         REGION,
         new[] {(byte)actiLumeGeneralData.Region},
         node);
      WriteMemoryBank(
         FEATURE_MB,
         APPLICATION_MODE,
         new[] {(byte)actiLumeGeneralData.Mode},
         node);
      // The setpoint is stored as two bytes, high byte first; 1000 becomes 0x03, 0xE8, which is
      // how HandleGeneralDataResponse joins them again.
      WriteMemoryBank(
         FEATURE_MB,
         CALIBRATED_SETPOINT,
         Conversion.ToBigEndianByteArray((ushort)actiLumeGeneralData.CalibratedSetpoint),
         node);
      WriteMemoryBank(FEATURE_MB,
         OUTPUT_CONFIGURATION,
         new[] {outputConfiguration},
         node);
      WriteMemoryBank(FEATURE_MB,
         IR_GROUP_ADDR,
         new[] {(byte)actiLumeGeneralData.IrChannel},
         node);
      WriteMemoryBank(FEATURE_MB,
         OCCUPANCY_SHARING,
         new[] {(byte)actiLumeGeneralData.OccupancySharing},
         node);
      WriteMemoryBank(FEATURE_MB,
         DALI_PORT_CONFIGURATION,
         new[] {daliPortConfig},
         node);
      // Goes to a different memory bank with data byte 1, after all values are written.
      WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD, new byte[] {1}, node, true);
      LockMemoryBank(FEATURE_MB, node);
   }



   protected void HandleFadeTimeMessage(CommunicationMessage message)
   {
      // Other addresses are ignored, so only the output configuration response changes the
      // buffered fade time.
      if (message.Addr == OUTPUT_CONFIGURATION)
      {
         // The mask 0x7E keeps bits 1 to 6 and drops the HVAC flag; 0x0B becomes 0x0A, shifted
         // down to 5.
         _fadeTimeBuffer = (byte)((message.Data[0] & (0x3F << 1)) >> 1);
      }
   }



   protected void HandleGeneralDataResponse(CommunicationMessage message)
   {
      switch (message.Addr)
      {
         case REGION:
            _generalDataReadBuffer.Region = message.Data[0];
            break;
         case APPLICATION_MODE:
            _generalDataReadBuffer.Mode = message.Data[0];
            break;
         case CALIBRATED_SETPOINT:
            // Joins the high and low bytes; 0x03 and 0xE8 give 768 + 232 = 1000.
            _generalDataReadBuffer.CalibratedSetpoint = (message.Data[0] << 8) + message.Data[1];
            break;
         case OUTPUT_CONFIGURATION:
         {
            byte outputConfiguration = message.Data[0];
            // Bit 0 holds the HVAC flag, and the fade time is unpacked from the same byte as in
            // HandleFadeTimeMessage.
            _generalDataReadBuffer.SendHVACMessages = (outputConfiguration & 0x01) == 1;
            _generalDataReadBuffer.FadeTime = (outputConfiguration & (0x3F << 1)) >> 1;
            break;
         }
         case IR_GROUP_ADDR:
            _generalDataReadBuffer.IrChannel = message.Data[0];
            break;
         case OCCUPANCY_SHARING:
            _generalDataReadBuffer.OccupancySharing = message.Data[0];
            break;
         case DALI_PORT_CONFIGURATION:
         {
            byte daliPortConfiguration = message.Data[0];
            // Unpacks the byte built in WriteMemoryBanks; 0x06 gives DaliConfig 2, BurnIn true and
            // WalkTest false.
            _generalDataReadBuffer.DaliConfig = daliPortConfiguration & 0x03;
            _generalDataReadBuffer.BurnIn = ((daliPortConfiguration & 0x04) >> 2) == 1;
            _generalDataReadBuffer.WalkTest = ((daliPortConfiguration & 0x08) >> 3) == 1;
            // The row is added only here, so if this response does not arrive the table stays
            // empty even when the other fields were filled.
            AddDataRow(_generalDataReadBuffer);
            break;
         }
      }
   }



   private void ReadFadeTime(NetworkNode node)
   {
      // Uses its own handler so the general read buffer and the table are left unchanged.
      ReadMemoryBank(FEATURE_MB, OUTPUT_CONFIGURATION, 1, HandleFadeTimeMessage, node);
   }
}
