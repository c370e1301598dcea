/*
 * Moves tunable white settings between three forms: the feature view model, the one-table-per-item
 * FeatureData used for files, and byte payloads sent through a device script. GetFeatureData packs
 * each model value into its own named table. SetFeatureData converts a loaded FeatureData to the
 * model's version and reads the same names back into a clone of the model. ReadConfiguration
 * requests two item groups, and HandleFeatureDataReceived copies the returned script tables into
 * TempModel. WriteConfiguration packs the model into an 89-byte block and then writes the Tc
 * offset on its own. Both load paths rebuild the duty cycle list and reset the property limits
 * through shared helpers.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureTunableWhite;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Extends the generic feature data handler for the tunable white feature set and adds file save
/// and load through IFileDataHandler.
/// </summary>
class TunableWhiteDataHandler : FeatureGenerics.DataHandler.FeatureDataHandlerBase, IFileDataHandler
{
    #region Constants

    /// <summary>
    /// Number of duty cycle and Mirek pairs packed by WriteDutyCycles. It is the 21 in the
    /// ValuesLength sum, so the two constants must change together.
    /// </summary>
    private const int DutyCyclesCount = 21;
    /// <summary>
    /// Byte count of the device layout built in WriteDutyCycles: 1 (method) + 10 × 2 (cool/warm
    /// values) + 1 (light output) + 2 × 2 (LANRALIN) + 21 × 3 (duty cycle and Mirek) = 89. Change this
    /// whenever a field is added, removed or resized.
    /// </summary>
    private const int ValuesLength = 89;

    #endregion


    #region Constructors

    /// <summary>
    /// Binds the handler to FeatureSet.TunableWhite, and every item name used below comes from that
    /// set.
    /// </summary>
    public TunableWhiteDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.TunableWhite)
    {
    }

    #endregion


    #region IFileDataHandler Implementation


    public bool IsDataValidForSaving()
    {
        // Model and the ViewModel property are the same object, so this is the same validity test
        // GetFeatureData makes before packing.
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header carries id, extension and version. It is returned with no items when the
        // model is invalid or when allowSaving is false.
        FeatureData result = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);


        if (ViewModel.IsValid == false)
        {
            // The message gets FeatureId filled in, and details stays null, so only this formatted
            // text reaches InvokeErrorMessage.
            string errorMessage = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

            string details = null;

            // Notify the app that we have an error
            InvokeErrorMessage(errorMessage, details);
            return result;
        }

        if (allowSaving == true)
        {
            DataTable dataTable;
            FeatureItemData item;

            // Each scalar becomes a one-row table whose table name, column name and ItemData key
            // are all the same item name. SetFeatureData looks the item up by that key and reads
            // the column of that name, so renaming one side breaks loading.
            dataTable = new DataTable(FeatureSet.TunableWhite.ConfigurationMethod);
            // These column types fix what SetFeatureData can read back: its casts such as (byte)
            // and (UInt16) unbox, so the stored object must be exactly that type.
            dataTable.Columns.Add(FeatureSet.TunableWhite.ConfigurationMethod, typeof(byte));
            dataTable.Rows.Add(ViewModel.ConfigurationMethod.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.ConfigurationMethod, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.CoolX);
            dataTable.Columns.Add(FeatureSet.TunableWhite.CoolX, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.CoolX.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.CoolX, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.CoolY);
            dataTable.Columns.Add(FeatureSet.TunableWhite.CoolY, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.CoolY.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.CoolY, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.TcPhysicalCoolest);
            dataTable.Columns.Add(FeatureSet.TunableWhite.TcPhysicalCoolest, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.TcPhysicalCoolest.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.TcPhysicalCoolest, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.CoolRatedLm);
            dataTable.Columns.Add(FeatureSet.TunableWhite.CoolRatedLm, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.CoolRatedLm.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.CoolRatedLm, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.CoolRatedCurrent);
            dataTable.Columns.Add(FeatureSet.TunableWhite.CoolRatedCurrent, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.CoolRatedCurrent.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.CoolRatedCurrent, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.WarmX);
            dataTable.Columns.Add(FeatureSet.TunableWhite.WarmX, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.WarmX.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.WarmX, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.WarmY);
            dataTable.Columns.Add(FeatureSet.TunableWhite.WarmY, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.WarmY.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.WarmY, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.TcPhysicalWarmest);
            dataTable.Columns.Add(FeatureSet.TunableWhite.TcPhysicalWarmest, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.TcPhysicalWarmest.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.TcPhysicalWarmest, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.WarmRatedLm);
            dataTable.Columns.Add(FeatureSet.TunableWhite.WarmRatedLm, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.WarmRatedLm.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.WarmRatedLm, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.WarmRatedCurrent);
            dataTable.Columns.Add(FeatureSet.TunableWhite.WarmRatedCurrent, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.WarmRatedCurrent.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.WarmRatedCurrent, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            // LightOutputOverTc is a single byte, matching the one byte WriteDutyCycles packs for
            // it.
            dataTable = new DataTable(FeatureSet.TunableWhite.LightOutputOverTc);
            dataTable.Columns.Add(FeatureSet.TunableWhite.LightOutputOverTc, typeof(Byte));
            dataTable.Rows.Add(ViewModel.LightOutputOverTc.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.LightOutputOverTc, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.CoolLANRALIN);
            dataTable.Columns.Add(FeatureSet.TunableWhite.CoolLANRALIN, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.CoolLANRALIN.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.CoolLANRALIN, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            dataTable = new DataTable(FeatureSet.TunableWhite.WarmLANRALIN);
            dataTable.Columns.Add(FeatureSet.TunableWhite.WarmLANRALIN, typeof(UInt16));
            dataTable.Rows.Add(ViewModel.WarmLANRALIN.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.WarmLANRALIN, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            // The duty cycle table has no name and one row per parameter, with DutyCycle in column
            // 0 and Mirek in column 1. HandleDutyCyclesViewModel reads these by position, so the
            // column order matters.
            dataTable = new DataTable();
            dataTable.Columns.Add(FeatureSet.TunableWhite.DutyCycle, typeof(Byte));
            dataTable.Columns.Add(FeatureSet.TunableWhite.Mirek, typeof(UInt16));

            // The row count follows the current Parameters list rather than DutyCyclesCount.
            foreach (DutyCyclesParameter parameter in ViewModel.DutyCycles.Parameters)
            {
                var row = dataTable.NewRow();

                row[FeatureSet.TunableWhite.DutyCycle] = parameter.DutyCycle.Value;
                row[FeatureSet.TunableWhite.Mirek] = parameter.Mirek.Value;

                dataTable.Rows.Add(row);
            }

            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.DutyCycles, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            // TcOffset is stored as a signed Int16, unlike the UInt16 values above. It is also
            // sent to the device apart from the main block.
            dataTable = new DataTable(FeatureSet.TunableWhite.TcOffset);
            dataTable.Columns.Add(FeatureSet.TunableWhite.TcOffset, typeof(Int16));
            dataTable.Rows.Add(ViewModel.TcOffset.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.TcOffset, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);

            // FlexTuneProperties is stored as Int32, and SetFeatureData accepts files that lack
            // this item.
            dataTable = new DataTable(FeatureSet.TunableWhite.FlexTuneProperties);
            dataTable.Columns.Add(FeatureSet.TunableWhite.FlexTuneProperties, typeof(Int32));
            dataTable.Rows.Add(ViewModel.FlexTuneProperties.Value);
            item = new FeatureItemData() { ItemName = FeatureSet.TunableWhite.FlexTuneProperties, FeatureData = dataTable };
            result.ItemData.Add(item.ItemName, item);
        }

        return result;
    }

    /// <summary>
    /// Works on a clone, so the live model is untouched. It returns null if conversion fails. If
    /// allowLoadingConfiguration is false, no values are copied and a validated clone of the
    /// current model comes back.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {

        // Copy data

        TunableWhiteWithoutDALI209ViewModelData viewModel = ((TunableWhiteWithoutDALI209ViewModelData)(ViewModel.Clone()));


        // Conversion runs on data, aimed at the model's FeatureVersion, before any table is read.
        // On failure the error has already been reported, so null is returned without another
        // message.
        if (ConvertFeatureData(data, Model.FeatureVersion) == false)
        {

            return null;

        }


        if (allowLoadingConfiguration == true)
        {

            // Suspend Events

            viewModel.SuspendEvents();

            // Receive all parameters

            System.Data.DataTable configurationMethod = data.ItemData[FeatureSet.TunableWhite.ConfigurationMethod].FeatureData;
            // Required items are not checked before access and are read from Rows[0], so each must
            // be present with at least one row. Only FlexTuneProperties is tested with
            // ContainsKey.
            viewModel.ConfigurationMethod.Value = (byte)configurationMethod.Rows[0][FeatureSet.TunableWhite.ConfigurationMethod];

            System.Data.DataTable coolX = data.ItemData[FeatureSet.TunableWhite.CoolX].FeatureData;
            viewModel.CoolX.Value = (UInt16)coolX.Rows[0][FeatureSet.TunableWhite.CoolX];

            System.Data.DataTable coolY = data.ItemData[FeatureSet.TunableWhite.CoolY].FeatureData;
            viewModel.CoolY.Value = (UInt16)coolY.Rows[0][FeatureSet.TunableWhite.CoolY];

            System.Data.DataTable tcPhysicalCoolest = data.ItemData[FeatureSet.TunableWhite.TcPhysicalCoolest].FeatureData;
            viewModel.TcPhysicalCoolest.Value = (UInt16)tcPhysicalCoolest.Rows[0][FeatureSet.TunableWhite.TcPhysicalCoolest];

            System.Data.DataTable coolRatedLm = data.ItemData[FeatureSet.TunableWhite.CoolRatedLm].FeatureData;
            viewModel.CoolRatedLm.Value = (UInt16)coolRatedLm.Rows[0][FeatureSet.TunableWhite.CoolRatedLm];

            System.Data.DataTable coolRatedCurrent = data.ItemData[FeatureSet.TunableWhite.CoolRatedCurrent].FeatureData;
            viewModel.CoolRatedCurrent.Value = (UInt16)coolRatedCurrent.Rows[0][FeatureSet.TunableWhite.CoolRatedCurrent];

            System.Data.DataTable warmX = data.ItemData[FeatureSet.TunableWhite.WarmX].FeatureData;
            viewModel.WarmX.Value = (UInt16)warmX.Rows[0][FeatureSet.TunableWhite.WarmX];

            System.Data.DataTable warmY = data.ItemData[FeatureSet.TunableWhite.WarmY].FeatureData;
            viewModel.WarmY.Value = (UInt16)warmY.Rows[0][FeatureSet.TunableWhite.WarmY];

            System.Data.DataTable tcPhysicalWarmest = data.ItemData[FeatureSet.TunableWhite.TcPhysicalWarmest].FeatureData;
            viewModel.TcPhysicalWarmest.Value = (UInt16)tcPhysicalWarmest.Rows[0][FeatureSet.TunableWhite.TcPhysicalWarmest];

            System.Data.DataTable warmRatedLm = data.ItemData[FeatureSet.TunableWhite.WarmRatedLm].FeatureData;
            viewModel.WarmRatedLm.Value = (UInt16)warmRatedLm.Rows[0][FeatureSet.TunableWhite.WarmRatedLm];

            System.Data.DataTable warmRatedCurrent = data.ItemData[FeatureSet.TunableWhite.WarmRatedCurrent].FeatureData;
            viewModel.WarmRatedCurrent.Value = (UInt16)warmRatedCurrent.Rows[0][FeatureSet.TunableWhite.WarmRatedCurrent];

            System.Data.DataTable lightOutputOverTc = data.ItemData[FeatureSet.TunableWhite.LightOutputOverTc].FeatureData;
            viewModel.LightOutputOverTc.Value = (byte)lightOutputOverTc.Rows[0][FeatureSet.TunableWhite.LightOutputOverTc];

            System.Data.DataTable coolLANRALIN = data.ItemData[FeatureSet.TunableWhite.CoolLANRALIN].FeatureData;
            viewModel.CoolLANRALIN.Value = (UInt16)coolLANRALIN.Rows[0][FeatureSet.TunableWhite.CoolLANRALIN];

            System.Data.DataTable warmLANRALIN = data.ItemData[FeatureSet.TunableWhite.WarmLANRALIN].FeatureData;
            viewModel.WarmLANRALIN.Value = (UInt16)warmLANRALIN.Rows[0][FeatureSet.TunableWhite.WarmLANRALIN];


            // Files without FlexTuneProperties load with 0. This step must come before
            // HandleDutyCyclesViewModel, because each DutyCyclesParameter is built with the
            // model's FlexTuneProperties value.
            if (data.ItemData.ContainsKey(FeatureSet.TunableWhite.FlexTuneProperties))
            {

                System.Data.DataTable flexTuneProperties = data.ItemData[FeatureSet.TunableWhite.FlexTuneProperties].FeatureData;
                viewModel.FlexTuneProperties.Value = (int)flexTuneProperties.Rows[0][FeatureSet.TunableWhite.FlexTuneProperties];

            }

            else
                viewModel.FlexTuneProperties.Value = 0;


            // The loaded rows replace the clone's parameter list entirely rather than merging with
            // it.
            System.Data.DataTable dutyCycles = data.ItemData[FeatureSet.TunableWhite.DutyCycles].FeatureData;
            HandleDutyCyclesViewModel(dutyCycles, viewModel);

            System.Data.DataTable tcOffset = data.ItemData[FeatureSet.TunableWhite.TcOffset].FeatureData;
            viewModel.TcOffset.Value = (Int16)tcOffset.Rows[0][FeatureSet.TunableWhite.TcOffset];

            // The limits are set only after the Tc and LANRALIN values are loaded, because the version
            // 1 Tc limits are derived from them.
            HandleMinMaxForProperties(viewModel);

            // Events stay suspended from the first value through the limit update, so they resume
            // only once all values and their limits are in place.
            viewModel.ResumeEvents();

        }


        // Validate Feature to ensure all the properties are valid after handling of unsupported values

        viewModel.Validate();


        // The clone has been validated on both paths, including when configuration loading was
        // skipped.
        return viewModel;
    }


    #endregion



    #region Script

    #region After Connection


    /// <summary>
    /// Issues two reads, each tagged with an item name. Those names are the ones
    /// HandleFeatureDataReceived branches on when it copies script data into TempModel.
    /// FlexTuneProperties, also handled there, is not requested here.
    /// </summary>
    public override void ReadConfiguration()
    {

        // The cast throws if Script is not a TunableWhiteScript.
        TunableWhiteScript script = (TunableWhiteScript)Script;


        // TunableWhites

        ExecuteReadWriteFunction(() => script.UpdateNode(ReadNode), FeatureSet.TunableWhite.Values);


        // TC Offset

        ExecuteReadWriteFunction(() => script.ResetTcOffset(ReadNode), FeatureSet.TunableWhite.TcOffsetValues);


    }


    #endregion



    #region Send

    /// <summary>
    /// Two writes in sequence: the packed value block under the Values name, then the Tc offset
    /// under TcOffsetValues. These match the two groups ReadConfiguration reads. FlexTuneProperties
    /// is not written by either.
    /// </summary>
    public override void WriteConfiguration()
    {

        WriteDutyCycles();
        WriteTcOffsetValue();
    }

    #endregion

    #region Receive

    /// <summary>
    /// Handle Data received for the FeatureItem List
    /// </summary>
    /// <param name="featureName">Item name the data is for</param>
    public override void HandleFeatureDataReceived(string featureName)
    {

        // Received values go into TempModel, not Model. The three branches are independent ifs, so
        // a name that matches none of them leaves TempModel unchanged.
        if (featureName == FeatureSet.TunableWhite.Values)
        {

            // TunableWhites


            // Parameters

            System.Data.DataTable configurationMethod = Script.GetData(FeatureSet.TunableWhite.ConfigurationMethod);
            // Each Script.GetData table read here must have at least one row, because Rows[0] is
            // indexed without a count check.
            TempModel.ConfigurationMethod.Value = (byte)configurationMethod.Rows[0][FeatureSet.TunableWhite.ConfigurationMethod];

            System.Data.DataTable coolX = Script.GetData(FeatureSet.TunableWhite.CoolX);
            TempModel.CoolX.Value = (UInt16)coolX.Rows[0][FeatureSet.TunableWhite.CoolX];

            System.Data.DataTable coolY = Script.GetData(FeatureSet.TunableWhite.CoolY);
            TempModel.CoolY.Value = (UInt16)coolY.Rows[0][FeatureSet.TunableWhite.CoolY];

            System.Data.DataTable tcPhysicalCoolest = Script.GetData(FeatureSet.TunableWhite.TcPhysicalCoolest);
            TempModel.TcPhysicalCoolest.Value = (UInt16)tcPhysicalCoolest.Rows[0][FeatureSet.TunableWhite.TcPhysicalCoolest];

            System.Data.DataTable coolRatedLm = Script.GetData(FeatureSet.TunableWhite.CoolRatedLm);
            TempModel.CoolRatedLm.Value = (UInt16)coolRatedLm.Rows[0][FeatureSet.TunableWhite.CoolRatedLm];

            System.Data.DataTable coolRatedCurrent = Script.GetData(FeatureSet.TunableWhite.CoolRatedCurrent);
            TempModel.CoolRatedCurrent.Value = (UInt16)coolRatedCurrent.Rows[0][FeatureSet.TunableWhite.CoolRatedCurrent];

            System.Data.DataTable warmX = Script.GetData(FeatureSet.TunableWhite.WarmX);
            TempModel.WarmX.Value = (UInt16)warmX.Rows[0][FeatureSet.TunableWhite.WarmX];

            System.Data.DataTable warmY = Script.GetData(FeatureSet.TunableWhite.WarmY);
            TempModel.WarmY.Value = (UInt16)warmY.Rows[0][FeatureSet.TunableWhite.WarmY];

            System.Data.DataTable tcPhysicalWarmest = Script.GetData(FeatureSet.TunableWhite.TcPhysicalWarmest);
            TempModel.TcPhysicalWarmest.Value = (UInt16)tcPhysicalWarmest.Rows[0][FeatureSet.TunableWhite.TcPhysicalWarmest];

            System.Data.DataTable warmRatedLm = Script.GetData(FeatureSet.TunableWhite.WarmRatedLm);
            TempModel.WarmRatedLm.Value = (UInt16)warmRatedLm.Rows[0][FeatureSet.TunableWhite.WarmRatedLm];

            System.Data.DataTable warmRatedCurrent = Script.GetData(FeatureSet.TunableWhite.WarmRatedCurrent);
            TempModel.WarmRatedCurrent.Value = (UInt16)warmRatedCurrent.Rows[0][FeatureSet.TunableWhite.WarmRatedCurrent];

            System.Data.DataTable lightOutputOverTc = Script.GetData(FeatureSet.TunableWhite.LightOutputOverTc);
            TempModel.LightOutputOverTc.Value = (byte)lightOutputOverTc.Rows[0][FeatureSet.TunableWhite.LightOutputOverTc];

            System.Data.DataTable coolLANRALIN = Script.GetData(FeatureSet.TunableWhite.CoolLANRALIN);
            TempModel.CoolLANRALIN.Value = (UInt16)coolLANRALIN.Rows[0][FeatureSet.TunableWhite.CoolLANRALIN];

            System.Data.DataTable warmLANRALIN = Script.GetData(FeatureSet.TunableWhite.WarmLANRALIN);
            TempModel.WarmLANRALIN.Value = (UInt16)warmLANRALIN.Rows[0][FeatureSet.TunableWhite.WarmLANRALIN];


            // Duty cycles are rebuilt with TempModel's current FlexTuneProperties, because this
            // branch does not read that item.
            System.Data.DataTable dutyCycles = Script.GetData(FeatureSet.TunableWhite.DutyCycles);
            HandleDutyCyclesViewModel(dutyCycles, TempModel);

            // This is the same limit step as the file load path, here applied to TempModel after
            // its Tc and LANRALIN values are filled.
            HandleMinMaxForProperties(TempModel);

        }


        if (featureName == FeatureSet.TunableWhite.TcOffsetValues)
        {

            // TC Offset

            System.Data.DataTable data = Script.GetData(FeatureSet.TunableWhite.TcOffset);
            // Field<Int16> unboxes like the casts above, so the script table must hold a signed
            // Int16 here.
            TempModel.TcOffset.Value = data.Rows[0].Field<Int16>(FeatureSet.TunableWhite.TcOffset);

        }


        if (featureName == FeatureSet.TunableWhite.FlexTuneProperties)
        {

            // FlexTune Properties

            System.Data.DataTable flexTuneProperties = Script.GetData(FeatureSet.TunableWhite.FlexTuneProperties);

            // An empty table leaves both FlexTuneProperties and the duty cycle list as they were.
            if (flexTuneProperties.Rows.Count > 0)
            {

                TempModel.FlexTuneProperties.Value = flexTuneProperties.Rows[0].Field<int>(FeatureSet.TunableWhite.FlexTuneProperties);

                // The duty cycle list is rebuilt after the new value is stored, because each
                // parameter takes FlexTuneProperties when it is constructed. Without this step,
                // the parameters would keep the value they were built with.
                System.Data.DataTable dutyCycles = Script.GetData(FeatureSet.TunableWhite.DutyCycles);
                HandleDutyCyclesViewModel(dutyCycles, TempModel);

            }

        }

    }

    #endregion

    #endregion



    #region Properties

    /// <summary>
    /// Returns Model cast to the concrete view model type, and the cast throws if Model is another
    /// type. Every value this class saves, loads or writes passes through this property or
    /// TempModel.
    /// </summary>
    TunableWhiteWithoutDALI209ViewModelData ViewModel
    {
        get
        {
            return (TunableWhiteWithoutDALI209ViewModelData)(Model);
        }
    }

    /// <summary>
    /// Hides the base TempModel with the concrete type. HandleFeatureDataReceived writes received
    /// values here rather than into Model.
    /// </summary>
    TunableWhiteWithoutDALI209ViewModelData TempModel
    {
        get
        {
            return (TunableWhiteWithoutDALI209ViewModelData)(base.TempModel);
        }
    }

    #endregion



    #region Helper Functions

    // Checks whether the loaded data can be converted to the target version and converts it
    private bool ConvertFeatureData(FeatureData data, int targetVersion)
    {

        // A new converter is made on each call, so no conversion state carries over between loads.
        IFeatureConversion converter = new FeatureDataConverter();


        // ConversionPossible decides first. The checks below then reject conversion in either
        // direction between version 2 and versions 1 or lower, even when the converter would
        // accept it.
        if (converter.ConversionPossible(data, targetVersion) == true)
        {

            List<string> loadWarningMessages = new List<string>();


            try
            {

                // Example: a version 1 or version 0 file loaded into a version 2 model stops here
                // with Invalid_Feature_Data_Loaded. A version 2 file loaded into a version 2 model
                // passes both checks.
                if (data.FeatureVersion <= 1 && targetVersion == 2)
                {

                    InvokeErrorMessage(String.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);

                    return false;

                }


                if (data.FeatureVersion == 2 && targetVersion <= 1)
                {

                    InvokeErrorMessage(String.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);

                    return false;

                }


                // Warnings are collected into loadWarningMessages. Only a thrown exception makes
                // the load fail.
                converter.ConvertData(data, targetVersion, loadWarningMessages);


                return true;

            }

            catch (Exception)
            {

                // Any exception inside the try becomes this report and a false result, which makes
                // SetFeatureData return null.
                InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);

                return false;

            }

        }

        else
        {

            // The message names this handler's FeatureId together with the version found in the
            // loaded data.
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);

            return false;

        }
    }

    /// <summary>
    /// Packed layout: configuration method at byte 0, ten UInt16 values at bytes 1 to 20, light
    /// output at byte 21, and cool and warm LANRALIN at bytes 22 to 25. Then come 21 triples
    /// starting at byte 26, each a duty cycle byte followed by a big endian Mirek, so index ends at
    /// 26 + 63 = 89.
    /// </summary>
    private void WriteDutyCycles()
    {
        TunableWhiteScript script = (TunableWhiteScript)Script;

        byte[] values = new byte[ValuesLength];
        int index = 0;

        // The index advances by one after a single byte and by two through SetUInt16, so the order
        // of these calls is the wire order.
        values[index++] = ViewModel.ConfigurationMethod.Value;

        index = SetUInt16(values, index, ViewModel.CoolX.Value);
        index = SetUInt16(values, index, ViewModel.CoolY.Value);
        index = SetUInt16(values, index, (ushort)(ViewModel.TcPhysicalCoolest.Value));
        index = SetUInt16(values, index, (ushort)(ViewModel.CoolRatedLm.Value));
        index = SetUInt16(values, index, (ushort)(ViewModel.CoolRatedCurrent.Value));
        index = SetUInt16(values, index, ViewModel.WarmX.Value);
        index = SetUInt16(values, index, ViewModel.WarmY.Value);
        index = SetUInt16(values, index, (ushort)(ViewModel.TcPhysicalWarmest.Value));
        index = SetUInt16(values, index, (ushort)(ViewModel.WarmRatedLm.Value));
        index = SetUInt16(values, index, (ushort)(ViewModel.WarmRatedCurrent.Value));

        values[index++] = ViewModel.LightOutputOverTc.Value;

        index = SetUInt16(values, index, ViewModel.CoolLANRALIN.Value);
        index = SetUInt16(values, index, ViewModel.WarmLANRALIN.Value);

        // Duty cycle followed by its Mirek for each parameter
        for (int i = 0; i < DutyCyclesCount; i++)
        {
            // The loop reads parameters 0 to 20 by index, so the list must hold at least 21
            // entries. Entries beyond the 21st are not written.
            values[index++] = ViewModel.DutyCycles.Parameters[i].DutyCycle.Value;
            index = SetUInt16(values, index, ViewModel.DutyCycles.Parameters[i].Mirek.Value);
        }

        // The whole block goes out in one SetValues call under the Values name, the same name
        // ReadConfiguration uses to read it back.
        ExecuteReadWriteFunction(() => script.SetValues(values, WriteNode), FeatureSet.TunableWhite.Values);
    }

    // Writes the value big endian at the given index and returns the next index
    private static int SetUInt16(byte[] values, int index, ushort value)
    {
        // Only the first two bytes of the conversion are copied. Example: index 22 with value
        // 0x0102 puts 0x01 at byte 22 and 0x02 at byte 23, and the call returns 24.
        byte[] bytes = Conversion.ToBigEndianByteArray(value);

        values[index] = bytes[0];
        values[index + 1] = bytes[1];

        return index + 2;
    }

    private void WriteTcOffsetValue()
    {

        byte[] values;

        // The Tc offset is sent on its own as the bytes ToBigEndianByteArray returns for the
        // offset value, not inside the 89-byte block.
        values = Conversion.ToBigEndianByteArray(ViewModel.TcOffset.Value);

        TunableWhiteScript script = (TunableWhiteScript)Script;


        // Write TC Offset

        ExecuteReadWriteFunction(() => script.SetTcOffsetValues(values, WriteNode), FeatureSet.TunableWhite.TcOffsetValues);

    }

    // Sets the Min and Max of the LANRALIN values and, for version 1, the Tc limits derived from the physical Tc values
    private void HandleMinMaxForProperties(TunableWhiteWithoutDALI209ViewModelData model)
    {

        // Set default Min and Max

        model.CoolLANRALIN.Max = model.CctMaximumLanralin;

        // Update Max for Warm Lanralin
        model.WarmLANRALIN.Max = model.CctMaximumLanralin;

        // The LANRALIN limits are set on every load or receive, so they always follow the model's
        // current CctMinimumLanralin and CctMaximumLanralin.
        model.CoolLANRALIN.Min = model.CctMinimumLanralin;

        // The LANRALIN limits are set for every feature version. Everything after the version
        // check applies only to version 1.
        model.WarmLANRALIN.Min = model.CctMinimumLanralin;


        // Only version 1 derives the Tc limits from the physical Tc values. Other versions stop
        // after the LANRALIN limits.
        if (model.FeatureVersion != 1)
            return;


        // Version 1 only: the physical warmest value becomes each Tc Min, and the physical coolest
        // value becomes each Max.
        int tcPhysicalBuffer = model.TcPhysicalWarmest.Value;
        UInt16 tcPhysicalUShort;

        // The round trip through a string works as a range check: TryParse succeeds only for 0 to
        // 65535. For example, -5 or 70000 returns early and leaves every Tc limit as it was.
        if (UInt16.TryParse(tcPhysicalBuffer.ToString(), out tcPhysicalUShort) == false)
            return;


        tcPhysicalBuffer = model.TcPhysicalCoolest.Value;

        UInt16 tcPhysicalUShort2;

        // Both values are checked before any limit is written. If only the coolest value is out of
        // range, none of the four Tc properties change.
        if (UInt16.TryParse(tcPhysicalBuffer.ToString(), out tcPhysicalUShort2) == false)
            return;


        // The Tc limits are taken from the physical warmest and coolest Tc

        model.PowerOnTc.Min = tcPhysicalUShort;
        // PowerOnTc, SystemFailureTc, TcCoolest and TcWarmest all receive the same range.
        model.PowerOnTc.Max = tcPhysicalUShort2;

        model.SystemFailureTc.Min = tcPhysicalUShort;
        model.SystemFailureTc.Max = tcPhysicalUShort2;

        model.TcCoolest.Min = tcPhysicalUShort;
        model.TcCoolest.Max = tcPhysicalUShort2;

        model.TcWarmest.Min = tcPhysicalUShort;
        model.TcWarmest.Max = tcPhysicalUShort2;
    }

    // Duty cycles are held in a table with one row per DutyCycle / Mirek pair

    private void HandleDutyCyclesViewModel(System.Data.DataTable data, TunableWhiteWithoutDALI209ViewModelData viewModel)
    {
        // Remove all parameters in the viewModel
        viewModel.DutyCycles.Parameters.Clear();
        // Add new parameters based on Data
        foreach (System.Data.DataRow row in data.Rows)
        {
            // Columns are read by position: column 0 must hold a byte and column 1 a ushort, as
            // GetFeatureData writes them. Each parameter also takes the model's
            // FlexTuneProperties, so that value must be set before this call.
            DutyCyclesParameter parameter = new DutyCyclesParameter((byte)row[0], (ushort)row[1], viewModel.FlexTuneProperties.Value);
            // Afterwards the list has exactly one parameter per row, in row order, and an empty
            // table leaves it empty.
            viewModel.DutyCycles.Parameters.Add(parameter);
        }
    }
    #endregion
}
