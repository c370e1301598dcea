/*
 * Moves tunable-white settings between three places: a FeatureData made of one-row DataTables for
 * files, the TunableWhiteViewModelData view model, and the device through TunableWhiteScript.
 * Loading a file clones the live model, converts the file data to the model's feature version in
 * ConvertData, copies each item into the clone and sets limits with ValidateModel; saving turns
 * the model back into named tables. Device reads go through the script and return by feature name
 * to HandleFeatureDataReceived, which fills the temporary model. Writes pack the live model into a
 * 97-byte block plus a separate TC offset block. SetDutyCyclesData serves every path and needs
 * FlexTuneProperties set first.
 */
using FeatureGenerics;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using System.Data;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureTunableWhite;

/// <summary>
/// Handler for the tunable white feature set. Model and TempModel from the base class are read
/// through the typed private properties, so they must hold view model data of the cast type, or the
/// property access throws InvalidCastException.
/// </summary>
internal class TunableWhiteDataHandler2 : FeatureDataHandlerBase, IFileDataHandler
{

#region Constructor

    /// <summary>
    /// Only forwards the view model and FeatureSet.TunableWhite to the base class; the handler adds
    /// no fields of its own.
    /// </summary>
    public TunableWhiteDataHandler2(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.TunableWhite)
    {

    }

#endregion

    #region Private Properties

    // The model as view model data with DALI209 support (LANRALIN's and DALI XY)
    private TunableWhiteViewModelData ModelData => (TunableWhiteViewModelData)Model;

    // The temporary model as view model data with DALI209 support
    private TunableWhiteViewModelData TempModelData => (TunableWhiteViewModelData)TempModel;

    // The model as view model data without DALI209 support
    private TunableWhiteWithoutDALI209ViewModelData ModelDataWithoutDALI209 => (TunableWhiteWithoutDALI209ViewModelData)Model;

    // The temporary model as view model data without DALI209 support
    private TunableWhiteWithoutDALI209ViewModelData TempModelDataWithoutDALI209 => (TunableWhiteWithoutDALI209ViewModelData)TempModel;

    #endregion

    #region Data Handler Functions

    /// <summary>
    /// Checks whether the data is valid to save at the moment.
    /// If the data is invalid the user should not be able to perform a save procedure.
    /// </summary>
    /// <returns></returns>
    public bool IsDataValidForSaving()
    {
        // GetFeatureData makes the same check, because Model and ModelData are the same object; a
        // model that fails here also makes GetFeatureData report an error and return a FeatureData
        // with no items.
        return this.Model.IsValid;
    }

    /// <summary>
    /// Sets the data loaded from selected file to the view model.
    /// </summary>
    /// <param name="data">FeatureData to set</param>
    /// <param name="allowLoadingEnabled">States whether to load enable property from file</param>
    /// <param name="allowLoadingConfiguration">States whether to load configuration properties from file</param>
    /// <returns>Returns the FeatureViewModel containing the new data. If an error occurs retrun null. (For example the data was invalid</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Use the full view model to cover all possible file versions
        TunableWhiteViewModelData viewModel = (TunableWhiteViewModelData)ModelData.Clone();

        // First convert the data to the version of the model
        if (ConvertData(data, Model.FeatureVersion) == false)
        {
            // Abort if the conversion was not successfull
            return null;
        }
        // By this point the file data has been converted to the model's version, and a failed
        // conversion has already returned null without touching anything. With
        // allowLoadingConfiguration false nothing is copied from the file, and the untouched clone
        // of the current model is validated and returned.
        if (allowLoadingConfiguration == true)
        {
            // Every assignment goes to the clone, not to Model. Each lookup indexes ItemData by
            // name and reads Rows[0], so a missing item or an empty table throws out of the method
            // and the clone is dropped. The unboxing casts need the stored column type to match
            // exactly, and these are the types GetFeatureData writes.
            viewModel.SuspendEvents();

            // Set the configuration method
            viewModel.ConfigurationMethod.Value = (byte)data.ItemData[FeatureSet.TunableWhite.ConfigurationMethod].FeatureData.Rows[0][FeatureSet.TunableWhite.ConfigurationMethod];

            // Set the control values
            viewModel.CoolX.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.CoolX].FeatureData.Rows[0][FeatureSet.TunableWhite.CoolX];
            viewModel.CoolY.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.CoolY].FeatureData.Rows[0][FeatureSet.TunableWhite.CoolY];
            viewModel.TcPhysicalCoolest.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.TcPhysicalCoolest].FeatureData.Rows[0][FeatureSet.TunableWhite.TcPhysicalCoolest];
            viewModel.CoolRatedLm.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.CoolRatedLm].FeatureData.Rows[0][FeatureSet.TunableWhite.CoolRatedLm];
            viewModel.CoolRatedCurrent.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.CoolRatedCurrent].FeatureData.Rows[0][FeatureSet.TunableWhite.CoolRatedCurrent];
            viewModel.WarmX.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.WarmX].FeatureData.Rows[0][FeatureSet.TunableWhite.WarmX];
            viewModel.WarmY.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.WarmY].FeatureData.Rows[0][FeatureSet.TunableWhite.WarmY];
            viewModel.TcPhysicalWarmest.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.TcPhysicalWarmest].FeatureData.Rows[0][FeatureSet.TunableWhite.TcPhysicalWarmest];
            viewModel.WarmRatedLm.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.WarmRatedLm].FeatureData.Rows[0][FeatureSet.TunableWhite.WarmRatedLm];
            viewModel.WarmRatedCurrent.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.WarmRatedCurrent].FeatureData.Rows[0][FeatureSet.TunableWhite.WarmRatedCurrent];
            viewModel.LightOutputOverTc.Value = (byte)data.ItemData[FeatureSet.TunableWhite.LightOutputOverTc].FeatureData.Rows[0][FeatureSet.TunableWhite.LightOutputOverTc];
            // Only version-1 data carries these four Tc items, and GetFeatureData writes them
            // under the same condition. For other versions the clone keeps its current values for
            // them.
            if (data.FeatureVersion == 1)
            {
                viewModel.PowerOnTc.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.PowerOnTc].FeatureData.Rows[0][FeatureSet.TunableWhite.PowerOnTc];
                viewModel.TcCoolest.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.TcCoolest].FeatureData.Rows[0][FeatureSet.TunableWhite.TcCoolest];
                viewModel.TcWarmest.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.TcWarmest].FeatureData.Rows[0][FeatureSet.TunableWhite.TcWarmest];
                viewModel.SystemFailureTc.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.SystemFailureTc].FeatureData.Rows[0][FeatureSet.TunableWhite.SystemFailureTc];
            }
            // The LANRALIN pair is read for every version; ValidateModel later sets their Min and
            // Max from the model's CctMinimumLanralin and CctMaximumLanralin.
            viewModel.CoolLANRALIN.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.CoolLANRALIN].FeatureData.Rows[0][FeatureSet.TunableWhite.CoolLANRALIN];
            viewModel.WarmLANRALIN.Value = (ushort)data.ItemData[FeatureSet.TunableWhite.WarmLANRALIN].FeatureData.Rows[0][FeatureSet.TunableWhite.WarmLANRALIN];
            // FlexTuneProperties is the only item that may be missing. Data without it gets 0x00
            // instead of throwing.
            if (data.ItemData.ContainsKey(FeatureSet.TunableWhite.FlexTuneProperties))
            {
                // Unboxed as int, matching the int column GetFeatureData creates for this item.
                viewModel.FlexTuneProperties.Value = (int)data.ItemData[FeatureSet.TunableWhite.FlexTuneProperties].FeatureData.Rows[0][FeatureSet.TunableWhite.FlexTuneProperties];
            }
            else
            {
                viewModel.FlexTuneProperties.Value = 0x00;
            }


            // Must run after FlexTuneProperties is set, because each DutyCyclesParameter is built
            // with viewModel.FlexTuneProperties.Value. The clone's existing list is replaced by
            // one entry per row of the DutyCycles table.
            SetDutyCyclesData(data.ItemData[FeatureSet.TunableWhite.DutyCycles].FeatureData, viewModel);
            // TcOffset is the one signed item, so its column must hold a short.
            viewModel.TcOffset.Value = (short)data.ItemData[FeatureSet.TunableWhite.TcOffset].FeatureData.Rows[0][FeatureSet.TunableWhite.TcOffset];

            // Runs after all values are in place and while events are still suspended, since the
            // version-1 ranges come from the TcPhysicalWarmest and TcPhysicalCoolest just loaded.
            ValidateModel(viewModel);

            viewModel.ResumeEvents();
        }

        // Validate runs on both branches, after events resume, so even a clone with nothing copied
        // into it is validated before the caller gets it.
        viewModel.Validate();

        // The returned clone stays separate from Model; nothing in this method assigns it back.
        return viewModel;
    }

    /// <summary>
    /// Retrieves the feature data from the view model.
    /// </summary>
    /// <param name="allowSaving">States whether to allow saving, if true reads all data from file. If false only retrieves the feature id</param>
    /// <returns>FeatureData containing the data from the view model</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header carries the model's id, extension and version. data.FeatureVersion below is
        // this same model version, and it decides whether the version-1 items are written.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still yields a FeatureData, but with only the header and no items.
        // Before that, an error message naming the feature id is raised.
        if (ModelData.IsValid == false)
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string detailedInformation = null;

            InvokeErrorMessage(message, detailedInformation);

            return data;
        }

        // With allowSaving false the header-only object is returned. Otherwise one table per value
        // is added, with the table and its column both named after the item key, which is the key
        // SetFeatureData looks up.
        if (allowSaving == true)
        {
            DataTable configurationMethod = new DataTable(FeatureSet.TunableWhite.ConfigurationMethod);
            // The column types here (byte, ushort, short, int) are the exact types SetFeatureData
            // unboxes. Changing one side alone makes loading throw InvalidCastException.
            configurationMethod.Columns.Add(FeatureSet.TunableWhite.ConfigurationMethod, typeof(byte));
            // Rows.Add with one value fills the single column and creates exactly one row, the
            // Rows[0] that SetFeatureData reads.
            configurationMethod.Rows.Add(ModelData.ConfigurationMethod.Value);
            FeatureItemData configurationMethodData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.ConfigurationMethod, FeatureData = configurationMethod };
            data.ItemData.Add(configurationMethodData.ItemName, configurationMethodData);

            DataTable coolX = new DataTable(FeatureSet.TunableWhite.CoolX);
            coolX.Columns.Add(FeatureSet.TunableWhite.CoolX, typeof(ushort));
            coolX.Rows.Add(ModelData.CoolX.Value);
            FeatureItemData coolXData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.CoolX, FeatureData = coolX };
            data.ItemData.Add(coolXData.ItemName, coolXData);

            DataTable coolY = new DataTable(FeatureSet.TunableWhite.CoolY);
            coolY.Columns.Add(FeatureSet.TunableWhite.CoolY, typeof(ushort));
            coolY.Rows.Add(ModelData.CoolY.Value);
            FeatureItemData coolYData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.CoolY, FeatureData = coolY };
            data.ItemData.Add(coolYData.ItemName, coolYData);

            DataTable tcPhysicalCoolest = new DataTable(FeatureSet.TunableWhite.TcPhysicalCoolest);
            tcPhysicalCoolest.Columns.Add(FeatureSet.TunableWhite.TcPhysicalCoolest, typeof(ushort));
            tcPhysicalCoolest.Rows.Add(ModelData.TcPhysicalCoolest.Value);
            FeatureItemData tcPhysicalCoolestData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.TcPhysicalCoolest, FeatureData = tcPhysicalCoolest };
            data.ItemData.Add(tcPhysicalCoolestData.ItemName, tcPhysicalCoolestData);

            DataTable coolRatedLm = new DataTable(FeatureSet.TunableWhite.CoolRatedLm);
            coolRatedLm.Columns.Add(FeatureSet.TunableWhite.CoolRatedLm, typeof(ushort));
            coolRatedLm.Rows.Add(ModelData.CoolRatedLm.Value);
            FeatureItemData coolRatedLmData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.CoolRatedLm, FeatureData = coolRatedLm };
            data.ItemData.Add(coolRatedLmData.ItemName, coolRatedLmData);

            DataTable coolRatedCurrent = new DataTable(FeatureSet.TunableWhite.CoolRatedCurrent);
            coolRatedCurrent.Columns.Add(FeatureSet.TunableWhite.CoolRatedCurrent, typeof(ushort));
            coolRatedCurrent.Rows.Add(ModelData.CoolRatedCurrent.Value);
            FeatureItemData coolRatedCurrentData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.CoolRatedCurrent, FeatureData = coolRatedCurrent };
            data.ItemData.Add(coolRatedCurrentData.ItemName, coolRatedCurrentData);

            DataTable warmX = new DataTable(FeatureSet.TunableWhite.WarmX);
            warmX.Columns.Add(FeatureSet.TunableWhite.WarmX, typeof(ushort));
            warmX.Rows.Add(ModelData.WarmX.Value);
            FeatureItemData warmXData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.WarmX, FeatureData = warmX };
            data.ItemData.Add(warmXData.ItemName, warmXData);

            DataTable warmY = new DataTable(FeatureSet.TunableWhite.WarmY);
            warmY.Columns.Add(FeatureSet.TunableWhite.WarmY, typeof(ushort));
            warmY.Rows.Add(ModelData.WarmY.Value);
            FeatureItemData warmYData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.WarmY, FeatureData = warmY };
            data.ItemData.Add(warmYData.ItemName, warmYData);

            DataTable tcPhysicalWarmest = new DataTable(FeatureSet.TunableWhite.TcPhysicalWarmest);
            tcPhysicalWarmest.Columns.Add(FeatureSet.TunableWhite.TcPhysicalWarmest, typeof(ushort));
            tcPhysicalWarmest.Rows.Add(ModelData.TcPhysicalWarmest.Value);
            FeatureItemData tcPhysicalWarmestData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.TcPhysicalWarmest, FeatureData = tcPhysicalWarmest };
            data.ItemData.Add(tcPhysicalWarmestData.ItemName, tcPhysicalWarmestData);

            DataTable warmRatedLm = new DataTable(FeatureSet.TunableWhite.WarmRatedLm);
            warmRatedLm.Columns.Add(FeatureSet.TunableWhite.WarmRatedLm, typeof(ushort));
            warmRatedLm.Rows.Add(ModelData.WarmRatedLm.Value);
            FeatureItemData warmRatedLmData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.WarmRatedLm, FeatureData = warmRatedLm };
            data.ItemData.Add(warmRatedLmData.ItemName, warmRatedLmData);

            DataTable warmRatedCurrent = new DataTable(FeatureSet.TunableWhite.WarmRatedCurrent);
            warmRatedCurrent.Columns.Add(FeatureSet.TunableWhite.WarmRatedCurrent, typeof(ushort));
            warmRatedCurrent.Rows.Add(ModelData.WarmRatedCurrent.Value);
            FeatureItemData warmRatedCurrentData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.WarmRatedCurrent, FeatureData = warmRatedCurrent };
            data.ItemData.Add(warmRatedCurrentData.ItemName, warmRatedCurrentData);

            DataTable lightOutputOverTc = new DataTable(FeatureSet.TunableWhite.LightOutputOverTc);
            lightOutputOverTc.Columns.Add(FeatureSet.TunableWhite.LightOutputOverTc, typeof(byte));
            lightOutputOverTc.Rows.Add(ModelData.LightOutputOverTc.Value);
            FeatureItemData lightOutputOverTcData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.LightOutputOverTc, FeatureData = lightOutputOverTc };
            data.ItemData.Add(lightOutputOverTcData.ItemName, lightOutputOverTcData);

            // Mirrors the version check in SetFeatureData. Version-1 data gets PowerOnTc,
            // TcCoolest, TcWarmest and SystemFailureTc; other versions leave them out.
            if (data.FeatureVersion == 1)
            {
                DataTable powerOnTc = new DataTable(FeatureSet.TunableWhite.PowerOnTc);
                powerOnTc.Columns.Add(FeatureSet.TunableWhite.PowerOnTc, typeof(ushort));
                powerOnTc.Rows.Add(ModelData.PowerOnTc.Value);
                FeatureItemData powerOnTcData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.PowerOnTc, FeatureData = powerOnTc };
                data.ItemData.Add(powerOnTcData.ItemName, powerOnTcData);

                DataTable tcCoolest = new DataTable(FeatureSet.TunableWhite.TcCoolest);
                tcCoolest.Columns.Add(FeatureSet.TunableWhite.TcCoolest, typeof(ushort));
                tcCoolest.Rows.Add(ModelData.TcCoolest.Value);
                FeatureItemData tcCoolestData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.TcCoolest, FeatureData = tcCoolest };
                data.ItemData.Add(tcCoolestData.ItemName, tcCoolestData);

                DataTable tcWarmest = new DataTable(FeatureSet.TunableWhite.TcWarmest);
                tcWarmest.Columns.Add(FeatureSet.TunableWhite.TcWarmest, typeof(ushort));
                tcWarmest.Rows.Add(ModelData.TcWarmest.Value);
                FeatureItemData tcWarmestData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.TcWarmest, FeatureData = tcWarmest };
                data.ItemData.Add(tcWarmestData.ItemName, tcWarmestData);

                // The local name differs, but the table, column and item key are all
                // SystemFailureTc, which is what SetFeatureData reads.
                DataTable systemFailureOutputOverTc = new DataTable(FeatureSet.TunableWhite.SystemFailureTc);
                systemFailureOutputOverTc.Columns.Add(FeatureSet.TunableWhite.SystemFailureTc, typeof(ushort));
                systemFailureOutputOverTc.Rows.Add(ModelData.SystemFailureTc.Value);
                FeatureItemData systemFailureOutputOverTcData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.SystemFailureTc, FeatureData = systemFailureOutputOverTc };
                data.ItemData.Add(systemFailureOutputOverTcData.ItemName, systemFailureOutputOverTcData);
            }

            // The LANRALIN items are written for every version, matching the reads in
            // SetFeatureData, which have no version check.
            DataTable coolLANRALINData = new DataTable(FeatureSet.TunableWhite.CoolLANRALIN);
            coolLANRALINData.Columns.Add(FeatureSet.TunableWhite.CoolLANRALIN, typeof(ushort));
            coolLANRALINData.Rows.Add(ModelData.CoolLANRALIN.Value);
            FeatureItemData coolLANRALIN = new FeatureItemData { ItemName = FeatureSet.TunableWhite.CoolLANRALIN, FeatureData = coolLANRALINData };
            data.ItemData.Add(coolLANRALIN.ItemName, coolLANRALIN);

            DataTable warmLANRALINData = new DataTable(FeatureSet.TunableWhite.WarmLANRALIN);
            warmLANRALINData.Columns.Add(FeatureSet.TunableWhite.WarmLANRALIN, typeof(ushort));
            warmLANRALINData.Rows.Add(ModelData.WarmLANRALIN.Value);
            FeatureItemData warmLANRALIN = new FeatureItemData { ItemName = FeatureSet.TunableWhite.WarmLANRALIN, FeatureData = warmLANRALINData };
            data.ItemData.Add(warmLANRALIN.ItemName, warmLANRALIN);


            // Two columns, one row per parameter. SetDutyCyclesData reads them by position, so
            // DutyCycle must stay column 0 (byte) and Mirek column 1 (ushort). Unlike the other
            // tables this one has no name; only the item key identifies it.
            DataTable dutyCyclesData = new DataTable();
            dutyCyclesData.Columns.Add(FeatureSet.TunableWhite.DutyCycle, typeof(byte));
            dutyCyclesData.Columns.Add(FeatureSet.TunableWhite.Mirek, typeof(ushort));
            // Rows follow the list order, so 21 parameters give 21 rows. An empty list gives a
            // table with columns and no rows.
            foreach (DutyCyclesParameter param in ModelData.DutyCycles.Parameters)
            {
                DataRow row = dutyCyclesData.NewRow();
                row[FeatureSet.TunableWhite.DutyCycle] = param.DutyCycle.Value;
                row[FeatureSet.TunableWhite.Mirek] = param.Mirek.Value;
                dutyCyclesData.Rows.Add(row);
            }
            FeatureItemData dutyCyclesItemData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.DutyCycles, FeatureData = dutyCyclesData };
            data.ItemData.Add(dutyCyclesItemData.ItemName, dutyCyclesItemData);

            DataTable tcOffsetData = new DataTable(FeatureSet.TunableWhite.TcOffset);
            tcOffsetData.Columns.Add(FeatureSet.TunableWhite.TcOffset, typeof(short));
            tcOffsetData.Rows.Add(ModelData.TcOffset.Value);
            FeatureItemData tcOffsetItemData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.TcOffset, FeatureData = tcOffsetData };
            data.ItemData.Add(tcOffsetItemData.ItemName, tcOffsetItemData);

            // Written for every version. SetFeatureData reads it when present and falls back to
            // 0x00 when absent.
            DataTable flexTunePropsData = new DataTable(FeatureSet.TunableWhite.FlexTuneProperties);
            flexTunePropsData.Columns.Add(FeatureSet.TunableWhite.FlexTuneProperties, typeof(int));
            flexTunePropsData.Rows.Add(ModelData.FlexTuneProperties.Value);
            FeatureItemData flexTuneData = new FeatureItemData { ItemName = FeatureSet.TunableWhite.FlexTuneProperties, FeatureData = flexTunePropsData };
            data.ItemData.Add(flexTuneData.ItemName, flexTuneData);

        }

        return data;
    }

    #endregion

#region Read and Write Configuration

    /// <summary>
    /// Reads the feature configuration from the selected device with data script and update the view model.
    /// </summary>
    public override void ReadConfiguration()
    {
        // Two separate script calls, tagged Values and TcOffsetValues. These are the names
        // HandleFeatureDataReceived sends to UpdateViewModel and UpdateTcOffsets.
        TunableWhiteScript script = (TunableWhiteScript)Script;
        // ReadNode sits inside a lambda, so it is read when ExecuteReadWriteFunction invokes the
        // delegate, not when this line runs.
        ExecuteReadWriteFunction(() => script.UpdateNode(ReadNode), FeatureSet.TunableWhite.Values);
        ExecuteReadWriteFunction(() => script.ResetTcOffset(ReadNode), FeatureSet.TunableWhite.TcOffsetValues);
    }

    /// <summary>
    /// Writes the feature configuration to the device.
    /// </summary>
    public override void WriteConfiguration()
    {
        // write full file mapped values
        WriteFullValues();

        // write TC offset values
        WriteTcOffsetValues();
    }

#endregion

#region Change Data Handeling

    /// <summary>
    /// Sets the data received from the device to the view model.
    /// </summary>
    /// <param name="featureName">FeatureName of the feature that was updated by the DeviceDataEventArgs</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Each branch writes into TempModelData, not Model. A name that matches none of the three
        // checks is ignored.
        if (featureName == FeatureSet.TunableWhite.Values)
        {
            UpdateViewModel();
        }
        if (featureName == FeatureSet.TunableWhite.TcOffsetValues)
        {
            UpdateTcOffsets();
        }
        // A FlexTuneProperties update also rebuilds the duty cycles. Each DutyCyclesParameter
        // takes the flex tune value when it is constructed, so the old parameters would keep the
        // previous value.
        if (featureName == FeatureSet.TunableWhite.FlexTuneProperties)
        {
            DataTable dt = Script.GetData(FeatureSet.TunableWhite.FlexTuneProperties);
            // An empty table leaves both the flex tune value and the duty cycles as they were.
            if (dt.Rows.Count != 0)
            {
                TempModelData.FlexTuneProperties.Value = dt.Rows[0].Field<int>(FeatureSet.TunableWhite.FlexTuneProperties);
                DataTable dutyCycles = Script.GetData(FeatureSet.TunableWhite.DutyCycles);
                SetDutyCyclesData(dutyCycles, TempModelData);
            }
        }
    }

#endregion

#region Convert Data

    /// <summary>
    /// Convert the object data to the right version based on the feature version
    /// </summary>
    /// <param name="data">TunableWhite feature data</param>
    /// <param name="targetVersion">The version that the data should be converted to</param>
    /// <returns>True if successful</returns>
    private bool ConvertData(FeatureData data, int targetVersion)
    {
        // Failures end in InvokeErrorMessage plus a false return rather than an exception. There
        // are three messages: unsupported version when ConversionPossible is false, invalid data
        // for a blocked version 1 to 2 pair, and not valid when the converter throws.
        IFeatureConversion converter = new FeatureDataConverter();
        if (converter.ConversionPossible(data, targetVersion) == true)
        {
            List<string> errorMessages = new List<string>();

            try
            {
                // Data of version 1 and data of version 2 can not be converted into each other
                if (data.FeatureVersion <= 1 && targetVersion == 2)
                {
                    // For example, a file of version 1 (or 0) loaded into a version-2 model stops
                    // here, even though ConversionPossible returned true.
                    InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                    return false;
                }
                // The reverse case: version-2 data into a model of version 1 or lower.
                if (data.FeatureVersion == 2 && targetVersion <= 1)
                {
                    InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                    return false;
                }
                // Nothing is returned from this call, and SetFeatureData goes on reading the same
                // data object it passed in.
                converter.ConvertData(data, targetVersion, errorMessages);
            }
            catch (Exception)
            {
                // Any exception from the converter is caught and turned into a message plus false,
                // so SetFeatureData returns null.
                InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return false;
            }

            // Reached for same-version data and for any pair the two checks let through, such as
            // version 1 to version 1.
            return true;
        }

        // This message is formatted with the handler's FeatureId, while the others use
        // data.FeatureId.
        InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);
        return false;
    }

#endregion

#region Read Configuration

    /// <summary>
    /// Updates the viewmodel with the data received from the device
    /// </summary>
    private void UpdateViewModel()
    {
        // Reads each value from the script's latest data into TempModelData, one item name at a
        // time, and leaves Model unchanged.
        DataTable configurationMethod = Script.GetData(FeatureSet.TunableWhite.ConfigurationMethod);
        if (configurationMethod.Rows.Count != 0)
        {
            // Field<byte> requires the column to hold a byte. The row-count guard lets an empty
            // table keep the previous value.
            TempModelData.ConfigurationMethod.Value = configurationMethod.Rows[0].Field<byte>(FeatureSet.TunableWhite.ConfigurationMethod);
        }

        DataTable coolX = Script.GetData(FeatureSet.TunableWhite.CoolX);
        if (coolX.Rows.Count != 0)
        {
            TempModelData.CoolX.Value = coolX.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolX);
        }

        DataTable coolY = Script.GetData(FeatureSet.TunableWhite.CoolY);
        if (coolY.Rows.Count != 0)
        {
            TempModelData.CoolY.Value = coolY.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolY);
        }

        DataTable tcPhysicalCoolest = Script.GetData(FeatureSet.TunableWhite.TcPhysicalCoolest);
        if (tcPhysicalCoolest.Rows.Count != 0)
        {
            TempModelData.TcPhysicalCoolest.Value = tcPhysicalCoolest.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcPhysicalCoolest);
        }

        DataTable coolRatedLm = Script.GetData(FeatureSet.TunableWhite.CoolRatedLm);
        TempModelData.CoolRatedLm.Value = coolRatedLm.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolRatedLm);

        DataTable coolRatedCurrent = Script.GetData(FeatureSet.TunableWhite.CoolRatedCurrent);
        TempModelData.CoolRatedCurrent.Value = coolRatedCurrent.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolRatedCurrent);

        DataTable warmX = Script.GetData(FeatureSet.TunableWhite.WarmX);
        TempModelData.WarmX.Value = warmX.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmX);

        DataTable warmY = Script.GetData(FeatureSet.TunableWhite.WarmY);
        TempModelData.WarmY.Value = warmY.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmY);

        DataTable tcPhysicalWarmest = Script.GetData(FeatureSet.TunableWhite.TcPhysicalWarmest);
        TempModelData.TcPhysicalWarmest.Value = tcPhysicalWarmest.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcPhysicalWarmest);

        DataTable warmRatedLm = Script.GetData(FeatureSet.TunableWhite.WarmRatedLm);
        TempModelData.WarmRatedLm.Value = warmRatedLm.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmRatedLm);

        DataTable warmRatedCurrent = Script.GetData(FeatureSet.TunableWhite.WarmRatedCurrent);
        TempModelData.WarmRatedCurrent.Value = warmRatedCurrent.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmRatedCurrent);

        DataTable lightOutputOverTc = Script.GetData(FeatureSet.TunableWhite.LightOutputOverTc);
        TempModelData.LightOutputOverTc.Value = lightOutputOverTc.Rows[0].Field<byte>(FeatureSet.TunableWhite.LightOutputOverTc);

        // PowerOnTc here, and TcCoolest, TcWarmest and SystemFailureTc below, are the version-1
        // items. Each is guarded by a row count, so an empty table leaves the temporary model's
        // value unchanged.
        DataTable powerOnTc = Script.GetData(FeatureSet.TunableWhite.PowerOnTc);
        if (powerOnTc.Rows.Count != 0)
        {
            TempModelData.PowerOnTc.Value = powerOnTc.Rows[0].Field<ushort>(FeatureSet.TunableWhite.PowerOnTc);
        }

        DataTable coolLANRALIN = Script.GetData(FeatureSet.TunableWhite.CoolLANRALIN);
        TempModelData.CoolLANRALIN.Value = coolLANRALIN.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolLANRALIN);

        DataTable warmLANRALIN = Script.GetData(FeatureSet.TunableWhite.WarmLANRALIN);
        TempModelData.WarmLANRALIN.Value = warmLANRALIN.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmLANRALIN);

        // The duty cycles are rebuilt with whatever FlexTuneProperties TempModelData already
        // holds. This method does not read that item; it arrives through its own branch of
        // HandleFeatureDataReceived.
        DataTable dutyCycles = Script.GetData(FeatureSet.TunableWhite.DutyCycles);
        SetDutyCyclesData(dutyCycles, TempModelData);

        DataTable tcCoolest = Script.GetData(FeatureSet.TunableWhite.TcCoolest);
        if (tcCoolest.Rows.Count != 0)
        {
            TempModelData.TcCoolest.Value = tcCoolest.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcCoolest);
        }

        DataTable tcWarmest = Script.GetData(FeatureSet.TunableWhite.TcWarmest);
        if (tcWarmest.Rows.Count != 0)
        {
            TempModelData.TcWarmest.Value = tcWarmest.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcWarmest);
        }

        DataTable systemFailureTc = Script.GetData(FeatureSet.TunableWhite.SystemFailureTc);
        if (systemFailureTc.Rows.Count != 0)
        {
            TempModelData.SystemFailureTc.Value = systemFailureTc.Rows[0].Field<ushort>(FeatureSet.TunableWhite.SystemFailureTc);
        }

        // Limits are refreshed last, so the version-1 ranges follow the TcPhysicalWarmest and
        // TcPhysicalCoolest values just read.
        ValidateModel(TempModelData);
    }

#endregion

#region Write Configuration

    /// <summary>
    /// Writes all the mapped values to the device
    /// </summary>
    void WriteFullValues()
    {
        // Builds one block from the live Model, not the temporary one. Byte 0 is
        // ConfigurationMethod. Bytes 1 to 33 hold the scalars, each two bytes except
        // LightOutputOverTc, a single byte at 21. Bytes 34 to 96 hold the duty cycles. Each
        // two-byte field copies the first two bytes from Conversion.ToBigEndianByteArray in the
        // order returned.
        TunableWhiteScript script = (TunableWhiteScript)Script;
        // Size check: 1 + 10×2 + 1 + 6×2 = 34 bytes of scalars, plus 21×3 = 63 bytes of duty
        // cycles, gives 97.
        byte[] values = new byte[97];
        // Configuration method
        values[0] = ModelData.ConfigurationMethod.Value;
        // CoolX
        byte[] arrCoolX = Conversion.ToBigEndianByteArray(ModelData.CoolX.Value);
        values[1] = arrCoolX[0];
        values[2] = arrCoolX[1];
        // CoolY
        byte[] arrCoolY = Conversion.ToBigEndianByteArray(ModelData.CoolY.Value);
        values[3] = arrCoolY[0];
        values[4] = arrCoolY[1];
        // TcPhysicalCoolest
        byte[] arrTcPhysicalCoolest = Conversion.ToBigEndianByteArray((ushort)ModelData.TcPhysicalCoolest.Value);
        values[5] = arrTcPhysicalCoolest[0];
        values[6] = arrTcPhysicalCoolest[1];
        // CoolRatedLm
        byte[] arrCoolRatedLm = Conversion.ToBigEndianByteArray((ushort)ModelData.CoolRatedLm.Value);
        values[7] = arrCoolRatedLm[0];
        values[8] = arrCoolRatedLm[1];
        // CoolRatedCurrent
        byte[] arrCoolRatedCurrent = Conversion.ToBigEndianByteArray((ushort)ModelData.CoolRatedCurrent.Value);
        values[9] = arrCoolRatedCurrent[0];
        values[10] = arrCoolRatedCurrent[1];
        // WarmX
        byte[] arrWarmX = Conversion.ToBigEndianByteArray(ModelData.WarmX.Value);
        values[11] = arrWarmX[0];
        values[12] = arrWarmX[1];
        // WarmY
        byte[] arrWarmY = Conversion.ToBigEndianByteArray(ModelData.WarmY.Value);
        values[13] = arrWarmY[0];
        values[14] = arrWarmY[1];
        // TcPhysicalWarmest
        byte[] arrTcPhysicalWarmest = Conversion.ToBigEndianByteArray((ushort)ModelData.TcPhysicalWarmest.Value);
        values[15] = arrTcPhysicalWarmest[0];
        values[16] = arrTcPhysicalWarmest[1];
        // WarmRatedLm
        byte[] arrWarmRatedLm = Conversion.ToBigEndianByteArray((ushort)ModelData.WarmRatedLm.Value);
        values[17] = arrWarmRatedLm[0];
        values[18] = arrWarmRatedLm[1];
        // WarmRatedCurrent
        byte[] arrWarmRatedCurrent = Conversion.ToBigEndianByteArray((ushort)ModelData.WarmRatedCurrent.Value);
        values[19] = arrWarmRatedCurrent[0];
        values[20] = arrWarmRatedCurrent[1];
        // LightOutputOverTc
        values[21] = ModelData.LightOutputOverTc.Value;
        // PowerOnTc
        byte[] arrPowerOnTc = Conversion.ToBigEndianByteArray(ModelData.PowerOnTc.Value);
        values[22] = arrPowerOnTc[0];
        values[23] = arrPowerOnTc[1];
        // TcCoolest
        byte[] arrTcCoolest = Conversion.ToBigEndianByteArray(ModelData.TcCoolest.Value);
        values[24] = arrTcCoolest[0];
        values[25] = arrTcCoolest[1];
        // TcWarmest
        byte[] arrTcWarmest = Conversion.ToBigEndianByteArray(ModelData.TcWarmest.Value);
        values[26] = arrTcWarmest[0];
        values[27] = arrTcWarmest[1];
        // SystemFailureTc
        byte[] arrSystemFailureTc = Conversion.ToBigEndianByteArray(ModelData.SystemFailureTc.Value);
        values[28] = arrSystemFailureTc[0];
        values[29] = arrSystemFailureTc[1];
        // CoolLANRALIN
        byte[] arrCoolLANRALIN = Conversion.ToBigEndianByteArray(ModelData.CoolLANRALIN.Value);
        values[30] = arrCoolLANRALIN[0];
        values[31] = arrCoolLANRALIN[1];
        // WarmLANRALIN
        byte[] arrWarmLANRALIN = Conversion.ToBigEndianByteArray(ModelData.WarmLANRALIN.Value);
        values[32] = arrWarmLANRALIN[0];
        values[33] = arrWarmLANRALIN[1];
        // Duty Cycle 0
        values[34] = ModelData.DutyCycles.Parameters[0].DutyCycle.Value;
        byte[] arrDutyCycle0Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[0].Mirek.Value);
        values[35] = arrDutyCycle0Mirek[0];
        values[36] = arrDutyCycle0Mirek[1];
        // Duty Cycle 1
        values[37] = ModelData.DutyCycles.Parameters[1].DutyCycle.Value;
        byte[] arrDutyCycle1Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[1].Mirek.Value);
        values[38] = arrDutyCycle1Mirek[0];
        values[39] = arrDutyCycle1Mirek[1];
        // Duty Cycle 2
        values[40] = ModelData.DutyCycles.Parameters[2].DutyCycle.Value;
        byte[] arrDutyCycle2Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[2].Mirek.Value);
        values[41] = arrDutyCycle2Mirek[0];
        values[42] = arrDutyCycle2Mirek[1];
        // Duty Cycle 3
        values[43] = ModelData.DutyCycles.Parameters[3].DutyCycle.Value;
        byte[] arrDutyCycle3Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[3].Mirek.Value);
        values[44] = arrDutyCycle3Mirek[0];
        values[45] = arrDutyCycle3Mirek[1];
        // Duty Cycle 4
        values[46] = ModelData.DutyCycles.Parameters[4].DutyCycle.Value;
        byte[] arrDutyCycle4Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[4].Mirek.Value);
        values[47] = arrDutyCycle4Mirek[0];
        values[48] = arrDutyCycle4Mirek[1];
        // Duty Cycle 5
        values[49] = ModelData.DutyCycles.Parameters[5].DutyCycle.Value;
        byte[] arrDutyCycle5Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[5].Mirek.Value);
        values[50] = arrDutyCycle5Mirek[0];
        values[51] = arrDutyCycle5Mirek[1];
        // Duty Cycle 6
        values[52] = ModelData.DutyCycles.Parameters[6].DutyCycle.Value;
        byte[] arrDutyCycle6Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[6].Mirek.Value);
        values[53] = arrDutyCycle6Mirek[0];
        values[54] = arrDutyCycle6Mirek[1];
        // Duty Cycle 7
        values[55] = ModelData.DutyCycles.Parameters[7].DutyCycle.Value;
        byte[] arrDutyCycle7Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[7].Mirek.Value);
        values[56] = arrDutyCycle7Mirek[0];
        values[57] = arrDutyCycle7Mirek[1];
        // Duty Cycle 8
        values[58] = ModelData.DutyCycles.Parameters[8].DutyCycle.Value;
        byte[] arrDutyCycle8Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[8].Mirek.Value);
        values[59] = arrDutyCycle8Mirek[0];
        values[60] = arrDutyCycle8Mirek[1];
        // Duty Cycle 9
        values[61] = ModelData.DutyCycles.Parameters[9].DutyCycle.Value;
        byte[] arrDutyCycle9Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[9].Mirek.Value);
        values[62] = arrDutyCycle9Mirek[0];
        values[63] = arrDutyCycle9Mirek[1];
        // Duty Cycle 10
        values[64] = ModelData.DutyCycles.Parameters[10].DutyCycle.Value;
        byte[] arrDutyCycle10Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[10].Mirek.Value);
        values[65] = arrDutyCycle10Mirek[0];
        values[66] = arrDutyCycle10Mirek[1];
        // Duty Cycle 11
        values[67] = ModelData.DutyCycles.Parameters[11].DutyCycle.Value;
        byte[] arrDutyCycle11Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[11].Mirek.Value);
        values[68] = arrDutyCycle11Mirek[0];
        values[69] = arrDutyCycle11Mirek[1];
        // Duty Cycle 12
        values[70] = ModelData.DutyCycles.Parameters[12].DutyCycle.Value;
        byte[] arrDutyCycle12Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[12].Mirek.Value);
        values[71] = arrDutyCycle12Mirek[0];
        values[72] = arrDutyCycle12Mirek[1];
        // Duty Cycle 13
        values[73] = ModelData.DutyCycles.Parameters[13].DutyCycle.Value;
        byte[] arrDutyCycle13Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[13].Mirek.Value);
        values[74] = arrDutyCycle13Mirek[0];
        values[75] = arrDutyCycle13Mirek[1];
        // Duty Cycle 14
        values[76] = ModelData.DutyCycles.Parameters[14].DutyCycle.Value;
        byte[] arrDutyCycle14Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[14].Mirek.Value);
        values[77] = arrDutyCycle14Mirek[0];
        values[78] = arrDutyCycle14Mirek[1];
        // Duty Cycle 15
        values[79] = ModelData.DutyCycles.Parameters[15].DutyCycle.Value;
        byte[] arrDutyCycle15Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[15].Mirek.Value);
        values[80] = arrDutyCycle15Mirek[0];
        values[81] = arrDutyCycle15Mirek[1];
        // Duty Cycle 16
        values[82] = ModelData.DutyCycles.Parameters[16].DutyCycle.Value;
        byte[] arrDutyCycle16Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[16].Mirek.Value);
        values[83] = arrDutyCycle16Mirek[0];
        values[84] = arrDutyCycle16Mirek[1];
        // Duty Cycle 17
        values[85] = ModelData.DutyCycles.Parameters[17].DutyCycle.Value;
        byte[] arrDutyCycle17Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[17].Mirek.Value);
        values[86] = arrDutyCycle17Mirek[0];
        values[87] = arrDutyCycle17Mirek[1];
        // Duty Cycle 18
        values[88] = ModelData.DutyCycles.Parameters[18].DutyCycle.Value;
        byte[] arrDutyCycle18Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[18].Mirek.Value);
        values[89] = arrDutyCycle18Mirek[0];
        values[90] = arrDutyCycle18Mirek[1];
        // Duty Cycle 19
        values[91] = ModelData.DutyCycles.Parameters[19].DutyCycle.Value;
        byte[] arrDutyCycle19Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[19].Mirek.Value);
        values[92] = arrDutyCycle19Mirek[0];
        values[93] = arrDutyCycle19Mirek[1];
        // Duty Cycle 20
        values[94] = ModelData.DutyCycles.Parameters[20].DutyCycle.Value;
        byte[] arrDutyCycle20Mirek = Conversion.ToBigEndianByteArray(ModelData.DutyCycles.Parameters[20].Mirek.Value);
        values[95] = arrDutyCycle20Mirek[0];
        values[96] = arrDutyCycle20Mirek[1];
        // Sent once under the Values name, the same name ReadConfiguration uses to read the block.
        ExecuteReadWriteFunction(() => script.SetValues(values, WriteNode), FeatureSet.TunableWhite.Values);
    }

    /// <summary>
    /// Writes the TC offset values to the device.
    /// </summary>
    void WriteTcOffsetValues()
    {
        // TcOffset is written on its own, as the bytes of its signed short value, under the
        // TcOffsetValues name.
        TunableWhiteScript script = (TunableWhiteScript)Script;
        byte[] values = Conversion.ToBigEndianByteArray(ModelData.TcOffset.Value);
        ExecuteReadWriteFunction(() => script.SetTcOffsetValues(values, WriteNode), FeatureSet.TunableWhite.TcOffsetValues);
    }

#endregion

#region Update TC Offset

    /// <summary>
    /// Updates the TC offset with the data received from the device.
    /// </summary>
    void UpdateTcOffsets()
    {
        // Takes only the first row of the TcOffset table and unboxes it as a short. Like the other
        // device reads, the result goes to TempModelData.
        DataTable dt = Script.GetData(FeatureSet.TunableWhite.TcOffset);
        TempModelData.TcOffset.Value = (short)dt.Rows[0][FeatureSet.TunableWhite.TcOffset];
    }
#endregion

#region Model Helpers

    /// <summary>
    /// Validates the model and set's it' min and max values depending on the properties.
    /// </summary>
    /// <param name="model">model to validate</param>
    private void ValidateModel(TunableWhiteViewModelData model)
    {
        // These limits are known in forehand
        model.CoolLANRALIN.Max = model.CctMaximumLanralin;
        // The LANRALIN limits are set for every version and come from the model itself, so Cool
        // and Warm share one range.
        model.WarmLANRALIN.Max = model.CctMaximumLanralin;
        model.CoolLANRALIN.Min = model.CctMinimumLanralin;
        model.WarmLANRALIN.Min = model.CctMinimumLanralin;
        // Only version-1 models get Tc ranges; other versions leave those limits as they were.
        if (model.FeatureVersion == 1)
        {
            // The values pass through ToString and ushort.TryParse. A value that does not parse as
            // 0 to 65535, such as a negative number, skips the whole block and leaves all eight
            // limits unchanged.
            if (ushort.TryParse(model.TcPhysicalWarmest.Value.ToString(), out ushort minVal)
                && ushort.TryParse(model.TcPhysicalCoolest.Value.ToString(), out ushort maxVal))
            {
                // Warmest becomes the lower bound and coolest the upper bound of all four Tc
                // fields. For example, TcPhysicalWarmest 250 and TcPhysicalCoolest 500 give each
                // field the range 250 to 500.
                model.PowerOnTc.Min = minVal;
                model.PowerOnTc.Max = maxVal;
                model.SystemFailureTc.Min = minVal;
                model.SystemFailureTc.Max = maxVal;
                model.TcCoolest.Min = minVal;
                model.TcCoolest.Max = maxVal;
                model.TcWarmest.Min = minVal;
                model.TcWarmest.Max = maxVal;
            }
        }
    }

    /// <summary>
    /// Sets the data in the view model for the different duty cycles.
    /// </summary>
    /// <param name="data">The duty cycles from the feature data</param>
    /// <param name="viewModel">The view model to set the duty cycles to.</param>
    private void SetDutyCyclesData(DataTable data, TunableWhiteViewModelData viewModel)
    {
        // Replaces rather than merges: earlier parameters are dropped, so a table with no rows
        // leaves an empty list.
        viewModel.DutyCycles.Parameters.Clear();
        foreach (DataRow row in data.Rows)
        {
            // Columns are read by position: column 0 unboxed as byte, column 1 as ushort. A table
            // from a file or from the script must use those types in that order. The flex tune
            // value is taken from the target model at construction.
            DutyCyclesParameter newParam = new DutyCyclesParameter((byte)row[0], (ushort)row[1], viewModel.FlexTuneProperties.Value);
            viewModel.DutyCycles.Parameters.Add(newParam);
        }
    }

#endregion
}
