/*
 * Gives LineSwitchDevice its device-specific access: output levels, fade values and the enabled
 * flag are written straight into a memory bank, each group of writes wrapped in an unlock before
 * and a lock after. Reads go through ReadMemoryBank and end in handlers that append one row
 * through base-class helpers.
 */
using NetworkLayout;

internal class LineSwitchDevice : FadeDeviceBase
{
      internal LineSwitchDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
      {

      }

      protected override void ConfigureOutput(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
      {
			UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
			// Levels are sent as 16-bit big-endian byte pairs; the cast to ushort keeps only the
			// low 16 bits of the int.
			WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(1), Utility.Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
			WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(8), Utility.Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
			WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(7), new byte[] { (byte)polarity }, node);
			LockMemoryBank((ushort)ConstantTable.oi(9), node);
      }

      /// <summary>
      /// Replaces the base command-entry encoding: the three values go to the same addresses
      /// ReadFadeValues reads, with the delay as two big-endian bytes to match its two-byte read.
      /// </summary>
      protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
      {
			UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
			WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), new byte[] { (byte)fadeOnTime }, node);
			WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), Utility.Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
			WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), new byte[] { (byte)fadeOffTime }, node);
			LockMemoryBank((ushort)ConstantTable.oi(9), node);
      }

      protected override void WriteEnabledCommand (bool enabled, NetworkNode node)
      {
			UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
			WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), new byte[] { Utility.Conversion.ToByte(enabled) }, node);
			LockMemoryBank((ushort)ConstantTable.oi(9), node);
      }
      
		protected override void ReadEnabledState (NetworkNode node)
		{
			ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), 1, HandleEnabledResponse, node);
		}

		protected override void ReadLevels (NetworkNode node)
		{
			// Reads a single byte from the bank given by ConstantTable.oi(26); HandleLevelMessage
			// turns it into one level row.
			ReadMemoryBank((ushort)ConstantTable.oi(26), (byte)ConstantTable.oi(1), 1, HandleLevelMessage, node);
		}
		
		protected override void HandleEnabledResponse (CommLayerInterface.CommunicationMessage message)
		{
                 // Convert.ToBoolean maps any nonzero byte to true and zero to false.
                 AppendEnabledRow(System.Convert.ToBoolean(message.Data[0]));
		}

		protected void HandleLevelMessage (CommLayerInterface.CommunicationMessage message)
		{
                 // Only the first reply byte is used, so the level ranges from 0 to 255.
                 AppendLevelRow((int)message.Data[0]);
		}
}
