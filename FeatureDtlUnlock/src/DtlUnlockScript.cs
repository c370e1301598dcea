using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;

using R = FeatureDtlUnlock.Strings;

namespace FeatureDtlUnlock
{
	/// <summary>
	/// This script is used for accessing DTL_Unlock feature
	/// </summary>
	internal class DtlUnlockScript : DtlUnlockScriptBase
	{
		private const ushort FEATURE_MB = 34560;

		private const byte UNLOCK_COMMAND_ADDRESS = 4;
		private const byte LOCK_STATUS_ADDRESS = 5;

		private const byte COMMAND_COUNT = 2;
		private const int LOCK_STATUS_MASK = 1;
		private const int NOTAVAILABLE = 0;

		/// <summary>
		/// Event which is emitted when unlock status was read from device successfully
		/// </summary>
		internal event EventHandler<bool> UnlockStateChanged;

		/// <summary>
		/// Class constructor which takes communication manager as an input parameter
		/// </summary>
		/// <param name="manager"></param>
		internal DtlUnlockScript(ICommunicationManager manager) : base(manager)
		{
			//empty
		}

		public override List<ushort> UsedMemoryBanks()
		{
			return new List<ushort>() { FEATURE_MB, };
		}

		/// <summary>
		/// Method, which is used to read data from device
		/// </summary>
		/// <param name="node">subnode, from which we want to read the data</param>
		protected override void ReadFeatureData(NetworkNode node)
		{
			// Reads two consecutive bytes starting at the unlock command address, so Data[0] is
			// the unlock command and Data[1] is the lock status at address 5.
			ReadMemoryBank(FEATURE_MB, UNLOCK_COMMAND_ADDRESS, COMMAND_COUNT, OnReadDataCompletedCb, node);
		}

		/// <summary>
		/// Method, which is used to write data to device
		/// </summary>
		/// <param name="values">values, which we want to write</param>
		/// <param name="node">node, which we want to write to</param>
		protected override void ApplyUnlockValues(Dictionary<string, byte> values, NetworkNode node)
		{
			// The bank is unlocked before the write and locked again afterwards, so the single
			// command byte is the only change made while the bank is open.
			UnlockMemoryBank(FEATURE_MB, node);

			// Throws KeyNotFoundException if values has no UnlockCommand entry, which leaves the
			// bank unlocked because LockMemoryBank is never reached.
			WriteMemoryBank(FEATURE_MB, UNLOCK_COMMAND_ADDRESS, new byte[1] { values[Utility.FeatureSet.DtlUnlock.UnlockCommand] }, node);
			LockMemoryBank(FEATURE_MB, node);
		}

		#region Callbacks

		/// <summary>
		/// Method that is called when data from device Unlock_command and Lock_status is read
		/// </summary>
		/// <param name="message">answered message</param>
		private void OnReadDataCompletedCb(CommunicationMessage message)
		{
			switch (message.Result)
			{
				case Result.Ok:
					FeatureData[Utility.FeatureSet.DtlUnlock.UnlockCommand].Rows.Add(message.Data[0]);
					// Only bit 0 is kept, so a status byte of 0x03 is stored as 1.
					FeatureData[Utility.FeatureSet.DtlUnlock.LockStatus].Rows.Add(message.Data[1] & LOCK_STATUS_MASK);//1st bit represents state (0: locked; 1: unlocked)
					// Raised only on a successful read, and always with true; failed reads raise
					// nothing.
					UnlockStateChanged?.Invoke(this, true);
					break;
				case Result.Error:
				// Every non-success result stores 0 for both rows, so a failed read cannot be told
				// apart from a real zero by its values alone.
				default:
					FeatureData[Utility.FeatureSet.DtlUnlock.UnlockCommand].Rows.Add(NOTAVAILABLE);
					FeatureData[Utility.FeatureSet.DtlUnlock.LockStatus].Rows.Add(NOTAVAILABLE);
					break;
			}
		}

		#endregion //Callbacks
	}
}
