/*
 * Adds fade timing on top of LineSwitchController: a three-column integer table in FeatureData
 * holds fade-on time, switch-off delay and fade-off time read back from a device. Reads and writes
 * are not sent directly but queued through QueueAction under the FadeValues feature key. A read
 * makes three memory-bank requests whose replies all arrive at HandleFadeMessage, which caches the
 * first two values in fields and appends one row when the third reply comes in. Writes are
 * range-checked first and then encoded by WriteFadeCommand, which subclasses may replace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class FadeDeviceBase : LineSwitchController
{
      /// <summary>
      /// These fields carry values between replies of one read: replies for the first two addresses
      /// fill them, and the fade-off reply combines all three into a row.
      /// </summary>
      private int _fadeOnTime;
      private int _switchOffDelayTime;
      private int _fadeOffTime;
		
      public FadeDeviceBase(CommLayer.ICommunicationManager commManager) : base(commManager)
      {
        // The table is keyed by FeatureSet.LineSwitch.FadeValues; AddFadeRow fills its three
        // columns in the order fade-on, switch-off delay, fade-off.
        DataTable dataTable = new DataTable (FeatureSet.LineSwitch.FadeValues);
        dataTable.Columns.Add (ResourceText.of(20555), typeof (int));
        dataTable.Columns.Add (ResourceText.of(20548), typeof (int));
        dataTable.Columns.Add (ResourceText.of(20521), typeof (int));
        FeatureData.Add (FeatureSet.LineSwitch.FadeValues, dataTable);
      }
		
      public override List<ushort> UsedMemoryBanks()
      {
        return new List<ushort>() { (ushort)ConstantTable.oi(9) };
      }

      internal void RefreshFadeValues (NetworkNode node)
      {
			// The table is cleared before the read is queued, so it holds only rows from this
			// refresh and stays empty until the queued read completes.
			FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
			QueueAction (()=>ReadFadeValues(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.read, node);
      }

      internal void WriteFadeValues (int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
      {
			// Each value must lie between zero and its limit inclusive; a negative or too large
			// value throws ArgumentException before anything is queued.
			if (fadeOnTime < 0 || fadeOnTime > ConstantTable.oi(19))
                throw new ArgumentException (
                    String.Format (
                        FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
                        ResourceText.of(20517),
                        ResourceText.of(20528)));

			if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantTable.oi(20))
                throw new ArgumentException (
                    String.Format (
                        FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
                        ResourceText.of(20489),
                        ResourceText.of(20511)));

			if (fadeOffTime < 0 || fadeOffTime > ConstantTable.oi(19))
                throw new ArgumentException (
                    String.Format (
                        FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 
                        ResourceText.of(20502),
                        ResourceText.of(20528)));

			QueueAction (()=>WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.write, node);
      }

      protected virtual void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
      {
        byte[] data = new byte[ConstantTable.oi(12)];
        // The switch-off delay is split over two bytes, index 1 taking the part above the shift
        // and index 2 the masked low part, the reverse of how HandleFadeMessage joins them.
        data[1] = (byte)((switchOffDelayTime >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[ConstantTable.oi(1)] = 0x01;
        data[0] = (byte)fadeOffTime;
        data[2] = (byte)(switchOffDelayTime & ConstantTable.oi(13));
        data[3] = (byte)fadeOnTime;

        WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(21), data, node, true);
      }

      private void ReadFadeValues (NetworkNode node)
      {
			// All three reads hit the same bank and report to HandleFadeMessage, which tells them
			// apart by address; the two-byte read covers the switch-off delay.
			ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), 1, HandleFadeMessage, node);
			ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), 2, HandleFadeMessage, node);
			ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), 1, HandleFadeMessage, node);
      }
		
      private void HandleFadeMessage(CommLayerInterface.CommunicationMessage message)
      {
			if (message.Addr == ConstantTable.oi(22))
			{
            _fadeOnTime = message.Data[0]; 
			}
			else if (message.Addr == ConstantTable.oi(23))
			{
            _switchOffDelayTime = ((message.Data[0] << ConstantTable.oi(7)) + message.Data[1]); 
			}
			else if (message.Addr == ConstantTable.oi(24))
			{
            _fadeOffTime = message.Data[0];
				// A row is added only on this reply and uses whatever the fields hold, so it
				// relies on the replies for the two earlier addresses having arrived first.
				AddFadeRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
			}
		}
		
		private void AddFadeRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
		{
			this.FeatureData[FeatureSet.LineSwitch.FadeValues].Rows.Add(new Object[] { fadeOnTime, switchOffDelayTime, fadeOffTime });
		}
}
