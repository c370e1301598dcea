using AlveRia;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;

/// <summary>
/// The CALVETO specific Data handler class inherits the FeatureDataHandlerBase class. It implements the
/// CALVETO specific methods which are relevant for menu operations like Open, Save, Save As, etc.
/// </summary>
internal class CalvetoDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Constructor for derived class CalvetoDataHandler.
    /// </para>
    /// </summary>
    /// <param name="viewModel">
    /// <para>
    /// <b>viewModel</b> of type CALVETOViewModel.
    /// The reference to CALVETOViewModel object which is passed when the object of CalvetoDataHandler class is created.
    /// </para>
    /// </param>

    public CalvetoDataHandler(CALVETOViewModel viewModel)
        : base(viewModel, FeatureSet.Calveto)
    {

    }
    #endregion

    #region Property
    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Private property to give access to the CALVETO model.
    /// </para>
    /// </summary>
    private CALVETOViewModelData ViewModelData
    {
        get
        {
            return (CALVETOViewModelData)Model;
        }
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Private property to give access to the CALVETO Temporary model that arises when communicating with connected
    /// device.
    /// </para>
    /// </summary>
    private CALVETOViewModelData ViewModelTempData
    {
        get
        {
            return (CALVETOViewModelData)TempModel;
        }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Method which is called from Open OR Save OR Save As Methods. Its implementation decides whether to
    /// Save the data or not.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, we check whether the data for the CALVETO is valid; invalid data is not saved.
    /// </para>
    /// </summary>
    /// <returns>A boolean value whether the data be saved or not.</returns>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Method to get the CALVETO data model in the form of a data table.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, if the data is not erroneous, the data table is created with the name CALVETO to hold the data.
    /// The int value for the CALVETO is then stored in this data table. At the end, the name of the CALVETO data table is
    /// again given as a key and the data table is given as the value in the feature item data dictionary.
    /// </para>
    /// </summary>
    /// <param name="allowSaving">
    /// <para>
    /// <b>allowSaving</b> of type boolean.<br />
    /// Flag to allow saving of the data model. If the data is not allowed to be saved for some reason,
    /// this flag is set to false.
    /// </para>
    /// </param>
    /// <returns>An object of type FeatureData which contains the data for the given CALVETO feature.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureItemData featureItemData;
        // The feature data is created before any check, so every path returns a non-null object;
        // on invalid data it carries no items.
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // The validity check comes before allowSaving, so invalid data raises the error even when
        // saving is not allowed.
        if (ViewModelData.IsValid)
        {
            if (allowSaving)
            {
                // The table name, the column name and the item key are all FeatureSet.Calveto.Value;
                // SetFeatureData looks the value up by this same key and column, so the three must
                // stay the same.
                DataTable dataTable = new DataTable(FeatureSet.Calveto.Value);
                dataTable.Columns.Add(FeatureSet.Calveto.Value, typeof(int));
                // Exactly one row is written; SetFeatureData reads only row 0, so extra rows would
                // be ignored on load.
                dataTable.Rows.Add(ViewModelData.CALVETOValue.Value);
                featureItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.Calveto.Value,
                    FeatureData = dataTable
                };
                featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
            }
        }
        else
        {
            string errorMessage = CALVETOStrings.DataHandler_Error_WhenGettingFeatureData;

            InvokeErrorMessage(errorMessage, null); //Show the error message from here as it can't be done from View.
            // The caller gets an empty FeatureData rather than null, so it can still proceed
            // without a null check.
            return featureData;
        }
        return featureData;
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Implementation for the method which set the feature data model into the UI elements.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, firstly, we check whether the data that is being passed to the method exists in the data
    /// table as per the name of the feature or not. If the data is valid we store the data in a cloned view model.
    /// In the next step, if the allow configuration flag is set, we check if the CALVETO feature exists in the data.
    /// If it does, we store the data in the cloned view model as though we are storing a read data. We then
    /// validate the cloned view model and return it.
    /// </para>
    /// </summary>
    /// <param name="data">
    /// <para>
    /// <b>data</b> of type FeatureData.<br />
    /// Data which can be loaded in the model to the UI elements.
    /// </para>
    /// </param>
    /// <param name="allowLoadingEnabled">
    /// <para>
    /// <b>allowLoadingEnabled</b> of type boolean.<br />
    /// Flag to set whether loading should be allowed for the given feature or not.
    /// </para>
    /// </param>
    /// <param name="allowLoadingConfiguration">
    /// <para>
    /// <b>allowLoadingConfiguration</b> of type boolean.<br />
    /// Flag to set whether loading of data should be done for configuration or not.
    /// </para>
    /// </param>
    /// <returns>An object of the type FeatureViewModel with the loaded values from the given data.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (data.ItemData.ContainsKey(FeatureSet.Calveto.Value))
        {
            // Loading works on a clone, so the live model stays unchanged until the caller takes
            // the returned view model.
            CALVETOViewModelData calveto = (CALVETOViewModelData)ViewModelData.Clone();
            if (allowLoadingConfiguration)
            {
                if (data.ItemData.ContainsKey(FeatureSet.Calveto.Value))
                {
                    FeatureItemData item = data.ItemData[FeatureSet.Calveto.Value];
                    // The unboxing cast throws if the cell holds DBNull or a type other than int,
                    // and Rows[0] throws when the table is empty.
                    calveto.CALVETOValue.Value = (int)item.FeatureData.Rows[0][FeatureSet.Calveto.Value];
                }
            }
            // Validation runs even when configuration loading is off, so the clone of the current
            // values is still returned with a fresh validity state.
            calveto.Validate();
            return calveto;
        }
        else
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                                           FeatureId);

            InvokeErrorMessage(errorMessage, null); //Show the error message from here as it can't be done from View.
            // Unlike GetFeatureData, this path returns null, so callers must check the result
            // before using it.
            return null; //If the data is wrongly loaded, just return the null.
        }
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Implementation for the method to read the feature data from the connected device.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, we prepare an action which calls the Script's QueueRead method to start the reading of
    /// feature data from the connected device and then call the ExecuteReadWriteFunction with the action as the
    /// passed argument. Nothing is done if the script is not an CALVETO script.
    /// </para>
    /// </summary>
    public override void ReadConfiguration()
    {
        // If Script is not an CalvetoScriptBase, nothing is queued and no error is raised.
        CalvetoScriptBase CALVETOScript = Script as CalvetoScriptBase;

        if (CALVETOScript != null)
        {
            ExecuteReadWriteFunction(delegate
            {
                CALVETOScript.QueueRead(ReadNode);

            }, FeatureSet.Calveto.Value);
        }
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Implementation for the method to write the feature data on the connected device.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, we prepare an action which calls the Script's QueueWrite method to start the writing of
    /// feature data on the connected device and then call the ExecuteReadWriteFunction with the action as the passed
    /// argument. Nothing is done if the script is not an CALVETO script.
    /// </para>
    /// </summary>
    public override void WriteConfiguration()
    {
        CalvetoScriptBase script = Script as CalvetoScriptBase;

        if (script != null)
        {
            ExecuteReadWriteFunction(delegate
            {
                // The value is read inside the delegate, so it is whatever the model holds when
                // the action runs; a negative value makes QueueWrite throw.
                script.QueueWrite(ViewModelData.CALVETOValue.Value, WriteNode);

            }, FeatureSet.Calveto.Value);
        }
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Implementation of this method. It is called when the feature data arrives from the connected device so that
    /// the received data, stored in the data table attached to the name, can be taken into the view model.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, if the name of the feature is CALVETO and the CALVETO value has not been set from the UI, we
    /// fetch the data attached to this name. We then get the int32 value from this data table and store it in the
    /// temporary view model.
    /// </para>
    /// </summary>
    /// <param name="featureName">Name of the feature whose data has been received.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable dataTable;
        if (featureName == FeatureSet.Calveto.Value)
        {
            // When the last action was a write, the received table is not copied, so the value
            // entered for writing is not overwritten by the echo.
            if (!ViewModelTempData.IsCALVETOWrite)
            {
                // Rows[0] assumes the script has added at least one row; an empty table throws
                // here.
                dataTable = Script.GetData(featureName);
                ViewModelTempData.CALVETOValue.Value =
                    dataTable.Rows[0].Field<int>(FeatureSet.Calveto.Value);
            }
        }
    }

    #endregion
}

namespace AlveRia
{
    #region Class-CALVETOParameters
    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// This static class contains the constant name of the parameter used for CALVETO values in the CALVETO feature.
    /// </para>
    /// </summary>
    public static class CALVETOParameters
    {
        /// <summary>
        /// <para>
        /// <b>Description:</b><br />
        /// Static constant for the name of the CALVETO value parameter.
        /// </para>
        /// </summary>
        public static string CALVETOValue
        {
            get
            {
                // This name is a key shared with other code, so changing the text breaks any
                // lookup that uses it.
                return "CALVETOValue";
            }
        }
    }
    #endregion
}
