using System.Data;
using FeatureCodedMainsReceiver;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Takes the coded mains receiver's control output to and from project files; no file holds a
/// script for it, so nothing is read from or written to a device.
/// </summary>
internal class CodedMainsReceiverDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private CodedMainsReceiverViewModelData ConcreteModel => (CodedMainsReceiverViewModelData)Model;

    public CodedMainsReceiverDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.CodedMainsReceiver)
    {
    }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// The output is a one-column, one-row table whose table name, column name and item name are
    /// its FeatureSet key, as SetFeatureData reads it back.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        }
        else if (allowSaving)
        {
            var table = new DataTable(FeatureSet.CodedMainsReceiver.ControlOutput);
            table.Columns.Add(FeatureSet.CodedMainsReceiver.ControlOutput, typeof(byte));
            table.Rows.Add(ConcreteModel.ControlOutput.Value);
            featureData.ItemData.Add(FeatureSet.CodedMainsReceiver.ControlOutput, new FeatureItemData { ItemName = FeatureSet.CodedMainsReceiver.ControlOutput, FeatureData = table });
        }

        return featureData;
    }

    /// <summary>
    /// The item must be present or nothing is loaded and null is returned. The value goes into a
    /// clone, so the live model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.CodedMainsReceiver.ControlOutput))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        var viewModel = (CodedMainsReceiverViewModelData)ConcreteModel.Clone();

        if (allowLoadingConfiguration)
        {
            viewModel.ControlOutput.Value = (byte)data.ItemData[FeatureSet.CodedMainsReceiver.ControlOutput].FeatureData.Rows[0][FeatureSet.CodedMainsReceiver.ControlOutput];
        }

        viewModel.Validate();
        return viewModel;
    }

    /// <summary>
    /// No script gives the output, so nothing is received.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
    }
}
