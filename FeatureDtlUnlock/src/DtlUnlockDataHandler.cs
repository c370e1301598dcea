using System.Collections.Generic;

using FeatureGenerics.DataHandler;
using Utility;

namespace FeatureDtlUnlock
{
	/// <summary>
	/// Data handler of the DTL_Unlock feature (written anew: no file holds it): reads unlock command
	/// and lock status into the temporary model and writes the unlock command.
	/// </summary>
	internal class DtlUnlockDataHandler : FeatureDataHandlerBase
	{
		internal DtlUnlockDataHandler(DtlUnlockViewModel viewModel) : base(viewModel, FeatureSet.DtlUnlock)
		{
		}

		public override void HandleFeatureDataReceived(string featureName)
		{
			if (featureName != FeatureSet.DtlUnlock.UnlockCommand)
			{
				return;
			}
			var model = (DtlUnlockViewModelData)TempModel;
			model.UnlockCommandValue.Value = (byte)Script.GetData(FeatureSet.DtlUnlock.UnlockCommand).Rows[0][FeatureSet.DtlUnlock.UnlockCommand];
			model.LockStatusValue.Value = (byte)Script.GetData(FeatureSet.DtlUnlock.LockStatus).Rows[0][FeatureSet.DtlUnlock.LockStatus];
		}

		public override void ReadConfiguration()
		{
			var script = (DtlUnlockScriptBase)Script;
			ExecuteReadWriteFunction(() => script.RefreshUnlock(ReadNode), FeatureSet.DtlUnlock.UnlockCommand);
		}

		public override void WriteConfiguration()
		{
			var script = (DtlUnlockScriptBase)Script;
			var values = new Dictionary<string, byte> { { FeatureSet.DtlUnlock.UnlockCommand, ((DtlUnlockViewModelData)Model).UnlockCommandValue.Value } };
			ExecuteReadWriteFunction(() => script.SetUnlock(values, WriteNode), FeatureSet.DtlUnlock.UnlockCommand);
		}

		protected override void SetAdditionalScriptRequirements()
		{
			if (Script is DtlUnlockScript script)
			{
				script.UnlockStateChanged -= OnUnlockStateChanged;
				script.UnlockStateChanged += OnUnlockStateChanged;
			}
		}

		private void OnUnlockStateChanged(object sender, bool available)
		{
			((DtlUnlockViewModelData)Model).IsUnlockStatusAvailable = available;
		}
	}
}
