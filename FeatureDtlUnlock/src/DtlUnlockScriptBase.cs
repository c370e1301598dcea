using System.Collections.Generic;
using System.Data;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;

namespace FeatureDtlUnlock
{
	/// <summary>
	/// Base of the DTL_Unlock script (written anew: no file holds it): queues the read and the write
	/// that <see cref="DtlUnlockScript"/> overrides, and holds the two tables its read fills.
	/// </summary>
	internal abstract class DtlUnlockScriptBase : FeatureScript
	{
		internal DtlUnlockScriptBase(ICommunicationManager manager) : base(manager)
		{
			foreach (string name in new[] { Utility.FeatureSet.DtlUnlock.UnlockCommand, Utility.FeatureSet.DtlUnlock.LockStatus })
			{
				var table = new DataTable(name);
				table.Columns.Add(name, typeof(byte));
				FeatureData.Add(name, table);
			}
		}

		/// <summary>
		/// Reads unlock command and lock status of the node.
		/// </summary>
		internal void RefreshUnlock(NetworkNode node)
		{
			FeatureData[Utility.FeatureSet.DtlUnlock.UnlockCommand].Clear();
			FeatureData[Utility.FeatureSet.DtlUnlock.LockStatus].Clear();
			QueueAction(() => ReadFeatureData(node), Utility.FeatureSet.DtlUnlock.UnlockCommand, ReadWriteStatus.Read, node);
		}

		/// <summary>
		/// Writes the values (by feature item name) to the node.
		/// </summary>
		internal void SetUnlock(Dictionary<string, byte> values, NetworkNode node)
		{
			QueueAction(() => ApplyUnlockValues(values, node), Utility.FeatureSet.DtlUnlock.UnlockCommand, ReadWriteStatus.Write, node);
		}

		protected abstract void ReadFeatureData(NetworkNode node);

		protected abstract void ApplyUnlockValues(Dictionary<string, byte> values, NetworkNode node);
	}
}
