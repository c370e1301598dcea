/*
 * Plugs the LumiStep feature into the host. The plugin maps script ids to one of three script
 * classes and hands out the view model, its initializer and a data handler. The handler moves the
 * enabled flag, dim period and dim level between the view model and FeatureData, where each value
 * travels as a one-row, one-column DataTable stored under its item name. Device reads and writes
 * go through the script cast to DimmerSceneScheduler, and read results are filled into the
 * temporary model rather than the UI model.
 */
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureLumiStep;
using Utility;

namespace FeatureLumiStep
{
	public class FeatureLumiStep : IFeaturePlugin
	{
		public string FeatureId { get { return Utility.FeatureSet.LumiStep.FeatureId; } }

		/// <summary>
		/// Returns null for any script id not matched below; ids 01_1 and 04 share one script type.
		/// </summary>
		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			if (scriptId == ScriptIdsFeatureLumiStep.LumiStepScriptRLKey01)
				return new DimmerSceneScheduler(commManager);
			if (scriptId == ScriptIdsFeatureLumiStep.LumiStepScriptRLKey01_1 || scriptId == ScriptIdsFeatureLumiStep.LumiStepScriptRLKey04)
				return new DynadimSceneStore(commManager);
			if (scriptId == ScriptIdsFeatureLumiStep.LumiStepScriptRLKey)
				return new DynadimmerController(commManager);
			
			return null;
		}

		/// <summary>
		/// The featureId and readableName arguments are not used; the view model is always built
		/// from the LumiStep feature set's id and short name.
		/// </summary>
		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			return new LumiStepViewModel(Utility.FeatureSet.LumiStep.FeatureId, Utility.FeatureSet.LumiStep.ShortName, featureVersion);
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode)
		{
			ViewModelInitializer.Initialize(properties, viewModel, readNode);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			return new LumiStepDataHandler(viewModel);
		}
	}
}

/// <summary>
/// Converts between the LumiStep view model and FeatureData, and drives device reads and writes
/// through the base class's Script.
/// </summary>
internal class LumiStepDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	public LumiStepDataHandler(FeatureViewModel model) : base(model, Utility.FeatureSet.LumiStep)
	{ }

	/// <summary>
	/// UIModel and FileReadModel are `as` casts of the base Model and TempModel, so each is null if
	/// that model is of another type.
	/// </summary>
	private LumiStepViewModelData UIModel
	{
		get { return (Model as LumiStepViewModelData); }
	}

	private LumiStepViewModelData FileReadModel
	{
		get { return (TempModel as LumiStepViewModelData); }
	}

	public bool IsDataValidForSaving()
	{
		return Model.IsValid;
	}

	/// <summary>
	/// An invalid model yields a FeatureData with no items after raising an error. Without
	/// allowSaving the result is also empty, and the enabled item is added only when the model has
	/// one.
	/// </summary>
	public FeatureData GetFeatureData(bool allowSaving)
	{
		FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

		// Before saving, validate parameter. Display an error if invalid, and don't save
		if (!Model.IsValid)
		{
			string error = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
			InvokeErrorMessage(error, null);
			return featureData;
		}

		if (allowSaving) //User has all privileges
		{
			if (Model.HasEnabled)
			{
				// Create a table to formatize data for saving data
				DataTable enabledModelData = new DataTable(Utility.FeatureSet.LumiStep.Enabled);
				enabledModelData.Columns.Add(Utility.FeatureSet.LumiStep.Enabled, typeof(bool));
				enabledModelData.Rows.Add(Model.FeatureEnabled);

				// Include the formatted data into featureData, with its ItemName property
				FeatureItemData featureItem = new FeatureItemData();
				featureItem.ItemName = Utility.FeatureSet.LumiStep.Enabled;
				featureItem.FeatureData = enabledModelData;

				// Add the data of the writable Parameter into FeatureData
				featureData.ItemData.Add(featureItem.ItemName, featureItem);
			}

			//Create a table to formatize data for saving only if privilege is adequate
			DataTable DimPeriodModelData = new DataTable(Utility.FeatureSet.LumiStep.DimPeriod);
			DimPeriodModelData.Columns.Add(Utility.FeatureSet.LumiStep.DimPeriod, typeof(int));
			DimPeriodModelData.Rows.Add(UIModel.DimPeriod.Value);

			// Include the formatted data into featureData, with its ItemName property
			FeatureItemData DimPeriodFeatureItem = new FeatureItemData();
			DimPeriodFeatureItem.ItemName = Utility.FeatureSet.LumiStep.DimPeriod;
			DimPeriodFeatureItem.FeatureData = DimPeriodModelData;

			// Add the data of the writable Parameter into FeatureData
			featureData.ItemData.Add(DimPeriodFeatureItem.ItemName, DimPeriodFeatureItem);

			//Create a table to formatize data for saving only if privilege is adequate
			DataTable DimLevelModelData = new DataTable(Utility.FeatureSet.LumiStep.DimLevel);
			DimLevelModelData.Columns.Add(Utility.FeatureSet.LumiStep.DimLevel, typeof(int));
			DimLevelModelData.Rows.Add(UIModel.DimLevel.Value);

			// Include the formatted data into featureData, with its ItemName property
			FeatureItemData DimLevelFeatureItem = new FeatureItemData();
			DimLevelFeatureItem.ItemName = Utility.FeatureSet.LumiStep.DimLevel;
			DimLevelFeatureItem.FeatureData = DimLevelModelData;

			// Add the data of the writable Parameter into FeatureData
			featureData.ItemData.Add(DimLevelFeatureItem.ItemName, DimLevelFeatureItem);
		}

		return featureData;
	}

	/// <summary>
	/// All three items must be present even if only one group is to be loaded; otherwise an error
	/// is raised and null returned.
	/// </summary>
	public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		// Get data via every data item name
		if (!data.ItemData.ContainsKey(Utility.FeatureSet.LumiStep.Enabled) ||
			!data.ItemData.ContainsKey(Utility.FeatureSet.LumiStep.DimPeriod) ||
			!data.ItemData.ContainsKey(Utility.FeatureSet.LumiStep.DimLevel))
		{
			string error = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
			InvokeErrorMessage(error, null);
			return null;
		}

		// Instantiate the model to load 
		LumiStepViewModelData logModel = (LumiStepViewModelData)Model.Clone();

		// Get data as a table from data item name
		if (allowLoadingEnabled)
		{
			DataTable enabledData = data.ItemData[Utility.FeatureSet.LumiStep.Enabled].FeatureData;
			FillEnabled(enabledData, logModel);
		}
		if (allowLoadingConfiguration)
		{
			DataTable dimperiodData = data.ItemData[Utility.FeatureSet.LumiStep.DimPeriod].FeatureData;
			// Only the first row is read; the cast throws if the table has no rows or the cell is
			// not a boxed int.
			logModel.DimPeriod.Value = (int)dimperiodData.Rows[0][Utility.FeatureSet.LumiStep.DimPeriod];

			DataTable dimlevelData = data.ItemData[Utility.FeatureSet.LumiStep.DimLevel].FeatureData;
			logModel.DimLevel.Value = (int)dimlevelData.Rows[0][Utility.FeatureSet.LumiStep.DimLevel];

			// Validation runs only when configuration values were loaded.
			logModel.Validate();
		}
		return logModel;
	}

	public override void ReadEnabled()
	{
		if (!Model.HasEnabled)
			return;

		// The cast requires Script to be a DimmerSceneScheduler, which GetScript returns for
		// LumiStepScriptRLKey01.
		DimmerSceneScheduler script = (DimmerSceneScheduler)Script;
		ExecuteReadWriteFunction(() =>
		{
			// The item name passed with this call, Enabled, is the same name
			// HandleFeatureDataReceived matches on.
			script.RefreshEnabled(ReadNode);
		}, Utility.FeatureSet.LumiStep.Enabled);

		return;
	}

	public override void ReadConfiguration()
	{
		DimmerSceneScheduler script = (DimmerSceneScheduler)Script;
		ExecuteReadWriteFunction(() =>
		{
			// Configuration is read as the single Scenes item; FillConfiguration then takes both
			// dim period and dim level from that table.
			script.RefreshScenes(ReadNode);
		}, Utility.FeatureSet.LumiStep.Scenes);
	}

	public override void WriteEnabled()
	{
		if (!Model.HasEnabled)
			return;

		DimmerSceneScheduler script = (DimmerSceneScheduler)Script;
		ExecuteReadWriteFunction(() =>
		{
			script.SaveEnabled(UIModel.FeatureEnabled, WriteNode);
		}, Utility.FeatureSet.LumiStep.Enabled);

		return;
	}

	public override void WriteConfiguration()
	{
		DimmerSceneScheduler script = (DimmerSceneScheduler)Script;
		ExecuteReadWriteFunction(() =>
		{
			// Period and level are sent together from the UI model in one call.
			script.ResetScenesAndDim(UIModel.DimPeriod.Value, UIModel.DimLevel.Value, WriteNode);
		}, Utility.FeatureSet.LumiStep.Scenes);
	}

	/// <summary>
	/// Results land in FileReadModel, not the UI model; names other than Enabled and Scenes are
	/// ignored.
	/// </summary>
	public override void HandleFeatureDataReceived(string featureName)
	{
		DataTable dataTable = Script.GetData(featureName);
		if (featureName == Utility.FeatureSet.LumiStep.Enabled)
		{
			FillEnabled(dataTable, FileReadModel);
			return;
		}
		if (featureName == Utility.FeatureSet.LumiStep.Scenes)
			FillConfiguration(dataTable, FileReadModel);
	}

	/// <summary>
	/// Leaves the model unchanged when the column is missing or the table is empty.
	/// </summary>
	private void FillEnabled(DataTable data, FeatureViewModel model)
	{
		if (data.Columns.Contains(Utility.FeatureSet.LumiStep.Enabled) && data.Rows.Count >= 1)
			model.FeatureEnabled = (bool)data.Rows[0][Utility.FeatureSet.LumiStep.Enabled];
	}

	/// <summary>
	/// An empty table resets both values to 0; otherwise both are taken from the first row.
	/// </summary>
	private void FillConfiguration(DataTable data, LumiStepViewModelData model)
	{
		bool recoverableDataError = false;

		if (data.Rows.Count > 0)
		{
			model.DimPeriod.Value = (int)data.Rows[0][Utility.FeatureSet.LumiStep.DimPeriod];
			model.DimLevel.Value = (int)data.Rows[0][Utility.FeatureSet.LumiStep.DimLevel];
		}
		else
		{
			model.DimPeriod.Value = 0;
			model.DimLevel.Value = 0;
		}

		RecoverableErrorDetectedDuringRead = recoverableDataError;
	}
}
