/*
 * Moves two boolean settings, override and switching, between the feature view model, a
 * FeatureData container keyed by item name and the device script. SetFeatureData checks that both
 * items are present, copies row 0 of each table into a clone of the current model and returns the
 * validated clone, leaving the live model untouched. GetFeatureData does the reverse and builds
 * one single-row table per setting. ReadConfiguration and WriteConfiguration queue script work
 * under the Values name. When the Values callback arrives, HandleFeatureDataReceived copies the
 * script's tables into the temporary model.
 */
using System.Data;
using Utility;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureDloDls;

internal class DloDlsDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	private DloDlsViewModelData __ViewModel
    {
        get { return (DloDlsViewModelData)Model; }
    }

    private DloDlsViewModelData __TempViewModel
    {
        get { return (DloDlsViewModelData)TempModel; }
    }

	public DloDlsDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.DloDls)
    {
	}

    #region Public API

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
		// Only the presence of both item keys is checked here; row 0 and its type are read below
		// without further checks.
		bool valid = __IsDataValid(data);

		if (!valid)
		{
			InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                                             FeatureId),
                               null);
			return null;
		}

		// The values are applied to a clone so the caller gets a separate model; when
		// allowLoadingConfiguration is false the clone is only a validated copy of the current
		// state.
		DloDlsViewModelData temp = (DloDlsViewModelData)__ViewModel.Clone();
		if (allowLoadingConfiguration)
		{
			// Suspending events keeps change notifications from firing between the two
			// assignments; ResumeEvents must follow once both values are set.
			temp.SuspendEvents();

			var _override = data.ItemData[FeatureSet.DloDls.Override];
			temp.Override.Value = (bool)_override.FeatureData.Rows[0][FeatureSet.DloDls.Override];
			var switching = data.ItemData[FeatureSet.DloDls.Switching];
			temp.Switching.Value = (bool)switching.FeatureData.Rows[0][FeatureSet.DloDls.Switching];

			temp.ResumeEvents();
		}

		// Validate runs in both branches, so IsValid on the returned clone reflects its final
		// values.
		temp.Validate();

		return temp;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData fd = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

		// An invalid model still yields a FeatureData with id, extension and version, but with no
		// items, after the error is reported.
		if (!__ViewModel.IsValid)
        {
			InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId),
                                null);
			return fd;
		}

		// When allowSaving is false the result likewise carries only the header fields and no
		// items.
		if (allowSaving)
		{
			DataTable _override = new DataTable(FeatureSet.DloDls.Override);

			DataTable values = new DataTable(FeatureSet.DloDls.Switching);

			FeatureItemData overrideData = new FeatureItemData()
			{
				ItemName = FeatureSet.DloDls.Override,
				FeatureData = _override
			};

			FeatureItemData valuesData = new FeatureItemData()
			{
				ItemName = FeatureSet.DloDls.Switching,
				FeatureData = values
			};

			// Each table gets one bool column named after its item and exactly one row, which is
			// the layout SetFeatureData reads back through Rows[0].
			_override.Columns.Add(FeatureSet.DloDls.Override, typeof(bool));
			_override.Rows.Add(__ViewModel.Override.Value);

			values.Columns.Add(FeatureSet.DloDls.Switching, typeof(bool));
			values.Rows.Add(__ViewModel.Switching.Value);

			fd.ItemData.Add(overrideData.ItemName, overrideData);
			fd.ItemData.Add(valuesData.ItemName, valuesData);
		}

		return fd;
    }
    #endregion


    #region Script Callbacks

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the Values name is handled, which is the name both ReadConfiguration and
        // WriteConfiguration pass; results go into TempModel, not Model.
        if (featureName == FeatureSet.DloDls.Values)
		{
			DataTable table = Script.GetData(FeatureSet.DloDls.Override);

			__TempViewModel.Override.Value = table.Rows[0].Field<bool>(FeatureSet.DloDls.Override);

			table = Script.GetData(FeatureSet.DloDls.Switching);

			__TempViewModel.Switching.Value = table.Rows[0].Field<bool>(FeatureSet.DloDls.Switching);
		}
    }

    #endregion Script Callbacks


    #region Device Communication Methods

    public override void ReadConfiguration()
    {
        DloDlsScript script = (DloDlsScript)Script;

        ExecuteReadWriteFunction(() =>
        {
            script.ExecuteNodeUpdate(ReadNode);
        },
        FeatureSet.DloDls.Values);
    }

    public override void WriteConfiguration()
    {
        DloDlsScript script = (DloDlsScript)Script;

        // The byte order is override first, then switching; ApplyNodeData implementations receive
        // exactly this two-byte array.
        byte[] data = {
					 Conversion.ToByte(__ViewModel.Override.Value),
					 Conversion.ToByte(__ViewModel.Switching.Value)
				  };

        ExecuteReadWriteFunction(() =>
        {
            script.ExecuteNodeData(data, WriteNode);
        },
        FeatureSet.DloDls.Values);
    }

    #endregion

    #region static

    private static bool __IsDataValid(FeatureData data)
    {
        // Returns false if either key is missing and true only when both are present.
        return (data.ItemData.ContainsKey(FeatureSet.DloDls.Override) == false
                || data.ItemData.ContainsKey(FeatureSet.DloDls.Switching) == false
            ? false
            : true);
    }

    #endregion
}
