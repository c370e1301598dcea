using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeZtvOutput;
using Utility;

/// <summary>
/// Moves the ZTV curve selection and the user-specified curve between the view model and feature
/// files; no file holds a ZTV output script, so nothing is read from or written to a device.
/// </summary>
internal class SrBridgeZtvOutputDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private SrBridgeZtvOutputViewModelData Data => (SrBridgeZtvOutputViewModelData)Model;

    public SrBridgeZtvOutputDataHandler(SrBridgeZtvOutputViewModel model) : base(model, FeatureSet.SrBridgeZtvOutput) { }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// The selection is a one-row table; the curve a table of one row per point (output voltage,
    /// dim level). Table name, column name and item key follow the parameters' names. An invalid
    /// model is reported and only the header is returned.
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
            var selection = new DataTable(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection);
            selection.Columns.Add(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection, typeof(byte));
            selection.Rows.Add(Data.ZtvCurveSelection.Value);
            featureData.ItemData.Add(selection.TableName, new FeatureItemData { ItemName = selection.TableName, FeatureData = selection });

            var curve = new DataTable(FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves);
            curve.Columns.Add(nameof(UserSpecifiedCurve.OutputVoltage), typeof(byte));
            curve.Columns.Add(nameof(UserSpecifiedCurve.DimLevel), typeof(byte));
            foreach (UserSpecifiedCurve point in Data.UserSpecifiedCurves.Parameters)
            {
                curve.Rows.Add(point.OutputVoltage.Value, point.DimLevel.Value);
            }

            featureData.ItemData.Add(curve.TableName, new FeatureItemData { ItemName = curve.TableName, FeatureData = curve });
        }

        return featureData;
    }

    /// <summary>
    /// Both items must be present or nothing is loaded and null is returned. Values go into a
    /// clone, so the live model is untouched until the caller takes the result; the points the
    /// file holds replace the model's first points.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection) || !data.ItemData.ContainsKey(FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        var viewModel = (SrBridgeZtvOutputViewModelData)Data.Clone();
        if (allowLoadingConfiguration)
        {
            viewModel.ZtvCurveSelection.Value = (byte)data.ItemData[FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection].FeatureData.Rows[0][FeatureSet.SrBridgeZtvOutput.ZtvCurveSelection];

            DataRowCollection points = data.ItemData[FeatureSet.SrBridgeZtvOutput.UserSpecifiedCurves].FeatureData.Rows;
            for (int i = 0; i < points.Count; i++)
            {
                viewModel.UserSpecifiedCurves.Parameters[i].OutputVoltage.Value = (byte)points[i][nameof(UserSpecifiedCurve.OutputVoltage)];
                viewModel.UserSpecifiedCurves.Parameters[i].DimLevel.Value = (byte)points[i][nameof(UserSpecifiedCurve.DimLevel)];
            }
        }

        viewModel.Validate();
        return viewModel;
    }

    /// <summary>
    /// No script sends ZTV output values.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName) { }
}
