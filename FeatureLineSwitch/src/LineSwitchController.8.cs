using System;
using System.Data;
using DeviceLayerInterface;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using FeatureGenerics;
using Utility;

/// <summary>Reads and writes the level two settings of a line switch device.</summary>
internal class LineSwitchController : ExtendedLineSwitchFeature
{
    internal LineSwitchController( CommLayer.ICommunicationManager commManager) : base( commManager)
	{
		// Each setting gets its own one-column table, keyed in FeatureData by the same name as its
		// column.
		DataTable dataTableEnabled = new DataTable( FeatureSet.LineSwitch.LevelTwoEnabled);
		#region LevelTwoDelayTime - System.Int32
        DataTable levelTwoDelayTimeTable = new DataTable( FeatureSet.LineSwitch.LevelTwoDelayTime);
        levelTwoDelayTimeTable.Columns.Add( FeatureSet.LineSwitch.LevelTwoDelayTime,  typeof(Int32));
        FeatureData.Add( FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTimeTable);

		#endregion
		#region LevelTwoEnabled - System.Boolean
		dataTableEnabled.Columns.Add( FeatureSet.LineSwitch.LevelTwoEnabled, typeof(Boolean));
		FeatureData.Add( FeatureSet.LineSwitch.LevelTwoEnabled, dataTableEnabled);

		#endregion
		#region LevelTwoValue - System.Int32
        DataTable levelTwoValueTable = new DataTable( FeatureSet.LineSwitch.LevelTwoValue);
        levelTwoValueTable.Columns.Add( FeatureSet.LineSwitch.LevelTwoValue, typeof(Int32));
        FeatureData.Add( FeatureSet.LineSwitch.LevelTwoValue, levelTwoValueTable);
		#endregion
	}

	#region Accessors

		/// <summary>
		/// Clears the stored level two enabled state and queues a read from the module.
		/// </summary>
		internal void RefreshEnabled( NetworkNode node)
		{
			// The table is emptied before the read is queued, so it stays empty until the reply
			// adds a row.
			FeatureData[ FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
            System.Action operation = delegate { ReadLevelTwoEnabled( node); };
            // Reads are queued with ReadWriteStatus.Single and writes with ReadWriteStatus.Write,
            // always for the given node.
            QueueAction( operation, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Single, node);
		}

		/// <summary>
		/// Clears the stored level two enabled state and queues a write to the module.
		/// </summary>
		/// <param name="enabled">Required level two enabled state.</param>
		internal void ApplyEnabled( Boolean enabled, NetworkNode node)
		{
			// The table is emptied before the write is queued, so the old state is not shown while
			// the write is pending.
			FeatureData[ FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
            System.Action operation = delegate { WriteLevelTwoEnabled( enabled, node); };
            QueueAction( operation, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
		}

		/// <summary>
		/// Clears the stored level two delay time and queues a read from the module.
		/// </summary>
		internal void RefreshDelayTime( NetworkNode node)
		{
			FeatureData[ FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
            System.Action operation = delegate { ReadLevelTwoDelayTime( node); };
            QueueAction( operation, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Single, node);
		}

		/// <summary>
		/// Queues a write of the level two delay time to the module.
		/// </summary>
		/// <param name="levelTwoDelayTime">Required level two delay time.</param>
		internal void ApplyDelayTime( Int32 levelTwoDelayTime, NetworkNode node)
		{
            // This write leaves the stored delay time in place, unlike ApplyEnabled.
            System.Action operation = delegate { WriteLevelTwoDelayTime( levelTwoDelayTime, node); };
            QueueAction( operation, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
		}
		/// <summary>
		/// Clears the stored level two value and queues a read from the module.
		/// </summary>
		internal void RefreshLevelTwoValue( NetworkNode node)
		{
			FeatureData[ FeatureSet.LineSwitch.LevelTwoValue].Clear();
            System.Action operation = delegate { ReadLevelTwoValue( node); };
            QueueAction( operation, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Single, node);
		}

		/// <summary>
		/// Queues a write of the level two value to the module.
		/// </summary>
		/// <param name="levelTwo">Required level two value.</param>
		internal void ApplyLevelTwoValue( Int32 levelTwo, NetworkNode node)
		{
            System.Action operation = delegate { WriteLevelTwoValue( levelTwo, node); };
            QueueAction( operation, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
		}
	#endregion

	#region Read Write Functions
		/// <summary>
		/// Reads the level two enabled state of the module.
		/// </summary>
		private void ReadLevelTwoEnabled( NetworkNode node)
		{
			// Reads one byte, the enabled flag. The delay time is two bytes at offset 3 and the
			// level two value is two bytes at offset 6.
			ReadMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, (byte)DeviceMemoryMap.Bank99.LineSwitch, 1, ProcessMessageLevelTwoEnabled, node);
		}

		/// <summary>
		/// Stores the level two enabled state from a read reply.
		/// </summary>
		/// <param name="message">Communication Message Received.</param>
		private void ProcessMessageLevelTwoEnabled( CommunicationMessage message)
		{
			// Only a byte equal to exactly 1 counts as enabled; 0 and any other value read as
			// disabled.
			bool value = (message.Data[ 0]) == 1;
			FeatureData[ FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add( value);
		}

		/// <summary>
		/// Writes the level two enabled state to the module.
		/// </summary>
		/// <param name="enabled">Required level two enabled state.</param>
		private void WriteLevelTwoEnabled( Boolean enabled, NetworkNode node)
		{
			byte[] data = new byte[]{(byte)(enabled?0x01:0x00)};
			
			// The write sits between an unlock and a lock of the same bank start. The three calls
			// run in this order inside one queued action.
			UnlockMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, node);
			WriteMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, (byte)DeviceMemoryMap.Bank99.LineSwitch, data, node);
			LockMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, node);
		}

		/// <summary>
		/// Reads the level two delay time of the module.
		/// </summary>
		private void ReadLevelTwoDelayTime( NetworkNode node)
		{
			// The offset here must stay equal to the one tested in ProcessMessageLevelTwoData, or
			// the reply is dropped.
			ReadMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, (byte)(DeviceMemoryMap.Bank99.LineSwitch_Address + 3), 2, ProcessMessageLevelTwoData, node);
		}

		/// <summary>
		/// Stores the level two delay time or level two value from a read reply.
		/// </summary>
		/// <param name="message">Communication Message Received.</param>
		private void ProcessMessageLevelTwoData( CommunicationMessage message)
		{
			Int32 value;
			// The delay time and the level two value share this handler, so the reply address
			// picks the table. A reply at any other address stores nothing.
			if (message.Addr == (byte)(DeviceMemoryMap.Bank99.LineSwitch_Address + 3))
            {
				// Each reply byte carries 7 bits, so the high byte is shifted by 7, not 8.
				// Example: bytes 0x05, 0x12 give 5*128 + 18 = 658.
				value = (message.Data [0] << 7) + message.Data [1];
				FeatureData[ FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add( value);
			}
			
			if (message.Addr == (byte)(DeviceMemoryMap.Bank99.LineSwitch_Address + 6))
            {
				value = (message.Data [0] << 7) + message.Data [1];
				FeatureData[ FeatureSet.LineSwitch.LevelTwoValue].Rows.Add( value);
			}
			
		}

		/// <summary>
		/// Writes the level two delay time to the module.
		/// </summary>
		/// <param name="secondDelayTime">Required level two delay time.</param>
		private void WriteLevelTwoDelayTime( Int32 secondDelayTime, NetworkNode node)
		{
			byte[] data = new byte[2];
                    // Splits the value into two 7-bit halves, high half first, matching the read
                    // in ProcessMessageLevelTwoData. Only 14 bits survive: values from 0 to 16383
                    // round-trip, and higher bits or a negative sign are lost. Example: 658 gives
                    // 0x05 and 0x12.
                    data [0] = (byte)((secondDelayTime >> 7) & 0x7f);
                    data [1] = (byte)(secondDelayTime & 0x7f);
			
			UnlockMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, node);
			WriteMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, (byte)(DeviceMemoryMap.Bank99.LineSwitch_Address + 3), data, node);
			LockMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, node);
		}
		/// <summary>
		/// Reads the level two value of the module.
		/// </summary>
		private void ReadLevelTwoValue( NetworkNode node)
		{
			// The offset here must stay equal to the one tested in ProcessMessageLevelTwoData, or
			// the reply is dropped.
			ReadMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, (byte)(DeviceMemoryMap.Bank99.LineSwitch_Address + 6), 2, ProcessMessageLevelTwoData, node);
		}

		/// <summary>
		/// Writes the level two value to the module.
		/// </summary>
		/// <param name="levelTwoValue">Required level two value.</param>
		private void WriteLevelTwoValue( Int32 levelTwoValue, NetworkNode node)
		{
			byte[] data = new byte[2];
                    // Same 7-bit split as the delay time, so the level two value is also limited
                    // to 0 to 16383.
                    data [0] = (byte)((levelTwoValue >> 7) & 0x7f);
                    data [1] = (byte)(levelTwoValue & 0x7f);
			
			UnlockMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, node);
			WriteMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, (byte)(DeviceMemoryMap.Bank99.LineSwitch_Address + 6), data, node);
			LockMemoryBank( (ushort)DeviceMemoryMap.Start.LineSwitch, node);
		}

	#endregion
}
