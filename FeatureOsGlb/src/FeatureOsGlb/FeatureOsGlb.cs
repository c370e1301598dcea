/*
 * Plugs the OsGlb feature into the feature framework and moves its two settings, an
 * occupancy-sharing flag and a group light behaviour byte, between the view model, stored
 * FeatureData tables and the device script. The plugin hands out the script, view model and data
 * handler. The handler loads saved data into a clone of the view model and builds one-row tables
 * for saving. It also queues device reads and writes through the script under the shared Values
 * name. Values received from the device are written into the handler's TempModel rather than the
 * live Model.
 */
using System;
using System.Data;

using CommLayer;
using CommLayerInterface;

using DeviceLayerInterface;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

using FeatureOsGlb;

using NetworkLayout;

using Utility;

namespace FeatureOsGlb
{
    public class FeatureOsGlb : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.OsGlb.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // Only this one script id is recognised; any other id falls through to the null
                // return, so callers must be ready for null.
                case __CryptoStrings.OSGLB_SCRIPT_E96B8BC5_D78A_4FA5_A65A_65E518CDBDBC:
                    return new OsGlbScript(commManager);
            }

            return null;
        }

        /// <summary>
        /// Only featureVersion is used here; the id and short name always come from
        /// FeatureSet.OsGlb whatever is passed.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, String featureId = null, String readableName = null, Object specialParametersObject = null)
        {
            return new OsGlbViewModel(FeatureSet.OsGlb.FeatureId, FeatureSet.OsGlb.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as cast yields null for a view model of any other type, and that null is what
            // reaches the base constructor.
            return new OsGlbDataHandler(viewModel as OsGlbViewModel);
        }
    }
}

internal class OsGlbDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public OsGlbDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.OsGlb)
    {
    }

    OsGlbViewModelData ViewModelData => (OsGlbViewModelData)this.Model;

    OsGlbViewModelData DefaultModel => (OsGlbViewModelData)this.TempModel;

    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    /// <summary>
    /// Works on a clone so the live model is untouched; when allowLoadingConfiguration is false the
    /// clone comes back with its current values, only revalidated.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!IsValid(data))
        {
            var message = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
            this.InvokeErrorMessage(message);
            return null;
        }

        var initialView = (OsGlbViewModelData)this.ViewModelData.Clone();

        if (allowLoadingConfiguration)
        {
            // Suspending events keeps each of the two assignments from triggering change handling
            // on its own; ResumeEvents below must stay paired with it.
            initialView.SuspendEvents();

            FeatureItemData value;

            value = data.ItemData[FeatureSet.OsGlb.OccupancySharingEnabled];
            // Only the first row of each table is read; an empty table or a value of another type
            // throws here, because IsValid checks only that both keys exist.
            initialView.OccupancySharingEnabled.Value = (Boolean)value.FeatureData.Rows[0][FeatureSet.OsGlb.OccupancySharingEnabled];

            value = data.ItemData[FeatureSet.OsGlb.GroupLightBehavior];
            initialView.GroupLightBehavior.Value = (Byte)value.FeatureData.Rows[0][FeatureSet.OsGlb.GroupLightBehavior];

            initialView.ResumeEvents();
        }

        // Validate runs whether or not values were loaded, so the returned clone's IsValid
        // reflects its contents.
        initialView.Validate();
        return initialView;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var fd = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // An invalid model still returns a FeatureData carrying only id, extension and version,
        // after the error is reported, rather than null.
        if (!this.ViewModelData.IsValid)
        {
            var message = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            this.InvokeErrorMessage(message);
            return fd;
        }

        // With allowSaving false the result is that same item-less FeatureData.
        if (allowSaving)
        {
            // Each setting gets its own single-column, single-row table named after its item, the
            // same shape SetFeatureData reads back from Rows[0].
            var dt = new DataTable(FeatureSet.OsGlb.OccupancySharingEnabled);
            dt.Columns.Add(FeatureSet.OsGlb.OccupancySharingEnabled, typeof(Boolean));
            dt.Rows.Add(this.ViewModelData.OccupancySharingEnabled.Value);
            fd.ItemData.Add(FeatureSet.OsGlb.OccupancySharingEnabled, new FeatureItemData()
                    {
                        ItemName = FeatureSet.OsGlb.OccupancySharingEnabled,
                        FeatureData = dt
                    });

            var dt2 = new DataTable(FeatureSet.OsGlb.GroupLightBehavior);
            dt2.Columns.Add(FeatureSet.OsGlb.GroupLightBehavior, typeof(Byte));
            dt2.Rows.Add(this.ViewModelData.GroupLightBehavior.Value);
            fd.ItemData.Add(FeatureSet.OsGlb.GroupLightBehavior, new FeatureItemData()
                    {
                        ItemName = FeatureSet.OsGlb.GroupLightBehavior,
                        FeatureData = dt2
                    });

        }

        return fd;

    }

    /// <summary>
    /// Checks only that both item keys are present, not row counts or column types.
    /// </summary>
    private static Boolean IsValid(FeatureData data)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.OsGlb.OccupancySharingEnabled)) return false;
        if (!data.ItemData.ContainsKey(FeatureSet.OsGlb.GroupLightBehavior)) return false;

        return true;
    }

    #region Communication

    public override void HandleFeatureDataReceived(String featureName)
    {
        // Only the Values name is handled; both values are copied from the script's tables into
        // TempModel, not the live Model.
        if (featureName == FeatureSet.OsGlb.Values)
        {
            var rsp = this.Script.GetData(FeatureSet.OsGlb.OccupancySharingEnabled);
            this.DefaultModel.OccupancySharingEnabled.Value = rsp.Rows[0].Field<Boolean>(FeatureSet.OsGlb.OccupancySharingEnabled);

            rsp = this.Script.GetData(FeatureSet.OsGlb.GroupLightBehavior);
            this.DefaultModel.GroupLightBehavior.Value = rsp.Rows[0].Field<Byte>(FeatureSet.OsGlb.GroupLightBehavior);
        }
    }

    public override void ReadConfiguration()
    {
        var script = (OsGlbScript)this.Script;
        // QueueRead clears the script's tables before queueing, so rows from an earlier read are
        // gone before new ones arrive.
        this.ExecuteReadWriteFunction(() => script.QueueRead(this.ReadNode), FeatureSet.OsGlb.Values);
    }

    public override void WriteConfiguration()
    {
        var script = (OsGlbScript)this.Script;
        // Two-byte payload in fixed order: index 0 is the flag through Conversion.ToByte, index 1
        // the behaviour byte as is; for example, enabled with behaviour 3 gives { ToByte(true), 3
        // }.
        var data = new Byte[]
                           {
                               Conversion.ToByte(this.ViewModelData.OccupancySharingEnabled.Value),
                               this.ViewModelData.GroupLightBehavior.Value
                           };
        this.ExecuteReadWriteFunction(() => script.QueueWrite(data, this.WriteNode), FeatureSet.OsGlb.Values);
    }

    #endregion

}
