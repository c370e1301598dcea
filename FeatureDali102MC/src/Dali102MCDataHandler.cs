using System.Data;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Takes the DALI 102 settings of every channel to and from project files; no file gives the
/// channel banks of a multi-channel device, so nothing is read from or written to a device.
/// </summary>
internal class Dali102MCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public Dali102MCDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali102MC)
    {
    }

    public bool IsDataValidForSaving() => Model.IsValid;

    /// <summary>
    /// Each value is a one-column, one-row table whose table name, column name and item name are
    /// the parameter's name, as SetFeatureData reads it back: the levels, fades and scenes as
    /// bytes, the group masks as 16-bit words.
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
            foreach (var parameter in Model.Parameters.Values.OfType<Parameter<byte>>())
                AddItem(featureData, parameter.Name, typeof(byte), parameter.Value);
            foreach (var parameter in Model.Parameters.Values.OfType<Parameter<ushort>>())
                AddItem(featureData, parameter.Name, typeof(ushort), parameter.Value);
        }

        return featureData;
    }

    /// <summary>
    /// Every item must be present or nothing is loaded and null is returned. Values go into a
    /// clone, so the live model is untouched until the caller takes the result.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!Model.Parameters.Keys.All(data.ItemData.ContainsKey))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        var viewModel = (FeatureViewModel)Model.Clone();

        if (allowLoadingConfiguration)
        {
            foreach (var parameter in viewModel.Parameters.Values.OfType<Parameter<byte>>())
                parameter.Value = (byte)data.ItemData[parameter.Name].FeatureData.Rows[0][parameter.Name];
            foreach (var parameter in viewModel.Parameters.Values.OfType<Parameter<ushort>>())
                parameter.Value = (ushort)data.ItemData[parameter.Name].FeatureData.Rows[0][parameter.Name];
        }

        viewModel.Validate();
        return viewModel;
    }

    /// <summary>
    /// No script gives the values, so nothing is received.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
    }

    private static void AddItem(FeatureData featureData, string name, System.Type type, object value)
    {
        var table = new DataTable(name);
        table.Columns.Add(name, type);
        table.Rows.Add(value);
        featureData.ItemData.Add(name, new FeatureItemData { ItemName = name, FeatureData = table });
    }
}
