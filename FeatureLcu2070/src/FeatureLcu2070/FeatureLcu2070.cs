/*
 * Connects one device feature to the generic feature framework. The plugin class hands out the
 * script, view model and data handler. The handler moves four byte-valued group settings between
 * the model, saved files and the device. Values loaded from a file go into a clone of the current
 * model, while values read from the device go into the temporary model. Device reads and writes
 * are queued through the script under the shared GroupValues name.
 */
using DeviceLayerInterface;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using CommLayer;
using Utility;
using FeatureLcu2070;

namespace FeatureLcu2070
{
    /// <summary>
    /// Entry point the framework uses to get this feature's script, view model and data handler.
    /// </summary>
    public class FeatureLcu2070 : IFeaturePlugin
    {   

        #region IFeaturePlugin members
        public string FeatureId { get { return FeatureSet.Lcu2070.FeatureId; } }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only this exact, case-sensitive script id produces a script. Any other id yields
            // null, so callers must handle a missing script.
            if (scriptId == "Lcu2070Script")
            {
                return new PbuSettingsFeature(commManager);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The featureId, readableName and special parameters are ignored. The view model is always
        /// built from the FeatureSet.Lcu2070 id and short name plus the given version.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Lcu2070ViewModel(FeatureSet.Lcu2070.FeatureId, FeatureSet.Lcu2070.ShortName, featureVersion);
        }

        /// <summary>
        /// Intentionally does nothing, so the device properties and read node have no effect on the
        /// view model here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The view model is cast with "as", so a view model of another type reaches the
            // handler as null.
            return new Lcu2070DataHandler(viewModel as Lcu2070ViewModel);
        }
        #endregion
    }
}

/// <summary>
/// Converts the four group settings between the model, file data and the script's device tables.
/// </summary>
internal class Lcu2070DataHandler : FeatureDataHandlerBase, IFileDataHandler
{

    public Lcu2070DataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Lcu2070)
    {
    }

    private Lcu2070ViewModelData ThisModel { get { return (Lcu2070ViewModelData)Model; } }

    private Lcu2070ViewModelData ThisTempModel { get { return (Lcu2070ViewModelData)TempModel; } }

    /// <summary>
    /// Builds a new model from loaded file data without touching the current model. Returns null,
    /// after raising an error message, unless all four setting items are present.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (data.ItemData.ContainsKey(FeatureSet.Lcu2070.RedGroupSettings) && data.ItemData.ContainsKey(FeatureSet.Lcu2070.PurpleGroupSettings) && data.ItemData.ContainsKey(FeatureSet.Lcu2070.GreenGroupSettings) && data.ItemData.ContainsKey(FeatureSet.Lcu2070.YellowGroupSettings))
        {
            // The clone is what gets filled and returned, so a failed cast below leaves the live
            // model unchanged.
            Lcu2070ViewModelData lcu2070ViewModelData = (Lcu2070ViewModelData)ThisModel.Clone();
            // When configuration loading is not allowed, the returned clone still holds the
            // current values and is only validated.
            if (allowLoadingConfiguration)
            {
                // The four assignments are bracketed by SuspendEvents and ResumeEvents so they are
                // applied as one group.
                lcu2070ViewModelData.SuspendEvents();

                // Each item must have at least one row and hold a boxed byte in a column named
                // after the item. An empty table or another numeric type throws instead of
                // returning null.
                lcu2070ViewModelData.RedGroupSettings.Value = (byte) data.ItemData[FeatureSet.Lcu2070.RedGroupSettings]
                                                                   .FeatureData.Rows[0][FeatureSet.Lcu2070.RedGroupSettings];

                lcu2070ViewModelData.PurpleGroupSettings.Value = (byte) data.ItemData[FeatureSet.Lcu2070.PurpleGroupSettings]
                                                                      .FeatureData.Rows[0][FeatureSet.Lcu2070.PurpleGroupSettings];

                lcu2070ViewModelData.GreenGroupSettings.Value = (byte) data.ItemData[FeatureSet.Lcu2070.GreenGroupSettings]
                                                                     .FeatureData.Rows[0][FeatureSet.Lcu2070.GreenGroupSettings];

                lcu2070ViewModelData.YellowGroupSettings.Value = (byte) data.ItemData[FeatureSet.Lcu2070.YellowGroupSettings]
                                                                      .FeatureData.Rows[0][FeatureSet.Lcu2070.YellowGroupSettings];

                lcu2070ViewModelData.ResumeEvents();
            }

            lcu2070ViewModelData.Validate();
            return lcu2070ViewModelData;
        }

        var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
        InvokeErrorMessage(errorMessage);
        return null;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The result always carries the feature id, extension and version, even when it has no
        // items.
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model yields the empty container plus an error message rather than null.
        if (!ThisModel.IsValid)
        {
            var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage);
            return data;
        }


        // With saving disallowed, the container is returned with no items.
        if (allowSaving)
        {
            // Each setting becomes a table with one byte column and one row, both named after the
            // setting and keyed by that name. This is the same shape SetFeatureData reads back
            // through Rows[0][name].
            var dataRedGroupSettings = new DataTable(FeatureSet.Lcu2070.RedGroupSettings);
            dataRedGroupSettings.Columns.Add(FeatureSet.Lcu2070.RedGroupSettings, typeof(byte));
            dataRedGroupSettings.Rows.Add(ThisModel.RedGroupSettings.Value);
            var itemDataRedGroupSettings = new FeatureItemData {ItemName = FeatureSet.Lcu2070.RedGroupSettings, FeatureData = dataRedGroupSettings};
            data.ItemData.Add(itemDataRedGroupSettings.ItemName, itemDataRedGroupSettings);

            var dataPurpleGroupSettings = new DataTable(FeatureSet.Lcu2070.PurpleGroupSettings);
            dataPurpleGroupSettings.Columns.Add(FeatureSet.Lcu2070.PurpleGroupSettings, typeof(byte));
            dataPurpleGroupSettings.Rows.Add(ThisModel.PurpleGroupSettings.Value);
            var itemDataPurpleGroupSettings = new FeatureItemData {ItemName = FeatureSet.Lcu2070.PurpleGroupSettings, FeatureData = dataPurpleGroupSettings};
            data.ItemData.Add(itemDataPurpleGroupSettings.ItemName, itemDataPurpleGroupSettings);

            var dataGreenGroupSettings = new DataTable(FeatureSet.Lcu2070.GreenGroupSettings);
            dataGreenGroupSettings.Columns.Add(FeatureSet.Lcu2070.GreenGroupSettings, typeof(byte));
            dataGreenGroupSettings.Rows.Add(ThisModel.GreenGroupSettings.Value);
            var itemDataGreenGroupSettings = new FeatureItemData {ItemName = FeatureSet.Lcu2070.GreenGroupSettings, FeatureData = dataGreenGroupSettings};
            data.ItemData.Add(itemDataGreenGroupSettings.ItemName, itemDataGreenGroupSettings);

            var dataYellowGroupSettings = new DataTable(FeatureSet.Lcu2070.YellowGroupSettings);
            dataYellowGroupSettings.Columns.Add(FeatureSet.Lcu2070.YellowGroupSettings, typeof(byte));
            dataYellowGroupSettings.Rows.Add(ThisModel.YellowGroupSettings.Value);
            var itemDataYellowGroupSettings = new FeatureItemData {ItemName = FeatureSet.Lcu2070.YellowGroupSettings, FeatureData = dataYellowGroupSettings};
            data.ItemData.Add(itemDataYellowGroupSettings.ItemName, itemDataYellowGroupSettings);

        }
        return data;
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Responds only to the GroupValues notification, the name used by the read and write calls
    /// below. Other names are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.Lcu2070.GroupValues)
        {
            DataTable data;

            // Device values are copied into TempModel, not Model, so a read does not overwrite the
            // edited configuration directly. Field<byte> throws if a table has no rows or a value
            // is not a byte.
            data = Script.GetData(FeatureSet.Lcu2070.RedGroupSettings);
            ThisTempModel.RedGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.RedGroupSettings);

            data = Script.GetData(FeatureSet.Lcu2070.PurpleGroupSettings);
            ThisTempModel.PurpleGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.PurpleGroupSettings);

            data = Script.GetData(FeatureSet.Lcu2070.GreenGroupSettings);
            ThisTempModel.GreenGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.GreenGroupSettings);

            data = Script.GetData(FeatureSet.Lcu2070.YellowGroupSettings);
            ThisTempModel.YellowGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.YellowGroupSettings);
        }
    }

    public override void ReadConfiguration()
    {
        var script = ((GroupSettingsScript)Script);
        // Queues a read of the group from ReadNode and tags it GroupValues, the name
        // HandleFeatureDataReceived checks.
        ExecuteReadWriteFunction(() => script.QueueReadGroup(ReadNode), FeatureSet.Lcu2070.GroupValues);
    }

    public override void WriteConfiguration()
    {
        var script = ((GroupSettingsScript)Script);
        // Values are packed by fixed position: red at 0, purple at 1, green at 3 and yellow at 4.
        // Changing an index changes which byte the script sends for that setting.
        var data = new byte[5];
        data[0] = ThisModel.RedGroupSettings.Value;
        data[1] = ThisModel.PurpleGroupSettings.Value;
        data[3] = ThisModel.GreenGroupSettings.Value;
        data[4] = ThisModel.YellowGroupSettings.Value;
        // The write targets WriteNode and is tagged with the same GroupValues name as the read.
        ExecuteReadWriteFunction(() => script.QueueWriteGroup(data, WriteNode), FeatureSet.Lcu2070.GroupValues);
    }

}
