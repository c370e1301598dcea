/*
 * Moves three luminaire maintenance settings (rated median useful life, internal control gear
 * reference temperature and rated median useful light source starts) between the view model, saved
 * feature files and the device. GetFeatureData packs each setting into its own one-row typed
 * DataTable. SetFeatureData unpacks those tables into a validated clone of the model.
 * WriteConfiguration encodes the values into a byte buffer laid out by the saver's memory offsets
 * and passes it to the maintenance script. After a read, HandleFeatureDataReceived decodes the
 * script's tables into the temporary model, and the temperature is shifted by a fixed offset so it
 * fits an unsigned byte on the device.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDiagnostics.DiiA;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Data;
using Utility;
using System;

internal class LuminaireMaintenanceDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Added to the temperature before it is written as a byte and subtracted after it is read
    /// back, e.g. -20 is stored as 40 and a stored 40 reads back as -20.
    /// </summary>
    internal const int INTERNAL_CONTROL_GEAR_REFERENCE_TEMPERATURE_OFFSET = 60;

    public LuminaireMaintenanceDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.DiiADiagnosticsLuminaireMaintenance)
    {
    }

    private DiiADiagnosticsLuminaireMaintenanceViewModelData _Model
    {
        get
        {
            return (DiiADiagnosticsLuminaireMaintenanceViewModelData)Model;
        }
    }

    private DiiADiagnosticsLuminaireMaintenanceViewModelData _TempModel
    {
        get
        {
            return (DiiADiagnosticsLuminaireMaintenanceViewModelData)TempModel;
        }
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Works on a clone so the live model is untouched and the caller decides what to do with
        // the result. When allowLoadingConfiguration is false, the clone comes back unchanged
        // apart from validation.
        var temp = (DiiADiagnosticsLuminaireMaintenanceViewModelData)_Model.Clone();

        if (allowLoadingConfiguration)
        {
            // All three assignments sit between SuspendEvents and ResumeEvents, so any new item
            // belongs inside that bracket too.
            temp.SuspendEvents();

            var ratedMedianUsefulLifeOfLuminaireItemData = data.ItemData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire];
            // Each item is a table holding its value in row 0 of a column with the item's own
            // name. The unboxing cast must match the stored type exactly (byte here, short and
            // ushort below) or it throws InvalidCastException, so these casts must agree with the
            // column types declared in GetFeatureData.
            temp.RatedMedianUsefulLifeOfLuminaire.Value = (byte)ratedMedianUsefulLifeOfLuminaireItemData.FeatureData.Rows[0][FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire];

            var internalControlGearReferenceTemperatureItemData = data.ItemData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature];
            temp.InternalControlGearReferenceTemperature.Value = (short)internalControlGearReferenceTemperatureItemData.FeatureData.Rows[0][FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature];

            var ratedMedianUsefulLightSourceStartsItemData = data.ItemData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts];
            temp.RatedMedianUsefulLightSourceStarts.Value = (ushort)ratedMedianUsefulLightSourceStartsItemData.FeatureData.Rows[0][FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts];

            temp.ResumeEvents();
        }

        // Validation runs whether or not values were loaded, so the returned model's IsValid
        // reflects its current contents.
        temp.Validate();

        return temp;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header (id, extension, version) is set first, so even the early return below yields
        // a FeatureData with no items rather than null.
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model reports an error and yields no items, so nothing partial is written to
        // the file.
        if (!_Model.IsValid)
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(message, null);
            return data;
        }

        // Items are added only when saving is allowed; otherwise the caller gets just the header.
        if (allowSaving)
        {
            var ratedMedianUsefulLifeOfLuminaireTable = new DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);
            ratedMedianUsefulLifeOfLuminaireTable.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, typeof(byte));
            ratedMedianUsefulLifeOfLuminaireTable.Rows.Add(_Model.RatedMedianUsefulLifeOfLuminaire.Value);
            var ratedMedianUsefulLifeOfLuminaireItemData = new FeatureItemData
            {
                ItemName = FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire,
                FeatureData = ratedMedianUsefulLifeOfLuminaireTable
            };

            var internalControlGearReferenceTemperatureTable = new DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature);
            internalControlGearReferenceTemperatureTable.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, typeof(short));
            internalControlGearReferenceTemperatureTable.Rows.Add(_Model.InternalControlGearReferenceTemperature.Value);
            var internalControlGearReferenceTemperatureItemData = new FeatureItemData
            {
                ItemName = FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature,
                FeatureData = internalControlGearReferenceTemperatureTable
            };

            var ratedMedianUsefulLightSourceStartsTable = new DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);
            ratedMedianUsefulLightSourceStartsTable.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, typeof(ushort));
            ratedMedianUsefulLightSourceStartsTable.Rows.Add(_Model.RatedMedianUsefulLightSourceStarts.Value);
            var ratedMedianUsefulLightSourceStartsItemData = new FeatureItemData
            {
                ItemName = FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts,
                FeatureData = ratedMedianUsefulLightSourceStartsTable
            };

            // Keys are the item names that SetFeatureData looks up when the file is loaded back.
            data.ItemData.Add(ratedMedianUsefulLifeOfLuminaireItemData.ItemName, ratedMedianUsefulLifeOfLuminaireItemData);
            data.ItemData.Add(internalControlGearReferenceTemperatureItemData.ItemName, internalControlGearReferenceTemperatureItemData);
            data.ItemData.Add(ratedMedianUsefulLightSourceStartsItemData.ItemName, ratedMedianUsefulLightSourceStartsItemData);
        }

        return data;
    }

    public override void ReadConfiguration()
    {
        // Script must be a MaintenanceScript such as LuminaireMemoryAccess, or this cast throws.
        var script = (MaintenanceScript)Script;

        // The request is tagged with the Values feature name, which is the name
        // HandleFeatureDataReceived checks for.
        ExecuteReadWriteFunction(() =>
        {
            script.RequestNode(ReadNode);
        }, FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values);
    }

    public override void WriteConfiguration()
    {
        var script = (MaintenanceScript)Script;

        // GetBytes follows the host's byte order; reversing on little-endian hosts puts the high
        // byte first, e.g. 1000 (0x03E8) becomes 0x03, 0xE8.
        byte[] ratedMedianUsefulLightSourceStartsInBytes = BitConverter.GetBytes(_Model.RatedMedianUsefulLightSourceStarts.Value);
        if(BitConverter.IsLittleEndian)
        {
           Array.Reverse(ratedMedianUsefulLightSourceStartsInBytes);
        }

        // Buffer size and positions come from the saver's MemoryOffset enum, the same offsets
        // LuminaireMemoryAccess uses to decode a read.
        var values = new byte[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.Count];

        values[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.RatedMedianUsefulLightSourceStartsHigher] = ratedMedianUsefulLightSourceStartsInBytes[0];
        values[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.RatedMedianUsefulLightSourceStartsLower] = ratedMedianUsefulLightSourceStartsInBytes[1];
        // Convert.ToByte throws OverflowException if the shifted temperature falls outside 0..255,
        // that is below -60 or above 195.
        values[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.InternalControlGearReferenceTemperature] = Convert.ToByte(_Model.InternalControlGearReferenceTemperature.Value + INTERNAL_CONTROL_GEAR_REFERENCE_TEMPERATURE_OFFSET);
        values[(int)DiiADiagnosticsLuminaireMaintenanceSaver.MemoryOffset.RatedMedianUsefulLifeOfLuminaire] = _Model.RatedMedianUsefulLifeOfLuminaire.Value;

        ExecuteReadWriteFunction(() =>
        {
            script.RequestWrite(values, WriteNode);
        }, FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {

        if (featureName == FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values)
        {
            // Results land in the temporary model, not Model, and each table holds its decoded
            // value in row 0.
            DataTable tableData = Script.GetData(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);
            _TempModel.RatedMedianUsefulLifeOfLuminaire.Value = tableData.Rows[0].Field<byte>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);
            tableData = Script.GetData(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature);
            // The script keeps the raw device byte, so the offset is removed here, e.g. a stored
            // 85 becomes 25.
            _TempModel.InternalControlGearReferenceTemperature.Value = (short)(tableData.Rows[0].Field<byte>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature) - INTERNAL_CONTROL_GEAR_REFERENCE_TEMPERATURE_OFFSET);
            tableData = Script.GetData(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);
            _TempModel.RatedMedianUsefulLightSourceStarts.Value = tableData.Rows[0].Field<ushort>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);

            return;
        }
    }
}
