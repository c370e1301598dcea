using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeLoadSpecification;
using Utility;

/// <summary>
/// Moves the power limit and the minimum lamp detection dim level between the view model and
/// feature files; no file holds a load specification script, so nothing is read from or written to
/// a device.
/// </summary>
internal class SrBridgeLoadSpecificationDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	private SrBridgeLoadSpecificationViewModelData Data => (SrBridgeLoadSpecificationViewModelData)Model;

	public SrBridgeLoadSpecificationDataHandler(SrBridgeLoadSpecificationViewModel model) : base(model, FeatureSet.SrBridgeLoadSpecification) { }

	public bool IsDataValidForSaving() => Model.IsValid;

	/// <summary>
	/// Each setting is a one-column, one-row table whose table name, column name and item key are
	/// the parameter's name. An invalid model is reported and only the header is returned.
	/// </summary>
	public FeatureData GetFeatureData(bool allowSaving)
	{
		var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

		if (!Model.IsValid)
		{
			InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
		}
		else if (allowSaving)
		{
			foreach (Parameter<int> parameter in new[] { Data.PowerLimit, Data.MinimumLampDetectionDimLevel })
			{
				var table = new DataTable(parameter.Name);
				table.Columns.Add(parameter.Name, typeof(int));
				table.Rows.Add(parameter.Value);
				featureData.ItemData.Add(parameter.Name, new FeatureItemData { ItemName = parameter.Name, FeatureData = table });
			}
		}

		return featureData;
	}

	/// <summary>
	/// Both settings must be present or nothing is loaded and null is returned. Values go into a
	/// clone, so the live model is untouched until the caller takes the result.
	/// </summary>
	public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		if (!data.ItemData.ContainsKey(Data.PowerLimit.Name) || !data.ItemData.ContainsKey(Data.MinimumLampDetectionDimLevel.Name))
		{
			InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
			return null;
		}

		var viewModel = (SrBridgeLoadSpecificationViewModelData)Data.Clone();
		if (allowLoadingConfiguration)
		{
			foreach (Parameter<int> parameter in new[] { viewModel.PowerLimit, viewModel.MinimumLampDetectionDimLevel })
			{
				parameter.Value = (int)data.ItemData[parameter.Name].FeatureData.Rows[0][parameter.Name];
			}
		}

		viewModel.Validate();
		return viewModel;
	}

	/// <summary>
	/// No script sends load specification values.
	/// </summary>
	public override void HandleFeatureDataReceived(string featureName) { }
}
