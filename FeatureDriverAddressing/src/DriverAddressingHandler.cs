#region Using Directives

using FeatureDriverAddressing;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

#endregion Using Directives

/// <summary>
/// Checks if the loaded data is valid or not and writes valid
/// feature data in a FeatureData element which can then be serialized.
/// Also reads and writes the driver addressing values of a device.
/// </summary>
internal class DriverAddressingHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    /// <summary>
    /// Constructor for this class
    /// </summary>
    /// <param name="model">feature view model</param>
    public DriverAddressingHandler(DriverAddressingViewModel model) : base(model, FeatureSet.DriverAddressing)
    {

    }
    #endregion Constructor

    #region Properties

    /// <summary>
    /// Feature model as driver addressing data
    /// </summary>
    private DriverAddressingViewModelData Pm
    {
        // Throws InvalidCastException if the base model is not driver addressing data.
        get { return (DriverAddressingViewModelData)Model; }
    }

    /// <summary>
    /// Temporary feature model as driver addressing data
    /// </summary>
    private DriverAddressingViewModelData Pt
    {
        // The handler writes values read from the device here, not into Model.
        get { return (DriverAddressingViewModelData)TempModel; }
    }

    #endregion Properties

    #region Functions

    /// <summary>
    /// Checks if the current model is valid or not
    /// </summary>
    /// <returns>true if it is valid</returns>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Creates a FeatureData that can be serialized.
    /// If the data isn't valid the FeatureData is returned without items.
    /// </summary>
    /// <returns>
    /// FeatureData that can be serialized.
    /// </returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        //Create a new data container
        FeatureData featureData = new FeatureData(FeatureId,
                                                  Model.FeatureIdExtension,
                                                  Model.FeatureVersion);

        //Check if the data is valid
        if (!Model.IsValid)
        {
            // Add general Error message
            string errorText = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                                                      FeatureId);
            // No detail text is offered for an invalid model.
            string errorTextDetail = null;

            InvokeErrorMessage(errorText, errorTextDetail);
            // Returned with no items, so nothing from an invalid model is serialized.
            return featureData;
        }

        //Write the driver addressing data to the feature data
        if (allowSaving)
        {
            //////////////////////////////////////////////////////////////////////////
            //                      DmxAddress
            //////////////////////////////////////////////////////////////////////////
            DataTable addressDataTable = new DataTable(FeatureSet.DriverAddressing.DmxAddress);
            // The column types must match the casts in SetFeatureData: int for the address and
            // grouping values, Byte for the personality. A different type makes the unboxing casts
            // throw when loading.
            addressDataTable.Columns.Add(FeatureSet.DriverAddressing.DmxAddress, typeof(int));
            addressDataTable.Rows.Add(Pm.DmxAddress.Value);

            FeatureItemData addressItem = new FeatureItemData();
            addressItem.ItemName = FeatureSet.DriverAddressing.DmxAddress;
            addressItem.FeatureData = addressDataTable;

            featureData.ItemData.Add(addressItem.ItemName, addressItem);

            //////////////////////////////////////////////////////////////////////////
            //                      Personality
            //////////////////////////////////////////////////////////////////////////
            if (Pm.HasPersonality)
            {
                DataTable personalityDataTable = new DataTable(FeatureSet.DriverAddressing.Personality);
                personalityDataTable.Columns.Add(FeatureSet.DriverAddressing.Personality, typeof(Byte));
                personalityDataTable.Rows.Add(Pm.Personality.Value);

                FeatureItemData personality = new FeatureItemData();
                personality.ItemName = FeatureSet.DriverAddressing.Personality;
                personality.FeatureData = personalityDataTable;

                featureData.ItemData.Add(personality.ItemName, personality);
            }

            //////////////////////////////////////////////////////////////////////////
            //                      Grouping
            //////////////////////////////////////////////////////////////////////////

            DataTable groupingDataTable = new DataTable(FeatureSet.DriverAddressing.Grouping);
            // Both grouping values share one table and one row, so they load together from the
            // Grouping item.
            groupingDataTable.Columns.Add(FeatureSet.DriverAddressing.GroupSize, typeof(int));
            groupingDataTable.Columns.Add(FeatureSet.DriverAddressing.GroupAddress, typeof(int));
            groupingDataTable.Rows.Add(Pm.GroupSize.Value, Pm.GroupAddress.Value);

            FeatureItemData groupingItem = new FeatureItemData();
            groupingItem.ItemName = FeatureSet.DriverAddressing.Grouping;
            groupingItem.FeatureData = groupingDataTable;

            featureData.ItemData.Add(groupingItem.ItemName, groupingItem);
        }//if (allowSaving)

        return featureData;
    }

    /// <summary>
    /// Set the correct feature model values from the given FeatureData
    /// </summary>
    /// <param name="data">The source containing the feature model values as FeatureData</param>
    /// <param name="allowLoadingEnabled">Defines if it is allowed to load the enable/disable state</param>
    /// <param name="allowLoadingConfiguration">Defines if it is allowed to load the configuration dependency state</param>
    /// <returns>
    /// Returns a fully initialized view model
    /// </returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Values are loaded into a clone, so the live model stays untouched when loading fails
        // partway or returns null.
        DriverAddressingViewModelData tempModel = (DriverAddressingViewModelData)Model.Clone();

        int modelVersion = Model.FeatureVersion;
        IFeatureConversion featureConversion = new DriverAddressingConverter();


        // The data is converted in place to the model's version before any item is read. Later
        // reads rely on that version's item set.
        if (featureConversion.ConversionPossible(data, modelVersion))
        {
            //Convert the data from potentially older feature version to the current
            List<string> warnings = new List<string>();
            try
            {
                featureConversion.ConvertData(data, modelVersion, warnings);
            }
            catch (Exception)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid,
                                                            data.FeatureId), null);
                return null;
            }
        }//FeatureConversion
        else
        {
            //Conversion not possible
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return null;
        }//FeatureConversion

        // The address and grouping items are required in every version; the personality item is
        // optional.
        if (!data.ItemData.ContainsKey(FeatureSet.DriverAddressing.DmxAddress)
            || !data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Grouping))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // When configuration loading is off, the clone keeps the current model's values and is
        // only validated.
        if (allowLoadingConfiguration)
        {
            //////////////////////////////////////////////////////////////////////////
            //                      DmxAddress
            //////////////////////////////////////////////////////////////////////////
            FeatureItemData DmxAddressItemData = data.ItemData[FeatureSet.DriverAddressing.DmxAddress];
            // Throws if the stored column is not int or the table has no row; only a missing item
            // is checked beforehand.
            tempModel.DmxAddress.Value = (int)DmxAddressItemData.FeatureData.Rows[0][FeatureSet.DriverAddressing.DmxAddress];

            //////////////////////////////////////////////////////////////////////////
            //                      Personality
            //////////////////////////////////////////////////////////////////////////
            // Load the personality, if its available
            if (data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
            {
                FeatureItemData personalityData = data.ItemData[FeatureSet.DriverAddressing.Personality];
                tempModel.Personality.Value = (byte)personalityData.FeatureData.Rows[0][FeatureSet.DriverAddressing.Personality];
            }

            //////////////////////////////////////////////////////////////////////////
            //                      Grouping
            //////////////////////////////////////////////////////////////////////////
            FeatureItemData Grouping = data.ItemData[FeatureSet.DriverAddressing.Grouping];
            tempModel.GroupSize.Value = (int)Grouping.FeatureData.Rows[0][FeatureSet.DriverAddressing.GroupSize];
            tempModel.GroupAddress.Value = (int)Grouping.FeatureData.Rows[0][FeatureSet.DriverAddressing.GroupAddress];
        }

        // Validate runs whether or not values were loaded, so the returned model's validity state
        // is current.
        tempModel.Validate();
        return tempModel;
    }

    /// <summary>
    /// Reads the configuration from the device.
    /// </summary>
    public override void ReadConfiguration()
    {
        DriverAddressingScript addressingScript = (DriverAddressingScript)Script;

        // Each request is given its feature name, which is later passed back to
        // HandleFeatureDataReceived.
        ExecuteReadWriteFunction(() => addressingScript.RequestDmxAddress(ReadNode), FeatureSet.DriverAddressing.DmxAddress);

        // Only read the personality if the device has one
        if (Pm.HasPersonality)
        {
            ExecuteReadWriteFunction(() => addressingScript.RequestPersonality(ReadNode), FeatureSet.DriverAddressing.Personality);
        }

        // Grouping
        ExecuteReadWriteFunction(() => addressingScript.RequestGrouping(ReadNode), FeatureSet.DriverAddressing.Grouping);
    }

    /// <summary>
    /// Write all feature values to the device.
    /// </summary>
    public override void WriteConfiguration()
    {
        DriverAddressingScript addressingScript = (DriverAddressingScript)Script;

        // Values come from Model, not TempModel, so this writes what the user has edited.
        ExecuteReadWriteFunction(() => addressingScript.SetDmxAddress(Pm.DmxAddress.Value, WriteNode), FeatureSet.DriverAddressing.DmxAddress);

        // Only write the personality if the device has one
        if (Pm.HasPersonality)
        {
            ExecuteReadWriteFunction(() => addressingScript.SetPersonality(Pm.Personality.Value, WriteNode), FeatureSet.DriverAddressing.Personality);
        }

        // Grouping
        ExecuteReadWriteFunction(() => addressingScript.SetGrouping(Pm.GroupSize.Value, Pm.GroupAddress.Value, WriteNode), FeatureSet.DriverAddressing.Grouping);
    }

    /// <summary>
    /// Handles the received feature data.
    /// </summary>
    /// <param name="featureName">Name of the feature which was received as DataTable.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // A single received table may carry several columns, so each value is applied only when
        // its column is present. Grouping fills both group fields at once.
        DataTable DATA = Script.GetData(featureName);

        if (DATA.Columns.Contains(FeatureSet.DriverAddressing.DmxAddress))
        {
            // Received values go into the temporary model, so the live model is only changed by
            // whatever uses TempModel later.
            Pt.DmxAddress.Value = (int)DATA.Rows[0][FeatureSet.DriverAddressing.DmxAddress];
        }

        if (DATA.Columns.Contains(FeatureSet.DriverAddressing.Personality))
        {
            Pt.Personality.Value = (byte)DATA.Rows[0][FeatureSet.DriverAddressing.Personality];
        }

        if (DATA.Columns.Contains(FeatureSet.DriverAddressing.GroupSize))
        {
            Pt.GroupSize.Value = (int)DATA.Rows[0][FeatureSet.DriverAddressing.GroupSize];
        }

        if (DATA.Columns.Contains(FeatureSet.DriverAddressing.GroupAddress))
        {
            Pt.GroupAddress.Value = (int)DATA.Rows[0][FeatureSet.DriverAddressing.GroupAddress];
        }
    }

    #endregion Functions
}
